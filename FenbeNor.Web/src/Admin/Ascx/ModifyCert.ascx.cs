/*
 * Admin user control holding a text box with a required-field validator, a file picker and an
 * upload button. OnInit wires the upload button's click and the Load event through
 * InitializeComponent before base.OnInit runs, so the handlers are attached before ASP.NET raises
 * those events.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	/// ModifyCert 的摘要说明。
	/// </summary>
    public class ModifyCert : CalveLiaAdminPage
	{
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.HtmlControls.HtmlTable Table;
        protected System.Web.UI.WebControls.Button UpButton;
        /// <summary>
        /// Browser file input whose chosen file is posted with the form when UpButton submits it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputFile File1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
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
            this.UpButton.Click += new System.EventHandler(this.UpButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ModifyButton_Click(object sender, System.EventArgs e)
		{
		}

		private void UpButton_Click(object sender, System.EventArgs e)
		{
		}
	}
}
