/*
 * Declares two marker attributes with no members, each allowed once per property: one named for
 * serialization and one for deserialization.
 */
using System;

namespace tornevo.Core.API.Utils.Serialization
{
    [AttributeUsage(AttributeTargets.Property,AllowMultiple =false)]
    public class  JsonIgnoreSerializationAttribute:Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class JsonIgnoreDeserializationAttribute : Attribute
    {
    }

}
