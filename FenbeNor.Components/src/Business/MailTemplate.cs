/*
 * Holds mail template records and gives keyed access to their content. GetTemplates returns the
 * full template table from Cache under "AllMailTemplate". When that entry is absent it loads the
 * table from Provider, caching an empty table if the provider gives null. On first use per
 * instance, the indexer builds a Hashtable from that table mapping each template ID to a
 * MailTemplate made from its row. Register and OrderForCustomer read and write the Content of the
 * templates with IDs 1 and 2, and a write saves through Update, which also drops the cached table.
 */
using System;
using System.Web;
using System.Web.Mail;
using System.Data;
using System.Data.SqlClient;
using FenbeNor.Components;
using FenbeNor.Components.Utility;
using System.Collections;

/// <summary>
/// 邮件模板类
/// </summary>
namespace FenbeNor.Components.Business
{
    /// <summary>
    /// 邮件模板类
    /// 
    /// 【重要说明】
    /// Provider类 Component != Business
    /// Provider是数据层类，Component是组件类的最高父类，Business是业务类的最高父类
    /// 不要搞混了这些类。
    /// </summary>
    public class MailTemplate : DbBaseClass
    {
        /// <summary>
        /// Map from template ID to MailTemplate, built lazily by InitTemplate on the first indexer
        /// access and never reset. An instance that has built it does not see later changes to the
        /// cached table.
        /// </summary>
        private Hashtable templates;
        private int mTID = 0;             //mTID
        private string name = string.Empty;             //Name
        private string content = string.Empty;             //Content
        private string backup = string.Empty;             //Backup
        private string defaultContent = string.Empty;     //Default Content
        private string explan = string.Empty;             //Explan

        #region == 构造函数 ==

