/*
 * Trace log modes: one line (1), or all lines between (2).
 */
namespace tornevo.Core.API.Utils
{
    public enum TraceLogLogic
    {
        OnlyOneLine = 0x01,
        AllLinesBetween = 0x02
    }
}
