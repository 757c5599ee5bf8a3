using System;
using System.Text.Json;

namespace tornevo.Core.API.Utils.Serialization
{
    /// <summary>
    /// System.Text.Json converter for a string that holds JSON text (such as a request's content):
    /// JSON text is written as it is, inside the output, and any other text as a JSON string.
    /// Reading gives back the JSON text of the value.
    /// </summary>
    public class RawStringConverter : System.Text.Json.Serialization.JsonConverter<string>
    {
        public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            using (var doc = JsonDocument.ParseValue(ref reader))
                return doc.RootElement.ValueKind == JsonValueKind.String ? doc.RootElement.GetString() : doc.RootElement.GetRawText();
        }

        public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
        {
            if (value != null && IsJson(value))
                writer.WriteRawValue(value);
            else
                writer.WriteStringValue(value);
        }

        private static bool IsJson(string text)
        {
            try
            {
                using (JsonDocument.Parse(text))
                    return true;
            }
            catch (System.Text.Json.JsonException)
            {
                return false;
            }
        }
    }
}
