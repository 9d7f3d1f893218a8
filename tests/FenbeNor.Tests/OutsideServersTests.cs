using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.Configs;
using FenbeNor.Components.Utility;
using Xunit;

namespace FenbeNor.Tests
{
    /// <summary>
    /// The outside servers and the timer's tasks: the licence and update server (a stand-in on a
    /// port of its own, the UpdateServer setting pointed at it), the SMTP stand-in that start.sh
    /// runs, the site map files, the stored file sizes and the Dvbbs forum accounts. A changed
    /// Web.config restarts the application, whose timer runs its tasks at once.
    /// </summary>
    [Collection("site")]
    public class OutsideServersTests
    {
        readonly Site site;

        public OutsideServersTests(Site site)
        {
            this.site = site;
            if (!Site.Inited)
            {
                site.Install(new Browser(site));
                Thread.Sleep(Unloading);
            }
        }

        /// <summary>
        /// How long to leave the site alone after Web.config changes: under Mono's FastCGI server a
        /// request that comes while the old application unloads can hang until nginx gives up.
        /// </summary>
        const int Unloading = 3000;

        [Fact]
        public void RefusedLicenceCheckSendsTheAdminPagesToCheckKey()
        {
            Browser admin = LogIn();
            Assert.False(Closed(admin));
            WithLicenceServer(admin, log =>
            {
                // The restarted application's timer asks at once and is refused ("1": 商品不合法).
                Assert.True(Eventually(() => Closed(admin)));
                Assert.Contains("\"kind\": \"licence check\"", File.ReadAllText(log));
                Assert.Contains("\"answer\": \"1\"", File.ReadAllText(log));
                // The activation page itself stays open.
                admin.Get("/Admin/CheckKey.aspx");
                Assert.Equal(HttpStatusCode.OK, admin.Status);
            });
        }

        [Fact]
        public void RefusedActivationShowsTheReason()
        {
            Browser admin = LogIn();
            WithLicenceServer(admin, log =>
            {
                // Until the restarted application has read the new UpdateServer, the activation
                // goes unanswered and shows no reason.
                Func<bool> activate = () =>
                {
                    admin.Get("/Admin/CheckKey.aspx");
                    admin.Post("/Admin/CheckKey.aspx", new NameValueCollection {
                        { Field(admin, "cdKey"), "ABCDE-FGHIJ-KLMNO" }, { Field(admin, "save"), "激活" } });
                    return admin.Text.Contains("CD-Key不正确");
                };
                Assert.True(Eventually(activate));
                Assert.True(Closed(admin));
                // A second try, after the timer's check, is answered too: each answer gives its
                // connection back.
                Assert.True(Eventually(() => File.ReadAllText(log).Contains("\"kind\": \"licence check\"")));
                Assert.True(activate());
                string[] asked = File.ReadAllLines(log).Where(l => l.Contains("\"kind\": \"activation\"")).ToArray();
                Assert.Equal(2, asked.Length);
                Assert.Contains("\"CDKey\": \"***\"", asked[0]);
            });
        }

        [Fact]
        public void UsageReportIsSentWhenDue()
        {
            Browser admin = LogIn();
            SetConfig("SystemConfig", (int)SysConfName.LastSubmitDate, "2000-01-01 00:00:00");
            WithLicenceServer(admin, log =>
            {
                Assert.True(Eventually(() => File.ReadAllText(log).Contains("\"kind\": \"usage data\"")));
                string report = File.ReadAllLines(log).First(l => l.Contains("\"kind\": \"usage data\""));
                Assert.Contains("\"userCount\": \"" + Site.Query("select count(*) from CYVORIA_User") + "\"", report);
                Assert.Contains("\"answer\": \"OK\"", report);
                // Taken: the next report is due Periods days on.
                Assert.True(Eventually(() => DateTime.Parse(ConfigValue("SystemConfig", (int)SysConfName.LastSubmitDate), CultureInfo.InvariantCulture).Date == DateTime.Today));
            });
        }

