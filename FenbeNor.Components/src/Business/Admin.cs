using System;
using System.Data;
using FenbeNor.Components;

namespace FenbeNor.Components.Business {
    /// <summary>
    /// 后台管理员。登录状态保存在 Cookie 中，每次访问后台页面时与数据库核对。
    /// </summary>
    public class Admin : DbBaseClass {
        int adminID = 0;
        string name = "";
        string password = "";
        string lastLoginIP = "";
        DateTime lastLoginTime = DateTime.Now;
        DateTime lastActiveTime = DateTime.Now;
        int loginTimes = 0;
        string authorityStr = "";
        bool enabled = true;
        bool isSystemAdmin = false;

        /// <summary>
        /// 管理员 Cookie 名
        /// </summary>
        static readonly string cookieName = "AdminInfo";
        /// <summary>
        /// Cookie 中各值的分隔符
        /// </summary>
        static readonly string cookieSplit = "{#}";

        /// <summary>
        /// 权限名称，下标与 AuthorityName 的值一一对应
        /// </summary>
        public static string[] AuthName = new string[] {
            "商品管理",
            "商品分类管理",
            "订单管理",
            "会员管理",
            "会员组管理",
            "管理员管理",
            "基本信息设置",
            "配送方式管理",
            "支付方式管理",
            "公告管理",
            "帮助管理",
            "留言管理",
            "模板管理",
            "友情链接管理",
            "扩展属性管理",
            "数据库管理",
            "修改密码",
            "文章管理",
            "文章分类管理",
            "缓存管理",
            "统计管理",
            "调查管理",
            "媒体库管理"
        };

        public Admin() {
        }

        public Admin(int id) {
            dataRow = Provider.GetAdmin(id);
            InitData(dataRow);
        }

        /// <summary>
        /// 按用户名取管理员
        /// </summary>
        public Admin(string name) {
            dataRow = Provider.GetAdmin(name);
            InitData(dataRow);
        }

        private void InitData(DataRow dr) {
            if (dr != null) {
                adminID = Convert.ToInt32(dr["ID"]);
                name = dr["UserName"].ToString();
                password = dr["UserPassword"].ToString();
                lastLoginIP = dr["LastLoginIP"].ToString();
                lastLoginTime = Convert.ToDateTime(dr["LastLoginTime"]);
                loginTimes = Convert.ToInt32(dr["LoginTimes"]);
                authorityStr = dr["Authority"].ToString();
                enabled = Convert.ToBoolean(dr["State"]);
                isSystemAdmin = Convert.ToBoolean(dr["IsSystemAdmin"]);
            }
            else {
                haveError = true;
            }
        }

        #region Cookie
        /// <summary>
        /// 从 Cookie 取当前管理员；没有 Cookie 时 ID 为 0
        /// </summary>
        public void InitFromCookie() {
            string allValue = Utility.Cookie.GetCookie(cookieName);
            if (allValue == null || allValue == "") {
                return;
            }
            string[] values = allValue.Split(new string[] { cookieSplit }, StringSplitOptions.None);
            if (values.Length < 7) {
                return;
            }
            adminID = Sit.GetID(values[0]);
            name = values[1];
            password = values[2];
            authorityStr = values[3];
            isSystemAdmin = values[4] == true.ToString();
            DateTime.TryParse(values[5], out lastLoginTime);
            DateTime.TryParse(values[6], out lastActiveTime);
        }

        /// <summary>
        /// 把管理员写入 Cookie
        /// </summary>
        /// <param name="isEncrypt">是否加密（交给 Cookie.SetCookie）</param>
        public void SetCookie(bool isEncrypt) {
            string[] values = new string[] {
                adminID.ToString(),
                name,
                password,
                authorityStr,
                isSystemAdmin.ToString(),
                lastLoginTime.ToString(),
                lastActiveTime.ToString()
            };
            Utility.Cookie.SetCookie(cookieName, string.Join(cookieSplit, values), isEncrypt);
        }

        /// <summary>
        /// 清除管理员 Cookie（退出登录）
        /// </summary>
        public static void ClearCookie() {
            Utility.Cookie.ClearCookie(cookieName);
        }

        /// <summary>
        /// 转到后台登录页
        /// </summary>
        public static void RedirectToLoginPage() {
            Sit.Response.Redirect("~/Admin/Index.aspx");
        }

