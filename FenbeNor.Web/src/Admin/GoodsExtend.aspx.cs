/*
 * Admin page for goods extension data that, on every load, picks a user control by the op query
 * value and adds it to the page. op "1" loads "ascx/GoodsExtendAdd.ascx", and any other or missing
 * op loads "ascx/GoodsExtendView.ascx".
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;
using FenbeNor.WebControlLibrary;
using System.Data.SqlClient;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// 商品扩展新管理
	/// </summary>
	public class GoodsExtend : CalveLiaAdminPage
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            this.SmartNavigation = false;

			InitControl();
		}
        private void InitControl()
        {
            string op = Request.QueryString["op"];
            string path = "GoodsExtendView.ascx";
            switch (op)
            {
                case "1":
                    path = "GoodsExtendAdd.ascx";
                    break;
            }
            path = "ascx/" + path;
            // Loaded on postbacks too, since a dynamically added control must be recreated on each
            // request for its events and view state to work.
            System.Web.UI.Control c = LoadControl(path);
            this.Controls.Add(c);
        }
		
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			IsHaveAuth();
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

		private void IsHaveAuth()
		{
			CheckAuth(AuthorityName.AdminGood);
		}
	}
}
