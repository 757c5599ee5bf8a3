/*
 * Json.NET customizations driven by the ORM model attributes. ModelAttributesContractResolver
 * writes only members that carry a ModelAttributes attribute, renames them from the attribute's
 * Field and gives OmitQuotes properties StringAsNumberConverter, which writes numeric strings as
 * bare JSON numbers. PropertyAttributeResolver<TAttribute> keeps only properties marked with a
 * chosen attribute. SensitiveInfoContractResolver swaps the value of sensitive string properties
 * for a fixed mask when writing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Reflection;
using System.Linq;
using Newtonsoft.Json.Converters;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM;
using System.Net.Sockets;
using System.Globalization;

namespace tornevo.Core.API.Utils.Serialization
{
    ///<summary>
    ///Contract resolver that serializes only properties carrying model attributes and maps their field names.
    ///</summary>
    public class ModelAttributesContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var prop = base.CreateProperty(member, memberSerialization);

            //Ignores if attribute is not found.
            ModelAttributes attr;
            // Only the first ModelAttributes found is used; inherited attributes are included in
            // the search.
            attr = member.GetCustomAttributes(true).OfType<ModelAttributes>().FirstOrDefault();

            //Handles serialziation option.
            if (attr == null)
            { 
                // Members without the attribute still get a contract but are never written.
                prop.ShouldSerialize = _ => false;
            }
            else
            {
                if (attr is ModelPropertyAttribute modelPropertyAttribute)
                { 
                    // OmitQuotes is read only when the attribute is a ModelPropertyAttribute.
                    if(modelPropertyAttribute.SerializationOptions == SerializationOptions.OmitQuotes)
                        prop.Converter = new StringAsNumberConverter();
                }
                    
                ModelAttributes attr2;
                if ((attr2 = attr) != null)
                {
                    ModelAttributes modelAttribute = attr2;
                    // The JSON name is replaced only when FieldSource is the enum's zero value and
                    // Field is non-empty; otherwise the default name stays.
                    if ((int)modelAttribute.FieldSource == 0 && !string.IsNullOrEmpty(attr.Field))
                    { 
                        prop.PropertyName = attr.Field;
                    }
                }
            }

            return prop;
        }
    }

    ///<summary>
    ///Writes numeric strings as JSON numbers and reads numbers back as strings.
    ///</summary>
    public class StringAsNumberConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(string);

        public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
        {
            // Just handle both string and number tokens from input,
            // You can customize this part if required
            if (reader.TokenType == JsonToken.Float || reader.TokenType == JsonToken.Integer)
            {
                // An integer from the input comes back as its text, e.g. 42 becomes "42"; a string
                // token is returned as is and a null token as null.
                return reader.Value.ToString();
            }

            return reader.Value?.ToString();
        }

        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
        {
            var strValue = value as string;
            // Null and empty strings are both written as JSON null, not as an empty string.
            if (string.IsNullOrEmpty(strValue))
            {
                writer.WriteNull();
                return;
            }

            // Integer text such as "42" and decimal text such as "3.5" are written raw, without
            // quotes, while text that parses as neither, e.g. "abc", stays a quoted string.
            if (long.TryParse(strValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out _))
            {
                // integer string -> write as number
                writer.WriteRawValue(strValue);
            }
            else if (decimal.TryParse(strValue, NumberStyles.Number, CultureInfo.InvariantCulture, out _))
            {
                // float/decimal string -> write as number
                writer.WriteRawValue(strValue);
            }
            else
            {
                // fallback: write as normal string
                writer.WriteValue(strValue);
            }
        }
    }

    public class PropertyAttributeResolver<TAttribute> : DefaultContractResolver where TAttribute : System.Attribute
    {
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            var props = base.CreateProperties(type, memberSerialization);

            // Each JSON property is matched back to a CLR property by its JSON name, ignoring
            // case; a property that can't be found that way, or that lacks TAttribute, is dropped
            // from the contract.
            var filteredProps = props.Where(p =>
                type.GetProperty(p.PropertyName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase)?.GetCustomAttribute<TAttribute>() != null
            ).ToList();

            return filteredProps;
        }
    }

    public class SensitiveInfoContractResolver : DefaultContractResolver
    {
        private readonly string _replacementValue;

        /// <summary>
        /// The mask defaults to five asterisks.
        /// </summary>
        public SensitiveInfoContractResolver(string replacementValue = "*****")
        {
            _replacementValue = replacementValue;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);

            // Check if the property is marked as sensitive info in its model attribute
            var attribute = member.GetCustomAttribute<ModelAttributes>();

            // Only string properties are masked; a sensitive property of any other type is written
            // with its real value.
            if (attribute != null && attribute.SensitiveInfo && property.PropertyType == typeof(string))
            {
                // Replace the value with a constant
                property.ValueProvider = new ConstantValueProvider(_replacementValue);
            }

            return property;
        }

        /// <summary>
        /// Returns the same object for every instance, so the real getter is never called for a
        /// masked property.
        /// </summary>
        private class ConstantValueProvider : IValueProvider
        {
            private readonly object _constantValue;

            public ConstantValueProvider(object constantValue)
            {
                _constantValue = constantValue;
            }

            public object GetValue(object target)
            {
                return _constantValue;
            }

            /// <summary>
            /// Writes are ignored, so deserializing with this resolver leaves masked properties at
            /// their existing values.
            /// </summary>
            public void SetValue(object target, object value)
            {
                // No operation - this is read-only for serialization
            }
        }
    }
}
