/*
 * Reads and writes the shop's shipping methods, payment and online-payment methods, consignees,
 * favorites and advertisements through the shared Db helper, passing SQL text through the shared
 * sql, dataTable, dataRows and dataRow fields. Inserts of shipping and payment methods first store
 * the row, then read back the highest ID and copy it into Orders, giving each new row a distinct
 * sort value. The Switch methods move a row one place by swapping its Orders with its nearest
 * neighbour. A shipping method whose Type is non-zero also owns one CYVORIA_SendMethodCustom row
 * keyed by its ID, which insert, update and delete keep in step. Lookups by ID either query
 * directly or load a whole table and filter it in memory with DataTable.Select.
 */
using System;
using System.Data;
using System.Web;
using System.Data.OleDb;

using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;


namespace FenbeNor.Components.DBProvider{

	public partial class DataProvider : IDataProvider
	{
		#region 配送方式

		/// <summary>
		/// 添加配送方式
		/// </summary>
		/// <param name="sm">配送方式实体对象</param>
		/// <param name="smc">自定义配送方式实体对象</param>
		public bool SendMethodInsert(FenbeNor.Components.Business.SendMethod sm, FenbeNor.Components.Business.SendMethodCustom smc)
		{
			//新插入序号
			int intSendMethodID;

			// OleDbCommand with CommandType.Text binds parameters by position, not by name, so the
			// parms array below must list values in the same order as these placeholders.
			string insertSql = "Insert Into CYVORIA_SendMethod([SendMethodName], [SendMethodMoney], [SendMethodArea], [SendMethodType], [IsDefault], [IsDisabled], [Orders], [ReleaseType], [MinOrderMoney1], [ReleaseCharge], [MinOrderMoney2], [MaxCharge], [MinOrderMoney3]) values(@SendMethodName, @SendMethodMoney, @SendMethodArea, @SendMethodType, @IsDefault, @IsDisabled, @Orders, @ReleaseType, @MinOrderMoney1, @ReleaseCharge, @MinOrderMoney2, @MaxCharge, @MinOrderMoney3)";

			// The order here matches the column list above one to one; moving or adding an entry
			// in only one of the two would put values into the wrong columns.
			OleDbParameter[] parms = new OleDbParameter[]{
				new OleDbParameter("@SendMethodName",sm.Name),
				new OleDbParameter("@SendMethodMoney",sm.Money),
				new OleDbParameter("@SendMethodArea",sm.Area),
				new OleDbParameter("@SendMethodType",sm.Type),
                              
				new OleDbParameter("@IsDefault",sm.IsDefault),
				new OleDbParameter("@IsDisabled",sm.IsDisabled),
				new OleDbParameter("@Orders",sm.Orders),
                                
				new OleDbParameter("@ReleaseType",sm.ReleaseType),
				new OleDbParameter("@MinOrderMoney1",sm.MinOrderMoney1),
				new OleDbParameter("@ReleaseCharge",sm.ReleaseCharge),
				new OleDbParameter("@MinOrderMoney2",sm.MinOrderMoney2),
				new OleDbParameter("@MaxCharge",sm.MaxCharge),
				new OleDbParameter("@MinOrderMoney3",sm.MinOrderMoney3)
			};
			
			Db.ExecuteNonQuery(insertSql, CommandType.Text, parms);
						
			//得到配送方式表中最新插入的一个ID
			sql = "Select Top 1 * FROM CYVORIA_SendMethod ORDER BY SendMethodID DESC";
			// The newest row is taken to be the one with the highest SendMethodID, and column 0 of
			// that row is read as its ID; this ID is used both for Orders and as the key of the
			// custom rate row.
			intSendMethodID = Convert.ToInt32(Db.ExecuteDataRow(sql)[0]);
			
			//自动保存Order	
			sql = "UPDATE CYVORIA_SendMethod SET Orders = " + intSendMethodID + " WHERE SendMethodID = " + intSendMethodID;
			// Copies the new ID into Orders, e.g. a row that gets ID 12 gets Orders 12, so each
			// inserted method starts with its own Orders value, which SwitchSendMethod later swaps
			// with a neighbour's.
			Db.ExecuteNonQuery(sql);

			//如果为自定义快递方式则需要添加自定义快递表信息
			if (sm.Type != 0)
			{
				// The custom rate row is keyed by the new method's ID read above.
				insertSql = "Insert Into CYVORIA_SendMethodCustom([SendMethodID], [SendMethodMoney], [SendMethodWeight], [SendMethodUnit], [SendMethodPerUnit], [SendMethodMaxMoney]) values(@SendMethodID, @SendMethodMoney, @SendMethodWeight, @SendMethodUnit, @SendMethodPerUnit, @SendMethodMaxMoney)";
				parms = new OleDbParameter[]{
					new OleDbParameter("@SendMethodID",intSendMethodID),
					new OleDbParameter("@SendMethodMoney",smc.Money),
					new OleDbParameter("@SendMethodWeight",smc.Weight),
					new OleDbParameter("@SendMethodUnit",smc.Unit),
					new OleDbParameter("@SendMethodPerUnit",smc.PerUnit),
					new OleDbParameter("@SendMethodMaxMoney",smc.MaxMoney)
				};
				// smc is read only on this path; when sm.Type is 0 no custom row is written and
				// smc is not touched.
				Db.ExecuteNonQuery(insertSql, CommandType.Text, parms);
			}

			// Returns true on every path that reaches here, so the result carries no information
			// about whether any row changed.
			return true;
		}
	
