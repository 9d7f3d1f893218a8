/*
 * Loads the site's single configuration row through Provider into fields and exposes them as
 * properties. Config.Current keeps one instance in Cache under "GetCurrentConfig", so all requests
 * share it. Two packed columns, BasicConfig and SystemConfig, hold many settings joined by "|||".
 * BasicInfo and SystemConfigs parse them lazily into Hashtables keyed by the BasicConfigNames and
 * SysConfName enum values, padding short data with defaults read from
 * FenbeNor.Components.Config.txt through Source.GetSource. GetBasicConfigString and
 * GetSystemConfigString pack the tables back into text, and Update drops the cached instance so
 * the next Current read reloads from the database.
 */
using System;
using System.Web;
using System.Data;
using System.Collections;
using FenbeNor.Components.Business.Configs;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.Business
{
	/// <summary>
	/// 取得、更新及维护网站基本信息的类.
	/// 在使用 SQLServerDAL.Config 表中数据时都是从内存调用.
	/// </summary>
	public class Config : DbBaseClass
	{
		#region 私有变量

		/// <summary>
		/// Process-wide defaults: entry 0 holds the basic defaults and entry 1 the system defaults,
		/// each joined by "||". DefaultConfigs fills this once.
		/// </summary>
		private static string[] defaultConfigs;
		/// <summary>
		/// Working copy of the BasicConfig pieces in BasicConfigNames order; GetBasicInfo fills it
		/// and GetBasicConfigString writes back into it before joining.
		/// </summary>
		private string[] basicConfigValues;

		private int id = 0;
		private string shopName = "";
		private string domain = "";
		private string keyWords = "";
		private string description = "";
		private string email = "";
		private string footInfo = "";
		private string serverClause = string.Empty;
		private string otherConfig = "";
		private string filter = "";
		private string basicConfig = "";
		private Hashtable basicInfo = new Hashtable();
		private string defaultTemplate = "";
		private string systemConfig = "";
		/// <summary>
		/// Working copy of the SystemConfig pieces in SysConfName order, filled by GetSystemConfigs
		/// and rewritten by GetSystemConfigString.
		/// </summary>
		private string[] systemConfigValue = null;
		private Hashtable systemConfigs = new Hashtable();
		private string cacheConfig = "";

		/// <summary>
		/// Separator of the stored packed strings; the defaults text uses "||" instead, so the two
		/// kinds of text are split differently.
		/// </summary>
		private string replaceStr = "|||";

		public static string[] ShopGoodsType = { "手机/通讯设备/卡",
		"电脑/软件/网络/办公",
		"随身视听/音响/耳机",
		"数码相机/摄像摄影",
		"家用电子电器",
		"女装/女士精品/童装",
		"男装/男士精品",
		"彩妆/香水/护肤/保健",
		"宠物及用品",
		"珠宝首饰/手表/眼镜",
		"工艺品/礼品/鲜花/明星",
		"汽车/摩托/自行车",
		"住宅/商铺/办公楼租售",
		"玩具/模型",
		"物流/成人用品/五花八门",
		"电玩/游戏/动漫/周边",
		"电影/电视/音乐/曲艺",
		"家居日用/装饰/食品/妇幼",
		"邮币/古董/字画/收藏",
		"运动休闲和防身用品",
		"书籍/报纸/杂志/光盘",
		"妇幼/儿童用品",
		"网络游戏虚拟商品",
		"其他类别"};

        public static bool IsComplexFont = false;

		#endregion

		#region 构造函数

		/// <summary>
		/// 从数据库取得配置信息初始化本对象的构造函数.
		/// </summary>
		public Config()
		{
			// A null row makes InitData set haveError and leaves every field at its initial value.
			dataRow = Provider.GetConfigInfo();
			InitData(dataRow);
		}

		#endregion

		#region 内部动作方法

		/// <summary>
		/// 根据 dr 初始化本对象.
		/// </summary>
		private void InitData(DataRow dr)
		{
			if (dr != null)
			{
				id = Convert.ToInt32(dr["ConfigID"]);
				shopName = dr["ShopName"].ToString();
				domain = dr["Domain"].ToString();
				keyWords = dr["KeyWords"].ToString();
				description = dr["Description"].ToString();
				email = dr["Email"].ToString();
				footInfo = dr["FootInfo"].ToString();
				otherConfig = dr["OtherConfig"].ToString();
				filter = dr["Filter"].ToString();
				basicConfig = dr["BasicConfig"].ToString();
				defaultTemplate = dr["DefaultTemplate"].ToString();
				systemConfig = Convert.ToString(dr["systemConfig"]);
				// CacheConfig and ServerClause are read only if the row's table has those columns;
				// otherwise both keep their initial values.
				if (dr.Table.Columns["CacheConfig"]!=null)
				{
					cacheConfig = dr["CacheConfig"].ToString();
				}
				if (dr.Table.Columns["ServerClause"]!=null)
				{
					serverClause = dr["ServerClause"].ToString();
				}
			}
			else
			{
				haveError = true;
			}
		}

		/// <summary>
		/// 初始化 basicinfo.
		/// </summary>
		private Hashtable GetBasicInfo(string bc)
		{
			// After padding by CheckBasicConfigLength, pieces are assigned in enum order: the
			// first piece to the first BasicConfigNames value, and so on, each passed through
			// Sit.RestoreConfig.
			basicConfigValues = Sit.Split(bc, replaceStr);
			int index = 0;
			CheckBasicConfigLength();
			foreach (BasicConfigNames n in Enum.GetValues(Type.GetType("FenbeNor.Components.Business.Configs.BasicConfigNames")))
			{
				basicInfo[n] = Sit.RestoreConfig(basicConfigValues[index]);
				index++;
			}

			return basicInfo;
		}

		/// <summary>
		/// 检查 DEFAULTCONFIGS.
		/// </summary>
		private void CheckBasicConfigLength()
		{
			string[] defaultconfig = GetDefaultBasicConfig();
			// Covers a table set through the BasicInfo setter and never parsed; in that case the
			// stored string is split here.
			if (basicConfigValues == null)
			{
				basicConfigValues = Sit.Split(basicConfig, replaceStr);
			}
			// When there are fewer stored pieces than defaults, they are copied over the front of
			// the defaults array, so the missing tail takes default values. Example: "a|||b" gives
			// 2 pieces, and with defaults d0..d3 the result is a, b, d2, d3. When there are as
			// many stored pieces or more, they are kept unchanged.
			if (defaultconfig.Length > basicConfigValues.Length)
			{
				basicConfigValues.CopyTo(defaultconfig, 0);
				basicConfigValues = defaultconfig;
			}
		}

		/// <summary>
		/// 检查 DEFAULTCONFIGS.
		/// </summary>
		private void CheckSystemConfigLength()
		{
			string[] defaultconfig = GetDefaultSystemConfig();
			if (defaultconfig.Length > systemConfigValue.Length)
			{
				// A single empty piece, as from an empty stored string, is dropped so every
				// default survives instead of the first becoming blank.
				if (systemConfigValue.Length == 1 && systemConfigValue[0] == string.Empty)
				{
					systemConfigValue = new string[0];
				}
				systemConfigValue.CopyTo(defaultconfig, 0);
				systemConfigValue = defaultconfig;
			}
		}

		/// <summary>
		/// 获取 DEFAULTCONFIGS.
		/// </summary>
		public static string[] GetDefaultBasicConfig()
		{
			// Defaults are split on "||", the form that DefaultConfigs normalizes the text to.
			string[] cs = Sit.Split(DefaultConfigs[0], "||");

			return cs;
		}

		/// <summary>
		/// 获取 DEFAULTCONFIGS.
		/// </summary>
		public static string[] GetDefaultSystemConfig()
		{
			return Sit.Split(DefaultConfigs[1], "||");
		}

		/// <summary>
		/// 获取 默认的配置 .
		/// </summary>
		public static string[] DefaultConfigs
		{
			get
			{
                // The static field is filled on first use; an array cached under
                // "GetDefaultConfig" is reused if present, otherwise the text source is read and
                // cached.
                if (defaultConfigs == null)
                {
                    string[] c;
                    string key = "GetDefaultConfig";
                    object o = Cache.GetCache(key);
                    if (o == null)
                    {
                        c = Source.GetSource("FenbeNor.Components.Config.txt");
                        for (int i = 0; i < c.Length; i++)
                        {
                            // Each "|| " becomes "||", so a space after a separator in the source
                            // text does not start the next default value.
                            c[i] = c[i].Replace("|| ", "||");
                        }
                        Cache.AddCache(key, c);
                    }
                    else
                    {
                        c = (string[])o;
                    }
                    defaultConfigs = c;
                }

                return defaultConfigs;
			}
		}

		/// <summary>
		/// 初始化 SystemConfigs.
		/// </summary>
		private Hashtable GetSystemConfigs(string bc)
		{
			systemConfigValue = Sit.Split(bc, replaceStr);
			int index = 0;
			CheckSystemConfigLength();
			foreach (SysConfName n in Enum.GetValues(Type.GetType("FenbeNor.Components.Business.Configs.SysConfName")))
			{
				// SysConfName may have more values than there are pieces; the loop stops at the
				// last piece, so later names get no entry.
				if (index >= systemConfigValue.Length)
				{
					break;
				}
				systemConfigs[n] = Sit.RestoreConfig(systemConfigValue[index]);
				index++;
			}

			return systemConfigs;
		}

		/// <summary>
		/// 将BasicInfo连城字符串并返回,并编码存储 ||// 及  *|*.
		/// </summary>
		public string GetBasicConfigString()
		{
			string ps;
			// Reading BasicInfo first fills the table from basicConfig if it is empty, so the else
			// branch runs only when the table stays empty; then the stored text is returned with
			// only Sit.GetFilterSql applied.
			if (BasicInfo.Count != 0)
			{
				int index = 0;
				CheckBasicConfigLength();

				foreach (BasicConfigNames n in Enum.GetValues(Type.GetType("FenbeNor.Components.Business.Configs.BasicConfigNames")))
				{
					// Each entry is turned into text with ToString and passed through
					// Sit.ConfigReplace into its enum position. Pieces past the last enum value
					// keep their previous text and are joined too. Example: if ConfigReplace
					// leaves them as they are, entries "x", 5 and "y" join to "x|||5|||y".
					basicConfigValues[index] = Sit.ConfigReplace(basicInfo[n].ToString());
					index++;
				}

				ps = string.Join(replaceStr, basicConfigValues);
			}
			else
			{
				ps = basicConfig;
			}
			ps = Sit.GetFilterSql(ps);
			return ps;
		}

		/// <summary>
		/// 将SystemConfigs连城字符串并返回,并编码存储 ||// 及  *|*.
		/// </summary>
		public string GetSystemConfigString()
		{
			string ssp;
			if (SystemConfigs.Count != 0)
			{
				int index = 0;
				CheckSystemConfigLength();
				foreach (SysConfName n in Enum.GetValues(Type.GetType("FenbeNor.Components.Business.Configs.SysConfName")))
				{
					// Stops at the piece count, as GetSystemConfigs does, so names beyond it are
					// not written.
					if (index >= systemConfigValue.Length)
					{
						break;
					}
					systemConfigValue[index] = Sit.ConfigReplace(SystemConfigs[n].ToString());
					index++;
				}
				ssp = string.Join(replaceStr, systemConfigValue);
			}
			else
			{
				ssp = systemConfig;
			}
			ssp = Sit.GetFilterSql(ssp);
			return ssp;
		}

		#endregion

		#region 默认数据库动作

		/// <summary>
		/// 更新当前配置信息.
		/// </summary>
		public void Update()
		{
            // Dropping the cached Config means the next Config.Current builds a fresh instance
            // from the database instead of returning this one.
            Cache.RemoveCache("GetCurrentConfig");

			Provider.ConfigUpdate(this);
		}

		#endregion

		#region 系统专用动作

		/// <summary>
		/// 判断数据库是否已经初始化.
		/// </summary>
		public static bool DataBaseIsInited()
		{
			bool inited = true;
			// Only the value "0" of the "Inited" setting gives false; any other value, including a
			// missing one, counts as initialized.
			if (Sit.GetWebConfig("Inited") == "0")
			{
				inited = false;
			}
			return inited;
		}

		/// <summary>
		/// 取得当前系统基本基本.
		/// </summary>
		public static Config Current
		{
			get
			{
                string key = "GetCurrentConfig";
                Config cfg;
                object cb = Cache.GetCache(key);
                // On a cache miss a new Config loads from the database and is stored, so callers
                // share one instance and its Hashtables until the entry is removed.
                if (cb == null)
                {
                    cfg = new Config();
                    Cache.AddCache(key, cfg);
                }
                else
                {
                    cfg = (Config)cb;
                }

                return cfg;
			}
		}

		/// <summary>
		/// 配置更新类.
		/// </summary>
		public static UpdateConfig UpdateConfig
		{
			get
			{
				// Each access builds a new object, as do BuildMapConfig, IndexConfig and
				// BasicConfig below; hold the returned reference when setting several values on
				// it.
				return new UpdateConfig();
			}
		}

		/// <summary>
		/// 配置更新类.
		/// </summary>
		public static BuildMapConfig BuildMapConfig
		{
			get
			{
				return new BuildMapConfig();
			}
		}

		/// <summary>
		/// 配置更新类.
		/// </summary>
		public static FenbeNor.Components.Configs.IndexConfig IndexConfig
		{
			get
			{
				return new FenbeNor.Components.Configs.IndexConfig();
			}
		}

		/// <summary>
		/// 配置更新类.
		/// </summary>
		public static FenbeNor.Components.Configs.BasicConfig BasicConfig
		{
			get
			{
				return new FenbeNor.Components.Configs.BasicConfig();
			}
		}

		#endregion

		#region 有关属性

		/// <summary>
		/// 默认为 0.
		/// </summary>
		public int ID
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		/// <summary>
		/// 商店名称.
		/// </summary>
		public string ShopName
		{
			get
			{
				return shopName;
			}
			set
			{
				// Setters store the value after Sit.GetReplacedSqlString and the getter returns
				// that stored form; InitData assigns fields directly, so database values bypass
				// it.
				shopName = Sit.GetReplacedSqlString(value);
			}
		}

		/// <summary>
		/// 绑定的域名,不含http://.
		/// </summary>
		public string Domain
		{
			get
			{
				return domain;
			}
			set
			{
				domain = Sit.GetReplacedSqlString(value);
			}
		}

		/// <summary>
		/// 此项信息目前还没有在前台显示.
		/// </summary>
		public string KeyWords
		{
			get
			{
				return keyWords;
			}
			set
			{
				keyWords = Sit.GetReplacedSqlString(value);
			}
		}

		/// <summary>
		/// 此项信息目前还没有在前台显示.
		/// </summary>	
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = Sit.GetReplacedSqlString(value);
			}
		}

		/// <summary>
		/// 供给会员的客服邮箱.
		/// </summary>
		public string Email
		{
			get
			{
				return email;
			}
			set
			{
				email = Sit.GetReplacedSqlString(value);
			}
		}

		/// <summary>
		/// 页面页脚信息.
		/// </summary>
		public string FootInfo
		{
			get
			{
				return footInfo;
			}
			set
			{
				footInfo = Sit.GetReplacedSqlString(value);
			}
		}

		/// <summary>
		/// 服务条款信息.
		/// </summary>
		public string ServerClause
		{
			get
			{
				return serverClause;
			}
			set
			{
				serverClause = Sit.GetReplacedSqlString(value);
			}
		}

		public string OtherConfig
		{
			get
			{
				return otherConfig;
			}
			set
			{
				otherConfig = Sit.GetReplacedSqlString(value);
			}
		}

		public string Filter
		{
			get
			{
				return filter;
			}
			set
			{
				filter = Sit.GetReplacedSqlString(value);
			}
		}

		public string SystemConfig
		{
			get
			{
				return systemConfig;
			}
			set
			{
				// Setting this after SystemConfigs has been filled does not refill the table, so
				// GetSystemConfigString packs the table, not the new text.
				systemConfig = Sit.GetReplacedSqlString(value);
			}
		}

		public Hashtable BasicInfo
		{
			get
			{
				// An empty table is taken as not yet loaded, so it is parsed lazily on first read;
				// a table emptied by a caller is rebuilt from the stored string. The shared
				// Config.Current is read by requests and the timer at once, so one thread fills it.
				lock (basicInfo)
				{
					if (basicInfo.Count == 0)
					{
						GetBasicInfo(basicConfig);
					}
				}
				return basicInfo;
			}
			set
			{
				// A table set here replaces the parsed one; if it is non-empty it is not
				// re-parsed, and GetBasicConfigString reads its entries by enum key.
				basicInfo = value;
			}
		}

		public Hashtable SystemConfigs
		{
			get
			{
				// Same lazy fill as BasicInfo, from the SystemConfig text through
				// GetSystemConfigs.
				lock (systemConfigs)
				{
					if (systemConfigs.Count == 0)
					{
						GetSystemConfigs(systemConfig);
					}
				}
				return systemConfigs;
			}
			set
			{
				systemConfigs = value;
			}
		}

		/// <summary>
		/// 当前默认模板名称如 Style1.
		/// </summary>
		public string CurrentTemplate
		{
			get
			{
				return  defaultTemplate;
			}
			set
			{
				defaultTemplate = Sit.GetReplacedSqlString(value);
			}
		}

		/// <summary>
		/// 缓存的生成属性.
		/// </summary>
		public string CacheConfig
		{
			get
			{
				return cacheConfig;
			}
			set
			{
				// Unlike the other string setters, this stores the value without
				// Sit.GetReplacedSqlString.
				cacheConfig = value;
			}
		}


		#endregion
	}
}
