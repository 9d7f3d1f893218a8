using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;

namespace FenbeNor.Tests
{
    /// <summary>
    /// The pages a shopper browses, over HTTP, on a shop seeded once with goods in two categories
    /// (one with a sub-category and more goods than a page holds), an extend attribute, a bulletin,
    /// an article, a help item, a link, two ads, a passed comment and a replied guestbook message.
    /// The site keeps its categories, extend attributes and widget output in its cache, so the seed
    /// restarts the application and waits until the new categories show.
    /// </summary>
    [Collection("site")]
    public class StorefrontTests
    {
        static readonly object seedLock = new object();
        static bool seeded;
        static string eid;
        readonly Site site;
        readonly Browser b;

        public StorefrontTests(Site site)
        {
            this.site = site;
            b = new Browser(site);
            lock (seedLock)
            {
                if (!Site.Inited)
                {
                    site.Install(b);
                    // The wizard rewrites Web.config; pages go to the wizard until the site has read it.
                    Thread.Sleep(3000);
                    for (int i = 0; i < 100 && (Get("/SearchList.aspx?key=x") == null || b.Status != HttpStatusCode.OK); i++)
                        Thread.Sleep(200);
                }
                if (!seeded)
                    Seed();
                seeded = true;
            }
        }

        const string GoodsColumns = "insert into CYVORIA_Goods (ClassID1, GoodsName, GoodsNumber, GoodsUnit, MarketPrice, MemberPrice, GoodsCount, GoodsTop, GoodsTopTime, "
            + "GoodsState, GoodsAtSale, GoodsBest, BigImgUrl, SmallImgUrl, GoodsIntro, JoinDate, LastEditDate, LastUpdateDate, Keywords, Description, Title, IsPresent) select ClassID, ";
        const string Day = "'2020-01-01 00:00:00'";

