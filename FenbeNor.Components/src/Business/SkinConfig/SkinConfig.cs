/*
 * Holds skin settings read from a skin's XML configuration. Each settings class starts from its
 * field defaults and, when given an element, overwrites only the values whose attributes or text
 * are present, using GetAttribute from the shared base. CYVORIASkin passes elements to AGoods,
 * GoodsCenter and PageNumberStyle. GoodsClassTemplate can also be built from a template file name:
 * it reads the whole skin configuration through a DataSet, keeps that table in the cache under one
 * fixed key, and takes the display file name from the matching row.
 */
using System;
using System.Data;
using System.Xml;
using FenbeNor.Components.Utility;


namespace FenbeNor.Components.Business.SkinConfig
{
    /// <summary>
    /// 模板配置基类
    /// </summary>
    public class BaseConfig
    {
        /// <summary>
        /// 获得xe中指定属性的内容
        /// </summary>
        /// <param name="xe">XML</param>
        /// <param name="attName">属性名称</param>
        /// <param name="originalValue">初始值</param>
        /// <returns>获得XML指定属性的内容</returns>
        protected string GetAttribute(XmlElement xe, string attName, object originalValue)
        {
            // originalValue must not be null, because its ToString supplies the fallback; a bool
            // default such as true becomes "True".
            string value = originalValue.ToString();
            // An attribute that is present wins even when its value is empty, so subTextCount=""
            // yields "" rather than the default.
            if (xe!=null&&xe.Attributes[attName]!=null)
            {
                value = xe.Attributes[attName].Value;
            }
            return value;
        }
        public BaseConfig()
        {

        }
    }


    /// <summary>
    /// 商品默认相关设置
    /// </summary>
    public class AGoods : BaseConfig
    {
        private int subTextCount = 20;
        public int SubTextCount
        {
            get { return subTextCount; }
            set { subTextCount = value; }
        }

        /// <summary>
        /// Stored as one '|'-joined string; the property splits it on each read.
        /// </summary>
        private string sortListType = "aGoods.ascx";
        /// <summary>
        /// 商品清单类别
        /// </summary>
        public string[] SortListType
        {
            get { 
                // An empty stored string falls back to the single default entry, so an empty
                // setting yields one default item rather than one empty item.
                if (sortListType==null||sortListType=="")
                {
                    return "aGoods.ascx".Split('|'); 
                }
                return sortListType.Split('|'); 
            }
            set { sortListType = string.Join("|", value); }
        }

        public AGoods()
        {

        }
        public AGoods(XmlElement xe)
        {
            InitData(xe);
        }

        public void InitData(XmlElement xe)
        {
            if (xe!=null )
            {
                // The current value serves as the fallback, so a missing attribute keeps 20;
                // Sit.GetIDForInit turns the string back into an int.
                this.SubTextCount = Sit.GetIDForInit(GetAttribute(xe, "subTextCount", this.SubTextCount));
                // The element text may separate names with '|', ',' or ';', and the setter rejoins
                // them with '|'. Example: "a.ascx,b.ascx;c.ascx" is stored as
                // "a.ascx|b.ascx|c.ascx" and read back as three items. Empty text is stored as ""
                // and read back as the default.
                this.SortListType = xe.InnerText.Split('|', ',',';');
                
            }
            
        }

    }

    /// <summary>
    /// 商品首页相关设置
    /// </summary>
    public class GoodsCenter : BaseConfig
    {
        private int cellCount = 4;

        /// <summary>
        /// 展现商品的格子数
        /// </summary>
        public int CellCount
        {
            get { return cellCount; }
            set { cellCount = value; }
        }
       
        public GoodsCenter()
        {

        }

        public GoodsCenter(XmlElement xe)
        {
            InitData(xe);
        }

        public void InitData(XmlElement xe)
        {
            if (xe!=null)
            {
                // Same pattern as AGoods: a missing cellCount attribute keeps 4.
                this.CellCount = Sit.GetIDForInit(GetAttribute(xe, "cellCount", this.CellCount));
             
            }


        }

    }
    /// <summary>
    /// 分页样式
    /// </summary>
  public class PageNumberStyle : BaseConfig
    {
        /// <summary>
        /// These defaults stay in force for any attribute the element lacks, and for every field
        /// when no element is given.
        /// </summary>
        private int pageSize = 12;
        private int pageShowCount = 3;
        private bool haveDropDownList = true;
        private bool haveGo = false;

        public PageNumberStyle()
        {

        }
        public PageNumberStyle(XmlElement xe)
        {
            InitData(xe);
        }

        public void InitData(XmlElement xe)
        {
            if (xe != null)
            {
                pageSize = Sit.GetIDForInit(GetAttribute(xe, "pageSize", this.PageSize));
                pageShowCount = Sit.GetIDForInit(GetAttribute(xe, "pageShowCount", this.PageShowCount));
                // The bool default passes through ToString and ToLower, so a missing attribute
                // gives "true" and keeps the drop-down list on.
                string havedropdown = GetAttribute(xe, "haveDropDownList", haveDropDownList).ToLower();
                // Only "true" in any letter case, or "1", turns it on; any other text such as
                // "yes" or "0" turns it off. HaveGo is not read here and changes only through its
                // setter.
                haveDropDownList = (havedropdown == "true" || havedropdown == "1") ? true: false;


            }
        }


