/*
 * Lists site messages in an admin DataGrid, either received or sent depending on the "state" query
 * value. Each row gets a status icon, a detail link, the other party's email and a delete button
 * guarded by a confirm prompt. Page_Load reads the state, binds through InitData on every request
 * and passes the state to client script. The sm field is reused by binding and deletion, and the
 * built-in pager is replaced by a Pagination control whose events set the page and rebind.
 */
namespace FenbeNor.Web.Admin.Ascx
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using FenbeNor.Components;
    using FenbeNor.Components.Business;
    using FenbeNor.Components.WebBase;
    using FenbeNor.WebControlLibrary;

    /// <summary>
    ///		SiteMessageList 的摘要说明。
    /// </summary>
    public class SiteMessageList : CalveLiaControl
    {
        protected DataGrid ListData;
        protected Panel panel;
        /// <summary>
        /// 1 selects received messages and 2 selects sent ones; it is set from the query string on
        /// each load.
        /// </summary>
        private int state = 0;
        private SiteMessage sm;

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.state = Convert.ToInt32(Sit.GetID(base.Request.QueryString["state"]));
            InitData();

            // Emits a global script variable holding the same value, e.g. "var state = 2;".
            Page.RegisterStartupScript("aa", "<script language='javascript'> var state = " + this.state.ToString() + ";</script>");
        }

        private void InitData()
        {
            sm = new SiteMessage();
            if (this.state == 1)
            {
                //邮件标记值
                int flag = Convert.ToInt32(Sit.GetID(base.Request.QueryString["ms"]));
                // ms=1 and ms=2 pass different flag pairs to the received-message query; any other
                // value uses the overload that takes only -1.
                if (flag == 1)
                {
                    dt = sm.GetUserRecivedSiteMessage(-1, true, false);
                }
                else if (flag == 2)
                {
                    dt = sm.GetUserRecivedSiteMessage(-1, false, true);
                }
                else
                {
                    dt = sm.GetUserRecivedSiteMessage(-1);
                }
            }
            else if (this.state == 2)
            {
                dt = sm.GetUserSendedSiteMessage(-1);
                // The panel is hidden for the sent list only.
                panel.Visible = false;
            }
            // When dt is still null here, because no query ran or one returned null, an empty
            // table is bound so the grid still renders.
            if (dt == null)
            {
                dt = new DataTable();
            }
            this.ListData.DataSource = dt;
            this.ListData.DataBind();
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
            this.ListData.ItemCreated += new DataGridItemEventHandler(this.ListData_ItemCreated);
            this.ListData.ItemCommand += new DataGridCommandEventHandler(this.ListData_ItemCommand);
            this.ListData.ItemDataBound += new DataGridItemEventHandler(this.ListData_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void ListData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // In the sent list the third column shows the recipient, so its header text becomes
            // "发往".
            if (e.Item.ItemType == ListItemType.Header && this.state == 2)
            {
                e.Item.Cells[2].Text = "发往";
            }
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                drv = (DataRowView)e.Item.DataItem;
                sm = new SiteMessage(drv);
                //设置读信图标状态
                if (!sm.IsRead)
                {
                    // Unread is checked first, so an unread message shows the new icon even if it
                    // has been replied to; only read messages fall through to the unreplied or
                    // replied icons.
                    e.Item.Cells[0].Text = "<img src='images/message_new.gif' border='0' />";
                    if (this.state == 1)
                    {
                        e.Item.Cells[0].ToolTip = "新邮件";
                    }
                    else
                    {
                        e.Item.Cells[0].ToolTip = "未查看";
                    }
                }
                else if (!sm.IsReply)
                {
                    e.Item.Cells[0].Text = "<img src='images/message_default.gif' border='0' />";
                    e.Item.Cells[0].ToolTip = "未回复";
                }
                else
                {
                    e.Item.Cells[0].Text = "<img src='images/message_reply.gif' border='0' />";
                    e.Item.Cells[0].ToolTip = "已回复";
                }

                HyperLink link = (HyperLink)e.Item.Cells[1].Controls[0];
                // The detail link carries the message ID and the current state, e.g. message 15 in
                // the sent list gives op=2&messageID=15&state=2.
                link.NavigateUrl = "../AdminSiteMessage.aspx?op=2&messageID=" + sm.ID.ToString() + "&state=" + this.state.ToString();
                if (this.state == 1)
                {
                    // Received rows show the sender's email; sent rows show the recipient's.
                    User user = new User(sm.SenderUserID);
                    e.Item.Cells[2].Text = user.Email;
                }
                else
                {
                    User user = new User(sm.RecipientUserID);
                    e.Item.Cells[2].Text = user.Email;
                }
                //删除按钮
                Button bt = (Button)e.Item.FindControl("Del");
                // The message ID travels as the command argument so ListData_ItemCommand can load
                // that message on postback.
                bt.CommandArgument = sm.ID.ToString();
                bt.Attributes["onclick"] = "return confirm('您确定要删除吗？')";
            }
        }

        private void ListData_ItemCommand(object source, DataGridCommandEventArgs e)
        {

            if (e.CommandName == "Del")
            {
                sm = new SiteMessage(Convert.ToInt32(e.CommandArgument));
                // RecipientDelete is called from the received list and SenderDelete from the sent
                // list.
                if (this.state == 1)
                {
                    sm.RecipientDelete();
                }
                else
                {
                    sm.SenderDelete();
                }
                // When the only row on a later page is deleted, the grid steps back one page, e.g.
                // from index 3 to 2, so the rebind does not land on a page with no rows.
                if (ListData.Items.Count == 1 && ListData.CurrentPageIndex > 0)
                {
                    ListData.CurrentPageIndex--;
                }
                InitData();
            }

        }

        /// <summary>
        /// Swaps the built-in pager for a Pagination control. TotalRecord reads dt, which is still
        /// empty when a postback rebuilds the grid from view state; InitData then binds it again.
        /// </summary>
        private void ListData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Pager)
            {
                Pagination p = new Pagination();
                p.TotalRecord = dt != null ? dt.Rows.Count : 0;
                // Pagination receives a one-based page number, so grid index 0 is shown as page 1.
                p.CurrentPageIndex = ListData.CurrentPageIndex + 1;
                p.PageSize = ListData.PageSize;
                p.ChangePageClick += new CommandEventHandler(this.pg_ChangePageClick);
                p.SelectedChangePage += new EventHandler(this.pg_SelectedChangePage);
                e.Item.Cells[0].Controls.Clear();
                e.Item.Cells[0].Controls.Add(p);
            }
        }

        private void pg_ChangePageClick(Object sender, CommandEventArgs e)
        {
            // Both pager handlers set the page index and rebind through InitData, which reads the
            // query string again.
            ListData.CurrentPageIndex = Convert.ToInt32(e.CommandArgument);
            InitData();
        }

        private void pg_SelectedChangePage(Object sender, System.EventArgs e)
        {
            ListData.CurrentPageIndex = Convert.ToInt32(((DropDownList)sender).SelectedValue);
            InitData();
        }
    }
}
