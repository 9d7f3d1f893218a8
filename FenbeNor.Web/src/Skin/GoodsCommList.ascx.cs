/*
 * Lists goods from an assigned PageDataSource in whichever of two Repeaters or a DataList the
 * markup contains, with a pager and page links. A caller sets DataSource and the display
 * properties and then calls DataBind, which attaches the item handlers and runs InitData;
 * Page_Load does no binding. InitData picks the page-link form from IsType and IsSearch, or shows
 * the no-goods panel when the source is empty. Each bound row either gets a loaded per-goods user
 * control in an AGood panel or has named price, link and image controls filled directly. A running
 * count of bound rows decides which rows use FrontShowMode.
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
    /// <summary>
    /// 商品公共列表
    /// </summary>
    public class GoodsCommList : CalveLiaControl
    {
        protected Repeater GoodsList = null;
        protected Repeater GoodsRepeater = null;
        protected DataList GoodsDataList = null;
        protected Panel Paging = null;
        protected Literal NoGoods = null;
        protected Panel InexistenceGoods = null;
        protected Panel CurrentGoods = null;
        protected Literal ClassInfo = null;
        protected Literal ClassName = null;
        protected PageDataSource _dataView = null;
        protected Literal GoodsDescription = null;
        /// <summary>
        /// Length handed to item controls and to the GoodName anchor binding; SubTextCount and
        /// TitleLength both read and write it.
        /// </summary>
        private int subTextCount = 0;
        private int pageSize = 0;
        /// <summary>
        /// Copied into Pagin.PageNumber when a Paging panel exists; ShowCount and ShowPageCount
        /// both set it.
        /// </summary>
        private int showCount = 0;
        private string type = null;
        /// <summary>
        /// LoadControl paths; the loaded control must derive from AGood, or the cast in the item
        /// handlers throws InvalidCastException.
        /// </summary>
        private string showMode = "AGood.ascx";
        private string frontShowMode = "AGood.ascx";
        private int frontCount = 1; //首先就提前显式几条数据
        private bool showBigImage = false;
        private int bigImageMaxWidth = 0;
        private int introTextCount = 20;
        private string[] showModes = new string[] { "AGood.ascx" };
        private string currentStyle = "0";
        private bool isType = false;	//是否有类型ID
        private bool isSearch = false;
        private string exKey = null; //关键词参数
        private string keys = null; //关键字
        private bool haveDropDownList = true; //是否要种下拉菜单
        private bool haveGo = true; //是否要跳转按钮
        /// <summary>
        /// Counts data rows bound so far across all three lists, which share this one counter, and
        /// is never reset, so when two lists are bound only the first FrontCount rows overall get
        /// FrontShowMode.
        /// </summary>
        private int frontCountIndex = 0;	//现实新商品数量

        /// <summary>
        /// Page_Load is empty, so loading binds nothing; binding runs only when a caller invokes
        /// DataBind.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 激发 Load 事件，完成控件创建后即会执行此方法
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        /// <summary>
        /// Must be assigned before DataBind, because InitData reads DataSource.DataSource with no
        /// null check on DataSource itself.
        /// </summary>
        public PageDataSource DataSource
        {
            get
            {
                return this._dataView;
            }
            set
            {
                this._dataView = value;
            }
        }
        /// <summary>
        /// Handlers are attached before InitData, which hands the lists to Pagin.RepeaterDataBind,
        /// and only lists present in the markup get one.
        /// </summary>
        public override void DataBind()
        {
            if (GoodsList != null)
            {
                GoodsList.ItemDataBound += new RepeaterItemEventHandler(GoodsList_ItemDataBound);
            }
            if (GoodsRepeater != null)
            {
                GoodsRepeater.ItemDataBound += new RepeaterItemEventHandler(GoodsList_ItemDataBound);
            }
            if (GoodsDataList != null)
            {
                GoodsDataList.ItemDataBound += new DataListItemEventHandler(GoodsDataList_ItemDataBound);
            }
            InitData();
        }
        private Pagination pagin = null;

        /// <summary>
        /// An assigned Pagination is used as is; assigning null makes the next read create and keep
        /// a fresh one.
        /// </summary>
        public Pagination Pagin
        {
            get
            {
                if (pagin == null)
                {
                    this.pagin = new Pagination();
                    return this.pagin;
                }
                else
                {
                    return this.pagin;
                }

            }
            set
            {
                this.pagin = value;
            }


        }

        public int SubTextCount
        {
            get { return subTextCount; }
            set { subTextCount = value; }
        }

        /// <summary>
        /// 即将废弃，推荐使用SubTextCount
        /// </summary>
        public int TitleLength
        {
            get { return subTextCount; }
            set { subTextCount = value; }
        }

        public string ShowMode
        {
            get { return showMode; }
            set { showMode = value; }
        }
        /// <summary>
        /// 首先就提前显式几条数据的不同展示方式
        /// </summary>
        public string FrontShowMode
        {
            get { return frontShowMode; }
            set { frontShowMode = value; }
        }
        /// <summary>
        /// 一页显示商品的数量
        /// </summary>
        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }
        /// <summary>
        /// 显式商品总数
        /// </summary>
        public int ShowCount
        {
            get { return showCount; }
            set { showCount = value; }
        }
        /// <summary>
        /// 即将废弃，推荐使用ShowCount
        /// </summary>
        public int ShowPageCount
        {
            // Forwards to ShowCount, so both names set the same value.
            get { return ShowCount; }
            set { ShowCount = value; }
        }

        /// <summary>
        /// 提前首先显示几条商品的数量
        /// </summary>
        public int FrontCount
        {
            get { return frontCount; }
            set { frontCount = value; }
        }

        /// <summary>
        /// 是否将大图
        /// </summary>
        public bool IsBigImage
        {
            get { return showBigImage; }
            set { showBigImage = value; }
        }

        /// <summary>
        /// 是否将大图
        /// </summary>
        public string ShowBigImage
        {
            get
            {
                if (showBigImage)
                {
                    return "yes";
                }
                else
                {
                    return "no";
                }
            }
            set
            {
                // Case-insensitive: "YES" or "Yes" gives true, anything else such as "true" gives
                // false, and a null value throws on ToLower.
                showBigImage = (value.ToLower() == "yes" ? true : false);
            }
        }

        /// <summary>
        /// 大图的最大宽度，缺省是0不限制
        /// </summary>
        public int BigImageMaxWidth
        {
            get { return bigImageMaxWidth; }
            set { bigImageMaxWidth = value; }
        }

        /// <summary>
        /// 描述文字的广场长度
        /// </summary>
        public int IntroTextCount
        {
            get { return introTextCount; }
            set { introTextCount = value; }
        }

        public string ShowModes
        {
            set
            {
                // Splitting on '|' turns "A.ascx|B.ascx" into two entries and an empty string into
                // one empty entry; the getter joins them back with the same separator.
                showModes = value.Split('|');
            }
            get
            {
                return string.Join("|", showModes);
            }
        }

        /// <summary>
        /// 当前的状态[最新，热销，推荐，特价]
        /// </summary>
        public string CurrentStyle
        {
            get { return currentStyle; }
            set { currentStyle = value; }
        }

        public string TypeID
        {
            get { return type; }
            set { type = value; }
        }

        public bool IsType
        {
            get { return isType; }
            set { isType = value; }
        }

        public bool IsSearch
        {
            get { return isSearch; }
            set { isSearch = value; }
        }

        public string ExKey
        {
            get { return exKey; }
            set { exKey = value; }
        }

        public string Keys
        {
            get { return keys; }
            set { keys = value; }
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

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void InitData()
        {
            // A missing gcid gives 0 (Convert.ToInt32 of null), which appears as "0" in the sort
            // link; a non-numeric gcid throws FormatException here even when the type or search
            // branch is taken.
            int gcid = Convert.ToInt32(Request.QueryString["gcid"]);

            // A source with no table or no rows takes the no-goods branch below.
            if ((DataSource.DataSource != null) && (DataSource.DataSource.Rows.Count > 0))
            {
                if (Paging != null)
                {
                    // Index 0 puts the pager ahead of anything else the Paging panel holds.
                    // Without a Paging panel, PageSize and PageNumber are not copied to Pagin and
                    // CurrentGoods keeps its markup visibility.
                    Paging.Controls.AddAt(0, Pagination.Paging(this.HaveDropDownList, this.HaveGo));
                    // When no Pagination was assigned, the first read of Pagin creates one and
                    // keeps it, so these settings and those below all land on the same instance.
                    Pagin.PageSize = this.pageSize;
                    Pagin.PageNumber = showCount;
                    CurrentGoods.Visible = true;
                }
                // IsType is tested before IsSearch, so with both true the type link is used and
                // Keys and ExKey are ignored. Each branch keeps the literal "$Page$" token in the
                // link and passes the same source and link to every list present.
                if (IsType == false && IsSearch == false)
                {
                    Pagin.HaveDropDownList = this.HaveDropDownList;
                    Pagin.HaveGo = this.HaveGo;
                    if (GoodsList != null)
                    {
                        // Category links carry gcid, CurrentStyle and pageSize as text.
                        Pagin.RepeaterDataBind(GoodsList, DataSource, Paging, UrlLink.GetGoodsSortLink(gcid.ToString(), "$Page$", CurrentStyle, pageSize.ToString()));
                    }
                    if (GoodsRepeater != null)
                    {
                        Pagin.RepeaterDataBind(GoodsRepeater, DataSource, Paging, UrlLink.GetGoodsSortLink(gcid.ToString(), "$Page$", CurrentStyle, pageSize.ToString()));
                    }
                    if (GoodsDataList != null)
                    {
                        Pagin.RepeaterDataBind(GoodsDataList, DataSource, Paging, UrlLink.GetGoodsSortLink(gcid.ToString(), "$Page$", CurrentStyle, pageSize.ToString()));
                    }


                }
                else if (IsType == true)
                {
                    Pagin.HaveDropDownList = this.HaveDropDownList;
                    Pagin.HaveGo = this.HaveGo;
                    if (GoodsList != null)
                    {
                        // Type links use TypeID in place of gcid.
                        Pagin.RepeaterDataBind(GoodsList, DataSource, Paging, UrlLink.GetGoodsCenterLink(TypeID, "$Page$", CurrentStyle, pageSize.ToString()));
                    }
                    if (GoodsRepeater != null)
                    {
                        Pagin.RepeaterDataBind(GoodsRepeater, DataSource, Paging, UrlLink.GetGoodsCenterLink(TypeID, "$Page$", CurrentStyle, pageSize.ToString()));
                    }

                    if (GoodsDataList != null)
                    {
                        Pagin.RepeaterDataBind(GoodsDataList, DataSource, Paging, UrlLink.GetGoodsCenterLink(TypeID, "$Page$", CurrentStyle, pageSize.ToString()));
                    }
                }
                else if (IsSearch == true)
                {
                    Pagin.HaveDropDownList = this.HaveDropDownList;
                    Pagin.HaveGo = this.HaveGo;
                    if (GoodsList != null)
                    {
                        // Search links carry Keys and ExKey and no category or type id.
                        Pagin.RepeaterDataBind(GoodsList, DataSource, Paging, UrlLink.GetSearchListLink("$Page$", CurrentStyle, pageSize.ToString(), Keys, ExKey));
                    }
                    if (GoodsRepeater != null)
                    {
                        Pagin.RepeaterDataBind(GoodsRepeater, DataSource, Paging, UrlLink.GetSearchListLink("$Page$", CurrentStyle, pageSize.ToString(), Keys, ExKey));
                    }

                    if (GoodsDataList != null)
                    {
                        Pagin.RepeaterDataBind(GoodsDataList, DataSource, Paging, UrlLink.GetSearchListLink("$Page$", CurrentStyle, pageSize.ToString(), Keys, ExKey));
                    }
                }
            }
            else
            {
                // InexistenceGoods, CurrentGoods and NoGoods are used without null checks, so all
                // three must exist in the markup.
                InexistenceGoods.Visible = true;
                CurrentGoods.Visible = false;
                NoGoods.Text = Language.GoodsList_NoGoods;
            }
        }

        private void GoodsList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator rows are skipped and do not advance frontCountIndex.
            if ((ListItemType.Item == e.Item.ItemType) || (ListItemType.AlternatingItem == e.Item.ItemType))
            {
                DataRowView drv = (DataRowView)e.Item.DataItem;
                FenbeNor.Components.Business.Goods mModel = new FenbeNor.Components.Business.Goods(drv);

                // A template with an AGood panel gets a loaded user control; one without it must
                // carry the named controls used in the else branch.
                Panel goodList = (Panel)e.Item.FindControl("AGood");
                if (goodList != null)
                {
                    string style = ShowMode;

                    // Example: FrontCount 2 gives FrontShowMode to the first two data rows (index
                    // 0 and 1) and ShowMode from the third on; FrontCount 0 or less gives ShowMode
                    // to every row.
                    if ((FrontCount > 0) && (frontCountIndex < FrontCount))
                    {
                        style = FrontShowMode;
                    }

                    // IsBigImage is assigned before LoadGoodsInfo runs; the width and text lengths
                    // are assigned after it.
                    AGood goodClassShowMode = (AGood)LoadControl(style);
                    // 绑定是否显示大图
                    goodClassShowMode.IsBigImage = showBigImage;
                    goodClassShowMode.LoadGoodsInfo(drv);
                    // 绑定大图的大小
                    goodClassShowMode.BigImageMaxWidth = this.BigImageMaxWidth;
                    //描述文字的字的长度
                    goodClassShowMode.SubTextCount = this.subTextCount;
                    // 绑定描述文字的长度
                    goodClassShowMode.IntroTextCount = this.IntroTextCount;

                    goodClassShowMode.Goods = mModel;
                    goodList.Controls.Add(goodClassShowMode);
                }
                else
                {
                    Literal MarketPrice = (Literal)e.Item.FindControl("MarketPrice");
                    BinderLiteral(MarketPrice, Sit.GetMoneyString(mModel.MarketPrice));

                    // Binds the control-level GoodsDescription field rather than the item's
                    // literal, so across several rows it ends up holding the last row's
                    // description; the item's own literal is bound just below.
                    BinderLiteral(GoodsDescription, mModel.Description);

                    Literal MemberPrice = (Literal)e.Item.FindControl("MemberPrice");
                    BinderLiteral(MemberPrice, Sit.GetMoneyString(mModel.MemberPrice));

                    Literal GDescription = (Literal)e.Item.FindControl("GoodsDescription");
                    BinderLiteral(GDescription, mModel.Description);

                    HtmlAnchor Buy = (HtmlAnchor)e.Item.FindControl("Buy");
                    // Rows whose IsPresent column is true get no buy link; all others link to the
                    // shop cart for the goods ID.
                    if (Convert.ToBoolean(drv["IsPresent"]))
                    {
                        Buy.Visible = false;
                    }
                    else
                    {
                        // Each UrlLink path here gets a "../../" prefix, while the default
                        // thumbnail path below does not.
                        BinderHtmlAnchor(Buy, "../../" + UrlLink.GetShopCartLink(mModel.ID.ToString()));
                    }

                    HtmlAnchor GoodLink = (HtmlAnchor)e.Item.FindControl("GoodLink");
                    BinderHtmlAnchor(GoodLink, true, "../../" + UrlLink.GetGoodsLink(mModel.ID.ToString()), mModel.Name);

                    HtmlAnchor GoodName = (HtmlAnchor)e.Item.FindControl("GoodName");
                    BinderHtmlAnchor(GoodName, mModel.Name, "../../" + UrlLink.GetGoodsLink(mModel.ID.ToString()), subTextCount, true, mModel.Name);

                    HtmlAnchor Favorite = (HtmlAnchor)e.Item.FindControl("Favorite");
                    HtmlImage GoodImg;
                    // The site's absolute address from the request's host and port, used for the
                    // favorite link, where the other links are relative.
                    string LinkUrl = Sit.GetSiteUrlAndPath(Request.Url.Authority);
                    if (Favorite != null)
                    {
                        Favorite.HRef = "../../" + UrlLink.GetGoodsLink(mModel.ID.ToString());
                        // The template's onclick may carry $GoodsURL$ and $GoodsName$, which are
                        // replaced with the favorite link and the goods name; an anchor with no
                        // onclick attribute gives null, and Replace throws.
                        Favorite.Attributes["onclick"] = Favorite.Attributes["onclick"].Replace("$GoodsURL$", UrlLink.GetGoodsFavoriteLink(mModel.ID, LinkUrl)).Replace("$GoodsName$", mModel.Name);
                    }
                    string ThumbnailImage;
                    // Only the first small image is used. Example: "p/1.jpg" becomes
                    // "../../p/1.jpg", while an empty first entry falls back to the default
                    // picture.
                    if (mModel.SmallImages[0] != "")
                    {
                        ThumbnailImage = "../../" + mModel.SmallImages[0];
                    }
                    else
                    {
                        ThumbnailImage = "Images/Default_Pic_Small.gif";
                    }
                    GoodImg = (HtmlImage)e.Item.FindControl("GoodImg");
                    BinderHtmlImage(GoodImg, ThumbnailImage);
                }
                // Advanced for every data row, whichever branch filled it, so the FrontCount test
                // counts rows in bind order.
                frontCountIndex++;
            }
        }

        /// <summary>
        /// Same flow as the Repeater handler and the same shared frontCountIndex, but the direct
        /// branch binds no description, links Buy even for rows marked IsPresent, and needs a
        /// Favorite anchor because it is used without a null check.
        /// </summary>
        private void GoodsDataList_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if ((ListItemType.Item == e.Item.ItemType) || (ListItemType.AlternatingItem == e.Item.ItemType))
            {
                DataRowView drv = (DataRowView)e.Item.DataItem;

                FenbeNor.Components.Business.Goods mModel = new FenbeNor.Components.Business.Goods(drv);

                Panel goodList = (Panel)e.Item.FindControl("AGood");
                if (goodList != null)
                {
                    string style = ShowMode;

                    if ((FrontCount > 0) && (frontCountIndex < FrontCount))
                    {
                        style = FrontShowMode;
                    }

                    AGood goodClassShowMode = (AGood)LoadControl(style);
                    // 绑定是否显示大图
                    goodClassShowMode.IsBigImage = showBigImage;
                    goodClassShowMode.LoadGoodsInfo(drv);
                    // 绑定大图的大小
                    goodClassShowMode.BigImageMaxWidth = this.BigImageMaxWidth;
                    //描述文字的字的长度
                    goodClassShowMode.SubTextCount = this.subTextCount;
                    // 绑定描述文字的长度
                    goodClassShowMode.IntroTextCount = this.IntroTextCount;

                    goodClassShowMode.Goods = mModel;
                    goodList.Controls.Add(goodClassShowMode);
                }
                else
                {
                    Literal MarketPrice = (Literal)e.Item.FindControl("MarketPrice");
                    BinderLiteral(MarketPrice, Sit.GetMoneyString(mModel.MarketPrice));

                    Literal MemberPrice = (Literal)e.Item.FindControl("MemberPrice");
                    BinderLiteral(MemberPrice, Sit.GetMoneyString(mModel.MemberPrice));

                    HtmlAnchor Buy = (HtmlAnchor)e.Item.FindControl("Buy");
                    BinderHtmlAnchor(Buy, "../../" + UrlLink.GetShopCartLink(mModel.ID.ToString()));

                    HtmlAnchor GoodLink = (HtmlAnchor)e.Item.FindControl("GoodLink");
                    BinderHtmlAnchor(GoodLink, true, "../../" + UrlLink.GetGoodsLink(mModel.ID.ToString()), mModel.Name);

                    HtmlAnchor GoodName = (HtmlAnchor)e.Item.FindControl("GoodName");

                    BinderHtmlAnchor(GoodName, mModel.Name, "../../" + UrlLink.GetGoodsLink(mModel.ID.ToString()), subTextCount, true, mModel.Name);

                    HtmlAnchor Favorite = (HtmlAnchor)e.Item.FindControl("Favorite");
                    HtmlImage GoodImg;
                    // Built from Request.Url.Host, which drops any port, with the goods path
                    // appended, unlike the Authority-based address in the Repeater handler.
                    string LinkUrl = Sit.GetSiteUrlAndPath(Request.Url.Host) + UrlLink.GetGoodsLink(mModel.ID.ToString());
                    Favorite.HRef = "../../" + UrlLink.GetGoodsLink(mModel.ID.ToString());
                    Favorite.Attributes["onclick"] = Favorite.Attributes["onclick"].Replace("$GoodsURL$", UrlLink.GetGoodsFavoriteLink(mModel.ID, LinkUrl)).Replace("$GoodsName$", mModel.Name);
                    string ThumbnailImage;
                    if (mModel.SmallImages[0] != "")
                    {
                        ThumbnailImage = "../../" + mModel.SmallImages[0];
                    }
                    else
                    {
                        ThumbnailImage = "Images/Default_Pic_Small.gif";
                    }
                    GoodImg = (HtmlImage)e.Item.FindControl("GoodImg");
                    BinderHtmlImage(GoodImg, ThumbnailImage);
                }
                frontCountIndex++;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
        }
    }
}
