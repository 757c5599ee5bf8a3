/*
 * Truncates dates to the start of their week, month or year, with weeks starting on Monday, and
 * formats a date as invariant yyyy-MM-dd; the parameterless variants work from today's date.
 */
namespace tornevo.Core.API.Utils
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The date as an SQL date literal text, e.g. 2024-01-31.
        /// </summary>
        public static string GetSqlDate(this DateTime date) => date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

        public static DateTime StartOfCurrentWeek()
        {
            var dt = DateTime.Today;
            // DayOfWeek counts Sunday as 0, so Sunday is remapped to 7 to place it at the end of a
            // Monday-based week; a Wednesday (3) steps back 2 days, a Sunday steps back 6.
            int delta = (int)dt.DayOfWeek;
            if (delta == 0) delta = 7;

            return dt.AddDays(-(delta - 1));
        }

        public static DateTime StartOfCurrentMonth()
        {
            var dt = DateTime.Today;
            return new DateTime(dt.Year, dt.Month, 1);
        }

        public static DateTime StartOfCurrentYear()
        {
            return new DateTime(DateTime.Today.Year, 1, 1);
        }

        public static DateTime StartOfWeek(this DateTime date)
        {
            int delta = (int)date.DayOfWeek;
            if (delta == 0) delta = 7;

            // Date drops the time of day, so the result is midnight of that Monday.
            return date.Date.AddDays(-(delta - 1));
        }

        public static DateTime StartOfMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }

        public static DateTime StartOfYear(this DateTime date)
        {
            return new DateTime(date.Year, 1, 1);
        }
    }
}
