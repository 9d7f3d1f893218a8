/*
 * Maps the shop's business objects (articles, goods extended attributes, user habits, user groups
 * and user details) onto calls through Db, and also runs plain SQL for shop counts and schema
 * changes. Most writes follow one pattern: build a SqlParameter array from the object's
 * properties, mark the first (ID) parameter as Output on inserts, and run the procedure with
 * CommandType.StoredProcedure. Reads return a DataRow, DataTable or PageDataSource straight from
 * Db. One select procedure often serves several queries, chosen by an @Action value. The schema
 * methods build statement text in the shared sql member, and CreateTable gets its column types
 * from GetColumnType.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.UserHabits;

namespace FenbeNor.Components.DBProvider
{
    /// <summary>
    /// 用于操作sql server的数据类型
    /// </summary>
    public partial class MSSqlProvider : IDataProvider
    {
        #region 文章管理
        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="ar">文章实例</param>
        /// <returns></returns>
        public bool ArticleInsert(Business.Article ar)
        {
            // @ArticleID is placed first so that paras[0] can be switched to an output parameter
            // below; the other nine values are plain inputs taken from ar.
            string proc = "CYVORIA_Article_Insert";
            SqlParameter[] paras ={
                                   new SqlParameter("@ArticleID",ar.ID),
                                   new SqlParameter("@ParentID",ar.ParentID),
                                    new SqlParameter("@Title",ar.Title),
                                    new SqlParameter("@KeyWord",ar.Keyword),
                                    new SqlParameter("@Description",ar.Description),
                                   new SqlParameter("@Content",ar.Content),
                                   new SqlParameter("@Orders",ar.Orders),
                                   new SqlParameter("@IsTop",ar.IsTop),
                                   new SqlParameter("@JoinDate",ar.JoinDate),
                                   new SqlParameter("@BrowseTime",ar.BrowseTime)

                                  };

            // Unlike UserGroupInsert, this method never reads paras[0].Value after the call, so
            // ar.ID keeps whatever value it had before the insert.
            paras[0].Direction = ParameterDirection.Output;
            // The result is true whenever this call returns. Rows affected are not checked, so any
            // failure has to come back as an exception from Db.
            Db.ExecuteNonQuery(proc, CommandType.StoredProcedure, paras);
            return true;

        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>

        public bool ArticleUpdate(Business.Article ar)
        {
            string proc = "CYVORIA_Article_Update";
            // Same ten parameters in the same order as ArticleInsert. Here @ArticleID stays an
            // ordinary input and carries the existing ID.
            SqlParameter[] paras ={
                                  new SqlParameter("@ArticleID",ar.ID),
                                   new SqlParameter("@ParentID",ar.ParentID),
                                  new SqlParameter("@Title",ar.Title),
                                    new SqlParameter("@KeyWord",ar.Keyword),
                                    new SqlParameter("@Description",ar.Description),
                                  new SqlParameter("@Content",ar.Content),
                                  new SqlParameter("@Orders",ar.Orders),
                                  new SqlParameter("@IsTop",ar.IsTop),
                                  new SqlParameter("@JoinDate",ar.JoinDate),
                                  new SqlParameter("@BrowseTime",ar.BrowseTime)
                                  };

            Db.ExecuteNonQuery(proc, CommandType.StoredProcedure, paras);
            return true;
        }
        /// <summary>
        /// 删除文章
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public bool ArticleDelete(Business.Article ar)
        {
            // Called with just the procedure name and one parameter, with no CommandType argument.
            // This is the same call form the single-query reads in this file use.
            Db.ExecuteNonQuery("CYVORIA_Article_Delete", new SqlParameter("@ArticleID", ar.ID)
           );
            return true;
        }
        /// <summary>
        /// 获取文章列表
        /// </summary>
        /// <param name="title">title</param>
        /// <param name="classIDStr">The class IDStr.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="currentPage">当前页</param>
        /// <returns></returns>
        public PageDataSource GetArticles(string title, string classIDStr, int pageSize, int currentPage)
        {
            // "Search" selects the listing branch of the shared article select procedure. Both
            // text filters go through Sit.GetFilterSql before they are bound. The page size goes
            // in as @TopNumber and the page number as @CurrentPage.
            DataSet ds = Db.ExecuteDataSet("CYVORIA_Article_Select",
                new SqlParameter("@Action", "Search"),
                new SqlParameter("@classIDStr", Sit.GetFilterSql(classIDStr)),
                new SqlParameter("@Title", Sit.GetFilterSql(title)),
                new SqlParameter("@CurrentPage", currentPage),
                new SqlParameter("@TopNumber", pageSize)

                );
            // The whole DataSet is handed to PageDataSource, which takes care of splitting it into
            // the page rows and anything else the procedure returns.
            return new PageDataSource(ds);
        }

        /// <summary>
        /// 获取单篇文章
        /// </summary>
        /// <param name="articleID">文章ID</param>
        /// <returns></returns>
        public DataRow GetArticle(int articleID)
        {
            // Same procedure as GetArticles but with no @Action. Only the ID is sent, and the
            // first row of the result is returned.
            return Db.ExecuteDataRow("CYVORIA_Article_Select",
                new SqlParameter("@ArticleID", articleID));
        }



        /// <summary>
        ///  转换文章状态
        /// </summary>
        /// <param name="ar">ar.</param>
        public void SwitchArticle(Business.Article ar)
        {

            // Reuses the full update procedure, but with @Action "Switch" and only four
            // parameters. The state value comes from ar.CompositorType, and Orders is sent along
            // with it.
            string proc = "CYVORIA_Article_Update";
            SqlParameter[] paras ={
                                  new SqlParameter("@ArticleID",ar.ID),
                                   new SqlParameter("@State",ar.CompositorType),
                                  new SqlParameter("@Orders",ar.Orders),
                                  new SqlParameter("@Action","Switch")
                                  };

            Db.ExecuteNonQuery(proc, CommandType.StoredProcedure, paras);
        }
        #endregion

        #region 店铺管理
        /// <summary>
        /// 统计店铺信息
        /// </summary>
        /// <returns></returns>
        public int[] GetShopInfo()
        {
            // The array has a fixed layout that callers read by index: 0 pending orders, 1
            // unanswered messages, 2 comments awaiting review, 3 stock alert count, 4 total goods.
            int[] values = new int[5];
            //等待处理的订单
            sql = "Select Count(OrderFormID) From Cyvoria_OrderForm Where state = 1";
            // COUNT returns an int, so the boxed scalar unboxes directly with a cast. An aggregate
            // with no WHERE matches still yields 0, not null.
            values[0] = (int)Db.ExecuteScalar(sql);
            //等待回复的留言
            sql = "Select Count(leaveID) From Cyvoria_LeaveWord Where IsReply = 0";
            values[1] = (int)Db.ExecuteScalar(sql);
            //等待审核的评论
            sql = "Select Count(commentid) From Cyvoria_comment Where ShowType = 0";
            values[2] = (int)Db.ExecuteScalar(sql);
            //货品库存报警量
            values[3] = Business.Goods.GetGoodsAlertCount();
            //货品总数量
            values[4] = Business.Goods.GetGoodsCount();

            // Indexes 3 and 4 come from static Goods methods, not from SQL in this method, so they
            // follow whatever those methods count.
            return values;
        }
        #endregion

        #region 数据库操作
        /// <summary>
        ///  检测是否含有某个表
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        public bool CheckHaveTable(string tableName)
        {
            // Existence is tested by running a count against the table and discarding the result.
            // Any exception at all, not only a missing table, turns the answer into false.
            bool b = true;
            // The table name goes into the text as given. The shared sql member is overwritten
            // here, as it is in every method that uses it.
            sql = "Select Count(*) From " + tableName;
            try
            {
                Db.ExecuteNonQuery(sql);
            }
            catch
            {
                b = false;
            }
            return b;
        }

        /// <summary>
        /// 建表
        /// </summary>
        /// <param name="dt">datatable</param>
        /// <param name="idName">id列名</param>
        /// <returns></returns>
        public bool CreateTable(DataTable dt, string idName, string[] typeName)
        {
            // Only an empty name is rejected, and the check happens before any SQL is built.
            if (dt.TableName == "")
            {
                throw new Exception("建表时未指定表名.");
            }
            bool b = true;
            // The id column always comes first, and the opening text ends without a comma, so
            // every later column is prefixed with one. For table "T", idName "ID" and columns Name
            // (string) and Price (decimal), the finished text is "Create Table T( ID int identity(1,1),Name
            // varchar(max),Price FLOAT)".
            sql = "Create Table " + dt.TableName + "( "
                + idName + " int identity(1,1)";
            // i walks typeName in step with the column order. Entry k of typeName overrides the
            // inferred type of column k.
            int i = 0;
            string type;
            foreach (DataColumn dc in dt.Columns)
            {
                type = null;
                // A typeName shorter than the column list covers only the leading columns. For
                // example, with {"nvarchar(50)"} and columns Name and Price, Name becomes
                // nvarchar(50) and Price is inferred as FLOAT.
                if (typeName != null && typeName.Length >= (i + 1))
                {
                    type = typeName[i];
                }
                // If GetColumnType finds no mapping for the column (for instance a byte[] column),
                // it returns an empty string. The column then appears in the statement with no
                // type after its name.
                sql += "," + dc.ColumnName + " " + GetColumnType(dc, type);
                i++;
            }
            // The closing parenthesis is added only after every column, so an empty Columns
            // collection still gives a valid single-column statement containing just the identity
            // column.
            sql += ")";
            try
            {
                Db.ExecuteNonQuery(sql);
            }
            catch
            {
                // Outside debug mode a failed statement is swallowed and the method returns false.
                b = false;
                if (Sit.IsDebug)
                {
                    // A bare throw rethrows the original exception with its stack trace intact, so
                    // debug runs see the real SQL error.
                    throw;
                }
            }
            return b;
        }

        /// <summary>
        /// Passing null for typeName makes every column's type inferred from its DataType.
        /// </summary>
        public bool CreateTable(DataTable dt, string idName)
        {
            return CreateTable(dt, idName, null);
        }
        /// <summary>
        ///  修改表列
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool AlterTable(string tableName, string columnName, string type)
        {
            // Unlike the other schema methods, there is no try/catch here. A failure propagates to
            // the caller, so true is only returned after the statement has run.
            sql = "Alter Table " + tableName + " alter Column " + columnName + " " + type;

            Db.ExecuteNonQuery(sql);
            bool b = true;
            return b;
        }
        /// <summary>
        /// 添加表列
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool AddColumnToTable(string tableName, string columnName, string type)
        {
            bool b = true;
            // type is inserted verbatim, so it must be a complete SQL Server type text such as
            // "int" or "nvarchar(100)".
            sql = "Alter Table " + tableName + " add " + columnName + " " + type;
            try
            {
                Db.ExecuteNonQuery(sql);
            }
            catch
            {
                b = false;
            }
            return b;
        }
        /// <summary>
        /// 从表中删除列
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool DropColumnFromTable(string tableName, string columnName, string type)
        {

            bool b = true;
            // The type parameter is accepted but plays no part in the statement. Only the table
            // and column names are used.
            sql = "Alter Table " + tableName + " drop " + columnName;
            try
            {
                Db.ExecuteNonQuery(sql);
            }
            catch
            {
                b = false;
            }
            return b;
        }
        /// <summary>
        /// 删除表
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public bool DropTable(string tableName)
        {
            bool b = true;
            // As with the other helpers, any exception from Db, including a missing table, is
            // reported as false rather than thrown.
            sql = "drop table " + tableName;
            try
            {
                Db.ExecuteNonQuery(sql);
            }
            catch
            {
                b = false;
            }
            return b;
        }

        /// <summary>
        /// 返回字类类型描述
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="typeName"></param>
        /// <returns></returns>
        protected string GetColumnType(DataColumn dc, string typeName)
        {
            // Starting from an empty string means a DataType that matches none of the checks below
            // comes back as "".
            string type = "";
            // Any non-null typeName, even an empty one, is used as is and skips inference
            // entirely.
            if (typeName == null)
            {
                if (dc.DataType == typeof(string))
                {
                    type = "varchar(max)";
                }
                // int and long both map to "integer", so long values larger than a 32-bit integer
                // have no wider column type here.
                if (dc.DataType == typeof(int) || dc.DataType == typeof(long))
                {
                    type = "integer";
                }
                // float, double and decimal all map to "FLOAT". A decimal column therefore becomes
                // a floating-point column, not an exact one.
                if (dc.DataType == typeof(float) || dc.DataType == typeof(double) || dc.DataType == typeof(decimal))
                {
                    type = "FLOAT";
                }
                if (dc.DataType == typeof(DateTime))
                {
                    type = "dateTime";
                }
                // The checks are separate ifs rather than else-ifs, but a column has exactly one
                // DataType, so at most one of them assigns.
                if (dc.DataType == typeof(bool))
                {
                    type = "BIT";
                }
            }
            else
            {
                type = typeName;
            }
            return type;
        }
        protected string GetColumnType(DataColumn dc)
        {
            // Convenience form that always infers the type from the column.
            return GetColumnType(dc, null);
        }
        #endregion

        #region 货品扩展属性
        /// <summary>
        /// 通过扩展属性名获取扩展属性
        /// </summary>
        /// <param name="name">扩展属性名</param>
        /// <returns>扩展属性</returns>
        public DataRow GetGoodsExtend(string name)
        {
            // "ByName" selects the lookup by display name. The int overload below sends only @EID.
            DataRow result = Db.ExecuteDataRow("CYVORIA_GoodsExtendExplan_Select",
                new SqlParameter("@Action", "ByName"),
                new SqlParameter("@Name", name));

            return result;
        }

        /// <summary>
        /// 通过扩展属性ID获取扩展属性
        /// </summary>
        /// <param name="id">扩展属性ID</param>
        /// <returns>扩展属性</returns>
        public DataRow GetGoodsExtend(int id)
        {
            // No @Action is sent, so the ID alone distinguishes this call from the ByName lookup.
            DataRow result = Db.ExecuteDataRow("CYVORIA_GoodsExtendExplan_Select",
               new SqlParameter("@EID", id)
               );
            return result;
        }

        /// <summary>
        /// 货品扩展属性的插入方法
        /// </summary>
        /// <param name="goodsExtend">扩展属性实例</param>
        /// <returns>无返回值</returns>
        public void GoodsExtendInsert(GoodsExtend goodsExtend)
        {
            // ValueMode and ValueType are cast to int so that they are bound as integer values
            // rather than as enum objects.
            SqlParameter[] parameters ={
                                   new SqlParameter("@EID",goodsExtend.ID),
                                   new SqlParameter("@FieldName",goodsExtend.FieldName),
                                   new SqlParameter("@Name",goodsExtend.Name),
                                   new SqlParameter("@Backup",goodsExtend.Backup),
                                   new SqlParameter("@ValueMode",(int)goodsExtend.ValueMode),
                                   new SqlParameter("@Values",goodsExtend.Values),
                                   new SqlParameter("@ValueType",(int)goodsExtend.ValueType),
                                   new SqlParameter("@DefaultValue",goodsExtend.DefaultValue),
                                   new SqlParameter("@searchEnabled",goodsExtend.SearchEnabled),
                                   new SqlParameter("@textBoxLine",goodsExtend.TextBoxLine),
                                   new SqlParameter("@Orders",goodsExtend.Orders),
                                   new SqlParameter("@GoodsClassIDs",goodsExtend.GoodsClassIdStr),
                                   new SqlParameter("@IsUserOperate",goodsExtend.IsUserOperate)
                                  };
            // @EID is first so it can be marked as output. As with ArticleInsert, its value is not
            // copied back to goodsExtend afterwards.
            parameters[0].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery("CYVORIA_GoodsExtendExplan_Insert", CommandType.StoredProcedure, parameters);
        }

        /// <summary>
        /// 转换扩展属性状态
        /// </summary>
        /// <param name="goodsExtend">扩展属性实例</param>
        /// <param name="state">要转换成的状态</param>
        /// <returns>转换成功返回true，失败返回false</returns>
        public bool SwitchGoodsExtend(GoodsExtend goodsExtend, string state)
        {

            string proc = "CYVORIA_GoodsExtendExplan_Update";
            // The state text is sent exactly as the caller passes it. The method reports true
            // whenever the call returns.
            SqlParameter[] paras ={
                                   new SqlParameter("@EID",goodsExtend.ID),
                                   new SqlParameter("@State",state),
                                   new SqlParameter("@Orders",goodsExtend.Orders),
                                   new SqlParameter("@Action","Switch")
                                  };

            Db.ExecuteNonQuery(proc, CommandType.StoredProcedure, paras);
            return true;
        }

        /// <summary>
        /// 货品扩展属性的更新方法
        /// </summary>
        /// <param name="goodsExtend">扩展属性实例</param>
        /// <returns>无返回值</returns>
        public void GoodsExtendUpdate(GoodsExtend goodsExtend)
        {
            string proc = "CYVORIA_GoodsExtendExplan_Update";
            // Same thirteen parameters as GoodsExtendInsert, with @EID left as an input that
            // identifies the existing attribute.
            SqlParameter[] paras ={
                                   new SqlParameter("@EID",goodsExtend.ID),
                                   new SqlParameter("@FieldName",goodsExtend.FieldName),
                                   new SqlParameter("@Name",goodsExtend.Name),
                                   new SqlParameter("@Backup",goodsExtend.Backup),
                                   new SqlParameter("@ValueMode",(int)goodsExtend.ValueMode),
                                   new SqlParameter("@Values",goodsExtend.Values),
                                   new SqlParameter("@ValueType",(int)goodsExtend.ValueType),
                                   new SqlParameter("@DefaultValue",goodsExtend.DefaultValue),
                                   new SqlParameter("@searchEnabled",goodsExtend.SearchEnabled),
                                   new SqlParameter("@textBoxLine",goodsExtend.TextBoxLine),
                                   new SqlParameter("@Orders",goodsExtend.Orders),
                                   new SqlParameter("@GoodsClassIDs",goodsExtend.GoodsClassIdStr),
                                   new SqlParameter("@IsUserOperate",goodsExtend.IsUserOperate)
                                  };
            Db.ExecuteNonQuery(proc, CommandType.StoredProcedure, paras);
        }
        /// <summary>
        /// 货品扩展属性的删除方法
        /// </summary>
        /// <param name="goodsExtend">扩展属性实例</param>
        /// <returns>无返回值</returns>
        public void GoodsExtendDelete(GoodsExtend goodsExtend)
        {
            // Only the ID is sent. Nothing else from goodsExtend is used.
            Db.ExecuteNonQuery("CYVORIA_GoodsExtendExplan_Delete",
                new SqlParameter("@EID", goodsExtend.ID)
                );

        }

        /// <summary>
        /// 获取所有扩展属性
        /// </summary>
        /// <returns>货品扩展属性集合</returns>
        public DataTable GetAllExtend()
        {
            // "GetAllExplan" and "GetSearchEnabledExtend" (below) are two branches of the same
            // select procedure.
            DataTable result = Db.ExecuteDataTable("CYVORIA_GoodsExtendExplan_Select",
                new SqlParameter("@Action", "GetAllExplan")
                );
            return result;
        }

        /// <summary>
        /// 获取高级搜索属性
        /// </summary>
        /// <returns>货品扩展属性集合</returns>
        public DataTable GetSearchEnabledExtend()
        {
            DataTable result = Db.ExecuteDataTable("CYVORIA_GoodsExtendExplan_Select",
               new SqlParameter("@Action", "GetSearchEnabledExtend")
               );

            return result;
        }
        #endregion

        #region 供货商管理
        /// <summary>
        /// Returns the totals for one supplier via the "GetCarrierTotal" branch.
        /// </summary>
        public DataTable GetCarrierTotal(int _feederID)
        {
            DataTable carrierTable = Db.ExecuteDataTable("CYVORIA_GoodsProvider_Select",
                new SqlParameter("@Action", "GetCarrierTotal"),
                new SqlParameter("@FeederID", _feederID)
                );

            return carrierTable;
        }

        public bool SetCarrierOrderForm(int _feederID)
        {
            // @RequestTime is bound as text produced by DateTime.Now.ToString(), so its format
            // follows the current culture rather than being a DateTime value.
            Db.ExecuteNonQuery("CYVORIA_GoodsProvider_Update",
                new SqlParameter("@Action", "UpdateOrderFormDetail"),
                new SqlParameter("@RequestTime", DateTime.Now.ToString()),
                new SqlParameter("@ID", _feederID)
                );
            return true;
        }

        public DataTable GetCarrierHistory(int _feederID, string startTime, string endTime)
        {
            // A SqlParameter whose Value is null is not sent at all. Swapping null for an empty
            // string guarantees both time parameters reach the procedure.
            if (startTime == null)
            {
                startTime = "";
            }

            if (endTime == null)
            {
                endTime = "";
            }

            DataTable carrierHistory = Db.ExecuteDataTable("CYVORIA_GoodsProvider_Select",
                new SqlParameter("@Action", "GetCarrierHistory"),
                new SqlParameter("@feederID", _feederID),
                new SqlParameter("@StartTime", startTime),
                new SqlParameter("@EndTime", endTime)
            );

            return carrierHistory;
        }
        /// <summary>
        ///  查看
        /// </summary>
        /// <param name="_feederID"></param>
        /// <param name="carrierTime"></param>
        /// <returns></returns>
        public DataTable GetCarrierHistoryDetail(int _feederID, DateTime carrierTime)
        {

            // carrierTime is sent as culture-formatted text from ToString(), not as a DateTime
            // parameter.
            DataTable carrierHistory = Db.ExecuteDataTable("CYVORIA_GoodsProvider_Select",
                new SqlParameter("@Action", "GetCarrierTotal"),
                new SqlParameter("@FeederID", _feederID),
                new SqlParameter("@StartTime", carrierTime.ToString())
            );

            return carrierHistory;
        }
        #endregion

        #region 用户习惯
        /// <summary>
        /// 通过用户习惯ID获取用户习惯实例
        /// </summary>
        /// <param name="id">用户习惯ID</param>
        /// <returns>用户习惯</returns>
        public DataRow GetUserHabit(int id)
        {
            // Fetches the row by its ID alone. No @Action is involved.
            DataRow userHabit = Db.ExecuteDataRow("CYVORIA_UserHabit_Select",
                new SqlParameter("@ID", id)
                );

            return userHabit;
        }

        /// <summary>
        /// 插入用户习惯
        /// </summary>
        /// <param name="uh"></param>
        public void UserHabitInsert(UserHabit uh)
        {

            string proc = "CYVORIA_UserHabit_Insert";
            // Only the ID and LastCommData are stored. @ID is first so it can become the output
            // parameter.
            SqlParameter[] paras ={
                                   new SqlParameter("@ID",uh.ID),
                                   new SqlParameter("@LastCommData",uh.LastCommData)
                                  };

            paras[0].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery(proc, CommandType.StoredProcedure, paras);
        }
        /// <summary>
        /// 更行用户习惯
        /// </summary>
        /// <param name="uh"></param>
        public void UserHabitUpdate(UserHabit uh)
        {
            string proc = "CYVORIA_UserHabit_Update";
            // Same two parameters as the insert, with @ID as a plain input.
            SqlParameter[] paras ={
                                    new SqlParameter("@ID",uh.ID),
                                   new SqlParameter("@LastCommData",uh.LastCommData)
                              };

            Db.ExecuteNonQuery(proc, CommandType.StoredProcedure, paras);
        }
        /// <summary>
        /// 删除用户习惯
        /// </summary>
        /// <param name="uh"></param>
        public void UserHabitDelete(UserHabit uh)
        {

            Db.ExecuteNonQuery("CYVORIA_UserHabit_Update",
               new SqlParameter("@ID", uh.ID)
               );
        }
        #endregion

        #region 用户组
        /// <summary>
        /// 根据id获取用户组
        /// </summary>
        /// <param name="groupID">用户组id</param>
        /// <returns>用户组实例</returns>
        public DataRow InitUserGroup(int groupID)
        {
            // Lookup by ID sends no @Action, while the name overload below selects "ByGroupName".
            DataRow group = Db.ExecuteDataRow("CYVORIA_UserGroup_Select",
                new SqlParameter("@GroupID", groupID)
                );
            return group;
        }

        /// <summary>
        /// 根据组名获取用户组
        /// </summary>
        /// <param name="groupName">组名</param>
        /// <returns>用户组实例</returns>
        public DataRow InitUserGroup(string groupName)
        {
            DataRow group = Db.ExecuteDataRow("CYVORIA_UserGroup_Select",
                new SqlParameter("@Action", "ByGroupName"),
                new SqlParameter("@GroupName", groupName)
                );

            return group;
        }

        /// <summary>
        /// 添加用户组
        /// </summary>
        /// <param name="group">用户组实例</param>
        /// <returns>bool命令执行结果</returns>
        public bool UserGroupInsert(UserGroup group)
        {

            string proc = "CYVORIA_UserGroup_Insert";
            // @GroupAuthor is always sent as an empty string. group.Setting must be non-null,
            // because SettingStr is read while this array is built, before any database call.
            SqlParameter[] paras ={
                                   new SqlParameter("@GroupID",group.ID),
                                   new SqlParameter("@GroupName",group.Name),
                                   new SqlParameter("@GroupInfo",group.Description),
                                   new SqlParameter("@GroupAuthor",""),
                                   new SqlParameter("@GroupSetting",group.Setting.SettingStr),
                                  new SqlParameter("@GroupJifenLimit",group.JifenLimit),
                                  new SqlParameter("@ShoppingMoney",group.ShoppingMoney)
                                  };

            // @GroupID is switched to output so the procedure can report the new group's ID.
            paras[0].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery(proc, CommandType.StoredProcedure, paras);
            // The new ID is copied back into group, so the caller can use it right away.
            // Convert.ToInt32 throws if the output came back as DBNull.
            group.ID = Convert.ToInt32(paras[0].Value);
            return true;
        }

        /// <summary>
        /// 更新用户组信息
        /// </summary>
        /// <param name="group">用户组实例</param>
        /// <returns>bool命令执行结果</returns>
        public bool UserGroupUpdate(UserGroup group)
        {
            string proc = "CYVORIA_UserGroup_Update";
            // Same seven parameters as the insert. @GroupAuthor is again an empty string, and
            // @GroupID is an input.
            SqlParameter[] paras ={
                                  new SqlParameter("@GroupID",group.ID),
                                  new SqlParameter("@GroupName",group.Name),
                                   new SqlParameter("@GroupInfo",group.Description),
                                   new SqlParameter("@GroupAuthor",""),
                                   new SqlParameter("@GroupSetting",group.Setting.SettingStr),
                                     new SqlParameter("@GroupJifenLimit",group.JifenLimit),
                               new SqlParameter("@ShoppingMoney",group.ShoppingMoney)
                                  };

            Db.ExecuteNonQuery(proc, CommandType.StoredProcedure, paras);
            return true;
        }
        /// <summary>
        /// 删除用户组
        /// </summary>
        /// <param name="id">用户组ID</param>
        /// <returns>bool命令执行结果</returns>
        public bool DeleteUserGroup(int id)
        {
            // Unlike the other deletes in this file, this call passes CommandType.StoredProcedure
            // explicitly.
            Db.ExecuteNonQuery("CYVORIA_UserGroup_Delete",
                   CommandType.StoredProcedure,
                   new SqlParameter("GroupID", id));
            return true;
        }
        /// <summary>
        /// 获取某用户组下的用户数量
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        public int GetUsersCount(int groupID)
        {
            // Convert.ToInt32 accepts any numeric scalar type and turns a null result into 0.
            int count = Convert.ToInt32(Db.ExecuteScalar("CYVORIA_UserGroup_Select",
                new SqlParameter("@Action", "GetUserCountForGroup"),
                new SqlParameter("@GroupName", groupID)
                ));

            return count;
        }

        /// <summary>
        /// 枚举出店铺所有用户组
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllUserGroups()
        {
            // The "GetAllUserGroup" branch returns every group as one table.
            DataTable groups = Db.ExecuteDataTable("CYVORIA_UserGroup_Select",
                new SqlParameter("@Action", "GetAllUserGroup")
            );

            return groups;
        }

        /// <summary>
        /// 获取某个组下的所有用户
        /// </summary>
        /// <param name="group">选中的用户组</param>
        /// <returns></returns>
        public DataTable GetGroupMembers(UserGroup group)
        {
            // Only group.ID is used from the passed group.
            DataTable users = Db.ExecuteDataTable("CYVORIA_UserGroup_Select",
                new SqlParameter("@Action", "GetUserForStatistics"),
                new SqlParameter("@GroupID", group.ID)
                );
            return users;
        }
        #endregion

        #region 用户详细
        /// <summary>
        /// 通过用户ID获取用户详细
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>用户详细</returns>
        public DataRow GetUserDetail(int userID)
        {
            // "ByUserID" and "ByEmail" (below) are the two lookup branches of the detail select
            // procedure.
            DataRow userDetail = Db.ExecuteDataRow("CYVORIA_UserDetail_Select",
                new SqlParameter("@Action", "ByUserID"),
                new SqlParameter("@UserID", userID)
                );

            return userDetail;
        }

        /// <summary>
        /// 通过Email获取用户详细
        /// </summary>
        /// <param name="email">email地址</param>
        /// <returns>用户详细</returns>
        public DataRow GetUserDetail(string email)
        {
            DataRow userDetail = Db.ExecuteDataRow("CYVORIA_UserDetail_Select",
               new SqlParameter("@Action", "ByEmail"),
               new SqlParameter("@Email", email)
               );

            return userDetail;
        }

        /// <summary>
        /// 添加用户详细
        /// </summary>
        /// <param name="ud">用户详细实例</param>
        /// <returns></returns>
        public bool UserDetailInsert(UserDetail ud)
        {
            string proc = "CYVORIA_UserDetail_Insert";
            // Sixteen parameters in a fixed order, with @ID first so it can become the output. The
            // same order is repeated in UserDetailUpdate.
            SqlParameter[] paras ={
                                   new SqlParameter("@ID",ud.ID),
                                   new SqlParameter("@UserID",ud.UserID),
                                   new SqlParameter("@Email",ud.Email),
                                   new SqlParameter("@UserName",ud.UserName),
                                   new SqlParameter("@Sex",ud.Sex),
                                   new SqlParameter("@Birthday",ud.Birthday),
                                   new SqlParameter("@IdentityCard",ud.IdentityCard),
                                   new SqlParameter("@Country",ud.Country),
                                   new SqlParameter("@State",ud.State),
                                   new SqlParameter("@City",ud.City),
                                   new SqlParameter("@Address",ud.Address),
                                   new SqlParameter("@ZipCode",ud.ZipCode),
                                   new SqlParameter("@HomeTelphone",ud.HomeTelphone),
                                   new SqlParameter("@Mobile",ud.Mobile),
                                   new SqlParameter("@PayMentID",ud.PaymentID),
                                   new SqlParameter("@SendMethodID",ud.SendMethodID)
                                  };

            // The output ID is not read back into ud after the call.
            paras[0].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery(proc, CommandType.StoredProcedure, paras);
            return true;
        }

        /// <summary>
        /// 更新用户详细
        /// </summary>
        /// <param name="ud">用户详细</param>
        /// <returns>命令执行是否成功</returns>
        public bool UserDetailUpdate(UserDetail ud)
        {

            string proc = "CYVORIA_UserDetail_Update";
            // Mirrors UserDetailInsert parameter for parameter, but @ID stays an input that
            // identifies the existing row.
            SqlParameter[] paras ={
                                    new SqlParameter("@ID",ud.ID),
                                   new SqlParameter("@UserID",ud.UserID),
                                   new SqlParameter("@Email",ud.Email),
                                   new SqlParameter("@UserName",ud.UserName),
                                   new SqlParameter("@Sex",ud.Sex),
                                   new SqlParameter("@Birthday",ud.Birthday),
                                   new SqlParameter("@IdentityCard",ud.IdentityCard),
                                   new SqlParameter("@Country",ud.Country),
                                   new SqlParameter("@State",ud.State),
                                   new SqlParameter("@City",ud.City),
                                   new SqlParameter("@Address",ud.Address),
                                   new SqlParameter("@ZipCode",ud.ZipCode),
                                   new SqlParameter("@HomeTelphone",ud.HomeTelphone),
                                   new SqlParameter("@Mobile",ud.Mobile),
                                   new SqlParameter("@PayMentID",ud.PaymentID),
                                   new SqlParameter("@SendMethodID",ud.SendMethodID)
                                  };

            Db.ExecuteNonQuery(proc, CommandType.StoredProcedure, paras);
            return true;
        }
        #endregion


        /// <summary>
        /// 获取单个差异列
        /// </summary>
        /// <param name="id">id.</param>
        /// <returns></returns>
        public DataRow GetUserControl(int id)
        {
            // Unlike the lookups above, this one builds plain SQL text in the shared sql member
            // instead of calling a procedure. The int id is formatted straight into the text.
            sql = "select * from CYVORIA_UserControl where ID = " + id;

            // Returns a single row for the given ID through Db.ExecuteDataRow.
            DataRow retObj = Db.ExecuteDataRow(sql);
            return retObj;
        }

        /// <summary>
        /// 获取所有差异列
        /// </summary>
        /// <returns></returns>
        public DataTable GetUserControls()
        {
            // Reads every row of the table with no filter or ordering, so row order is whatever
            // the server returns.
            sql = "select * from CYVORIA_UserControl";

            DataTable retObj = Db.ExecuteDataTable(sql);
            return retObj;
        }



    }
}
