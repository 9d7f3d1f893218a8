/*
 * Holds one product comment and passes its reads and writes to the data provider. A comment starts
 * empty or is filled from the row Provider.GetComment returns for an id, and a missing row sets
 * haveError. Insert, Update and Delete hand the object or its CommentID to the provider. Each then
 * drops the per-host comment cache entry when caching for comments is on, which both constructors
 * decide by calling CheckCache. The search and listing methods return provider tables without
 * touching the cache.
 */
using System;
using System.Data;
using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Configs;


namespace FenbeNor.Components.Business {
    /// <summary>
    /// Product comment. NickName, Content and Email pass through the SQL replace helper on set, and
    /// Keywords through the SQL filter helper.
    /// </summary>
    public class Comment : DbBaseClass {
        private int commentID = 0;
        private int goodsID = 0;
        private string nickName = "";
        private string content = "";
        private string email = "";
        private bool showType = false;
        /// <summary>
        /// A new comment is stamped with the time the object is built, and InitData overwrites it
        /// with the stored date.
        /// </summary>
        private DateTime joinDate = DateTime.Now;
        private string keywords = "";

        /// <summary>
        /// InitData does not set this, so a loaded comment keeps the empty default until it is
        /// assigned.
        /// </summary>
        private string isPass = "";

        private bool isReply;

        string replyContent = string.Empty;


        /// <summary>
        /// The cache key starts with the host name, so each host clears only its own comment cache
        /// entry.
        /// </summary>
        private readonly string dataComment = Sit.GetHostName() + "_dataComment";

        public int CommentID {
            set {
                commentID = value;
            }
            get {
                return this.commentID;
            }
        }
        public int GoodsID {
            set {
                goodsID = value;
            }
            get {
                return this.goodsID;
            }
        }

        public string NickName {
            set {
                nickName = Sit.GetReplacedSqlString(value);
            }
            get {
                return this.nickName;
            }
        }
        public string Content {
            set {
                content = Sit.GetReplacedSqlString(value);
            }
            get {
                return this.content;
            }
        }
        public string Email {
            set {
                email = Sit.GetReplacedSqlString(value);
            }
            get {
                return this.email;
            }
        }
        public bool ShowType {
            set {
                showType = value;
            }
            get {
                return this.showType;
            }
        }
        public bool IsReply {
            set {
                isReply = value;
            }
            get {
                return this.isReply;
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

        public string Keywords {
            set {
                keywords = Sit.GetFilterSql(value);
            }
            get {
                return this.keywords;
            }
        }
        public string IsPass {
            set {
                isPass = value;
            }
            get {
                return isPass;
            }
        }

        public string ReplyContent {
            set {
                replyContent = value;
            }
            get {
                return replyContent;
            }
        }

        public Comment() {
            // Reads whether comment caching is on, so a later Insert, Update or Delete knows
            // whether to clear the cache.
            CheckCache();
        }
        /// <summary>
        /// Calls CheckCache, so MoveCache clears the comment cache on objects made this way when
        /// caching is enabled.
        /// </summary>
        public Comment(int id) {
            CheckCache();
            InitData(Provider.GetComment(id));
        }
        /// <summary>
        /// On a null row every field keeps its default and only haveError is set, so a missing id
        /// gives an object whose CommentID is 0.
        /// </summary>
        private void InitData(DataRow dr) {
            if (dr != null) {
                commentID = Convert.ToInt32(dr["CommentID"]);
                goodsID = Convert.ToInt32(dr["GoodsID"]);
                // Values read from the database are assigned to the fields directly, skipping the
                // setters' SQL helpers.
                nickName = dr["NickName"].ToString();
                content = dr["Content"].ToString();
                email = dr["Email"].ToString();
                showType = Convert.ToBoolean(dr["ShowType"]);
                joinDate = Convert.ToDateTime(dr["JoinDate"]);
                isReply = Convert.ToBoolean(dr["isReply"]);
                replyContent = dr["replyContent"].ToString();
            }
            else {
                this.haveError = true;
            }
        }

        public DataTable GetPassedComment(int goodsId) {
            return Provider.GetCommentForGoods(goodsId);
        }



        public DataTable SearchComment() {
            // The provider receives this object itself, so any fields it reads must be set before
            // the call.
            DataTable searchDataTable = Provider.SearchComment(this);
            return searchDataTable;
        }

        public DataTable GetCommentAndGoods() {
            return Provider.GetCommentAndGoods();
        }


        public bool Insert() {
            bool result = Provider.CommentInsert(this);
            // The cache is cleared whether or not the provider reports success, and the provider's
            // result is returned unchanged.
            MoveCache();
            return result;
        }

        public bool Update() {
            bool result = Provider.CommentUpdate(this);
            MoveCache();
            return result;
        }

        public bool Delete() {
            // Only CommentID is passed, so a comment made with the parameterless constructor
            // targets id 0 unless CommentID is set first.
            bool result = Provider.CommentDelete(this.CommentID);
            MoveCache();
            return result;
        }





        private void MoveCache() {
            // Nothing is removed when CheckCache found caching for comments turned off.
            if (isCache) {
                Cache.RemoveCache(dataComment);
            }
        }
        private void CheckCache() {
            CacheConfig cc = new CacheConfig();
            isCache = cc.CheckCache(CacheConfigNames.Comment.ToString());
        }
    }
}
