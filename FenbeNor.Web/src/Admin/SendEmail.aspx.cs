/*
 * Lets an admin queue one HTML email per member, either for every member of the chosen group or
 * only for the rows ticked in the grid, optionally narrowed by join date or points. Each request
 * rebuilds the group links from the groupID query value and binds the member grid sorted by the
 * column kept in ViewState. Binding replaces each row's first cell with a checkbox and collects
 * its client id into a script array. The click handlers run after this Load-time binding: they
 * read the ticked rows, fetch the matching users, filter the table's DefaultView when asked and
 * insert a MailQueue entry for each remaining row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Mail;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.WebControlLibrary;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Configs;
using FenbeNor.Components.WebBase;
using System.Text;
using System.Globalization;
namespace FenbeNor.Web.Admin
{
	public class SendEmail : CalveLiaAdminPage
	{
		#region 字段
		/// <summary>
		/// Group id from the groupID query value; -1 selects all members rather than one group,
		/// both for the links and for the users loaded.
		/// </summary>
		private int id = 0;
		/// <summary>
		/// Row count of the last bound table, set in LoadData before DataBind so the pager built in
		/// userList_ItemCreated during that bind can read it.
		/// </summary>
		private int itemTotal = 0;
		private FenbeNor.Components.Business.UserGroup ug;
		/// <summary>
		/// Collects one client assignment per data row during binding, such as cbs['cbs0'] set to
		/// that row's checkbox client id, which Script then emits; LoadData resets it before each
		/// bind.
		/// </summary>
		private StringBuilder sb = null;
		/// <summary>
		/// Per-row checked flags captured by getIDS, indexed by row position on the current page.
		/// </summary>
		private bool[] goodsSelectedState = null;
		#endregion

		#region 内建控件声明
		
		protected DataGrid userList;
		protected System.Web.UI.WebControls.CheckBox addCondition;
		protected System.Web.UI.WebControls.TextBox minPoints;
		protected System.Web.UI.WebControls.TextBox maxPoints;
		protected HtmlInputText startTime;
		protected HtmlInputText endTime;
		protected DropDownList emailType;
		protected System.Web.UI.WebControls.Button submitAll;
		protected System.Web.UI.WebControls.Button submitSeleted;
		protected Panel pl;

		#endregion

		#region 页面初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.SmartNavigation=false; 
			id = Sit.GetID(base.Request.QueryString["groupID"]);
			AddNavigation();
			InitCalendar();
			// The default sort, Email ascending, is seeded only on the first request; postbacks
			// keep whatever userList_SortCommand last stored.
			if (!IsPostBack)
			{
				if(this.ViewState["SortExpression"]==null) 
				{
					this.ViewState["SortExpression"]="Email";
					this.ViewState["SortDirection"]="ASC";
				}
			}
			// Binding runs on every request, postbacks included, so the grid and its added
			// checkboxes exist before the button and sort handlers run; the post-data pass ASP.NET
			// makes after Load restores their ticked state for getIDS.
			LoadData();
			// Must follow LoadData, since it emits the cbs entries that binding collected.
			Script();
		}
		private void InitCalendar()
		{
			// Both date boxes open the popup calendar that the script block below declares with
			// Chinese weekday and month names.
			startTime.Attributes["onclick"]="getDateString(this,oCalendarChs)";
			endTime.Attributes["onclick"]="getDateString(this,oCalendarChs)";
			StringBuilder sb = new StringBuilder();
			sb.Append("<script >");
			sb.Append("var oCalendarChs= new PopupCalendar('oCalendarChs');");
			sb.Append("oCalendarChs.weekDaySting=new Array('日','一','二','三','四','五','六');");
			sb.Append("oCalendarChs.monthSting=new Array('一月','二月','三月','四月','五月','六月','七月','八月','九月','十月','十一月','十二月');");
			sb.Append("oCalendarChs.oBtnTodayTitle='今天';");
			sb.Append("oCalendarChs.oBtnCancelTitle='取消';");
			sb.Append("oCalendarChs.Init();");
			sb.Append("</script>");
			string csname1 = sb.ToString();
			this.Page.RegisterClientScriptBlock("Setfirstfocus", csname1);
		}
		/// <summary>
		/// Fills panel pl with an all-members link, then one link per user group, giving the link
		/// whose id equals id the select class. Separators go only between links: with 3 groups the
		/// result is all | g1 | g2 | g3, because i++ &lt; count is false for the last group.
		/// </summary>
		private void AddNavigation()
		{

			ug = new FenbeNor.Components.Business.UserGroup();
			DataTable userGroup = ug.GetAllUserGroupsInfo();
		
			HyperLink hl = new HyperLink();
			if (id == -1)
			{
				hl.CssClass = "select";
			}
			hl.Text = "所有会员";
			hl.NavigateUrl = "SendEmail.aspx?groupID=-1";

			pl.Controls.Add(hl);
			pl.Controls.Add(new LiteralControl(" | "));
		
			int i = 1;
			

			// A null result is treated as no groups, leaving only the all-members link and its
			// separator.
			if (userGroup == null)
				userGroup = new DataTable();

			int count = userGroup.Rows.Count;

			foreach (DataRow dr in userGroup.Rows)
			{
				hl = new HyperLink();
				if(id == Convert.ToInt32(dr["GroupID"]))
				{
					hl.CssClass = "select";
				}
				hl.Text = dr["GroupName"].ToString();
				hl.NavigateUrl = "SendEmail.aspx?groupID=" + dr["GroupID"].ToString();

				pl.Controls.Add(hl);

				if (i++ < count)
				{
					pl.Controls.Add(new LiteralControl(" | "));
				}
			}
		}
		/// <summary>
		/// Loads all members with their group when id is -1, otherwise the users of that group,
		/// then binds them. The grid binds through the table's DefaultView, so the Sort set here,
		/// for example Email ASC, orders the rows. A null result binds an empty table and skips
		/// sorting.
		/// </summary>
		private void LoadData()
		{
			sb = new StringBuilder();
			DataTable dt;
			if(id == -1)
			{
				User user = new User();
				dt = user.GetUsersAndGroup();
			}
			else
			{
				ug = new FenbeNor.Components.Business.UserGroup(id);				
				dt = ug.Users;
			}
			if(dt!=null)
			{
				string tempSE = this.ViewState["SortExpression"].ToString();
				string tempSD = this.ViewState["SortDirection"].ToString(); 
				dt.DefaultView.Sort = tempSE+" "+tempSD;
			}
			else
				dt = new DataTable();
			itemTotal = dt.Rows.Count;
			userList.DataSource = dt;
			userList.DataBind();
		}
		private void Script()
		{
			// Limits key input in the points boxes and routes the send-selected button and the
			// condition checkbox through client functions; checkBatch can cancel the postback by
			// returning false.
			minPoints.Attributes.Add("onkeydown","return InputNum()");
			maxPoints.Attributes.Add("onkeydown","return InputNum()");
			submitSeleted.Attributes["onclick"] = "return checkBatch(this)";
			addCondition.Attributes["onclick"] = "checkbox_Click()";
			StringBuilder sb1 = new StringBuilder();
			sb1.Append("<script language='javascript'>");
			sb1.Append("var cbs = new Array();\n");
			sb1.Append(sb.ToString() + ";\n");
			// checkC gives the client script a handle on the addCondition checkbox through its
			// generated id.
			sb1.Append(string.Format("var checkC = document.getElementById('{0}');\n",addCondition.ClientID));
			sb1.Append("</script>");
			this.RegisterStartupScript("script",sb1.ToString());
		}
		#endregion

		#region 事件处理
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{    
			submitAll.Click+=new EventHandler(submitAll_Click);
			submitSeleted.Click+=new EventHandler(submitSeleted_Click);
			userList.ItemCreated+=new DataGridItemEventHandler(userList_ItemCreated);
			userList.SortCommand+=new DataGridSortCommandEventHandler(userList_SortCommand);
			userList.ItemDataBound+=new DataGridItemEventHandler(userList_ItemDataBound);
			this.Load += new EventHandler(this.Page_Load);
        }

		private void userList_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Header)
			{
				// Header cell 0 gets a plain HTML checkbox that calls headerCheckBoxCommand,
				// placed before the header text.
				e.Item.Cells[0].Text = "<input id='headerCB' type=checkbox onclick='headerCheckBoxCommand(this)'/>"+e.Item.Cells[0].Text;
			}
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				InitCheckBox(e);
				Sit.SetRowColor(e);
			}		
		}
		/// <summary>
		/// Running position of data rows in one request; LoadData does not reset it, so a second
		/// bind in the same request continues the numbering.
		/// </summary>
		private int index = 0;
		/// <summary>
		/// Replaces cell 0 of a data row with a server CheckBox whose value attribute keeps the
		/// cell's former text. ClientID is read only after the box is added to the cell, so it
		/// carries the grid's naming prefix that the client script needs.
		/// </summary>
		private void InitCheckBox(DataGridItemEventArgs e)
		{
			CheckBox cb = new CheckBox();
			cb.Text = "";
			cb.Attributes["onclick"] = "clickCB(this)";
			cb.Attributes["value"]=e.Item.Cells[0].Text;
			e.Item.Cells[0].Controls.Clear();
			e.Item.Cells[0].Controls.Add(cb);
			sb.Append("cbs['cbs"+index+"'] = '"+cb.ClientID+"';");
			if(goodsSelectedState!=null&&index < goodsSelectedState.Length-1)
			{
				cb.Checked = goodsSelectedState[index];
			}
			index++;
		}
		/// <summary>
		/// Builds a comma-separated list from cell 6 of each ticked row on the current page.
		/// Example: rows 0 and 2 ticked with cell texts 12 and 40 give 12,40, and the trailing
		/// comma is then cut to leave 12,40; with nothing ticked the result is an empty string.
		/// </summary>
		private string getIDS()
		{
			StringBuilder sb = new StringBuilder();
			goodsSelectedState = new bool[userList.Items.Count];
			for(int i=0; i < userList.Items.Count;i++)
			{
				// Relies on cell 0 holding the CheckBox added by InitCheckBox as its first
				// control.
				if(((CheckBox)userList.Items[i].Cells[0].Controls[0]).Checked)
				{
					sb.Append(userList.Items[i].Cells[6].Text + ",");
					goodsSelectedState[i] = true;
				}
				else
				{
					goodsSelectedState[i] = false;
				}
			}
			string str = sb.ToString();
			if(str.Length > 1)
			{
				str = str.Substring(0,str.Length-1);
			}
			else
			{
				str = "";
			}
			return str;
		}
		/// <summary>
		/// Clicking the current sort column flips the direction, and a different column starts
		/// ascending. Example: from Email ASC, a click on Email gives Email DESC, then a click on
		/// Jifen gives Jifen ASC. The choice is stored in ViewState before LoadData rebinds.
		/// </summary>
		private void userList_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			string tempSE = e.SortExpression.ToString();
			string tempSD = "ASC";
			if(tempSE == this.ViewState["SortExpression"].ToString())
			{
				tempSD = this.ViewState["SortDirection"].ToString()==tempSD?"DESC":"ASC";
			}
			this.ViewState["SortExpression"] = tempSE;
			this.ViewState["SortDirection"] = tempSD;
			LoadData();
		}
		/// <summary>
		/// Uses the same source as LoadData, so every loaded member is included regardless of
		/// paging or ticks.
		/// </summary>
		private void submitAll_Click(object sender, EventArgs e)
		{
			DataTable dt;
			if(id == -1)
			{
				User user = new User();
				dt = user.GetUsersAndGroup();
			}
			else
			{
				ug = new FenbeNor.Components.Business.UserGroup(id);				
				dt = ug.Users;
			}
			GetSendEmail(dt);
		}

		private void submitSeleted_Click(object sender, EventArgs e)
		{
			DataTable dt = null;
			string ids = getIDS();
			// With nothing ticked dt stays null, and GetSendEmail then queues nothing and shows no
			// message.
			if(ids!="")
			{
				User user = new User();
				dt = user.GetUsers(ids);
			}
			GetSendEmail(dt);
		}
		/// <summary>
		/// Does nothing for a null table. Otherwise inserts one HTML MailQueue entry per row of the
		/// table's DefaultView. Every entry gets the subject and body from the EmailFormat chosen
		/// by emailType, and the address comes from the BEmail column.
		/// </summary>
		private void GetSendEmail(DataTable _dt)
		{	
			if(_dt != null)
			{
				DataView dv = _dt.DefaultView;
				if(addCondition.Checked) //增加条件
				{
					DateTime start, end;
					decimal low, high;
					// An unparsable date or points value shows the message and returns before any
					// entry is queued; the dates parse with the server's current culture.
					try
					{
						start = DateTime.Parse(startTime.Value);
						end = DateTime.Parse(endTime.Value);
						low = Decimal.Parse(minPoints.Text);
						high = Decimal.Parse(maxPoints.Text);
					}
					catch (Exception)
					{
						MessageBox.Show(this, "请输入有效的日期和积分！");
						return;
					}
					// A row passes if its JoinDate lies in [start, end] or its Jifen lies in [low,
					// high], with all bounds inclusive. Values are written in invariant form so
					// the DataView expression parser reads them; for example, low 100 and high 500
					// give Jifen >= 100 and Jifen <= 500.
					string condition = "(JoinDate >=#" + start.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "# and JoinDate <= #" + end.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#) or (Jifen >= " + low.ToString(CultureInfo.InvariantCulture) + " and Jifen <= " + high.ToString(CultureInfo.InvariantCulture) + ")";
					dv.RowFilter = condition;
				}
				EmailFormat format = new EmailFormat(emailType.SelectedValue);
				BasicConfig bloa = new BasicConfig();
				OtherConfig ootb = new OtherConfig();
				foreach (DataRowView dvr in dv)
				{
					MailQueue mailQueue = new MailQueue();
					mailQueue.FromAddress = ootb.SmtpAccount;
					mailQueue.FromName = bloa.ShopName;
					// ToName is a fixed greeting, not the member's name.
					mailQueue.ToName = "尊敬的用戶，您好！" ;
					mailQueue.ToAddress = dvr["BEmail"].ToString();
					mailQueue.Subject = format.EmailTitle;
					mailQueue.Body = format.EmailTemplate;
					mailQueue.BodyFormat = System.Web.Mail.MailFormat.Html;
					mailQueue.Insert();
				}
				MessageBox.Show(this,"系统正在发送邮件！");
			}
		}

		private void userList_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// The pager row is replaced by a Pagination control that gets itemTotal as its total
			// and shows a 1-based page number.
			if(e.Item.ItemType == ListItemType.Pager)
			{
				WebControlLibrary.Pagination pg1 = new WebControlLibrary.Pagination();
				pg1.TotalRecord = itemTotal;
				pg1.CurrentPageIndex = userList.CurrentPageIndex + 1;
				pg1.PageSize = userList.PageSize;
				pg1.ChangePageClick+=new CommandEventHandler(pg1_ChangePageClick);
				pg1.SelectedChangePage +=new EventHandler(pg1_SelectedChangePage);
				e.Item.Cells[0].Controls.Clear();
				e.Item.Cells[0].Controls.Add(pg1);
			}
		}
		/// <summary>
		/// Both paging handlers set the grid's page index from the control and rebind with the
		/// current ViewState sort.
		/// </summary>
		private void pg1_ChangePageClick(object sender,CommandEventArgs e)
		{
			userList.CurrentPageIndex = Convert.ToInt32(e.CommandArgument);	
			LoadData();
		}
		private void pg1_SelectedChangePage(object sender,EventArgs e)
		{	
			userList.CurrentPageIndex = Convert.ToInt32(((DropDownList)sender).SelectedValue);
			LoadData();
		}
		#endregion
	}
}
