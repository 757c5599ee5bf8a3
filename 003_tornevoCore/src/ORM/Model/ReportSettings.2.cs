/*
 * Enumerations for report settings: region groups, page info placement (top or bottom) and logo
 * placement.
 */
namespace tornevo.Core.ORM.Model
{
    public enum ReportRegions
    {
        Basic,
        Labels,
        BoundFields,
        Style_1,
        Style_2
    }

    public enum PageInfoLocationEnum
    {
        Top,
        Bottom
    }

    public enum LogoLocationEnum
    {
        Left,
        Right,
        Top
    }
}
