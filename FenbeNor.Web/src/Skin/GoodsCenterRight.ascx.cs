/*
 * Renders the goods center list. It reads the list type, style and page size from the query
 * string, fetches one page of goods and binds it through a Pagination helper to whichever list
 * controls the skin template declares. When the template has a GoodsListPlaceHolder, a list-style
 * control is loaded from GoodsListStyles and receives this control's display settings. Rows bound
 * to GoodsList, GoodsRepeater or GoodsDataList each load their own ShowMode goods control, and a
 * shared counter inserts row breaks between them. When the search returns no data, the no-goods
 * panel and message are shown instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;
using FenbeNor.WebControlLibrary;
using Microsoft.Web.UI.WebControls;

namespace FenbeNor.Web.Skin
{
    /// <summary>
    ///		GoodsCenterRight 的摘要说明。
    /// </summary>
    public class GoodsCenterRight : CalveLiaControl, ILinkStyle, IGoodsListFullPage
    {
       protected System.Web.UI.WebControls.Repeater GoodsList;
        protected System.Web.UI.WebControls.Repeater GoodsRepeater;
        protected System.Web.UI.WebControls.DataList GoodsDataList;
        protected System.Web.UI.WebControls.Panel CurrentGoods;
        protected Literal NoGoods;
        protected System.Web.UI.WebControls.Panel InexistenceGoods;
        /// <summary>
        /// Number of intro characters each goods control and list-style control shows; defaults to
        /// 50.
        /// </summary>
        private int introTextCount = 50;
        protected System.Web.UI.WebControls.Panel Paging;
        /// <summary>
        /// One flag behind two properties: ShowBigImage reads and writes it as "yes"/"no", and
        /// IsBigImage reads and writes it as a bool.
        /// </summary>
        private bool showBigImage = false;
        private string url;
        private bool haveDropDownList = true;
        private bool haveGo = true;
        /// <summary>
        /// showModes and goodsListStyles are parallel arrays: in InitData one style index picks
        /// both the list-style control file and its show mode. Both are edited as '|'-joined
        /// strings through ShowModes and GoodsListStyles.
        /// </summary>
        private string[] showModes = new string[] { "AGood.ascx" };
        private string[] goodsListStyles = new string[] { "goodsList.ascx" };
        /// <summary>
        /// Style id used in paging URLs; "-1" or null makes InitData build URLs without style and
        /// page size.
        /// </summary>
        private string currentStyle = "0";
        /// <summary>
        /// Passed on only to the list-style control loaded into GoodsListPlaceHolder.
        /// </summary>
        private int bigImageMaxWidth = 0;

        /// <summary>
        /// Goods per table row, used by the row-break logic in the ItemDataBound handlers; if it is
        /// left at 0, InitData takes skin.GoodsCenter.CellCount.
        /// </summary>
        public int CellCount
        {
            set
            {
                this.listCount = value;
            }
        }
        /// <summary>
        /// SubTextCount and TitleLength read and write the same subTextCount field, so setting
        /// either one changes both.
        /// </summary>
        public int SubTextCount//新增或修改标题中字符显示个数，兼容
        {
            get
            {
                return this.subTextCount;
            }
            set
            {
                this.subTextCount = value;
            }
        }
        public int TitleLength//新增或修改标题中字符显示个数，兼容
        {
            get
            {
                return this.subTextCount;
            }
            set
            {
                this.subTextCount = value;
            }
        }
        public int IntroTextCount
        {
            get
            {
                return this.introTextCount;
            }
            set
            {
                this.introTextCount = value;
            }
        }
        /// <summary>
        /// A value of 0 makes InitData fall back to 3; a positive pageSize query parameter
        /// overrides whatever is set here.
        /// </summary>
        public int PageSize
        {
            set
            {
                this.pageSize = value;
            }
        }

        /// <summary>
        /// 翻页长度
        /// </summary>
        public int PageShowCount
        {
            // Writes the same showCount field that ShowCount and ShowPageCount expose.
            set
            {
                this.showCount = value;
            }
        }
		
        /// <summary>
        /// 展示类型
        /// </summary>
        public string ShowMode
        {
            get
            {
                return this.showMode;
            }
            // Only an empty string is replaced by AGood.ascx; any other value, including null, is
            // stored as given.
            set
            {
                this.showMode = value;
                if (this.showMode == "")
                {
                    this.showMode = "AGood.ascx";
                }
            }
        }

        public string ShowBigImage
        {
            get
            {
                if (!this.showBigImage)
                    return "no";
                else
                    return "yes";
            }
            // Case-insensitive: "yes" or "true" turns the flag on, anything else turns it off,
            // e.g. "True" gives true and "1" gives false.
            set
            {
                string flag = value.ToLower();
                this.showBigImage = flag == "yes" ? true : flag == "true";
            }
        }
        public bool IsBigImage
        {
            get
            {
              return  this.showBigImage;
            }
            set {
               this. showBigImage = value;
            }
        }

        public int ListCount
        {
            get { return 1; }
            set { }
        }

        public string ShowModes
        {
            // Example: "AGood.ascx|BGood.ascx" gives two modes at indexes 0 and 1; the getter
            // joins them back with '|'.
            get { return string.Join("|", showModes); }
            set { showModes = value.Split('|'); }
        }

        public string GoodsListStyles
        {
            get { return string.Join("|", goodsListStyles); }
            set { goodsListStyles = value.Split('|'); }
        }

        public string CurrentStyle
        {
            get { return currentStyle; }
            set { currentStyle = value; }
        }

        public int BigImageMaxWidth
        {
            get { return bigImageMaxWidth; }
            set { bigImageMaxWidth = value; }
        }

        public int ShowCount
        {
            get { return showCount; }
            set { showCount = value; }
        }

        public int ShowPageCount
        {
            // Alias of ShowCount, so both share showCount.
            get { return ShowCount; }
            set { ShowCount = value; }
        }

        public string FrontShowMode
        {
            get { return frontShowMode; }
            set { frontShowMode = value; }
        }

        public int FrontCount
        {
            get { return frontCount; }
            set { frontCount = value; }
        }

        public bool HaveDropDownList
        {
            get
            {
                return haveDropDownList;
            }
            set
            {
                haveDropDownList = value;
            }
        }

        public bool HaveGo
        {
            get
            {
                return haveGo;
            }
            set
            {
                haveGo = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
                // The flags are copied onto the current skin's page number style before InitData
                // builds the pager.
                CYVORIASkin.Current.PageNumberStyle.HaveDropDownList = HaveDropDownList;
                CYVORIASkin.Current.PageNumberStyle.HaveGo = HaveGo;
            
                InitData();
        }

        /// <summary>
        /// Not cached: every read calls Sit.GetPageIndex again.
        /// </summary>
        private int CurrentPage
        {
            get
            {
                return Sit.GetPageIndex();
            }
        }

        /// <summary>
        /// The order matters here: type, pageSize and CurrentStyle must be final before the search
        /// call, because the page size and the URL templates are built from them.
        /// </summary>
        private void InitData()
        {
            // Only "0" and "1" select a filter below; a missing or other value searches with
            // neither flag.
            this.type = Request.QueryString["type"];
            CYVORIASkin skin = CYVORIASkin.Current;
            if (this.listCount == 0)
            {
                this.listCount = skin.GoodsCenter.CellCount;
            }
            // Default page size when neither the PageSize property nor the skin has set one.
            if (pageSize == 0) 
            {
                pageSize = 3;
 
            }
            if(showCount==0)
            {
            // The pager length comes from the skin only when no PageShowCount or ShowCount was
            // set.
            showCount = skin.PageNumberStyle.PageShowCount;
            }
            Goods gb = new Goods();
            // Example: type=0 gives newGoods "1" and speGoods null; type=1 gives the reverse; any
            // other value leaves both null.
            string newGoods = this.type == "0" ? "1" : null;
            string speGoods = this.type == "1" ? "1" : null;
            if (Request.QueryString["styleID"] != null)
            {
                CurrentStyle = Request.QueryString["styleID"].ToString();
            }
            if (Request.QueryString["pageSize"] != null)
            {
                int requestedPageSize;
                // Only a positive integer is taken, so "abc" or "-5" keep the earlier page size.
                if (int.TryParse(Request.QueryString["pageSize"], out requestedPageSize) && requestedPageSize > 0)
                {
                    pageSize = requestedPageSize;
                }
            }

           // Asks for a single page: pageSize rows at CurrentPage.
           PageDataSource pdsg = gb.SearchGoods(-1, null, speGoods, newGoods, -1, -1, null, null, this.pageSize, this.CurrentPage);
            if (pdsg.DataSource != null)
            {
                if (Paging != null)
                    Paging.Controls.AddAt(0, FenbeNor.Components.Utility.Pagination.Paging(HaveDropDownList, HaveGo));
                FenbeNor.Components.Utility.Pagination Pagin = new FenbeNor.Components.Utility.Pagination();

                Pagin.PageSize = this.pageSize;
                Pagin.PageNumber = showCount;

                // With a style, the template also carries the style id and page size, so page
                // links keep them. Both forms keep the literal $Page$ token where the page number
                // goes.
                if (CurrentStyle != null && CurrentStyle != "-1")
                {
                    url = GetPageNameTemplateByStyle(type, this.CurrentStyle, this.pageSize.ToString());
                }
                else
                {
                    url = GetPageNameTemplate(type);
                }
                if (GoodsListPlaceHolder != null)
                {
                    // The pager flags are copied only when the list-style control will use this
                    // Pagination object.
                    Pagin.HaveDropDownList = HaveDropDownList;
                    Pagin.HaveGo = HaveGo;
                }

                // Each declared list control is bound to the same data, Paging panel and URL
                // template.
                if (GoodsList != null)
                {
                    Pagin.RepeaterDataBind(GoodsList, pdsg, Paging, url);
                }

                if (GoodsRepeater != null)
                {
                    Pagin.RepeaterDataBind(GoodsRepeater, pdsg, Paging, url);
                }
                if (GoodsDataList != null)
                {
                    Pagin.RepeaterDataBind(GoodsDataList, pdsg, Paging, url);
                }


                if (GoodsListPlaceHolder != null)
                {
                    // A missing styleID selects the first style.
                    string styleId = Request.QueryString["styleID"] == null ? "0" : Request.QueryString["styleID"];

                    int styleIndex;
                    // The index must fit both parallel arrays; e.g. styleID "3" with two entries,
                    // or "x", falls back to 0.
                    if (!int.TryParse(styleId, out styleIndex) || styleIndex < 0
                        || styleIndex >= goodsListStyles.Length || styleIndex >= showModes.Length)
                    {
                        styleIndex = 0;
                    }

                    // The loaded control file must derive from GoodsCommList, or the cast throws.
                    GoodsCommList gl = (GoodsCommList)LoadControl(goodsListStyles[styleIndex]);
                    gl.Pagin = Pagin;
                    gl.ShowModes = this.ShowModes;
                    gl.ShowMode = this.showModes[styleIndex];
                    gl.TitleLength = this.TitleLength;
                    gl.BigImageMaxWidth = this.BigImageMaxWidth;
                    gl.FrontCount = this.FrontCount;
                    gl.FrontShowMode = this.FrontShowMode;
                    gl.IntroTextCount = this.IntroTextCount;
                    gl.IsBigImage = this.IsBigImage;
                    gl.SubTextCount = this.SubTextCount;
                    gl.PageSize = pageSize;
                    gl.ShowCount=this.ShowCount;


                    gl.CurrentStyle = this.CurrentStyle;
                    // Marks the output as a type listing rather than search results, with the
                    // query-string type as its id.
                    gl.IsType = true;
                    gl.IsSearch = false;
                    gl.TypeID = type;
                    gl.HaveDropDownList = HaveDropDownList;
                    gl.HaveGo = HaveGo;
                    gl.DataSource = pdsg;
                    gl.DataBind();

                    // Added to the placeholder after DataBind, with all settings already applied.
                    GoodsListPlaceHolder.Controls.Add(gl);
                }


                if (switchGoodsListStyle != null)
                {
                    // The style-switch links keep type, current page and page size, and leave the
                    // $sId$ token where the style id goes.
                    switchGoodsListStyle.SetNavigationUrls(UrlLink.GetGoodsCenterLink(this.type, Pagin.CurrentPage.ToString(), "$sId$", this.pageSize.ToString()));
                }

                if (switchGoodsListPage != null)
                {
                    // The page-size links keep type, page and style, and leave the $pageSize$
                    // token where the page size goes.
                    switchGoodsListPage.SetNavigationUrls(UrlLink.GetGoodsCenterLink(this.type, Pagin.CurrentPage.ToString(), this.CurrentStyle, "$pageSize$"));
                }
            }
            else
            {
                // Reached when the search returned a null DataSource.
                if (InexistenceGoods != null)
                {
                    InexistenceGoods.Visible = true;
                }
                if (CurrentGoods != null)
                {
                    CurrentGoods.Visible = false;
                }
                BinderLiteral(NoGoods, Language.GoodsList_NoGoods);
            }

        }

        /// <summary>
        /// Only "0" and "1" are passed through; any other type, including "" or null, builds a link
        /// with a null type.
        /// </summary>
        private string GetPageNameTemplate(string pageType)
        {
            string p;
            switch (pageType)
            {
                case "0":
                    p = UrlLink.GetGoodsCenterLink("0", "$Page$");
                    break;
                case "1":
                    p = UrlLink.GetGoodsCenterLink("1", "$Page$");
                    break;
                default:
                    p = UrlLink.GetGoodsCenterLink(null, "$Page$");
                    break;
            }
            return p;
        }

        /// <summary>
        /// Same mapping as GetPageNameTemplate, with the style id and page size added to the link.
        /// </summary>
        private string GetPageNameTemplateByStyle(string pageType, string _styleId, string _pageSize)
        {
            string p;
            switch (pageType)
            {
                case "0":
                    p = UrlLink.GetGoodsCenterLink("0", "$Page$", _styleId, _pageSize);
                    break;
                case "1":
                    p = UrlLink.GetGoodsCenterLink("1", "$Page$", _styleId, _pageSize);
                    break;
                default:
                    p = UrlLink.GetGoodsCenterLink(null, "$Page$", _styleId, _pageSize);
                    break;
            }
            return p;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load and ItemDataBound handlers are
        /// attached before those events fire.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// Position within the current table row, starting at 1. Both ItemDataBound handlers share
        /// it and nothing resets it between them.
        /// </summary>
        private int index = 1; //行自动化

        private int listCount = 0;
        private int subTextCount = 0;
        private int pageSize = 0;
        private int showCount = 0;
        /// <summary>
        /// Filled from the type query parameter in InitData.
        /// </summary>
        private string type = "";
        private string showMode = "AGood.ascx";
        protected Literal ClassInfo;
        protected System.Web.UI.WebControls.PlaceHolder GoodsListPlaceHolder;
        private string frontShowMode = "AGood.ascx";
        private int frontCount = 0;
        protected SwitchGoodsListStyle switchGoodsListStyle;
        protected SwitchGoodsListPage switchGoodsListPage;
        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            if (GoodsList != null)
            {
                GoodsList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.GoodsList_ItemDataBound);
            }
            if (GoodsRepeater != null)
            {
                GoodsRepeater.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.GoodsList_ItemDataBound);
            }
            if (GoodsDataList != null)
            {
                GoodsDataList.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(GoodsDataList_ItemDataBound);
            }

            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// HTML及TR标准生成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GoodsList_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
        {
            // Header, footer and separator items are skipped; only data rows get a goods control.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                drv = (DataRowView)e.Item.DataItem;
                Panel agood = (Panel)e.Item.FindControl("AGood");
                // Each row gets its own control instance, loaded from the showMode file path.
                AGood ag = (AGood)LoadControl(showMode);
                ag.IsBigImage = showBigImage;
                ag.LoadGoodsInfo(drv);
                ag.SubTextCount = this.subTextCount;
                ag.Goods = new Goods(drv);
                ag.IntroTextCount = IntroTextCount;

                agood.Controls.Add(ag);
                // Example with listCount 4: on the 4th item index is 4, so a "<tr></tr>" is added
                // and index restarts at 1 for the next item.
                if (index >= this.listCount)
                {
                    index = 0;
                    LiteralControl l = new LiteralControl("<tr></tr>");
                    e.Item.Controls.Add(l);
                }
                index++;
            }
        }
        private void GoodsDataList_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
        {
            // Same per-row work as GoodsList_ItemDataBound, for DataList items.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                drv = (DataRowView)e.Item.DataItem;
                Panel agood = (Panel)e.Item.FindControl("AGood");
                AGood ag = (AGood)LoadControl(showMode);
                ag.IsBigImage = showBigImage;
                ag.LoadGoodsInfo(drv);
                ag.SubTextCount = this.subTextCount;
                ag.Goods = new Goods(drv);
                ag.IntroTextCount = IntroTextCount;

                agood.Controls.Add(ag);
                // Shares the same index counter and row-break rule as the repeater handler.
                if (index >= this.listCount)
                {
                    index = 0;
                    LiteralControl l = new LiteralControl("<tr></tr>");
                    e.Item.Controls.Add(l);
                }
                index++;
            }
        }

    }
}
