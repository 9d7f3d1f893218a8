/*
 * Represents one skin folder under the site's Skin directory and loads its skin.config. The
 * constructor resolves the folder path, marks an error when the folder or the file is missing,
 * then reads the root element's summary, configs and goodsClassTemplate sections into fields and
 * settings objects. Anything absent keeps its field default, and the settings getters create
 * default objects on demand so they never return null. Current keeps one instance per template
 * name in the cache, built from Config.Current.CurrentTemplate; assigning to Current drops that
 * entry so the next read reloads the file.
 */
using System;

using System.Xml;
using System.Data;
using FenbeNor.Components.Business.SkinConfig;


namespace FenbeNor.Components.Utility
{
    public class CYVORIASkin
    {
        /// <summary>
        /// Public static fields: changing either one moves the path of every skin, because
        /// TemplateRoot and ConfigFileFullPath read them on each call.
        /// </summary>
        public static string ConfigFileName = "skin.config";
        public static string TemplateFolderName = "Skin";
        
        /// <summary>
        /// Set when the skin folder or its config file does not exist; a malformed XML file does
        /// not set it.
        /// </summary>
        private bool haveError = false;
        
        private AGoods aGoods = null;
        private GoodsCenter goodsCenter = null;
        private PageNumberStyle pageNumberStyle = null;
        private GoodsClassTemplate goodsClassTemplate=null;


        /// <summary>
        /// 模板目录
        /// </summary>
        string folderName = string.Empty;
        
        string name = "";
        string defaultGoodsImage = "/images/Default_Pic_Small.gif";
        
        string description = "";
        string author = "示例官方";
        string language = "简体中文";
        string templateImage="/images/DefaultTemplate.gif";
        DateTime publishDate = DateTime.Now;
        
 
        /// <summary>
        /// FolderName must be set first because TemplatePath and ConfigFileFullPath are derived
        /// from it. The config file is still read when the folder check fails; a missing file then
        /// leaves every default in place.
        /// </summary>
        public CYVORIASkin(string name)
        {
            FolderName = name;
            if (!CheckSkinExist(TemplatePath))
            {
                haveError = true;
            }

            InitXMLFileConifg();
        }


        private void InitXMLFileConifg()
        {
            string fileName = this.ConfigFileFullPath;
            if (Business.SFile.ExistsFile(fileName))
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities named in the file are not fetched
                // while loading.
                doc.XmlResolver = null;
                bool haveError1 = false;
                try
                {
                    doc.Load(fileName);
                }
                catch (XmlException ex)
                {
                    // A parse error is written into the current HTTP response and all sections are
                    // skipped, so the skin keeps its defaults; in debug mode the exception
                    // propagates instead.
                    Sit.Current.Response.Write(ex.Message+"<br>");
                    haveError1 = true;
                    if (Sit.IsDebug)
                    {
                        throw;
                    }
                }
                // All three readers expect the document element to be named root. Any other name
                // gives null, and each reader returns at once.
                if (!haveError1)
                {
                    InitSummary(doc["root"]);
                    InitConfig(doc["root"]);
                    InitGoodsClassTemplate(doc["root"]);
                }
            }
            else
            {
                haveError = true;
            }
        }

        public bool HaveError
        {
            get { return haveError; }
        }

        private void InitConfig(XmlElement xe)
        {
            if (xe != null)
            {
                // Settings live under root/configs. Without that element none of the three objects
                // is created, and the lazy getters supply defaults.
                xe = xe["configs"];
            }
            if (xe == null)
            {
                return;
            }
            // The element name is aGood, in the singular. A missing child passes null and the
            // constructors keep their defaults, so all three objects exist whenever configs does.
            XmlElement xeList = xe["aGood"]; 
            aGoods = new AGoods(xeList);

            xeList = xe["goodsCenter"];
            goodsCenter = new GoodsCenter(xeList);

            xeList = xe["pageNumberStyle"];
            pageNumberStyle = new PageNumberStyle(xeList);

        }

        private void InitSummary(XmlElement xe)
        {
            if (xe == null)
            {
                return;
            }
            // Each child of summary is optional; only those present replace the field values.
            if (xe["summary"]==null)
            {
                return;
            }

            xe = xe["summary"];
           
            XmlElement xeList = xe["skinName"];
            if (xeList != null)
            {
                this.Name = xeList.InnerText;
            }
            xeList = xe["defaultGoodsImage"];
            if (xeList != null)
            {
                this.DefaultGoodsImage = xeList.InnerText;
            }
            xeList = xe["description"];
            if (xeList != null)
            {
                this.Description = xeList.InnerText;
            }
            xeList = xe["templateImage"];
            if (xeList != null)
            {
                this.TemplateImage = xeList.InnerText;
            }
            xeList = xe["author"];
            if (xeList != null)
            {
                this.Author = xeList.InnerText;
            }
            xeList = xe["language"];
            if (xeList != null)
            {
                this.Language = xeList.InnerText;
            }
   
            xeList = xe["publishDate"];
            if (xeList != null)
            {
                // Text that Sit.IsDate rejects falls back to the current time; a missing element
                // leaves the time at which the object was created.
                publishDate = Sit.IsDate(xeList.InnerText) ? Convert.ToDateTime(xeList.InnerText) : DateTime.Now;
            }

        }



        /// <summary>
        /// 初始化商品分类模板 
        /// </summary>
        /// <param name="xe"></param>
        private void InitGoodsClassTemplate(XmlElement xe)
        {
            if (xe == null)
            {
                return;
            }
            if (xe["goodsClassTemplate"] == null)
            {
                return;
            }


            // The indexer returns the first child element with this name, so only the first
            // goodsClassTemplate entry is read here.
            XmlElement xeList = xe["goodsClassTemplate"];
            goodsClassTemplate = new GoodsClassTemplate(xeList);
           
        }

