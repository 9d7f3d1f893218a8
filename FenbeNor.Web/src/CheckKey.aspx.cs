/*
 * Loads the CD key activation user control into the page on every request. It answers true from
 * IsCheckCDKeyPage, the hook its CalveLiaAdminPage base class queries.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;

namespace FenbeNor.Web
{
	/// <summary>
	/// check 的摘要说明。
	/// </summary>
	public class CheckKey : CalveLiaAdminPage
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Runs on postbacks too, so the dynamic control is recreated each request and can
            // handle its own events.
            this.LoadControl1();
		}

        /// <summary>
        /// 系统激活页，无需检查
        /// </summary>
        /// <returns></returns>
        protected override bool IsCheckCDKeyPage()
        {
            return true;
        }

		private void LoadControl1()
		{
			//获取操作状态
			string strOp = Request.QueryString["op"];

			//定义控制文本
			string ControlFile = "ascx/activeCDKey.ascx";

			//加载服务器控件
			Control addLoginEdit = this.LoadControl(ControlFile);
			//将控件添加到内部控件列表中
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
