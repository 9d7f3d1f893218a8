/*
 * Runs a goods search from query-string parameters and renders the results with pagers and links
 * that switch the list style or page size. Page_Load copies the pager options to the skin.
 * InitData settles the page size, the style and the packed keys parameter, then calls
 * AdvancedSearch. AdvancedSearch calls Goods.SearchGoods with either separate parameters or the
 * eight underscore-joined fields of keys. On a hit it packs the criteria back into that same keys
 * format for every link, loads a GoodsCommList control for the chosen style and binds it; on no
 * hit it shows the not-found panel. The ItemDataBound handlers fill each row either field by field
 * or through a loaded AGood control.
 */
namespace FenbeNor.Web.Skin
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Components;
    using Components.Business;
    using Components.Configs;
    using Components.Utility;
    using Components.WebBase;
    using System.Text;
    using System.Collections;

    /// <summary>
    /// The display settings below are public properties that are copied onto the loaded
    /// GoodsCommList in each of the three search paths. A new setting has to be added to the
    /// property list and to every one of those copy blocks.
    /// </summary>
    public class SearchListRight : CalveLiaControl, ILinkStyle, IPagerStyle, IGoodsListFullPage
    {
        /// <summary>
        /// Controls bound from the skin template. Each may be absent from a given template, so most
        /// uses test for null first.
        /// </summary>
        protected Repeater GoodsList;
        protected DataList GoodsDataList;
        protected Panel CurrentGoods;
        protected Literal NoFound;
        protected Panel InexistenceGoods;
        protected Literal KeyWord;
        protected Literal TotalResult;
        protected System.Web.UI.HtmlControls.HtmlInputHidden CurrentPageIndex;
        protected System.Web.UI.WebControls.Panel Paging;
        /// <summary>
        /// A value of 0 means unset, and InitData replaces it with 12. TitleLength and SubTextCount
        /// both read and write this field.
        /// </summary>
        private int subTextCount = 0;
        /// <summary>
        /// A value of 0 means unset, and InitData replaces it with 3. It is handed to
        /// Pagination.PageNumber.
        /// </summary>
        private int showCount = 0;
        /// <summary>
        /// Filled in by InitData from the pageSize query value or from
        /// IndexConfig.SearchCountPerPage, before any search reads it.
        /// </summary>
        private int pageSize = 0;
        private Goods g = null;
        private string key;
        /// <summary>
        /// Holds the eight packed search fields parsed from the keys query value, in the order id,
        /// key, r, a, mi, mx, s, e. It stays a single empty element when keys is absent.
        /// </summary>
        private string[] _keys = new string[] { "" };
        private string key_tmp = null;
        /// <summary>
        /// Pager link template holding a $Page$ token. The search methods set it before calling
        /// BindData, which reads it.
        /// </summary>
        private string url;
        private         int id;
        private string showMode = "agood.ascx";
        private bool showBigImage = false;
        private int introTextCount = 50;
        /// <summary>
        /// This array and goodsListStyles are parallel and are indexed by the same styleID. Both
        /// hold one entry unless ShowModes or GoodsListStyles supply more, '|'-separated.
        /// </summary>
        private string[] showModes = new string[] { "AGood.ascx" };
        private string[] goodsListStyles = new string[] { "goodsList.ascx" };
        /// <summary>
        /// String form of the styleID query value. It is placed into every generated link so the
        /// chosen style is kept.
        /// </summary>
        private string currentStyle = "0";
        private int bigImageMaxWidth = 0;
        private string frontShowMode = "AGood.ascx";
        private int frontCount = 0;
        private bool haveDropDownList = true;
        private bool haveGo = true;


        protected SwitchGoodsListStyle switchGoodsListStyle;
        protected SwitchGoodsListPage switchGoodsListPage;
        protected System.Web.UI.WebControls.PlaceHolder GoodsListPlaceHolder;

        #region 加载页面
        private void Page_Load(object sender, EventArgs e)
        {
            // Sets CYVORIASkin.Current.PageNumberStyle from this control's HaveDropDownList and
            // HaveGo. This happens before InitData runs the search that builds the pagers.
            CYVORIASkin.Current.PageNumberStyle.HaveDropDownList = this.HaveDropDownList;
            CYVORIASkin.Current.PageNumberStyle.HaveGo = this.HaveGo;
            this.InitData();
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // Zero is read as not set through the properties, so the defaults are applied here on
            // every load.
            if (subTextCount == 0) subTextCount = 12;
            if (showCount == 0) showCount = 3;

            // The keys value packs all criteria into id_key_r_a_mi_mx_s_e. Split on '_' gives
            // eight parts when only the separators contain underscores.
            if (Request.QueryString["keys"] != null && Request.QueryString["keys"] != "")
            {
                _keys = Request.QueryString["keys"].Split('_');
                // A keyword with underscores spans several parts; they are joined back into part 1.
                if (_keys.Length > 8)
                {
                    // Example: "5_red_shoe_x_y_-1_-1_s_e" splits into 9 parts. Part 0 is "5". Join
                    // from index 1 with count 9-7=2 gives "red_shoe". The copy starts at index 3
                    // and moves the six trailing parts into slots 2 to 7.
                    string[] parts = new string[8];
                    parts[0] = _keys[0];
                    parts[1] = string.Join("_", _keys, 1, _keys.Length - 7);
                    Array.Copy(_keys, _keys.Length - 6, parts, 2, 6);
                    _keys = parts;
                }
                // This needs at least two parts. A keys value with no underscore throws
                // IndexOutOfRangeException here.
                key_tmp = _keys[1];
            }
            // An explicit key parameter overrides the keyword taken from keys.
            if (Request.QueryString["key"] != null)
            {
                key_tmp = Request.QueryString["key"];
            }
            if (Request.QueryString["styleID"] != null)
            {
                CurrentStyle = Request.QueryString["styleID"].ToString();
            }
            if (Request.QueryString["pageSize"] != null)
            {
                // A value that comes out below 1, including 0 or a negative number, falls back to
                // 5 rows per page.
                this.pageSize = (int)Sit.GetID(Request.QueryString["pageSize"]);

                if (this.pageSize < 1) this.pageSize = 5;

            }
            else
            {
                // Without a pageSize parameter the per-page count comes from the site index
                // configuration.
                FenbeNor.Components.Configs.IndexConfig config = new FenbeNor.Components.Configs.IndexConfig();
                this.pageSize = config.SearchCountPerPage;
            }

            // AdvancedSearch runs on every load; it handles both the plain and the packed form of
            // the query.
            AdvancedSearch();
        }

        /// <summary>
        /// Read fresh from Sit.GetPageIndex on each access. Both SearchGoods calls and the pagers
        /// therefore see the same page.
        /// </summary>
        public int CurrentPage
        {
            get { return Sit.GetPageIndex(); }
        }

        /// <summary>
        /// Searches goods and binds the results. One branch reads separate query parameters; the
        /// other reads the eight fields unpacked by InitData. On a hit, both branches build the
        /// same packed key string and the same links.
        /// </summary>
        private void AdvancedSearch()
        {
            // 搜索商品

            // id ，key，r，a，mi，mx，s，e ，exs
            g = new Goods();
            // No keys parameter means the criteria arrive as separate parameters: gc, key, r, a,
            // mi, mx, s, e and exs.
            if (Request.QueryString["keys"] == null)
            {
                this.key = Sit.GetFilterSql(Request.QueryString["key"]);
                // A missing gc gives 0, because Convert.ToInt32 returns 0 for a null string. A
                // non-numeric gc throws FormatException.
                this.id = Convert.ToInt32(Request.QueryString["gc"]);

                string r = Request.QueryString["r"];
                string a = Request.QueryString["a"];
                long mi;
                long mx;
                // An absent mi or mx becomes -1, and the packed key carries that value.
                // Non-numeric text throws FormatException.
                if (Request.QueryString["mi"] != null)
                {
                    mi = Convert.ToInt64(Request.QueryString["mi"]);

                }
                else
                {
                    mi = -1;
                }
                if (Request.QueryString["mx"] != null)
                {
                    mx = Convert.ToInt64(Request.QueryString["mx"]);

                }
                else
                {
                    mx = -1;
                }

                string s;
                if (Request.QueryString["s"] != null)
                {
                    s = Request.QueryString["s"];

                }
                else
                {
                    s = null;
                }

                string e;
                if (Request.QueryString["e"] != null)
                {
                    e = Request.QueryString["e"];

                }
                else
                {
                    e = null;
                }

                string[] extendKeys = null;

                Hashtable exs = null;
                string exKey = null;
                if (Request.QueryString["exs"] != null)
                {
                    // exs holds alternating name and value parts; for example "color_red_size_L"
                    // becomes {color: red, size: L}. An odd part count leaves exs null. A repeated
                    // name keeps its last value. exKey keeps the raw string for the links.
                    extendKeys = (exKey = Request.QueryString["exs"]).Split('_');
                    //处理附加属查询
                    if (Sit.IsEven(extendKeys.Length))
                    {
                        exs = new Hashtable();
                        for (int i = 0; i < extendKeys.Length; i += 2)
                        {
                            exs[extendKeys[i]] = extendKeys[i + 1];
                        }
                    }
                }


                // SearchGoods always receives a Hashtable, empty when exs was absent or malformed.
                if (exs == null)
                {
                    exs = new Hashtable();
                }
                // Fetches one page of matches, with this.PageSize rows at CurrentPage. pd carries
                // the rows and the total RecordCount.
                PageDataSource pd = g.SearchGoods(this.id, this.key, r, a, mi, mx, s, e, exs, this.PageSize, this.CurrentPage);

                // Counts as a hit only when a table came back with at least one row on this page.
                if (pd.DataSource != null && (pd.DataSource.Rows).Count > 0)
                {
                    // The keyword is HTML-encoded before display because it comes straight from
                    // the query string.
                    BinderLiteral(this.KeyWord, HttpUtility.HtmlEncode(key));
                    BinderLiteral(this.TotalResult, pd.RecordCount.ToString());
                    // Rebuilds the keys format that InitData unpacks. Underscores in r, a, s and e
                    // become spaces, so only the keyword can hold '_' and InitData's rejoin
                    // handles it. Example: id 5, key "tv", all others absent gives
                    // "5_tv___-1_-1__", which splits into 8 parts.
                    StringBuilder sbkeys = new StringBuilder();
                    sbkeys.Append(this.id);
                    sbkeys.Append('_');
                    sbkeys.Append(this.key);
                    sbkeys.Append('_');
                    sbkeys.Append((r ?? "").Replace('_', ' '));
                    sbkeys.Append('_');
                    sbkeys.Append((a ?? "").Replace('_', ' '));
                    sbkeys.Append('_');
                    sbkeys.Append(mi);
                    sbkeys.Append('_');
                    sbkeys.Append(mx);
                    sbkeys.Append('_');
                    sbkeys.Append((s ?? "").Replace('_', ' '));
                    sbkeys.Append('_');
                    sbkeys.Append((e ?? "").Replace('_', ' '));
                    // Page-number link template: "$Page$" fills the page slot, while style, page
                    // size, packed keys and exs stay fixed.
                    this.url = UrlLink.GetSearchListLink("$Page$", this.CurrentStyle, this.pageSize.ToString(), sbkeys.ToString(), exKey);
                    Pagination pagin = new Pagination();
                    // 处理搜索商品数据绑定
                    if(GoodsListPlaceHolder!=null)
                    {
                        // The pager control is inserted at index 0 so it sits ahead of anything
                        // already in Paging.
                        if (Paging != null)
                            Paging.Controls.AddAt(0, Pagination.Paging(HaveDropDownList, HaveGo));
                        pagin.PageSize = this.pageSize;
                        pagin.PageNumber = this.showCount;
                        pagin.RepeaterDataBind(this.GoodsList, pd, Paging, url);
                        // The same styleID picks both the list control file and its show mode. A
                        // value past the end of either array throws IndexOutOfRangeException; with
                        // the default one-entry arrays only 0 works.
                        int styleID = (Request.QueryString["styleID"] == null) ? 0 : Convert.ToInt32(Request.QueryString["styleID"]);
                        GoodsCommList gcl = (GoodsCommList)LoadControl(goodsListStyles[styleID]);
                        gcl.Pagin = pagin;
                        gcl.ShowModes = this.ShowModes;
                        gcl.ShowMode = showModes[styleID];
                        gcl.TitleLength = this.TitleLength;
                        gcl.BigImageMaxWidth = this.BigImageMaxWidth;
                        gcl.FrontCount = this.FrontCount;
                        gcl.FrontShowMode = this.FrontShowMode;
                        gcl.IntroTextCount = this.IntroTextCount;
                        gcl.IsBigImage = this.IsBigImage;
                        gcl.SubTextCount = this.SubTextCount;
                        gcl.PageSize = this.pageSize;
                        gcl.ShowCount = this.ShowCount;
                        gcl.CurrentStyle = this.CurrentStyle;
                        // Marks the list as a search result with no goods type. It passes the
                        // packed keys and the raw exs so the list can build its own search links.
                        gcl.TypeID = null;
                        gcl.IsSearch = true;
                        gcl.Keys = sbkeys.ToString();
                        gcl.ExKey = Request.QueryString["exs"];
                        gcl.HaveDropDownList = this.HaveDropDownList;
                        gcl.HaveGo = this.HaveGo;
                        gcl.DataSource = pd;
                        gcl.DataBind();
                        GoodsListPlaceHolder.Controls.Add(gcl);
                    }
                    // Each switcher gets a link that keeps the current page and all criteria. Only
                    // the slot marked "$sId$" (style) or "$pageSize$" (page size) is left open.
                    if(switchGoodsListStyle!=null)
                    {
                        switchGoodsListStyle.SetNavigationUrls(UrlLink.GetSearchListLink(pagin.CurrentPage.ToString(), "$sId$", this.pageSize.ToString(), sbkeys.ToString(), exKey));
                    }
                    if(switchGoodsListPage!=null)
                    {
                        switchGoodsListPage.SetNavigationUrls(UrlLink.GetSearchListLink(pagin.CurrentPage.ToString(), this.CurrentStyle, "$pageSize$", sbkeys.ToString(), exKey));
                    }
                    // Each BindData call does nothing when its control is absent. Otherwise it
                    // inserts one more pager into Paging and binds that control to the same page
                    // of data.
                    BindData(GoodsList, pd);
                    BindData(GoodsDataList, pd);
                }
                else
                {
                    // No matches: the no-goods panel is shown, the results panel is hidden, and
                    // the encoded keyword is echoed.
                    if (InexistenceGoods != null)
                        InexistenceGoods.Visible = true;
                    if (CurrentGoods != null)
                        CurrentGoods.Visible = false;
                    if (NoFound != null)
                        NoFound.Text = HttpUtility.HtmlEncode(key);
                }

            }
            else
            {
                // Reads the packed fields by position, so _keys must hold all eight. Non-numeric
                // id, mi or mx parts throw FormatException.
                this.id = Convert.ToInt32(_keys[0]);
                this.key = Sit.GetFilterSql(_keys[1]);
                string r = _keys[2];
                string a = _keys[3];
                long mi = Convert.ToInt64(_keys[4]);
                long mx = Convert.ToInt64(_keys[5]);
                string s = _keys[6];
                string e = _keys[7];
                string[] extendKeys = null;
                Hashtable exs = null;
                // exs is still read from its own parameter; it is never packed into keys.
                if (Request.QueryString["exs"] != null)
                {
                    extendKeys = Request.QueryString["exs"].Split('_');
                    //处理附加属查询
                    if (Sit.IsEven(extendKeys.Length))
                    {
                        exs = new Hashtable();
                        for (int i = 0; i < extendKeys.Length; i += 2)
                        {
                            exs[extendKeys[i]] = extendKeys[i + 1];
                        }
                    }
                }



                if (exs == null)
                {
                    exs = new Hashtable();
                }
                // Uses the same SearchGoods overload as the other branch, fed from the unpacked
                // fields.
                PageDataSource pd = g.SearchGoods(this.id, this.key, r, a, mi, mx, s, e, exs, pageSize, CurrentPage);

                if (pd.DataSource != null && (pd.DataSource.Rows).Count > 0)
                {
                    BinderLiteral(this.KeyWord, HttpUtility.HtmlEncode(key));
                    BinderLiteral(this.TotalResult, pd.RecordCount.ToString());
                    StringBuilder sbkeys = new StringBuilder();
                    sbkeys.Append(this.id);
                    sbkeys.Append('_');
                    sbkeys.Append(this.key);
                    sbkeys.Append('_');
                    // r, a, s and e are appended unchanged. They came from the '_' split, so they
                    // hold no underscores.
                    sbkeys.Append(r);
                    sbkeys.Append('_');
                    sbkeys.Append(a);
                    sbkeys.Append('_');
                    sbkeys.Append(mi);
                    sbkeys.Append('_');
                    sbkeys.Append(mx);
                    sbkeys.Append('_');
                    sbkeys.Append(s);
                    sbkeys.Append('_');
                    sbkeys.Append(e);

                    url = UrlLink.GetSearchListLink("$Page$", this.CurrentStyle, this.pageSize.ToString(), sbkeys.ToString(), Request.QueryString["exs"]);
                    Pagination pagin = new Pagination();
                    if (GoodsListPlaceHolder != null)
                    {
                        if (Paging != null)
                            Paging.Controls.AddAt(0, Pagination.Paging(HaveDropDownList, HaveGo));
                        pagin.PageSize = this.pageSize;
                        pagin.PageNumber = this.showCount;
                        pagin.RepeaterDataBind(this.GoodsList, pd, Paging, url);
                        int styleID = (Request.QueryString["styleID"] == null) ? 0 : Convert.ToInt32(Request.QueryString["styleID"]);
                        GoodsCommList gcl = (GoodsCommList)LoadControl(goodsListStyles[styleID]);
                        gcl.Pagin = pagin;
                        gcl.ShowModes = this.ShowModes;
                        gcl.ShowMode = showModes[styleID];
                        gcl.TitleLength = this.TitleLength;
                        gcl.BigImageMaxWidth = this.BigImageMaxWidth;
                        gcl.FrontCount = this.FrontCount;
                        gcl.FrontShowMode = this.FrontShowMode;
                        gcl.IntroTextCount = this.IntroTextCount;
                        gcl.IsBigImage = this.IsBigImage;
                        gcl.SubTextCount = this.SubTextCount;
                        gcl.PageSize = this.pageSize;
                        gcl.ShowCount = this.ShowCount;
                        gcl.CurrentStyle = this.CurrentStyle;
                        gcl.TypeID = null;
                        gcl.IsSearch =true;
                        gcl.Keys =  sbkeys.ToString();
                        gcl.ExKey = Request.QueryString["exs"];
                        gcl.HaveDropDownList = this.HaveDropDownList;
                        gcl.HaveGo = this.HaveGo;
                        gcl.DataSource = pd;
                        gcl.DataBind();
                        GoodsListPlaceHolder.Controls.Add(gcl);
                    }
                    if(switchGoodsListStyle!=null)
                    {
                        switchGoodsListStyle.SetNavigationUrls(UrlLink.GetSearchListLink(pagin.CurrentPage.ToString(), "$sId$", this.pageSize.ToString(),sbkeys.ToString(),Request.QueryString["exs"]));
                    }
                    if(switchGoodsListPage!=null)
                    {
                        switchGoodsListPage.SetNavigationUrls(UrlLink.GetSearchListLink(pagin.CurrentPage.ToString(), this.CurrentStyle, "$pageSize$",sbkeys.ToString(),Request.QueryString["exs"]));
                    }
                    BindData(GoodsList, pd);
                    BindData(GoodsDataList, pd);
                }
                else
                {
                    if (InexistenceGoods != null)
                        InexistenceGoods.Visible = true;
                    if (CurrentGoods != null)
                        CurrentGoods.Visible = false;
                    if (NoFound != null)
                        NoFound.Text = HttpUtility.HtmlEncode(key);
                }

            }
        }

        /// <summary>
        /// Keyword-only search through the shorter SearchGoods overload. The other fields keep
        /// their empty or -1 defaults, so the packed key it builds still has the eight-field layout
        /// that InitData expects.
        /// </summary>
        private void Search()
        {
            // 搜索商品
            g = new Goods();
            // id ，key，r，a，mi，mx，s，e ，exs
            string r = null;
            string a = null;
            long mi = -1;
            long mx = -1;
            string s = null;
            string e = null;
            string exKey = null;
            // key_tmp comes from the key parameter or from part 1 of keys, whichever InitData set
            // last.
            this.key = Sit.GetFilterSql(key_tmp);
            // The goods class comes from gc when present; otherwise it falls back to the first
            // packed part.
            if (Request.QueryString["gc"] != null)
            {
                id = Convert.ToInt32(Request.QueryString["gc"]);
            }
            else
            {
                id = Convert.ToInt32(_keys[0]);
            }
            PageDataSource pd = g.SearchGoods(id, key, this.pageSize, CurrentPage);
            if (pd.DataSource != null && (pd.DataSource.Rows).Count > 0)
            {
                BinderLiteral(this.KeyWord, HttpUtility.HtmlEncode(key));
                BinderLiteral(this.TotalResult, pd.RecordCount.ToString());
                StringBuilder sbkeys = new StringBuilder();
                sbkeys.Append(this.id);
                sbkeys.Append('_');
                sbkeys.Append(key);
                sbkeys.Append('_');
                sbkeys.Append(r);
                sbkeys.Append('_');
                sbkeys.Append(a);
                sbkeys.Append('_');
                sbkeys.Append(mi);
                sbkeys.Append('_');
                sbkeys.Append(mx);
                sbkeys.Append('_');
                sbkeys.Append(s);
                sbkeys.Append('_');
                sbkeys.Append(e);
                // Here the pager is inserted whether or not the list placeholder exists.
                if (Paging != null)
                    Paging.Controls.AddAt(0, Pagination.Paging(HaveDropDownList, HaveGo));
                Pagination pagin = new Pagination();
                pagin.PageSize = this.pageSize;
                pagin.PageNumber = this.showCount;
                url = UrlLink.GetSearchListLink("$Page$", this.CurrentStyle, this.pageSize.ToString(), sbkeys.ToString(), exKey);
                if (GoodsListPlaceHolder != null)
                {
                    int styleID = (Request.QueryString["styleID"] == null) ? 0 : Convert.ToInt32(Request.QueryString["styleID"]);
                    GoodsCommList gcl = (GoodsCommList)LoadControl(goodsListStyles[styleID]);
                    gcl.Pagin = pagin;
                    gcl.ShowModes = this.ShowModes;
                    gcl.ShowMode = showModes[styleID];
                    gcl.TitleLength = this.TitleLength;
                    gcl.BigImageMaxWidth = this.BigImageMaxWidth;
                    gcl.FrontCount = this.FrontCount;
                    gcl.FrontShowMode = this.FrontShowMode;
                    gcl.IntroTextCount = this.IntroTextCount;
                    gcl.IsBigImage = this.IsBigImage;
                    gcl.SubTextCount = this.SubTextCount;
                    gcl.PageSize = this.pageSize;
                    gcl.ShowCount = this.ShowCount;
                    gcl.CurrentStyle = this.CurrentStyle;
                    gcl.TypeID = null;
                    gcl.IsSearch = true;
                    gcl.Keys = sbkeys.ToString();
                    gcl.ExKey = Request.QueryString["exs"];
                    gcl.HaveDropDownList = this.HaveDropDownList;
                    gcl.HaveGo = this.HaveGo;
                    gcl.DataSource = pd;
                    gcl.DataBind();
                    GoodsListPlaceHolder.Controls.Add(gcl);
                }
                if (switchGoodsListStyle != null)
                {
                    switchGoodsListStyle.SetNavigationUrls( UrlLink.GetSearchListLink(pagin.CurrentPage.ToString(), "$sId$", this.pageSize.ToString(), sbkeys.ToString(), exKey));
                }
                if (switchGoodsListPage != null)
                {
                    switchGoodsListPage.SetNavigationUrls(UrlLink.GetSearchListLink(pagin.CurrentPage.ToString(), this.CurrentStyle, "$pageSize$", sbkeys.ToString(), exKey));
                }
            }
            else
            {
                if (InexistenceGoods != null)
                    InexistenceGoods.Visible = true;
                if (CurrentGoods != null)
                    CurrentGoods.Visible = false;
                if (NoFound != null)
                    NoFound.Text = HttpUtility.HtmlEncode(key);
            }
        }
        #endregion

        #region 重写Repeater和DataList的数据源集合

        /// <summary>
        /// Binds a Repeater through Pagination with this control's page size, page-number count and
        /// url. A null Repeater is skipped.
        /// </summary>
        private void BindData(Repeater rp, PageDataSource pds)
        {
            if (rp == null) return;
            // Inserts a pager made by Pagination.Paging() without the drop-down or Go flags.
            // Paging must exist whenever rp does.
            this.Paging.Controls.AddAt(0, Pagination.Paging());
            Pagination pag = new Pagination();
            pag.PageSize = this.PageSize;
            pag.PageNumber = showCount;
            pag.RepeaterDataBind(rp, pds, Paging, url);
        }
        /// <summary>
        /// DataList counterpart of the Repeater overload, with identical steps.
        /// </summary>
        private void BindData(DataList rp, PageDataSource pds)
        {
            if (rp == null) return;
            this.Paging.Controls.AddAt(0, Pagination.Paging());
            Pagination pag = new Pagination();
            pag.PageSize = this.PageSize;
            pag.PageNumber = showCount;
            pag.RepeaterDataBind(rp, pds, Paging, url);
        }
        #endregion
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load and ItemDataBound handlers are
        /// attached before those events can fire.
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            if (GoodsList != null)
                this.GoodsList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.GoodsList_ItemDataBound);
            if (GoodsDataList != null)
                this.GoodsDataList.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.GoodsDataList_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        #region 数据绑定
        /// <summary>
        /// Runs once per Repeater row; header, footer and separator rows are skipped. If the row
        /// template has no "AGoods" panel, each named control is filled from the row's columns.
        /// Otherwise an AGood control loaded from showMode renders the row.
        /// </summary>
        private void GoodsList_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // drv is set for each row and then read by every binder call below.
                drv = (DataRowView)e.Item.DataItem;
                Panel agood = (Panel)e.Item.FindControl("AGoods");
                // A template without an AGoods panel must contain each control looked up below;
                // the Favorite lookup is used without a null test.
                if (agood == null)
                {
                    Goods goods = new Goods(drv);
                    //分类名称
                    Literal goodsClass = (Literal)e.Item.FindControl("GoodsClass");
                    BinderLiteral(goodsClass, FenbeNor.Components.Business.GoodsSort.GetClassPath(Convert.ToInt32(drv["ClassID1"]), true));

                    //库存
                    Literal stock = (Literal)e.Item.FindControl("GoodsNumber");
                    BinderLiteral(stock, drv["GoodsNumber"].ToString());

                    //会员价
                    Literal marketPrice = (Literal)e.Item.FindControl("MemberPrice");
                    BinderLiteral(marketPrice, Sit.GetMoneyString(drv["MemberPrice"].ToString()));

                    //商品链接
                    HtmlAnchor goodsName = (HtmlAnchor)e.Item.FindControl("GoodLink");
                    // Goods links are prefixed with "../../" so they resolve from the skin's
                    // location. GoodName is cut to subTextCount characters.
                    BinderHtmlAnchor(goodsName, true, "../../" + UrlLink.GetGoodsLink(drv["GoodsID"].ToString()), drv["GoodsName"].ToString());

                    //商品链接
                    goodsName = (HtmlAnchor)e.Item.FindControl("GoodName");
                    BinderHtmlAnchor(goodsName, drv["GoodsName"].ToString(), "../../" + UrlLink.GetGoodsLink(drv["GoodsID"].ToString()), subTextCount, true);

                    //购买
                    HtmlAnchor buy = (HtmlAnchor)e.Item.FindControl("Buy");
                    BinderHtmlAnchor(buy, "../../" + UrlLink.GetShopCartLink(drv["GoodsID"].ToString()));
                    FenbeNor.Components.Configs.OtherConfig config = new FenbeNor.Components.Configs.OtherConfig();
                    // Only when ProcessLackGoods is "1" does the buy link get the out-of-stock
                    // confirmation.
                    if (config.ProcessLackGoods == "1")
                    {
                        this.BinderHtmlAnchorConfirmLackGoods(buy);
                    }


                    //商品图片
                    System.Web.UI.HtmlControls.HtmlImage img = (System.Web.UI.HtmlControls.HtmlImage)e.Item.FindControl("GoodImg");
                    string imgUrl;
                    // A non-empty SmallImgUrl column selects the first of goods.SmallImages;
                    // otherwise the default small picture is used.
                    if (drv["SmallImgUrl"].ToString() != "")
                    {
                        imgUrl = "../../" + goods.SmallImages[0];
                    }
                    else
                    {
                        imgUrl = "Images/Default_Pic_Small.gif";
                    }
                    BinderHtmlImage(img, imgUrl);


                    goodsName = (HtmlAnchor)e.Item.FindControl("Favorite");
                    // The favourite target is an absolute URL built from the request host plus the
                    // goods link.
                    string url = Sit.GetSiteUrlAndPath(this.Request.Url.Host) + UrlLink.GetGoodsLink(drv["GoodsID"].ToString());
                    goodsName.HRef = "../../" + UrlLink.GetGoodsLink(drv["GoodsID"].ToString());
                    // The template's onclick must contain the $GoodsURL$ and $GoodsName$ tokens. A
                    // Favorite anchor with no onclick attribute throws NullReferenceException
                    // here.
                    goodsName.Attributes["onclick"] = goodsName.Attributes["onclick"].Replace("$GoodsURL$", UrlLink.GetGoodsFavoriteLink(Convert.ToInt32(drv["GoodsID"]), url)).Replace("$GoodsName$", drv["GoodsName"].ToString());
                }
                else
                {
                    // The whole row is handed to the loaded AGood control, together with the
                    // image, intro and title length settings.
                    AGood ag = (AGood)LoadControl(showMode);
                    ag.IsBigImage = showBigImage;
                    ag.LoadGoodsInfo(drv);
                    ag.IntroTextCount = this.IntroTextCount;
                    ag.SubTextCount = subTextCount;
                    agood.Controls.Add(ag);
                }

            }

        }
        /// <summary>
        /// DataList copy of GoodsList_ItemDataBound, line for line. A change to one handler should
        /// be made in both.
        /// </summary>
        private void GoodsDataList_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                drv = (DataRowView)e.Item.DataItem;
                Panel agood = (Panel)e.Item.FindControl("AGoods");
                if (agood == null)
                {
                    Goods goods = new Goods(drv);
                    //分类名称
                    Literal goodsClass = (Literal)e.Item.FindControl("GoodsClass");
                    BinderLiteral(goodsClass, FenbeNor.Components.Business.GoodsSort.GetClassPath(Convert.ToInt32(drv["ClassID1"]), true));

                    //库存
                    Literal stock = (Literal)e.Item.FindControl("GoodsNumber");
                    BinderLiteral(stock, drv["GoodsNumber"].ToString());

                    //会员价
                    Literal marketPrice = (Literal)e.Item.FindControl("MemberPrice");
                    BinderLiteral(marketPrice, Sit.GetMoneyString(drv["MemberPrice"].ToString()));

                    //商品链接
                    HtmlAnchor goodsName = (HtmlAnchor)e.Item.FindControl("GoodLink");
                    BinderHtmlAnchor(goodsName, true, "../../" + UrlLink.GetGoodsLink(drv["GoodsID"].ToString()), drv["GoodsName"].ToString());

                    //商品链接
                    goodsName = (HtmlAnchor)e.Item.FindControl("GoodName");
                    BinderHtmlAnchor(goodsName, drv["GoodsName"].ToString(), "../../" + UrlLink.GetGoodsLink(drv["GoodsID"].ToString()), subTextCount, true);

                    //购买
                    HtmlAnchor buy = (HtmlAnchor)e.Item.FindControl("Buy");
                    BinderHtmlAnchor(buy, "../../" + UrlLink.GetShopCartLink(drv["GoodsID"].ToString()));
                    FenbeNor.Components.Configs.OtherConfig config = new FenbeNor.Components.Configs.OtherConfig();
                    if (config.ProcessLackGoods == "1")
                    {
                        this.BinderHtmlAnchorConfirmLackGoods(buy);
                    }


                    //商品图片
                    System.Web.UI.HtmlControls.HtmlImage img = (System.Web.UI.HtmlControls.HtmlImage)e.Item.FindControl("GoodImg");
                    string imgUrl;
                    if (drv["SmallImgUrl"].ToString() != "")
                    {
                        imgUrl = "../../" + goods.SmallImages[0];
                    }
                    else
                    {
                        imgUrl = "Images/Default_Pic_Small.gif";
                    }
                    BinderHtmlImage(img, imgUrl);


                    goodsName = (HtmlAnchor)e.Item.FindControl("Favorite");
                    string url = Sit.GetSiteUrlAndPath(this.Request.Url.Host) + UrlLink.GetGoodsLink(drv["GoodsID"].ToString());
                    goodsName.HRef = "../../" + UrlLink.GetGoodsLink(drv["GoodsID"].ToString());
                    goodsName.Attributes["onclick"] = goodsName.Attributes["onclick"].Replace("$GoodsURL$", UrlLink.GetGoodsFavoriteLink(Convert.ToInt32(drv["GoodsID"]), url)).Replace("$GoodsName$", drv["GoodsName"].ToString());
                }
                else
                {
                    AGood ag = (AGood)LoadControl(showMode);
                    ag.IsBigImage = showBigImage;
                    ag.LoadGoodsInfo(drv);
                    ag.IntroTextCount = this.IntroTextCount;
                    ag.SubTextCount = subTextCount;
                    agood.Controls.Add(ag);
                }
            }
        }
        #endregion
        #region 属性
        public int SubTextCount
        {
            get { return subTextCount; }
            set { subTextCount = value; }
        }

        /// <summary>
        /// TitleLength and SubTextCount share the same field, so whichever is set last wins.
        /// </summary>
        public int TitleLength
        {
            get { return subTextCount; }
            set { subTextCount = value; }
        }
        public int ShowCount
        {
            get { return showCount; }
            set { showCount = value; }
        }

        /// <summary>
        /// ShowPageCount and ShowCount share the same field.
        /// </summary>
        public int ShowPageCount
        {
            get { return this.ShowCount; }
            set { this.ShowCount = value; }
        }
        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }
        public bool IsBigImage
        {
            get { return showBigImage; }
            set { showBigImage = value; }
        }
        /// <summary>
        /// "yes" in any letter case turns big images on; any other text turns them off. A null
        /// value throws.
        /// </summary>
        public string ShowBigImage
        {
            get { return showBigImage ? "yes" : "no"; }
            set { showBigImage = value.ToLower() == "yes" ? true : false; }
        }
        public string ShowMode
        {
            get { return this.showMode; }
            set { this.showMode = value; }
        }
        public int IntroTextCount
        {
            get { return introTextCount; }
            set { introTextCount = value; }
        }

        /// <summary>
        /// 获取或设置可选择显示的模式列表集合
        /// </summary>
        public string ShowModes
        {
            //AGood.ascx|Goods.ascx
            set { showModes = value.Split('|'); }
            // Setting splits on '|', for example "AGood.ascx|Goods.ascx"; getting joins the
            // entries back with '|'.
            get { return String.Join("|", showModes); }
        }
        /// <summary>
        /// 获取或设置可选择显示的列表风格集合
        /// </summary>
        public string GoodsListStyles
        {
            // '|'-separated list of goods-list control files, indexed by styleID alongside
            // ShowModes.
            set { goodsListStyles = value.Split('|'); }
            get { return String.Join("|", goodsListStyles); }
        }
        /// <summary>
        /// 获取或设置当前商品样式
        /// </summary>
        public string CurrentStyle
        {
            // Set from the styleID query value in InitData. It overrides any value set from the
            // markup.
            get { return currentStyle; }
            set { currentStyle = value; }
        }
        /// <summary>
        /// 获取或设置大图大小
        /// </summary>
        public int BigImageMaxWidth
        {
            get { return bigImageMaxWidth; }
            set { bigImageMaxWidth = value; }
        }
        /// <summary>
        /// 获取或设置推荐商品显示模式
        /// </summary>
        public string FrontShowMode
        {
            get { return frontShowMode; }
            set { frontShowMode = value; }
        }
        /// <summary>
        /// 获取或设置推荐商品数量
        /// </summary>
        public int FrontCount
        {
            get { return frontCount; }
            set { frontCount = value; }
        }
        /// <summary>
        /// 获取或设置是否带下拉框
        /// </summary>
        public bool HaveDropDownList
        {
            // HaveDropDownList and HaveGo feed the pager built by Pagination.Paging and the skin's
            // PageNumberStyle.
            get { return this.haveDropDownList; }
            set { this.haveDropDownList = value; }
        }
        /// <summary>
        /// 获取或设置是否带GO
        /// </summary>
        public bool HaveGo
        {
            get { return this.haveGo; }
            set { this.haveGo = value; }
        }

        #endregion
    }
}
