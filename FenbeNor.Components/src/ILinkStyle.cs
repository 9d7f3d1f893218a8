/*
 * Two integer settings, SubTextCount and TitleLength, for link display.
 */
namespace FenbeNor.Components
{
    public interface ILinkStyle
    {
        int SubTextCount { get; set; }
        int TitleLength { get; set; }

    }

}
