/*
 * Reads JSON Schema text into a SchemaDocument. It takes top-level metadata with defaults, then
 * recursively parses each property's types, child properties, array items, validation keywords,
 * enum values with descriptions, and examples. Required flags come from the enclosing object's
 * "required" array and apply only to that object's direct properties. JObject.Parse throws on
 * malformed JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace tornevo.Core.API.Utils.Schemas;

public static class JsonSchemaParser
{
	public static SchemaDocument ParseSchema(string jsonSchema)
	{
		var document = JObject.Parse(jsonSchema);

		// A missing title becomes "API Schema"; the other missing metadata fields become empty
		// strings.
		var result = new SchemaDocument
		{
			Schema = document["$schema"]?.ToString() ?? "",
			Title = document["title"]?.ToString() ?? "API Schema",
			Description = document["description"]?.ToString() ?? "",
			APIVersion = document["apiVersion"]?.ToString() ?? ""
		};

		var properties = document["properties"] as JObject;
		if (properties != null)
		{
			result.Properties = ParseProperties(properties, document["required"] as JArray);
		}

		return result;
	}

	private static List<SchemaProperty> ParseProperties(JObject properties, JArray requiredProperties = null)
	{
		var result = new List<SchemaProperty>();
		// Without a "required" array the set is empty, so every property at this level is
		// optional.
		var requiredSet = requiredProperties?.Select(r => r.ToString()).ToHashSet() ?? new HashSet<string>();

		foreach (var prop in properties)
		{
			// A property whose value is not an object, such as a boolean, yields a null schema and
			// a bare SchemaProperty.
			var propSchema = prop.Value as JObject;
			var property = ParseProperty(prop.Key, propSchema, requiredSet.Contains(prop.Key));
			result.Add(property);
		}

		return result;
	}

	private static SchemaProperty ParseProperty(string name, JObject propSchema, bool isRequired = false)
	{
		if (propSchema == null)
			return new SchemaProperty(name, null, null);

		var property = new SchemaProperty
		{
			Name = name,
			Description = propSchema["description"]?.ToString() ?? "",
			IsRequired = isRequired,
			DefaultValue = propSchema["default"]?.ToString()
		};

		// Parse type(s)
		var typeToken = propSchema["type"];
		if (typeToken != null)
		{
			// In a type array, "null" sets IsNullable instead of being added as a type, so
			// ["string","null"] gives Types [String] with IsNullable true. A single "type": "null"
			// is added as a Null type.
			if (typeToken is JArray typeArray)
			{
				foreach (var typeItem in typeArray)
				{
					var type = ParseSchemaType(typeItem.ToString());
					if (type == SchemaType.Null)
						property.IsNullable = true;
					else
						property.Types.Add(type);
				}
			}
			else
			{
				property.Types.Add(ParseSchemaType(typeToken.ToString()));
			}
		}

		// Parse object properties
		var objectProperties = propSchema["properties"] as JObject;
		if (objectProperties != null)
		{
			property.Properties = ParseProperties(objectProperties, propSchema["required"] as JArray);
		}

		// Parse array items
		var items = propSchema["items"] as JObject;
		if (items != null)
		{
			// Items are parsed under the fixed name "Item" and are never marked required. An
			// array-form "items" is not a JObject and is skipped.
			property.ArrayItems = ParseProperty("Item", items);
		}

		// Parse validation
		property.Validation = ParseValidation(propSchema);

		// Parse enum values
		var enumArray = propSchema["enum"] as JArray;
		if (enumArray != null)
		{
			var enumItems = new List<SchemaBaseItem>();

			var enumType = propSchema["enumType"] as JValue;
			if (enumType != null && enumType.Type == JTokenType.String)
			{
				property.EnumType = enumType.ToString() ?? "";
			}

			// Described values come first, in the object's key order, including keys not listed in
			// "enum". Enum entries not yet added follow without a description. For example, enum
			// ["a","b"] with descriptions {"b":"Bee"} gives b (Bee), then a.
			var enumDescriptions = propSchema["enumDescriptions"] as JObject;
			if (enumDescriptions != null)
			{
				var enumDescriptionsDict = enumDescriptions.ToObject<Dictionary<string, string>>();
				if (enumDescriptionsDict != null)
				{
					enumItems.AddRange(enumDescriptionsDict.Select(x =>
						new SchemaBaseItem(name: x.Key, description: x.Value, shortDescription: null)));
				}
			}

			var addedNames = enumItems.Select(x => x.Name).ToHashSet();
			enumItems.AddRange(enumArray.Where(x => !addedNames.Contains(x.ToString())).Select(e =>
				new SchemaBaseItem(name: e.ToString(), description: null, shortDescription: null)).ToList());
			property.EnumValues = enumItems;
		}

		var examples = propSchema["examples"] as JArray;
		if (examples != null)
		{
			// Each example becomes a plain CLR value; a JSON null becomes an empty string.
			property.Examples = examples.Select(e => e.ToObject<object>() ?? "").ToList();
		}

		return property;
	}

	private static SchemaType ParseSchemaType(string type)
	{
		// Matching ignores case, and any unknown type name falls back to String.
		return type.ToLower() switch
		{
			"string" => SchemaType.String,
			"integer" => SchemaType.Integer,
			"number" => SchemaType.Number,
			"boolean" => SchemaType.Boolean,
			"object" => SchemaType.Object,
			"array" => SchemaType.Array,
			"null" => SchemaType.Null,
			_ => SchemaType.String
		};
	}

	private static SchemaValidation ParseValidation(JObject propSchema)
	{
		// Each keyword stays null when it is absent from the schema.
		return new SchemaValidation
		{
			MinLength = propSchema["minLength"]?.Value<int?>(),
			MaxLength = propSchema["maxLength"]?.Value<int?>(),
			Minimum = propSchema["minimum"]?.Value<decimal?>(),
			Maximum = propSchema["maximum"]?.Value<decimal?>(),
			Pattern = propSchema["pattern"]?.ToString(),
			Format = propSchema["format"]?.ToString(),
			MultipleOf = propSchema["multipleOf"]?.Value<decimal?>()
		};
	}
}
