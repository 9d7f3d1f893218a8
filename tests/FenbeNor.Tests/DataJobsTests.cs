using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using Xunit;

namespace FenbeNor.Tests
{
    /// <summary>
    /// The shop's data jobs, called the way the pages call them: finding goods, checkout and the
    /// order pages, sales statistics, bulletins, moving categories and extend attributes.
    /// </summary>
    [Collection("shop database")]
    public class DataJobsTests : IDisposable
    {
        [Fact]
        public void GoodsAreFoundByClassKeywordAndPrice()
        {
            GoodsSort kettles = NewClass("Kettles", 0);
            GoodsSort iron = NewClass("Iron kettles", kettles.ID);
            NewGoods("Cast iron kettle", "K-1", iron.ID, 88m, 10);
            NewGoods("Glass kettle", "K-2", kettles.ID, 35m, 10);

            // Search pages (Skin/SearchListRight.ascx.cs): a class takes in its subclasses.
            Goods search = new Goods();
            Assert.Equal(new[] { "Glass kettle", "Cast iron kettle" }, Names(search.SearchGoods(kettles.ID, null, 20, 1)));
            Assert.Equal(new[] { "Cast iron kettle" }, Names(search.SearchGoods(iron.ID, null, 20, 1)));
            Assert.Equal(new[] { "Glass kettle" }, Names(search.SearchGoods(0, "ass kett", 20, 1)));
            Assert.Equal(new[] { "Cast iron kettle" },
                Names(search.SearchGoods(kettles.ID, null, null, null, 50, 100, null, null, 20, 1)));
            // The index page's newest goods (Skin/NewGoods.ascx.cs) are the TOP n by ID.
            Assert.Equal(new[] { "Glass kettle", "Cast iron kettle" }, Names(search.GetNewGoods(2)));
        }

        [Fact]
        public void CheckoutStoresTheOrderAndShippingItTakesTheStock()
        {
            GoodsSort clay = NewClass("Clay ware", 0);
            Goods teapot = NewGoods("Clay teapot", "C-1", clay.ID, 120m, 10);
            Goods cup = NewGoods("Clay cup", "C-2", clay.ID, 15m, 10);
            User buyer = MemberRulesTests.NewMember("buyer@example.com", "tea");

            // The cart (Skin/ShopCart.ascx.cs), one request for each goods put in it.
            Browse();
            ShoppingCar.Current.AddGoods(teapot.ID);
            Browse();
            ShoppingCar.Current.AddGoods(teapot.ID);
            Browse();
            ShoppingCar.Current.AddGoods(cup.ID);
            Browse();
            OrderForm order = PlaceOrder(buyer, 255m, 3, DateTime.Now);

            // Member centre: the order list (Skin/OrderAdmin.ascx.cs, here for today's dates)
            // and the order page (Skin/MemberOrderInfo.aspx.cs).
            OrderForm today = new OrderForm();
            today.SearchStartDate = DateTime.Today.ToString();
            today.SearchEndDate = DateTime.Today.AddDays(1).ToString();
            DataTable mine = today.OrderFormSearch(buyer.ID);
            Assert.Equal(order.Number, Assert.Single(mine.Rows.Cast<DataRow>())["OrderFormNum"]);
            OrderForm read = new OrderForm(Convert.ToInt32(mine.Rows[0]["OrderFormID"]));
            Assert.Equal(1, read.State);
            Assert.Equal(265m, read.GoodsMoney + read.SendMethodMoney);
            Assert.Equal(new[] { "Clay teapot x2 at 120", "Clay cup x1 at 15" },
                read.GetOrderFormDetail().Rows.Cast<DataRow>().Select(r =>
                    r["GoodsName"] + " x" + r["GoodsCount"] + " at " + Convert.ToDecimal(r["MemberPrice"]).ToString("0")));
            // The goods page reads the order lines back: who bought the teapot also bought the cup.
            Assert.Contains("Clay cup", new Goods().GetUserBoughtGoods(teapot.ID, 5).Rows.Cast<DataRow>().Select(r => (string)r["GoodsName"]));

            // Placing the order leaves the stock alone; the admin setting it shipped (state 4,
            // Admin/AdminOrderForm.aspx.cs) takes the goods out of stock and counts them sold.
            Assert.Equal(10, new Goods(teapot.ID).GoodsCount);
            read.State = 4;
            read.Update();
            read.GetOrderFormGoods(read);
            Assert.Equal(4, new OrderForm(read.ID).State);
            Assert.Equal(8, new Goods(teapot.ID).GoodsCount);
            Assert.Equal(2, new Goods(teapot.ID).BargainCount);
            Assert.Equal(9, new Goods(cup.ID).GoodsCount);
        }