        void Seed()
        {
            if (Site.Query("select count(*) from CYVORIA_Class where ClassName='SF茶叶'") == "0")
            {
                string cls = "insert into CYVORIA_Class (ClassName, ParentID, RootID, ParentStr, Child, Depth, Hidden, Orders, TemplateClass) ";
                string img = "Skin/Default/images/Default_Pic_Small.gif|Skin/Default/images/DefaultTemplate.gif";
                StringBuilder sql = new StringBuilder();
                sql.Append(cls + "values ('SF茶叶', 0, 0, '0', 2, 0, -1, 0, '');");
                sql.Append(cls + "values ('SF茶具', 0, 0, '0', 0, 0, -1, 0, '');");
                sql.Append("update CYVORIA_Class set RootID=ClassID, Orders=ClassID where ClassName in ('SF茶叶', 'SF茶具');");
                sql.Append(cls + "select 'SF绿茶', ClassID, ClassID, '0,' || ClassID, 1, 1, -1, 0, '' from CYVORIA_Class where ClassName='SF茶叶';");
                sql.Append(cls + "select 'SF龙井', ClassID, RootID, ParentStr || ',' || ClassID, 0, 2, -1, 0, '' from CYVORIA_Class where ClassName='SF绿茶';");
                sql.Append(GoodsColumns + "'SF西湖龙井', 'SF-001', '盒', 98, 88, 10, 0, " + Day + ", -1, 0, -1, '" + img + "', '" + img + "', '<p>SF明前龙井</p>', "
                    + Day + ", " + Day + ", " + Day + ", '', '', '', 0 from CYVORIA_Class where ClassName='SF龙井';");
                sql.Append(GoodsColumns + "'SF紫砂壶', 'SF-002', '把', 150, 120, 5, 0, " + Day + ", -1, -1, 0, '', '', '', "
                    + Day + ", " + Day + ", " + Day + ", '', '', '', 0 from CYVORIA_Class where ClassName='SF茶具';");
                for (int i = 1; i <= 13; i++)
                    sql.Append(GoodsColumns + "'SF绿茶" + i.ToString("00") + "', 'SF-1" + i.ToString("00") + "', '包', 20, " + (10 + i) + ", 3, 0, " + Day + ", -1, 0, 0, '', '', '', "
                        + Day + ", " + Day + ", " + Day + ", '', '', '', 0 from CYVORIA_Class where ClassName='SF绿茶';");
                sql.Append("insert into CYVORIA_Comment (GoodsID, NickName, Email, Content, JoinDate, ShowType, IsReply, ReplyContent) select GoodsID, 'SF茶客', 'a@example.com', 'SF好茶', "
                    + Day + ", -1, -1, 'SF谢谢惠顾' from CYVORIA_Goods where GoodsName='SF西湖龙井';");
                sql.Append("insert into CYVORIA_Comment (GoodsID, NickName, Email, Content, JoinDate, ShowType, IsReply, ReplyContent) select GoodsID, 'SF茶客', 'a@example.com', 'SF未审核', "
                    + Day + ", 0, 0, '' from CYVORIA_Goods where GoodsName='SF西湖龙井';");
                sql.Append("insert into CYVORIA_Bulletin (BulletinTitle, BulletinContent, BulletinOrder, BulletinStart, BulletinEnd, JoinDate) values ('SF新春公告', 'SF春节照常营业', 0, " + Day + ", '2099-01-01 00:00:00', " + Day + ");");
                sql.Append("insert into CYVORIA_ArticleClass (ClassName, ParentID, Amount, Orders, IsShow, Child) values ('SF茶文化', 0, 1, 0, -1, 0);");
                sql.Append("insert into CYVORIA_Article (ParentID, Title, KeyWord, Description, Content, IsTop, JoinDate, BrowseTime, Orders) select ClassID, 'SF品茶之道', '', 'SF说茶', '<p>SF品茶要慢</p>', 0, "
                    + Day + ", 0, 0 from CYVORIA_ArticleClass where ClassName='SF茶文化';");
                sql.Append("insert into CYVORIA_HelpClass (ClassName, Orders, JoinDate) values ('SF购物指南', 0, " + Day + ");");
                sql.Append("insert into CYVORIA_Help (ClassID, HelpTitle, HelpContent, JoinDate) select ClassID, 'SF如何下单', 'SF选好商品后放入购物车', " + Day + " from CYVORIA_HelpClass where ClassName='SF购物指南';");
                sql.Append("insert into CYVORIA_Link (LinkName, LinkTitle, LinkType, LinkURL, Orders) values ('', 'SF茶友网', 0, 'http://tea.example.com/', 0);");
                string ad = "insert into CYVORIA_Advertisement (ADName, ImgUrl, LinkUrl, ADTitle, ShowType, ADType, ADMode, aDContent, [Config], StartTime, EndTime, KeyFlag) values ";
                sql.Append(ad + "('SF弹出', '', '', 'SF弹出广告', -1, 1, 1, 'SF弹出广告内容', '10|10|300|200|1', " + Day + ", '2099-01-01 00:00:00', 'sfpopup');");
                sql.Append(ad + "('SF页内', '', 'http://ad.example.com/', 'SF页内广告', -1, 1, 4, 'SF页内广告内容', '0|0|0|0|1', " + Day + ", '2099-01-01 00:00:00', 'index');");
                sql.Append("insert into CYVORIA_LeaveWord (NickName, Email, Telephone, IP, Content, ReplyContent, IsReply, LeaveDate, ReplyDate) values ('SF老顾客', 'old@example.com', '', '', 'SF有新茶吗', 'SF下周到货', -1, " + Day + ", " + Day + ");");
                sql.Append("insert into CYVORIA_TemplateClass (TemplateName, TemplateState, TemplatePath, JoinDate, TemplateAlias, TemplateOrder) values ('Default', 1, 'Default', " + Day + ", '默认模板', 0);");
                Site.Query(sql.ToString());
                string id = Site.Query("insert into CYVORIA_GoodsExtendExplan (FieldName, [Name], ValueMode, ValueType, searchEnabled, textBoxLine, Orders, GoodsClassIDs, IsUserOperate) "
                    + "values ('', 'SF产地', 0, 1, -1, 1, 0, '', 0); select last_insert_rowid();");
                Site.Query("update CYVORIA_GoodsExtendExplan set FieldName='a" + id + "' where EID=" + id + "; alter table CYVORIA_GoodsExtend add column a" + id + " text;"
                    + "insert into CYVORIA_GoodsExtend (GoodsID, a" + id + ") select GoodsID, '杭州' from CYVORIA_Goods where GoodsName='SF西湖龙井';");
            }
            eid = Site.Query("select EID from CYVORIA_GoodsExtendExplan where [Name]='SF产地'");
            File.SetLastWriteTimeUtc(Path.Combine(Site.Root, "FenbeNor.Web/Web.config"), DateTime.UtcNow);
            // No request while the old application unloads (Mono's server can fail a request that meets
            // it); until the restart, pages may show what the site cached before the seed.
            Thread.Sleep(3000);
            for (DateTime end = DateTime.Now.AddSeconds(120); DateTime.Now < end && !Fresh(); )
                Thread.Sleep(500);
        }

