/*
 * Loads URL rewrite rules from Rewrite.config at the site root and keeps them in the shared cache.
 * GetOptions reads the staticUrl or the realUrl section, depending on whether the EnableRewrite
 * basic setting is "1", and turns each child node into a RewriteItem. It caches two tables: key
 * string to value, and name to item. GetRewriteItem and the RewriteItem property read the name
 * table and load it when needed. GetCurrentConfig caches one RewriteConfig instance, and
 * ClearCache drops both tables so the next GetOptions call rereads the file, though an instance
 * that already holds its name table keeps it.
 */
using System;
using System.Xml;
using System.Data.OleDb;
using System.Collections;

namespace FenbeNor.Components.Utility
{
    /// <summary>
    /// RewriteConfig 的摘要说明。
    /// </summary>
    public class RewriteConfig
    {

        public static void ClearCache()
        {
            Cache.RemoveCache(CacheNames[0]);
            Cache.RemoveCache(CacheNames[1]);
        }

        public RewriteConfig()
        {
            GetOptions();
        }

        private RewriteItem[] rewriteItems = null;

        /// <summary>
        /// Maps name to RewriteItem; filled by GetOptions on a cache miss, or taken from the cache
        /// entry otherwise.
        /// </summary>
        private Hashtable rewriteItem = null;
        public Hashtable RewriteItem
        {
            get
            {
                if (rewriteItem == null)
                {
                    // On a cache hit GetOptions returns without setting the field, so the table is
                    // then read from the cache directly.
                    GetOptions();
                    if (rewriteItem == null)
                        rewriteItem = (Hashtable)Cache.GetCache(CacheNames[1]);
                }
                return rewriteItem;
            }
            set
            {
                rewriteItem = value;
            }
        }


        public Hashtable GetOptions()
        {
            string cacheKey = CacheNames[0];
            object obj = Cache.GetCache(cacheKey);
            object obj2 = Cache.GetCache(CacheNames[1]);
            // Both entries must be present; if either has been evicted, the file is reread and
            // both entries are replaced.
            if (obj == null || obj2 == null)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Sit.SiteRootAndPath + "Rewrite.config");

                Hashtable dict = new Hashtable();//定义便于查询的哈希表
                XmlElement xe;
                // Only the value "1" selects staticUrl; any other value selects realUrl.
                if (Business.Config.Current.BasicInfo[Business.Configs.BasicConfigNames.EnableRewrite].ToString() == "1")
                {
                    xe = doc["urlwriteConfig"]["staticUrl"];
                }
                else
                {
                    xe = doc["urlwriteConfig"]["realUrl"];
                }
                rewriteItems = new RewriteItem[xe.ChildNodes.Count];
                this.RewriteItem = new Hashtable();
                for (int i = 0; i < rewriteItems.Length; i++)
                {
                    rewriteItems[i] = new RewriteItem(xe.ChildNodes[i]);
                    this.RewriteItem[rewriteItems[i].Name] = rewriteItems[i];
                    // Hashtable.Add throws if two items share the same concatenated key string,
                    // whereas a repeated name in the line above just replaces the earlier item.
                    dict.Add(rewriteItems[i].KeyString, rewriteItems[i].Value);
                }
                Cache.AddCache(CacheNames[1], this.RewriteItem, true);
                Cache.AddCache(cacheKey, dict, true);
                return dict;
            }
            else
                return (Hashtable)obj;
        }

        public RewriteItem GetRewriteItem(string name)
        {
            string key = CacheNames[1];
            //如果哈希表尚未获取
            if (this.RewriteItem == null)
            {
                object o = Cache.GetCache(key);
                if (o == null)
                {
                    this.GetOptions();
                }
                else
                {
                    this.RewriteItem = (Hashtable)o;
                }
            }
            // A missing name yields a new RewriteItem rather than null, with empty Name, Value and
            // Keys and null Editables.
            object obj = this.RewriteItem[name];

            RewriteItem ri = new RewriteItem();
            if (obj != null)
            {
                ri = (RewriteItem)RewriteItem[name];
            }

            return ri;
        }

        static string[] CacheNames = { "GetOptionsRewrite", "GetRewriteItem_rewriteItem" };

        /// <summary>
        /// The instance is created once and reused for as long as the cache keeps it.
        /// </summary>
        public static RewriteConfig GetCurrentConfig()
        {
            string key = "GetCurrentConfigRewriteConfig";
            object obj = Cache.GetCache(key);
            if (obj == null)
            {
                RewriteConfig rc = new RewriteConfig();
                Cache.AddCache(key, rc, true);
                return rc;
            }

            return ((RewriteConfig)obj);
        }
    }

    ///<summary>
    /// 实现RewriteItem管理表的目标对象模型。
    ///</summary>
    public class RewriteItem
    {
        ///<summary>
        /// 初始化RewriteItem类的新实例。
        ///</summary>
        public RewriteItem() { }

        ///<summary>
        /// 初始化RewriteItem类的新实例。
        ///</summary>
        public RewriteItem(XmlNode ex)
        {
            InitData(ex);
        }


        private void InitData(XmlNode ex)
        {
            int i = 0;
            Hashtable hs = new Hashtable();
            // Reads key0, key1 and so on in order and stops at the first missing index, so key0
            // and key2 without key1 give only key0.
            while (ex.Attributes["key" + i] != null)
            {
                hs.Add("key" + i, ex.Attributes["key" + i].Value);
                i++;
            }
            i = 0;
            keys = new string[hs.Count];
            for (int j = 0; j < hs.Keys.Count; j++)
            {

                keys[i] = hs["key" + i].ToString();
                i++;
            }

            // The name, value and editable attributes are required; a missing one makes .Value
            // throw NullReferenceException.
            this.Name = ex.Attributes["name"].Value;
            this.Value = ex.Attributes["value"].Value;
            this.editable = ex.Attributes["editable"].Value;
            // editable is a comma list, e.g. "a,b" gives two entries.
            this.editables = editable.Split(',');

        }


        string name = string.Empty;
        ///<summary>
        /// 属性表识。
        ///</summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        string _value = string.Empty;
        ///<summary>
        /// 属性表识。
        ///</summary>
        public string Value
        {
            get { return this._value; }
            set { this._value = value; }
        }

        /// <summary>
        /// 属性表识。
        /// </summary>
        public string KeyString
        {
            get
            {
                // Keys are joined without a separator, so "x" and "y" give "xy"; this is the
                // lookup key of the table GetOptions builds.
                return string.Concat(keys);
            }
        }

        string editable = "";
        ///<summary>
        /// 属性表识。
        ///</summary>
        public string Editable
        {
            get { return this.editable; }
            set { this.editable = value; }
        }

        string[] keys = new string[0];
        ///<summary>
        /// 属性表识。
        ///</summary>
        public string[] Keys
        {
            get { return this.keys; }
            set { this.keys = value; }
        }

        string[] editables = null;
        ///<summary>
        /// 属性表识。
        ///</summary>
        public string[] Editables
        {
            get { return this.editables; }
            set { this.editables = value; }
        }

    }
}
