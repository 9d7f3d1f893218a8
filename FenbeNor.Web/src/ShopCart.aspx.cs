/*
 * Shows one step of the shopping cart flow, chosen by the Step query value. If a rew value is
 * present, Submit.RespondData answers the request and no control is loaded.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web
{
	/// <summary>
	/// ShopCart 的摘要说明。
	/// </summary>
	public class ShopCart : CalveLiaWebPage
	{
		/// <summary>
		/// 页面加载
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			Page.SmartNavigation=false;
			if(Request.QueryString["rew"]!=null)
			{
                Submit.RespondData();
				return;
			}
			LoadControl();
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

		/// <summary>
		/// 加载当前页面所须加载的控件
		/// </summary>
		private void LoadControl()
		{
			// A missing Step counts as 0 and falls to the default, the cart, and a non-numeric
			// Step makes Convert.ToInt32 throw. For example, Step=2 loads Payment.ascx and Step=9
			// loads ShopCart.ascx.
			int Step=(Request.QueryString["Step"]!=null)?Convert.ToInt32(Request.QueryString["Step"]):0;

			string controlName;

			switch(Step)
			{
				case 1:
					controlName="ShopCart.ascx";   //购物车
					break;
				case 2:
					controlName="Payment.ascx";         //结算
					break;
				case 3:
					controlName="OrderInfo.ascx";            //填写订单信息
					break;
				case 4:
					controlName="OrderSuccess.ascx";       
					break;
				case 5:
					controlName="OnlineReceive.ascx";       //在线收款
					break;
				default:
					controlName="ShopCart.ascx";			//不符合以上条件，则默认显示购物车
					break;
			}

			// The control is found by file name through Sit.GetSkinControl and added without
			// clearing Controls first.
			Control ctrl=Sit.GetSkinControl(this,controlName);
			Controls.Add(ctrl);

		}
	}
}