        bool Fresh()
        {
            return Get("/Index.aspx").Contains("SF新春公告") && b.Text.Contains(">SF西湖龙井</a>") && b.Text.Contains(">默认模板</a>")
                && Get("/SortList.aspx?gcid=" + Id("Class", "ClassName", "SF绿茶")).Contains("共[14]条记录")
                && Get("/SeniorSearch.aspx").Contains("SF产地");
        }

        string Get(string path)
        {
            return b.Get(path);
        }

        static string Id(string table, string column, string name)
        {
            return Site.Query("select " + table + "ID from CYVORIA_" + table + " where " + column + "='" + name + "'");
        }

        static string Goods(string name)
        {
            return Site.Query("select GoodsID from CYVORIA_Goods where GoodsName='" + name + "'");
        }

        static string Gb(string s)
        {
            return System.Web.HttpUtility.UrlEncode(s, Encoding.GetEncoding("gb2312"));
        }

        static string Token()
        {
            return DateTime.Now.Ticks.ToString();
        }

        static NameValueCollection Form(params string[] pairs)
        {
            NameValueCollection form = new NameValueCollection();
            for (int i = 0; i < pairs.Length; i += 2)
                form.Add(pairs[i], pairs[i + 1]);
            return form;
        }

        static int StatCount(string page)
        {
            ProcessStartInfo psi = new ProcessStartInfo("sqlite3", "\"" + Path.Combine(Site.Root, "FenbeNor.Web/Data/Stat.mdb") + "\" \"select count(*) from CYVORIA_Statistic where BrowsePage='" + page + "'\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return int.Parse(output.Trim());
            }
        }

        [Fact]
        public void HomePageShowsItsWidgets()
        {
            Get("/Index.aspx");
            Assert.Equal(HttpStatusCode.OK, b.Status);
            Assert.Contains(">SF茶叶</a>", b.Text);                                // category menu
            Assert.Contains(">SF绿茶</a>", b.Text);                                // its sub-categories
            Assert.Contains(">SF西湖龙井</a>", b.Text);                            // recommended
            Assert.Contains(">SF紫砂壶</a>", b.Text);                              // on sale
            Assert.Contains("杭州", b.Text);                                       // extend attribute in the goods item
            Assert.Contains("SF新春公告", b.Text);                                 // bulletin
            Assert.Contains(">SF茶友网</a>", b.Text);                              // friend link
            Assert.Contains("SF页内广告内容", b.Text);                             // ad placed by its flag
            Assert.Contains("SwitchSkin.aspx?Skin=Default&amp;Url=/Index.aspx\">默认模板</a>", b.Text);
        }

        [Fact]
        public void CategoryShowsSubCategoriesAndPagesItsGoods()
        {
            string green = Id("Class", "ClassName", "SF绿茶");
            Get("/SortList.aspx?gcid=" + green);
            Assert.Contains("<title>SF绿茶</title>", b.Text);
            Assert.Contains(">SF龙井</a>", b.Text);
            Assert.Contains("共[14]条记录", b.Text);                               // its goods and those of its sub-category
            Assert.Contains("[1/2]页", b.Text);
            Assert.Contains(">SF绿茶13</a>", b.Text);
            Assert.DoesNotContain(">SF西湖龙井</a>", b.Text);
            Get("/SortList.aspx?gcid=" + green + "&page=2");
            Assert.Contains("[2/2]页", b.Text);
            Assert.Contains(">SF西湖龙井</a>", b.Text);
            Assert.Contains(">SF绿茶01</a>", b.Text);
            Assert.DoesNotContain(">SF绿茶13</a>", b.Text);
        }

