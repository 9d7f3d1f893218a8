/*
 * Lists site users in a sortable, paged grid with a checkbox per row, either all users or one
 * group picked by the groupID query value, and gives a gift certificate chosen from GCList to
 * every listed user or only the checked ones. Page_Load builds the group links and the calendar
 * and sets the sort defaults on the first request. It then rebinds the grid on every request, so
 * the dynamic checkboxes exist before any click handler reads them. Binding fills the shared sb
 * buffer with checkbox client IDs, which Script writes into the page, so LoadData must run before
 * Script. Sort state lives in ViewState and paging state in the DataGrid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Globalization;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using FenbeNor.WebControlLibrary;


namespace FenbeNor.Web.Admin.Ascx
{
    /// <summary>
    /// SendGiftCertificate 的摘要说明。
    /// </summary>
    public class SendGiftCertificate : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.DropDownList GCList;
        protected System.Web.UI.WebControls.Button submitAll;
        protected System.Web.UI.WebControls.Button submitSeleted;
        protected System.Web.UI.WebControls.Panel pl;
        protected System.Web.UI.WebControls.DataGrid userList;
        protected System.Web.UI.WebControls.CheckBox addCondition;
        protected System.Web.UI.WebControls.TextBox minPoints;
        protected System.Web.UI.WebControls.TextBox maxPoints;
        protected System.Web.UI.HtmlControls.HtmlInputText startTime;
        protected System.Web.UI.HtmlControls.HtmlInputText endTime;

        /// <summary>
        /// Group chosen by the groupID query value; -1 or 0 selects all users, and any other value
        /// selects that one group.
        /// </summary>
        int id;
        /// <summary>
        /// Row count of the last bound table. LoadData sets it before DataBind, so the pager built
        /// in userList_ItemCreated sees the current total.
        /// </summary>
        int itemTotal;
        Components.Business.UserGroup ug;
        /// <summary>
        /// Holds one cbs[...] JavaScript assignment per bound row; LoadData recreates it and Script
        /// emits it.
        /// </summary>
        StringBuilder sb;
        /// <summary>
        /// Checked state per grid row, captured by getIDS.
        /// </summary>
        bool[] goodsSelectedState;
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.Page.SmartNavigation = false;

            id = Sit.GetID(Request.QueryString["groupID"]);

            AddNavigation();
            InitCalendar();
            if (!IsPostBack)
            {
                // Sort defaults and the certificate list are set only on the first request; on
                // postbacks ViewState keeps both the sort and the dropdown items.
                if (ViewState["SortExpression"] == null)
                {
                    ViewState["SortExpression"] = "Email";
                    ViewState["SortDirection"] = "ASC";
                    InitGCDDL();
                }
            }

            // Rebinds on every request, postbacks included, so the checkboxes added during binding
            // are recreated and can pick up posted values before submitSeleted_Click reads them.
            LoadData();

            Script();
        }

        private void InitCalendar()
        {
            // Both date boxes open the same popup calendar object, which the script block below
            // declares with Chinese weekday, month and button labels.
            startTime.Attributes["onclick"] = "getDateString(this,oCalendarChs)";
            endTime.Attributes["onclick"] = "getDateString(this,oCalendarChs)";
            StringBuilder sub = new StringBuilder();
            sub.Append("<script >");
            sub.Append("var oCalendarChs= new PopupCalendar('oCalendarChs');");
            sub.Append("oCalendarChs.weekDaySting=new Array('日','一','二','三','四','五','六');");
            sub.Append("oCalendarChs.monthSting=new Array('一月','二月','三月','四月','五月','六月','七月','八月','九月','十月','十一月','十二月');");
            sub.Append("oCalendarChs.oBtnTodayTitle='今天';");
            sub.Append("oCalendarChs.oBtnCancelTitle='取消';");
            sub.Append("oCalendarChs.Init();");
            sub.Append("</script>");
            string script = sub.ToString();
            Page.RegisterClientScriptBlock("Setfirstfocus", script);
        }

        /// <summary>
        /// Adds an all-users link (groupID=-1) and then one link per group to the panel, and marks
        /// the current one with the select CSS class.
        /// </summary>
        private void AddNavigation()
        {
            ug = new Components.Business.UserGroup();
            DataTable dt = ug.GetAllUserGroupsInfo();

            System.Web.UI.WebControls.HyperLink hyperLink = new System.Web.UI.WebControls.HyperLink();
            if (id == -1 || id == 0)
            {
                hyperLink.CssClass = "select";
            }
            hyperLink.Text = "所有会员";
            hyperLink.NavigateUrl = "../AdminGiftCertificate.aspx?op=2&groupID=-1";
            pl.Controls.Add(hyperLink);
            pl.Controls.Add(new LiteralControl(" | "));
            int i = 1;
            // A null group table yields just the all-users link.
            if (dt == null)
                dt = new DataTable();
            int j = dt.Rows.Count;
            foreach (DataRow dr in dt.Rows)
            {
                hyperLink = new System.Web.UI.WebControls.HyperLink();
                if (id == Convert.ToInt32(dr["GroupID"]))
                {
                    hyperLink.CssClass = "select";
                }
                hyperLink.Text = dr["GroupName"].ToString();
                hyperLink.NavigateUrl = "../AdminGiftCertificate.aspx?op=2&groupID=" + dr["GroupID"].ToString();
                pl.Controls.Add(hyperLink);
                // Separators go only between links: with 3 groups, i is 1 and 2 for the first two
                // links, which get a separator, and 3 for the last, which gets none.
                if (i++ < j)
                {
                    pl.Controls.Add(new LiteralControl(" | "));
                }
            }
        }

        private void InitGCDDL()
        {
            GiftCertificate gc = new GiftCertificate();
            DataTable dt = gc.GetGiftCertificates();
            GCList.DataSource = dt;
            GCList.DataTextField = "GCName";
            GCList.DataValueField = "GCNumber";
            GCList.DataBind();
        }

        /// <summary>
        /// The source table follows the same id rule as AddNavigation, and the ViewState sort is
        /// applied through DefaultView, e.g. Email ASC on first load.
        /// </summary>
        private void LoadData()
        {
            sb = new StringBuilder();
            DataTable dt;
            if (id == -1 || id == 0)
            {
                User u = new User();
                dt = u.GetUsersAndGroup();

            }
            else
            {
                ug = new Components.Business.UserGroup(id);
                dt = ug.Users;

            }
            if (dt != null)
            {
                string sortExpression = ViewState["SortExpression"].ToString();
                string sortdirection = ViewState["SortDirection"].ToString();
                dt.DefaultView.Sort = sortExpression + " " + sortdirection;
            }
            else
                dt = new DataTable();
            itemTotal = dt.Rows.Count;
            userList.DataSource = dt;
            userList.DataBind();
        }

        /// <summary>
        /// Hooks client handlers onto the inputs and registers a startup script that exposes the
        /// certificate list ID, the cbs map of row checkbox IDs built during binding, and the
        /// addCondition element.
        /// </summary>
        private void Script()
        {
            minPoints.Attributes.Add("onkeydown", "return InputNum()");
            maxPoints.Attributes.Add("onkeydown", "return InputNum()");
            submitSeleted.Attributes["onclick"] = "return checkBatch(this)";
            submitAll.Attributes["onclick"] = "return checkGC()";
            addCondition.Attributes["onclick"] = "checkbox_Click()";


            StringBuilder sub = new StringBuilder();
            sub.Append("<script language='javascript'>");
            sub.Append("var gcList = '" + GCList.ClientID + "';\n");
            sub.Append("var cbs = new Array();\n");
            sub.Append(sb.ToString() + ";\n");
            sub.Append(string.Format("var checkC = document.getElementById('{0}');\n", addCondition.ClientID));
            sub.Append("</script>");
            Page.RegisterStartupScript("script", sub.ToString());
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
            this.submitAll.Click += new System.EventHandler(this.submitAll_Click);
            this.submitSeleted.Click += new System.EventHandler(this.submitSeleted_Click);
            this.userList.ItemCreated += new DataGridItemEventHandler(userList_ItemCreated);
            this.userList.SortCommand += new DataGridSortCommandEventHandler(userList_SortCommand);
            this.userList.ItemDataBound +=new DataGridItemEventHandler(userList_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private int index = 0;
        private void userList_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // The header cell gets a select-all checkbox in front of its existing text.
            if (e.Item.ItemType == ListItemType.Header)
            {
                ((TableRow)e.Item).Cells[0].Text = "<input id='headerCB' type=checkbox onclick='headerCheckBoxCommand(this)'/>" + ((TableRow)e.Item).Cells[0].Text;
            }
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                InitCheckBox(e);
                Sit.SetRowColor(e);
            }
        }

        /// <summary>
        /// Replaces the first cell's text with a checkbox and keeps that text in the checkbox's
        /// value attribute. It registers the checkbox's client ID under the key cbs plus index;
        /// index keeps counting across every binding in the same request.
        /// </summary>
        private void InitCheckBox(DataGridItemEventArgs e)
        {
            CheckBox cb = new CheckBox();
            cb.Text = "";
            cb.Attributes["onclick"] = "clickCB(this)";
            cb.Attributes["value"] = ((TableRow)e.Item).Cells[0].Text;
            ((TableRow)e.Item).Cells[0].Controls.Clear();
            ((TableRow)e.Item).Cells[0].Controls.Add(cb);
            sb.Append("cbs['cbs" + index + "'] = '" + cb.ClientID + "';");
            if (goodsSelectedState != null && index < goodsSelectedState.Length - 1)
            {
                cb.Checked = goodsSelectedState[index];
            }
            index++;
        }

        /// <summary>
        /// Builds a comma-separated list from column 6 of each checked row on the current page and
        /// records each row's checked state. For example, checked rows holding 12 and 40 give
        /// "12,40" once the trailing comma is cut; with nothing checked it returns an empty string.
        /// </summary>
        private string getIDS()
        {
            StringBuilder sub = new StringBuilder();
            goodsSelectedState = new bool[this.userList.Items.Count];
            for (int i = 0; i < userList.Items.Count; i++)
            {
                if (((CheckBox)((TableRow)userList.Items[i]).Cells[0].Controls[0]).Checked)
                {
                    sub.Append(((TableRow)userList.Items[i]).Cells[6].Text + ",");
                    goodsSelectedState[i] = true;
                }
                else
                {
                    goodsSelectedState[i] = false;
                }
            }
            string ret = sub.ToString();
            if (ret.Length > 1)
            {
                ret = ret.Substring(0, ret.Length - 1);
            }
            else
            {
                ret = "";
            }

            return ret;
        }

        /// <summary>
        /// Clicking the current sort column flips its direction, so Email ASC becomes Email DESC;
        /// clicking another column starts at ASC. Both values are kept in ViewState and the grid is
        /// rebound.
        /// </summary>
        private void userList_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            string curSortExpression = e.SortExpression.ToString();
            string sortDirection = "ASC";
            if (curSortExpression == this.ViewState["SortExpression"].ToString())
            {
                sortDirection = this.ViewState["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }
            this.ViewState["SortExpression"] = curSortExpression;
            this.ViewState["SortDirection"] = sortDirection;
            LoadData();
        }
        #endregion

        /// <summary>
        /// Fetches the same source table LoadData uses, so every user in the group, not only the
        /// visible page, is passed to SendGC.
        /// </summary>
        private void submitAll_Click(object sender, System.EventArgs e)
        {
            DataTable dt;
            if (id == -1 || id == 0)
            {
                User u = new User();
                dt = u.GetUsersAndGroup();
            }
            else
            {
                ug = new Components.Business.UserGroup(id);
                dt = ug.Users;
            }
            SendGC(dt);
        }

        /// <summary>
        /// Only rows on the current grid page can be checked. With none checked, dt stays null and
        /// SendGC does nothing and shows no message.
        /// </summary>
        private void submitSeleted_Click(object sender, System.EventArgs e)
        {
            DataTable dt = null;
            string ids = getIDS();
            if (ids != "")
            {
                User u = new User();
                dt = u.GetUsers(ids);
            }
            SendGC(dt);
        }

        /// <summary>
        /// 发放礼券
        /// </summary>
        private void SendGC(DataTable _dt)
        {
            // A null table ends here without any message.
            if (_dt != null)
            {
                DataView dv = _dt.DefaultView;
                if (addCondition.Checked)
                {
                    // The filter keeps rows that match either the date range or the points range,
                    // not both. The text box values are parsed first and then written into the
                    // DataView filter expression.
                    DateTime start, end;
                    decimal low, high;
                    // All four fields must parse even though the filter joins the ranges with or,
                    // so an empty points range also blocks a date-only filter.
                    try
                    {
                        start = DateTime.Parse(startTime.Value);
                        end = DateTime.Parse(endTime.Value);
                        low = Decimal.Parse(minPoints.Text);
                        high = Decimal.Parse(maxPoints.Text);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(this.Page, "请输入有效的日期和积分！");
                        return;
                    }
                    // Dates are written in the invariant MM/dd/yyyy form between # delimiters, as
                    // DataView filter date literals, and points use the invariant culture so the
                    // decimal separator is a period. A range of 100 to 500 becomes Jifen >= 100
                    // and Jifen <= 500.
                    string sort = "(JoinDate >=#" + start.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "# and JoinDate <= #" + end.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#) or (Jifen >= " + low.ToString(CultureInfo.InvariantCulture) + " and Jifen <= " + high.ToString(CultureInfo.InvariantCulture) + ")";
                    dv.RowFilter = sort;
                }
                GiftCertificate giftc = new GiftCertificate(GCList.SelectedValue);
                // Iterates the view, so only rows passing the filter get the certificate; the
                // success message appears even when no row matched.
                foreach (DataRowView dr in dv)
                {
                    giftc.AddUser(Convert.ToInt32(dr["UserID"]));
                }
                MessageBox.Show(this.Page, "礼券发放成功！");
            }
        }
        #region Web 窗体设计器生成的代码

        /// <summary>
        /// Swaps the grid's pager row for a Pagination control. The grid's page index is
        /// zero-based, so index 2 is passed as page 3.
        /// </summary>
        private void userList_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Pager)
            {
                WebControlLibrary.Pagination pg = new WebControlLibrary.Pagination();

                pg.TotalRecord = itemTotal;
                pg.CurrentPageIndex = userList.CurrentPageIndex + 1;
                pg.PageSize = userList.PageSize;
                pg.ChangePageClick += new CommandEventHandler(pg1_ChangePageClick);
                pg.SelectedChangePage += new EventHandler(pg1_SelectedChangePage);

                ((TableRow)e.Item).Cells[0].Controls.Clear();
                ((TableRow)e.Item).Cells[0].Controls.Add(pg);
            }
        }

        /// <summary>
        /// Both page-change handlers set the new page index and rebind the grid.
        /// </summary>
        private void pg1_ChangePageClick(object sender, CommandEventArgs e)
        {
            userList.CurrentPageIndex = System.Convert.ToInt32(e.CommandArgument);
            LoadData();
        }


        private void pg1_SelectedChangePage(object sender, EventArgs e)
        {
            userList.CurrentPageIndex = System.Convert.ToInt32(((DropDownList)sender).SelectedValue);
            LoadData();
        }
        #endregion


    }
}
