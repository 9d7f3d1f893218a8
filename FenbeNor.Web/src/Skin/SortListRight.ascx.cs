/*
 * Renders one goods category as a paged list whose output is cached for 300 seconds, varied by the
 * gcid, Page, styleID and pageSize query values and shared between pages. On load, InitData reads
 * the category id and list settings from the query, fetches one page of that category's goods, and
 * binds it to whichever of GoodsList, GoodsDataList or GoodsListPlaceHolder the skin markup
 * declares, adding pager controls to Paging. The item handlers render each row, either through a
 * loaded per-goods control or by filling named template controls. The public properties let the
 * markup tune titles, images, paging and styles before load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;


namespace FenbeNor.Web.Skin
{
    #region 分类商品列表
    /// <summary>
    /// 分类商品列表
    /// </summary>
    [PartialCaching(300, "gcid;Page;styleID;pageSize", null, null, true)]
    public class SortListRight : CalveLiaControl, ILinkStyle, IPagerStyle, IGoodsListFullPage
    {
        #region 变量定义
        protected SwitchGoodsListStyle switchGoodsListStyle;
        protected SwitchGoodsListPage switchGoodsListPage;
        protected Repeater GoodsList;
        protected DataList GoodsDataList;
        protected Panel InexistenceGoods;
        protected Panel CurrentGoods;
        protected Literal NoGoods;
        protected LinkButton RelationGoods;
        protected LinkButton AllGoods;
        protected Panel Paging;
        protected Literal ClassInfo;
        protected Literal ClassName;
        protected Panel AGood;
        protected PlaceHolder GoodsListPlaceHolder;
        private int id;
        /// <summary>
        /// Backing field for both SubTextCount and TitleLength, so setting either one changes the
        /// other.
        /// </summary>
        private int subTextCount = 0;
        /// <summary>
        /// Zero means not set by markup; InitData then takes the skin's page size.
        /// </summary>
        private int pageSize = 0;
        /// <summary>
        /// Zero means not set by markup; InitData then takes the skin's page-number count.
        /// </summary>
        private int showCount = 0;
        /// <summary>
        /// Counts data rows bound so far and is compared with frontCount to pick the per-row
        /// control; both item handlers advance the same counter.
        /// </summary>
        private int frontCountIndex = 0;
        /// <summary>
        /// Control file loaded for rows after the first frontCount rows.
        /// </summary>
        private string showMode = "AGood.ascx";
        /// <summary>
        /// Control file loaded for the first frontCount rows.
        /// </summary>
        private string frontShowMode = "AGood.ascx";
        private int frontCount = 0;
        private bool showBigImage = false;
        private int bigImageMaxWidth = 0;
        private int introTextCount = 20;
        /// <summary>
        /// Indexed by the styleID query value in parallel with goodsListStyles; styleID must stay
        /// below the length of both arrays, which start with one entry each.
        /// </summary>
        private string[] showModes ={"AGood.ascx"};
        private string[] goodsListStyles ={"goodsList.ascx"};
        /// <summary>
        /// Kept as a string because it is only copied into URLs and passed to the list control.
        /// </summary>
        private string currentStyle = "0";
        private bool haveDropDownList = true;
        private bool haveGo = true;
        #endregion

        #region 页面事件

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // All binding happens at load, after OnInit has attached the item handlers.
            InitData();
        }

        #endregion

        #region 分 页
        /// <summary>
        /// 当前页
        /// </summary>
        private int CurrentPage
        {
            get
            {
                // Read from Sit.GetPageIndex on every access rather than stored.
                return Sit.GetPageIndex();
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void InitData()
        {

            CYVORIASkin currentSkinStyle = CYVORIASkin.Current;
            // Values set by markup win over skin defaults, and the pageSize query value at the
            // next step overrides both.
            if (this.pageSize == 0)
            {
                this.pageSize = currentSkinStyle.PageNumberStyle.PageSize;
            }
            if (this.showCount == 0)
            {
                this.showCount = currentSkinStyle.PageNumberStyle.PageShowCount;
            }
            // Convert.ToInt32 returns 0 when gcid is absent, so a request without it asks for
            // category 0.
            this.id = Convert.ToInt32(Request.QueryString["gcid"]);
            if (Request.QueryString["styleID"] != null)
            {
                // styleID only replaces the current style when present, leaving the default "0"
                // otherwise.
                this.CurrentStyle = Request.QueryString["styleID"].ToString();
            }
            if (Request.QueryString["pageSize"] != null)
            {
                this.pageSize = Convert.ToInt32(Request.QueryString["pageSize"]);
            }
            GoodsSort sort = new GoodsSort(id);
            // The category name fills ClassName whether or not the category has goods.
            this.BinderLiteral(this.ClassName, sort.Name);

            //数据源
            PageDataSource pds = sort.GetChildGoods(id, this.pageSize, this.CurrentPage);

            // Fills ClassInfo from GoodsSort.GetClassPath for this id, with false as its second
            // argument.
            this.BinderLiteral(ClassInfo, GoodsSort.GetClassPath(id, false));
            // Created on both branches because pg.CurrentPage is also used to build the switch
            // URLs at the end.
            Pagination pg = new Pagination();
            // A null table and an empty table both take the no-goods branch.
            if (pds.DataSource != null && pds.DataSource.Rows.Count > 0)
            {
                if (this.Paging != null)
                {
                    // Inserted at index 0 so the pager precedes any other content of Paging; pg
                    // only gets its page size and count when this panel exists.
                    this.Paging.Controls.AddAt(0, Pagination.Paging(this.HaveDropDownList, this.HaveGo));
                    pg.PageSize = this.pageSize;
                    pg.PageNumber = this.showCount;
                }

                //列表显示
                if (this.GoodsList != null)
                {
                    // The link template keeps $Page$ as the slot for each page number in the pager
                    // links.
                    pg.RepeaterDataBind(this.GoodsList, pds, this.Paging, UrlLink.GetGoodsSortLink(id, "$Page$"));
                }

                if (this.GoodsDataList != null)
                {
                    // Both list controls may be bound from the same page of data when the markup
                    // declares both.
                    pg.RepeaterDataBind(this.GoodsDataList, pds, this.Paging, UrlLink.GetGoodsSortLink(id, "$Page$"));
                }

                if (this.GoodsListPlaceHolder != null)
                {
                    // Chooses the list control by styleID; with GoodsListStyles "a.ascx|b.ascx"
                    // and styleID=1, b.ascx is loaded, and a missing styleID converts to 0, the
                    // first entry.
                    GoodsCommList goodsListPart = (GoodsCommList)LoadControl(this.goodsListStyles[Convert.ToInt32(Request.QueryString["styleID"])]);
                    goodsListPart.Pagin = pg;
                    goodsListPart.ShowModes = this.ShowModes;
                    // Uses the same styleID index into showModes as the list control above.
                    goodsListPart.ShowMode = this.showModes[Convert.ToInt32(Request.QueryString["styleID"])];
                    goodsListPart.TitleLength = this.TitleLength;
                    goodsListPart.BigImageMaxWidth = this.BigImageMaxWidth;
                    goodsListPart.FrontCount = this.FrontCount;
                    goodsListPart.FrontShowMode = this.FrontShowMode;
                    goodsListPart.IntroTextCount = this.IntroTextCount;
                    goodsListPart.IsBigImage = this.IsBigImage;
                    goodsListPart.SubTextCount = this.SubTextCount;
                    goodsListPart.PageSize = this.PageSize;
                    goodsListPart.ShowCount = this.ShowCount;
                    goodsListPart.CurrentStyle = this.CurrentStyle;
                    goodsListPart.IsType = false;
                    goodsListPart.IsSearch = false;
                    goodsListPart.HaveDropDownList = this.HaveDropDownList;
                    goodsListPart.HaveGo = this.HaveGo;
                    // The data source is set after all settings, so DataBind sees the full
                    // configuration before the control joins the placeholder.
                    goodsListPart.DataSource = pds;

                    goodsListPart.DataBind();
                    this.GoodsListPlaceHolder.Controls.Add(goodsListPart);
                }
            }
            else
            {
                // Each no-goods control is optional and is only touched when the markup declares
                // it.
                if (InexistenceGoods != null)
                {
                    InexistenceGoods.Visible = true;
                }
                if (CurrentGoods != null)
                {
                    CurrentGoods.Visible = false;
                }

                if (NoGoods != null)
                {
                    NoGoods.Text = this.Language.GoodsList_NoGoods;
                }
            }

            if (this.switchGoodsListStyle != null)
            {
                // $sId$ stays in the URL for SwitchGoodsListStyle to fill with each style index;
                // category, current page and page size are kept.
                switchGoodsListStyle.SetNavigationUrls(UrlLink.GetGoodsSortLink(id.ToString(), pg.CurrentPage.ToString(), "$sId$", pageSize.ToString()));
            }
            if (this.switchGoodsListPage != null)
            {
                // $pageSize$ stays in the URL for SwitchGoodsListPage to fill; category, current
                // page and current style are kept.
                switchGoodsListPage.SetNavigationUrls(UrlLink.GetGoodsSortLink(id.ToString(), pg.CurrentPage.ToString(), this.CurrentStyle, "$pageSize$"));
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// Handlers are attached in InitializeComponent before the base OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            if (this.GoodsList != null)
            {
                this.GoodsList.ItemDataBound += new RepeaterItemEventHandler(this.GoodsList_ItemDataBound);
            }
            if (this.GoodsDataList != null)
            {
                this.GoodsDataList.ItemDataBound += new DataListItemEventHandler(this.GoodsDataList_ItemDataBound);
            }
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region ILinkStyle 链接样式
        public int SubTextCount
        {
            get { return subTextCount; }
            set { subTextCount = value; }
        }
        #endregion

        #region IPagerStyle 分页样式
        public int TitleLength
        {
            // Alias of SubTextCount: both read and write subTextCount.
            get { return subTextCount; }
            set { subTextCount = value; }
        }
        public String ShowMode
        {
            get { return showMode; }
            set { showMode = value; }
        }
        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }
        public int ShowCount
        {
            get { return showCount; }
            set { showCount = value; }
        }
        public int ShowPageCount
        {
            // Alias of ShowCount, going through that property.
            get { return ShowCount; }
            set { ShowCount = value; }
        }
        public String FrontShowMode
        {
            get { return frontShowMode; }
            set { frontShowMode = value; }
        }
        public int FrontCount
        {
            get { return frontCount; }
            set { frontCount = value; }
        }
        public bool IsBigImage
        {
            get { return showBigImage; }
            set { showBigImage = value; }
        }
        /// <summary>
        /// String view of IsBigImage: the getter returns "yes" or "no", and the setter lowercases
        /// its input, so "YES" gives true and any other text gives false.
        /// </summary>
        public string ShowBigImage
        {
            get { return (showBigImage ? "yes" : "no"); }
            set { showBigImage = (value.ToLower() == "yes"); }
        }
        public int BigImageMaxWidth
        {
            get { return bigImageMaxWidth; }
            set { bigImageMaxWidth = value; }
        }
        public int IntroTextCount
        {
            get { return introTextCount; }
            set { introTextCount = value; }
        }
        public int ListCount
        {
            // Always reports 1; values assigned by markup are ignored.
            get { return 1; }
            set
            {
            }
        }
        public String ShowModes
        {
            // Pipe-separated list; "a.ascx|b.ascx" becomes two entries, indexed by styleID 0 and
            // 1.
            get { return string.Join("|", showModes); }
            set { showModes = value.Split('|'); }
        }
        public String GoodsListStyles
        {
            // Pipe-separated list of list-control files, indexed by styleID the same way as
            // ShowModes.
            get { return string.Join("|", goodsListStyles); }
            set { goodsListStyles = value.Split('|'); }
        }
        public string CurrentStyle
        {
            get { return currentStyle; }
            set { currentStyle = value; }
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
        #endregion

        #region 生成位置事件
        private void GoodsList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no data row and are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DataRowView drv = (DataRowView)e.Item.DataItem;
                Goods good = new Goods(drv);

                // When the template holds an AGood panel, the row is drawn by a loaded control;
                // otherwise the template's named controls are filled directly.
                Panel AGood = (Panel)e.Item.FindControl("AGood");
                if (AGood != null)
                {
                    string showControlStyle = showMode;
                    // With FrontCount 3, rows 0 to 2 use FrontShowMode and row 3 onward uses
                    // showMode; a FrontCount of 0 keeps every row on showMode.
                    if (FrontCount > 0 && frontCountIndex < FrontCount)
                    {
                        showControlStyle = FrontShowMode;
                    }
                    // Each row loads a new instance of the chosen control file.
                    CalveLiaControl ss = (CalveLiaControl)this.LoadControl(showControlStyle);
                    AGood ag = (AGood)(object)ss;
                    ag.IsBigImage = showBigImage;
                    ag.LoadGoodsInfo(drv);
                    ag.BigImageMaxWidth = BigImageMaxWidth;
                    ag.SubTextCount = subTextCount;
                    ag.IntroTextCount = IntroTextCount;
                    ag.Goods = good;
                    AGood.Controls.Add(ss);
                }
                else
                {
                    Literal Action = (Literal)e.Item.FindControl("MarketPrice");
                    this.BinderLiteral(Action, Sit.GetMoneyString(good.MarketPrice));
                    Action = (Literal)e.Item.FindControl("MemberPrice");
                    this.BinderLiteral(Action, Sit.GetMoneyString(good.MemberPrice));

                    HtmlAnchor link = (HtmlAnchor)e.Item.FindControl("Buy");
                    this.BinderHtmlAnchor(link, "../../" + UrlLink.GetShopCartLink(good.ID.ToString()));
                    link = (HtmlAnchor)e.Item.FindControl("GoodLink");
                    this.BinderHtmlAnchor(link, true, "../../" + UrlLink.GetGoodsLink(good.ID.ToString()), good.Name);
                    link = (HtmlAnchor)e.Item.FindControl("GoodName");
                    // The visible name is truncated by subTextCount, and the full name is passed
                    // as the last argument.
                    this.BinderHtmlAnchor(link, good.Name, "../../" + UrlLink.GetGoodsLink(good.ID.ToString()), subTextCount, true, good.Name);

                    link = (HtmlAnchor)e.Item.FindControl("Favorite");
                    // Absolute goods URL built from the request's host, used only inside the
                    // favorite script.
                    string goodLink = Sit.GetSiteUrlAndPath(Request.Url.Host) + UrlLink.GetGoodsLink(good.ID.ToString());
                    link.HRef = "../../" + UrlLink.GetGoodsLink(good.ID.ToString());
                    // Placeholders in the template's onclick script are replaced with
                    // JavaScript-encoded values, so quotes or backslashes in a goods name stay
                    // inside the script string.
                    link.Attributes["onclick"] = link.Attributes["onclick"].Replace("$GoodsURL$", HttpUtility.JavaScriptStringEncode(UrlLink.GetGoodsFavoriteLink(good.ID, goodLink))).Replace("$GoodsName$", HttpUtility.JavaScriptStringEncode(good.Name));

                    string sMallImagePath = string.Empty;
                    // An empty first small image falls back to the default small picture, which
                    // gets no ../../ prefix.
                    if (good.SmallImages[0] != "")
                        sMallImagePath = "../../" + good.SmallImages[0];
                    else
                        sMallImagePath = "Images/Default_Pic_Small.gif";



                    HtmlImage image = (HtmlImage)e.Item.FindControl("GoodImg");
                    this.BinderHtmlImage(image, sMallImagePath);
                }
                // Advanced for every data row on both branches, so the front count counts rows,
                // not loaded controls.
                frontCountIndex++;
            }
        }
        /// <summary>
        /// Same row handling as GoodsList_ItemDataBound, for DataList items; the shared
        /// frontCountIndex means that when both lists are bound, the second continues the first
        /// list's count.
        /// </summary>
        private void GoodsDataList_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DataRowView drv = (DataRowView)e.Item.DataItem;
                Goods good = new Goods(drv);

                Panel AGood = (Panel)e.Item.FindControl("AGood");
                if (AGood != null)
                {
                    string showControlStyle = showMode;
                    if (FrontCount > 0 && frontCountIndex < FrontCount)
                    {
                        showControlStyle = FrontShowMode;
                    }
                    CalveLiaControl ss = (CalveLiaControl)this.LoadControl(showControlStyle);
                    AGood ag = (AGood)(object)ss;
                    ag.IsBigImage = showBigImage;
                    ag.LoadGoodsInfo(drv);
                    ag.BigImageMaxWidth = BigImageMaxWidth;
                    ag.SubTextCount = subTextCount;
                    ag.IntroTextCount = IntroTextCount;
                    ag.Goods = good;
                    AGood.Controls.Add(ss);
                }
                else
                {
                    Literal Action = (Literal)e.Item.FindControl("MarketPrice");
                    this.BinderLiteral(Action, Sit.GetMoneyString(good.MarketPrice));
                    Action = (Literal)e.Item.FindControl("MemberPrice");
                    this.BinderLiteral(Action, Sit.GetMoneyString(good.MemberPrice));

                    HtmlAnchor link = (HtmlAnchor)e.Item.FindControl("Buy");
                    this.BinderHtmlAnchor(link, "../../" + UrlLink.GetShopCartLink(good.ID.ToString()));
                    link = (HtmlAnchor)e.Item.FindControl("GoodLink");
                    this.BinderHtmlAnchor(link, true, "../../" + UrlLink.GetGoodsLink(good.ID.ToString()), good.Name);
                    link = (HtmlAnchor)e.Item.FindControl("GoodName");
                    this.BinderHtmlAnchor(link, good.Name, "../../" + UrlLink.GetGoodsLink(good.ID.ToString()), subTextCount, true, good.Name);

                    link = (HtmlAnchor)e.Item.FindControl("Favorite");
                    string goodLink = Sit.GetSiteUrlAndPath(Request.Url.Host) + UrlLink.GetGoodsLink(good.ID.ToString());
                    link.HRef = "../../" + UrlLink.GetGoodsLink(good.ID.ToString());
                    link.Attributes["onclick"] = link.Attributes["onclick"].Replace("$GoodsURL$", HttpUtility.JavaScriptStringEncode(UrlLink.GetGoodsFavoriteLink(good.ID, goodLink))).Replace("$GoodsName$", HttpUtility.JavaScriptStringEncode(good.Name));

                    string sMallImagePath = string.Empty;
                    if (good.SmallImages[0] != "")
                        sMallImagePath = "../../" + good.SmallImages[0];
                    else
                        sMallImagePath = "Images/Default_Pic_Small.gif";



                    HtmlImage image = (HtmlImage)e.Item.FindControl("GoodImg");
                    this.BinderHtmlImage(image, sMallImagePath);
                }
                frontCountIndex++;
            }
        }

        #endregion
    }
    #endregion
}
