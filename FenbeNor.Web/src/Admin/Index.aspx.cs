/*
 * Admin entry page that shows the dashboard control to a logged-in admin and the login control to
 * anyone else. The folder depth is set in OnInit before base initialisation, and the choice of
 * control is made on every Load.
 */
using System;
using System.Web.UI;
using FenbeNor.Components.WebBase;
using FenbeNor.Components;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// Index 的摘要说明。
	/// </summary>
	public class Index : CalveLiaPage
	{
		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
            Page.SmartNavigation = false;
			LoadControl();
		}
		#endregion

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			Sit.CurrentFolderLayer =1;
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

        #region LoadControl
        /// <summary>
        /// An overload with no parameters: it decides which control to show and calls
        /// Page.LoadControl(string) to load it.
        /// </summary>
        public void LoadControl()
        {
            UserControl control;
            if (FenbeNor.Components.Business.Admin.CheckAdminLogin())
            {
                control = (UserControl)Page.LoadControl("Ascx/Index.ascx");
            }
            else
            {
                control = (UserControl)Page.LoadControl("Ascx/Login.ascx");
            }
            // Added to the end of the page's own control collection, not to a placeholder.
            this.Controls.Add(control);
        }
        #endregion
    }
}
