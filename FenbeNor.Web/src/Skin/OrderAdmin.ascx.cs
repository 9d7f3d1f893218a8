/*
 * Lists the logged-in member's orders with search by number, date range and state, paging, and
 * cancelling. Page_Load runs on every request, postbacks included. It fills the state drop-down,
 * registers the calendar and search scripts, and calls InitData, which builds an OrderForm filter
 * from the query string, searches the member's orders and passes the view to BindData for paged
 * binding. The search script sends the filter back in the query string, and url keeps that filter
 * with a $Page$ placeholder for pager links. Cancelling goes through OrderList_ItemCommand, which
 * updates the order and calls InitData again.
 */
namespace FenbeNor.Web.Skin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Configs;

	using FenbeNor.Components.WebBase;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Utility;

    public class OrderAdmin : CalveLiaControl
	{
		protected System.Web.UI.WebControls.Literal CurrentUser;
		protected System.Web.UI.WebControls.Literal TotalCount;
		protected System.Web.UI.WebControls.Repeater OrderList;
		protected System.Web.UI.WebControls.Panel CurrentOrder;
		protected System.Web.UI.WebControls.Literal NoOrder;
		protected System.Web.UI.WebControls.Button SearchOrder;
		protected System.Web.UI.WebControls.Panel SearchOrderList;
		protected System.Web.UI.WebControls.Panel InexistenceOrder;
		protected System.Web.UI.WebControls.Literal HeaderTitle;
		protected System.Web.UI.WebControls.Literal HeaderDescription;
		protected System.Web.UI.WebControls.Literal HeaderBulletinDate;
		protected System.Web.UI.WebControls.Literal PageSize;
		protected System.Web.UI.WebControls.Literal PageNumber;
		protected System.Web.UI.WebControls.Panel Paging;
		protected System.Web.UI.WebControls.DropDownList OrderState;
		protected System.Web.UI.WebControls.Literal HeaderKeyWords;

        /// <summary>
        /// Pager link pattern that InitData sets before BindData passes it to RepeaterDataBind.
        /// </summary>
        string url;

		private void Page_Load(object sender, System.EventArgs e)
		{
			BinderLiteral(HeaderTitle,Language.Member_OrderList_PageTitle);
			BinderLiteral(HeaderBulletinDate,DateTime.Now.ToString("d"));
            CurrentUser.Text = User.GetUserCookie(UserCookie.Name);

			
			// Refilled on every load, before InitData sets its SelectedValue.
			OrderForm.BindDropDownList(OrderState);
			InitCalendar();
			InitSearch();	
			// Because this runs on postbacks too, a Cancel postback binds the list here and again
			// after the command is handled.
			InitData();
		}

		private void InitCalendar()
		{
			System.Text.StringBuilder scriptCalendar = new System.Text.StringBuilder();
			scriptCalendar.Append("<script >");
			scriptCalendar.Append("var oCalendarChs= new PopupCalendar('oCalendarChs');");
			scriptCalendar.Append("oCalendarChs.weekDaySting=new Array('日','一','二','三','四','五','六');");
			scriptCalendar.Append("oCalendarChs.monthSting=new Array('一月','二月','三月','四月','五月','六月','七月','八月','九月','十月','十一月','十二月');");
			scriptCalendar.Append("oCalendarChs.oBtnTodayTitle='今天';");
			scriptCalendar.Append("oCalendarChs.oBtnCancelTitle='取消';");
			scriptCalendar.Append("oCalendarChs.Init();");
			scriptCalendar.Append("</script>");
			string _script = scriptCalendar.ToString();
			// Registered under the key Setfirstfocus; a second registration with that key on the
			// same page is ignored.
			this.Page.RegisterClientScriptBlock("Setfirstfocus", _script);
		}

		private void InitSearch()
		{
			// Only the first instance on a page registers searchOrder, so the function reads the
			// ClientID of that instance's drop-down.
			if(!this.Page.IsStartupScriptRegistered("searchOrder"))
			{
				System.Text.StringBuilder scriptCalendar = new System.Text.StringBuilder();
				scriptCalendar.Append("<script >");
				scriptCalendar.Append("function searchOrder(){");
				scriptCalendar.Append("var o = document.getElementById('orderID');");
				scriptCalendar.Append("var s = document.getElementById('start');");
				scriptCalendar.Append("var e = document.getElementById('end');");
				scriptCalendar.Append("var os = document.getElementById('" + this.OrderState.ClientID + "');");
				// The orderID, start and end elements must exist in the markup; InitData reads
				// their values back as o, s and e, and the state as os.
				scriptCalendar.Append("window.location = 'MemberShip.aspx?c=1&o='+o.value+'&s='+s.value+'&e='+e.value+'&os='+os.options[os.selectedIndex].value;}");
				scriptCalendar.Append("</script>");
				string _script = scriptCalendar.ToString();
				this.Page.RegisterStartupScript("searchOrder", _script);
			}
		}

		private void InitData()
		{
			// A missing os means 0, used both as the state filter and for the navigation
			// highlight; a non-numeric os throws.
			int os = Request.QueryString["os"] != null ? Convert.ToInt32(Request.QueryString["os"]) : 0;
			this.Page.RegisterStartupScript("SetCurrentNavi","<script>SetCurrentNavi(" + os + ")</script>");
				
			OrderForm orderform = new OrderForm();
			orderform.State = os;
			// os must be one of the values filled into OrderState, since setting SelectedValue to
			// a value not in the list throws.
			OrderState.SelectedValue = os.ToString();
			if(Request.QueryString["o"] != null)
			{
				orderform.Number = Request.QueryString["o"];
			}
			if(Request.QueryString["s"] != null)
			{
				orderform.SearchStartDate = Request.QueryString["s"];
			}
			if(Request.QueryString["e"] != null)
			{
				orderform.SearchEndDate = Request.QueryString["e"];
			}

            // Raw query values are copied into the pattern, so missing ones become empty, and
            // $Page$ is left for the pager to fill.
            url = "MemberShip.aspx?c=1&o=" + Request.QueryString["o"] + "&s=" + Request.QueryString["s"] + "&e=" + Request.QueryString["e"] + "&os=" + Request.QueryString["os"] + "&page=$Page$";

            DataTable dt = orderform.OrderFormSearch(Convert.ToInt32(Sit.IsNumericForTry(User.GetUserCookie(UserCookie.ID), "0")));

			// An empty table sends BindData down its no-orders branch.
			if(dt == null)
			{
				dt = new DataTable();
			}

			dataView = dt.DefaultView;

			BindData(dataView);
		}

		private void BindData(DataView dataView)
		{
			if(dataView != null && dataView.Count > 0)
			{
				Paging.Controls.Clear();
				// The panel is cleared first because BindData can run twice in one request after a
				// cancel, which would otherwise add a second pager.
				Paging.Controls.AddAt(0,FenbeNor.Components.Utility.Pagination.Paging());
				FenbeNor.Components.Utility.Pagination p = new FenbeNor.Components.Utility.Pagination();
				// PageSize and PageNumber are read from literals in the markup and must hold
				// integers.
				p.PageSize = Convert.ToInt32(PageSize.Text);
				p.PageNumber = Convert.ToInt32(PageNumber.Text);
                p.RepeaterDataBind(OrderList, dataView, Paging, url);
				// This is the count of all matching orders, not of the current page.
				TotalCount.Text = dataView.Count.ToString();
			}
			else
			{
				TotalCount.Text = "0";
				InexistenceOrder.Visible = true;
				// Without os no search was made, so the whole order panel is hidden with the plain
				// empty text; with os the panel stays but its result list is hidden with the
				// search-empty text.
				if(Request.QueryString["os"] == null)
				{
					CurrentOrder.Visible = false;
					NoOrder.Text = Language.Member_OrderList_Empty;
				}
				else
				{
					CurrentOrder.Visible = true;
					SearchOrderList.Visible = false;
					NoOrder.Text = Language.Member_OrderList_SearchOrderEmpty;
				}
			}
		}

		private void OrderList_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				drv = (DataRowView)e.Item.DataItem;

				HtmlAnchor OrderFormNumber = (HtmlAnchor)e.Item.FindControl("OrderFormNumber");
				BinderHtmlAnchor(OrderFormNumber,drv["OrderFormNum"].ToString(),"../../" + UrlLink.GetOrderView(drv["OrderFormID"].ToString()),true);

				Literal JoinDate = (Literal)e.Item.FindControl("JoinDate");
				BinderLiteral(JoinDate,Convert.ToDateTime(drv["JoinDate"]).ToString());

				Literal UserName = (Literal)e.Item.FindControl("UserName");
				BinderLiteral(UserName,drv["CName"].ToString());

				Literal SendMethodName = (Literal)e.Item.FindControl("SendMethodName");
				BinderLiteral(SendMethodName,drv["SendMethodName"].ToString());

				Literal PayMentName = (Literal)e.Item.FindControl("PayMentName");
				BinderLiteral(PayMentName,drv["PayMentName"].ToString());

				Literal GoodsMoney = (Literal)e.Item.FindControl("GoodsMoney");
				BinderLiteral(GoodsMoney,Sit.GetMoneyString(Convert.ToDecimal(drv["GoodsMoney"])));

				Literal State = (Literal)e.Item.FindControl("State");
				// The stored State indexes OrderStates1 directly, so every state value must lie
				// within that array.
				BinderLiteral(State,OrderForm.OrderStates1[Convert.ToInt32(drv["State"])]);

				HyperLink OrderLink = (HyperLink)e.Item.FindControl("OrderLink");
				BinderHyperLink(OrderLink,"../../" + UrlLink.GetOrderView(drv["OrderFormID"].ToString()),"Images/show.gif",true,Language.Member_OrderList_ViewOrderText);

				LinkButton Cancel = (LinkButton)e.Item.FindControl("Cancel");
                string OrderStateID = drv["State"].ToString();
                // Delivered and cancelled orders get a disabled link; the comparison uses the
                // string form of each enum's integer value.
                if (OrderStateID == Convert.ToString((int)Components.Business.OrderState.Delivered) || OrderStateID == Convert.ToString((int)Components.Business.OrderState.Cancel))
                {
                    Cancel.Enabled = false;
                }
                else
                {
                    Cancel.CommandName = "Cancel";
                    Cancel.CommandArgument = drv["OrderFormID"].ToString();
                    Cancel.Attributes.Add("onclick", "return confirm('" + Language.Member_OrderList_Cancel_Order + "')");
                }
			}
		}

		private void OrderList_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
		{
			// The order is loaded from CommandArgument for every command; only Cancel changes it,
			// setting the cancel state and saving.
			OrderForm order = new OrderForm(Convert.ToInt32(e.CommandArgument));
			switch(e.CommandName)
			{
				case "Cancel":
					order.State = (int)Components.Business.OrderState.Cancel;
					order.Update();
					break;
			}

            // The view assigned here is replaced when InitData rebuilds it from the query string,
            // so the list shown after a cancel follows the current search filter.
            DataTable dt = order.OrderFormSearch(Convert.ToInt32(User.GetUserCookie(UserCookie.ID)));
			if(dt == null)
			{
				dt = new DataTable();
			}

			dataView = dt.DefaultView;

			InitData();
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.OrderList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.OrderList_ItemDataBound);
			this.OrderList.ItemCommand += new System.Web.UI.WebControls.RepeaterCommandEventHandler(this.OrderList_ItemCommand);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		
	}
}
