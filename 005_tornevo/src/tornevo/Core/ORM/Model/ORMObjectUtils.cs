/*
 * Collects a model type's layout properties with their attributes and then splits them into a
 * ModelAttributes map and a CommonAttribute map, both keyed by property. The generic
 * PrepareModelPropertyLists runs GetPropertiesWithAttributes and then the non-generic overload.
 * PropAttr pairs a property with its first CommonAttribute.
 */
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM.Model.Attributes;
using System.Reflection;

namespace tornevo.Core.ORM.Model
{
    public static class ORMObjectUtils
    {
        public static Dictionary<PropertyInfo, IGroupAttributeA[]> GetPropertiesWithAttributes<T>(T OrmObject, bool inherit, string? entity, FieldTypesEnum fieldstype)
            where T : ORMObject, new()
        {
            // The type comes from T, not from OrmObject's runtime type, so a derived instance
            // passed as its base type yields the base type's properties. When inherit is false,
            // only properties for which ReflectionUtils.IsDefinedIn holds for T are kept. Each
            // value holds ModelAttr and then CommonAttr, and ToDictionary throws if a property
            // repeats.
            Type OrmObjectType = typeof(T);
            var allfields = ORMObject.GetFieldsForLayoutItems(OrmObjectType, entity, fieldstype)
                .Where(p => inherit || ReflectionUtils.IsDefinedIn(p, OrmObjectType))
                .ToDictionary(p => p, p =>
                {
                    var attrs = ORMObject.ModelAttributes[OrmObjectType][p];
                    return new IGroupAttributeA[] { attrs.ModelAttr, attrs.CommonAttr };
                });

            return allfields;
        }

        public static (Dictionary<PropertyInfo, ModelAttributes?> modelpropertyattributes, Dictionary<PropertyInfo, CommonAttribute?> commonpropertyattributes) PrepareModelPropertyLists(
            Dictionary<PropertyInfo, IGroupAttributeA[]> allfields)
        {
            // OfType skips null entries. For example, { ModelAttr, null } gives that ModelAttr
            // here and null in the common map, and a null array gives null in both. Both maps keep
            // every key of allfields.
            Dictionary<PropertyInfo, ModelAttributes?> modelpropertyattributes = allfields
                .SelectToList(x => new KeyValuePair<PropertyInfo, ModelAttributes?>(x.Key, x.Value?.OfType<ModelAttributes>().FirstOrDefault()))
                .ToDictionary(x => x.Key, x => x.Value);

            Dictionary<PropertyInfo, CommonAttribute?> commonpropertyattributes = allfields
                .ToDictionary(
                    x => x.Key,
                    x => x.Value?.OfType<CommonAttribute>().FirstOrDefault());

            return (modelpropertyattributes, commonpropertyattributes);
        }

        public static (Dictionary<PropertyInfo, ModelAttributes?> modelpropertyattributes, Dictionary<PropertyInfo, CommonAttribute?> commonpropertyattributes) PrepareModelPropertyLists<T>(
            T ormobject, bool inherit, string? entity, FieldTypesEnum fieldstype = FieldTypesEnum.NormalOnly)
            where T : ORMObject, new()
        {
            var allfields = GetPropertiesWithAttributes(ormobject, inherit, entity, fieldstype);

            return PrepareModelPropertyLists(allfields);
        }
    }

    public record PropAttr(PropertyInfo PropInfo, CommonAttribute? CommonAttr)
    {
       /// <summary>
       /// Takes the first CommonAttribute found in allattrs, or null when there is none.
       /// </summary>
       public PropAttr(PropertyInfo propInfo, IEnumerable<IGroupAttributeA> allattrs)
            : this(propInfo, allattrs.OfType<CommonAttribute>().FirstOrDefault())
        {
        }
    }
}
