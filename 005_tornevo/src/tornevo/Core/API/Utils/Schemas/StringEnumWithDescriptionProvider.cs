/*
 * Builds JSON Schema string schemas for enum types during Newtonsoft schema generation, listing
 * each value with descriptions taken from CommonAttribute. GetSchema returns null for non-enum
 * types, which lets the generator fall back to its default handling. Enums excluded by type or by
 * value count get a bare string schema. Other enums get a value list plus either a readable
 * description text (default format) or enumType and enumDescriptions extension data. The options
 * are fixed at construction through private setters.
 */
using tornevo.Core.ORM.Model.Attributes;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;
using Newtonsoft.Json.Schema.Generation;

namespace tornevo.Core.API.Utils.Schemas
{
    /// <summary>
    /// JSON Schema provider that automatically adds descriptions from CommonAttribute to enum values
    /// </summary>
    public class StringEnumWithDescriptionProvider : JSchemaGenerationProvider
    {
        /// <summary>
        /// excludeByNumOfValues is an upper bound: enums with more values than this are emitted
        /// without a value list.
        /// </summary>
        /// <summary>
        /// maxLengthBeforeAutoOpenApiUITooltip: when a value's description is longer, the default
        /// format also writes the descriptions as x-enumDescriptions, which OpenAPI UIs show as
        /// tooltips.
        /// </summary>
        public StringEnumWithDescriptionProvider(bool useDefaultFormatOnly, Type[]? excludeByType = null, int? excludeByNumOfValues = null, int? maxLengthBeforeAutoOpenApiUITooltip = null)
        {
            MaxLengthBeforeAutoOpenApiUITooltip = maxLengthBeforeAutoOpenApiUITooltip;
            // A null exclusion list becomes an empty array, so the Contains check in GetSchema
            // needs no null test.
            ExcludeByTypes = excludeByType ?? Array.Empty<Type>();
            ExcludeByMaxNumOfValues = excludeByNumOfValues;
            UseDefaultFormatOnly = useDefaultFormatOnly;
        }

        public Type[] ExcludeByTypes { get; private set; }
        /// <summary>
        /// Null disables the value-count exclusion.
        /// </summary>
        public int? ExcludeByMaxNumOfValues { get; private set; }

        public bool UseDefaultFormatOnly { get; private set; }

        public int? MaxLengthBeforeAutoOpenApiUITooltip { get; private set; }

        public override JSchema GetSchema(JSchemaTypeGenerationContext context)
        {
            // A null result means the type is not an enum, and the method returns null.
            Type? enumType = EnumUtils.GetEnumType(context.ObjectType);
            if (enumType != null)
            {
                (object Value, CommonAttribute? CommonAttributeTable)[] values = EnumUtils.GetAllEnumCommon(enumType);

                // The count test is strict: with a limit of 10, an enum with 12 values is excluded
                // but one with exactly 10 is kept.
                bool excluded = ExcludeByTypes.Contains(enumType) || (ExcludeByMaxNumOfValues.HasValue && values.Count() > ExcludeByMaxNumOfValues.Value);

                var schema = new JSchema { Type = JSchemaType.String };
                if (excluded)
                {
                    // Add enum type name to identify this enum
                    if (!UseDefaultFormatOnly)
                    {
                        // In the default format an excluded enum carries only its string type,
                        // with no enumType marker.
                        schema.ExtensionData["enumType"] = JValue.CreateString(enumType.Name);
                    }
                    return schema;
                }
                else
                {
                    // Process enum values and extract descriptions
                    JObject enumValueNameValue = new JObject();
                    List<string> descriptionsDetails = new List<string>();
                    foreach ((object Value, CommonAttribute? CommonAttributeTable) item in values)
                    {
                        // Each value's ToString text is both the schema enum entry and the key in
                        // the description object.
                        string? valueString = item.Value.ToString();
                        schema.Enum.Add(JValue.CreateString(valueString));

                        // Extract description from CommonAttribute
                        if (item.CommonAttributeTable != null)
                        {
                            string description = item.CommonAttributeTable.GetOneDescription();
                            if (!string.IsNullOrEmpty(description))
                            {
                                // Only values with a non-empty description get a key; a repeated
                                // value text would overwrite the earlier key.
                                enumValueNameValue[valueString] = description;
                                // Values without a description are still listed as bare bullets,
                                // so the text list always covers every value.
                                descriptionsDetails.Add($"  - `{valueString}`: {description}");
                            }
                            else
                                descriptionsDetails.Add($"  - `{valueString}`");
                        }
                        else
                            descriptionsDetails.Add($"  - `{valueString}`");
                    }


                    if (UseDefaultFormatOnly)
                    {
                        // Use standard description format
                        if (descriptionsDetails.Count > 0)
                        {
                            string existingDescription = schema.Description ?? "";
                            // The fixed heading line is separated by a blank line when description
                            // text is already present.
                            if (!string.IsNullOrEmpty(existingDescription)) existingDescription += "\n\nΔιαθέσιμες επιλογές:\n";
                            else existingDescription = "Διαθέσιμες επιλογές:\n";

                            existingDescription += string.Join("\n", descriptionsDetails);
                            schema.Description = existingDescription;
                            // If any single description is longer than the threshold, the whole
                            // description object is attached, short entries included. For example,
                            // with a threshold of 40, one 41-character description is enough; with
                            // no threshold it is never attached.
                            if (MaxLengthBeforeAutoOpenApiUITooltip.HasValue &&
                                enumValueNameValue.Properties().Any(x => x.Value.ToString().Length > MaxLengthBeforeAutoOpenApiUITooltip.Value))
                                schema.ExtensionData["x-enumDescriptions"] = enumValueNameValue;
                        }
                    }
                    else
                    {
                        // Add enum type name to JSON schema for API doc generation
                        schema.ExtensionData["enumType"] = Newtonsoft.Json.Linq.JValue.CreateString(enumType.Name);
                        // Add structured enum descriptions as extension data
                        if (enumValueNameValue.Count > 0)
                        {
                            // enumType is always written in this branch, but enumDescriptions is
                            // written only when at least one value has a description.
                            schema.ExtensionData["enumDescriptions"] = enumValueNameValue;
                        }
                    }
                    return schema;
                }
            }
            else return null;
        }
    }
}
