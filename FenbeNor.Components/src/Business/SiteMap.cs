/*
 * Writes the site's XML sitemaps: one file each for goods, goods classes, help classes, help items
 * and bulletins, one for fixed pages, and an index file that points at all six. Each per-section
 * method loads a table into the inherited dataTable field and rebuilds the shared sb builder with
 * a header, one url entry per row and a footer. It then writes and logs the file under the site
 * root. The static CreateSiteMaps uses BuildMapConfig to decide whether a rebuild is due and
 * records the build time. GetAllLink separately builds a navigation table from the same data
 * sources.
 */
using System;
using System.Data;
using System.Text;
using FenbeNor.Components.Business.Configs;

namespace FenbeNor.Components.Business
{
	/// <summary>
	/// SiteMap 的摘要说明。
	/// </summary>
	public class SiteMap:DbBaseClass
	{
        /// <summary>
        /// 缓存需要生成地图文件的xml文件夹名称
        /// </summary>
        public static string[] FileNames = { "Cyvoria_SiteMaps.xml", "Cyvoria_Maps.xml" };
        /// <summary>
        /// Shared scratch builder; each map method assigns a fresh builder before use, so content
        /// never carries over from the previous map.
        /// </summary>
        StringBuilder sb;
        /// <summary>
        /// Base URL, always ending in '/', which MapUrl and CreateIndexMaps put in front of every
        /// relative link.
        /// </summary>
        string SiteUrl = "";
        /// <summary>
        /// 构造方法
        /// </summary>
        public SiteMap()
		{
            SiteUrl = Sit.SiteUrlAndPath;
            // Adds a trailing slash when it is missing, so a base ending in "shop" becomes "shop/"
            // and relative names such as "HelpCenter.aspx" join without a gap.
            if (SiteUrl.Substring(SiteUrl.Length - 1) != "/")
                SiteUrl = SiteUrl + "/";
		}
        #region 私有方法
        /// <summary>
        /// 生成商品地图
        /// </summary>
        private void CreateGoodsMap()
        {
            Goods good = new Goods();
            this.dataTable = good.GetGoods();
            // When the goods query returns null, no goods map is written in this run, yet
            // CreateIndexMaps still lists Cyvoria_GoodsMap.xml.
            if (this.dataTable != null)
            {
                sb = new StringBuilder();
                GetMapHeader(sb);
                for (int i = 0; i < this.dataTable.Rows.Count; i++)
                {
                    // Goods entries are marked "always", while every other section uses "weekly"
                    // or "monthly".
                    MapUrl(sb, UrlLink.GetGoodsLink(this.dataTable.Rows[i]["GoodsID"].ToString()), "always");
                }
                GetMapFooter(sb);
                SFile.AppendFileContent(Sit.SiteRootAndPath + "Cyvoria_GoodsMap.xml", sb.ToString(), false);
                SFile.AppendLog("生成商品地图", "Cyvoria_GoodsMap", true);
            }
        }
        /// <summary>
        /// 生成商品类别地图
        /// </summary>
        private void CreateClassMap()
        {
            GoodsSort gsort = new GoodsSort();
            this.dataTable = gsort.GetClassesByTable();
            // Same pattern as the goods map, keyed on ClassID; a null table skips the file.
            if (this.dataTable != null)
            {
                this.sb = new StringBuilder();
                this.GetMapHeader(this.sb);
                for (int i = 0; i < this.dataTable.Rows.Count; i++)
                {
                    this.MapUrl(sb, UrlLink.GetGoodClassLink(this.dataTable.Rows[i]["ClassID"].ToString()), "weekly");
                }
                this.GetMapFooter(this.sb);
                SFile.AppendFileContent(Sit.SiteRootAndPath + "Cyvoria_ClassMap.xml", this.sb.ToString(), false);
                SFile.AppendLog("生成商品类别地图", "Cyvoria_ClassMap", true);
            }
        }
        /// <summary>
        /// 生成帮助类别地图
        /// </summary>
        private void CreateHelpClassMap()
        {
            HelpClass helpclass = new HelpClass();
            this.dataTable = helpclass.GetHelpClass();
            if (this.dataTable != null) 
            {
                this.sb = new StringBuilder();
                this.GetMapHeader(this.sb);
                for (int i = 0; i < this.dataTable.Rows.Count; i++)
                {
                    this.MapUrl(sb, UrlLink.GetHelpClassLink(this.dataTable.Rows[i]["ClassID"].ToString()), "weekly");
                }
                this.GetMapFooter(this.sb);
                SFile.AppendFileContent(Sit.SiteRootAndPath + "Cyvoria_HelpClassMap.xml", this.sb.ToString(), false);
                SFile.AppendLog("生成商品类别地图", "Cyvoria_HelpClassMap", true);
            }
        }
        /// <summary>
        /// 生成帮助地图
        /// </summary>
        private void CreateHelpMap()
        {
            Help help = new Help();
            this.dataTable = help.GetHelp();
            if (this.dataTable != null)
            {
                this.sb = new StringBuilder();
                this.GetMapHeader(this.sb);
                for (int i = 0; i < this.dataTable.Rows.Count; i++)
                {
                    this.MapUrl(sb, UrlLink.GetHelpLink(this.dataTable.Rows[i]["HelpID"].ToString()), "weekly");
                }
                this.GetMapFooter(this.sb);
                SFile.AppendFileContent(Sit.SiteRootAndPath + "Cyvoria_HelpMap.xml", this.sb.ToString(), false);
                SFile.AppendLog("生成商品类别地图", "Cyvoria_HelpMap", true);
            }
        }
        /// <summary>
        /// 生成公告地图
        /// </summary>
        private void CreateBulletinMap()
        {
            Bulletin bitm = new Bulletin();
            this.dataTable = bitm.GetBulletinsForTable();
            if (this.dataTable != null)
            {
                this.sb = new StringBuilder();
                this.GetMapHeader(this.sb);
                for (int i = 0; i < this.dataTable.Rows.Count; i++)
                {
                    this.MapUrl(sb, UrlLink.GetBulletinLink(this.dataTable.Rows[i]["BulletinID"].ToString()), "weekly");
                }
                this.GetMapFooter(this.sb);
                SFile.AppendFileContent(Sit.SiteRootAndPath + "Cyvoria_BulletinMap.xml", this.sb.ToString(), false);
                SFile.AppendLog("生成商品类别地图", "Cyvoria_BulletinMap", true);
            }
        }
        /// <summary>
        /// 生成整站地图
        /// </summary>
        private void CreateCommonMaps() 
        {
            this.sb = new StringBuilder();
            this.GetMapHeader(this.sb);
            // The leading comma makes the first element an empty string, so the first entry is
            // SiteUrl itself. The six entries are the root, goods class 1, HelpCenter.aspx,
            // LeaveWord.aspx, bulletin list page 1 and MemberShip.aspx.
            string[] urls = ("," + UrlLink.GetGoodClassLink("1") + ",HelpCenter.aspx,LeaveWord.aspx," + UrlLink.GetBulletinListLink("1") + ",MemberShip.aspx").Split(',');
            for (int i = 0; i < urls.Length; i++)
                this.MapUrl(sb, urls[i], "monthly");
            this.GetMapFooter(this.sb);
            // FileNames[1] is Cyvoria_Maps.xml, the first child listed by the index.
            SFile.AppendFileContent(Sit.SiteRootAndPath + FileNames[1], this.sb.ToString(), false);
            SFile.AppendLog("生成整站地图", FileNames[1], true);
        }
        /// <summary>
        /// 生成索引地图
        /// </summary>
        private void CreateIndexMaps()
        {
            this.sb = new StringBuilder();
            this.sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n");
            // An index file uses a sitemapindex root instead of urlset, so GetMapHeader is not
            // reused here.
            this.sb.Append("<sitemapindex xmlns=\"http://www.google.com/schemas/sitemap/0.84\">");
            // The six child files in the order they appear in the index; each name must match a
            // file written by one of the methods above.
            string maps = "Cyvoria_Maps.xml,Cyvoria_GoodsMap.xml,Cyvoria_ClassMap.xml,Cyvoria_HelpClassMap.xml,Cyvoria_HelpMap.xml,Cyvoria_BulletinMap.xml";
            string[] strMaps = maps.Split(',');
            for (int i = 0; i < strMaps.Length; i++)
            {
                // Every child gets today's date as lastmod, whether or not that child was
                // rewritten in this run.
                this.sb.Append("<sitemap><loc>" + this.SiteUrl + strMaps[i] + 
                    "</loc><lastmod>" + System.DateTime.Now.ToString("yyyy-MM-dd") + "</lastmod></sitemap>");
            }
            this.sb.Append("</sitemapindex>");
            // FileNames[0], Cyvoria_SiteMaps.xml, is also the file whose absence forces a rebuild
            // in the static CreateSiteMaps.
            SFile.AppendFileContent(Sit.SiteRootAndPath + FileNames[0], this.sb.ToString(), false);
            SFile.AppendLog("生成整站地图", FileNames[0], true);
        }
        /// <summary>
        /// 获取文件头
        /// </summary>
        /// <param name="s"></param>
        private void GetMapHeader(StringBuilder s)
        {
            // Opens a urlset document; each call must be paired with GetMapFooter on the same
            // builder to close the root element.
            s.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n");
            s.Append("<urlset xmlns=\"http://www.google.com/schemas/sitemap/0.84\">\r\n");
        }
        /// <summary>
        /// 获取文件结尾
        /// </summary>
        /// <param name="s"></param>
        private void GetMapFooter(StringBuilder s)
        {
            s.Append("</urlset>");
        }
        /// <summary>
        /// 生成一个url连接
        /// </summary>
        /// <param name="s"></param>
        /// <param name="loc"></param>
        /// <param name="changefreq">更新频度</param>
        private void MapUrl(StringBuilder s, string loc, string changefreq)
        {
            s.Append("\t<url>\r\n");
            // loc is appended directly to SiteUrl, so "HelpCenter.aspx" becomes SiteUrl followed
            // by that name, and an empty loc yields SiteUrl alone.
            s.Append("\t\t<loc>" + this.SiteUrl + loc + "</loc>\r\n");
            // lastmod is the current date, formatted as a four-digit year, month and day joined by
            // hyphens, not the item's own change time.
            s.Append("\t\t<lastmod>" + System.DateTime.Now.ToString("yyyy-MM-dd") + "</lastmod>\r\n");
            s.Append("\t\t<changefreq>" + changefreq + "</changefreq>\r\n");
            s.Append("\t</url>\r\n");
        }
        #endregion
        #region 公共方法
        /// <summary>
        /// 生成地图
        /// </summary>
        public static void CreateSiteMaps()
        {
            BuildMapConfig conf = new BuildMapConfig();
            // The log text below shows the result as the number of days left until the next build;
            // zero means a build is due now.
            int days = conf.CheckBuild();//检查时差
            // A missing index file forces an immediate build, whatever the configured interval
            // says.
            if (!SFile.ExistsFile(Sit.SiteRootAndPath + "Cyvoria_SiteMaps.xml"))
                days = 0;
            SFile.AppendLog(
                days == 0 ? "正在启动生成地址进程..."
                : "还有" + days + "天将生成地图"
                , "SitMaps", true);
            if (days == 0)
            {
                try
                {
                    SiteMap st = new SiteMap();
                    // The instance overload catches its own exceptions, so a failing section is
                    // only logged and the build time below is still saved.
                    st.CreateSiteMaps(true);
                    // A fresh config object carries the new LastBuildMapTime to Update; an
                    // exception from construction or Update stops this step and is logged by the
                    // catch below.
                    conf = new BuildMapConfig();
                    conf.LastBuildMapTime = System.DateTime.Now;
                    conf.Update();
                }
                catch (Exception e) { SFile.AppendLog("CreateSiteMaps执行异常：" + e.GetBaseException().ToString()); }
            }
        }
        /// <summary>
        /// 生成整站地图
        /// </summary> 
        public void CreateSiteMaps(bool state)
        {
            try
            {
                // Runs in a fixed order with the index last; an exception in any step skips every
                // later step, including the index, and is logged.
                this.CreateGoodsMap();
                this.CreateClassMap();
                this.CreateHelpClassMap();
                this.CreateHelpMap();
                this.CreateBulletinMap();
                this.CreateCommonMaps();
                this.CreateIndexMaps();
            }
            catch (Exception e) { SFile.AppendLog("CreateSiteMaps执行异常：" + e.GetBaseException().ToString()); }
        }
        /// <summary>
        /// 获取导航连接,可经判断基本连接链接地址连接到本站各个页面
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllLink()
        {
            // Builds a three-column table of display text, relative URL and tooltip, with the
            // tooltip always copied from the text.
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("Text", typeof(string)));
            dt.Columns.Add(new DataColumn("NavigateUrl", typeof(string)));
            dt.Columns.Add(new DataColumn("ToolTip", typeof(string)));

