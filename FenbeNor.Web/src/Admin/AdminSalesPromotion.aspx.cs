/*
 * Admin page that picks one user control from the op query value and adds it into form1 on every
 * load, postbacks included, so the control is rebuilt each time. An op of 1 gives the
 * add-promotion form; any other value, or no op at all, gives the promotion list.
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
	/// 活动促销概述
	/// </summary>
	public class AdminSalesPromotion : FenbeNor.Components.WebBase.CalveLiaAdminPage
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;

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
			string controlUrl="SalesPromotionList.ascx";//促销列表
			switch(op)
			{
				case "1":
                controlUrl = "AddSalesPromotion.ascx"; //添加商品促销
					break;
			}
			controlUrl="ascx/" + controlUrl;
			// The path stays relative, so the ascx folder is resolved from this page's own
			// location.
			Control ctrl=LoadControl(controlUrl);
			// Adding the control inside form1 rather than to the page lets its server controls
			// post back.
			form1.Controls.Add(ctrl);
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
