using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.Configs;
using FenbeNor.Components.DBProvider;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Utility.SkinLanguage;

namespace FenbeNor.Components
{
    /// <summary>
    /// 站点公用类: 当前请求、路径、配置、数据库与常用字符串方法
    /// </summary>
    public static class Sit
    {
        #region 当前请求

        /// <summary>
        /// 当前 HttpContext (定时任务中为 null)
        /// </summary>
        public static HttpContext Current
        {
            get { return HttpContext.Current; }
        }

        /// <summary>
        /// 当前 HttpContext
        /// </summary>
        public static HttpContext Context
        {
            get { return HttpContext.Current; }
        }

        /// <summary>
        /// 当前 HttpResponse
        /// </summary>
        public static HttpResponse Response
        {
            get { return HttpContext.Current.Response; }
        }

        /// <summary>
        /// 输出到当前页面并结束输出 (脚本、XML 等只要这段内容的请求); 没有请求时不输出
        /// </summary>
        public static void Write(string s)
        {
            if (Current != null)
            {
                Current.Response.Write(s);
                Current.Response.End();
            }
        }

        /// <summary>
        /// 输出到当前页面并结束输出
        /// </summary>
        public static void Write(int i)
        {
            Write(i.ToString());
        }

        /// <summary>
        /// 输出一段脚本, 页面照常输出
        /// </summary>
        public static void ResponseJavascript(string script)
        {
            Current.Response.Write("<script language='javascript'>" + script + "</script>");
        }

        /// <summary>
        /// 当前请求是否有未处理的错误
        /// </summary>
        public static bool GetError()
        {
            return Current != null && Current.Error != null;
        }

        /// <summary>
        /// 调试状态 (Web.config 中 compilation debug)
        /// </summary>
        public static bool IsDebug
        {
            get { return Current != null && Current.IsDebuggingEnabled; }
        }

        /// <summary>
        /// 页面跟踪是否打开 (Web.config 中 trace enabled)
        /// </summary>
        public static bool TraceEnabled
        {
            get { return Current != null && Current.Trace.IsEnabled; }
        }

        /// <summary>
        /// 模板编辑状态
        /// </summary>
        public static bool IsEditTemplate
        {
            get { return false; }
        }

        /// <summary>
        /// 演示站点
        /// </summary>
        public static bool IsDemo
        {
            get { return false; }
        }

        /// <summary>
        /// 随机数
        /// </summary>
        public static readonly Random CYVORIARan = new Random();

        private static Encoding currentEncoding = null;

        /// <summary>
        /// 站点编码 gb2312
        /// </summary>
        public static Encoding CurrentEncoding
        {
            get
            {
                if (currentEncoding == null)
                {
                    try
                    {
                        currentEncoding = Encoding.GetEncoding("gb2312");
                    }
                    catch
                    {
                        currentEncoding = Encoding.UTF8;
                    }
                }
                return currentEncoding;
            }
        }

        /// <summary>
        /// 当前模板的语言; 设为 null 时清除缓存的语言, 下次重新读取
        /// </summary>
        public static StageLanguage Language
        {
            get { return StageLanguage.Current; }
            set { Cache.RemoveCache(Config.Current.CurrentTemplate + "_StageLanguage"); }
        }

        #endregion

        #region 授权

        /// <summary>
        /// 必须通过验证
        /// </summary>
        public static bool MustBeValid
        {
            get { return true; }
        }

        /// <summary>
        /// 验证结果: 0 未验证, 1 未通过, 2 通过 (由 Submit 设置)
        /// </summary>
        public static int IsValid = 0;

        /// <summary>
        /// 验证结果说明
        /// </summary>
        public static string NoValidResion = "";

        /// <summary>
        /// 升级与验证服务器地址 (Web.config UpdateServer), 以 / 结尾
        /// </summary>
        public static string CheckUpdateServer
        {
            get
            {
                string url = GetWebConfig("UpdateServer");
                if (url != "" && !url.EndsWith("/"))
                {
                    url += "/";
                }
                return url;
            }
        }

        /// <summary>
        /// 商店代码
        /// </summary>
        public static string UserKey
        {
            get { return Config.Current.SystemConfigs[SysConfName.UserKey].ToString(); }
        }

