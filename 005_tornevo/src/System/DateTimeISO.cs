using TimeZoneConverter;

namespace System
{
    /// <summary>
    /// A point in time together with the time zone it was taken in, written as ISO 8601 with the
    /// zone's offset (e.g. 2024-03-01T10:00:00+02:00).
    /// </summary>
    public class DateTimeISO
    {
        public DateTimeISO(DateTime dateTime, TimeZoneInfo timeZone)
        {
            TimeZone = timeZone ?? TimeZoneInfo.Local;
            var local = dateTime.Kind == DateTimeKind.Utc && TimeZone != TimeZoneInfo.Utc
                ? TimeZoneInfo.ConvertTimeFromUtc(dateTime, TimeZone)
                : DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified);
            DateTimeOffset = new DateTimeOffset(local, TimeZone.GetUtcOffset(local));
        }

        public TimeZoneInfo TimeZone { get; }

        public DateTimeOffset DateTimeOffset { get; }

        /// <summary>
        /// A local time of the zone named by an IANA or Windows id (the local zone when none).
        /// </summary>
        public static DateTimeISO FromLocalTime(DateTime localTime, string timeZoneId)
        {
            var zone = string.IsNullOrEmpty(timeZoneId) ? TimeZoneInfo.Local : TZConvert.GetTimeZoneInfo(timeZoneId);
            return new DateTimeISO(DateTime.SpecifyKind(localTime, DateTimeKind.Unspecified), zone);
        }

        public DateTime ToUTC() => DateTimeOffset.UtcDateTime;

        public override string ToString() => DateTimeOffset.ToString("yyyy-MM-ddTHH:mm:sszzz");
    }
}
