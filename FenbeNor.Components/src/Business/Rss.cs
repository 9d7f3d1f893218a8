using System;
using System.Data;
using FenbeNor.Components;
using FenbeNor.Components.Utility;
using System.Web;
using System.Web.Caching;
using System.Web.UI.WebControls;
using System.Text;

namespace FenbeNor.Components.Business
{
    /// <summary>
    /// 执行生成RSS订阅的类
    /// </summary>
    public class Rss
    {
        private string title = string.Empty;
        private string link = string.Empty;
        private string description = string.Empty;
        private string copyright = string.Empty;
        private string lastBuildDate = string.Empty;
        private string dosc = string.Empty;
        private string generator = string.Empty;
        /// <summary>
        /// Holds the table most recently loaded by a Get* method. Each call overwrites it, and the
        /// list builders receive the table as an argument rather than reading this field.
        /// </summary>
        private DataTable dataTable = null;
        /// <summary>
        /// Row count passed to the recommended and sale goods loaders; the category feeds pass the
        /// literal 10 to their loaders instead.
        /// </summary>
        private int topNum = 10;
        private Config c = null;
        private Article article = null;
        private Goods good = null;
        private GoodsSort gs = null;

        public string Title
        {
            set
            {
                title = value;
            }
            get
            {
                return title;
            }
        }

        public string Link
        {
            set
            {
                link = value;
            }
            get
            {
                return link;
            }
        }

        public string Description
        {
            set
            {
                description = value;
            }
            get
            {
                return description;
            }
        }

        public string Copyright
        {
            set
            {
                copyright = value;
            }
            get
            {
                return copyright;
            }
        }

        public string LastBuildDate
        {
            set
            {
                lastBuildDate = value;
            }
            get
            {
                return lastBuildDate;
            }
        }

        public string Dosc
        {
            set
            {
                dosc = value;
            }
            get
            {
                return dosc;
            }
        }

        public string Generator
        {
            set
            {
                generator = value;
            }
            get
            {
                return generator;
            }
        }