        [Fact]
        public void GoodsListSwitchesBetweenListAndGridAndPageSize()
        {
            string green = Id("Class", "ClassName", "SF绿茶");
            Get("/SortList.aspx?gcid=" + green);
            Assert.Contains("SortList.aspx?gcid=" + green + "&amp;styleID=1&amp;page=1&amp;pageSize=12\">图片</a>", b.Text);
            Assert.Contains("_GoodsList_ctl00_GoodName_0", b.Text);
            Get("/SortList.aspx?gcid=" + green + "&styleID=1&page=1&pageSize=12");
            Assert.Contains("_GoodsDataList\"", b.Text);
            Assert.Contains(">详细</a>", b.Text);
            Get("/SortList.aspx?gcid=" + green + "&styleID=0&page=1&pageSize=24");
            Assert.Contains("[1/1]页", b.Text);
            Assert.Contains(">SF西湖龙井</a>", b.Text);
        }

        [Fact]
        public void GoodsCentreListsNewRecommendedAndSaleGoods()
        {
            Get("/GoodsCenter.aspx?type=1");
            Assert.Contains("<h2>推荐商品</h2>", b.Text);
            Assert.Contains(">SF西湖龙井</a>", b.Text);
            Assert.DoesNotContain(">SF紫砂壶</a>", b.Text);
            Get("/GoodsCenter.aspx?type=0");
            Assert.Contains("<h2>特价商品</h2>", b.Text);
            Assert.Contains(">SF紫砂壶</a>", b.Text);
            Assert.DoesNotContain(">SF西湖龙井</a>", b.Text);
            Get("/GoodsCenter.aspx?page=1");
            Assert.Contains("<h2>最新商品</h2>", b.Text);
        }

        [Fact]
        public void GoodsDetailShowsItsFieldsExtendsAndPassedComments()
        {
            string gid = Goods("SF西湖龙井");
            Get("/ShowGoods.aspx?gid=" + gid);
            Assert.Equal(HttpStatusCode.OK, b.Status);
            Assert.Contains("<h2>SF西湖龙井</h2>", b.Text);
            Assert.Contains("会员价：￥88.00", b.Text);
            Assert.Contains("市场价：￥98.00", b.Text);
            Assert.Contains("编号：SF-001", b.Text);
            Assert.Contains("<p>SF明前龙井</p>", b.Text);
            Assert.Contains("<td>SF产地：</td><td>杭州</td>", b.Text);
            Assert.Contains(">SF龙井</a>", b.Text);                                // where it sits
            Assert.Contains("href=\"ShopCart.aspx?GoodsID=" + gid + "\">购买</a>", b.Text);
            Assert.Contains("SF好茶", b.Text);
            Assert.Contains("回复：SF谢谢惠顾", b.Text);
            Assert.DoesNotContain("SF未审核", b.Text);
            // The page keeps it in the recent-view cookie that the side list reads.
            Get("/ShowGoods.aspx?gid=" + Goods("SF紫砂壶"));
            Assert.Contains("href=\"ShowGoods.aspx?gid=" + gid + "\" title=\"SF西湖龙井\">SF西湖龙井</a>", b.Text);
        }

        [Fact]
        public void CommentWaitsForTheOwner()
        {
            string gid = Goods("SF紫砂壶"), content = "SF评论" + Token();
            Get("/ShowGoods.aspx?gid=" + gid);
            b.Post("/ShowGoods.aspx?gid=" + gid, Form("ctl00$CommentName", "SF路人", "ctl00$CommentEmail", "p@example.com", "ctl00$CommentContent", content, "ctl00$CommentSubmit", "发表评论"));
            Assert.Contains("评论成功！请等待店主审核！", b.Text);
            Assert.Equal(gid + "|SF路人|0", Site.Query("select GoodsID, NickName, ShowType from CYVORIA_Comment where Content='" + content + "'"));
            Get("/ShowGoods.aspx?gid=" + gid);
            Assert.DoesNotContain(content, b.Text);
        }

        [Fact]
        public void CommentWithoutContentIsRefused()
        {
            string gid = Goods("SF紫砂壶"), count = Site.Query("select count(*) from CYVORIA_Comment");
            Get("/ShowGoods.aspx?gid=" + gid);
            b.Post("/ShowGoods.aspx?gid=" + gid, Form("ctl00$CommentName", "SF空评", "ctl00$CommentContent", "", "ctl00$CommentSubmit", "发表评论"));
            Assert.Contains("请填写评论内容", b.Text);
            Assert.DoesNotContain("评论成功", b.Text);
            Assert.Equal(count, Site.Query("select count(*) from CYVORIA_Comment"));
        }