        /// <summary>
        /// 页面上限
        /// </summary>
        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }

        /// <summary>
        /// 页面展现几个页码
        /// </summary>
        public int PageShowCount
        {
            get { return pageShowCount; }
            set { pageShowCount = value; }
        }

        /// <summary>
        /// 是否展现页码下拉列表
        /// </summary>
        public bool HaveDropDownList
        {
            get { return haveDropDownList; }
            set { haveDropDownList = value; }
        }

        /// <summary>
        /// 是否展现页码输入页码转向信息
        /// </summary>
        public bool HaveGo
        {
            get { return haveGo; }
            set { haveGo = value; }
        }
    }


    public class GoodsClassTemplate : BaseConfig
    {
        /// <summary>
        /// These three fields have only getters, so they change only through InitData or the
        /// file-name constructor.
        /// </summary>
        private string templateName = "默认类别模板";
        /// <summary>
        /// 模板名称
        /// </summary>
        public string TemplateName
        {
            get { return templateName; }
        }

        private string templateFileName = "SortList.ascx";
        /// <summary>
        /// 模板文件名
        /// </summary>
        public string TemplateFileName
        {
            get { return templateFileName; }
        }

        private string showGoodsFileName = "ShowGoods.ascx";
        /// <summary>
        /// 商品显示页面文件名
        /// </summary>
        public string ShowGoodsFileName
        {
            get { return showGoodsFileName; }
        }

        public GoodsClassTemplate()
        {
        }

        public GoodsClassTemplate(string classfile)
        {
            // The template list may come from the cache. A table without a fileName column, as
            // when the config file is missing, leaves all the defaults.
            DataTable dt = GetGoodsClassTemplate();
            if (dt!=null && dt.Columns.Contains("fileName"))
            {
                // Builds a DataTable filter expression. Single quotes are doubled so that a name
                // like o'k stays inside the string literal, and null is matched as an empty name.
                DataRow[] drs = dt.Select("fileName='" + (classfile ?? string.Empty).Replace("'", "''") + "'");
                if (drs.Length>0)
                {
                    // Only the first matching row is used, and only its display file name is
                    // taken; the template name and file name keep their defaults.
                    showGoodsFileName =drs[0]["showGoodsFileName"].ToString();
                   
                }
                
            }
           

        }


        public GoodsClassTemplate(XmlElement xe)
        {
            InitData(xe);
        }

        public void InitData(XmlElement xe)
        {
            if (xe != null)
            {
                // Attributes override the current values one at a time; any attribute that is
                // absent keeps its value.
                templateName = GetAttribute(xe, "templateName", templateName);
                templateFileName = GetAttribute(xe, "fileName", templateFileName);
                showGoodsFileName = GetAttribute(xe, "showGoodsFileName", showGoodsFileName);
            }
        }

        /// <summary>
        /// 获取模版的分类模版清单
        /// </summary>
        /// <returns></returns>
        public DataTable GetGoodsClassTemplate()
        {
            DataTable dt = new DataTable();
            // The key does not include the template name, so whichever table is cached first is
            // returned to every instance until that entry leaves the cache.
            string cacheKey = "skinCache";
            Object obj = Cache.GetCache(cacheKey);
            if (obj != null)
            {
                dt = (DataTable)obj;
            }
            else
            {
                // The skin is built here for its ConfigFileFullPath. Its own loading constructs
                // GoodsClassTemplate from an XmlElement, and that path never calls back into this
                // method.
                Config config = Config.Current;


                CYVORIASkin skin = new CYVORIASkin(config.CurrentTemplate);
                if (SFile.ExistsFile(skin.ConfigFileFullPath))
                {
                    DataSet ds = new DataSet();
                    // ReadXml infers tables from the element structure, so each goodsClassTemplate
                    // element becomes a row with its attributes as columns.
                    ds.ReadXml(skin.ConfigFileFullPath);
                    // Without that section, a one-row table is made from this instance's current
                    // values, so callers still find the fileName and showGoodsFileName columns.
                    if (ds.Tables["goodsClassTemplate"] == null)
                    {
                        dt.Columns.Add("templateName");
                        dt.Columns.Add("fileName");
                        dt.Columns.Add("showGoodsFileName");
                        DataRow dr = dt.NewRow();
                        dr["templateName"] = templateName;
                        dr["fileName"] = templateFileName;
                        dr["showGoodsFileName"] = showGoodsFileName;
                        dt.Rows.Add(dr);
                    }
                    else
                    {
                        dt = ds.Tables["goodsClassTemplate"];
                    }
                    
                    // Only a table built from an existing file is cached. When the file is
                    // missing, an empty table with no columns is returned and the next call tries
                    // again.
                    Cache.AddCache(cacheKey, dt);
                }

            }
            return dt;

        }




    }
}
