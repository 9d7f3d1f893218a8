/*
 * Admin user page that, on every load, loads the ViewGroupMembers control from the ascx folder and
 * appends it to the page's control collection. OnInit first runs the AdminUser permission check
 * after base initialisation.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// 后台用户管理
	/// </summary>
	public class AdminUser : FenbeNor.Components.WebBase.CalveLiaAdminPage
	{
		#region 初始化页面

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.SmartNavigation = false;

			InitControl();
		}
		
		private void InitControl()
		{
			string fileName = "ViewGroupMembers.ascx";
		
			fileName="ascx/"+fileName;
			Control ct=LoadControl(fileName);
			this.Controls.Add(ct);
		}
		#endregion


		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// The check runs in OnInit, before Load, so it comes before the control is loaded.
			IsHaveAuth();
		}
		
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
        /// <summary>权限验证</summary>
        private void IsHaveAuth()
        {
            this.CheckAuth(AuthorityName.AdminUser);
        }
	}
}