        [Fact]
        public void QueuedMailIsSentAndMarked()
        {
            string token = Guid.NewGuid().ToString("N").Substring(0, 8);
            string to = "buyer-" + token + "@example.com", subject = "订单通知 " + token;
            SetConfig("BasicConfig", (int)BasicConfigNames.SmtpServerName, "127.0.0.1:" + (Environment.GetEnvironmentVariable("SHOP_SMTP_PORT") ?? "2525"));
            SetConfig("BasicConfig", (int)BasicConfigNames.SmtpUserName, "shop@example.com");
            // The queue is due at once (it is sent every SendEmailPeriods minutes).
            SetConfig("SystemConfig", (int)SysConfName.LastSendEmailDate, "2000-01-01 00:00:00");
            // As MailQueue.Insert writes it (DataProvider.MailAndSurveys.cs), never sent; its last-send time first in line, so the
            // batch of SendEmailCount oldest rows takes it before other tests' mails.
            Site.Query("insert into CYVORIA_MailQueue (Body, FromAddress, FromName, ToAddress, ToName, Subject, BodyFormat, JoinTime, LastSendTime, SendCount, IsSuccess)"
                + " values ('<b>您好</b>', 'shop@example.com', '茶馆', '" + to + "', '李明', '" + subject + "', 'html', datetime('now', 'localtime'), '2000-01-01 00:00:00', 0, 0)");
            Restart();

            Assert.True(Eventually(() => Site.Query("select IsSuccess, SendCount from CYVORIA_MailQueue where ToAddress='" + to + "'") == "-1|1"));
            string mail = File.ReadAllLines(StateFile("mail.log")).Single(l => l.Contains("\"to\": [\"" + to + "\"]"));
            Assert.Contains("\"subject\": \"" + subject + "\"", mail);
            Assert.Contains("\"auth\": \"shop@example.com\"", mail);
            Assert.Contains("<b>您好</b>", mail);
        }

        [Fact]
        public void SiteMapFilesListTheGoodsAndClasses()
        {
            LogIn(); // keeps the shop's address (ShopUrl), which the timer writes into the maps
            string token = Guid.NewGuid().ToString("N").Substring(0, 8);
            Site.Query("insert into CYVORIA_Class (ClassName, ParentID, RootID, ParentStr, Depth, Orders) values ('地图茶类" + token + "', 0, 0, '0', 0, 99)");
            string classID = Site.Query("select max(ClassID) from CYVORIA_Class");
            Site.Query("insert into CYVORIA_Goods (ClassID1, GoodsName, GoodsNumber, JoinDate) values (" + classID + ", '地图茶" + token + "', 'M-" + token + "', '2026-01-01 00:00:00')");
            string goodsID = Site.Query("select max(GoodsID) from CYVORIA_Goods");
            // Without the index map the timer builds the maps at once.
            File.Delete(Path.Combine(Site.Root, "FenbeNor.Web/Cyvoria_SiteMaps.xml"));
            Restart();

            // The index is written last; the maps are read as a search engine reads them.
            Browser robot = new Browser(site);
            Assert.True(Eventually(() => robot.Get("/Cyvoria_SiteMaps.xml").Contains("<loc>" + site.Url + "Cyvoria_GoodsMap.xml</loc>")));
            Assert.Contains("<loc>" + site.Url + "ShowGoods.aspx?gid=" + goodsID + "</loc>", robot.Get("/Cyvoria_GoodsMap.xml"));
            Assert.Contains("<loc>" + site.Url + "SortList.aspx?gcid=" + classID + "</loc>", robot.Get("/Cyvoria_ClassMap.xml"));
        }

        [Fact]
        public void FileSizesAreStored()
        {
            SetConfig("BasicConfig", (int)BasicConfigNames.LastUpdateFileSizeTime, "2000-01-01 00:00:00");
            SetConfig("BasicConfig", (int)BasicConfigNames.DataFilesSize, "0");
            Restart();

            Assert.True(Eventually(() => ConfigValue("BasicConfig", (int)BasicConfigNames.DataFilesSize) != "0"));
            // The data folder holds the databases; the whole site holds them, bin/ and the rest.
            double data = double.Parse(ConfigValue("BasicConfig", (int)BasicConfigNames.DataFilesSize), CultureInfo.InvariantCulture);
            double all = double.Parse(ConfigValue("BasicConfig", (int)BasicConfigNames.AllFilesSize), CultureInfo.InvariantCulture);
            Assert.True(all > data + new FileInfo(Path.Combine(Site.Root, "FenbeNor.Web/bin/FenbeNor.Web.dll")).Length, data + " / " + all);
        }

