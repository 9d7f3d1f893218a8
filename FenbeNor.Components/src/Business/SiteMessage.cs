/*
 * Represents one private message between two users and passes it to the data provider for storage.
 * An instance is filled through InitData, either from the provider by ID or from a DataRow or
 * DataRowView. The save and delete methods then hand the instance or its ID back to the inherited
 * Provider. Deletion is two-sided: each party sets its own flag, and the row is removed only once
 * the other side has already deleted it. The list and count methods use only their arguments, not
 * the instance's fields.
 */
using System;
using System.Data;

namespace FenbeNor.Components.Business
{
	/// <summary>
	/// 站内消息
	/// </summary>
	public class SiteMessage : DbBaseClass
	{
        private int messageID = 0;
        /// <summary>
        /// ParentID groups a message under a parent message; GetSiteMessage(int) fetches messages
        /// by this value.
        /// </summary>
        private int parentID = 0;
        private int senderUserID = 0;
        private int recipientUserID = 0;
        private string subject = "";
        private string content = "";
        /// <summary>
        /// Defaults to construction time, so a new message inserted without setting JoinTime is
        /// stamped with the moment the object was created.
        /// </summary>
        private DateTime joinTime = DateTime.Now;
        private bool isSenderDelete = false;
        private bool isRecipientDelete = false;
        private bool isRead = false;
        private bool isReply = false;

