/*
 * Admin settings page that loads one settings control into the Setting placeholder, chosen by the
 * op query value. It also registers a startup script that calls SetCurrentNavi with the matching
 * tab index. An op of 1 gives ServerSetting with index 1; anything else gives IndexSetting with
 * index 0. Access requires the BaseInfoSetting permission, which is checked in OnInit.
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
	/// 管理员的设置
	/// </summary>
	public class AdminSetting : FenbeNor.Components.WebBase.CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.PlaceHolder Setting;

		#region 初始化页面

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.Page.SmartNavigation=false;
			InitControl();
		}

		private void InitControl()
		{
			string fileName="";
			string navi="";

			string op = Request.QueryString["op"];
    		switch(op)
			{
					//网店设置
				case "1":
					fileName="ServerSetting.ascx";
					navi="1";
					break;

				default:
					fileName="IndexSetting.ascx";
					navi="0";
					break;
			}

			if (navi != "")
			{
				// The fixed key navi means the script is registered only once per page, even if
				// this method runs again.
				this.Page.RegisterStartupScript("navi","<script>SetCurrentNavi(" + navi + ")</script>");
			}

			Control ct=this.Page.LoadControl("ascx/" + fileName);
			Setting.Controls.Add(ct);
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
			CheckAuth(AuthorityName.BaseInfoSetting);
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
