/*
 * Horizontal and vertical alignment choices; each enum lists Default first, so it has the value
 * zero.
 */
namespace tornevo.Core.API.Utils
{
    public enum HAlign
    {
        Default,
        Left,
        Center,
        Right
    }

    public enum VAlign
    {
        Default,
        Top,
        Bottom,
        Center
    }
}
