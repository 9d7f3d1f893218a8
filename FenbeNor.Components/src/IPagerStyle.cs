/*
 * Pager settings: page size, number of visible pages, and two bool switches.
 */
namespace FenbeNor.Components
{
    public interface IPagerStyle
    {
        int ShowPageCount { get; set; }
        int PageSize { get; set; }
        bool HaveDropDownList { get; set; }
        bool HaveGo { get; set; }

    }

}
