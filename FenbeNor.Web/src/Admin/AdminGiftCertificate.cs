/*
 * Admin page that hosts one gift certificate user control picked by the op query value:
 * AddGiftCertificate.ascx for "1", SendGiftCertificate.ascx for "2" and GiftCertificateList.ascx
 * otherwise.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// AdminGiftCertificate 的摘要说明。
	/// </summary>
	public class AdminGiftCertificate : FenbeNor.Components.WebBase.CalveLiaAdminPage
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.SmartNavigation = false;
			LoadControl();
		}
		
		private void LoadControl()
		{
			string op = Request.QueryString["op"];
			string url = "GiftCertificateList.ascx";
			
			switch (op)
			{
				case "1":
					url = "AddGiftCertificate.ascx";
					break;
				case "2":
					url = "SendGiftCertificate.ascx";
					break;
			}
			url = "ascx/" + url;
			// Added on every request, postbacks included, so the hosted control's events and view
			// state keep working.
			Control c = LoadControl(url);
			this.Controls.Add(c);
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
