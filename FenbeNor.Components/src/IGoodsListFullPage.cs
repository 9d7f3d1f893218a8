/*
 * Full-page goods list settings; it does not extend IListData, so implementers need not supply
 * ListCount.
 */
namespace FenbeNor.Components
{
    public interface IGoodsListFullPage
    {
        int IntroTextCount { get; set; }
        string ShowMode { get; set; }

        bool IsBigImage { get; set; }

        string ShowBigImage { get; set; }

        int TitleLength { get; set; }

        string GoodsListStyles { get; set; }

        string ShowModes { get; set; }

    }

}
