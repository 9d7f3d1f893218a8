/*
 * Horizontal alignment 0 to 2; default(Align) is Left.
 */
namespace FenbeNor.Components.Utility
{
    public enum Align
    {
        Left = 0,
        Center = 1,
        Right = 2
    }

}
