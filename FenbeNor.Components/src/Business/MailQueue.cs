/*
 * Represents one queued e-mail and moves it to and from Provider, with no caching involved. An
 * instance is filled either from a row given directly or from Provider.GetMailQueue(id). InitData
 * copies each column and turns the text bodyFormat column into a MailFormat through GetMailFormat.
 * GetBodyFormatStr does the reverse mapping so the format can be stored back as text.
 * GetMailQueues fetches a batch of queue rows, and the send count, last send time and success flag
 * are plain fields that a caller sets and saves with Update.
 */
using System;
using System.Web;
using System.Web.Mail;
using System.Data;
using System.Data.SqlClient;
using FenbeNor.Components;

/// <summary>
/// 邮件队列
/// </summary>
namespace FenbeNor.Components.Business
{
    /// <summary>
    /// 邮件队列
    /// 
    /// 【重要说明】
    /// Provider类 Component != Business
    /// Provider是数据层类，Component是组件类的最高父类，Business是业务类的最高父类
    /// 不要搞混了这些类。
    /// </summary>
    public class MailQueue : DbBaseClass
    {
        //申明变量
        private int mailID = 0;				//mailID
        private string fromAddress = string.Empty;		//fromAddress
        private string fromName = string.Empty;		//fromName
        private string toAddress = string.Empty;		//toAddress
        private string toName = string.Empty;		//ToName		
        private string subject = string.Empty;		//subject
        private string body = string.Empty;		//body
        /// <summary>
        /// New messages default to HTML, and joinTime and lastSendTime default to the moment of
        /// construction.
        /// </summary>
        private MailFormat bodyFormat = MailFormat.Html;	//bodyFormat
        private DateTime joinTime = DateTime.Now;	//joinTime
        private DateTime lastSendTime = DateTime.Now;	//lastSendTime
        private int sendCount = 0;			//sendCount
        private bool isSuccess = false;			//isSuccess


        #region == 构造函数 ==

        /// <summary>
        /// 构造函数
        /// </summary>
        public MailQueue()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">ID</param>
        public MailQueue(int id)
        {
            //赋值
            this.mailID = id;

            // The id is assigned first, but InitData overwrites it from the row. If Provider
            // returns null, the given id stays and haveError is set.
            this.InitData(Provider.GetMailQueue(id));
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dr">数据行对象</param>
        public MailQueue(DataRow dr)
        {
            // Lets a caller wrap each row from GetMailQueues without another database query.
            this.InitData(dr);
        }
        #endregion




        /// <summary>
        /// 根据DataRow对象初始化公共属性
        /// </summary>
        /// <param name="dr">DataRow对象</param>
        private void InitData(DataRow dr)
        {
            // A null row only sets haveError and leaves every field at its default.
            if (dr != null)
            {
                //初始化一个MailID
                this.mailID = Convert.ToInt32(dr["mailID"]);

                //初始化一个fromAddress
                this.fromAddress = dr["fromAddress"].ToString();

                //初始化一个fromName
                this.fromName = dr["fromName"].ToString();

                //初始化一个toAddress
                this.toAddress = dr["toAddress"].ToString();
                
				//初始化一个toName
				this.toName = dr["toName"].ToString();
				

                //初始化一个subject
                this.subject = dr["subject"].ToString();

                //初始化一个body
                this.body = dr["body"].ToString();

                //初始化一个BodyFormat
                this.bodyFormat = this.GetMailFormat(dr["bodyFormat"]);

                //初始化一个JoinTime
                this.joinTime = Convert.ToDateTime(dr["joinTime"]);

                //初始化一个lastSendTime
                this.lastSendTime = Convert.ToDateTime(dr["lastSendTime"]);

                //初始化一个SendCount
                this.sendCount = Convert.ToInt32(dr["sendCount"]);

                //初始化一个IsSuccess
                this.isSuccess = Convert.ToBoolean(dr["isSuccess"]);
            }
            else
            {
                //出现错误
                base.haveError = true;
            }
        }

        /// <summary>
        /// 得到邮件格式
        /// </summary>
        /// <returns>邮件格式</returns>
        private System.Web.Mail.MailFormat GetMailFormat(object o)
        {
            // The comparison ignores case and surrounding spaces, so " HTML " maps to Html. Any
            // other text, including "text" or the empty string a DBNull value gives, maps to Text.
            if (o.ToString().ToLower().Trim() == "html")
            {
                return MailFormat.Html;
            }
            else
            {
                return MailFormat.Text;
            }
        }

        /// <summary>
        /// 返回格式化的字符串
        /// </summary>
        /// <returns></returns>
        public string GetBodyFormatStr()
        {
            // This mirrors GetMailFormat: Text gives "text" and any other value gives "html", so
            // both formats survive a save and reload unchanged.
            if (this.BodyFormat == MailFormat.Text)
            {
                return "text";
            }
            else
            {
                return "html";
            }
        }

        /// <summary>
        /// 更新邮件队列中的一个邮件实体
        /// </summary>
        public void Update()
        {
            // No cache is involved; each write goes straight to Provider with this instance's
            // current field values.
            Provider.MailQueueUpdate(this);
        }

        /// <summary>
        /// 添加邮件
        /// </summary>
        public void Insert()
        {
            Provider.MailQueueInsert(this);
        }

        /// <summary>
        /// 删除邮件
        /// </summary>
        public void Delete()
        {
            // Deletion needs only ID.
            Provider.MailQueueDelete(this.ID);
        }

        /// <summary>
        /// 得到多行邮件记录
        /// </summary>
        /// <param name="count">行记录数</param>
        /// <returns>DataTable</returns>
        public DataTable GetMailQueues(int count)
        {
            // count is passed to Provider as the number of rows to fetch; the instance's own
            // fields are not used.
            return Provider.GetMailQueues(count);
        }

        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return this.mailID; }
            set { this.mailID = value; }
        }

