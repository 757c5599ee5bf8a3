/*
 * Whether a window opens new or reused, and whether it is visible or hidden.
 */
namespace tornevo.Core.API.Utils
{
    public enum WindowBehavior
    {
        NewWindowVisible,
        NewWindowHidden,
        SameWindowVisible,
        SameWindowHidden
    }
}
