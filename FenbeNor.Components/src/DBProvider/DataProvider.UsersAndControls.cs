/*
 * Builds Jet/Access-style SQL and runs it through Db for dispatch statistics, user habits, user
 * groups, user details, and user controls with their attributes and controls, plus one mail
 * template insert. Each method builds its SQL and hands it to Db, then returns a DataRow, a
 * DataTable, a count or a success flag. Dispatch works in two steps: SetCarrierOrderForm stamps
 * pending order details with one shared RequestTime. GetCarrierHistory then groups by that stamp,
 * and GetCarrierHistoryDetail expands one stamp per goods item. Many methods assign to the members
 * sql, dataTable and dataRow rather than to locals, so each call overwrites what the previous call
 * left there. Parameterized statements rely on OleDb binding parameters by position, so each
 * parameter array follows the placeholder order of its SQL.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.Control;
using FenbeNor.Components.Business.UserHabits;

namespace FenbeNor.Components.DBProvider //ADO.NET数据访问基础类
{
    /// <summary>
    /// 数据库访问和处理类
    /// </summary>
	public partial class DataProvider : IDataProvider
	{
		#region 调度
		/// <summary>
		/// 设定指定调度商的已调度订单数量
		/// </summary>
		public bool SetCarrierOrderForm(int _feederID)
		{
			// _result stays false unless the update touches at least one row.
			bool _result = false;
			int _rowcount;

			string _sql;
			// Feeder -1 flags pending details for every feeder, 0 flags only details with FeederID
			// 0, and any other value flags only that feeder. All three branches limit the update
			// to details that are not yet requested and whose order has State = 3.
			if (_feederID == -1) {
				// Every row flagged in one call gets the same RequestTime text, built from
				// DateTime.Now in the current culture's default format inside Access # delimiters.
				// GetCarrierHistory groups on this value, so one call acts as one dispatch batch.
				_sql = "Update CYVORIA_OrderFormDetail Set IsRequest =True ,RequestTime=#" + DateTime.Now.ToString() + "#  Where IsRequest = false and OrderFormNum in(select OrderFormNum From CYVORIA_OrderForm Where State = 3)";
			} else if (_feederID == 0) {
				_sql = "Update CYVORIA_OrderFormDetail Set IsRequest =True ,RequestTime=#" + DateTime.Now.ToString() + "#  Where IsRequest = false and FeederID = 0 and OrderFormNum in(select OrderFormNum From CYVORIA_OrderForm Where State = 3)";
			} else {
				_sql = "Update CYVORIA_OrderFormDetail Set IsRequest =True ,RequestTime=#" + DateTime.Now.ToString() + "#  Where IsRequest = false and FeederID = " + _feederID.ToString() + " and OrderFormNum in(select OrderFormNum From CYVORIA_OrderForm Where State = 3) ";
			}
			// The count is the number of detail rows flagged. Calling again straight away finds
			// none, because IsRequest is now true, and so returns false.
			_rowcount = Db.ExecuteNonQuery(_sql);
			if (_rowcount != 0) {
				_result = true;
			}

			return _result;
		}

		/// <summary>
		/// 取得给定调度商历史调度统计数据
		/// </summary>
		public DataTable GetCarrierHistory(int _feederID, string startTime, string endTime)
		{
			string _sql;
			// Both bounds lose any # characters and are re-parsed by ToAccessDateLiteral, so the
			// literal placed between # below always has one fixed layout. Text that does not parse
			// makes DateTime.Parse throw FormatException.
			if (startTime != null) startTime = ToAccessDateLiteral(startTime.Replace("#", ""));
			if (endTime != null) endTime = ToAccessDateLiteral(endTime.Replace("#", ""));
			//非指定调度商
			if (_feederID < 1) {
				//指定无供货商
				if (_feederID == 0) {
					// The date range applies only when both bounds are given; if either is null,
					// the query covers all requested history for the branch. The single &
					// evaluates both null checks, which has no side effect here.
					if (startTime != null & endTime != null) {
						// FeederID 0 rows carry the fixed label as FeederName instead of a
						// provider name. GoodsCount is summed per RequestTime, so each result row
						// is one batch stamped by SetCarrierOrderForm.
						_sql = "SELECT a.RequestTime,a.FeederID AS FeederID, '无供货商' AS FeederName,sum(a.GoodsCount) AS GoodsCount FROM CYVORIA_OrderFormDetail AS a,CYVORIA_OrderForm AS c WHERE a.OrderFormNum=c.OrderFormNum and a.FeederID =0 and a.IsRequest = true and a.RequestTime>=#" + startTime.ToString() + "# and a.RequestTime <=#" + endTime.ToString() + "# Group by a.FeederID,a.RequestTime";
					} else {
						_sql = "SELECT a.RequestTime,a.FeederID AS FeederID, '无供货商' AS FeederName,sum(a.GoodsCount) AS GoodsCount FROM CYVORIA_OrderFormDetail AS a,CYVORIA_OrderForm AS c WHERE a.OrderFormNum=c.OrderFormNum and a.FeederID =0 and a.IsRequest = true Group by a.FeederID,a.RequestTime";
					}
				} else {
					// Negative IDs return every feeder. The first SELECT takes nonzero feeders and
					// looks up RealName in CYVORIA_GoodsProvider, and the UNION adds FeederID 0
					// rows under the fixed label. Both halves must keep the same four columns in
					// the same order.
					if (startTime != null & endTime != null) {
						_sql = "SELECT a.RequestTime,a.FeederID AS FeederID,(select RealName from CYVORIA_GoodsProvider e where a.FeederID =e.ID) AS FeederName,sum(a.GoodsCount) AS GoodsCount FROM CYVORIA_OrderFormDetail AS a, CYVORIA_OrderForm AS c WHERE a.OrderFormNum=c.OrderFormNum and a.FeederID <>0 and a.IsRequest = true and a.IsRequest = true and a.RequestTime>=#" + startTime.ToString() + "# and a.RequestTime <=#" + endTime.ToString() + "# Group BY a.FeederID,a.RequestTime Order BY a.FeederID UNION SELECT a.RequestTime,a.FeederID AS FeederID, '无供货商' AS FeederName, sum(a.GoodsCount) AS GoodsCount FROM CYVORIA_OrderFormDetail AS a,CYVORIA_OrderForm AS c WHERE a.OrderFormNum=c.OrderFormNum  and a.FeederID =0 and a.IsRequest = true and a.RequestTime>=#" + startTime.ToString() + "# and a.RequestTime <=#" + endTime.ToString() + "# Group by a.FeederID,a.RequestTime";
					} else {
						_sql = "SELECT a.RequestTime,a.FeederID AS FeederID,(select RealName from CYVORIA_GoodsProvider e where a.FeederID =e.ID) AS FeederName,sum(a.GoodsCount) AS GoodsCount FROM CYVORIA_OrderFormDetail AS a, CYVORIA_OrderForm AS c WHERE a.OrderFormNum=c.OrderFormNum and a.FeederID <>0 and a.IsRequest = true and a.IsRequest = true Group BY a.FeederID ,a.RequestTime Order BY a.FeederID UNION SELECT a.RequestTime,a.FeederID AS FeederID, '无供货商' AS FeederName, sum(a.GoodsCount) AS GoodsCount FROM CYVORIA_OrderFormDetail AS a,CYVORIA_OrderForm AS c WHERE a.OrderFormNum=c.OrderFormNum  and a.FeederID =0 and a.IsRequest = true Group by a.FeederID,a.RequestTime";
					}
				}
			//指定调度商
			} else {
				if (startTime != null & endTime != null) {
					// A positive ID limits the rows to that feeder. A feeder with no
					// CYVORIA_GoodsProvider row gets a null FeederName from the correlated
					// subquery.
					_sql = "SELECT a.RequestTime,a.FeederID AS FeederID,(select RealName from CYVORIA_GoodsProvider e where a.FeederID =e.ID) AS FeederName,sum(a.GoodsCount) AS GoodsCount  FROM CYVORIA_OrderFormDetail AS a, CYVORIA_OrderForm AS c WHERE a.OrderFormNum=c.OrderFormNum and a.FeederID= " + _feederID.ToString() + " and a.IsRequest = true and a.RequestTime>=#" + startTime.ToString() + "# and a.RequestTime <=#" + endTime.ToString() + "# Group BY a.FeederID ,a.RequestTime Order BY a.FeederID";
				} else {
					_sql = "SELECT a.RequestTime,a.FeederID AS FeederID,(select RealName from CYVORIA_GoodsProvider e where a.FeederID =e.ID) AS FeederName,sum(a.GoodsCount) AS GoodsCount  FROM CYVORIA_OrderFormDetail AS a, CYVORIA_OrderForm AS c WHERE a.OrderFormNum=c.OrderFormNum and a.FeederID= " + _feederID.ToString() + " and a.IsRequest = true Group BY a.FeederID ,a.RequestTime Order BY a.FeederID";
				}
			}
			// The join on OrderFormNum keeps only details whose order row exists in
			// CYVORIA_OrderForm.
			return Db.ExecuteDataTable(_sql);
		}

		/// <summary>
		/// 将日期字符串转换为 Access 日期文本
		/// </summary>
		private static string ToAccessDateLiteral(string value)
		{
			// Only the parse step depends on the current culture. The output always has a
			// four-digit year, two-digit month and day, and a 24-hour clock with seconds, so a
			// value with a 2 PM time comes out as 14:xx:xx whatever the culture's own pattern is.
			return DateTime.Parse(value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 取得给定调度商给定日期历史调度统计数据
		/// </summary>
		public DataTable GetCarrierHistoryDetail(int _feederID, DateTime carrierTime)
		{
			// carrierTime is written with DateTime.ToString() in the current culture, not through
			// ToAccessDateLiteral. It is matched with = against RequestTime, so only details whose
			// stamp equals it exactly are returned, such as a RequestTime read back from
			// GetCarrierHistory.
			string _sql;
			//非指定调度商
			if (_feederID < 1) {
				//指定无供货商
				if (_feederID == 0) {
					// The grouping adds GoodsID, GoodsName, basePrice and MemberPrice. The same
					// goods at two different prices within one batch therefore yields two rows.
					_sql = "SELECT a.RequestTime,a.FeederID AS FeederID, '无供货商' AS FeederName, a.GoodsID AS GoodsID,a.GoodsName, sum(a.GoodsCount) AS GoodsCount,a.basePrice,a.MemberPrice FROM CYVORIA_OrderFormDetail AS a, CYVORIA_OrderForm AS c\tWHERE a.OrderFormNum=c.OrderFormNum and a.FeederID =0 and a.IsRequest = true and a.RequestTime=#" + carrierTime.ToString() + "# Group by a.FeederID , a.GoodsID,a.GoodsName,a.RequestTime,a.basePrice,a.MemberPrice";
				} else {
					// As in GetCarrierHistory, negative IDs combine nonzero feeders with FeederID
					// 0 rows. Both SELECTs list the same eight columns in the same order.
					_sql = "SELECT a.RequestTime,a.FeederID AS FeederID,(select RealName from CYVORIA_GoodsProvider e where a.FeederID =e.ID) AS FeederName,a.GoodsID AS GoodsID, a.GoodsName, sum(a.GoodsCount) AS GoodsCount,a.basePrice,a.MemberPrice FROM CYVORIA_OrderFormDetail AS a, CYVORIA_OrderForm AS c WHERE a.OrderFormNum=c.OrderFormNum  and a.FeederID <>0 and a.IsRequest = true and a.RequestTime=#" + carrierTime.ToString() + "# Group BY a.FeederID , a.GoodsID, a.GoodsName,a.RequestTime,a.basePrice,a.MemberPrice Order BY a.FeederID , a.GoodsID, a.GoodsName UNION SELECT a.RequestTime,a.FeederID AS FeederID, '无供货商' AS FeederName, a.GoodsID AS GoodsID,a.GoodsName, sum(a.GoodsCount) AS GoodsCount,a.basePrice,a.MemberPrice FROM CYVORIA_OrderFormDetail AS a,CYVORIA_OrderForm AS c WHERE a.OrderFormNum=c.OrderFormNum and a.FeederID =0 and a.IsRequest = true and a.RequestTime=#" + carrierTime.ToString() + "# Group by a.FeederID ,a.GoodsID,a.GoodsName,a.RequestTime,a.basePrice,a.MemberPrice";
				}
			//指定调度商
			} else {
				// A positive ID restricts the result to that feeder, sorted by feeder and then by
				// goods.
				_sql = "SELECT a.RequestTime,a.FeederID AS FeederID, (select RealName from CYVORIA_GoodsProvider e where a.FeederID =e.ID) AS FeederName, a.GoodsID AS GoodsID, a.GoodsName, sum(a.GoodsCount) AS GoodsCount,a.basePrice,a.MemberPrice FROM CYVORIA_OrderFormDetail AS a, CYVORIA_OrderForm AS c WHERE a.OrderFormNum=c.OrderFormNum  and a.FeederID=" + _feederID.ToString() + " and a.IsRequest = true and a.RequestTime=#" + carrierTime.ToString() + "# Group BY a.FeederID , a.GoodsID, a.GoodsName,a.RequestTime,a.basePrice,a.MemberPrice Order BY a.FeederID , a.GoodsID, a.GoodsName";
			}
			return Db.ExecuteDataTable(_sql);
		}
		#endregion
		#region 用户习惯表 CYVORIA_UserHabit
		/// <summary>
        /// 取得给定ID用户习惯表记录
		/// </summary>
        /// <param name="id">ID</param>
        /// <returns>用户习惯表记录行</returns>
		public DataRow GetUserHabit(int id)
		{
            // sql is a member, so this call replaces the text left by any earlier method. The row
            // is whatever Db.ExecuteDataRow yields for the ID.
            sql = "Select * From CYVORIA_UserHabit Where ID = " + id;
			return Db.ExecuteDataRow(sql);
		}

		/// <summary>
		/// 插入指定用户习惯表
		/// </summary>
		/// <param name="uh">用户习惯表</param>
        public void UserHabitInsert(UserHabit uh)
        {
            // Only LastCommData is written; no ID value is supplied by this statement.
            string _sql = "Insert Into CYVORIA_UserHabit([LastCommData]) values(@LastCommData)";

            var _params = new OleDbParameter[1];
            _params[0] = new OleDbParameter("@LastCommData", uh.LastCommData);

            Db.ExecuteNonQuery(_sql, CommandType.Text, _params);
        }

		/// <summary>
		/// 更新指定用户习惯表
		/// </summary>
		/// <param name="uh">用户习惯表</param>
        public void UserHabitUpdate(UserHabit uh)
        {
            string _sql = "Update CYVORIA_UserHabit Set [LastCommData] = @LastCommData " +
                         " Where [ID] = @ID ";

            // @ID comes second because OleDb binds by position and the Where clause follows the
            // Set clause. Swapping the two would compare ID against the LastCommData value.
            var _params = new OleDbParameter[2];
            _params[0] = new OleDbParameter("@LastCommData", uh.LastCommData);
            _params[1] = new OleDbParameter("@ID", uh.ID);

            Db.ExecuteNonQuery(_sql, CommandType.Text, _params);
        }

        /// <summary>
        /// 删除用户习惯表记录
        /// </summary>
        /// <param name="uh">用户习惯表</param>
        public void UserHabitDelete(UserHabit uh)
        {
            // The value concatenated here is the ID property of the UserHabit object.
            sql = "Delete * From CYVORIA_UserHabit Where ID = " + uh.ID;
            // The affected count is not checked, and the method returns nothing whether or not a
            // row existed.
            Db.ExecuteNonQuery(sql);
        }

		#endregion
		#region UserGroup
		/// <summary>
        /// 取得给定ID用户分组记录
		/// </summary>
        /// <param name="groupID">分组编号</param>
		/// <returns>用户分组记录行</returns>
        public DataRow InitUserGroup(int groupID)
        {
            // groupID is an int, so concatenation always yields a plain number in the SQL.
            sql = "select * from CYVORIA_UserGroup where GroupID = " + groupID;
            dataTable = Db.ExecuteDataTable(sql);
			if (dataTable != null) {
				// Rows[0] is read without checking Rows.Count, so this call relies on a group with
				// that ID existing. Only a null table gives a null result.
				dataRow = dataTable.Rows[0];
			} else {
				dataRow = null;
			}
			return (dataRow);
		}
		/// <summary>
		/// 取得给定组名用户分组记录
		/// </summary>
		/// <param name="groupName">分组名称</param>
		/// <returns>用户分组记录行</returns>
		public DataRow InitUserGroup(string groupName)
		{
			// A null name becomes empty and each single quote is doubled, so a name a'b is sent as
			// 'a''b' and stays one string literal.
			sql = "select * from CYVORIA_UserGroup where GroupName = '" + (groupName ?? "").Replace("'", "''") + "'";
			dataTable = Db.ExecuteDataTable(sql);
			if (dataTable != null) {
				// Same first-row rule as the ID overload. If several groups share the name, only
				// the first returned row is used.
				dataRow = dataTable.Rows[0];
			} else {
				dataRow = null;
			}
			return (dataRow);
		}

		/// <summary>
		/// 插入指定用户分组
		/// </summary>
		/// <param name="group">用户分组</param>
		public bool UserGroupInsert(UserGroup group)
		{
			bool _result;
            string _sql = "Insert Into CYVORIA_UserGroup([GroupName],[GroupInfo],[GroupAuthor],[GroupSetting],[GroupJifenLimit],[ShoppingMoney]) values(@GroupName,@GroupInfo,@GroupAuthor,@GroupSetting,@GroupJifenLimit,@ShoppingMoney)";

			// GroupAuthor is always written as an empty string. group.Setting must be non-null,
			// because SettingStr is read from it.
			OleDbParameter[] _params = new OleDbParameter[] {
				new OleDbParameter("@GroupName", group.Name),
				new OleDbParameter("@GroupInfo", group.Description),
				new OleDbParameter("@GroupAuthor", ""),
				new OleDbParameter("@GroupSetting", group.Setting.SettingStr),
				new OleDbParameter("@GroupJifenLimit", group.JifenLimit),
				new OleDbParameter("@ShoppingMoney", group.ShoppingMoney)
			};
            // The row count is turned into text and compared with "1", so the result is true only
            // when exactly one row was inserted. A count of 0 gives "0" and false.
            _result = Db.ExecuteNonQuery(_sql, CommandType.Text, _params).ToString() == "1";
			return _result;
		}
		/// <summary>
		/// 更新指定用户分组
		/// </summary>
		/// <param name="group">用户分组</param>
		public bool UserGroupUpdate(UserGroup group)
		{
			bool _result;
			string _sql = "Update CYVORIA_UserGroup "
				   + " Set [GroupName] = @GroupName, [GroupInfo] = @GroupInfo, [GroupAuthor] = @GroupAuthor, [GroupSetting] = @GroupSetting, [GroupJifenLimit] = @GroupJifenLimit, [ShoppingMoney] = @ShoppingMoney "
				   + " Where [GroupID] = @GroupID ";

			// The parameters follow the Set column order with @GroupID last, matching the Where
			// clause, because OleDb binds by position.
			OleDbParameter[] _params = new OleDbParameter[] {
				new OleDbParameter("@GroupName",  group.Name),
				new OleDbParameter("@GroupInfo",  group.Description),
				new OleDbParameter("@GroupAuthor",  ""),
				new OleDbParameter("@GroupSetting",  group.Setting.SettingStr),
				new OleDbParameter("@GroupJifenLimit", group.JifenLimit),
				new OleDbParameter("@ShoppingMoney", group.ShoppingMoney),
				new OleDbParameter("@GroupID", group.ID)
			};
            // True only for exactly one updated row; an unknown GroupID updates nothing and
            // returns false.
            _result = Db.ExecuteNonQuery(_sql, CommandType.Text, _params).ToString() == "1";
			return _result;
		}


		/// <summary>
		/// 删除用户分组记录
		/// </summary>
		/// <param name="id">用户分组编号</param>
		public bool DeleteUserGroup(int id)
		{
			bool flag = false;
            // id is an int, so it goes into the Delete * statement as a plain number.
            sql = "delete * from CYVORIA_UserGroup where GroupID = " + id;
			int iCount = Db.ExecuteNonQuery(sql);
			// Members are moved only after exactly one group row was deleted. If the group did not
			// exist, CYVORIA_User is left untouched and the method returns false.
			if (iCount == 1) {
				flag = true;
				// Example: deleting group 5 sets GroupID = 1 for every user who was in group 5.
				// The count from this second statement does not affect the result.
				sql = "update CYVORIA_User set GroupID = 1 where GroupID =" + id;
				Db.ExecuteNonQuery(sql);
			}
			return (flag);
		}
		/// <summary>
		/// 取得指定用户分组用户数
		/// </summary>
		/// <param name="groupID">用户分组编号</param>
		/// <returns>用户数</returns>
        public int GetUsersCount(int groupID)
        {
            sql = "select count(*) from CYVORIA_User where GroupID=" + groupID;
            // count(*) always yields one value, so Convert.ToInt32 gives 0 for a group with no
            // users.
            int i = Convert.ToInt32(Db.ExecuteScalar(sql));
            return (i);
        }
		/// <summary>
		/// 返回用户分组数组
		/// </summary>
		public DataTable GetAllUserGroups()
		{
			// dataTable is a member, so after this call it also holds the full group list.
			sql = "select * from CYVORIA_UserGroup";
			dataTable = Db.ExecuteDataTable(sql);
			return dataTable;
		}

		/// <summary>
		/// 取得指定用户分组的用户
		/// </summary>
		public DataTable GetGroupMembers(UserGroup group)
		{
            // The join adds GroupName from CYVORIA_UserGroup to each user of group.ID. Users whose
            // GroupID has no matching group row are not returned.
            sql = "Select UserID,UserName,Email,BEmail,JoinDate,LoginCount,Jifen,GroupName from CYVORIA_User,CYVORIA_UserGroup where CYVORIA_User.GroupID = CYVORIA_UserGroup.GroupID and CYVORIA_User.GroupID="
                  + group.ID;
			dataTable = Db.ExecuteDataTable(sql);
			return dataTable;
		}
		#endregion
		#region UserInfo
		/// <summary>
		/// 取得给定用户ID用户个性设置
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <returns>用户个性设置记录行</returns>
		public DataRow GetUserDetail(int userID)
		{
            sql = "select * from CYVORIA_UserDetail where UserID = " + userID;
            dataTable = Db.ExecuteDataTable(sql);
			if (dataTable != null) {
				// As in InitUserGroup, the first row is taken without a count check, so this
				// relies on a detail row existing for userID.
				dataRow = dataTable.Rows[0];
			} else {
				dataRow = null;
			}
			return (dataRow);
		}
		/// <summary>
		/// 取得给定用户电子邮件地址用户个性设置
		/// </summary>
		/// <param name="email">用户电子邮件地址</param>
		/// <returns>用户个性设置记录行</returns>
		public DataRow GetUserDetail(string email)
		{
            // Email is compared as a quoted literal, with null turned into empty and single quotes
            // doubled. If several rows share the address, only the first is returned.
            sql = "select * from CYVORIA_UserDetail where email = '" + (email ?? "").Replace("'", "''") + "'";
			dataTable = Db.ExecuteDataTable(sql);
			if (dataTable != null) {
				dataRow = dataTable.Rows[0];
			} else {
				dataRow = null;
			}
			return (dataRow);
		}
		/// <summary>
		/// 插入指定用户个性设置
		/// </summary>
		/// <param name="ud">用户个性设置</param>
		public bool UserDetailInsert(UserDetail ud)
		{
			bool _result;
            string _sql = "Insert Into CYVORIA_UserDetail([UserID],[Email],[UserName],[Sex],[Birthday],[IdentityCard],[Country],[State],[City],[Address],[ZipCode],[HomeTelphone],[Mobile],[PayMentID],[SendMethodID]) values(@UserID,@Email,@UserName,@Sex,@Birthday,@IdentityCard,@Country,@State,@City,@Address,@ZipCode,@HomeTelphone,@Mobile,@PayMentID,@SendMethodID)";

			// The fifteen parameters follow the column order of the INSERT. The PaymentID property
			// feeds the PayMentID column.
			OleDbParameter[] _params = new OleDbParameter[] {
				new OleDbParameter("@UserID", ud.UserID),
				new OleDbParameter("@Email", ud.Email),
				new OleDbParameter("@UserName", ud.UserName),
				new OleDbParameter("@Sex", ud.Sex),
				new OleDbParameter("@Birthday", ud.Birthday),
				new OleDbParameter("@IdentityCard", ud.IdentityCard),
				new OleDbParameter("@Country", ud.Country),
				new OleDbParameter("@State", ud.State),
				new OleDbParameter("@City", ud.City),
				new OleDbParameter("@Address", ud.Address),
				new OleDbParameter("@ZipCode", ud.ZipCode),
				new OleDbParameter("@HomeTelphone", ud.HomeTelphone),
				new OleDbParameter("@Mobile", ud.Mobile),
				new OleDbParameter("@PayMentID", ud.PaymentID),
				new OleDbParameter("@SendMethodID", ud.SendMethodID)
			};
            // True only when exactly one row was inserted.
            _result = Db.ExecuteNonQuery(_sql, CommandType.Text, _params).ToString() == "1";
			return _result;
		}


		/// <summary>
		/// 更新指定用户个性设置
		/// </summary>
		/// <param name="ud">用户个性设置</param>
		public bool UserDetailUpdate(UserDetail ud)
		{
			bool _result;
			string _sql = "Update CYVORIA_UserDetail "
				   + " Set [UserID] = @UserID, [Email] = @Email, [UserName] = @UserName, [Sex] = @Sex, [Birthday] = @Birthday, [IdentityCard] = @IdentityCard, [Country] = @Country, [State] = @State, [City] = @City, [Address] = @Address, [ZipCode] = @ZipCode, [HomeTelphone] = @HomeTelphone, [Mobile] = @Mobile, [PayMentID] = @PayMentID, [SendMethodID] = @SendMethodID "
				   + " Where [ID] = @ID ";

			// The update rewrites every column, including UserID, and is keyed by the row's own
			// ID. That ID is bound last to match the Where clause.
			OleDbParameter[] _params = new OleDbParameter[] {
				new OleDbParameter("@UserID", ud.UserID),
				new OleDbParameter("@Email", ud.Email),
				new OleDbParameter("@UserName", ud.UserName),
				new OleDbParameter("@Sex", ud.Sex),
				new OleDbParameter("@Birthday", ud.Birthday),
				new OleDbParameter("@IdentityCard", ud.IdentityCard),
				new OleDbParameter("@Country", ud.Country),
				new OleDbParameter("@State", ud.State),
				new OleDbParameter("@City", ud.City),
				new OleDbParameter("@Address", ud.Address),
				new OleDbParameter("@ZipCode", ud.ZipCode),
				new OleDbParameter("@HomeTelphone", ud.HomeTelphone),
				new OleDbParameter("@Mobile", ud.Mobile),
				new OleDbParameter("@PayMentID", ud.PaymentID),
				new OleDbParameter("@SendMethodID", ud.SendMethodID),
				new OleDbParameter("@ID", ud.ID)
			};
            // An unknown ID updates nothing and returns false.
            _result = Db.ExecuteNonQuery(_sql, CommandType.Text, _params).ToString() == "1";
			return _result;
		}
		#endregion

		#region UserControl
		/// <summary>
        /// 取得给定ID用户分组权限记录
		/// </summary>
        /// <param name="id">ID</param>
		/// <returns>用户分组权限记录行</returns>
        public DataRow GetUserControl(int id)
        {
            sql = "select * from CYVORIA_UserControl where ID = " + id;
            // This local dataRow hides the member of the same name, so unlike InitUserGroup this
            // method leaves the member unchanged.
            DataRow dataRow = Db.ExecuteDataRow(sql);
			return (dataRow);
		}

		/// <summary>
		/// 取得用户权限记录
		/// </summary>
		/// <returns>用户权限记录行</returns>
		public DataTable GetUserControls()
		{
			sql = "select * from CYVORIA_UserControl";
			// No filter is applied, so the table holds every user control row.
			DataTable dt = Db.ExecuteDataTable(sql);
			return (dt);
		}

		/// <summary>
		/// 插入指定用户分组权限
		/// </summary>
		/// <param name="uc">用户分组权限</param>
        public bool UserControlInsert(UserControl uc)
        {
            bool _result;
            // Name, PageCommand, Explan, Reference, Instance and Backup are written in this order,
            // and the parameter array below follows it.
            string _sql = "Insert Into CYVORIA_UserControl([Name],[PageCommand],[Explan],[Reference],[Instance],[Backup]) values(@Name,@PageCommand,@Explan,@Reference,@Instance,@Backup)";

            OleDbParameter[] _params = new OleDbParameter[] {
				new OleDbParameter("@Name", uc.Name),
				new OleDbParameter("@PageCommand", uc.PageCommand),
				new OleDbParameter("@Explan", uc.Explan),
				new OleDbParameter("@Reference", uc.Reference),
				new OleDbParameter("@Instance", uc.Instance),
				new OleDbParameter("@Backup", uc.Backup)
			};
            // True only when exactly one row was inserted.
            _result = Db.ExecuteNonQuery(_sql, CommandType.Text, _params).ToString() == "1";
            return _result;
        }


		/// <summary>
		/// 更新指定用户分组权限
		/// </summary>
		/// <param name="uc">用户分组权限</param>
        public bool UserControlUpdate(UserControl uc)
        {
            bool _result;
            string _sql = "Update CYVORIA_UserControl "
                   + " Set [Name] = @Name, [PageCommand] = @PageCommand, [Explan] = @Explan, [Reference] = @Reference, [Instance] = @Instance, [Backup] = @Backup "
                   + " Where [ID] = @ID ";

            // @ID is last because it belongs to the Where clause after the six Set columns.
            OleDbParameter[] _params = new OleDbParameter[] {
				new OleDbParameter("@Name", uc.Name),
				new OleDbParameter("@PageCommand", uc.PageCommand),
				new OleDbParameter("@Explan", uc.Explan),
				new OleDbParameter("@Reference", uc.Reference),
				new OleDbParameter("@Instance", uc.Instance),
				new OleDbParameter("@Backup", uc.Backup),
				new OleDbParameter("@ID", uc.ID)
			};
            _result = Db.ExecuteNonQuery(_sql, CommandType.Text, _params).ToString() == "1";
            return _result;
        }

        /// <summary>
        /// 删除指定用户分组权限
        /// </summary>
        /// <param name="id"></param>
        public bool UserControlDelete(int id)
        {
			// flag stays false when no row had the ID.
			bool flag = false;
            sql = "Delete * From CYVORIA_UserControl Where ID = " + id;
            int iCount = Db.ExecuteNonQuery(sql);
			// Deletes only the CYVORIA_UserControl row. Attribute and control rows that reference this
			// ID through UserControlID are left as they are.
			if (iCount == 1) {
				flag = true;
			}
			return (flag);
		}
		#endregion
		#region UserControlAttribute
		/// <summary>
		/// 取得执行权限编号为attributeID的执行权限属性内容
		/// </summary>
        /// <param name="attributeID">执行权限编号ID</param>
		/// <returns>执行权限属性记录行</returns>
        public DataRow GetUserControlAttribute(int attributeID)
        {
            sql = "select * from CYVORIA_Attribute where ID = " + attributeID;
			// Returns one CYVORIA_Attribute row by its own ID, exactly as Db.ExecuteDataRow yields
			// it.
			DataRow dr = Db.ExecuteDataRow(sql);
			return (dr);
		}

        /// <summary>
        /// 取得UserControl权限编号为给定UserControlID的执行权限属性内容
        /// </summary>
        /// <param name="userControlID">UserControl权限编号ID</param>
        /// <returns>执行权限属性记录</returns>
        public DataTable GetUserControlAttributes(int userControlID)
        {
            // Lists only the attributes linked to one user control through UserControlID.
            sql = "select * from CYVORIA_Attribute Where UserControlID = " + userControlID;
            DataTable dt = Db.ExecuteDataTable(sql);
            return (dt);
        }
        /// <summary>
		/// 取得全部执行权限编号的执行权限属性内容
		/// </summary>
		/// <returns>全部执行权限编号的执行权限属性内容</returns>
		public DataTable GetUserControlAttributes()
		{
			// No filter is applied, so the result holds every attribute of every user control.
			sql = "select * from CYVORIA_Attribute ";
			DataTable dt = Db.ExecuteDataTable(sql);
			return (dt);
		}

		/// <summary>
		/// 插入指定执行权限属性
		/// </summary>
		/// <param name="uc">执行权限属性</param>
		public bool UserControlAttributeInsert(Business.Control.Attribute uc)
		{
			bool _result;
			// UserControlID ties the new attribute to a CYVORIA_UserControl row. Nothing here
			// checks that the row exists.
			string _sql = "Insert Into CYVORIA_Attribute([UserControlID],[Type],[Name],[Explan],[Backup]) values(@UserControlID,@Type,@Name,@Explan,@Backup)";

			OleDbParameter[] _params = new OleDbParameter[] {
				new OleDbParameter("@UserControlID", uc.UserControlID),
				new OleDbParameter("@Type", uc.Type),
				new OleDbParameter("@Name", uc.Name),
				new OleDbParameter("@Explan", uc.Explan),
				new OleDbParameter("@Backup", uc.Backup)
			};
			_result = Db.ExecuteNonQuery(_sql, CommandType.Text, _params).ToString() == "1";
			return _result;
		}


		/// <summary>
		/// 更新指定执行权限属性
		/// </summary>
		/// <param name="uc">执行权限属性</param>
		public bool UserControlAttributeUpdate(Business.Control.Attribute uc)
		{
			bool _result;
			string _sql = "Update CYVORIA_Attribute "
		           + " Set [UserControlID] = @UserControlID, [Type] = @Type, [Name] = @Name, [Explan] = @Explan, [Backup] = @Backup "
		           + " Where [ID] = @ID ";

			// @ID is last, after the five Set parameters, to match the SQL order.
			OleDbParameter[] _params = new OleDbParameter[] {
				new OleDbParameter("@UserControlID", uc.UserControlID),
				new OleDbParameter("@Type", uc.Type),
				new OleDbParameter("@Name", uc.Name),
				new OleDbParameter("@Explan", uc.Explan),
				new OleDbParameter("@Backup", uc.Backup),
				new OleDbParameter("@ID", uc.ID)
			};
			_result = Db.ExecuteNonQuery(_sql, CommandType.Text, _params).ToString() == "1";
			return _result;
		}

		/// <summary>
		/// 删除指定执行权限属性
		/// </summary>
		/// <param name="id"></param>
		public bool UserControlAttributeDelete(int id)
		{
			bool flag = false;
			sql = "Delete * From CYVORIA_Attribute Where ID = " + id;
			int iCount = Db.ExecuteNonQuery(sql);
			// True only when exactly one attribute row was deleted.
			if (iCount == 1) {
				flag = true;
			}
			return (flag);
		}
		#endregion
        #region UserControlContro
        /// <summary>
        /// 取得控件编号为controlID的控件内容
        /// </summary>
        /// <param name="controlID">控件编号ID</param>
        /// <returns>控件记录行</returns>
        public DataRow GetControlOfUserControl(int controlID)
        {
            // Looks up one CYVORIA_Control row by its own ID, not by UserControlID.
            sql = "select * from CYVORIA_Control where ID = " + controlID;
            DataRow dr = Db.ExecuteDataRow(sql);
            return (dr);
        }

        /// <summary>
        /// 取得UserControl权限编号为给定UserControlID的控件内容
        /// </summary>
        /// <param name="userControlID">UserControl权限编号ID</param>
        /// <returns>控件记录</returns>
        public DataTable GetControlsOfUserControl(int userControlID)
        {
            // Lists only the controls linked to one user control through UserControlID.
            sql = "select * from CYVORIA_Control Where UserControlID = " + userControlID;
            DataTable dt = Db.ExecuteDataTable(sql);
            return (dt);
        }
        /// <summary>
        /// 取得全部执行权限编号的控件相关信息内容
        /// </summary>
        /// <returns>全部执行权限编号的控件相关信息内容</returns>
        public DataTable GetControlsOfUserControl()
        {
            // No filter is applied, so every control of every user control is returned.
            sql = "select * from CYVORIA_Control ";
            DataTable dt = Db.ExecuteDataTable(sql);
            return (dt);
        }

        /// <summary>
        /// 插入指定控件
        /// </summary>
        /// <param name="uc">控件</param>
        public bool ControlOfUserControlInsert(Business.Control.BasicControl uc)
        {
            bool _result;
            // A BasicControl is linked to its user control only through UserControlID. Nothing
            // here checks that the user control exists.
            string _sql = "Insert Into CYVORIA_Control([UserControlID],[Type],[Name],[Explan],[Backup]) values(@UserControlID,@Type,@Name,@Explan,@Backup)";

            // Same layout as the attribute insert, but this writes to CYVORIA_Control.
            OleDbParameter[] _params = new OleDbParameter[] {
				new OleDbParameter("@UserControlID", uc.UserControlID),
				new OleDbParameter("@Type", uc.Type),
				new OleDbParameter("@Name", uc.Name),
				new OleDbParameter("@Explan", uc.Explan),
				new OleDbParameter("@Backup", uc.Backup)
			};
            // True only when exactly one control row was inserted.
            _result = Db.ExecuteNonQuery(_sql, CommandType.Text, _params).ToString() == "1";
            return _result;
        }


        /// <summary>
        /// 更新指定控件
        /// </summary>
        /// <param name="uc">控件</param>
        public bool ControlOfUserControlUpdate(Business.Control.BasicControl uc)
        {
            bool _result;
            string _sql = "Update CYVORIA_Control "
                   + " Set [UserControlID] = @UserControlID, [Type] = @Type, [Name] = @Name, [Explan] = @Explan, [Backup] = @Backup "
                   + " Where [ID] = @ID ";

            // @ID is last, after the five Set parameters, to match the Where clause.
            OleDbParameter[] _params = new OleDbParameter[] {
				new OleDbParameter("@UserControlID", uc.UserControlID),
				new OleDbParameter("@Type", uc.Type),
				new OleDbParameter("@Name", uc.Name),
				new OleDbParameter("@Explan", uc.Explan),
				new OleDbParameter("@Backup", uc.Backup),
				new OleDbParameter("@ID", uc.ID)
			};
            _result = Db.ExecuteNonQuery(_sql, CommandType.Text, _params).ToString() == "1";
            return _result;
        }

        /// <summary>
        /// 删除指定控件
        /// </summary>
        /// <param name="id"></param>
        public bool ControlOfUserControlDelete(int id)
        {
            bool flag = false;
            sql = "Delete * From CYVORIA_Control Where ID = " + id;
            int iCount = Db.ExecuteNonQuery(sql);
            // True only when exactly one control row was deleted.
            if (iCount == 1) {
                flag = true;
            }
            return (flag);
        }
        #endregion
        #region 邮件模板分类

        /// <summary>
        /// Unlike the other inserts, this one builds literal SQL. Each field passes through
        /// Sit.GetFilterSql and is wrapped in single quotes, in the column order name, Content,
        /// DefaultContent, Backup, Explan.
        /// </summary>
        public bool MailTemplateInsert(MailTemplate mt)
        {
            sql = "Insert Into CYVORIA_TemplateClass(name,Content,DefaultContent,Backup,Explan) values('" + Sit.GetFilterSql(mt.Name) + "','" + Sit.GetFilterSql(mt.Content) + "','" + Sit.GetFilterSql(mt.DefaultContent) + "','" + Sit.GetFilterSql(mt.Backup) + "','" + Sit.GetFilterSql(mt.Explan) + "')";
            Db.ExecuteNonQuery(sql);
            // The affected count is ignored, so the method returns true whenever ExecuteNonQuery
            // returns without an exception.
            return true;
        }
        #endregion
    }
}
