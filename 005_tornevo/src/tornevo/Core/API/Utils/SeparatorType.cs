/*
 * Date and time separators, each tagged with its character. DateDot and TimeDot share ".", and
 * IsoDateTimeSeparator is the "T" between an ISO date and time.
 */
namespace tornevo.Core.API.Utils
{
    public enum SeparatorType
    {
        [SeparatorValue("-")]
        DateDash,
        [SeparatorValue("/")]
        DateSlash,
        [SeparatorValue(".")]
        DateDot,
        [SeparatorValue(" ")]
        DateTimeSeparator,
        [SeparatorValue("T")]
        IsoDateTimeSeparator,
        [SeparatorValue(":")]
        TimeColon,
        [SeparatorValue(".")]
        TimeDot
    }
}