        public SiteMessage()
		{
		}
        /// <summary>
        /// 实例化站内消息
        /// </summary>
        /// <param name="_id">消息ID</param>
        public SiteMessage(int _id)
        {
            // Loads the row by ID and keeps it in the inherited dataRow field; a null row sets
            // haveError and leaves the default field values.
            this.dataRow = this.Provider.GetSiteMessage(_id);
            this.InitData(this.dataRow);
        }
        /// <summary>
        /// 实例化站内消息
        /// </summary>
        /// <param name="dr">站内消息DataRow(包括所有列)</param>
        public SiteMessage(DataRow dr)
        {
            this.InitData(dr);
        }
        /// <summary>
        /// 实例化站内消息
        /// </summary>
        /// <param name="drv">站内消息DataRowView(包括所有列)</param>
        public SiteMessage(DataRowView drv)
        {
            this.InitData(drv);
        }
        private void InitData(DataRow dr)
        {
            if (dr != null)
            {
                // Fields are assigned directly, bypassing the Subject and Content setters, so
                // stored text is kept as read and is not passed through Sit.GetFilterSql again.
                this.messageID = Convert.ToInt32(dr["MessageID"]);
                this.parentID = Convert.ToInt32(dr["ParentID"]);
                this.senderUserID = Convert.ToInt32(dr["SenderUserID"]);
                this.recipientUserID = Convert.ToInt32(dr["RecipientUserID"]);
                this.subject = dr["Subject"].ToString();
                this.content = dr["Content"].ToString();
                // Every column must be present and non-null: Convert.ToDateTime, Convert.ToInt32
                // and Convert.ToBoolean throw on DBNull, and an unknown column name throws from
                // the indexer.
                this.joinTime = Convert.ToDateTime(dr["JoinTime"]);
                this.isSenderDelete = Convert.ToBoolean(dr["IsSenderDelete"]);
                this.isRecipientDelete = Convert.ToBoolean(dr["IsRecipientDelete"]);
                this.isRead = Convert.ToBoolean(dr["IsRead"]);
                this.isReply = Convert.ToBoolean(dr["IsReply"]);
            }
            else
            {
                this.haveError = true;
            }
        }
        private void InitData(DataRowView drv)
        {
            // A null view leaves every field at its default and, unlike the DataRow overload, does
            // not set haveError.
            if (drv != null)
            {
                this.messageID = Convert.ToInt32(drv["MessageID"]);
                this.parentID = Convert.ToInt32(drv["ParentID"]);
                this.senderUserID = Convert.ToInt32(drv["SenderUserID"]);
                this.recipientUserID = Convert.ToInt32(drv["RecipientUserID"]);
                this.subject = drv["Subject"].ToString();
                this.content = drv["Content"].ToString();
                this.joinTime = Convert.ToDateTime(drv["JoinTime"]);
                this.isSenderDelete = Convert.ToBoolean(drv["IsSenderDelete"]);
                this.isRecipientDelete = Convert.ToBoolean(drv["IsRecipientDelete"]);
                this.isRead = Convert.ToBoolean(drv["IsRead"]);
                this.isReply = Convert.ToBoolean(drv["IsReply"]);
            }
        }
        /// <summary>
        /// 插入站内消息
        /// </summary>
        public bool Insert()
        {
            return this.Provider.SiteMessageInsert(this);
        }
        /// <summary>
        /// 更新站内消息
        /// </summary>
        public bool Update()
        {
            return this.Provider.SiteMessageUpdate(this);
        }
        /// <summary>
        /// 发送者删除,接收者也已删除时彻底删除
        /// </summary>
        public bool SenderDelete()
        {
            // If the recipient has already deleted the message, the row is removed outright.
            // Otherwise only the sender flag is set and saved, e.g. a message with
            // isRecipientDelete false becomes isSenderDelete true and stays in storage.
            if (this.isRecipientDelete)
                return this.Provider.SiteMessageDelete(this.messageID);
            this.isSenderDelete = true;
            return this.Update();
        }
        /// <summary>
        /// 接收者删除,发送者也已删除时彻底删除
        /// </summary>
        public bool RecipientDelete()
        {
            // Mirrors SenderDelete, reading the sender flag through its property, which returns
            // the same field.
            if (this.IsSenderDelete)
                return this.Provider.SiteMessageDelete(this.messageID);
            this.isRecipientDelete = true;
            return this.Update();
        }
        /// <summary>
        /// 取得指定父消息下的站内消息
        /// </summary>
        public DataTable GetSiteMessage(int _parentID)
        {
            return this.Provider.GetSiteMessages(_parentID);
        }
        /// <summary>
        /// 取得指定用户收到的站内消息
        /// </summary>
        public DataTable GetUserRecivedSiteMessage(int _userID)
        {
            // Shorthand for the three-argument overload with both filters off, returning all
            // received messages.
            return this.Provider.GetUserRecivedSiteMessage(_userID, false, false);
        }
        /// <summary>
        /// 取得指定用户收到的站内消息
        /// </summary>
        /// <param name="_userID">用户ID</param>
        /// <param name="isOnlyNew">是只读取未读消息</param>
        /// <param name="isOnlyNoreply">是只读取未答复消息</param>
        public DataTable GetUserRecivedSiteMessage(int _userID, bool isOnlyNew, bool isOnlyNoreply)
        {
            return this.Provider.GetUserRecivedSiteMessage(_userID, isOnlyNew, isOnlyNoreply);
        }
        /// <summary>
        /// 取得自已发送的站内消息
        /// </summary>
        public DataTable GetUserSendedSiteMessage(int _userID)
        {
            return this.Provider.GetUserSendedSiteMessage(_userID);
        }
        /// <summary>
        /// 计算指定用户未读的站内消息数
        /// </summary>
        public int GetUserNewMessageCount(int _userID)
        {
            return this.Provider.GetUserNewMessage(_userID);
        }
        public int ID
        {
            get { return messageID; }
            set { messageID = value; }
        }
        public int ParentID
        {
            get { return parentID; }
            set { parentID = value; }
        }
        public int SenderUserID
        {
            get { return senderUserID; }
            set { senderUserID = value; }
        }
        public int RecipientUserID
        {
            get { return recipientUserID; }
            set { recipientUserID = value; }
        }
        public string Subject
        {
            get { return subject; }
            // Only assignments through this property are filtered with Sit.GetFilterSql; the same
            // holds for Content below.
            set { subject = Sit.GetFilterSql(value); }
        }
        public string Content
        {
            get { return content; }
            set { content = Sit.GetFilterSql(value); }
        }
        public DateTime JoinTime
        {
            get { return joinTime; }
            set { joinTime = value; }
        }
        public bool IsSenderDelete
        {
            get { return isSenderDelete; }
            set { isSenderDelete = value; }
        }
        public bool IsRecipientDelete
        {
            get { return isRecipientDelete; }
            set { isRecipientDelete = value; }
        }
        public bool IsRead
        {
            get { return isRead; }
            set { isRead = value; }
        }
        public bool IsReply
        {
            get { return isReply; }
            set { isReply = value; }
        }
	}
}