        [Fact]
        public void MembersRegisteredOrLoggedInWithADvbbsForumSetShareTheForumAccount()
        {
            string token = Guid.NewGuid().ToString("N").Substring(0, 8), password = "tea-" + token;
            // No forum set: the forum database is not touched.
            Assert.True(Register(new Browser(site), "alone-" + token + "@example.com", password));
            Assert.Equal("0", Forum("select count(*) from Dv_User where UserName like '%" + token + "%'"));

            WithForum(() =>
            {
                string email = RegisterWithForum(new Browser(site), token, password);
                // Dvbbs keeps the middle 16 characters of the MD5 password.
                Assert.Equal(DvPassword(password), Forum("select UserPassWord from Dv_User where UserName='" + email + "'"));

                // A forum member logs in to the shop with the forum's account and gets a shop account.
                string forumOnly = "dv-" + token + "@example.com";
                Forum("insert into Dv_User (UserName, UserPassWord) values ('" + forumOnly + "', '" + DvPassword(password) + "')");
                LogInMember(new Browser(site), forumOnly, password);
                Assert.Equal("1", Site.Query("select count(*) from CYVORIA_User where Email='" + forumOnly + "'"));
            });
        }

        [Fact]
        public void ChangedPasswordAndEmailReachTheDvbbsAccount()
        {
            string token = Guid.NewGuid().ToString("N").Substring(0, 8), password = "tea-" + token, changed = "oolong-" + token;
            WithForum(() =>
            {
                Browser member = new Browser(site);
                string email = RegisterWithForum(member, token, password);
                member.Get("/MemberShip.aspx?c=4");
                member.Post("/MemberShip.aspx?c=4", new NameValueCollection { { Field(member, "OldPassword"), password },
                    { Field(member, "NewPassword"), changed }, { Field(member, "RePassword"), changed }, { Field(member, "Save"), "修改密码" } });
                Assert.Equal(DvPassword(changed), Forum("select UserPassWord from Dv_User where UserName='" + email + "'"));

                // Changing the password logged the member out.
                LogInMember(member, email, changed);
                string newEmail = "moved-" + token + "@example.com";
                member.Get("/MemberShip.aspx?c=5");
                member.Post("/MemberShip.aspx?c=5", new NameValueCollection { { Field(member, "OldEmail"), email }, { Field(member, "Password"), changed },
                    { Field(member, "NewEmail"), newEmail }, { Field(member, "NewEmailAgain"), newEmail }, { Field(member, "Save"), "修改" } });
                Assert.Equal(DvPassword(changed), Forum("select UserPassWord from Dv_User where UserName='" + newEmail + "'"));
                Assert.Equal("0", Forum("select count(*) from Dv_User where UserName='" + email + "'"));
            });
        }

        [Fact]
        public void CyvoriaMailTalksSmtpWithAuthenticationAndLogsTheDialogue()
        {
            string dialogue = Path.GetTempFileName(), mailLog = Path.GetTempFileName();
            int port;
            using (Process smtp = StandIn("Smtp/smtp_server.py", out port, "--log", dialogue, "--mail", mailLog))
            {
                CyvoriaMail mail = NewMail(port);
                Assert.True(mail.Send(), mail.ErrorMessage);
                Assert.Contains("C: AUTH LOGIN\r\nS: 334", mail.Logs);
                Assert.Contains("C: ******\r\nS: 235", mail.Logs);
                Assert.Contains("C: RCPT TO:<guest@example.com>\r\nS: 250", mail.Logs);
                Assert.Contains("\"subject\": \"欢迎光临\"", File.ReadAllText(mailLog));
                smtp.Kill();
                smtp.WaitForExit();
                File.Delete(dialogue);
                File.Delete(mailLog);
            }
            // The server is down: Send says so and does not throw.
            CyvoriaMail down = NewMail(port);
            Assert.False(down.Send());
            Assert.NotEqual("", down.ErrorMessage);
            Assert.Contains("错误: ", down.Logs);
        }

        [Fact]
        public void PostToAServerThatIsDownGivesTheMessage()
        {
            // What the timer's usage report and the error reports get when the licence server is down.
            string answer = TWeb.SendData("http://127.0.0.1:" + FreePort() + "/Incept.aspx?key=", "a=1&orderCount=0");
            Assert.NotEqual("", answer);
            Assert.NotEqual("OK", answer);
        }

