/*
 * Drives the shop over HTTP from an uninstalled state, which Site.Uninstall sets up. The tests
 * check that the URL rewriter redirects pages to /setup/ and that the wizard, posted through
 * Site.Install, writes the Config and admin rows. Both check-code pages must return a PNG image.
 */
using System.Net;
using Xunit;

namespace FenbeNor.Tests
{
    /// <summary>
    /// The first start of the shop over HTTP: the rewriter's setup guard, the Access setup wizard
    /// and the check-code image.
    /// </summary>
    [Collection("site")]
    public class SetupTests
    {
        readonly Site site;

        public SetupTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void RewriterSendsEveryPageToSetupUntilTheShopIsInstalled()
        {
            site.Uninstall();
            Browser browser = new Browser(site);
            browser.Get("/");
            Assert.Equal(HttpStatusCode.Found, browser.Status);
            Assert.EndsWith("/setup/", browser.Location);
            // Even the admin check-code page is redirected before setup.
            browser.Get("/Admin/ValiDateCode.aspx");
            Assert.EndsWith("/setup/", browser.Location);
        }

        [Fact]
        public void WizardInstallsTheShop()
        {
            site.Uninstall();
            Browser browser = new Browser(site);
            browser.Get("/setup/");
            Assert.Contains("?step=2", browser.Text);
            site.Install(browser);
            Assert.Equal(HttpStatusCode.Found, browser.Status);
            Assert.Contains("step=3", browser.Location);

            Assert.True(Site.Inited);
            Assert.Contains("Tea House", Site.Query("select BasicConfig from CYVORIA_Config"));
            // The query's two columns come back joined by "|": the admin name and the lowercase
            // MD5 of its password.
            Assert.Equal("owner|" + FenbeNor.Components.Business.OnlinePay.GetMD5("s3cret").ToLower(),
                Site.Query("select UserName, lower(UserPassword) from CYVORIA_Admin where ID=1"));
            // A second visit finds the shop installed (once the site has reloaded Web.config).
            for (int i = 0; i < 30; i++)
            {
                // The page is asked for up to 30 times, a second apart, until the reloaded site
                // reports the shop as installed.
                browser.Get("/setup/");
                if (browser.Text.Contains("网店已经安装"))
                    break;
                System.Threading.Thread.Sleep(1000);
            }
            Assert.Contains("网店已经安装", browser.Text);
        }

        [Fact]
        public void CheckCodePagesDrawAnImage()
        {
            Browser browser = new Browser(site);
            // The shop is installed only when the site is not set up yet, for example after this
            // class's own uninstall tests.
            if (!Site.Inited)
                site.Install(browser);
            foreach (string page in new[] { "/ValiDateCode.aspx", "/Admin/ValiDateCode.aspx" })
            {
                browser.Get(page);
                Assert.Equal(HttpStatusCode.OK, browser.Status);
                Assert.Equal("image/png", browser.ContentType);
                // The first four bytes must be the PNG signature, 0x89 followed by "PNG".
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, new[] { browser.Body[0], browser.Body[1], browser.Body[2], browser.Body[3] });
            }
        }
    }
}
