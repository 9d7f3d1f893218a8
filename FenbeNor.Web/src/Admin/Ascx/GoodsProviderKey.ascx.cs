/*
 * Shows the provider key page. Every load clears the result text and, when GoodsProvider reports
 * no encrypted entries, emits a script that sets isShowHelp and calls window.initPage if the page
 * defines it. The save button only redirects to GoodsProvider.aspx with op=6.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		GoodsProviderKey 的摘要说明。
	/// </summary>
	public class GoodsProviderKey : System.Web.UI.UserControl
	{
		protected TextBox key;
		protected Button save;
		protected Literal result;
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.Page.SmartNavigation=false;
			result.Text="";
			Components.Business.GoodsProvider gp=new Components.Business.GoodsProvider();

			// A count of 0 is the only case that emits the help script.
			if(gp.GetEncryptCount()==0)
			{
				this.Page.RegisterStartupScript("s","<script>var isShowHelp = 1;if(window.initPage)window.initPage();</script>");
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
			this.save.Click += new System.EventHandler(this.save_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void save_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("GoodsProvider.aspx?op=6");
		}

	}
}
