/*
 * Resolves TimeZoneInfo objects from a TimeZoneType or an explicit id and converts DateTime values
 * between zones. GetTimeZoneInfo is the single lookup that ConvertTime uses for both ends.
 * ToLocalTime and ToUtcTime fix one end of the conversion. ToDateTime and ToDateTimeOffset infer
 * the source from DateTime.Kind and mark the result with a matching Kind or offset. UtcToLondon is
 * resolved through the TimeZoneConverter library by its IANA id.
 */
namespace tornevo.Core.API.Utils
{
    public static class TimeZoneHelper
    {
        public enum TimeZoneType
        {
            Utc,         // UTC Time
            Local,       // Local system's time zone
            Custom,      // Custom time zone identifier
            UtcToLondon  // UK time (Europe/London), for times given in UTC
        }

        /// <summary>
        /// A non-empty id wins over any type, and an unknown id throws TimeZoneNotFoundException.
        /// With no id, Custom and Local both return TimeZoneInfo.Local.
        /// </summary>
        public static TimeZoneInfo GetTimeZoneInfo(TimeZoneType type = TimeZoneType.Local, string timeZoneId = null)
        {
            if (!string.IsNullOrEmpty(timeZoneId))
                return TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);

            return type switch
            {
                TimeZoneType.Utc => TimeZoneInfo.Utc,
                TimeZoneType.UtcToLondon => TimeZoneConverter.TZConvert.GetTimeZoneInfo("Europe/London"),
                TimeZoneType.Custom when !string.IsNullOrEmpty(timeZoneId) => TimeZoneInfo.FindSystemTimeZoneById(timeZoneId),
                _ => TimeZoneInfo.Local
            };
        }

        public static DateTime ConvertTime(DateTime dateTime, 
            TimeZoneType sourceType = TimeZoneType.Local, string sourceTimeZoneId = null,
            TimeZoneType targetType = TimeZoneType.Local, string targetTimeZoneId = null)
        {
            TimeZoneInfo sourceTimeZone = GetTimeZoneInfo(sourceType, sourceTimeZoneId);
            TimeZoneInfo targetTimeZone = GetTimeZoneInfo(targetType, targetTimeZoneId);
            // TimeZoneInfo.ConvertTime throws ArgumentException when dateTime.Kind contradicts the
            // source zone, e.g. a Utc-kind value with a non-UTC source zone.
            return TimeZoneInfo.ConvertTime(dateTime, sourceTimeZone, targetTimeZone);
        }

        /// <summary>
        /// Hint: Sqlite returns DatimeKind=UnSpecific on Kind. It has no support for Utc,Local,so this function could add that functionality, provided that dates are always encoded on UTC.
        /// </summary>
        public static DateTime ToLocalTime(DateTime dateTime, 
            TimeZoneType sourceType = TimeZoneType.Local, string sourceTimeZoneId = null)
        {
            // The source defaults to Local, so values stored as UTC must pass TimeZoneType.Utc.
            return ConvertTime(dateTime, sourceType, sourceTimeZoneId,TimeZoneType.Local, null);
        }

        public static DateTime ToDateTime(DateTime dateTime, 
            TimeZoneType targetType = TimeZoneType.Local, string targetTimeZoneId = null)
        {
            // Unspecified Kind is taken to be already in the target zone, so no conversion
            // happens. E.g. an Unspecified 10:00 with target Utc comes back as 10:00 marked Utc.
            var sourceType = dateTime.Kind switch
            {
                DateTimeKind.Utc => TimeZoneType.Utc,
                DateTimeKind.Local => TimeZoneType.Local,
                _ => targetType
            };

            var convertedDateTime = dateTime;
            // The source is resolved by type alone (null id), so Custom or UtcToLondon targets
            // always convert from a Utc or Local value.
            if (sourceType != targetType)
            {
                convertedDateTime = ConvertTime(dateTime, sourceType, null, targetType, targetTimeZoneId);
            }

            // Targets other than Utc and Local get Unspecified Kind, since DateTime can carry no
            // other zone.
            return targetType switch
            {
                TimeZoneType.Utc => DateTime.SpecifyKind(convertedDateTime, DateTimeKind.Utc),
                TimeZoneType.Local => DateTime.SpecifyKind(convertedDateTime, DateTimeKind.Local),
                _ => DateTime.SpecifyKind(convertedDateTime, DateTimeKind.Unspecified)
            };
        }

        public static DateTimeOffset ToDateTimeOffset(DateTime dateTime, 
            TimeZoneType targetType = TimeZoneType.Local, string targetTimeZoneId = null)
        {
            var sourceType = dateTime.Kind switch
            {
                DateTimeKind.Utc => TimeZoneType.Utc,
                DateTimeKind.Local => TimeZoneType.Local,
                _ => targetType
            };

            var targetTimeZone = GetTimeZoneInfo(targetType, targetTimeZoneId);
            var convertedDateTime = dateTime;
            if (sourceType != targetType)
            {
                convertedDateTime = ConvertTime(dateTime, sourceType, null, targetType, targetTimeZoneId);
            }

            // The offset comes from the target zone at the converted time, so daylight saving is
            // reflected. Conversion into zones other than UTC or local yields Unspecified Kind,
            // which the DateTimeOffset constructor accepts with any offset.
            TimeSpan offset = targetTimeZone.GetUtcOffset(convertedDateTime);

            return new DateTimeOffset(convertedDateTime, offset);
        }

        public static DateTime ToUtcTime(DateTime dateTime, 
            TimeZoneType sourceType = TimeZoneType.Local, string sourceTimeZoneId = null)
        {
            // Fixes the target to UTC; the source defaults to Local, as in ToLocalTime.
            return ConvertTime(dateTime, sourceType, sourceTimeZoneId, TimeZoneType.Utc, null);
        }
    }
}