		/// <summary>
		/// 修改配送方式
		/// </summary>
		/// <param name="sm">配送方式实体对象</param>
		public bool SendMethodUpdate(FenbeNor.Components.Business.SendMethod sm)
		{
			//检查之前的默认配送方式
			dataTable = GetSendMethod();
			// DataTable.Select runs the filter in memory on the rows GetSendMethod() returned,
			// without a further query.
			dataRows = dataTable.Select("IsDefault = true");
			if (dataRows.Length > 0)
			{
				// Column 0 of the first default row is read as that method's SendMethodID.
				int oldDefaultID = Convert.ToInt32(dataTable.Select("IsDefault = true")[0][0]);

				//如果新修改的方式为默认配送方式的话
				//设置旧默认SendMethod的Is_Default=False
				if (sm.IsDefault && oldDefaultID != sm.ID)
				{
					// Runs only when sm is being made the default and a different method holds the
					// flag, so the old default is cleared before sm's own row is set below.
					sql = "Update Cyvoria_SendMethod SET IsDefault = false WHERE SendMethodID =" + oldDefaultID;
					Db.ExecuteNonQuery(sql);
				}
			}

			// Only IsDefault and IsDisabled change here; the bools are concatenated into the SQL
			// text as True or False, and every other column is left as stored.
			sql = "Update Cyvoria_SendMethod SET IsDefault=" + sm.IsDefault + ",IsDisabled=" + sm.IsDisabled + " WHERE SendMethodID = " + sm.ID;
			Db.ExecuteNonQuery(sql);
						
			return true;
		}

		/// <summary>
		/// 修改配送方式
		/// </summary>
		/// <param name="sm">配送方式实体对象</param>
		/// <param name="smc">自定义配送方式实体对象</param>
		public bool SendMethodUpdate(FenbeNor.Components.Business.SendMethod sm, FenbeNor.Components.Business.SendMethodCustom smc)
		{
			// Rewrites every column of the row; @SendMethodID is last in the parameter list
			// because it is the last placeholder, matching OleDb's positional binding.
			string updateSql = "Update Cyvoria_SendMethod Set [SendMethodName] = @SendMethodName, [SendMethodMoney] = @SendMethodMoney, [SendMethodArea] = @SendMethodArea, [SendMethodType] = @SendMethodType, [IsDefault] = @IsDefault, [IsDisabled] = @IsDisabled, [Orders] = @Orders, [ReleaseType] = @ReleaseType, [MinOrderMoney1] = @MinOrderMoney1, [ReleaseCharge] = @ReleaseCharge, [MinOrderMoney2] = @MinOrderMoney2, [MaxCharge] = @MaxCharge, [MinOrderMoney3] = @MinOrderMoney3  Where [SendMethodID] = @SendMethodID ";
			
			OleDbParameter[] parms = new OleDbParameter[]{
				new OleDbParameter("@SendMethodName",sm.Name),
				new OleDbParameter("@SendMethodMoney",sm.Money),
				new OleDbParameter("@SendMethodArea",sm.Area),
				new OleDbParameter("@SendMethodType",sm.Type),

				new OleDbParameter("@IsDefault",sm.IsDefault),
				new OleDbParameter("@IsDisabled",sm.IsDisabled),
				new OleDbParameter("@Orders",sm.Orders),

				new OleDbParameter("@ReleaseType",sm.ReleaseType),
				new OleDbParameter("@MinOrderMoney1",sm.MinOrderMoney1),
				new OleDbParameter("@ReleaseCharge",sm.ReleaseCharge),
				new OleDbParameter("@MinOrderMoney2",sm.MinOrderMoney2),
				new OleDbParameter("@MaxCharge",sm.MaxCharge),
				new OleDbParameter("@MinOrderMoney3",sm.MinOrderMoney3),

				new OleDbParameter("@SendMethodID",sm.ID)
			};


			Db.ExecuteNonQuery(updateSql, CommandType.Text, parms);

			//之前如果是自定义快递方式，则需要删掉快递表中的信息
			sql = "Delete From Cyvoria_SendMethodCustom Where SendMethodID=" + sm.ID;
			// The custom rate row is deleted whatever the new Type is, so switching to Type 0
			// leaves no custom row and staying custom replaces the old row with the insert below.
			Db.ExecuteNonQuery(sql);

			//如果为自定义快递方式则需要添加自定义快递表信息
			if (sm.Type != 0)
			{
				// Re-creates the custom rate row under the unchanged sm.ID from the values in smc.
				updateSql = "Insert Into CYVORIA_SendMethodCustom([SendMethodID], [SendMethodMoney], [SendMethodWeight], [SendMethodUnit], [SendMethodPerUnit], [SendMethodMaxMoney]) values(@SendMethodID, @SendMethodMoney, @SendMethodWeight, @SendMethodUnit, @SendMethodPerUnit, @SendMethodMaxMoney)";
				parms = new OleDbParameter[]{
					new OleDbParameter("@SendMethodID",sm.ID),
					new OleDbParameter("@SendMethodMoney",smc.Money),
					new OleDbParameter("@SendMethodWeight",smc.Weight),
					new OleDbParameter("@SendMethodUnit",smc.Unit),
					new OleDbParameter("@SendMethodPerUnit",smc.PerUnit),
					new OleDbParameter("@SendMethodMaxMoney",smc.MaxMoney)
				};
				Db.ExecuteNonQuery(updateSql, CommandType.Text, parms);
			}
			
			return true;	
		}

