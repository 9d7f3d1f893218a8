/*
 * Loads the goods list control for one class. The gcid value names a GoodsSort, and that sort's
 * TemplateClass is used as the control file name. SortList.ascx is used when gcid is missing or 0.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business.SkinConfig;

namespace FenbeNor.Web
{
	/// <summary>
	/// SortList 的摘要说明。
	/// </summary>
	public class SortList : CalveLiaWebPage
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
			// Clearing first makes the skin control the page's only child.
			Controls.Clear();

			Control ctrl;

			string ctrlName="SortList.ascx";

			//读取medel文件
			object gcidStr=Request.QueryString["gcid"];

			// A missing gcid counts as 0 and keeps SortList.ascx, and a non-numeric gcid makes
			// Convert.ToInt32 throw. For gcid=7, the control name is the TemplateClass that
			// GoodsSort(7) holds.
			int gcid=(gcidStr==null)?0:Convert.ToInt32(gcidStr);

			if(gcid!=0)
			{
				GoodsSort goodsSort=new GoodsSort(gcid);

				ctrlName=goodsSort.TemplateClass;
			}
				
			ctrl=Sit.GetSkinControl(this,ctrlName);
									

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
