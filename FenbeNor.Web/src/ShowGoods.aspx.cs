/*
 * Picks the control for the goods page. With no index value, it shows one product using the
 * template set by that product's first class. Otherwise it shows the multi-image control. The
 * product object is stored through Cache.AddCurrent under "ShowGoods" before the control is
 * created.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.SkinConfig;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web
{
	/// <summary>
	/// ShowGoods 的摘要说明。
	/// </summary>
	public class ShowGoods : CalveLiaWebPage
	{
		/// <summary>
		/// 页面加载
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			LoadControl();
		}

		/// <summary>
		/// 加载当前页面所须加载的控件
		/// </summary>
		private void LoadControl()
		{
			Controls.Clear();
			Control ctrl;


			//显示主图
			if(Request.QueryString["index"]==null)
			{
				//读取medel文件
				object gidStr=Request.QueryString["gid"];

				// A missing gid gives 0, which keeps the generic ShowGoods.ascx. A value such as
				// gid=42 goes through Goods, that product's ClassID1 sort and the sort's
				// TemplateClass to reach ShowGoodsFileName.
				int gid=(gidStr==null)?0:Convert.ToInt32(gidStr);

				string ctrlName="ShowGoods.ascx";
				if(gid!=0)
				{
					Goods goods=new Goods(gid);
					GoodsSort goodsSort=new GoodsSort(goods.ClassID1);
					GoodsClassTemplate skin=new GoodsClassTemplate(goodsSort.TemplateClass);
					ctrlName=skin.ShowGoodsFileName;
					// The goods object is cached before GetSkinControl runs, so it is already
					// stored when the template control is built.
					Components.Utility.Cache.AddCurrent("ShowGoods",goods);
					
				}
				ctrl=Sit.GetSkinControl(this,ctrlName);
									
			}
			else    //显示多图
			{
				// Any index value, even an empty one, takes this branch.
				ctrl=Sit.GetSkinControl(this,"GoodsImage.ascx");
			}
			
			Controls.Add(ctrl);

		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();

			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
