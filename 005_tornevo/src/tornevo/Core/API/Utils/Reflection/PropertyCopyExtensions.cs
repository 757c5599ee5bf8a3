/*
 * Copies property values between two objects by reflection, matching public instance properties by
 * name and ignoring case. GetPropertyMappings builds the pairs of readable source and writable
 * target properties with compatible declared types. It builds them once for each source type,
 * target type and base-property flag, and caches the array in a concurrent dictionary. The copy
 * methods walk that array, skip excluded names, read each source value and write it only when the
 * value still fits the target property. A failure on one property goes to the optional error
 * callback and the loop moves on, so a copy can finish partly done.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace tornevo.Core.API.Utils.Reflection
{
    public static class PropertyCopyExtensions
    {
        // Cache for property information to avoid repeated reflection
        private static readonly ConcurrentDictionary<PropertyMappingKey, PropertyMapping[]> _mappingCache = new();

        /// <summary>
        /// Copies declared properties from source to target, ignoring base class properties.
        /// </summary>
        public static TTarget CopyPropertiesFrom<TTarget, TSource>(
            this TTarget target,
            TSource source,
            bool includeBaseProperties = true,
            string[] excludeProperties = null,
            Action<string, Exception> onError = null)
            where TTarget : class
            where TSource : class
        {
            // Both objects must be non-null; a null exclude list just copies every mapped
            // property.
            if (target == null) throw new ArgumentNullException(nameof(target));
            if (source == null) throw new ArgumentNullException(nameof(source));

            var propertyMappings = GetPropertyMappings<TTarget, TSource>(includeBaseProperties);
            // Exclusions match target names ignoring case, e.g. "id" skips a property named Id;
            // duplicate names in the array do no harm.
            var excludes = excludeProperties?.ToHashSet(StringComparer.OrdinalIgnoreCase)
                          ?? new HashSet<string>();

            foreach (var mapping in propertyMappings)
            {
                if (excludes.Contains(mapping.TargetProperty.Name))
                    continue;

                // Exceptions from a getter or setter are caught per property; with no onError
                // callback they are dropped.
                try
                {
                    CopyPropertyValue(mapping, source, target);
                }
                catch (Exception ex)
                {
                    onError?.Invoke(mapping.TargetProperty.Name, ex);
                }
            }

            // Returns the same target instance, so calls can be chained.
            return target;
        }

        /// <summary>
        /// Copies declared properties from source to a new instance of target type.
        /// </summary>
        public static TTarget CopyPropertiesTo<TTarget, TSource>(
            this TSource source,
            bool includeBaseProperties = true,
            string[] excludeProperties = null,
            Action<string, Exception> onError = null)
            where TTarget : class, new()
            where TSource : class
        {
            if (source == null) throw new ArgumentNullException(nameof(source));

            // The new() constraint gives TTarget a public parameterless constructor; the fresh
            // object then goes through the same mapping path as CopyPropertiesFrom.
            var target = new TTarget();
            return target.CopyPropertiesFrom(source, includeBaseProperties, excludeProperties, onError);
        }

        /// <summary>
        /// Copies properties with advanced options including property filtering and value transformation.
        /// </summary>
        public static TTarget CopyPropertiesFrom<TTarget, TSource>(
            this TTarget target,
            TSource source,
            PropertyCopyOptions options)
            where TTarget : class
            where TSource : class
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (options == null) throw new ArgumentNullException(nameof(options));

            var propertyMappings = GetPropertyMappings<TTarget, TSource>(options.IncludeBaseProperties);
            var excludes = options.ExcludeProperties?.ToHashSet(StringComparer.OrdinalIgnoreCase)
                          ?? new HashSet<string>();

            foreach (var mapping in propertyMappings)
            {
                if (excludes.Contains(mapping.TargetProperty.Name))
                    continue;

                // The filter receives the target PropertyInfo, and a false result skips the
                // property; it runs after the exclude list.
                if (options.PropertyFilter != null && !options.PropertyFilter(mapping.TargetProperty))
                    continue;

                try
                {
                    var value = mapping.SourceProperty.GetValue(source);

                    if (options.ValueTransform != null)
                    {
                        // The transformed value, not the source value, is checked and written, so
                        // returning null for an int target makes the property be skipped rather
                        // than set.
                        value = options.ValueTransform(mapping.TargetProperty, value);
                    }

                    if (CanSetValue(mapping.TargetProperty, value))
                    {
                        mapping.TargetProperty.SetValue(target, value);
                    }
                }
                catch (Exception ex)
                {
                    options.OnError?.Invoke(mapping.TargetProperty.Name, ex);
                }
            }

            return target;
        }

        /// <summary>
        /// Gets a list of compatible property names that can be copied between types.
        /// </summary>
        public static string[] GetCopyableProperties<TTarget, TSource>(bool includeBaseProperties = true)
        {
            // Lists the target names the mapping would copy before any exclusion, filter or
            // runtime value check, so a listed property can still be skipped during a copy.
            var mappings = GetPropertyMappings<TTarget, TSource>(includeBaseProperties);
            return mappings.Select(m => m.TargetProperty.Name).ToArray();
        }

        private static PropertyMapping[] GetPropertyMappings<TTarget, TSource>(bool includeBaseProperties)
        {
            // The flag is part of the key, so declared-only and full mappings for the same pair of
            // types are cached separately.
            var key = new PropertyMappingKey(typeof(TSource), typeof(TTarget), includeBaseProperties);

            // GetOrAdd may run the builder more than once under contention, but only one array is
            // stored and then shared by all callers.
            return _mappingCache.GetOrAdd(key, _ => BuildPropertyMappings<TTarget, TSource>(includeBaseProperties));
        }

        private static PropertyMapping[] BuildPropertyMappings<TTarget, TSource>(bool includeBaseProperties)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;

            var bindingFlags = flags;
            // DeclaredOnly drops inherited properties, so with false a property defined on a base
            // class of either type is not copied.
            if (!includeBaseProperties)
                bindingFlags |= BindingFlags.DeclaredOnly;

            // Target properties are keyed by name ignoring case, so ToDictionary throws if two
            // writable properties differ only in case, e.g. Name and NAME.
            var targetProps = typeof(TTarget).GetProperties(bindingFlags)
                .Where(p => p.CanWrite)
                .ToDictionary(p => p.Name, p => p, StringComparer.OrdinalIgnoreCase);

            var sourceProps = typeof(TSource).GetProperties(bindingFlags)
                .Where(p => p.CanRead);

            // A source property maps only when a target of the same name exists and its declared
            // type fits, e.g. int to int? or a derived class to its base type; source order is
            // kept.
            return sourceProps
                .Where(sp => targetProps.ContainsKey(sp.Name))
                .Where(sp => AreTypesCompatible(sp.PropertyType, targetProps[sp.Name].PropertyType))
                .Select(sp => new PropertyMapping
                {
                    SourceProperty = sp,
                    TargetProperty = targetProps[sp.Name]
                })
                .ToArray();
        }

        private static void CopyPropertyValue(PropertyMapping mapping, object source, object target)
        {
            // A null read from a nullable source, e.g. an int? copied into an int target, fails
            // CanSetValue and leaves the target's value unchanged.
            var value = mapping.SourceProperty.GetValue(source);

            if (CanSetValue(mapping.TargetProperty, value))
            {
                mapping.TargetProperty.SetValue(target, value);
            }
        }

        private static bool CanSetValue(PropertyInfo targetProperty, object value)
        {
            if (value == null)
            {
                // Null may go only into reference types and Nullable<T>; for other value types the
                // property keeps its current value.
                return IsNullableType(targetProperty.PropertyType);
            }

            // A boxed nullable reports its underlying type, e.g. a set int? yields int, which the
            // underlying-type rule accepts for an int? target.
            return AreTypesCompatible(value.GetType(), targetProperty.PropertyType);
        }

        private static bool AreTypesCompatible(Type sourceType, Type targetType)
        {
            if (sourceType == targetType)
                return true;

            // Handle nullable types
            var sourceUnderlying = Nullable.GetUnderlyingType(sourceType) ?? sourceType;
            // Strips Nullable<T> on both sides, so int? to int and int to int? both pass here.
            var targetUnderlying = Nullable.GetUnderlyingType(targetType) ?? targetType;

            // Otherwise the target must accept the source by inheritance or interface, e.g. string
            // into object; numeric widening such as int to long is not accepted.
            if (sourceUnderlying == targetUnderlying)
                return true;

            // Check inheritance/interface compatibility
            return targetType.IsAssignableFrom(sourceType);
        }

        private static bool IsNullableType(this Type type)
        {
            // True for any reference type and for Nullable<T>, false for plain structs such as int
            // or DateTime.
            return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
        }

        // Configuration class for copy operations
        public class PropertyCopyOptions
        {
            public string[] ExcludeProperties { get; set; }
            /// <summary>
            /// Defaults to true, like the flag on the simpler overloads.
            /// </summary>
            public bool IncludeBaseProperties { get; set; } = true;
            public Func<PropertyInfo, bool> PropertyFilter { get; set; }
            /// <summary>
            /// Called with the target property and the value read from the source; its return value
            /// is what gets written.
            /// </summary>
            public Func<PropertyInfo, object, object> ValueTransform { get; set; }
            public Action<string, Exception> OnError { get; set; }
        }

        // Internal classes for caching
        private class PropertyMapping
        {
            public PropertyInfo SourceProperty { get; set; }
            public PropertyInfo TargetProperty { get; set; }
        }

        /// <summary>
        /// Value-equality key for the mapping cache: two keys match when source type, target type
        /// and flag are all equal, and GetHashCode combines the same three fields so equal keys
        /// hash alike.
        /// </summary>
        private class PropertyMappingKey : IEquatable<PropertyMappingKey>
        {
            public Type SourceType { get; }
            public Type TargetType { get; }
            public bool IncludeBaseProperties { get; }

            public PropertyMappingKey(Type sourceType, Type targetType, bool includeBaseProperties)
            {
                SourceType = sourceType;
                TargetType = targetType;
                IncludeBaseProperties = includeBaseProperties;
            }

            public bool Equals(PropertyMappingKey other)
            {
                if (other == null) return false;
                return SourceType == other.SourceType &&
                       TargetType == other.TargetType &&
                       IncludeBaseProperties == other.IncludeBaseProperties;
            }

            public override bool Equals(object obj) => Equals(obj as PropertyMappingKey);

            public override int GetHashCode()
            {
                return HashCode.Combine(SourceType, TargetType, IncludeBaseProperties);
            }
        }
    }
}
