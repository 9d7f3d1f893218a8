/*
 * Reads and writes the database rows behind mail templates, the mail queue, surveys and their
 * items, email formats, goods providers, template classes and gift certificates, as one part of
 * the partial DataProvider class. Each method builds one or more SQL statements and passes them to
 * Db, then returns a DataTable, a DataRow, a count or a bool. Numbers are concatenated straight
 * into the text. Strings are either quoted through EscapeSqlText or Sit.GetFilterSql, or bound as
 * OleDb parameters. Some operations run several statements in a fixed order: insert then renumber,
 * clear then set, or a two-step swap of order values. Because sql, dataRow and dataTable are
 * members rather than locals, each call overwrites what the previous call on the same instance
 * left in them.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using FenbeNor.Components.Business;

namespace FenbeNor.Components.DBProvider
{
	/// <summary>
	/// 数据访问的根类
	/// </summary>
	public partial class DataProvider : IDataProvider {

		/// <summary>
		/// Doubles every single quote so the text can sit between the single quotes of a SQL
		/// literal; for example O'Neil becomes O''Neil. A null input returns null, and string
		/// concatenation then places nothing between the quotes.
		/// </summary>
		private static string EscapeSqlText(string text)
		{
			return text == null ? null : text.Replace("'", "''");
		}

		#region 实现IDataProvider的方法

		#region MailTemplate

		/// <summary>
		/// 更新邮件模板
		/// 不建议使用此方法，可自行编写SQL处理
		/// </summary>
		/// <param name="mt"></param>
		/// <returns></returns>
		public bool MailTemplateUpdate(MailTemplate mt)
		{	
			// Every text field goes through Sit.GetFilterSql and is wrapped in quotes, while mt.ID
			// is appended as a bare number to select the row by MTID. The method returns true
			// whatever count Db.ExecuteNonQuery yields, so callers cannot tell an update that
			// matched no row.
			sql = "Update CYVORIA_MailTemplate Set name='"+Sit.GetFilterSql(mt.Name)+"',Content='"+Sit.GetFilterSql(mt.Content)+"',DefaultContent='"+Sit.GetFilterSql(mt.DefaultContent)+"',Backup='"+Sit.GetFilterSql(mt.Backup)+"',Explan = '"+Sit.GetFilterSql(mt.Explan)+"' Where MTID = "+mt.ID;
			Db.ExecuteNonQuery(sql);
			return true;
		}

		/// <summary>
		/// 删除模板
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool MailTemplateDelete(int id)
		{
			return true;
		}

		/// <summary>
		/// 取得所有模板
		/// </summary>
		/// <returns></returns>
		public DataTable GetMailTemplates()
		{
			sql = "Select * From CYVORIA_MailTemplate";
			return Db.ExecuteDataTable(sql);
		}
		#endregion

		#region MailQueue

		/// <summary>
		/// 取得邮件队列
		/// </summary>
		/// <returns></returns>
		public DataRow GetMailQueue(int mailQueueID)
		{
			// The id is concatenated as a number and matched against the ID column. The caller
			// receives the single DataRow that Db.ExecuteDataRow produces for it.
			sql = "Select * From CYVORIA_MailQueue where ID =" + mailQueueID;
			return Db.ExecuteDataRow(sql);
		}
		
		/// <summary>
		/// 添加邮件至队列
		/// </summary>
		/// <param name="mq"></param>
		/// <returns></returns>
		public bool MailQueueInsert(MailQueue mq)
		{
            // OleDb binds parameters by their position in the array, not by name, so the eleven
            // entries below must keep the same order as the @ placeholders in this statement.
            string SQL	=	"Insert Into CYVORIA_MailQueue([Body],[FromAddress],[FromName],[ToAddress],[ToName],[Subject],[BodyFormat],[JoinTime],[LastSendTime],[SendCount],[IsSuccess]) values(@Body,@FromAddress,@FromName,@ToAddress,@ToName,@Subject,@BodyFormat,@JoinTime,@LastSendTime,@SendCount,@IsSuccess)";
			OleDbParameter[] paras	=	new OleDbParameter[11];
			paras[0]	=	new OleDbParameter("@Body",mq.Body);
			paras[1]	=	new OleDbParameter("@FromAddress",mq.FromAddress);
			paras[2]	=	new OleDbParameter("@FromName",mq.FromName);
			paras[3]	=	new OleDbParameter("@ToAddress",mq.ToAddress);
			paras[4]	=	new OleDbParameter("@ToName",mq.ToName);
			paras[5]	=	new OleDbParameter("@Subject",mq.Subject);
			// The body format is stored as the text that GetBodyFormatStr returns, not as the enum
			// or number itself.
			paras[6]	=	new OleDbParameter("@BodyFormat",mq.GetBodyFormatStr());
			// Both times are sent as strings produced by DateTime.ToString, so the database has to
			// read them back as dates.
			paras[7]	=	new OleDbParameter("@JoinTime",mq.JoinTime.ToString());
			paras[8]	=	new OleDbParameter("@LastSendTime",mq.LastSendTime.ToString());
			paras[9]	=	new OleDbParameter("@SendCount",mq.SendCount);
			paras[10]	=	new OleDbParameter("@IsSuccess",mq.IsSuccess);
			Db.ExecuteNonQuery(SQL,CommandType.Text,paras);
			return true;
		}

		/// <summary>
		/// 更新队列状态
		/// </summary>
		/// <param name="mq"></param>
		/// <returns></returns>
		public bool MailQueueUpdate(MailQueue mq)
		{
            // The eleven SET placeholders come first and @MailID comes last. The array below
            // mirrors that order, with the key in slot 11.
            string SQL = "Update CYVORIA_MailQueue Set [Body] = @Body, [FromAddress] = @FromAddress, [FromName] = @FromName, [ToAddress] = @ToAddress, [ToName] = @ToName, [Subject] = @Subject, [BodyFormat] = @BodyFormat, [JoinTime] = @JoinTime, [LastSendTime] = @LastSendTime, [SendCount] = @SendCount, [IsSuccess] = @IsSuccess  Where [MailID] = @MailID ";
			OleDbParameter[] paras	=	new OleDbParameter[12];
			paras[0]	=	new OleDbParameter("@Body",mq.Body);
			paras[1]	=	new OleDbParameter("@FromAddress",mq.FromAddress);
			paras[2]	=	new OleDbParameter("@FromName",mq.FromName);
			paras[3]	=	new OleDbParameter("@ToAddress",mq.ToAddress);
			paras[4]	=	new OleDbParameter("@ToName",mq.ToName);
			paras[5]	=	new OleDbParameter("@Subject",mq.Subject);
			paras[6]	=	new OleDbParameter("@BodyFormat",mq.GetBodyFormatStr());
			paras[7]	=	new OleDbParameter("@JoinTime",mq.JoinTime.ToString());
			paras[8]	=	new OleDbParameter("@LastSendTime",mq.LastSendTime.ToString());
			paras[9]	=	new OleDbParameter("@SendCount",mq.SendCount);
			paras[10]	=	new OleDbParameter("@IsSuccess",mq.IsSuccess);
			// This must stay the last parameter because positional binding pairs it with the WHERE
			// placeholder at the end of the statement.
			paras[11]	=	new OleDbParameter("@MailID",mq.ID);
			Db.ExecuteNonQuery(SQL,CommandType.Text,paras);
			return true;
		}

		/// <summary>
		/// 删除队列
		/// </summary>
		/// <param name="mailQueueID"></param>
		/// <returns></returns>
		public bool MailQueueDelete(int mailQueueID)
		{
			// Removes the entry whose MailID equals the argument. The method reports true
			// regardless of whether a row existed.
			sql = "Delete From CYVORIA_MailQueue Where MailID="+mailQueueID;
			Db.ExecuteNonQuery(sql);
			return true;
		}

		/// <summary>
		/// 检索队列中未发送的邮件
		/// </summary>
		/// <param name="topNumber"></param>
		/// <returns></returns>
		public DataTable GetMailQueues(int topNumber)
		{
			// Picks at most topNumber entries not yet marked successful, the longest-waiting
			// LastSendTime first. With topNumber 10 and 25 pending rows, only the 10 oldest by
			// LastSendTime come back.
			sql = "select top "+topNumber+" * from CYVORIA_MailQueue where IsSuccess = false order by LastSendTime asc";
			dataTable = Db.ExecuteDataTable(sql);
			return dataTable;
		}

		#endregion

		#region Research

		#region 调查类
		/// <summary>
		/// 获得所有调查
		/// </summary>
		/// <returns></returns>
		public DataTable GetResearch()
		{
			sql = "Select * From CYVORIA_Research";
			return Db.ExecuteDataTable(sql);
		}

		/// <summary>
		/// 获得制定调查
		/// </summary>
		/// <returns></returns>
		public DataRow GetResearch(int _id)
		{
            sql = "Select * From CYVORIA_Research where ID ="+_id;
			return Db.ExecuteDataRow(sql);
		}

		/// <summary>
		/// 获得调查项的数量
		/// </summary>
		/// <returns></returns>
		public int GetResearchItemCount(int _ID)
		{
			// Counts every item row tied to the survey, hidden ones included. Convert.ToInt32
			// turns the scalar into an int, which is 0 when the survey has no items.
			sql = "select count(*) from CYVORIA_ResearchItem where ResearchID="+_ID;
			int _n = Convert.ToInt32(Db.ExecuteScalar(sql));
			return _n;
		}

		/// <summary>
		/// 选中项增加其数值
		/// </summary>
		/// <param name="ids">选中项ID</param>
		public bool ResearchUpdateForInc(string ids)
		{
			// Only parts that parse as integers are kept and re-emitted with int.ToString. For
			// example "3, x,7" yields 3 and 7, giving "In (3,7)"; " 3" with a leading space also
			// parses to 3.
			ArrayList safeIds = new ArrayList();
			foreach (string part in ids.Split(','))
			{
				int id;
				if (int.TryParse(part, out id))
				{
					safeIds.Add(id.ToString());
				}
			}
			// A single statement raises ChooseCount by one for every listed item at once. A
			// duplicated id inside the list still matches its row only once.
			sql = "Update CYVORIA_ResearchItem Set ChooseCount = ChooseCount + 1 where ID In (" + String.Join(",", (string[])safeIds.ToArray(typeof(string))) + ")";
			int result = Db.ExecuteNonQuery(sql);
			// Returns true when at least one item row was updated, and false when none of the ids
			// matched a row.
			if (result > 0)
			{
				return true;
			} else
			{
				return false;
			}
		}

		/// <summary>
		/// 本身项增加其数值
		/// </summary>
		public bool ResearchUpdateForIncBySelf(int _id)
		{
            // Adds one to the survey's own BrowseCount. The method returns false when no survey
            // has that ID.
            sql = "Update CYVORIA_Research Set BrowseCount =BrowseCount + 1 where ID =" + _id;
			int result = Db.ExecuteNonQuery(sql);
			if (result > 0)
			{
				return true;
			} else
			{
				return false;
			}
		}

		/// <summary>
		/// 获得当前调查的所有可用调查项
		/// </summary>
		/// <returns></returns>
		public DataTable GetResearchItemByIsShow(int _id)
		{
			// Only visible items of the survey are returned, sorted by the bracketed Order column.
			// ID breaks ties, so items sharing an Order value keep a stable sequence.
			sql = "Select * From CYVORIA_ResearchItem where IsShow = true and ResearchID =" + _id +" Order by [Order],ID";
			return Db.ExecuteDataTable(sql);
		}

		/// <summary>
		/// 获得当前调查的所有调查项
		/// </summary>
		/// <returns></returns>
		public DataTable GetResearchItemByResearchID(int _id)
		{
			sql = "Select * From CYVORIA_ResearchItem where ResearchID =" + _id +" Order by [Order],ID";
			return Db.ExecuteDataTable(sql);
		}

		/// <summary>
		/// 获得所有调查选项
		/// </summary>
		/// <returns></returns>
		public DataTable GetAllResearchItem()
		{
			// Unlike the two methods above, this one has no ResearchID filter, so items of all
			// surveys come back together, sorted only by Order.
			sql = "Select * From CYVORIA_ResearchItem Order by [Order]";
			return Db.ExecuteDataTable(sql);
		}

		/// <summary>
		/// 新加调查
		/// </summary>
		/// <param name="rs"></param>
		/// <returns></returns>
		public bool ResearchInsert(Research rs)
		{
            // Six placeholders bound by position. BrowseCount is taken from the object rather than
            // starting at zero here.
            string SQL = "Insert Into CYVORIA_Research([Name],[Content],[Type],[IsShow],[JoinDate],[BrowseCount]) values(@Name,@Content,@Type,@IsShow,@JoinDate,@BrowseCount)";
			OleDbParameter[] paras = new OleDbParameter[6];
			paras[0] = new OleDbParameter("@Name",rs.Name);
			paras[1] = new OleDbParameter("@Content",rs.Content);
			paras[2] = new OleDbParameter("@Type",rs.Type);
			paras[3] = new OleDbParameter("@IsShow",rs.IsShow);
			// JoinDate is passed as its DateTime.ToString text.
			paras[4] = new OleDbParameter("@JoinDate",rs.JoinDate.ToString());
			paras[5] = new OleDbParameter("@BrowseCount",rs.BrowseCount);
			Db.ExecuteNonQuery( SQL,CommandType.Text,paras );
			return true;
		}
		
		/// <summary>
		/// 更新调查
		/// </summary>
		/// <param name="rs"></param>
		/// <returns></returns>
		public bool ResearchUpdate(Research rs)
		{
            string SQL = "Update CYVORIA_Research Set [Name] = @Name, [Content] = @Content, [Type] = @Type, [IsShow] = @IsShow, [JoinDate] = @JoinDate, [BrowseCount] = @BrowseCount  Where [ID] = @ID ";
			OleDbParameter[] paras = new OleDbParameter[7];
			paras[0] = new OleDbParameter("@Name",rs.Name);
			paras[1] = new OleDbParameter("@Content",rs.Content);
			paras[2] = new OleDbParameter("@Type",rs.Type);
			paras[3] = new OleDbParameter("@IsShow",rs.IsShow);
			paras[4] = new OleDbParameter("@JoinDate",rs.JoinDate.ToString());
			paras[5] = new OleDbParameter("@BrowseCount",rs.BrowseCount);
			// The ID parameter is last to line up with the WHERE placeholder at the end of the
			// statement.
			paras[6] = new OleDbParameter("@ID",rs.ID);
			Db.ExecuteNonQuery( SQL,CommandType.Text,paras );
			return true;
		}

		/// <summary>
		/// 更新是否显示
		/// 显示后，其他的不显示
		/// </summary>
		/// <param name="rs"></param>
		/// <returns></returns>
		public bool ResearchUpdateForIsShow(Research rs)
		{
			// Hides every shown survey first, so that at most one survey is shown after the next
			// statement. GetCurrentResearch relies on that to pick a single survey.
			sql = "Update Cyvoria_Research SET IsShow = false WHERE IsShow = true";
			Db.ExecuteNonQuery(sql);

			// Then writes rs.IsShow to the chosen row; bool concatenates as True or False. If
			// rs.IsShow is false, the net effect is that no survey remains shown.
			sql = "Update Cyvoria_Research SET IsShow= "+rs.IsShow +" WHERE ID = "+ rs.ID ;
			Db.ExecuteNonQuery(sql);
			return true;
		}

		public bool ResearchDelete(int _id)
		{
			// The survey row is removed first, then every item whose ResearchID points to it, so
			// no items stay attached to a deleted survey.
			sql = "Delete From CYVORIA_Research Where ID="+_id;
			Db.ExecuteNonQuery(sql);

			sql = "Delete From CYVORIA_ResearchItem Where ResearchID="+_id;
			Db.ExecuteNonQuery(sql);
			return true;
		}

		/// <summary>
		/// 获得当前调查
		/// </summary>
		/// <returns></returns>
		public DataRow GetCurrentResearch()
		{
			// Returns the first survey marked IsShow. ResearchUpdateForIsShow keeps that to one
			// row when it is used.
			sql = "Select Top 1 * From CYVORIA_Research where IsShow = True ";
			return Db.ExecuteDataRow(sql);
		}
		#endregion

		#region 调查选项
		/// <summary>
		/// 获得所有调查选项
		/// </summary>
		/// <returns></returns>
		public DataTable GetResearchItem()
		{
			sql = "Select * From CYVORIA_ResearchItem";
			return Db.ExecuteDataTable(sql);
		}

		/// <summary>
		/// 指定ID
		/// </summary>
		/// <returns></returns>
		public DataRow GetResearchItem(int _id)
		{
            sql = "Select * From CYVORIA_ResearchItem where ID ="+_id;
			return Db.ExecuteDataRow(sql);
		}

		/// <summary>
		/// 新加调查项
		/// </summary>
		/// <param name="ri"></param>
		/// <returns></returns>
		public bool ResearchItemInsert(ResearchItem ri)
		{
            // The item is first inserted with the Order value carried by ri. The statements after
            // it replace that value.
            string SQL	=	"Insert Into CYVORIA_ResearchItem([ResearchID],[Order],[Content],[IsSelected],[IsShow],[ChooseCount]) values(@ResearchID,@Order,@Content,@IsSelected,@IsShow,@ChooseCount)";
			OleDbParameter[] paras	=	new OleDbParameter[6];
			paras[0] = new OleDbParameter("@ResearchID",ri.ResearchID);
			paras[1]	=	new OleDbParameter("@Order",ri.Order);
			paras[2]	=	new OleDbParameter("@Content",ri.Content);
			paras[3]	=	new OleDbParameter("@IsSelected",ri.IsSelect);
			paras[4]	=	new OleDbParameter("@IsShow",ri.IsShow);
			paras[5]	=	new OleDbParameter("@ChooseCount",ri.ChooseCount);
			Db.ExecuteNonQuery( SQL,CommandType.Text,paras );

			// The row with the highest ID is taken as the one just inserted.
			sql = "Select Top 1 ID From CYVORIA_ResearchItem Order by ID DESC";
			dataRow = Db.ExecuteDataRow(sql);
			// Sets the new item's Order equal to its own ID. For example, new item ID 42 gets
			// Order 42.
			sql = "Update CYVORIA_ResearchItem Set [order] = " + dataRow[0] + " Where ID=" + dataRow[0];
			Db.ExecuteNonQuery(sql);
			return true;
		}
		
		/// <summary>
		/// 更新调查
		/// </summary>
		/// <param name="ri"></param>
		/// <returns></returns>
		public bool ResearchItemUpdate(ResearchItem ri)
		{
            // The seven parameters follow the SET placeholders in order, with @ID last for the
            // WHERE clause.
            string SQL	=	"Update CYVORIA_ResearchItem Set [ResearchID] = @ResearchID, [Order] = @Order, [Content] = @Content, [IsSelected] = @IsSelected, [IsShow] = @IsShow, [ChooseCount] = @ChooseCount  Where [ID] = @ID ";
			OleDbParameter[] paras	=	new OleDbParameter[7];
			paras[0] = new OleDbParameter("@ResearchID",ri.ResearchID);
			paras[1]	=	new OleDbParameter("@Order",ri.Order);
			paras[2]	=	new OleDbParameter("@Content",ri.Content);
			paras[3]	=	new OleDbParameter("@IsSelected",ri.IsSelect);
			paras[4]	=	new OleDbParameter("@IsShow",ri.IsShow);
			paras[5]	=	new OleDbParameter("@ChooseCount",ri.ChooseCount);
			paras[6]	=	new OleDbParameter("@ID",ri.ID);
			Db.ExecuteNonQuery( SQL,CommandType.Text,paras );
			return true;
		}

		/// <summary>
		/// Removes only the single item row. The parent survey and the other items' Order values
		/// are left as they are.
		/// </summary>
		public bool ResearchItemDelete(int _id)
		{
			sql = "Delete From CYVORIA_ResearchItem Where ID="+_id;
			Db.ExecuteNonQuery(sql);
			return true;
		}

		/// <summary>
		/// 调查项升降，state值为Up或Down
		/// </summary>
		/// <param name="ri"></param>
		/// <param name="state"></param>
		/// <returns></returns>
		public bool SwitchResearchItem(ResearchItem ri,string state)
		{
			// The comparison with "Up" is exact and case-sensitive. Any other value, including
			// "up" or null, takes the downward branch.
			if (state == "Up")
			{
				// Finds the nearest item above: the largest Order below ri.Order within the same
				// survey.
				sql = "Select top 1 ID,[Order] From CYVORIA_ResearchItem Where [Order] < "+ri.Order +" and ResearchID="+ri.ResearchID+" Order by [Order] Desc";
				dataRow = Db.ExecuteDataRow(sql);
			}
			else
			{
				// Finds the nearest item below: the smallest Order above ri.Order within the same
				// survey.
				sql = "Select top 1 ID,[Order] From CYVORIA_ResearchItem Where [Order] > "+ri.Order +" and ResearchID ="+ri.ResearchID+" Order by [Order] Asc";
				dataRow = Db.ExecuteDataRow(sql);
			}
			// A null row means ri is already first or last in that direction. Nothing changes, yet
			// the method still returns true.
			if (dataRow!=null)
			{
				// Swaps the two Order values with two updates. Example: ri has Order 5 and the
				// neighbour, ID 12, has Order 3; item 12 gets 5 here, then ri gets 3.
				sql = "Update CYVORIA_ResearchItem Set [Order] = "+ri.Order+" Where ID ="+dataRow[0];
				Db.ExecuteNonQuery(sql);
				// This uses the neighbour's Order read before the first update, so running the two
				// statements in this order does not lose either value.
				sql = "Update CYVORIA_ResearchItem Set [Order] = "+dataRow[1]+" Where ID="+ri.ID;
				Db.ExecuteNonQuery(sql);
			}
			return true;
		}
		#endregion

		#endregion

		#region EmailFormat

		/// <summary>
		/// 获取所有邮件格式
		/// </summary>
		/// <returns></returns>
		public DataTable GetAllEmailTypes()
		{
			sql="select * from CYVORIA_EmailFormat";
			return Db.ExecuteDataTable(sql);
		}

		/// <summary>
		/// 根据编号获取邮件格式
		/// </summary>
		/// <param name="_id"></param>
		/// <returns></returns>
		public DataRow GetEmailType(int _id)
		{
            sql = "select * from CYVORIA_EmailFormat where ID = "+_id;
			return Db.ExecuteDataRow(sql);
		}

		/// <summary>
		/// 根据类型获取邮件格式
		/// </summary>
		/// <param name="_emailType"></param>
		/// <returns></returns>
		public DataRow GetEmailType(string _emailType)
		{
			// The email type is quoted after EscapeSqlText doubles any single quotes inside it.
			sql="select * from CYVORIA_EmailFormat where EmailType = '"+EscapeSqlText(_emailType)+"'";
			return Db.ExecuteDataRow(sql);
		}

		/// <summary>
		/// 更新邮件格式
		/// </summary>
		/// <param name="ef"></param>
		/// <returns></returns>
		public bool EmailFormatUpdate(EmailFormat ef)
		{
			bool result;
			string SQL = "Update CYVORIA_EmailFormat Set [EmailType] = @EmailType, [EmailTitle] = @EmailTitle, [EmailTemplate] = @EmailTemplate, [ExplainInfo] = @ExplainInfo, [IsSend] = @IsSend  Where [ID] = @ID ";
			OleDbParameter[] paras = new OleDbParameter[6];
			paras[0] = new OleDbParameter("@EmailType",ef.EmailType);
			paras[1] = new OleDbParameter("@EmailTitle",ef.EmailTitle);
			paras[2] = new OleDbParameter("@EmailTemplate",ef.EmailTemplate);
			paras[3] = new OleDbParameter("@ExplainInfo",ef.Explain);
			paras[4] = new OleDbParameter("@IsSend",ef.IsSend);
			paras[5] = new OleDbParameter("@ID",ef.ID);
			// The affected-row count is compared as text with "1", so the method returns true only
			// when exactly one row was updated.
			result = Db.ExecuteNonQuery( SQL,CommandType.Text,paras ).ToString()=="1";
			return result;
		}
		#endregion

		#region GoodsProvider
		/// <summary>
		/// 获得所有供货商（DataTable）
		/// </summary>
		/// <returns></returns>
		public DataTable GetGoodsProvider()
		{
			// Newest providers come first because rows are sorted by ID descending.
			sql = "Select * From CYVORIA_GoodsProvider Order by ID Desc";
			dataTable = Db.ExecuteDataTable(sql);
			return dataTable;
		}

		/// <summary>
		/// 根据供货商编号获得供货商（DataRow）
		/// </summary>
		/// <param name="goodsProviderID"></param>
		/// <returns></returns>
		public DataRow GetGoodsProvider(int goodsProviderID)
		{
			sql = "Select * From CYVORIA_GoodsProvider Where ID = " + goodsProviderID;
			dataRow = Db.ExecuteDataRow(sql);
			return dataRow;
		}


		/// <summary>
		/// 插入供货商
		/// </summary>
		/// <param name="gp"></param>
		/// <returns></returns>
		public bool GoodsProviderInsert(GoodsProvider gp)
		{
			// Stores the *Enc property values together with IsEncrypt. The parameter names differ
			// in case from the placeholders, which has no effect because OleDb binds them by
			// position.
			sql = @"Insert Into CYVORIA_GoodsProvider(realName,tel,address,qQ,mSN,eMail,homePage,backup,IsEncrypt) 
					values(@realName,@tel,@address,@qQ,@mSN,@eMail,@homePage,@backup,@IsEncrypt)";
			IDataParameter[] parms = 
                           {
				new OleDbParameter("@RealName", gp.RealNameEnc),
				new OleDbParameter("@Tel", gp.TelEnc),
				new OleDbParameter("@address", gp.AddressEnc),
				new OleDbParameter("@qQ", gp.QQEnc),
				new OleDbParameter("@mSN", gp.MSNEnc),
				new OleDbParameter("@eMail", gp.EMailEnc),
				new OleDbParameter("@homePage", gp.HomePageEnc),
				new OleDbParameter("@backup", gp.BackupEnc ),
				new OleDbParameter("@IsEncrypt", gp.IsEncrypt )
			};
			Db.ExecuteNonQuery(sql, CommandType.Text, parms);
			return true;
		}

		/// <summary>
		/// 更新供货商
		/// </summary>
		/// <param name="gp"></param>
		/// <returns></returns>
		public bool GoodsProviderUpdate(GoodsProvider gp)
		{
			// @ID is both the last placeholder and the last array entry, which keeps the
			// positional pairing for the WHERE clause.
			sql = @"Update CYVORIA_GoodsProvider Set realName = @realName,tel = @tel,address = @address,qQ = @qQ,mSN = @mSN,eMail = @eMail,homePage= @homePage,backup = @backup,IsEncrypt = @IsEncrypt Where ID = @ID";
			
			IDataParameter[] parms = 
                {
				new OleDbParameter("@RealName", gp.RealNameEnc),
				new OleDbParameter("@Tel", gp.TelEnc),
				new OleDbParameter("@address", gp.AddressEnc),
				new OleDbParameter("@qQ", gp.QQEnc),
				new OleDbParameter("@mSN", gp.MSNEnc),
				new OleDbParameter("@eMail", gp.EMailEnc),
				new OleDbParameter("@homePage", gp.HomePageEnc),
				new OleDbParameter("@backup", gp.BackupEnc),
				new OleDbParameter("@IsEncrypt", gp.IsEncrypt),
				new OleDbParameter("@ID", gp.ID )
			};
			Db.ExecuteNonQuery(sql, CommandType.Text, parms);
			return true;
		}

		/// <summary>
		/// 删除供货商
		/// </summary>
		/// <param name="goodsProviderID"></param>
		/// <returns></returns>
		public bool GoodsProviderDelete(int goodsProviderID)
		{
			// The provider id is appended as a bare number. The method returns true whatever the
			// statement yields.
			sql = "Delete * From CYVORIA_GoodsProvider Where ID = " + goodsProviderID;
			Db.ExecuteNonQuery(sql);
			return true;
		}

		/// <summary>
		/// 获取加密记录数
		/// </summary>
		/// <returns></returns>
		public int GoodsProviderGetEncryptCount()
		{
			// The boolean isEncrypt column serves as the whole condition, so only rows with it set
			// to true are counted.
			sql = "Select Count(*) From CYVORIA_GoodsProvider Where isEncrypt";
			return Convert.ToInt32(Db.ExecuteScalar(sql));
		}

		/// <summary>
		/// 所有需要加密的供货商
		/// </summary>
		/// <returns></returns>
		public DataTable GoodsProviderGetEncrypt()
		{
			sql = "Select * From CYVORIA_GoodsProvider Where isEncrypt";
			return Db.ExecuteDataTable(sql);
		}
		#endregion

		#region TemplateClass

		/// <summary>
		/// 获取指定模版类
		/// </summary>
		/// <param name="templateClassID"></param>
		/// <returns></returns>
		public DataRow GetTemplateClassByID(int templateClassID)
		{
			// Template classes are keyed by TemplateID, not ID, in both this lookup and the
			// statements below.
			sql = "select * from CYVORIA_TemplateClass where TemplateID = " + templateClassID;
			return Db.ExecuteDataRow(sql);
		}
		/// <summary>
		/// 根据名称获取指定模版类
		/// </summary>
		/// <param name="_name"></param>
		/// <returns></returns>
		public DataRow GetTemplateClassByName(string _name)
		{
			// The name is matched exactly after EscapeSqlText doubles any single quotes.
			sql = "select * from CYVORIA_TemplateClass where TemplateName = '" + EscapeSqlText(_name) + "'";
			return Db.ExecuteDataRow(sql);
		}
		/// <summary>
		/// 所有启用模版
		/// </summary>
		/// <returns></returns>
		public DataTable GetTemplateClassByUse()
		{
			// A TemplateState of 1 marks a template as in use. Results are sorted by
			// TemplateOrder, the same column the switch method rearranges.
			sql = "select * from CYVORIA_TemplateClass where TemplateState=1 Order by TemplateOrder";
			return Db.ExecuteDataTable(sql);
		}
		/// <summary>
		/// 所有模版
		/// </summary>
		/// <returns></returns>
		public DataTable GetAllTemplateClass()
		{
			sql = "select * from CYVORIA_TemplateClass Order by TemplateOrder";
			return Db.ExecuteDataTable(sql);
		}

		public bool TemplateClassUpdate(TemplateClass tc)
		{
			bool result = false;
			// Text fields are escaped and quoted; State, Order and ID are concatenated as bare
			// numbers. JoinDate is enclosed in # signs, the date literal syntax of Access SQL.
			sql = "update CYVORIA_TemplateClass set TemplateName = '" + EscapeSqlText(tc.Name) + "', TemplateState = " + tc.State + ", TemplatePath = '" + EscapeSqlText(tc.Path) + "', JoinDate = #" + tc.JoinDate + "#, TemplateAlias = '" + EscapeSqlText(tc.Alias) + "', TemplateOrder = " + tc.Order + ", TemplateLanguage = '" + EscapeSqlText(tc.Language) + "',TemplateAuthor ='"+ EscapeSqlText(tc.Author) +"' where TemplateID=" + tc.ID;
			// The method returns true only when exactly one row was updated.
			int n = Db.ExecuteNonQuery(sql);
			if (n == 1)
			{
				result = true;
			}
			return result;
		}

		public bool TemplateClassInsert(TemplateClass tc)
		{
			bool result = false;
			// TemplateOrder is not inserted here. It is filled in by the follow-up update, and
			// only when the insert affected exactly one row.
			sql = "Insert into CYVORIA_TemplateClass (TemplateName,TemplateState,TemplatePath,JoinDate,TemplateAlias,TemplateLanguage,TemplateAuthor) values( '" + EscapeSqlText(tc.Name) + "'," + tc.State + ",'" + EscapeSqlText(tc.Path) + "',#" + tc.JoinDate + "#,'" + EscapeSqlText(tc.Alias) + "','" + EscapeSqlText(tc.Language) + "','"+ EscapeSqlText(tc.Author)+"')";
			int n = Db.ExecuteNonQuery(sql);
			if (n == 1)
			{
				result = true;
			}
			if (result)
			{
				// The row with the highest TemplateID is taken as the new one, and its first
				// column is converted to int as the id.
				sql = "Select Top 1 * FROM CYVORIA_TemplateClass ORDER BY TemplateID DESC";
				int TemplateID = Convert.ToInt32(Db.ExecuteDataRow(sql)[0]);
				// Sets the new template's order equal to its id. For example, TemplateID 9 gets
				// TemplateOrder 9.
				sql = "UPDATE CYVORIA_TemplateClass SET TemplateOrder = "+ TemplateID +" WHERE TemplateID = "+TemplateID ;
				Db.ExecuteNonQuery(sql);
			}
			return result;
		}

		public bool TemplateClassDelete(int templateClassID)
		{
			// Removes the template class with the given TemplateID and returns true regardless of
			// the outcome.
			sql = "Delete * From CYVORIA_TemplateClass Where TemplateID = " + templateClassID;
			Db.ExecuteNonQuery(sql);
			return true;
		}

		/// <summary>
		/// Moves a template class one step by swapping its TemplateOrder with the nearest
		/// neighbour. "up" is matched without regard to case; any other value, including null,
		/// moves it down. Unlike SwitchResearchItem, the search covers all template classes with no
		/// grouping filter. When there is no neighbour in that direction, nothing changes and true
		/// is still returned. Example: tc has order 4 and the neighbour, TemplateID 7, has order 2;
		/// template 7 becomes 4, then tc becomes 2.
		/// </summary>
		public bool SwitchTemplateClass(TemplateClass tc, string _state)
		{
			//取得移动的目标类的映像对象
			if (String.Compare(_state, "up", true) == 0)
			{ //升序
				sql = "Select Top 1 * FROM CYVORIA_TemplateClass Where TemplateOrder < " + tc.Order + " Order by TemplateOrder Desc";
			} // if
			else
			{//降序
				sql = "Select Top 1 * FROM CYVORIA_TemplateClass Where TemplateOrder > " + tc.Order + " Order by TemplateOrder Asc";
			} // else
			// The whole neighbour row is read into a table so its TemplateID and TemplateOrder can
			// be fetched by column name.
			dataTable = Db.ExecuteDataTable(sql);
			if (dataTable != null && dataTable.Rows.Count > 0)
			{

				sql = "Update CYVORIA_TemplateClass SET TemplateOrder=" + tc.Order + " WHERE TemplateID=" + dataTable.Rows[0]["TemplateID"];
				Db.ExecuteNonQuery(sql);
				// The neighbour's old order was captured in dataTable before the first update, so
				// writing it to tc afterwards completes the swap.
				sql = "Update CYVORIA_TemplateClass SET TemplateOrder=" + dataTable.Rows[0]["TemplateOrder"] + " WHERE TemplateID=" + tc.ID;
				Db.ExecuteNonQuery(sql);
			} // if
			return true;
		}
		#endregion

		#region 礼品卡
		/// <summary>
		/// 获取所有礼品卡（按礼品编号逆序）
		/// </summary>
		/// <returns></returns>
		public DataTable GetGiftCertificates()
		{
			// Returns every gift certificate, highest gcid first.
			sql = "select * from CYVORIA_GiftCertificate order by gcid desc";
			dataTable = Db.ExecuteDataTable(sql);
			return dataTable;
		}
		/// <summary>
		/// 获取指定礼品卡数据
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public DataRow GetGiftCertificate(int id)
		{
			sql = "select * from CYVORIA_GiftCertificate where gcid = " + id;
			dataRow = Db.ExecuteDataRow(sql);
			return dataRow;
		}
		/// <summary>
		/// 获取指定礼品卡数据
		/// </summary>
		/// <param name="number"></param>
		/// <returns></returns>
		public DataRow GetGiftCertificate(string number)
		{
			// Looks up a certificate by its number text, quoted after EscapeSqlText doubles any
			// single quotes.
			sql = "select * from CYVORIA_GiftCertificate where GCNumber = '" + EscapeSqlText(number) + "'";
			dataRow = Db.ExecuteDataRow(sql);
			return dataRow;
		}
		/// <summary>
		/// 插入礼品卡
		/// </summary>
		/// <param name="gc"></param>
		/// <returns></returns>
		public bool GiftCertificateInsert(GiftCertificate gc)
		{
			bool result;
			// Ten placeholders bound in array order. The two time values are passed as
			// DateTime.ToString text.
			string SQL = "Insert Into CYVORIA_GiftCertificate([GCName],[GCNumber],[IdentifyingCode],[GCMoney],[StartTime],[EndTime],[GCExplain],[UserIDs],[UsedUserIDs],[MinConsumeMoney]) values(@GCName,@GCNumber,@IdentifyingCode,@GCMoney,@StartTime,@EndTime,@GCExplain,@UserIDs,@UsedUserIDs,@MinConsumeMoney)";
			OleDbParameter[] paras = new OleDbParameter[10];
			paras[0] = new OleDbParameter("@GCName",gc.Name);
			paras[1] = new OleDbParameter("@GCNumber",gc.Number);
			paras[2] = new OleDbParameter("@IdentifyingCode",gc.IdentifyingCode);
			paras[3] = new OleDbParameter("@GCMoney",gc.Money);
			paras[4] = new OleDbParameter("@StartTime",gc.StartTime.ToString());
			paras[5] = new OleDbParameter("@EndTime",gc.EndTime.ToString());
			paras[6] = new OleDbParameter("@GCExplain",gc.Explain);
			// New certificates always start with empty UserIDs and UsedUserIDs, whatever the
			// object holds.
			paras[7] = new OleDbParameter("@UserIDs",String.Empty);
			paras[8] = new OleDbParameter("@UsedUserIDs",String.Empty);
			paras[9] = new OleDbParameter("@MinConsumeMoney",gc.MinConsumeMoney);
			// Succeeds only when exactly one row was inserted, judged by comparing the count's
			// text with "1".
			result = Db.ExecuteNonQuery( SQL,CommandType.Text,paras ).ToString()=="1";
			return result;
		}
		
		/// <summary>
		/// 更新礼品卡
		/// </summary>
		/// <param name="gc"></param>
		/// <returns></returns>
		public bool GiftCertificateUpdate(GiftCertificate gc)
		{
			bool result;
			string SQL = "Update CYVORIA_GiftCertificate Set [GCName] = @GCName, [GCNumber] = @GCNumber, [IdentifyingCode] = @IdentifyingCode, [GCMoney] = @GCMoney, [StartTime] = @StartTime, [EndTime] = @EndTime, [GCExplain] = @GCExplain, [UserIDs] = @UserIDs, [UsedUserIDs] = @UsedUserIDs, [MinConsumeMoney] = @MinConsumeMoney  Where [GCID] = @GCID ";
			OleDbParameter[] paras = new OleDbParameter[11];
			paras[0] = new OleDbParameter("@GCName",gc.Name);
			paras[1] = new OleDbParameter("@GCNumber",gc.Number);
			paras[2] = new OleDbParameter("@IdentifyingCode",gc.IdentifyingCode);
			paras[3] = new OleDbParameter("@GCMoney",gc.Money);
			paras[4] = new OleDbParameter("@StartTime",gc.StartTime.ToString());
			paras[5] = new OleDbParameter("@EndTime",gc.EndTime.ToString());
			paras[6] = new OleDbParameter("@GCExplain",gc.Explain);
			// The update also writes empty strings to UserIDs and UsedUserIDs, so any values
			// stored in those columns are replaced on every call.
			paras[7] = new OleDbParameter("@UserIDs",String.Empty);
			paras[8] = new OleDbParameter("@UsedUserIDs",String.Empty);
			paras[9] = new OleDbParameter("@MinConsumeMoney",gc.MinConsumeMoney);
            // @GCID is last in the array to match the WHERE placeholder. The result is true only
            // when exactly one row was updated.
            paras[10] = new OleDbParameter("@GCID", gc.ID);
			result = Db.ExecuteNonQuery( SQL,CommandType.Text,paras ).ToString()=="1";
			return result;
		}
		
		#endregion
		#endregion
	}
}
