/*
 * Cache setting keys stored as a byte; members after Class count up implicitly, so SendMethod is
 * 11.
 */
namespace FenbeNor.Components.Configs
{
    /// <summary>
    /// 缓存配置项
    /// </summary>
    public enum CacheConfigNames : byte
    {
        Class = 0,
        Goods,
        HelpClass,
        Help,
        Link,
        Log,
        Bulletion,
        Comment,
        LeaveWord,
        ArticleClass,
        Article,
        SendMethod
    }

}
