namespace FenbeNor.UrlRewriter
{
    using System;
    using System.Collections;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.UI;
    using FenbeNor.Components;
    using FenbeNor.Components.Business;
    using FenbeNor.Components.Configs;

    public class CYVORIAHanderRewriter : IHttpHandlerFactory
    {

        public virtual void ReleaseHandler(IHttpHandler handler)
        {




        }

        /// <summary>
        /// 切换皮肤处理
        /// </summary>
        /// <param name="app"></param>
        private void SwitchSkin(HttpContext app)
        {
            string url = app.Request.QueryString["URL"];
            string skin = app.Request.QueryString["Skin"];
            if (skin != null)
            {
                Components.Utility.Cookie.SetCookie(Const.CookieNames[0], skin, true);
                // The return address is used only when it is a local relative address; anything
                // else goes to the site root.
                app.Response.Redirect(IsLocalUrl(url) ? url : "~/");
            }
        }

        private static bool IsLocalUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;
            foreach (char c in url)
            {
                if (char.IsControl(c) || char.IsWhiteSpace(c))
                    return false;
            }
            // Addresses starting with "//", "/\" or "\" are refused, since browsers may treat them
            // as another host.
            if (url.StartsWith("//") || url.StartsWith("/\\") || url.StartsWith("\\"))
                return false;
            Uri result;
            return Uri.TryCreate(url, UriKind.Relative, out result);
        }

        public virtual IHttpHandler GetHandler(HttpContext app, string requestType, string url, string pathTranslated)
        {
            HttpCookie cookie = app.Request.Cookies["a"];
            // Until the database is set up, none of the steps after the redirect run: under Mono
            // Response.Redirect does not end the handler, so it ends here.
            if (!Components.Business.Config.DataBaseIsInited())
            {
                app.Response.Redirect("setup/");
                return null;
            }
            // The length check keeps the lower-case comparison to paths long enough to end with
            // the switch-skin file name.
            if (app.Request.FilePath.Length >= Const.SwitchSkinFileName.Length)
            {
                string currentFilePath = app.Request.FilePath.ToLower();
                if (currentFilePath.EndsWith(Const.SwitchSkinFileName.ToLower()))
                {
                    SwitchSkin(app);
                }

            }
            try
            {
                CheckShopIsOpening();
            }
            catch { Components.Sit.UpdateDataBase(); }
            Hashtable RewriteOptions = Components.Utility.RewriteConfig.GetCurrentConfig().GetOptions();
            foreach (DictionaryEntry kv in RewriteOptions)
            {
                // Each configured key is anchored with ^ and $ and has "~" stripped, so it must
                // match the whole last segment, compared without regard to case.
                string key = "^" + kv.Key.ToString().Replace("~", "") + "$";
                string value = kv.Value.ToString().Replace("~", "");
                Regex re = new Regex(key, RegexOptions.IgnoreCase);
                string filePath = app.Request.Path;
                // Keeps only the last segment from its final slash onward, e.g.
                // "/shop/item_5.aspx" becomes "/item_5.aspx", so patterns are matched against the
                // page name alone.
                filePath = filePath.Substring(filePath.LastIndexOf('/'));
                if (re.IsMatch(filePath))
                {
                    string newPath = re.Replace(filePath, value);
                    string folder = "";
                    if(Components.Sit.CurrentRunFolder!=RunFolder.Root) 
                    {
                        folder = "/"+Components.Sit.RunFolderName;
                    }
                    // When the site runs outside the root, the run folder name is put in front, so
                    // "/item.aspx" becomes "/{folder}/item.aspx".
                    RewriteUrl(app, folder + newPath, out url, out pathTranslated);
                    // The first matching pattern wins; Hashtable order is not fixed, so
                    // overlapping patterns can resolve differently.
                    return PageParser.GetCompiledPageInstance(url, pathTranslated, app);
                }
            }
            // A path ending in "/" is served by its index.aspx.
            if (url[(url.Length - 1)] == '/')
            {
                url = url + "index.aspx";
                pathTranslated = pathTranslated + "index.aspx";
            }
            return PageParser.GetCompiledPageInstance(url, pathTranslated, app);
        }


        /// <summary>
        /// 对Url进行URL重写。
        /// </summary>
        /// <param name="context">HttpContext对象</param>
        /// <param name="sendToUrl">重写后的Url。</param>
        /// <param name="sendToUrlLessQString">返回不包含查询字符串的sendToUrl。</param>
        /// <param name="filePath">返回sendToUrl对应的文件目录。</param>
        internal static void RewriteUrl(HttpContext context, string sendToUrl, out string sendToUrlLessQString, out string filePath)
        {
            // The incoming query string is carried over, joined with "&" if the target already has
            // its own "?", otherwise with "?".
            if (context.Request.QueryString.Count > 0)
            {
                if (sendToUrl.IndexOf('?') != -1)
                    sendToUrl = sendToUrl + "&" + context.Request.QueryString.ToString();
                else
                    sendToUrl = sendToUrl + "?" + context.Request.QueryString.ToString();

            }
            string sendToUrlQString = string.Empty;

            sendToUrlLessQString = sendToUrl;
            // A "?" at position 0 is not split off, because the test is greater than zero.
            if (sendToUrl.IndexOf('?') > 0)
            {
                //分离url上的参数
                sendToUrlLessQString = sendToUrl.Substring(0, sendToUrl.IndexOf('?'));
                sendToUrlQString = sendToUrl.Substring(sendToUrl.IndexOf('?') + 1);

            }

            //获取绝对物理目录
            filePath = context.Server.MapPath(sendToUrlLessQString);
            // The path is rewritten without the query string, which is passed separately so the
            // page still sees its parameters.
            context.RewritePath(sendToUrlLessQString, string.Empty, sendToUrlQString);
        }

        /// <summary>
        /// 验证并确定商城是否关闭
        /// </summary>
        private void CheckShopIsOpening()
        {
            if (Components.Business.Config.DataBaseIsInited())
            {
                OtherConfig config = new OtherConfig();
                // "0" means closed; the reason is written as the whole response and the request
                // stops there.
                if (config.ShopOnOff == "0")
                {
                    HttpContext.Current.Response.Write("<h1 align='center'>" + config.OffReason + "</h1>");
                    HttpContext.Current.Response.End();
                }
            }
        }
    }

    public class CYVORIAHanderRewriterAdmin : IHttpHandlerFactory
    {

        public virtual void ReleaseHandler(IHttpHandler handler)
        {
        }

        public virtual IHttpHandler GetHandler(HttpContext app, string requestType, string url, string pathTranslated)
        {
            if(!Components.Business.Config.DataBaseIsInited()) 
            {
                // Relative to the admin folder, so it points to the setup folder at the same
                // level.
                app.Response.Redirect("../setup/");
            }
            return PageParser.GetCompiledPageInstance(url, pathTranslated, app);
        }

    }

    public class CYVORIAHanderRewriterSetup : IHttpHandlerFactory
    {

        public virtual void ReleaseHandler(IHttpHandler handler)
        {
        }

        public virtual IHttpHandler GetHandler(HttpContext app, string requestType, string url, string pathTranslated)
        {
            return PageParser.GetCompiledPageInstance(url, pathTranslated, app);
        }

    }
}
