namespace FenbeNor.Components
{
    /// <summary>
    /// 常量
    /// </summary>
    public static class Const
    {
        /// <summary>
        /// 切换皮肤的页面名; for any request path ending in it, the rewriter stores ?Skin in the
        /// skin cookie and redirects to ?Url.
        /// </summary>
        public const string SwitchSkinFileName = "SwitchSkin.aspx";

        /// <summary>
        /// Cookie 名称: [0] 所选皮肤.
        /// </summary>
        public static readonly string[] CookieNames = { "CurrentSkin" };
    }
}
