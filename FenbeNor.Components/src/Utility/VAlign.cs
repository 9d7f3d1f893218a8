/*
 * Vertical alignment 0 to 2; default(VAlign) is Top.
 */
namespace FenbeNor.Components.Utility
{
    public enum VAlign
    {
        Top = 0,
        Center = 1,
        Bottom = 2
    }

}
