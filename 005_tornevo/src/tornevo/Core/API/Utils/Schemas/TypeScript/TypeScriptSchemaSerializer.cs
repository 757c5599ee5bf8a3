namespace tornevo.Core.API.Utils.Schemas.TypeScript
{
    /// <summary>
    /// TypeScript schema serializer for generating unified TypeScript definitions
    /// from API schema tables. Single-purpose component following SRP.
    /// </summary>
    public class TypeScriptSchemaSerializer : ISchemaSerializer
    {
        /// <summary>
        /// Emits all classes first and then all enums; failures are recorded as internal exceptions
        /// on the result.
        /// </summary>
        public Result<string> GetResultFromTables(List<PropertyAPITable> propertyTables, List<EnumAPITable> enumTables, string title = "API Types", string? schemaVersion = null, string? apiVersion = null)
        {
            var result = new Result<string>();

            try
            {
                var typescript = new System.Text.StringBuilder();


                // Create type mapping dictionary
                var typeMapping = TypeScriptUtils.CreateTypeMapping(propertyTables, enumTables);

                // Render property tables (classes)
                foreach (var propertyTable in propertyTables)
                {
                    RenderPropertyTable(typescript, propertyTable, typeMapping);
                }

                // Render enum tables
                foreach (var enumTable in enumTables)
                {
                    RenderEnumTable(typescript, enumTable);
                }

                result.Object = typescript.ToString();
            }
            catch (Exception ex)
            {
                result.AddException(ex, "Error generating TypeScript schema", MessageVisibility.Internal);
            }

            return result;
        }

        /// <summary>
        /// Renders a property table as a TypeScript class with decorators.
        /// </summary>
        private static void RenderPropertyTable(System.Text.StringBuilder typescript, PropertyAPITable table, Dictionary<string, string> typeMapping)
        {
            string className = TypeScriptUtils.CreateClassName(table.TableName);

            // Add Class decorator using our helper class
            var classDecorator = new ClassAttribute(table.TableDescription);
            string classDecoratorString = classDecorator.ToTypeScript();
            if (!string.IsNullOrEmpty(classDecoratorString))
            {
                typescript.AppendLine(classDecoratorString);
            }

            // Class declaration
            typescript.AppendLine($"export class {className} {{");

            // Add properties
            foreach (var row in table.Rows)
            {
                AddPropertyDeclaration(typescript, row, typeMapping);
            }

            typescript.AppendLine("}");
            typescript.AppendLine();
        }

        /// <summary>
        /// Adds a property declaration with decorators to the TypeScript class.
        /// </summary>
        private static void AddPropertyDeclaration(System.Text.StringBuilder typescript, PropertyAPIDescription property, Dictionary<string, string> typeMapping)
        {
            // Property decorator using our helper class
            var propertyDecorator = new PropertyAttribute(property.Description);
            string propertyDecoratorString = propertyDecorator.ToTypeScript();
            if (!string.IsNullOrEmpty(propertyDecoratorString))
            {
                typescript.AppendLine($"  {propertyDecoratorString}");
            }

            // Type mapping
            string typeString = MapPropertyTypes(property.Type, typeMapping);

            // Property declaration
            bool isOptional = TypeScriptUtils.IsOptionalProperty(property.Required);
            string propertyDeclaration = TypeScriptUtils.GetPropertyDeclaration(property.Name, typeString, isOptional);
            typescript.AppendLine($"  {propertyDeclaration}");
        }

        /// <summary>
        /// Maps property types to TypeScript types, handling union types.
        /// </summary>
        private static string MapPropertyTypes(string[]? types, Dictionary<string, string> typeMapping)
        {
            // A missing or empty type list becomes "any".
            if (types == null || types.Length == 0)
                return "any";

            var mappedTypes = new List<string>();

            foreach (string type in types)
            {
                // Extract base type name for mapping lookup
                string baseType = type.EndsWith("[]") ? type.Substring(0, type.Length - 2) : type;
                string arraySuffix = type.EndsWith("[]") ? "[]" : "";

                if (typeMapping.TryGetValue(baseType, out string? mappedType))
                {
                    mappedTypes.Add($"{mappedType}{arraySuffix}");
                }
                else
                {
                    // Unmapped types pass the full name, suffix included, to MapSingleType.
                    mappedTypes.Add(TypeScriptUtils.MapSingleType(type));
                }
            }

            // Remove duplicates and create union type
            string[] uniqueTypes = mappedTypes.Distinct().ToArray();
            return uniqueTypes.Length == 1 ? uniqueTypes[0] : string.Join(" | ", uniqueTypes);
        }

        /// <summary>
        /// Renders an enum table as a TypeScript enum definition.
        /// </summary>
        private static void RenderEnumTable(System.Text.StringBuilder typescript, EnumAPITable enumTable)
        {
            string enumName = TypeScriptUtils.CreateEnumName(enumTable.TableName);

            // Add description comment
            if (!string.IsNullOrEmpty(enumTable.TableDescription))
            {
                typescript.AppendLine($"// {enumTable.TableDescription}");
            }

            // Enum declaration
            typescript.AppendLine($"export enum {enumName} {{");

            // Add enum values
            for (int i = 0; i < enumTable.Rows.Count; i++)
            {
                var enumValue = enumTable.Rows[i];
                // The last member gets no trailing comma.
                bool isLast = i == enumTable.Rows.Count - 1;

                AddEnumValueDeclaration(typescript, enumValue, isLast);
            }

            typescript.AppendLine("}");
            typescript.AppendLine();
        }

        /// <summary>
        /// Adds an enum value declaration with description.
        /// </summary>
        private static void AddEnumValueDeclaration(System.Text.StringBuilder typescript, EnumAPIValue enumValue, bool isLast)
        {
            // Add description comment if available
            if (!string.IsNullOrEmpty(enumValue.Description))
            {
                typescript.AppendLine($"  // {enumValue.Description}");
            }

            // Determine the value to use
            string value = !string.IsNullOrEmpty(enumValue.Value) ? enumValue.Value : enumValue.Name;

            // Add trailing comma if not last
            string comma = isLast ? "" : ",";

            // Enum value
            typescript.AppendLine($"  {enumValue.Name} = \"{value}\"{comma}");
        }
    }
}
