/*
 * Json.NET contract resolver that leaves out empty enumerable properties and fields when an object
 * is serialized. CreateProperty builds the default property and passes it through the static
 * ShouldSerialize, which can also attach the same rule to properties built elsewhere.
 */
using System.Collections;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using tornevo.Core.API.Utils.Reflection;

namespace tornevo.Core.API
{
    public class IgnoreEmptyEnumerableResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);

            return ShouldSerialize(property, member, memberSerialization);
        }

        #region Static Methods

        public static JsonProperty ShouldSerialize(JsonProperty property, MemberInfo member, MemberSerialization memberSerialization)
        {
            // Only property types accepted by ReflectionUtils.IsEmptyEnumerable get the predicate,
            // and all other properties keep their default behaviour.
            if (ReflectionUtils.IsEmptyEnumerable(property.PropertyType))
            {
                property.ShouldSerialize = instance =>
                {
                    if (instance == null) return false;
                    IEnumerable value = null;
                    switch (member.MemberType)
                    {
                        case MemberTypes.Property:
                            value = instance.GetType().GetProperty(member.Name)?.GetValue(instance, null) as IEnumerable;
                            break;
                        case MemberTypes.Field:
                            value = instance.GetType().GetField(member.Name).GetValue(instance) as IEnumerable;
                            break;
                    }
                    // Null values, and members that are neither a property nor a field, are still
                    // written. An enumerable is skipped only when its first MoveNext finds no
                    // element.
                    return value == null || value.GetEnumerator().MoveNext();
                };
            }

            return property;
        }

        #endregion

    }
}
