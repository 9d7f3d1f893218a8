/*
 * Provides SQL Server reads and writes for user-control definitions and their attributes and child
 * controls, mail templates and the mail queue, Research records and their items, email formats,
 * goods providers and template classes. Each method builds either an inline SQL string, stored in
 * the class-level sql field, or a stored-procedure name with an SqlParameter array. It then hands
 * them to ExecuteNonQuery, ExecuteScalar, ExecuteDataRow or ExecuteDataTable. Several procedures
 * serve many methods, and an @Action text chosen by the caller selects the operation they perform.
 * Inline writes turn the count from ExecuteNonQuery into their bool, while stored-procedure writes
 * return true as soon as the call returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using FenbeNor.Components.Business.Control;

namespace FenbeNor.Components.DBProvider
{
    public partial class MSSqlProvider:IDataProvider
    {
        private static string SqlText(object value)
        {
            return value == null ? string.Empty : value.ToString();
        }

        #region UserControl
        /// <summary>
        /// Inserts a CYVORIA_UserControl row from six text fields; ID is not in the column list.
        /// Returns true only when ExecuteNonQuery returns exactly 1.
        /// </summary>
        public bool UserControlInsert(UserControl uc)
        {
            bool retVal = false;
            sql = "insert into CYVORIA_UserControl(Name,PageCommand,Explan,Reference,Instance,Backup) values (@Name,@PageCommand,@Explan,@Reference,@Instance,@Backup)";
            SqlParameter[] spParams ={
										 new SqlParameter("@Name", SqlText(uc.Name)),
										 new SqlParameter("@PageCommand", SqlText(uc.PageCommand)),
										 new SqlParameter("@Explan", SqlText(uc.Explan)),
										 new SqlParameter("@Reference", SqlText(uc.Reference)),
										 new SqlParameter("@Instance", SqlText(uc.Instance)),
										 new SqlParameter("@Backup", SqlText(uc.Backup))
									 };
            int c = Db.ExecuteNonQuery(sql, CommandType.Text, spParams);
            if (c == 1)
                retVal = true;
            return retVal;
        }

        /// <summary>
        /// Overwrites all six text columns of the row whose ID matches. A null field on the object
        /// is written as an empty string, not left unchanged. An ID that matches nothing makes the
        /// call return 0, so the method returns false.
        /// </summary>
        public bool UserControlUpdate(UserControl uc)
        {
            bool retVal = false;
            sql = "Update CYVORIA_UserControl Set Name = @Name,PageCommand = @PageCommand,"
                 + "Explan = @Explan,Reference = @Reference,Instance = @Instance,Backup = @Backup"
                 + " Where ID = @ID";
            // @ID is the one value here not passed through SqlText, so it keeps the type of the
            // object's ID instead of going out as text.
            SqlParameter[] spParams ={
										 new SqlParameter("@Name", SqlText(uc.Name)),
										 new SqlParameter("@PageCommand", SqlText(uc.PageCommand)),
										 new SqlParameter("@Explan", SqlText(uc.Explan)),
										 new SqlParameter("@Reference", SqlText(uc.Reference)),
										 new SqlParameter("@Instance", SqlText(uc.Instance)),
										 new SqlParameter("@Backup", SqlText(uc.Backup)),
										 new SqlParameter("@ID", uc.ID)
									 };

            int c = Db.ExecuteNonQuery(sql, CommandType.Text, spParams);
            if (c == 1)
                retVal = true;
            return retVal;
        }

        /// <summary>
        /// The int is appended straight into the statement, e.g. 42 gives "delete From
        /// CYVORIA_UserControl Where ID = 42". True only when the call returns 1.
        /// </summary>
        public bool UserControlDelete(int id)
        {
            bool retVal = false;
            sql = "delete From CYVORIA_UserControl Where ID = " + id;

            int c = Db.ExecuteNonQuery(sql);
            if (c == 1)
                retVal = true;
            return retVal;
        }

        /// <summary>
        /// Looks up one CYVORIA_Attribute row by its own ID, whereas the overloads below filter on
        /// the owning UserControlID or return every row.
        /// </summary>
        public DataRow GetUserControlAttribute(int attributeID)
        {
            sql = "select * from CYVORIA_Attribute where ID = " + attributeID;
            DataRow retVal = Db.ExecuteDataRow(sql);
            return retVal;
        }

        public DataTable GetUserControlAttributes(int userControlID)
        {
            sql = "select * from CYVORIA_Attribute Where UserControlID = " + userControlID;
            DataTable retVal = Db.ExecuteDataTable(sql);
            return retVal;
        }

        /// <summary>
        /// Parameterless overload: every attribute of every user control, with no filter or
        /// ordering.
        /// </summary>
        public DataTable GetUserControlAttributes()
        {
            sql = "select * from CYVORIA_Attribute ";
            DataTable retVal = Db.ExecuteDataTable(sql);
            return retVal;
        }

        /// <summary>
        /// Adds an attribute linked to its user control through UserControlID, which SqlText sends
        /// as text. The new row's ID is not in the column list, and the method returns true only
        /// for a return value of exactly 1.
        /// </summary>
        public bool UserControlAttributeInsert(Business.Control.Attribute uc)
        {
            bool retVal = false;
            sql = "insert into CYVORIA_Attribute(UserControlID,Type,Name,Explan,Backup) values (@UserControlID,@Type,@Name,@Explan,@Backup)";
            SqlParameter[] spParams ={
										 new SqlParameter("@UserControlID", SqlText(uc.UserControlID)),
										 new SqlParameter("@Type", SqlText(uc.Type)),
										 new SqlParameter("@Name", SqlText(uc.Name)),
										 new SqlParameter("@Explan", SqlText(uc.Explan)),
										 new SqlParameter("@Backup", SqlText(uc.Backup))
									 };
            int c = Db.ExecuteNonQuery(sql, CommandType.Text, spParams);
            if (c == 1)
                retVal = true;
            return retVal;
        }

        public bool UserControlAttributeUpdate(Business.Control.Attribute uc)
        {
            bool retVal = false;
            sql = "Update CYVORIA_Attribute Set UserControlID = @UserControlID,Type = @Type,Name = @Name,"
                 + "Explan = @Explan,Backup = @Backup"
                 + " Where ID = @ID";
            // Unlike UserControlUpdate, this update also rewrites UserControlID, so an attribute
            // can be moved to another user control, and @ID is passed as text too.
            SqlParameter[] spParams ={
										 new SqlParameter("@UserControlID", SqlText(uc.UserControlID)),
										 new SqlParameter("@Type", SqlText(uc.Type)),
										 new SqlParameter("@Name", SqlText(uc.Name)),
										 new SqlParameter("@Explan", SqlText(uc.Explan)),
										 new SqlParameter("@Backup", SqlText(uc.Backup)),
										 new SqlParameter("@ID", SqlText(uc.ID))
									 };

            int c = Db.ExecuteNonQuery(sql, CommandType.Text, spParams);
            if (c == 1)
                retVal = true;
            return retVal;
        }

        /// <summary>
        /// Same exactly-one rule as the other deletes, applied to CYVORIA_Attribute.
        /// </summary>
        public bool UserControlAttributeDelete(int id)
        {
            bool retVal = false;
            sql = "delete From CYVORIA_Attribute Where ID = " + id;

            int c = Db.ExecuteNonQuery(sql);
            if (c == 1)
                retVal = true;
            return retVal;
        }

        /// <summary>
        /// The Control methods from here on use the same columns and the same exactly-one rules as
        /// the Attribute ones; only the table differs.
        /// </summary>
        public DataRow GetControlOfUserControl(int controlID)
        {
            sql = "select * from CYVORIA_Control where ID = " + controlID;
            DataRow retVal = Db.ExecuteDataRow(sql);
            return retVal;
        }

        /// <summary>
        /// Filters child controls by owning user control; the parameterless overload below returns
        /// them all.
        /// </summary>
        public DataTable GetControlsOfUserControl(int userControlID)
        {
            sql = "select * from CYVORIA_Control Where UserControlID = " + userControlID;
            DataTable retVal = Db.ExecuteDataTable(sql);
            return retVal;
        }

        public DataTable GetControlsOfUserControl()
        {
            sql = "select * from CYVORIA_Control ";
            DataTable retVal = Db.ExecuteDataTable(sql);
            return retVal;
        }

        /// <summary>
        /// Same column set as UserControlAttributeInsert, written to CYVORIA_Control; true only
        /// when the call returns 1.
        /// </summary>
        public bool ControlOfUserControlInsert(BasicControl uc)
        {
            bool retVal = false;
            sql = "insert into CYVORIA_Control(UserControlID,Type,Name,Explan,Backup) values (@UserControlID,@Type,@Name,@Explan,@Backup)";
            SqlParameter[] spParams ={
										 new SqlParameter("@UserControlID", SqlText(uc.UserControlID)),
										 new SqlParameter("@Type", SqlText(uc.Type)),
										 new SqlParameter("@Name", SqlText(uc.Name)),
										 new SqlParameter("@Explan", SqlText(uc.Explan)),
										 new SqlParameter("@Backup", SqlText(uc.Backup))
									 };
            int c = Db.ExecuteNonQuery(sql, CommandType.Text, spParams);
            if (c == 1)
                retVal = true;
            return retVal;
        }

        /// <summary>
        /// Rewrites every column including UserControlID, and turns null fields into empty strings.
        /// </summary>
        public bool ControlOfUserControlUpdate(BasicControl uc)
        {
            bool retVal = false;
            sql = "Update CYVORIA_Control Set UserControlID = @UserControlID,Type = @Type,Name = @Name,"
                 + "Explan = @Explan,Backup = @Backup"
                 + " Where ID = @ID";
            SqlParameter[] spParams ={
										 new SqlParameter("@UserControlID", SqlText(uc.UserControlID)),
										 new SqlParameter("@Type", SqlText(uc.Type)),
										 new SqlParameter("@Name", SqlText(uc.Name)),
										 new SqlParameter("@Explan", SqlText(uc.Explan)),
										 new SqlParameter("@Backup", SqlText(uc.Backup)),
										 new SqlParameter("@ID", SqlText(uc.ID))
									 };

            int c = Db.ExecuteNonQuery(sql, CommandType.Text, spParams);
            if (c == 1)
                retVal = true;
            return retVal;
        }

        public bool ControlOfUserControlDelete(int id)
        {
            bool retVal = false;
            sql = "delete From CYVORIA_Control Where ID = " + id;

            int c = Db.ExecuteNonQuery(sql);
            if (c == 1)
                retVal = true;
            return retVal;
        }
        #endregion

        #region MailTemplate
        public bool MailTemplateInsert(Business.MailTemplate mt)
        {
            return true;
        }
        public bool MailTemplateUpdate(Business.MailTemplate mt)
        {
            return true;
        }
        public bool MailTemplateDelete(int id)
        {
            return true;
        }
        /// <summary>
        /// Every mail template row, with no filter or ordering.
        /// </summary>
        public DataTable GetMailTemplates()
        {
            sql = "Select * From CYVORIA_MailTemplate";
            return Db.ExecuteDataTable(sql);
        }
        public DataRow GetMailQueue(int mailQueueID)
        {
            return this.Db.ExecuteDataRow("CYVORIA_MailQueue_Select", new SqlParameter("@MailID", mailQueueID));
        }
        /// <summary>
        /// Sends every queue property to CYVORIA_MailQueue_Insert. SqlClient binds procedure
        /// parameters by name, so each name must match the procedure's declaration.
        /// </summary>
        public bool MailQueueInsert(Business.MailQueue mq)
        {
            string sp_MailQueue_Insert = "CYVORIA_MailQueue_Insert";
            SqlParameter[] spParams ={
										 new SqlParameter("@MailID", mq.ID),
										 new SqlParameter("@Body", mq.Body),
										 new SqlParameter("@FromAddress", mq.FromAddress),
										 new SqlParameter("@FromName", mq.FromName),
										 new SqlParameter("@ToAddress", mq.ToAddress),
										 new SqlParameter("@ToName", mq.ToName),
										 new SqlParameter("@Subject", mq.Subject),
										 new SqlParameter("@BodyFormat", mq.BodyFormat),
										 new SqlParameter("@JoinTime", mq.JoinTime),
										 new SqlParameter("@LastSendTime", mq.LastSendTime),
										 new SqlParameter("@SendCount", mq.SendCount),
										 new SqlParameter("@IsSuccess", mq.IsSuccess)
									 };
            // Marking @MailID as Output lets the procedure write a value back into
            // spParams[0].Value after the call. The method reads nothing back and returns true
            // once ExecuteNonQuery returns.
            spParams[0].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery(sp_MailQueue_Insert, CommandType.StoredProcedure, spParams);
            return true;
        }
        public bool MailQueueUpdate(Business.MailQueue mq)
        {
            string sp_MailQueue_Insert = "CYVORIA_MailQueue_Update";
            SqlParameter[] spParams ={
										 new SqlParameter("@MailID", mq.ID),
										 new SqlParameter("@Body", mq.Body),
										 new SqlParameter("@FromAddress", mq.FromAddress),
										 new SqlParameter("@FromName", mq.FromName),
										 new SqlParameter("@ToAddress", mq.ToAddress),
										 new SqlParameter("@ToName", mq.ToName),
										 new SqlParameter("@Subject", mq.Subject),
										 new SqlParameter("@BodyFormat", mq.BodyFormat),
										 new SqlParameter("@JoinTime", mq.JoinTime),
										 new SqlParameter("@LastSendTime", mq.LastSendTime),
										 new SqlParameter("@SendCount", mq.SendCount),
										 new SqlParameter("@IsSuccess", mq.IsSuccess)
									 };
            Db.ExecuteNonQuery(sp_MailQueue_Insert, CommandType.StoredProcedure, spParams);
            return true;
        }
        public bool MailQueueDelete(int mailQueueID)
        {
            this.Db.ExecuteNonQuery("CYVORIA_MailQueue_Update", new SqlParameter("@MailID", mailQueueID));
            return true;
        }
        /// <summary>
        /// Fetches up to topNumber entries with IsSuccess = 0, earliest LastSendTime first; 20
        /// gives "select top 20 * ... order by LastSendTime asc". The table is also stored in the
        /// class-level dataTable field before it is returned.
        /// </summary>
        public DataTable GetMailQueues(int topNumber)
        {
            sql = "select top " + topNumber.ToString() + " * from CYVORIA_MailQueue where IsSuccess = 0 order by LastSendTime asc";
            dataTable = Db.ExecuteDataTable(sql);
            return dataTable;
        }
        #endregion

        #region Research
        public DataTable GetResearch()
        {
            // CYVORIA_Research_Select serves several queries, and the @Action text chooses which one
            // runs. These strings must match what the procedure expects exactly.
            return this.Db.ExecuteDataTable("CYVORIA_Research_Select", new SqlParameter("@Action", "GetAllResearch"));
        }
        public DataRow GetResearch(int _id)
        {
            return this.Db.ExecuteDataRow("CYVORIA_Research_Select", new SqlParameter("@ID", _id));
        }
        /// <summary>
        /// Convert.ToInt32 turns the scalar into an int: a null result gives 0, while DBNull.Value
        /// throws InvalidCastException.
        /// </summary>
        public int GetResearchItemCount(int _ID)
        {
            int result;
            result = Convert.ToInt32(this.Db.ExecuteScalar("CYVORIA_Research_Select",
                                     new SqlParameter("@Action", "GetResearchItemCount"),
                                     new SqlParameter("@ID", _ID)));
            return result;
        }
        /// <summary>
        /// Adds one to ChooseCount for every ResearchItem whose ID is in a comma-separated list,
        /// e.g. "3, 7,12" becomes "... where ID In (3, 7,12)". Returns true when the call returns a
        /// positive count.
        /// </summary>
        public bool ResearchUpdateForInc(string ids)
        {
            // Every piece must parse as an int after trimming, or false is returned before any SQL
            // runs. "3,,7" and "" both fail on an empty piece, and a null ids throws when Split is
            // called.
            foreach (string id in ids.Split(','))
            {
                int value;
                if (!int.TryParse(id.Trim(), out value))
                    return false;
            }
            // The original string, spaces included, goes into the IN list rather than the parsed
            // numbers. A repeated ID such as "3,3" still matches that row once, so its count rises
            // by one.
            sql = "Update CYVORIA_ResearchItem Set ChooseCount = ChooseCount + 1 where ID In (" + ids.ToString() + ")";
            int c = this.Db.ExecuteNonQuery(sql);
            if (c > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Adds one to the BrowseCount of one Research row; false when the call returns 0.
        /// </summary>
        public bool ResearchUpdateForIncBySelf(int _id)
        {
            this.sql = "Update CYVORIA_Research Set BrowseCount =BrowseCount + 1 where ID =" + _id.ToString();
            int c = this.Db.ExecuteNonQuery(sql);
            if (c > 0)
                return true;
            else
                return false;

        }
        /// <summary>
        /// Same item procedure as GetResearchItemByResearchID; only the action text differs,
        /// ByResearchIDAndShowed here versus ByResearchID there.
        /// </summary>
        public DataTable GetResearchItemByIsShow(int _id)
        {
            return this.Db.ExecuteDataTable("CYVORIA_ResearchItem_Select"
                                , new SqlParameter("@Action", "ByResearchIDAndShowed")
                                , new SqlParameter("@ResearchID", _id)
                                );
        }
        public DataTable GetResearchItemByResearchID(int _id)
        {
            return this.Db.ExecuteDataTable("CYVORIA_ResearchItem_Select"
                                , new SqlParameter("@Action", "ByResearchID")
                                , new SqlParameter("@ResearchID", _id)
                                );
        }
        /// <summary>
        /// The full item list comes from the Research procedure's GetAllItems action, not from
        /// CYVORIA_ResearchItem_Select. GetResearchItem() forwards here.
        /// </summary>
        public DataTable GetAllResearchItem()
        {
            return this.Db.ExecuteDataTable("CYVORIA_Research_Select",
                                             new SqlParameter("@Action", "GetAllItems"));
        }
        public bool ResearchInsert(Business.Research rs)
        {
            string sp_Research_Insert = "CYVORIA_Research_Insert";
            SqlParameter[] spParams ={
										 new SqlParameter("@ID", rs.ID),
										 new SqlParameter("@Name", rs.Name),
										 new SqlParameter("@Content", rs.Content),
										 new SqlParameter("@Type", rs.Type),
										 new SqlParameter("@IsShow", rs.IsShow),
										 new SqlParameter("@JoinDate", rs.JoinDate),
										 new SqlParameter("@BrowseCount", rs.BrowseCount)
									 };
            spParams[0].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery(sp_Research_Insert, CommandType.StoredProcedure, spParams);
            return true;
        }
        public bool ResearchUpdate(Business.Research rs)
        {
            string sp_Research_Insert = "CYVORIA_Research_Update";
            SqlParameter[] spParams ={
										 new SqlParameter("@ID", rs.ID),
										 new SqlParameter("@Name", rs.Name),
										 new SqlParameter("@Content", rs.Content),
										 new SqlParameter("@Type", rs.Type),
										 new SqlParameter("@IsShow", rs.IsShow),
										 new SqlParameter("@JoinDate", rs.JoinDate),
										 new SqlParameter("@BrowseCount", rs.BrowseCount)
									 };
            Db.ExecuteNonQuery(sp_Research_Insert, CommandType.StoredProcedure, spParams);
            return true;
        }
        public bool ResearchUpdateForIsShow(Business.Research rs)
        {
            this.Db.ExecuteNonQuery("CYVORIA_Research_Update"
                               , new SqlParameter("@Action", "UpdateIsShow")
                               , new SqlParameter("@ID", rs.ID)
                               , new SqlParameter("@IsShow", rs.IsShow)
                               );
            return true;
        }
        public bool ResearchDelete(int _id)
        {
            this.Db.ExecuteNonQuery("CYVORIA_Research_Delete", new SqlParameter("@ID", _id));
            return true;
        }
        /// <summary>
        /// One row from the GetCurrentResearch action; which row counts as current is decided
        /// inside the procedure.
        /// </summary>
        public DataRow GetCurrentResearch()
        {
            return this.Db.ExecuteDataRow("CYVORIA_Research_Select",
                                           new SqlParameter("@Action", "GetCurrentResearch"));
        }
        public DataTable GetResearchItem()
        {
            return this.GetAllResearchItem();
        }
        public DataRow GetResearchItem(int _id)
        {
            return this.Db.ExecuteDataRow("CYVORIA_ResearchItem_Select", new SqlParameter("@ID", _id));
        }
        public bool ResearchItemInsert(Business.ResearchItem ri)
        {
            string sp_ResearchItem_Insert = "CYVORIA_ResearchItem_Insert";
            SqlParameter[] spParams ={
										 new SqlParameter("@ID", ri.ID),
										 new SqlParameter("@ResearchID", ri.ResearchID),
										 new SqlParameter("@Order", ri.Order),
										 new SqlParameter("@Content", ri.Content),
										 new SqlParameter("@IsSelected", ri.IsSelect),
										 new SqlParameter("@IsShow", ri.IsShow),
										 new SqlParameter("@ChooseCount", ri.ChooseCount)
									 };
            // As in ResearchInsert, @ID becomes Output and true is returned once the call
            // completes.
            spParams[0].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery(sp_ResearchItem_Insert, CommandType.StoredProcedure, spParams);
            return true;
        }
        public bool ResearchItemUpdate(Business.ResearchItem ri)
        {
            string sp_ResearchItem_Insert = "CYVORIA_ResearchItem_Update";
            SqlParameter[] spParams ={
										 new SqlParameter("@ID", ri.ID),
										 new SqlParameter("@ResearchID", ri.ResearchID),
										 new SqlParameter("@Order", ri.Order),
										 new SqlParameter("@Content", ri.Content),
										 new SqlParameter("@IsSelected", ri.IsSelect),
										 new SqlParameter("@IsShow", ri.IsShow),
										 new SqlParameter("@ChooseCount", ri.ChooseCount)
									 };
            Db.ExecuteNonQuery(sp_ResearchItem_Insert, CommandType.StoredProcedure, spParams);
            return true;
        }
        public bool ResearchItemDelete(int _id)
        {
            this.Db.ExecuteNonQuery("CYVORIA_ResearchItem_Delete", new SqlParameter("@ID", _id));
            return true;
        }
        /// <summary>
        /// Calls the item update procedure with the Switch action, passing the item's ID, Order and
        /// ResearchID plus the caller's state text. The scalar the call returns is discarded, and
        /// true is returned once it completes.
        /// </summary>
        public bool SwitchResearchItem(Business.ResearchItem ri, string state)
        {
            string sp_ResearchItem_Insert = "CYVORIA_ResearchItem_Update";
            SqlParameter[] spParams ={
										 new SqlParameter("@ID", ri.ID),
										 new SqlParameter("@State", state),
										 new SqlParameter("@Order", ri.Order),
										 new SqlParameter("@Action", "Switch"),
										 new SqlParameter("@ResearchID", ri.ResearchID)
									 };
            Db.ExecuteScalar(sp_ResearchItem_Insert, CommandType.StoredProcedure, spParams);
            return true;
        }
        #endregion

        #region EmailFormat
        public DataTable GetAllEmailTypes()
        {
            return this.Db.ExecuteDataTable("CYVORIA_EmailFormat_Select", new SqlParameter("@Action", "GetAllEmailFormat"));
        }
        public DataRow GetEmailType(int _id)
        {
            return this.Db.ExecuteDataRow("CYVORIA_EmailFormat_Select", new SqlParameter("@ID", _id));
        }
        public DataRow GetEmailType(string _emailType)
        {
            return this.Db.ExecuteDataRow("CYVORIA_EmailFormat_Select",
                                            new SqlParameter("@Action", "ByEmailType"),
                                            new SqlParameter("@EmailType", _emailType));
        }
        public bool EmailFormatUpdate(Business.EmailFormat ef)
        {
            string sp_EmailFormat_Insert = "CYVORIA_EmailFormat_Update";
            SqlParameter[] spParams ={
										 new SqlParameter("@ID", ef.ID),
										 new SqlParameter("@EmailType", ef.EmailType),
										 new SqlParameter("@EmailTitle", ef.EmailTitle),
										 new SqlParameter("@EmailTemplate", ef.EmailTemplate),
										 new SqlParameter("@ExplainInfo", ef.Explain),
										 new SqlParameter("@IsSend", ef.IsSend)
									 };
            Db.ExecuteNonQuery(sp_EmailFormat_Insert, CommandType.StoredProcedure, spParams);
            return true;
        }
        #endregion

        #region GoodsProvider
        public DataTable GetGoodsProvider()
        {
            return this.Db.ExecuteDataTable("CYVORIA_GoodsProvider_Select", new SqlParameter("@Action", "GetAllProvider"));
        }
        public DataRow GetGoodsProvider(int goodsProviderID)
        {
            return this.Db.ExecuteDataRow("CYVORIA_GoodsProvider_Select", new SqlParameter("@ID", goodsProviderID));
        }
        /// <summary>
        /// For each contact field, the Enc-suffixed property is what reaches the procedure,
        /// alongside the IsEncrypt flag.
        /// </summary>
        public bool GoodsProviderInsert(Business.GoodsProvider gp)
        {
            string sp_GoodsProvider_Insert = "CYVORIA_GoodsProvider_Insert";
            SqlParameter[] spParams ={
										 new SqlParameter("@ID", gp.ID),
										 new SqlParameter("@RealName", gp.RealNameEnc),
										 new SqlParameter("@Tel", gp.TelEnc),
										 new SqlParameter("@Address", gp.AddressEnc),
										 new SqlParameter("@QQ", gp.QQEnc),
										 new SqlParameter("@MSN", gp.MSNEnc),
										 new SqlParameter("@EMail", gp.EMailEnc),
										 new SqlParameter("@HomePage", gp.HomePageEnc),
										 new SqlParameter("@Backup", gp.BackupEnc),
										 new SqlParameter("@IsEncrypt", gp.IsEncrypt)
									 };
            // @ID is Output here as in the other insert procedures, and true is returned once
            // ExecuteNonQuery returns.
            spParams[0].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery(sp_GoodsProvider_Insert, CommandType.StoredProcedure, spParams);
            return true;
        }
        public bool GoodsProviderUpdate(Business.GoodsProvider gp)
        {
            string sp_GoodsProvider_Insert = "CYVORIA_GoodsProvider_Update";
            SqlParameter[] spParams ={
										 new SqlParameter("@ID", gp.ID),
										 new SqlParameter("@RealName", gp.RealNameEnc),
										 new SqlParameter("@Tel", gp.TelEnc),
										 new SqlParameter("@Address", gp.AddressEnc),
										 new SqlParameter("@QQ", gp.QQEnc),
										 new SqlParameter("@MSN", gp.MSNEnc),
										 new SqlParameter("@EMail", gp.EMailEnc),
										 new SqlParameter("@HomePage", gp.HomePageEnc),
										 new SqlParameter("@Backup", gp.BackupEnc),
										 new SqlParameter("@IsEncrypt", gp.IsEncrypt)
									 };
            Db.ExecuteNonQuery(sp_GoodsProvider_Insert, CommandType.StoredProcedure, spParams);
            return true;
        }
        public bool GoodsProviderDelete(int goodsProviderID)
        {
            this.Db.ExecuteNonQuery("CYVORIA_GoodsProvider_Delete", new SqlParameter("@ID", goodsProviderID));
            return true;
        }
        /// <summary>
        /// Scalar from the GetEncryptCount action; Convert.ToInt32 maps null to 0 and throws on
        /// DBNull.Value.
        /// </summary>
        public int GoodsProviderGetEncryptCount()
        {
            return Convert.ToInt32(this.Db.ExecuteScalar("CYVORIA_GoodsProvider_Select", new SqlParameter("@Action", "GetEncryptCount")));
        }
        /// <summary>
        /// Rows from the GetEncryptedProvider action of the same procedure that
        /// GoodsProviderGetEncryptCount counts through.
        /// </summary>
        public DataTable GoodsProviderGetEncrypt()
        {
            return this.Db.ExecuteDataTable("CYVORIA_GoodsProvider_Select", new SqlParameter("@Action", "GetEncryptedProvider"));
        }
        #endregion

        #region TemplateClass
        public DataRow GetTemplateClassByID(int templateClassID)
        {
            return this.Db.ExecuteDataRow("CYVORIA_TemplateClass_Select",
                                           new SqlParameter("@TemplateID", templateClassID));
        }
        public DataRow GetTemplateClassByName(string _name)
        {
            return this.Db.ExecuteDataRow("CYVORIA_TemplateClass_Select",
                                           new SqlParameter("@Action", "GetTemplateClassByName"),
                                           new SqlParameter("@TemplateName", _name));
        }
        /// <summary>
        /// 获取所有正在使用的模板类型
        /// </summary>
        /// <returns></returns>
        public DataTable GetTemplateClassByUse()
        {
            // The action text is GetTemplateClassByUsed, with a "d", although the method name ends
            // in Use; it must match the procedure's text exactly.
            return this.Db.ExecuteDataTable("CYVORIA_TemplateClass_Select",
                                             new SqlParameter("@Action", "GetTemplateClassByUsed"));
        }
        /// <summary>
        /// Unfiltered list through the GetAllTemplateClass action.
        /// </summary>
        public DataTable GetAllTemplateClass()
        {
            return this.Db.ExecuteDataTable("CYVORIA_TemplateClass_Select",
                                             new SqlParameter("@Action", "GetAllTemplateClass"));
        }
        #endregion
    }
}
