/*
 * After the AdminUserGroup authority check, loads ascx/AddUserGroup.ascx when op is 1 and
 * ascx/ViewUserGroup.ascx otherwise, adding it to the page on every request.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin
{
	public class UserGroup : CalveLiaAdminPage
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			CheckAuth(AuthorityName.AdminUserGroup);
			this.SmartNavigation=false; 
			InitControl();
		}
		private void InitControl()
		{
			string op = base.Request.QueryString["op"];
			string controlName="ViewUserGroup.ascx";
			switch(op)
			{
				case "1":	
					controlName="AddUserGroup.ascx";
					break;
				default:
					break;
			}
			controlName="ascx/"+controlName;
			// Loading it on postbacks too lets the chosen control rebuild itself and handle its
			// own events.
			Control c = LoadControl(controlName);
			this.Controls.Add(c);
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
