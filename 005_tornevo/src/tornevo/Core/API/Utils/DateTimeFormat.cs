/*
 * Enums for each date and time component, each member carrying through DTFormat the .NET custom
 * format specifier it stands for.
 */
namespace tornevo.Core.API.Utils
{
    public enum DayFormat
    {
        [DTFormat("dd")]
        dd,
        [DTFormat("d")]
        d,
        [DTFormat("dddd")]
        dddd,
        [DTFormat("ddd")]
        ddd
    }

    public enum HourFormat
    {
        [DTFormat("HH")]
        HH,
        [DTFormat("H")]
        H,
        /// <summary>
        /// hh and h are the 12-hour forms; HH and H are the 24-hour forms.
        /// </summary>
        [DTFormat("hh")]
        hh,
        [DTFormat("h")]
        h
    }

    public enum MinuteFormat
    {
        [DTFormat("mm")]
        mm,
        [DTFormat("m")]
        m
    }

    public enum MonthFormat
    {
        [DTFormat("MM")]
        MM,
        [DTFormat("M")]
        M,
        [DTFormat("MMMM")]
        MMMM,
        [DTFormat("MMM")]
        MMM
    }

    public enum SecondFormat
    {
        [DTFormat("ss")]
        ss,
        [DTFormat("s")]
        s,
        /// <summary>
        /// msec emits "ss.fff", the seconds plus three fractional digits, for example 07.250.
        /// </summary>
        [DTFormat("ss.fff")]
        msec
    }

    public enum YearFormat
    {
        [DTFormat("yyyy")]
        yyyy,
        /// <summary>
        /// The uppercase names map to the same lowercase specifiers, because .NET writes years with
        /// lowercase y.
        /// </summary>
        [DTFormat("yyyy")]
        YYYY,
        [DTFormat("yy")]
        yy,
        [DTFormat("yy")]
        YY
    }
}