        /// <summary>
        /// 由域名生成商店代码
        /// </summary>
        public static string CreateUserKey(string domain)
        {
            return GetMD5(domain.ToLower());
        }

        #endregion

        #region 站点路径

        /// <summary>
        /// 网站域名
        /// </summary>
        public static string Domain
        {
            get { return Config.Current.Domain; }
        }

        /// <summary>
        /// 网站根目录的物理路径, 以目录分隔符结尾
        /// </summary>
        public static string SiteRootAndPath
        {
            get
            {
                string path = HttpRuntime.AppDomainAppPath;
                if (string.IsNullOrEmpty(path))
                {
                    path = AppDomain.CurrentDomain.BaseDirectory;
                }
                if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    path += Path.DirectorySeparatorChar;
                }
                return path;
            }
        }

        /// <summary>
        /// 网站根目录的物理路径
        /// </summary>
        public static string SiteRootFolder
        {
            get { return SiteRootAndPath; }
        }

        /// <summary>
        /// 虚拟目录名, 在网站根目录运行时为空
        /// </summary>
        public static string RunFolderName
        {
            get
            {
                string path = HttpRuntime.AppDomainAppVirtualPath;
                return path == null ? "" : path.Trim('/');
            }
        }

        /// <summary>
        /// 运行方式: 网站根目录或虚拟目录
        /// </summary>
        public static RunFolder CurrentRunFolder
        {
            get { return RunFolderName == "" ? RunFolder.Root : RunFolder.VirtualFolder; }
        }

        /// <summary>
        /// 当前网址和路径, 如 http://www.abc.com/shop/ (没有请求时用网站域名, 没有域名时用管理员登录时记下的网址 ShopUrl)
        /// </summary>
        public static string SiteUrlAndPath
        {
            get
            {
                if (Current != null)
                {
                    return GetSiteUrlAndPath(Current.Request.Url.Authority);
                }
                return GetSiteUrlAndPath(Domain);
            }
        }

        /// <summary>
        /// 指定域名下的网址和路径, 以 / 结尾 (域名为空时同 SiteUrlAndPath, 用网站的网址)
        /// </summary>
        public static string GetSiteUrlAndPath(string domain)
        {
            if (string.IsNullOrEmpty(domain))
            {
                domain = Current != null ? Current.Request.Url.Authority : TWeb.GetDomain(Config.Current.BasicInfo[BasicConfigNames.ShopUrl].ToString());
            }
            string url = "http://" + domain + "/";
            if (RunFolderName != "")
            {
                url += RunFolderName + "/";
            }
            return url;
        }

        private const string FolderLayerKey = "Sit_CurrentFolderLayer";

        /// <summary>
        /// 当前页面所在的目录层数 (0 前台, 1 后台/安装/编辑器), 相对地址前加几个 "../"; 按请求保存
        /// </summary>
        public static int CurrentFolderLayer
        {
            get
            {
                object o = Current == null ? null : Current.Items[FolderLayerKey];
                return o == null ? 0 : (int)o;
            }
            set
            {
                if (Current != null)
                {
                    Current.Items[FolderLayerKey] = value;
                }
            }
        }

        /// <summary>
        /// 网站标志图片, 相对网站根目录
        /// </summary>
        public static string SiteLogo
        {
            get { return Config.Current.BasicInfo[BasicConfigNames.Logo].ToString().TrimStart('/'); }
        }

        /// <summary>
        /// 物理路径: 相对路径放在网站根目录下
        /// </summary>
        private static string GetPhysicalPath(string path)
        {
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            return Path.IsPathRooted(path) ? path : SiteRootAndPath + path;
        }

        #endregion

        #region 模板

        /// <summary>
        /// 访客选择的模板 (皮肤 cookie), 否则为网站模板
        /// </summary>
        private static string CurrentSkinName
        {
            get { return TemplateClass.GetClientSkinName(Cookie.GetCookie(Const.CookieNames[0])); }
        }

        /// <summary>
        /// 当前模板目录的相对虚拟路径, 如 Skin/Default/
        /// </summary>
        public static string ThemePath
        {
            get { return Replicate("../", CurrentFolderLayer) + CYVORIASkin.TemplateFolderName + "/" + CurrentSkinName + "/"; }
        }

