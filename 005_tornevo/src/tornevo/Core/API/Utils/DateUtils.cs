/*
 * Formats, parses and splits dates. Two field attributes let enum members carry a date format or
 * separator text, which FormatHelper reads back by reflection. DateUtils holds named format
 * constants, a lazily built table of described date-time formats used by TryParseAllDates, helpers
 * for a compact universal timestamp and for seconds-from-midnight conversions. It also has
 * functions that cut a date range into consecutive annual, semiannual or quarterly periods.
 * Wherever a date is optional, Configuration.Now fills it in.
 */
using System.Globalization;
using tornevo.Core.API.Utils.Extensions;

namespace tornevo.Core.API.Utils
{
    [AttributeUsage(AttributeTargets.Field)]
    public class DTFormatAttribute : Attribute
    {
        public string Format { get; }

        public DTFormatAttribute(string format)
        {
            Format = format;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SeparatorValueAttribute : Attribute
    {
        public string Value { get; }

        public SeparatorValueAttribute(string value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// Both methods look up the enum member by name and read its attribute. Enum.GetName returns
    /// null for a value that is not a defined member, which GetMember rejects; a defined member
    /// without the attribute makes them throw ArgumentException.
    /// </summary>
    static class FormatHelper
    {
        public static string GetFormatString(Enum enumValue)
        {
            var enumType = enumValue.GetType();
            var memberInfo = enumType.GetMember(Enum.GetName(enumType, enumValue));

            if (memberInfo.Length > 0)
            {
                var format = (DTFormatAttribute)Attribute.GetCustomAttribute(memberInfo[0], typeof(DTFormatAttribute));
                if (format != null)
                {
                    return format.Format;
                }
            }

            throw new ArgumentException($"No format attribute found for {enumValue}");
        }

        public static string GetSeparatorValue(SeparatorType separator)
        {
            var type = separator.GetType();
            var memberInfo = type.GetMember(Enum.GetName(type, separator));

            if (memberInfo.Length > 0)
            {
                var attr = (SeparatorValueAttribute)Attribute.GetCustomAttribute(memberInfo[0], typeof(SeparatorValueAttribute));
                if (attr != null)
                {
                    return attr.Value;
                }
            }

            throw new ArgumentException($"No separator value attribute found for {separator}");
        }
    }

    public static class DateUtils
    {
        #region Definitions
        public class Converter
        {
            /// <summary>
            /// Takes the week number from the current culture's calendar and week rule with Monday
            /// as first day, left-padded to two digits, so week 5 gives "05".
            /// </summary>
            public static string GetIso8601WeekOfYear(DateTime date)
            {
                DateTimeFormatInfo dtfi = DateTimeFormatInfo.CurrentInfo;
                System.Globalization.Calendar cal = dtfi.Calendar;
                return cal.GetWeekOfYear(date, dtfi.CalendarWeekRule, DayOfWeek.Monday).ToString().PadLeft(2, '0');
            }

            /// <summary>
            /// Counts seconds since midnight of the date from its hour, minute and second, padded
            /// to six digits; the largest possible value, 86399, fits.
            /// </summary>
            public static string GetSecondsOfWeek(DateTime date)
            {
                return ((date.Second) + (60 * date.Minute) + (3600 * date.Hour)).ToString().PadLeft(6, '0');
            }

            /// <summary>
            /// Builds a ten-character digit string: a zero, the two-digit week, another zero and
            /// the six-digit second count. Week 5 at 01:02:03 gives 3723 seconds and "0050003723".
            /// </summary>
            public static string GetNumericRepresentation(DateTime date)
            {
                string prefix = GetIso8601WeekOfYear(date);
                string suffix = GetSecondsOfWeek(date);

                return "0" + prefix + "0" + suffix;
            }

            /// <summary>
            /// Applies that encoding to Configuration.Now; within a single day a later time gives a
            /// larger string.
            /// </summary>
            public static string FindIncreasedNumber()
            {
                return GetNumericRepresentation(Configuration.Now);
            }
        }

        public const string ISO8601UTC = "yyyy-MM-ddTHH:mm:ssZ";
        public const string ISO8601 = "yyyy-MM-ddTHH:mm:ss";
        public const string DefaultDateTime = "yyyy-MM-dd HH:mm:ss";
        public const string DefaultDateTime2 = "yyyy-MM-dd HH:mm:ss";
        public const string ISO8601_Date = "yyyy-MM-dd";
        public const string RFC3339 = "yyyy-MM-ddTHH:mm:ss.fffZ";
        public const string RFC1123 = "ddd, dd MMM yyyy HH:mm:ss 'GMT'";

        public const string American_Date = "MM/dd/yyyy";
        public const string European_Date = "dd/MM/yyyy";
        public const string Asisn_Date = "yyyy/MM/dd";

        public const string Time24h = "HH:mm:ss";
        public const string Time12h = "hh:mm:ss tt";

        public const string UtiversalTimestamp = "yyyyMMdd-HHmmss.fff";
        public const string UniversalTimestampBasic = "yyyyMMdd_HHmmss";

        static Dictionary<string, string> timeFormats = new()
        {
            { "12-hour clock format without seconds", "hh:mm tt" },
            { "12-hour clock format with seconds", "hh:mm:ss tt" },
            { "24-hour clock format without seconds", "HH:mm" },
            { "24-hour clock format with seconds", "HH:mm:ss" }
        };

        static Dictionary<string, string> dateFormats = new()
        {
            { "ISO 8601 Date", "yyyy-MM-dd" },
            { "American format", "MM/dd/yyyy" },
            { "European format", "dd/MM/yyyy" },
            { "Asian format", "yyyy/MM/dd" }
        };

        /// <summary>
        /// Built on first access by CreateDateFormats: 4 date formats times 4 time formats give 16
        /// combined entries, plus the ISO 8601, RFC 3339 and RFC 1123 entries, 19 in all.
        /// TryParseAllDates uses it when no formats are passed.
        /// </summary>
        static Lazy<Dict<string>> datetimeformats = new(CreateDateFormats);
        #endregion

        // DATE
        #region From/To Date
        public static string ToStringDate(DateTime? dt = null, string? format = null) => ToString(dt, format ?? ISO8601_Date);

        public static string ToISO8601_Date(this DateTime dt, string? format = null) => ToString(dt, format ?? ISO8601_Date);

        public static string ToISO8601(this DateTime dt, string? format = null) => ToString(dt, format ?? ISO8601);

        /// <summary>
        /// No culture is passed, so the current culture supplies separators and names. A null date
        /// takes Configuration.Now and a null format falls back to ISO8601; ToStringDate and the
        /// extension wrappers substitute their own defaults first.
        /// </summary>
        public static string ToString(DateTime? dt = null, string? format = null)
        {
            var datevalue = dt ?? Configuration.Now;

            return datevalue.ToString(format ?? ISO8601);
        }
        #endregion

        #region DateTimeFormats
        private static Dict<string> CreateDateFormats()
        {
            var dateTimeFormats = new Dict<string>();

            foreach (var datePair in dateFormats)
            {
                foreach (var timePair in timeFormats)
                {
                    // Keys join the two descriptions with " with " and values join the two
                    // patterns with a space, e.g. "European format with 24-hour clock format with
                    // seconds" maps to "dd/MM/yyyy HH:mm:ss".
                    dateTimeFormats.Add(datePair.Key + " with " + timePair.Key, datePair.Value + " " + timePair.Value);
                }
            }

            dateTimeFormats.Add("ISO 8601 DateTime", ISO8601UTC);
            dateTimeFormats.Add("RFC 3339", RFC3339);
            dateTimeFormats.Add("RFC 1123", RFC1123);

            return dateTimeFormats;
        }
        #endregion

        // TIMESTAMP
        #region Universal Timestamp
        public static string GetUniversalTimestamp(DateTime? dt = null)
        {
            var datevalue = dt ?? Configuration.Now;

            // ToUniversalTime treats a DateTime of Unspecified kind as local time before
            // converting.
            datevalue = datevalue.ToUniversalTime();

            return datevalue.ToString(UtiversalTimestamp);
        }

        public static DateTimeOffset GetFromTimestamp(string timestamp)
        {
            // Parses only the exact UtiversalTimestamp pattern with the invariant culture; any
            // other layout throws FormatException.
            var universalDateTimeOffset = DateTimeOffset.ParseExact(timestamp, UtiversalTimestamp, CultureInfo.InvariantCulture);
            return universalDateTimeOffset;
        }

        public static DateTime GetLocalFromTimestamp(string timestamp)
        {
            // Returns the local-time DateTime of the parsed value, dropping the offset.
            var universalDateTimeOffset = GetFromTimestamp(timestamp);
            var localDateTimeOffset = universalDateTimeOffset.ToLocalTime();
            return localDateTimeOffset.DateTime;
        }

        public static string GetValidForFilename(string dt) => dt.ForFileName();
        #endregion

        // TIMESPAN
        #region Time
        public static int ToSecondsFromMidnight(TimeSpan timeSpan)
        {
            // Accepts only spans from zero up to, but not including, one day; the cast truncates
            // fractions, so 01:30:00.9 gives 5400.
            if (timeSpan.TotalDays >= 1 || timeSpan.TotalDays < 0)
                throw new ArgumentOutOfRangeException(nameof(timeSpan), "TimeSpan must be between 00:00:00 and 23:59:59");
            return (int)timeSpan.TotalSeconds;
        }

        public static TimeSpan FromSecondsFromMidnight(this int secondsFromMidnight)
        {
            // Inverse of ToSecondsFromMidnight for 0 through 86399; 5400 gives 01:30:00.
            if (secondsFromMidnight < 0 || secondsFromMidnight >= 86400)
                throw new ArgumentOutOfRangeException(nameof(secondsFromMidnight), "Seconds must be between 0 and 86399 (24 hours)");
            return TimeSpan.FromSeconds(secondsFromMidnight);
        }
        #endregion

        // PERIODS
        #region Periods
        public static Result<(DateTime, string)> TryParseAllDates(this string dateString, string[]? formats = null, bool detailed = false)
        {
            // Caller-supplied formats become a dictionary keyed by the format string itself, so
            // the reported name equals the matched pattern; otherwise the 19 described formats are
            // used.
            Dictionary<string, string>? dictformats = formats != null ? formats.ToDictionary(x => x) : datetimeformats.Value;
            // isoformats holds just the patterns for the non-detailed path, which hands them all
            // to one TryParseExact call and reports no format name.
            string[]? isoformats = dictformats?.Values.ToArray();
            var result = new Result<(DateTime, string)>();

            // A culture-aware DateTime.TryParse runs first and wins whenever it succeeds, in which
            // case no format name is reported.
            if (DateTime.TryParse(dateString, out var outdate))
                result.Object = (outdate, null);
            else if (dictformats != null && detailed)
            {
                // In detailed mode formats are tried one at a time in dictionary order, so the key
                // of the first match can be returned alongside the date.
                foreach (var format in dictformats)
                {
                    if (DateTime.TryParseExact(dateString, format.Value, null, System.Globalization.DateTimeStyles.None, out outdate))
                    {
                        result.Object = (outdate, format.Key);
                        break;
                    }
                }
            }
            else if (!detailed && isoformats != null && DateTime.TryParseExact(dateString, isoformats, null, System.Globalization.DateTimeStyles.None, out outdate))
            {
                result.Object = (outdate, null);
            } else
            {
                result.AddError("Invalid date format", nameof(dateString));
            }

            return result;
        }

        /// <summary>
        /// Cuts the span into calendar-year periods. The first begins at startdate itself, not on
        /// January 1, and ends at that year's end; each next one starts at midnight of the
        /// following day. Only periods ending on or before enddate are returned, so from mid-March
        /// of one year to June of the next yields a single period.
        /// </summary>
        public static (DateTime startDate, DateTime endDate)[] GetAllAnnualDates(DateTime startdate, DateTime? enddate = null)
        {
            List<(DateTime startDate, DateTime endDate)> l;
            DateTime _startDate;
            DateTime _endDate;
            enddate = enddate ?? Configuration.Now;

            l = new List<(DateTime startDate, DateTime endDate)>();
            _startDate = startdate;
            _endDate = GetAnnualEndDate(startdate);
            while (_endDate <= enddate)
            {
                l.Add((_startDate, _endDate));
                // Date strips the end-of-day time before adding one day, so the next period starts
                // at midnight.
                _startDate = _endDate.Date.AddDays(1);
                _endDate = GetAnnualEndDate(_startDate);
            }

            return l.ToArray();
        }

        /// <summary>
        /// Unlike the annual and semiannual versions, the first period is widened back to the start
        /// of its quarter: a startdate in August gives July 1 through the end of September,
        /// provided that end is not after enddate.
        /// </summary>
        public static (DateTime startDate, DateTime endDate)[] GetAllQuarterDates(DateTime startdate, DateTime? enddate = null)
        {
            List<(DateTime startDate, DateTime endDate)> l;
            DateTime _startDate;
            DateTime _endDate;
            enddate = enddate ?? Configuration.Now;

            l = new List<(DateTime startDate, DateTime endDate)>();
            _startDate = GetQuarterStartDate(startdate);
            _endDate = GetQuarterEndDate(startdate);
            while (_endDate <= enddate)
            {
                l.Add((_startDate, _endDate));
                _startDate = _endDate.Date.AddDays(1);
                _endDate = GetQuarterEndDate(_startDate);
            }

            return l.ToArray();
        }

        /// <summary>
        /// The first period runs from startdate to June 30 or December 31 of its half-year; later
        /// ones cover whole halves.
        /// </summary>
        public static (DateTime startDate, DateTime endDate)[] GetAllSemiannualDates(DateTime startdate, DateTime? enddate = null)
        {
            List<(DateTime startDate, DateTime endDate)> l;
            DateTime _startDate;
            DateTime _endDate;
            enddate = enddate ?? Configuration.Now;

            l = new List<(DateTime startDate, DateTime endDate)>();
            _startDate = startdate;
            _endDate = GetSemiannualEndDate(startdate);
            while (_endDate <= enddate)
            {
                l.Add((_startDate, _endDate));
                _startDate = _endDate.Date.AddDays(1);
                _endDate = GetSemiannualEndDate(_startDate);
            }

            return l.ToArray();
        }

        private static DateTime GetAnnualEndDate(DateTime date)
        {
            var annual = 12;
            var year = date.Year;
            var endDate = new DateTime(year, annual, 31);
            return Time.LastSecOfDate(endDate);
        }

        private static DateTime GetQuarterEndDate(DateTime date)
        {
            // Integer division maps months 1–3 to quarter 1 through 10–12 to quarter 4; for
            // August, (8 - 1) / 3 + 1 = 3, and (3 - 1) * 3 + 3 = 9 gives September with its 30
            // days.
            var quarter = (date.Month - 1) / 3 + 1;
            var year = date.Year;
            var quarterEndDate = new DateTime(year, (quarter - 1) * 3 + 3, DateTime.DaysInMonth(year, (quarter - 1) * 3 + 3));
            return Time.LastSecOfDate(quarterEndDate);
        }

        private static DateTime GetQuarterStartDate(DateTime date)
        {
            var quarter = (date.Month - 1) / 3 + 1;
            var year = date.Year;
            // (quarter - 1) * 3 + 1 gives the first month of the quarter: 1, 4, 7 or 10.
            var quarterStartDate = new DateTime(year, (quarter - 1) * 3 + 1, 1);
            return quarterStartDate;
        }

        private static DateTime GetSemiannualEndDate(DateTime date)
        {
            var year = date.Year;
            // Months up to June end the first half on June 30; later months end on December 31.
            var month = date.Month <= 6 ? 6 : 12;
            var endDate = new DateTime(year, month, DateTime.DaysInMonth(year, month));
            return Time.LastSecOfDate(endDate);
        }
        #endregion
    }
}
