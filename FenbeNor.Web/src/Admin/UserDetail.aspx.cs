/*
 * Shows and edits one member chosen by the userid query value: the email and join date are filled
 * on the first load, and the save button writes the edited email back.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.WebControlLibrary;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Configs;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin
{
	public class UserDetail : CalveLiaAdminPage
	{
		protected System.Web.UI.HtmlControls.HtmlInputText name;
		protected System.Web.UI.HtmlControls.HtmlInputText realName;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton sex;
		protected System.Web.UI.HtmlControls.HtmlInputText birthday;
		protected System.Web.UI.HtmlControls.HtmlInputText email;
		protected System.Web.UI.HtmlControls.HtmlInputText Address;
		protected System.Web.UI.HtmlControls.HtmlInputText ZipCode;
		protected System.Web.UI.HtmlControls.HtmlInputText Mobile;
		protected System.Web.UI.HtmlControls.HtmlInputText Telephone;
		protected System.Web.UI.HtmlControls.HtmlInputText joinDate;
		protected System.Web.UI.HtmlControls.HtmlInputButton save;
		private User u;
		protected System.Web.UI.HtmlControls.HtmlInputText ip;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The user is reloaded on every request so the save handler works on the stored
			// values; a missing userid converts to 0, and non-numeric text throws.
			u = new User(Convert.ToInt32(Request.QueryString["userid"])); 
			if(!IsPostBack)
			{
				InitData();
			}
		}
		private void InitData()
		{
			email.Value=u.Email;
			// The join date uses the server culture's default format.
			joinDate.Value=u.JoinDate.ToString();
		}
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
			this.save.ServerClick += new System.EventHandler(this.save_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Only Email is copied from the form before Update; other properties keep what Page_Load
		/// loaded.
		/// </summary>
		private void save_ServerClick(object sender, System.EventArgs e)
		{

			u.Email=email.Value;
			u.Update();
			MessageBox.Show(Page,"修改成功！");
		}
	}
}