        /// <summary>
        /// 从当前模板目录载入控件
        /// </summary>
        public static Control GetSkinControl(Page page, string name)
        {
            return page.LoadControl(ThemePath + name);
        }

        /// <summary>
        /// 所有模板目录的物理路径, 形如 ...Skin\Default (调用者取最后一个 \ 之后的目录名)
        /// </summary>
        public static string[] GetTemplateFolders()
        {
            string root = SiteRootAndPath + CYVORIASkin.TemplateFolderName;
            DirectoryInfo[] dirs = new DirectoryInfo(root).GetDirectories();
            string[] folders = new string[dirs.Length];
            for (int i = 0; i < dirs.Length; i++)
            {
                folders[i] = root + "\\" + dirs[i].Name;
            }
            return folders;
        }

        /// <summary>
        /// 是否显示商城版本 (基本设置 CyvoriaLink 为 "1")
        /// </summary>
        public static bool GetHaveCYVORIAVersion()
        {
            return Config.Current.BasicInfo[BasicConfigNames.CyvoriaLink].ToString() == "1";
        }

        /// <summary>
        /// 页脚中的商城版本
        /// </summary>
        public static string GetVersionForMainFooter()
        {
            return "Powered by " + CYVORIAVersion.CurrentVersionName;
        }

        /// <summary>
        /// 模板中没有页脚时, 把页脚中的商城版本加到页面表单的末尾
        /// </summary>
        public static void ExecuteNoFooter()
        {
            Page page = Current.Handler as Page;
            if (page != null && GetHaveCYVORIAVersion())
            {
                page.ClientScript.RegisterStartupScript(typeof(Sit), "NoFooter", GetVersionForMainFooter());
            }
        }

        #endregion

        #region Web.config

        /// <summary>
        /// 读取 Web.config appSettings, 没有时为 ""
        /// </summary>
        public static string GetWebConfig(string key)
        {
            string value = ConfigurationManager.AppSettings[key];
            return value == null ? "" : value;
        }

        /// <summary>
        /// 修改 Web.config appSettings 中的一项, 没有时添加
        /// </summary>
        public static void ModifyConfig(string key, string value)
        {
            string file = SiteRootAndPath + "Web.config";
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            XmlNode settings = doc.SelectSingleNode("configuration/appSettings");
            XmlElement add = (XmlElement)settings.SelectSingleNode("add[@key='" + key + "']");
            if (add == null)
            {
                add = doc.CreateElement("add");
                add.SetAttribute("key", key);
                settings.AppendChild(add);
            }
            add.SetAttribute("value", value);
            doc.Save(file);
            ConfigurationManager.RefreshSection("appSettings");
        }

        #endregion

        #region 数据库

        /// <summary>
        /// 商城数据库文件 (Web.config DataBasePath, 默认 Data\Shop.mdb)
        /// </summary>
        public static string DataBasePath
        {
            get
            {
                string path = GetWebConfig("DataBasePath");
                return GetPhysicalPath(path == "" ? "Data\\Shop.mdb" : path);
            }
        }

