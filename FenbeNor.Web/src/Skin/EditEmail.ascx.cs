/*
 * Lets the current user change their email. Load disables the three regex validators and sets the
 * title. On the first request it fills OldEmail with the Email of the user built from cookie value
 * 1. Save_Click looks the user up by the OldEmail text, verifies the password and tests the new
 * email with CheckUser. It then updates the user, clears the "UserInfo" cookie, swaps the panels
 * and passes the user to BbsBase together with the old email.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// EditEmail 的摘要说明。
	/// </summary>
	public class EditEmail : CalveLiaControlFullPage
	{
		protected System.Web.UI.WebControls.TextBox OldEmail;
		protected System.Web.UI.WebControls.TextBox Password;
		protected System.Web.UI.WebControls.TextBox NewEmail;
		protected System.Web.UI.WebControls.TextBox NewEmailAgain;
		protected System.Web.UI.WebControls.Button Save;
		protected System.Web.UI.WebControls.Literal ErrorPassword;
		protected System.Web.UI.WebControls.Panel SucceessEdited;
		protected System.Web.UI.WebControls.Panel EditTable;
		protected System.Web.UI.WebControls.Literal CurrentUser;
		protected System.Web.UI.WebControls.Literal ExistEmail;
		protected System.Web.UI.WebControls.CompareValidator CpNewEmailAgain;
		protected System.Web.UI.WebControls.RegularExpressionValidator ReOldEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator RNewEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator ROldEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator RPassword;
		protected System.Web.UI.WebControls.RegularExpressionValidator ReNewEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator RNewEmailAgain;
		protected System.Web.UI.WebControls.RegularExpressionValidator ReNewEmailAgain;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// These are disabled on every request, postbacks included, so only the required and
			// compare validators apply.
			this.ReNewEmail.Enabled=false;
			this.ReNewEmailAgain.Enabled=false;
			this.ReOldEmail.Enabled=false;
			BinderTitle(Language.Member_EditEmail_PageTitle);
			if(!IsPostBack)
			{
				InitData();
			}
		}
		private void InitData()
		{
			BinderLiteral(CurrentUser,Components.Business.User.GetUserCookie(1).ToString());
			// The User is built from the same cookie value that is displayed on the line above.
			FenbeNor.Components.Business.User u=new FenbeNor.Components.Business.User(Components.Business.User.GetUserCookie(1).ToString());
			OldEmail.Text=u.Email;
		}

		#region Web ControlSkin 生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web ControlSkin 设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Save.Click += new System.EventHandler(this.Save_Click);
			this.ID = "Table1";
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Save_Click(object sender, System.EventArgs e)
		{
			// The account is found from the OldEmail text box value, not from the cookie, so the
			// posted text decides which user's password is checked.
			FenbeNor.Components.Business.User _user=new FenbeNor.Components.Business.User(this.OldEmail.Text);
			if(!_user.CheckPassWord(Password.Text))
			{
				this.ErrorPassword.Text=Language.Login_Error_Password;
				return;
			}
			// A true result from CheckUser for the new email leads to the save; false shows the
			// existing-email message and changes nothing.
			if(_user.CheckUser(NewEmail.Text))
			{
				_user.Email=this.NewEmail.Text;
				_user.Update();
				// The cookie is cleared only after Update succeeds without throwing.
				Cookie.ClearCookie("UserInfo");
				EditTable.Visible=false;
				SucceessEdited.Visible=true;
				BbsBase bbs=BbsBase.Current;
				// OldUserName is set on the shared Current instance before UpdateBbsInfo, so that
				// call runs with the previous email.
				bbs.OldUserName=this.OldEmail.Text;
				bbs.UpdateBbsInfo(_user);
			}
			else
			{
				this.ExistEmail.Text=Language.Member_EditEmail_ExistEmail;
			}
		}
	}
}
