/*
 * Edits the mail settings: the first request fills the form from the site configuration and a
 * separate SMTP settings object, and both the save and test buttons write the form back through
 * Save before reloading it with InitData. The test button then sends a fixed plain-text message to
 * the address typed in EmailTest using the posted SMTP values. It shows the send result in
 * ErrorMessage and the sender's log in the test box.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.Configs;

namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		EmailSetting 的摘要说明。
	/// </summary>
	public class EmailSetting : System.Web.UI.UserControl
	{

		protected RadioButton emailDefault;
		protected RadioButton emailJmail;
		protected RequiredFieldValidator RSmtpServer;
		protected RequiredFieldValidator RSmtpAcount;
		protected HtmlInputText SmtpServer;
		protected HtmlInputText SmtpAcount;
		protected Button SaveEmail;
		protected Button TestEmail;
		protected Label ErrorMessage;
		protected TextBox EmailTest;
		protected TextBox test;
		protected HtmlInputText SmtpPassword;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack) 
			{
				InitData();
			}
		}
		private void InitData()
		{
            Config c=Config.Current;
            // Convert.ToString turns a missing (null) setting into an empty string, so only the
            // exact text "1" selects emailJmail; anything else, including empty, selects
            // emailDefault.
            string emailSender = Convert.ToString(c.BasicInfo[BasicConfigNames.MailSendMethod]);
            emailDefault.Checked = emailSender != "1";
            emailJmail.Checked = emailSender == "1";
			
            OtherConfig oc=new OtherConfig();
            SmtpServer.Value = oc.SmtpServer;
            SmtpAcount.Value = oc.SmtpAccount;
            // The password is not put into the control's Value. It is escaped with
            // JavaScriptStringEncode so that quotes or backslashes stay inside the single-quoted
            // literal of the startup script, which sets the field in the browser after the page
            // loads.
            string password = HttpUtility.JavaScriptStringEncode(oc.SmtpPassword ?? "");
            Page.RegisterStartupScript("xxx","<script>document.getElementById('"+SmtpPassword.ClientID+"').value='"+password+"'</script>");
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
			this.TestEmail.Click += new System.EventHandler(this.TestEmail_Click);
			this.SaveEmail.Click += new System.EventHandler(this.SaveEmail_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void SaveEmail_Click(object sender, System.EventArgs e)
		{
			
			this.Save();
			this.InitData();
			MessageBox.Show(this.Page,"保存成功");
		}
		private void Save()
		{
            OtherConfig c = new OtherConfig(); 
            c.SmtpServer=SmtpServer.Value;
            c.SmtpAccount=SmtpAcount.Value;
            c.SmtpPassword=SmtpPassword.Value;
			c.Update();
            Config basicconfig = Config.Current;
            // Stored as the inverse of the load rule in InitData: "0" for the default sender, "1"
            // otherwise.
            basicconfig.BasicInfo[BasicConfigNames.MailSendMethod] = emailDefault.Checked? "0": "1";
            basicconfig.Update();
		}	
		private void TestEmail_Click(object sender, System.EventArgs e)
		{
			this.Save();
			this.InitData();
			CyvoriaMail  j=new CyvoriaMail();
			j.From=SmtpAcount.Value;
			j.FromName="邮件测试";
			j.AddRecipient(EmailTest.Text);
			j.RecipientName="极速网店邮件测试";
			j.Subject="极速网店邮件测试";
			j.Body="您好:收到此邮件,说明您的极速网店邮件设置没有问题,您的用户完全可以收到您发送的邮件!";
			j.IsHtml=false;
            j.SmtpServerUserName = SmtpAcount.Value;
            j.SmtpServerPassword = SmtpPassword.Value;
            j.SmtpServer = SmtpServer.Value;
			if (j.Send())
			{
                ErrorMessage.Text="邮件已发送成功，请到您的信箱里查收！";
			}
			else
			{
                ErrorMessage.Text=j.ErrorMessage;
			}
            test.Text = j.Logs;
		}

	
	}
}
