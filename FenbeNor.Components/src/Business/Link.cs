/*
 * Loads, lists and writes link records, either straight through Provider or through one cached
 * DataTable holding every link. Each constructor reads the Link entry of CacheConfig to choose
 * between the two. In cache mode every read calls InitData(), which takes the table from Cache or
 * loads it once from Provider.GetLink() and stores it, then filters it in memory with
 * DataTable.Select by LinkID or LinkType. Insert, Update, Delete and SwitchLink call Provider
 * first and then drop the cached table, so the next cached read reloads it. Intermediate results
 * live in the shared base fields dataTable, dataRows and dataRow.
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
/// 链接
/// </summary>
namespace FenbeNor.Components.Business
{
    /// <summary>
    /// 链接类
    /// 
    /// 【重要说明】
    /// Provider类 Component != Business
    /// Provider是数据层类，Component是组件类的最高父类，Business是业务类的最高父类
    /// 不要搞混了这些类。
    /// </summary>
    public class Link : DbBaseClass
    {
        //申明变量
        private int linkID = 0;
        private string linkName = "";
        private string linkTitle = "";
        private int linkType = 0;
        private string linkURL = "";
        private int orders = 0;
        /// <summary>
        /// Cache key for the full link table; the host-name prefix from Sit.GetHostName() gives
        /// each host its own entry, so for host "a" the key is "a_dataLink".
        /// </summary>
        private readonly string dataLink = Sit.GetHostName() + "_dataLink";	//使用缓存

        /// <summary>
        /// 构造函数
        /// </summary>
        public Link()
        {
            //检查是否开启缓存功能
            this.CheckCache();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">ID</param>
        public Link(int id)
        {
            //检查是否开启缓存功能
            this.CheckCache();

            //赋值
            this.linkID = id;

            //根据模式进行分别处理
            if (base.isCache)
            {
                // Cache mode finds the row inside the cached full table instead of querying the
                // database for one record.
                this.dataRow = this.LinkCache();
            }
            else
            {
                // Provider receives this instance and reads its linkID, so the assignment above
                // must come before this call.
                this.dataRow = Provider.GetLink(this);
            }

            //初始化数据
            this.InitData(this.dataRow);
        }

        /// <summary>
        /// 进入缓存模式获得某行数据
        /// </summary>
        /// <returns></returns>
        private DataRow LinkCache()
        {
            // Fills base.dataTable with the full link table, from cache or from the provider.
            this.InitData();
            if (base.dataTable != null)
            {
                // The filter expression is built from the integer ID, for example "LinkID=5";
                // Select returns an empty array when nothing matches.
                base.dataRows = base.dataTable.Select("LinkID=" + this.linkID);
                if (base.dataRows.Length > 0)
                {
                    base.dataRow = base.dataRows[0];
                }
            }

            // When the table is null or no row matches, dataRow is not assigned here, and the
            // constructor passes whatever it holds on to InitData(DataRow).
            return base.dataRow;
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // A cache hit is cast straight to DataTable and used without touching the database.
            base.dataCache = Cache.GetCache(this.dataLink);
            if (base.dataCache != null)
            {
                base.dataTable = (DataTable)base.dataCache;
                return;
            }

            // On a miss the full table is loaded; a null result is not cached, so the next call
            // asks the provider again.
            base.dataTable = Provider.GetLink();

            //缓存当前表对象
            if (base.dataTable != null)
            {
                Cache.AddCache(this.dataLink, base.dataTable);
            }
        }

        /// <summary>
        /// 根据DataRow对象初始化公共属性
        /// </summary>
        /// <param name="dr">DataRow对象</param>
        private void InitData(DataRow dr)
        {
            // A null row leaves every field at its default and only sets haveError; no exception
            // is raised for a missing record.
            if (dr != null)
            {
                //初始化一个ID
                this.linkID = Convert.ToInt32(dr["LinkID"]);

                //初始化一个Name
                this.linkName = dr["LinkName"].ToString();

                //初始化一个Title
                this.linkTitle = dr["LinkTitle"].ToString();

                //初始化一个Type
                this.linkType = Convert.ToInt32(dr["LinkType"]);

                //初始化一个URL
                this.linkURL = dr["LinkUrl"].ToString();

                //初始化一个Orders
                this.orders = Convert.ToInt32(dr["Orders"]);
            }
            else
            {
                //出现错误
                base.haveError = true;
            }
        }

        /// <summary>
        /// 得到链接信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetLink()
        {
            //根据模式进行分别处理
            if (base.isCache)
            {
                // Cache mode returns the whole cached table; in either mode the result is also
                // left in base.dataTable.
                base.dataTable = this.GetLinkCache();
            }
            else
            {
                base.dataTable = Provider.GetLink();
            }

            return base.dataTable;
        }

        /// <summary>
        /// 得到链接信息
        /// </summary>
        /// <returns></returns>
        private DataTable GetLinkCache()
        {
            //初始化公共数据
            this.InitData();

            //返回数据
            return base.dataTable;
        }

        /// <summary>
        /// 开启或关闭链接
        /// </summary>
        /// <param name="commandName"></param>
        /// <returns></returns>
        public bool SwitchLink(string commandName)
        {
            // The provider receives this instance together with commandName. The method returns
            // true whenever the provider call returns, and the cache is dropped only after that
            // call.
            Provider.SwitchLink(this, commandName);
            this.RemoveCache();
            return true;
        }

        /// <summary>
        /// 得到文字类型的链接集合
        /// </summary>
        /// <returns></returns>
        public DataTable GetLetterLink()
        {
            //根据模式进行分别处理
            if (base.isCache)
            {
                base.dataTable = this.GetLetterLinkCache();
            }
            else
            {
                base.dataTable = Provider.GetLetterLink();
            }

            return base.dataTable;
        }

        /// <summary>
        /// 得到文字类型的链接集合
        /// </summary>
        /// <returns></returns>
        private DataTable GetLetterLinkCache()
        {
            //初始化公共数据
            this.InitData();

            // Only rows with LinkType 0 are kept, and base.dataTable is replaced by a new table
            // that Sit.GetConvertDataRowToDataTable builds from them. Reassigning the field leaves
            // the cached full table itself unchanged.
            if (base.dataTable != null)
            {
                //查找条件
                base.dataRows = base.dataTable.Select("LinkType = 0");

                //转换数据
                base.dataTable = Sit.GetConvertDataRowToDataTable(base.dataRows);
            }

            return base.dataTable;
        }

        /// <summary>
        /// 得到图片类型的链接集合
        /// </summary>
        /// <param name="count">得到行记录数量</param>
        /// <returns></returns>
        public DataTable GetPicLink(int count)
        {
            //根据模式进行分别处理
            if (base.isCache)
            {
                base.dataTable = this.GetPicLinkCache(count);
            }
            else
            {
                base.dataTable = Provider.GetPicLink(count);
            }

            return base.dataTable;
        }

        /// <summary>
        /// 得到图片类型的链接集合
        /// </summary>
        /// <param name="count">得到行记录数量</param>
        /// <returns></returns>
        private DataTable GetPicLinkCache(int count)
        {
            //初始化公共数据
            this.InitData();

            // This works like the text-link filter but selects LinkType 1, and passes count on to
            // Sit.GetConvertDataRowToDataTable as the requested row count.
            if (base.dataTable != null)
            {
                //查找条件
                base.dataRows = base.dataTable.Select("LinkType = 1");

                //转换数据
                base.dataTable = Sit.GetConvertDataRowToDataTable(base.dataRows, count);
            }

            return base.dataTable;
        }

        /// <summary>
        /// 添加链接
        /// </summary>
        /// <returns>true or false</returns>
        public bool Insert()
        {
            Provider.LinkInsert(this);
            // Dropping the cache after the write makes the next cached read load the table again,
            // new row included.
            this.RemoveCache();

            return true;
        }

        /// <summary>
        /// 更新链接
        /// </summary>
        /// <returns>true or false</returns>
        public bool Update()
        {
            Provider.LinkUpdate(this);
            this.RemoveCache();

            return true;
        }

        /// <summary>
        /// 删除链接
        /// </summary>
        /// <returns>true or false</returns>
        public bool Delete()
        {
            // Only the ID is sent for deletion, so the other fields need not be loaded first.
            Provider.LinkDelete(this.ID);
            this.RemoveCache();

            return true;
        }

        /// <summary>
        /// 删除缓存
        /// </summary>
        private void RemoveCache()
        {
            // With caching off there is no cached table to drop, so nothing happens.
            if (base.isCache)
            {
                Cache.RemoveCache(this.dataLink);
            }
        }

        /// <summary>
        /// 检查缓存
        /// </summary>
        private void CheckCache()
        {
            //缓存相关
            CacheConfig cacheconfig = new CacheConfig();

            //是否使用缓存?
            base.isCache = cacheconfig.CheckCache(CacheConfigNames.Link.ToString());
        }

        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get
            {
                return this.linkID;
            }
            set
            {
                this.linkID = value;
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get
            {
                return this.linkName;
            }
            set
            {
                // The Name, Title and URL setters pass the value through Sit.GetReplacedSqlString
                // before storing it. InitData(DataRow) writes these fields straight from the row
                // without that call.
                this.linkName = Sit.GetReplacedSqlString(value);
            }
        }

        /// <summary>
        /// 链接标题
        /// </summary>
        public string Title
        {
            get
            {
                return this.linkTitle;
            }
            set
            {
                this.linkTitle = Sit.GetReplacedSqlString(value);
            }
        }

        /// <summary>
        /// 类型 0=文字、1=图片
        /// </summary>
        public int Type
        {
            get
            {
                return this.linkType;
            }
            set
            {
                // Once the record is saved and the table reloaded, this value is what the cached
                // filters LinkType = 0 and LinkType = 1 select on.
                this.linkType = value;
            }
        }

        /// <summary>
        /// URL地址
        /// </summary>
        public string URL
        {
            get
            {
                return this.linkURL;
            }
            set
            {
                this.linkURL = Sit.GetReplacedSqlString(value);
            }
        }

        /// <summary>
        /// 序号
        /// </summary>
        public int Orders
        {
            get
            {
                return this.orders;
            }
            set
            {
                this.orders = value;
            }
        }
    }
}