        [Fact]
        public void SalesAreCountedByYearMonthAndDay()
        {
            GoodsSort mugs = NewClass("Mugs", 0);
            Goods mug = NewGoods("Enamel mug", "M-1", mugs.ID, 20m, 50);
            User buyer = MemberRulesTests.NewMember("stats@example.com", "mug");
            Browse();
            ShoppingCar.Current.AddGoods(mug.ID);
            Browse();
            // Two orders of March 2013 that the admin set paid (state 3), one of July left unconfirmed.
            foreach (DateTime paid in new[] { new DateTime(2013, 3, 5, 10, 0, 0), new DateTime(2013, 3, 20, 23, 30, 0) })
            {
                OrderForm order = PlaceOrder(buyer, 30m, 1, paid);
                order.State = 3;
                order.Update();
            }
            PlaceOrder(buyer, 60m, 1, new DateTime(2013, 7, 2, 9, 0, 0));

            // Admin/AdminOrderTotal.aspx.cs: all orders of 2013 by month, paid ones of March by day.
            OrderForm stat = new OrderForm();
            Assert.Equal(new[] { "3: 2 orders, 60", "7: 1 orders, 60" },
                Rows(stat.GetCount(0, 2013, 0), r => r["Month"] + ": " + r["Count"] + " orders, " + Convert.ToDecimal(r["GoodsMoney"]).ToString("0")));
            Assert.Equal(new[] { "5: 1", "20: 1" }, Rows(stat.GetCount(3, 2013, 3), r => r["Day"] + ": " + r["Count"]));
            Assert.Contains("2013: 3", Rows(stat.GetCount(0, 0, 0), r => r["Year"] + ": " + r["Count"]));
            // Admin/AdminGoodsTotal.cs: the best sellers among the paid orders of March 2013.
            DataRow best = Assert.Single(stat.GetGoodsCount(10, 2013, 3, 0).Rows.Cast<DataRow>());
            Assert.Equal("Enamel mug", best["GoodsName"]);
            Assert.Equal(2, Convert.ToInt32(best["orderGoodsCount"]));
            Assert.Null(stat.GetGoodsCount(10, 2013, 7, 0));
        }

        [Fact]
        public void TheIndexShowsTheNewestBulletinsFirst()
        {
            // Admin/AddBulletin.aspx.cs; a new bulletin is put at the top of the order.
            for (int i = 1; i <= 6; i++)
            {
                Bulletin b = new Bulletin();
                b.Title = "Notice " + i;
                b.Content = "Opening hours " + i;
                b.JoinDate = DateTime.Now;
                Assert.True(b.Insert());
            }

            // Skin/IndexBulletin.ascx.cs shows the first IndexBulletinCount (5 in the seed rows),
            // Skin/BulletinList.ascx.cs all of them.
            Assert.Equal(new[] { "Notice 6", "Notice 5", "Notice 4", "Notice 3", "Notice 2" },
                new Bulletin().GetIndexBulletin().Cast<DataRowView>().Select(r => (string)r["BulletinTitle"]));
            Assert.Contains("Notice 1", Rows(new Bulletin().GetBulletinsForTable(), r => (string)r["BulletinTitle"]));
        }

