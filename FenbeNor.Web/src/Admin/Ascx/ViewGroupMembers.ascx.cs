/*
 * An admin member list that fills a DataGrid of users from one of several sources: the search box,
 * a Key query value, a group chosen in the drop-down, or the groupID query value. The grid has a
 * checkbox per row, sorting, paging, user deletion and a batch send-message button. Each request
 * rebuilds the group link bar and rebinds through LoadData; event handlers then change the page,
 * group, sort or search and call LoadData again. During binding, InitCheckBox collects each
 * checkbox's client ID into a script array that is registered after the bind. sendMessage gathers
 * the checked IDs into a redirect.
 */
namespace FenbeNor.Web.Admin.Ascx
{
    using System;
    using System.Data;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using FenbeNor.Components;
    using FenbeNor.Components.Business;
    using FenbeNor.Components.WebBase;
    using FenbeNor.WebControlLibrary;

    /// <summary>
    ///		ViewGroupMembers 的摘要说明。
    /// </summary>
    public class ViewGroupMembers : CalveLiaControl
    {
        protected DataGrid li;
        protected DropDownList ddl;
        private UserGroup ug;
        protected System.Web.UI.HtmlControls.HtmlTable tbl;
        protected TextBox txtEmail;
        protected Button btnSearch;
        /// <summary>
        /// Selected group: 0 means not chosen yet and -1 means all users. It starts at 0 on each
        /// request and is set by the drop-down or the query string.
        /// </summary>
        private int id = 0;
        /// <summary>
        /// Row count of the sorted view, used by the pager as its total.
        /// </summary>
        private int itemTotal;
        /// <summary>
        /// Script lines that register checkbox client IDs, rebuilt on every LoadData.
        /// </summary>
        private System.Text.StringBuilder sb;
        protected Button sendMessage;
        /// <summary>
        /// Per-row checked flags filled by getIDS and read back by InitCheckBox.
        /// </summary>
        private bool[] goodsSelectedState;
        /// <summary>
        /// Position of the next checkbox in bind order, used to name its script entry.
        /// </summary>
        private int index = 0;

