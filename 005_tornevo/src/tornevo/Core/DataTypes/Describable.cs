/*
 * Builds a description of an object's own properties, either as a sentence or as JSON. Describe
 * takes each entry from GetPropertiesInfo, which pairs a property name with its PropertyInfo and
 * Common attribute, and hands it to DescribePhrase. DescribePhrase reads the value by reflection,
 * merges the global style with the attribute's style, and formats one phrase through FormatAsText
 * or FormatAsStructured. PostDescribePhrase can then rewrite or drop each phrase, and JoinPhrases
 * combines what is left. Localized words such as "and", "null" and "no data" come from the Common
 * attributes of CommonPhraseVerbs values through GetLocalizedText. DescribableBase sets the
 * default log strategy and sends log messages to Core.Log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API;
using DevExpress.Data;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model;
using tornevo.Core.API.Utils;
using System.Text.Json;
using System.Reflection;
using System.Globalization;
using JsonSerializer = System.Text.Json.JsonSerializer;


namespace tornevo.Core.DataTypes
{
    public abstract class DescribableBase : LoggableBase, IDescribable
    {
        protected DescribableBase()
        {
            // Every instance starts with LogDefault, which the one-argument Log overload passes
            // on.
            DefaultLogStrategy = LogStrategies.LogDefault;
        }

        public abstract string Describe(LangEnum lang = LangEnum.el, DescriptionStyles style = DescriptionStyles.Default,
            bool onlyWithValue = false);

        public virtual void Log(string message, LogStrategies? strategy = null)
        {
            // Nothing is written unless ShouldCreateLog returns true.
            if (ShouldCreateLog())
                Core.Log.WriteLine(message, true);
        }

        public virtual void Log(string message)
        {
            Log(message, DefaultLogStrategy);
        }
    }

    public class Describable : DescribableBase
    {
        private static Dictionary<CommonPhraseVerbs, (string, string)> _commonPhrases;
        private Dictionary<string, AllAttrsMany> _propertiesInfo = null;

        public Describable(){ }

        public override string Describe(LangEnum lang = LangEnum.el, DescriptionStyles style = DescriptionStyles.Default, bool onlyWithValue = false)
        {

            // The phrase for an entry is null when onlyWithValue skipped the property or when
            // PostDescribePhrase suppressed it, and the filter drops those entries before they are
            // joined.
            var _phrases = GetPropertiesInfo()
                .Select(x => (x.Key, PostDescribePhrase(x.Key, DescribePhrase(x.Value.PropInfo, x.Value.CommonAttr, style, onlyWithValue, lang), lang)))
                .WhereToArray(x => x.Item2 != null);

            return JoinPhrases(_phrases, style, lang);
        }

        protected virtual string JoinPhrases((string, string)[] phrases, DescriptionStyles style, LangEnum lang, bool useConnectorIfPair = true)
        {
            // If no property produced a phrase, text mode returns the localized NoData text and
            // every other mode returns an empty JSON object "{}".
            if (phrases == null || phrases.Length == 0)
                return style.HasFlag(DescriptionStyles.AsText) ?
                    this.GetLocalizedText(CommonPhraseVerbs.NoData, lang) : "{}";
            // Only the AsText flag selects sentence joining, so any style without it is treated as
            // structured JSON.
            if (style.HasFlag(DescriptionStyles.AsText))
            {
                return JoinPhrasesAsText(phrases, style, lang, useConnectorIfPair);
            }
            else
            {
                // JSON or structured format
                return JoinPhrasesAsStructured(phrases, style, lang);
            }
        }

        protected virtual string JoinPhrasesAsText((string, string)[] _phrases, DescriptionStyles style, LangEnum lang, bool useConnectorIfPair = true)
        {
            // The property names held in Item1 are discarded here, and only the phrase texts are
            // joined.
            var phrases = _phrases.Select(x => x.Item2).ToArray();
            if (phrases.Length == 1) return phrases[0];

            // The connector is the localized And text, which is null when that enum value has no
            // Common attribute.
            string connector = this.GetLocalizedText(CommonPhraseVerbs.And, lang);
            var sep = style.HasFlag(DescriptionStyles.CompactFormat) ? ", " : ", ";
            // When this is false, the final item is attached with the plain separator instead of
            // the localized word.
            if (!useConnectorIfPair) connector = sep;
            // For example, with the phrases "A=1", "B=2" and "C=3" and the connector "and", the
            // result is "A=1, B=2 and C=3". Two phrases are joined by the connector alone.
            if (phrases.Length == 2)
            {
                return $"{phrases[0]} {connector} {phrases[1]}";
            }
            else
            {
                var allButLast = string.Join(sep, phrases.Take(phrases.Length - 1));
                var last = phrases.Last();
                return $"{allButLast} {connector} {last}";
            }
        }

        private string JoinPhrasesAsStructured((string, string)[] _phrases, DescriptionStyles style, LangEnum lang)
        {
            var phrases = _phrases.Select(x => x.Item2).ToArray();
            try
            {
                // Each phrase is parsed back as JSON, so the objects from FormatAsStructured nest
                // as real objects rather than as escaped strings. Text that is not valid JSON is
                // wrapped as { text = phrase }.
                var jsonPhrases = phrases.Select(phrase =>
                {
                    try { return JsonSerializer.Deserialize<object>(phrase); }
                    catch { return new { text = phrase }; }
                }).ToArray();
            
                var options = new JsonSerializerOptions
                {
                    WriteIndented = !style.HasFlag(DescriptionStyles.CompactFormat),
                    PropertyNamingPolicy = JsonNamingPolicy.CamelCase
                };
            
                // The envelope includes a UTC timestamp, so two calls on the same object give
                // different output.
                var combined = new { 
                    language = lang.ToString(),
                    propertyDescriptions = jsonPhrases,
                    timestamp = DateTime.UtcNow,
                    descriptionStyle = style.ToString()
                };
                return JsonSerializer.Serialize(combined, options);
            }
            catch
            {
                // If building or serializing the envelope throws, the result falls back to a plain
                // JSON array of the phrase strings.
                return JsonSerializer.Serialize(phrases);
            }
        }

        /// <summary>
        /// Describes a property in the specified style/format
        /// </summary>
        private string DescribePhrase(PropertyInfo prop, CommonAttribute attr, DescriptionStyles globalStyle, bool onlyIfValue = true,
            LangEnum lang = LangEnum.el)
        {
            // The value is read from this instance by reflection, so an exception thrown by a
            // getter reaches the caller wrapped in a TargetInvocationException.
            var val = prop.GetValue(this);
            DescriptionStyles style = globalStyle;

            // Skip if we only want non-default values and this is a default
            if (onlyIfValue && IsNullOrDefault(val))
                return null;

            // The style from the property's Common attribute is merged through MergeWith, so a
            // property flag replaces a conflicting global flag and all other flags are kept.
            var propStyle = attr.DescriptionStyle;

            // Merge styles: merge global style with property style for flexible control
            style = DescriptionStylesMerger.MergeWith(globalStyle, propStyle);

            // Get property display name
            var propertyName = GetCommonDescription(prop.Name, attr, style, lang);
                

            // Get formatted value
            var formattedValue = val != null ?
                val.ToDefaultString() :
                null;
            
            // A null value is shown as the localized Null text, and so is a value whose
            // ToDefaultString returns null.
            formattedValue ??= this.GetLocalizedText(CommonPhraseVerbs.Null, lang);

            if (style.HasFlag(DescriptionStyles.AsText))
                return FormatAsText(propertyName, formattedValue, prop, style, lang);
            else // by default, {DescriptionStyles.AsJson}
                return FormatAsStructured(propertyName, formattedValue, prop, val,
                    style, lang);
        }

        /// <summary>
        /// Formats a property description as plain text
        /// </summary>
        private string FormatAsText(string propertyName, string formattedValue, PropertyInfo prop, 
            DescriptionStyles style, LangEnum lang)
        {
            string result = null;
            string compose_is = null;

            string compose_type_total = null;
            
            // Common format: "PropertyName: Value" or "PropertyName": Value
            if (style.HasFlag(DescriptionStyles.SkipPropertyNames))
                propertyName = string.Empty;

            // QuoteNames wraps the value in single quotes here, while GetCommonDescription has
            // already wrapped the name in double quotes.
            if (style.HasFlag(DescriptionStyles.QuoteNames))
                formattedValue = formattedValue.Enclose(In.SingleQ);
              
            // Add type information if requested
            if (style.HasFlag(DescriptionStyles.VerboseValues))
            {
                // In verbose mode the localized "is" verb appears only when the name is shown. The
                // type suffix also needs IncludeTypes, so IncludeTypes has no effect on text
                // output unless VerboseValues is set.
                if (!style.HasFlag(DescriptionStyles.SkipPropertyNames))
                    compose_is = this.GetLocalizedText(CommonPhraseVerbs.Is, lang);
                if (style.HasFlag(DescriptionStyles.IncludeTypes))
                    compose_type_total = $"({this.GetLocalizedText(CommonPhraseVerbs.Type, lang)}: {prop.PropertyType.Name})";
            }
            else
            {
                // A property Price with value 10 gives "Price = 10" by default and "Price : 10" in
                // compact form.
                if (style.HasFlag(DescriptionStyles.CompactFormat))
                    compose_is = ":";
                else
                    compose_is = "="; // mathematical sign for is 
            }

            // With removeempty set, a blank name and a missing verb or type suffix are left out,
            // so no doubled spaces remain.
            result = new[]{propertyName, compose_is, formattedValue, compose_type_total}.ToText(" ", removeempty: true).Trim();

            return result;
        }

        /// <summary>
        /// Formats a property description as structured JSON
        /// </summary>
        private string FormatAsStructured(string propertyName, 
            string formattedValue, PropertyInfo prop, object rawValue,
            DescriptionStyles style, LangEnum lang)
        {
            // value holds the raw object, so the serializer writes its native JSON form next to
            // the text form. WhenWritingNull leaves out type unless IncludeTypes is set, and it
            // also leaves out a null value.
            var item = new
            {
                name = prop.Name,
                description = propertyName,
                value = rawValue,
                formattedValue = formattedValue,
                type = style.HasFlag(DescriptionStyles.IncludeTypes) ? GetTypeInformation(prop.PropertyType) : null,
                isNull = rawValue == null,
                isDefault = IsNullOrDefault(rawValue)
            };

            // Serialize with appropriate formatting
            var options = new JsonSerializerOptions
            {
                WriteIndented = !style.HasFlag(DescriptionStyles.CompactFormat),
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
            };
            return JsonSerializer.Serialize(item, options);
        }

        /// <summary>
        /// Static method to generate common phrase descriptions
        /// </summary>
        public static string GetCommonDescription(string propName, 
            CommonAttribute attr, DescriptionStyles style, LangEnum lang)
        {
            string result;
            // Determine base property name
            if (style.HasFlag(DescriptionStyles.UsePropertyNames) && !style.HasFlag(DescriptionStyles.UseDescription))
            {
                result = propName;
            }
            else if (attr != null)
            {
                // Greek prefers the short description and other languages prefer the full one.
                // Each falls back to the other description and then to the property name.
                result = lang == LangEnum.el
                    ? (attr.ShortDescription ?? attr.Description ?? propName)
                    : (attr.Description ?? attr.ShortDescription ?? propName);
            }
            else
            {
                result = propName;
            }
    
            // Apply formatting options to the final result
            if (style.HasFlag(DescriptionStyles.QuoteNames))
            {
                // The name is quoted before the parenthesized suffix is added, so the suffix stays
                // outside the quotes.
                result = "\"" + result + "\"";
            }
    
            // IncludePropertyName adds property name in parentheses
            if (style.HasFlag(DescriptionStyles.IncludePropertyName) && !style.HasFlag(DescriptionStyles.UsePropertyNames))
            { // if main is put property name,
              // do not put again. For example in Validation
                result = result + " (" + propName + ")";
            }

            // For example, Description "Customer" on property CustId with QuoteNames and
            // IncludePropertyName gives "Customer" in double quotes followed by (CustId).
            return result;
        }
        
        /// <summary>
        /// Gets type information for a property
        /// </summary>
        private object GetTypeInformation(Type type)
        {
            // isNullable is true only for Nullable<T> property types, not for reference types.
            return new
            {
                name = type.Name,
                fullName = type.FullName,
                isEnum = type.IsEnum,
                isNullable = IsNullableType(type),
                assembly = type.Assembly.GetName().Name
            };
        }

        /// <summary>
        /// Gets culture info based on language enum
        /// </summary>
        private CultureInfo GetCultureInfo(LangEnum lang)
        {
            // Greek maps to el-GR, and every other language maps to en-US.
            return lang == LangEnum.el ?
                new CultureInfo("el-GR") :
                new CultureInfo("en-US");
        }

        /// <summary>
        /// Determines if a value is null or its default value
        /// </summary>
        private bool IsNullOrDefault(object value)
        {
            if (value == null)
                return true;

            var type = value.GetType();

            // For value types, compare with default
            if (type.IsValueType)
            {
                // A value type is compared with its default from Activator.CreateInstance, so 0,
                // false and an all-default struct count as default. A boxed nullable that has a
                // value arrives as its underlying type, so a nullable int holding 0 also counts as
                // default.
                return value.Equals(Activator.CreateInstance(type));
            }

            // A non-null reference is never treated as default, so an empty string still counts as
            // having a value.
            return false;
        }

        /// <summary>
        /// Determines if a type is nullable
        /// </summary>
        private bool IsNullableType(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        /// <summary>
        /// Subclasses can override this to rewrite a property's phrase, or return null to drop it.
        /// The base version returns the text unchanged.
        /// </summary>
        protected virtual string PostDescribePhrase(string propName, string text, LangEnum lang = LangEnum.el) => text;

        /// <summary>
        /// The text of an enum value's Common attribute in the language: Greek reads the short
        /// description, English the description; null when the value has no Common attribute.
        /// </summary>
        protected string GetLocalizedText(Enum value, LangEnum lang)
        {
            var attr = value.GetEnumAttr<CommonAttribute>();
            if (attr == null) return null;
            return lang == LangEnum.el ? (attr.ShortDescription ?? attr.Description) : attr.Description;
        }

    }

}
