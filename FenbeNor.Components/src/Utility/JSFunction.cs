/*
 * Numbered implicitly from 0, so ServerClause is 7; the trailing comma is legal.
 */
namespace FenbeNor.Components.Utility
{
    public enum JSFunction
    {
        GetSizeForMax = 0,
        InitPage,
        GoInitPage,
        Search,
        GetExStr,
        ShowAlert,
        MarkPrice,
        ServerClause,
    }

}