        [Fact]
        public void AMovedClassTakesItsSubtreeAlong()
        {
            GoodsSort ware = NewClass("Tea ware", 0);
            GoodsSort pots = NewClass("Pots", ware.ID);
            GoodsSort clayPots = NewClass("Yixing pots", pots.ID);
            GoodsSort kitchen = NewClass("Kitchen", 0);
            NewGoods("Zisha pot", "Y-1", clayPots.ID, 300m, 1);

            // Admin/AddClass.aspx.cs editing "Pots" with "Kitchen" chosen as its parent.
            MoveClass(pots.ID, kitchen.ID);

            GoodsSort movedRead = new GoodsSort(pots.ID);
            Assert.Equal(kitchen.ID, movedRead.ParentID);
            Assert.Equal(1, movedRead.Depth);
            GoodsSort child = new GoodsSort(clayPots.ID);
            Assert.Equal(kitchen.ID, child.RootID);
            Assert.Equal(2, child.Depth);
            Assert.Equal(new[] { kitchen.ID, pots.ID }, ParentIDs(child.ParentStr));
            Assert.Equal(0, new GoodsSort(ware.ID).Child);
            Assert.Equal(2, new GoodsSort(kitchen.ID).Child);
            // The goods of the subtree are now found under the new parent.
            Assert.Equal(new[] { "Zisha pot" }, Names(new Goods().SearchGoods(kitchen.ID, null, 20, 1)));

            // Only the leading old path is swapped, not the same digits inside a later ID (say cups 7, tea cups 70).
            GoodsSort cups = NewClass("Cups", 0);
            Process.Start(new ProcessStartInfo("sqlite3", "\"" + Sit.DataBasePath + "\" \"update sqlite_sequence set seq=" + (cups.ID * 10 - 1) + " where name='CYVORIA_Class'\"") { UseShellExecute = false }).WaitForExit();
            GoodsSort teaCups = NewClass("Tea cups", cups.ID);
            GoodsSort smallCups = NewClass("Small cups", teaCups.ID);
            MoveClass(teaCups.ID, kitchen.ID);
            Assert.Equal(new[] { kitchen.ID, teaCups.ID }, ParentIDs(new GoodsSort(smallCups.ID).ParentStr));
        }

        [Fact]
        public void AnExtendAttributeAddsAColumnThatFindsGoodsAndGoesWithIt()
        {
            // Admin/Ascx/GoodsExtendAdd.ascx.cs: a searchable text attribute for every class.
            GoodsExtend add = new GoodsExtend();
            add.Name = "Glaze";
            add.ValueMode = ExtendValueMode.Input;
            add.SearchEnabled = true;
            add.Insert();
            GoodsExtend glaze = new GoodsExtend("Glaze");

            GoodsSort bowls = NewClass("Bowls", 0);
            Goods celadon = NewGoods("Celadon bowl", "B-1", bowls.ID, 45m, 5, glaze.FieldName, "Celadon");
            NewGoods("Plain bowl", "B-2", bowls.ID, 12m, 5, glaze.FieldName, "None");

            Assert.Contains(glaze.FieldName, Columns());
            // Skin/SearchListRight.ascx.cs with exs=<attribute id>_<value>.
            Goods search = new Goods();
            Assert.Equal(new[] { "Celadon bowl" },
                Names(search.SearchGoods(0, null, null, null, -1, -1, null, null, search.GetExtendHash(glaze.ID + "_Celadon"), 20, 1)));
            Assert.Equal("Celadon", new Goods(celadon.ID).Extends.Single(e => e.ID == glaze.ID).Value);

            // GoodsExtendAdd.ascx with ty=1 deletes the attribute and its column.
            new GoodsExtend(glaze.ID).Delete();
            Assert.DoesNotContain(glaze.FieldName, Columns());
        }

        public void Dispose()
        {
            HttpContext.Current = null;
            AppDomain.CurrentDomain.SetData(".appVPath", null);
            AppDomain.CurrentDomain.SetData(".appPath", null);
        }

