/*
 * Header search box for the member admin pages. On the first load it shows the "key" query value,
 * and its search button redirects to memberlist.aspx with the typed keyword.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		MemberHeader 的摘要说明。
	/// </summary>
	public class MemberHeader : System.Web.UI.UserControl
	{		
		protected System.Web.UI.HtmlControls.HtmlInputText keyWord;
		protected System.Web.UI.HtmlControls.HtmlInputButton search;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
				keyWord.Value=Request.QueryString["key"];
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.search.ServerClick += new System.EventHandler(this.search_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void search_ServerClick(object sender, System.EventArgs e)
		{
			// Server.UrlEncode keeps characters such as "&" and spaces from breaking the query
			// string, so "a&b" becomes "a%26b".
			Response.Redirect("memberlist.aspx?key="+Server.UrlEncode(keyWord.Value));
		}
	}
}
