/*
 * Builds and caches, per type, a name-keyed map of the properties that carry the model's group
 * attributes, each wrapped with its attribute data. Instance callers go through GetPropertiesInfo,
 * which normalises nullable value types and consults a process-wide cache. AnyGetPropertiesInfo
 * does the uncached reflection work and is also public for direct use.
 */
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace tornevo.Core.API
{
    public abstract class CommonBase
    {
        #region Prerequisites
        // Use thread-safe cache
        private static readonly ConcurrentDictionary<Type, Dictionary<string, AllAttrsMany>> _staticPropertiesCache
            = new ConcurrentDictionary<Type, Dictionary<string, AllAttrsMany>>();

        public Dictionary<string, AllAttrsMany> GetPropertiesInfo(object _object = null)
        {
            // A null argument describes the object this method is called on.
            return GetPropertiesInfo((_object ?? this).GetType());
        }

        private static Dictionary<string, AllAttrsMany> GetPropertiesInfo(Type objType)
        {
            // For example, int? and int both reduce to int here and share one cache entry.
            var normalizedType = Nullable.GetUnderlyingType(objType) ?? objType;

            // Now caching works for typeof(INullable) and typeof(INullable?)
            return _staticPropertiesCache.GetOrAdd(normalizedType, type => AnyGetPropertiesInfo(normalizedType));
        }

        public static Dictionary<string, AllAttrsMany> AnyGetPropertiesInfo(Type objType)
        {
            // Only the properties that carry the model's attributes (description, API, fields).
            var _mi = ReflectionUtils.GetPropsWithAttr<IGroupAttributeA>(objType, only_with_attr: true);

            // Sorting by Order happens before the dictionary is built, so it only sets insertion
            // order; two properties with the same name would make ToDictionary throw.
            var _all = _mi.Select(x => new KeyValuePair<PropertyInfo, AllAttrsMany>(x.Key, new AllAttrsMany(x.Value, x.Key)))
                          .OrderBy(x => x.Value.Order)
                          .ToDictionary(x => x.Key.Name, x => x.Value);


            return _all;
        } 
        #endregion 
    }
}