        private void Page_Load(object sender, System.EventArgs e)
        {

            // The group links are dynamic controls, so they are added again on every request,
            // postbacks included.
            this.AddNavigation();
            // Sorting defaults to Email ascending on the first request; later sort choices are
            // kept in view state.
            if (!IsPostBack && this.ViewState["SortExpression"] == null)
            {
                this.ViewState["SortExpression"] = "Email";
                this.ViewState["SortDirection"] = "ASC";
            }
            this.LoadData();
        }
        private void LoadData()
        {
            sb = new StringBuilder();
            this.dt = this.GetUserList();
            if (dt != null)
            {
                this.dataView = this.dt.DefaultView;
                this.itemTotal = this.dataView.Count;
                string sortExpression = this.ViewState["SortExpression"].ToString();
                string sortDirection = this.ViewState["SortDirection"].ToString();
                // Produces e.g. "Email ASC"; the sort column must exist in the returned table, or
                // setting Sort throws.
                dataView.Sort = sortExpression + " " + sortDirection;
            }
            else
            {
                this.dt = new DataTable();
                this.dataView = dt.DefaultView;
            }
            this.li.DataSource = this.dataView;
            this.li.DataBind();
            // Shows the group used for this bind in the drop-down.
            ddl.SelectedValue = id.ToString();
            // The result of the client-side checkBatch decides whether the send button posts back.
            sendMessage.Attributes["onclick"] = "return checkBatch(this)";
            Page.RegisterStartupScript("sb", "<script language='javascript'> var cbs = new Array();\n" + sb.ToString() + "</script>");
        }
        private void AddNavigation()
        {
            this.ug = new UserGroup();
            this.ug.InitUserGroupDDL(ddl);
            DataTable dt = this.ug.GetAllUserGroupsInfo();
            HyperLink hl = new HyperLink();
            hl.Text = "所有会员";
            hl.NavigateUrl = "../AdminUser.aspx?groupID=-1";
            this.tbl.Rows[0].Cells[0].Controls.Add(hl);
            this.tbl.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
            // i counts the links so that a separator follows every group link except the last;
            // with groups A, B and C the bar reads 所有会员 | A | B | C.
            int i = 1;
            if (dt != null)
            {
                int c = dt.Rows.Count;
                foreach (DataRow dr in dt.Rows)
                {
                    hl = new HyperLink();
                    hl.Text = dr["GroupName"].ToString();
                    hl.NavigateUrl = "../AdminUser.aspx?groupID=" + dr["GroupID"].ToString();
                    this.tbl.Rows[0].Cells[0].Controls.Add(hl);
                    if (i++ < c)
                    {
                        this.tbl.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
                    }
                }
            }
        }
        private DataTable GetUserList()
        {
            // Sources are tried in order: search box text, then the Key query value, then the
            // group id. A Key search also sets id to -1.
            if (txtEmail.Text.Trim() != "")
            {
                User u = new User();
                u.Key = this.txtEmail.Text;
                dt = u.SearchUser();
            }
            else if (Request.QueryString["Key"] != null)
            {
                User u = new User();
                u.Key = Request.QueryString["Key"];
                dt = u.SearchUser();
                id = -1;
            }
            else
            {
                // groupID is read from the query only when no group was set earlier in this
                // request, so a drop-down choice takes precedence over it.
                if (id == 0)
                {
                    id = Convert.ToInt32(Sit.GetID(base.Request.QueryString["groupID"]));
                }
                // -1 lists all users with their groups; any other id loads that group's users.
                if (id == -1)
                {
                    User u = new User();
                    dt = u.GetUsersAndGroup();
                }
                else
                {
                    this.ug = new UserGroup(id);
                    dt = ug.Users;
                }
            }

            return dt;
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
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.ddl.SelectedIndexChanged += new EventHandler(this.ddl_SelectedIndexChanged);
            this.sendMessage.Click += new EventHandler(this.sendMessage_Click);
            this.li.ItemCreated += new DataGridItemEventHandler(this.li_ItemCreated);
            this.li.ItemCommand += new DataGridCommandEventHandler(this.li_ItemCommand);
            this.li.SortCommand += new DataGridSortCommandEventHandler(this.li_SortCommand);
            this.li.ItemDataBound += new DataGridItemEventHandler(this.li_ItemDataBound);
            this.li.SelectedIndexChanged += new EventHandler(this.li_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void InitCheckBox(DataGridItemEventArgs e)
        {
            CheckBox cb = new CheckBox();
            cb.Text = "";
            cb.Attributes["onclick"] = "clickCB(this)";
            // The checkbox value is the row's first cell, the same text that getIDS collects.
            cb.Attributes["value"] = e.Item.Cells[0].Text;
            e.Item.Cells[1].Controls.Clear();
            e.Item.Cells[1].Controls.Add(cb);
            // Adds an entry such as cbs['cbs0'] mapped to the checkbox's client ID, in bind order,
            // for the client scripts.
            sb.Append("cbs['cbs" + index + "'] = '" + cb.ClientID + "';");
            //将CheckBox的选择状态恢复到页面刷新前的状态
            if (goodsSelectedState != null && index < goodsSelectedState.Length - 1)
            {
                cb.Checked = goodsSelectedState[index];
            }
            index++;
        }
        private string getIDS()
        {
            StringBuilder sb = new StringBuilder();
            goodsSelectedState = new bool[li.Items.Count];
            for (int i = 0; i < li.Items.Count; i++)
            {
                // Expects the checkbox to be the only control in the second cell, which is how
                // InitCheckBox builds it.
                if (((CheckBox)li.Items[i].Cells[1].Controls[0]).Checked)
                {
                    sb.Append(li.Items[i].Cells[0].Text + ",");
                    goodsSelectedState[i] = true;
                }
                else
                {
                    goodsSelectedState[i] = false;
                }
            }
            string s = sb.ToString();
            // Trims the trailing comma, e.g. "5,9," becomes "5,9"; with nothing checked the result
            // is an empty string.
            if (s.Length > 1)
            {
                s = s.Substring(0, s.Length - 1);
            }
            else
            {
                s = "";
            }
            return s;
        }
        private void li_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // Rows whose first cell is empty are ignored.
            if (e.Item.Cells[0].Text != null && e.Item.Cells[0].Text != "")
            {
                if (e.CommandName == "Del")
                {
                    User u = new User(Convert.ToInt32(e.Item.Cells[0].Text));
                    u.Delete();
                    // Deleting the only row on a later page moves back one page before rebinding.
                    if (li.Items.Count == 1 && li.CurrentPageIndex > 0)
                    {
                        li.CurrentPageIndex--;
                    }
                    LoadData();
                }
            }
        }
        private void li_ItemDataBound(object sender, DataGridItemEventArgs e)
        {

            if (e.Item.ItemType == ListItemType.Header)
            {
                // Prepends a select-all checkbox to the header text of the checkbox column.
                e.Item.Cells[1].Text = "<input id='headerCB' type=checkbox onclick='headerCheckBoxCommand(this)'/>" + e.Item.Cells[1].Text;
            }
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Sit.SetRowColor(e);
                this.drv = (DataRowView)e.Item.DataItem;
                this.InitCheckBox(e);
                Sit.SetRowColor(e);


                // The last cell holds the delete link, which is disabled for the row whose Email
                // is "admin".
                TableCell tc = e.Item.Cells[e.Item.Cells.Count - 1];
                LinkButton lb = (LinkButton)tc.Controls[0];
                if (drv["Email"].ToString() == "admin")
                {
                    lb.Enabled = false;
                }
                lb.CommandName = "Del";
                lb.CommandArgument = e.Item.Cells[0].Text;
                lb.Attributes.Add("onclick", "return confirm('您确定要删除这个会员吗？')");

                //为最后登录列添加显示登录日志链接
                tc = e.Item.Cells[e.Item.Cells.Count - 2];
                HyperLink hpl = (HyperLink)tc.Controls[0];
                // With a LoginCount of 0 the log link is disabled and given a tooltip; otherwise
                // it opens the user's log with a one-based page number, e.g. grid index 1 gives
                // Page=2.
                if (drv["LoginCount"].ToString() == "0")
                {
                    hpl.Enabled = false;
                    hpl.Attributes.Add("title", "您已将此会员的登录信息全部删除！");
                }
                else
                {
                    hpl.NavigateUrl = "../UserLogInfo.aspx?uid=" + e.Item.Cells[0].Text + "&Page=" + (li.CurrentPageIndex + 1) + "&key=0";
                }
            }
        }
        private void li_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Pager)
            {
                Pagination pg1 = new Pagination();
                // When the grid rebuilds its items from view state on a postback, itemTotal is
                // still 0; LoadData then binds again with the real count.
                pg1.TotalRecord = itemTotal;
                pg1.CurrentPageIndex = li.CurrentPageIndex + 1;
                pg1.PageSize = li.PageSize;
                pg1.ChangePageClick += new CommandEventHandler(this.pg1_ChangePageClick);
                pg1.SelectedChangePage += new EventHandler(this.pg1_SelectedChangePage);

                pg1.EnableViewState = true;
                e.Item.Cells[0].Controls.Clear();
                e.Item.Cells[0].Controls.Add(pg1);
            }
        }

        private void pg1_ChangePageClick(Object sender, CommandEventArgs e)
        {
            // Both pager handlers set the page and rebind, which also rebuilds the pager.
            li.CurrentPageIndex = Convert.ToInt32(e.CommandArgument);
            LoadData();
        }

        private void pg1_SelectedChangePage(Object sender, EventArgs e)
        {
            li.CurrentPageIndex = Convert.ToInt32(((DropDownList)sender).SelectedValue);
            LoadData();
        }

        private void ddl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Page_Load has already bound once with the query group; this sets the chosen group
            // and binds again, and the nonzero id stops GetUserList from reading groupID again.
            this.id = Convert.ToInt32(ddl.SelectedValue);
            LoadData();
        }
        private void btnSearch_Click(object sender, EventArgs e)
        {

            // Rebinding is enough here, because GetUserList checks the search box first.
            LoadData();

        }
        private void li_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            string sortExpression = e.SortExpression.ToString();
            string sortDirection = "ASC";
            // Clicking the current sort column flips its direction, while a new column starts
            // ascending; e.g. Email ASC clicked again becomes Email DESC.
            if (sortExpression == this.ViewState["SortExpression"].ToString())
            {
                sortDirection = this.ViewState["SortDirection"].ToString() == sortDirection ? "DESC" : "ASC";
            }
            this.ViewState["SortExpression"] = sortExpression;
            this.ViewState["SortDirection"] = sortDirection;
            this.LoadData();
        }

        private void li_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void sendMessage_Click(object sender, EventArgs e)
        {
            string ids = getIDS();
            // Passes the checked IDs as a comma list, e.g. uid=5,9, to the message page.
            base.Response.Redirect("AdminSiteMessage.aspx?op=1&uid=" + ids);
        }

    }
}