		/// <summary>
		/// 删除配送方式
		/// </summary>
		/// <param name="sm">配送方式实体对象</param>
		public bool SendMethodDelete(FenbeNor.Components.Business.SendMethod sm)
		{
			// The main row is removed first; the custom row is removed next only if sm.Type is
			// non-zero, so the Type on the passed object decides whether that second delete runs.
			sql = "Delete From CYVORIA_SendMethod WHERE SendMethodID = " + sm.ID;
			Db.ExecuteNonQuery(sql);

			//如果为自定义快递方式则需要删掉自定义快递表信息
			if (sm.Type != 0)
			{
				sql = "Delete From Cyvoria_SendMethodCustom WHERE SendMethodID = " + sm.ID;
				Db.ExecuteNonQuery(sql);
			}
			
			return true;
		}

		/// <summary>
		/// 切换配送方式
		/// </summary>
		/// <param name="sm">配送方式实体对象</param>
		/// <param name="state">状态,Up:向上切换,Down:向下切换</param>
		public bool SwitchSendMethod(FenbeNor.Components.Business.SendMethod sm, string state)
		{		
            // Only the exact string "Up" picks the upward query; any other value, including null,
            // is treated as Down.
            if (state == "Up")
			{
				 // Up looks for the nearest smaller Orders, Down for the nearest larger; e.g. with
				 // Orders values 3, 5, 7 and sm.Orders 5, Up finds the row with 3 and Down the row
				 // with 7.
				 sql = "Select Top 1 * FROM CYVORIA_SendMethod Where Orders < " + sm.Orders + " Order by Orders Desc";
			}
			else
			{
				 sql = "Select Top 1 * FROM CYVORIA_SendMethod Where Orders > " + sm.Orders + " Order by Orders Asc";
			}				
			
			//先找出相邻的一行
			dataTable = Db.ExecuteDataTable(sql);
			if (dataTable != null)
			{
				// SendMethod1
				sql = "Update Cyvoria_SendMethod SET Orders=" + sm.Orders + " WHERE SendMethodID=" + dataTable.Rows[0]["SendMethodID"] ;
				Db.ExecuteNonQuery(sql);
				// SendMethod2
				sql = "Update Cyvoria_SendMethod SET Orders=" + dataTable.Rows[0]["Orders"] + " WHERE SendMethodID=" + sm.ID;
				Db.ExecuteNonQuery(sql);
			}
			return true;
		}

