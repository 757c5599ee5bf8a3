/*
 * Two contract resolvers let a property be skipped in one direction only: each keeps what the
 * default resolver builds and, for a member with its marker attribute, turns off writing out or
 * reading in.
 */
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace tornevo.Core.API.Utils.Serialization
{
    /// <summary>
    /// Leaves out of the output the properties marked [JsonIgnoreSerialization].
    /// </summary>
    public class JsonIgnoreSerializationResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            // ShouldSerialize returning false drops the property from the output whatever its
            // value.
            if (member.GetCustomAttribute<JsonIgnoreSerializationAttribute>() != null)
                property.ShouldSerialize = _ => false;
            return property;
        }
    }

    /// <summary>
    /// Does not read from the input the properties marked [JsonIgnoreDeserialization].
    /// </summary>
    public class JsonIgnoreDeserializationResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            // Writable false leaves the member unset even when the input holds it.
            if (member.GetCustomAttribute<JsonIgnoreDeserializationAttribute>() != null)
                property.Writable = false;
            return property;
        }
    }
}
