/*
 * Builds and fills page-number navigation for ASP.NET list controls. The static Paging overloads
 * create a PlaceHolder whose children sit in a fixed order. The RepeaterDataBind overloads later
 * take that placeholder as the first child of a Panel and reach its children by position. They
 * fill in the totals text, a window of numbered links, first/previous/next/last links and an
 * optional drop-down script, then bind a Repeater or DataList. The instance fields hold the counts
 * and current page that RepeaterDataBind sets and the link logic reads, while PageNum and LinkInfo
 * serve DataGrid paging instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace FenbeNor.Components.Utility
{
    /// <summary>
    /// Paging 的摘要说明。
    /// </summary>
    public class Pagination 
    {

        /// <summary>
        /// Set by PageNum from the view's row count and by the PageDataSource overload of
        /// RepeaterDataBind; reading the PageCount property can also reset currentpage.
        /// </summary>
        private int pagecount = 0;
        /// <summary>
        /// A 1-based page number, unlike the 0-based index used by DataGrid and PagedDataSource.
        /// </summary>
        private int currentpage = 1;
        /// <summary>
        /// Rows per page handed to the PagedDataSource in the DataView overload of
        /// RepeaterDataBind.
        /// </summary>
        private int pagesize = 10;
        private int recordcount = 0;
        /// <summary>
        /// 分页按钮个数
        /// </summary>
        private int pagenumber = 5;
        /// <summary>
        /// 分页下拉框
        /// </summary>
        private bool haveDropDownList = CYVORIASkin.Current.PageNumberStyle.HaveDropDownList;
        /// <summary>
        /// 是否有Button(go)跳转
        /// </summary>
        private bool haveGo = CYVORIASkin.Current.PageNumberStyle.HaveGo;

        /// <summary>
        /// Appends one pager link and a trailing space to the first cell of a DataGrid item, so
        /// e.Item must be a row whose first cell is the pager cell. CommandName "Page" makes the
        /// DataGrid handle the click as a paging command with the page number as its argument.
        /// LType false renders the link disabled.
        /// </summary>
        public void LinkInfo(DataGridItemEventArgs e, string linkName, int page, bool LType)
        {
            LinkButton link = new LinkButton();

            link.Text = linkName;
            // No validation runs on click, so paging still works when other inputs on the form are
            // invalid.
            link.CausesValidation = false;
            link.CommandName = "Page";
            link.CommandArgument = page.ToString();
            link.Enabled = LType;
            ((TableRow)e.Item).Cells[0].Controls.Add(link);

            //添加空格符
            Literal space = new Literal();
            space.Text = " ";
            ((TableRow)e.Item).Cells[0].Controls.Add(space);
        }

        /// <summary>
        /// Prepares a DataGrid's page index before binding dt. When state is false and the request
        /// is a postback, the page comes from a "ListPage" drop-down in the grid's last row; its
        /// 1-based value becomes the 0-based CurrentPageIndex, and 0 is used when no such drop-down
        /// is found. Then pagecount is recomputed and an index past the end falls back to the first
        /// page.
        /// </summary>
        public void PageNum(DataGrid dl, DataTable dt, bool state)
        {

            if (!(state))//是否为分页
            {
                int PageCurrent = 0;

                if (dl.Page.IsPostBack)
                {
                    // dl.Controls[0] is the grid's inner table and its last control is the bottom
                    // row, so the drop-down must be placed there to be found.
                    object ddl = dl.Controls[0].Controls[dl.Controls[0].Controls.Count - 1].FindControl("ListPage");
                    if (ddl != null)
                        PageCurrent = Convert.ToInt32(((DropDownList)ddl).SelectedValue) - 1;
                    dl.CurrentPageIndex = PageCurrent;
                }
            }


            // Ceiling division: 25 rows at 10 per page gives 24/10+1 = 3, 20 rows gives 19/10+1 =
            // 2, and an empty view gives -1/10+1 = 1 because integer division truncates toward
            // zero.
            pagecount = (dt.DefaultView.Count - 1) / dl.PageSize + 1;

            // E.g. if the row count drops from 3 pages to 2, an index of 2 is reset to 0 instead
            // of staying out of range.
            if (dl.CurrentPageIndex >= pagecount)
                dl.CurrentPageIndex = 0;
        }

        public void BinderPage(Repeater repeater, DataView dv)
        {
        }

        /// <summary>
        /// 根据分页设置,绑定指定类型的控件（已取消已使用）
        /// </summary>
        public void RepeaterDataBind(Control dataControl, DataView dv, Panel p, string url)
        {
            // Pages dv in memory through a PagedDataSource, taking the 1-based page from the
            // "page" query-string value (1 when absent), and fills the pager built by Paging()
            // before binding. A null view becomes an empty one; a null data control ends the call
            // before anything is filled. A non-numeric page value makes Convert.ToInt32 throw.
            if (dv == null)
                dv = new DataView();
            if (dataControl == null)
                return;

            // url gets the "../../" prefix and must contain "$Page$", which each link below
            // replaces with its own page number.
            string schdeskValue = "../../";
            url = schdeskValue + url;

            // p's first child must be the PlaceHolder from Paging(); the casts below rely on its
            // child order: 0 total text, 1 position text, 2 first, 4 previous, 6 number holder, 7
            // next, 9 last, with spaces at 3, 5 and 8.
            Control dataList = p.Controls[0];

            PagedDataSource ps = new PagedDataSource();
            ps.DataSource = dv;
            ps.AllowPaging = true;
            ps.PageSize = this.PageSize;

            int page;
            if (Sit.Context.Request.QueryString["page"] != null)
                page = Convert.ToInt32(Sit.Context.Request.QueryString["page"]);
            else
                page = 1;
            this.CurrentPage = page;
            // A page of 0 or below leaves the PagedDataSource on its first page, while CurrentPage
            // and the position text still show the raw value.
            if (page > 0)
                ps.CurrentPageIndex = page - 1;

            Literal paginationTotal = (Literal)dataList.Controls[0];
            // The language strings are templates whose "$RecordCount$", "$CurrentPage$" and
            // "$PageCount$" tokens are replaced with the numbers.
            paginationTotal.Text = " " + Sit.Language.Page_RecordCount.Replace("$RecordCount$", dv.Count.ToString()) + " ";

            Literal paginationLocation = (Literal)dataList.Controls[1];
            paginationLocation.Text = " " + Sit.Language.Page_PageLocation.Replace("$CurrentPage$", page.ToString()).Replace("$PageCount$", ps.PageCount.ToString()) + " ";

            if (this.HaveDropDownList)
            {
                Control ddlControl = dataList.FindControl("cyvoriaPageNumber");
                if (ddlControl != null)
                {
                    DropDownList ddl = (DropDownList)ddlControl;
                    ddl.Attributes["page"] = "1";
                    // The script body is looked up under JSFunction.InitPage in the table returned
                    // by Source.GetJsForHashTable.
                    string funStr = Source.GetJsForHashTable()[JSFunction.InitPage].ToString();
                    if (dataControl != null)
                    {
                        // The function goes with the pager, so a cached fragment that holds the pager holds it too.
                        dataList.Controls.Add(new LiteralControl("<script>" + funStr + "</script>"));

                        Literal jsLiteral = new Literal();
                        // initPage receives the page count, the url with its "../" parts removed,
                        // the drop-down's client id, the current page and the drop-down text with
                        // double quotes escaped so it stays a valid JavaScript string literal.
                        jsLiteral.Text = "<script>initPage(" + ps.PageCount + ",\"" + url.Replace("../", "") + "\",\"" + ddl.ClientID + "\"," + page + ",\"" + Sit.Language.Page_DropDownListText.Replace("\"", "\\\"") + "\")</script>";
                        dataList.Controls.Add(jsLiteral);
                    }
                }
            }

            PlaceHolder paginationPl = (PlaceHolder)dataList.Controls[6];
            // Cleared first so a repeated call does not append a second set of numbered links.
            paginationPl.Controls.Clear();
            int minPage, maxPage;

            // Chooses the window of numbered links with pagenumber (5 by default). First page: 1
            // to min(5, PageCount), so a single page gives just 1. Last page: page-5 to page,
            // clamped at 1, e.g. page 10 of 10 gives 5 to 10. Otherwise page±2 (5/2) clamped to
            // 1..PageCount, e.g. page 6 of 10 gives 4 to 8 and page 2 gives 1 to 4.
            if (page == 1)
            {
                minPage = 1;
                if (pagenumber > ps.PageCount)
                    maxPage = ps.PageCount;
                else
                    maxPage = pagenumber;
            }
            else if (page == ps.PageCount)
            {
                maxPage = page;
                if ((page - pagenumber) <= 0)
                    minPage = 1;
                else
                    minPage = page - pagenumber;
            }
            else
            {
                if ((page - pagenumber / 2) <= 0)
                    minPage = 1;
                else
                    minPage = page - pagenumber / 2;
                if ((page + pagenumber / 2) >= ps.PageCount)
                    maxPage = ps.PageCount;
                else
                    maxPage = page + pagenumber / 2;
            }
            for (int i = minPage; i <= maxPage; i++)
            {
                HtmlAnchor a = new HtmlAnchor();
                paginationPl.Controls.Add(a);
                a.InnerText = "[" + i.ToString() + "]";
                a.HRef = url.Replace("$Page$", i.ToString());


                // The current page stays visible but is disabled and has its href cleared, so it
                // has no link target.
                if (i == page)
                {
                    a.Disabled = true;
                    a.HRef = null;
                }

                Literal l = new Literal();
                paginationPl.Controls.Add(l);
                l.Text = " ";

            }

            // First and previous are disabled together on the first page; otherwise first points
            // to page 1 and previous to page-1. Next and last follow the same rule at the other
            // end.
            if (ps.IsFirstPage)
                ((HtmlAnchor)dataList.Controls[2]).Disabled = true;
            else
                ((HtmlAnchor)dataList.Controls[2]).HRef = url.Replace("$Page$", "1");

            if (ps.IsFirstPage)
                ((HtmlAnchor)dataList.Controls[4]).Disabled = true;
            else
                ((HtmlAnchor)dataList.Controls[4]).HRef = url.Replace("$Page$", (page - 1).ToString());

            if (ps.IsLastPage)
                ((HtmlAnchor)dataList.Controls[7]).Disabled = true;
            else
                ((HtmlAnchor)dataList.Controls[7]).HRef = url.Replace("$Page$", (page + 1).ToString());

            if (ps.IsLastPage)
                ((HtmlAnchor)dataList.Controls[9]).Disabled = true;
            else
                ((HtmlAnchor)dataList.Controls[9]).HRef = url.Replace("$Page$", ps.PageCount.ToString());

            // Only Repeater and DataList are bound; any other control type gets the pager filled
            // but no data.
            if (dataControl != null)
            {
                if (dataControl is Repeater)
                {
                    Repeater r = (Repeater)dataControl;
                    r.DataSource = ps;
                    r.DataBind();
                }
                else if (dataControl is DataList)
                {
                    DataList dl = (DataList)dataControl;
                    dl.DataSource = ps;
                    dl.DataBind();
                }
            }
        }

        /// <summary>
        /// 根据分页设置,绑定指定类型的控件
        /// </summary>
        public void RepeaterDataBind(Control dataControl, PageDataSource pds, Panel p, string url)
        {
            // Fills the pager from a PageDataSource that already carries page count, record count,
            // page size and current page. These are copied into this instance before the
            // null-control check, so the properties change even when nothing is rendered. A null
            // DataSource becomes an empty DataTable.
            if (pds.DataSource == null)
                pds.DataSource = new DataTable();
            this.PageCount = pds.PageCount;
            this.RecordCount = pds.RecordCount;
            this.PageSize = pds.PageSize;
            this.CurrentPage = pds.CurrentPage;

            if (dataControl == null)
                return;

            string schdeskValue = "../../";
            url = schdeskValue + url;

            // Same pager layout and child positions as the DataView overload; url must again
            // contain "$Page$".
            Control dataList = p.Controls[0];

            Literal paginationTotal = (Literal)dataList.Controls[0];
            paginationTotal.Text = " " + Sit.Language.Page_RecordCount.Replace("$RecordCount$", pds.RecordCount.ToString()) + " ";

            Literal paginationLocation = (Literal)dataList.Controls[1];
            paginationLocation.Text = " " + Sit.Language.Page_PageLocation.Replace("$CurrentPage$", pds.CurrentPage.ToString()).Replace("$PageCount$", pds.PageCount.ToString()) + " ";

            if (this.HaveDropDownList)
            {
                Control ddlControl = dataList.FindControl("cyvoriaPageNumber");
                if (ddlControl != null)
                {
                    DropDownList ddl = (DropDownList)ddlControl;
                    ddl.Attributes["page"] = "1";
                    string funStr = Source.GetJsForHashTable()[JSFunction.InitPage].ToString();
                    if (dataControl != null)
                    {
                        dataList.Controls.Add(new LiteralControl("<script>" + funStr + "</script>"));

                        Literal jsLiteral = new Literal();
                        jsLiteral.Text = "<script>initPage(" + this.PageCount.ToString() + ",\"" + url.Replace("../", "") + "\",\"" + ddl.ClientID + "\"," + this.CurrentPage + ",\"" + Sit.Language.Page_DropDownListText.Replace("\"", "\\\"") + "\")</script>";
                        dataList.Controls.Add(jsLiteral);
                    }
                }
            }

            PlaceHolder paginationPl = (PlaceHolder)dataList.Controls[6];
            paginationPl.Controls.Clear();
            int minPage, maxPage;

            // Same window rules as the DataView overload, but driven by the stored CurrentPage and
            // PageCount.
            if (this.CurrentPage == 1)
            {
                minPage = 1;
                if (pagenumber > this.PageCount)
                    maxPage = this.PageCount;
                else
                    maxPage = pagenumber;
            }
            else if (this.CurrentPage == this.PageCount)
            {
                maxPage = this.CurrentPage;
                if ((this.CurrentPage - pagenumber) <= 0)
                    minPage = 1;
                else
                    minPage = this.CurrentPage - pagenumber;
            }
            else
            {
                if ((this.CurrentPage - pagenumber / 2) <= 0)
                    minPage = 1;
                else
                    minPage = this.CurrentPage - pagenumber / 2;
                if ((this.CurrentPage + pagenumber / 2) >= this.PageCount)
                    maxPage = this.PageCount;
                else
                    maxPage = this.CurrentPage + pagenumber / 2;
            }
            for (int i = minPage; i <= maxPage; i++)
            {
                HtmlAnchor a = new HtmlAnchor();
                paginationPl.Controls.Add(a);
                a.InnerText = "[" + i.ToString() + "]";
                a.HRef = url.Replace("$Page$", i.ToString());


                if (i == this.CurrentPage)
                {
                    a.Disabled = true;
                    a.HRef = null;
                }

                Literal l = new Literal();
                paginationPl.Controls.Add(l);
                l.Text = " ";

            }

            // First/previous and next/last are decided by comparing CurrentPage with 1 and with
            // PageCount, not by a PagedDataSource.
            if (this.CurrentPage == 1)
                ((HtmlAnchor)dataList.Controls[2]).Disabled = true;
            else
                ((HtmlAnchor)dataList.Controls[2]).HRef = url.Replace("$Page$", "1");

            if (this.CurrentPage == 1)
                ((HtmlAnchor)dataList.Controls[4]).Disabled = true;
            else
                ((HtmlAnchor)dataList.Controls[4]).HRef = url.Replace("$Page$", (CurrentPage - 1).ToString());

            if (this.CurrentPage == this.PageCount)
                ((HtmlAnchor)dataList.Controls[7]).Disabled = true;
            else
                ((HtmlAnchor)dataList.Controls[7]).HRef = url.Replace("$Page$", (CurrentPage + 1).ToString());

            if (this.CurrentPage == this.PageCount)
                ((HtmlAnchor)dataList.Controls[9]).Disabled = true;
            else
                ((HtmlAnchor)dataList.Controls[9]).HRef = url.Replace("$Page$", this.PageCount.ToString());

            if (dataControl != null)
            {
                if (dataControl is Repeater)
                {
                    Repeater r = (Repeater)dataControl;
                    // The data source is bound as it is; no paging is applied here, unlike the
                    // PagedDataSource of the DataView overload.
                    r.DataSource = pds.DataSource;
                    r.DataBind();
                }
                else if (dataControl is DataList)
                {
                    DataList dl = (DataList)dataControl;
                    dl.DataSource = pds.DataSource;
                    dl.DataBind();
                }
            }
        }

        /// <summary>
        /// 带模版的分页数据控件
        /// </summary>
        public static PlaceHolder Paging()
        {
            // Uses the current skin's drop-down setting.
            return Paging(CYVORIASkin.Current.PageNumberStyle.HaveDropDownList);
        }

        /// <summary>
        /// 带模版的分页数据控件
        /// </summary>
        public static PlaceHolder Paging(bool haveDropDownList)
        {
            // haveGo is passed as false.
            return Paging(haveDropDownList, false);
        }

        /// <summary>
        /// Builds a fresh pager template on each call. Its children are added in the exact order
        /// that RepeaterDataBind indexes, so inserting or removing a child here shifts every
        /// position there.
        /// </summary>
        public static PlaceHolder Paging(bool haveDropDownList, bool haveGo)
        {
            PlaceHolder pageNumberPlaceHolder = new PlaceHolder();
            pageNumberPlaceHolder.ID = "IndexPaging";

            pageNumberPlaceHolder.Controls.Clear();

            //第 [Current] / [Total] 页
            Literal totalLiteral = new Literal();
            pageNumberPlaceHolder.Controls.Add(totalLiteral);
            totalLiteral.ID = "Total";
            Literal currentLiteral = new Literal();
            pageNumberPlaceHolder.Controls.Add(currentLiteral);
            currentLiteral.ID = "Current";


            //首页 上一页 1 2 3 4 5 下一页 末页 到第 [_ ]页
            HtmlAnchor paginationFirstPage = new HtmlAnchor();
            pageNumberPlaceHolder.Controls.Add(paginationFirstPage);
            paginationFirstPage.InnerText = Sit.Language.Page_FirstPage;

            Literal space1 = new Literal();
            pageNumberPlaceHolder.Controls.Add(space1);
            space1.Text = " ";

            HtmlAnchor a11 = new HtmlAnchor();
            pageNumberPlaceHolder.Controls.Add(a11);
            a11.InnerText = Sit.Language.Page_PrePage;


            Literal space2 = new Literal();
            pageNumberPlaceHolder.Controls.Add(space2);
            space2.Text = " ";

            // Numbered links are added later into this inner placeholder, which sits at position
            // 6.
            PlaceHolder paginationPl = new PlaceHolder();
            pageNumberPlaceHolder.Controls.Add(paginationPl);
            paginationPl.ID = "hoder";


            HtmlAnchor paginationNextPage = new HtmlAnchor();
            pageNumberPlaceHolder.Controls.Add(paginationNextPage);
            paginationNextPage.InnerText = Sit.Language.Page_NextPage;

            Literal space3 = new Literal();
            pageNumberPlaceHolder.Controls.Add(space3);
            space3.Text = " ";

            HtmlAnchor paginationEndPage = new HtmlAnchor();
            pageNumberPlaceHolder.Controls.Add(paginationEndPage);
            paginationEndPage.InnerText = Sit.Language.Page_LastPage;

            // The drop-down must keep the id "cyvoriaPageNumber", because RepeaterDataBind finds it by
            // that id.
            if (haveDropDownList)
            {
                // Positions 10 and 11 exist only when the drop-down is requested.
                Literal space4 = new Literal();
                pageNumberPlaceHolder.Controls.Add(space4);
                space4.Text = " " + Sit.Language.Page_GoToPage + " ";

                DropDownList ddlPage = new DropDownList();
                pageNumberPlaceHolder.Controls.Add(ddlPage);
                ddlPage.ID = "cyvoriaPageNumber";
            }

            return pageNumberPlaceHolder;
        }



        /// <summary>
        /// Reading the count also resets currentpage to 1 whenever it is larger than the count,
        /// e.g. page 4 with 3 pages; setting it has no such effect.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (currentpage > pagecount)
                    currentpage = 1;
                return pagecount;
            }
            set
            {
                pagecount = value;
            }
        }

        public int CurrentPage
        {
            get { return currentpage; }
            set { currentpage = value; }
        }


        public int PageSize
        {
            get { return pagesize; }
            set { pagesize = value; }
        }

        public int RecordCount
        {
            get { return recordcount; }
            set { recordcount = value; }
        }

        public int PageNumber
        {
            get { return pagenumber; }
            set { pagenumber = value; }
        }

        public bool HaveDropDownList
        {
            get { return haveDropDownList; }
            set { haveDropDownList = value; }
        }

        public bool HaveGo
        {
            get { return haveGo; }
            set { haveGo = value; }
        }

    }
}
