/*
 * Stores and reads coupons held by users, sales promotions and their reward rows, site messages
 * between users and customer-service IM contacts, all through the lazily created Db object for the
 * shop data source. Most reads build SQL by concatenating integer IDs, or ID lists cleaned by
 * SafeIdList. Inserts and updates of promotions, messages and IM contacts pass OleDb parameters
 * instead. Each method writes its query into the shared sql field, and its result into the shared
 * dataTable or dataRow field, before returning it, so one instance carries one query at a time.
 * Most deletes and the promotion writes report success only when exactly one row was affected,
 * while the message and IM inserts and updates and the IM delete return true regardless.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web;
using System.Collections.Generic;

using FenbeNor.Components.Business;

namespace FenbeNor.Components.DBProvider
{
	/// <summary>
	/// 主数据访问类
	/// </summary>
	public partial class DataProvider : IDataProvider
	{
		/// <summary>
		/// Query methods replace dataTable with each call's result rather than filling it, so a
		/// table returned earlier is not changed by later calls.
		/// </summary>
		protected DataSet dataSet = new DataSet();

		protected DataTable dataTable = new DataTable();

		protected bool haveError = false;

		private readonly string dataConfig = "dataConfig";

		private readonly string dataLog = "dataLog";

		private readonly string dataConsignee = "dataConsignee";

		private readonly string dataClass = "dataClass";

		private string where = " 1 = 1 ";

		private string str = "";

		#region GiftCertificate优惠券相关操作

		/// <summary>
		/// 删除优惠券
		/// </summary>
		public bool GiftCertificateDelete( int id )
		{
			bool isSucceed = false;
			sql = "delete * from CYVORIA_GiftCertificate where gcid = " + id;
			int i = Db.ExecuteNonQuery( sql );
			db.ExecuteNonQuery( sql );
			// Success depends on the row count from the Db call; a gcid that matches nothing gives
			// false.
			if( i == 1 )
				isSucceed = true;

			return isSucceed;
		}
		/// <summary>
		/// 用户相应优惠券数量-1
		/// </summary>
		public bool GCRemoveUser( int gcid , int userID )
		{
			bool isSucceed = false;
			// The gcCount > 0 condition keeps the count from going below zero. Example: a count of
			// 1 becomes 0 and returns true; a second call changes no row and returns false, as
			// does a user who holds no such coupon.
			sql = "update CYVORIA_GCUser set gcCount = gcCount - 1 where gcCount > 0 and gcid = "+gcid +" and UserID=" + userID;
			int i = Db.ExecuteNonQuery( sql );
			if( i == 1 )
				isSucceed = true;
			return isSucceed;
		}
		/// <summary>
		/// 用户获得优惠券
		/// </summary>
		public bool GCAddUser( int gcid , int userID , bool actication )
		{
			bool isSucceed = false;
			sql = "select * from CYVORIA_GCUser where GCID="+gcid +" and UserID=" + userID;
			dataTable = Db.ExecuteDataTable( sql );

			// A null table is taken to mean the user has no row for this coupon, so a row with
			// count 1 is created and true is returned.
			if( dataTable == null )//添加优惠券到指定用户所有
			{
				sql = "insert into CYVORIA_GCUser(GCID,UserID,gcCount) values( " + gcid + "," + userID +",1)";
				Db.ExecuteNonQuery(sql);
				isSucceed = true;
			}
			else
			{
				// An existing row is incremented only when actication is false; when it is true
				// nothing changes. Either way this branch returns false, so true means a new row
				// was inserted.
				if( !actication )
				{
					sql = "update CYVORIA_GCUser set gcCount = gcCount + 1 where gcid = " + gcid + " and UserID=" + userID ;
					Db.ExecuteNonQuery(sql);
				}
			}

			return isSucceed;
		}
		/// <summary>
		/// 获得用户所有优惠券
		/// </summary>
		public DataTable GetUserGiftCertificate( int userID )
		{
			// Rows whose count has fallen to zero are kept in CYVORIA_GCUser but are not listed here.
			sql = "select gc.*,gcCount from CYVORIA_GiftCertificate as gc inner join CYVORIA_GCUser as gcu on gc.GCID = gcu.GCID where gcCount > 0 and UserID=" + userID;
			dataTable = Db.ExecuteDataTable( sql );

			return dataTable;
		}
		#endregion

		#region SalesPromotion促销活动

		/// <summary>
		/// 获得所有SalesPromotion
		/// </summary>
		/// <returns> DataTable </returns>
		public DataTable GetSalesPromotions()  
		{
			sql = "select * from CYVORIA_SalesPromotion ";
			dataTable = Db.ExecuteDataTable( sql );
			return dataTable;
		}

		/// <summary>
		/// 根据id获得单个促销活动信息
		/// </summary>
		/// <param name="id">促销活动ID</param> 
		/// <returns> DataRow</returns>
		public DataRow GetSalesPromotion(int id)
		{
			sql = "select * from CYVORIA_SalesPromotion where SPID = " + id;
			dataRow = Db.ExecuteDataRow( sql );
			return dataRow;
		}

        /// <summary>
        /// 添加SalesPromotion(促销活动)
        /// </summary>
        /// <param name="sp">SalesPromotion对象</param> 
        /// <returns> bool </returns>
        public bool SalesPromotionInsert(FenbeNor.Components.Business.SalesPromotion sp)
        {

            bool retVal = false;
            // OleDb binds parameters by position, so the array below must follow the placeholder
            // order in this statement. Start and end times are sent as text from ToString.
            const string sqlQuery = "Insert Into CYVORIA_SalesPromotion([SPName],[SPType],[StartTime],[EndTime],[Enabled],[Explain],[IsAllGoods]) values(@SPName,@SPType,@StartTime,@EndTime,@Enabled,@Explain,@IsAllGoods)";
            OleDbParameter[] parms = 
			{
                new OleDbParameter("@SPName",sp.Name),
                new OleDbParameter("@SPType",sp.SPType),
                new OleDbParameter("@StartTime",sp.StartTime.ToString()),
                new OleDbParameter("@EndTime",sp.EndTime.ToString()),
                new OleDbParameter("@Enabled",sp.Enabled),
                new OleDbParameter("@Explain",sp.Explain),
                new OleDbParameter("@IsAllGoods",sp.IsAllGoods)
            };
            // True only when exactly one row was inserted.
            retVal = (Db.ExecuteNonQuery(sqlQuery, CommandType.Text, parms) == 1);
            return retVal;
        }

        /// <summary>
        /// 修改SalesPromotion(促销活动)
        /// </summary>
        /// <param name="sp">SalesPromotion对象</param> 
        /// <returns> bool </returns>
        public bool SalesPromotionUpdate(FenbeNor.Components.Business.SalesPromotion sp)
        {
            bool retVal = false;
            const string sqlQuery = "Update CYVORIA_SalesPromotion Set [SPName] = @SPName, [SPType] = @SPType, [StartTime] = @StartTime, [EndTime] = @EndTime, [Enabled] = @Enabled, [Explain] = @Explain, [IsAllGoods] = @IsAllGoods  Where [SPID] = @SPID ";
            // @SPID comes last to match its place in the Where clause; an ID that matches no row
            // updates nothing and gives false.
            OleDbParameter[] parms = 
			{
				new OleDbParameter("@SPName",sp.Name),
				new OleDbParameter("@SPType",sp.SPType),
                new OleDbParameter("@StartTime",sp.StartTime.ToString()),
				new OleDbParameter("@EndTime",sp.EndTime.ToString()),
				new OleDbParameter("@Enabled",sp.Enabled),
				new OleDbParameter("@Explain",sp.Explain),
				new OleDbParameter("@IsAllGoods",sp.IsAllGoods),
				new OleDbParameter("@SPID",sp.ID)
			};
            retVal = (Db.ExecuteNonQuery(sqlQuery, CommandType.Text, parms) == 1);
            return retVal;
        }

		/// <summary>
		/// 删除SalesPromotion
		/// </summary>
		public bool SalesPromotionDelete( int id )
		{
			bool isSucceed = false;
			sql = "delete * from CYVORIA_SalesPromotion where SPID = " + id;
			int i = Db.ExecuteNonQuery( sql );
			if( i == 1 )
				isSucceed = true;

			return isSucceed;
		}

		/// <summary>
		/// 默认启用的所有可用促销方案
		/// </summary>
		/// <returns> 促销方案Spid </returns>
		public int GetSalesPromotionCountByEnabledAndIsAllGoods()
		{
			int id = 0;
			sql = "select * from CYVORIA_SalesPromotion where Enabled = true and IsAllGoods = true";
			dataRow = Db.ExecuteDataRow( sql );
			// When several promotions are both enabled and for all goods, the ID comes from the
			// single row ExecuteDataRow returns; 0 means none was found.
			if( dataRow != null )
			{
				id = Convert.ToInt32( dataRow["SPID"] );
			}
			return id;
		}

		#endregion 

		#region SalesPromotionResult

		/// <summary>
		/// 获得实际活动结果
		/// </summary>
		/// <param name="SPType">: 优惠类型 (1商品，2赠送优惠券,3.积分)</param>
		/// <param name="spID">:促销活动ID</param>
		/// <returns>DataTable</returns>
		public DataTable GetSalesPromotionResultsBySPID( int SPType, int spID )
		{
			// Re holds a goods ID for type 1 and a gift certificate ID for type 2, which decides
			// the join; type 3 rows are read without a join. Only 1, 2 and 3 build a new query;
			// any other value leaves the sql field as the previous call set it.
			switch ( SPType )
			{
				case 1:
					sql = "select spr.*,GoodsID,GoodsNumber,GoodsName,GoodsUnit from CYVORIA_SalesPromotionResult as spr inner join CYVORIA_Goods as g on spr.Re = g.GoodsID where spr.SPID = " + spID + " order by ID desc";
					break;
				case 2:
					// spr.ID is returned a second time under the name sprid.
					sql = "select spr.ID as sprid, spr.*, GCNumber,GCName from CYVORIA_SalesPromotionResult as spr inner join CYVORIA_GiftCertificate as gc on spr.Re = gc.GCID where spr.SPID = " + spID + " order by ID desc";
					break;
				case 3:
					sql = "select * from CYVORIA_SalesPromotionResult where SPID = " + spID + " order by ID desc";
					break;
			}
			dataTable = Db.ExecuteDataTable( sql );
			return dataTable;
		}

		/// <summary>
		/// 获得实际活动结果
		/// </summary>
		/// <param name="spIDs">:促销活动ID字符串 用','分割</param>
		/// <param name="spType">: 促销类型</param>
		/// <returns>DataTable</returns>
		public DataTable GetSalesPromotionResultsBySPIDs( string spIDs, int spType ) 
		{
			switch ( spType )
			{
				case 1:
					// List queries order by MinConsumeMoney descending, largest threshold first,
					// unlike the single-promotion query, which orders by ID.
					sql = "select spr.*,GoodsID,GoodsNumber,GoodsName,GoodsUnit from CYVORIA_SalesPromotionResult as spr inner join CYVORIA_Goods as g on spr.Re = g.GoodsID where spr.SPID in (" + SafeIdList( spIDs ) + ") order by MinConsumeMoney desc";
					break;
				case 2:
					sql = "select spr.ID as sprid, spr.*, GCNumber,GCName from CYVORIA_SalesPromotionResult as spr inner join CYVORIA_GiftCertificate as gc on spr.Re = gc.GCID where spr.SPID in (" + SafeIdList( spIDs ) + ") order by spr.MinConsumeMoney desc";
					break;
				case 3:
					sql = "select * from CYVORIA_SalesPromotionResult where SPID in (" + SafeIdList( spIDs ) + ") order by MinConsumeMoney desc";
					break;
			}
			dataTable = Db.ExecuteDataTable( sql );
			return dataTable;
		}

		/// <summary>
		/// 获得实际活动结果
		/// </summary>
		/// <param name="sprIDs">:活动结果ID字符串 用','分割</param>
		/// <param name="spType">: 优惠类型 (1商品，2赠送优惠券,3.积分)</param>
		/// <returns>DataTable</returns>
		public DataTable GetSalesPromotionResultsBySPRIDs( string sprIDs, int spType )
		{
			switch( spType )
			{
				case 1:
					sql ="select spr.*,GoodsID,GoodsNumber,GoodsName,GoodsUnit from CYVORIA_SalesPromotionResult as spr inner join CYVORIA_Goods as g on spr.Re = g.GoodsID where spr.ID in ("+ SafeIdList( sprIDs ) +") order by MinConsumeMoney desc";
					break;
				case 2:
					sql = "select spr.ID as sprid, spr.*, GCNumber,GCName from CYVORIA_SalesPromotionResult as spr inner join CYVORIA_GiftCertificate as gc on spr.Re = gc.GCID where spr.ID in (" + SafeIdList( sprIDs ) + ") order by spr.MinConsumeMoney desc";
					break;
				case 3:
					sql = "select * from CYVORIA_SalesPromotionResult where ID in ("+ SafeIdList( sprIDs ) +") order by MinConsumeMoney desc";
					break;
			}
			dataTable = Db.ExecuteDataTable( sql );
			return dataTable;

		}

		/// <summary>
		/// 将以','分割的ID字符串整理为只含整数的列表
		/// </summary>
		private static string SafeIdList( string ids )
		{
			// Only parts that parse as int are kept, rewritten in plain form: " 3, x,007" gives
			// "3,7". Null, or a string with no valid part, gives an empty string, so the IN list
			// in the caller's query is empty.
			List<string> list = new List<string>();
			if( ids != null )
			{
				foreach( string part in ids.Split( ',' ) )
				{
					int value;
					if( int.TryParse( part.Trim(), out value ) )
						list.Add( value.ToString() );
				}
			}
			return string.Join( ",", list.ToArray() );
		}

		/// <summary>
		/// 获得单个SalesPromotionResult，只能获得优惠券SalesPromotionResult或积分SalesPromotionResult
		/// </summary>
		/// <param name="sprID">: 活动结果ID</param>
		/// <returns>DataRow</returns>
		public DataRow GetSalesPromotionResult( int sprID )
		{
			// Reads the row without any join, so goods or coupon names are not included.
			sql = "select * from CYVORIA_SalesPromotionResult where ID = " + sprID;
			dataRow = Db.ExecuteDataRow( sql );
			return dataRow;
		}
		/// <summary>
		/// 获得单个SalesPromotionResult,在购物车中获得当前商品的推广结果
		/// </summary>
		/// <param name="spid">促销活动ID</param>
		/// <param name="promotionResult">活动参数</param>
		/// <returns>DataRow</returns>
		public DataRow GetSalesPromotionResult( int spid, int promotionResult )
		{
			// Matches promotion and Re together, for example promotion 5 with goods 12 when Re
			// holds goods IDs; if several rows match, the one ExecuteDataRow returns is used.
			sql = "select * from CYVORIA_SalesPromotionResult where SPID = " +spid + " and Re=" + promotionResult;
			dataRow = Db.ExecuteDataRow( sql );
			return dataRow;
		}

        /// <summary>
        /// 添加SalesPromotionResult(促销活动结果)
        /// </summary>
        /// <param name="spr">SalesPromotionResult对象</param> 
        /// <returns> bool </returns>
        public bool SalesPromotionResultInsert(FenbeNor.Components.Business.SalesPromotionResult spr)
        {
            bool retVal = false;
            const string sqlQuery = "Insert Into CYVORIA_SalesPromotionResult([SPID],[Re],[MinConsumeMoney],[AppendGoodsMoney],[PresentMode]) values(@SPID,@Re,@MinConsumeMoney,@AppendGoodsMoney,@PresentMode)";
            // Parameter order must follow the placeholders, since OleDb binds by position.
            OleDbParameter[] parms = 
			{
                new OleDbParameter("@SPID",spr.SPID),
                new OleDbParameter("@Re",spr.Result),
                new OleDbParameter("@MinConsumeMoney",spr.MinConsumeMoney),
                new OleDbParameter("@AppendGoodsMoney",spr.AppendGoodsMoney),
                new OleDbParameter("@PresentMode",spr.PresentMode)
            };
            // True only when exactly one row was inserted.
            retVal = (Db.ExecuteNonQuery(sqlQuery, CommandType.Text, parms) == 1);
            return retVal;
        }

        /// <summary>
        /// 修改SalesPromotionResult(促销活动结果)
        /// </summary>
        /// <param name="spr">SalesPromotionResult对象</param> 
        /// <returns> bool </returns>
        public bool SalesPromotionResultUpdate(FenbeNor.Components.Business.SalesPromotionResult spr)
        {
            bool retVal = false;
            const string sqlQuery = "Update CYVORIA_SalesPromotionResult Set [SPID] = @SPID, [Re] = @Re, [MinConsumeMoney] = @MinConsumeMoney, [AppendGoodsMoney] = @AppendGoodsMoney, [PresentMode] = @PresentMode  Where [ID] = @ID ";
            // @ID comes last to match the Where clause; an ID that matches nothing updates no row
            // and gives false.
            OleDbParameter[] parms = 
			{
				new OleDbParameter("@SPID",spr.SPID),
				new OleDbParameter("@Re",spr.Result),
				new OleDbParameter("@MinConsumeMoney",spr.MinConsumeMoney),
				new OleDbParameter("@AppendGoodsMoney",spr.AppendGoodsMoney),
				new OleDbParameter("@PresentMode",spr.PresentMode),
				new OleDbParameter("@ID",spr.ID)
			};
            retVal = (Db.ExecuteNonQuery(sqlQuery, CommandType.Text, parms) == 1);
            return retVal;
        }

		/// <summary>
		/// 删除SalesPromotionResult
		/// </summary>
		public bool SalesPromotionResultDelete( int id )
		{
			bool isSucceed = false;
			sql = "delete * from CYVORIA_SalesPromotionResult where ID = " + id;
			int i = Db.ExecuteNonQuery( sql );
			if( i == 1 )
				isSucceed = true;

			return isSucceed;
		}

		#endregion SalesPromotionResult

		#region SiteMessage 短信

		/// <summary>
		/// 添加短信
		/// </summary>
		public bool SiteMessageInsert( SiteMessage sm ) 
		{
			sql = "Insert Into CYVORIA_SiteMessage(ParentID,SenderUserID,RecipientUserID,Subject,Content,JoinTime,IsSenderDelete,IsRecipientDelete,IsRead,IsReply) \r\n\t\t\t\t\t" + 
					"values(@ParentID,@SenderUserID,@RecipientUserID,@Subject,@Content,@JoinTime,@IsSenderDelete,@IsRecipientDelete,@IsRead,@IsReply)";
			// Parameters must stay in the column order above. JoinTime is sent as text. The
			// affected row count is not checked, so the method returns true.
			IDataParameter[] parms = 
			{
				new OleDbParameter("@ParentID",sm.ParentID),
				new OleDbParameter("@SenderUserID",sm.SenderUserID),
				new OleDbParameter("@RecipientUserID",sm.RecipientUserID),
				new OleDbParameter("@Subject",sm.Subject),
				new OleDbParameter("@Content",sm.Content),
				new OleDbParameter("@JoinTime",sm.JoinTime.ToString()),
				new OleDbParameter("@IsSenderDelete",sm.IsSenderDelete),
				new OleDbParameter("@IsRecipientDelete",sm.IsRecipientDelete),
				new OleDbParameter("@IsRead",sm.IsRead),
				new OleDbParameter("@IsReply",sm.IsReply)
			};

			Db.ExecuteNonQuery( sql,CommandType.Text,parms );
			return true;
		}

		/// <summary>
		/// 修改短信
		/// </summary>
		public bool SiteMessageUpdate( SiteMessage sm ) 
		{
			// Only the four state flags change; sender, recipient, subject and content keep their
			// inserted values.
			sql = "update CYVORIA_SiteMessage set IsSenderDelete = @IsSenderDelete,IsRecipientDelete = @IsRecipientDelete,IsRead = @IsRead,IsReply = @IsReply where MessageID = @MessageID";
			IDataParameter[] parms = 
			{
				new OleDbParameter("@IsSenderDelete",sm.IsSenderDelete),
				new OleDbParameter("@IsRecipientDelete",sm.IsRecipientDelete),
				new OleDbParameter("@IsRead",sm.IsRead),
				new OleDbParameter("@IsReply",sm.IsReply),
				new OleDbParameter("@MessageID",sm.ID)
			};

			Db.ExecuteNonQuery( sql,CommandType.Text,parms );
			return true;
		}

		/// <summary>
		/// 删除短信
		/// </summary>
		public bool SiteMessageDelete( int messageID ) 
		{
			bool isSucceed = false;
			// Removes the row outright, unlike the IsSenderDelete and IsRecipientDelete flags,
			// which hide a message from one side only.
			sql = "delete from CYVORIA_SiteMessage where messageID = " + messageID;
			int i = Db.ExecuteNonQuery( sql );
			if( i == 1 )
				isSucceed = true;

			return isSucceed;
		}

		/// <summary>
		/// 用户未读消息数量
		/// </summary>
		public int GetUserNewMessage( int uID ) 
		{
			// Counts messages the recipient has neither read nor deleted.
			sql = "Select Count(*) From CYVORIA_SiteMessage Where IsRecipientDelete = false and IsRead = false and RecipientUserID = " + uID;
			return Convert.ToInt32( Db.ExecuteScalar( sql ) );
		}

		/// <summary>
		/// 获取概要消息
		/// </summary>
		public DataRow GetSiteMessage( int messageID ) 
		{
			sql = "select * from CYVORIA_SiteMessage where MessageID = "+messageID;
			dataRow = Db.ExecuteDataRow(sql);
			return dataRow;
		}

		/// <summary>
		/// 获取一个会话的消息列表
		/// </summary>
		public DataTable GetSiteMessages( int parentID ) 
		{
			// ParentID groups the messages of one conversation; they are listed newest first.
			sql = "select * from CYVORIA_SiteMessage where ParentID = " + parentID+" order by JoinTime desc";
			dataTable = Db.ExecuteDataTable( sql );
			return dataTable;
		}

		/// <summary>
		/// 用户的接收消息列表
		/// </summary>
		public DataTable GetUserRecivedSiteMessage( int uID, bool isOnlyNew, bool isOnlyNoreply ) 
		{
			sql = "select * from CYVORIA_SiteMessage where IsRecipientDelete = false and RecipientUserID = " + uID;
			// Optional filters are appended before the ORDER BY, which must stay at the end.
			if( isOnlyNew )
				sql += " and IsRead = false";
			if( isOnlyNoreply )
				sql += " and IsReply = false";
			sql += " order by JoinTime desc";
			dataTable = Db.ExecuteDataTable( sql );
			return dataTable;
		}

		/// <summary>
		/// 用户的发送消息列表
		/// </summary>
		public DataTable GetUserSendedSiteMessage( int uID ) 
		{
			// Messages the sender has flagged as deleted are left out.
			sql = " select * from CYVORIA_SiteMessage where IsSenderDelete = false and SenderUserID = " + uID + " order by JoinTime desc";
			dataTable = Db.ExecuteDataTable( sql );
			return dataTable;
		}
		#endregion

		#region CustomerServiceIM 客服IM(QQ / MSN)

		/// <summary>
		/// 增加客服
		/// </summary>
		/// <param name="csIM">客服实体</param>
		public bool CustomerServiceIMInsert( CustomerServiceIM csIM ) 
		{
			sql = "insert into CYVORIA_CustomerServiceIM(IMNumber,IMName,ImageTip,IMType,ShowMode,IsShow)\r\n\t\t\t\t\t" +
					"values(@IMNumber,@IMName,@ImageTip,@IMType,@ShowMode,@IsShow)";
			// Positional binding means this array must keep the placeholder order of the statement
			// above.
			IDataParameter[] parms = 
			{
				new OleDbParameter("@IMNumber",csIM.IMNumber),
				new OleDbParameter("@IMName",csIM.IMName),
				new OleDbParameter("@IamgeTip",csIM.ImageTip),
				new OleDbParameter("@IMType",csIM.IMType),
				new OleDbParameter("@ShowMode",csIM.ShowMode),
				new OleDbParameter("@IsShow",csIM.IsShow) 
			};
			Db.ExecuteNonQuery( sql, CommandType.Text, parms );
			return true;
		}

		/// <summary>
		/// 更改客服信息
		/// </summary>
		/// <param name="csIM">客服实体</param>
		public bool CustomerServiceIMUpdate( CustomerServiceIM csIM ) 
		{
			sql = "update CYVORIA_CustomerServiceIM set IMNumber = @IMNumber,IMName = @IMName,ImageTip = @ImageTip\r\n\t\t\t\t\t" +
					",IMType = @IMType,ShowMode = @ShowMode,IsShow = @IsShow where ID = @ID";
			// @ID comes last to match its place in the Where clause.
			IDataParameter[] parms = 
			{
				new OleDbParameter("@IMNumber",csIM.IMNumber),
				new OleDbParameter("@IMName",csIM.IMName),
				new OleDbParameter("@IamgeTip",csIM.ImageTip),
				new OleDbParameter("@IMType",csIM.IMType),
				new OleDbParameter("@ShowMode",csIM.ShowMode),
				new OleDbParameter("@IsShow",csIM.IsShow),
				new OleDbParameter("@ID",csIM.ID)
			};
			Db.ExecuteNonQuery( sql,CommandType.Text,parms );
			return true;
		}

		/// <summary>
		/// 删除客服
		/// </summary>
		/// <param name="id">客服ID</param>
		public bool CustomerServiceIMDelete( int id ) 
		{
			sql = "delete from CYVORIA_CustomerServiceIM where ID = "+id;
			Db.ExecuteNonQuery(sql);
			// True is returned even when no row had this ID.
			return true;
		}

		/// <summary>
		/// 获取单个客服
		/// </summary>
		/// <param name="id">客服ID</param>
		public DataRow GetCSIM( int id ) 
		{
			sql = "select * from CYVORIA_CustomerServiceIM where ID = " + id;
			dataRow = Db.ExecuteDataRow(sql);
			return dataRow;
		}

		/// <summary>
		/// 取得所有客服
		/// </summary>
		/// <param name="isShow">是否显示</param>
		public DataTable GetAllCSIM( bool isShow ) 
		{
			sql = "select * from CYVORIA_CustomerServiceIM";
			// With isShow false, every contact is returned, hidden ones included.
			if( isShow )
				sql += " where IsShow = true";
			dataTable = Db.ExecuteDataTable( sql );
			return dataTable;
		}

		#endregion

		/// <summary>
		/// 数据库访问层对象
		/// </summary>
		public DbObject Db
		{
			get
			{
				// The object is created on first use from the shop data source and reused
				// afterwards. The setter lets a caller supply a different object, which later
				// reads then return.
				if( db == null )
					db = Sit.GetDataAccess(DataSourcePath.ShopData);

				return db;
			}
			set 
			{
				db = value;
			}
		}

		/// <summary>
		/// 是否有错误
		/// </summary>
		public bool HaveError 
		{
			get { return haveError; }
		}

		/// <summary>
		/// 打开数据库
		/// </summary>
		public bool Open() 
		{
			// Open and Close go through Db, so calling either one first creates the access object
			// if needed.
			return Db.Open();
		}

		/// <summary>
		/// 关闭数据库
		/// </summary>
		public bool Close() 
		{
			return Db.Close();
		}
	}
}