            DataRow dr = dt.NewRow();
            dr["Text"] = "商品列表";
            // Heading rows have an empty NavigateUrl, and each is followed by the rows its
            // matching Add method appends, e.g. the goods heading and then one row per goods
            // record.
            dr["NavigateUrl"] = "";
            dr["ToolTip"] = dr["Text"];
            dt.Rows.Add(dr);

            // dt is passed by ref, but the helpers only add rows to the same table and never
            // replace it.
            AddGoodsLinkForPage(ref dt);

            dr = dt.NewRow();
            dr["Text"] = "商品类别列表";
            dr["NavigateUrl"] = "";
            dr["ToolTip"] = dr["Text"];
            dt.Rows.Add(dr);

            AddGoodsSortForPage(ref dt);

            dr = dt.NewRow();
            dr["Text"] = "帮助类别";
            dr["NavigateUrl"] = "";
            dr["ToolTip"] = dr["Text"];
            dt.Rows.Add(dr);

            AddHelpSortForPage(ref dt);

            dr = dt.NewRow();
            dr["Text"] = "帮助列表";
            dr["NavigateUrl"] = "";
            dr["ToolTip"] = dr["Text"];
            dt.Rows.Add(dr);

            AddHelpForPage(ref dt);

            dr = dt.NewRow();
            dr["Text"] = "公告列表";
            dr["NavigateUrl"] = "";
            dr["ToolTip"] = dr["Text"];
            dt.Rows.Add(dr);