        [Fact]
        public void FavouriteIsKeptForTheLoggedInMember()
        {
            string gid = Goods("SF西湖龙井"), email = "sf" + Token() + "@example.com";
            Get("/ShowGoods.aspx?gid=" + gid);
            b.Post("/ShowGoods.aspx?gid=" + gid, Form("ctl00$AddFavorite", "加入收藏夹"));
            Assert.Equal(HttpStatusCode.Found, b.Status);
            Assert.Contains("Login.aspx?Url=", b.Location);

            Site.Query("insert into CYVORIA_User (Email, PassWord, BEmail, JoinDate, LoginCount, GroupID, Jifen, LastLoginIP, lastLoginTime, AuthSetting, SpecialPermission, UserName) values ('"
                + email + "', '" + FenbeNor.Components.Business.OnlinePay.GetMD5("tea123").ToLower() + "', '" + email + "', " + Day + ", 0, 1, 0, '', " + Day + ", '', 0, 'SF会员')");
            string uid = Site.Query("select UserID from CYVORIA_User where Email='" + email + "'");
            Get("/ShowGoods.aspx?gid=" + gid);
            b.Post("/ShowGoods.aspx?gid=" + gid, Form("ctl00$MainHeader$IndexLogin$Name", email, "ctl00$MainHeader$IndexLogin$Password", "tea123", "ctl00$MainHeader$IndexLogin$IndexSubmit", "登录"));
            Get("/ShowGoods.aspx?gid=" + gid);
            Assert.Contains("欢迎您，" + email, b.Text);
            for (int i = 0; i < 2; i++)
            {
                b.Post("/ShowGoods.aspx?gid=" + gid, Form("ctl00$AddFavorite", "加入收藏夹"));
                Assert.Contains("已加入收藏夹！", b.Text);
            }
            Assert.Equal(gid, Site.Query("select GoodsID from CYVORIA_Favorite where UserID=" + uid));
        }

        [Fact]
        public void GoodsImagesPageShowsTheChosenImage()
        {
            string gid = Goods("SF西湖龙井");
            Get("/ShowGoods.aspx?gid=" + gid);
            Assert.Contains("href=\"ShowGoods.aspx?gid=" + gid + "&amp;index=0\"", b.Text);
            Assert.Contains("onclick=\"showBigImage(1)\"", b.Text);
            Get("/ShowGoods.aspx?gid=" + gid + "&index=1");
            Assert.Equal(HttpStatusCode.OK, b.Status);
            Assert.Contains("<title>SF西湖龙井-", b.Text);
            Assert.Contains("var goodsID = " + gid + ";var index = 1;var bigImages = \"Skin/Default/images/Default_Pic_Small.gif|Skin/Default/images/DefaultTemplate.gif\"", b.Text);
            Assert.Contains("onclick=\"parent.showBigImageForGoodsImagePage(1,window)\"", b.Text);
            Get("/Js/ShowGoods.js");
            Assert.Contains("function showBigImageForGoodsImagePage(", b.Text);
        }

        [Fact]
        public void UnknownOrWithdrawnGoodsIsNotFound()
        {
            Get("/ShowGoods.aspx?gid=987654");
            Assert.Equal(HttpStatusCode.NotFound, b.Status);
            Assert.Contains("暂无商品！", b.Text);
            Site.Query(GoodsColumns + "'SF下架茶', 'SF-900', '盒', 1, 1, 1, 0, " + Day + ", 0, 0, 0, '', '', '', " + Day + ", " + Day + ", " + Day
                + ", '', '', '', 0 from CYVORIA_Class where ClassName='SF茶具'");
            Get("/ShowGoods.aspx?gid=" + Site.Query("select max(GoodsID) from CYVORIA_Goods where GoodsName='SF下架茶'"));
            Assert.Equal(HttpStatusCode.NotFound, b.Status);
            Assert.DoesNotContain("SF-900", b.Text);
        }

