/*
 * Sets the title, description and keywords of the goods center page from the shop configuration
 * and the product classes, and reports its page type as GoodsCenter.
 */
namespace FenbeNor.Web.Skin{
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business.Configs;

	public class GoodsCenter : CalveLiaControlFullPage{

		string keywords="";
		private void Page_Load(object sender, System.EventArgs e){
			BinderTitle(Config.Current.BasicInfo[BasicConfigNames.ShopName].ToString()+Language.GoodsCenter_Title);//页标题
			BinderDescription(Config.Current.BasicInfo[BasicConfigNames.IndexDescription].ToString());//页描述
			//keyword
			GoodsSort  goodsSort=new GoodsSort();
			dt=goodsSort.GetChildClass(0,0);			//获得一级类别
			// The keywords are the class names from GetChildClass(0,0), each followed by a space,
			// passed through Sit.Left with 60; when no rows come back, no keywords are set.
			if((dt!=null)&&(dt.Rows.Count>0))
			{
				for(int i=0;i<dt.Rows.Count;i++)
					keywords+=dt.Rows[i]["ClassName"].ToString()+" ";
				BinderKeywords(FenbeNor.Components.Sit.Left(keywords,60));
			}
		}
		#region 重载方法
		protected override int PageType
		{
			get{return (int)PageTypes.GoodsCenter;}
		}
		override protected void OnInit(EventArgs e){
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
		private void InitializeComponent(){
			this.Load += new System.EventHandler(this.Page_Load);
	
		}
		#endregion

    }
}
