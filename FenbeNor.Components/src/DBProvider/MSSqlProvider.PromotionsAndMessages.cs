/*
 * Gives the shop's data layer its reads and writes for templates, gift certificates, sales
 * promotions and their results, site messages and customer-service IM entries on SQL Server.
 * Nearly every method builds SqlParameter arrays from a business object or key and hands them to a
 * stored procedure through the Db property. Read methods pass an @Action string that picks a
 * branch of a shared select procedure, and most ID lookups omit it to use the default branch.
 * Gift-certificate holdings instead run inline SQL against CYVORIA_GCUser. Db is created lazily on
 * first use, and some methods write their results into the dataTable and dataRow fields, so a
 * provider instance carries state between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using FenbeNor.Components.Business;

namespace FenbeNor.Components.DBProvider
{
    /// <summary>
    /// 数据库Utility类提供数据存取功能
    /// </summary>
    public partial class MSSqlProvider : IDataProvider
    {

        protected DataSet dataSet = new DataSet();
        /// <summary>
        /// Scratch table reused across calls: GCAddUser and GetUserGiftCertificate overwrite it,
        /// and the latter returns this same reference, so a later call on the same instance
        /// replaces what the field holds.
        /// </summary>
        protected DataTable dataTable = new DataTable();
        /// <summary>
        /// Backing value for HaveError, which reports it as is; initialised to false.
        /// </summary>
        protected bool haveError = false;
        private readonly string dataConfig = "dataConfig";
        private readonly string dataLog = "dataLog";
        private readonly string dataConsignee = "dataConsignee";
        private readonly string dataClass = "dataClass";
        private string str = "";

        #region 模板管理

        /// <summary>
        /// 更新模板
        /// </summary>
        public bool TemplateClassUpdate(TemplateClass tc)
        {
            // Every TemplateClass field goes in as an input parameter, so @TemplateID selects the
            // row to change; @TemplateSign is always sent as an empty string whatever the object
            // holds.
            string procName = "CYVORIA_TemplateClass_Update";
            SqlParameter[] parms = {
				new SqlParameter("@TemplateID",tc.ID),
                new SqlParameter("@TemplateName",tc.Name),
                new SqlParameter("@TemplateSign",""),
                new SqlParameter("@TemplateState",tc.State),
                new SqlParameter("@TemplatePath",tc.Path),
                new SqlParameter("@JoinDate",tc.JoinDate),
				new SqlParameter("@TemplateAlias",tc.Alias),
				new SqlParameter("@TemplateOrder",tc.Order),
				new SqlParameter("@TemplateLanguage",tc.Language),
                new SqlParameter("@TemplateAuthor",tc.Author)};
            // The row count returned by ExecuteNonQuery is discarded, so true comes back whenever
            // the call returns without throwing, even if no row matched the ID.
            Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parms);
            return true;
        }

        /// <summary>
        /// 增加模板
        /// </summary>
        public bool TemplateClassInsert(TemplateClass tc)
        {
            // Same parameter list as TemplateClassUpdate, including the empty @TemplateSign, but
            // sent to the insert procedure.
            string procName = "CYVORIA_TemplateClass_Insert";
            SqlParameter[] parms = {
				new SqlParameter("@TemplateID",tc.ID),
                new SqlParameter("@TemplateName",tc.Name),
                new SqlParameter("@TemplateSign",""),
                new SqlParameter("@TemplateState",tc.State),
                new SqlParameter("@TemplatePath",tc.Path),
                new SqlParameter("@JoinDate",tc.JoinDate),
				new SqlParameter("@TemplateAlias",tc.Alias),
				new SqlParameter("@TemplateOrder",tc.Order),
				new SqlParameter("@TemplateLanguage",tc.Language),
				new SqlParameter("@TemplateAuthor",tc.Author)
                                 };
            // Marks @TemplateID as an output so the procedure can hand back the key it assigns;
            // the value stays in parms[0] and is not copied into tc.ID, so tc keeps the ID the
            // caller set.
            parms[0].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parms);

            return true;
        }

        /// <summary>
        /// 删除模板
        /// </summary>
        /// <param name="templateClassID">模板ID</param>
        /// <returns></returns>
        public bool TemplateClassDelete(int templateClassID)
        {
            // Uses the two-argument overload of ExecuteNonQuery with only the procedure name and
            // @TemplateID; the affected-row count is ignored and true is returned.
            Db.ExecuteNonQuery("CYVORIA_GoodsProvider_Delete", new SqlParameter("@TemplateID", templateClassID));
            return true;
        }

        /// <summary>
        /// 切换模板
        /// </summary>
        /// <param name="tc">模板实例</param>
        /// <param name="_state">模板状态</param>
        public bool SwitchTemplateClass(TemplateClass tc, string _state)
        {
            // Sends only the ID, the new state, the order and @Action = Switch, so the procedure
            // gets none of the other template fields.
            string procName = "CYVORIA_Bulletin_Update";
            SqlParameter[] parms = {
				new SqlParameter("@TemplateID",tc.ID),
				new SqlParameter("@State",_state),
				new SqlParameter("@TemplateOrder",tc.Order),
				new SqlParameter("@Action","Switch")};
            // Run through ExecuteScalar; whatever single value comes back is discarded and the
            // method returns true.
            Db.ExecuteScalar(procName, CommandType.StoredProcedure, parms);
            return true;
        }
        #endregion

        #region 礼品劵管理

        /// <summary>
        /// 获取所有的礼品劵
        /// </summary>
        /// <returns>DataTable:All GiftCertificates</returns>
        public DataTable GetGiftCertificates()
        {
            // @Action GetAllGiftCertificate picks the list branch of the shared select procedure;
            // no filter parameters are sent.
            return Db.ExecuteDataTable("CYVORIA_GiftCertificate_Select",
                new SqlParameter("@Action", "GetAllGiftCertificate"));
        }

        public DataRow GetGiftCertificate(int id)
        {
            dataRow = Db.ExecuteDataRow("CYVORIA_GiftCertificate_Select",
                new SqlParameter("@gcid", id));
            return dataRow;
        }

        /// <summary>
        /// Overload that finds a certificate by its number instead of its ID, using the ByNumber
        /// action; like the ID overload it leaves its result in dataRow.
        /// </summary>
        public DataRow GetGiftCertificate(string number)
        {
            dataRow = Db.ExecuteDataRow("CYVORIA_GiftCertificate_Select",
                new SqlParameter("@Action", "ByNumber"),
                new SqlParameter("@GCNumber", number));
            return dataRow;
        }

        /// <summary>
        /// 添加礼品劵
        /// </summary>
        /// <param name="gc">礼品卷实例</param>
        /// <returns></returns>
        public bool GiftCertificateInsert(FenbeNor.Components.Business.GiftCertificate gc)
        {
            // Insert with @GCID as an output parameter; name, number, identifying code, money,
            // start and end times, explanation and MinConsumeMoney are passed through unchanged
            // from gc.
            string procName = "CYVORIA_GiftCertificate_Insert";
            // @UserIDs and @UsedUserIDs are always sent empty. Holders are recorded per user in
            // CYVORIA_GCUser through GCAddUser and GCRemoveUser.
            SqlParameter[] parms = {
				new SqlParameter("@GCID",gc.ID),
                new SqlParameter("@GCName",gc.Name),
                new SqlParameter("@GCNumber",gc.Number),
                new SqlParameter("@IdentifyingCode",gc.IdentifyingCode),
                new SqlParameter("@GCMoney",gc.Money),
                new SqlParameter("@StartTime",gc.StartTime),
                new SqlParameter("@EndTime",gc.EndTime),
                new SqlParameter("@GCExplain",gc.Explain),
                new SqlParameter("@UserIDs",""),
                new SqlParameter("@UsedUserIDs",""),
                new SqlParameter("@MinConsumeMoney",gc.MinConsumeMoney)
                                 };
            // The key written back by the procedure is left in parms[0].Value and not copied into
            // gc.ID, so gc keeps the ID the caller set.
            parms[0].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parms);
            return true;
        }

        /// <summary>
        /// 更新礼品劵
        /// </summary>
        /// <param name="gc">礼品卷实例</param>
        /// <returns></returns>
        public bool GiftCertificateUpdate(FenbeNor.Components.Business.GiftCertificate gc)
        {
            // Sends the same eleven parameters as the insert, with @GCID as input so it names the
            // certificate to overwrite; the two user-list parameters are blanked here too.
            string procName = "CYVORIA_GiftCertificate_Update";
            SqlParameter[] parms = {
				new SqlParameter("@GCID",gc.ID),
                new SqlParameter("@GCName",gc.Name),
                new SqlParameter("@GCNumber",gc.Number),
                new SqlParameter("@IdentifyingCode",gc.IdentifyingCode),
                new SqlParameter("@GCMoney",gc.Money),
                new SqlParameter("@StartTime",gc.StartTime),
                new SqlParameter("@EndTime",gc.EndTime),
                new SqlParameter("@GCExplain",gc.Explain),
                new SqlParameter("@UserIDs",""),
                new SqlParameter("@UsedUserIDs",""),
                new SqlParameter("@MinConsumeMoney",gc.MinConsumeMoney)
                                 };
            Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parms);
            return true;
        }

        /// <summary>
        /// 删除礼品劵
        /// </summary>
        /// <param name="id">礼品劵ID</param>
        /// <returns></returns>
        public bool GiftCertificateDelete(int id)
        {
            // Deletes by @gcid and returns true without checking whether a row existed.
            Db.ExecuteNonQuery("CYVORIA_GiftCertificate_Delete", new SqlParameter("@gcid", id));
            return true;
        }

        /// <summary>
        /// 减去用户的礼卷
        /// </summary>
        /// <param name="gcid">礼品劵ID</param>
        /// <param name="userID">用户ID</param>
        /// <returns></returns>
        public bool GCRemoveUser(int gcid, int userID)
        {
            // Example: a holding with gcCount 2 drops to 1 and gives true; one already at 0 is
            // excluded by gcCount > 0, so zero rows change and the result is false, which keeps
            // the count from going negative.
            bool result = false;
            // Only an update that touches exactly one row gives true; a user with no CYVORIA_GCUser
            // row for this certificate gives false, because nothing is inserted here.
            sql = "update CYVORIA_GCUser set gcCount = gcCount - 1 where gcCount > 0 and gcid = " + gcid + " and UserID=" + userID;
            int count = Db.ExecuteNonQuery(sql);
            // A count other than 1, whether 0 or more than one matching row, leaves result false.
            if (count == 1)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 添加用户礼品劵
        /// </summary>
        /// <param name="gcid">礼品劵ID</param>
        /// <param name="userID">用户ID</param>
        /// <returns></returns>
        public bool GCAddUser(int gcid, int userID, bool actication)
        {
            // Result is true only when a new holding row is inserted; the increment path below
            // leaves it false even though the user's count grows.
            bool result = false;

            // Looks for an existing holding of this certificate by this user.
            sql = "select * from CYVORIA_GCUser where GCID=" + gcid + " and UserID=" + userID;
            dataTable = Db.ExecuteDataTable(sql);
            // Only a null table counts as no holding; the insert then starts the user at gcCount
            // 1.
            if (dataTable == null)
            {
                sql = "insert into CYVORIA_GCUser(GCID,UserID,gcCount) values( " + gcid + "," + userID + ",1)";
                Db.ExecuteNonQuery(sql);
                result = true;
            }
            else if (actication == false)
            {
                // Reached when a holding exists and actication is false: adds one more certificate
                // to it, e.g. gcCount 1 becomes 2, and the method still returns false. With
                // actication true and an existing holding nothing is written.
                sql = "update CYVORIA_GCUser set gcCount = gcCount + 1 where gcid = " + gcid + " and UserID=" + userID;
                Db.ExecuteNonQuery(sql);
            }

            return result;
        }

        /// <summary>
        /// 获取用户的礼品卷
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns></returns>
        public DataTable GetUserGiftCertificate(int userID)
        {
            // The inner join returns one row per certificate the user holds, with that holding's
            // gcCount added to the certificate columns. Certificates with no CYVORIA_GCUser row for
            // this user do not appear.
            sql = "select gc.*,gcCount from CYVORIA_GiftCertificate as gc inner join CYVORIA_GCUser as gcu on gc.GCID = gcu.GCID where UserID=" + userID;
            // The joined table replaces the shared dataTable field and that same object is
            // returned.
            dataTable = Db.ExecuteDataTable(sql);
            return dataTable;
        }
        #endregion

        #region 优惠活动管理

        /// <summary>
        /// 获取所有的优惠活动信息
        /// </summary>
        /// <returns>DataTable:all  SalesPromotions</returns>
        public DataTable GetSalesPromotions()
        {
            // @Action GetAllSalesPromotion selects the full list branch; no paging or filtering
            // parameters are sent.
            return Db.ExecuteDataTable("CYVORIA_SalesPromotion_Select",
                new SqlParameter("@Action", "GetAllSalesPromotion"));
        }

        /// <summary>
        /// 获取优惠活动信息
        /// </summary>
        /// <param name="id">优惠活动ID</param>
        /// <returns></returns>
        public DataRow GetSalesPromotion(int id)
        {
            // Only @SPID is sent, with no @Action, so the default branch of the select procedure
            // returns the single promotion.
            return Db.ExecuteDataRow("CYVORIA_SalesPromotion_Select",
                new SqlParameter("@SPID", id));
        }

        /// <summary>
        /// 添加优惠活动信息
        /// </summary>
        /// <param name="sp">优惠活动实例</param>
        /// <returns></returns>
        public bool SalesPromotionInsert(FenbeNor.Components.Business.SalesPromotion sp)
        {
            // @SPID is made an output parameter below; the other seven properties of sp go in
            // unchanged.
            string procName = "CYVORIA_SalesPromotion_Insert";
            SqlParameter[] parms = {
				new SqlParameter("@SPID",sp.ID),
                new SqlParameter("@SPName",sp.Name),
                new SqlParameter("@SPType",sp.SPType),
                new SqlParameter("@StartTime",sp.StartTime),
                new SqlParameter("@EndTime",sp.EndTime),
                new SqlParameter("@Enabled",sp.Enabled),
                new SqlParameter("@Explain",sp.Explain),
                new SqlParameter("@IsAllGoods",sp.IsAllGoods)
                                 };
            // The key assigned by the procedure stays in parms[0].Value; sp.ID is not updated
            // here.
            parms[0].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parms);
            return true;
        }

        /// <summary>
        /// 更新优惠活动信息
        /// </summary>
        /// <param name="sp">优惠活动实例</param>
        /// <returns></returns>
        public bool SalesPromotionUpdate(FenbeNor.Components.Business.SalesPromotion sp)
        {
            // Mirrors the insert parameters, with @SPID as an input that identifies the promotion
            // to overwrite.
            string procName = "CYVORIA_SalesPromotion_Update";
            SqlParameter[] parms = {
				new SqlParameter("@SPID",sp.ID),
                new SqlParameter("@SPName",sp.Name),
                new SqlParameter("@SPType",sp.SPType),
                new SqlParameter("@StartTime",sp.StartTime),
                new SqlParameter("@EndTime",sp.EndTime),
                new SqlParameter("@Enabled",sp.Enabled),
                new SqlParameter("@Explain",sp.Explain),
                new SqlParameter("@IsAllGoods",sp.IsAllGoods)
                                 };
            Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parms);
            return true;
        }

        /// <summary>
        /// 删除优惠活动
        /// </summary>
        /// <param name="id">优惠活动ID</param>
        /// <returns></returns>
        public bool SalesPromotionDelete(int id)
        {
            // Deletes one promotion by @SPID; true is returned regardless of how many rows were
            // removed.
            Db.ExecuteNonQuery("CYVORIA_SalesPromotion_Delete", new SqlParameter("@SPID", id));
            return true;
        }

        /// <summary>
        /// 获取当前处于启用状态的并且是针对全场的优惠活动数量
        /// </summary>
        /// <returns></returns>
        public int GetSalesPromotionCountByEnabledAndIsAllGoods()
        {
            // Reads the scalar from the GetSalesPromotionByEnabledAndIsAllGoods branch and
            // converts it with Convert.ToInt32, which turns a null reference into 0.
            int count = Convert.ToInt32(Db.ExecuteScalar("CYVORIA_SalesPromotion_Select",
                new SqlParameter("@Action", "GetSalesPromotionByEnabledAndIsAllGoods")));
            return count;
        }

        /// <summary>
        /// 获取优惠活动结果列表
        /// </summary>
        /// <param name="SPType">优惠活动类型</param>
        /// <param name="spID">优惠活动ID</param>
        /// <returns></returns>
        public DataTable GetSalesPromotionResultsBySPID(int SPType, int spID)
        {
            // Sends @SPID and @SPType together under the GetSalesPromotionResults action; both
            // values go to the procedure unchanged.
            return Db.ExecuteDataTable("CYVORIA_SalesPromotionResult_Select",
                new SqlParameter("@Action", "GetSalesPromotionResults"),
                new SqlParameter("@SPID", spID),
                new SqlParameter("@SPType", SPType));
        }

        /// <summary>
        /// 获取优惠活动结果列表
        /// </summary>
        /// <param name="spIDs">优惠活动ID</param>
        /// <returns></returns>
        public DataTable GetSalesPromotionResultsBySPIDs(string spIDs, int spType)
        {
            // spIDs is passed as one string parameter and not split here, so its format is
            // whatever the procedure's BySalesPromotionIDs branch expects.
            return Db.ExecuteDataTable("CYVORIA_SalesPromotionResult_Select",
                new SqlParameter("@Action", "BySalesPromotionIDs"),
                new SqlParameter("@SPIDs", spIDs),
                new SqlParameter("@SPType", spType));
        }

        /// <summary>
        /// 获取优惠活动结果列表
        /// </summary>
        /// <param name="sprIDs">优惠活动结果ID</param>
        /// <returns></returns>
        public DataTable GetSalesPromotionResultsBySPRIDs(string sprIDs, int spType)
        {
            // Same pattern as the by-promotion lookup, but the string holds result IDs and uses
            // the BySalesPromotionResultIDs branch.
            return Db.ExecuteDataTable("CYVORIA_SalesPromotionResult_Select",
                new SqlParameter("@Action", "BySalesPromotionResultIDs"),
                new SqlParameter("@SPRIDs", sprIDs),
                new SqlParameter("@SPType", spType));
        }

        /// <summary>
        /// 获取优惠活动结果信息
        /// </summary>
        /// <param name="sprID">优惠活动结果ID</param>
        /// <returns></returns>
        public DataRow GetSalesPromotionResult(int sprID)
        {
            // Single result by its own @ID with no @Action, so the procedure's default branch
            // applies.
            return Db.ExecuteDataRow("CYVORIA_SalesPromotionResult_Select", new SqlParameter("@ID", sprID));
        }

        /// <summary>
        /// 按优惠活动ID和优惠结果获取优惠活动结果信息
        /// </summary>
        /// <param name="spid">优惠活动ID</param>
        /// <param name="promotionResult">优惠结果</param>
        /// <returns></returns>
        public DataRow GetSalesPromotionResult(int spid, int promotionResult)
        {
            // Finds the result row for a given promotion and result value; the result value goes
            // in the @Re parameter, the same name the insert and update use for spr.Result.
            return Db.ExecuteDataRow("CYVORIA_SalesPromotionResult_Select",
                new SqlParameter("@Action", "BySpidAndRromotionResult"),
                new SqlParameter("@SPID", spid),
                new SqlParameter("@Re", promotionResult));
        }

        /// <summary>
        /// 添加优惠活动结果
        /// </summary>
        /// <param name="spr">优惠活动结果实例</param>
        /// <returns></returns>
        public bool SalesPromotionResultInsert(FenbeNor.Components.Business.SalesPromotionResult spr)
        {
            // @ID is the output key; @Re carries spr.Result, and the two money fields and
            // PresentMode pass through as given.
            string procName = "CYVORIA_SalesPromotionResult_Insert";
            SqlParameter[] parms = {
				new SqlParameter("@ID",spr.ID),
                new SqlParameter("@SPID",spr.SPID),
                new SqlParameter("@Re",spr.Result),
                new SqlParameter("@MinConsumeMoney",spr.MinConsumeMoney),
                new SqlParameter("@AppendGoodsMoney",spr.AppendGoodsMoney),
                new SqlParameter("@PresentMode",spr.PresentMode)
                                 };
            // The assigned ID remains in parms[0].Value and spr.ID keeps the caller's value.
            parms[0].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parms);
            return true;
        }

        /// <summary>
        /// 更新优惠活动结果信息
        /// </summary>
        /// <param name="spr">优惠活动结果实例</param>
        /// <returns></returns>
        public bool SalesPromotionResultUpdate(FenbeNor.Components.Business.SalesPromotionResult spr)
        {
            // Input @ID picks the result row to overwrite with the other five values.
            string procName = "CYVORIA_SalesPromotionResult_Update";
            SqlParameter[] parms = {
				new SqlParameter("@ID",spr.ID),
                new SqlParameter("@SPID",spr.SPID),
                new SqlParameter("@Re",spr.Result),
                new SqlParameter("@MinConsumeMoney",spr.MinConsumeMoney),
                new SqlParameter("@AppendGoodsMoney",spr.AppendGoodsMoney),
                new SqlParameter("@PresentMode",spr.PresentMode)
                                 };
            Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parms);
            return true;
        }

        /// <summary>
        /// 删除优惠活动结果信息
        /// </summary>
        /// <param name="id">优惠活动结果ID</param>
        /// <returns></returns>
        public bool SalesPromotionResultDelete(int id)
        {
            // Removes one result by @ID and returns true without checking the affected-row count.
            Db.ExecuteNonQuery("CYVORIA_SalesPromotionResult_Delete", new SqlParameter("@ID", id));
            return true;
        }
        #endregion

        #region 站内短信管理

        /// <summary>
        /// 添加站内短信信息
        /// </summary>
        /// <param name="sm">站内短信实例</param>
        /// <returns></returns>
        public bool SiteMessageInsert(FenbeNor.Components.Business.SiteMessage sm)
        {
            // All eleven message fields are sent, including the IsSenderDelete, IsRecipientDelete,
            // IsRead and IsReply flags, with @MessageID made an output below.
            string procName = "CYVORIA_SiteMessage_Insert";
            SqlParameter[] parms = {
				new SqlParameter("@MessageID",sm.ID),
                new SqlParameter("@ParentID",sm.ParentID),
                new SqlParameter("@SenderUserID",sm.SenderUserID),
                new SqlParameter("@RecipientUserID",sm.RecipientUserID),
                new SqlParameter("@Subject",sm.Subject),
                new SqlParameter("@Content",sm.Content),
                new SqlParameter("@JoinTime",sm.JoinTime),
                new SqlParameter("@IsSenderDelete",sm.IsSenderDelete),
                new SqlParameter("@IsRecipientDelete",sm.IsRecipientDelete),
                new SqlParameter("@IsRead",sm.IsRead),
                new SqlParameter("@IsReply",sm.IsReply)
                                 };
            // The new message key is written to parms[0] by the procedure and not copied into
            // sm.ID.
            parms[0].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parms);
            return true;
        }

        /// <summary>
        /// 更新站内短信信息
        /// </summary>
        /// <param name="sm">站内短信实例</param>
        /// <returns></returns>
        public bool SiteMessageUpdate(FenbeNor.Components.Business.SiteMessage sm)
        {
            // All eleven fields of sm are sent with @MessageID, so the object passed in should
            // carry every value the caller wants stored, not just the changed ones.
            string procName = "CYVORIA_SiteMessage_Update";
            SqlParameter[] parms = {
				new SqlParameter("@MessageID",sm.ID),
                new SqlParameter("@ParentID",sm.ParentID),
                new SqlParameter("@SenderUserID",sm.SenderUserID),
                new SqlParameter("@RecipientUserID",sm.RecipientUserID),
                new SqlParameter("@Subject",sm.Subject),
                new SqlParameter("@Content",sm.Content),
                new SqlParameter("@JoinTime",sm.JoinTime),
                new SqlParameter("@IsSenderDelete",sm.IsSenderDelete),
                new SqlParameter("@IsRecipientDelete",sm.IsRecipientDelete),
                new SqlParameter("@IsRead",sm.IsRead),
                new SqlParameter("@IsReply",sm.IsReply)
                                 };
            Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parms);
            return true;
        }

        /// <summary>
        /// 删除站内短信信息
        /// </summary>
        /// <param name="messageID">站内短信ID</param>
        /// <returns></returns>
        public bool SiteMessageDelete(int messageID)
        {
            // This method does not consult the IsSenderDelete or IsRecipientDelete flags; it
            // deletes by @messageID and returns true without a row check.
            Db.ExecuteNonQuery("CYVORIA_SiteMessage_Delete", new SqlParameter("@messageID", messageID));
            return true;
        }

        /// <summary>
        /// 获取新的短信数量
        /// </summary>
        /// <param name="uID">用户ID</param>
        /// <returns></returns>
        public int GetUserNewMessage(int uID)
        {
            // Scalar count for the recipient under the GetUserNewMessage action; Convert.ToInt32
            // maps a null reference to 0.
            return Convert.ToInt32(Db.ExecuteScalar("CYVORIA_SiteMessage_Select",
                new SqlParameter("@Action", "GetUserNewMessage"),
                new SqlParameter("@RecipientUserID", uID)));
        }

        /// <summary>
        /// 获取短信信息
        /// </summary>
        /// <param name="messageID">ID</param>
        /// <returns></returns>
        public DataRow GetSiteMessage(int messageID)
        {
            // Single message by @MessageID with no @Action, using the procedure's default branch.
            return Db.ExecuteDataRow("CYVORIA_SiteMessage_Select",
                new SqlParameter("@MessageID", messageID));
        }

        /// <summary>
        /// 获取短信信息
        /// </summary>
        /// <param name="parentID">父短信ID</param>
        /// <returns></returns>
        public DataTable GetSiteMessages(int parentID)
        {
            // Lists messages stored with the given ParentID under the ByParentID action.
            return Db.ExecuteDataTable("CYVORIA_SiteMessage_Select",
                new SqlParameter("@Action", "ByParentID"),
                new SqlParameter("@ParentID", parentID));
        }

        /// <summary>
        /// 获取收件箱内容
        /// </summary>
        /// <returns></returns>
        public DataTable GetUserRecivedSiteMessage(int uID, bool isOnlyNew, bool isOnlyNoreply)
        {
            // isOnlyNew and isOnlyNoreply are passed through unchanged as two separate parameters
            // beside the recipient ID; any combination of them is accepted here.
            return Db.ExecuteDataTable("CYVORIA_SiteMessage_Select",
                new SqlParameter("@Action", "GetUserRecivedSiteMessage"),
                new SqlParameter("@isOnlyNew", isOnlyNew),
                new SqlParameter("@isOnlyNoreply", isOnlyNoreply),
                new SqlParameter("@RecipientUserID", uID));
        }

        /// <summary>
        /// 获取发件箱内容
        /// </summary>
        /// <returns></returns>
        public DataTable GetUserSendedSiteMessage(int uID)
        {
            // Outbox lookup keyed on @SenderUserID rather than the recipient.
            return Db.ExecuteDataTable("CYVORIA_SiteMessage_Select",
                new SqlParameter("@Action", "GetUserSendedSiteMessage"),
                new SqlParameter("@SenderUserID", uID));
        }
        #endregion

        #region 在线客服管理

        /// <summary>
        /// 添加在线客服信息
        /// </summary>
        /// <param name="csIM">在线客服实例</param>
        /// <returns></returns>
        public bool CustomerServiceIMInsert(FenbeNor.Components.Business.CustomerServiceIM csIM)
        {
            // Same seven IM fields as the update, with @ID made an output below.
            string procName = "CYVORIA_CustomerServiceIM_Insert";
            SqlParameter[] parms = {
				new SqlParameter("@ID",csIM.ID),
                new SqlParameter("@IMNumber",csIM.IMNumber),
                new SqlParameter("@IMName",csIM.IMName),
                new SqlParameter("@ImageTip",csIM.ImageTip),
                new SqlParameter("@IMType",csIM.IMType),
                new SqlParameter("@ShowMode",csIM.ShowMode),
                new SqlParameter("@IsShow",csIM.IsShow)
                                 };
            // The procedure-assigned key stays in parms[0].Value; csIM.ID is not updated.
            parms[0].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parms);
            return true;
        }

        /// <summary>
        /// 更新在线客服信息
        /// </summary>
        /// <param name="csIM">在线客服实例</param>
        /// <returns></returns>
        public bool CustomerServiceIMUpdate(FenbeNor.Components.Business.CustomerServiceIM csIM)
        {
            // Input @ID names the entry to overwrite with the other six values.
            string procName = "CYVORIA_CustomerServiceIM_Update";
            SqlParameter[] parms = {
				new SqlParameter("@ID",csIM.ID),
                new SqlParameter("@IMNumber",csIM.IMNumber),
                new SqlParameter("@IMName",csIM.IMName),
                new SqlParameter("@ImageTip",csIM.ImageTip),
                new SqlParameter("@IMType",csIM.IMType),
                new SqlParameter("@ShowMode",csIM.ShowMode),
                new SqlParameter("@IsShow",csIM.IsShow)
                                 };
            Db.ExecuteNonQuery(procName, CommandType.StoredProcedure, parms);
            return true;
        }

        /// <summary>
        /// 删除在线客服信息
        /// </summary>
        /// <param name="id">在线客服ID</param>
        /// <returns></returns>
        public bool CustomerServiceIMDelete(int id)
        {
            // Deletes by @ID and reports true whatever the row count.
            Db.ExecuteNonQuery("CYVORIA_CustomerServiceIM_Delete", new SqlParameter("@ID", id));
            return true;
        }

        /// <summary>
        /// 按ID获取客服信息
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns></returns>
        public DataRow GetCSIM(int id)
        {
            // No @Action is sent, so the default branch returns the one entry.
            return Db.ExecuteDataRow("CYVORIA_CustomerServiceIM_Select",
                new SqlParameter("@ID", id));
        }

        /// <summary>
        /// 获取所有或前台显示的客服IM
        /// </summary>
        /// <param name="isShow">是否只获取前台显示的</param>
        /// <returns></returns>
        public DataTable GetAllCSIM(bool isShow)
        {
            // isShow true selects the GetShowedIM branch and false the GetAllIM branch; nothing
            // else is sent.
            return Db.ExecuteDataTable("CYVORIA_CustomerServiceIM_Select",
                new SqlParameter("@Action", isShow ? "GetShowedIM" : "GetAllIM"));
        }
        #endregion

        #region 数据库访问基类
        /// <summary>
        /// 数据库访问接口
        /// </summary>
        public virtual DbObject Db
        {
            get
            {
                // Lazy creation: the first get after construction, or after setting Db to null,
                // asks Sit.GetDataAccess for the ShopData source; later gets reuse the same
                // object.
                if (db == null)
                    db = Sit.GetDataAccess(DataSourcePath.ShopData);

                return db;
            }

            set
            {
                // Replaces the access object used by every method here; assigning null makes the
                // next get create a fresh one.
                db = value;
            }
        }

        /// <summary>
        /// 查询数据库是否存在错误
        /// </summary>
        public virtual bool HaveError
        {
            get
            {
                // Reports the haveError field directly, with no check of Db.
                return haveError;
            }
        }

        /// <summary>
        /// 打开数据库连接
        /// </summary>
        public virtual bool Open()
        {
            // Going through the Db property means calling Open first also creates the access
            // object if none exists yet.
            return this.Db.Open();
        }

        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        public virtual bool Close()
        {
            // Close also goes through Db, so calling it before anything else would first create
            // the access object and then close it.
            return this.Db.Close();
        }
        #endregion
    }
}
