/*
 * Shows the full details of one order, picked by the ?id= query value, in read-only literals and a
 * repeater of its goods. Customer-entered text is HTML-encoded before display. As each goods row
 * is bound, ListGoods_ItemDataBound adds that row's discounted subtotal to goodsTotalMoney. After
 * the repeater is bound, LoadData compares that sum with the order's goods money to show an extra
 * discount rate, so the comparison must come after DataBind.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.WebBase;
using FenbeNor.Components;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin
{
	public class AdminOrderFormShow : FenbeNor.Components.WebBase.CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.Literal CName;
		protected System.Web.UI.WebControls.Literal CEmail;
		protected System.Web.UI.WebControls.Literal CTelephone;
		protected System.Web.UI.WebControls.Literal CZipCode;
		protected System.Web.UI.WebControls.Literal PayMentName;
		protected System.Web.UI.WebControls.Literal SendMethodName;
		protected System.Web.UI.WebControls.Literal CAddress;
		protected System.Web.UI.WebControls.Literal OrderFormNum;
		protected System.Web.UI.WebControls.Literal JoinDate;
		protected System.Web.UI.WebControls.Literal GoodsMoney;
		protected System.Web.UI.WebControls.Literal OrderFormMoney;
		protected System.Web.UI.WebControls.Repeater ListGoods;
		protected System.Web.UI.WebControls.Literal SendMethodMoney;
		protected System.Web.UI.WebControls.Literal GoodsName;
		protected System.Web.UI.WebControls.Literal GoodsUnit;
		protected System.Web.UI.WebControls.Literal GoodsCount;
		protected System.Web.UI.WebControls.Literal MarketPrice;
		protected System.Web.UI.WebControls.Literal MemberPrice;
		protected System.Web.UI.WebControls.Literal GoodsCountMoney;
		protected System.Web.UI.WebControls.Literal Remark;
		protected System.Web.UI.WebControls.Literal InvoiceInfo;



		
		#region 页面初始化 OnInit(EventArgs e)
		protected override void OnInit(EventArgs e)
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
			this.ListGoods.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.ListGoods_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		#region 运行权限检查及初始化 IsHaveAuth()
		private void IsHaveAuth()
		{            
			CheckAuth(AuthorityName.AdminOrder);			
		}
		#endregion


		#region 页面载入 Page_Load(object sender, System.EventArgs e)
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Details are loaded only on the first request, and postbacks keep the displayed
			// values from view state.
			if ( !IsPostBack )
			{
				LoadData();
			}
		}
		#endregion

		#region LoadData()
		private void LoadData()
		{
			// A missing id converts to 0, and a non-numeric id throws a FormatException.
			OrderForm order = new OrderForm(Convert.ToInt32(Request.QueryString["id"]));
			CName.Text = Server.HtmlEncode(order.CName);
			CEmail.Text = Server.HtmlEncode(order.CEmail);
			CTelephone.Text = Server.HtmlEncode(order.CTelephone);
			CZipCode.Text = Server.HtmlEncode(order.CZipCode);
			PayMentName.Text = order.PaymentName;
			if(order.IsSuccess == 2)
			{
				PayMentName.Text = PayMentName.Text + "<font color = red>（支付成功）</font>";
			}
			SendMethodName.Text = order.SendMethodName;
			CAddress.Text = Server.HtmlEncode(order.CAddress);
			Remark.Text = Server.HtmlEncode(order.Remark);
			if(order.NeedInvoice)
			{
				InvoiceInfo.Text = "需要发票　发票票头：" + Server.HtmlEncode(order.InvoiceTitle);
			}
			OrderFormNum.Text = Server.HtmlEncode(order.Number);
			JoinDate.Text =  order.JoinDate.ToString();
			GoodsMoney.Text = Sit.GetMoneyString(order.GoodsMoney);
			SendMethodMoney.Text = Sit.GetMoneyString(order.SendMethodMoney);
			// The order total is goods plus shipping. For example, 100 plus 10 is shown as 110.
			OrderFormMoney.Text = Sit.GetMoneyString(order.GoodsMoney + order.SendMethodMoney);
			if(order.UsedGCMoney!=0)
			{
				OrderFormMoney.Text = OrderFormMoney.Text + " (已支付" + Sit.GetMoneyString(order.UsedGCMoney) +")";
			}

			
			Dt = order.GetOrderFormDetailAndGoodsProvider();
			ListGoods.DataSource = Dt;
			ListGoods.DataBind();	
			// goodsTotalMoney holds the sum of row subtotals only after DataBind. For example,
			// rows summing to 200 against GoodsMoney 160 give (160/200)*100 = 80. The rate is
			// shown only when the sum exceeds GoodsMoney, so it stays below 100.
			if(this.goodsTotalMoney > order.GoodsMoney)
			{
                int rate = Convert.ToInt32((order.GoodsMoney/this.goodsTotalMoney)*100);
                GoodsMoney.Text = GoodsMoney.Text + "<font color = blue>(享受" + rate.ToString() + "折上折优惠)</font>";
			}

		}

		#endregion

		/// <summary>
		/// A new page instance serves each request, so the sum starts at 0 and counts only the rows
		/// bound in that request.
		/// </summary>
		private decimal goodsTotalMoney = 0;
		#region ListGoods_ItemDataBound(object sender, RepeaterItemEventArgs e)
		private void ListGoods_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			if( e.Item.ItemType == ListItemType.Item || 
				e.Item.ItemType == ListItemType.AlternatingItem )
			{
				Drv = (DataRowView)e.Item.DataItem;
				Components.Business.GoodsProvider provider = new Components.Business.GoodsProvider(Drv.Row);
				string number = Drv["GoodsNumber"].ToString();
				// A blank goods number is shown as " - ".
				if(number.Trim() == "")
				{
					number = " - ";
				}
				BinderLiteral((Literal)e.Item.FindControl("GoodsNumber"),number); //编号
				BinderLiteral((Literal)e.Item.FindControl("GoodsName"),Drv["GoodsName"].ToString()); //名称
				BinderLiteral((Literal)e.Item.FindControl("GoodsUnit"),Drv["GoodsUnit"].ToString()); //单位
				BinderLiteral((Literal)e.Item.FindControl("GoodsCount"),Drv["GoodsCount"].ToString());//个数
				BinderLiteral((Literal)e.Item.FindControl("MarketPrice"),Sit.GetMoneyString(Convert.ToDecimal(Drv["MarketPrice"])));
				BinderLiteral((Literal)e.Item.FindControl("MemberPrice"),Sit.GetMoneyString(Convert.ToDecimal(Drv["MemberPrice"])));
				Literal countmoney = (Literal)e.Item.FindControl("GoodsCountMoney");//小计
				int rate = (int)Sit.GetID(Drv["Discount"],100);                
				// The subtotal is count times member price times rate over 100. For example, 3 ×
				// 20 × 90 / 100 = 54. All multiplication is done in decimal before the division.
				decimal cm = Convert.ToInt32(Drv["GoodsCount"]) * Convert.ToDecimal(Drv["MemberPrice"]) * rate / 100;
				BinderLiteral(countmoney,Sit.GetMoneyString(cm));
				// The discount label is added only when the rate is not 100.
				if(rate != 100)
				{
					countmoney.Text = countmoney.Text + " (<font color=red>" + rate + "</font>折优惠)";
				}
				string customerrealname = "无供货商";
				// A provider that cannot be loaded shows the default no-supplier text instead of a
				// name.
				if(!provider.HaveError)
				{
					customerrealname = provider.RealName;
				}
				BinderLiteral((Literal)e.Item.FindControl("provider"),customerrealname); //供货商
				this.goodsTotalMoney = this.goodsTotalMoney + cm;
			}

		}
		#endregion	
	}
}
