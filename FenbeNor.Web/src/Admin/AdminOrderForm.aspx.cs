/*
 * Lists orders in an admin grid, filters them by number, state and date range, and lets an admin
 * delete rows or change an order's state. Page_Load calls LoadData on every request. Each grid or
 * pager handler then changes CurrentPageIndex or EditItemIndex and calls LoadData again, so the
 * grid is rebound after the change. LoadData takes its filters from the query string on first load
 * and from the form controls on postback, keeps the page size in session, and binds the result.
 * ItemCreated adds the confirm scripts and a replacement pager, and ItemDataBound formats rows and
 * builds the state dropdown that UpdateCommand reads back.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.WebBase;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.WebControlLibrary;
namespace FenbeNor.Web.Admin
{
	public class AdminOrderForm : CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.DropDownList OrderState;
		protected System.Web.UI.WebControls.Button SearchOrder;
		protected System.Web.UI.WebControls.TextBox OrderFormNum;
		protected System.Web.UI.WebControls.TextBox JoinDate1;
		protected System.Web.UI.WebControls.TextBox JoinDate2;
		protected System.Web.UI.WebControls.DropDownList countList;
		protected System.Web.UI.WebControls.DataGrid ListOrder;



		#region 页面初始化 OnInit(EventArgs e)
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			// The authority check runs during init, after the handlers are wired, so it comes
			// before Page_Load and before any grid event handler.
			IsHaveAuth();
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.SearchOrder.Click += new System.EventHandler(this.SearchOrder_Click);
			this.ListOrder.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.ListOrder_ItemCreated);
			this.ListOrder.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.ListOrder_ItemCommand);
			this.ListOrder.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.ListOrder_PageIndexChanged);
			this.ListOrder.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.ListOrder_CancelCommand);
			this.ListOrder.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.ListOrder_EditCommand);
			this.ListOrder.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.ListOrder_UpdateCommand);
			this.ListOrder.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.ListOrder_ItemDataBound);
			this.ListOrder.SelectedIndexChanged += new System.EventHandler(this.ListOrder_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 页面载入 Page_Load(object sender, System.EventArgs e)


		private void Page_Load(object sender, System.EventArgs e)
		{
			Page.SmartNavigation = false;
			if ( !IsPostBack )
			{
				// The state dropdown and the page-size list are filled only on the first request,
				// and postbacks keep their items and selections from view state.
				LoadDropList();
				//设置分页控件里dropDownList的内容
				string[] tempArray = {"10","15","20","25","30","35","40","45", "50"};
				countList.DataSource = tempArray;
				countList.DataBind();
				
				if(Session["OrderListPageSize"]==null)
				{
					// The session value must be one of the listed sizes, or setting SelectedValue
					// throws. LoadData writes back only values taken from this same list, so the
					// round trip stays consistent.
					countList.SelectedValue = "15";
				}
				else
				{
					countList.SelectedValue = Session["OrderListPageSize"].ToString();
				}
			}
			
						
			JoinDate1.Attributes["onclick"]="oCalendarChs.getDateString(this,oCalendarChs)";
			JoinDate2.Attributes["onclick"]="oCalendarChs.getDateString(this,oCalendarChs)";
			// This runs on postbacks too. Control event handlers run after Load, so on a postback
			// the grid is bound here first and bound again by the handler.
			LoadData();
		}

		#endregion


		#region 运行权限检查及初始化 IsHaveAuth()
		private void IsHaveAuth()
		{            
			CheckAuth(AuthorityName.AdminOrder);			
		}
		#endregion


		#region 加载数据和初始化 LoadData()

		/// <summary>
		/// 加载数据
		/// </summary>
		private void LoadData()
		{
			string search; //传递过来的搜索的订单号
			string orderstate; //传递过来的搜索的订单类型
			OrderForm order = new OrderForm();
			if(!IsPostBack)
			{
				// The first request can come with ?search= and ?state=. A missing state becomes
				// "0", and that value is both the filter and the navigation marker written at the
				// end.
				search = Request.QueryString["search"];
				orderstate = Request.QueryString["state"];
				if(search!=null)
				{
					order.Number = search;
					OrderFormNum.Text = search;
				}
				if(orderstate==null)
                     orderstate = "0";
				order.State = Convert.ToInt32(orderstate);
			}
			else
			{
				order.Number = OrderFormNum.Text.Trim();
				order.State = Convert.ToInt32(OrderState.SelectedValue);
				orderstate = order.State.ToString();
				// The date range is applied only when both boxes hold valid dates. A single filled
				// box is ignored rather than used as an open-ended bound.
				if( Sit.IsDate(JoinDate1.Text) && Sit.IsDate(JoinDate2.Text))
				{
                    order.SearchStartDate = JoinDate1.Text;
					order.SearchEndDate = JoinDate2.Text;
				}

			}
			
			// The result is kept in Dt so that the pager built in ListOrder_ItemCreated can count
			// its rows.
			Dt = order.SelectOrderForm();
			ListOrder.DataKeyField = "OrderFormID";
			ListOrder.DataSource = Dt;
			// The chosen page size is saved for later visits. PageSize is set before the page
			// index is worked out, so the index is checked against the new size.
			Session["OrderListPageSize"] = countList.SelectedValue;
			ListOrder.PageSize = Convert.ToInt32(countList.SelectedValue);
			ListOrder.CurrentPageIndex = Sit.GetCurrentPage(ListOrder,Dt);
			ListOrder.DataBind();
			// State "0" is sent to the client script as "6", and any other state is sent as is.
			// For example, state=2 yields currentVavi = 2, and SetCurrentNavi runs on window load.
			this.Page.RegisterStartupScript("navi","<script>var currentVavi = "+(orderstate=="0"?"6":orderstate)+";window.onload = SetCurrentNavi</script>");
		}

		/// <summary>
		/// 绑定下拉列表
		/// </summary>
		private void LoadDropList()
		{
			string[] tempw = OrderForm.OrderStates3;
			for(int i=0;i<tempw.Length;i++)
			{
				// Each item's value is its index in OrderStates3. For example, with ?state=2 the
				// third item is preselected, and LoadData converts the selected value back to the
				// state number.
				ListItem list = new ListItem(tempw[i],i.ToString());
				if(Request.QueryString["state"] != null && Request.QueryString["state"] == i.ToString())
				{
					list.Selected = true;
				}
				OrderState.Items.Add(list);
			}
			OrderState.DataBind();			
		}
		#endregion


		#region ListOrder_ItemCreated(object sender, DataGridItemEventArgs e)
		private void ListOrder_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if ( e.Item.ItemType == ListItemType.Item || 
				 e.Item.ItemType == ListItemType.AlternatingItem ) 
			{
				//DataGrid控件由.NET Framework提供，因此其控件的属性、方法、
				//事件、Template的TemplateType等都不能修改。为了在每次数据
				//绑定后弹出确认窗口，需要使用以下语句为泛型为LinkButton的
				//控件张附加个说明信息，以便绑定时执行。

				LinkButton OrderDel = (LinkButton)e.Item.Cells[e.Item.Cells.Count-2].FindControl("OrderDel");
				OrderDel.Attributes.Add("onclick","return confirm('您确定要删除该订单吗？');");
				
				Sit.SetRowColor(e); //鼠标离开和停留时的行颜色
			}
			if ( e.Item.ItemType == ListItemType.Header ) 
			{
				CheckBox CheckAll = (CheckBox)e.Item.FindControl("CheckAll");
				CheckAll.Attributes.Add("onclick","CheckAll(this,"+ListOrder.ClientID + ")");
				this.RegisterStartupScript("Check",Sit.CheckAll());
			}
			if ( e.Item.ItemType == ListItemType.Pager ) 
			{
				Pagination pg = new Pagination();

				int totalCount = 0;
				// Dt can still be null when the grid rebuilds its rows before LoadData has run.
				// The count then falls back to 0.
				if(Dt!=null)
				{
					totalCount = Dt.DefaultView.Count;
				}
				pg.TotalRecord = totalCount;
				// The pager shows pages from 1. Grid index 0 is shown as page 1.
				pg.CurrentPageIndex= ListOrder.CurrentPageIndex + 1;
				pg.PageSize = ListOrder.PageSize;
				
				// The pager is created again on every ItemCreated, and its events are wired here.
				// This keeps its clicks working on postback.
				pg.ChangePageClick += new CommandEventHandler(pg_ChangePageClick);
				pg.SelectedChangePage += new EventHandler(pg_SelectedChangePage);

				
				pg.EnableViewState = true;
				e.Item.Cells[0].Controls.Clear();
				e.Item.Cells[0].Controls.Add(pg);
				
			}			
		}
		#endregion


		#region ListOrder_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		private void ListOrder_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			ListOrder.CurrentPageIndex = e.NewPageIndex;
			// Changing the page leaves edit mode, so no row on the new page opens as edited.
			ListOrder.EditItemIndex = -1;
			LoadData();
		}
		#endregion


		#region ListOrder_ItemDataBound(object sender, DataGridItemEventArgs e)
		private void ListOrder_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string[] ordercol = OrderForm.OrderStates4;
			// This is reset on each call, so the payment-success mark belongs only to the row
			// being bound.
			string success = "";
			if( e.Item.ItemType == ListItemType.Item || 
				e.Item.ItemType == ListItemType.AlternatingItem )		
			{
				OrderForm order = new OrderForm(((DataRowView)e.Item.DataItem).Row);
				Literal ordercolum = new Literal();
				// State 0 rows get a warning tooltip and a red label. The label is taken from
				// OrderStates4 by state number, so each stored state must be a valid index there.
				if(order.State == 0)
				{
					e.Item.Attributes.Add("title","该订单可能被非法修改，请确认货款到后在发货！");
					ordercolum.Text = "<Font color = red>" + ordercol[order.State] + "</font>　";					
				}
				else
				{
				  ordercolum.Text = ordercol[order.State]+" ";
				}
				e.Item.Cells[8].Controls.AddAt(0,ordercolum);
				// The cell is overwritten with the raw GoodsMoney value and not the bound,
				// formatted text.
				e.Item.Cells[6].Text = order.GoodsMoney.ToString();//无任何含义，只为去掉有形的￥符号
				// When the last cell holds "2", a payment-success mark is added after the text in
				// cell 3.
				if( e.Item.Cells[e.Item.Cells.Count-1].Text == "2" )
				{
					success = "<Font color = red>(支付成功)</font>";
				}
				e.Item.Cells[3].Text = e.Item.Cells[3].Text + success;

				//给超链接赋页面值
				HyperLink link = (HyperLink)e.Item.Cells[e.Item.Cells.Count-1].FindControl("OrderLink");
				// The detail link passes the row's OrderFormID data key as ?id=, which
				// AdminOrderFormShow reads, and opens it in a new window.
				link.NavigateUrl = "AdminOrderFormShow.aspx?id=" + ListOrder.DataKeys[e.Item.ItemIndex];
				link.Target = "_blank";
			}

			
			if( e.Item.ItemType == ListItemType.EditItem ) 
			{
				//修改文本框
				e.Item.Cells[3].Text = ((TextBox)e.Item.Cells[3].Controls[0]).Text;
				e.Item.Cells[4].Text = ((TextBox)e.Item.Cells[4].Controls[0]).Text; //姓名
				e.Item.Cells[5].Text = ((TextBox)e.Item.Cells[5].Controls[0]).Text; //email
				e.Item.Cells[6].Text = Sit.GetMoneyString(Convert.ToDecimal(((TextBox)e.Item.Cells[6].Controls[0]).Text)); //总额
				//加载下拉菜单
				DropDownList LState = new DropDownList();
                LState.ID = "LState";
				// Cell 7's edit box holds the current state number, which must be an integer for
				// the conversion to work.
				int statevalue = Convert.ToInt32(((TextBox)e.Item.Cells[7].Controls[0]).Text);
				// The loop starts at 1, so state 0 is never offered as a choice when editing.
				for(int i=1;i<ordercol.Length;i++)
				{
				  ListItem list = new ListItem(ordercol[i],i.ToString());
				  if(statevalue == i)
					  list.Selected = true;
				  LState.Items.Add(list);
				}
				LState.DataBind();
				e.Item.Cells[7].Text = "";
				// The dropdown's ID "LState" is what UpdateCommand looks up, so the two must
				// match.
				e.Item.Cells[8].Controls.AddAt(0,LState);
			}
		}
		#endregion


		#region ListOrder_ItemCommand(object source, DataGridCommandEventArgs e)

		private void ListOrder_ItemCommand(object source, DataGridCommandEventArgs e)
		{

			if( e.Item.ItemType == ListItemType.Item || 
				e.Item.ItemType == ListItemType.AlternatingItem )
			{             
				// The grid raises ItemCommand for every command, including Edit, Update and
				// Cancel, before their specific handlers. Only "Del" acts here, and the LoadData
				// below runs for all of them.
				switch (e.CommandName)
				{
					case "Del":
						OrderForm Order = new OrderForm(Convert.ToInt32(ListOrder.DataKeys[e.Item.ItemIndex]));
						Order.Delete();
						break;
					default:
						break;
				}
			}			
			LoadData();
		}

		#endregion
		

		#region ListOrder_EditCommand(object source, DataGridCommandEventArgs e)
		private void ListOrder_EditCommand(object source, DataGridCommandEventArgs e)
		{
			ListOrder.EditItemIndex = e.Item.ItemIndex;
			LoadData();
		}
		#endregion


		#region ListOrder_CancelCommand(object source, DataGridCommandEventArgs e)
		private void ListOrder_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			ListOrder.EditItemIndex = -1;
			LoadData();
		}
		#endregion


		#region ListOrder_UpdateCommand(object source, DataGridCommandEventArgs e)
		private void ListOrder_UpdateCommand(object source, DataGridCommandEventArgs e)
		{            	
			OrderForm order = new OrderForm(Convert.ToInt32(ListOrder.DataKeys[e.Item.ItemIndex]));
			// The old state is kept before the new one is assigned, so the check below can tell
			// whether the order is newly entering state 3.
			int oldState = order.State;
			order.State = Convert.ToInt32(((DropDownList)e.Item.FindControl("LState")).SelectedValue);
			order.Update();
			order.GetOrderFormGoods(order);
			// State 3 upgrades the buyer by the order's goods amount and assigns the gift
			// certificate if one is set (GCID not 0). This runs only when the order moves into
			// state 3 from another state.
			if(order.State == 3 && oldState != 3)
			{
				User user = new User(order.UserID);
				user.Upgrade(order.GoodsMoney);
                
				if(order.GCID != 0)
				{
					GiftCertificate gc = new GiftCertificate(order.GCID);
					gc.AddUser(order.UserID);
					
				}
			}
			// Edit mode is cleared before rebinding, so the updated row shows as a normal row.
			ListOrder.EditItemIndex = -1;
			LoadData();

		}
		#endregion


		#region 搜索订单
		private void SearchOrder_Click(object sender, System.EventArgs e)
		{
			
		}
		#endregion

		#region pg_ChangePageClick指定数据要换页时触发该事件
		/// <summary>
		/// 指定数据要换页时触发该事件
		/// </summary>
		/// <param name="sender">事件源</param>
		/// <param name="e">换页事件相关参数</param>
		private void pg_ChangePageClick(object sender, CommandEventArgs e)
		{
			// The command argument is used directly as the grid's page index.
			ListOrder.CurrentPageIndex = Convert.ToInt32(e.CommandArgument);
			LoadData();
		}
		#endregion

		#region pg_SelectedChangePage下拉不同页，指定要切换的页面
		/// <summary>
		/// 下拉不同页，指定要切换的页面
		/// </summary>
		/// <param name="sender">事件源</param>
		/// <param name="e">换页事件相关参数</param>
		private void pg_SelectedChangePage(object sender, EventArgs e)
		{
			// The sender is the pager's dropdown, and its selected value becomes the page index.
			ListOrder.CurrentPageIndex = Convert.ToInt32(((DropDownList)sender).SelectedValue);
			LoadData();
		}
		#endregion

		#region ListOrder_SelectedIndexChanged(object sender, System.EventArgs e)

		private void ListOrder_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		#endregion

	}
}
