/*
 * Hosts the advertisement admin screens by loading one user control, chosen from the op query
 * value, into the page on every load. With op equal to "1" the edit control is loaded; any other
 * value, or none, loads the list control.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using FenbeNor.WebControlLibrary;
using FenbeNor.Components;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// AdminVertisement 的摘要说明。
	/// </summary>

	public class AdminVertisement : CalveLiaAdminPage
	{
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 载入控件
            this.InitControl();
        }


        private void InitControl()
        {
            string strOp = Request.QueryString["op"];
            string ControlFile = "AdminVertisementList.ascx";
            switch (strOp)
            {
                case "1":
                    ControlFile = "AdminVertisementEdit.ascx";
                    break;
            }
            // The folder prefix is added after the switch, so each case names only the file.
            ControlFile = "ascx/" + ControlFile;
            // Loaded on every request, postbacks included, so the dynamic control exists again
            // each time and can handle its own events.
            Control addLoginEdit = this.LoadControl(ControlFile);
            this.Controls.Add(addLoginEdit);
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
