// Stand-in for Newtonsoft.Json.Schema (served only under the AGPL): the schema object model the
// program reads and edits, and the validating reader. Validation is handed on to NJsonSchema.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Newtonsoft.Json.Schema
{
    [Flags]
    public enum JSchemaType
    {
        None = 0,
        String = 1,
        Number = 2,
        Integer = 4,
        Boolean = 8,
        Object = 16,
        Array = 32,
        Null = 64,
    }

    public class JSchema
    {
        public JSchemaType? Type { get; set; }
        public string Description { get; set; }
        public string Format { get; set; }
        public string Pattern { get; set; }
        public double? Minimum { get; set; }
        public bool ExclusiveMinimum { get; set; }
        public JToken Default { get; set; }
        public IDictionary<string, JSchema> Properties { get; } = new Dictionary<string, JSchema>();
        public JSchema AdditionalProperties { get; set; }
        public IList<string> Required { get; } = new List<string>();
        public IList<JSchema> Items { get; } = new List<JSchema>();
        public IList<JToken> Enum { get; } = new List<JToken>();
        public IDictionary<string, JToken> ExtensionData { get; } = new Dictionary<string, JToken>();

        /// <summary>The schema as JSON Schema (draft 4 keywords); a schema met again on the way down is written as {}.</summary>
        public JObject ToJObject() => ToJObject(new HashSet<JSchema>());

        JObject ToJObject(HashSet<JSchema> path)
        {
            var o = new JObject();
            // Json.NET Schema writes a schema reached again as a $ref to it; here the repeated
            // occurrence comes out as an empty object, which places no constraint.
            if (!path.Add(this)) return o;
            if (Type is JSchemaType t && t != JSchemaType.None)
            {
                var names = System.Enum.GetValues(typeof(JSchemaType)).Cast<JSchemaType>().Where(f => f != JSchemaType.None && t.HasFlag(f)).Select(f => f.ToString().ToLowerInvariant()).ToList();
                o["type"] = names.Count == 1 ? (JToken)names[0] : new JArray(names);
            }
            if (Description != null) o["description"] = Description;
            if (Format != null) o["format"] = Format;
            if (Pattern != null) o["pattern"] = Pattern;
            if (Minimum != null) o["minimum"] = Minimum;
            if (ExclusiveMinimum) o["exclusiveMinimum"] = true;
            if (Default != null) o["default"] = Default.DeepClone();
            if (Properties.Count > 0) o["properties"] = new JObject(Properties.Select(p => new JProperty(p.Key, p.Value.ToJObject(path))));
            if (AdditionalProperties != null) o["additionalProperties"] = AdditionalProperties.ToJObject(path);
            if (Required.Count > 0) o["required"] = new JArray(Required);
            if (Items.Count == 1) o["items"] = Items[0].ToJObject(path);
            else if (Items.Count > 1) o["items"] = new JArray(Items.Select(i => i.ToJObject(path)));
            if (Enum.Count > 0) o["enum"] = new JArray(Enum.Select(e => e.DeepClone()));
            foreach (var e in ExtensionData) o[e.Key] = e.Value.DeepClone();
            path.Remove(this);
            return o;
        }

        public override string ToString() => ToJObject().ToString();
    }

    public class SchemaValidationEventArgs : EventArgs
    {
        public SchemaValidationEventArgs(string message, string path) { Message = message; Path = path; }
        public string Message { get; }
        public string Path { get; }
    }

    public delegate void SchemaValidationEventHandler(object sender, SchemaValidationEventArgs e);

    /// <summary>
    /// Reads JSON through another reader and validates each top-level value against Schema once it
    /// has been read (NJsonSchema does the validation), raising ValidationEventHandler per error.
    /// </summary>
    public class JSchemaValidatingReader : JsonReader
    {
        readonly JsonReader reader;
        JTokenWriter writer;

        public JSchemaValidatingReader(JsonReader reader) { this.reader = reader; }

        public JSchema Schema { get; set; }
        public event SchemaValidationEventHandler ValidationEventHandler;

        public override object Value => reader.Value;
        public override JsonToken TokenType => reader.TokenType;
        public override Type ValueType => reader.ValueType;
        public override int Depth => reader.Depth;
        public override string Path => reader.Path;
        public override char QuoteChar => reader.QuoteChar;

        public override bool Read()
        {
            if (!reader.Read()) return false;
            if (writer == null) writer = new JTokenWriter();
            writer.WriteToken(reader.TokenType, reader.Value);
            bool complete = reader.Depth == 0 && reader.TokenType != JsonToken.StartObject && reader.TokenType != JsonToken.StartArray && reader.TokenType != JsonToken.PropertyName && reader.TokenType != JsonToken.Comment;
            if (complete)
            {
                var token = writer.Token;
                writer = null;
                Validate(token);
            }
            return true;
        }

        void Validate(JToken token)
        {
            if (Schema == null || token == null) return;
            var schema = NJsonSchema.JsonSchema.FromJsonAsync(Schema.ToString()).GetAwaiter().GetResult();
            // With no handler subscribed the errors are dropped here; Json.NET Schema throws a
            // JSchemaValidationException in that case.
            foreach (var error in schema.Validate(token))
                ValidationEventHandler?.Invoke(this, new SchemaValidationEventArgs(error.ToString(), error.Path));
        }

        public override int? ReadAsInt32() => ReadAs(() => Convert.ToInt32(Value));
        public override string ReadAsString() => Read() ? Value?.ToString() : null;
        public override byte[] ReadAsBytes() => Read() ? Value as byte[] ?? (Value is string s ? Convert.FromBase64String(s) : null) : null;
        public override double? ReadAsDouble() => ReadAs(() => Convert.ToDouble(Value));
        public override bool? ReadAsBoolean() => ReadAs(() => Convert.ToBoolean(Value));
        public override decimal? ReadAsDecimal() => ReadAs(() => Convert.ToDecimal(Value));
        public override DateTime? ReadAsDateTime() => ReadAs(() => Value is DateTime d ? d : DateTime.Parse(Value.ToString()));
        public override DateTimeOffset? ReadAsDateTimeOffset() => ReadAs(() => Value is DateTimeOffset d ? d : DateTimeOffset.Parse(Value.ToString()));

        T? ReadAs<T>(Func<T> convert) where T : struct => Read() && Value != null ? convert() : (T?)null;
    }
}
