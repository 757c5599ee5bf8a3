// Stand-in for Newtonsoft.Json.Schema (served only under the AGPL): schema generation. Each type's
// schema is made by NJsonSchema (NewtonsoftJsonSchemaGeneratorSettings, so the contract resolver
// decides the properties), and converted; the generation providers are asked first for every type
// met, as the program's providers expect.
using System.Collections.Generic;
using System.Linq;
using NJsonSchema;
using NJSchema = NJsonSchema.JsonSchema;
using NJsonSchema.NewtonsoftJson.Generation;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Newtonsoft.Json.Schema.Generation
{
    public enum SchemaReferenceHandling { None, Objects, All }
    public enum SchemaLocationHandling { Inline, Definitions }
    public enum SchemaPropertyOrderHandling { Default, Alphabetical }

    public class JSchemaTypeGenerationContext
    {
        internal JSchemaTypeGenerationContext(Type objectType, JSchemaGenerator generator) { ObjectType = objectType; Generator = generator; }
        public Type ObjectType { get; }
        public JSchemaGenerator Generator { get; }
    }

    public abstract class JSchemaGenerationProvider
    {
        /// <summary>The schema for context.ObjectType, or null to leave it to the generator.</summary>
        public abstract JSchema GetSchema(JSchemaTypeGenerationContext context);
    }

    public class JSchemaGenerator
    {
        /// <summary>
        /// Never read in this stub: a type with an object or dictionary contract is always reused
        /// within one Generate call, whereas Json.NET Schema with None writes every occurrence
        /// inline.
        /// </summary>
        public SchemaReferenceHandling SchemaReferenceHandling { get; set; } = SchemaReferenceHandling.Objects;
        /// <summary>
        /// Never read here; Json.NET Schema with Definitions moves referenced schemas under a
        /// definitions keyword, while this stub emits no definitions at all.
        /// </summary>
        public SchemaLocationHandling SchemaLocationHandling { get; set; }
        public SchemaPropertyOrderHandling SchemaPropertyOrderHandling { get; set; }
        public Required DefaultRequired { get; set; } = Required.AllowNull;
        public IContractResolver ContractResolver { get; set; }
        public IList<JSchemaGenerationProvider> GenerationProviders { get; } = new List<JSchemaGenerationProvider>();

        // Object schemas made by this Generate call, so a type met again (or in a cycle) is the same schema.
        Dictionary<Type, JSchema> objects;

        public JSchema Generate(Type type)
        {
            bool outer = objects == null;
            if (outer) objects = new Dictionary<Type, JSchema>();
            try { return Schema(type); }
            finally { if (outer) objects = null; }
        }

        JSchema Schema(Type type)
        {
            foreach (var provider in GenerationProviders)
                if (provider.GetSchema(new JSchemaTypeGenerationContext(type, this)) is JSchema provided) return provided;
            if (objects.TryGetValue(type, out var known)) return known;

            var settings = new NewtonsoftJsonSchemaGeneratorSettings
            {
                SerializerSettings = new JsonSerializerSettings { ContractResolver = ContractResolver ?? new DefaultContractResolver() },
                DefaultReferenceTypeNullHandling = DefaultRequired == Required.AllowNull || DefaultRequired == Required.Default ? NJsonSchema.Generation.ReferenceTypeNullHandling.Null : NJsonSchema.Generation.ReferenceTypeNullHandling.NotNull,
                SchemaType = SchemaType.JsonSchema,
            };
            var generated = NJSchema.FromType(type, settings);
            var schema = new JSchema();
            var contract = (ContractResolver ?? new DefaultContractResolver()).ResolveContract(type);
            if (contract is JsonObjectContract || contract is JsonDictionaryContract) objects[type] = schema;
            Fill(schema, generated, contract);
            if (SchemaPropertyOrderHandling == SchemaPropertyOrderHandling.Alphabetical && schema.Properties.Count > 1)
            {
                var sorted = schema.Properties.OrderBy(p => p.Key, StringComparer.Ordinal).ToList();
                schema.Properties.Clear();
                foreach (var p in sorted) schema.Properties.Add(p.Key, p.Value);
            }
            return schema;
        }

        /// <summary>Copies an NJsonSchema schema; properties and items of CLR types go through Schema(type) again.</summary>
        void Fill(JSchema target, NJSchema source, JsonContract contract)
        {
            var actual = ActualOf(source, out bool nullable);
            target.Type = TypeOf(actual.Type, nullable);
            target.Description = source.Description ?? actual.Description;
            target.Format = actual.Format;
            target.Pattern = actual.Pattern;
            target.Minimum = actual.Minimum.HasValue ? (double)actual.Minimum.Value : (double?)null;
            target.ExclusiveMinimum = actual.IsExclusiveMinimum;
            if (source.Default != null) target.Default = JToken.FromObject(source.Default);
            foreach (var e in actual.Enumeration) target.Enum.Add(e == null ? JValue.CreateNull() : JToken.FromObject(e));
            foreach (var r in actual.RequiredProperties) target.Required.Add(r);

            var objectContract = contract as JsonObjectContract;
            foreach (var p in actual.ActualProperties)
            {
                var clr = objectContract?.Properties.GetClosestMatchProperty(p.Key)?.PropertyType;
                JSchema property;
                if (clr != null && !IsPlain(clr))
                {
                    var nested = Schema(clr);
                    // The property's own nullability and description stay with the property.
                    ActualOf(p.Value, out bool propertyNullable);
                    property = propertyNullable && nested.Type is JSchemaType t && !t.HasFlag(JSchemaType.Null) && nested.Properties.Count == 0 ? Copy(nested, t | JSchemaType.Null) : nested;
                }
                else
                {
                    property = new JSchema();
                    Fill(property, p.Value, null);
                }
                if (p.Value.IsRequired && !target.Required.Contains(p.Key)) target.Required.Add(p.Key);
                target.Properties[p.Key] = property;
            }

            if (contract is JsonArrayContract array && array.CollectionItemType != null)
                target.Items.Add(Schema(array.CollectionItemType));
            else if (actual.Item != null)
            {
                var item = new JSchema();
                Fill(item, actual.Item, null);
                target.Items.Add(item);
            }
            if (contract is JsonDictionaryContract dictionary && dictionary.DictionaryValueType != null)
                target.AdditionalProperties = Schema(dictionary.DictionaryValueType);
        }

        static JSchema Copy(JSchema s, JSchemaType type)
        {
            var c = new JSchema { Type = type, Description = s.Description, Format = s.Format, Pattern = s.Pattern, Minimum = s.Minimum, ExclusiveMinimum = s.ExclusiveMinimum, Default = s.Default };
            foreach (var e in s.Enum) c.Enum.Add(e);
            foreach (var e in s.ExtensionData) c.ExtensionData[e.Key] = e.Value;
            foreach (var i in s.Items) c.Items.Add(i);
            return c;
        }

        /// <summary>Primitive types keep the schema NJsonSchema made for the property.</summary>
        static bool IsPlain(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return (t.IsPrimitive || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(DateTimeOffset) || t == typeof(TimeSpan) || t == typeof(Guid) || t == typeof(Uri) || t == typeof(byte[])) && !t.IsEnum;
        }

        /// <summary>The schema behind references and a oneOf/anyOf with null.</summary>
        static NJSchema ActualOf(NJSchema s, out bool nullable)
        {
            nullable = s.Type.HasFlag(JsonObjectType.Null);
            var parts = s.OneOf.Concat(s.AnyOf).ToList();
            if (parts.Count > 0)
            {
                nullable |= parts.Any(p => p.Type == JsonObjectType.Null);
                var other = parts.FirstOrDefault(p => p.Type != JsonObjectType.Null);
                if (other != null) return other.ActualSchema;
            }
            if (s.AllOf.Count == 1) return s.AllOf.First().ActualSchema;
            return s.ActualSchema;
        }

        static JSchemaType? TypeOf(JsonObjectType t, bool nullable)
        {
            JSchemaType r = JSchemaType.None;
            if (t.HasFlag(JsonObjectType.String) || t.HasFlag(JsonObjectType.File)) r |= JSchemaType.String;
            if (t.HasFlag(JsonObjectType.Number)) r |= JSchemaType.Number;
            if (t.HasFlag(JsonObjectType.Integer)) r |= JSchemaType.Integer;
            if (t.HasFlag(JsonObjectType.Boolean)) r |= JSchemaType.Boolean;
            if (t.HasFlag(JsonObjectType.Object)) r |= JSchemaType.Object;
            if (t.HasFlag(JsonObjectType.Array)) r |= JSchemaType.Array;
            if (nullable || t.HasFlag(JsonObjectType.Null)) r |= JSchemaType.Null;
            return r == JSchemaType.None ? (JSchemaType?)null : r;
        }
    }
}
