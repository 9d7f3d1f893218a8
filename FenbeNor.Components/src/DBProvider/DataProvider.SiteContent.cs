/*
 * Reads and writes a shop site's content tables: links, guest messages, site configuration,
 * product comments, navigation entries, help articles with their classes, and delivery methods.
 * Inserts and updates with many columns bind OleDbParameter arrays, while lookups, deletes and
 * reorder swaps build the statement text by concatenation, with EscapeSql doubling quotes in
 * embedded strings. Methods share class-level fields such as sql, dataTable and dataRow, so each
 * call overwrites what the previous one left there, and GetNavigation(int) relies on
 * GetNavigation() filling dataTable first. Links, navigation entries and help classes keep an
 * Orders column that inserts seed from the new ID and the Switch methods swap between neighbours.
 * The configuration row is cached and dropped from the cache on update, and navigation writes drop
 * the "DataNavigation" entry.
 */
using System;
using System.Data;
using System.Data.OleDb;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.DBProvider
{
    /// <summary>
    /// 数据处理
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
		#region IDataProvider 成员

		#region 连接管理

		#region 插入一个连接

		/// <summary>
		/// 插入一个连接
		/// </summary>
		/// <param name="link">连接类</param>
		/// <returns>执行状况</returns>
		public bool LinkInsert(Link link)
		{
			// The placeholders are named, but OLE DB binds parameters by position, so the
			// oleParams array below must list values in the same order as these placeholders.
			string strSql=@"Insert Into CYVORIA_Link([LinkName], [LinkTitle], [LinkType], [LinkURL], [Orders]) 
						  values(@LinkName, @LinkTitle, @LinkType, @LinkURL, @Orders)"; 

			OleDbParameter [] oleParams = new OleDbParameter [5];
			oleParams[0] = new OleDbParameter("@LinkName", link.Name);
			oleParams[1] = new OleDbParameter("@LinkTitle", link.Title);
			oleParams[2] = new OleDbParameter("@LinkType", link.Type);
			oleParams[3] = new OleDbParameter("@LinkURL", link.URL);
			// Whatever link.Orders holds is stored only until the update further down replaces it
			// with the new ID.
			oleParams[4] = new OleDbParameter("@Orders", link.Orders); 

			Db.ExecuteNonQuery(strSql, CommandType.Text,oleParams);

            // The new row's ID is taken as the highest LinkID in the table, read from the first
            // column of the returned row, and written back into link so the caller can see it.
            sql = "Select Top 1 LinkID From CYVORIA_Link Order by LinkID DESC";
			link.ID= Convert.ToInt32(Db.ExecuteDataRow(sql)[0]);

		    // Seeding Orders with the ID places the new link after existing ones when sorted by
		    // Orders ascending; for example, a new LinkID of 17 gets Orders 17.
		    sql = "Update CYVORIA_Link SET Orders = " + link.ID + " Where LinkID=" + link.ID;
			Db.ExecuteNonQuery(sql);
			
			// The result is always true; it reports no row count, and the new ID reaches the
			// caller only through link.ID.
			return true;
		}
		#endregion

		#region 更新一个连接

		/// <summary>
		/// 更新一个连接
		/// </summary>
		/// <param name="link">连接类</param>
		/// <returns>执行状况</returns>
		public bool LinkUpdate(Link link)
		{
			// Every column, Orders included, is overwritten from link, so the caller must pass the
			// current Orders value to keep the link's position; @LinkID is last in both the
			// statement and the array.
			string strSql=@"Update CYVORIA_Link Set [LinkName] = @LinkName, [LinkTitle] = @LinkTitle, [LinkType] = @LinkType, [LinkURL] = @LinkURL, [Orders] = @Orders  
						  Where [LinkID] = @LinkID ";

			OleDbParameter [] oleParams = new OleDbParameter [6];
			oleParams[0] = new OleDbParameter("@LinkName", link.Name);
			oleParams[1] = new OleDbParameter("@LinkTitle", link.Title);
			oleParams[2] = new OleDbParameter("@LinkType", link.Type);
			oleParams[3] = new OleDbParameter("@LinkURL", link.URL);
			oleParams[4] = new OleDbParameter("@Orders", link.Orders);
			oleParams[5] = new OleDbParameter("@LinkID", link.ID);
			Db.ExecuteNonQuery(strSql, CommandType.Text,oleParams);
			return true;
		}
		#endregion

		#region 删除一个连接
		/// <summary>
		/// 删除一个连接
		/// </summary>
		/// <param name="linkID">连接ID</param>
		/// <returns>执行状况</returns>
		public bool LinkDelete(int linkID)
		{
            // Removing a link leaves a gap in the Orders values; SwitchLink still finds neighbours
            // because it searches for the nearest smaller or larger value, not the value plus or
            // minus one.
            sql = "delete * from CYVORIA_Link where LinkID=" + linkID;
			Db.ExecuteNonQuery(sql);
			return true;
		}
		#endregion

		#region 上下切换连接
		/// <summary>
		/// 上下切换连接
		/// </summary>
		/// <param name="l">连接类</param>
		/// <param name="state">切换方向</param>
		/// <returns>执行状况</returns>
		public bool SwitchLink(Link l,string state)
		{
			// Only the exact, case-sensitive string "Up" selects the nearest smaller Orders; any
			// other value, including null, selects the nearest larger one.
			if (state=="Up")
			{
				sql="Select Top 1 * from CYVORIA_Link where Orders < "+l.Orders +" Order by Orders Desc";
			}
			else
			{
				sql="Select top 1 * from CYVORIA_Link where Orders > "+ l.Orders +" Order by Orders asc";
			}
			dataTable=Db.ExecuteDataTable(sql);
			if(dataTable!=null)
			{
                // l.Orders must equal the stored value, because it both locates the neighbour and
                // is written to it. Example: l has LinkID 4 and Orders 5, the neighbour has LinkID
                // 8 and Orders 3; row 8 gets 5 and row 4 gets 3.
                sql = "Update CYVORIA_Link Set Orders=" + l.Orders + " where LinkID=" + dataTable.Rows[0]["LinkID"];
				Db.ExecuteNonQuery(sql);
                // The neighbour's old Orders value comes from the already-fetched table, not a new
                // query, so it is still the pre-swap value after the first update.
                sql = "Update CYVORIA_Link Set Orders=" + dataTable.Rows[0]["Orders"] + " where LinkID=" + l.ID;
				Db.ExecuteNonQuery(sql);
			}
			// True is returned whether or not a swap happened.
			return true;
		}
		#endregion
		#endregion

		#region 留言管理
		/// <summary>
		/// 取得所有留言
		/// </summary>
		/// <returns>留言表</returns>
		public DataTable GetLeaveWord()
		{
			sql="Select * from CYVORIA_LeaveWord Order By LeaveID DESC";
			// The result is also left in the shared dataTable field.
			dataTable=Db.ExecuteDataTable(sql);
			return dataTable;
		}

		/// <summary>
		/// 取得留言一行信息数据
		/// </summary>
		/// <param name="lw">留言类</param>
		/// <returns>留言表</returns>
		public DataRow GetLeaveWord(LeaveWord lw)
		{
            // Only lw.ID is used; the row is read fresh from the table and also kept in the shared
            // dataRow field.
            sql = "Select * from CYVORIA_LeaveWord Where LeaveID=" + lw.ID;
			dataRow=Db.ExecuteDataRow(sql);
			return dataRow;
		}

		/// <summary>
		/// 搜索留言.
		/// </summary>
		/// <param name="leaveWord">留言类实体.</param>
		/// <returns>留言表.</returns>
		public DataTable SearchLeaveWord(LeaveWord leaveWord)
		{
			// The constant 1=1 condition lets each optional filter below be appended with a
			// leading and, whether or not another filter comes before it.
			sql="Select * from CYVORIA_LeaveWord Where 1=1";
			// Only an empty string skips the keyword filter. A null Keywords passes this test,
			// EscapeSql returns null, and the null concatenates as empty text, giving like '%%'
			// patterns.
			if(leaveWord.Keywords!=""){
				string keywords=EscapeSql(leaveWord.Keywords);
				// The escaped term is matched as a substring of nickname, email or content, and a
				// row matching any one of the three is kept.
				sql+=" and (NickName like '%"+keywords+"%' or Email like '%"+keywords+"%' or Content like '%"+keywords+"%')";
			}
			// State "1" keeps replied messages, "2" keeps unreplied ones, and any other value,
			// including empty or null, adds no reply filter.
			switch (leaveWord.State)
			{
				case "1":
					sql+=" and IsReply = true ";
					break;
				case "2":
					sql+=" and IsReply = false ";
					break;
			}
			
			// Rows are ordered by IsReply descending, then by newest LeaveID within each group.
			sql+=" Order By IsReply Desc ,LeaveID Desc";
			dataTable=Db.ExecuteDataTable(sql);
			return dataTable;
		}

		/// <summary>
		/// 取得已回复留言 前N条 显示在首页
		/// </summary>
		/// <returns>已回复留言表</returns>
		public DataTable GetIndexLeaveWord()
		{
			// The query has no row limit; every replied message is returned, newest first.
			sql="Select * from CYVORIA_LeaveWord Where IsReply = true Order By LeaveID DESC";
			dataTable=Db.ExecuteDataTable(sql);
			return dataTable;
		}

		/// <summary>
		/// 显示回复和自己发布的留言 会员专用
		/// </summary>
		/// <param name="leaveWord">留言类实体</param>
		/// <returns>临时留言表</returns>
		public DataTable GetTempLeaveWord(LeaveWord leaveWord)
		{
			// A member sees every message posted under their email plus every replied message from
			// anyone. A message that meets both conditions appears once, because they are joined
			// by or in one select.
			sql="Select * from CYVORIA_LeaveWord where Email='"+EscapeSql(leaveWord.Email)+"' or IsReply = true order by LeaveID desc";
			dataTable=Db.ExecuteDataTable(sql);
			return dataTable;
		}


		/// <summary>
		///  插入一个留言
		/// </summary>
		/// <param name="leaveWord">留言类</param>
		/// <returns>执行状况</returns>
		public bool LeaveWordInsert(LeaveWord leaveWord)
		{
			// The nine placeholders follow column order, and the array below must keep that order
			// because OLE DB binds by position.
			string strSql=@"Insert Into CYVORIA_LeaveWord([NickName], [Email], [Telephone], [IP], [Content], [ReplyContent], [IsReply], [LeaveDate], [ReplyDate]) 
						  values(@NickName, @Email, @Telephone, @IP, @Content, @ReplyContent, @IsReply, @LeaveDate, @ReplyDate)"; 
			OleDbParameter [] oleParams = new OleDbParameter [9];
			oleParams[0] = new OleDbParameter("@NickName", leaveWord.NickName);
			oleParams[1] = new OleDbParameter("@Email", leaveWord.Email);
			oleParams[2] = new OleDbParameter("@Telephone", leaveWord.Telephone);
			oleParams[3] = new OleDbParameter("@IP", leaveWord.IP);
			oleParams[4] = new OleDbParameter("@Content", leaveWord.Content);
			oleParams[5] = new OleDbParameter("@ReplyContent", leaveWord.ReplyContent);
			oleParams[6] = new OleDbParameter("@IsReply", leaveWord.IsReply);
			// Dates are sent as text from DateTime.ToString(), which formats with the current
			// culture, so the text the database receives depends on the running thread's culture.
			oleParams[7] = new OleDbParameter("@LeaveDate", leaveWord.LeaveDate.ToString());
			oleParams[8] = new OleDbParameter("@ReplyDate", leaveWord.ReplyDate.ToString());
			Db.ExecuteNonQuery(strSql, CommandType.Text,oleParams);
			return true;
		}
		
		/// <summary>
		/// 更新一个留言
		/// </summary>
		/// <param name="leaveWord">留言类</param>
		/// <returns>执行状况</returns>
		public bool LeaveWordUpdate(LeaveWord leaveWord)
		{
			// Every column is overwritten, so fields left unset on leaveWord replace the stored
			// values; @LeaveID is bound last to match its place in the Where clause.
			string strSql=@"Update CYVORIA_LeaveWord Set [NickName] = @NickName, [Email] = @Email, [Telephone] = @Telephone, [IP] = @IP, [Content] = @Content, 
						  [ReplyContent] = @ReplyContent, [IsReply] = @IsReply, [LeaveDate] = @LeaveDate, [ReplyDate] = @ReplyDate  
						  Where [LeaveID] = @LeaveID ";

			OleDbParameter [] oleParams = new OleDbParameter [10];
			oleParams[0] = new OleDbParameter("@NickName", leaveWord.NickName);
			oleParams[1] = new OleDbParameter("@Email", leaveWord.Email);
			oleParams[2] = new OleDbParameter("@Telephone", leaveWord.Telephone);
			oleParams[3] = new OleDbParameter("@IP", leaveWord.IP);
			oleParams[4] = new OleDbParameter("@Content", leaveWord.Content);
			oleParams[5] = new OleDbParameter("@ReplyContent", leaveWord.ReplyContent);
			oleParams[6] = new OleDbParameter("@IsReply", leaveWord.IsReply);
			oleParams[7] = new OleDbParameter("@LeaveDate", leaveWord.LeaveDate.ToString());
			oleParams[8] = new OleDbParameter("@ReplyDate", leaveWord.ReplyDate.ToString());
			oleParams[9] = new OleDbParameter("@LeaveID", leaveWord.ID);
			Db.ExecuteNonQuery(strSql, CommandType.Text,oleParams);
			return true;
		}

		/// <summary>
		/// 删除一个留言
		/// </summary>
		/// <param name="id">留言ID</param>
		/// <returns>执行状况</returns>
		public bool LeaveWordDelete(int id)
		{
			// Only the message with this LeaveID is removed.
			sql="Delete * from CYVORIA_LeaveWord where LeaveID =" +id;
			Db.ExecuteNonQuery(sql);
			return true;
		}
		#endregion

		#region 后台基本配置
		/// <summary>
		/// 取得基本配置信息
		/// </summary>
		/// <returns>配置信息一行数据</returns>
		public DataRow GetConfigInfo()
		{
			// The query text is set before the cache lookup but runs only on a cache miss.
			sql="select top 1 * from CYVORIA_Config ";
            // The cache key is the class-level dataConfig value. ConfigUpdate removes the same
            // key, which makes the next call here read the table again.
            dataCache = global::FenbeNor.Components.Utility.Cache.GetCache(dataConfig);
			if(dataCache==null)
			{
				dataRow=Db.ExecuteDataRow(sql);
				// A null row is not cached, so an empty config table is queried again on every
				// call.
				if(null!=dataRow)
				{
                    global::FenbeNor.Components.Utility.Cache.AddCache(dataConfig, dataRow);
				}
			}
			else
			{
				// On a hit, the cached object is cast back to DataRow without touching the
				// database.
				dataRow=(DataRow)dataCache;
			}
			return dataRow;
		}

		/// <summary>
		/// 修改基本配置
		/// </summary>
		/// <param name="config">基本配置类</param>
		/// <returns>执行状况</returns>
		public bool ConfigUpdate(Config config)
		{
			// All fourteen parameters are positional, and @ConfigID is last in both the statement
			// and the array. The update targets config.ID, while GetConfigInfo reads whichever row
			// comes first.
			string strSql=@"Update CYVORIA_Config Set [ShopName] = @ShopName, [Domain] = @Domain, [KeyWords] = @KeyWords, [Description] = @Description, [Email] = @Email, [FootInfo] = @FootInfo, 
						  [otherConfig] = @otherConfig, [Filter] = @Filter, [BasicConfig] = @BasicConfig, [DefaultTemplate] = @DefaultTemplate, 
						  [SystemConfig] = @SystemConfig, [CacheConfig] = @CacheConfig, [ServerClause] = @ServerClause  
						  Where [ConfigID] = @ConfigID ";

			OleDbParameter [] oleParams = new OleDbParameter [14];
			oleParams[0] = new OleDbParameter("@ShopName", config.ShopName);
			oleParams[1] = new OleDbParameter("@Domain", config.Domain);
			oleParams[2] = new OleDbParameter("@KeyWords", config.KeyWords);
			oleParams[3] = new OleDbParameter("@Description", config.Description);
			oleParams[4] = new OleDbParameter("@Email", config.Email);
			oleParams[5] = new OleDbParameter("@FootInfo", config.FootInfo);
			oleParams[6] = new OleDbParameter("@otherConfig", config.OtherConfig);
			oleParams[7] = new OleDbParameter("@Filter", config.Filter);
			// BasicConfig and SystemConfig are each stored as one string built by the Config
			// object.
			oleParams[8] = new OleDbParameter("@BasicConfig", config.GetBasicConfigString());
			oleParams[9] = new OleDbParameter("@DefaultTemplate", config.CurrentTemplate);
			oleParams[10] = new OleDbParameter("@SystemConfig", config.GetSystemConfigString());
			oleParams[11] = new OleDbParameter("@CacheConfig", config.CacheConfig);
			oleParams[12] = new OleDbParameter("@ServerClause", config.ServerClause);
			oleParams[13] = new OleDbParameter("@ConfigID", config.ID);
			Db.ExecuteNonQuery(strSql, CommandType.Text,oleParams);
            // Removing the cached row after the write makes the next GetConfigInfo call reload it;
            // removing it before the write would let a read in between cache the old values again.
            global::FenbeNor.Components.Utility.Cache.RemoveCache(dataConfig);
			return true;
		}
		#endregion

		#region 商品咨询

		/// <summary>
		/// 取得所有留言
		/// </summary>
		/// <returns>留言表</returns>
		public DataTable GetComment()
		{
			// No ordering is requested, so the rows come back in whatever order the database
			// returns them.
			sql="select * from CYVORIA_Comment ";
			dataTable=Db.ExecuteDataTable(sql);
			return dataTable;
		}

		/// <summary>
		/// 取得留言一行信息数据
		/// </summary>
		/// <returns>留言表</returns>
		public DataRow GetComment(int commentID)
		{
			// A local dataRow hides the class field here, so this lookup leaves the shared dataRow
			// untouched.
			sql="select * from CYVORIA_Comment where CommentID = "+commentID;
			DataRow dataRow=Db.ExecuteDataRow(sql);
			return dataRow;
		}

		/// <summary>
		/// 取得已审核的一种商品的留言
		/// </summary>
		/// <param name="goodsID">商品编号</param>
		/// <returns>已审核留言表</returns>
		public DataTable GetCommentForGoods(int goodsID)
		{
			// Only comments with ShowType true are returned for the given goods ID, and the local
			// dataTable keeps the shared field unchanged.
			sql="select * from CYVORIA_Comment where ShowType = true and goodsID = "+goodsID;
			DataTable dataTable=Db.ExecuteDataTable(sql);
			return dataTable;
		}

		/// <summary>
		/// 取得所有留言和相关商品
		/// </summary>
		/// <returns>联合视图表</returns>
		public DataTable GetCommentAndGoods()
		{
            // The inner join drops comments whose GoodsID has no matching goods row; rows are
            // ordered by JoinDate descending.
            sql = @"select c.CommentID as CommentID,c.NickName as NickName,c.Email as Email,c.Content as Content,c.JoinDate as JoinDate,c.ShowType as ShowType,g.GoodsName as GoodsName,c.GoodsID as GoodsID,IsReply,ReplyContent from 
                CYVORIA_Comment c inner join CYVORIA_Goods g on c.GoodsID = g.GoodsID order by c.JoinDate desc";
			dataTable=Db.ExecuteDataTable(sql);
			if(null!=dataTable)
			{
				// The sort applies only to the table's DefaultView, which is what data binding to
				// the table uses; the Rows collection itself stays in JoinDate order.
				dataView=dataTable.DefaultView;
				dataView.Sort=" CommentID desc ";
			}
			return dataTable;
		}
		/// <summary>
		/// 搜索留言.
		/// </summary>
		/// <param name="comment">搜索类实体.</param>
		/// <returns>联合视图表.</returns>
		public DataTable SearchComment(Comment comment)
		{
			// Filter text is appended to the class-level where field, which is then placed after
			// where in the join query below. The keyword is matched against goods name, email,
			// nickname and content.
			if(comment.Keywords!=""){
				string keywords=EscapeSql(comment.Keywords);
				where += " and (GoodsName like'%"+keywords+"%' or Email like '%"+keywords+"%' or NickName like'%"+keywords+"%' or Content like '%"+keywords+"%') ";
			}
			// IsPass "1" keeps comments with ShowType true, "2" keeps those with ShowType false,
			// and other values add no filter.
			switch (comment.IsPass)
			{
				case "1":
					where += " and ShowType = true";
					break;
				case "2":
					where += " and ShowType = false";
					break;
			}
            // g.GoodsName is selected alongside c.*, so each row carries the name from the joined
            // goods row.
            sql = "select g.GoodsName,c.* from CYVORIA_Comment c inner join CYVORIA_Goods g on c.GoodsID = g.GoodsID where " + where + " order by c.JoinDate desc";
			dataTable=Db.ExecuteDataTable(sql);
			return dataTable;
		}

		/// <summary>
		/// 插入一个留言
		/// </summary>
		/// <param name="comment">留言类</param>
		/// <returns>执行状况</returns>
		public bool CommentInsert(Comment comment)
		{
			// The eight placeholders follow column order, and the array below must follow the same
			// order because OLE DB binds by position.
			string strSql=@"Insert Into CYVORIA_Comment([GoodsID], [NickName], [Email], [Content], [JoinDate], [ShowType], [IsReply], [ReplyContent]) 
						  values(@GoodsID, @NickName, @Email, @Content, @JoinDate, @ShowType, @IsReply, @ReplyContent)"; 

			OleDbParameter [] oleParams = new OleDbParameter [8];
			oleParams[0] = new OleDbParameter("@GoodsID", comment.GoodsID);
			oleParams[1] = new OleDbParameter("@NickName", comment.NickName);
			oleParams[2] = new OleDbParameter("@Email", comment.Email);
			oleParams[3] = new OleDbParameter("@Content", comment.Content);
			// JoinDate goes in as culture-formatted text from ToString().
			oleParams[4] = new OleDbParameter("@JoinDate", comment.JoinDate.ToString());
			oleParams[5] = new OleDbParameter("@ShowType", comment.ShowType);
			oleParams[6] = new OleDbParameter("@IsReply", comment.IsReply);
			oleParams[7] = new OleDbParameter("@ReplyContent", comment.ReplyContent);
			Db.ExecuteNonQuery(strSql, CommandType.Text,oleParams);
			return true;
		}

		/// <summary>
		/// 更新一个留言
		/// </summary>
		/// <param name="comment">留言类</param>
		/// <returns>执行状况</returns>
		public bool CommentUpdate(Comment comment)
		{
			string strSql=@"Update CYVORIA_Comment Set [GoodsID] = @GoodsID, [NickName] = @NickName, [Email] = @Email, [Content] = @Content, [JoinDate] = @JoinDate, 
						  [ShowType] = @ShowType, [IsReply] = @IsReply, [ReplyContent] = @ReplyContent  
						  Where [CommentID] = @CommentID ";

			// The key is comment.CommentID, bound last to match the Where clause; every other
			// column, including GoodsID and JoinDate, is replaced from the object.
			OleDbParameter [] oleParams = new OleDbParameter [9];
			oleParams[0] = new OleDbParameter("@GoodsID", comment.GoodsID);
			oleParams[1] = new OleDbParameter("@NickName", comment.NickName);
			oleParams[2] = new OleDbParameter("@Email", comment.Email);
			oleParams[3] = new OleDbParameter("@Content", comment.Content);
			oleParams[4] = new OleDbParameter("@JoinDate", comment.JoinDate.ToString());
			oleParams[5] = new OleDbParameter("@ShowType", comment.ShowType);
			oleParams[6] = new OleDbParameter("@IsReply", comment.IsReply);
			oleParams[7] = new OleDbParameter("@ReplyContent", comment.ReplyContent);
			oleParams[8] = new OleDbParameter("@CommentID", comment.CommentID);
			Db.ExecuteNonQuery(strSql, CommandType.Text,oleParams);
			return true;
		}

		/// <summary>
		/// 删除一个留言
		/// </summary>
		/// <param name="commentID">留言编号</param>
		/// <returns>执行状况</returns>
		public bool CommentDelete(int commentID)
		{
			sql="Delete * from CYVORIA_Comment where CommentID="+commentID;
			Db.ExecuteNonQuery(sql);
			return true;
		}
		#endregion

		#region 导航管理
		/// <summary>
		/// 取得所有导航数据
		/// </summary>
		/// <returns>导航表</returns>
		public DataTable GetNavigation()
		{
			// Ascending Orders is the order SwitchNavigation works against: Up moves an entry to
			// the nearest smaller value.
			sql="Select * From CYVORIA_Navigation Order by Orders";
			dataTable=Db.ExecuteDataTable(sql);
			return dataTable;
		}

		/// <summary>
		/// 取得一行导航数据信息
		/// </summary>
		/// <param name="navigationID">导航编号</param>
		/// <returns>导航一行信息数据</returns>
		public DataRow GetNavigation(int navigationID)
		{
			// This overload runs the full-table query and depends on it leaving its result in the
			// shared dataTable field. Select then filters that table in memory; for example,
			// navigationID 5 becomes the filter NID=5.
			GetNavigation();
			dataRows=dataTable.Select("NID="+navigationID);
			// If no row has that NID, the array is empty and indexing [0] throws
			// IndexOutOfRangeException.
			return dataRows[0];
		}

		/// <summary>
		/// 增加一行导航数据
		/// </summary>
		/// <param name="navigation">导航类</param>
		/// <returns>执行状况</returns>
		public bool NavigationInsert(Navigation navigation)
		{
			// Name and Url are quoted and escaped, while Type, Hidden and Orders are written
			// unquoted in their default string form.
			sql="Insert Into CYVORIA_Navigation(NName,NUrl,Ntype,Hidden,orders) values('"
				+EscapeSql(navigation.Name)+"','"+EscapeSql(navigation.Url)+"',"+navigation.Type+","+navigation.Hidden+","+navigation.Orders+")";
			Db.ExecuteNonQuery(sql);

			// The new NID is taken as the highest in the table and written back into
			// navigation.ID.
			sql="Select Top 1 NID From CYVORIA_Navigation Order by NID DESC";
			navigation.ID=Convert.ToInt32(Db.ExecuteDataRow(sql)[0]);

			// Orders is reset to the new NID so the entry sorts last under GetNavigation's
			// ascending order; for example, NID 12 gets Orders 12, replacing whatever
			// navigation.Orders held.
			sql="Update CYVORIA_Navigation SET Orders = "+navigation.ID+" Where NID="+navigation.ID;
			Db.ExecuteNonQuery(sql);
            // Dropping the DataNavigation cache entry after the write stops a cached copy from
            // outliving the change; the update, delete and switch methods do the same.
            global::FenbeNor.Components.Utility.Cache.RemoveCache("DataNavigation");
			return true;
		}

		/// <summary>
		/// 更新一行导航数据
		/// </summary>
		/// <param name="navigation">导航类</param>
		/// <returns>执行状况</returns>
		public bool NavigationUpdate(Navigation navigation)
		{
			// Orders is overwritten from navigation.Orders, so the caller must supply the current
			// value to keep the entry's position.
			sql="Update CYVORIA_Navigation SET NName='"+
				EscapeSql(navigation.Name)+"',NUrl='"+
				EscapeSql(navigation.Url)+"',NType="+
				navigation.Type+",Hidden="+
				navigation.Hidden+",orders="+
				navigation.Orders+" Where NID="+navigation.ID;
			Db.ExecuteNonQuery(sql);
            global::FenbeNor.Components.Utility.Cache.RemoveCache("DataNavigation");
			return true;
		}

		/// <summary>
		/// 删除指定编号的导航数据
		/// </summary>
		/// <param name="navigationID">导航编号</param>
		/// <returns>执行状况</returns>
		public bool NavigationDelete(int navigationID)
		{
			// Deleting leaves a gap in Orders, which the switch logic tolerates because it looks
			// for the nearest value rather than the next integer.
			sql="Delete From CYVORIA_Navigation Where NID="+navigationID;
			Db.ExecuteNonQuery(sql);
            global::FenbeNor.Components.Utility.Cache.RemoveCache("DataNavigation");
			return true;
		}

		/// <summary>
		/// 上下切换导航
		/// </summary>
		/// <param name="navigation">导航类</param>
		/// <param name="state">切换方向</param>
		/// <returns>执行状况</returns>
		public bool SwitchNavigation(Navigation navigation,string state)
		{
			// Up takes the nearest smaller Orders, which is earlier in GetNavigation's ascending
			// list; any string other than exactly "Up" moves the entry down.
			if(state=="Up"){
				sql="Select Top 1 * FROM CYVORIA_Navigation Where Orders < "+navigation.Orders+" Order by Orders Desc";
			}else{
				sql="Select Top 1 * FROM CYVORIA_Navigation Where Orders > "+navigation.Orders+" Order by Orders ASC";
			}
			dataTable=Db.ExecuteDataTable(sql);
			if(dataTable!=null)
			{
				// Column 0 of the neighbour row is used as its NID. This depends on NID being the
				// first column of CYVORIA_Navigation.
				sql="Update CYVORIA_Navigation Set Orders="+navigation.Orders+" Where NID="+dataTable.Rows[0][0];
				Db.ExecuteNonQuery(sql);
				// The neighbour's Orders value comes from the fetched table, so it is still the
				// pre-swap value here. Example: an entry at Orders 7 and a neighbour at Orders 4
				// end at 4 and 7.
				sql="Update CYVORIA_Navigation Set Orders="+dataTable.Rows[0]["Orders"]+" Where NID="+navigation.ID;
				Db.ExecuteNonQuery(sql);
                // The cache entry is dropped only inside this branch, after both updates.
                global::FenbeNor.Components.Utility.Cache.RemoveCache("DataNavigation");
			}
			return true;
		}
		#endregion

		#region 帮助留言管理

		/// <summary>
		/// 取得所有帮助信息
		/// </summary>
		/// <returns>帮助信息表</returns>
		public DataTable GetHelp()
		{
			// Newest help entries come first, by descending HelpID; the result is returned
			// directly and the shared dataTable field is not set.
			sql="Select * from CYVORIA_Help order by HelpID desc ";
			return Db.ExecuteDataTable(sql);
			
		}
		
		/// <summary>
		/// 取得帮助类的所有信息
		/// </summary>
		/// <param name="classID">帮助类编号</param>
		/// <returns>帮助信息表</returns>
		public DataTable GetClassHelps(int classID)
		{
            sql = "Select * From Cyvoria_Help Where ClassID=" + classID + " Order By HelpID DESC";
			return Db.ExecuteDataTable(sql);
		}

		/// <summary>
		/// 取得帮助信息一行信息
		/// </summary>
		/// <param name="helpID">帮助编号</param>
		/// <returns>帮助信息一行信息数据</returns>
		public DataRow GetHelp(int helpID)
		{
            // The single-row result is returned directly, without touching the shared dataRow
            // field.
            sql = "Select * From CYVORIA_Help Where HelpID=" + helpID;
			return Db.ExecuteDataRow(sql);
		}

		/// <summary>
		/// 搜索帮助信息
		/// </summary>
		/// <param name="h">搜索帮助类</param>
		/// <returns>搜索帮助表</returns>
		public DataTable SearchHelp(Help h)
		{
			// Only the title is matched, as a substring of the escaped key; an empty key yields
			// like '%%', which matches every entry with a non-null title.
			sql="Select * From CYVORIA_Help Where HelpTitle like '%"+EscapeSql(h.Key)+"%' Order BY HelpID DESC";
			return Db.ExecuteDataTable(sql);
		}

		/// <summary>
		/// 分类搜索帮助信息
		/// </summary>
		/// <returns>联合视图表</returns>
		public DataTable GetHelpClassAndHelp()
		{
            // The inner join leaves out help entries whose ClassID has no class row, for example
            // after HelpClassDelete without HelpDeleteClass. No ordering is applied.
            sql = @" select h.HelpID as HelpID,h.JoinDate,h.HelpTitle as HelpTitle,hc.ClassID,hc.ClassName as ClassName from CYVORIA_Help h inner join
                     CYVORIA_HelpClass hc on h.ClassID = hc.ClassID ";
			dataTable=Db.ExecuteDataTable(sql);
			return dataTable;
		}


		/// <summary>
		/// 插入一条帮助信息
		/// </summary>
		/// <param name="h">帮助类</param>
		/// <returns>执行状况</returns>
		public bool HelpInsert(Help h)
		{
			// The placeholders follow column order, and the array below must match it because OLE
			// DB binds by position.
			string strSql=@"Insert Into CYVORIA_Help([ClassID], [HelpTitle], [HelpContent], [JoinDate]) 
						  values(@ClassID, @HelpTitle, @HelpContent, @JoinDate)"; 

			OleDbParameter [] oleParams = new OleDbParameter [4];
			oleParams[0] = new OleDbParameter("@ClassID", h.ClassID);
			oleParams[1] = new OleDbParameter("@HelpTitle", h.Title);
			oleParams[2] = new OleDbParameter("@HelpContent", h.Content);
			oleParams[3] = new OleDbParameter("@JoinDate", h.JoinDate.ToString()); 

			Db.ExecuteNonQuery(strSql, CommandType.Text,oleParams);
			return true;
		}

		/// <summary>
		/// 更新一条帮助信息
		/// </summary>
		/// <param name="h">帮助类</param>
		/// <returns>执行状况</returns>
		public bool HelpUpdate(Help h)
		{
			// @HelpID is last in both the statement and the array; every other column, JoinDate
			// included, is replaced.
			string strSql=@"Update CYVORIA_Help Set [ClassID] = @ClassID, [HelpTitle] = @HelpTitle, [HelpContent] = @HelpContent, [JoinDate] = @JoinDate  
						  Where [HelpID] = @HelpID ";

			OleDbParameter [] oleParams = new OleDbParameter [5];
			oleParams[0] = new OleDbParameter("@ClassID", h.ClassID);
			oleParams[1] = new OleDbParameter("@HelpTitle", h.Title);
			oleParams[2] = new OleDbParameter("@HelpContent", h.Content);
			oleParams[3] = new OleDbParameter("@JoinDate", h.JoinDate.ToString());
			oleParams[4] = new OleDbParameter("@HelpID", h.ID);
			Db.ExecuteNonQuery(strSql, CommandType.Text,oleParams);
			return true;
		}

		/// <summary>
		/// 删除一条帮助信息
		/// </summary>
		/// <param name="helpID">帮助编号</param>
		/// <returns>执行状况</returns>
		public bool HelpDelete(int helpID)
		{
            sql = "Delete * from CYVORIA_Help where HelpID=" + helpID;
			Db.ExecuteNonQuery(sql);
			return true;
		}


		/// <summary>
		/// 取得帮助分类所有信息
		/// </summary>
		/// <returns>帮助分类表</returns>
		public DataTable GetHelpClass()
		{
			// Help classes sort by Orders descending, the reverse of links and navigation, with
			// ClassID descending breaking ties.
			sql="Select * from CYVORIA_HelpClass Order BY Orders Desc,ClassID DESC";
			dataTable=Db.ExecuteDataTable(sql);
			return dataTable;
		}

		/// <summary>
		/// 取得帮助分类一行信息
		/// </summary>
		/// <param name="classID">帮助分类编号</param>
		/// <returns>帮助分类一行信息数据</returns>
		public DataRow GetHelpClass(int classID)
		{
            // The row is also stored in the shared dataRow field.
            sql = "Select * from CYVORIA_HelpClass Where ClassID = " + classID;
			dataRow=Db.ExecuteDataRow(sql);
			return dataRow;
		}

		/// <summary>
		/// 取得n行帮助分类信息
		/// </summary>
		/// <param name="_listCount">取得的数量</param>
		/// <returns>帮助分类表</returns>
		public DataTable GetHelpClassTop(Int32 _listCount)
		{
			// _listCount goes straight into the top clause, and no ordering is given, so which
			// classes come back is up to the database.
			sql="Select top "+_listCount+" * from CYVORIA_HelpClass";
			return Db.ExecuteDataTable(sql);
		}


		/// <summary>
		/// 添加一个分类
		/// </summary>
		/// <param name="hc">帮助分类类</param>
		/// <returns>执行状况</returns>
		public bool HelpClassInsert(HelpClass hc)
		{
			string strSql=@"Insert Into CYVORIA_HelpClass([ClassName], [Orders], [JoinDate]) 
						  values(@ClassName, @Orders, @JoinDate)"; 

			OleDbParameter [] oleParams = new OleDbParameter [3];
			oleParams[0] = new OleDbParameter("@ClassName", hc.Name);
			oleParams[1] = new OleDbParameter("@Orders", hc.Orders);
			oleParams[2] = new OleDbParameter("@JoinDate", hc.JoinDate.ToString()); 

			Db.ExecuteNonQuery(strSql, CommandType.Text,oleParams);

			// The new ClassID is taken as the highest in the table and stored in hc.ID.
			sql="select top 1 ClassID from CYVORIA_HelpClass order by ClassID desc ";
			hc.ID= Convert.ToInt32(Db.ExecuteDataRow(sql)[0]);

            // Seeding Orders with the ID puts a new class first, because GetHelpClass lists Orders
            // descending; for example, ClassID 9 gets Orders 9. The Orders value supplied in hc
            // lasts only until this update.
            sql = "update CYVORIA_HelpClass Set Orders =" + hc.ID + " where ClassID=" + hc.ID;
			Db.ExecuteNonQuery(sql);
			return true;

		}

		/// <summary>
		/// 更新一个分类信息
		/// </summary>
		/// <param name="hc">帮助分类类</param>
		/// <returns>执行状况</returns>
		public bool HelpClassUpdate(HelpClass hc)
		{
			// Orders comes from hc, so the caller must pass the stored value to keep the class's
			// position.
			string strSql=@"Update CYVORIA_HelpClass Set [ClassName] = @ClassName, [Orders] = @Orders, [JoinDate] = @JoinDate  
						  Where [ClassID] = @ClassID ";

			OleDbParameter [] oleParams = new OleDbParameter [4];
			oleParams[0] = new OleDbParameter("@ClassName", hc.Name);
			oleParams[1] = new OleDbParameter("@Orders", hc.Orders);
			oleParams[2] = new OleDbParameter("@JoinDate", hc.JoinDate.ToString());
			oleParams[3] = new OleDbParameter("@ClassID", hc.ID);
			Db.ExecuteNonQuery(strSql, CommandType.Text,oleParams);
			return true;
		}

		/// <summary>
		/// 删除一个帮助分类里的所有帮助信息
		/// </summary>
		/// <param name="classID">帮助分类编号</param>
		/// <returns>执行状况</returns>
		public bool HelpDeleteClass(int classID)
		{
            // This removes every help entry in the class but not the class itself; HelpClassDelete
            // removes only the class row, so deleting both takes two calls.
            sql = "Delete * from CYVORIA_Help Where ClassID=" + classID;
			Db.ExecuteNonQuery(sql);
			return true;
		}

		/// <summary>
		/// 删除一个分类
		/// </summary>
		/// <param name="classID">帮助分类编号</param>
		/// <returns>执行状况</returns>
		public bool HelpClassDelete(int classID)
		{
            sql = "Delete * from CYVORIA_HelpClass Where ClassID=" + classID;
			Db.ExecuteNonQuery(sql);
			return true;
		}

		/// <summary>
		/// 分类的上下切换
		/// </summary>
		/// <param name="hc">帮助分类类</param>
		/// <param name="state">切换方向</param>
		/// <returns>执行状况</returns>
		public bool SwitchHelpClass(HelpClass hc,string state)
		{
			// The directions are reversed relative to links and navigation. Because classes are
			// listed by Orders descending, Up takes the nearest larger Orders and any other state
			// takes the nearest smaller one.
			if (state=="Up")
			{
				sql="Select Top 1 * from CYVORIA_HelpClass where Orders > "+ hc.Orders +" Order by Orders asc";
			}
			else
			{
				sql="Select top 1 * from CYVORIA_HelpClass where Orders < "+hc.Orders +" Order by Orders Desc";
			}
			dataTable=Db.ExecuteDataTable(sql);
			if(dataTable!=null)
			{
				// The two Orders values are swapped. Example: hc at Orders 3 (ClassID 2) and a
				// neighbour at Orders 6 (ClassID 5) end at 6 and 3, which moves hc above the
				// neighbour in descending lists.
				sql="Update CYVORIA_HelpClass Set Orders="+hc.Orders+" where ClassID="+dataTable.Rows[0]["ClassID"];
				Db.ExecuteNonQuery(sql);
				sql="Update CYVORIA_HelpClass Set Orders="+dataTable.Rows[0]["Orders"]+" where ClassID="+hc.ID;
				Db.ExecuteNonQuery(sql);
			}
			return true;
			
		}
		#endregion

		#region Vip会员配送方式
		/// <summary>
		/// 取得配送方式
		/// </summary>
		/// <returns>配送方式表</returns>
		public DataTable GetSendMethod()
		{
			// Every delivery-method row is returned unsorted and also left in the shared dataTable
			// field.
			sql="SELECT * FROM CYVORIA_SendMethod";

			dataTable=Db.ExecuteDataTable(sql);
			return dataTable;
		}

		#endregion

		#endregion

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value">原始字符串</param>
		/// <returns>转义后的字符串</returns>
		private static string EscapeSql(string value)
		{
			// Each single quote is doubled, so it's becomes it''s and stays inside a quoted SQL
			// literal. Null is returned as null, and other characters pass through unchanged.
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
