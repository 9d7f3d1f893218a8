/*
 * Admin page for surveys that checks the research-admin permission on Load, then adds a user
 * control chosen by the "op" query value. op=1 shows the add form, and any other or missing value
 * shows the survey list. The control is appended to the page's own controls on every request, so
 * its events work on postback.
 */
using System;
using System.Web.UI;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// ReSearchList 的摘要说明。
	/// </summary>
	public class ReSearchList : CalveLiaAdminPage
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			CheckAuth(AuthorityName.AdminResearch);
			base.SmartNavigation = false;
			InitControl();
		}

		#region InitControl()
		/// <summary>
		/// InitControl
		/// </summary>
		private void InitControl()
		{
			string op = Request.QueryString["op"];
			string asxName="ViewResearch.ascx";
			// Only "1" changes the default; ?op=2 still loads ViewResearch.ascx.
			switch (op)
			{ 
				case "1":
					asxName="AddResearch.ascx"; //添加投票
					break;
			}
			asxName="ascx/"+asxName;
			// Loaded from ascx/ relative to this page.
			Control cList = base.LoadControl(asxName);
			this.Controls.Add(cList);
		}
		#endregion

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
