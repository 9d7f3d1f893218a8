using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace FenbeNor.Tests
{
    /// <summary>
    /// The admin area, part 2, over HTTP behind the licence gate (the check unanswered): members and
    /// groups, mail, site messages, the guestbook, content, media, settings, data and statistics.
    /// </summary>
    [Collection("site")]
    public class AdminSiteTests
    {
        static readonly Encoding Gb2312 = Encoding.GetEncoding("gb2312");
        static readonly string Web = Path.Combine(Site.Root, "FenbeNor.Web");
        readonly Site site;

        public AdminSiteTests(Site site)
        {
            this.site = site;
        }

        #region helpers

        /// <summary>A browser logged in as the shop's administrator through Admin/Index.aspx.</summary>
        Browser Admin()
        {
            Browser browser = new Browser(site);
            if (!Site.Inited)
                site.Install(browser);
            // Right after the setup wizard the application restarts (Web.config changed).
            for (int i = 0; i < 60; i++, System.Threading.Thread.Sleep(500))
                if (browser.Get("/Admin/Index.aspx").Contains("__VIEWSTATE"))
                    break;
            browser.Post("/Admin/Index.aspx", Form("ctl00$UserName", "owner", "ctl00$UserPassword", "s3cret", "ctl00$LoginIn.x", "1", "ctl00$LoginIn.y", "1"));
            Assert.Equal(HttpStatusCode.Found, browser.Status);
            return browser;
        }

        static NameValueCollection Form(params string[] pairs)
        {
            NameValueCollection form = new NameValueCollection();
            for (int i = 0; i < pairs.Length; i += 2)
                form.Add(pairs[i], pairs[i + 1]);
            return form;
        }

        static string Q(string sql)
        {
            return Site.Query(sql);
        }

        static string Name(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        static int NewUser(string name, int group, string joinDate = "2024-03-05 10:00:00", int jifen = 0)
        {
            Q("insert into CYVORIA_User (Email,PassWord,BEmail,JoinDate,LoginCount,GroupID,Jifen,LastLoginIP,lastLoginTime,AuthSetting,SpecialPermission,UserName) values ('"
                + name + "','x','" + name + "@mail.example','" + joinDate + "',0," + group + "," + jifen + ",'','" + joinDate + "','',0,'" + name + "')");
            return int.Parse(Q("select max(UserID) from CYVORIA_User"));
        }

        static int NewGroup(string name)
        {
            Q("insert into CYVORIA_UserGroup (GroupName,GroupInfo,GroupAuthor,GroupSetting,GroupJifenLimit,ShoppingMoney) values ('" + name + "','','','100|1|1',-1,0)");
            return int.Parse(Q("select max(GroupID) from CYVORIA_UserGroup"));
        }

        /// <summary>
        /// Posts the grid command of the row that shows rowText, as its link (a LinkButton, by its
        /// text) or its button (by its value) does.
        /// </summary>
        static void Command(Browser browser, string rowText, string linkText, NameValueCollection fields = null)
        {
            string path = WebUtility.HtmlDecode(Regex.Match(browser.Text, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
            foreach (Match row in Regex.Matches(browser.Text, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
            {
                if (!row.Groups[1].Value.Contains(rowText))
                    continue;
                Match link = Match.Empty;
                foreach (Match a in Regex.Matches(row.Groups[1].Value, "<a[^>]*href=\"javascript:__doPostBack\\(&#39;([^&]+)&#39;[^>]*>(.*?)</a>", RegexOptions.Singleline))
                    if (a.Groups[2].Value.Contains(linkText) && !link.Success)
                        link = a;
                if (link.Success)
                {
                    // The page's own __EVENTTARGET field is set, as __doPostBack sets it.
                    browser.Body = Gb2312.GetBytes(browser.Text.Replace("name=\"__EVENTTARGET\" id=\"__EVENTTARGET\" value=\"\"",
                        "name=\"__EVENTTARGET\" id=\"__EVENTTARGET\" value=\"" + link.Groups[1].Value + "\""));
                    browser.Post(path, fields ?? new NameValueCollection());
                    return;
                }
                Match button = Regex.Match(row.Groups[1].Value, "<input type=\"submit\" name=\"([^\"]+)\" value=\"" + Regex.Escape(linkText) + "\"");
                if (button.Success)
                {
                    NameValueCollection form = Form(button.Groups[1].Value, linkText);
                    if (fields != null)
                        form.Add(fields);
                    browser.Post(path, form);
                    return;
                }
            }
            throw new Exception("no " + linkText + " in the row of " + rowText);
        }

        /// <summary>Posts the page's form as multipart/form-data with one file.</summary>
        void Upload(Browser browser, string path, NameValueCollection fields, string fileField, string fileName, byte[] file)
        {
            NameValueCollection all = new NameValueCollection();
            foreach (Match m in Regex.Matches(browser.Text, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                all[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            all.Add(fields);
            string boundary = "----fenbe" + Guid.NewGuid().ToString("N");
            MemoryStream body = new MemoryStream();
            Action<string> write = s => { byte[] b = Gb2312.GetBytes(s); body.Write(b, 0, b.Length); };
            foreach (string key in all.Keys)
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + key + "\"\r\n\r\n" + all[key] + "\r\n");
            write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            body.Write(file, 0, file.Length);
            write("\r\n--" + boundary + "--\r\n");

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(site.Url.TrimEnd('/') + path);
            request.CookieContainer = (CookieContainer)typeof(Browser).GetField("cookies", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(browser);
            request.AllowAutoRedirect = false;
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            byte[] data = body.ToArray();
            using (Stream s = request.GetRequestStream())
                s.Write(data, 0, data.Length);
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (MemoryStream ms = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(ms);
                browser.Status = response.StatusCode;
                browser.Location = response.Headers["Location"];
                browser.Body = ms.ToArray();
            }
        }

        static byte[] Png(int width, int height, Color color, ImageFormat format = null)
        {
            using (Bitmap image = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(image))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(color);
                image.Save(ms, format ?? ImageFormat.Png);
                return ms.ToArray();
            }
        }

        static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        #endregion

        #region members and groups

        [Fact]
        public void MemberListShowsMembersAndItsSearchFindsThem()
        {
            Browser browser = Admin();
            string prefix = Name("club");
            string tea = prefix + "tea", cup = prefix + "cup";
            NewUser(tea, 1);
            NewUser(cup, 1);
            browser.Get("/Admin/MemberList.aspx?key=" + prefix);
            Assert.Contains(tea, browser.Text);
            Assert.Contains(cup, browser.Text);

            browser.Post("/Admin/MemberList.aspx?key=" + prefix, Form("KeyWord", tea, "Search", "搜索"));
            Assert.Contains(tea, browser.Text);
            Assert.DoesNotContain(cup, browser.Text);
        }

        [Fact]
        public void MemberIsViewedOnItsThreePagesAndEdited()
        {
            Browser browser = Admin();
            string name = Name("view");
            int group = NewGroup(Name("gold"));
            int id = NewUser(name, 1);
            Q("insert into CYVORIA_Consignee (UserID,CName,CAddress,CEmail,CZipCode,CTelephone,JoinDate) values (" + id + ",'Wang','12 Tea Road','w@mail.example','100000','010-1','2024-03-05 10:00:00')");
            Q("insert into CYVORIA_UserDetail (UserID,Email,UserName,Sex,Birthday,IdentityCard,Country,State,City,Address,ZipCode,HomeTelphone,Mobile) values (" + id + ",'" + name + "','Wang Fang','女','1990-01-01','','中国','北京','北京','12 Tea Road','100000','010-1','139')");

            browser.Get("/Admin/UserInfo.aspx?state=1&UserID=" + id);
            Assert.Contains(name + "@mail.example", browser.Text);
            browser.Post("/Admin/UserInfo.aspx?state=1&UserID=" + id, Form("ctl00$ddl", group.ToString(), "ctl00$authSet", "authSet2", "ctl00$isDiscount", "on", "ctl00$txtDiscount", "85", "ctl00$btnOK", "保存"));
            Assert.Equal(group + "|-1|85|", Q("select GroupID, SpecialPermission, AuthSetting from CYVORIA_User where UserID=" + id).Substring(0, (group + "|-1|85|").Length));

            browser.Get("/Admin/UserInfo.aspx?state=2&UserID=" + id);
            Assert.Contains("12 Tea Road", browser.Text);
            browser.Get("/Admin/UserInfo.aspx?state=3&UserID=" + id);
            Assert.Contains("Wang Fang", browser.Text);
        }

        [Fact]
        public void LoginLogIsListedAndDeletingAnEntryLowersTheLoginCount()
        {
            Browser browser = Admin();
            int id = NewUser(Name("log"), 1);
            Q("update CYVORIA_User set LoginCount=2 where UserID=" + id);
            Q("insert into CYVORIA_Log (UserID,LoginIp,LoginDate) values (" + id + ",'10.1.2.3','2024-03-06 09:00:00')");
            Q("insert into CYVORIA_Log (UserID,LoginIp,LoginDate) values (" + id + ",'10.1.2.4','2024-03-07 09:00:00')");

            browser.Get("/Admin/UserLogInfo.aspx?uid=" + id);
            Assert.Contains("10.1.2.3", browser.Text);
            Command(browser, "10.1.2.3", "删除");
            Assert.DoesNotContain("10.1.2.3", browser.Text);
            Assert.Contains("10.1.2.4", browser.Text);
            Assert.Equal("1|1", Q("select LoginCount, (select count(*) from CYVORIA_Log where UserID=" + id + ") from CYVORIA_User where UserID=" + id));
        }

        [Fact]
        public void MemberIsDeletedFromTheList()
        {
            Browser browser = Admin();
            string name = Name("gone");
            int id = NewUser(name, 1);
            browser.Get("/Admin/MemberList.aspx?key=" + name);
            Command(browser, name, "删除", Form("KeyWord", name));
            Assert.Equal("0", Q("select count(*) from CYVORIA_User where UserID=" + id));
            Assert.DoesNotContain(">" + name + "</a>", browser.Text);
        }

        [Fact]
        public void GroupIsAddedEditedAndListsItsMembers()
        {
            Browser browser = Admin();
            string group = Name("silver");
            browser.Get("/Admin/UserGroup.aspx?op=1");
            browser.Post("/Admin/UserGroup.aspx?op=1", Form("ctl00$txtGroupName", group, "ctl00$txtGroupDescrip", "often", "ctl00$isDiscount", "on", "ctl00$txtDiscount", "90",
                "ctl00$money", "5", "ctl00$jifen", "2", "ctl00$jifenSet", "jifenSet1", "ctl00$JifenLimit", "300", "ctl00$goodsMoney", "1000", "ctl00$buttonOK", "添加"));
            Assert.Equal(HttpStatusCode.Found, browser.Status);
            string id = Q("select GroupID from CYVORIA_UserGroup where GroupName='" + group + "'");
            Assert.Equal("90|5|2|300|1000", Q("select GroupSetting, GroupJifenLimit, ShoppingMoney from CYVORIA_UserGroup where GroupID=" + id));

            browser.Get("/Admin/UserGroup.aspx?op=1&dt=0&id=" + id);
            Assert.Contains("value=\"300\"", browser.Text);
            browser.Post("/Admin/UserGroup.aspx?op=1&dt=0&id=" + id, Form("ctl00$txtGroupName", group, "ctl00$txtGroupDescrip", "often", "ctl00$txtDiscount", "80",
                "ctl00$money", "10", "ctl00$jifen", "3", "ctl00$jifenSet", "jifenSet2", "ctl00$JifenLimit", "", "ctl00$goodsMoney", "", "ctl00$buttonOK", "更新"));
            Assert.Equal("100|10|3|-1", Q("select GroupSetting, GroupJifenLimit from CYVORIA_UserGroup where GroupID=" + id));

            string member = Name("mem"), other = Name("oth");
            NewUser(member, int.Parse(id));
            NewUser(other, 1);
            browser.Get("/Admin/AdminUser.aspx?groupID=" + id);
            Assert.Contains(member, browser.Text);
            Assert.DoesNotContain(other, browser.Text);
            // The member account named admin cannot be deleted from the list.
            NewUser("admin", int.Parse(id));
            browser.Get("/Admin/AdminUser.aspx?groupID=" + id);
            string adminRow = browser.Text.Split(new[] { "<tr" }, StringSplitOptions.None).First(r => r.Contains(">admin</a>"));
            Assert.Contains("class=\"aspNetDisabled\" onclick=\"return confirm", adminRow);
            Assert.DoesNotContain("__doPostBack", adminRow);
            // Deleting the only member of the last page shows the page before it.
            string many = Name("many");
            for (int i = 0; i < 19; i++)
                NewUser(many + i, int.Parse(id));
            browser.Get("/Admin/AdminUser.aspx?groupID=" + id);
            Command(browser, "尾页", "尾页");
            Command(browser, member, "删除");
            Assert.Contains("第[1/1]页", browser.Text);
            browser.Get("/Admin/UserGroup.aspx");
            Assert.Contains(group, browser.Text);
        }

        [Fact]
        public void DeletingAGroupMovesItsMembersToTheFirstGroup()
        {
            Browser browser = Admin();
            int group = NewGroup(Name("temp"));
            int member = NewUser(Name("moved"), group);
            browser.Get("/Admin/UserGroup.aspx?op=1&dt=1&id=" + group);
            Assert.Equal(HttpStatusCode.Found, browser.Status);
            Assert.Equal("0", Q("select count(*) from CYVORIA_UserGroup where GroupID=" + group));
            Assert.Equal("1", Q("select GroupID from CYVORIA_User where UserID=" + member));
            // The first group itself cannot be deleted from the list.
            browser.Get("/Admin/UserGroup.aspx");
            Assert.DoesNotContain("dt=1&amp;id=1\"", browser.Text);
        }

        #endregion

        #region mail

        [Fact]
        public void MassMailToAGroupIsQueuedForItsMembers()
        {
            Browser browser = Admin();
            int group = NewGroup(Name("mail"));
            string a = Name("ma"), b = Name("mb");
            NewUser(a, group);
            NewUser(b, group);
            NewUser(Name("mc"), 1);
            browser.Get("/Admin/SendEmail.aspx?groupID=" + group);
            Assert.Contains(a, browser.Text);
            browser.Post("/Admin/SendEmail.aspx?groupID=" + group, Form("emailType", "店主发货通知", "submitAll", "发送给本组全部会员"));
            Assert.Equal(a + "@mail.example|$ShopName$：您的订单已发货\n" + b + "@mail.example|$ShopName$：您的订单已发货",
                Q("select ToAddress, Subject from CYVORIA_MailQueue where ToAddress in ('" + a + "@mail.example','" + b + "@mail.example','mc') order by ToAddress"));
        }

        [Fact]
        public void MailTemplateIsListedAndEdited()
        {
            Browser browser = Admin();
            browser.Get("/Admin/AdminEmail.aspx");
            Assert.Contains("留言回复", browser.Text);
            string title = Name("回复");
            browser.Get("/Admin/AdminEmail.aspx?op=1&id=4");
            Assert.Contains("$Leaveword$", browser.Text);
            browser.Post("/Admin/AdminEmail.aspx?op=1&id=4", Form("ctl00$emailTitle", title, "ctl00$send", "yesSend", "ctl00_emailTelpate", "<p>$RealName$：$Reply$</p>", "ctl00$submit", "保存"));
            Assert.Equal(title + "|<p>$RealName$：$Reply$</p>|-1", Q("select EmailTitle, EmailTemplate, IsSend from CYVORIA_EmailFormat where ID=4"));
        }

        [Fact]
        public void SmtpSettingsAreSavedAndTheTestMailShowsTheSmtpDialogue()
        {
            Browser browser = Admin();
            int port = FreePort();
            string mailLog = Path.GetTempFileName();
            ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + Path.Combine(Site.Root, "stubs/Smtp/smtp_server.py") + "\" --port " + port + " --mail \"" + mailLog + "\"");
            psi.UseShellExecute = false;
            NameValueCollection restore = null;
            using (Process smtp = Process.Start(psi))
            {
                try
                {
                    for (int i = 0; i < 50; i++)
                    {
                        try { using (new TcpClient("127.0.0.1", port)) break; }
                        catch (SocketException) { System.Threading.Thread.Sleep(100); }
                    }
                    browser.Get("/Admin/AdminEmail.aspx?op=2");
                    string server = Regex.Match(browser.Text, "name=\"ctl00\\$SmtpServer\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
                    string account = Regex.Match(browser.Text, "name=\"ctl00\\$SmtpAcount\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
                    string password = Regex.Match(browser.Text, "ctl00_SmtpPassword'\\).value='([^']*)'").Groups[1].Value;
                    restore = Form("ctl00$sendMethod", "emailDefault", "ctl00$SmtpServer", server, "ctl00$SmtpAcount", account, "ctl00$SmtpPassword", password, "ctl00$SaveEmail", "保存");
                    browser.Post("/Admin/AdminEmail.aspx?op=2", Form("ctl00$sendMethod", "emailDefault", "ctl00$SmtpServer", "127.0.0.1:" + port, "ctl00$SmtpAcount", "shop@example.com",
                        "ctl00$SmtpPassword", "shop", "ctl00$EmailTest", "owner@example.com", "ctl00$TestEmail", "发送测试邮件"));
                    Assert.Contains("邮件已发送成功", browser.Text);
                    Assert.Contains("RCPT TO", browser.Text);
                    Assert.Contains("250", browser.Text);
                    Assert.Contains("owner@example.com", File.ReadAllText(mailLog));
                    Assert.Contains("127.0.0.1:" + port, Q("select BasicConfig from CYVORIA_Config"));
                    // The saved sender is ticked again when the page opens.
                    browser.Post("/Admin/AdminEmail.aspx?op=2", Form("ctl00$sendMethod", "emailJmail", "ctl00$SmtpServer", "127.0.0.1:" + port, "ctl00$SmtpAcount", "shop@example.com",
                        "ctl00$SmtpPassword", "shop", "ctl00$SaveEmail", "保存"));
                    browser.Get("/Admin/AdminEmail.aspx?op=2");
                    Assert.Matches("value=\"emailJmail\" checked=\"checked\"", browser.Text);
                }
                finally
                {
                    smtp.Kill();
                    File.Delete(mailLog);
                    // The shop's own SMTP settings are put back.
                    if (restore != null)
                    {
                        browser.Get("/Admin/AdminEmail.aspx?op=2");
                        browser.Post("/Admin/AdminEmail.aspx?op=2", restore);
                    }
                }
            }
        }

        #endregion

        #region messages and guestbook

        [Fact]
        public void SiteMessageIsSentToAMemberListedAndViewed()
        {
            Browser browser = Admin();
            string name = Name("msg"), subject = Name("Hello");
            int id = NewUser(name, 1);
            browser.Get("/Admin/AdminSiteMessage.aspx?op=1");
            browser.Post("/Admin/AdminSiteMessage.aspx?op=1", Form("ctl00$RecipientName", name, "ctl00$Subject", subject, "ctl00_Content", "<b>new tea</b>", "ctl00$Send", "发送"));
            Assert.Contains("发送成功", browser.Text);
            string message = Q("select MessageID from CYVORIA_SiteMessage where Subject='" + subject + "' and RecipientUserID=" + id + " and SenderUserID=-1 and Content='<b>new tea</b>'");
            Assert.NotEqual("", message);

            browser.Get("/Admin/AdminSiteMessage.aspx?state=2");
            Assert.Contains(subject, browser.Text);
            Assert.Contains(name, browser.Text);
            browser.Get("/Admin/AdminSiteMessage.aspx?op=2&messageID=" + message + "&state=2");
            Assert.Contains(subject, browser.Text);
            Assert.Contains("&lt;b&gt;new tea&lt;/b&gt;", browser.Text);

            // Deleting the only message of the last outbox page shows the page before it.
            string fill = Name("fill");
            int sent = int.Parse(Q("select count(*) from CYVORIA_SiteMessage where SenderUserID=-1 and IsSenderDelete=0"));
            for (; sent < 21 || sent % 20 != 1; sent++)
                Q("insert into CYVORIA_SiteMessage (ParentID,SenderUserID,RecipientUserID,Subject,Content,JoinTime) values (0,-1," + id + ",'" + fill + sent + "','c','2020-01-01 00:00:00')");
            browser.Get("/Admin/AdminSiteMessage.aspx?state=2");
            Command(browser, "尾页", "尾页");
            Command(browser, fill, "删除");
            int last = (sent - 1) / 20;
            Assert.Contains("第[" + last + "/" + last + "]页", browser.Text);
            Assert.Contains("value=\"删除\"", browser.Text);
        }

        [Fact]
        public void GuestbookIsSearchedRepliedByMailAndDeleted()
        {
            Browser browser = Admin();
            string nick = Name("guest"), other = Name("guest");
            Q("insert into CYVORIA_LeaveWord (NickName,Email,Telephone,IP,Content,ReplyContent,IsReply,LeaveDate,ReplyDate) values ('" + nick + "','" + nick + "@mail.example','','','Is the oolong fresh?','',0,'2024-03-05 10:00:00','2024-03-05 10:00:00')");
            Q("insert into CYVORIA_LeaveWord (NickName,Email,Telephone,IP,Content,ReplyContent,IsReply,LeaveDate,ReplyDate) values ('" + other + "','','','','Hello','',0,'2024-03-05 10:00:00','2024-03-05 10:00:00')");
            string id = Q("select LeaveID from CYVORIA_LeaveWord where NickName='" + nick + "'");

            browser.Get("/Admin/AdminLeaveWord.aspx");
            browser.Post("/Admin/AdminLeaveWord.aspx", Form("State", "0", "Keywords", nick, "Search", "搜索"));
            Assert.Contains(nick, browser.Text);
            Assert.DoesNotContain(other, browser.Text);

            browser.Get("/Admin/Reply.aspx?leaveid=" + id);
            Assert.Contains("Is the oolong fresh?", browser.Text);
            browser.Post("/Admin/Reply.aspx?leaveid=" + id, Form("Content", "Is the oolong fresh?", "ReplyContent", "Picked this spring.", "Submit", "回复"));
            Assert.Contains("回复成功", browser.Text);
            Assert.Equal("Picked this spring.|-1", Q("select ReplyContent, IsReply from CYVORIA_LeaveWord where LeaveID=" + id));
            Assert.Contains("Picked this spring.", Q("select Body from CYVORIA_MailQueue where ToAddress='" + nick + "@mail.example'"));

            browser.Get("/Admin/AdminLeaveWord.aspx?state=0&key=" + nick + "&Page=1");
            Command(browser, nick, "删除", Form("State", "0", "Keywords", nick));
            Assert.Equal("0", Q("select count(*) from CYVORIA_LeaveWord where LeaveID=" + id));
        }

        #endregion

        #region content

        [Fact]
        public void ArticleClassAndArticleAreAddedListedAndDeleted()
        {
            Browser browser = Admin();
            string className = Name("Teaware"), title = Name("Brewing");
            browser.Get("/Admin/AddArticleClass.aspx");
            browser.Post("/Admin/AddArticleClass.aspx", Form("ClassName", className, "ParentID", "0", "IsShow", "on", "AddClass", "添加"));
            string classId = Q("select ClassID from CYVORIA_ArticleClass where ClassName='" + className + "' and ParentID=0 and IsShow=-1");
            Assert.NotEqual("", classId);

            browser.Get("/Admin/AddArticle.aspx");
            browser.Post("/Admin/AddArticle.aspx", Form("ArticleTitle", title, "ListArticleClass", classId, "KeyWord", "tea", "Description", "how to brew",
                "ArticleContent", "<p>Warm the <i>pot</i>.</p>", "Save", "添加文章"));
            Assert.Equal(classId + "|<p>Warm the <i>pot</i>.</p>", Q("select ParentID, Content from CYVORIA_Article where Title='" + title + "'"));

            browser.Get("/Admin/AdminArticle.aspx?classID=" + classId);
            Assert.Contains(title, browser.Text);
            Command(browser, title, "删除");
            Assert.Equal("0", Q("select count(*) from CYVORIA_Article where Title='" + title + "'"));
            browser.Get("/Admin/AdminArticleClass.aspx");
            Assert.Contains(className, browser.Text);
        }

        [Fact]
        public void BulletinsAreAddedEditedSwitchedAndDeleted()
        {
            Browser browser = Admin();
            string first = Name("Open"), second = Name("Sale");
            foreach (string title in new[] { first, second })
            {
                browser.Get("/Admin/AddBulletin.aspx");
                browser.Post("/Admin/AddBulletin.aspx", Form("BulletinTitle", title, "BulletinContent", "<p>" + title + "</p>", "Save", "发布公告"));
            }
            string id1 = Q("select BulletinID from CYVORIA_Bulletin where BulletinTitle='" + first + "'");
            string id2 = Q("select BulletinID from CYVORIA_Bulletin where BulletinTitle='" + second + "'");

            browser.Get("/Admin/AddBulletin.aspx?id=" + id1);
            Assert.Contains("&lt;p&gt;" + first, browser.Text);
            browser.Post("/Admin/AddBulletin.aspx?id=" + id1, Form("BulletinTitle", first, "BulletinContent", "<p>edited</p>", "Save", "保存修改"));
            Assert.Equal("<p>edited</p>", Q("select BulletinContent from CYVORIA_Bulletin where BulletinID=" + id1));

            // The newer bulletin is listed first; moving the older one up swaps their order.
            browser.Get("/Admin/AdminBulletin.aspx");
            Assert.True(browser.Text.IndexOf(second) < browser.Text.IndexOf(first));
            Command(browser, first, "↑");
            Assert.True(browser.Text.IndexOf(first) < browser.Text.IndexOf(second));
            Assert.Equal(id2, Q("select BulletinOrder from CYVORIA_Bulletin where BulletinID=" + id1));

            Command(browser, first, "删除");
            Assert.Equal("0", Q("select count(*) from CYVORIA_Bulletin where BulletinID=" + id1));
            Assert.DoesNotContain(first, browser.Text);
        }

        [Fact]
        public void HelpClassAndHelpAreAddedSearchedRenamedAndDeleted()
        {
            Browser browser = Admin();
            string className = Name("Delivery"), renamed = Name("Shipping"), title = Name("How long");
            browser.Get("/Admin/AddHelp.aspx");
            browser.Body = Gb2312.GetBytes(browser.Text.Replace("name=\"__EVENTTARGET\" id=\"__EVENTTARGET\" value=\"\"", "name=\"__EVENTTARGET\" id=\"__EVENTTARGET\" value=\"AddClass\""));
            browser.Post("/Admin/AddHelp.aspx", Form("funcParam", className));
            string classId = Q("select ClassID from CYVORIA_HelpClass where ClassName='" + className + "'");
            Assert.Contains(">" + className + "<", browser.Text);

            browser.Post("/Admin/AddHelp.aspx", Form("Title", title, "Type", classId, "Content", "<p>Three days.</p>", "Add", "添加"));
            Assert.Equal(classId + "|<p>Three days.</p>", Q("select ClassID, HelpContent from CYVORIA_Help where HelpTitle='" + title + "'"));

            browser.Get("/Admin/HelpList.aspx");
            browser.Post("/Admin/HelpList.aspx", Form("Keywords", title, "Search", "搜索"));
            Assert.Contains(title, browser.Text);

            browser.Get("/Admin/HelpClass.aspx");
            Command(browser, className, "修改");
            string box = Regex.Match(browser.Text, "name=\"([^\"]*classnametext)\"").Groups[1].Value;
            Command(browser, "classnametext", "保存", Form(box, renamed));
            Assert.Equal(renamed, Q("select ClassName from CYVORIA_HelpClass where ClassID=" + classId));

            // Deleting a class deletes its help topics.
            Command(browser, renamed, "删除");
            Assert.Equal("0|0", Q("select count(*), (select count(*) from CYVORIA_Help where HelpTitle='" + title + "') from CYVORIA_HelpClass where ClassID=" + classId));
        }

        [Fact]
        public void TextAndImageLinksAreAddedAndListed()
        {
            Browser browser = Admin();
            string text = Name("Tea Club"), image = Name("Tea Farm");
            browser.Get("/Admin/AddLink.aspx");
            browser.Post("/Admin/AddLink.aspx", Form("Name", text, "Url", "http://club.example/", "Type", "0", "Log", "", "Submit1", "添加"));
            browser.Get("/Admin/AddLink.aspx");
            browser.Post("/Admin/AddLink.aspx", Form("Name", image, "Url", "http://farm.example/", "Type", "1", "Log", "http://farm.example/logo.gif", "Submit1", "添加"));
            Assert.Equal("0|1|http://farm.example/logo.gif", Q("select (select LinkType from CYVORIA_Link where LinkTitle='" + text + "'), LinkType, LinkName from CYVORIA_Link where LinkTitle='" + image + "'"));

            browser.Get("/Admin/AdminLink.aspx");
            Assert.Matches(text + "</span></td><td><span[^>]*>文字链接", browser.Text);
            Assert.Contains("<img src=http://farm.example/logo.gif>", browser.Text);
            Command(browser, text, "删除");
            Assert.Equal("0", Q("select count(*) from CYVORIA_Link where LinkTitle='" + text + "'"));
        }

        [Fact]
        public void NavigationItemIsAddedHiddenAndDeleted()
        {
            Browser browser = Admin();
            string name = Name("Teas");
            browser.Get("/Admin/AdminNavigation.aspx");
            browser.Post("/Admin/AdminNavigation.aspx", Form("NName", name, "Nurl", "SortList.aspx?gcid=1", "Hidden", "1", "Save", "添加"));
            Assert.Equal("SortList.aspx?gcid=1|-1", Q("select NUrl, Hidden from CYVORIA_Navigation where NName='" + name + "'"));
            Command(browser, name, "icon_yes");
            Assert.Equal("0", Q("select Hidden from CYVORIA_Navigation where NName='" + name + "'"));
            Command(browser, name, "删除");
            Assert.Equal("0", Q("select count(*) from CYVORIA_Navigation where NName='" + name + "'"));
        }

        [Fact]
        public void AdvertisementsAreAddedEditedListedSwitchedAndShownOnTheStorefront()
        {
            Browser browser = Admin();
            string[] marks = new string[5];
            try
            {
                for (int mode = 0; mode < 5; mode++)
                {
                    marks[mode] = Name("ad" + mode);
                    browser.Get("/Admin/AdminVertisementEdit.aspx");
                    browser.Post("/Admin/AdminVertisementEdit.aspx", Form("adMode", mode.ToString(), "showLocation", "0", "left", "10", "top", "20", "width", "90", "height", "60",
                        "adType", "adType1", "name", mode == 4 ? marks[mode] : "", "keyFlag", mode == 4 ? "index" : "", "imgUrl", "", "linkUrl", "http://tea.example/", "title", marks[mode],
                        "content", "<b>" + marks[mode] + "</b>\r\n<i>tea</i>", "startTime", "2020-01-01", "endTime", "2099-01-01", "show", "show", "submit", "保存"));
                    Assert.Equal(HttpStatusCode.Found, browser.Status);
                }
                // A popup ad is for the home page only, whatever place is chosen.
                string popup = Q("select ADID from CYVORIA_Advertisement where ADTitle='" + marks[1] + "'");
                Assert.Equal("1|-1|10|20|90|60|1", Q("select ADMode, ShowType, [Config] from CYVORIA_Advertisement where ADID=" + popup));

                browser.Get("/Admin/AdminVertisementEdit.aspx?id=" + popup);
                Assert.Contains("value=\"" + marks[1] + "\"", browser.Text);
                browser.Post("/Admin/AdminVertisementEdit.aspx?id=" + popup, Form("adMode", "1", "showLocation", "0", "left", "10", "top", "20", "width", "300", "height", "200",
                    "adType", "adType1", "name", "", "keyFlag", "", "imgUrl", "", "linkUrl", "", "title", marks[1], "content", "<b>" + marks[1] + "</b>",
                    "startTime", "2020-01-01", "endTime", "2099-01-01", "show", "show", "submit", "保存"));
                Assert.Equal("10|20|300|200|1", Q("select [Config] from CYVORIA_Advertisement where ADID=" + popup));

                // The list shows the way each ad is shown; a custom ad (placed by a skin control through its mark) by its name.
                browser.Get("/Admin/AdminVertisement.aspx");
                Assert.Matches("右侧浮动广告</td><td>所有页面</td>.*?" + marks[3], browser.Text);
                Assert.Matches("<td>" + marks[4] + "</td><td> - </td>.*?index", browser.Text);

                // Floating, left and right ads show on every page, the popup on the home page.
                Browser visitor = new Browser(site);
                visitor.Get("/Login.aspx");
                Assert.Contains("adDiv", visitor.Text);
                // The content's line break is written escaped inside the script's string.
                foreach (int mode in new[] { 0, 2, 3 })
                    Assert.Contains("<b>" + marks[mode] + "</b>\\r\\n<i>tea</i>", visitor.Text);
                Assert.DoesNotContain("ShowD.aspx?id=" + popup, visitor.Text);
                visitor.Get("/");
                Assert.Contains("window.open('ShowD.aspx?id=" + popup + "',null,'width=300,height=200", visitor.Text);

                // Switched off, an ad no longer shows.
                Command(browser, marks[0], "icon_yes");
                Assert.Equal("0", Q("select ShowType from CYVORIA_Advertisement where ADTitle='" + marks[0] + "'"));
                visitor.Get("/Login.aspx");
                Assert.DoesNotContain("<b>" + marks[0] + "</b>", visitor.Text);
            }
            finally
            {
                foreach (string mark in marks)
                    Q("delete from CYVORIA_Advertisement where ADTitle='" + mark + "'");
            }
        }

        [Fact]
        public void SurveyAndItsItemsAreAddedAndListed()
        {
            Browser browser = Admin();
            string survey = Name("Favourite tea"), item = Name("Oolong");
            browser.Get("/Admin/Research.aspx?op=1");
            browser.Post("/Admin/Research.aspx?op=1", Form("ctl00$txtResearchName", survey, "ctl00$txtResearchDescrip", "Which do you drink?", "ctl00$type", "danxuan", "ctl00$isShow", "on", "ctl00$buttonOK", "添加"));
            string id = Q("select ID from CYVORIA_Research where [Name]='" + survey + "' and [Type]=0");
            Assert.NotEqual("", id);

            browser.Get("/Admin/ResearchItem.aspx?op=1&cid=" + id);
            browser.Post("/Admin/ResearchItem.aspx?op=1&cid=" + id, Form("ctl00$ddlResearch", id, "ctl00$txtResearchItemDescrip", item, "ctl00$isShow", "on", "ctl00$buttonOK", "添加"));
            Assert.Equal(id, Q("select ResearchID from CYVORIA_ResearchItem where Content='" + item + "'"));
            browser.Get("/Admin/ResearchItem.aspx?researchID=" + id);
            Assert.Contains(item, browser.Text);
            browser.Get("/Admin/Research.aspx");
            Assert.Matches(survey + ".*?<td>1</td>", browser.Text);
        }

        [Fact]
        public void CustomerServiceAccountIsAddedSwitchedAndDeleted()
        {
            Browser browser = Admin();
            string number = new Random().Next(10000000, 99999999).ToString();
            browser.Get("/Admin/AdminCustomerServiceIM.aspx?op=1");
            browser.Post("/Admin/AdminCustomerServiceIM.aspx?op=1", Form("ctl00$IMType", "1", "ctl00$ShowMode", "3", "ctl00$QQNumber", number, "ctl00$QQName", "Xiao Li", "ctl00$QQImageTip", "Ask me", "ctl00$submit", "添加"));
            Assert.Equal("1|3|Xiao Li", Q("select IMType, ShowMode, IMName from CYVORIA_CustomerServiceIM where IMNumber='" + number + "'"));
            browser.Get("/Admin/AdminCustomerServiceIM.aspx");
            Assert.Contains(number, browser.Text);
            string shown = Q("select IsShow from CYVORIA_CustomerServiceIM where IMNumber='" + number + "'");
            Command(browser, number, "<img");
            Assert.NotEqual(shown, Q("select IsShow from CYVORIA_CustomerServiceIM where IMNumber='" + number + "'"));
            Command(browser, number, "删除");
            Assert.Equal("0", Q("select count(*) from CYVORIA_CustomerServiceIM where IMNumber='" + number + "'"));
        }

        #endregion

        #region media library

        [Fact]
        public void UploadMakesTheThumbnailAndWatermarkTheImageSettingsAsk()
        {
            Browser browser = Admin();
            try
            {
                browser.Get("/Admin/ImagesManage.aspx?op=3");
                browser.Post("/Admin/ImagesManage.aspx?op=3", Form("ctl00$WaterMark", "1", "ctl00$WaterType", "1", "ctl00$Water", "TEA", "ctl00$textColor", "#FF0000",
                    "ctl00$textFont", "Arial", "ctl00$textSize", "60", "ctl00$WaterImage", "", "ctl00$WaterPosition", "4", "ctl00$Transparence", "10",
                    "ctl00$GoodsPhotoWidth", "120", "ctl00$GoodsPhotoHeight", "80", "ctl00$IsFillPhoto", "on", "ctl00$photoFillColor", "#00FF00",
                    "ctl00$reNameUploadFile", "0", "ctl00$dirs", "UploadFile/", "ctl00$ImageSave", "保存"));
                Assert.Contains("保存成功", browser.Text);

                string name = Name("cup") + ".png";
                browser.Get("/Admin/ImagesManage.aspx?op=2");
                Upload(browser, "/Admin/ImagesManage.aspx?op=2", Form("ctl00$dirs", "UploadFile/", "ctl00$Button1", "上传"), "ctl00$files", name, Png(480, 240, Color.White));
                Assert.Contains("上传了1个文件", browser.Text);
                string[] row = Q("select Width, Height, SMName from CYVORIA_Files where FName='" + name + "'").Split('|');
                Assert.Equal(new[] { "480", "240" }, new[] { row[0], row[1] });

                // The thumbnail is the set size, the picture in the middle and the fill colour around it.
                using (Bitmap small = new Bitmap(Path.Combine(Web, "UploadFile/small", row[2])))
                {
                    Assert.Equal(new Size(120, 80), small.Size);
                    Color corner = small.GetPixel(2, 2);
                    Assert.True(corner.G > 200 && corner.R < 60 && corner.B < 60, "no fill colour around the picture");
                    Color inside = small.GetPixel(4, 40);
                    Assert.True(inside.R > 200 && inside.G > 200 && inside.B > 200, "the picture is not in the middle of the thumbnail");
                }
                // The text watermark is drawn in red in the middle of the picture, the corners stay white.
                Func<Bitmap, bool> red = picture =>
                {
                    for (int x = 180; x < 300; x++)
                        for (int y = 90; y < 150; y++)
                        {
                            Color c = picture.GetPixel(x, y);
                            if (c.R > 200 && c.G < 100 && c.B < 100)
                                return true;
                        }
                    return false;
                };
                using (Bitmap picture = new Bitmap(Path.Combine(Web, "UploadFile", name)))
                {
                    Assert.Equal(Color.White.ToArgb(), picture.GetPixel(5, 5).ToArgb());
                    Assert.True(red(picture), "no watermark in the middle of the picture");
                }
                // A GIF, whose colours are indexed, gets it too.
                string gif = Name("pot") + ".gif";
                browser.Get("/Admin/ImagesManage.aspx?op=2");
                Upload(browser, "/Admin/ImagesManage.aspx?op=2", Form("ctl00$dirs", Regex.Match(browser.Text, "<option value=\"(UploadFile/?)\"").Groups[1].Value, "ctl00$Button1", "上传"), "ctl00$files", gif, Png(480, 240, Color.White, ImageFormat.Gif));
                using (Bitmap picture = new Bitmap(Path.Combine(Web, "UploadFile", gif)))
                    Assert.True(red(picture), "no watermark in the middle of the GIF");
            }
            finally
            {
                browser.Get("/Admin/ImagesManage.aspx?op=3");
                browser.Post("/Admin/ImagesManage.aspx?op=3", Form("ctl00$WaterMark", "0", "ctl00$WaterType", "1", "ctl00$Water", "", "ctl00$textColor", "#A9A9A9",
                    "ctl00$textFont", "Arial", "ctl00$textSize", "30", "ctl00$WaterImage", "", "ctl00$WaterPosition", "0", "ctl00$Transparence", "7",
                    "ctl00$GoodsPhotoWidth", "100", "ctl00$GoodsPhotoHeight", "100", "ctl00$photoFillColor", "#FFFFFF",
                    "ctl00$reNameUploadFile", "0", "ctl00$dirs", "UploadFile/", "ctl00$ImageSave", "保存"));
            }
        }

        [Fact]
        public void MediaLibraryListsFoldersAndFilesAndDeletesThem()
        {
            Browser browser = Admin();
            string folder = Name("album"), name = Name("pot") + ".png";
            browser.Get("/Admin/ImagesManage.aspx");
            browser.Post("/Admin/ImagesManage.aspx", Form("ctl00$dirName", folder, "ctl00$createDiv", "新建"));
            Assert.True(Directory.Exists(Path.Combine(Web, "UploadFile", folder)));
            Assert.Contains(folder, browser.Text);

            browser.Get("/Admin/ImagesManage.aspx?op=2");
            Assert.Contains("UploadFile/" + folder, browser.Text);
            Upload(browser, "/Admin/ImagesManage.aspx?op=2", Form("ctl00$dirs", "UploadFile/" + folder, "ctl00$Button1", "上传"), "ctl00$files", name, Png(60, 40, Color.Blue));
            string id = Q("select FID from CYVORIA_Files where FName='" + name + "' and FPath='" + folder + "/'");
            Assert.True(File.Exists(Path.Combine(Web, "UploadFile", folder, name)));

            browser.Get("/Admin/ImagesManage.aspx?key=1_" + folder + "/");
            Assert.Contains(name.Substring(0, 10), browser.Text);
            browser.Get("/Admin/ImagesManage.aspx?op=1&ids=" + id + "&key=1_" + folder + "/");
            Assert.Equal(HttpStatusCode.Found, browser.Status);
            Assert.Equal("0", Q("select count(*) from CYVORIA_Files where FName='" + name + "'"));

            browser.Get("/Admin/ImagesManage.aspx?op=1&IsDir=1&ids=" + folder + "&key=");
            Assert.False(Directory.Exists(Path.Combine(Web, "UploadFile", folder)));
        }

        [Fact]
        public void EditorGalleryUploadsAndOffersTheImage()
        {
            Browser browser = Admin();
            string name = Name("leaf") + ".png";
            string gallery = "/Editor/ftb.imagegallery.aspx?rif=-1&cif=-1&ftb=styleID&frame=1";
            browser.Get(gallery);
            Upload(browser, gallery, Form("UploadImage", "上传"), "UploadFile", name, Png(50, 30, Color.Yellow));
            Assert.Contains("returnImage(&#39;/UploadFile/" + name + "&#39;,&#39;50&#39;,&#39;30&#39;)", browser.Text);
            Assert.True(File.Exists(Path.Combine(Web, "UploadFile", name)));

            // A file of another kind is refused.
            Upload(browser, gallery, Form("UploadImage", "上传"), "UploadFile", "notes.txt", Encoding.ASCII.GetBytes("hello"));
            Assert.Contains("您无法上传这种类型的文件。", browser.Text);
            Assert.False(File.Exists(Path.Combine(Web, "UploadFile", "notes.txt")));

            // The editor's scripts and its two other dialogs are served.
            foreach (string page in new[] { "/Editor/Images/FTB-Utility.js", "/Editor/Images/FTB-FreeTextBox.js", "/Editor/Images/FTB-ToolbarItems.js", "/Editor/Images/FTB-Pro.js" })
            {
                browser.Get(page);
                Assert.Equal(HttpStatusCode.OK, browser.Status);
            }
            browser.Get("/Editor/ftb.colorpicker.aspx?ftb=styleID&command=forecolor");
            Assert.Contains("ExecuteCommand", browser.Text);
            browser.Get("/Editor/ftb.inserttable.aspx?ftb=styleID");
            Assert.Contains("InsertHtml", browser.Text);
        }

        #endregion

        #region settings

        [Fact]
        public void SiteSettingsSaveTheLogoAndClosingTheShopShowsTheReason()
        {
            Browser browser = Admin();
            string reason = Name("Stocktaking");
            // A logo of its own name, so no other test's upload stands where it is copied to.
            string logo = Name("logo") + ".gif";
            File.Copy(Path.Combine(Web, "Admin/images/pic.gif"), Path.Combine(Web, "Admin/images/" + logo));
            NameValueCollection settings = Form("WebName", "Tea House", "WebUrl", site.Url, "WebPrincipal", "Li Ming", "Telephone", "010-88886666",
                "Email", "owner@example.com", "Logo", site.Url.TrimEnd('/') + "/Admin/images/" + logo, "IsShowStat", "false", "qqList", "", "Copyright", "<p>Tea House</p>", "Add", "保存设置");
            try
            {
                browser.Get("/Admin/AdminConfig.aspx");
                settings.Add("ShopOnOff", "0");
                settings.Add("Reason", reason);
                browser.Post("/Admin/AdminConfig.aspx", settings);
                Assert.Contains("保存成功", browser.Text);
                Assert.Contains("|||/UploadFile/" + logo + "|||<p>Tea House</p>|||", Q("select BasicConfig from CYVORIA_Config"));
                // Downloaded into the upload folder (an image setting of another test may watermark it).
                Assert.True(new FileInfo(Path.Combine(Web, "UploadFile/" + logo)).Length > 0);

                Browser visitor = new Browser(site);
                visitor.Get("/Login.aspx");
                Assert.Contains(">" + reason + "</h1>", visitor.Text);
            }
            finally
            {
                browser.Get("/Admin/AdminConfig.aspx");
                settings.Set("ShopOnOff", "1");
                settings.Set("Reason", "");
                browser.Post("/Admin/AdminConfig.aspx", settings);
                File.Delete(Path.Combine(Web, "Admin/images/" + logo));
            }
            Browser again = new Browser(site);
            again.Get("/Login.aspx");
            Assert.DoesNotContain(reason, again.Text);
        }

        [Fact]
        public void HomePageSettingsAndServiceTermsAreSaved()
        {
            Browser browser = Admin();
            string title = Name("Tea House home");
            browser.Get("/Admin/AdminSetting.aspx");
            browser.Post("/Admin/AdminSetting.aspx", Form("ctl00$IndexTitle", title, "ctl00$IndexMeta", "fine tea", "ctl00$IndexMetaKeywords", "tea,cups",
                "ctl00$BulletinCount", "3", "ctl00$RecommendGoodsCount", "4", "ctl00$RecentGoodsCount", "5", "ctl00$HotGoodsCount", "6", "ctl00$SearchCountPerPage", "12", "ctl00$IndexSave", "保存"));
            Assert.Contains("|||" + title + "|||fine tea|||tea,cups|||", Q("select BasicConfig from CYVORIA_Config"));
            Assert.Contains("|||3|||4|||5|||6|||12|||", Q("select BasicConfig from CYVORIA_Config"));
            browser.Get("/Admin/AdminSetting.aspx?op=1");
            Assert.Equal(HttpStatusCode.OK, browser.Status);

            string terms = "<p>" + Name("Terms") + "</p>";
            browser.Get("/Admin/AddServerClause.aspx");
            browser.Post("/Admin/AddServerClause.aspx", Form("ServerClause", terms, "Save", "保存"));
            Assert.Equal(terms, Q("select ServerClause from CYVORIA_Config"));
        }

        [Fact]
        public void SkinsAreListedSetCurrentEditedAndDeleted()
        {
            Browser browser = Admin();
            string skin = Name("Spring");
            string folder = Path.Combine(Web, "Skin", skin);
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(Web, "Skin/Default/skin.config"), Path.Combine(folder, "skin.config"));
            try
            {
                browser.Get("/Admin/AdminTemplate.aspx");
                Assert.Contains("Skin/" + skin, browser.Text);
                string id = Q("select TemplateID from CYVORIA_TemplateClass where TemplateName='" + skin + "'");
                Command(browser, "Skin/" + skin, "icon_no");
                Assert.Equal(skin, Q("select DefaultTemplate from CYVORIA_Config"));

                // The template's files are edited; a config file that is not XML is refused.
                browser.Get("/Admin/EditTemplate.aspx?TemplateClassID=" + id);
                Assert.Contains("skin.config", browser.Text);
                browser.Post("/Admin/EditTemplate.aspx?TemplateClassID=" + id, Form("files", "skin.config", "content", "<root><summary>", "save", "保存"));
                Assert.Contains("文件出错", browser.Text);
                Assert.Equal(File.ReadAllText(Path.Combine(Web, "Skin/Default/skin.config")), File.ReadAllText(Path.Combine(folder, "skin.config")));
                browser.Post("/Admin/EditTemplate.aspx?TemplateClassID=" + id, Form("files", "skin.config", "content", "<root><summary skinName=\"Spring\" /></root>", "save", "保存"));
                Assert.Equal("<root><summary skinName=\"Spring\" /></root>", File.ReadAllText(Path.Combine(folder, "skin.config")));

                browser.Get("/Admin/AdminTemplate.aspx");
                Command(browser, "Skin/Default", "icon_no");
                Assert.Equal("Default", Q("select DefaultTemplate from CYVORIA_Config"));
                Command(browser, "Skin/" + skin, "删除");
                Assert.False(Directory.Exists(folder));
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
                Q("update CYVORIA_Config set DefaultTemplate='Default'");
            }
        }

        [Fact]
        public void StaticUrlsAreSwitchedAndSiteMapsBuilt()
        {
            Browser browser = Admin();
            try
            {
                browser.Get("/Admin/Extend.aspx");
                browser.Post("/Admin/Extend.aspx", Form("state", "1", "countText", "500", "rewrite", "enabledRewrite", "saveUrlwriteConfig", "保存"));
                Assert.Contains("保存成功", browser.Text);
                browser.Get("/Admin/Extend.aspx");
                Assert.Matches("id=\"enabledRewrite\"[^>]*checked", browser.Text);
                Assert.Contains("value=\"500\"", browser.Text);

                string map = Path.Combine(Web, "Cyvoria_SiteMaps.xml");
                DateTime before = File.Exists(map) ? File.GetLastWriteTimeUtc(map) : DateTime.MinValue;
                System.Threading.Thread.Sleep(1100);
                browser.Post("/Admin/Extend.aspx", Form("state", "1", "countText", "500", "rewrite", "enabledRewrite", "SiteMap", "生成网站地图"));
                Assert.Contains("SiteMap生成成功", browser.Text);
                Assert.True(File.GetLastWriteTimeUtc(map) > before);
            }
            finally
            {
                browser.Get("/Admin/Extend.aspx");
                browser.Post("/Admin/Extend.aspx", Form("state", "0", "countText", "500", "rewrite", "noEnabledRewrite", "saveUrlwriteConfig", "保存"));
            }
        }

        [Fact]
        public void IcpCertificateIsUploaded()
        {
            Browser browser = Admin();
            string cert = Path.Combine(Web, "bazs.cert");
            File.Delete(cert);
            browser.Get("/Admin/UpCert.aspx");
            Assert.Contains("你还未上传证书", browser.Text);
            Upload(browser, "/Admin/UpCert.aspx", Form("TextBox1", "p4ss", "UpButton", "上传"), "File1", "site.cert", Encoding.ASCII.GetBytes("CERT"));
            Assert.Contains("你的证书已上传", browser.Text);
            Assert.Equal("CERT", File.ReadAllText(cert));
            Assert.Contains("|||p4ss|||", Q("select BasicConfig from CYVORIA_Config") + "|||");
            File.Delete(cert);
        }

        #endregion

        #region data and statistics

        [Fact]
        public void BackupThenRestoreGivesTheOldDataBack()
        {
            Browser browser = Admin();
            string backup = Name("before"), link = Name("later");
            browser.Get("/Admin/AdminData.aspx");
            browser.Post("/Admin/AdminData.aspx", Form("BackUpUrl", backup, "BackUp", "备份"));
            Assert.Contains("数据库备份成功", browser.Text);
            Assert.True(File.Exists(Path.Combine(Web, "Data/BackUp", backup + ".config")));

            Q("insert into CYVORIA_Link (LinkName,LinkTitle,LinkType,LinkURL,Orders) values ('" + link + "','" + link + "',0,'http://later.example/',0)");
            browser.Get("/Admin/AdminRestoreData.aspx");
            Command(browser, backup.ToLower(), "恢复");
            Assert.Contains("数据库恢复成功", browser.Text);
            Assert.Equal("0", Q("select count(*) from CYVORIA_Link where LinkTitle='" + link + "'"));

            Command(browser, backup.ToLower(), "删除");
            Assert.False(File.Exists(Path.Combine(Web, "Data/BackUp", backup + ".config")));
        }

        [Fact]
        public void PageViewsAreCountedByDay()
        {
            Browser browser = Admin();
            string stat = Path.Combine(Web, "Data/Stat.mdb");
            foreach (string day in new[] { "2012-06-01", "2012-06-01", "2012-06-02" })
                Process.Start(new ProcessStartInfo("sqlite3", "\"" + stat + "\" \"insert into CYVORIA_Statistic (BrowseUser,BrowsePage,BrowseTime,BrowseIP) values ('u','/Index.aspx','" + day + " 00:00:00','1.2.3.4')\"") { UseShellExecute = false }).WaitForExit();
            browser.Get("/Admin/BrowseStat.aspx");
            Assert.Contains("总浏览量", browser.Text);
            browser.Post("/Admin/BrowseStat.aspx", Form("startTime", "2012-06-01", "endTime", "2012-06-02", "timeStat", "按时间统计"));
            Assert.Matches("2012/6/1</td><td>2</td>", browser.Text);
            Assert.Matches("2012/6/2</td><td>1</td>", browser.Text);
            Assert.Contains("共浏览 3 次", browser.Text);
        }

        [Fact]
        public void OrderAndGoodsTotalsAreGroupedByYearMonthAndDay()
        {
            Browser browser = Admin();
            string goods = Name("Pu-erh");
            string[] dates = { "2011-05-03 10:00:00", "2011-05-03 11:00:00", "2011-05-20 10:00:00", "2011-08-01 10:00:00", "2013-02-01 10:00:00" };
            for (int i = 0; i < dates.Length; i++)
            {
                string number = Name("T");
                Q("insert into CYVORIA_OrderForm (OrderFormNum,UserID,UserName,GoodsMoney,SendMethodMoney,GoodsCount,State,JoinDate) values ('" + number + "',0,'x',100,10,1,3,'" + dates[i] + "')");
                Q("insert into CYVORIA_OrderFormDetail (OrderFormNum,GoodsID,GoodsName,MarketPrice,MemberPrice,GoodsCount,JoinDate) values ('" + number + "',9000,'" + goods + "',100,90,1,'" + dates[i] + "')");
            }
            // All years: one row a year; a year: its twelve months; a month: its days up to the last one with orders.
            browser.Get("/Admin/AdminOrderTotal.aspx?OrderFormYear=0&OrderFormMonth=0&OrderState=3");
            Assert.Matches("2011年</td><td>.*?\\(￥?[0-9.,]*440[.0-9]* / 4\\)", browser.Text);
            browser.Get("/Admin/AdminOrderTotal.aspx?OrderFormYear=2011&OrderFormMonth=0&OrderState=3");
            Assert.Equal(12, Regex.Matches(browser.Text, "\\d+月</td>").Count);
            Assert.Matches("5月</td><td>.*?/ 3\\)", browser.Text);
            browser.Get("/Admin/AdminOrderTotal.aspx?OrderFormYear=2011&OrderFormMonth=5&OrderState=3");
            Assert.Equal(20, Regex.Matches(browser.Text, "\\d+日</td>").Count);
            Assert.Matches("3日</td><td>.*?/ 2\\)", browser.Text);

            browser.Get("/Admin/AdminGoodsTotal.aspx?GoodsYear=2011&GoodsMonth=5&GoodsDay=0&countList=10");
            Assert.Matches(goods + "</A></td><td>.*?/ 3\\)", browser.Text);
            browser.Get("/Admin/AdminGoodsTotal.aspx?GoodsYear=2011&GoodsMonth=5&GoodsDay=20&countList=10");
            Assert.Matches(goods + "</A></td><td>.*?/ 1\\)", browser.Text);
        }

        [Fact]
        public void SaleRankingAndRegistrationsAreShown()
        {
            Browser browser = Admin();
            string best = Name("Best"), next = Name("Next");
            Q("insert into CYVORIA_Goods (GoodsName,GoodsNumber,MarketPrice,MemberPrice,ViewCount,BargainCount,GoodsState,JoinDate) values ('" + next + "','N1',10,9,5,9000,-1,'2024-01-01 00:00:00')");
            Q("insert into CYVORIA_Goods (GoodsName,GoodsNumber,MarketPrice,MemberPrice,ViewCount,BargainCount,GoodsState,JoinDate) values ('" + best + "','B1',10,9,5,9001,-1,'2024-01-01 00:00:00')");
            browser.Get("/Admin/AdminSaleCount.aspx");
            Assert.True(browser.Text.IndexOf(best) >= 0 && browser.Text.IndexOf(best) < browser.Text.IndexOf(next));

            int group = NewGroup(Name("stat"));
            NewUser(Name("r"), group, "2010-04-02 10:00:00");
            NewUser(Name("r"), group, "2010-04-02 12:00:00");
            NewUser(Name("r"), group, "2010-09-09 12:00:00");
            browser.Get("/Admin/AdminUserTotal.aspx?UserYear=2010&UserMonth=0&UserGroup=" + group);
            Assert.Contains("(注册会员：3个)", browser.Text);
            Assert.Equal(12, Regex.Matches(browser.Text, "\\d+月</td>").Count);
            Assert.Matches("4月</td><td>.*?\\(2\\)", browser.Text);
            browser.Get("/Admin/AdminUserTotal.aspx?UserYear=2010&UserMonth=4&UserGroup=" + group);
            Assert.Matches("2日</td><td>.*?\\(2\\)", browser.Text);
            browser.Get("/Admin/AdminUserTotal.aspx?UserYear=0&UserMonth=0&UserGroup=" + group);
            Assert.Matches("2010年</td><td>.*?\\(3\\)", browser.Text);
        }

        #endregion

        #region control manager

        [Fact]
        public void ControlWithAttributesAndChildControlsIsManaged()
        {
            Browser browser = Admin();
            string control = Name("GoodsBox");
            browser.Get("/Admin/ControlManage.aspx?op=1");
            browser.Post("/Admin/ControlManage.aspx?op=1", Form("ctl00$name", control, "ctl00$pageCommand", "ShowGoods", "ctl00$explan", "goods box",
                "ctl00$reference", "", "ctl00$instance", "", "ctl00$backup", "", "ctl00$Save", "添加控件"));
            string id = Q("select ID from CYVORIA_UserControl where [Name]='" + control + "'");
            Assert.NotEqual("", id);
            browser.Get("/Admin/ControlManage.aspx");
            Assert.Contains(control, browser.Text);

            // The last row of each grid on the detail page adds an attribute or a child control.
            browser.Get("/Admin/ControlManage.aspx?op=3&id=" + id);
            Assert.Contains("ShowGoods", browser.Text);
            string[] boxes = Regex.Matches(browser.Text, "<input type=\"text\"[^>]* name=\"(ctl00\\$attributeList\\$[^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            string update = Regex.Match(browser.Text, "__doPostBack\\(&#39;(ctl00\\$attributeList\\$[^&]*update)&#39;").Groups[1].Value;
            browser.Body = Gb2312.GetBytes(browser.Text.Replace("name=\"__EVENTTARGET\" id=\"__EVENTTARGET\" value=\"\"", "name=\"__EVENTTARGET\" id=\"__EVENTTARGET\" value=\"" + update + "\""));
            browser.Post("/Admin/ControlManage.aspx?op=3&id=" + id, Form(boxes[0], "int", boxes[1], "Count", boxes[2], "goods shown"));
            Assert.Equal("int|Count|goods shown", Q("select [Type], [Name], Explan from CYVORIA_Attribute where UserControlID=" + id));

            browser.Get("/Admin/ControlManage.aspx?op=4&id=" + id);
            Assert.Contains("goods shown", browser.Text);
        }

        #endregion

        #region deleted skin, ICP name, member e-mail

        [Fact]
        public void DeletedSkinLeavesTheTemplateList()
        {
            Browser browser = Admin();
            string skin = Name("Autumn");
            string folder = Path.Combine(Web, "Skin", skin);
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(Web, "Skin/Default/skin.config"), Path.Combine(folder, "skin.config"));
            browser.Get("/Admin/AdminTemplate.aspx");
            Command(browser, "Skin/" + skin, "删除");
            Assert.False(Directory.Exists(folder));
            Assert.Equal("0", Q("select count(*) from CYVORIA_TemplateClass where TemplateName='" + skin + "'"));
            browser.Get("/Admin/AdminTemplate.aspx");
            Assert.DoesNotContain("Skin/" + skin, browser.Text);
        }

        [Fact]
        public void IcpNameIsSavedBesideTheCertificateAndShownInTheFooter()
        {
            Browser browser = Admin();
            string icp = Name("京ICP备");
            browser.Get("/Admin/UpCert.aspx");
            string box = Regex.Match(browser.Text, "name=\"(\\w+\\$)TextBox1\"").Groups[1].Value;
            Upload(browser, "/Admin/UpCert.aspx", Form(box + "TextBox1", icp, box + "UpButton", "保存备案名称"), box + "File1", "site.cert", Encoding.ASCII.GetBytes("CERT"));
            File.Delete(Path.Combine(Web, "Admin/Up/cert"));
            Assert.Contains("文件上传成功", browser.Text);
            browser.Get("/");
            Assert.Contains(">" + icp + "</a>", browser.Text);
        }

        [Fact]
        public void MemberEmailIsChangedFromTheMemberView()
        {
            Browser browser = Admin();
            string name = Name("lily");
            int id = NewUser(name, 1);
            browser.Get("/Admin/UserInfo.aspx?state=1&UserID=" + id);
            string page = "/Admin/" + Regex.Match(browser.Text, "href=\"[^\"]*(UserDetail\\.aspx\\?userid=\\d+)\"").Groups[1].Value;
            Assert.Equal("/Admin/UserDetail.aspx?userid=" + id, page);
            browser.Get(page);
            Assert.Contains("value=\"" + name + "\"", browser.Text);
            browser.Post(page, Form("email", name + "@new.example", "save", "保存"));
            Assert.Equal(name + "@new.example", Q("select Email from CYVORIA_User where UserID=" + id));
            // The member keeps the day it joined.
            Assert.Equal(new DateTime(2024, 3, 5), DateTime.Parse(Q("select JoinDate from CYVORIA_User where UserID=" + id)).Date);
        }

        #endregion

        #region wrong results on good input

        [Fact]
        public void AllMembersListsTheMembersOfEveryGroup()
        {
            Browser browser = Admin();
            NewUser(Name("jade"), NewGroup(Name("jade")));
            browser.Get("/Admin/LeftMenu.aspx");
            browser.Get("/Admin/" + Regex.Match(browser.Text, "href=\"([^\"]*)\">会员管理<").Groups[1].Value);
            Assert.Contains("共[" + Q("select count(*) from CYVORIA_User u, CYVORIA_UserGroup g where u.GroupID = g.GroupID") + "]条记录", browser.Text);
        }

        [Fact]
        public void SiteMessageMenuOpensTheInbox()
        {
            Browser browser = Admin();
            string subject = Name("Ask");
            Q("insert into CYVORIA_SiteMessage (ParentID,SenderUserID,RecipientUserID,Subject,Content,JoinTime,IsSenderDelete,IsRecipientDelete,IsRead,IsReply) values (0,"
                + NewUser(Name("ask"), 1) + ",-1,'" + subject + "','Any green tea?','2024-03-05 10:00:00',0,0,0,0)");
            browser.Get("/Admin/LeftMenu.aspx");
            browser.Get("/Admin/" + Regex.Match(browser.Text, "href=\"([^\"]*)\">站内短信<").Groups[1].Value);
            Assert.Contains(subject, browser.Text);
        }

        [Fact]
        public void ImageSettingsShowTheSavedFill()
        {
            Browser browser = Admin();
            NameValueCollection form = Form("ctl00$WaterMark", "0", "ctl00$WaterType", "1", "ctl00$Water", "", "ctl00$textColor", "#A9A9A9",
                "ctl00$textFont", "Arial", "ctl00$textSize", "30", "ctl00$WaterImage", "", "ctl00$WaterPosition", "0", "ctl00$Transparence", "7",
                "ctl00$GoodsPhotoWidth", "100", "ctl00$GoodsPhotoHeight", "100", "ctl00$IsFillPhoto", "on", "ctl00$photoFillColor", "#FFFFFF",
                "ctl00$reNameUploadFile", "0", "ctl00$ImageSave", "保存");
            browser.Get("/Admin/ImagesManage.aspx?op=3");
            browser.Post("/Admin/ImagesManage.aspx?op=3", form);
            bool shown = browser.Get("/Admin/ImagesManage.aspx?op=3").Contains("name=\"ctl00$IsFillPhoto\" checked=\"checked\"");
            form.Remove("ctl00$IsFillPhoto");
            browser.Post("/Admin/ImagesManage.aspx?op=3", form);
            Assert.True(shown, "补白 is not shown as saved");
        }

        [Fact]
        public void MediaLibraryFolderOpensWithItsImages()
        {
            Browser browser = Admin();
            string folder = Name("shelf"), name = Name("jar") + ".png";
            browser.Get("/Admin/ImagesManage.aspx");
            browser.Post("/Admin/ImagesManage.aspx", Form("ctl00$dirName", folder, "ctl00$createDiv", "新建"));
            browser.Get("/Admin/ImagesManage.aspx?op=2");
            Upload(browser, "/Admin/ImagesManage.aspx?op=2", Form("ctl00$dirs", "UploadFile/" + folder, "ctl00$Button1", "上传"), "ctl00$files", name, Png(60, 40, Color.Green));
            // Clicking the folder at the top: the address that the page's goToFolder(name) builds from key[1] and name.
            browser.Get("/Admin/ImagesManage.aspx");
            string arg = Regex.Match(browser.Text, "goToFolder\\('(" + folder + "[^']*)'\\)").Groups[1].Value;
            string key = string.Concat(Regex.Match(browser.Text, "else\\{f=([^;]*);\\}").Groups[1].Value.Split('+')
                .Select(t => t == "name" ? arg : t == "key[1]" ? "" : t.Trim('\'')));
            browser.Get("/Admin/ImagesManage.aspx?key=_" + Uri.EscapeDataString(key));
            Assert.Contains(name, browser.Text);
        }

        [Fact]
        public void EditorGalleryOpensOnARootOfFoldersOnly()
        {
            Browser browser = Admin();
            string folder = Name("box");
            browser.Get("/Admin/ImagesManage.aspx");
            browser.Post("/Admin/ImagesManage.aspx", Form("ctl00$dirName", folder, "ctl00$createDiv", "新建"));
            // Other tests' pictures in the root are put aside while the gallery opens.
            Q("update CYVORIA_Files set FPath='aside17/' where FPath=''");
            try
            {
                browser.Get("/Editor/ftb.imagegallery.aspx?rif=-1&cif=-1&ftb=styleID&frame=1");
                Assert.Equal(HttpStatusCode.OK, browser.Status);
                Assert.Contains("gotoFolder('UploadFile/','" + folder + "/')", WebUtility.HtmlDecode(browser.Text));
            }
            finally
            {
                Q("update CYVORIA_Files set FPath='' where FPath='aside17/'");
            }
        }

        [Fact]
        public void MediaLibrarySyncStoresTheFilesOnDiskWhereAnUploadWould()
        {
            Browser browser = Admin();
            string folder = Name("sync"), first = Name("tea") + ".png", second = Name("tea") + ".png", root = Name("root") + ".png";
            browser.Get("/Admin/ImagesManage.aspx");
            browser.Post("/Admin/ImagesManage.aspx", Form("ctl00$dirName", folder, "ctl00$createDiv", "新建"));
            File.WriteAllBytes(Path.Combine(Web, "UploadFile", folder, first), Png(60, 40, Color.Red));
            File.WriteAllBytes(Path.Combine(Web, "UploadFile", folder, second), Png(50, 30, Color.Green));
            File.WriteAllBytes(Path.Combine(Web, "UploadFile", root), Png(40, 40, Color.Blue));

            browser.Get("/Admin/ImagesManage.aspx?key=1_" + folder + "/");
            browser.Post("/Admin/ImagesManage.aspx?key=1_" + folder + "/", Form("ctl00$refresh", "同步目录中的文件"));
            Assert.Contains(first.Substring(0, 10), browser.Text);
            Assert.Contains(second.Substring(0, 10), browser.Text);
            Assert.Equal(folder + "/|60|40", Q("select FPath, Width, Height from CYVORIA_Files where FName='" + first + "'"));
            Assert.True(File.Exists(Path.Combine(Web, "UploadFile", folder, "small", Path.GetFileNameWithoutExtension(first) + "s.png")));

            browser.Get("/Admin/ImagesManage.aspx");
            browser.Post("/Admin/ImagesManage.aspx", Form("ctl00$refresh", "同步目录中的文件"));
            Assert.Contains(root.Substring(0, 10), browser.Text);
            Assert.Equal("", Q("select FPath from CYVORIA_Files where FName='" + root + "'"));
            Assert.Equal("3", Q("select count(*) from CYVORIA_Files where FName in ('" + first + "','" + second + "','" + root + "')"));
        }

        [Fact]
        public void LeftAndRightFloatingAdsWriteTheirDivOutsideLayerBrowsers()
        {
            Browser browser = Admin();
            string[] marks = { Name("left"), Name("right") };
            try
            {
                for (int i = 0; i < 2; i++)
                {
                    browser.Get("/Admin/AdminVertisementEdit.aspx");
                    browser.Post("/Admin/AdminVertisementEdit.aspx", Form("adMode", (i + 2).ToString(), "showLocation", "0", "left", "10", "top", "20", "width", "80", "height", "88",
                        "adType", "adType1", "name", "", "keyFlag", "", "imgUrl", "", "linkUrl", "", "title", marks[i], "content", "<b>" + marks[i] + "</b>",
                        "startTime", "2020-01-01", "endTime", "2099-01-01", "show", "show", "submit", "保存"));
                }
                Browser visitor = new Browser(site);
                visitor.Get("/Index.aspx");
                Assert.Contains("<div id=myleft", visitor.Text);
                Assert.Contains("<div id=threenine", visitor.Text);
                // Every browser now reports the name Netscape, so no branch may be chosen by it.
                Assert.DoesNotContain("navigator.appName", visitor.Text);
                // In quirks mode a current browser's body.offsetHeight is the page's height, not the window's.
                Assert.DoesNotContain("document.body.offsetHeight", visitor.Text);
            }
            finally
            {
                foreach (string mark in marks)
                    Q("delete from CYVORIA_Advertisement where ADTitle='" + mark + "'");
            }
        }

        #endregion
    }
}
