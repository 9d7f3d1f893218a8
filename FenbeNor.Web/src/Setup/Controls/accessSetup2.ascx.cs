/*
 * Finishes setup without opening a database connection of its own. Button1 saves the site name,
 * principal, phone and e-mail to BasicConfig and gives the Admin built from 1 the entered name and
 * password. It then resets mail and phone entries in Config, sets Inited to 1 and redirects to
 * step 3. Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Configs;
using System.Web.UI;
using FenbeNor.Components.Business;
namespace FenbeNor.Web.Setup.Controls
{
	public class accessSetup2 : UserControl
	{

        protected System.Web.UI.WebControls.TextBox adminName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected System.Web.UI.WebControls.TextBox adminPassword;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.Literal result;
        protected System.Web.UI.WebControls.TextBox webName;
        protected System.Web.UI.WebControls.TextBox webPrincipal;
        protected System.Web.UI.WebControls.TextBox telephone;
        protected System.Web.UI.WebControls.TextBox email;
        protected System.Web.UI.WebControls.RegularExpressionValidator ReEmail;
        protected System.Web.UI.WebControls.Button Button1;

		/// <summary>
		/// 处理页面初始化事件
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			//添加系统信息
			BasicConfig bc = new BasicConfig();
			// ShopUrl is stored empty; the other fields are copied from the text boxes without
			// trimming.
			bc.ShopUrl="";
			bc.ShopName=webName.Text;
			bc.ShopPrincipal=webPrincipal.Text;
			bc.Telephone=telephone.Text;
            bc.Email = email.Text;
			bc.Update();

			//添加管理员信息
			AddRecord();

            //添加配置信息
            Config cfg = Config.Current;
            // Two entries get a single space and one an empty string; the config is saved once,
            // after all four are set.
            cfg.SystemConfigs[FenbeNor.Components.Business.Configs.SysConfName.MailSerialNumber] = " ";
            cfg.SystemConfigs[FenbeNor.Components.Business.Configs.SysConfName.MailServerAddress] = "";
            cfg.SystemConfigs[FenbeNor.Components.Business.Configs.SysConfName.PhoneServerAccount] = " ";
            cfg.SystemConfigs[FenbeNor.Components.Business.Configs.SysConfName.LastSendEmailDate] = "2000-1-1";
            cfg.Update();

			// Inited is written after config and admin are saved; Response.Redirect then ends the
			// response.
			Sit.ModifyConfig("Inited","1");

			//跳到安装完成的页面
			Response.Redirect("?step=3");
		}

		private void AddRecord()
		{
			Components.Business.Admin admin = new Components.Business.Admin(1);
			admin.Name = adminName.Text;
			// The password goes through SetNewPassword rather than a direct field set, and Update
			// stores both changes.
			admin.SetNewPassword(adminPassword.Text);
			admin.Update();
		}

}
}
