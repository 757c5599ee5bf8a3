using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;
using System.Linq.Expressions;
using System.Runtime.Serialization.Json;
using System.Text.Json;

namespace tornevo.Core.API.Utils.Serialization
{
    /// <summary>
    /// Holds the options that decide which resolvers and rules GetSettingsInner builds into a
    /// serializer; Attribute, FieldSource, Visibility and CustomRequiredHandling can still change
    /// after construction.
    /// </summary>
    public class JsonResolverSettings
    {
        /// <summary>
        /// Allows null values.
        /// </summary>
        public bool AllowNulls { get; }

        ///<summary>
        ///Include codes or not.
        ///</summary>
        public bool IncludeCodes { get; }

        ///<summary>
        ///Include readonly properties.
        ///</summary>
        public bool IncludeReadonly { get; }

        ///<summary>
        ///Ignore API Contract resolver.
        ///</summary>
        public bool IgnoreApiResolver { get; }

        ///<summary>
        ///Format setting for DateTime values..
        ///</summary>
        public string DateFormatString { get; }

        ///<summary>
        ///Keep nulls when serializing.
        ///</summary>
        public bool? KeepNullsWhenSerializing { get; }

        /// <summary>
        /// Include APIProviderFlag types in serialize/deserialize supporing flags and optionally properties.
        /// </summary>
        public APIProviderEnum[] AcceptAdditionalFlags { get; }

        /// <summary>
        /// Include objects not made ready for the API (a provider's or device's reply or request, whose properties carry
        /// no API attribute) whole, with all their properties.
        /// </summary>
        public bool IncludeNotApiReadyObjects { get; }

        ///<summary>
        ///Attribute to look on for Data Source. 
        ///</summary>
        public Type Attribute { get; set; }

        /// <summary>
        /// Enum: Which source resource the property come from in model. For instance EntityFramework or EntityDefinition. If you decide EntityFramework you might need to set Json property 'ContractResolver' to 'PropertyAttributeResolver{EntityFrameworkAttribute}'.
        /// </summary>
        public DecideFieldSource? FieldSource { get; set; }

        ///<summary>
        ///Message visibility..
        ///</summary>
        public MessageVisibility Visibility { get; set; }

        /// <summary>
        /// Despite the name, these are contract resolvers; SetupResolvers adds them first, ahead of
        /// masking and the API resolver.
        /// </summary>
        public IContractResolver[] JsonConverters { get; }

        ///<summary>
        ///Uses custom functions for checking if a property is required. Note: This is used in addition to 'ModelAttributes'.
        ///</summary>
        public Func< PropertyInfoExt, bool, Newtonsoft.Json.Required> CustomRequiredHandling { get; private set; }

        ///<summary>
        ///Constructor.
        ///</summary>
        public JsonResolverSettings(
            bool includeCodes = false,
            bool includeReadonly = false,
            bool ignoreApiResolver = false,
            string dateFormatString = "yyyy-MM-ddTHH:mm:ssZ",
            bool allowNulls = false,
            bool keepNullsWhenSerializing = false,
            APIProviderEnum[] acceptAdditionalFlags = null,
            IContractResolver[] jsonConverters = null,
            Type attribute = null,
            DecideFieldSource? fieldSource = null,
            MessageVisibility visibility = MessageVisibility.Internal,
            Func<PropertyInfoExt, bool, Newtonsoft.Json.Required> customRequiredHandling = null,
            bool includeNotApiReadyObjects = true
        )
        {
            AllowNulls = allowNulls;
            IncludeCodes = includeCodes;
            IncludeReadonly = includeReadonly;
            IgnoreApiResolver = ignoreApiResolver;
            DateFormatString = dateFormatString;
            // A bool parameter is stored here, so this nullable property always has a value, even
            // when false.
            KeepNullsWhenSerializing = keepNullsWhenSerializing;
            AcceptAdditionalFlags = acceptAdditionalFlags;
            JsonConverters = jsonConverters;
            Attribute = attribute;
            FieldSource = fieldSource;
            Visibility = visibility;
            CustomRequiredHandling = customRequiredHandling;
            IncludeNotApiReadyObjects = includeNotApiReadyObjects;
        }

