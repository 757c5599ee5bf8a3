/*
 * Lists time units from milliseconds to days, each tagged with a long name, an English short label
 * and a Greek short label. The extension method reads those tags back through the Common attribute
 * lookup.
 */
namespace tornevo.Core.API
{
    using tornevo.Core.ORM.Model.Attributes;

    public enum TimeUnitEnum
    {
        [Common("Milliseconds", "msec", "msec", (string)null)]
        MilliSeconds,
        [Common("Seconds", "sec", "δευτ", (string)null)]
        Seconds,
        [Common("Minutes", "min", "λ.", (string)null)]
        Minutes,
        [Common("Hours", "hr", "ωρ.", (string)null)]
        Hours,
        [Common("Days", "day", "ημ.", (string)null)]
        Days
    }

    public static class TimeUnitEnumExtensions
    {
        /// <summary>
        /// The unit's short label: the English one, or the Greek one when translated.
        /// </summary>
        public static string ToShortLabel(this TimeUnitEnum unit, bool translated = false)
        {
            var attr = tornevo.Core.API.Utils.EnumUtils.GetEnumAttrCommon(unit);
            // With translated true it returns the Greek label, so Seconds gives "δευτ" rather than
            // "sec"; MilliSeconds gives "msec" either way, and a missing attribute yields null.
            return translated ? attr?.OtherDescription : attr?.ShortDescription;
        }
    }
}