        #region 方法

     
        private bool CheckSkinExist(string path)
        {
            return System.IO.Directory.Exists(path);
        }

        /// <summary>
        /// 路径和创建时间和表名
        /// </summary>
        /// <returns></returns>
        public static DataTable GetTableOfTemplates()
        {
            DataTable dt = new DataTable();
          
            // Each entry is a full folder path. The loop index doubles as DirectoryID, so the IDs
            // follow the order of the returned array.
            string[] foldername=Sit.GetTemplateFolders();

            dt.Columns.Add("DirectoryID");
            dt.Columns.Add("DirectoryName");
            dt.Columns.Add("DirectoryCreateDate");
            DataRow dr;
            System.IO.DirectoryInfo[] foldersInfo = new System.IO.DirectoryInfo[foldername.Length];
            
            for (int i=0;i<foldername.Length;i++)
            {
               
                foldersInfo[i]=new System.IO.DirectoryInfo(foldername[i]);
                dr = dt.NewRow();
                dr["DirectoryID"] =i;
                // Keeps the text after the last backslash, so a path ending in \Skin\blue gives
                // blue. A path with no backslash is kept whole, because LastIndexOf returns -1 and
                // the substring starts at 0.
                dr["DirectoryName"] = foldername[i].Substring(foldername[i].LastIndexOf('\\')+1);
                dr["DirectoryCreateDate"] = foldersInfo[i].CreationTime;
                dt.Rows.Add(dr);
            }
            return dt;
        }





        /// <summary>
        /// 获取分类模板清单
        /// </summary>
        /// <returns></returns>
        public static DataTable GetGoodsClassTemplate()
        {
            DataSet ds = new DataSet();

            return new DataTable();
        }



        #endregion


        #region 属性
        public static CYVORIASkin Current
        {
            get
            {
                // The template name is both the folder to load and the cache key, so switching
                // templates in Config yields a different cached skin.
                string strCurrentTemplate = Business.Config.Current.CurrentTemplate;
                object skinObj = Cache.GetCache(strCurrentTemplate);
                CYVORIASkin skin;
                if (skinObj == null)
                {
                    skin = new CYVORIASkin(strCurrentTemplate);
                    Cache.AddCache(strCurrentTemplate, skin, true);
                }
                else
                {
                    skin = (CYVORIASkin)skinObj;
                }
                return skin;
            }
            set
            {
                // The assigned value is not stored. Assigning anything, even null, only evicts the
                // current template's entry, so the next get rebuilds it from disk.
                Cache.RemoveCache(Business.Config.Current.CurrentTemplate);
            }
        }


        /// <summary>
        /// 模板根目录
        /// </summary>
        public string TemplateRoot
        {
            // Paths are joined with backslashes. If Sit.SiteRootAndPath is C:\web\ and the folder
            // is blue, TemplatePath is C:\web\Skin\blue\ and ConfigFileFullPath is
            // C:\web\Skin\blue\skin.config.
            get { return Sit.SiteRootAndPath + TemplateFolderName + "\\"; }
        }


        /// <summary>
        /// 模板图片
        /// </summary>
        public string TemplateImage
        {
            get { return templateImage; }
            set { templateImage = value; }
        }


        /// <summary>
        /// 皮肤目录完整路径
        /// </summary>
        public string TemplatePath
        {
            get { return TemplateRoot + FolderName + "\\"; }
        }
       

        /// <summary>
        /// 皮肤目录
        /// </summary>
        public string FolderName
        {
            get { return folderName; }
            set { folderName = value; }
        }

        /// <summary>
        /// 配置文件完整路径
        /// </summary>
        public string ConfigFileFullPath
        {
            get { return this.TemplatePath + ConfigFileName; }
        }


        /// <summary>
        /// 皮肤名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        /// <summary>
        /// 商品图片
        /// </summary>
        public string DefaultGoodsImage
        {
            get { return defaultGoodsImage; }
            set { defaultGoodsImage = value; }
        }

        /// <summary>
        /// 模板说明
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// 模板创建作者
        /// </summary>
        public string Author
        {
            get { return author; }
            set { author = value; }
        }
        /// <summary>
        /// 步版支持的语言
        /// </summary>
        public string Language
        {
            get { return language; }
            set { language = value; }
        }

        /// <summary>
        /// 发布日期
        /// </summary>
        public DateTime PublishDate
        {
            get { return publishDate; }
            set { publishDate = value; }
        }


        /// <summary>
        /// 商品默认相关设置
        /// </summary>
        public AGoods AGoods
        {
            get
            {
                // Created on first read when the config had no configs section, so callers always
                // get an object; setting null only leads to a fresh default on the next read.
                if (aGoods==null)
                {
                    aGoods = new AGoods();
                }
                return aGoods;
            }
            set { aGoods = value; }
        }


        public GoodsCenter GoodsCenter
        {
            get
            {
                if (goodsCenter==null)
                {
                    goodsCenter = new GoodsCenter();
                }
                return goodsCenter;
            }
            set { goodsCenter = value; }
        }

        public PageNumberStyle PageNumberStyle
        {
            get
            {
                if (pageNumberStyle==null)
                {
                    pageNumberStyle = new PageNumberStyle();
                }
                return pageNumberStyle;
            }
            set { pageNumberStyle = value; }
        }

        #endregion
    }
}