        /// <summary>
        /// 发件人地址
        /// </summary>
        public string FromAddress
        {
            get { return this.fromAddress; }
            set { this.fromAddress = value; }
        }

        /// <summary>
        /// 发件人姓名
        /// </summary>
        public string FromName
        {
            get { return this.fromName; }
            set { this.fromName = value; }
        }

        /// <summary>
        /// 收件人地址
        /// </summary>
        public string ToAddress
        {
            get { return this.toAddress; }
            set { this.toAddress = value; }
        }

        /// <summary>
        /// 邮件主题
        /// </summary>
        public string Subject
        {
            get { return this.subject; }
            set { this.subject = value; }
        }

        /// <summary>
        /// 邮件内容
        /// </summary>
        public string Body
        {
            get { return this.body; }
            set { this.body = value; }
        }


        /// <summary>
        /// 收件人姓名
        /// </summary>
        public string ToName
        {
            get { return this.toName; }
            set { this.toName = value; }
        }

        /// <summary>
        /// 邮件采用的格式
        /// </summary>
        public System.Web.Mail.MailFormat BodyFormat
        {
            get { return this.bodyFormat; }
            set { this.bodyFormat = value; }
        }

        /// <summary>
        /// 进队时间
        /// </summary>
        public DateTime JoinTime
        {
            get { return this.joinTime; }
            set { this.joinTime = value; }
        }

        /// <summary>
        /// 最后加入发送的时间
        /// </summary>
        public DateTime LastSendTime
        {
            get { return this.lastSendTime; }
            set { this.lastSendTime = value; }
        }

        /// <summary>
        /// 发送的次数
        /// </summary>
        public int SendCount
        {
            // Nothing in this class increments SendCount or changes LastSendTime, so a sender sets
            // them before calling Update.
            get { return this.sendCount; }
            set { this.sendCount = value; }
        }

        /// <summary>
        /// 最后是否发送成功
        /// </summary>
        public bool IsSuccess
        {
            get { return this.isSuccess; }
            // IsSuccess is read back with Convert.ToBoolean, so the column must hold a value that
            // call accepts, such as a bit or "True".
            set { this.isSuccess = value; }
        }
    }
}
