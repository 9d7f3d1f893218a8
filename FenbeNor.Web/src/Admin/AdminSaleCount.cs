/*
 * Shows a sortable, paged ranking of goods sales from Goods.GetGoodsSaleTop. The sort column and
 * direction live in ViewState and default to BargainCount descending. LoadData runs on every
 * request, so the sort, the page index and the custom pager are rebuilt each time. The sort
 * handler and the two pager handlers change ViewState or CurrentPageIndex before calling LoadData
 * again. The pager row is replaced with a Pagination control whose events feed back into those
 * handlers.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.Business;
using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;
using FenbeNor.WebControlLibrary;

namespace FenbeNor.Web.Admin
{
    public class AdminSaleCount : CalveLiaAdminPage
    {
        protected DataGrid ListData;
        /// <summary>
        /// View over the query result; LoadData rebuilds it and the sort is applied to it before
        /// binding.
        /// </summary>
        DataView dv;
        #region 加载页
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Seeds the sort state only once; later requests keep the column and direction saved
            // by ListData_SortCommand.
            if (!IsPostBack && this.ViewState["SortExpression"] == null)
            {
                this.ViewState["SortExpression"] = "BargainCount";
                this.ViewState["SortDirection"] = "desc";
            }
            this.LoadData();
        }
        #endregion

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.ListData.ItemCreated += new DataGridItemEventHandler(ListData_ItemCreated);
            this.ListData.SortCommand += new DataGridSortCommandEventHandler(ListData_SortCommand);
            this.ListData.ItemDataBound += new DataGridItemEventHandler(ListData_ItemDataBound);
            this.Load += new System.EventHandler(Page_Load);
        }
        #endregion
        #region 加载数据
        private void LoadData()
        {
            Goods goods = new Goods();
            Dt = goods.GetGoodsSaleTop();
            // A null result becomes an empty table, and the sort is skipped when it has no
            // columns, because sorting by a missing column would fail.
            if (Dt == null) Dt = new DataTable();
            dv = Dt.DefaultView;
            if (Dt.Columns.Count > 0)
                dv.Sort = this.ViewState["SortExpression"].ToString() + " " + this.ViewState["SortDirection"].ToString();
            // The page index is set through Sit.GetCurrentPage before binding, using the grid and
            // the full result table.
            this.ListData.CurrentPageIndex = Sit.GetCurrentPage(this.ListData, Dt);
            this.ListData.DataSource = dv;
            this.ListData.DataBind();
        }
        #endregion

        private void ListData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem ||
                e.Item.ItemType == ListItemType.Item)
            {
                ((WebControl)e.Item.Cells[0]).Attributes.Add("style", "padding-left:10px");
            }
            // Replaces the grid's built-in pager with a Pagination control; its page index is
            // passed one higher than the grid's CurrentPageIndex.
            if (e.Item.ItemType == ListItemType.Pager)
            {
                WebControlLibrary.Pagination control = new WebControlLibrary.Pagination();
                control.TotalRecord = Dt != null ? Dt.DefaultView.Count : 0;
                control.CurrentPageIndex = this.ListData.CurrentPageIndex + 1;
                control.PageSize = this.ListData.PageSize;
                control.ChangePageClick += new CommandEventHandler(this.pg_ChangePageClick);
                control.SelectedChangePage += new System.EventHandler(this.pg_SelectedChangePage);
                control.EnableViewState = true;
                e.Item.Cells[0].Controls.Clear();
                e.Item.Cells[0].Controls.Add(control);
            }
        }
        private void ListData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                DataRowView row = (DataRowView)e.Item.DataItem;
                HyperLink hk = (HyperLink)e.Item.Cells[0].Controls[0];
                // The first cell holds a HyperLink to the goods page, built from GoodsID and
                // prefixed with "../" to step out of the admin folder.
                hk.NavigateUrl = "../" + UrlLink.GetGoodsLink(row["GoodsID"].ToString());
            }
        }
        #region SortCommand
        private void ListData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            string newSortExpression = e.SortExpression.ToString();
            string newSortDirection = "ASC";
            // Clicking a new column sorts it ascending; clicking the current column flips the
            // direction. Because the default direction is lowercase "desc", the first click on
            // BargainCount compares unequal to "ASC" and gives ASC.
            if (newSortExpression == this.ViewState["SortExpression"].ToString())
            {
                newSortDirection = (this.ViewState["SortDirection"].ToString() == newSortDirection) ? "DESC" : "ASC";
            }
            this.ViewState["SortExpression"] = newSortExpression;
            this.ViewState["SortDirection"] = newSortDirection;
            LoadData();
        }
        #endregion
        private void pg_ChangePageClick(object sender, CommandEventArgs e)
        {
            // Pagination's command argument is used directly as the grid's page index.
            this.ListData.CurrentPageIndex = Convert.ToInt32(e.CommandArgument);
            this.LoadData();
        }
        private void pg_SelectedChangePage(object sender, EventArgs e)
        {
            // The dropdown's selected value is likewise used directly as the page index before
            // rebinding.
            this.ListData.CurrentPageIndex = Convert.ToInt32(((DropDownList)sender).SelectedValue);
            this.LoadData();
        }
    }
}
