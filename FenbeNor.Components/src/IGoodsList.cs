/*
 * Goods list display settings; because it extends IListData, every implementer must also provide
 * ListCount.
 */
namespace FenbeNor.Components
{
    public interface IGoodsList : IListData
    {
        string FrontShowMode { get; set; }
        int FrontCount { get; set; }
        bool IsBigImage { get; set; }
        int BigImageMaxWidth { get; set; }
        string ShowMode { get; set; }
        int IntroTextCount { get; set; }

    }

}