        /// <summary>
        /// Creates a base set of JSON serializer settings with customized property handling.
        /// </summary>
        /// <param name="enableMaskForSensitive">Whether to mask sensitive data in secondary settings</param>
        /// <param name="resolverSettings">API resolver settings</param>
        /// <param name="preserveReferencesHandling">How to handle references in objects</param>
        /// <param name="nullValueHandling">How to handle null values in serialization</param>
        /// <param name="attribute">Attribute type for property resolution fallback</param>
        /// <param name="fieldSource">Where to look for property mapping information</param>
        /// <param name="visibility">Message visibility level for API documentation</param>
        /// <param name="customRequiredHandling">Custom function deciding whether a property is required</param>
        /// <returns>
        /// JsonSettings object containing:
        /// - Primary settings with standard configuration
        /// - Optional secondary settings with sensitive data masking (if enabled)
        /// </returns>
        public static JsonSettings GetSettingsBase(
            bool enableMaskForSensitive,
            JsonResolverSettings resolverSettings,
            PreserveReferencesHandling preserveReferencesHandling = PreserveReferencesHandling.None,
            NullValueHandling nullValueHandling = NullValueHandling.Ignore,
            Type attribute = null,
            DecideFieldSource? fieldSource = null
            , MessageVisibility? visibility = null
            ,Func<PropertyInfoExt, bool, Newtonsoft.Json.Required> customRequiredHandling = null)
        {

            // The primary settings never mask, and they receive the caller's overrides.
            var settings = GetSettingsInner(false, resolverSettings, preserveReferencesHandling, nullValueHandling, attribute, fieldSource, visibility, customRequiredHandling);
            JsonSerializerSettings settings2 = null;

            if (enableMaskForSensitive)
            {
                // The masked copy always uses default reference and null handling and Internal
                // visibility, whatever the caller passed for the primary settings.
                settings2 = GetSettingsInner(true, resolverSettings, PreserveReferencesHandling.None, NullValueHandling.Ignore,null,null, MessageVisibility.Internal);
            }

            // settings2 stays null when masking is off, so callers of the second settings must
            // handle null.
            return new JsonSettings(settings, settings2);
        }

        ///<summary>
        ///Creates Json serializing settings.
        ///</summary>
        /// <param name="enableMaskForSensitive">Whether we want sensitive data to be masked when we serialize.</param>
        /// <param name="resolverSettings">API resolver settings</param>
        /// <param name="preserveReferencesHandling">How to deal with refence responses</param>
        /// <param name="nullValueHandling">How do we wish to handle null values</param>
        /// <param name="attribute">Fallback Attribute to read on when deciding on field names and properties</param>
        /// <param name="fieldSource">The way we make decisions regarding how to deserialize</param>
        /// <param name="visibility">Used to define visibility in the API</param>
        /// <param name="customRequiredHandling">Custom function deciding whether a property is required</param>
        public static JsonSerializerSettings GetSettingsInner(
            bool enableMaskForSensitive,
            JsonResolverSettings resolverSettings,
            PreserveReferencesHandling preserveReferencesHandling = PreserveReferencesHandling.None,
            NullValueHandling nullValueHandling = NullValueHandling.Ignore, 
            Type attribute = null,
            DecideFieldSource? fieldSource = null
            , MessageVisibility? visibility = MessageVisibility.Internal
            , Func<PropertyInfoExt, bool, Newtonsoft.Json.Required> customRequiredHandling = null
            )
        {
            // A null argument gets a fresh default instance, so the overrides below never touch a
            // caller's object in that case.
            resolverSettings ??= new JsonResolverSettings();

            var result = new JsonSerializerSettings
            {
                PreserveReferencesHandling = preserveReferencesHandling,
                NullValueHandling = resolverSettings.KeepNullsWhenSerializing.HasValue ? NullValueHandling.Include : nullValueHandling,
                DateFormatString = resolverSettings.DateFormatString,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                DefaultValueHandling = DefaultValueHandling.Ignore
            };

            // These overrides write into the shared resolverSettings instance, so
            // GetSettingsBase's primary call changes the object that its masked call then reuses.
            if (attribute != null) resolverSettings.Attribute = attribute;
            if (fieldSource != null) resolverSettings.FieldSource = fieldSource;
            if (visibility != null) resolverSettings.Visibility = visibility.Value;
            if (customRequiredHandling != null) resolverSettings.CustomRequiredHandling = customRequiredHandling;

            SetupResolvers(result, enableMaskForSensitive, resolverSettings);

            return result;
        }

        private static void SetupResolvers(JsonSerializerSettings settings, bool enableMaskForSensitive, JsonResolverSettings resolverSettings)
        {
            // Starts empty; the order of the Add calls below sets the order in which the resolvers
            // are combined.
            var contractResolver = new CompositeContractResolver(Array.Empty<IContractResolver>());

            if (resolverSettings?.JsonConverters != null)
            { 
                foreach(var resolver in resolverSettings.JsonConverters)
                    contractResolver.Add(resolver);
            }
            
            if (enableMaskForSensitive)
            {
                contractResolver.Add(new SensitiveInfoContractResolver());
            }

            // resolverSettings is never null here because GetSettingsInner replaces null before
            // calling, but a direct caller passing null would fail on this line.
            if (!resolverSettings.IgnoreApiResolver)
            {
                contractResolver.Add(new APIContractResolver(resolverSettings.IncludeCodes, resolverSettings.IncludeReadonly, resolverSettings.AllowNulls, resolverSettings.KeepNullsWhenSerializing, resolverSettings.AcceptAdditionalFlags, true,
                    resolverSettings.Attribute, resolverSettings.FieldSource , resolverSettings.Visibility, resolverSettings.CustomRequiredHandling,
                    resolverSettings.IncludeNotApiReadyObjects));
            }

            settings.ContractResolver = contractResolver;

            // Enums are written as their names, not as numbers.
            settings.Converters.Add(new StringEnumConverter());
        }
    }
}
