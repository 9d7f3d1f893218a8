using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.Business {
    /// <summary>
    /// 商品。一行 CYVORIA_Goods 记录，图片地址以 | 分隔多张。
    /// </summary>
    public class Goods : DbBaseClass {
        int goodsID = 0;
        int classID1 = 0;
        int classID2 = 0;
        int classID3 = 0;
        int classID4 = 0;
        int classID5 = 0;
        string tag = "";
        string name = "";
        string goodsNumber = "";
        string goodsUnit = "";
        decimal marketPrice = 0;
        decimal memberPrice = 0;
        decimal basePrice = 0;
        int viewCount = 0;
        int bargainCount = 0;
        int goodsCount = 0;
        float goodsWeight = 0;
        bool goodsTop = false;
        DateTime goodsTopTime = DateTime.Now;
        bool goodsAlert = false;
        int alertCount = 0;
        bool goodsState = true;
        bool goodsAtSale = false;
        bool goodsBest = false;
        string bigImgUrl = "";
        string smallImgUrl = "";
        string goodsIntro = "";
        DateTime joinDate = DateTime.Now;
        bool updated = false;
        DateTime lastEditDate = DateTime.Now;
        DateTime lastUpdateDate = DateTime.Now;
        string keywords = "";
        string description = "";
        string title = "";
        int feederID = 0;
        bool isPresent = false;
        GoodsExtend[] extends = null;

        /// <summary>
        /// 图片地址分隔符
        /// </summary>
        static readonly char ImageSplit = '|';

        public Goods() {
        }

        public Goods(int id) {
            dataRow = Provider.GetGoods(id);
            InitData(dataRow);
        }

        public Goods(DataRowView drv) {
            InitData(drv.Row);
        }

        /// <summary>
        /// 从 CYVORIA_Goods 的一行初始化
        /// </summary>
        public void InitData(DataRow dr) {
            if (dr != null) {
                goodsID = Convert.ToInt32(dr["GoodsID"]);
                classID1 = Convert.ToInt32(dr["ClassID1"]);
                classID2 = Convert.ToInt32(dr["ClassID2"]);
                classID3 = Convert.ToInt32(dr["ClassID3"]);
                classID4 = Convert.ToInt32(dr["ClassID4"]);
                classID5 = Convert.ToInt32(dr["ClassID5"]);
                tag = dr["Tag"].ToString();
                name = dr["GoodsName"].ToString();
                goodsNumber = dr["GoodsNumber"].ToString();
                goodsUnit = dr["GoodsUnit"].ToString();
                marketPrice = Convert.ToDecimal(dr["MarketPrice"]);
                memberPrice = Convert.ToDecimal(dr["MemberPrice"]);
                basePrice = Convert.ToDecimal(dr["BasePrice"]);
                viewCount = Convert.ToInt32(dr["ViewCount"]);
                bargainCount = Convert.ToInt32(dr["BargainCount"]);
                goodsCount = Convert.ToInt32(dr["GoodsCount"]);
                goodsWeight = Convert.ToSingle(dr["GoodsWeight"]);
                goodsTop = Convert.ToBoolean(dr["GoodsTop"]);
                if (dr["GoodsTopTime"] != DBNull.Value) goodsTopTime = Convert.ToDateTime(dr["GoodsTopTime"]);
                goodsAlert = Convert.ToBoolean(dr["GoodsAlert"]);
                alertCount = Convert.ToInt32(dr["AlertCount"]);
                goodsState = Convert.ToBoolean(dr["GoodsState"]);
                goodsAtSale = Convert.ToBoolean(dr["GoodsAtSale"]);
                goodsBest = Convert.ToBoolean(dr["GoodsBest"]);
                bigImgUrl = dr["BigImgUrl"].ToString();
                smallImgUrl = dr["SmallImgUrl"].ToString();
                goodsIntro = dr["GoodsIntro"].ToString();
                if (dr["JoinDate"] != DBNull.Value) joinDate = Convert.ToDateTime(dr["JoinDate"]);
                updated = Convert.ToBoolean(dr["Updated"]);
                if (dr["LastEditDate"] != DBNull.Value) lastEditDate = Convert.ToDateTime(dr["LastEditDate"]);
                if (dr["LastUpdateDate"] != DBNull.Value) lastUpdateDate = Convert.ToDateTime(dr["LastUpdateDate"]);
                keywords = dr["Keywords"].ToString();
                description = dr["Description"].ToString();
                title = dr["Title"].ToString();
                feederID = Convert.ToInt32(dr["FeederID"]);
                isPresent = Convert.ToBoolean(dr["IsPresent"]);
            }
            else {
                haveError = true;
            }
        }

        #region 静态方法
        /// <summary>
        /// 商品总数
        /// </summary>
        public static int GetGoodsCount() {
            Goods goods = new Goods();
            return goods.Provider.GetGoodsCount();
        }

        /// <summary>
        /// 库存报警的商品数
        /// </summary>
        public static int GetGoodsAlertCount() {
            Goods goods = new Goods();
            return goods.Provider.GetGoodsAlertCount();
        }

        /// <summary>
        /// 购物车里的商品。商品ID有同名 Cookie 时（用户选了属性），每个属性一行，
        /// 属性写在商品名末尾的括号里，如 "衬衫(红色)"。
        /// </summary>
        public static DataTable GetShopCartGoods(string[] goodsIDs) {
            Goods goods = new Goods();
            DataTable dt = goods.Provider.GetGoods(goodsIDs);
            if (dt == null) {
                return null;
            }
            DataTable re = dt.Clone();
            foreach (DataRow dr in dt.Rows) {
                string[] items = Utility.Cookie.GetCookieKey(dr["GoodsID"].ToString());
                if (items != null && items.Length > 0) {
                    foreach (string item in items) {
                        DataRow row = re.NewRow();
                        row.ItemArray = dr.ItemArray;
                        row["GoodsName"] = dr["GoodsName"].ToString() + "(" + item + ")";
                        re.Rows.Add(row);
                    }
                }
                else {
                    re.ImportRow(dr);
                }
            }
            return re;
        }
        #endregion

        #region 增、改、删
        public bool Insert() {
            return Provider.GoodsInsert(this);
        }

        public bool Update() {
            return Provider.GoodsUpdate(this);
        }

        /// <summary>
        /// 浏览次数加一
        /// </summary>
        public bool SetViewCount() {
            return Provider.GoodsViewCountUpdate(this.ID);
        }

        /// <summary>
        /// 批量设置置顶、推荐、特价、上架；参数为 "true"、"false" 或 null（不改）
        /// </summary>
        public bool Update(string ids, string isTop, string isRecommend, string isSale, string enable) {
            return Provider.GoodsUpdate(ids, isTop, isRecommend, isSale, enable);
        }

        public bool Delete(int id) {
            return Provider.GoodsDelete(id);
        }

        /// <summary>
        /// 删除一组商品，ids 如 "1,2,3"
        /// </summary>
        public bool Delete(string ids) {
            return Provider.GoodsDelete(ids);
        }

        /// <summary>
        /// 设置（或取消）赠品
        /// </summary>
        public void SetGoodsIsPresent(string goodsIDs, bool isPresent) {
            Provider.SetGoodsIsPresent(goodsIDs, isPresent);
        }
        #endregion

        #region 扩展属性
        /// <summary>
        /// 所有扩展属性，值取自本商品的扩展属性行
        /// </summary>
        public GoodsExtend[] Extends {
            get {
                if (extends == null) {
                    GoodsExtend ge = new GoodsExtend();
                    extends = ge.GetGoodsExtends();
                    DataRow dr = Provider.GetExtendValue(this);
                    foreach (GoodsExtend e in extends) {
                        e.GetValue(dr);
                    }
                }
                return extends;
            }
        }

        /// <summary>
        /// 从编辑表格中的控件取扩展属性值并保存
        /// </summary>
        public void UpdateExtend(HtmlTable table) {
            foreach (GoodsExtend e in Extends) {
                e.GetValue(table);
            }
            Provider.ExtendUpdate(this);
        }

        /// <summary>
        /// 扩展属性筛选串转为 Hashtable，格式同搜索页的 exs："属性ID_值_属性ID_值"
        /// </summary>
        public Hashtable GetExtendHash(string extendStr) {
            Hashtable ht = null;
            if (extendStr != null && extendStr != "") {
                string[] keys = extendStr.Split('_');
                if (keys.Length % 2 == 0) {
                    ht = new Hashtable();
                    for (int i = 0; i < keys.Length; i += 2) {
                        ht[keys[i]] = keys[i + 1];
                    }
                }
            }
            return ht;
        }
        #endregion

        #region 查询
        /// <summary>
        /// 所有商品（含扩展属性）
        /// </summary>
        public DataTable GetGoods() {
            return Provider.GetAllGoodsAndExtend();
        }

        public DataTable GetNoUpdatedGoods(int top) {
            return Provider.GetNoUpdatedGoods(top);
        }

        /// <summary>
        /// 标记为已更新
        /// </summary>
        public void UpdateGoodsUpdated(int[] goodsIDs) {
            string[] ids = new string[goodsIDs.Length];
            for (int i = 0; i < goodsIDs.Length; i++) {
                ids[i] = goodsIDs[i].ToString();
            }
            Provider.UpdateGoodsUpdated(ids);
        }

        /// <summary>
        /// 货号是否已被其它商品使用（ID 为 0 时按新增检查）
        /// </summary>
        public bool CheckHaveGoodsNumber() {
            return Provider.CheckHaveGoodsNumber(this, goodsID == 0);
        }

        public int GetMaxGoodsID() {
            return Provider.GetMaxGoodsID();
        }

        /// <summary>
        /// 推荐商品
        /// </summary>
        public DataTable GetCommendGoods(int count) {
            return Provider.SearchGoods(count, -1, null, "1", null, -1, -1, null, null, null, false, 0, count, 1).DataSource;
        }

        /// <summary>
        /// 最新商品
        /// </summary>
        public DataTable GetNewGoods(int count) {
            return Provider.SearchGoods(count, -1, null, null, null, -1, -1, null, null, null, false, 0, count, 1).DataSource;
        }

        /// <summary>
        /// 特价商品
        /// </summary>
        public DataTable GetSaleGoodsDataTable(int count) {
            return Provider.SearchGoods(count, -1, null, null, "1", -1, -1, null, null, null, false, 0, count, 1).DataSource;
        }

        /// <summary>
        /// 特价商品
        /// </summary>
        public DataView GetSaleGoods(int count) {
            DataTable dt = GetSaleGoodsDataTable(count);
            return dt == null ? null : dt.DefaultView;
        }

        /// <summary>
        /// 热销排行（全部）
        /// </summary>
        public DataTable GetGoodsSaleTop() {
            return Provider.GetGoodsSaleTop(0);
        }

        /// <summary>
        /// 热销排行前 top 个
        /// </summary>
        public DataTable GetGoodsSaleTop(int top) {
            return Provider.GetGoodsSaleTop(top);
        }

        /// <summary>
        /// 购买过该商品的用户还买过的商品
        /// </summary>
        public DataTable GetUserBoughtGoods(int goodsID, int count) {
            return Provider.GetUserBoungthGoods(goodsID, count);
        }

        /// <summary>
        /// 后台商品列表：按本商品的 ClassID1（0 为全部）和 Name（商品名包含）筛选
        /// </summary>
        public PageDataSource GetGoodsByPaged(string sortString, bool isSearchSubClass, int pageSize, int currentPage) {
            string where = " 1 = 1 ";
            if (name != null && name != "") {
                where += " and GoodsName like '%" + Sit.GetFilterSql(name) + "%'";
            }
            if (classID1 != 0) {
                int[] ids = new int[] { classID1 };
                if (isSearchSubClass) {
                    GoodsSort gs = new GoodsSort(classID1);
                    int[] childs = gs.GetAllChildIDs(true);
                    if (childs.Length > 0) {
                        ids = childs;
                    }
                }
                string[] strIDs = new string[ids.Length];
                for (int i = 0; i < ids.Length; i++) {
                    strIDs[i] = ids[i].ToString();
                }
                string inIDs = string.Join(",", strIDs);
                StringBuilder sb = new StringBuilder();
                for (int i = 1; i <= 5; i++) {
                    if (i > 1) {
                        sb.Append(" or ");
                    }
                    sb.Append("ClassID" + i + " in (" + inIDs + ")");
                }
                where += " and (" + sb.ToString() + ") ";
            }
            if (sortString == null || sortString == "") {
                sortString = "GoodsTop desc,g.GoodsID desc";
            }
            return Provider.GetGoodsByPaged(where, sortString, pageSize, currentPage);
        }

        /// <summary>
        /// 前台商品搜索
        /// </summary>
        /// <param name="classID">-1 为全部分类</param>
        /// <param name="recommend">"1" 推荐，"0" 非推荐，null 不限</param>
        /// <param name="sale">"1" 特价，"0" 非特价，null 不限</param>
        /// <param name="minPrice">会员价下限，小于 0 不限</param>
        /// <param name="maxPrice">会员价上限，小于 0 不限</param>
        /// <param name="ext">扩展属性ID 到值</param>
        /// <param name="showPresent">1 只要赠品，2 不要赠品，其它全部</param>
        public PageDataSource SearchGoods(int classID, string key, string recommend, string sale, double minPrice, double maxPrice,
            string joinDateStart, string joinDateEnd, Hashtable ext, bool isSearchSubClass, int showPresent, int pageSize, int currentPage) {
            return Provider.SearchGoods(0, classID, key, recommend, sale, minPrice, maxPrice, joinDateStart, joinDateEnd, ext,
                isSearchSubClass, showPresent, pageSize, currentPage);
        }

        /// <summary>
        /// 搜索页：含子类，赠品不限；classID 为 0 时不限分类
        /// </summary>
        public PageDataSource SearchGoods(int classID, string key, string recommend, string sale, double minPrice, double maxPrice,
            string joinDateStart, string joinDateEnd, Hashtable ext, int pageSize, int currentPage) {
            if (classID == 0) {
                classID = -1;
            }
            return SearchGoods(classID, key, recommend, sale, minPrice, maxPrice, joinDateStart, joinDateEnd, ext, true, 0, pageSize, currentPage);
        }

        /// <summary>
        /// 不带扩展属性的搜索
        /// </summary>
        public PageDataSource SearchGoods(int classID, string key, string recommend, string sale, double minPrice, double maxPrice,
            string joinDateStart, string joinDateEnd, int pageSize, int currentPage) {
            return SearchGoods(classID, key, recommend, sale, minPrice, maxPrice, joinDateStart, joinDateEnd, null, pageSize, currentPage);
        }

        /// <summary>
        /// 按分类和关键字搜索
        /// </summary>
        public PageDataSource SearchGoods(int classID, string key, int pageSize, int currentPage) {
            return SearchGoods(classID, key, null, null, -1, -1, null, null, pageSize, currentPage);
        }
        #endregion

        #region 图片
        /// <summary>
        /// 按大图地址逐张生成小图地址
        /// </summary>
        public void InitSmallImgUrlByBigImgUrls() {
            string[] bigs = BigImages;
            string[] smalls = new string[bigs.Length];
            for (int i = 0; i < bigs.Length; i++) {
                smalls[i] = SFile.GetSmallImageNameForUrl(bigs[i]);
            }
            smallImgUrl = string.Join(ImageSplit.ToString(), smalls);
        }

        /// <summary>
        /// 皮肤控件中图片控件用的地址（皮肤控件在站点下两层）
        /// </summary>
        public string GetSmallImgUrlForControl(string url) {
            url = url.Replace('\\', '/');
            if (url == "") {
                return "images/Default_Pic_Small.gif";
            }
            if (url[0] == '/') {
                url = url.Substring(1);
            }
            return "../../" + url;
        }

        /// <summary>
        /// 大图地址数组（至少一项）
        /// </summary>
        public string[] BigImages {
            get {
                return bigImgUrl.Split(ImageSplit);
            }
        }

        /// <summary>
        /// 小图地址数组（至少一项）
        /// </summary>
        public string[] SmallImages {
            get {
                return smallImgUrl.Split(ImageSplit);
            }
        }
        #endregion

        #region 属性
        public int ID {
            set { goodsID = value; }
            get { return goodsID; }
        }
        public int ClassID1 {
            set { classID1 = value; }
            get { return classID1; }
        }
        public int ClassID2 {
            set { classID2 = value; }
            get { return classID2; }
        }
        public int ClassID3 {
            set { classID3 = value; }
            get { return classID3; }
        }
        public int ClassID4 {
            set { classID4 = value; }
            get { return classID4; }
        }
        public int ClassID5 {
            set { classID5 = value; }
            get { return classID5; }
        }
        public string Tag {
            set { tag = value; }
            get { return tag; }
        }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string Name {
            set { name = value; }
            get { return name; }
        }
        /// <summary>
        /// 货号
        /// </summary>
        public string GoodsNumber {
            set { goodsNumber = value; }
            get { return goodsNumber; }
        }
        /// <summary>
        /// 单位
        /// </summary>
        public string GoodsUnit {
            set { goodsUnit = value; }
            get { return goodsUnit; }
        }
        /// <summary>
        /// 市场价
        /// </summary>
        public decimal MarketPrice {
            set { marketPrice = value; }
            get { return marketPrice; }
        }
        /// <summary>
        /// 会员价
        /// </summary>
        public decimal MemberPrice {
            set { memberPrice = value; }
            get { return memberPrice; }
        }
        /// <summary>
        /// 进价
        /// </summary>
        public decimal BasePrice {
            set { basePrice = value; }
            get { return basePrice; }
        }
        /// <summary>
        /// 浏览次数
        /// </summary>
        public int ViewCount {
            set { viewCount = value; }
            get { return viewCount; }
        }
        /// <summary>
        /// 售出数量
        /// </summary>
        public int BargainCount {
            set { bargainCount = value; }
            get { return bargainCount; }
        }
        /// <summary>
        /// 库存
        /// </summary>
        public int GoodsCount {
            set { goodsCount = value; }
            get { return goodsCount; }
        }
        /// <summary>
        /// 重量
        /// </summary>
        public float GoodsWeight {
            set { goodsWeight = value; }
            get { return goodsWeight; }
        }
        /// <summary>
        /// 置顶
        /// </summary>
        public bool GoodsTop {
            set { goodsTop = value; }
            get { return goodsTop; }
        }
        public DateTime GoodsTopTime {
            set { goodsTopTime = value; }
            get { return goodsTopTime; }
        }
        /// <summary>
        /// 库存报警
        /// </summary>
        public bool GoodsAlert {
            set { goodsAlert = value; }
            get { return goodsAlert; }
        }
        /// <summary>
        /// 报警库存
        /// </summary>
        public int AlertCount {
            set { alertCount = value; }
            get { return alertCount; }
        }
        /// <summary>
        /// 上架
        /// </summary>
        public bool GoodsState {
            set { goodsState = value; }
            get { return goodsState; }
        }
        /// <summary>
        /// 特价
        /// </summary>
        public bool GoodsAtSale {
            set { goodsAtSale = value; }
            get { return goodsAtSale; }
        }
        /// <summary>
        /// 推荐
        /// </summary>
        public bool GoodsBest {
            set { goodsBest = value; }
            get { return goodsBest; }
        }
        /// <summary>
        /// 大图地址，多张以 | 分隔
        /// </summary>
        public string BigImgUrl {
            set { bigImgUrl = value; }
            get { return bigImgUrl; }
        }
        /// <summary>
        /// 小图地址，多张以 | 分隔
        /// </summary>
        public string SmallImgUrl {
            set { smallImgUrl = value; }
            get { return smallImgUrl; }
        }
        /// <summary>
        /// 商品介绍（HTML）
        /// </summary>
        public string GoodsIntro {
            set { goodsIntro = value; }
            get { return goodsIntro; }
        }
        /// <summary>
        /// 去掉 HTML 的商品介绍
        /// </summary>
        public string GoodsIntroNoHtml {
            get { return Sit.DeHtml(goodsIntro); }
        }
        public DateTime JoinDate {
            set { joinDate = value; }
            get { return joinDate; }
        }
        /// <summary>
        /// 是否已同步更新
        /// </summary>
        public bool Updated {
            set { updated = value; }
            get { return updated; }
        }
        public DateTime LastEditDate {
            set { lastEditDate = value; }
            get { return lastEditDate; }
        }
        public DateTime LastUpdateDate {
            set { lastUpdateDate = value; }
            get { return lastUpdateDate; }
        }
        public string Keywords {
            set { keywords = value; }
            get { return keywords; }
        }
        public string Description {
            set { description = value; }
            get { return description; }
        }
        public string Title {
            set { title = value; }
            get { return title; }
        }
        /// <summary>
        /// 供应商ID
        /// </summary>
        public int FeederID {
            set { feederID = value; }
            get { return feederID; }
        }
        /// <summary>
        /// 赠品
        /// </summary>
        public bool IsPresent {
            set { isPresent = value; }
            get { return isPresent; }
        }
        #endregion
    }
}