        [Fact]
        public void SearchFindsGoodsByNameAndCategory()
        {
            Get("/SearchList.aspx?gc=0&key=" + Gb("SF绿茶"));
            Assert.Contains("搜索“SF绿茶”，共找到 13 件商品", b.Text);
            Get("/SearchList.aspx?gc=" + Id("Class", "ClassName", "SF茶具") + "&key=SF");
            Assert.Contains("共找到 1 件商品", b.Text);
            Assert.Contains(">SF紫砂壶</a>", b.Text);
        }

        [Fact]
        public void SearchWithoutMatchSaysSo()
        {
            Get("/SearchList.aspx?key=" + Gb("SF没有这种茶"));
            Assert.Equal(HttpStatusCode.OK, b.Status);
            Assert.Contains("没有找到与“SF没有这种茶”相关的商品", b.Text);
            Assert.DoesNotContain("件商品", b.Text);
        }

        [Fact]
        public void AdvancedSearchFiltersByExtendAttributeFlagsAndPrice()
        {
            Get("/SeniorSearch.aspx");
            Assert.Contains("SF产地：", b.Text);
            Assert.Contains("id=\"ctl00_GoodsExtendSearch_a" + eid + "\"", b.Text);
            Assert.Contains("function Search()", b.Text);
            Get("/SearchList.aspx?exs=" + eid + "_" + Gb("杭州"));
            Assert.Contains("共找到 1 件商品", b.Text);
            Assert.Contains(">SF西湖龙井</a>", b.Text);
            Get("/SearchList.aspx?exs=" + eid + "_" + Gb("上海"));
            Assert.Contains("没有找到", b.Text);
            Get("/SearchList.aspx?key=SF&r=1&mi=80&mx=90");
            Assert.Contains(">SF西湖龙井</a>", b.Text);
            Assert.DoesNotContain(">SF紫砂壶</a>", b.Text);
            Get("/SearchList.aspx?key=SF&a=1");
            Assert.Contains(">SF紫砂壶</a>", b.Text);
            Assert.DoesNotContain(">SF西湖龙井</a>", b.Text);
        }

        [Fact]
        public void ArticlesByClassAndOneArticle()
        {
            string acid = Site.Query("select ClassID from CYVORIA_ArticleClass where ClassName='SF茶文化'"), aid = Id("Article", "Title", "SF品茶之道");
            Get("/ArticleCenter.aspx?acid=" + acid + "&page=1");
            Assert.Contains("<title>SF茶文化</title>", b.Text);
            Assert.Contains("href=\"ArticleShow.aspx?aid=" + aid + "\" target=\"_blank\">SF品茶之道</a>", b.Text);
            string seen = Site.Query("select BrowseTime from CYVORIA_Article where ArticleID=" + aid);
            Get("/ArticleShow.aspx?aid=" + aid);
            Assert.Contains("<h2>SF品茶之道</h2>", b.Text);
            Assert.Contains("<p>SF品茶要慢</p>", b.Text);
            Assert.Equal(int.Parse(seen) + 1, int.Parse(Site.Query("select BrowseTime from CYVORIA_Article where ArticleID=" + aid)));
        }

        [Fact]
        public void BulletinsListAndOneBulletin()
        {
            string bid = Id("Bulletin", "BulletinTitle", "SF新春公告");
            Get("/BulletinList.aspx");
            Assert.Contains("href=\"BulletinList.aspx?bid=" + bid + "\" target=\"_blank\">SF新春公告</a>", b.Text);
            Get("/BulletinList.aspx?bid=" + bid);
            Assert.Contains("<h2>SF新春公告</h2>", b.Text);
            Assert.Contains("SF春节照常营业", b.Text);
        }

        [Fact]
        public void HelpCentreClassAndItem()
        {
            string cid = Site.Query("select ClassID from CYVORIA_HelpClass where ClassName='SF购物指南'"), hid = Id("Help", "HelpTitle", "SF如何下单");
            Get("/HelpCenter.aspx");
            Assert.Contains(">SF购物指南</a>", b.Text);
            Assert.Contains("href=\"HelpCenter.aspx?type=3&amp;id=" + hid + "\"", b.Text);
            Get("/HelpCenter.aspx?type=2&id=" + cid + "&page=1");
            Assert.Contains(">SF如何下单</a>", b.Text);
            Get("/HelpCenter.aspx?type=3&id=" + hid);
            Assert.Contains("<h2>SF如何下单</h2>", b.Text);
            Assert.Contains("SF选好商品后放入购物车", b.Text);
            Get("/HelpCenter.aspx?type=2&id=987654&page=1");
            Assert.Contains("暂无相关帮助！", b.Text);
        }

