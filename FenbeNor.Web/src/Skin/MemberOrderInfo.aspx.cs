/*
 * Shows one order to its owner: the number, state, amounts, delivery and payment details,
 * consignee data and goods lines, with buttons to pay online and to print. Page_Load loads the
 * order from the id query value on every request, so both button handlers have it. When the
 * order's user differs from the cookie user, it loads the order for id 0 instead. InitData fills
 * the fields and binds ListGoods. ListGoods_ItemDataBound adds each line's total to
 * goodsTotalMoney, which InitData compares with the order's goods money after binding to show a
 * discount percentage.
 */
using System;
using System.Data;
using System.Web;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using System.Web.UI.WebControls;


namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// MemberOrderInfo的摘要说明。
	/// </summary>
	public class MemberOrderInfo : CalveLiaControlFullPage
	{
		#region 页面控件
		protected System.Web.UI.WebControls.Literal CurrentUser;
		protected System.Web.UI.WebControls.Literal Order;
		protected System.Web.UI.WebControls.Literal orderNumber;
		protected System.Web.UI.WebControls.Literal orderState;
		protected System.Web.UI.WebControls.Literal goodsMoney;
		protected System.Web.UI.WebControls.Literal sendMoney;
		protected System.Web.UI.WebControls.Literal orderMoney;
		protected System.Web.UI.WebControls.Literal orderDate;
		protected System.Web.UI.WebControls.Literal sendMethod;
		protected System.Web.UI.WebControls.Literal payMethod;
		protected System.Web.UI.WebControls.Literal payState;
		protected System.Web.UI.WebControls.Literal remark;
		protected System.Web.UI.WebControls.Button OnlinePay;
		protected System.Web.UI.WebControls.Panel isOnlinePay;
		protected System.Web.UI.WebControls.Literal cName;
		protected System.Web.UI.WebControls.Literal cTelphone;
		protected System.Web.UI.WebControls.Literal cEmail;
		protected System.Web.UI.WebControls.Literal cAddress;
		protected System.Web.UI.WebControls.Literal cZipCode;
		protected System.Web.UI.WebControls.Repeater ListGoods;
        protected Panel CurrentOrder;
        private OrderForm of;
        protected System.Web.UI.WebControls.Button PrintOrder;
		/// <summary>
		/// A running sum of the line totals. It starts at 0 for each request and is filled only
		/// during ListGoods binding.
		/// </summary>
		private decimal goodsTotalMoney = 0;
		private string payStateText = string.Empty;
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN： 该调用是 ASP.NET Web 窗体设计器所必需的。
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
            this.OnlinePay.Click += new EventHandler(OnlinePay_Click);
            this.PrintOrder.Click += new EventHandler(PrintOrder_Click);
            this.ListGoods.ItemDataBound += new RepeaterItemEventHandler(ListGoods_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
            base.BinderTitle(Language.Member_OrderDetail_PageTitle);
			of = new OrderForm(Convert.ToInt32(Request.QueryString["id"]));
			// A missing id converts to 0. When the order's UserID does not equal the cookie user
			// id, the order loaded for id 0 replaces it.
			if (of.UserID != Convert.ToInt32(User.GetUserCookie(UserCookie.ID)))
				of = new OrderForm(0);

			if(!IsPostBack)
				InitData();
		}

		private void InitData()
		{
			BinderLiteral(CurrentUser, User.GetUserCookie(1));
			Order.Text = of.Number;
			orderNumber.Text = of.Number;

			string[] OrderStates =  OrderForm.OrderStates2;
			// States 1 to 5 map to the same index in OrderStates2. Any other value leaves the
			// literal as the markup set it.
			switch(of.State)
			{
				case 1:
					orderState.Text = OrderStates[1];
					break;
				case 2:
					orderState.Text = OrderStates[2];
					break;
				case 3:
					orderState.Text = OrderStates[3];
					break;
				case 4:
					orderState.Text = OrderStates[4];
					break;
				case 5:
					orderState.Text = OrderStates[5];
					break;
			}

            goodsMoney.Text = Sit.GetMoneyString(of.GoodsMoney);
            sendMoney.Text = Sit.GetMoneyString(of.SendMethodMoney);
            orderMoney.Text = Sit.GetMoneyString(of.GoodsMoney + of.SendMethodMoney);

            // When a gift certificate was used, the amount still to pay is appended. For example,
            // goods 100 plus delivery 10 minus a certificate of 30 shows 80.
            if (of.UsedGCMoney != 0)
            {
                orderMoney.Text += " (" + Language.Member_OrderInfo_UsedGCMoney_1 + Sit.GetMoneyString(of.UsedGCMoney) + Language.Member_OrderInfo_UsedGCMoney_2 + "<font color = red>" + Sit.GetMoneyString(of.GoodsMoney + of.SendMethodMoney - of.UsedGCMoney) + "</font>)";
            }

			orderDate.Text = of.JoinDate.ToString();
			sendMethod.Text = of.SendMethodName;
			payMethod.Text = of.PaymentName;

			string[] OnlinePayStates = OrderForm.OnlinePayStates;
			// A value of 2 also hides the online pay button. Values other than 0, 1 and 2 leave
			// the state text empty.
			switch(of.IsSuccess)
			{
				case 0:
					payStateText = OnlinePayStates[0]; break;
				case 1:
					payStateText = OnlinePayStates[1]; break;
				case 2:
					payStateText = OnlinePayStates[2];
					OnlinePay.Visible = false; 
					break;
			}
			payState.Text = payStateText;
			remark.Text = of.Remark;
			// The consignee fields are HTML-encoded before they are placed in the literals.
			cName.Text = HttpUtility.HtmlEncode(of.CName);
			cTelphone.Text = HttpUtility.HtmlEncode(of.CTelephone);
			cEmail.Text = HttpUtility.HtmlEncode(of.CEmail);
			cAddress.Text = HttpUtility.HtmlEncode(of.CAddress);
			cZipCode.Text = HttpUtility.HtmlEncode(of.CZipCode);

			dt = of.GetOrderFormDetail();
			ListGoods.DataSource = dt;
			ListGoods.DataBind();

            // This check must run after DataBind, because only the row handler fills
            // goodsTotalMoney. For example, lines totalling 200 with order goods money of 180 give
            // 180 / 200 * 100 = 90, which replaces $discount$. Convert.ToInt32 rounds halves to
            // the even number.
            if (goodsTotalMoney > of.GoodsMoney)
            {
                int discount = Convert.ToInt32(of.GoodsMoney / goodsTotalMoney * 100);
                goodsMoney.Text += "<font color=red>(" + Language.Member_OrderInfo_DiscountInfo_1.Replace("$discount$", discount.ToString()) + ")</font>";
            }


		}

		private void ListGoods_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			if ((e.Item.ItemType == ListItemType.Item)||(e.Item.ItemType == ListItemType.AlternatingItem))
			{
				drv = (DataRowView)e.Item.DataItem;
	
				BinderLiteral((Literal)e.Item.FindControl("GoodsNumber"), drv["GoodsNumber"].ToString());
				BinderLiteral((Literal)e.Item.FindControl("GoodsName"), drv["GoodsName"].ToString());
				BinderLiteral((Literal)e.Item.FindControl("GoodsUnit"), drv["GoodsUnit"].ToString());
				BinderLiteral((Literal)e.Item.FindControl("GoodsCount"), drv["GoodsCount"].ToString());

                BinderLiteral((Literal)e.Item.FindControl("MarketPrice"), Sit.GetMoneyString(Convert.ToDecimal(drv["MarketPrice"])));
                BinderLiteral((Literal)e.Item.FindControl("MemberPrice"), Sit.GetMoneyString(Convert.ToDecimal(drv["MemberPrice"])));

                //商品总价
                Literal countMoney = (Literal)e.Item.FindControl("GoodsCountMoney");
                // Discount is a percentage where 100 means full price; 100 is also the second
                // argument to Sit.GetID. For example, 3 items at a member price of 50 with a
                // discount of 80 give 3 * 50 * 80 / 100 = 120, and 80 is then shown beside the
                // total.
                int discount = (int)Sit.GetID(drv["Discount"], 100);
                decimal dMoney = Convert.ToInt32(drv["GoodsCount"]) * Convert.ToDecimal(drv["MemberPrice"]) * discount / 100;
                this.BinderLiteral(countMoney, Sit.GetMoneyString(dMoney));
                if (discount != 100)
                    countMoney.Text += " (<font color=red>" + discount+"</font>" + Language.ShopCart_Discount + ")";				
				goodsTotalMoney += dMoney;
			}
		}

		private void OnlinePay_Click(object sender, EventArgs e)
		{
			// Uses the payment type and number of the order that Page_Load loaded for this
			// postback.
			OnlinePay olpay = new OnlinePay(of.PayMentType);
			olpay.GetOnlinePay(of.Number);
		}

        private void PrintOrder_Click(object sender, EventArgs e)
        {
            // The print address is resolved relative to the current folder.
            Response.Redirect("./" + UrlLink.GetOrderPrint(of.ID.ToString()));
        }

	}
}
