/*
 * Builds Newtonsoft JSchema documents for API types, checks JSON text against them, and produces
 * sample JSON from a schema. GetAPISchemaSerializerSettings generates the raw schema from the API
 * contract resolver plus two generation providers. ApplySchemaProperties then walks the schema
 * recursively, filling descriptions, defaults, required names and replaced property types from the
 * resolver's extended property list. The Validator overloads build that schema with internal
 * visibility, or take a prebuilt one, and collect every validation message while deserializing.
 * GenerateJsonSample walks a schema on its own to make one example value per node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;
using Newtonsoft.Json.Schema.Generation;


namespace tornevo.Core.API.Utils.Schemas
{
	public class JsonSchemaUtils
	{
		/// <summary>
		/// Appended to the description of internal-only properties; the constant is non-empty, so
		/// in practice only IsInternalOnly decides the suffix.
		/// </summary>
		private static readonly string ApplyForInternalUse = "(Internal Use Only)";
		public static JSchema GetAPISchemaSerializerSettings<T>(bool useDefaultJsonSchemaFormat, bool showUserOnly, bool include_codes = false, bool include_readonly = false, APIProviderEnum[] acceptAdditionalFlags = null, SchemaLocationHandling reflocation = SchemaLocationHandling.Inline, DecideFieldSource fieldSource = DecideFieldSource.PropertyName)
		{
			// showUserOnly selects which descriptions count as visible; the same visibility goes
			// to the resolver and to the post-processing pass.
			MessageVisibility visibility = showUserOnly ? MessageVisibility.User : MessageVisibility.Internal;

			if (acceptAdditionalFlags == null) acceptAdditionalFlags = new[] { APIProviderEnum.Other };

			JsonSettings jsettings = JsonUtils.GetSettings(false,
				new JsonResolverSettings(include_codes, include_readonly, false, dateFormatString: "yyyy-MM-ddTHH:mm:ssZ", acceptAdditionalFlags: acceptAdditionalFlags, fieldSource: fieldSource, visibility: visibility)); 

			// This composite resolver drives generation, and the APIContractResolver inside it
			// supplies the property list used at the end to enrich the generated schema.
			var jscompositeresover = jsettings.Normal.ContractResolver as CompositeContractResolver;
			var apicontract = jscompositeresover.Resolvers.OfType<APIContractResolver>()?.FirstOrDefault();

			// Objects met more than once become references rather than being inlined each time,
			// and by default properties may be omitted but must not be null.
			var gen = new JSchemaGenerator {
				SchemaReferenceHandling = SchemaReferenceHandling.Objects,
				SchemaLocationHandling = reflocation,
                DefaultRequired = Required.DisallowNull,
				ContractResolver = jscompositeresover
			};

			// Its declaring-type extension data lets the post-processing pass tell apart
			// same-named properties; the pass calls RemoveDeclaringTypeInfo once it is done with
			// it.
			var declaringProvider = new DeclaringTypeSchemaProvider(true);
			gen.GenerationProviders.Add(declaringProvider);

			var stringEnumGenerationProvider = new StringEnumWithDescriptionProvider(useDefaultJsonSchemaFormat, maxLengthBeforeAutoOpenApiUITooltip: 30);
			gen.GenerationProviders.Add(stringEnumGenerationProvider);
			
			var type = typeof(T);
			gen.SchemaPropertyOrderHandling = SchemaPropertyOrderHandling.Default;
			var schema = gen.Generate(type);
			ApplySchemaProperties(schema, apicontract.GetJsonProperties(), visibility, gen);
			return schema;
		}


		/// <summary>
		/// Handles one schema level, then recurses into object properties, array items and replaced
		/// types, all matched against the same flat property list.
		/// </summary>
		private static void ApplySchemaProperties(JSchema schema, List<JsonPropertyExt> properties, MessageVisibility visibility, JSchemaGenerator gen)
		{
			Type schemaType = null;
			
			// Type.GetType returns null for names it cannot resolve; schemaType then stays null
			// and ambiguous matches fall back to the first candidate.
			if (schema.ExtensionData.TryGetValue("x-clr-type-full", out var typeToken) && typeToken is JValue { Value: string fullTypeName})
			{
				schemaType = Type.GetType(fullTypeName);
			}

			// Συμπλήρωσε τις ιδιότητες του τρέχοντος schema
			if (!schema.Properties.IsNullOrEmpty())
			{
				foreach (var prop in schema.Properties)
				{
					string propertyName = prop.Key;
					var propSchema = prop.Value;

					JsonPropertyExt timeless = null;

					// The query is lazy, so each Count, First and FirstOrDefault below enumerates
					// the list again.
					var matching = properties.Where(x => x.IsPropertyOf(propertyName));
					// For example, if Base and Other both declare "Id" and schemaType derives from
					// Base, the property declared on Base is chosen.
					if (matching.Count() == 1)
						timeless = matching.First();
					// It is too plausible that there are multiple JsonPropertyExt with same name
					else if (matching.Count() > 1 && schemaType != null && matching.FirstOrDefault(x => x.DeclaringType.IsAssignableFrom(schemaType)) is { } from)
						timeless = from;
					else if (matching.Count() > 1)
						timeless = matching.FirstOrDefault();

					if (timeless is {JsonProperty: { } jp})
					{
						// A description is written only when it is visible at this level,
						// non-empty, and the schema has none yet; its example also becomes the
						// default.
						if (timeless.Description is { } timelessDescription && timelessDescription.ShouldShow(visibility) && !timelessDescription.IsEmpty() && TextUtils.IsEmpty(propSchema.Description))
						{
							var str = timeless.Description;
							var example = timeless.Description.Example;
							if (!TextUtils.IsEmpty(ApplyForInternalUse) && timeless.IsInternalOnly)
								str = (DescriptionWithVisibility)((string)str + " " + ApplyForInternalUse);
							propSchema.Description = (string)str;
							propSchema.Default = example;
						}

						// The Contains check keeps the required list free of duplicates when a
						// level is visited more than once.
						if (timeless.IsRequired())
						{
							if (!schema.Required.Contains(propertyName))
								schema.Required.Add(propertyName);
						}

						if (jp.DefaultValue != null)
						{
							// A declared default value overrides the example default set above.
							propSchema.Default = JToken.FromObject(jp.DefaultValue);
						}

						// The generated schema of the expected type replaces this property's
						// content, and the new content is then enriched like any other level.
						if (timeless.ExpectedPropertyType is {} expectedType)
						{
							HandlePropertyTypeChange(gen, propSchema, expectedType);
							ApplySchemaProperties(propSchema, properties, visibility, gen);
						}
					}

					// JSchemaType is a flags enum, so Object|Null still counts as an object here.
					if (propSchema.Type is { } propType)
					{
						if (propType.HasFlag(JSchemaType.Object))
						{
							// Αναδρομική κλήση για το υποδεικτικό "object" schema
							ApplySchemaProperties(propSchema, properties, visibility, gen);
						}
						else
						{
							if (propType.HasFlag(JSchemaType.Array))
							{
								if (propSchema.Items.HasAny(true))
								{
									foreach (var item in propSchema.Items)
										ApplySchemaProperties(item, properties, visibility, gen);
								}
							}
							// Αναδρομική κλήση και για το "array" schema
							ApplySchemaProperties(propSchema, properties, visibility, gen);
						}
					}

					if (TextUtils.IsEmpty(propSchema.Description))
					{
						// Logs Type.Property for each property that ends with no description, with
						// "?" when the declaring type is unknown.
						Configuration.ConsoleOut.LogInfo($"{schemaType?.FullName ?? "?"}.{propertyName}");
					}
				}
			}

			DeclaringTypeSchemaProvider.RemoveDeclaringTypeInfo(schema);
		}

		/// <summary>
		/// Generates a fresh schema for expectedType; properties with required, items and enum are
		/// replaced only when the new schema has some, otherwise the old ones remain.
		/// </summary>
		private static void HandlePropertyTypeChange(JSchemaGenerator gen, JSchema propSchema, Type expectedType)
		{
			var typeSchema = gen.Generate(expectedType);
			propSchema.Type = typeSchema.Type;
			if (typeSchema.Properties != null && typeSchema.Properties.Any())
			{
				propSchema.Properties.Clear();
				foreach (var p in typeSchema.Properties)
					propSchema.Properties.Add(p.Key, p.Value);

				propSchema.Required.Clear();
				foreach (var p in typeSchema.Required)
					propSchema.Required.Add(p);
			}

			if (typeSchema.Items != null && typeSchema.Items.Any())
			{
				propSchema.Items.Clear();
				foreach (var p in typeSchema.Items)
					propSchema.Items.Add(p);
			}

			if (typeSchema.Enum != null && typeSchema.Enum.Any())
			{
				propSchema.Enum.Clear();
				foreach (var p in typeSchema.Enum)
					propSchema.Enum.Add(p);
			}

			if (TextUtils.IsEmpty(propSchema.Description) && !TextUtils.IsEmpty(typeSchema.Description))
				propSchema.Description = typeSchema.Description;

		}

		/// <summary>
		/// Validation happens while the serializer reads through the validating reader; each
		/// violation message is collected, the deserialized value is discarded, and all messages
		/// become one error.
		/// </summary>
		public static Result Validator<T>(string json, JSchema jschema)
		{
			var lines = new List<string>();

			void ValidationEventHandler(object o, SchemaValidationEventArgs schemaValidationEventArgs) => lines.Add(schemaValidationEventArgs.Message);

			var r = new Result();
			
			TextReader input = new StringReader(json);
			var reader = new JsonTextReader(input);

			var validatingReader = new JSchemaValidatingReader(reader);

			validatingReader.Schema = jschema;

			validatingReader.ValidationEventHandler += ValidationEventHandler;

			var jsonSerializer = new JsonSerializer();
			var t = jsonSerializer.Deserialize<T>(validatingReader);
			
			if (lines.Any()) r.AddError(TextUtils.ToTextLines(lines, false, 1));
			return r;
		}

		public static Result Validator<TRequest>(TRequest obj) where TRequest : ORMObject
		{
			// The object is first reduced to its API-ready JSON so it is checked the same way
			// incoming request text would be.
			string json = JSonExtensions.JSON(JsonUtils.OnlyApiReady2(obj, true, true)) as string;
			return Validator<TRequest>(json);
		}

		/// <summary>
		/// Type checks match exact flag combinations, so a mixed type such as String|Integer
		/// reaches the default and yields null.
		/// </summary>
		public static JToken GenerateJsonSample(JSchema schema)
		{
			JToken sample;

			// An enum-typed string gives its first enum value, or the type name plus "_Sample"
			// when there are none, for example "Color" becomes "Color_Sample".
			if(schema.Type == JSchemaType.String && schema.ExtensionData.TryGetValue("enumType", out var typeName))
			{
				if(schema.Enum != null && schema.Enum.Any())
				{
					sample = schema.Enum.First();
				}
				else
				{
					sample = new JValue(typeName.Value<string>() + "_Sample");
				}
				return sample;
			}

			switch (schema.Type)
			{
				case JSchemaType.Object:
				case JSchemaType.Object| JSchemaType.Null:
					var obj = new JObject();
					if(schema.Properties != null)
					{
						foreach(var prop in schema.Properties)
						{
							obj.Add(prop.Key, GenerateJsonSample(prop.Value));
						}
					}
					sample = obj;
					break;

				case JSchemaType.Array:
				case JSchemaType.Array | JSchemaType.Null:
					var arr = new JArray();
					// An array sample holds at most one element, built from the first item schema.
					if(schema.Items.Any())
					{
						arr.Add(GenerateJsonSample(schema.Items.First()));
					}
					sample = arr;
					break;

				case JSchemaType.String:
					// Date samples use the current clock, so output differs between calls.
					if(schema.Format == "date-time") sample = new JValue(DateTime.Now.ToString("o"));
					else if(schema.Format == "date") sample = new JValue(DateTime.Today.ToString("yyyy-MM-dd"));
					else if(schema.Format == "email") sample = new JValue("sample@example.com");
					else if(schema.Format == "uri") sample = new JValue("https://example.com");
					else if(!string.IsNullOrEmpty(schema.Pattern)) sample = new JValue("<matches: " + schema.Pattern + ">");
					else sample = new JValue("string_sample");
					break;

				// A nullable string yields null rather than a string sample.
				case JSchemaType.String | JSchemaType.Null:                   
					sample = JValue.CreateNull();
					break;
					
				case JSchemaType.Number:
					// With no minimum the sample is 1.0; an exclusive minimum of 5 gives 5.1.
					var minNum = schema.Minimum ?? 1.0;
					if(schema.ExclusiveMinimum && schema.Minimum.HasValue) minNum = schema.Minimum.Value + 0.1;
					sample = new JValue(minNum);
					break;

				case JSchemaType.Integer:
					// An exclusive minimum of 5 gives 6; an inclusive one gives 5.
					var minInt = (int)(schema.Minimum ?? 1.0);
					if(schema.ExclusiveMinimum && schema.Minimum.HasValue) minInt = (int)schema.Minimum.Value + 1;
					sample = new JValue(minInt);
					break;

				case JSchemaType.Boolean:
					sample = new JValue(false);
					break;
				
				case JSchemaType.Null:
					sample = JValue.CreateNull();
					break;

				default:
					sample = null;
					break;
			}

			return sample;
		}

		/// <summary>
		/// Builds the schema with default options and internal visibility before validating.
		/// </summary>
		public static Result Validator<TRequest>(string json)
		{
			JSchema jschema = GetAPISchemaSerializerSettings<TRequest>(false, false);
			return Validator<TRequest>(json, jschema);
		}
	}
}