        [Fact]
        public void GuestbookMessageIsListedForItsWriterUntilReplied()
        {
            string email = "g" + Token() + "@example.com", content = "SF留言" + Token();
            Get("/LeaveWord.aspx");
            Assert.Contains("SF有新茶吗", b.Text);                                 // replied messages are public
            Assert.Contains("店主回复：SF下周到货", b.Text);
            b.Post("/LeaveWord.aspx", Form("ctl00$Name", "SF访客", "ctl00$Email", email, "ctl00$Content", content, "ctl00$Submit", "提交留言"));
            Assert.Contains("留言成功！请等待店主回复！", b.Text);
            Assert.Contains("LeaveWord.aspx?e=" + System.Web.HttpUtility.UrlEncode(email), b.Text);
            Assert.Equal("SF访客|0", Site.Query("select NickName, IsReply from CYVORIA_LeaveWord where Content='" + content + "'"));
            Get("/LeaveWord.aspx?e=" + email);
            Assert.Contains(content, b.Text);
            Get("/LeaveWord.aspx");
            Assert.DoesNotContain(content, b.Text);

            // An address with a plus sign is kept in the address that lists the writer's messages; the
            // browser also sends the page box that the pager's script fills.
            email = "g+" + Token() + "@example.com";
            b.Post("/LeaveWord.aspx", Form("ctl00$Name", "SF访客", "ctl00$Email", email, "ctl00$Content", content + "+", "ctl00$cyvoriaPageNumber", "1", "ctl00$Submit", "提交留言"));
            Get("/" + System.Text.RegularExpressions.Regex.Match(b.Text, "LeaveWord\\.aspx\\?e=[^']+").Value);
            Assert.Contains(content + "+", b.Text);
        }

        [Fact]
        public void GuestbookMessageWithoutContentIsRefused()
        {
            string email = "e" + Token() + "@example.com";
            Get("/LeaveWord.aspx");
            b.Post("/LeaveWord.aspx", Form("ctl00$Name", "SF访客", "ctl00$Email", email, "ctl00$Content", "", "ctl00$Submit", "提交留言"));
            Assert.Contains("请填写留言内容", b.Text);
            Assert.DoesNotContain("留言成功", b.Text);
            Assert.Equal("0", Site.Query("select count(*) from CYVORIA_LeaveWord where Email='" + email + "'"));
        }

        [Fact]
        public void SiteMapLinksTheGoods()
        {
            Get("/SiteMap.aspx");
            Assert.Contains("href=\"ShowGoods.aspx?gid=" + Goods("SF西湖龙井") + "\">SF西湖龙井</a>", b.Text);
        }

        [Fact]
        public void RssFeedsArticlesAClassRecommendedAndSaleGoods()
        {
            Get("/Rss.aspx?Type=0&ID=" + Site.Query("select ClassID from CYVORIA_ArticleClass where ClassName='SF茶文化'"));
            Assert.Equal("text/xml", b.ContentType.Split(';')[0]);
            Assert.Contains("<title>SF品茶之道</title>", b.Text);
            Get("/Rss.aspx?Type=1&ID=" + Id("Class", "ClassName", "SF茶具"));
            Assert.Contains("ShowGoods.aspx?gid=" + Goods("SF紫砂壶") + "</link>", b.Text);
            Get("/Rss.aspx?Type=2&ID=0");
            Assert.Contains("ShowGoods.aspx?gid=" + Goods("SF西湖龙井") + "</link>", b.Text);
            Assert.DoesNotContain("ShowGoods.aspx?gid=" + Goods("SF紫砂壶") + "</link>", b.Text);
            Get("/Rss.aspx?Type=3&ID=0");
            Assert.Contains("<memberPrice>120</memberPrice>", b.Text);
            Assert.DoesNotContain("ShowGoods.aspx?gid=" + Goods("SF西湖龙井") + "</link>", b.Text);
        }

