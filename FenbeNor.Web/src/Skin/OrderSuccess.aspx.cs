/*
 * Confirms a placed order, using the number stored in the OrderSuccess cookie by the order save
 * step. It shows the number and the amount left to pay, hides the online pay button for orders
 * with IsSuccess 0, and on that button's click starts online payment with the stored payment ID.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
namespace FenbeNor.Web.Skin
{
	/// <summary>
	///		OrderSuccess 的摘要说明。
	/// </summary>
	public class OrderSuccess : CalveLiaControl
	{
		protected System.Web.UI.WebControls.Literal OrderFormNum;
		protected System.Web.UI.WebControls.Button OnlinePay;
		protected System.Web.UI.WebControls.Literal OrderMoney;
		protected System.Web.UI.HtmlControls.HtmlImage Logo;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			FenbeNor.Components.Business.User.CheckLogin();
			if(!IsPostBack)
			{
				LoadData();
				BinderHtmlImage(Logo,"../../"+Sit.SiteLogo);
			}
			// Shows the waiting message on the client when the button is clicked, before the
			// postback.
			OnlinePay.Attributes.Add("onclick","ShowDiv('ShowMessage',false,2);");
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
			this.OnlinePay.Click += new System.EventHandler(this.OnlinePay_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void LoadData()
		{
			OrderForm o=new OrderForm(Cookie.GetCookie("OrderSuccess","OrderFormNum"));

			BinderLiteral(OrderFormNum,o.Number);
			// Gift certificates already used are subtracted: goods 100, shipping 10 and 30 of
			// certificates show 80.
			BinderLiteral(OrderMoney,Sit.GetMoneyString(o.GoodsMoney+o.SendMethodMoney-o.UsedGCMoney));
			if(o.IsSuccess==0&&OnlinePay!=null)
			{
				OnlinePay.Visible=false;
			}
		}

		private void OnlinePay_Click(object sender, System.EventArgs e)
		{
			OnlinePay online=new OnlinePay(Convert.ToInt32(Cookie.GetCookie("OrderSuccess","PayMentID")));
			online.GetOnlinePay(Cookie.GetCookie("OrderSuccess","OrderFormNum"));

		}

	}
}
