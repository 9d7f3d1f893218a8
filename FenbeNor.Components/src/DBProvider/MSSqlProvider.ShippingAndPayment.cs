/*
 * Maps shop administration tasks onto SQL Server through the shared Db helper: toggling help
 * sections, shipping and payment methods, online payment settings, consignees, favourites,
 * advertisements and orders. Most methods build a SqlParameter array and call a stored procedure,
 * where an @Action value picks which branch of a shared select or update procedure runs; calls
 * that send no @Action rely on how the procedure behaves without it. The favourite methods run
 * inline SQL text instead. Reads hand back the DataTable or DataRow from Db, while writes either
 * return true once the call comes back or return whether exactly one row was affected. Consignee
 * writes clear a cache entry before touching the database, and several methods use the class-level
 * fields sql, dataTable, dataRows and dataRow as scratch space that each call overwrites.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;


namespace FenbeNor.Components.DBProvider
{
    public partial class MSSqlProvider : IDataProvider
    {
        #region 帮助管理操作

        #region 公共帮助管理
        /// <summary>
        /// 禁用或激活栏目
        /// </summary>
        /// <param name="hc"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool SwitchHelpClass(HelpClass hc, string state)
        {
            // Runs the help-class update procedure with Action "Switch", passing the requested
            // state string and the section's order value; what a given state string means is
            // decided inside the procedure.
            string sp_Name = @"CYVORIA_HelpClass_Update";
            SqlParameter[] parms ={
                                      new SqlParameter("@ClassID",hc.ID),
                                      new SqlParameter("@State",state),
                                      new SqlParameter("@Orders",hc.Orders),
                                      new SqlParameter("@Action","Switch")   //操作类型
                                  };
            // The scalar result is discarded, so the method returns true whenever the call comes
            // back, whatever the procedure did.
            Db.ExecuteScalar(sp_Name, CommandType.StoredProcedure, parms);
            return true;
        }
        #endregion

        #region 送货方式管理
        /// <summary>
        /// Returns every shipping method through Action GetAllSendMethod; the int overload further
        /// down reads a single method from the same procedure.
        /// </summary>
        public DataTable GetSendMethod()
        {
            string sp_Name = "CYVORIA_SendMethod_Select";
            SqlParameter[] parms;
            parms = new SqlParameter[1]{
                                      new SqlParameter("@Action","GetAllSendMethod")
                                  };
            return Db.ExecuteDataTable(sp_Name, parms);
        }

        /// <summary>
        /// 为送货方式增加的时候
        /// </summary>
        /// <param name="sm"></param>
        /// <param name="smc"></param>
        /// <returns></returns>
        public bool SendMethodInsert(SendMethod sm, SendMethodCustom smc)
        {
            string sp_Name = @"CYVORIA_SendMethod_Insert";
            // One call writes both the base shipping method and its custom pricing record: the
            // first fourteen parameters come from sm and the last six from smc, with smc.Money
            // sent as @SendMethodMoneyB. A null sm or smc fails while this array is built, before
            // any database call.
            SqlParameter[] parms ={
                 new SqlParameter("@SendMethodID", sm.ID),
                 new SqlParameter("@SendMethodName", sm.Name),
                 new SqlParameter("@SendMethodMoney", sm.Money),
                 new SqlParameter("@SendMethodArea", sm.Area),
                 new SqlParameter("@SendMethodType", sm.Type),
                 new SqlParameter("@IsDefault", sm.IsDefault),
                 new SqlParameter("@IsDisabled", sm.IsDisabled),
                 new SqlParameter("@Orders", sm.Orders),
                 new SqlParameter("@ReleaseType", sm.ReleaseType),
                 new SqlParameter("@MinOrderMoney1", sm.MinOrderMoney1),
                 new SqlParameter("@ReleaseCharge", sm.ReleaseCharge),
                 new SqlParameter("@MinOrderMoney2", sm.MinOrderMoney2),
                 new SqlParameter("@MaxCharge", sm.MaxCharge),
                 new SqlParameter("@MinOrderMoney3", sm.MinOrderMoney3),                                               
                 new SqlParameter("@SID",smc.SID),
                 new SqlParameter("@SendMethodMoneyB",smc.Money),
                 new SqlParameter("@SendMethodWeight",smc.Weight),
                 new SqlParameter("@SendMethodUnit",smc.Unit),
                 new SqlParameter("@SendMethodPerUnit",smc.PerUnit),
                 new SqlParameter("@SendMethodMaxMoney",smc.MaxMoney)
                                  };
            // The first entry, @SendMethodID, is switched to output so the procedure can assign
            // the new ID; this method reads nothing back from it.
            parms[0].Direction = ParameterDirection.Output;

            // The affected-row count is not checked; true is returned whenever the call completes.
            Db.ExecuteNonQuery(sp_Name, CommandType.StoredProcedure, parms);
            return true;
        }
        /// <summary>
        /// Narrow update: sends only IsDefault, IsDisabled and the ID, with Action SwitchIsDefault
        /// choosing that branch of the shared update procedure.
        /// </summary>
        public bool SendMethodUpdate(SendMethod sm)
        {
            string sp_Name = @"CYVORIA_SendMethod_Update";
            SqlParameter[] parms = {
                                      new SqlParameter("@Action", "SwitchIsDefault"),
                                      new SqlParameter("@IsDefault",sm.IsDefault),
                                      new SqlParameter("@IsDisabled",sm.IsDisabled),
                                      new SqlParameter("@SendMethodID", sm.ID)
                                  };
            Db.ExecuteNonQuery(sp_Name, parms);
            return true;
        }
        public bool SendMethodUpdate(SendMethod sm, SendMethodCustom smc)
        {
            string sp_Name = @"CYVORIA_SendMethod_Update";
            SqlParameter[] parms ={
                 new SqlParameter("@SendMethodID", sm.ID),
                 new SqlParameter("@SendMethodName", sm.Name),
                 new SqlParameter("@SendMethodMoney", sm.Money),
                 new SqlParameter("@SendMethodArea", sm.Area),
                 new SqlParameter("@SendMethodType", sm.Type),
                 new SqlParameter("@IsDefault", sm.IsDefault),
                 new SqlParameter("@IsDisabled", sm.IsDisabled),
                 new SqlParameter("@Orders", sm.Orders),
                 new SqlParameter("@ReleaseType", sm.ReleaseType),
                 new SqlParameter("@MinOrderMoney1", sm.MinOrderMoney1),
                 new SqlParameter("@ReleaseCharge", sm.ReleaseCharge),
                 new SqlParameter("@MinOrderMoney2", sm.MinOrderMoney2),
                 new SqlParameter("@MaxCharge", sm.MaxCharge),
                 new SqlParameter("@MinOrderMoney3", sm.MinOrderMoney3),     
                 new SqlParameter("@SID",smc.SID),
                 new SqlParameter("@SendMethodMoneyB",smc.Money),
                 new SqlParameter("@SendMethodWeight",smc.Weight),
                 new SqlParameter("@SendMethodUnit",smc.Unit),
                 new SqlParameter("@SendMethodPerUnit",smc.PerUnit),
                 new SqlParameter("@SendMethodMaxMoney",smc.MaxMoney)
                                  };
            Db.ExecuteNonQuery(sp_Name, CommandType.StoredProcedure, parms);
            return true;
        }

        /// <summary>
        /// 删除送货方式
        /// </summary>
        /// <param name="sm"></param>
        /// <returns></returns>
        public bool SendMethodDelete(SendMethod sm)
        {
            // Deletes by ID only, and returns true without looking at how many rows were removed.
            string sp_Name = @"CYVORIA_SendMethod_Delete";
            SqlParameter[] parms ={
                                      new SqlParameter("@SendMethodID",sm.ID)   //要删除的数据id
                                  };
            Db.ExecuteNonQuery(sp_Name, parms);
            return true;
        }

        /// <summary>
        /// Same Switch pattern as SwitchHelpClass, aimed at the shipping-method update procedure;
        /// the scalar result is dropped and true is returned.
        /// </summary>
        public bool SwitchSendMethod(SendMethod sm, string state)
        {
            string sp_Name = @"CYVORIA_SendMethod_Update";
            SqlParameter[] parms ={
                                      new SqlParameter("@SendMethodID",sm.ID),
                                      new SqlParameter("@State",state),
                                      new SqlParameter("@Orders",sm.Orders),
                                      new SqlParameter("@Action","Switch")   //操作类型
                                  };
            Db.ExecuteScalar(sp_Name, CommandType.StoredProcedure, parms);
            return true;
        }

        public DataRow GetSendMethod(int sendMethodID)
        {
            string sp_Name = "CYVORIA_SendMethod_Select";
            SqlParameter[] parms;
            parms = new SqlParameter[1]{
                                      new SqlParameter("@SendMethodID",sendMethodID)
                                  };
            return Db.ExecuteDataRow(sp_Name, parms);
        }
        /// <summary>
        /// Reads the custom pricing record tied to a shipping method through Action
        /// GetCustomBySMID, the counterpart of the smc values written by SendMethodInsert and
        /// SendMethodUpdate.
        /// </summary>
        public DataRow GetSendMethodCustom(int sendMethodID)
        {
            string sp_Name = "CYVORIA_SendMethod_Select";
            SqlParameter[] parms;
            parms = new SqlParameter[2]{
                                       new SqlParameter("@Action","GetCustomBySMID"),
                                       new SqlParameter("@SendMethodID",sendMethodID)
                                  };
            return Db.ExecuteDataRow(sp_Name, parms);
        }
        #endregion

        #region 支付方式的管理
        /// <summary>
        /// 支付方式增加
        /// </summary>
        /// <param name="pm"></param>
        /// <returns></returns>
        public bool PaymentInsert(Payment pm)
        {
            // The first entry is the output ID; the other five carry the payment method's name,
            // detail, flags and order.
            string sp_Name = @"CYVORIA_PayMent_Insert";
            SqlParameter[] parms ={
                                      new SqlParameter("@PayMentID",pm.ID),               //outer
                                      new SqlParameter("@PayMentName",pm.Name),
                                      new SqlParameter("@PayMentDetail",pm.Detail),
                                      new SqlParameter("@IsDefault",pm.IsDefault),
                                      new SqlParameter("@IsDisabled",pm.IsDisabled),
                                      new SqlParameter("@Orders",pm.Orders)
                                  };
            // Turning @PayMentID into an output lets the insert procedure hand back the new key.
            parms[0].Direction = ParameterDirection.Output;
            // Returns true only when the reported row count is exactly 1; a count of 0 or 2 gives
            // false.
            return Db.ExecuteNonQuery(sp_Name, CommandType.StoredProcedure, parms) == 1;
        }

        /// <summary>
        /// 支付方式更新
        /// </summary>
        /// <param name="pm"></param>
        /// <returns></returns>
        public bool PaymentUpdate(Payment pm)
        {
            // Same six fields as PaymentInsert, but @PayMentID is an input here, identifying which
            // row to change.
            string sp_Name = @"CYVORIA_PayMent_Update";
            SqlParameter[] parms ={
                                      new SqlParameter("@PayMentID",pm.ID),
                                      new SqlParameter("@PayMentName",pm.Name),
                                      new SqlParameter("@PayMentDetail",pm.Detail),
                                      new SqlParameter("@IsDefault",pm.IsDefault),
                                      new SqlParameter("@IsDisabled",pm.IsDisabled),
                                      new SqlParameter("@Orders",pm.Orders)
                                  };
            // True only for an affected-row count of exactly 1.
            return Db.ExecuteNonQuery(sp_Name, CommandType.StoredProcedure, parms) == 1;
        }

        /// <summary>
        /// 支付方式删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool PaymentDelete(int id)
        {
            string sp_Name = @"CYVORIA_PayMent_Delete";
            SqlParameter[] parms ={
                                      new SqlParameter("@PaymentID",id)
                                  };
            // Deletes one payment method by ID and returns true only if the call reports exactly
            // one row.
            return Db.ExecuteNonQuery(sp_Name, parms) == 1;
        }
        /// <summary>
        /// All payment methods, selected with Action GetAllPayment.
        /// </summary>
        public DataTable GetPayment()
        {
            string sp_Name = "CYVORIA_PayMent_Select";
            SqlParameter[] parms;
            parms = new SqlParameter[1]{
                new SqlParameter("@Action","GetAllPayment")
            };
            return Db.ExecuteDataTable(sp_Name, parms);
        }
        public DataTable GetPayment(bool state)
        {
            // Sends Action GetShowed to the payment select procedure and returns the resulting
            // table.
            string sp_Name = "CYVORIA_PayMent_Select";
            SqlParameter[] parms;
            parms = new SqlParameter[1]{
                        new SqlParameter("@Action","GetShowed")
                                  };
            return Db.ExecuteDataTable(sp_Name, parms);
        }
        public DataRow GetPayment(int paymentID)
        {
            // Single payment method by ID with no @Action, leaving the branch choice to the
            // procedure's default.
            string sp_Name = "CYVORIA_PayMent_Select";
            SqlParameter[] parms;
            parms = new SqlParameter[1]{
                                      new SqlParameter("@PayMentID",paymentID)
                                  };
            return Db.ExecuteDataRow(sp_Name, parms);
        }
        /// <summary>
        /// Switch action on the payment update procedure, carrying the state string and the order
        /// value; returns true once the call completes.
        /// </summary>
        public bool SwitchPayment(Payment pm, string state)
        {
            string sp_Name = @"CYVORIA_PayMent_Update";
            SqlParameter[] parms ={
                                      new SqlParameter("@PaymentID",pm.ID), 
                                      new SqlParameter("@State",state),   
                                      new SqlParameter("@Orders",pm.Orders), 
                                      new SqlParameter("@Action","Switch")  
                                  };
            Db.ExecuteScalar(sp_Name, CommandType.StoredProcedure, parms);
            return true;
        }
        #endregion

        #region 在线支付管理
        /// <summary>
        /// 获取所有的在线支付功能
        /// </summary>
        /// <returns></returns>
        public DataTable GetOnlinePay()
        {
            // All online payment entries through Action GetAllOnlinePay.
            string sp_Name = "CYVORIA_OnlinePay_Select";
            SqlParameter[] parms;
            parms = new SqlParameter[1]
                                  {
                                      new SqlParameter("@Action","GetAllOnlinePay")
                                  };
            return Db.ExecuteDataTable(sp_Name, parms);
        }
        public DataRow GetOnlinePay(int onlinePayID)
        {
            // One online payment entry by ID; no @Action is sent.
            string sp_Name = "CYVORIA_OnlinePay_Select";
            SqlParameter[] parms;
            parms = new SqlParameter[1]{
                                      new SqlParameter("@OnlinePayID",onlinePayID)
                                  };
            return Db.ExecuteDataRow(sp_Name, parms);
        }
        public DataRow GetOnlinePay(string onlineState)
        {
            // Looks up one row by its state text through Action ByOnlineState.
            string sp_Name = "CYVORIA_OnlinePay_Select";
            SqlParameter[] parms;
            parms = new SqlParameter[2]{
                new SqlParameter("@Action","ByOnlineState"),
                new SqlParameter("@OnlineState",onlineState)                                  };
            return Db.ExecuteDataRow(sp_Name, parms);
        }
        /// <summary>
        /// 获得默认的在线支付
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public DataTable GetOnlinePay(bool state)
        {
            // Sends Action GetDefault and returns the result as a table rather than a single row.
            string sp_Name = "CYVORIA_OnlinePay_Select";
            SqlParameter[] parms;
            parms = new SqlParameter[1]{
                        new SqlParameter("@Action","GetDefault")
                                  };
            return Db.ExecuteDataTable(sp_Name, parms);
        }
        /// <summary>
        /// 更新在线支付
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        public bool OnlinePayUpdate(OnlinePay op)
        {
            // Writes the name, intro, account, key, state and default flag of one online payment
            // entry, identified by op.ID.
            string sp_Name = @"CYVORIA_OnlinePay_Update";
            SqlParameter[] parms ={
                                      new SqlParameter("@OnlinePayID",op.ID),
                                      new SqlParameter("@OnlinePayName",op.Name),
                                      new SqlParameter("@OnlineIntro",op.OnlineIntro),
                                      new SqlParameter("@OnlineAccount",op.Account),
                                      new SqlParameter("@Onlinekey",op.Key),
                                      new SqlParameter("@OnlineState",op.State),
                                      new SqlParameter("@IsDefault",op.IsDefault)
                                  };
            // True only when exactly one row is reported as affected.
            return Db.ExecuteNonQuery(sp_Name, CommandType.StoredProcedure, parms) == 1;
        }
        #endregion

        #region 收货人的管理
        public DataTable GetConsignee()
        {
            // All consignees through Action GetAllConsignee.
            string sp_Name = "CYVORIA_Consignee_Select";
            SqlParameter[] parms;
            parms = new SqlParameter[1]{
                new SqlParameter("@Action","GetAllConsignee")
            };
            return Db.ExecuteDataTable(sp_Name, parms);
        }

        /// <summary>
        /// 按用户ID查找收货人
        /// </summary>
        public DataView GetConsigneeDataView(int userID)
        {
            //使用存储过程
            string sp_Name = "CYVORIA_Consignee_Select";
            // The array is filled slot by slot: Action GetConsigneeByUserID plus the user ID.
            SqlParameter[] arParms = new SqlParameter[2];
            arParms[0] = new SqlParameter("@Action", "GetConsigneeByUserID");
            arParms[1] = new SqlParameter("@UserID", userID);

            DataTable data = Db.ExecuteDataTable(sp_Name, arParms);
            // A null table from Db is replaced by an empty one, so callers always get a non-null
            // DataView; it simply has zero rows when nothing was found.
            if (data == null)
            {
                data = new DataTable();
            }
            return data.DefaultView;
        }
        public DataRow GetConsigneeByID(int consigneeID)
        {
            string sp_Name = "CYVORIA_Consignee_Select";
            // One consignee by ID with no @Action, relying on the select procedure's default
            // branch.
            SqlParameter[] parms = new SqlParameter[1]{
                 new SqlParameter("@ConsigneeID",consigneeID)
             };
            return Db.ExecuteDataRow(sp_Name, parms);
        }
        /// <summary>
        /// 按收货人名称查找收货人的资料
        /// </summary>
        /// <param name="consigneeName"></param>
        /// <returns></returns>
        public DataRow GetConsigneeByName(string consigneeName)
        {
            string sp_Name = "CYVORIA_Consignee_Select";
            SqlParameter[] parms;
            // Lookup by consignee name through Action GetConsigneeByUserName, passing the name as
            // @CName.
            parms = new SqlParameter[2]{
               new SqlParameter("@Action","GetConsigneeByUserName"),
               new SqlParameter("@CName",consigneeName) 
                                  };
            return Db.ExecuteDataRow(sp_Name, parms);
        }
        /// <summary>
        /// 添加收货人的信息
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public bool ConsigneeInsert(Consignee c)
        {
            // The cached consignee data is removed before the insert so later reads go back to the
            // database; because this comes first, the cache is cleared even if the insert then
            // throws.
            Cache.RemoveCache(dataConsignee);

            string sp_Name = @"CYVORIA_Consignee_Insert";
            // The first entry is the outgoing new ID; the rest copy the consignee's contact
            // details plus the chosen payment and shipping method IDs.
            SqlParameter[] parms ={
                                      new SqlParameter("@ConsigneeID",c.ID),        //outer
                                      new SqlParameter("@UserID",c.UserID),
                                      new SqlParameter("@CName",c.Name),
                                      new SqlParameter("@CAddress",c.Address),
                                      new SqlParameter("@CEmail",c.Email),
                                      new SqlParameter("@CZipCode",c.ZipCode),
                                      new SqlParameter("@CTelephone",c.Telephone),
                                      new SqlParameter("@JoinDate",c.JoinDate),
                                      new SqlParameter("@PayMentID",c.PaymentID),
                                      new SqlParameter("@SendMethodID",c.SendMethodID)
                                  };
            // @ConsigneeID becomes an output so the procedure can assign the new key.
            parms[0].Direction = ParameterDirection.Output;
            // True only when exactly one row is reported as inserted.
            return Db.ExecuteNonQuery(sp_Name, CommandType.StoredProcedure, parms) == 1;
        }
        public DataRow GetLastConsignee(int userID)
        {
            // Asks GetConsigneeDataTable for the given user with topNum 1 and keeps the result in
            // the class-level dataTable field.
            dataTable = GetConsigneeDataTable(userID, 1);
            // A null table and an empty table are treated alike: both give null, so callers must
            // check for null before reading columns.
            if ((dataTable == null) || (dataTable.Rows.Count == 0))
                return null;
            return dataTable.Rows[0];
        }
        public DataTable GetConsigneeDataTable(int userID, int topNum)
        {
            string sp_Name = "CYVORIA_Consignee_Select";
            SqlParameter[] parms;
            // Sends Action GetConsigneeByUserName together with @UserID and @TopNumber;
            // GetLastConsignee passes 1 as the top number.
            parms = new SqlParameter[3]{
                                      new SqlParameter("@Action","GetConsigneeByUserName"),
                                      new SqlParameter("@UserID",userID),
                                      new SqlParameter("@TopNumber",topNum)
                                  };
            return Db.ExecuteDataTable(sp_Name, parms);
        }
        /// <summary>
        /// 更新收货人的信息
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public bool ConsigneeUpdate(Consignee c)
        {
            // Clears the consignee cache before the update, so the cache is invalidated even if
            // the database call fails.
            Cache.RemoveCache(dataConsignee);

            string sp_Name = @"CYVORIA_Consignee_Update";
            // Same ten fields as ConsigneeInsert, with @ConsigneeID as an input that names the row
            // to update.
            SqlParameter[] parms ={
                                      new SqlParameter("@ConsigneeID",c.ID),      
                                      new SqlParameter("@UserID",c.UserID),
                                      new SqlParameter("@CName",c.Name),
                                      new SqlParameter("@CAddress",c.Address),
                                      new SqlParameter("@CEmail",c.Email),
                                      new SqlParameter("@CZipCode",c.ZipCode),
                                      new SqlParameter("@CTelephone",c.Telephone),
                                      new SqlParameter("@JoinDate",c.JoinDate),
                                      new SqlParameter("@PayMentID",c.PaymentID),
                                      new SqlParameter("@SendMethodID",c.SendMethodID)
                                  };
            // True only for an affected-row count of exactly 1.
            return Db.ExecuteNonQuery(sp_Name, CommandType.StoredProcedure, parms) == 1;
        }
        /// <summary>
        /// 删除收货人
        /// </summary>
        /// <param name="consigneeID"></param>
        /// <returns></returns>
        public bool ConsigneeDelete(int consigneeID)
        {
            // Cache removal again comes first, before the delete is attempted.
            Cache.RemoveCache(dataConsignee);

            string sp_Name = @"CYVORIA_Consignee_Delete";
            SqlParameter[] parms ={
                                      new SqlParameter("@ConsigneeID",consigneeID)
                                  };
            // True only when exactly one consignee row was deleted.
            return Db.ExecuteNonQuery(sp_Name, parms) == 1;
        }
        #endregion

        #region 收藏夹管理
        /// <summary>
        /// 取出所有的收藏夹的数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetFavorite()
        {
            // Reads every column of every favourite row as plain SQL text; the result is stored in
            // the dataTable field as well as returned.
            sql = "select * from CYVORIA_Favorite ";
            dataTable = Db.ExecuteDataTable(sql);
            return dataTable;
        }

        /// <summary>
        /// 根据userID取得用户收藏夹
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public DataTable GetFavoriteByUserID(int userID)
        {
            // The inner join leaves out favourites whose GoodsID has no row in CYVORIA_Goods. The
            // column aliases fix the names callers read from the result.
            sql = "select g.GoodsName as GoodsName,g.MarketPrice as MarketPrice,g.MemberPrice as MemberPrice,g.GoodsID as GoodsID ,f.FavoriteID as FavoriteID ,f.UserID as UserID ,f.JoinDate as JoinDate "
                + " from CYVORIA_Goods g inner join CYVORIA_Favorite f on g.GoodsID = f.GoodsID where f.UserID = " + userID;
            // The int userID is written straight into the text, so 7 produces "where f.UserID =
            // 7".
            dataTable = Db.ExecuteDataTable(sql);
            return dataTable;
        }

        /// <summary>
        /// 根据收藏夹ID取得所需收藏夹的信息
        /// </summary>
        /// <param name="favoriteID"></param>
        /// <returns></returns>
        public DataRow GetFavorite(int favoriteID)
        {
            // Loads all favourites through GetFavorite(), then searches the result in memory.
            dataTable = GetFavorite();
            // A null table, or no matching row, both end with dataRow set to null.
            if (dataTable != null)
            {
                // Filters in memory with a DataTable expression; favoriteID 42 gives
                // "FavoriteID=42". GetFavorite() loads the whole CYVORIA_Favorite table first, so the
                // cost grows with the table, not with the result.
                dataRows = dataTable.Select("FavoriteID=" + favoriteID);
                // If more than one row matches, only the first is returned.
                if (dataRows.Length > 0)
                    dataRow = dataRows[0];
                else
                    dataRow = null;
            }
            else
                dataRow = null;

            return dataRow;
        }
        /// <summary>
        /// 添加收藏夹的内容
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        public bool FavoriteInsert(Favorite f)
        {
            // FavoriteID is left out of the column list, so the table itself supplies its value;
            // the three values travel as parameters rather than being pasted into the text.
            sql = " Insert into CYVORIA_Favorite ( UserID,GoodsID,JoinDate) values ( @UserID,@GoodsID,@JoinDate )";
            SqlParameter[] parms ={
                                      new SqlParameter("@UserID",f.UserID),
                                      new SqlParameter("@GoodsID",f.GoodsID),
                                      new SqlParameter("@JoinDate",f.JoinDate)
                                  };
            // Returns true without checking the row count.
            Db.ExecuteNonQuery(sql, CommandType.Text, parms);
            return true;
        }

        /// <summary>
        /// 更新收藏夹内容
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        public bool FavoriteUpdate(Favorite f)
        {
            // Overwrites all three data columns of the row whose FavoriteID matches; if no row
            // matches, nothing changes and true is still returned.
            sql = "update CYVORIA_Favorite set UserID = @UserID,GoodsID= @GoodsID,JoinDate=@JoinDate where FavoriteID=@FavoriteID";
            SqlParameter[] parms ={
                                      new SqlParameter("@UserID",f.UserID),
                                      new SqlParameter("@GoodsID",f.GoodsID),
                                      new SqlParameter("@JoinDate",f.JoinDate),
                                      new SqlParameter("@FavoriteID",f.FavoriteID)
                                  };
            Db.ExecuteNonQuery(sql, CommandType.Text, parms);
            return true;
        }


        /// <summary>
        /// 按收藏夹id删除收藏夹
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool FavoriteDelete(int id)
        {
            // The int id is concatenated into the statement, so 9 gives "delete from
            // CYVORIA_Favorite where FavoriteID=9".
            sql = "delete from CYVORIA_Favorite where FavoriteID=" + id;
            // A delete that matches no row still leads to true being returned.
            Db.ExecuteNonQuery(sql);
            return true;
        }
        #endregion

        #region 广告业务
        /// <summary>
        /// 获取所有广告位信息
        /// </summary>
        public DataTable InitAdvertisementInfo()
        {
            // Shorthand for the bool overload with false.
            return InitAdvertisementInfo(false);
        }
        public DataTable InitAdvertisementInfo(bool isShowed)
        {
            string sp_Name = "CYVORIA_Advertisement_Select";
            SqlParameter[] parms;

            // Action GetAllAdvertisementOrShowed, with the flag sent as @ShowType; the procedure
            // decides how the flag narrows the rows.
            parms = new SqlParameter[2]{
                 new SqlParameter("@Action","GetAllAdvertisementOrShowed"),
                 new SqlParameter("@ShowType",isShowed)
             };

            return Db.ExecuteDataTable(sp_Name, parms);
        }
        public void AdvertisementSwitchIsShow(int adID)
        {
            // Action SwitchIsShow with only the ad ID, so the procedure works out the new show
            // state itself; nothing is returned to the caller.
            string sp_Name = @"CYVORIA_Advertisement_Update";
            SqlParameter[] parms ={
             new SqlParameter("@Action","SwitchIsShow"),
             new SqlParameter("@ADID",adID)
                                  };
            Db.ExecuteNonQuery(sp_Name, parms);
        }
        /// <summary>
        /// 根据ID获取广告位信息
        /// </summary>
        /// <param name="id"></param>
        public DataRow InitAdvertisementInfo(int id)
        {
            string sp_Name = "CYVORIA_Advertisement_Select";
            SqlParameter[] parms;

            // One advertisement by ID with no @Action.
            parms = new SqlParameter[1]{
              new SqlParameter("@ADID", id)
             };

            return Db.ExecuteDataRow(sp_Name, parms);

        }
        public DataTable InitAdvertisementInfo(string _keyFlag)
        {
            string sp_Name = "CYVORIA_Advertisement_Select";
            // Action ByKeyFlag, with the key flag string carried in the @ADID parameter.
            SqlParameter[] parms = new SqlParameter[2]{
                 new SqlParameter("@Action","ByKeyFlag"),
                 new SqlParameter("@ADID",_keyFlag)
             };

            return Db.ExecuteDataTable(sp_Name, parms);
        }


        /// <summary>
        /// 插入广告位信息
        /// </summary>
        public bool AdvertisementInsert(Advertisement ad)
        {
            string sp_Name = @"CYVORIA_Advertisement_Insert";
            // The first entry is the output ID; ad.IsShow is sent as @ShowType, the same parameter
            // name the bool read overload uses.
            SqlParameter[] parms ={
                 new SqlParameter("@ADID",ad.ID),
                 new SqlParameter("@ADName",ad.Name),
                 new SqlParameter("@ImgUrl",ad.ImgUrl),
                 new SqlParameter("@LinkUrl",ad.LinkUrl), 
                 new SqlParameter("@ADTitle",ad.Title), 
                 new SqlParameter("@ShowType",ad.IsShow),
                 new SqlParameter("@ADType",ad.ADType),
                 new SqlParameter("@ADMode",ad.ADMode),
                 new SqlParameter("@ADContent",ad.Content),
                 new SqlParameter("@Config",ad.Config),
                 new SqlParameter("@StartTime",ad.StartTime),
                 new SqlParameter("@EndTime",ad.EndTime),
                 new SqlParameter("@KeyFlag",ad.KeyFlag)
            };
            // @ADID becomes an output so the insert procedure can hand back the new key, which
            // this method does not read.
            parms[0].Direction = ParameterDirection.Output;
            // True is returned whatever row count comes back.
            Db.ExecuteNonQuery(sp_Name, CommandType.StoredProcedure, parms);
            return true;
        }

        public bool AdvertisementUpdate(Advertisement ad)
        {
            string sp_Name = @"CYVORIA_Advertisement_Update";
            // Same thirteen parameters as the insert, but @ADID stays an input that identifies the
            // row; no @Action is sent, so the update procedure takes its no-Action path rather
            // than SwitchIsShow.
            SqlParameter[] parms ={
                 new SqlParameter("@ADID",ad.ID),
                 new SqlParameter("@ADName",ad.Name),
                 new SqlParameter("@ImgUrl",ad.ImgUrl),
                 new SqlParameter("@LinkUrl",ad.LinkUrl), 
                 new SqlParameter("@ADTitle",ad.Title), 
                 new SqlParameter("@ShowType",ad.IsShow),
                 new SqlParameter("@ADType",ad.ADType),
                 new SqlParameter("@ADMode",ad.ADMode),
                 new SqlParameter("@ADContent",ad.Content),
                 new SqlParameter("@Config",ad.Config),
                 new SqlParameter("@StartTime",ad.StartTime),
                 new SqlParameter("@EndTime",ad.EndTime),
                 new SqlParameter("@KeyFlag",ad.KeyFlag)
            };
            Db.ExecuteNonQuery(sp_Name, CommandType.StoredProcedure, parms);
            return true;
        }
        public bool AdvertisementDelete(int id)
        {
            // Deletes by ID and returns true regardless of the row count.
            string sp_Name = @"CYVORIA_Advertisement_Delete";
            SqlParameter[] parms ={
                 new SqlParameter("@ADID",id)
             };
            Db.ExecuteNonQuery(sp_Name, parms);
            return true;
        }
        #endregion

        #region 订单管理
        public DataTable GetOrderForm()
        {
            string sp_Name = "Cyvoria_OrderForm_Select";
            // All orders through Action GetAllOrderForm.
            SqlParameter[] parms = new SqlParameter[1]{
                                      new SqlParameter("@Action","GetAllOrderForm")
                                  };
            return Db.ExecuteDataTable(sp_Name, parms);
        }

        public DataTable OrderFormSearch(OrderForm of)
        {
            // Delegates to the two-argument overload, passing 0 as its first argument.
            return OrderFormSearch(0, of);
        }
        #endregion

        #endregion
    }
}