        /// <summary>
        /// 商城数据库所在目录, 以目录分隔符结尾
        /// </summary>
        public static string DataBasePathFolder
        {
            get { return Path.GetDirectoryName(DataBasePath) + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// 数据库备份目录, 以目录分隔符结尾
        /// </summary>
        public static string DataBaseBackUpPath
        {
            get { return DataBasePathFolder + "BackUp" + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// 统计数据库文件 (Web.config StatDataBasePath, 默认 Data\Stat.mdb)
        /// </summary>
        public static string StatDataBasePath
        {
            get
            {
                string path = GetWebConfig("StatDataBasePath");
                return GetPhysicalPath(path == "" ? "Data\\Stat.mdb" : path);
            }
        }

        /// <summary>
        /// 论坛数据库 (Web.config BbsDataBasePath): Dvbbs 为文件, Discuz (BbsType 2) 为连接字符串; 没有设置时为 null
        /// </summary>
        public static string BbsDataBasePath
        {
            get
            {
                string path = GetWebConfig("BbsDataBasePath");
                if (path == "")
                {
                    return null;
                }
                return GetWebConfig("BbsType") == "2" ? path : GetPhysicalPath(path);
            }
        }

        /// <summary>
        /// 数据库类型: Web.config DataProvider 为空时为 Access, 否则为 SQL Server 连接字符串
        /// </summary>
        public static DataSourceType GetCurrentMasterDataSourceType()
        {
            return GetWebConfig("DataProvider") == "" ? DataSourceType.Access : DataSourceType.MsSqlServer;
        }

        /// <summary>
        /// 商城数据库连接字符串
        /// </summary>
        public static string MasterConnectionString
        {
            get
            {
                if (GetCurrentMasterDataSourceType() == DataSourceType.Access)
                {
                    return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + DataBasePath;
                }
                return GetWebConfig("DataProvider");
            }
        }

        /// <summary>
        /// 数据提供者, 每次一个新的
        /// </summary>
        public static IDataProvider DbProvider()
        {
            if (GetCurrentMasterDataSourceType() == DataSourceType.Access)
            {
                return new AccessProvider();
            }
            return new MSSqlProvider();
        }

        /// <summary>
        /// 数据库访问对象
        /// </summary>
        public static DbObject GetDataAccess(DataSourcePath path)
        {
            if (GetCurrentMasterDataSourceType() == DataSourceType.Access)
            {
                return new DbAccess(path);
            }
            return new MSSqlAccess(path);
        }

        /// <summary>
        /// 论坛数据提供者
        /// </summary>
        public static IBbsProvider GetBbsDbProvider()
        {
            return new BbsAccessProvider();
        }

        /// <summary>
        /// 释放数据库连接池, 使数据库文件可以复制或压缩
        /// </summary>
        public static void CloseShopDataBase()
        {
            if (GetCurrentMasterDataSourceType() == DataSourceType.Access)
            {
                OleDbConnection.ReleaseObjectPool();
            }
            else
            {
                SqlConnection.ClearAllPools();
            }
        }

        private static bool dataBaseChecked = false;

        /// <summary>
        /// 检查数据库是否为当前版本 (每次程序启动检查一次), 旧数据库则更新
        /// </summary>
        public static void CheckVersionOfDataBase()
        {
            if (dataBaseChecked || !Config.DataBaseIsInited())
            {
                return;
            }
            dataBaseChecked = true;
            DataRow dr = DbProvider().GetConfigInfo();
            if (dr != null && (dr.Table.Columns["CacheConfig"] == null || dr.Table.Columns["ServerClause"] == null))
            {
                UpdateDataBase();
            }
        }

        /// <summary>
        /// 更新数据库: 加入新版本使用的配置字段 (已有的字段不变)
        /// </summary>
        public static void UpdateDataBase()
        {
            IDataProvider provider = DbProvider();
            string type = GetCurrentMasterDataSourceType() == DataSourceType.Access ? "memo" : "ntext";
            provider.AddColumnToTable("CYVORIA_Config", "CacheConfig", type);
            provider.AddColumnToTable("CYVORIA_Config", "ServerClause", type);
            Cache.RemoveCache("dataConfig");
            Cache.RemoveCache("GetCurrentConfig");
        }

        #endregion

        #region SQL 与配置字符串

        /// <summary>
        /// 去掉单引号, 用于拼入 SQL 的 '...' 中
        /// </summary>
        public static string GetFilterSql(string s)
        {
            return s == null ? null : s.Replace("'", "");
        }

        /// <summary>
        /// 把单引号换成全角的 ’ 后保存
        /// </summary>
        public static string GetReplacedSqlString(string s)
        {
            return s == null ? null : s.Replace("'", "’");
        }

        /// <summary>
        /// 配置值编码: | 存为 *|*, 使值中不出现分隔符 |||
        /// </summary>
        public static string ConfigReplace(string s)
        {
            return s.Replace("|", "*|*");
        }

        /// <summary>
        /// 配置值解码, 与 ConfigReplace 相反
        /// </summary>
        public static string RestoreConfig(string s)
        {
            return s.Replace("*|*", "|");
        }

        /// <summary>
        /// 按字符串分隔
        /// </summary>
        public static string[] Split(string s, string separator)
        {
            return s.Split(new string[] { separator }, StringSplitOptions.None);
        }

        #endregion

        #region 数值与日期

        /// <summary>
        /// 是否为数字 (整数或小数)
        /// </summary>
        public static bool IsNumeric(string s)
        {
            return s != null && Regex.IsMatch(s, @"^[-+]?\d*\.?\d+$");
        }

        /// <summary>
        /// 是否为整数
        /// </summary>
        public static bool IsInt(string s)
        {
            int i;
            return int.TryParse(s, out i);
        }

        /// <summary>
        /// 是否为浮点数
        /// </summary>
        public static bool IsFloat(string s)
        {
            return IsNumeric(s);
        }

        /// <summary>
        /// 是否为日期
        /// </summary>
        public static bool IsDate(string s)
        {
            DateTime d;
            return DateTime.TryParse(s, out d);
        }

        /// <summary>
        /// 是数字时返回原值, 否则返回默认值
        /// </summary>
        public static string IsNumericForTry(string s, string defaultValue)
        {
            return IsNumeric(s) ? s : defaultValue;
        }

        /// <summary>
        /// 是整数时返回原值, 否则返回默认值
        /// </summary>
        public static string IsNumericForTry(string s, int defaultValue)
        {
            return IsInt(s) ? s : defaultValue.ToString();
        }

        /// <summary>
        /// 取查询字符串中的 id, 不是整数时为 0
        /// </summary>
        public static int GetID()
        {
            return GetID(Current.Request.QueryString["id"]);
        }

        /// <summary>
        /// 转为编号 (整数, 如 -1), 不是时为 0
        /// </summary>
        public static int GetID(object o)
        {
            return GetID(o, 0);
        }

        /// <summary>
        /// 转为编号 (整数, 如 -1), 不是时为默认值
        /// </summary>
        public static int GetID(object o, int defaultValue)
        {
            int id;
            if (o == null || !Regex.IsMatch(o.ToString(), @"^-?\d+$") || !int.TryParse(o.ToString(), out id))
            {
                return defaultValue;
            }
            return id;
        }

        /// <summary>
        /// 配置中的整数 (可为负, 如 -1), 不是整数时为 0
        /// </summary>
        public static int GetIDForInit(string s)
        {
            int i;
            return int.TryParse(s, out i) ? i : 0;
        }

        /// <summary>
        /// 查询字符串中的页码 page, 最小为 1
        /// </summary>
        public static int GetPageIndex()
        {
            int page = GetID(Current.Request.QueryString["page"], 1);
            return page < 1 ? 1 : page;
        }

        /// <summary>
        /// 是否为偶数
        /// </summary>
        public static bool IsEven(int i)
        {
            return i % 2 == 0;
        }

        /// <summary>
        /// 按类型取输入值: float/int 不合法时为 "0", 其他为原值
        /// </summary>
        public static string GetDefaultValue(string value, string type)
        {
            switch (type)
            {
                case "float":
                    return IsFloat(value) ? value : "0";
                case "int":
                    return IsInt(value) ? value : "0";
                default:
                    return value == null ? "" : value;
            }
        }

        /// <summary>
        /// 金额, 如 ￥12.50
        /// </summary>
        public static string GetMoneyString(decimal money)
        {
            return "￥" + money.ToString("0.00");
        }

        /// <summary>
        /// 金额; 不是数字时原样返回
        /// </summary>
        public static string GetMoneyString(string money)
        {
            return IsNumeric(money) ? GetMoneyString(Convert.ToDecimal(money)) : money;
        }

        /// <summary>
        /// 生成订单编号: 时间加四位随机数, 已有订单用了的编号重取 (同一秒的订单可能抽到同一个数)
        /// </summary>
        public static string GetOrderForm(int type)
        {
            string number;
            do
            {
                number = DateTime.Now.ToString("yyyyMMddHHmmss") + CYVORIARan.Next(1000, 10000);
            }
            while (!new OrderForm(number).HaveError);
            return number;
        }

        #endregion

        #region 字符串

        /// <summary>
        /// 取左边 length 个字符
        /// </summary>
        public static string Left(string s, int length)
        {
            if (s == null || s.Length <= length)
            {
                return s;
            }
            return s.Substring(0, length);
        }

        /// <summary>
        /// 截短字符串, 超出时加 "..."
        /// </summary>
        public static string GetShortString(string s, int length)
        {
            if (s == null || s.Length <= length)
            {
                return s;
            }
            return s.Substring(0, length) + "...";
        }

        /// <summary>
        /// 显示长度, 全角字符算 2
        /// </summary>
        public static int GetRealLength(string s)
        {
            int length = 0;
            foreach (char c in s)
            {
                length += c > 255 ? 2 : 1;
            }
            return length;
        }

        /// <summary>
        /// 重复字符串 count 次
        /// </summary>
        public static string Replicate(string s, int count)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                sb.Append(s);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 去掉 HTML 标记
        /// </summary>
        public static string DeHtml(string s)
        {
            return Regex.Replace(s, "<[^>]*>", "");
        }

        /// <summary>
        /// 把标记字符 &amp; &lt; &gt; 编码, 用于 XML 文本
        /// </summary>
        public static string ReplaceTableTag(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return s;
            }
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// 主机名, 用作缓存名前缀
        /// </summary>
        public static string GetHostName()
        {
            return System.Net.Dns.GetHostName();
        }

        #endregion

        #region 加密

        /// <summary>
        /// MD5 (32 位小写)
        /// </summary>
        public static string GetMD5(string s)
        {
            return OnlinePay.GetMD5(s);
        }

        /// <summary>
        /// MD5, code 为 16 时取中间 16 位
        /// </summary>
        public static string GetMD5(string s, int code)
        {
            string md5 = GetMD5(s);
            return code == 16 ? md5.Substring(8, 16) : md5;
        }

        private const string DefaultEncryptKey = "FenbeNor.Components.Sit";

        /// <summary>
        /// 用默认密钥加密
        /// </summary>
        public static string Encrypt(string text)
        {
            return Encrypt(text, DefaultEncryptKey);
        }

        /// <summary>
        /// DES 加密, 结果为 Base64
        /// </summary>
        public static string Encrypt(string text, string key)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            byte[] data = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(Transform(GetDes(key).CreateEncryptor(), data));
        }

        /// <summary>
        /// 用默认密钥解密
        /// </summary>
        public static string UnEncrypt(string text)
        {
            return UnEncrypt(text, DefaultEncryptKey);
        }

        /// <summary>
        /// DES 解密
        /// </summary>
        public static string UnEncrypt(string text, string key)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            byte[] data = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(Transform(GetDes(key).CreateDecryptor(), data));
        }

        /// <summary>
        /// 由密钥的 MD5 得到 DES 的 Key 和 IV
        /// </summary>
        private static DES GetDes(string key)
        {
            byte[] hash = new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(key));
            DES des = new DESCryptoServiceProvider();
            byte[] k = new byte[8];
            byte[] iv = new byte[8];
            Array.Copy(hash, 0, k, 0, 8);
            Array.Copy(hash, 8, iv, 0, 8);
            des.Key = k;
            des.IV = iv;
            return des;
        }

        private static byte[] Transform(ICryptoTransform transform, byte[] data)
        {
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write);
            cs.Write(data, 0, data.Length);
            cs.FlushFinalBlock();
            return ms.ToArray();
        }

