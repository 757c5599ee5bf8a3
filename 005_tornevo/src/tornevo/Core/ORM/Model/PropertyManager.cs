/*
 * Uses reflection to list a model type's public properties together with their ModelAttributes. It
 * drops properties whose attributes fail the version or required-attribute checks, and orders the
 * rest for use. GetOrderedProps runs ProcessTypeProperties against ORMObject's current version
 * with custom fields kept. The IsValidProperty checks also serve update paths, where forUpdate
 * excludes non-updatable properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace tornevo.Core.ORM.Model
{
    public class PropertyManager
    {
        private static BindingFlags CommonBindingFlags = BindingFlags.Instance | BindingFlags.Public;
        private static readonly string CUSTOMFIELD_PREFIX = "_custom";
        /// <summary>
        /// Passing inherit = false adds DeclaredOnly, so properties inherited from base classes are
        /// left out.
        /// </summary>
        public static BindingFlags GetPropertyFlags(bool inherit)
        {
            BindingFlags flags = CommonBindingFlags;
            if (!inherit) flags |= BindingFlags.DeclaredOnly;
            return flags;
        }
        public static (List<PropertyInfo>, Dictionary<PropertyInfo, AllAttrsMany>) GetOrderedProps(Type type, bool inherit = true)
        {
            var res = ProcessTypeProperties(type, ORMObject.GetCurrentVersion(), inherit, true);
            return res;
        }

        private static IEnumerable<ModelAttributes> GetModelAttributes(PropertyInfo prop, bool inherit)
        {
            return prop.GetCustomAttributes(inherit)?.OfType<ModelAttributes>() ?? Enumerable.Empty<ModelAttributes>();
        }
        private static (List<PropertyInfo> orderedprops, Dictionary<PropertyInfo, AllAttrsMany> attrs) ProcessTypeProperties(Type type, string currentVersion, bool inherit, bool customfields = false)
        {
            var allprops = type.GetProperties(GetPropertyFlags(inherit)).Where(x => customfields || !x.Name.StartsWith(CUSTOMFIELD_PREFIX));
            // When customfields is false, properties whose names start with "_custom" are removed.
            var propDict = AllAttrsMany.GetPropertyDictMany(type, false, inherit).Where(x => customfields || !x.Key.Name.StartsWith(CUSTOMFIELD_PREFIX)).ToDictionary(x => x.Key, x => x.Value);

            // OrderByDescending on a bool puts bound properties (true) before unbound ones, then
            // sorts by the first attribute's InvokingOrder. For example, bound A (order 2), bound
            // B (order 1) and unbound C (order 0) come out as B, A, C. The returned dictionary
            // still holds properties that the filter removed.
            var sortedProps = propDict
                .Where(pa => IsValidProperty(pa.Value.ModelAttrs, currentVersion, false))
                .OrderByDescending(pa => IsNotUnbound(pa.Value.ModelAttrs)).ThenBy(pa => pa.Value.ModelAttrs.First().InvokingOrder)
                .Select(pa => pa.Key)
                .ToList();

            return (sortedProps, propDict);
        }
        /// <summary>
        /// Keeps only the first ModelAttributes of each property, or null when it has none.
        /// </summary>
        public static Dictionary<PropertyInfo, AllAttrs> FromMany(Dictionary<PropertyInfo, AllAttrsMany> many)
        {
            return many.Select(x => x).ToDictionary(x => x.Key, x => new AllAttrs(x.Value.PropInfo, x.Value.ModelAttrs.FirstOrDefault(), x.Value.CommonAttr));
        }

        /// <summary>
        /// A property with no ModelAttributes is always invalid. Otherwise it needs a compatible
        /// version and a required attribute, and for updates it must have no non-updatable
        /// attribute.
        /// </summary>
        public static bool IsValidProperty(IEnumerable<ModelAttributes> attrs, string currentVersion, bool forUpdate)
        {
            ModelAttributes first = attrs.FirstOrDefault();
            if (first == null) return false;

            return IsVersionCompatible(attrs, currentVersion) && HasRequiredAttributes(first, attrs)
                && (!forUpdate || !NotForUpdate(first, attrs));
        }

        private static bool NotForUpdate(ModelAttributes first, IEnumerable<ModelAttributes> attrs)
        {
            if (NotForUpdate(first))
                return true;
            if (attrs.Count() > 1 && attrs.Any(x => NotForUpdate(x)))
                return true;
            return false;
        }
        /// <summary>
        /// A property counts as non-updatable when its Field is empty, it is flagged NonUpdatable,
        /// or it has an UnboundFunction.
        /// </summary>
        private static bool NotForUpdate(ModelAttributes x) => string.IsNullOrEmpty(x.Field) || x.NonUpdatable || x.UnboundFunction != null;

        private static bool IsVersionCompatible(IEnumerable<ModelAttributes> attrs, string currentVersion)
        {
            // A null SinceVersion counts as "0". Versions are compared as strings rather than
            // numbers, and one compatible attribute is enough.
            return attrs.Any(x => (x?.SinceVersion ?? "0").CompareTo(currentVersion) <= 0);
        }

        private static bool HasRequiredAttributes(ModelAttributes first, IEnumerable<ModelAttributes> attrs)
        {
            // At least one is required: a Field on the first attribute, any attribute with an
            // ApiProvider other than Not, or a RelTable or DisplayFormat on the first attribute.
            return first.Field != null || attrs.Any(x => x.ApiProvider != APIProviderEnum.Not) || first.RelTable != null || first.DisplayFormat != null;
        }
        private static bool IsNotUnbound(IEnumerable<ModelAttributes> attrs)
        {
            // A property is unbound only when its first attribute has a non-empty UnboundFunction.
            return string.IsNullOrEmpty(attrs.FirstOrDefault()?.UnboundFunction);
        }

    }
}
