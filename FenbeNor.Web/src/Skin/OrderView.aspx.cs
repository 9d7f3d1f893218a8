/*
 * Shows one order's consignee, shipping, payment and goods lines for the order ID in the query
 * string. InitData loads the order and binds its detail rows, whose handler sums the discounted
 * line amounts in goodsTotalMoney. It then compares that sum with the stored goods money to show
 * an overall discount percentage.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	///		OrderView 的摘要说明。
	/// </summary>
	public class OrderView : CalveLiaControlFullPage
	{
		protected System.Web.UI.WebControls.Literal CName;
		protected System.Web.UI.WebControls.Literal CEmail;
		protected System.Web.UI.WebControls.Literal CTelephone;
		protected System.Web.UI.WebControls.Literal CZipCode;
		protected System.Web.UI.WebControls.Literal PayMentName;
		protected System.Web.UI.WebControls.Literal SendMethodName;
		protected System.Web.UI.WebControls.Literal CAddress;
		protected System.Web.UI.WebControls.Literal JoinDate;
		protected System.Web.UI.WebControls.Literal OrderFormNum;
		protected System.Web.UI.WebControls.Literal OrderFormMoney;
		protected System.Web.UI.WebControls.Literal SendMethodMoney;
		protected System.Web.UI.WebControls.Literal GoodsMoney;
		protected System.Web.UI.WebControls.Repeater ListGoods;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			BinderTitle(Language.Member_OrderDetail_PageTitle);
			if(!IsPostBack)
			{
				InitData();
			}
		}

		private void InitData()
		{
			try
			{
				OrderForm order=new OrderForm(Convert.ToInt32(Request.QueryString["id"]));
				// An order that belongs to another user is replaced by OrderForm(0), so the page
				// renders that object instead of the requested one.
				if(order.UserID!=Convert.ToInt32(User.GetUserCookie(UserCookie.ID)))
					order=new OrderForm(0);
				CName.Text=HttpUtility.HtmlEncode(order.CName);
				CEmail.Text=HttpUtility.HtmlEncode(order.CEmail);
				CTelephone.Text=HttpUtility.HtmlEncode(order.CTelephone);
				CZipCode.Text=HttpUtility.HtmlEncode(order.CZipCode);
				PayMentName.Text=order.PaymentName;
				SendMethodName.Text=order.SendMethodName;
				CAddress.Text=HttpUtility.HtmlEncode(order.CAddress);
				OrderFormNum.Text=order.Number;
				JoinDate.Text=order.JoinDate.ToString();
				SendMethodMoney.Text=Sit.GetMoneyString(order.SendMethodMoney);
				// This total does not subtract used gift certificates; when they are nonzero, they
				// are shown as an already paid note instead.
				OrderFormMoney.Text=Sit.GetMoneyString(order.GoodsMoney+order.SendMethodMoney);
				
				if(order.UsedGCMoney!=0)
				{
					OrderFormMoney.Text+=" ("+Language.Member_OrderInfo_payed+Sit.GetMoneyString(order.UsedGCMoney)+")";
				}
				// Binding runs ListGoods_ItemDataBound for each row, so goodsTotalMoney is
				// complete only after this call.
				dt=order.GetOrderFormDetail();
				ListGoods.DataSource=dt;
				ListGoods.DataBind();
				GoodsMoney.Text=Sit.GetMoneyString(order.GoodsMoney);
				// A bound sum above the stored goods money is shown as a percentage: lines of 200
				// against 170 stored give 170/200*100 = 85, rounded by Convert.ToInt32.
				if(goodsTotalMoney>order.GoodsMoney)
				{
					int discount=Convert.ToInt32(order.GoodsMoney/goodsTotalMoney*100);
					GoodsMoney.Text+="<font color = blue>("+Language.Member_OrderInfo_DiscountInfo_1.Replace("$discount$",discount.ToString())+")</font>";
				}
			}
			catch(Exception exp)
			{
				Response.Write(exp.Message);
				Response.End();
			}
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
            this.ListGoods.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.ListGoods_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

        /// <summary>
        /// Sum of the line amounts after per-line discounts, filled during binding and read by
        /// InitData.
        /// </summary>
        decimal goodsTotalMoney = 0;

		private void ListGoods_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
			{
				drv=(DataRowView)e.Item.DataItem;
				//记录数
				BinderLiteral((Literal)e.Item.FindControl("GoodsNumber"),drv["GoodsNumber"].ToString());
				BinderLiteral((Literal)e.Item.FindControl("GoodsName"),drv["GoodsName"].ToString());
				BinderLiteral((Literal)e.Item.FindControl("GoodsUnit"),drv["GoodsUnit"].ToString());
				BinderLiteral((Literal)e.Item.FindControl("GoodsCount"),drv["GoodsCount"].ToString());
				BinderLiteral((Literal)e.Item.FindControl("MarketPrice"),Sit.GetMoneyString(Convert.ToDecimal(drv["MarketPrice"])));
				BinderLiteral((Literal)e.Item.FindControl("MemberPrice"),Sit.GetMoneyString(Convert.ToDecimal(drv["MemberPrice"])));
				Literal goodsCount=(Literal)e.Item.FindControl("GoodsCountMoney");
				// The line amount is quantity times member price times the discount over 100: 3 at
				// 20 with a discount of 90 gives 54. A discount of 100 adds no note.
				int discount=(int)Sit.GetID(drv["Discount"],100);
				decimal tempCount=Convert.ToInt32(drv["GoodsCount"])*Convert.ToDecimal(drv["MemberPrice"])*discount/100;
				BinderLiteral(goodsCount,Sit.GetMoneyString(tempCount));
				if(discount!=100)
				{
					goodsCount.Text+=" (<font color=red>"+discount+"</font>"+Language.ShopCart_Discount+")";
				}
				goodsTotalMoney+=tempCount;
			}
		}
	}
}
