/*
 * Builds the site's relative URLs, mostly from rewrite rules held in a shared RewriteConfig. Each
 * rule is fetched by a two-digit key through RC.GetRewriteItem. Its Keys list is mostly read at
 * odd indexes as literal fragments with caller values placed between them, as Keys[1] + value +
 * Keys[3] and so on. Optional parameters given as "-1" either drop their fragment or switch to
 * another rule. A few links, such as the cart, order and survey pages, are fixed strings outside
 * the rules.
 */
using System;
using System.Web;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components
{
    /// <summary>
    /// 该类提供用户访问Url时的统一接口
    /// </summary>
    public class UrlLink
    {
        /// <summary>
        /// Shared by all requests through this static field; the RC getter recreates it when
        /// needed.
        /// </summary>
        private static RewriteConfig rc = null;

        public static RewriteConfig RC
        {
            get
            {
                // Recreated when not yet built, when there is no current context, or in debug
                // mode, so in debug or outside a request every access constructs a new
                // RewriteConfig.
                if (rc == null || Sit.Current == null || Sit.IsDebug)
                {
                    rc = new RewriteConfig();
                }
                return rc;
            }
            set
            {
                // A value assigned here serves all later callers until a rebuild condition in the
                // getter replaces it.
                rc = value;
            }
        }

        /// <summary>
        /// 根据商品的ID得到静态页面的相对路径
        /// </summary>
        /// <param name="goodsID"></param>
        /// <returns></returns>
        public static string GetGoodsLink(string goodsID)
        {
            // ToString on a string returns it unchanged; a null goodsID throws here.
            return GetLinkOfOneParam("01", goodsID.ToString());
        }

        /// <summary>
        /// 根据商品的ID得到图片的绝对路径
        /// 返回首页大图片：" photo.aspx?import=003800007&kind=110&unique=null&idx=0&size=NLargess "
        /// 返回细览页大图片："photo.aspx?import=003800007&kind=110&unique=null&idx=0&size=NLgoodsbig"
        /// 返回细览页中图片："photo.aspx?import=003800007&kind=110&unique=null&idx=0&size=NLMgoodsbig"
        /// 返回细览页中图片："photo.aspx?import=003800007&kind=110&unique=null&idx=0&size=NLSgoodsbig"
        /// </summary>
        /// <param name="goodsID"></param>
        /// <param name="imageIndex"></param>
        /// <returns></returns>
        public static string GetGoodsImage(string goodsID, string imageIndex)
        {
            RewriteItem ri = RC.GetRewriteItem("19");
            // Goods ID and image index fill the gaps between Keys[1], Keys[3] and Keys[5]; with
            // fragments "p?id=", "&i=" and "", ID "38" and index "0" give "p?id=38&i=0".
            return ri.Keys[1] + goodsID + ri.Keys[3] + imageIndex + ri.Keys[5];
        }

        /// <summary>
        /// 得到留言板页面链接
        /// example:/Giftwrap/LeaveWord.aspx?page=1
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public static string GetLeaveWord(string page)
        {
            return GetLinkOfOneParam("13", page);
        }

        /// <summary>
        /// 得到商品收藏连接
        /// </summary>
        /// <param name="goodsID"></param>
        /// <returns></returns>
        public static string GetGoodsFavoriteLink(int goodsID)
        {
            // Prefixes Sit.SiteUrlAndPath so the favorite link is absolute.
            return GetGoodsFavoriteLink(goodsID, Sit.SiteUrlAndPath);
        }

        /// <summary>
        /// 得到商品收藏连接
        /// </summary>
        /// <param name="goodsID"></param>
        /// <param name="currentDomain"></param>
        /// <returns></returns>
        public static string GetGoodsFavoriteLink(int goodsID, string currentDomain)
        {
            string url = currentDomain + GetGoodsLink(goodsID.ToString());
            return url;
        }

        /// <summary>
        /// 根据商品类型ID得到链接
        /// </summary>
        /// <param name="id">类型ID</param>
        /// <returns></returns>
        public static string GetGoodClassLink(string id)
        {
            return GetLinkOfOneParam("04", id);
        }

        /// <summary>
        /// 得到网站地图的链接地址
        /// </summary>
        /// <returns></returns>
        public static string GetSiteMap(string page)
        {
            return GetLinkOfOneParam("20", page);
        }

        /// <summary>
        /// 得到公告列表的连接
        /// </summary>
        /// <param name="page">页数</param>
        /// <returns></returns>
        public static string GetBulletinListLink(string page)
        {
            return GetLinkOfOneParam("06", page);
        }

        /// <summary>
        /// 得到符合Url规范的公告链接地址
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetBulletinLink(string id)
        {
            return GetLinkOfOneParam("05", id);
        }

        /// <summary>
        /// 得到某个帮助本的链接
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetHelpLink(string id)
        {
            RewriteItem ri = RC.GetRewriteItem("07");
            string url = ri.Keys[1];
            url += id + ri.Keys[3];
            return url;
        }

        /// <summary>
        ///  得到帮助中心链接地址
        /// </summary>
        public static string GetHelpCenterPage(string page)
        {
            return GetLinkOfOneParam("11", page);
        }

        /// <summary>
        /// 得到帮助中心某个帮助分类的链接地址
        /// </summary>
        /// <param name="id">侦疄分类id</param>
        /// <param name="page">页</param>
        /// <returns>符合Url规范的段落分类链接</returns>
        public static string GetHelpClassLink(string id, string page)
        {
            RewriteItem ri = RC.GetRewriteItem("12");
            string url = ri.Keys[1];
            // Both id and page are inserted; the one-argument overload passes page "1".
            url += id + ri.Keys[3] + page + ri.Keys[5];
            return url;
        }

        /// <summary>
        /// 得到指定帮助分类的链接
        /// </summary>
        /// <param name="id">帮助中心侦疄的编号</param>
        /// <returns></returns>
        public static string GetHelpClassLink(string id)
        {
            return GetHelpClassLink(id, "1");
        }

        /// <summary>
        /// 得到搜索商品的链接
        /// </summary>
        /// <param name="page">当前显示页数</param>
        /// <param name="pageSize">显示分页数量方式，-1表示采用系统分页</param>
        /// <param name="styleID">商品类型ID</param>
        /// <param name="keys">查找的关键字</param>
        /// <param name="exKeys">排除的关键字</param>
        /// <returns>符合Url规范的搜索链接地址</returns>
        public static string GetSearchListLink(string page, string styleID, string pageSize, string keys, string exKeys)
        {
            string url;

            RewriteItem ri = RC.GetRewriteItem("27");
            url = ri.Keys[1] + page;
            // A "-1" style or page size drops its fragment, while keys and exKeys are always
            // appended, even when empty; page "2", style "-1", size "20", keys "tea" and exKeys ""
            // give Keys[1]+"2"+Keys[5]+"20"+Keys[7]+"tea"+Keys[9]+Keys[11].
            if (styleID != "-1")
            {
                url += ri.Keys[3] + styleID;
            }
            if (pageSize != "-1")
            {
                url += ri.Keys[5] + pageSize;
            }
            url += ri.Keys[7] + keys;
            url += ri.Keys[9] + exKeys;
            url += ri.Keys[11];

            return url;
        }

        /// <summary>
        /// 得到商品中心连接
        /// </summary>
        /// <param name="type">区分新品或者本店推荐 1新品，0热门</param>
        /// <param name="page">当前页</param>
        /// <param name="styleID">类型ID -1采用系统默认类型</param>
        /// <param name="pageSize">分页方式 -1采用系统默认分页方式</param>
        /// <returns></returns>
        public static string GetGoodsCenterLink(string type, string page, string styleID, string pageSize)
        {
            string url;
            // With style and page size both at "-1", the shorter rule is used, and type is added
            // only when it is "0" or "1"; any other type leaves out that fragment.
            if (styleID == "-1" && pageSize == "-1")
            {
                RewriteItem ri = RC.GetRewriteItem("10");
                url = ri.Keys[1] + page;
                switch (type)
                {
                    case "0":
                    case "1":
                        url += ri.Keys[3] + type;
                        break;
                }
                url += ri.Keys[5];
            }
            else
            {
                // Otherwise the longer rule always includes type and adds style and page size only
                // when they differ from "-1".
                RewriteItem ri = RC.GetRewriteItem("26");
                url = ri.Keys[1] + page;
                url += ri.Keys[3] + type;
                if (styleID != "-1")
                {
                    url += ri.Keys[5] + styleID;
                }

                if (pageSize != "-1")
                {
                    url += ri.Keys[7] + pageSize;
                }
                url += ri.Keys[9];
            }
            return url;
        }
        /// <summary>
        /// 得到商品中心连接
        /// </summary>
        /// <param name="type"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public static string GetGoodsCenterLink(string type, string page)
        {
            return GetGoodsCenterLink(type, page, "-1", "-1");
        }
        /// <summary>
        /// 得到商品中心连接
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetGoodsCenterLink(string type)
        {
            // Defaults to page "1" with style and size at "-1", which selects the shorter rule.
            return GetGoodsCenterLink(type, "1", "-1", "-1");
        }

        /// <summary>
        /// 得到某一带参数的URl
        /// </summary>
        /// <param name="number">页面编号</param>
        /// <param name="id">参数id</param>
        /// <returns></returns>
        public static string GetLinkOfOneParam(string number, string id)
        {
            RewriteItem ri = RC.GetRewriteItem(number);
            string url = "";
            try
            {
                // If reading Keys[1] throws, the rule key is written out through Sit.Write and the
                // prefix stays empty; the Keys[3] read in the return statement is outside the try.
                url = ri.Keys[1];
            }
            catch
            {
                Sit.Write(number);
            }
            return url + id + ri.Keys[3];
        }

        /// <summary>
        /// 得到一个不带参数的URL (例如订单流程中，结算页面: 第三步)
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string GetLinkOfNoParam(string number, int id)
        {
            RewriteItem ri = RC.GetRewriteItem(number);
            string url = "";

            try
            {
                // The link is Keys[1] followed directly by Keys[2], with no value between them.
                url = ri.Keys[1] + ri.Keys[2];
            }
            catch
            {
                // A failure is rethrown only in debug or template-editing mode; otherwise the
                // empty string is returned.
                if (Sit.IsDebug || Sit.IsEditTemplate)
                {
                    throw;
                }
            }
            return url;
        }

        /// <summary>
        /// 得到购物车地址
        /// </summary>
        /// <param name="id">商品ID</param>
        /// <returns></returns>
        public static string GetShopCartLink(string id)
        {
            return "ShopCart.aspx?GoodsID=" + id;
        }

        /// <summary>
        /// 得到购物车下一步地址
        /// </summary>
        /// <param name="step">订单状态</param>
        /// <returns></returns>
        public static string GetShopCartLink(ShopCarStep step, bool type)
        {
            //返回真实的文件与虚拟界面文件之间的函数
            string url = "ShopCart.aspx";
            // Steps other than Step2 to Step5 keep the plain ShopCart.aspx address.
            switch (step)
            {
                case ShopCarStep.Step2:
                    url = GetLinkOfNoParam("15", 2);
                    break;
                case ShopCarStep.Step3:
                    url = GetLinkOfNoParam("16", 3);
                    break;
                case ShopCarStep.Step4:
                    url = GetLinkOfNoParam("17", 4);
                    break;
                case ShopCarStep.Step5:
                    url = GetLinkOfNoParam("18", 5);
                    break;
            }

            if (type)
            {
                // When type is true, the "../../" prefix makes the relative link climb two
                // directory levels.
                url = "../../" + url;
            }

            return url;
        }

        /// <summary>
        /// 得到下一步的购物车地址
        /// </summary>
        /// <param name="step"> 订单状态</param>
        /// <returns></returns>
        public static string GetShopCartLink(ShopCarStep step)
        {
            return GetShopCartLink(step, false);
        }


        /// <summary>
        /// 得到订单查看界面链接
        /// </summary>
        /// <param name="id">订单ID</param>
        /// <returns></returns>
        public static string GetOrderView(string id)
        {
            // A fixed address, not taken from the rewrite rules.
            return "MemberShip.aspx?c=8&id=" + id;
        }

        /// <summary>
        /// 得到订单打印链接
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetOrderPrint(string id)
        {
            return "MemberShip.aspx?c=10&id=" + id;
        }

        #region 商品分类列表页链接(废弃)帮助分类列表页链接 [商品列表页]

        /// <summary>
        /// 获取分类-商品列表链接
        /// </summary>
        public static string GetGoodsSortLink(int goodsSortID, string page)
        {
            return GetGoodsSortLink(goodsSortID.ToString(), page, "-1", "-1");
        }

        /// <summary>
        /// 获取分类-商品列表链接
        /// </summary>
        public static string GetGoodsSortLink(string goodsSortID, string page, string pageStyle, string pageSize)
        {
            string url;

            // A pageStyle of "-1" uses the plain category rule with ID and page only; pageSize is
            // then ignored.
            if (pageStyle == "-1")
            {
                RewriteItem ri = RC.GetRewriteItem("14");
                url = ri.Keys[1] + goodsSortID + ri.Keys[3] + page + ri.Keys[5];
            }
            else
            {
                // A blank page falls back to "1", and a blank page size falls back to the current
                // skin's page size, before a rule is chosen.
                if (page == null || page.Trim() == "")
                {
                    page = "1";
                }
                if (pageSize == null || pageSize.Trim() == "")
                {
                    pageSize = CYVORIASkin.Current.PageNumberStyle.PageSize.ToString();
                }
                // A page size of "-1" picks the rule without a size fragment; any other value,
                // including the skin default, picks the rule that appends it.
                if (pageSize == "-1")
                {
                    RewriteItem ri = RC.GetRewriteItem("23");
                    url = ri.Keys[1] + goodsSortID + ri.Keys[3] + pageStyle + ri.Keys[5] + page + ri.Keys[7];
                }
                else
                {
                    RewriteItem ri = RC.GetRewriteItem("25");
                    url = ri.Keys[1] + goodsSortID + ri.Keys[3] + pageStyle + ri.Keys[5] + page + ri.Keys[7] + pageSize + ri.Keys[9];
                }
            }
            return url;
        }


        /// <summary>
        /// 获取分类-商品列表链接
        /// </summary>
        public static string GetGoodsSortLink(string goodsSortID, string page, string pageStyle)
        {
            return GetGoodsSortLink(goodsSortID, page, pageStyle, "-1");
        }

        /// <summary>
        /// 关于类型分类的URL链接
        /// </summary>
        /// <param name="goodsSortID">商品分类id</param>
        /// <returns></returns>
        public static string GetGoodsSortLink(string goodsSortID)
        {
            return GetGoodsSortLink(goodsSortID, "1", "-1", "-1");
        }

        /// <summary>
        /// GetAllLinkType方法的 一位参数的 重载方法 
        /// </summary>
        /// <param name="goodsSortID"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public static string GetGoodsSortLink(string goodsSortID, string page)
        {
            return GetGoodsSortLink(goodsSortID, page, "-1", "-1");
        }

        #endregion


        #region 文章  /  文章列表   /  文章RSS

        /// <summary>
        /// 取得单个文章的链接
        /// </summary>
        /// <param name="articleID">文章ID</param>
        /// <returns>月//文章.aspx?id=1212</returns>
        public static string GetArticleLink(string articleID)
        {
            RewriteItem ri = RC.GetRewriteItem("21");
            string url = ri.Keys[1];
            url += articleID + ri.Keys[3];
            return url;
        }

        /// <summary>
        /// 取得单个文章分类的链接
        /// </summary>
        /// <param name="articleClassID">文章分类ID</param>
        /// <param name="page">当前页</param>
        /// <returns></returns>
        public static string GetArticleClassLink(string articleClassID, string page)
        {
            RewriteItem ri = RC.GetRewriteItem("22");
            string url = ri.Keys[1];
            url += articleClassID + ri.Keys[3] + page + ri.Keys[5];
            return url;
        }

        /// <summary>
        /// 得到发布文章的RSS URL
        /// </summary>
        /// <param name="articleParentID"></param>
        /// <returns></returns>
        public static string GetArticleClassRssLink(string articleParentID)
        {
            return GetRssLink(0, articleParentID);
        }

        /// <summary>
        /// 得到某个分类商品的RSS Url
        /// </summary>
        /// <param name="goodsClassID"></param>
        /// <returns></returns>
        public static string GetGoodsClassRssLink(string goodsClassID)
        {
            return GetRssLink(1, goodsClassID);
        }

        /// <summary>
        /// 得到属性为推荐的商品的RSS链接
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static string GetRecommendGoodsRssLink(string goodsId)
        {
            return GetRssLink(2, goodsId);
        }

        /// <summary>
        /// 得到挂牌的某个分类商品的RSS Url
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static string GetSaleGoodsClassRssLink(string goodsId)
        {
            return GetRssLink(3, goodsId);
        }

        /// <summary>
        /// 得到某个分类的rss
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        private static string GetRssLink(int type, string _id)
        {
            RewriteItem ri = RC.GetRewriteItem("28");
            string url = ri.Keys[1];
            // type is 0 to 3 as passed by the four public RSS methods (article class, goods class,
            // recommended, sale) and fills the first gap; the id fills the second.
            url += type + ri.Keys[3] + _id + ri.Keys[5];
            return url;
        }
        #endregion

        /// <summary>
        /// 首页切换皮肤的连接
        /// </summary>
        /// <param name="templateName"></param>
        /// <param name="currentFileName"></param>
        /// <returns></returns>
        public static string GetSwitchSkin(string templateName, string currentFileName)
        {
            // The skin name and the return file name are concatenated into the query string of
            // Const.SwitchSkinFileName.
            return Const.SwitchSkinFileName + "?Skin=" + templateName + "&Url=" + currentFileName;
        }


        /// <summary>
        /// 得到添加问卷调查的链接
        /// </summary>
        /// <returns></returns>
        public static string GetAddResearch()
        {
            return "Research.aspx?op=1";

        }
    }
}
