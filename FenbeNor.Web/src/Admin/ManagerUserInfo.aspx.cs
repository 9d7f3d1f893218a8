/*
 * Admin page that lists users together with their groups in a DataGrid. The list is bound only on
 * the first request, and postbacks rely on the grid's view state.
 */
using System;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// ManagerUserInfo 的摘要说明。
	/// </summary>
	public class ManagerUserInfo : CalveLiaAdminPage
	{
		/// <summary>
		/// Created for each page instance and used only for the initial query.
		/// </summary>
		User user = new User();
		protected System.Web.UI.WebControls.DataGrid DataGrid1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				DataGrid1.DataSource = user.GetUsersAndGroup();
				DataGrid1.DataBind();
			}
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
