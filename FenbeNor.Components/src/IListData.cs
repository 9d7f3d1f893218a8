/*
 * Holds one ListCount property, which IGoodsList implementers also inherit.
 */
namespace FenbeNor.Components
{
    public interface IListData
    {
        int ListCount { get; set; }
    }

}