        [Fact]
        public void PopupAdOpensFromTheHomePage()
        {
            string ad = Site.Query("select ADID from CYVORIA_Advertisement where KeyFlag='sfpopup'");
            Get("/Index.aspx");
            Assert.Contains("window.open('ShowD.aspx?id=" + ad + "',null,'width=300,height=200,top=10,left=10')", b.Text);
            Get("/ShowD.aspx?id=" + ad);
            Assert.Equal(HttpStatusCode.OK, b.Status);
            Assert.Contains("SF弹出广告内容", b.Text);
            Get("/ShowD.aspx?id=0");
            Assert.Equal(HttpStatusCode.NotFound, b.Status);
        }

        [Fact]
        public void EveryPageViewIsCounted()
        {
            int before = StatCount("/BulletinList.aspx");
            Get("/BulletinList.aspx");
            Get("/BulletinList.aspx?bid=" + Id("Bulletin", "BulletinTitle", "SF新春公告"));
            Assert.Equal(before + 2, StatCount("/BulletinList.aspx"));
        }

        [Fact]
        public void SkinSwitchSetsTheSkinAndReturnsToTheLocalPage()
        {
            Get("/SwitchSkin.aspx?Skin=Default&Url=/SiteMap.aspx");
            Assert.Equal(HttpStatusCode.Found, b.Status);
            Assert.EndsWith("/SiteMap.aspx", b.Location);
            Get("/SiteMap.aspx");
            Assert.Equal(HttpStatusCode.OK, b.Status);
            Get("/SwitchSkin.aspx?Skin=Default&Url=http://evil.example.com/");
            Assert.Equal(HttpStatusCode.Found, b.Status);
            Assert.Equal("/", new Uri(new Uri("http://x/"), b.Location).AbsolutePath);
        }

        [Fact]
        public void CategoryListBookmarksTheGoodsAddress()
        {
            Get("/SortList.aspx?gcid=" + Id("Class", "ClassName", "SF茶具"));
            Assert.Contains("AddFavorite(&#39;" + site.Url.TrimEnd('/') + "/ShowGoods.aspx?gid=" + Goods("SF紫砂壶") + "&#39;,", b.Text);
        }

        [Fact]
        public void GoodsPageCountsAViewButNotAPostback()
        {
            string gid = Goods("SF紫砂壶"), seen = "select ViewCount from CYVORIA_Goods where GoodsID=" + gid;
            int before = int.Parse(Site.Query(seen));
            Get("/ShowGoods.aspx?gid=" + gid);
            b.Post("/ShowGoods.aspx?gid=" + gid, Form());
            Assert.Equal(before + 1, int.Parse(Site.Query(seen)));
        }

        [Fact]
        public void ArticleFeedLinksTheShopAddress()
        {
            Get("/Rss.aspx?Type=0&ID=" + Site.Query("select ClassID from CYVORIA_ArticleClass where ClassName='SF茶文化'"));
            Assert.Contains("<link>" + site.Url.TrimEnd('/') + "/ArticleShow.aspx?aid=" + Id("Article", "Title", "SF品茶之道") + "</link>", b.Text);
        }

        [Fact]
        public void HeaderShowsTheNavigationItemsSetToBeShown()
        {
            // The admin's 显示 (AdminNavigation) keeps Hidden=1; NType=1 opens in a new window.
            string shown = "SF导航" + Token(), hidden = "SF隐藏" + Token();
            Site.Query("insert into CYVORIA_Navigation (NName, NUrl, NType, Hidden, Orders) values ('" + shown + "', 'http://nav.example.com/', 1, 1, 0), ('" + hidden + "', 'HelpCenter.aspx', 0, 0, 0)");
            Get("/Index.aspx");
            Assert.Contains("<a href=\"http://nav.example.com/\" target=\"_blank\">" + shown + "</a>", b.Text);
            Assert.DoesNotContain(hidden, b.Text);
        }

        [Fact]
        public void CachedCategoryPageStillDefinesThePageJumpFunction()
        {
            string green = Id("Class", "ClassName", "SF绿茶");
            Get("/SortList.aspx?gcid=" + green + "&page=2");
            Get("/SortList.aspx?gcid=" + green + "&page=2");
            Assert.Contains("initPage(2,", b.Text);
            Assert.Contains("function initPage(", b.Text);
        }
    }
}
