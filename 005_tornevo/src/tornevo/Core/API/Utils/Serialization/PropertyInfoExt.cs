/*
 * Carries the metadata the serializer keeps for one reflected property: options, a
 * visibility-tagged description, the wire field name, the provider, the ordering, default values
 * and the type to cast to on read. It is a plain holder, and both constructors leave Description
 * and FieldName non-null so readers can use them without checks.
 */
using tornevo.Core.ORM;
using System;
using System.Reflection;

namespace tornevo.Core.API.Utils.Serialization
{
    public class PropertyInfoExt
    {
        public SerializationOptions Options { get; set; }
        public DescriptionWithVisibility Description { get; set; }
        public System.Reflection.PropertyInfo PropertyInfo { get; set; }
        public string FieldName { get; set; }
        public APIProviderEnum ApiProvider { get; set; }
        public int Order { get; set; }
        public object DefaultValue { get; set; }
        public Decimal? DefaultValueDecimal { get; set; }
        // SOLUTION This allow a valid XYZ into a field XYZ?xyz=a|b by casting while deserializing.
        public Type ExpectedPropertyType { get; set; }

        /// <summary>
        /// These defaults match the fallbacks of the full constructor: an empty User-visible
        /// description and an empty field name. PropertyInfo, DefaultValue and ExpectedPropertyType
        /// stay null.
        /// </summary>
        public PropertyInfoExt()
        {
            Options = SerializationOptions.None;
            Description = new DescriptionWithVisibility(string.Empty, MessageVisibility.User, null);
            FieldName = string.Empty;
            Order = 0;
        }

        public PropertyInfoExt(SerializationOptions options, DescriptionWithVisibility? description, PropertyInfo propertyInfo, string fieldName, APIProviderEnum apiProvider, int order, object defaultValue, Decimal? defaultValueDecimal, Type expectedPropertyType)
        {
            Options = options;
            // A null description, or a null field name two lines below, falls back to the same
            // defaults as the parameterless constructor.
            Description = description ?? new DescriptionWithVisibility(string.Empty, MessageVisibility.User, null);
            PropertyInfo = propertyInfo;
            FieldName = fieldName ?? string.Empty;
            ApiProvider = apiProvider;
            Order = order;
            DefaultValue = defaultValue;
            DefaultValueDecimal = defaultValueDecimal;
            ExpectedPropertyType = expectedPropertyType;

        }


    }
}
