/*
 * Void delegate with no parameters; combined instances run their handlers in the order added.
 */
namespace FenbeNor.Components.Utility
{
    #region 事件处理 ...

    public delegate void CYVORIATasks();

    #endregion

}
