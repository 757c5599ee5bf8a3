/*
 * Collects Json.NET converters that map property values between CLR types and other JSON shapes.
 * PropertyMappingConverter wraps another converter; it can bind reading to a single JSON path and
 * adjust each value it reads. TimeZoneAwareIsoConverter builds on it to shift ISO dates after
 * parsing. Usage is a sample model that shows the converters attached through attributes and nests
 * a list converter and a (Group, Key) tuple converter. The remaining converters write enums as
 * integers or names, dates as day strings, embedded JSON strings as raw JSON, and class instances
 * through a depth check.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Formatting = Newtonsoft.Json.Formatting;


namespace tornevo.Core.API.Utils.Serialization
{
    /// <summary>
    /// Wraps an inner converter and optionally post-processes the values it reads.
    /// </summary>
    public class PropertyMappingConverter<T>: JsonConverter
    {
        /// <summary>
        /// Does the actual reading and writing; this class only adds the path check, the leading
        /// property name and the post-processing.
        /// </summary>
        protected readonly JsonConverter InnerConverter;
        protected readonly Func<T, T> PostProcess;

        /// <summary>
        /// If the json path does not match the property name, this property can be used to change the
        /// name of the property used for deserialization. For writing, the original behavior still applies.
        ///
        /// If set to a none null /empty string, the property name will be written before the InnerConverter is
        /// invoked for the serialization process.
        /// </summary>
        public string PropertyName { get; }
        public PropertyMappingConverter(JsonConverter innerConverter,Func<T,T> postProcess = null, string propertyName = null)
        {
            InnerConverter = innerConverter;
            PostProcess = postProcess;
            PropertyName = propertyName;
        }
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (!string.IsNullOrEmpty(PropertyName))
            {
                writer.WritePropertyName(PropertyName);
            }

            InnerConverter.WriteJson(writer, value, serializer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {

            if (!string.IsNullOrEmpty(PropertyName))
            {
                // reader.Path is the full path from the root, e.g. data.items[0].created, so
                // PropertyName must equal it exactly; on any other path the token and its children
                // are skipped and null is returned without calling the inner converter.
                if (reader.Path != PropertyName)
                {
                    reader.Skip();
                    return null;
                }
            }




                var value = InnerConverter.ReadJson(reader, objectType, existingValue, serializer);
                // PostProcess runs only when the inner result is a T; for T = DateTime, a null
                // result from a JSON null is returned unchanged.
                if (PostProcess != null && value is T timeZoneAwareValue)
                {
                    return PostProcess(timeZoneAwareValue);
                }
                return value;
            



        }


        public override bool CanConvert(Type objectType)
        {
            return InnerConverter.CanConvert(objectType);
        }
    }

    /// <summary>
    /// Converts a property to and from a string.
    /// </summary>
    public class TimeZoneAwareIsoConverter : PropertyMappingConverter<DateTime>
    {
        /// <summary>
        /// Passed to TimeZoneHelper together with the time zone type on every read.
        /// </summary>
        private string _timeZoneId = "UTC";
        private TimeZoneHelper.TimeZoneType _timezoneType = TimeZoneHelper.TimeZoneType.Local;
        /// <summary>
        /// Keeps the Local default; a call with no arguments picks this constructor, because an
        /// overload that needs no default arguments wins overload resolution.
        /// </summary>
        public TimeZoneAwareIsoConverter() : base(new Newtonsoft.Json.Converters.IsoDateTimeConverter()) { }
        public TimeZoneAwareIsoConverter(TimeZoneHelper.TimeZoneType timeZoneType = TimeZoneHelper.TimeZoneType.Local) : base(new Newtonsoft.Json.Converters.IsoDateTimeConverter())
        {
            TimezoneType = timeZoneType;
        }


        /// <summary>
        /// Gets or sets the time zone type.
        /// </summary>
        /// <value>The time zone type.</value>
        public TimeZoneHelper.TimeZoneType TimezoneType
        {
            get => _timezoneType;
            set => _timezoneType = value;
        }
        public string TimeZoneId
        {
            get => _timeZoneId;
            // Setting the id also forces the Custom type, so a later TimezoneType assignment
            // replaces that type; when both are configured, set TimeZoneId last.
            set
            {
                _timeZoneId = value;
                _timezoneType = TimeZoneHelper.TimeZoneType.Custom;
            }
        }
        private DateTime ProcessDate(DateTime date)
        {
            return TimeZoneHelper.ToDateTime(date, TimezoneType, TimeZoneId);
        }
        /// <summary>
        /// Only reading is adjusted, since writing is inherited and goes straight to the ISO
        /// converter. The base call does the path check and the inner parsing, and only a DateTime
        /// result is converted, so a DateTimeOffset or null passes through as read.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var value = base.ReadJson(reader, objectType, existingValue, serializer);
            if (value  is DateTime dateValue)
            {
                return ProcessDate(dateValue);
            }

            return value;


        }

    }

/// <summary>
/// Sample model that pairs each property with a converter attribute; when written as integers,
/// TestEnum values are None = 0, Value1 = 1 and Value2 = 2.
/// </summary>
public class Usage
{
    public enum TestEnum
    {
        None,
        Value1,
        Value2
    }
    [JsonConverter(typeof(NullableEnumToIntConverter<TestEnum>))]
    public TestEnum? Test { get; set; }
    [JsonConverter(typeof(DateTimeToUnixConverter))]
    public DateTime CreatedAt { get; set; }
    [JsonConverter(typeof(BoolToIntConverter))]
    public bool IsActive { get; set; }

    [JsonConverter(typeof(EnumToIntConverter<TestEnum>))]
    public TestEnum NonNullableEnum { get; set; }
    [JsonConverter(typeof(StringToEnumConverter<TestEnum>))]

    public TestEnum EnumFromString { get; set; }
    [JsonConverter(typeof(DateOnlyJsonConverter))]

    public DateTime DateOnly { get; set; }

    /// <summary>
    /// Serializes the nested json string as json. by default this is serialized as string.
    /// </summary>
    [JsonConverter(typeof(JsonPreservingStringConverter))]

    public string JsonString { get; set; }




    public class CustomListConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                // Controlla se l'oggetto è una lista o una derivata di IList<T>, qualsiasi tipo generico sia
                return objectType.IsGenericType &&
                       objectType.GetGenericTypeDefinition().IsAssignableFrom(typeof(List<>));
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                // Gestisce il caso in cui il JSON rappresenti un null
                if (reader.TokenType == JsonToken.Null)
                    return null;

                // Ottiene il tipo dell'elemento contenuto nella lista
                Type[] itemTypes = objectType.GetGenericArguments();

                // Crea un'istanza di List<T> dove T è il tipo degli elementi nella lista originale
                var listType = typeof(List<>).MakeGenericType(itemTypes);
                var genericList = (IList)Activator.CreateInstance(listType);

                // Popola la lista generica con i dati dal reader
                serializer.Populate(reader, genericList);

                // Se il tipo deserializzato può essere assegnato direttamente a objectType, lo restituisce
                if (objectType == listType)
                    return genericList;

                // Altrimenti, crea un'istanza del tipo target e copia gli elementi
                var targetList = (IList)Activator.CreateInstance(objectType);
                    // The target type needs a public parameterless constructor and must implement
                    // the non-generic IList, otherwise creating or casting it fails.
                    foreach (var item in genericList)
                    {
                    targetList.Add(item);
                }

                    return targetList;
                }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                // Serializza l'oggetto lista utilizzando il serializer corrente
                serializer.Serialize(writer, value);
            }
        }

    /// <summary>
    /// Reads and writes a nullable (Group, Key) pair as an object with two string properties;
    /// writing always uses the lowercase names.
    /// </summary>
    public class NullableValueTupleConverter : JsonConverter<(string? Group, string? Key)?>
    {
        public override (string? Group, string? Key)? ReadJson(JsonReader reader, Type objectType, (string? Group, string? Key)? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            if (reader.TokenType != JsonToken.StartObject)
                throw new JsonSerializationException("Unexpected token type: " + reader.TokenType);

            string group = null;
            string key = null;

            while (reader.Read())
            {
                if (reader.TokenType == JsonToken.EndObject)
                    break;

                if (reader.TokenType != JsonToken.PropertyName)
                    throw new JsonSerializationException("Unexpected token type: " + reader.TokenType);

                // Names are matched ignoring case, so "Group" and "group" both fill the first
                // item; a property with any other name and a scalar value is ignored, and missing
                // names leave their item null.
                var propertyName = reader.Value.ToString();
                reader.Read();

                switch (propertyName.ToLowerInvariant())
                {
                    case "group":
                        // Values go through ToString, so {"group":5} gives "5", and a JSON null
                        // gives null.
                        group = reader.Value?.ToString();
                        break;
                    case "key":
                        key = reader.Value?.ToString();
                        break;
                }
            }

            // An object with no properties still returns a pair of nulls rather than null; only a
            // JSON null token gives null.
            return (group, key);
        }

        public override void WriteJson(JsonWriter writer, (string? Group, string? Key)? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            writer.WriteStartObject();
            writer.WritePropertyName("group");
            writer.WriteValue(value.Value.Item1);
            writer.WritePropertyName("key");
            writer.WriteValue(value.Value.Item2);
            writer.WriteEndObject();
        }
    }
}


    /// <summary>
/// The enum to int converter.
/// </summary>
/// <typeparam name="T">The enum type.
/// </typeparam>
public class EnumToIntConverter<T> : JsonConverter where T : struct, Enum
{
    /// <summary>
    /// The boxed enum is unboxed as int, which the runtime allows only when the enum's underlying
    /// type is int; TestEnum.Value2 is written as 2.
    /// </summary>
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        writer.WriteValue((int)value);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        // A JSON null leaves the reader's value null, so null is returned. Otherwise reader.Value
        // must be an integer, which Json.NET reads as long; numbers with no named member are kept
        // as they are, so 7 becomes (TestEnum)7.
        if (reader.Value == null)
            return null;

        return Enum.ToObject(typeof(T), reader.Value);
    }

    public override bool CanConvert(Type objectType)
    {
        // Accepts both T and T?, so one attribute serves nullable and non-nullable properties.
        return objectType == typeof(T) || objectType == typeof(T?);
    }
}

/// <summary>
/// Writes the enum name as text and reads it back with Enum.Parse, which is case-sensitive and also
/// takes numeric text, so "Value1" and "1" both give Value1; CanConvert reports only T itself.
/// </summary>
public class NullableEnumConverter<T> : JsonConverter where T : struct
{
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        writer.WriteValue(value != null ? value.ToString() : null);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
            return null;

        return Enum.Parse(typeof(T), reader.Value.ToString());
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(T);
    }
}


/// <summary>
/// Writes dates as year-month-day text, dropping the time of day; reading parses the token's text
/// with DateTime.Parse under the current culture, so a time part in the input is kept.
/// </summary>
public class DateOnlyJsonConverter : JsonConverter
{
    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(DateTime) || objectType == typeof(DateTime?);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        if (reader.Value == null)
            return null;

        return DateTime.Parse(reader.Value.ToString());
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        // A value that is not a DateTime writes nothing here.
        if (value is DateTime dateTime)
        {
            writer.WriteValue(dateTime.ToString("yyyy-MM-dd"));
        }
    }
}



public class JsonPreservingStringConverter : JsonConverter
{
    /// <summary>
    /// Counts ancestors up to the root, so a value inside a root object's property has depth 2: one
    /// for the JProperty and one for the JObject.
    /// </summary>
    public static int GetDepthA(Newtonsoft.Json.Linq.JToken token)
    {
        if (token.Parent == null)
            return 0;
        return 1 + GetDepthA(token.Parent);
    }

    public override bool CanConvert(Type objectType) => objectType == typeof(string);

    /// <summary>
    /// Loads any token and returns its compact JSON text, so {"a": 1} becomes the string {"a":1},
    /// and a JSON string "x" is returned with its quotes included.
    /// </summary>
    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
        {
            return null;
        }

        var token = Newtonsoft.Json.Linq.JToken.Load(reader);
        return token.ToString(Formatting.None);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        // Text that parses as any JSON token is written raw, so "{\"a\":1}" becomes an object and
        // "123" or "true" become a number or a boolean; text that fails to parse, like abc, is
        // written as an ordinary quoted string.
        if (value is string strValue)
        {
            try
            {
                var jsonObject = Newtonsoft.Json.Linq.JToken.Parse(strValue);
                writer.WriteRawValue(strValue);
            }
            catch (JsonReaderException)
            {
                writer.WriteValue(strValue);
            }
        }
        else
        {
            serializer.Serialize(writer, value);
        }
    }
}



/// <summary>
/// Writes the json as an inner Json object instead of an escaped json string
/// </summary>
public class TopLevelJsonConverter : JsonConverter
{
    /// <summary>
    /// Claims every reference type, string included, and supports only writing.
    /// </summary>
    public override bool CanConvert(Type objectType)
    {
        return objectType.IsClass;
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        throw new NotImplementedException("Deserialization is not supported.");
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        visitedObjects.Clear();
        WriteJsonInternal(writer, value, serializer);

    }

    private readonly HashSet<object> visitedObjects = new HashSet<object>(new ObjectReferenceEqualityComparer());

    private void WriteJsonInternal(JsonWriter writer, object value, JsonSerializer serializer)
{


        // The token is built with default serializer settings, not with those of the serializer
        // passed in; GetDepth counts the token's ancestors.
        var token = Newtonsoft.Json.Linq.JToken.FromObject(value);

        if (GetDepth(token) == 1)
        {
            // Raw writing emits the compact JSON text as it is, instead of escaping it into a
            // string.
            writer.WriteRawValue(token.ToString(Formatting.None));
        }
        else
        {
            serializer.Serialize(writer, value);
        }
    }

    /// <summary>
    /// Treats two entries as equal only when they are the same reference, while hashing uses the
    /// object's own GetHashCode.
    /// </summary>
    private class ObjectReferenceEqualityComparer : IEqualityComparer<object>
    {
        public new bool Equals(object x, object y)
        {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(object obj)
        {
            return obj.GetHashCode();
        }
    }

    private int GetDepth(Newtonsoft.Json.Linq.JToken token)
    {
        if (token.Parent == null)
            return 0;
        return 1 + GetDepth(token.Parent);
    }
}
}
