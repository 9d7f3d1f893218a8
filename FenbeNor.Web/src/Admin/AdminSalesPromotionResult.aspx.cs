/*
 * Admin page that loads one promotion editor control, chosen by the op query value, and appends it
 * straight to the page's control collection on every load. An op of 2 gives the GC editor and 3
 * the discount editor; 1, any other value or a missing op gives the goods editor.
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
	/// 活动促销编辑/设置
	/// </summary>
	public class AdminSalesPromotionResult : FenbeNor.Components.WebBase.CalveLiaAdminPage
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
            string controlUrl = "EditSalesPromotionGoods.ascx";//编辑
			switch(op)
			{
				case "1"://编辑商品促销
                    controlUrl = "EditSalesPromotionGoods.ascx";
					break;
                case "2"://满赠促销
                    controlUrl = "EditSalesPromotionGC.ascx";
					break;
                case "3"://满减促销
                    controlUrl = "EditSalesPromotionDiscount.ascx";
					break;
				default:
                    controlUrl = "EditSalesPromotionGoods.ascx";
					break;
			}
			controlUrl="ascx/" + controlUrl;
			Control ctrl=LoadControl(controlUrl);
			// The control goes into Page.Controls, not into a form, so it is appended after
			// everything already in the page's markup.
			Page.Controls.Add(ctrl);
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