        static CyvoriaMail NewMail(int port)
        {
            CyvoriaMail mail = new CyvoriaMail();
            mail.From = "shop@example.com";
            mail.FromName = "茶馆";
            mail.AddRecipient("guest@example.com");
            mail.Subject = "欢迎光临";
            mail.Body = "<p>您好</p>";
            mail.IsHtml = true;
            mail.SmtpServer = "127.0.0.1:" + port;
            mail.SmtpServerUserName = "shop@example.com";
            mail.SmtpServerPassword = "shop";
            return mail;
        }

        /// <summary>The owner logs in through the admin login page.</summary>
        Browser LogIn()
        {
            Browser admin = new Browser(site);
            admin.Get("/Admin/Index.aspx");
            string button = Field(admin, "LoginIn");
            admin.Post("/Admin/Index.aspx", new NameValueCollection {
                { Field(admin, "UserName"), "owner" }, { Field(admin, "UserPassword"), "s3cret" }, { button + ".x", "5" }, { button + ".y", "5" } });
            Assert.Equal(HttpStatusCode.Found, admin.Status);
            return admin;
        }

        /// <summary>An admin page sends the browser to the activation page.</summary>
        static bool Closed(Browser admin)
        {
            admin.Get("/Admin/MemberList.aspx");
            return admin.Status == HttpStatusCode.Found && admin.Location.EndsWith("CheckKey.aspx");
        }

        /// <summary>
        /// Runs the body with the licence stand-in on a port of its own and UpdateServer pointed at
        /// it; then UpdateServer is put back, and the restarted application has not been refused.
        /// </summary>
        void WithLicenceServer(Browser admin, Action<string> body)
        {
            string log = Path.GetTempFileName(), old = null;
            int port;
            Process server = StandIn("UpdateServer/update_server.py", out port, "--log", log);
            try
            {
                old = SetSettings("UpdateServer", "http://127.0.0.1:" + port + "/")[0];
                body(log);
            }
            finally
            {
                server.Kill();
                server.Dispose();
                File.Delete(log);
                if (old != null)
                    SetSettings("UpdateServer", old);
                Assert.True(Eventually(() => !Closed(admin)));
            }
        }

        /// <summary>Starts a stand-in of stubs/ on a free port, which it prints once it listens.</summary>
        static Process StandIn(string script, out int port, params string[] args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + Path.Combine(Site.Root, "stubs", script) + "\" --port 0"
                + string.Concat(args.Select(a => " \"" + a + "\"")));
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            Process p = Process.Start(psi);
            port = int.Parse(p.StandardOutput.ReadLine());
            return p;
        }

        static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Runs the body with BbsType 1 and the forum database Data\Bbs.mdb set, then sets them back.</summary>
        void WithForum(Action body)
        {
            string[] old = SetSettings("BbsType", "1", "BbsDataBasePath", "Data\\Bbs.mdb");
            try
            {
                body();
            }
            finally
            {
                SetSettings("BbsType", old[0], "BbsDataBasePath", old[1]);
            }
        }

        /// <summary>
        /// Registers a new member whose forum account is made, trying again with a new e-mail until
        /// the restarted application has read the forum settings; returns the e-mail.
        /// </summary>
        string RegisterWithForum(Browser browser, string token, string password)
        {
            int tries = 0;
            string email = null;
            Assert.True(Eventually(() => Register(browser, email = "forum-" + token + "-" + ++tries + "@example.com", password)
                && Forum("select count(*) from Dv_User where UserName='" + email + "'") == "1"));
            return email;
        }

        static string DvPassword(string password)
        {
            return OnlinePay.GetMD5(password).ToLower().Substring(8, 16);
        }

        /// <summary>A member logs in through the login page.</summary>
        static void LogInMember(Browser browser, string email, string password)
        {
            string code = browser.ReadCheckCode("/ValiDateCode.aspx");
            browser.Get("/Login.aspx");
            browser.Post("/Login.aspx", new NameValueCollection { { Field(browser, "EmailAddress"), email },
                { Field(browser, "Password"), password }, { Field(browser, "ValidateCode"), code }, { Field(browser, "Submit"), "登录" } });
            Assert.Contains("MemberShip.aspx?c=1", browser.Text);
        }

