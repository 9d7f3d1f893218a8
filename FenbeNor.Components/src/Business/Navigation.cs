/*
 * Holds one navigation entry and forwards every read and write to Provider, without caching. The
 * id constructor fetches a row with Provider.GetNavigation(id) and copies its NID, NName, Nurl,
 * ntype, Hidden and Orders columns into fields. GetNavigations returns the full table. Insert,
 * Update, Delete and SwitchNavigation each return the provider's boolean result unchanged.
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
/// 导航管理器类
/// </summary>
namespace FenbeNor.Components.Business
{
    /// <summary>
    /// 导航管理器类
    /// 
    /// 【重要说明】
    /// Provider类 Component != Business
    /// Provider是数据层类，Component是组件类的最高父类，Business是业务类的最高父类
    /// 不要搞混了这些类。
    /// </summary>
    public class Navigation : DbBaseClass
    {
        //申明变量
        private int id = 0;
        private string nname = "";
        private string nurl = "";
        private bool ntype = false;
        /// <summary>
        /// A new entry starts hidden unless Hidden is set to false before Insert.
        /// </summary>
        private bool hidden = true;
        private int orders = 0;


        /// <summary>
        /// 构造函数
        /// </summary>
        public Navigation()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">ID</param>
        public Navigation(int id)
        {
            this.id = id;
            // InitData replaces the id set above with the row's NID. If the row is null, the given
            // id is kept and haveError is set.
            this.InitData(Provider.GetNavigation(id));
        }

        /// <summary>
        /// 得到所有导航
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetNavigations()
        {
            // The full table comes from Provider on every call; nothing is kept on the instance.
            return Provider.GetNavigation();
        }

        /// <summary>
        /// 开启或关闭导航
        /// </summary>
        /// <param name="commandName">状态开关</param>
        /// <returns>true or false</returns>
        public bool SwitchNavigation(string commandName)
        {
            // The instance and commandName are handed to the provider as they are.
            return Provider.SwitchNavigation(this, commandName);
        }

        /// <summary>
        /// 添加导航
        /// </summary>
        /// <returns>true or false</returns>
        public bool Insert()
        {
            // Insert and Update send this instance's current field values, so the properties are
            // set before calling.
            return Provider.NavigationInsert(this);
        }

        /// <summary>
        /// 更新导航
        /// </summary>
        /// <returns>true or false</returns>
        public bool Update()
        {
            return Provider.NavigationUpdate(this);
        }

        /// <summary>
        /// 删除导航
        /// </summary>
        /// <returns>true or false</returns>
        public bool Delete()
        {
            // Only ID is needed for deletion.
            return Provider.NavigationDelete(this.ID);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="dr">DataRow对象</param>
        private void InitData(DataRow dr)
        {
            // Type and Hidden are read with Convert.ToBoolean, so those columns must hold values
            // it accepts, such as a bit or "True". A null row only sets haveError.
            if (dr != null)
            {
                //初始化一个Id
                this.id = Convert.ToInt32(dr["NID"]);

                //初始化一个导航名称
                this.nname = dr["NName"].ToString();

                //初始化一个导航URL
                this.nurl = dr["Nurl"].ToString();

                //初始化一个类型
                this.ntype = Convert.ToBoolean(dr["ntype"]);

                //初始化一个是否隐藏
                this.hidden = Convert.ToBoolean(dr["Hidden"]);

                //初始化一个序号
                this.orders = Convert.ToInt32(dr["Orders"]);
            }
            else
            {
                //出现错误
                base.haveError = true;
            }
        }

        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// 导航名称
        /// </summary>
        public string Name
        {
            get
            {
                return this.nname;
            }
            set
            {
                // Name and Url are stored as given, without the Sit.GetReplacedSqlString pass that
                // the Link and OnlinePay setters apply.
                this.nname = value;
            }
        }

        /// <summary>
        /// 导航URL
        /// </summary>
        public string Url
        {
            get
            {
                return this.nurl;
            }
            set
            {
                this.nurl = value;
            }
        }

        /// <summary>
        /// 导航原地址
        /// </summary>
        public bool Type
        {
            get
            {
                return this.ntype;
            }
            set
            {
                this.ntype = value;
            }
        }

        /// <summary>
        /// 是否隐藏
        /// </summary>
        public bool Hidden
        {
            get
            {
                return this.hidden;
            }
            set
            {
                this.hidden = value;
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
