/*
 * Admin site-message page that loads one user control from the op query value into the page's own
 * control collection on every load. An op of 1 gives the send form, 2 the detail view, and any
 * other value the message list.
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
	/// 站内消息管理
	/// </summary>
	public class AdminSiteMessage : FenbeNor.Components.WebBase.CalveLiaAdminPage
	{		
		#region 初始化页面

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.SmartNavigation = false;

			LoadControl();
		}
		
		/// <summary>
		/// 根据QueryString加载控件
		/// </summary>
		private void LoadControl()
		{
			string op=Request.QueryString["op"];
			string controlUrl="SiteMessageList.ascx";//管理短信          
			switch(op)
			{
				case "1":
					controlUrl="SendSiteMessage.ascx";//发送短信
					break;
				case "2":
					controlUrl="ViewSiteMessage.ascx";//查看详细
					break;
			}
			controlUrl="ascx/" + controlUrl;
			Control ctrl=LoadControl(controlUrl);
			// this.Controls is the page's own collection, so the control is appended after the
			// controls already in the page's markup.
			this.Controls.Add(ctrl);
		}
		#endregion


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
