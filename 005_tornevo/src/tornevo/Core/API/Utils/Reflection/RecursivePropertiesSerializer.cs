/*
 * Converts an object's properties to JSON text. ToRecursiveJson collects them recursively into a
 * name-to-value dictionary through ReflectionUtils, then passes it to ToJson, which serializes it
 * with Newtonsoft.Json using settings from RecursivePropertiesJsonSettings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Reflection;

namespace tornevo.Core.API.Utils.Reflection
{
    public static class RecursivePropertiesSerializer
    {
        public static string ToJson(this Dictionary<string, object> propertiesDict, bool useCompactFormat = false)
        {
            // When useCompactFormat is true, compact settings are used; the default false uses the
            // standard settings.
            JsonSerializerSettings jsonSettings = useCompactFormat 
                ? RecursivePropertiesJsonSettings.GetCompactSettings() 
                : RecursivePropertiesJsonSettings.GetSettings();
            
            return JsonConvert.SerializeObject(propertiesDict, jsonSettings);
        }
        
        // Dearolmasa özel ayarlarla serialize eden metod
        public static string ToJson(this Dictionary<string, object> propertiesDict, JsonSerializerSettings customSettings)
        {
            return JsonConvert.SerializeObject(propertiesDict, customSettings);
        }
        
        public static string ToRecursiveJson<TVisit>(this object obj, bool ignoreDefaultValues = false, bool useCompactFormat = false) where TVisit : class
        {
            // Static is included with Public and Instance, so static properties are collected
            // along with instance ones.
            Dictionary<string, object> propDictionary = ReflectionUtils.GetAllPropertiesInfoRecursive<TVisit>(
                obj, 
                ignoredefaultvalues: ignoreDefaultValues,
                flags: BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static
            );
            return ToJson(propDictionary, useCompactFormat);
        }
    }
}
