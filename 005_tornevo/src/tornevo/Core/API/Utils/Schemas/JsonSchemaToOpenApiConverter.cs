using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace tornevo.Core.API.Utils.Schemas
{
    /// <summary>
    /// Converts jsonSchema output to OpenAPI 3.0 compatible schema.
    /// 
    /// OpenAPI 3.0 does NOT support:
    /// - Union types like ["string", "null"] → need "nullable: true" + "type": "string"
    /// - "enumDescriptions" → merged into "description"
    /// - "$schema" and similar metadata keywords
    /// 
    /// For complex nullable types like ["object", "null"], the pragmatic approach
    /// is to just use the non-null type with "nullable: true".
    /// </summary>
    public class JsonSchemaToOpenApiConverter
    {
        /// <summary>
        /// Converts a JSON Schema output to OpenAPI 3.0 compatible format.
        /// </summary>
        /// <param name="jsonSchemaJson">The JSON Schema as a string</param>
        /// <returns>OpenAPI 3.0 compatible schema as JSON string</returns>
        public static Result<string> Convert(string jsonSchemaJson)
        {
            var result = new Result<string>();
            try
            {
                var schema = JObject.Parse(jsonSchemaJson);
                var converted = ConvertSchemaRecursive(schema);
                result.Object = converted.ToString(Newtonsoft.Json.Formatting.Indented);
            }
            catch (Exception ex)
            {
                // Any parse or conversion failure is reported through the result rather than
                // thrown; Object stays unset.
                result.AddException(ex, "Error converting schema", MessageVisibility.Internal);
            }
            return result;
        }

        /// <summary>
        /// Converts jsonSchema output to OpenAPI 3.0 compatible format
        /// and wraps it under components/schemas with the given name.
        /// </summary>
        /// <param name="jsonSchemaJson">The jsonSchema output as a string</param>
        /// <param name="schemaName">The name to use for the root schema component</param>
        /// <returns>OpenAPI 3.0 compatible schema as JSON string</returns>
        public static Result<string> ConvertAndWrap(string jsonSchemaJson, string schemaName)
        {
            var result = new Result<string>();
            try
            {
                var schema = JObject.Parse(jsonSchemaJson);
                var converted = ConvertSchemaRecursive(schema);

                // The converted schema becomes components.schemas[schemaName]; a null schemaName
                // makes the indexer throw, which lands in the catch.
                var wrapped = new JObject
                {
                    ["components"] = new JObject
                    {
                        ["schemas"] = new JObject
                        {
                            [schemaName] = converted
                        }
                    }
                };

                result.Object = wrapped.ToString(Newtonsoft.Json.Formatting.Indented);
            }
            catch (Exception ex)
            {
                result.AddException(ex, "Error converting and wrapping schema", MessageVisibility.Internal);
            }
            return result;
        }

        #region Internal Conversion Logic

        private static JToken ConvertSchemaRecursive(JToken token)
        {
            // Non-object tokens such as boolean schemas, strings or arrays pass through unchanged;
            // only JObject nodes are rewritten.
            if (token is not JObject obj)
                return token;

            // Works on a deep clone so the parsed input is never mutated; callers always get a
            // fresh tree.
            var result = (JObject)obj.DeepClone();

            // Convert nullable types from ["type", "null"] to standard OpenAPI format
            ConvertNullableType(result);

            // Handle enumDescriptions by merging into description
            MergeEnumDescriptions(result);

            // Remove unsupported metadata
            CleanSchema(result);

            // Recursively process nested objects
            if (result["properties"] is JObject properties)
            {
                // Rebuilding into a new JObject keeps the original property order while replacing
                // each value with its converted form.
                var newProperties = new JObject();
                foreach (var prop in properties)
                {
                    newProperties[prop.Key] = ConvertSchemaRecursive(prop.Value);
                }
                result["properties"] = newProperties;
            }

            // Process array items
            if (result["items"] != null)
            {
                // Items may be a single schema object or an array of schemas; an array passes
                // through the recursion unchanged, so tuple item schemas are not converted.
                result["items"] = ConvertSchemaRecursive(result["items"]);
            }

            // Process combinators (allOf, anyOf, oneOf)
            foreach (var combinator in new[] { "allOf", "anyOf", "oneOf" })
            {
                // Only array-valued combinators are walked; a malformed non-array value is left as
                // it is.
                if (result[combinator] is JArray combinatorArray)
                {
                    var newCombinator = new JArray();
                    foreach (var item in combinatorArray)
                    {
                        newCombinator.Add(ConvertSchemaRecursive(item));
                    }
                    result[combinator] = newCombinator;
                }
            }

            return result;
        }

        private static void ConvertNullableType(JObject schema)
        {
            // jsonSchema uses: "type": ["object", "null"] 
            // OpenAPI uses: "type": "object", "nullable": true

            if (schema["type"] is not JArray typeArray)
                return;

            // A non-string entry becomes null here and is then kept as a non-null type, so it ends
            // up as null inside the resulting type array.
            var types = typeArray.Select(t => t.Value<string>()).ToList();
            
            // Check if "null" is in the types
            if (!types.Contains("null"))
                return;

            // Remove "null" from types
            var nonNullTypes = types.Where(t => t != "null").ToList();
            
            // With ["string", "null"] the result is "type": "string" plus "nullable": true;
            // ["null"] alone drops type entirely.
            if (nonNullTypes.Count == 1)
            {
                // Simple nullable: ["string", "null"] → "type": "string", "nullable": true
                schema["type"] = nonNullTypes[0];
                schema["nullable"] = true;
            }
            else if (nonNullTypes.Count > 1)
            {
                // Multiple types + null: e.g., ["object", "string", "null"] 
                // OpenAPI 3.0 doesn't support this well, so we keep all types and add nullable
                // Note: This is a limitation - OpenAPI 3.0 type arrays don't include null
                var newTypeArray = new JArray();
                foreach (var t in nonNullTypes)
                {
                    newTypeArray.Add(t);
                }
                // This leaves a type array in the output, which OpenAPI 3.0 itself does not
                // accept; only the null entry is taken out.
                schema["type"] = newTypeArray;
                schema["nullable"] = true;
            }
            else
            {
                // Only null type - unusual, remove type and make nullable
                schema.Remove("type");
                schema["nullable"] = true;
            }
        }

        private static void MergeEnumDescriptions(JObject schema)
        {
            // jsonSchema generates "enumDescriptions" but OpenAPI uses "description"
            // Merge enum values with their descriptions

            if (schema["enumDescriptions"] is not JObject enumDescriptions)
                return;

            // Both enumDescriptions and enum must be present; if either is missing,
            // enumDescriptions stays in the output untouched.
            if (schema["enum"] is not JArray enumValues)
                return;

            // Build a combined description with all enum options explained
            var descriptions = new List<string>();
            
            foreach (var enumValue in enumValues)
            {
                // Enum values are matched to descriptions by their string form, so enum 1 looks up
                // key "1" and "A" looks up "A".
                var valueStr = enumValue.ToString();
                var desc = enumDescriptions[valueStr]?.Value<string>();
                
                // Values without a description still get a bullet, so every enum value appears in
                // the list.
                if (!string.IsNullOrEmpty(desc))
                {
                    descriptions.Add($"  - `{valueStr}`: {desc}");
                }
                else
                {
                    descriptions.Add($"  - `{valueStr}`");
                }
            }

            // Merge with existing description
            var existingDescription = schema["description"]?.Value<string>() ?? "";
            // An existing description comes first, separated by a blank line, followed by the
            // option list.
            var combinedDescription = string.IsNullOrEmpty(existingDescription) 
                ? "Διαθέσιμες επιλογές:\n" 
                : existingDescription + "\n\nΔιαθέσιμες επιλογές:\n";
            
            combinedDescription += string.Join("\n", descriptions);

            schema["description"] = combinedDescription;
            // Removed only after merging so the descriptions are not lost if this runs on a schema
            // without enum.
            schema.Remove("enumDescriptions");
        }

        private static void CleanSchema(JObject schema)
        {
            // Remove metadata keywords not needed for OpenAPI
            var keysToRemove = new[] { "$schema", "apiVersion", "enumType" };
            
            foreach (var key in keysToRemove)
            {
                // JObject.Remove on a missing key is a no-op, so absent keys are fine.
                schema.Remove(key);
            }
        }

        #endregion
    }
}
