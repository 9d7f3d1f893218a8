/*
 * Handles a forgotten-password request. The user enters an email, and on submit a random temporary
 * password is set and saved on the account, then queued in a mail built from the GetbackPassword
 * template. The page title is set on every load, and the form panel is swapped for the success
 * panel after the mail is queued.
 */
namespace FenbeNor.Web.Skin{
using System;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Business;

	public class GetPassword : CalveLiaControlFullPage{

		protected System.Web.UI.WebControls.Button Submit;
		protected System.Web.UI.WebControls.RequiredFieldValidator RUserEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator ReUserEmail;
		protected System.Web.UI.WebControls.Panel SubmitSuccess;
		protected System.Web.UI.WebControls.Panel Password;
		protected System.Web.UI.WebControls.TextBox UserEmail;
		protected System.Web.UI.WebControls.Literal ErrorEmail;

		private void Page_Load(object sender, System.EventArgs e){
			BinderTitle(Language.Member_RepossessPassword_PageTitle);
		}
				
		#region Web 窗体设计器生成的代码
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
			this.Submit.Click += new System.EventHandler(this.Submit_Click);
			this.ID="Password";
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// 用户提交临时密码
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Submit_Click(object sender, System.EventArgs e){
			#region 得到密码修改者信息
			User user=new User();
			// When CheckUser returns true for the entered text, the not-found message is shown and
			// nothing is changed.
			if(user.CheckUser(UserEmail.Text))
			{
				ErrorEmail.Text=Language.Login_Inexistent_Email;
				return;
			}
			user=new User(UserEmail.Text);
			#endregion	

			EmailFormat format=new EmailFormat(EmailTypes.GetbackPassword);//获得重取密码的邮件格式
			BasicConfig bConfig=new BasicConfig();			//获得商店名称			
			OtherConfig oConfig=new OtherConfig();			//获得发件邮箱
			MailQueue mail=new MailQueue();
			mail.FromName=bConfig.ShopName;
			mail.FromAddress=oConfig.SmtpAccount;
			mail.ToName=Language.Member_RepossessPassword_Appellation;
			// An empty UserEmail falls back to the Email field for the recipient address.
			if(user.UserEmail=="")
				mail.ToAddress=user.Email;
			else
				mail.ToAddress=user.UserEmail;
			mail.Subject=format.EmailTitle.Replace("$ShopName$",bConfig.ShopName);
			string newPassword=CreateTempPassword();
			// The password is saved before the mail is queued, so the mailed value is the one now
			// on the account.
			user.SetNewPassword(newPassword);
			user.Update();
			mail.Body=format.EmailTemplate.Replace("$RealName$",user.Email).Replace("$UserName$",user.Email).Replace("$Password$",newPassword).Replace("$ShopName$",bConfig.ShopName);
			mail.Insert();
			Password.Visible=false;
			SubmitSuccess.Visible=true;
		}

		/// <summary>
		/// Picks 12 characters from a 32-symbol set without I, O, 0 or 1, using cryptographic
		/// random bytes. Since 256 is a multiple of 32, byte % 32 gives each symbol equal odds; for
		/// example byte 200 gives index 8, the letter J.
		/// </summary>
		private static string CreateTempPassword(){
			const string chars="ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
			byte[] data=new byte[12];
			System.Security.Cryptography.RNGCryptoServiceProvider rng=new System.Security.Cryptography.RNGCryptoServiceProvider();
			rng.GetBytes(data);
			char[] result=new char[data.Length];
			for(int i=0;i<data.Length;i++)
				result[i]=chars[data[i]%chars.Length];
			return new string(result);
		}
} 
}
