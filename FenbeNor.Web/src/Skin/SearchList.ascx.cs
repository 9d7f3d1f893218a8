/*
 * Sets the search-results page title, prefixed with the keyword taken from the k or key query
 * value.
 */
using System;

using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	///		SearchList 的摘要说明。
	/// </summary>
	public class SearchList : FenbeNor.Components.WebBase.CalveLiaControlFullPage
	{
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			string strKey = "";
			if(Request.QueryString["k"] != null){
				strKey = Request.QueryString["k"];
			}
			// key overrides k when both are present. E.g. ?key=tv gives "tv--" followed by the
			// localized results title, and no keyword gives the plain title.
			if(Request.QueryString["key"] != null){
				strKey = Request.QueryString["key"];
			}
			if(strKey != ""){
				strKey += "--";
			}
			this.BinderTitle(strKey+Language.SearchGoodsResult_PageTitle);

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
