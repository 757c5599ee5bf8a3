/*
 * Reads and writes enums through the text of a SerializeEnumAttribute on each member, falling back
 * to the member name. Writing finds the enum field named by the value and emits the attribute's
 * Description when the field has one. Reading scans the public fields for a Description that
 * matches exactly, and otherwise parses the raw text as a name or number.
 */
using Newtonsoft.Json;
using System;
using tornevo.Core.ORM.Model.Attributes;
using System.Reflection;

namespace tornevo.Core.API.Utils.Serialization
{
public class SerializeEnumConverter : JsonConverter
{
    public override bool CanConvert(Type objectType)
    {
        return objectType.IsEnum;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        var enumType = value.GetType();
        var member = enumType.GetField(value.ToString());
        var attr = member.GetCustomAttribute<SerializeEnumAttribute>();
        if (attr != null)
        {
            writer.WriteValue(attr.Description);
        }
        else
        {
            writer.WriteValue(value.ToString());
        }
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        var enumType = objectType;
        var enumValues = enumType.GetFields();
        foreach (var member in enumValues)
        {
            var attr = member.GetCustomAttribute<SerializeEnumAttribute>();
            // Description must match the token's text exactly, including case, and the first
            // matching field wins.
            if (attr != null && attr.Description == reader.Value.ToString())
            {
                return Enum.Parse(enumType, member.Name);
            }
        }

        return Enum.Parse(enumType, reader.Value.ToString());
    }
}
}
