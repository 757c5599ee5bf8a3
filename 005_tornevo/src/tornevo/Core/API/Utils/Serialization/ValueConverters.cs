/*
 * Newtonsoft.Json converters that write enums, dates and booleans in compact forms and read those
 * forms back. Each class pairs WriteJson and ReadJson with a CanConvert that limits it to the
 * types it handles. A JSON null reads back as null in every class.
 */
using Newtonsoft.Json;
using System;

namespace tornevo.Core.API.Utils.Serialization
{
    /// <summary>
    /// A nullable enum written as its number (null as null).
    /// </summary>
    public class NullableEnumToIntConverter<T> : JsonConverter where T : struct, Enum
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null) writer.WriteNull();
            else writer.WriteValue(Convert.ToInt64(value));
        }

        /// <summary>
        /// Integer tokens arrive as long. Enum.ToObject maps any number onto T, including numbers
        /// that no member has.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            => reader.Value == null ? null : Enum.ToObject(typeof(T), reader.Value);

        /// <summary>
        /// Matches only the nullable form T?, not T itself.
        /// </summary>
        public override bool CanConvert(Type objectType) => objectType == typeof(T?);
    }

    /// <summary>
    /// A date written as Unix time in seconds (UTC).
    /// </summary>
    public class DateTimeToUnixConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // ToUniversalTime treats an Unspecified kind as local time. The fraction of a second
            // is dropped, so one second and 900 ms after the epoch gives 1.
            if (value is DateTime dt) writer.WriteValue(new DateTimeOffset(dt.ToUniversalTime()).ToUnixTimeSeconds());
            else writer.WriteNull();
        }

        /// <summary>
        /// Values read back always have DateTimeKind.Utc.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            => reader.Value == null ? null : DateTimeOffset.FromUnixTimeSeconds(Convert.ToInt64(reader.Value)).UtcDateTime;

        public override bool CanConvert(Type objectType) => objectType == typeof(DateTime) || objectType == typeof(DateTime?);
    }

    /// <summary>
    /// A boolean written as 1 or 0.
    /// </summary>
    public class BoolToIntConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is bool b) writer.WriteValue(b ? 1 : 0);
            else writer.WriteNull();
        }

        /// <summary>
        /// Accepts a JSON boolean or a number. Convert.ToInt64 rounds a float first, so 0.4 reads
        /// as false, while 0.6 and 2 read as true.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            => reader.Value == null ? null : reader.Value is bool b ? b : Convert.ToInt64(reader.Value) != 0;

        public override bool CanConvert(Type objectType) => objectType == typeof(bool) || objectType == typeof(bool?);
    }

    /// <summary>
    /// An enum written as its name and read back from its name (ignoring case).
    /// </summary>
    public class StringToEnumConverter<T> : JsonConverter where T : struct, Enum
    {
        /// <summary>
        /// ToString gives the member name, or the number as text for a value no member has. Null
        /// writes null.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            => writer.WriteValue(value?.ToString());

        /// <summary>
        /// With ignoreCase set, "red" reads as a member named Red. Digit strings and comma-joined
        /// names are also accepted, and an unknown name throws ArgumentException.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            => reader.Value == null ? null : Enum.Parse(typeof(T), reader.Value.ToString(), true);

        public override bool CanConvert(Type objectType) => objectType == typeof(T) || objectType == typeof(T?);
    }
}
