/*
 * Lists the goods of one class as a skin control. Properties set in markup or code act as filters,
 * and Page_Load runs InitData, which passes them to Goods.SearchGoods. The result is bound to
 * whichever of GoodsListDataList and GoodsListRepeater the skin declares. For each data row in
 * either list, the ItemDataBound handler finds the row's AGoods panel, and DataBound loads the
 * ShowMode user control into it, so each goods is drawn by a swappable .ascx. All properties must
 * be set before the Load event, because InitData reads them then.
 */
namespace FenbeNor.Web.Skin
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    using FenbeNor.Components;
    using FenbeNor.Components.Business;
    using FenbeNor.Components.Utility;

    using FenbeNor.Components.WebBase;

    // <summary>
    ///    显示指定类别的商品.
    // </summary>
    public class CYVORIA_Goods : CYVORIAExtendControl, ILinkStyle
    {
        #region 控件内部变量
        // 指定开始编号
        private int classID = 1;
        // 是否显示指定编号的子类别
        private bool showSubClass = false;
        // 简略显示内容的字符截取长度
        private int subTextCount = 20;
        // 显示模式（一个商品的显示模式用户控件名）
        private string showMode = "AGood.ascx";
        // 指定页面最多显示商品个数控制
        private int maxShowGoodsCount = 500;
        // 指定最高会员价
        private double maxMemberPrice = -1;
        // 指定最低会员价
        private double minMemberPrice = -1;
        // 是否显示赠品
        private int showPresent = 3;      
        #endregion

        #region 指定编号的商品类别配置属性

        /// <summary>
        /// 指定开始显示商品的类别的编号。
        /// </summary>
        public int ClassID
        {
            get { return classID; }
            set { classID = value; }
        }
        /// <summary>
        /// 指定是否显示子类别的商品。
        /// </summary>
        public bool ShowSubClass
        {
            get { return showSubClass; }
            set { showSubClass = value; }
        }
        /// <summary>
        /// 指定简略模式下截取文字的个数。
        /// </summary>
        public int SubTextCount
        {
            get { return subTextCount; }
            // Values outside 1–499 are ignored and the previous length is kept, e.g. assigning 0
            // or 600 leaves the default 20.
            set { if (value > 0 && value < 500) subTextCount = value; }
        }
        /// <summary>
        /// 指定简略模式下截取文字的个数。
        /// </summary>
        public int TitleLength
        {

            // Alias of SubTextCount, so it shares the same field and the same 1–499 check.
            get { return SubTextCount; }
            set { SubTextCount = value; }
        }

        /// <summary>
        /// 指定商品显示模式（一个商品的显示模式用户控件名）。
        /// </summary>
        public string ShowMode
        {
            get { return showMode; }
            set { showMode = value;
            // An empty string falls back to AGood.ascx, so an empty markup attribute still loads
            // the default goods control.
            if (showMode == "")
                showMode = "AGood.ascx";
            }
        }
        /// <summary>
        /// 指定页面最多显示商品个数控制。
        /// </summary>
        public int MaxShowGoodsCount
        {
            get { return maxShowGoodsCount; }
            set { maxShowGoodsCount = value; }
        }

        #endregion

        #region 指定搜索条件属性 IsRecommend IsGoodsAtSale ClassID SortID TypeID KeyWord MaxMemberPrice MinMemberPrice ShowSubClass ShowPresent
        /// <summary>
        /// 是否推荐
        /// </summary>
        private string isRecommend;
        /// <summary>
        /// 是否推荐
        /// </summary>
        public string IsRecommend
        {
            get { return isRecommend; }
            // Stored as "1" or "0" through CheckBoolString after trimming and lowercasing, e.g. "
            // True " becomes "1" and "no" becomes "0".
            set { isRecommend = CheckBoolString(value.Trim().ToLower()); }
        }

        /// <summary>
        /// 是否上架
        /// </summary>
        private string isGoodsAtSale;
        /// <summary>
        /// 是否上架
        /// </summary>
        public string IsGoodsAtSale
        {
            get { return isGoodsAtSale; }
            set { isGoodsAtSale = CheckBoolString(value.Trim().ToLower());}
        }

        /// <summary>
        /// 会员价最高值
        /// </summary>
        public double MaxMemberPrice
        {
            get { return maxMemberPrice; }
            set { maxMemberPrice = value; }
        }
        /// <summary>
        /// 会员价最低值
        /// </summary>
        public double MinMemberPrice
        {
            get { return minMemberPrice; }
            set { minMemberPrice = value; }
        }

        /// <summary>
        /// 是否赠品 yes 返回付赠品 no 返回非赠品，其它为全部返回
        /// </summary>
        public string ShowPresent
        {
            set
            {
                // Maps the text to the code passed to SearchGoods: "yes" gives 1, "no" gives 2 and
                // "allshow" gives 3. Any other text, after trimming and lowercasing, leaves the
                // current value, which starts at 3.
                switch (value.Trim().ToLower())
                {
                    case "yes":
                        showPresent = 1;
                        break;
                    case "no":
                        showPresent = 2;
                        break;
                    case "allshow":
                        showPresent = 3;
                        break;
                }
            }
        }

        /// <summary>
        /// 扩展属性筛选
        /// </summary> 
        private string extend;

        /// <summary>
        /// 扩展属性
        /// </summary>
        public string Extend
        {
            get { return extend; }
            // Raw filter text; InitData turns it into the hash that SearchGoods takes, via
            // Goods.GetExtendHash.
            set { extend = value; }
        }
        
        #endregion

        /// <summary>
        /// 检验 转为 true false
        /// </summary>
        /// <param name="boolStr"></param>
        /// <returns></returns>
        private string CheckBoolString(string boolStr)
        {
            // Only an exact "true" or "是" counts as true. Callers lowercase first, so "TRUE" also
            // passes, while "1", "yes" or "" all give "0".
            if (boolStr == "true" || boolStr == "是")
            {
                boolStr = "1";
            }
            else
            {
                boolStr = "0";
            }

            return boolStr;
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            InitData();
        }

        #region InitData RepeaterDataBinder 读取商品信息
        private void InitData()
        {
            // A new Goods is made on each load and kept in the goods field; the same instance
            // converts Extend and runs the search.
            goods = new Goods();

            // 搜索商品
            PageDataSource vDS = goods.SearchGoods(ClassID, null, IsRecommend, IsGoodsAtSale, MinMemberPrice, MaxMemberPrice, null, null, goods.GetExtendHash(Extend),
                ShowSubClass, showPresent, MaxShowGoodsCount, 1);

            // 通过数据列表控件绑定
            if (GoodsListDataList != null)
            {
                // Both lists get the same DataSource, so a skin that declares both binds the same
                // rows to each.
                GoodsListDataList.DataSource = vDS.DataSource;
                GoodsListDataList.DataBind();
            }
            if (GoodsListRepeater != null)
            {
                GoodsListRepeater.DataSource = vDS.DataSource;
                GoodsListRepeater.DataBind();
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load handler and the item
			// handlers are attached before Load fires; without it Page_Load and the per-row
			// binding never run.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.Load += new System.EventHandler(this.Page_Load);
            if (GoodsListRepeater != null)
            {
                this.GoodsListRepeater.ItemDataBound += new RepeaterItemEventHandler(this.GoodsListRepeater_ItemDataBound);
            }
            if (GoodsListDataList != null)
            {
                this.GoodsListDataList.ItemDataBound += new DataListItemEventHandler(this.GoodsListDataList_ItemDataBound);
            }
        }
        #endregion

        /// <summary>
        /// 数据列表控件
        /// </summary>
        protected System.Web.UI.WebControls.Repeater GoodsListRepeater;
        /// <summary>
        /// 数据列表控件
        /// </summary>
        protected System.Web.UI.WebControls.DataList GoodsListDataList;

        #region RepeaterItemEventHandler DataListItemEventHandler 的定义

        // RepeaterItemEventHandler of GoodsListRepeater
        private void GoodsListRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data rows are handled; header, footer and separator rows carry no goods row and
            // no AGoods panel to fill.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Panel agoods = (Panel)e.Item.FindControl("AGoods");
                this.DataBound((DataRowView)e.Item.DataItem, agoods);
            }
        }
        /// <summary>
        /// Loads the ShowMode control path relative to this control, fills it from the row, then
        /// sets its text length and appends it to the row's panel. The loaded control must derive
        /// from AGood or the cast fails.
        /// </summary>
        private void DataBound(DataRowView _drv, Panel agoods)
        {
            AGood ag = (AGood)this.LoadControl(showMode); //加载一个商品的显示模式用户控件
            ag.LoadGoodsInfo(_drv);
            ag.SubTextCount = subTextCount;
            agoods.Controls.Add(ag);
        }
        /// <summary>
        /// Set in InitData on every load.
        /// </summary>
        private Goods goods;
        // DataListItemEventHandler of GoodsListDataList
        private void GoodsListDataList_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Panel agoods = (Panel)e.Item.FindControl("AGoods");

                this.DataBound((DataRowView)e.Item.DataItem, agoods);
            }
        }

        #endregion
    }
}
