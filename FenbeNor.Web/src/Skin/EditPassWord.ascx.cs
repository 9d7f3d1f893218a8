/*
 * Password change for the current user. Load sets the title and shows cookie value 1 on every
 * request. Save_Click loads the user by that same value, checks the old password and stops with an
 * error if it fails. It then sets the new password, updates the user, clears the "UserInfo"
 * cookie, swaps the panels and passes the user to BbsBase.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// EditPassword 的摘要说明。
	/// </summary>
	public class EditPassword : CalveLiaControlFullPage
	{
		protected System.Web.UI.WebControls.TextBox OldPassword;
		protected System.Web.UI.WebControls.TextBox NewPassword;
		protected System.Web.UI.WebControls.TextBox RePassword;
		protected System.Web.UI.WebControls.Button Save;
		protected System.Web.UI.WebControls.Literal ErrorPassword;
		protected System.Web.UI.WebControls.Panel SuccessEdit;
		protected System.Web.UI.WebControls.Panel EditTable;
		protected System.Web.UI.WebControls.Literal CurrentUser;
		protected System.Web.UI.WebControls.CompareValidator CpRePassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator ROldPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator RNewPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator RRePassword;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			BinderTitle(Language.Member_Password_PageTitle);
			// Runs on postbacks too, so the name stays visible after Save.
			BinderLiteral(CurrentUser,Components.Business.User.GetUserCookie(1).ToString());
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Save_Click(object sender, System.EventArgs e)
		{
			FenbeNor.Components.Business.User _user=new FenbeNor.Components.Business.User(Components.Business.User.GetUserCookie(1).ToString());
			// A wrong old password returns before SetNewPassword, so nothing is changed.
			if(!_user.CheckPassWord(OldPassword.Text))
			{
				this.ErrorPassword.Text=Language.Member_Password_Error;
				return;
			}
			// Matching NewPassword against RePassword is left to the CpRePassword validator in the
			// markup.
			_user.SetNewPassword(NewPassword.Text);
			_user.Update();
			Cookie.ClearCookie("UserInfo");
			this.SuccessEdit.Visible=true;
			// Only the success panel gets a fixed height, set at the moment it is shown.
			this.SuccessEdit.Height=400;

			this.EditTable.Visible=false;
			// Called after the local Update and the cookie clear, with the same user object.
			BbsBase.Current.UpdateBbsInfo(_user);

		}
	}
}