        /// <summary>
        /// Starts a request from a browser that sends back the cookies it was given. Mono reads
        /// the web configuration while a request exists (HttpCookie does), which needs the
        /// application paths that a hosted site has; Dispose takes them away again.
        /// </summary>
        static void Browse()
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpRequest request = new HttpRequest("", "http://localhost/", "");
            if (HttpContext.Current != null)
            {
                foreach (HttpCookieCollection kept in new[] { HttpContext.Current.Request.Cookies, HttpContext.Current.Response.Cookies })
                    for (int i = 0; i < kept.Count; i++)
                        request.Cookies.Set(kept[i]);
            }
            HttpContext.Current = new HttpContext(request, new HttpResponse(TextWriter.Null));
        }

        /// <summary>
        /// Category as Admin/AddClass.aspx.cs adds it: the parent loaded, then the new values.
        /// </summary>
        static GoodsSort NewClass(string name, int parentID)
        {
            GoodsSort gs = new GoodsSort(parentID);
            gs.ParentID = parentID;
            gs.Show = true;
            if (parentID != 0)
            {
                gs.Depth++;
                gs.ParentStr = gs.ParentStr + "," + gs.ID;
                if (gs.ParentStr.StartsWith("0,"))
                    gs.ParentStr = gs.ParentStr.Substring(2);
                gs.Child = 0;
            }
            gs.Name = name;
            Assert.True(gs.Insert());
            return new GoodsSort(new GoodsSort().GetClassesByTable().Rows.Cast<DataRow>()
                .Where(r => (string)r["ClassName"] == name).Select(r => Convert.ToInt32(r["ClassID"])).Single());
        }

        /// <summary>
        /// A category moved as Admin/AddClass.aspx.cs saves it with another parent chosen.
        /// </summary>
        static void MoveClass(int classID, int parentID)
        {
            GoodsSort parent = new GoodsSort(parentID);
            parent.ParentID = parentID;
            GoodsSort moved = new GoodsSort(classID);
            moved.SPID = parent.SPID;
            moved.TemplateClass = parent.TemplateClass;
            moved.Update(parent);
        }

        /// <summary>
        /// Goods as Admin/AddGoods.aspx.cs saves them, with the extend attribute boxes it shows.
        /// </summary>
        static Goods NewGoods(string name, string number, int classID, decimal price, int count,
            string extendField = null, string extendValue = null)
        {
            HtmlTable extends = new HtmlTable();
            foreach (GoodsExtend e in new Goods().Extends)
            {
                HtmlTableRow row = new HtmlTableRow();
                HtmlTableCell cell = new HtmlTableCell();
                cell.Controls.Add(e.GetControl(cell, true));
                row.Cells.Add(cell);
                extends.Rows.Add(row);
            }
            if (extendField != null)
                ((TextBox)Sit.FindControl(extends, extendField)).Text = extendValue;

            Goods g = new Goods();
            g.ClassID1 = classID;
            g.Name = name;
            g.GoodsNumber = "DJ-" + number;
            g.GoodsUnit = "piece";
            g.GoodsCount = count;
            g.AlertCount = 5;
            g.MarketPrice = price + 10;
            g.MemberPrice = price;
            g.BasePrice = price - 5;
            Assert.False(g.CheckHaveGoodsNumber());
            g.JoinDate = DateTime.Now;
            Assert.True(g.Insert());
            g.ID = g.GetMaxGoodsID();
            g.UpdateExtend(extends);
            return new Goods(g.ID);
        }

        /// <summary>
        /// Skin/OrderInfo.aspx.cs: the order of the cart that the current request carries.
        /// </summary>
        static OrderForm PlaceOrder(User buyer, decimal goodsMoney, int goodsCount, DateTime date)
        {
            OrderForm o = new OrderForm();
            o.Number = Sit.GetOrderForm(0);
            o.UserID = buyer.ID;
            o.UserName = buyer.Email;
            o.GoodsMoney = goodsMoney;
            o.SendMethodMoney = 10;
            o.GoodsCount = goodsCount;
            o.SendMethodName = "Post";
            o.PaymentName = "Bank transfer";
            o.CName = "Li Lei";
            o.CAddress = "1 Tea Street";
            o.CEmail = buyer.Email;
            o.JoinDate = date;
            Assert.True(o.Insert(Cookie.GetCookieKey("ShopCart")));
            return new OrderForm(o.Number);
        }

