using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web
{
	/// <summary>
	/// Register 的摘要说明。
	/// </summary>
	public class Register : CalveLiaWebPage
	{
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Smart navigation is turned off for this page on every request, postbacks included.
            this.SmartNavigation = false;
            // Loaded on every request, postbacks included, so the control exists for its own
            // postback events.
            LoadControl();
        }

        /// <summary>
        /// 加载当前页面所须加载的控件
        /// </summary>
        private void LoadControl()
        {
            // Clears all existing controls so the page renders only the registration control.
            Controls.Clear();
            Control ctrl = Sit.GetSkinControl(this, "Register.ascx");
            Controls.Add(ctrl);
        }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wires Page_Load before base initialisation.
		/// </summary>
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	
	}
}