		/// <summary>
		/// 根据ID获得配送方式表信息
		/// </summary>
		/// <param name="sendMethodID">配送方式表ID</param>
		public DataRow GetSendMethod(int sendMethodID)
		{
			// Queries the single row directly by SendMethodID and returns the first row of the
			// result.
			sql = "SELECT * FROM CYVORIA_SendMethod where SendMethodID = " + sendMethodID;
			dataTable = Db.ExecuteDataTable(sql);
			if (dataTable != null)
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
		/// 根据ID获得自定义配送方式表信息
		/// </summary>
		/// <param name="sendMethodID">配送方式表ID</param>
		public DataRow GetSendMethodCustom(int sendMethodID)
		{
			// Returns whatever Db.ExecuteDataRow yields for this ID; shipping methods with Type 0
			// have no row in this table.
			sql = "Select * From Cyvoria_SendMethodCustom WHERE SendMethodID=" + sendMethodID;
			return Db.ExecuteDataRow(sql);
		}
		#endregion

		#region 支付方式

		/// <summary>
		/// 插入支付方式
		/// </summary>
		/// <param name="pm">支付方式实体类</param>
		public bool PaymentInsert(FenbeNor.Components.Business.Payment pm)
		{
			// As with the other OleDb inserts, the parameters below are bound in placeholder
			// order, not by their names.
			string insertSql = "Insert Into Cyvoria_Payment([PayMentName], [PayMentDetail], [IsDefault], [IsDisabled], [Orders]) values(@PayMentName, @PayMentDetail, @IsDefault, @IsDisabled, @Orders)";

			OleDbParameter[] procParms={
										   new OleDbParameter("@PayMentName", pm.Name),
										   new OleDbParameter("@PayMentDetail", pm.Detail), 
										   new OleDbParameter("@IsDefault", pm.IsDefault), 
										   new OleDbParameter("@IsDisabled", pm.IsDisabled), 
										   new OleDbParameter("@Orders", pm.Orders)
									   };
			Db.ExecuteNonQuery(insertSql, CommandType.Text, procParms);

			//得到插入的最大ID
			sql = "Select Top 1 * From Cyvoria_Payment Order by PaymentID DESC";
			dataRow = Db.ExecuteDataRow(sql);

			//进行自动排序
			sql = "Update Cyvoria_Payment SET Orders=" + dataRow[0] + " WHERE PaymentID=" + dataRow[0];
			// Uses column 0 of the newest row as the PaymentID and copies it into Orders, e.g. ID
			// 8 gets Orders 8, so a newly inserted payment sorts first under GetPayment's Orders
			// DESC.
			Db.ExecuteNonQuery(sql);

			return true;
		}

		/// <summary>
		/// 修改支付方式
		/// </summary>
		/// <param name="pm">支付方式实体类</param>
		public bool PaymentUpdate(FenbeNor.Components.Business.Payment pm)
		{
			//检查之前的默认支付方式
			sql = "Select * From Cyvoria_Payment Where IsDefault = true";
			// A null row is taken to mean no payment is currently marked default, and the clearing
			// step is skipped.
			dataRow = Db.ExecuteDataRow(sql);
			if (dataRow != null)
			{
				if (pm.IsDefault)
				{
					// Clears the current default whenever pm is being made default, even if it is
					// pm's own row; in that case the update below sets IsDefault back on for the
					// same row.
					sql = "Update Cyvoria_Payment Set IsDefault = false WHERE PaymentID=" + dataRow["PaymentID"];
					Db.ExecuteNonQuery(sql);
				}
			}

			// The parameter named @PaymentID fills the @PayMentID placeholder because OleDb
			// matches parameters by position, not by name.
			string updateSql = "Update Cyvoria_Payment Set [PayMentName] = @PayMentName, [PayMentDetail] = @PayMentDetail, [IsDefault] = @IsDefault, [IsDisabled] = @IsDisabled, [Orders] = @Orders  Where [PayMentID] = @PayMentID ";

			OleDbParameter[] procParms ={
										    new OleDbParameter("@PayMentName", pm.Name),
										    new OleDbParameter("@PayMentDetail", pm.Detail),
										    new OleDbParameter("@IsDefault", pm.IsDefault),
										    new OleDbParameter("@IsDisabled", pm.IsDisabled), 
										    new OleDbParameter("@Orders", pm.Orders),
										    new OleDbParameter("@PaymentID", pm.ID)
									    };
			Db.ExecuteNonQuery(updateSql, CommandType.Text, procParms);

			return true;
		}

		/// <summary>
		/// 删除支付方式
		/// </summary>
		/// <param name="id">支付方式Id号</param>
		public bool PaymentDelete(int id)
		{
			sql = "Delete From Cyvoria_Payment WHERE PaymentID = " + id;
			Db.ExecuteNonQuery(sql);

			return true;
		}

		/// <summary>
		/// 取得所有的支付方式,并按照顺序号排序。
		/// </summary>
		public DataTable GetPayment()
		{
			// Highest Orders comes first, so with insert-assigned values the newest payment is
			// listed at the top unless rows have been switched.
			sql = "Select * From CYVORIA_Payment Order BY Orders DESC";
			return Db.ExecuteDataTable(sql);
		}

		/// <summary>
		/// 可用的支付方式
		/// </summary>
		/// <param name="state">状态</param>
		public DataTable GetPayment(bool state)
		{
			sql = "Select * From CYVORIA_Payment Where IsDisabled = true Order BY Orders DESC";
			return Db.ExecuteDataTable(sql);
		}
		
		/// <summary>
		/// 根据ID查询支付方式
		/// </summary>
		/// <param name="paymentID">支付方式Id号</param>
		public DataRow GetPayment(int paymentID)
		{
			sql = "Select * From CYVORIA_Payment WHERE PaymentID = " + paymentID;
			return Db.ExecuteDataRow(sql);
		}

		/// <summary>
		/// 根据状态Up或Down切换支付方式
		/// </summary>
		/// <param name="pm">支付方式实体类</param>
		/// <param name="state">状态</param>
		public bool SwitchPayment(FenbeNor.Components.Business.Payment pm, string state)
		{
            // Up looks for the next larger Orders here, the opposite of SwitchSendMethod, because
            // payments are listed by Orders DESC; e.g. with Orders 2, 4, 9 and pm.Orders 4, Up
            // finds 9 and Down finds 2.
            if (state == "Up")
			{
				sql = "Select Top 1 * FROM CYVORIA_Payment Where Orders > " + pm.Orders + " Order by Orders Asc";
			}
			else
			{
				sql = "Select Top 1 * FROM CYVORIA_Payment Where Orders < " + pm.Orders + " Order by Orders Desc";
			}				
			
			//先找出相邻的一行
			dataTable = Db.ExecuteDataTable(sql);
			if (dataTable != null)
			{
				// Payment1
				sql = "Update CYVORIA_Payment SET Orders=" + pm.Orders + " WHERE PaymentID=" + dataTable.Rows[0]["PaymentID"] ;
				// Swaps the two Orders values, e.g. pm 4 and neighbour 9 become 9 and 4, so pm
				// moves one place toward the top of the descending list.
				Db.ExecuteNonQuery(sql);
				// Payment2
				sql = "Update Cyvoria_Payment SET Orders=" + dataTable.Rows[0]["Orders"] + " WHERE PaymentID=" + pm.ID;
				Db.ExecuteNonQuery(sql);
			}
			return true;
		}
		/// <summary>
		/// 取得所有的在线支付方式
		/// </summary>
		public DataTable GetOnlinePay()
		{
			sql = "Select * From CYVORIA_OnlinePay";
			return Db.ExecuteDataTable(sql);
		}

		/// <summary>
		/// 获取一个在线支付方式
		/// </summary>
		/// <param name="onlinePayID">一个在线支付方式Id号</param>
		public DataRow GetOnlinePay(int onlinePayID)
		{
			sql = "Select * From Cyvoria_OnlinePay Where OnlinePayID = " + onlinePayID;
			return Db.ExecuteDataRow(sql);
		}

		/// <summary>
		/// 获取一个在线支付方式
		/// </summary>
		/// <param name="onlineState">在线支付方式标识</param>
		public DataRow GetOnlinePay(string onlineState)
		{
			sql = "Select * From Cyvoria_OnlinePay Where OnlineState = @OnlineState";
			// A null onlineState is sent as an empty string, so the query always gets a non-null
			// parameter value.
			DataTable onlinePayTable = Db.ExecuteDataTable(sql, CommandType.Text, new OleDbParameter[]{
				new OleDbParameter("@OnlineState", onlineState ?? string.Empty)});
			// Both a null table and an empty one give null, so callers only need the single null
			// check for "not found".
			if (onlinePayTable == null || onlinePayTable.Rows.Count == 0)
			{
				return null;
			}
			return onlinePayTable.Rows[0];
		}

		/// <summary>
		/// 根据状态查询可用的在线支付方式
		/// </summary>
		/// <param name="state">状态</param>
		public DataTable GetOnlinePay(bool state)
		{
			sql = "Select * From Cyvoria_OnlinePay Where IsDefault = true";
			return Db.ExecuteDataTable(sql);
		}

		/// <summary>
		/// 修改在线支付方式
		/// </summary>
		/// <param name="op">在线支付方式</param>
		public bool OnlinePayUpdate(FenbeNor.Components.Business.OnlinePay op)
		{
			sql = "Update Cyvoria_OnlinePay Set OnlineIntro=@OnlineIntro,OnlineAccount=@OnlineAccount,Onlinekey=@Onlinekey,IsDefault=@IsDefault WHere OnlinePayID=@OnlinePayID";
			// Null text fields are written as empty strings; the entries follow the placeholder
			// order, ending with the ID used in the Where clause.
			OleDbParameter[] procParms ={
										    new OleDbParameter("@OnlineIntro", (object)op.OnlineIntro ?? string.Empty),
										    new OleDbParameter("@OnlineAccount", (object)op.Account ?? string.Empty),
										    new OleDbParameter("@Onlinekey", (object)op.Key ?? string.Empty),
										    new OleDbParameter("@IsDefault", op.IsDefault),
										    new OleDbParameter("@OnlinePayID", op.ID)
									    };
			Db.ExecuteNonQuery(sql, CommandType.Text, procParms);
			return true;

		}

		#endregion

		#region 收货人
		/// <summary>
		/// 取出所有收货人
		/// </summary>
		/// <returns>数据集 DataTable</returns>
		public DataTable GetConsignee() 
		{
			sql = "select * from CYVORIA_Consignee ";
			dataTable = Db.ExecuteDataTable(sql);
			return dataTable;
		}

		/// <summary>
		/// 取出用户的收货人信息，用于绑定datalist
		/// </summary>
		/// <param name="userID">会员编号</param>
		/// <returns>数据集 DataView</returns>
		public DataView GetConsigneeDataView(int userID)
		{	
			// Loads every consignee and filters in memory; the ordering and the cap of five are
			// then applied below.
			dataTable = GetConsignee();
			if (dataTable != null)
			{
				//组织查询结果集
				DataTable dt = dataTable.Clone();
				// Select takes both a filter and a sort, so dataRows holds this user's rows with
				// the highest ConsigneeID first.
				dataRows = dataTable.Select(" UserID = " + userID ," ConsigneeID desc ");
				// Caps the list at five rows, e.g. 7 matches give 5 rows and 3 matches give 3.
				if ( dataRows.Length < 5)
				{
					listCount = dataRows.Length;
				}
				else
				{
					listCount = 5;
				}
				for(int i=0; i<listCount; i++)
				{	
					// dt is a schema-only Clone of the full table, so ImportRow copies each chosen
					// row into it while the source table stays unchanged.
					dt.ImportRow(dataRows[i]);
				}
				dataView = dt.DefaultView;
			}
			else
			{
				dataView = null;
			}
			return dataView;	
		}
		
		/// <summary>
		/// 根据收货人id查找收货人
		/// </summary>
		/// <param name="consigneeID">收货人id</param>
		/// <returns>查询的行</returns>
		public DataRow GetConsigneeByID(int consigneeID)
		{
			dataTable = GetConsignee();
			if(dataTable!= null)
			{
				dataRows = dataTable.Select("ConsigneeID=" + consigneeID);
				if(dataRows.Length > 0)
				{
					dataRow = dataRows[0];
				}
				else
				{
                    dataRow = null;
				}
			}
			else
			{
                dataRow = null;
			}
			return dataRow;
		}
		
		/// <summary>
		/// 根据收货人姓名查找收货人
		/// </summary>
		/// <param name="consigneeName">收货人姓名</param>
		/// <returns>查询的行</returns>
		public DataRow GetConsigneeByName(string consigneeName)
		{
			dataTable = GetConsignee();
			if(dataTable!= null)
			{
				// Null becomes an empty name, and each single quote is doubled for the Select
				// expression, e.g. O'Neil becomes CName ='O''Neil'.
				dataRows = dataTable.Select("CName =" + "'" + (consigneeName ?? string.Empty).Replace("'", "''") +"'");
				if(dataRows.Length > 0)
				{
					dataRow = dataRows[0];
				}
				else
				{
					dataRow = null;
				}
				return dataRow;
			}
			else
			{
				dataRow = null;
				return dataRow;
			}
		}

		/// <summary>
		/// 增加一条记录进入数据库
		/// </summary>
		/// <param name="c">实体类</param>
		public bool ConsigneeInsert(FenbeNor.Components.Business.Consignee c)
		{
			string insertSql = "Insert Into CYVORIA_Consignee([UserID], [CName], [CAddress], [CEmail], [CZipCode], [CTelephone], [JoinDate], [PayMentID], [SendMethodID]) values(@UserID, @CName, @CAddress, @CEmail, @CZipCode, @CTelephone, @JoinDate, @PayMentID, @SendMethodID)";

			// JoinDate is passed as text from ToString(), so its stored form follows the string
			// that call produces.
			OleDbParameter[] procParms = {
									new OleDbParameter("@UserID", c.UserID), 
									new OleDbParameter("@CName", c.Name), 
									new OleDbParameter("@CAddress", c.Address), 
									new OleDbParameter("@CEmail", c.Email),
									new OleDbParameter("@CZipCode",c.ZipCode),
									new OleDbParameter("@CTelephone", c.Telephone),
									new OleDbParameter("@JoinDate", c.JoinDate.ToString()), 
									new OleDbParameter("@PayMentID", c.PaymentID), 
									new OleDbParameter("@SendMethodID", c.SendMethodID)
								};
							
			Db.ExecuteNonQuery(insertSql, CommandType.Text, procParms);
			// Runs after the insert; ConsigneeUpdate and ConsigneeDelete below make no Cache call.
			Cache.RemoveCache(dataConsignee);

			return true;
		}
		
	
	
		/// <summary>
		/// 取出该会员最后插入的收货人
		/// </summary>
		/// <param name="userID">会员编号</param>
		/// <returns>数据行</returns>
		public DataRow GetLastConsignee(int userID)
		{
			// Asks for one row ordered by ConsigneeID descending, so the result is the consignee
			// with the highest ID for this user.
			dataTable = GetConsigneeDataTable(userID, 1);
			if ( dataTable == null || dataTable.Rows.Count == 0)
			{
				return null;
			}
			else
			{
				return dataTable.Rows[0];
			}
		}

		/// <summary>
		/// 取出top个该用户的收货人地址信息
		/// </summary>
		/// <param name="userID">会员编号</param>
		/// <param name="topNum">要查询出的数量</param>
		/// <returns>收货人地址datatable</returns>
		public DataTable GetConsigneeDataTable(int userID,int topNum)
		{
			// topNum goes straight into the TOP clause and the result is newest first;
			// GetLastConsignee calls this with 1.
			sql = "Select Top " + topNum.ToString() + " * From Cyvoria_Consignee Where UserID=" + userID + " Order BY ConsigneeID DESC";
			return Db.ExecuteDataTable(sql);
		}

		/// <summary>
		/// 根据收货人编号更新一行数据
		/// </summary>
		/// <param name="c">实体类</param>
		public bool ConsigneeUpdate(FenbeNor.Components.Business.Consignee c)
		{
			string updateSql = "Update CYVORIA_Consignee Set [UserID] = @UserID, [CName] = @CName, [CAddress] = @CAddress, [CEmail] = @CEmail, [CZipCode] = @CZipCode, [CTelephone] = @CTelephone, [JoinDate] = @JoinDate, [PayMentID] = @PayMentID, [SendMethodID] = @SendMethodID  Where [ConsigneeID] = @ConsigneeID ";

			// Entries follow the placeholder order, with @ConsigneeID last for the Where clause.
			OleDbParameter[] procParms ={
											new OleDbParameter("@UserID", c.UserID),
											new OleDbParameter("@CName", c.Name),
									    	new OleDbParameter("@CAddress", c.Address), 
									    	new OleDbParameter("@CEmail", c.Email),
											new OleDbParameter("@CZipCode",c.ZipCode),
											new OleDbParameter("@CTelephone", c.Telephone),
									    	new OleDbParameter("@JoinDate", c.JoinDate.ToString()), 
									    	new OleDbParameter("@PayMentID", c.PaymentID), 
									    	new OleDbParameter("@SendMethodID", c.SendMethodID),
									    	new OleDbParameter("@ConsigneeID", c.ID)
									   };
			Db.ExecuteNonQuery(updateSql, CommandType.Text, procParms);
			
			return true;
		}
	
		/// <summary>
		/// 根据ID删除收货人
		/// </summary>
		/// <param name="consigneeID">ID</param>
		public bool ConsigneeDelete(int consigneeID)
		{
			sql = "Delete * from CYVORIA_Consignee where ConsigneeID=" + consigneeID;
			Db.ExecuteNonQuery(sql);
			return true;
		}
		#endregion

		#region 用户收藏夹
		/// <summary>
		/// 取出用户收藏夹
		/// </summary>
		/// <returns>数据集DataTable</returns>
		public DataTable GetFavorite()
		{
			sql = "select * from CYVORIA_Favorite "; 
			dataTable = Db.ExecuteDataTable(sql);
			return dataTable;
		}

		/// <summary>
		/// 通过用户编号取出用户收藏夹
		/// </summary>
		/// <param name="userID">用户编号</param>
		/// <returns>数据集Favorite DataTable</returns>
		public DataTable GetFavoriteByUserID(int userID)
		{
			// The inner join drops favorites whose GoodsID has no matching row in CYVORIA_Goods.
			sql = "select g.GoodsName as GoodsName,g.MarketPrice as MarketPrice,g.MemberPrice as MemberPrice,g.GoodsID as GoodsID ,f.FavoriteID as FavoriteID ,f.UserID as UserID ,f.JoinDate as JoinDate from CYVORIA_Goods g inner join CYVORIA_Favorite f on g.GoodsID = f.GoodsID where f.UserID = " + userID;
			dataTable = Db.ExecuteDataTable(sql);
			return dataTable;
		}

		/// <summary>
		/// 通过收藏夹编号取出收藏夹
		/// </summary>
		/// <param name="favoriteID">收藏夹编号</param>
		/// <returns>一条记录DataRow</returns>
		public DataRow GetFavorite(int favoriteID)
		{
			// Loads every favorite and filters in memory by FavoriteID, giving the first match or
			// null.
			dataTable = GetFavorite();
			if(dataTable!= null)
			{
				dataRows = dataTable.Select("FavoriteID=" + favoriteID);
				if(dataRows.Length > 0)
				{
					dataRow = dataRows[0];
				}
				else
				{
					dataRow = null;
				}
			}
			else
			{
				dataRow = null;
			}
			return dataRow;
		}

		/// <summary>
		/// 向收藏夹插入一行
		/// </summary>
		/// <param name="f">实体类</param>
		public bool FavoriteInsert(FenbeNor.Components.Business.Favorite f)
		{
			// The # characters enclose JoinDate as a date literal in this SQL dialect, so its text
			// comes from the value's own string form.
			sql = " Insert into CYVORIA_Favorite ( UserID,GoodsID,JoinDate) values ( "  + f.UserID + "," + f.GoodsID + ",#" + f.JoinDate + "# )";
			Db.ExecuteNonQuery(sql);
			return true;
		}
		
		/// <summary>
		/// 修改收藏夹
		/// </summary>
		/// <param name="f">实体类</param>
		public bool FavoriteUpdate(FenbeNor.Components.Business.Favorite f)
		{
			// Every listed column is rewritten; the row is chosen by f.FavoriteID.
			sql = "update CYVORIA_Favorite set UserID = " + f.UserID + ",GoodsID= " + f.GoodsID + ",JoinDate=#" + f.JoinDate + "# where FavoriteID=" + f.FavoriteID ;
			Db.ExecuteNonQuery(sql);
			return true;
		}

		/// <summary>
		/// 删除收藏夹
		/// </summary>
		/// <param name="id">收藏夹编号</param>
		public bool FavoriteDelete(int id)
		{
			sql = "Delete * from CYVORIA_Favorite where FavoriteID=" + id;
			Db.ExecuteNonQuery(sql);
			return true;
		}
		#endregion

		#region 广告设置
		///<summary>
		///得到所有的广告信息
		///</summary>
		///<returns>所有的广告信息</returns>
		public DataTable InitAdvertisementInfo()
		{
			return InitAdvertisementInfo(false);
		}
		
		/// <summary>
		/// 获取所有或正在显示的广告信息
		/// </summary>
		/// <param name="isShowed">是否只取正在显示的广告</param>
		public DataTable InitAdvertisementInfo(bool isShowed)
		{
			if(isShowed)
			{
				// Only ads flagged for showing whose time window includes the database's current
				// time, with both ends inclusive, are returned.
				sql = " select * from CYVORIA_Advertisement Where ShowType = true and StartTime <= Now and EndTime >= Now";
			}
			else
			{
				sql = " select * from CYVORIA_Advertisement ";
			}
			// Declares a local table rather than using the shared dataTable field, so this call
			// leaves that field as it was.
			DataTable dataTable = Db.ExecuteDataTable(sql);
			return dataTable;
		}

		///<summary>
		///转换是否显示的标记
		///</summary>
		public void AdvertisementSwitchIsShow(int adID)
		{
			// Flips the flag in one statement on the database side, so no read of its current
			// value is needed first.
			sql = "update CYVORIA_Advertisement set ShowType = not ShowType Where ADID = " + adID.ToString();
			Db.ExecuteNonQuery(sql);
		}
		
		/// <summary>
		/// 得到一条广告信息
		/// </summary>
		/// <param name="id">广告 Id</param>
		public DataRow InitAdvertisementInfo(int id)
		{
			sql = " select * from CYVORIA_Advertisement Where ADID = " + id.ToString();
			// A local dataRow is used here as well, leaving the shared field untouched.
			DataRow dataRow = Db.ExecuteDataRow(sql);
			return  dataRow;
		}

		/// <summary>
		/// 通过广告标识获取广告信息
		/// </summary>
		/// <param name="_keyFlag">广告标识</param>
		public DataTable InitAdvertisementInfo(string _keyFlag)
		{
			sql = " select * from CYVORIA_Advertisement Where keyFlag = @keyFlag";			
			// keyFlag is passed as a parameter, so its text is never spliced into the SQL string.
			return  Db.ExecuteDataTable(sql, CommandType.Text, new OleDbParameter[]{
				new OleDbParameter("@keyFlag", _keyFlag)});
		}

		/// <summary>
		/// 插入一条广告记录
		/// </summary>
		/// <param name="ad">实体类</param>
		public bool AdvertisementInsert(FenbeNor.Components.Business.Advertisement ad)
		{
			sql = "Insert into CYVORIA_Advertisement (ADName,ImgUrl,LinkUrl,ADTitle,ShowType,ADType,ADMode,aDContent,[Config],StartTime,EndTime,KeyFlag) values(@ADName,@ImgUrl,@LinkUrl,@ADTitle,@ShowType,@ADType,@ADMode,@aDContent,@Config,@StartTime,@EndTime,@KeyFlag)";
			
			// Values are bound in placeholder order; StartTime and EndTime are sent as text from
			// ToString().
			OleDbParameter[] procParms ={
										    new OleDbParameter("@ADName", ad.Name),
										    new OleDbParameter("@ImgUrl", ad.ImgUrl),
									    	new OleDbParameter("@LinkUrl", ad.LinkUrl), 
									    	new OleDbParameter("@ADTitle", ad.Title),
										    new OleDbParameter("@ShowType", ad.IsShow),
									    	new OleDbParameter("@ADType", ad.ADType), 
									    	new OleDbParameter("@ADMode", ad.ADMode),
										    new OleDbParameter("@aDContent", ad.Content),
									    	new OleDbParameter("@Config", ad.Config),
									    	new OleDbParameter("@StartTime", ad.StartTime.ToString()),
									    	new OleDbParameter("@EndTime", ad.EndTime.ToString()),
										    new OleDbParameter("@KeyFlag", ad.KeyFlag)
									    };
			Db.ExecuteNonQuery(sql, CommandType.Text, procParms);
			return true;
		}

		#endregion
	}
}