        #endregion

        #region 数据表

        /// <summary>
        /// 把行复制到新表; 没有行时为 null
        /// </summary>
        public static DataTable GetConvertDataRowToDataTable(DataRow[] rows)
        {
            return GetConvertDataRowToDataTable(rows, rows == null ? 0 : rows.Length);
        }

        /// <summary>
        /// 把前 count 行复制到新表; 没有行时为 null
        /// </summary>
        public static DataTable GetConvertDataRowToDataTable(DataRow[] rows, int count)
        {
            if (rows == null || rows.Length == 0)
            {
                return null;
            }
            DataTable dt = rows[0].Table.Clone();
            for (int i = 0; i < rows.Length && i < count; i++)
            {
                dt.ImportRow(rows[i]);
            }
            return dt;
        }

        /// <summary>
        /// 表的前 count 行
        /// </summary>
        public static DataTable GetDataTableRecord(DataTable dt, int count)
        {
            if (dt == null)
            {
                return null;
            }
            DataRow[] rows = new DataRow[dt.Rows.Count];
            dt.Rows.CopyTo(rows, 0);
            return GetConvertDataRowToDataTable(rows, count);
        }

        /// <summary>
        /// 各行某列的值
        /// </summary>
        public static string[] GetRowsToStr(DataRow[] rows, string columnName)
        {
            string[] values = new string[rows.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                values[i] = rows[i][columnName].ToString();
            }
            return values;
        }