        /// <summary>
        /// 构造函数
        /// </summary>
        public MailTemplate()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">ID</param>
        public MailTemplate(int id)
        {
            //赋值
            this.mTID = id;
            DataRow row = null;
            // Scans the whole cached table; if several rows share an mtID the last one wins. With
            // no match, row stays null and InitData sets haveError.
            foreach (DataRow r in this.GetTemplates().Rows)
                if (Convert.ToInt32(r["mtID"]) == id) row = r;
            this.InitData(row);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dr">数据行对象</param>
        public MailTemplate(DataRow dr)
        {
            // Used by InitTemplate to wrap each cached row without another lookup.
            this.InitData(dr);
        }
        #endregion

        /// <summary>
        /// 根据DataRow对象初始化公共属性
        /// </summary>
        /// <param name="dr">DataRow对象</param>
        private void InitData(DataRow dr)
        {
            // A null row leaves every field at its default and only sets haveError.
            if (dr != null)
            {
                //初始化一个ID
                this.ID = Convert.ToInt32(dr["mtID"]);

                //初始化一个Name
                this.name = dr["name"].ToString();
                
				//初始化一个Content
				this.content = dr["content"].ToString();
				
				//初始化一个  Default Content
				this.DefaultContent = dr["DefaultContent"].ToString();
				
				//初始化一个 Backup
				this.backup = dr["backup"].ToString();

                //初始化一个 Explan
				this.explan = dr["explan"].ToString();
            }
            else
            {
                //出现错误
                base.haveError = true;
            }
        }

        /// <summary>
        /// 更新一个邮件模板实体
        /// </summary>
        public void Update()
        {
            Provider.MailTemplateUpdate(this);
            // Removing the cached table after the write makes the next GetTemplates call reload it
            // from Provider.
            Cache.RemoveCache(cacheNames[0]);
        }

        /// <summary>
        /// 添加一个邮件模板实体
        /// </summary>
        public void Insert()
        {
            Provider.MailTemplateInsert(this);
        }

        /// <summary>
        /// 删除一个邮件模板实体
        /// </summary>
        public void Delete()
        {
            Provider.MailTemplateDelete(ID);
        }

        public DataTable GetTemplates()
        {
            DataTable dt;
            object cacheData = Cache.GetCache(cacheNames[0]);
            if (cacheData == null)
            {
                dt = Provider.GetMailTemplates();
                // A null result is replaced by an empty table, so callers can iterate Rows without
                // a null check; that empty table is cached as well.
                if (dt == null) dt = new DataTable();
                Cache.AddCache(cacheNames[0],dt,999999);
            }
            else
            {
                dt = (DataTable)cacheData;
            }
            return dt;

        }
        private void InitTemplate()
        {
            DataTable dt = GetTemplates();
            templates = new Hashtable();
            foreach (DataRow dr in dt.Rows)
            {
                MailTemplate mt = new MailTemplate(dr);
                // Keys are boxed int IDs, so a later lookup with an int index finds the same
                // entry; a duplicate ID overwrites the earlier entry.
                templates[mt.ID] = mt;
            }
        }
        private string getTemplate(int index)
        {
            MailTemplate mt = this[index];
            string str="";
            // A missing template yields an empty string rather than null; in debug mode the
            // indexer throws before this point.
            if(mt!=null)
            {
                str=mt.Content;
            }
            return str;
        }
        private void setTemplate(int index, string _value)
        {

            MailTemplate mt = this[index];
            // Requires a template with this ID to exist, since the indexer's result is used
            // directly.
            mt.Content = _value;
            // Update clears the cached table, so other instances read the new content.
            mt.Update();
        }

        public MailTemplate this[int index]
        {
            get
            {
                if (templates == null)
                {
                    this.InitTemplate();
                }
                
                object obj = templates[index];
                MailTemplate mt=null;
                // A missing ID throws only when Sit.IsDebug is set; otherwise mt stays null and
                // null is returned.
                if(obj==null)
                {
                    if(Sit.IsDebug)
                    {
                        throw new Exception("模板内容为空!");
                    }
                    
                }
                else if(obj is MailTemplate)
                {
                    mt=(MailTemplate)obj;
                }
                else 
                    throw new Exception("缓存类型错误!");
                return mt;
            }
        }
		
		/// <summary>
		/// ID标识
		/// </summary>
		public int ID
		{
			get{return this.mTID;}
			set{this.mTID=value;}
		}
		
		/// <summary>
		/// 模板名称
		/// </summary>
		public string Name
		{
			get{return this.name;}
			set{this.name=value;}
		}
		
		/// <summary>
		/// 模板内容
		/// </summary>
		public string Content
		{
			get{return this.content;}
			set{this.content=value;}
		}
		
		/// <summary>
		/// 模板备注
		/// </summary>
		public string Backup
		{
			get{return this.backup;}
			set{this.backup=value;}
		}
		
		/// <summary>
		/// 默认模板
		/// </summary>
		public string DefaultContent
		{
			get{return this.defaultContent;}
			set{this.defaultContent=value;}
		}
		
		/// <summary>
		/// 模板说明
		/// </summary>
		public string Explan
		{
			get{return this.explan;}
			set{this.explan=value;}
		}
		/// <summary>
		/// Static list of cache keys shared by all instances; index 0 is the key of the full
		/// template table.
		/// </summary>
		private static string[] cacheNames=new string[] 
        { "AllMailTemplate"};
        public static MailTemplate Current
        {
            get
            {
                // Each access creates a new instance, so its template map is built again from the
                // cached table on first use.
                return new MailTemplate();
            }
        }
        public string Register
        {
            get
            {
                // Register is the Content of the template whose ID is 1.
                return getTemplate(1);
            }
            set
            {
                setTemplate(1,value);
            }
        }
        public string OrderForCustomer
        {
            get {
                // OrderForCustomer is the Content of the template whose ID is 2.
                return getTemplate(2); 
            }
            set
            {
                setTemplate(2, value);
            }
        }
    }
}
