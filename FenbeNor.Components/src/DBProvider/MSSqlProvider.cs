/*
 * Reads and writes users, bulletins, goods classes and goods in SQL Server through the Db helper.
 * Most methods bind SqlParameter arrays to a named stored procedure, choosing the procedure's
 * branch with an @Action value, and return a DataTable, DataRow or DataView. Class moves and order
 * swaps instead build text SQL and run it statement by statement. The instance fields sql, array,
 * listCount and dataTable are reused as scratch storage, so each call overwrites what the previous
 * one left there. Inserts, deletes and order swaps on classes, and user deletes, clear a
 * Utility.Cache entry after the write.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.Configs;
using FenbeNor.Components.Utility;
namespace FenbeNor.Components.DBProvider
{
    /// <summary>
    /// 基于SQL Server的数据访问类
    /// </summary>
    public partial class MSSqlProvider : IDataProvider
    {
        #region 声明
        protected DbObject db;
        protected DataRow dataRow;
        protected DataView dataView;
        protected IDataReader Reader;
        protected DataRow[] dataRows;
        protected object dataCache;
        /// <summary>
        /// Scratch text for the statements built in GoodsClassUpdate, SwitchGoodsClass and
        /// GetParentsClasses; each of those methods reassigns it.
        /// </summary>
        string sql;
        /// <summary>
        /// Holds the split ParentStr pieces from the latest GetParentsClasses call.
        /// </summary>
        string[] array;
        int listCount;
        #endregion

       /// <summary>
        /// 后台统计会员时所需要的数据
        /// </summary>
        public DataTable GetUserForStatistics(int _group, int year, int month)
        {
            // Most user queries go through this one procedure and select their branch with
            // @Action; here ByAnalysis is filtered by group, month and year.
            string query = "CYVORIA_User_Select";
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@Action","ByAnalysis"),
                new SqlParameter("@GroupID",_group),
                new SqlParameter("@Month",month),
                new SqlParameter("@Year",year)};
            DataTable dt = Db.ExecuteDataTable(query, parms);
            return dt;
        }
        #region 用户信息管理
        /// <summary>
        /// 增加用户方法
        /// </summary>
        public bool UserInsert(User user)
        {
            string query = "CYVORIA_User_Insert";
            SqlParameter[] parms = new SqlParameter[]{
				new SqlParameter("@Email",user.Email),
                new SqlParameter("@PassWord",user.Password),
                new SqlParameter("@BEmail",user.UserEmail),
                new SqlParameter("@JoinDate",user.JoinDate),
                new SqlParameter("@LoginCount",user.LoginCount),
                new SqlParameter("@GroupID",user.GroupID),
                new SqlParameter("@Jifen",user.Jifen),
                new SqlParameter("@UserName",""),
                new SqlParameter("@LastLoginIP",user.LastLoginIP),
                new SqlParameter("@lastLoginTime",user.LastLoginTime),
                new SqlParameter("@AuthSetting",""),
                new SqlParameter("@SpecialPermission",user.SpecialPermission),
				new SqlParameter("@UserID",(object)user.ID)};
            // Index 12 is the last entry, @UserID, so marking it as output lets the procedure set
            // it. The method returns true whenever the call returns, whatever row count comes
            // back.
            parms[12].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery(query, CommandType.StoredProcedure, parms);
            return true;
        }
        /// <summary>
        /// 更新用户信息
        /// </summary>
        public bool UserUpdate(User user)
        {

            string query = "CYVORIA_User_Update";
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@Email",user.Email),
                new SqlParameter("@PassWord",user.Password),
                new SqlParameter("@BEmail",user.UserEmail),
                new SqlParameter("@JoinDate",user.JoinDate),
                new SqlParameter("@LoginCount",user.LoginCount),
                new SqlParameter("@GroupID",user.GroupID),
                new SqlParameter("@Jifen",user.Jifen),
                new SqlParameter("@UserName",""),
                new SqlParameter("@LastLoginIP",user.LastLoginIP),
                new SqlParameter("@lastLoginTime",user.LastLoginTime),
                new SqlParameter("@AuthSetting",""),
                new SqlParameter("@SpecialPermission",user.SpecialPermission),
				new SqlParameter("@UserID",SqlDbType.Int,4)};
            // @UserID was created typed as Int of size 4 with no value, so its value is assigned
            // here by position and it stays an input. Reordering the array would make index 12
            // point at another parameter.
            parms[12].Value = user.ID;
            Db.ExecuteNonQuery(query, CommandType.StoredProcedure, parms);
            return true;
        }
        /// <summary>
        /// 取得所有用户信息
        /// </summary>
        public DataTable GetUser()
        {
            string query = "CYVORIA_User_Select";
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@Action","GetAllUser")
            };
            return Db.ExecuteDataTable(query, parms);
        }

        /// <summary>
        /// 取得所有用户信息和等级
        /// </summary>
        public DataTable GetUserAndGroup()
        {
            string query = "CYVORIA_User_Select";
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@Action","GetAllUserAndGroup")
            };
            return Db.ExecuteDataTable(query, parms);
        }
        /// <summary>
        /// 根据接受的数组取得用户信息
        /// </summary>
        public DataTable GetUsers(string userIDs)
        {
            // The id list goes to the procedure as one unparsed string.
            string query = "CYVORIA_User_Select";
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@Action","ByUserIDs"),
                new SqlParameter("@UserIDs",userIDs)
            };
            return Db.ExecuteDataTable(query, parms);
        }
        /// <summary>
        /// 取得所有今天注册的用户信息
        /// </summary>
        public DataTable GetTodayRegisteredUsers()
        {
            string query = "CYVORIA_User_Select";
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@Action","GetTodayRegistered")
            };
            return Db.ExecuteDataTable(query, parms);
        }

        /// <summary>
        /// 根据email过滤用户
        /// </summary>
        public DataTable SearchUser(string key)
        {
            string query = "CYVORIA_User_Select";
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@Action","Search"),
                new SqlParameter("@SearchKey",Sit.GetFilterSql(key))
            };
            return Db.ExecuteDataTable(query, parms);
        }
        /// <summary>
        /// 根据ID获得用户信息
        /// </summary>
        public DataRow GetUser(int userID)
        {
            string query = "CYVORIA_User_Select";
            // Only @UserID is sent, with no @Action, so the procedure picks this branch from that
            // parameter alone.
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@UserID",userID)};
            return Db.ExecuteDataRow(query, parms);
        }
        /// <summary>
        /// 根据Email获得用户信息
        /// </summary>
        public DataRow GetUser(string email)
        {
            string query = "CYVORIA_User_Select";
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@Action","GetOneUserByEmail"),
                new SqlParameter("@Email",email)};
            return Db.ExecuteDataRow(query, parms);
        }

        /// <summary>
        /// 删除用户信息
        /// </summary>
        public bool UserDelete(int id)
        {
            string query = "CYVORIA_User_Delete";
            SqlParameter[] parms ={
                new SqlParameter("@UserID",id)};
                // After the delete, the cache entry keyed by dataLog is removed. The method
                // returns true whatever the affected row count is.
                Db.ExecuteNonQuery(query, parms);
            FenbeNor.Components.Utility.Cache.RemoveCache(dataLog);
            return true;
        }

        /// <summary>
        /// 取得用户总数
        /// </summary>
        public int GetUserCount()
        {
            string query = "CYVORIA_User_Select";
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@Action","GetUserCount")};
            // Convert.ToInt32 turns a null scalar into 0 and throws InvalidCastException for
            // DBNull.
            return Convert.ToInt32(Db.ExecuteScalar(query, parms));
        }
        #endregion
        #region 公告管理
        /// <summary>
        /// 取得公告列表
        /// </summary>
        public DataTable GetBulletin()
        {
            string query = "CYVORIA_Bulletin_Select";
            return Db.ExecuteDataTable(query, new SqlParameter("@Action", "GetAllBulletin"));
        }

        /// <summary>
        /// 取得单独一个公告
        /// </summary>
        public DataRow GetBulletin(int bulletinID)
        {
            string query = "CYVORIA_Bulletin_Select";
            return Db.ExecuteDataRow(query, new SqlParameter[]{
                new SqlParameter("@BulletinID",bulletinID)
            });
        }

        /// <summary>
        /// 取得首页公告
        /// </summary>
        public DataView GetIndexBulletin()
        {
            Config config = new Config();
            // The top-N count comes from the IndexBulletinCount config entry and is kept in the
            // shared listCount field.
            listCount = Convert.ToInt32(config.BasicInfo[BasicConfigNames.IndexBulletinCount]);
            string query = "CYVORIA_Bulletin_Select";
            DataTable dt = Db.ExecuteDataTable(query, new SqlParameter[]{
                new SqlParameter("@Action","ForIndexPage"),
                new SqlParameter("@TopNumber",listCount)});
            // A null result is swapped for an empty table, so callers always get a DataView rather
            // than null.
            if (dt == null) { dt = new DataTable(); };
            return dt.DefaultView;
        }

        /// <summary>
        /// 增加公告方法
        /// </summary>
        public bool BulletinInsert(Bulletin bl)
        {
            string query = "CYVORIA_Bulletin_Insert";
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@BulletinID",(object)bl.ID),
                new SqlParameter("@BulletinTitle",bl.Title),
                new SqlParameter("@BulletinContent",bl.Content),
                new SqlParameter("@BulletinOrder",bl.Order),
                new SqlParameter("@BulletinStart",bl.StartTime),
                new SqlParameter("@BulletinEnd",bl.EndTime),
                new SqlParameter("@JoinDate",bl.JoinDate)
            };
            // @BulletinID is an output so the procedure can set the new id. The result is true
            // only when exactly 1 affected row is reported.
            parms[0].Direction = ParameterDirection.Output;
            return Db.ExecuteNonQuery(query, CommandType.StoredProcedure, parms) == 1;
        }

        /// <summary>
        /// 更新公告内容
        /// </summary>
        public bool BulletinUpdate(Bulletin bl)
        {
            string query = "CYVORIA_Bulletin_Update";
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@BulletinID",bl.ID),
                new SqlParameter("@BulletinTitle",bl.Title),
                new SqlParameter("@BulletinContent",bl.Content),
                new SqlParameter("@BulletinOrder",bl.Order),
                new SqlParameter("@BulletinStart",bl.StartTime),
                new SqlParameter("@BulletinEnd",bl.EndTime),
                new SqlParameter("@JoinDate",bl.JoinDate)
            };
            return Db.ExecuteNonQuery(query, CommandType.StoredProcedure, parms) == 1;
        }

        /// <summary>
        /// 删除公告信息
        /// </summary>
        public bool BulletinDelete(int id)
        {
            string query = "CYVORIA_Bulletin_Delete";
            SqlParameter[] parms ={
                new SqlParameter("@BulletinID",id)};
            
                // True only when the delete reports exactly one affected row.
                return Db.ExecuteNonQuery(query, parms) == 1;
        }
        /// <summary>
        /// 开启(关闭)公告
        /// </summary>
        public bool SwitchBulletin(Bulletin bl, string state)
        {
            string query = "CYVORIA_Bulletin_Update";
            SqlParameter[] parms ={
                new SqlParameter("@BulletinID",bl.ID),
                new SqlParameter("@State",state),
                new SqlParameter("@BulletinOrder",bl.Order),
                new SqlParameter("@Action","Switch")
            };
            // The update procedure runs its Switch branch with the new state and order; the scalar
            // is discarded and the method always returns true.
            Db.ExecuteScalar(query, CommandType.StoredProcedure, parms);

            return true;
        }
       #endregion
        #region 商品大类管理
        /// <summary>
        /// 取得所有分类
        /// </summary>
        public DataTable GetGoodsClass()
        {
            string query = "CYVORIA_Class_Select";
            DataTable dtl = Db.ExecuteDataTable(query, new SqlParameter("@Action", "GetAllClass"));
            if (dtl != null)
            {
                // Clone copies only the schema into the shared dataTable field. RecursionClass
                // then appends every row in tree order starting from the top-level parent id 0.
                dataTable = dtl.Clone();
                dataTable = RecursionClass(dtl, 0);
            }
            else
            {

                // When the query gives null, an empty table with the twelve class columns is
                // returned instead, so code that reads columns by name gets no rows rather than
                // null.
                dataTable = new DataTable();
                dataTable.Columns.Add("ClassID");
                dataTable.Columns.Add("ClassName");
                dataTable.Columns.Add("ParentID");
                dataTable.Columns.Add("RootID");
                dataTable.Columns.Add("ParentStr");
                dataTable.Columns.Add("Child");
                dataTable.Columns.Add("Depth");
                dataTable.Columns.Add("Hidden");
                dataTable.Columns.Add("Orders");
                dataTable.Columns.Add("articleClassID");
                dataTable.Columns.Add("templateClass");
                dataTable.Columns.Add("SPID");
                dataTable.NewRow();
            }
            // This returns the shared dataTable field, which GoodsClassUpdate and SwitchGoodsClass
            // also reassign.
            return dataTable;
        }

        /// <summary>
        /// 按分类ＩＤ取得分类
        /// </summary>
        /// <param name="id">分类ＩＤ</param>
        public DataRow GetGoodsClass(int id)
        {
            string query = "CYVORIA_Class_Select";
            // Only @ClassID is sent, with no @Action.
            return Db.ExecuteDataRow(query, new SqlParameter("@ClassID", id));
        }

        /// <summary>
        /// 按分类ＩＤ取得分类
        /// </summary>
        /// <param name="classIDs">分类ＩＤ数组</param>
        public DataTable GetGoodsClassByIDs(int[] classIDs)
        {
            // The ids become one comma list, so {3, 7} becomes "3,7" and an empty array becomes
            // "". A null array throws at Length.
            string[] tmp = new string[classIDs.Length];
            for (int i = 0; i < classIDs.Length; i++)
                tmp[i] = classIDs[i].ToString();

            string query = "CYVORIA_Class_Select";
            return Db.ExecuteDataTable(query, new SqlParameter[]{
                new SqlParameter("@ClassIDs",string.Join(",",tmp)),
                new SqlParameter("@Action","ByClassIDs")
            });
        }

        /// <summary>
        /// 取得子类
        /// </summary>
        public DataTable GetChildClass(int parentID, int count, bool isShowHiddened)
        {
            string query = "CYVORIA_Class_Select";
            return Db.ExecuteDataTable(query, new SqlParameter[]{
                new SqlParameter("@ParentID",parentID),
                new SqlParameter("@count",count),
                new SqlParameter("@isShowHiddened",isShowHiddened),
                new SqlParameter("@Action","GetChildClass")});
        }

        /// <summary>
        /// 取得类别树
        /// </summary>
        /// <param name="dtl">未排序的类别列表</param>
        /// <param name="id">父类ＩＤ</param>
        public DataTable RecursionClass(DataTable dtl, int id)
        {
            // This builds a depth-first pre-order walk: each child is appended straight after its
            // parent and before the parent's next sibling. For example, rows 1 (parent 0), 2
            // (parent 1) and 3 (parent 0) come out as 1, 2, 3. Rows go into the dataTable field,
            // which the caller must first give dtl's schema.
            DataRow[] drls = dtl.Select("ParentID = " + id);

            foreach (DataRow dr in drls)
            {
                dataTable.ImportRow(dr);
                // Columns are read by position: index 5 is the child count and index 0 the class
                // id, so only rows with children are recursed into.
                if (Convert.ToInt32(dr[5]) > 0)
                {
                    RecursionClass(dtl, Convert.ToInt32(dr[0]));
                }
            }
            return dataTable;
        }

        /// <summary>
        /// 增加分类方法
        /// </summary>
        public bool GoodsClassInsert(GoodsSort gClass)
        {
            string query = "CYVORIA_Class_Insert";
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@ClassID", (object)gClass.ID),
                new SqlParameter("@ClassName",gClass.Name),
                new SqlParameter("@ParentID", gClass.ParentID), 
                new SqlParameter("@RootID",  gClass.RootID),
                new SqlParameter("@ParentStr", gClass.ParentStr),
                new SqlParameter("@Child", gClass.Child),
                new SqlParameter("@Depth", gClass.Depth),
                new SqlParameter("@Hidden", gClass.Show),
                new SqlParameter("@Orders",gClass.Orders),
                new SqlParameter("@ArticleClassID",gClass.ArticleClassID),
                new SqlParameter("@TemplateClass",gClass.TemplateClass),
                new SqlParameter("@SPID",gClass.SPID)};
            // @ClassID is an output so the procedure can set the new id. @Hidden is bound from
            // gClass.Show, and the dataClass cache entry is cleared afterward.
            parms[0].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery(query, CommandType.StoredProcedure, parms);
            FenbeNor.Components.Utility.Cache.RemoveCache(dataClass);
            return true;
        }

        /// <summary>
        /// 更新分类信息
        /// </summary>
        public bool GoodsClassUpdate(GoodsSort gClass, GoodsSort cClass)
        {
            /*处理类别递归*/
            sql = "Update Cyvoria_Class Set child = child -" + (cClass.Child + 1) + " where classid in (" + ToIdList(cClass.ParentStr) + ")";
            // gClass is the destination class and cClass the class being moved. Each old ancestor
            // listed in cClass.ParentStr loses cClass.Child + 1, so a class with Child 2 takes 3
            // off every old ancestor.
            Db.ExecuteNonQuery(sql);
            sql = "Update Cyvoria_Class Set child = child + " + (cClass.Child + 1) + " Where Classid in (" + ToIdList(gClass.ParentStr) + "," + gClass.ID + ")";
            // The new ancestors, gClass.ParentStr plus gClass.ID itself, gain the same amount.
            // ToIdList throws if either path has an empty or non-numeric piece.
            Db.ExecuteNonQuery(sql);
            // Wrapping parentstr in commas matches whole ids only. Path "0,4,7" becomes ",0,4,7,",
            // which contains ",4," but not ",14,", so the select returns the moved class and all
            // its descendants.
            sql = "Select * From Cyvoria_Class Where ',' + parentstr + ',' like '%," + cClass.ID.ToString() + ",%' or classid = " + cClass.ID;
            dataTable = Db.ExecuteDataTable(sql);
            int copyParentID = 0, copyDepth, copyRootID;
            if (dataTable != null)
            {
                // This is added to every moved row's depth. Moving a depth-1 class under a depth-2
                // target gives 2 - 1 + 1 = 2, so the moved class lands at depth 3, one below the
                // target.
                copyDepth = gClass.Depth - cClass.Depth + 1;//复制品类的深度
                copyRootID = gClass.RootID;//复制类的根
                copyParentID = gClass.ID;
                //如果目的分类的根是0的话
                string parentstr = "";
                string templateClass = gClass.TemplateClass;
                // When the destination's RootID is 0, the moved class becomes its own root: parent
                // 0, path "0", template taken from cClass, and depth one lower. With target depth
                // 0 and cClass depth 2 this gives -2, so the moved class ends at depth 0.
                if (gClass.RootID == 0)
                {
                    copyRootID = cClass.ID;
                    copyParentID = 0;
                    parentstr = "0";
                    copyDepth--;
                    templateClass = cClass.TemplateClass;//以复制出来的分类为模板
                }
                //把被复制类的父ID更改为被复制类的ID
                foreach (DataRow dr in dataTable.Rows)
                {
                    // Only the moved class itself gets path "0" in the root case. Every other row,
                    // including those in the root case, has its old prefix swapped in the else
                    // branch.
                    if (gClass.RootID == 0 && Convert.ToInt32(dr["ClassID"]) == cClass.ID)
                    {
                        parentstr = "0";
                    }
                    else
                    {
                        // Swaps the old ancestor prefix for the target's path followed by the
                        // target id. For example, "0,4" moved under class 9 with path "0,2"
                        // becomes "0,2,9". Every row's path starts with cClass.ParentStr, and only
                        // that prefix is swapped.
                        parentstr = gClass.ParentStr + "," + gClass.ID + Convert.ToString(dr["parentstr"]).Substring(cClass.ParentStr.Length);
                    }
                    // Depth and root id are concatenated into the text, while path and template
                    // are bound as parameters. The ?? "" keeps a value on each parameter even when
                    // the path or template is null.
                    sql = "Update Cyvoria_Class Set parentstr = @ParentStr,depth = depth +" + copyDepth + ",rootid=" + copyRootID + ",templateClass=@TemplateClass WHere classid=" + dr["ClassID"];
                    Db.ExecuteNonQuery(sql, CommandType.Text, new SqlParameter[]{
                        new SqlParameter("@ParentStr",parentstr ?? ""),
                        new SqlParameter("@TemplateClass",templateClass ?? "")});
                }
            }
            /*修改分类信息*/
            sql = "Update Cyvoria_Class Set classname =@ClassName ," +
                 "hidden = " + (cClass.Show ? "1" : "0") + ",parentid = " + copyParentID + ",articleClassID=" + cClass.ArticleClassID + ",TemplateClass=@TemplateClass" +
                 " where classid =" + cClass.ID;
            // This runs after the loop, so the moved class ends with cClass.TemplateClass while
            // its descendants keep the template set in the loop. If the select returned null,
            // copyParentID keeps its initial 0 and the class is written with parentid 0. Show true
            // is written as hidden = 1.
            Db.ExecuteNonQuery(sql, CommandType.Text, new SqlParameter[]{
                new SqlParameter("@ClassName",cClass.Name ?? ""),
                new SqlParameter("@TemplateClass",cClass.TemplateClass ?? "")});

            /*如果是商品大类，就把所有子类都设为当前类的订量*/
            sql = "Update Cyvoria_Class Set SPID =" + cClass.SPID.ToString() + " Where ',' + parentstr + ',' like '%," + cClass.ID.ToString() + ",%' or classid = " + cClass.ID;
            // This runs after the paths are rewritten. Descendant paths keep cClass.ID in their
            // suffix, so the same comma match still finds the whole subtree and gives it
            // cClass.SPID.
            Db.ExecuteNonQuery(sql);

            return true;
        }

        /// <summary>
        /// 将逗号分隔的ID串规范为整数列表
        /// </summary>
        private static string ToIdList(string ids)
        {
            // Each piece is trimmed and round-tripped through int.Parse, so " 3, 05" becomes
            // "3,5". Null becomes "", which like any empty piece such as "0,,3" throws
            // FormatException. Values outside the int range throw OverflowException.
            string[] parts = (ids ?? "").Split(',');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = int.Parse(parts[i].Trim()).ToString();
            return string.Join(",", parts);
        }

        /// <summary>
        /// 删除分类信息
        /// </summary>
        public bool GoodsClassDelete(GoodsSort gc)
        {
            string query ="CYVORIA_Class_Delete";
            SqlParameter[] parameters ={
				new SqlParameter("@ChildCount",gc.Child),
                new SqlParameter("@ClassID",gc.ID),
                new SqlParameter("@ParentID",gc.ParentID),
                new SqlParameter("@ParentStr",gc.ParentStr)
			};
            // The delete procedure runs through ExecuteDataTable with the child count, id, parent
            // and path; the returned table is discarded and the method always returns true.
            Db.ExecuteDataTable(query, parameters);
            FenbeNor.Components.Utility.Cache.RemoveCache(dataClass);
            return true;
        }

        /// <summary>
        /// 交换分类
        /// </summary>
        public void SwitchGoodsClass(int id, int parentid, int orders, int taxis)
        {
            // taxis 1 picks the nearest sibling with a larger orders value; any other value picks
            // the nearest with a smaller one.
            if (taxis == 1)
            {
                sql = "Select top 1 * From CYVORIA_Class Where ParentID = " + parentid + " and orders >" + orders + " order by Orders asc ";
            }
            else
            {
                sql = "Select top 1 * From CYVORIA_Class Where ParentID = " + parentid + " and orders < " + orders + " order by Orders desc ";
            }
            dataTable = Db.ExecuteDataTable(sql);
            if (dataTable != null && dataTable.Rows.Count != 0)
            {
                // The two rows swap order values. For example, class 5 at orders 3 and neighbour 8
                // at orders 4 become 8 at 3 and 5 at 4. With no neighbour, nothing is updated.
                sql = "Update CYVORIA_Class set orders = " + orders + " Where ClassID=" + dataTable.Rows[0]["ClassID"];
                Db.ExecuteNonQuery(sql);
                sql = "Update CYVORIA_Class set orders = " + dataTable.Rows[0]["Orders"] + " Where ClassID = " + id;
                Db.ExecuteNonQuery(sql);
            }
            // The dataClass cache entry is cleared even when no swap happened.
            FenbeNor.Components.Utility.Cache.RemoveCache(dataClass);
        }

        /// <summary>
        /// 按父类节点取得父类节点
        /// </summary>
        public DataView GetParentsClasses(GoodsSort gs)
        {
            sql = "";
            str = gs.ParentStr;
            // gs.ParentStr must be non-null because it is split before the query runs.
            array = str.Split(',');
            for (int i = 0; i < array.Length; i++)
            {
                sql = sql + array[i].ToString() + ",";
            }
            DataTable dtl = new DataTable();
            if (sql != null)
            {
                string query = "CYVORIA_Class_Select";
                dtl = Db.ExecuteDataTable(query, new SqlParameter[]{
                    new SqlParameter("@ClassIDs",gs.ParentStr),
                    new SqlParameter("@Action","GetParentClass")});
                // A null result becomes an empty table, so the returned DataView is never null.
                if (dtl == null) { dtl = new DataTable(); };
            }
            return dtl.DefaultView;
        }
        #endregion
        #region 商品和扩展属性管理
        /// <summary>
        /// 取得所有商品信息和扩展属性按商品ID排序
        /// </summary>
        public DataTable GetAllGoodsAndExtend()
        {
            string query = "CYVORIA_Goods_Select";
            DataTable dtl = Db.ExecuteDataTable(query, new SqlParameter("@Action", "AllGoodsAndExtend"));
            // Unlike GetIndexBulletin, the table is returned unchecked and may be whatever
            // ExecuteDataTable gives, including null.
            return dtl;
        }
        /// <summary>
        /// 商品过滤查询
        /// </summary>
        public DataTable SearchGoods(string[] goodsIDs)
        {
            // A null or empty list is replaced by {"0"}, so the procedure always gets a non-empty
            // id list.
            if (goodsIDs == null || goodsIDs.Length == 0)
                goodsIDs = new string[] { "0" };

            string query = "CYVORIA_Goods_Select";
            DataTable dtl = Db.ExecuteDataTable(query, new SqlParameter[]{
                new SqlParameter("@Action","GetGoodsByIDs"),
                new SqlParameter("@GoodsIDs",string.Join(",",goodsIDs))});
            return dtl;
        }
        #endregion
    }
}
