/*
 * Admin page for answering a visitor message chosen by the leaveid query value. The first request
 * shows the message, its sender and its reply date. Submitting reloads the record, saves both text
 * areas, marks it replied and stamps the time. If the reply e-mail template is enabled, a
 * filled-in mail is queued to the visitor. The browser is then sent back to the message list with
 * its page, state and key kept.
 */
using System;
using System.Web;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.Configs;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Utility.SkinLanguage;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// Reply 的摘要说明。
	/// </summary>
	public class Reply : CalveLiaAdminPage
	{
        protected System.Web.UI.HtmlControls.HtmlTextArea Content;
        protected System.Web.UI.HtmlControls.HtmlInputButton Submit;
        protected System.Web.UI.WebControls.Literal Name;
        protected System.Web.UI.WebControls.Literal Date;
        protected System.Web.UI.HtmlControls.HtmlTextArea ReplyContent;
        protected System.Web.UI.WebControls.RequiredFieldValidator RReplyContent;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				// Only on the first request, so edits typed into the text areas survive the
				// postback.
				InitData();
			}
		}

		#region 初始化数据
		private void InitData()
		{
			// Convert.ToInt32 of a missing leaveid gives 0, so the record is loaded with id 0.
			Components.Business.LeaveWord leave = new Components.Business.LeaveWord(Convert.ToInt32(Request.QueryString["leaveid"])); 
			BinderLiteral(Name,leave.NickName);
			// The date shown is the earlier reply date, not the time the message was posted.
			BinderLiteral(Date,leave.ReplyDate.ToString());
			Content.Value = leave.Content.ToString();
			ReplyContent.Value = leave.ReplyContent.ToString();
		}
		#endregion

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.Submit.ServerClick += new System.EventHandler(this.Submit_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 提交数据
		private void Submit_ServerClick(object sender, System.EventArgs e)
		{
			Components.Business.LeaveWord leave = new Components.Business.LeaveWord(Convert.ToInt32(Request.QueryString["leaveid"]));
			// The original message text is saved from the form too, so edits to it are kept.
			leave.Content  = Content.Value;
			leave.ReplyContent  = ReplyContent.Value;
			leave.IsReply  = true;
			leave.ReplyDate = DateTime.Now;
			leave.Update();
			EmailFormat ef = new EmailFormat(EmailTypes.RepeatLeaveword);
			// The mail is built only when this template is enabled.
			if(ef.IsSend)
			{
			    MailQueue mailQueue=new MailQueue();
			    string shopname = Config.Current.BasicInfo[BasicConfigNames.ShopName].ToString();
			    mailQueue.FromName=shopname;
			    mailQueue.FromAddress = Config.Current.BasicInfo[BasicConfigNames.Email].ToString();
			    // The recipient name comes from a language string, not from the message.
			    mailQueue.ToName = StageLanguage.Current.Member_RepossessPassword_Appellation;
			    mailQueue.ToAddress = leave.Email;
			    mailQueue.Subject = ef.EmailTitle.Replace("$ShopName$",shopname);
			    // Tokens are replaced in order: $ShopName$, $Leaveword$ (the message), $Reply$ and
			    // $RealName$ (the nickname).
			    mailQueue.Body = ef.EmailTemplate.Replace("$ShopName$",shopname).Replace("$Leaveword$",Content.Value).Replace("$Reply$",ReplyContent.Value).Replace("$RealName$",leave.NickName);
			    // The mail is queued, not sent during this request.
			    mailQueue.Insert();
			}
			MessageBox.Show(this.Page,"回复成功！");
			// The values are encoded because they sit inside a single-quoted JavaScript string.
			Sit.ResponseJavascript("window.location='AdminLeaveWord.aspx?Page="+EncodeQueryValue(Request.QueryString["Page"])+"&state="+EncodeQueryValue(Request.QueryString["state"])+"&key="+EncodeQueryValue(Request.QueryString["key"])+"'");

		}

		/// <summary>
		/// Returns "" for null. Otherwise it URL-encodes the value and then turns any apostrophe
		/// into %27 so it cannot end the script string: "a b'c" becomes "a+b%27c".
		/// </summary>
		private static string EncodeQueryValue(string value)
		{
			if(value == null)
				return "";
			return HttpUtility.UrlEncode(value).Replace("'", "%27");
		}
        #endregion
    }
}
