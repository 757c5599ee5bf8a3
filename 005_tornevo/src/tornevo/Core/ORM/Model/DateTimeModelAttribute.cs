/*
 * Property attributes that map a date-time field from an API provider and record its time zone.
 * The Utc and Local variants pass no zone id; the Custom variant passes one. All of them go
 * through DateTimeModelAttribute, which passes the field to ModelAttributes with a null second
 * argument and then sets the provider, zone type and optional zone id.
 */
using System;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DateTimeUtcModelAttribute : DateTimeModelAttribute
    {
        public DateTimeUtcModelAttribute(string field, APIProviderEnum apiProvider) : base(field, apiProvider, TimeZoneHelper.TimeZoneType.Utc, null) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class DateTimeLocalModelAttribute : DateTimeModelAttribute
    {
        public DateTimeLocalModelAttribute(string field, APIProviderEnum apiProvider) : base(field, apiProvider, TimeZoneHelper.TimeZoneType.Local, null) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class DateTimeCustomModelAttribute : DateTimeModelAttribute
    {
        /// <summary>
        /// With the default null id, TimeZoneId is not assigned.
        /// </summary>
        public DateTimeCustomModelAttribute(string field, APIProviderEnum apiProvider, string timeZoneId = null)
            : base(field, apiProvider, TimeZoneHelper.TimeZoneType.Custom, timeZoneId)
        { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class DateTimeModelAttribute : ModelAttributes
    {
        /// <summary>
        /// Sets only the provider and leaves TimezoneType as it was.
        /// </summary>
        public DateTimeModelAttribute(string field, APIProviderEnum apiProvider) : base(field, null)
        {
            ApiProvider = apiProvider;
        }
        public DateTimeModelAttribute(string field, APIProviderEnum apiProvider, TimeZoneHelper.TimeZoneType timeZoneType, string timeZoneId = null)
            : this(field, apiProvider)
        {
            TimezoneType = timeZoneType;
            // A null or empty id leaves TimeZoneId unchanged, which is always the case for the Utc
            // and Local variants.
            if (!string.IsNullOrEmpty(timeZoneId))
                TimeZoneId = timeZoneId;
        }
    }
}
