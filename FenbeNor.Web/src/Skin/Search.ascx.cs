/*
 * Renders the quick-search box. Each load fills the goods-class dropdown and restores the class
 * and keyword from the gc and key query values. It also registers a QuickSearch script that
 * navigates to SearchList.aspx with the chosen class value and the typed keyword.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	///		Search 的摘要说明。
	/// </summary>
	public class Search : FenbeNor.Components.WebBase.CalveLiaControl
	{
		protected System.Web.UI.HtmlControls.HtmlInputText keyword;
		protected System.Web.UI.WebControls.DropDownList GoodsClass;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Must run before the gc lookup below, which searches the bound items.
			InitData();

			// The class is preselected only when gc matches an existing item value, since setting
			// SelectedValue to an unknown value throws.
			if(Request.QueryString["gc"] != null && GoodsClass.Items.FindByValue(Request.QueryString["gc"]) != null){
				GoodsClass.SelectedValue = Request.QueryString["gc"];
			}
			if(Request.QueryString["key"] != null){
				keyword.Value = Request.QueryString["key"];
			}

			InitSearch();
		}

		/// <summary>
		/// 初始化弹出菜单
		/// </summary>
		private void InitSearch(){
			// Registered once per page, so several search boxes on one page share the first one's
			// function and its client IDs.
			if(!Page.IsStartupScriptRegistered("QuickSearch"))
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("<script >");
				sb.Append("function QuickSearch(){");
				sb.Append("var key = document.getElementById('"+keyword.ClientID+"');");
				sb.Append("var o = document.getElementById('"+GoodsClass.ClientID+"');");
				// Keyword and class value are appended as typed, e.g. class 5 and keyword tv give
				// SearchList.aspx?gc=5&key=tv.
				sb.Append("window.location = 'SearchList.aspx?gc='+o.options[o.selectedIndex].value+'&key='+key.value;}");
				sb.Append("</script>");
				string script = sb.ToString();
				Page.RegisterStartupScript("QuickSearch",script);
			}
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

		private void InitData()
		{
			Components.Business.GoodsSort.DropDownListBind(GoodsClass);
		}
	}
}