        /// <summary>
        /// 表中某列的值
        /// </summary>
        public static string[] GetDataTableToStr(DataTable dt, string columnName)
        {
            DataRow[] rows = new DataRow[dt.Rows.Count];
            dt.Rows.CopyTo(rows, 0);
            return GetRowsToStr(rows, columnName);
        }

        /// <summary>
        /// 表中某列的值, 用 separator 连接
        /// </summary>
        public static string GetString(DataTable dt, string separator, string columnName)
        {
            return string.Join(separator, GetDataTableToStr(dt, columnName));
        }

        #endregion

        #region 控件与脚本

        /// <summary>
        /// 在控件树中按 ID 查找控件
        /// </summary>
        public static Control FindControl(Control parent, string id)
        {
            foreach (Control c in parent.Controls)
            {
                if (c.ID == id)
                {
                    return c;
                }
                Control found = FindControl(c, id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// 列表行鼠标移入的脚本
        /// </summary>
        public static string GetListSplitScriptForOnMouseOver()
        {
            return "this.oldColor=this.style.backgroundColor;this.style.backgroundColor='#cccccc';";
        }

        /// <summary>
        /// 列表行鼠标移出的脚本
        /// </summary>
        public static string GetListSplitScriptForOnMouseOut()
        {
            return "this.style.backgroundColor=this.oldColor;";
        }

        /// <summary>
        /// 设置鼠标移入和移出时的行颜色
        /// </summary>
        public static void SetRowColor(DataGridItemEventArgs e)
        {
            e.Item.Attributes["onmouseover"] = GetListSplitScriptForOnMouseOver();
            e.Item.Attributes["onmouseout"] = GetListSplitScriptForOnMouseOut();
        }

        /// <summary>
        /// 修正 DataGrid 的当前页, 使其不超出数据的页数
        /// </summary>
        public static int GetCurrentPage(DataGrid grid, DataTable dt)
        {
            int count = dt == null ? 0 : dt.DefaultView.Count;
            int pageCount = (count + grid.PageSize - 1) / grid.PageSize;
            if (grid.CurrentPageIndex >= pageCount)
            {
                return pageCount > 0 ? pageCount - 1 : 0;
            }
            return grid.CurrentPageIndex;
        }

        /// <summary>
        /// 状态图片
        /// </summary>
        public static string ImgState(bool state)
        {
            return state ? "<img src='Images/icon_yes.gif' border='0' />" : "<img src='Images/icon_no.gif' border='0' />";
        }

        /// <summary>
        /// 文本框只能输入数字和小数点
        /// </summary>
        public static void RegInputFloat(TextBox textBox)
        {
            textBox.Attributes["onkeyup"] = "this.value=this.value.replace(/[^\\d.]/g,'')";
        }

        /// <summary>
        /// 全选脚本: CheckAll(复选框, 表格) 选中或取消表格中所有复选框
        /// </summary>
        public static string CheckAll()
        {
            return "<script>function CheckAll(o,t){var es=t.getElementsByTagName('input');for(var i=0;i<es.length;i++){if(es[i].type=='checkbox')es[i].checked=o.checked;}}</script>";
        }

        /// <summary>
        /// 日历控件脚本 (oCalendarChs)
        /// </summary>
        public static string GetCalendarJS()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script >");
            sb.Append("var oCalendarChs= new PopupCalendar('oCalendarChs');");
            sb.Append("oCalendarChs.weekDaySting=new Array('日','一','二','三','四','五','六');");
            sb.Append("oCalendarChs.monthSting=new Array('一月','二月','三月','四月','五月','六月','七月','八月','九月','十月','十一月','十二月');");
            sb.Append("oCalendarChs.oBtnTodayTitle='今天';");
            sb.Append("oCalendarChs.oBtnCancelTitle='取消';");
            sb.Append("oCalendarChs.Init();");
            sb.Append("</script>");
            return sb.ToString();
        }

        #endregion
    }
}