            AddBulletinForPage(ref dt);
            return dt;
        }
        static void AddGoodsLinkForPage(ref DataTable dt)
        {
            Goods goods = new Goods();
            DataTable tb1 = goods.GetGoods();
            if (tb1 != null)
            {
                for (int i = 0; i < tb1.Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["Text"] = tb1.Rows[i]["goodsName"];
                    dr["NavigateUrl"] = UrlLink.GetGoodsLink(tb1.Rows[i]["GoodsID"].ToString());
                    dr["ToolTip"] = dr["Text"];
                    dt.Rows.Add(dr);
                }
            }
        }
        static void AddGoodsSortForPage(ref DataTable dt)
        {
            GoodsSort gsort = new GoodsSort();
            DataTable tb2 = gsort.GetClassesByTable();
            if (tb2 != null)
            {
                for (int i = 0; i < tb2.Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    // Lookups such as "classname" here and "ClassID" elsewhere rely on DataRow
                    // column names matching without regard to case, which is the default when no
                    // two columns differ only in case.
                    dr["Text"] = tb2.Rows[i]["classname"];
                    dr["NavigateUrl"] = UrlLink.GetGoodClassLink(tb2.Rows[i]["ClassID"].ToString());
                    dr["ToolTip"] = dr["Text"];
                    dt.Rows.Add(dr);
                }
            }
        }
        static void AddHelpSortForPage(ref DataTable dt)
        {
            HelpClass hp = new HelpClass();
            DataTable tb3 = hp.GetHelpClass();
            if (tb3 != null)
            {
                for (int i = 0; i < tb3.Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["Text"] = tb3.Rows[i]["ClassName"];
                    dr["NavigateUrl"] = UrlLink.GetHelpClassLink(tb3.Rows[i]["classID"].ToString());
                    dr["ToolTip"] = dr["Text"];
                    dt.Rows.Add(dr);
                }
            }
        }
        static void AddHelpForPage(ref DataTable dt)
        {
            Help help = new Help();
            DataTable tb4 = help.GetHelp();
            if (tb4 != null)
            {
                for (int i = 0; i < tb4.Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["Text"] = tb4.Rows[i]["helpTitle"];
                    dr["NavigateUrl"] = UrlLink.GetHelpLink(tb4.Rows[i]["helpID"].ToString());
                    dr["ToolTip"] = dr["Text"];
                    dt.Rows.Add(dr);
                }
            }
        }
        static void AddBulletinForPage(ref DataTable dt)
        {
            Bulletin bitm = new Bulletin();
            DataTable tb5 = bitm.GetBulletinsForTable();
            if (tb5 != null)
            {
                for (int i = 0; i < tb5.Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["Text"] = tb5.Rows[i]["BulletinTitle"];
                    dr["NavigateUrl"] = UrlLink.GetBulletinLink(tb5.Rows[i]["bulletinID"].ToString());
                    dr["ToolTip"] = dr["Text"];
                    dt.Rows.Add(dr);
                }
            }
        }
        #endregion
    }
}
