/*
 * Turns an object into a URL query string by serializing it with the caller's Json.NET settings
 * and flattening the resulting token tree into key/value pairs. ToQueryString drives the process.
 * FlattenJObject walks the tree and builds dotted names for nested objects and indexed names for
 * array items, ShouldSerializeAsJson lets marked root properties stay whole as JSON text, and the
 * two value helpers turn leaf tokens into strings. Keys and values are percent-encoded before
 * being joined with ampersands, optionally with a line break after each.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;


namespace tornevo.Core.API.Utils.Serialization
{


    /// <summary>
    /// Marks a property whose object or array value is sent as one parameter holding compact JSON
    /// text, e.g. Filter={"x":1} instead of Filter.x=1; the lookup is only done on the root
    /// object's type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class QueryStringJsonSerializeAttribute : Attribute
    {
        public QueryStringJsonSerializeAttribute()
        {

        }
    }
    public static class JsonQueryStringExtensions
    {
        public static string ToQueryString(this object obj, JsonSerializerSettings settings, bool splitToLines)
        {
            var serializer = JsonSerializer.Create(settings);
            // Going through a JObject means the settings' converters, naming and null handling are
            // applied before flattening, so the keys follow the JSON names rather than the CLR
            // names.
            var jObject = JObject.FromObject(obj, serializer);
            var dict = FlattenJObject(jObject, settings, string.Empty, obj.GetType());
            var mergedList = dict.Select(kvp =>
            {
                string encodedKey = Uri.EscapeDataString(kvp.Key);
                // Uri.EscapeDataString leaves only letters, digits and - _ . ~ unescaped, so
                // "c[0]" becomes "c%5B0%5D" while a dotted path such as "a.b" keeps its dot.
                string encodedValue = Uri.EscapeDataString(kvp.Value);
                return $"{encodedKey}={encodedValue}";
            });


            return mergedList.ToText("&" + (splitToLines ? CommonAPI.NEWLINE : ""), false);
        }


        /// <summary>
        /// Returns a flat map from path to string for one object; a later write to the same key
        /// overwrites the earlier one, and empty objects or arrays add no entries. Example:
        /// {"a":{"b":1},"c":[1,{"d":true}]} yields a.b=1, c[0]=1 and c[1].d=true.
        /// </summary>
        private static Dictionary<string, string> FlattenJObject(JObject jObject, JsonSerializerSettings settings, string prefix, Type originalType = null)
        {
            var dict = new Dictionary<string, string>();

            foreach (var prop in jObject.Properties())
            {
                string fullName = string.IsNullOrEmpty(prefix)
                    ? prop.Name
                    : $"{prefix}.{prop.Name}";
                // originalType is only passed for the root object, so nested calls get null and
                // their properties are never kept as JSON; the CLR property is matched by JSON
                // name ignoring case, so camel-cased names still match but a renamed property is
                // not found.
                bool shouldSerializeAsJson = ShouldSerializeAsJson(originalType, prop.Name);

                switch (prop.Value.Type)
                {
                    case JTokenType.Object:
                        // If the property is an object, we'll flatten it recursively
                        if (shouldSerializeAsJson)
                        {
                            dict[fullName] = SerializeValueAsJson(prop.Value, settings);
                        }
                        else
                        {
                            var innerDict = FlattenJObject((JObject)prop.Value, settings, fullName);
                            foreach (var kvp in innerDict)
                                dict[kvp.Key] = kvp.Value;
                        }
                        break;

                    case JTokenType.Array:
                        // If the property is an array, we'll flatten it by index
                        if (shouldSerializeAsJson)
                        {
                            dict[fullName] = SerializeValueAsJson(prop.Value, settings);
                        }
                        else
                        {
                            var array = (JArray)prop.Value;
                            for (int i = 0; i < array.Count; i++)
                            {
                                if (array[i].Type == JTokenType.Object)
                                {
                                    var innerDict = FlattenJObject((JObject)array[i], settings, $"{fullName}[{i}]");
                                    foreach (var kvp in innerDict)
                                        dict[kvp.Key] = kvp.Value;
                                }
                                else
                                    dict[$"{fullName}[{i}]"] = SerializeValue(array[i], settings);
                            }
                        }
                        break;

                    case JTokenType.Null:
                        // If the property is null we skip it when null values are ignored
                        if (settings?.NullValueHandling != NullValueHandling.Ignore)
                            dict[fullName] = string.Empty;
                        break;

                    default:
                        // For any other property, we only serialize as necessary
                        // This automatically respects things like DateTime formats
                        dict[fullName] = SerializeValue(prop.Value, settings);
                        break;
                }
            }
            return dict;
        }
        private static bool ShouldSerializeAsJson(Type type, string propertyName)
        {
            if (type == null) return false;
            var propertyInfo = type.GetProperty(propertyName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
            if (propertyInfo == null) return false;

            var hasAttribute = propertyInfo.GetCustomAttribute<QueryStringJsonSerializeAttribute>() != null;
            return hasAttribute;
        }

        /// <summary>
        /// Writes the token as compact JSON through a serializer built from the settings, keeping
        /// the quotes on strings.
        /// </summary>
        private static string SerializeValueAsJson(JToken token, JsonSerializerSettings settings)
        {
            using (StringWriter sw = new StringWriter())
            using (JsonTextWriter writer = new JsonTextWriter(sw))
            {
                JsonSerializer serializer = JsonSerializer.Create(settings);
                serializer.Serialize(writer, token);
                return sw.ToString();
            }
        }

        private static string SerializeValue(JToken token, JsonSerializerSettings settings)
        {
            using (StringWriter sw = new StringWriter())
            using (JsonTextWriter writer = new JsonTextWriter(sw))
            {
                JsonSerializer serializer = JsonSerializer.Create(settings);
                serializer.Serialize(writer, token);
                string serialized = sw.ToString();

                // Remove quotes from the serialized value if it's a string
                if (token.Type == JTokenType.String && serialized.StartsWith("\"") && serialized.EndsWith("\""))
                {
                    serialized = serialized.Substring(1, serialized.Length - 2);
                    serialized = Regex.Unescape(serialized);
                }

                return serialized;
            }
        }
    }
}