        /// <summary>Registers a member through the register page; true when the shop took it.</summary>
        bool Register(Browser browser, string email, string password)
        {
            string code = browser.ReadCheckCode("/ValiDateCode.aspx");
            browser.Get("/Register.aspx");
            browser.Post("/Register.aspx", new NameValueCollection {
                { Field(browser, "Email"), email }, { Field(browser, "Password"), password }, { Field(browser, "PasswordAgain"), password },
                { Field(browser, "BEmail"), email }, { Field(browser, "ValidateCode"), code }, { Field(browser, "sex"), "man" }, { Field(browser, "Submit"), "注册" } });
            return browser.Status == HttpStatusCode.Found && browser.Location.Contains("RegisterOk.aspx");
        }

        /// <summary>The rendered name of the field with this ID on the last page (the page's own, not the header's).</summary>
        static string Field(Browser browser, string id)
        {
            string name = Regex.Matches(browser.Text, "name=\"([^\"]*\\$" + id + ")\"").Cast<Match>()
                .Select(m => m.Groups[1].Value).OrderBy(n => n.Length).FirstOrDefault();
            Assert.True(name != null, id + " not on the page: " + browser.Status + " " + browser.Text.Substring(0, Math.Min(browser.Text.Length, 600)));
            return name;
        }

        /// <summary>
        /// Writes Web.config with the settings (key, value, key, value ...) changed, which restarts
        /// the application; returns the old values.
        /// </summary>
        static string[] SetSettings(params string[] pairs)
        {
            string file = Path.Combine(Site.Root, "FenbeNor.Web/Web.config"), text = File.ReadAllText(file);
            string[] old = new string[pairs.Length / 2];
            for (int i = 0; i < old.Length; i++)
            {
                Regex setting = new Regex("(<add key=\"" + pairs[2 * i] + "\" value=\")([^\"]*)(\" />)");
                old[i] = setting.Match(text).Groups[2].Value;
                text = setting.Replace(text, m => m.Groups[1].Value + pairs[2 * i + 1] + m.Groups[3].Value);
            }
            File.WriteAllText(file, text);
            Thread.Sleep(Unloading);
            return old;
        }

        /// <summary>Restarts the application: its timer runs the tasks as soon as a page is asked for.</summary>
        static void Restart()
        {
            File.SetLastWriteTimeUtc(Path.Combine(Site.Root, "FenbeNor.Web/Web.config"), DateTime.UtcNow);
            Thread.Sleep(Unloading);
        }

        /// <summary>Asks for a page (which starts a restarted application) until done is true.</summary>
        bool Eventually(Func<bool> done)
        {
            Browser browser = new Browser(site);
            for (DateTime end = DateTime.Now.AddSeconds(150); DateTime.Now < end; Thread.Sleep(500))
            {
                if (done())
                    return true;
                browser.Get("/ValiDateCode.aspx");
            }
            return done();
        }

        /// <summary>Sets one value of a "|||"-joined settings column of the Config row.</summary>
        static void SetConfig(string column, int index, string value)
        {
            string[] values = Sit.Split(Site.Query("select " + column + " from CYVORIA_Config"), "|||");
            values[index] = value;
            Sqlite("Shop.mdb", "update CYVORIA_Config set " + column + "='" + string.Join("|||", values).Replace("'", "''") + "'");
        }

        static string ConfigValue(string column, int index)
        {
            return Sit.Split(Site.Query("select " + column + " from CYVORIA_Config"), "|||")[index];
        }

        static string StateFile(string name)
        {
            return Path.Combine(Site.Root, "run/.state", name);
        }

        static string Forum(string sql)
        {
            return Sqlite("Bbs.mdb", sql);
        }

        /// <summary>Runs SQL, given on standard input, on a database of the web root's Data folder.</summary>
        static string Sqlite(string file, string sql)
        {
            ProcessStartInfo psi = new ProcessStartInfo("sqlite3", "\"" + Path.Combine(Site.Root, "FenbeNor.Web/Data", file) + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = true;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                p.StandardInput.Write(".timeout 5000\n" + sql + ";\n");
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output.Trim();
            }
        }
    }
}
