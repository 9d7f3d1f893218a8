/*
 * Represents one article record. The ID constructor loads a row from Provider and copies its
 * columns into fields, the properties expose them, and Insert, Update, Delete and Compositor pass
 * the whole object back to Provider. Both constructors call CheckCache, which turns caching off,
 * and nothing in this class reads a cache, so article data always comes from Provider. The
 * GetArticle overloads all lead to the four-argument version. That version uses ArticleClass to
 * turn a parent class ID into a comma-separated list of class IDs, then asks Provider for one page
 * of results.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.Business {
    public class Article : DbBaseClass {
        int articleID = 0;
        int parentID = 0;
        string title = string.Empty;
        string keyword = string.Empty;
        string description = string.Empty;
        string content = string.Empty;
        int orders = 0;
        bool isTop = false;
        DateTime joinDate = DateTime.Now;
        int browseTime = 0;
        /// <summary>
        /// Cache key for article data, prefixed with the host name so each host gets its own entry.
        /// </summary>
        string dataArticle = Sit.GetHostName() + "_Article";
        string compositorType = "";
        int listCount = 10;//每页显示文章条数


        /// <summary>
        /// Comma-separated class IDs that GetClassIDStr uses when the parent ID is 0; GetClassIDStr
        /// also overwrites it whenever a non-zero parent ID is passed.
        /// </summary>
        string classIDStr = "";
        public int ID {
            set {
                articleID = value;
            }
            get {
                return articleID;
            }
        }

        public int ParentID {
            set {
                parentID = value;
            }
            get {
                return this.parentID;
            }
        }

        public string Title {
            set {
                title = value;
            }
            get {
                return this.title;
            }
        }

        public string Keyword {
            set {
                keyword = value;
            }
            get {
                return this.keyword;
            }
        }

        public string Description {
            set {
                description = value;
            }
            get {
                return this.description;
            }
        }

        public string Content {
            set {
                content = value;
            }
            get {
                return this.content;
            }
        }

        public int Orders {
            set {
                orders = value;
            }
            get {
                return this.orders;
            }
        }

        public bool IsTop {
            set {
                isTop = value;
            }
            get {
                return this.isTop;
            }
        }

        public DateTime JoinDate {
            set {
                joinDate = value;
            }
            get {
                return this.joinDate;
            }
        }

        public string CompositorType {
            set {
                compositorType = value;
            }
            get {
                return compositorType;
            }
        }
        public int BrowseTime {
            set {
                browseTime = value;
            }
            get {
                return this.browseTime;
            }
        }

        public int ListCount {
            set {
                listCount = value;
            }
            get {
                return listCount;
            }
        }
        public string ClassIDStr {
            set {
                classIDStr = value;
            }
            get {
                return classIDStr;
            }
        }
        public Article() {
            CheckCache();
        }

        private ArticleClass arc;
        /// <summary>
        /// With id 0 nothing is fetched, so InitData changes fields only if the inherited dataRow
        /// already holds a row; otherwise the defaults stay, including ID 0.
        /// </summary>
        public Article(int id) {
            CheckCache();
            if (id != 0) {
                dataRow = Provider.GetArticle(id);
            }
            InitData(dataRow);
        }

        /// <summary>
        /// Copies the row's columns into the fields, and a null row leaves every field unchanged. A
        /// DBNull in an integer, boolean or date column makes the Convert call throw.
        /// </summary>
        private void InitData(DataRow dr) {
            if (dr != null) {
                articleID = Convert.ToInt32(dr["articleID"]);
                parentID = Convert.ToInt32(dr["parentID"]);
                title = dr["title"].ToString();
                keyword = dr["keyWord"].ToString();
                description = dr["description"].ToString();
                content = dr["content"].ToString();
                orders = Convert.ToInt32(dr["orders"]);
                isTop = Convert.ToBoolean(dr["IsTop"]);
                joinDate = Convert.ToDateTime(dr["JoinDate"]);
                browseTime = Convert.ToInt32(dr["BrowseTime"]);
            }
        }

        public bool Insert() {
            Provider.ArticleInsert(this);
            RemoveCache();
            return true;
        }

        public bool Update() {
            Provider.ArticleUpdate(this);
            RemoveCache();
            return true;
        }

        public bool Delete() {
            Provider.ArticleDelete(this);
            RemoveCache();
            return true;
        }

        public void Compositor() {
            Provider.SwitchArticle(this);
            RemoveCache();
        }

        /// <summary>
        /// An ID of 0 means the article has not been stored yet, so it is inserted; any other ID is
        /// updated. The result is always true.
        /// </summary>
        public bool InsertAndUpdate() {
            if (articleID == 0) {
                Insert();
            }
            else {
                Update();
            }
            return true;
        }
        /// <summary>
        /// 显示文章列表
        /// </summary>
        /// <param name="_title">标题</param>
        /// <param name="_parentID">父类ID</param>
        /// <param name="topNumber">每页显示记录数</param>
        /// <param name="currentPage">当前页码</param>
        /// <returns>返回文章分页数据集</returns>
        public PageDataSource GetArticle(string _title, int _parentID, int topNumber, int currentPage) {
            // A parent ID of 0 keeps the ClassIDStr already set on this object; a null from
            // GetClassIDStr reaches Provider unchanged.
            string classIDStr = GetClassIDStr(_parentID);
            PageDataSource myDataSource = Provider.GetArticles(_title, classIDStr, topNumber, currentPage);
            return myDataSource;
        }
        /// <summary>
        /// 显示文章列表
        /// </summary>
        /// <param name="_title">标题</param>
        /// <param name="topNumber">每页显示记录数</param>
        /// <param name="currentPage">当前页码</param>
        /// <returns>返回文章分页数据集</returns>
        public PageDataSource GetArticle(string _title, int topNumber, int currentPage) {
            return GetArticle(_title, 0, topNumber, currentPage);
        }
        /// <summary>
        /// 显示文章列表
        /// </summary>
        /// <param name="_parentID">父类ID</param>
        /// <param name="topNumber">每页显示记录数</param>
        /// <param name="currentPage">当前页码</param>
        /// <returns>返回文章分页数据集</returns>
        public PageDataSource GetArticle(int _parentID, int topNumber, int currentPage) {
            return GetArticle(null, _parentID, topNumber, currentPage);
        }
        /// <summary>
        /// 显示文章列表
        /// </summary>
        /// <param name="topNumber">每页显示记录数</param>
        /// <param name="currentPage">当前页码</param>
        /// <returns>返回文章分页数据集</returns>
        public PageDataSource GetArticle( int topNumber, int currentPage) {
            return GetArticle(null, 0, topNumber, currentPage);
        }


        private void RemoveCache() {
            if (isCache) {
                Cache.RemoveCache(dataArticle);
            }
        }

        /// <summary>
        /// Adds one view in memory and passes the whole object to ArticleUpdate, the same call
        /// Update makes; unlike Update, it does not call RemoveCache.
        /// </summary>
        public void SetBrowseTime() {
            browseTime++;
            Provider.ArticleUpdate(this);
        }

        private void CheckCache() {
            isCache = false;
        }

        /// <summary>
        /// With a non-zero parent, stores the IDs from ArticleClass.GetArticleClassID joined by
        /// commas. With caching on, that is the class plus its direct children, so parent 5 with
        /// children 7 and 9 gives "5,7,9".
        /// </summary>
        private string GetClassIDStr(int _parentID) {
            if (_parentID != 0) {
                arc = new ArticleClass();
                classIDStr = String.Join(",", arc.GetArticleClassID(_parentID));
            }
            string _classIDStr = classIDStr;
            // "0" is what GetArticleClassID returns when no class matched; like a ClassIDStr of
            // "0", it becomes null before it reaches Provider.
            if (_classIDStr == "0") {
                _classIDStr = null;
            }
            return _classIDStr;
        }
    }
}