        /// <summary>
        /// 是否已登录：Cookie 中的管理员存在、未被禁用且密码与数据库一致
        /// </summary>
        public static bool CheckAdminLogin(Admin admin) {
            if (admin == null || admin.ID == 0) {
                return false;
            }
            Admin dbAdmin = new Admin(admin.ID);
            return !dbAdmin.HaveError && dbAdmin.Enabled && dbAdmin.Password == admin.Password;
        }

        /// <summary>
        /// 当前 Cookie 中的管理员是否已登录
        /// </summary>
        public static bool CheckAdminLogin() {
            Admin admin = new Admin();
            admin.InitFromCookie();
            return CheckAdminLogin(admin);
        }
        #endregion

        #region 密码与权限
        /// <summary>
        /// 核对密码（库中存 MD5）
        /// </summary>
        public bool CheckPassword(string pass) {
            return Sit.GetMD5(pass).ToLower() == password.ToLower() || Sit.GetMD5(pass, 16).ToLower() == password.ToLower();
        }

        /// <summary>
        /// 设置新密码（存 MD5）
        /// </summary>
        public void SetNewPassword(string pass) {
            password = Sit.GetMD5(pass);
        }

        /// <summary>
        /// 是否有某项权限；系统管理员拥有全部权限
        /// </summary>
        public bool CheckAuthority(AuthorityName authority) {
            if (isSystemAdmin) {
                return true;
            }
            int index = (int)authority;
            string[] array = AuthorityArray;
            return index < array.Length && array[index] == "1";
        }
        #endregion

        #region 增、改、删
        public bool Insert() {
            return Provider.AdminInsert(this);
        }

        public bool Update() {
            return Provider.AdminUpdate(this);
        }

        public bool Delete() {
            return Provider.AdminDelete(adminID);
        }

        /// <summary>
        /// 本管理员名是否已存在
        /// </summary>
        public bool CheckHaveAdminName() {
            return CheckHaveAdminName(name);
        }

        public bool CheckHaveAdminName(string adminName) {
            return Provider.CheckAdminName(adminName);
        }

        public DataTable GetAllAdminsForTable() {
            return Provider.GetAllAdmins();
        }

        /// <summary>
        /// 网店状态：新订单、未回复留言、未审核评论、库存报警、商品总数
        /// </summary>
        public int[] GetShopInfo() {
            return Provider.GetShopInfo();
        }
        #endregion

        #region 属性
        public int ID {
            set { adminID = value; }
            get { return adminID; }
        }
        /// <summary>
        /// 用户名
        /// </summary>
        public string Name {
            set { name = value; }
            get { return name; }
        }
        /// <summary>
        /// 密码（MD5）
        /// </summary>
        public string Password {
            set { password = value; }
            get { return password; }
        }
        public string LastLoginIP {
            set { lastLoginIP = value; }
            get { return lastLoginIP; }
        }
        public DateTime LastLoginTime {
            set { lastLoginTime = value; }
            get { return lastLoginTime; }
        }
        /// <summary>
        /// 最后活动时间（只存于 Cookie）
        /// </summary>
        public DateTime LastActiveTime {
            set { lastActiveTime = value; }
            get { return lastActiveTime; }
        }
        /// <summary>
        /// 登录次数
        /// </summary>
        public int LoginTimes {
            set { loginTimes = value; }
            get { return loginTimes; }
        }
        /// <summary>
        /// 权限串，如 "1,0,1"：第 i 项为 "1" 表示有 AuthName[i] 的权限
        /// </summary>
        public string AuthorityStr {
            set { authorityStr = value; }
            get { return authorityStr; }
        }
        /// <summary>
        /// 权限数组，长度不小于 AuthName.Length，每项 "1" 或 "0"
        /// </summary>
        public string[] AuthorityArray {
            set { authorityStr = string.Join(",", value); }
            get {
                string[] stored = authorityStr.Split(',');
                string[] array = new string[Math.Max(stored.Length, AuthName.Length)];
                for (int i = 0; i < array.Length; i++) {
                    array[i] = (i < stored.Length && stored[i] == "1") ? "1" : "0";
                }
                return array;
            }
        }
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enabled {
            set { enabled = value; }
            get { return enabled; }
        }
        /// <summary>
        /// 是否系统管理员
        /// </summary>
        public bool IsSystemAdmin {
            set { isSystemAdmin = value; }
            get { return isSystemAdmin; }
        }
        #endregion
    }
}
