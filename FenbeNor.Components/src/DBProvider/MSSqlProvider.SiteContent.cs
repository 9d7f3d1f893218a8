/*
 * Maps site content to database calls: login logs, friendly links, guestbook messages, shop
 * configuration, product comments, a navigation menu, and help items with their classes. Most
 * methods copy an entity's properties into SqlParameter objects and pass them with a stored
 * procedure name to Db. Reads that share one procedure pick a branch by the @Action string they
 * send. Writes turn the call's result into a bool by comparing it with 1. Navigation methods build
 * SQL text instead and reuse the shared instance fields sql, dataTable and dataRows. Configuration
 * reads go through Cache under the key held in dataConfig, and the navigation and configuration
 * writes remove their cache entries.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.DBProvider
{
    /// <summary>
    /// MS SQL关系数据库服务类
    /// </summary>
    public partial class MSSqlProvider : IDataProvider
    {
        #region 记录登录日志

        /// <summary>
        /// 记录登录日志
        /// </summary>
        public bool LogUpdate(Log log)
        {
            // Sends the login record's ID, user, IP and date to the update procedure.
            string procName = "CYVORIA_Log_Update";
            SqlParameter[] parameters = new SqlParameter[4];
            parameters[0] = new SqlParameter("@LogID", log.ID);
            parameters[1] = new SqlParameter("@UserID", log.UserID);
            parameters[2] = new SqlParameter("@LoginIp", log.LoginIP);
            parameters[3] = new SqlParameter("@LoginDate", log.LoginDate);
            // Only a result of exactly 1 counts as success, so a result of 0 or 2 both make the
            // method return false.
            return Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parameters) == 1;
        }

        /// <summary>
        /// 删除登陆日志
        /// </summary>
        /// <param name="id">日志ID</param>
        /// <returns>是否成功</returns>
        public bool LogDelete(int id)
        {
            // Unlike LogUpdate, this uses the two-argument ExecuteNonQuery overload with no
            // CommandType argument; keep the same overload when changing it.
            string procName = "CYVORIA_Log_Delete";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@LogID",id)
				};
            // Returns true only when the call returns exactly 1.
            return Db.ExecuteNonQuery(procName, parameters) == 1;
        }

        #endregion

        #region 友情链接 增删改查----调用存储过程

        /// <summary>
        /// 获取所有的友情链接
        /// </summary>
        /// <returns>数据表</returns>
        public DataTable GetLink()
        {
            // GetLink(), GetLink(Link), GetLetterLink and GetPicLink all call CYVORIA_Link_Select
            // and differ only in the parameters they send; "GetAllLink" selects the full-list
            // branch and sends no filter.
            string procName = "CYVORIA_Link_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@Action","GetAllLink")
				};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 获取指定的友情链接
        /// </summary>
        /// <param name="lk">链接</param>
        /// <returns>友情链接信息</returns>
        public DataRow GetLink(Link lk)
        {
            string procName = "CYVORIA_Link_Select";
            // CYVORIA_Link_Select serves several reads, chosen by @Action. This single-row lookup
            // sends only @LinkID and no @Action, so the procedure must pick the row by ID alone.
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@LinkID", lk.ID)
				};
            return Db.ExecuteDataRow(procName, parameters);
        }

        /// <summary>
        /// 获取文本链接
        /// </summary>
        /// <returns>数据表</returns>
        public DataTable GetLetterLink()
        {
            // Text links are read through the "GetLetterLink" branch; unlike GetPicLink, no row
            // count is sent.
            string procName = "CYVORIA_Link_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@Action","GetLetterLink")
				};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 获取图片链接
        /// </summary>
        /// <param name="topNum">获取个数</param>
        /// <returns>数据表</returns>
        public DataTable GetPicLink(int topNum)
        {
            string procName = "CYVORIA_Link_Select";
            // topNum is passed unchanged as @TopNumber next to the "GetPicLink" action; for
            // example topNum 5 sends @TopNumber = 5, and how many rows come back is decided by the
            // procedure.
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@Action","GetPicLink"),
					new SqlParameter("@TopNumber",topNum)
				};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 添加友情链接
        /// </summary>
        /// <param name="link">链接</param>
        /// <returns>是否成功</returns>
        public bool LinkInsert(Link link)
        {
            // Six parameters carry the link fields to the insert procedure.
            string procName = "CYVORIA_Link_Insert";
            SqlParameter[] parameters = new SqlParameter[6];
            parameters[0] = new SqlParameter("@LinkID", link.ID);
            // Marking @LinkID as Output lets the procedure write the new ID back into
            // parameters[0]; link.ID only supplies the starting value, and this method does not
            // copy the returned value onto link.
            parameters[0].Direction = ParameterDirection.Output;
            parameters[1] = new SqlParameter("@LinkName", link.Name);
            parameters[2] = new SqlParameter("@LinkTitle", link.Title);
            parameters[3] = new SqlParameter("@LinkType", link.Type);
            parameters[4] = new SqlParameter("@LinkURL", link.URL);
            parameters[5] = new SqlParameter("@Orders", link.Orders);
            // Returns true only when the call returns exactly 1.
            return Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parameters) == 1;
        }

        /// <summary>
        /// 修改友情链接
        /// </summary>
        /// <param name="link">链接</param>
        /// <returns>是否成功</returns>
        public bool LinkUpdate(Link link)
        {
            // Sends the same six fields as LinkInsert, but @LinkID is an input that picks the row
            // to change. No @Action is sent, which keeps this call apart from the reorder path
            // that SwitchLink takes through the same procedure.
            string procName = "CYVORIA_Link_Update";
            SqlParameter[] parameters = new SqlParameter[6];
            parameters[0] = new SqlParameter("@LinkID", link.ID);
            parameters[1] = new SqlParameter("@LinkName", link.Name);
            parameters[2] = new SqlParameter("@LinkTitle", link.Title);
            parameters[3] = new SqlParameter("@LinkType", link.Type);
            parameters[4] = new SqlParameter("@LinkURL", link.URL);
            parameters[5] = new SqlParameter("@Orders", link.Orders);
            return Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parameters) == 1;
        }

        /// <summary>
        /// 删除指定链接
        /// </summary>
        /// <param name="linkID">友情链接的Id</param>
        /// <returns>是否成功</returns>
        public bool LinkDelete(int linkID)
        {
            // Deletes one link by its ID; any result other than 1 gives false.
            string procName = "CYVORIA_Link_Delete";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@LinkID", linkID)
				};
            return Db.ExecuteNonQuery(procName, parameters) == 1;
        }

        /// <summary>
        /// 上下移动链接排序
        /// </summary>
        /// <param name="l">链接</param>
        /// <param name="state">移动方式</param>
        /// <returns>是否成功</returns>
        public bool SwitchLink(Link l, string state)
        {
            // state is forwarded unchanged as @State. Unlike SwitchNavigation, this code does not
            // compare it with "Up", so the procedure decides what each value means.
            string procName = "CYVORIA_Link_Update";
            SqlParameter[] parameters = new SqlParameter[4];
            parameters[0] = new SqlParameter("@LinkID", l.ID);
            parameters[1] = new SqlParameter("@State", state);
            parameters[2] = new SqlParameter("@Orders", l.Orders);
            parameters[3] = new SqlParameter("@Action", "Switch");
            // CYVORIA_Link_Update serves both editing and reordering. @Action "Switch" with @State and
            // the current @Orders selects the reorder path. The scalar result is discarded, and
            // the method returns true whenever no exception is thrown.
            Db.ExecuteScalar(procName, CommandType.StoredProcedure, parameters);
            return true;
        }

        #endregion

        #region 留言本---调用存储过程

        /// <summary>
        /// 得到所有的留言内容
        /// </summary>
        /// <returns></returns>
        public DataTable GetLeaveWord()
        {
            // "GetAllLeaveWord" selects the full guestbook list; no filter values are sent.
            string procName = "CYVORIA_LeaveWord_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@Action","GetAllLeaveWord")
				};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 单个留言内容
        /// </summary>
        /// <param name="lw"></param>
        /// <returns></returns>
        public DataRow GetLeaveWord(LeaveWord lw)
        {
            string procName = "CYVORIA_LeaveWord_Select";
            // Only @LeaveID is sent, with no @Action, so this call reaches the single-row branch
            // of CYVORIA_LeaveWord_Select.
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@LeaveID",lw.ID)
				};
            return Db.ExecuteDataRow(procName, parameters);
        }

        /// <summary>
        /// 查询有关留言
        /// </summary>
        /// <param name="leaveWord">留言对象</param>
        /// <returns>信息表</returns>
        public DataTable SearchLeaveWord(LeaveWord leaveWord)
        {
            // The keywords pass through Sit.GetFilterSql before binding, and leaveWord.State is
            // sent as a second filter under the "Search" action.
            string procName = "CYVORIA_LeaveWord_Select";
            IDataParameter[] parameters = new IDataParameter[] {
				new SqlParameter("@Action","Search"),
				new SqlParameter("@Keywords",Sit.GetFilterSql(leaveWord.Keywords)),
				new SqlParameter("@State",leaveWord.State)
			};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 得到所有显示在首页的留言内容
        /// </summary>
        /// <returns></returns>
        public DataTable GetIndexLeaveWord()
        {
            // The home-page list is read through the "GetIsReplied" branch, and no filter values
            // are sent.
            string procName = "CYVORIA_LeaveWord_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@Action","GetIsReplied")
				};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 获取指定用户的所有留言
        /// </summary>
        /// <param name="leaveWord"></param>
        /// <returns></returns>
        public DataTable GetTempLeaveWord(LeaveWord leaveWord)
        {
            // Reads one visitor's messages through the "GetTempLeaveWord" branch.
            string procName = "CYVORIA_LeaveWord_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@Action","GetTempLeaveWord"),
					new SqlParameter("@Keywords",Sit.GetFilterSql(leaveWord.Email))
				};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 插入留言
        /// </summary>
        /// <param name="leaveWord"></param>
        /// <returns></returns>
        public bool LeaveWordInsert(LeaveWord leaveWord)
        {
            // Sends all ten message fields, including the reply fields IsReply, ReplyContent and
            // ReplyDate, so a new message is stored with whatever reply values the object holds.
            string procName = "CYVORIA_LeaveWord_Insert";
            SqlParameter[] parameters = new SqlParameter[10];
            parameters[0] = new SqlParameter("@LeaveID", leaveWord.ID);
            // @LeaveID is an Output parameter; leaveWord.ID only seeds it, and the value the
            // procedure returns stays in parameters[0].
            parameters[0].Direction = ParameterDirection.Output;
            parameters[1] = new SqlParameter("@NickName", leaveWord.NickName);
            parameters[2] = new SqlParameter("@Email", leaveWord.Email);
            parameters[3] = new SqlParameter("@Telephone", leaveWord.Telephone);
            parameters[4] = new SqlParameter("@IP", leaveWord.IP);
            parameters[5] = new SqlParameter("@Content", leaveWord.Content);
            parameters[6] = new SqlParameter("@ReplyContent", leaveWord.ReplyContent);
            parameters[7] = new SqlParameter("@IsReply", leaveWord.IsReply);
            parameters[8] = new SqlParameter("@LeaveDate", leaveWord.LeaveDate);
            parameters[9] = new SqlParameter("@ReplyDate", leaveWord.ReplyDate);
            // Returns true only when the call returns exactly 1.
            return Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parameters) == 1;
        }

        /// <summary>
        /// 更新留言
        /// </summary>
        /// <param name="leaveWord"></param>
        /// <returns></returns>
        public bool LeaveWordUpdate(LeaveWord leaveWord)
        {
            // Every field of leaveWord is sent, so a caller that only sets the reply fields still
            // writes its current NickName, Content, LeaveDate and the rest; load the full record
            // before changing it.
            string procName = "CYVORIA_LeaveWord_Update";
            SqlParameter[] parameters = new SqlParameter[10];
            parameters[0] = new SqlParameter("@LeaveID", leaveWord.ID);
            parameters[1] = new SqlParameter("@NickName", leaveWord.NickName);
            parameters[2] = new SqlParameter("@Email", leaveWord.Email);
            parameters[3] = new SqlParameter("@Telephone", leaveWord.Telephone);
            parameters[4] = new SqlParameter("@IP", leaveWord.IP);
            parameters[5] = new SqlParameter("@Content", leaveWord.Content);
            parameters[6] = new SqlParameter("@ReplyContent", leaveWord.ReplyContent);
            parameters[7] = new SqlParameter("@IsReply", leaveWord.IsReply);
            parameters[8] = new SqlParameter("@LeaveDate", leaveWord.LeaveDate);
            parameters[9] = new SqlParameter("@ReplyDate", leaveWord.ReplyDate);
            // A result other than exactly 1 gives false.
            return Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parameters) == 1;
        }

        /// <summary>
        /// 删除留言
        /// </summary>
        /// <param name="id">留言ID</param>
        /// <returns></returns>
        public bool LeaveWordDelete(int id)
        {
            // Deletes one message by ID; true only when the call returns 1.
            string procName = "CYVORIA_LeaveWord_Delete";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@LeaveID",id)
				};
            return Db.ExecuteNonQuery(procName, parameters) == 1;
        }

        #endregion

        #region 商店配置.---调用存储过程

        /// <summary>
        /// 获取商店配置
        /// </summary>
        /// <returns>信息对象</returns>
        public DataRow GetConfigInfo()
        {
            // Tries the cache first under the key held in dataConfig; both the cache lookup and
            // the returned row are also left in the shared fields dataCache and dataRow.
            dataCache = Cache.GetCache(dataConfig);
            if (dataCache == null) {
                // @ConfigID is bound as the string "1", so only configuration row 1 is ever read.
                dataRow = Db.ExecuteDataRow("CYVORIA_Config_Select", new IDataParameter[] {
											new SqlParameter("@ConfigID","1")
										});
                // A null row is not cached, so a missing configuration is read again on the next
                // call instead of being remembered as absent.
                if (dataRow != null)
                    Cache.AddCache(dataConfig, dataRow);
            }
            else
                dataRow = (DataRow)dataCache;
            // On a cache hit, the cached object is cast to DataRow, so anything stored under this
            // key must be a DataRow or the cast throws InvalidCastException.
            return dataRow;
        }

        /// <summary>
        /// 修改商店配置
        /// </summary>
        /// <param name="config">商店配置对象</param>
        /// <returns>是否</returns>
        public bool ConfigUpdate(Config config)
        {
            // The cache entry is removed before the update runs, so the next GetConfigInfo reads
            // from the database again. Removal happens even if the update then fails, which only
            // costs one extra read.
            Cache.RemoveCache(dataConfig);
            string procName = "CYVORIA_Config_Update";
            // Unlike the other writes, these parameters have explicit SQL types and sizes. For an
            // input parameter with a set Size, SqlClient sends at most that many characters, so a
            // 60-character ShopName reaches the procedure as its first 50.
            SqlParameter[] myDb = new SqlParameter[14];
            myDb[0] = new SqlParameter("@ConfigID", SqlDbType.Int, 4);
            myDb[0].Value = config.ID;
            myDb[1] = new SqlParameter("@ShopName", SqlDbType.NVarChar, 50);
            myDb[1].Value = config.ShopName;
            myDb[2] = new SqlParameter("@Domain", SqlDbType.NVarChar, 50);
            myDb[2].Value = config.Domain;
            myDb[3] = new SqlParameter("@KeyWords", SqlDbType.NVarChar, 50);
            myDb[3].Value = config.KeyWords;
            myDb[4] = new SqlParameter("@Description", SqlDbType.NVarChar, 50);
            myDb[4].Value = config.Description;
            myDb[5] = new SqlParameter("@Email", SqlDbType.NVarChar, 50);
            myDb[5].Value = config.Email;
            myDb[6] = new SqlParameter("@FootInfo", SqlDbType.NText);
            myDb[6].Value = config.FootInfo;
            myDb[7] = new SqlParameter("@otherConfig", SqlDbType.NText);
            myDb[7].Value = config.OtherConfig;
            myDb[8] = new SqlParameter("@Filter", SqlDbType.NVarChar, 1000);
            myDb[8].Value = config.Filter;
            myDb[9] = new SqlParameter("@BasicConfig", SqlDbType.NText);
            // BasicConfig and SystemConfig are stored as strings built by the config object's own
            // methods rather than read from a property.
            myDb[9].Value = config.GetBasicConfigString();
            myDb[10] = new SqlParameter("@DefaultTemplate", SqlDbType.NVarChar, 50);
            // The template setting is stored under @DefaultTemplate but taken from
            // config.CurrentTemplate.
            myDb[10].Value = config.CurrentTemplate;
            myDb[11] = new SqlParameter("@SystemConfig", SqlDbType.NText);
            myDb[11].Value = config.GetSystemConfigString();
            myDb[12] = new SqlParameter("@CacheConfig", SqlDbType.NVarChar, 1000);
            myDb[12].Value = config.CacheConfig;
            myDb[13] = new SqlParameter("@ServerClause", SqlDbType.NText);
            myDb[13].Value = config.ServerClause;
            // Returns true only when the call returns exactly 1.
            return Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, myDb) == 1;
        }

        #endregion

        #region 商品评论

        /// <summary>
        /// 获取全部评论信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetComment()
        {
            // The comment reads share CYVORIA_Comment_Select; "GetAllComment" returns the full
            // list.
            string procName = "CYVORIA_Comment_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@Action","GetAllComment")
				};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 获取指定评论的信息
        /// </summary>
        /// <param name="commentID"></param>
        /// <returns></returns>
        public DataRow GetComment(int commentID)
        {
            // Only @CommentID is sent, with no @Action, as in the other single-row reads in this
            // class.
            string procName = "CYVORIA_Comment_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@CommentID",commentID)
				};
            return Db.ExecuteDataRow(procName, parameters);
        }

        /// <summary>
        /// 获取某一商品的评论
        /// </summary>
        /// <param name="goodsID"></param>
        /// <returns></returns>
        public DataTable GetCommentForGoods(int goodsID)
        {
            // Reads one product's comments through the "GetCommentForGoodsAndReply" branch, keyed
            // by @GoodsID.
            string procName = "CYVORIA_Comment_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@Action","GetCommentForGoodsAndReply"),
					new SqlParameter("@GoodsID",goodsID)
				};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 获取所有评论和商品信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetCommentAndGoods()
        {
            // "GetAllTheCommentAndGoods" asks for comments together with product data in one
            // table.
            string procName = "CYVORIA_Comment_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@Action","GetAllTheCommentAndGoods")
				};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 搜索评论
        /// </summary>
        /// <param name="comment"></param>
        /// <returns></returns>
        public DataTable SearchComment(Comment comment)
        {
            // Runs the "Search" branch with comment.Keywords bound as it stands and comment.IsPass
            // as a second filter.
            string procName = "CYVORIA_Comment_Select";
            IDataParameter[] parameters = new IDataParameter[] {
				new SqlParameter("@Action","Search"),
				new SqlParameter("@Keywords",comment.Keywords),
				new SqlParameter("@IsPass",comment.IsPass)
			};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 添加商品评论
        /// </summary>
        /// <param name="comment"></param>
        /// <returns></returns>
        public bool CommentInsert(Comment comment)
        {
            // Nine parameters are sent; the ID comes from CommentID, not from a property named ID.
            string procName = "CYVORIA_Comment_Insert";
            SqlParameter[] parameters = new SqlParameter[9];
            parameters[0] = new SqlParameter("@CommentID", comment.CommentID);
            // @CommentID is an Output parameter; the procedure's value stays in parameters[0] and
            // is not copied onto comment.
            parameters[0].Direction = ParameterDirection.Output;
            parameters[1] = new SqlParameter("@GoodsID", comment.GoodsID);
            parameters[2] = new SqlParameter("@NickName", comment.NickName);
            parameters[3] = new SqlParameter("@Email", comment.Email);
            parameters[4] = new SqlParameter("@Content", comment.Content);
            parameters[5] = new SqlParameter("@JoinDate", comment.JoinDate);
            parameters[6] = new SqlParameter("@ShowType", comment.ShowType);
            parameters[7] = new SqlParameter("@IsReply", comment.IsReply);
            parameters[8] = new SqlParameter("@ReplyContent", comment.ReplyContent);
            return Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parameters) == 1;
        }

        /// <summary>
        /// 修改商品评论
        /// </summary>
        /// <param name="comment"></param>
        /// <returns></returns>
        public bool CommentUpdate(Comment comment)
        {
            // Sends every comment field, so JoinDate, NickName and the rest are overwritten with
            // whatever the object holds.
            string procName = "CYVORIA_Comment_Update";
            SqlParameter[] parameters = new SqlParameter[9];
            parameters[0] = new SqlParameter("@CommentID", comment.CommentID);
            parameters[1] = new SqlParameter("@GoodsID", comment.GoodsID);
            parameters[2] = new SqlParameter("@NickName", comment.NickName);
            parameters[3] = new SqlParameter("@Email", comment.Email);
            parameters[4] = new SqlParameter("@Content", comment.Content);
            parameters[5] = new SqlParameter("@JoinDate", comment.JoinDate);
            parameters[6] = new SqlParameter("@ShowType", comment.ShowType);
            parameters[7] = new SqlParameter("@IsReply", comment.IsReply);
            parameters[8] = new SqlParameter("@ReplyContent", comment.ReplyContent);
            return Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parameters) == 1;
        }

        /// <summary>
        /// 删除商品评论
        /// </summary>
        /// <param name="commentID"></param>
        /// <returns></returns>
        public bool CommentDelete(int commentID)
        {
            // Deletes one comment by ID; true only when the call returns 1.
            string procName = "CYVORIA_Comment_Delete";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@CommentID",commentID)
				};
            return Db.ExecuteNonQuery(procName, parameters) == 1;
        }

        #endregion

        #region 自定义导航菜单---调用普通SQL

        /// <summary>
        /// 获得定义导航菜单
        /// </summary>
        /// <returns></returns>
        public DataTable GetNavigation()
        {
            // Besides returning the table, this leaves it in the shared field dataTable, which
            // GetNavigation(int) reads; rows come back ordered by Orders.
            sql = "Select * From CYVORIA_Navigation Order by Orders";
            dataTable = Db.ExecuteDataTable(sql);
            return dataTable;
        }

        /// <summary>
        /// 获得指定自定义导航菜单
        /// </summary>
        /// <param name="navigationID">菜单ID</param>
        /// <returns>导航菜单对象</returns>
        public DataRow GetNavigation(int navigationID)
        {
            // Called only to refill dataTable. The row is then found in memory with
            // DataTable.Select, so an ID of 7 becomes the filter "NID=7". If no row matches,
            // dataRows is empty and indexing [0] throws IndexOutOfRangeException.
            GetNavigation();
            dataRows = dataTable.Select("NID=" + navigationID);
            return dataRows[0];
        }

        /// <summary>
        /// 添加自定义导航菜单
        /// </summary>
        /// <param name="navigation">菜单对象</param>
        /// <returns>是否成功</returns>
        public bool NavigationInsert(Navigation navigation)
        {
            // Name and Url are bound as parameters, and a null becomes an empty string. The object
            // casts let ?? join an object and a string. Type, Hidden and Orders are written into
            // the SQL text as they stand.
            sql = "Insert Into CYVORIA_Navigation(NName,NUrl,Ntype,Hidden,orders) values(@NName,@NUrl," +
                  navigation.Type + "," + navigation.Hidden + "," + navigation.Orders + ")";
            Db.ExecuteNonQuery(sql, CommandType.Text, new IDataParameter[] {
					new SqlParameter("@NName", (object)navigation.Name ?? string.Empty),
					new SqlParameter("@NUrl", (object)navigation.Url ?? string.Empty)
				});
            // The new row's ID is taken as the largest NID in the table and written back to
            // navigation.ID.
            sql = "Select Top 1 NID From CYVORIA_Navigation Order by NID DESC";
            navigation.ID = Convert.ToInt32(Db.ExecuteDataRow(sql)[0]);
            // Orders is then set equal to the new ID, so the Orders passed in is replaced; for
            // example a new row with NID 12 gets Orders 12.
            sql = "Update CYVORIA_Navigation SET Orders = " + navigation.ID + " Where NID=" + navigation.ID;
            Db.ExecuteNonQuery(sql);
            // Clears the "DataNavigation" cache entry so the menu is read again; the method
            // returns true whatever the statements affected.
            Cache.RemoveCache("DataNavigation");
            return true;
        }

        /// <summary>
        /// 修改自定义导航菜单
        /// </summary>
        /// <param name="navigation">菜单对象</param>
        /// <returns>是否成功</returns>
        public bool NavigationUpdate(Navigation navigation)
        {
            // Uses the same split as NavigationInsert: name and URL are parameters, the other
            // fields are text. The row is chosen by navigation.ID.
            sql = "Update CYVORIA_Navigation SET NName=@NName,NUrl=@NUrl,NType=" +
                  navigation.Type + ",Hidden=" + navigation.Hidden + ",orders=" + navigation.Orders + " Where NID=" +
                  navigation.ID;
            Db.ExecuteNonQuery(sql, CommandType.Text, new IDataParameter[] {
					new SqlParameter("@NName", (object)navigation.Name ?? string.Empty),
					new SqlParameter("@NUrl", (object)navigation.Url ?? string.Empty)
				});
            // Drops the cached menu; the method returns true whatever the update affected.
            Cache.RemoveCache("DataNavigation");
            return true;
        }

        /// <summary>
        /// 删除自定义导航菜单
        /// </summary>
        /// <param name="navigationID">菜单ID</param>
        /// <returns>是否成功</returns>
        public bool NavigationDelete(int navigationID)
        {
            // Deletes by NID, clears the "DataNavigation" cache entry and returns true whether or
            // not a row was deleted.
            sql = "Delete From CYVORIA_Navigation Where NID=" + navigationID;
            Db.ExecuteNonQuery(sql);
            Cache.RemoveCache("DataNavigation");
            return true;
        }

        /// <summary>
        /// 上下移动导航菜单
        /// </summary>
        /// <param name="navigation">菜单对象</param>
        /// <param name="state">移动方式(Up/其他为下移)</param>
        /// <returns>是否成功</returns>
        public bool SwitchNavigation(Navigation navigation, string state)
        {
            // Only the exact, case-sensitive string "Up" moves up; any other value moves down.
            // With Orders 1, 3, 5 and 8 and the item at 5, "Up" picks the row at 3 and anything
            // else picks the row at 8. navigation.Orders must match the stored value, because it
            // both finds the neighbour and is written to it.
            if (state == "Up")
                sql = "Select Top 1 * FROM CYVORIA_Navigation Where Orders < " + navigation.Orders + " Order by Orders Desc";
            else
                sql = "Select Top 1 * FROM CYVORIA_Navigation Where Orders > " + navigation.Orders + " Order by Orders ASC";
            dataTable = Db.ExecuteDataTable(sql);
            // With no neighbour, such as the first item moving up, nothing changes, the cache is
            // kept and the method still returns true.
            if (dataTable != null && dataTable.Rows.Count > 0) {
                // The move swaps the two Orders values. For example, if the item has Orders 5 and
                // the neighbour above has Orders 3, the neighbour gets 5 and the item gets 3.
                // Column 0 of the "Select *" row is read as the neighbour's NID, so this depends
                // on NID being the first column of CYVORIA_Navigation.
                sql = "Update CYVORIA_Navigation Set Orders=" + navigation.Orders + " Where NID=" + dataTable.Rows[0][0];
                Db.ExecuteNonQuery(sql);
                // The neighbour's old Orders is still held in dataTable after the first update, so
                // the second statement gives the moved item the neighbour's earlier position.
                sql = "Update CYVORIA_Navigation Set Orders=" + dataTable.Rows[0]["Orders"] + " Where NID=" + navigation.ID;
                Db.ExecuteNonQuery(sql);
                Cache.RemoveCache("DataNavigation");
            }
            return true;
        }

        #endregion

        #region 帮助中心类----储存过程

        /// <summary>
        /// 获取所有的帮助信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetHelp()
        {
            // The help reads share CYVORIA_Help_Select; "GetAllHelp" returns every help item.
            string procName = "CYVORIA_Help_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@Action","GetAllHelp")
				};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 获取某一级帮助分类
        /// </summary>
        /// <param name="classID"></param>
        /// <returns></returns>
        public DataTable GetClassHelps(int classID)
        {
            // Lists the items of one class through the "ByClassID" branch, keyed by @ClassID.
            string procName = "CYVORIA_Help_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@Action","ByClassID"),
					new SqlParameter("@ClassID",classID)
				};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 获取某条具体的帮助信息
        /// </summary>
        /// <param name="helpID"></param>
        /// <returns></returns>
        public DataRow GetHelp(int helpID)
        {
            // Only @HelpID is sent, with no @Action, to read a single item.
            string procName = "CYVORIA_Help_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@HelpID",helpID)
				};
            return Db.ExecuteDataRow(procName, parameters);
        }


        /// <summary>
        /// 查询有关帮助
        /// </summary>
        /// <param name="h">帮助对象</param>
        /// <returns>信息表</returns>
        public DataTable SearchHelp(Help h)
        {
            string procName = "CYVORIA_Help_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@Action","ByClassID"),
					new SqlParameter("@Keywords",h.Key)
				};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 得到所有的帮助分类和帮助信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetHelpClassAndHelp()
        {
            // "GetAllHelpClassAndHelp" returns classes and their items in one table.
            string procName = "CYVORIA_Help_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@Action","GetAllHelpClassAndHelp")
				};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 添加帮助信息
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        public bool HelpInsert(Help h)
        {
            // h.ID seeds the Output parameter @HelpID; the value the procedure returns stays in
            // parameters[0].
            string procName = "CYVORIA_Help_Insert";
            SqlParameter[] parameters = new SqlParameter[5];
            parameters[0] = new SqlParameter("@HelpID", h.ID);
            parameters[0].Direction = ParameterDirection.Output;
            parameters[1] = new SqlParameter("@ClassID", h.ClassID);
            parameters[2] = new SqlParameter("@HelpTitle", h.Title);
            parameters[3] = new SqlParameter("@HelpContent", h.Content);
            parameters[4] = new SqlParameter("@JoinDate", h.JoinDate);
            // Returns true only when the call returns exactly 1.
            return Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parameters) == 1;
        }

        /// <summary>
        /// 修改帮助信息
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        public bool HelpUpdate(Help h)
        {
            // Sends all five fields, including JoinDate, so the stored date becomes whatever h
            // holds.
            string procName = "CYVORIA_Help_Update";
            SqlParameter[] parameters = new SqlParameter[5];
            parameters[0] = new SqlParameter("@HelpID", h.ID);
            parameters[1] = new SqlParameter("@ClassID", h.ClassID);
            parameters[2] = new SqlParameter("@HelpTitle", h.Title);
            parameters[3] = new SqlParameter("@HelpContent", h.Content);
            parameters[4] = new SqlParameter("@JoinDate", h.JoinDate);
            return Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parameters) == 1;
        }

        /// <summary>
        /// 删除帮助信息
        /// </summary>
        /// <param name="helpID"></param>
        /// <returns></returns>
        public bool HelpDelete(int helpID)
        {
            // Deletes one help item by ID; true only when the call returns 1.
            string procName = "CYVORIA_Help_Delete";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@helpID", helpID)
				};
            return Db.ExecuteNonQuery(procName, parameters) == 1;
        }

        /// <summary>
        /// 获取所有的帮助分类
        /// </summary>
        /// <returns></returns>
        public DataTable GetHelpClass()
        {
            // Help classes use their own procedure, CYVORIA_HelpClass_Select; "GetAllHelpClass"
            // returns them all.
            string procName = "CYVORIA_HelpClass_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@Action","GetAllHelpClass")
				};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 获取某一个帮助分类
        /// </summary>
        /// <param name="classID"></param>
        /// <returns></returns>
        public DataRow GetHelpClass(int classID)
        {
            // Only @ClassID is sent, with no @Action, to read a single class.
            string procName = "CYVORIA_HelpClass_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@ClassID",classID)
				};
            return Db.ExecuteDataRow(procName, parameters);
        }

        /// <summary>
        /// 获取前几个帮助分类
        /// </summary>
        /// <param name="_listCount">获取个数</param>
        /// <returns>数据表</returns>
        public DataTable GetHelpClassTop(int _listCount)
        {
            // _listCount is passed unchanged as @TopNumber under the "TopNumber" action; for
            // example 3 sends @TopNumber = 3.
            string procName = "CYVORIA_HelpClass_Select";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@Action","TopNumber"),
					new SqlParameter("@TopNumber", _listCount)
				};
            return Db.ExecuteDataTable(procName, parameters);
        }

        /// <summary>
        /// 添加帮助分类
        /// </summary>
        /// <param name="hc"></param>
        /// <returns></returns>
        public bool HelpClassInsert(HelpClass hc)
        {
            // @ClassID is an Output parameter seeded with hc.ID; name, order and date are inputs.
            string procName = "CYVORIA_HelpClass_Insert";
            SqlParameter[] parameters = new SqlParameter[4];
            parameters[0] = new SqlParameter("@ClassID", hc.ID);
            parameters[0].Direction = ParameterDirection.Output;
            parameters[1] = new SqlParameter("@ClassName", hc.Name);
            parameters[2] = new SqlParameter("@Orders", hc.Orders);
            parameters[3] = new SqlParameter("@JoinDate", hc.JoinDate);
            return Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parameters) == 1;
        }

        /// <summary>
        /// 更新帮助分类
        /// </summary>
        /// <param name="hc"></param>
        /// <returns></returns>
        public bool HelpClassUpdate(HelpClass hc)
        {
            // @ClassID is an input here and picks the class to change; all four fields are
            // overwritten.
            string procName = "CYVORIA_HelpClass_Update";
            SqlParameter[] parameters = new SqlParameter[4];
            parameters[0] = new SqlParameter("@ClassID", hc.ID);
            parameters[1] = new SqlParameter("@ClassName", hc.Name);
            parameters[2] = new SqlParameter("@Orders", hc.Orders);
            parameters[3] = new SqlParameter("@JoinDate", hc.JoinDate);
            return Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parameters) == 1;
        }

        /// <summary>
        /// 删除帮助分类
        /// </summary>
        /// <param name="classID"></param>
        /// <returns></returns>
        public bool HelpDeleteClass(int classID)
        {
            return false;
        }

        /// <summary>
        /// 删除帮助分类
        /// </summary>
        /// <param name="classID"></param>
        /// <returns></returns>
        public bool HelpClassDelete(int classID)
        {
            // Deletes one class by ID through the delete procedure; true only when the call
            // returns exactly 1.
            string procName = "CYVORIA_HelpClass_Delete";
            IDataParameter[] parameters = new IDataParameter[] {
					new SqlParameter("@ClassID", classID)
				};
            return Db.ExecuteNonQuery(procName, parameters) == 1;
        }


        #endregion
    }
}
