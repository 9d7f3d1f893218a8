/*
 * Reads and writes login log records, optionally through a cached copy of the whole log table. The
 * Log entry of CacheConfig, checked in each constructor, decides whether that cache is used. The
 * id constructor either filters the cached table by LogID or asks Provider for one row, then
 * copies the row's columns into fields via InitData. Insert, Update and Delete call Provider and
 * then drop the cached table, so a later cached read reloads it. GetUserLog goes to Provider
 * whatever the cache setting.
 */
using System;
using System.Web;
using System.Web.Mail;
using System.Data;
using System.Data.SqlClient;
using FenbeNor.Components;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Utility;

/// <summary>
/// 登陆日志类
/// </summary>
namespace FenbeNor.Components.Business
{
    /// <summary>
    /// 登陆日志类
    /// 
    /// 【重要说明】
    /// Provider类 Component != Business
    /// Provider是数据层类，Component是组件类的最高父类，Business是业务类的最高父类
    /// 不要搞混了这些类。
    /// </summary>
    public class Log : DbBaseClass
    {
        //申明变量
        private int logID = 0;
        private int userID = 0;
        private string loginIP = "";
        /// <summary>
        /// loginDate starts at construction time, so an entry inserted without setting LoginDate
        /// carries the moment the object was created.
        /// </summary>
        private DateTime loginDate = DateTime.Now;
        /// <summary>
        /// Per-host cache key for the full log table, built from the host name and ending in
        /// "_dataLog".
        /// </summary>
        private readonly string dataLog = Sit.GetHostName() + "_dataLog";


        /// <summary>
        /// 构造函数
        /// </summary>
        public Log()
        {
            //检查是否开启缓存功能
            this.CheckCache();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">ID</param>
        public Log(int id)
        {
            //检查是否开启缓存功能
            this.CheckCache();

            //赋值
            this.logID = id;

            //根据模式进行分别处理
            if (base.isCache)
            {
                //查询缓存
                base.dataTable = this.GetLogFromCache();

                // Each missing case, a null table or no row with this LogID, sets dataRow to null
                // explicitly, so InitData sets haveError instead of reading an earlier row.
                if (base.dataTable != null)
                {
                    //条件查找
                    base.dataRows = base.dataTable.Select("LogID=" + this.logID);
                    if (base.dataRows != null && base.dataRows.Length > 0)
                    {
                        base.dataRow = base.dataRows[0];
                    }
                    else
                    {
                        base.dataRow = null;
                    }
                }
                else
                {
                    base.dataRow = null;
                }
            }
            else
            {
                // Without cache, the row is fetched by the id argument directly.
                base.dataRow = Provider.GetLog(id);
            }

            //初始化数据
            this.InitData(base.dataRow);
        }


        /// <summary>
        /// 根据DataRow对象初始化公共属性
        /// </summary>
        /// <param name="dr">DataRow对象</param>
        public void InitData(DataRow dr)
        {
            // InitData is public, so a caller can also fill an instance from any row carrying
            // LogID, LoginDate, LoginIP and UserID columns. A null row only sets haveError.
            if (dr != null)
            {
                //初始化一个ID
                this.logID = Convert.ToInt32(dr["LogID"]);

                //初始化一个LoginDate
                this.loginDate = Convert.ToDateTime(dr["LoginDate"]);

                //初始化一个LoginIP
                this.loginIP = dr["LoginIP"].ToString();

                //初始化一个UserID
                this.userID = Convert.ToInt32(dr["UserID"]);
            }
            else
            {
                //出现错误
                base.haveError = true;
            }
        }


        /// <summary>
        /// 得到用户登陆日志
        /// </summary>
        /// <param name="id">会员ID</param>
        /// <returns>会员登陆日志</returns>
        public virtual DataView GetUserLog(int id)
        {
            //返回表的默认视图
            base.dataView = Provider.GetUserLog(id);

            // The view is also kept in base.dataView; no caching applies to per-user logs.
            return base.dataView;
        }

        /// <summary>
        /// 写会员登录日志
        /// </summary>
        public void Insert()
        {
            //添加日志内容
            Provider.LogInsert(this);
            // The cache is dropped after the provider write, so if that write throws, the cached
            // table stays as it was.
            this.RemoveLogCache();
        }

        /// <summary>
        /// 更新登陆日志
        /// </summary>
        public void Update()
        {
            //更新日志
            Provider.LogUpdate(this);
            this.RemoveLogCache();
        }

        /// <summary>
        /// 删除登陆日志
        /// </summary>
        public void Delete()
        {
            //删除日志
            Provider.LogDelete(this.ID);
            this.RemoveLogCache();
        }

        /// <summary>
        /// 清除缓存的登陆日志表，下次读取时由 GetLogFromCache 重新载入
        /// </summary>
        private void RemoveLogCache()
        {
            if (base.isCache)
            {
                Cache.RemoveCache(this.dataLog);
            }
        }

        /// <summary>
        /// 得到登陆日志
        /// </summary>
        /// <returns>System.Data.DataTable</returns>
        private DataTable GetLogFromCache()
        {
            base.dataCache = Cache.GetCache(this.dataLog);
            // On a miss the full log table is loaded from Provider, and it is cached only when it
            // is not null.
            if (base.dataCache == null)
            {
                base.dataTable = Provider.GetLog();
                if (base.dataTable != null)
                {
                    Cache.AddCache(this.dataLog, base.dataTable);
                }
            }
            else
            {
                // A hit is cast to DataTable; this key is only ever filled by AddCache above with
                // a DataTable.
                base.dataTable = (DataTable)(base.dataCache);
            }

            return base.dataTable;
        }

        /// <summary>
        /// 检查缓存
        /// </summary>
        private void CheckCache()
        {
            //缓存相关
            CacheConfig cacheconfig = new CacheConfig();

            //是否使用缓存?
            base.isCache = cacheconfig.CheckCache(CacheConfigNames.Log.ToString());
        }


        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return this.logID; }
            set { this.logID = value; }
        }

        /// <summary>
        /// 用户ID
        /// </summary>
        public int UserID
        {
            get { return this.userID; }
            set { this.userID = value; }
        }

        /// <summary>
        /// IP
        /// </summary>
        public string LoginIP
        {
            get { return this.loginIP; }
            // The IP passes through Sit.GetReplacedSqlString on set, while a value read by
            // InitData is stored as it comes from the row.
            set { this.loginIP = Sit.GetReplacedSqlString(value); }
        }

        /// <summary>
        /// 登陆时间
        /// </summary>
        public DateTime LoginDate
        {
            get { return this.loginDate; }
            set { this.loginDate = value; }
        }
    }
}
