/*
 * Wraps the store's database work for members, bulletins, goods classes and goods behind one
 * provider. Most methods build a query string, pass it to Db for a table, row, scalar or non-query
 * call, and return the result or true. The methods share instance fields such as sql, dataTable,
 * dataRow, dataView and dataRows, and every call overwrites them. Goods classes form a tree held
 * in the ParentID, RootID, ParentStr, Child, Depth and Orders columns. Insert, update, delete and
 * move keep those columns in step, and GetGoodsClass flattens the tree depth-first through
 * RecursionClass. Bulletins and classes are sorted by an integer order column: inserts seed it
 * from the new row's own ID, and moves swap it with the nearest neighbour.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Collections;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.DBProvider
{
	/// <summary>
	/// 对基本的操作方法进行封装,供各个类调用.
	/// </summary>
	public partial class DataProvider : IDataProvider
	{
        #region 构造函数和属性
    
		protected DbObject db;

		/// <summary>
		/// Last single row fetched, such as the newest bulletin read back in BulletinInsert or the
		/// class found by GetGoodsClass(int); each such call replaces it.
		/// </summary>
		protected DataRow dataRow;

		/// <summary>
		/// View returned by GetIndexBulletin and GetParentsClasses; it is set to null when their
		/// query returns null.
		/// </summary>
		protected DataView dataView;

		protected IDataReader Reader;

		/// <summary>
		/// Neighbour rows picked by SwitchBulletin; RecursionClass declares a local of the same
		/// name and does not touch this field.
		/// </summary>
		protected DataRow[] dataRows;

		protected object dataCache;

		/// <summary>
		/// Shared query text; each method writes it before its Db call, and GetParentsClasses also
		/// uses it as a scratch buffer while rebuilding an ID list.
		/// </summary>
		private string sql;

		/// <summary>
		/// Pieces of a ParentStr, split on commas by GetParentsClasses.
		/// </summary>
		private string[] array;

		/// <summary>
		/// Bulletin count read from the basic configuration by GetIndexBulletin and placed in its
		/// Top clause.
		/// </summary>
		private int listCount;

		#endregion

		#region 统计方法

		/// <summary>
		/// 按年月分组统计会员注册人数
		/// </summary>
		public DataTable GetUserForStatistics(int group,int year,int month)
		{
            // group 0 counts all members; any other value filters on GroupID. Inside each branch,
            // month and year set the grain. Year 0 with month 0 gives one row per join year. A
            // year alone gives one row per month of that year. A month gives one row per day, with
            // the year and month echoed back as constant columns. Example: group 3, year 0, month
            // 0 gives a yearly count of members in group 3.
            if (group == 0)
            {
                if (month == 0)
                {
                    if (year == 0)
                    {
                        sql = "SELECT (Year(JoinDate)) as [Year],Count(*) as [Count] FROM Cyvoria_User GROUP BY (Year(JoinDate)) Order By (Year(JoinDate)) ";
                    }
                    else
                    {
                        sql = "SELECT " + year + " as [Year],(Month(JoinDate)) as [Month],Count(*) as [Count] FROM Cyvoria_User Where year(JoinDate) = " + year + " GROUP BY (Month(JoinDate)) Order By (Month(JoinDate))";
                    }
                }
                else
                {
                    sql = "SELECT " + year + " as [Year],"+month+" as [Month],(Day(JoinDate)) as [Day],Count(*) as [Count] FROM Cyvoria_User WHERE year(JoinDate) = " + year + " and Month(JoinDate) = "+month+" GROUP BY (Day(JoinDate)) Order By (Day(JoinDate))" ;                    
                }
            }
            else
            {
                if (month == 0)
                {
                    if (year == 0)
                    {
                        sql = "SELECT (Year(JoinDate)) as [Year],Count(*) as [Count] FROM Cyvoria_User WHERE (((Cyvoria_User.GroupID)="+group+")) GROUP BY (Year(JoinDate)) Order By (Year(JoinDate)) " ;
                    }
                    else
                    {
                        sql = "SELECT " + year + " as [Year],(Month(JoinDate)) as [Month],Count(*) as [Count] FROM Cyvoria_User WHERE (((Cyvoria_User.GroupID)=" + group + " and year(JoinDate) = " + year + ")) GROUP BY (Month(JoinDate)) Order By (Month(JoinDate))";
                    }
                }
                else
                {
                    sql = "SELECT " + year + " as [Year]," + month + " as [Month],(Day(JoinDate)) as [Day],Count(*) as [Count] FROM Cyvoria_User WHERE Cyvoria_User.GroupID=" + group + " and year(JoinDate) = " + year + " and Month(JoinDate) = "+month +" GROUP BY (Day(JoinDate)) Order By (Day(JoinDate))" ;                    
                }
            }
            // Stays null when the query throws, because the exception is caught after Sit.Write(1)
            // and not rethrown; callers must check the result for null.
            DataTable dtl = null;
            try
            {
                dtl = Db.ExecuteDataTable(sql);
            }
            catch
            {
                Sit.Write(1);                
            }
			return dtl;
		}

		#endregion

        #region 用户管理方法

        /// <summary>
        /// 添加
        /// </summary>
        public bool UserInsert(User user)
        {
            // OleDb binds parameters by position rather than by name, so the array order must
            // match the order of the placeholders in the statement.
            string sql = "Insert Into CYVORIA_User([Email], [PassWord], [BEmail], [JoinDate], [LoginCount], [GroupID], [Jifen], [LastLoginIP], [lastLoginTime], [AuthSetting], [SpecialPermission]) values(@Email, @PassWord, @BEmail, @JoinDate, @LoginCount, @GroupID, @Jifen, @LastLoginIP, @lastLoginTime, @AuthSetting, @SpecialPermission)";
            OleDbParameter[] Parameter=new OleDbParameter[11];
            Parameter[0]=new OleDbParameter("@Email",user.Email);
            Parameter[1]=new OleDbParameter("@PassWord",user.Password);
            Parameter[2]=new OleDbParameter("@BEmail",user.UserEmail);
            // Dates are bound as their ToString text, so the stored value follows the current
            // culture's date format.
            Parameter[3]=new OleDbParameter("@JoinDate",user.JoinDate.ToString());
            Parameter[4]=new OleDbParameter("@LoginCount",user.LoginCount);
            Parameter[5]=new OleDbParameter("@GroupID",user.GroupID);
            Parameter[6]=new OleDbParameter("@Jifen",user.Jifen);
            Parameter[7]=new OleDbParameter("@LastLoginIP",user.LastLoginIP);
            Parameter[8]=new OleDbParameter("@lastLoginTime",user.LastLoginTime.ToString());
            // AuthSetting is always inserted as an empty string; only UserUpdate writes
            // user.AuthSetting.SettingStr.
            Parameter[9]=new OleDbParameter("@AuthSetting","");
            Parameter[10]=new OleDbParameter("@SpecialPermission",user.SpecialPermission);
            Db.ExecuteNonQuery(sql,CommandType.Text,Parameter);
            // Returns true without looking at how many rows were affected.
            return true;
        }

        /// <summary>
        /// 修改
        /// </summary>
        public bool UserUpdate(User user)
        {
            string sql = "Update CYVORIA_User Set [Email] = @Email, [PassWord] = @PassWord, [BEmail] = @BEmail, [JoinDate] = @JoinDate, [LoginCount] = @LoginCount, [GroupID] = @GroupID, [Jifen] = @Jifen, [LastLoginIP] = @LastLoginIP, [lastLoginTime] = @lastLoginTime, [AuthSetting] = @AuthSetting, [SpecialPermission] = @SpecialPermission  Where [UserID] = @UserID ";
            OleDbParameter[] Parameter=new OleDbParameter[12];
            Parameter[0]=new OleDbParameter("@Email",user.Email);
            Parameter[1]=new OleDbParameter("@PassWord",user.Password);
            Parameter[2]=new OleDbParameter("@BEmail",user.UserEmail);
            Parameter[3]=new OleDbParameter("@JoinDate",user.JoinDate.ToString());
            Parameter[4]=new OleDbParameter("@LoginCount",user.LoginCount);
            Parameter[5]=new OleDbParameter("@GroupID",user.GroupID);
            Parameter[6]=new OleDbParameter("@Jifen",user.Jifen);
            Parameter[7]=new OleDbParameter("@LastLoginIP",user.LastLoginIP);
            Parameter[8]=new OleDbParameter("@lastLoginTime",user.LastLoginTime.ToString());
            Parameter[9]=new OleDbParameter("@AuthSetting",user.AuthSetting.SettingStr);
            // The slots are filled out of index order, but binding follows the array positions,
            // not the order of assignment: UserID sits in slot 11 to match the last placeholder,
            // in the WHERE clause.
            Parameter[11]=new OleDbParameter("@UserID",user.ID);
			Parameter[10]=new OleDbParameter("@SpecialPermission",user.SpecialPermission);
            Db.ExecuteNonQuery(sql,CommandType.Text,Parameter);
            return true;
        }

        /// <summary>
        /// 得到用户表
        /// </summary>
        public DataTable GetUser()
        {
            sql = "Select * From CYVORIA_User Order By UserID Desc";
            dataTable = Db.ExecuteDataTable(sql);
            return dataTable;
        }

        /// <summary>
        /// 得到联表
        /// </summary>
        public DataTable GetUserAndGroup()
        {
            // Both tables have a GroupID column, so the select gives them distinct names:
            // g.GroupID becomes GroupID1 and u.GroupID becomes GroupID.
            sql = "Select *,g.GroupID as GroupID1 ,u.GroupID as GroupID from CYVORIA_User as u,CYVORIA_UserGroup as g where u.GroupID = g.GroupID";
            dataTable = Db.ExecuteDataTable(sql);
            return dataTable;
        }

        /// <summary>
        /// 通过编号得到users
        /// </summary>
        public DataTable GetUsers(string userIDs)
        {
            // Null input is treated as empty. Only pieces that parse as integers after trimming
            // reach the IN list; for example "3, x,7" yields "3,7".
            string[] parts = (userIDs ?? "").Split(',');
            ArrayList ids = new ArrayList();
            foreach (string part in parts)
            {
                int userID;
                if (int.TryParse(part.Trim(), out userID))
                {
                    ids.Add(userID.ToString());
                }
            }
            sql = "select * from CYVORIA_User where UserID in ("+string.Join(",", (string[])ids.ToArray(typeof(string)))+")";
            dataTable = Db.ExecuteDataTable(sql);
            return dataTable;
        }

        public DataTable GetTodayRegisteredUsers()
        {
            // Access delimits date literals with #. The range runs from today's midnight to
            // tomorrow's, both written with DateTime.ToString. BETWEEN includes both ends, so a
            // join at exactly tomorrow's midnight also matches.
            sql = "Select * From Cyvoria_User Where JoinDate between #" + DateTime.Now.Date + "# and #"
                + DateTime.Now.Date.AddDays(1) + "# Order By UserID DESC";
            return Db.ExecuteDataTable(sql);
        }

        public DataTable SearchUser(string key)
        {
            // Filters in memory: the whole user and group join is loaded and a RowFilter is set on
            // its DefaultView. The returned table itself still holds every row, so callers must
            // read DefaultView to see only the matches.
            dataTable = GetUserAndGroup();
            if (dataTable != null)
            {
                // An empty key leaves the view unfiltered. A null key passes this test and builds
                // the pattern '%%'.
                if (key != "")
                {
                    // Single quotes are doubled so the key stays inside the RowFilter string
                    // literal; for example O'Neil becomes O''Neil.
                    string filterKey = key == null ? null : key.Replace("'", "''");
                    dataTable.DefaultView.RowFilter = " Email like '%" + filterKey + "%' or BEmail like '%" + filterKey + "%'";
                }
            }
            else
            {
                dataTable = null;
            }
            return dataTable;
        }

        /// <summary>
        /// 取得一个用户
        /// </summary>
        public DataRow GetUser(int userID)
        {
            sql = "Select * from CYVORIA_User where userID =" + userID;
            return Db.ExecuteDataRow(sql);
        }

		/// <summary>
		/// 通过Email查找该用户所有的信息
		/// </summary>
		public DataRow GetUser(string email)
		{
			// The email passes through Sit.GetFilterSql before it is placed between quotes in the
			// statement.
			sql = "Select * from CYVORIA_User where Email ='" + Sit.GetFilterSql(email) + "'";
			return Db.ExecuteDataRow(sql);
		}


        /// <summary>
        /// 删除用户
        /// </summary>
        public bool UserDelete(int id)
        {
            // Removes the user, then rows with the same UserID in the log, detail and consignee
            // tables, as four separate statements. If one of them throws, the later ones do not
            // run and Cache.RemoveCache(dataLog) is not reached.
            sql = "Delete from CYVORIA_User where UserID =" + id;
            Db.ExecuteNonQuery(sql);
            sql = "Delete from CYVORIA_Log where UserID = " + id;
            Db.ExecuteNonQuery(sql);
            sql = "Delete from CYVORIA_UserDetail where UserID = " + id;
            Db.ExecuteNonQuery(sql);
            sql = "Delete from CYVORIA_Consignee where UserID = " + id;
            Db.ExecuteNonQuery(sql);
            Cache.RemoveCache(dataLog);
            return true;
        }

        /// <summary>
        /// 得到用户总数
        /// </summary>
        public int GetUserCount()
        {
            sql = "Select Count(*) From CYVORIA_User";
            return Convert.ToInt32(Db.ExecuteScalar(sql));
        }
        #endregion

        #region 公告方法

        /// <summary>
        /// 得到公告
        /// </summary>
        public DataTable GetBulletin()
        {
            // Highest BulletinOrder first; SwitchBulletin reloads this table to find a bulletin's
            // neighbours.
            sql = "Select * From CYVORIA_Bulletin order by BulletinOrder desc";
            dataTable = Db.ExecuteDataTable(sql);
            return dataTable;
        }

        /// <summary>
        /// 得到选定的一个公告
        /// </summary>
        public DataRow GetBulletin(int bulletinID)
        {
            sql = "Select * From CYVORIA_Bulletin where BulletinID = @BulletinID";
            // The ID is bound as a parameter rather than written into the text.
            return Db.ExecuteDataRow(sql,CommandType.Text,new OleDbParameter("@BulletinID",bulletinID));
        }

        /// <summary>
        /// 基本信息中设置的公告条数
        /// </summary>
        public DataView GetIndexBulletin()
        {
            //取得基本信息中设置的条数
            Config systemBasicInfo = new FenbeNor.Components.Business.Config();
            // The count comes from the IndexBulletinCount entry of a newly built Config, converted
            // with Convert.ToInt32.
            listCount = Convert.ToInt32(systemBasicInfo.BasicInfo[FenbeNor.Components.Business.Configs.BasicConfigNames.IndexBulletinCount]);

            // Top applies after the descending sort, so the listCount bulletins with the highest
            // BulletinOrder are returned.
            sql = "Select Top " + listCount + " * From CYVORIA_Bulletin order by BulletinOrder desc";
            dataTable = Db.ExecuteDataTable(sql);
            if (dataTable != null)
            {
                dataView = dataTable.DefaultView;
            }
            else
            {
                dataView = null;
            }
            return dataView;
        }

        /// <summary>
        /// 添加一个公告
        /// </summary>
        public bool BulletinInsert(Bulletin bl)
        {
            // Six placeholders bound by position; dates again go in as culture-formatted text.
            sql = "Insert Into CYVORIA_Bulletin(BulletinTitle,BulletinContent,BulletinOrder,BulletinStart,BulletinEnd,JoinDate) values(@BulletinTitle,@BulletinContent,@BulletinOrder,@BulletinStart,@BulletinEnd,@JoinDate)";
            OleDbParameter[] Parameter=new OleDbParameter[6];
            Parameter[0]=new OleDbParameter("@BulletinTitle",bl.Title);
            Parameter[1]=new OleDbParameter("@BulletinContent",bl.Content);
            Parameter[2]=new OleDbParameter("@BulletinOrder",bl.Order);
            Parameter[3]=new OleDbParameter("@BulletinStart",bl.StartTime.ToString());
            Parameter[4]=new OleDbParameter("@BulletinEnd",bl.EndTime.ToString());
            Parameter[5]=new OleDbParameter("@JoinDate",bl.JoinDate.ToString());
            Db.ExecuteNonQuery(sql,CommandType.Text,Parameter);
            // The row with the highest BulletinID is read back as the one just inserted. Its
            // BulletinOrder is then set to its own ID, which puts the new bulletin first in the
            // descending sort. For example, a new bulletin with ID 42 gets order 42 whatever
            // bl.Order held.
            sql = "Select Top 1 * From CYVORIA_Bulletin Order BY BulletinID DESC";
            dataRow = Db.ExecuteDataRow(sql);
            sql = "Update CYVORIA_Bulletin Set BulletinOrder=" + dataRow["BulletinID"] + " Where BulletinID = @BulletinID";
            Db.ExecuteNonQuery(sql,CommandType.Text,new OleDbParameter("@BulletinID",dataRow["BulletinID"]));
            return true;
        }

        /// <summary>
        /// 修改公告
        /// </summary>
        public bool BulletinUpdate(Bulletin bl)
        {
            // BulletinID is bound last, in slot 6, to match its position in the WHERE clause.
            sql = "Update CYVORIA_Bulletin Set BulletinTitle=@BulletinTitle,BulletinContent=@BulletinContent,BulletinOrder=@BulletinOrder,BulletinStart=@BulletinStart,BulletinEnd=@BulletinEnd,JoinDate=@JoinDate Where BulletinID=@BulletinID";
            OleDbParameter[] Parameter=new OleDbParameter[7];
            Parameter[0]=new OleDbParameter("@BulletinTitle",bl.Title);
            Parameter[1]=new OleDbParameter("@BulletinContent",bl.Content);
            Parameter[2]=new OleDbParameter("@BulletinOrder",bl.Order);
            Parameter[3]=new OleDbParameter("@BulletinStart",bl.StartTime.ToString());
            Parameter[4]=new OleDbParameter("@BulletinEnd",bl.EndTime.ToString());
            Parameter[5]=new OleDbParameter("@JoinDate",bl.JoinDate.ToString());
            Parameter[6]=new OleDbParameter("@BulletinID",bl.ID);
            Db.ExecuteNonQuery(sql,CommandType.Text,Parameter);
            return true;
        }

        /// <summary>
        /// 删除公告
        /// </summary>
        public bool BulletinDelete(int id)
        {
            sql = "Delete From CYVORIA_Bulletin Where BulletinID=" + id;
            Db.ExecuteNonQuery(sql);
            return true;
        }

        /// <summary>
        /// 上下移动
        /// </summary>
        public bool SwitchBulletin(Bulletin bl, string state)
        {
            dataTable = GetBulletin();
            // "Up" picks the nearest larger BulletinOrder, taken as the first row of an ascending
            // sort. Any other state picks the nearest smaller one, from a descending sort.
            // Example: with orders 5, 8 and 12 and bl.Order 8, "Up" selects 12.
            if (state == "Up")
            {
                dataRows = dataTable.Select("BulletinOrder > " + bl.Order, " BulletinOrder ASC");
            }
            else
            {
                dataRows = dataTable.Select("BulletinOrder < " + bl.Order, " BulletinOrder DESC");
            }
            // The two rows swap orders, using bl.Order as the caller passed it. With no neighbour,
            // because the bulletin is already at the top or bottom, nothing changes and true is
            // still returned.
            if (dataRows.Length > 0)
            {
                sql = "Update CYVORIA_Bulletin Set BulletinOrder=" + bl.Order + " Where BulletinID = " + dataRows[0]["BulletinID"];
                Db.ExecuteNonQuery(sql);
                sql = "Update CYVORIA_Bulletin Set BulletinOrder=" + dataRows[0]["BulletinOrder"] + " Where BulletinID = " + bl.ID;
                Db.ExecuteNonQuery(sql);
            }
            return true;
        }

        #endregion

        #region 商品类别方法

        /// <summary>
        /// 得到所有的类别
        /// </summary>
        public DataTable GetGoodsClass()
        {
            // Rows are read in Orders sequence and then rearranged depth-first from the roots
            // (ParentID 0), so each class is followed by its descendants.
            sql = "Select * From CYVORIA_Class Order By Orders Asc";
            DataTable dtl = Db.ExecuteDataTable(sql);
            if (dtl != null)
            {
                // Clone copies the schema with no rows. RecursionClass imports into this dataTable
                // field, so the field must be set before the call.
                dataTable = dtl.Clone();
                dataTable = RecursionClass(dtl, 0);
            }
            else
            {
                // When the query returns null, an empty table with the class columns is returned
                // in place of null.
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
                // The table stays empty: NewRow creates a row but does not add it.
                dataTable.NewRow();
            }
            return dataTable;
        }

        /// <summary>
        /// 根据ID取得一个类别
        /// </summary>
        public DataRow GetGoodsClass(int id)
        {
            sql = "Select * From CYVORIA_Class Where ClassID = " + id;
            dataTable = Db.ExecuteDataTable(sql);
            // Returns null when the query fails or no class has that ID.
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                dataRow = dataTable.Rows[0];
            }
            else
            {
                dataRow = null;
            }
            return dataRow;
        }
        
        /// <summary>
        /// 通过编号查找类别
        /// </summary>
        /// <param name="classIDs">编号数组</param>
        public DataTable GetGoodsClassByIDs(int[] classIDs)
        {
            // The IDs are ints, so their text goes straight into the IN list; for example {4, 9}
            // becomes "4,9".
            string[] ids = new string[classIDs.Length];
            for (int i = 0; i < classIDs.Length; i++)
            {
                ids[i] = classIDs[i].ToString();
            }
            sql = "Select * From CYVORIA_Class where ClassID in (" + string.Join(",", ids) + ")";
            dataTable = Db.ExecuteDataTable(sql);
            return dataTable;
        }
        
        /// <summary>
        /// 根据父ID取得一个类别集
        /// </summary>
        public DataTable GetChildClass(int parentID,int count,bool isShowHiddened)
        {
            //判断是否显示多少个
            if (count > 0)
            {
                // A count above 0 caps the rows with Top; 0 or less returns every child of
                // parentID.
                sql = "Select top " + count + " * From CYVORIA_Class where ParentID=" + parentID;
            }
            else
            {
                sql = "Select * From CYVORIA_Class where ParentID=" + parentID;
            }

            //判断是否显示隐藏的
            if (!isShowHiddened)
            {
                // When isShowHiddened is false, only rows whose hidden column is true are kept.
                sql += " and hidden= true";
            }
            dataTable = Db.ExecuteDataTable(sql);
            return dataTable;
        }

        /// <summary>
        /// 三层类别循环出来
        /// </summary>
        public DataTable RecursionClass(DataTable dtl, int id)
        {
            // Walks the tree depth-first. Each child of id is appended to the shared dataTable,
            // and its own children are appended before the next sibling. Rows arrive in dtl's
            // order, so siblings keep the Orders sort. Example: roots A and B, with C under A,
            // come out as A, C, B.
            DataRow[] dataRows = dtl.Select("ParentID = " + id);

            foreach (DataRow dr in dataRows)
            {
                dataTable.ImportRow(dr);
                // Column 5 is read as Child and column 0 as ClassID, as in the fallback column
                // list of GetGoodsClass. Changing the column order of CYVORIA_Class breaks this.
                if(Convert.ToInt32(dr[5]) > 0)
                {
                    // Recursion runs only when Child is above 0, so a row whose Child is 0
                    // contributes no descendants here.
                    RecursionClass(dtl,Convert.ToInt32(dr[0]));
                }
            }
            return dataTable;
        }

        /// <summary>
        /// 添加一个类别
        /// </summary>
        public bool GoodsClassInsert(GoodsSort gClass)
        {
			// Bound by position; the Hidden column receives gClass.Show.
			sql="Insert Into CYVORIA_Class([ClassName], [ParentID], [RootID], [ParentStr], [Child], [Depth], [Hidden], [Orders], [ArticleClassID], [TemplateClass], [SPID]) values(@ClassName, @ParentID, @RootID, @ParentStr, @Child, @Depth, @Hidden, @Orders, @ArticleClassID, @TemplateClass, @SPID)";
			OleDbParameter[] Parameter=new OleDbParameter[11];
			Parameter[0]=new OleDbParameter("@ClassName",gClass.Name);
			Parameter[1]=new OleDbParameter("@ParentID",gClass.ParentID);
			Parameter[2]=new OleDbParameter("@RootID",gClass.RootID);
			Parameter[3]=new OleDbParameter("@ParentStr",gClass.ParentStr);
			Parameter[4]=new OleDbParameter("@Child",gClass.Child);
			Parameter[5]=new OleDbParameter("@Depth",gClass.Depth);
			Parameter[6]=new OleDbParameter("@Hidden",gClass.Show);
			Parameter[7]=new OleDbParameter("@Orders",gClass.Orders);
			Parameter[8]=new OleDbParameter("@ArticleClassID",gClass.ArticleClassID);
			Parameter[9]=new OleDbParameter("@TemplateClass",gClass.TemplateClass);
			Parameter[10]=new OleDbParameter("@SPID",gClass.SPID);
			Db.ExecuteNonQuery(sql,CommandType.Text,Parameter);
			// The highest ClassID is read back as the new class's ID.
			sql="Select Top 1 ClassID From CYVORIA_Class Order BY ClassID DESC";
			int id = Convert.ToInt32(Db.ExecuteDataRow(sql)[0]);
			// A root gets RootID and Orders equal to its own ID. A child gets Orders equal to its
			// ID, and every class listed in its ParentStr gets Child raised by one. Because every
			// ancestor is raised, Child counts all descendants, not only direct children. Example:
			// a new class with ParentStr "0,3,7" updates classes 0, 3 and 7.
			if (gClass.ParentID == 0)
			{
				sql = "Update CYVORIA_Class Set RootID=" + id + ",Orders=" + id + " Where ClassID=" + id;
				Db.ExecuteNonQuery(sql);
			}
			else
			{
				sql = "Update CYVORIA_Class set Orders=" + id + " Where ClassID=" + id;
				Db.ExecuteNonQuery(sql);
				sql = "Update CYVORIA_Class Set Child = Child+1 Where ClassID in(" + JoinClassIDs(gClass.ParentStr) + ")";
				Db.ExecuteNonQuery(sql);
			}
            Cache.RemoveCache(dataClass);
            return true;
        }

        /// <summary>
        /// 修改类别
        /// </summary>
        public bool GoodsClassUpdate(GoodsSort gClass, GoodsSort cClass)
        {
			// cClass is the class being moved, still with its old position, and gClass is the new
			// parent. The subtree size is cClass.Child + 1, the class plus all its descendants.
			// Its old ancestors lose that many, while the new parent and the parent's ancestors
			// gain it. Example: moving class 9 with Child 2 from ParentStr "0,3" to parent 5 with
			// ParentStr "0,4" lowers 0 and 3 by 3 and raises 0, 4 and 5 by 3.
			sql = "Update Cyvoria_Class Set child = child -" + (cClass.Child + 1) + " where classid in (" + JoinClassIDs(cClass.ParentStr) + ")";
			Db.ExecuteNonQuery(sql);
			sql = "Update Cyvoria_Class Set child = child + " + (cClass.Child + 1) + " Where Classid in (" + JoinClassIDs(gClass.ParentStr) + "," + gClass.ID +")" ;
			Db.ExecuteNonQuery(sql);
			//下级更新
			sql = "Select * From Cyvoria_Class Where ',' + parentstr + ',' like '%," + cClass.ID + ",%' or classid = " + cClass.ID;
			dataTable = Db.ExecuteDataTable(sql);
			if (dataTable != null)
			{
				// j is the depth shift added to every selected row: the new parent's depth plus
				// one, minus the class's old depth. Example: a parent at depth 1 and a class at
				// depth 3 give j = -1. A move to the root lowers j by one more, uses the class's
				// own ID as RootID and keeps its own template.
				int j = gClass.Depth - cClass.Depth + 1;
				int k = gClass.RootID;
				string parentstr = "";
				string templateClass = gClass.TemplateClass;
				if (gClass.RootID == 0)
				{
					k= cClass.ID;
					parentstr = "0";
					j -= 1;
					templateClass = cClass.TemplateClass;
				}
				foreach (DataRow dr in dataTable.Rows)
				{
					// On a move to the root, the moved class itself gets ParentStr "0".
					if (gClass.RootID == 0 && System.Convert.ToInt32(dr["ClassID"]) == cClass.ID)
					{
						parentstr = "0";
					}
					else
					{
						// The old ancestor prefix is replaced by the new parent's path and ID; the
						// part after cClass.ParentStr's length is kept. Example: old prefix "0,3",
						// row "0,3,9,11" and new parent 5 with "0,4" give "0,4,5,9,11". The moved
						// class itself becomes "0,4,5".
						parentstr = gClass.ParentStr + "," + gClass.ID + Convert.ToString(dr["parentstr"]).Substring(cClass.ParentStr.Length);
					}
					sql = "Update Cyvoria_Class Set parentstr = @ParentStr,depth = depth +" + j + ",rootid=" + k +",templateClass=@TemplateClass WHere classid=" + dr["ClassID"];
					OleDbParameter[] rowParameter = new OleDbParameter[2];
					rowParameter[0] = new OleDbParameter("@ParentStr", parentstr);
					// A null template is bound as an empty string rather than null.
					rowParameter[1] = new OleDbParameter("@TemplateClass", (object)templateClass ?? "");
					Db.ExecuteNonQuery(sql,CommandType.Text,rowParameter);
				}
			}
            // The tree changes above must run before this row update, because they read cClass's
            // old ParentStr, Depth and Child values; they have already set the moved class's new
            // RootID, ParentStr and Depth, so only its parent and own fields are written here.
            sql = "Update CYVORIA_Class Set [ClassName] = @ClassName, [ParentID] = @ParentID, [Hidden] = @Hidden, [Orders] = @Orders, [ArticleClassID] = @ArticleClassID, [TemplateClass] = @TemplateClass, [SPID] = @SPID  Where [ClassID] = @ClassID ";
			OleDbParameter[] Parameter=new OleDbParameter[8];
			Parameter[0]=new OleDbParameter("@ClassName",cClass.Name);
			// The parent becomes gClass.ID, or 0 on a move to the root.
			Parameter[1]=new OleDbParameter("@ParentID",gClass.RootID == 0 ? 0 : gClass.ID);
			Parameter[2]=new OleDbParameter("@Hidden",cClass.Show);
			Parameter[3]=new OleDbParameter("@Orders",cClass.Orders);
			Parameter[4]=new OleDbParameter("@ArticleClassID",cClass.ArticleClassID);
			Parameter[5]=new OleDbParameter("@TemplateClass",cClass.TemplateClass);
			Parameter[6]=new OleDbParameter("@SPID",cClass.SPID);
			Parameter[7]=new OleDbParameter("@ClassID",cClass.ID);
			Db.ExecuteNonQuery(sql,CommandType.Text,Parameter);
			
            // Copies SPID to the moved class and every descendant, using the same comma-bounded
            // match as the subtree select.
            sql = "Update Cyvoria_Class Set SPID =" + cClass.SPID.ToString() + " Where ',' + parentstr + ',' like '%," + cClass.ID + ",%' or classid = " + cClass.ID;
            
			Db.ExecuteNonQuery(sql);
			return true;
        }

        /// <summary>
        /// 删除类别
        /// </summary>
        public bool GoodsClassDelete(GoodsSort gc)
        {
            // Only the row with gc.ID is deleted here. A non-root class first lowers Child on
            // every ancestor in its ParentStr by its subtree size, gc.Child + 1. Delete * is the
            // Access form of DELETE.
            if (gc.ParentID == 0)
            {
                sql = "Delete * From Cyvoria_Class Where ClassID = " + gc.ID;
                Db.ExecuteNonQuery(sql);
            }
            else
            {
                sql = "Update Cyvoria_Class Set Child = Child - " + (gc.Child + 1) + " Where ClassID in (" + JoinClassIDs(gc.ParentStr) +")";
                Db.ExecuteNonQuery(sql);
                sql = "Delete * From Cyvoria_Class Where ClassID = " + gc.ID;
                Db.ExecuteNonQuery(sql);
            }
            Cache.RemoveCache(dataClass);
            return true;
        }

        /// <summary>
        /// 上下移动类别
        /// </summary>
        public void SwitchGoodsClass(int id, int parentid, int orders, int taxis)
        {
            // taxis 1 swaps with the sibling (same ParentID) that has the next larger Orders; any
            // other value swaps with the next smaller. Example: with siblings at Orders 4, 7 and
            // 10, moving 7 with taxis 1 gives it 10 and gives the other class 7.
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
                sql = "Update CYVORIA_Class set orders = " + orders + " Where ClassID=" + dataTable.Rows[0]["ClassID"];
                Db.ExecuteNonQuery(sql);
                sql = "Update CYVORIA_Class set orders = " + dataTable.Rows[0]["Orders"] + " Where ClassID = " + id;
                Db.ExecuteNonQuery(sql);
            }
            // Cache.RemoveCache(dataClass) runs even when no neighbour was found.
            Cache.RemoveCache(dataClass);
        }

        /// <summary>
        /// 取得一个类别的父类
        /// </summary>
        public DataView GetParentsClasses(GoodsSort gs)
        {
            // sql serves as a scratch buffer here. The ParentStr pieces are rejoined with a
            // trailing comma, Substring drops that comma, and JoinClassIDs then keeps only the
            // integers.
            sql = "";
            str = gs.ParentStr;
            array = str.Split(',');
            for (int i = 0; i < array.Length; i++)
            {
                sql = sql + array[i].ToString() + ",";
            }
            if (sql != "")
            {
                // Ordering by Len(ParentStr) returns ancestors from the root down, since each
                // level's ParentStr extends its parent's.
                sql = " select * from CYVORIA_Class where ClassID in (" + JoinClassIDs(sql.Substring(0, sql.Length - 1)) + ") order by Len(ParentStr)";
            }
            dataTable = Db.ExecuteDataTable(sql);
            if (dataTable != null)
            {
                dataView = dataTable.DefaultView;
            }
            else
            {
                dataView = null;
            }
            Cache.RemoveCache(dataClass);
            return dataView;
        }

        /// <summary>
        /// 将逗号分隔的编号串整理为整数列表
        /// </summary>
        private static string JoinClassIDs(string ids)
        {
            // Null or empty input gives an empty string. Pieces are trimmed and non-numeric ones
            // dropped; for example " 0, 3,x" gives "0,3".
            ArrayList list = new ArrayList();
            foreach (string part in (ids ?? "").Split(','))
            {
                int classID;
                if (int.TryParse(part.Trim(), out classID))
                {
                    list.Add(classID.ToString());
                }
            }
            return string.Join(",", (string[])list.ToArray(typeof(string)));
        }

        #endregion

        #region 商品方法

        /// <summary>
        /// 取得所有的商品和扩展属性
        /// </summary>
        public DataTable GetAllGoodsAndExtend()
        {
            // The left join keeps goods that have no extend row. GID is the extend table's
            // GoodsID, so it is null for those rows and shows whether an extend record exists.
            // Rows are sorted by GoodsTop descending, then GoodsTopTime ascending, then highest
            // GoodsID first.
            sql = "select *,ge.GoodsID as GID from CYVORIA_Goods as g left join CYVORIA_GoodsExtend as ge on ge.GoodsID = g.GoodsID order by GoodsTop Desc,GoodsTopTime Asc,g.GoodsID Desc";
            dataTable = Db.ExecuteDataTable(sql);
            return dataTable;
        }

        #endregion
    }
}
