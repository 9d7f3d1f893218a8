/*
 * Admin page where the logged-in admin changes their own password. OnInit first sends demo-mode
 * sites to the error page and otherwise checks the change-password permission. On save, the admin
 * is identified from the cookie and reloaded by id; the new password is stored only if the old one
 * matches. Both outcomes are reported with a message box.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// PassWord 的摘要说明。
	/// </summary>
	public class PassWord : CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.TextBox oldPws;
		protected System.Web.UI.WebControls.TextBox newPws;
        protected System.Web.UI.WebControls.TextBox newPws1;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.Button save;

		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.Page.SmartNavigation = false;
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
			IsHaveAuth();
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

		#region 判断是否有管理权限
		private void IsHaveAuth()
		{
			if(Sit.IsDemo)
			{
				// Server.Transfer ends the current request after running ErrorMessage.aspx, so the
				// permission check below runs only outside demo mode.
				Server.Transfer("ErrorMessage.aspx");
				return;
			}
			CheckAuth(AuthorityName.AlterPassword);
		}
		#endregion

		#region 修改按钮
		private void save_Click(object sender, System.EventArgs e)
		{
			FenbeNor.Components.Business.Admin admin = new FenbeNor.Components.Business.Admin();
			// The cookie provides only the id; the next line reloads the full record for that id,
			// which the password check and update work on.
			admin.InitFromCookie();
			admin = new FenbeNor.Components.Business.Admin(admin.ID);
			// Surrounding spaces are trimmed from both the old and the new password before use.
			if(admin.CheckPassword(oldPws.Text.Trim()))
			{
				admin.SetNewPassword(newPws.Text.Trim());
				// SetNewPassword only changes the object; Update saves it.
				admin.Update();
				MessageBox.Show(this,"密码修改成功，下次登陆请使用新密码！");
			}
			else
			{
				MessageBox.Show(this,"原密码不正确，请重新输入！");
			}
		}
		#endregion
    }
}
