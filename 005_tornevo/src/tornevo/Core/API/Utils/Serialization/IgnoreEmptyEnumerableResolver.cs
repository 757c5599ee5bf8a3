/*
 * Omits members from Json.NET output when their type passes the IsEmptyEnumerable check and their
 * current value is an enumerable with no elements. CreateProperty builds each property through the
 * default resolver and hands it to ShouldSerialize, which attaches a per-instance predicate. The
 * method is static, so it can also be applied to properties built somewhere else.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections;
using System.Reflection;
using tornevo.Core.API.Utils.Reflection;

namespace tornevo.Core.API.Utils.Serialization
{
    public class IgnoreEmptyEnumerableResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);


            return ShouldSerialize(property, member, memberSerialization);


        }

        public static JsonProperty ShouldSerialize(JsonProperty property, MemberInfo member, MemberSerialization memberSerialization)
        {
            // Only property types for which IsEmptyEnumerable returns true get a predicate; every
            // other property keeps the default behaviour.
            if (property.PropertyType.IsEmptyEnumerable())
            {

                // Runs for each instance being written: the member is looked up by name on the
                // instance's runtime type and read through reflection.
                property.ShouldSerialize = instance =>
                {
                    if (instance == null) return false;




                    IEnumerable value = null;
                    switch (member.MemberType)
                    {
                        case MemberTypes.Property:
                            value = instance.GetType().GetProperty(member.Name)?.GetValue(instance) as IEnumerable;
                            break;
                        case MemberTypes.Field:
                            value = instance.GetType().GetField(member.Name).GetValue(instance) as IEnumerable;
                            break;
                    }

                    // Writes the member when the value is null, when it is not an IEnumerable (the
                    // as cast then gives null), or when a fresh enumerator yields at least one
                    // item, so [] is omitted while [1] is written.
                    return value == null || value.GetEnumerator().MoveNext();
                };
            }

            return property;
        }
    }
}
