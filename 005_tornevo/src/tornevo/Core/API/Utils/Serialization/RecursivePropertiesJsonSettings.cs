using tornevo.Core.ORM.Model;
using tornevo.Core.ORM;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System.Net.Sockets;
using Formatting = Newtonsoft.Json.Formatting;

namespace tornevo.Core.API.Utils.Reflection
{
    ///<summary>
    ///Creates Json serializing settings.
    ///</summary>
    public static class RecursivePropertiesJsonSettings
    {
        /// <summary>
        /// Indented camelCase output that writes nulls and defaults and logs errors to the console
        /// instead of throwing.
        /// </summary>
        public static JsonSerializerSettings  GetSettings()
        {
            return new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                NullValueHandling = NullValueHandling.Include,
                DefaultValueHandling = DefaultValueHandling.Include,
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                Converters = new List<JsonConverter>() { new StringEnumConverter() },
                MissingMemberHandling = MissingMemberHandling.Ignore,
                TypeNameHandling = TypeNameHandling.None,
                Error =(sender, args) =>
                {
                    // Log the error to the console
                    Console.WriteLine($"JSON Serialization Error: {args.ErrorContext.Error.Message}");

                    // Mark as handled to continue serialization
                    args.ErrorContext.Handled = true;
                }
            };
        }
        
        // Compact version without custom resolver or converters
        public static JsonSerializerSettings GetCompactSettings()
        {
            // Uses the default resolver and converters, so enums come out as numbers, and nulls
            // and defaults are left out.
            return new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,  // Leave out nulls
                DefaultValueHandling = DefaultValueHandling.Ignore,  // Leave out defaults
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                TypeNameHandling = TypeNameHandling.None
            };
        }
        
        // Serializer settings that preserve exact original naming conventions
        public static JsonSerializerSettings GetOriginalNamingSettings()
        {
            // Keeps every other option from GetSettings, including error swallowing; only the
            // naming changes.
            var settings = GetSettings();
            // Replace the camelCase contract resolver with a standard one that preserves C# naming
            settings.ContractResolver = new DefaultContractResolver();
            return settings;
        }
    }

}