        /// <summary>
        /// Creates the business objects that the feed methods load from; the header and list
        /// builders use none of them.
        /// </summary>
        public Rss()
        {
            c = Config.Current;
            article = new Article();
            gs = new GoodsSort();
            good = new Goods();

        }
        /// <summary>
        /// 得到分类下商品XML文档
        /// </summary>
        /// <param name="acid">分类ID</param>
        /// <returns></returns>
        public string GetGoodsDataXML(int acid)
        {
            // There is no null check here, but GetGoodsListXML returns null for a null table and
            // the header concatenation treats null as empty, so the result is a channel with no
            // items.
            dataTable = gs.GetChildGoods(acid, 10);

            string goodsListXML = GetGoodsListXML(dataTable);

            string strXML = GetHeadAndFootXML(goodsListXML);

            return strXML;
        }
        /// <summary>
        /// 得到分类下文章XML文档
        /// </summary>
        /// <param name="gcid">分类ID</param>
        /// <returns></returns>
        public string GetArticleDataXML(int gcid)
        {
            // Only the DataSource table of the paged result is used; the article list builder
            // reads Title, Description, Content, ArticleID and JoinDate from each of its rows.
            FenbeNor.Components.Utility.PageDataSource pds = article.GetArticle(null, gcid, 10, 1);
            dataTable = pds.DataSource;

            string ArticleListXML = GetArticleListXML(dataTable);

            string strXML = GetHeadAndFootXML(ArticleListXML);

            return strXML;

        }
        /// <summary>
        /// 得到推荐商品XML文档
        /// </summary>
        /// <returns></returns>
        public string GetRecommendGoods()
        {
            dataTable = good.GetCommendGoods(topNum);
            string goodsListXML;
            // A null table gives an empty item list, so the channel header and footer are still
            // returned.
            if (dataTable!=null)
            {
                goodsListXML = GetGoodsListXML(dataTable);
            }
            else
            {
                goodsListXML = "";
            }

            string strXML = GetHeadAndFootXML(goodsListXML);

            return strXML;
        }
        /// <summary>
        /// 得到促销商品XML文档
        /// </summary>
        /// <returns></returns>
        public string GetSaleGoods()
        {
            dataTable = good.GetSaleGoodsDataTable(topNum);
            string goodsListXML;
            if (dataTable != null)
            {
                goodsListXML = GetGoodsListXML(dataTable);
            }
            else
            {
                goodsListXML = "";
            }

            string strXML = GetHeadAndFootXML(goodsListXML);

            return strXML;
        }
        /// <summary>
        /// 得到文章的XML
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string GetArticleListXML(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();
            
            // Returns null rather than an empty string when dt is null; a table with no rows gives
            // an empty string.
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    sb.Append("<item>\r\n");
                    // Text values pass through Sit.ReplaceTableTag before they are embedded; a
                    // missing column name makes the DataRow indexer throw ArgumentException.
                    sb.Append("<title>" + Sit.ReplaceTableTag(dt.Rows[i]["Title"].ToString()) + "</title>\r\n");
                    sb.Append("<description>" + Sit.ReplaceTableTag(dt.Rows[i]["Description"].ToString()) + "</description>\r\n");
                    sb.Append("<content>" + Sit.ReplaceTableTag(dt.Rows[i]["Content"].ToString()) + "</content>\r\n");
                    // The link is the site URL plus the path from UrlLink, with every ampersand
                    // turned into &amp; so that the query string stays well-formed inside the XML
                    // element.
                    sb.Append("<link>" + Sit.GetSiteUrlAndPath(Sit.Domain) + UrlLink.GetArticleLink(dt.Rows[i]["ArticleID"].ToString()).Replace("&","&amp;") + "</link>\r\n");
                    sb.Append("<pubDate>" + Sit.ReplaceTableTag(dt.Rows[i]["JoinDate"].ToString()) + "</pubDate>\r\n");
                    // Every article item carries the same fixed generator value.
                    sb.Append("<generator>wp</generator>\r\n");
                    sb.Append("</item>\r\n");
                }
                return sb.ToString();
            }
            return null;
        }
        /// <summary>
        /// 得到完整的XML文档包括Head和Foot
        /// </summary>
        /// <param name="dataXML"></param>
        /// <returns></returns>
        public string GetHeadAndFootXML(string dataXML)
        {

            // The declaration names GB2312, but the returned .NET string has no encoding of its
            // own, so whoever writes it out must encode it to match. lastBuildDate comes from
            // DateTime.Now at call time, formatted with the current culture. dataXML is appended
            // as is between the header and the closing channel tag, and a null value concatenates
            // as empty.
            string strXML = @"<?xml version=""1.0"" encoding=""GB2312""?><rss 
                xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""
				xmlns:xsd=""http://www.w3.org/2001/XMLSchema""
				xmlns:slash=""http://purl.org/rss/1.0/modules/slash/"" version=""2.0"">
                <channel><title>"
            + Sit.ReplaceTableTag(Title) + "</title>\r\n<link>" + Sit.ReplaceTableTag(this.Link) + "</link>\r\n<description>" + Sit.ReplaceTableTag(Description) + "</description>\r\n<copyright>" + Sit.ReplaceTableTag(Copyright) + "</copyright>\r\n<lastBuildDate>" + DateTime.Now.ToString() + "</lastBuildDate>\r\n<genertor>" + Sit.ReplaceTableTag(Generator) + "</genertor>\r\n" + dataXML + "</channel>\r\n</rss>";

            return strXML;
        }
        /// <summary>
        /// 得到商品的XML
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string GetGoodsListXML(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    sb.Append("<item>\r\n");
                    // Same item shape as the article list but with price, join date and keywords
                    // fields in place of content and pubDate; rows must have Title, MarketPrice,
                    // MemberPrice, Description, GoodsID, JoinDate and Keywords columns.
                    sb.Append("<title>" + Sit.ReplaceTableTag(dt.Rows[i]["Title"].ToString()) + "</title>\r\n");
                    sb.Append("<marketPrice>" + Sit.ReplaceTableTag(dt.Rows[i]["MarketPrice"].ToString()) + "</marketPrice>\r\n");
                    sb.Append("<memberPrice>" + Sit.ReplaceTableTag(dt.Rows[i]["MemberPrice"].ToString()) + "</memberPrice>\r\n");
                    sb.Append("<description>" + Sit.ReplaceTableTag(dt.Rows[i]["Description"].ToString()) + "</description>\r\n");
                    // Goods links use the Sit.SiteUrlAndPath property, while article links call
                    // Sit.GetSiteUrlAndPath with Sit.Domain; ampersands are escaped the same way
                    // in both.
                    sb.Append("<link>" + Sit.SiteUrlAndPath + UrlLink.GetGoodsLink(dt.Rows[i]["GoodsID"].ToString()).Replace("&","&amp;") + "</link>\r\n");
                    sb.Append("<joinDate>" + Sit.ReplaceTableTag(dt.Rows[i]["JoinDate"].ToString()) + "</joinDate>\r\n");
                    sb.Append("<keywords>" + Sit.ReplaceTableTag(dt.Rows[i]["Keywords"].ToString()) + "</keywords>\r\n");
                    sb.Append("</item>\r\n");
                }
                return sb.ToString();
            }
            return null;
        }
    }
}
