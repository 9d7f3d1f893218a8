/*
 * Root aliases Site, both value 1; default(RunFolder) is UnKnow.
 */
namespace FenbeNor.Components
{
    public enum RunFolder
    {
        UnKnow = 0,
        Site = 1,
        VirtualFolder = 2,
        PhysicsFolder = 3,
        Root = Site
    }

}