        static string[] Names(PageDataSource page)
        {
            return Names(page.DataSource);
        }

        static string[] Names(DataTable table)
        {
            return Rows(table, r => (string)r["GoodsName"]);
        }

        static string[] Rows(DataTable table, Func<DataRow, string> text)
        {
            return table == null ? new string[0] : table.Rows.Cast<DataRow>().Select(text).ToArray();
        }

        static int[] ParentIDs(string parentStr)
        {
            return parentStr.Split(',').Select(int.Parse).Where(id => id != 0).ToArray();
        }

        static IEnumerable<string> Columns()
        {
            return new Goods().GetGoods().Columns.Cast<DataColumn>().Select(c => c.ColumnName);
        }

        [Fact]
        public void MailQueueGoesOnPastMailsThatFailedFiveTimes()
        {
            // A round's worth of mails that failed five times, first in line, and a new mail behind them; the SMTP
            // server is down. The timer's rounds (CYVORIATimer: Mail.SendCollectivityEamil) try the new mail.
            FenbeNor.Components.Configs.OtherConfig smtp = new FenbeNor.Components.Configs.OtherConfig();
            smtp.SmtpServer = "127.0.0.1:1";
            smtp.Update();
            int count = Convert.ToInt32(Config.Current.SystemConfigs[FenbeNor.Components.Business.Configs.SysConfName.SendEmailCount]);
            for (int i = 0; i <= count; i++)
            {
                MailQueue mail = new MailQueue();
                mail.ToAddress = i < count ? "failed@example.com" : "new@example.com";
                mail.SendCount = i < count ? 5 : 0;
                mail.LastSendTime = new DateTime(1999, 1, 1).AddDays(i);
                mail.Insert();
            }
            Mail.SendCollectivityEamil(true);
            Mail.SendCollectivityEamil(true);
            DataRow[] rows = new MailQueue().GetMailQueues(1000).Select("ToAddress in ('failed@example.com', 'new@example.com')");
            Assert.Equal(Enumerable.Repeat("5", count).Concat(new[] { "1" }), rows.Select(r => r["SendCount"].ToString()).OrderByDescending(c => c));
        }

        [Fact]
        public void PinnedArticlesAreListedFirst()
        {
            // Admin/AddArticle.aspx.cs saves 置顶 in the yes/no column IsTop; the article lists
            // (Admin/AdminArticle.aspx.cs, Skin/ArticleList.ascx.cs) sort "by IsTop Asc, Orders DESC".
            foreach (bool top in new[] { true, false })
            {
                Article a = new Article();
                a.Title = (top ? "Pinned" : "Plain") + " tea note";
                a.IsTop = top;
                Assert.True(a.Insert());
            }
            Assert.Equal(new[] { "Pinned tea note", "Plain tea note" },
                Rows(new Article().GetArticle("tea note", 10, 1).DataSource, r => (string)r["Title"]));
        }

        [Fact]
        public void RegeneratingThumbnailsLeavesTheSmallFoldersAlone()
        {
            // Admin/Ascx/ImageSetting.ascx.cs 重新生成 on a media folder made thumbnails of before.
            // The files only look like pictures, so nothing is written; run.log tells what the job took.
            string folder = "UploadFile/regen" + DateTime.Now.Ticks, root = Sit.SiteRootAndPath + folder;
            foreach (string file in new[] { "/a.jpg", "/small/as.jpg", "/sub/b.jpg" })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(root + file));
                File.WriteAllText(root + file, "");
            }
            new ReGetThumbnailImage(folder).ReGetThumbnailImageOfPath();
            string[] taken = File.ReadAllLines(Sit.SiteRootAndPath + "run.log").Where(l => l.Contains(folder)).ToArray();
            Directory.Delete(root, true);
            Assert.Contains(taken, l => l.Contains(folder + "/a.jpg"));
            Assert.Contains(taken, l => l.Contains(folder + "/sub/b.jpg"));
            Assert.DoesNotContain(taken, l => l.Contains("/small/"));
        }
    }

}
