using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace FenbeNor.Tests
{
    /// <summary>
    /// The running site for the HTTP tests: SHOP_URL when it is set, otherwise the README's start
    /// command on a fresh database (the web root's Data/*.mdb are removed first), stopped after,
    /// with Web.config as it was.
    /// </summary>
    public class Site : IDisposable
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        public readonly string Url;
        readonly bool started;
        string webConfig;

        public Site()
        {
            Url = Environment.GetEnvironmentVariable("SHOP_URL");
            if (string.IsNullOrEmpty(Url))
            {
                Run("stop.sh");
                webConfig = File.ReadAllText(WebConfig);
                foreach (string db in Directory.GetFiles(Path.Combine(Root, "FenbeNor.Web/Data"), "*.mdb"))
                    File.Delete(db);
                Url = Run("start.sh").Trim().Split('\n')[0].Trim();
                started = true;
            }
        }

        public void Dispose()
        {
            if (started)
            {
                Run("stop.sh");
                File.WriteAllText(WebConfig, webConfig);
            }
        }

        static string Run(string script)
        {
            ProcessStartInfo psi = new ProcessStartInfo("bash", Path.Combine(Root, script));
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            // Without the licence stand-in the licence check goes unanswered and the admin pages stay open.
            psi.EnvironmentVariables["SHOP_LICENCE"] = "0";
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, script + " failed");
                int at = output.LastIndexOf("http://");
                return at < 0 ? output : output.Substring(at);
            }
        }

        static string WebConfig
        {
            get { return Path.Combine(Root, "FenbeNor.Web/Web.config"); }
        }

        public static bool Inited
        {
            get { return File.ReadAllText(WebConfig).Contains("<add key=\"Inited\" value=\"1\" />"); }
        }

        /// <summary>
        /// Sets Inited back to 0, as a fresh install has it, and waits until the site has read it.
        /// </summary>
        public void Uninstall()
        {
            File.WriteAllText(WebConfig, File.ReadAllText(WebConfig).Replace("<add key=\"Inited\" value=\"1\" />", "<add key=\"Inited\" value=\"0\" />"));
            Browser browser = new Browser(this);
            for (int i = 0; i < 50 && browser.Status != HttpStatusCode.Found; i++)
            {
                System.Threading.Thread.Sleep(200);
                browser.Get("/ValiDateCode.aspx");
            }
        }

        /// <summary>The Access setup wizard's second step, filled in and sent.</summary>
        public void Install(Browser browser)
        {
            browser.Get("/setup/?step=2");
            browser.Post("/setup/?step=2", new NameValueCollection {
                { "ctl00$webName", "Tea House" }, { "ctl00$webPrincipal", "Li Ming" },
                { "ctl00$telephone", "010-88886666" }, { "ctl00$email", "owner@example.com" },
                { "ctl00$adminName", "owner" }, { "ctl00$adminPassword", "s3cret" },
                { "ctl00$Button1", "x" } });
        }

        /// <summary>Runs a SQL query on the site's shop database and returns sqlite3's text output.</summary>
        public static string Query(string sql)
        {
            // Waits up to 5 s while the site holds the write lock, rather than printing nothing.
            ProcessStartInfo psi = new ProcessStartInfo("sqlite3", "-cmd \".timeout 5000\" \"" + Path.Combine(Root, "FenbeNor.Web/Data/Shop.mdb") + "\" \"" + sql + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output.Trim();
            }
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site>
    {
    }

    /// <summary>
    /// A browser in short: keeps cookies, follows no redirects by itself, reads pages as the
    /// site's gb2312, and posts Web Forms back with their hidden fields.
    /// </summary>
    public class Browser
    {
        static readonly Encoding Gb2312 = Encoding.GetEncoding("gb2312");
        readonly CookieContainer cookies = new CookieContainer();
        readonly string root;
        public HttpStatusCode Status;
        public string Location;
        public string ContentType;
        public byte[] Body;

        public Browser(Site site)
        {
            root = site.Url.TrimEnd('/');
        }

        public string Text
        {
            get { return Gb2312.GetString(Body); }
        }

        public string Get(string path)
        {
            return Send(path, null);
        }

        /// <summary>Posts the form of the last page, with its hidden fields and the given values.</summary>
        public string Post(string path, NameValueCollection fields)
        {
            NameValueCollection all = new NameValueCollection();
            foreach (Match m in Regex.Matches(Text, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                all[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            all.Add(fields);
            StringBuilder sb = new StringBuilder();
            foreach (string key in all.Keys)
                sb.Append(sb.Length == 0 ? "" : "&").Append(HttpUtility(key)).Append('=').Append(HttpUtility(all[key]));
            return Send(path, Encoding.ASCII.GetBytes(sb.ToString()));
        }

        static string HttpUtility(string s)
        {
            return System.Web.HttpUtility.UrlEncode(s, Gb2312);
        }

        /// <summary>
        /// Fetches a check-code image and reads its four digits the way a person would: each slot is
        /// compared with every digit drawn in the same font, looking only at the dark blue ink.
        /// </summary>
        public string ReadCheckCode(string page)
        {
            Send(page, null);
            using (Bitmap image = new Bitmap(new MemoryStream(Body)))
            using (Font font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold))
            {
                StringBuilder code = new StringBuilder();
                for (int slot = 0; slot < 4; slot++)
                {
                    int best = -1, bestScore = int.MinValue;
                    for (int digit = 0; digit < 10; digit++)
                    {
                        using (Bitmap glyph = new Bitmap(60, 22))
                        using (Graphics g = Graphics.FromImage(glyph))
                        {
                            g.Clear(Color.White);
                            g.DrawString(digit.ToString(), font, Brushes.DarkBlue, 4 + slot * 13, 2);
                            int score = 0;
                            for (int x = 4 + slot * 13; x < Math.Min(60, 17 + slot * 13); x++)
                                for (int y = 0; y < 22; y++)
                                    if (Ink(glyph.GetPixel(x, y)) == Ink(image.GetPixel(x, y)))
                                        score++;
                            if (score > bestScore)
                            {
                                bestScore = score;
                                best = digit;
                            }
                        }
                    }
                    code.Append(best);
                }
                return code.ToString();
            }
        }

        static bool Ink(Color c)
        {
            return c.B > 80 && c.R < 80 && c.G < 80;
        }

        string Send(string path, byte[] form)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(root + path);
            request.CookieContainer = cookies;
            request.AllowAutoRedirect = false;
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (Stream s = request.GetRequestStream())
                    s.Write(form, 0, form.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (MemoryStream ms = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(ms);
                Status = response.StatusCode;
                Location = response.Headers["Location"];
                ContentType = response.ContentType;
                Body = ms.ToArray();
            }
            return Text;
        }
    }
}
