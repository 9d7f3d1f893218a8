/*
 * Lists the site's friend links in a paged admin grid keyed by LinkID. Rows can be deleted or
 * moved up and down. Every change and page switch calls BindData, which fetches the whole list
 * again from GetLink. GetType loads each link by its id and returns either a fixed text label or
 * the link's Name, and row binding turns a non-text link's Name into an image tag. The pager row
 * is replaced with a Pagination control sized from the number of rows in Dt. OnInit checks the
 * FriendLink authority after wiring events.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using FenbeNor.WebControlLibrary;

namespace FenbeNor.Web.Admin
{
    /// <summary>
    /// AdminLink 的摘要说明。
    /// </summary>
    public class AdminLink : FenbeNor.Components.WebBase.CalveLiaAdminPage
    {
        protected System.Web.UI.WebControls.DataGrid dgLink;

        #region Page_Load事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            BindData();
        }
        #endregion

        #region BindData()
        private void BindData()
        {
            Link ln = new Link();
            Dt = ln.GetLink();
            // When GetLink gives null, nothing is bound and the grid keeps its previous contents.
            if (Dt != null)
            {
                if (Request.QueryString["Page"] != null)
                {
                    // The URL page number is 1-based, so Page=2 selects grid index 1. This is read
                    // on every call, postbacks included.
                    dgLink.CurrentPageIndex = (Convert.ToInt32(Request.QueryString["Page"]) - 1);
                }
                // The key field makes DataKeys hold LinkID values, which dgLink_ItemCreated uses
                // in the edit URL.
                dgLink.DataKeyField = "LinkID";
                dgLink.DataSource = Dt;
                dgLink.CurrentPageIndex = Sit.GetCurrentPage(dgLink, Dt);
                dgLink.DataBind();
            }
        }
        #endregion

        #region GetType()
        /// <summary>
        /// Each call builds its own Link from the id, so every bound row adds a lookup on top of
        /// GetLink. This is an overload alongside object.GetType(), not a replacement for it.
        /// </summary>
        public string GetType(object id)
        {
            Link dbLink = new Link(Convert.ToInt32(id));
            // Type 0 returns the fixed text label. Any other type returns Name, which row binding
            // places in an img src.
            if (dbLink.Type == 0)
            {
                return "文字链接";
            }
            else
            {
                return dbLink.Name;
            }
        }
        #endregion

        #region OnInit
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
            //检查是否有操作权限
            IsHaveAuth();
        }
        #endregion

        #region Web Form Designer generated code
        private void InitializeComponent()
        {
            this.dgLink.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgLink_ItemCreated);
            this.dgLink.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgLink_ItemCommand);
            this.dgLink.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgLink_PageIndexChanged);
            this.dgLink.ItemDataBound += new DataGridItemEventHandler(dgLink_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region 检查链接用户是否有操作权限
        /// <summary>
        /// 检查链接用户是否有操作权限
        /// </summary>
        private void IsHaveAuth()
        {
            CheckAuth(AuthorityName.FriendLink);

        }
        #endregion

        #region dgLink_ItemCommand
        private void dgLink_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // The first cell's text is the link id. When that cell is empty, no command runs and
            // no rebind happens.
            if (e.Item.Cells[0].Text != null && e.Item.Cells[0].Text.ToString() != "")
            {
                Link dllink = new Link(Convert.ToInt32(e.Item.Cells[0].Text));
                switch (e.CommandName)
                {

                    case "Del":
                        dllink.Delete();
                        break;

                    case "Up":
                    // Up and Down share one call, with the command name passed as the direction.
                    case "Down":
                        dllink.SwitchLink(e.CommandName);
                        break;

                }
                this.BindData();
            }
        }
        #endregion

        #region dgLink_ItemCreated
        private void dgLink_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Edit rows are included here but not in row binding, so they get the buttons without
            // the bound labels.
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.EditItem))
            {
                // The Delete and Edit controls are taken from the row's last cell.
                TableCell opHtmlTableCell = e.Item.Cells[e.Item.Cells.Count - 1];

                LinkButton Del = (LinkButton)opHtmlTableCell.FindControl("Del");
                Del.Attributes.Add("onclick", "return confirm('您确定要删除这个友情链接吗？');");
                Del.Text = "删除";
                Del.CommandName = "Del";


                HyperLink Edit = (HyperLink)opHtmlTableCell.FindControl("Edit");
                Edit.Text = "修改";
                // The edit URL carries the key for this row and the 1-based page, the same Page
                // parameter BindData reads.
                Edit.NavigateUrl = "AddLink.aspx?id=" + dgLink.DataKeys[e.Item.ItemIndex] + "&Page=" + (dgLink.CurrentPageIndex + 1);

            }
            if (e.Item.ItemType == ListItemType.Pager)
            {

                WebControlLibrary.Pagination p = new WebControlLibrary.Pagination();
                // With no table, the total record count is zero.
                p.TotalRecord = (Dt != null) ? Dt.Rows.Count : 0;
                p.CurrentPageIndex = dgLink.CurrentPageIndex + 1;
                p.PageSize = dgLink.PageSize;
                p.ChangePageClick += new CommandEventHandler(pg_ChangePageClick);
                p.SelectedChangePage += new EventHandler(pg_SelectedChangePage);

                e.Item.Cells[0].Controls.Clear();
                e.Item.Cells[0].Controls.Add(p);
            }
        }
        #endregion

        #region dgLink_ItemDataBound
        private void dgLink_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                Sit.SetRowColor(e);
                DataRowView Drv = (DataRowView)e.Item.DataItem;

                Label linkName = (Label)e.Item.FindControl("linkName");
                linkName.Text = Drv["LinkTitle"].ToString();
                // The text is compared with "0" to match the Type test in GetType. Both read the
                // same record, one from the row and one from a separate lookup.
                if (Drv["LinkType"].ToString() == "0")
                {
                    Label linkType = (Label)e.Item.FindControl("linkType");
                    linkType.Text = GetType(Drv["LinkID"]);
                }
                else
                {
                    Label linkType = (Label)e.Item.FindControl("linkType");
                    linkType.Text = "<img src=" + GetType(Drv["LinkID"]) + ">";
                }
                Label linkUrl = (Label)e.Item.FindControl("linkUrl");
                linkUrl.Text = Drv["LinkUrl"].ToString();

            }
        }
        #endregion

        #region pg_ChangePageClick
        private void pg_ChangePageClick(object sender, CommandEventArgs e)
        {
            dgLink.CurrentPageIndex = Convert.ToInt32(e.CommandArgument);
            BindData();
        }
        #endregion

        #region pg_SelectedChangePage
        private void pg_SelectedChangePage(object sender, EventArgs e)
        {
            dgLink.CurrentPageIndex = Convert.ToInt32(((DropDownList)sender).SelectedValue);
            BindData();
        }
        #endregion

        #region dgLink_PageIndexChanged
        private void dgLink_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The grid's built-in paging event takes the new index straight from its event
            // arguments and then refetches.
            dgLink.CurrentPageIndex = e.NewPageIndex;
            BindData();
        }
        #endregion
    }
}
