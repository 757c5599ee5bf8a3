
/*
 * Converts type names and schema table names into TypeScript type strings, identifiers and
 * property declarations. MapTypesToTypeScript passes each name through MapSingleType and joins the
 * distinct results into a union. CreateTypeMapping builds a case-insensitive lookup from cleaned
 * table names to the names given by CreateClassName and CreateEnumName. GetPropertyDeclaration and
 * IsOptionalProperty together produce a line such as "name?: string;".
 */
namespace tornevo.Core.API.Utils.Schemas.TypeScript
{
    public static class TypeScriptUtils
    {
        // Generic type mapping for TypeScript
        public static string MapTypesToTypeScript(string[] types)
        {
            if (types == null || types.Length == 0)
                return "any";

            // Map each C# type to TypeScript
            var tsTypes = types.Select(MapSingleType).Distinct().ToArray();
            
            // If only simple type, return it
            if (tsTypes.Length == 1)
                return tsTypes[0];

            // Multiple types - use union
            return string.Join(" | ", tsTypes);
        }

        public static string MapSingleType(string csharpType)
        {
            // Matching ignores case, but a name that falls through to the last arm is returned
            // with its casing unchanged; a null name matches no arm until the last and yields
            // "any".
            return csharpType?.ToLowerInvariant() switch
            {
                "string" => "string",
                "int" or "integer" or "long" or "short" or "byte" => "number",
                "decimal" or "double" or "float" or "number" => "number",
                "bool" or "boolean" => "boolean",
                "datetime" or "date" => "Date",
                "guid" => "string", // GUIDs are often represented as strings
                "object" => "any",
                "array" => "any[]",
                "null" => "null",
                _ when csharpType?.EndsWith("[]") == true => 
                    MapSingleType(csharpType.Substring(0, csharpType.Length - 2)) + "[]",
                _ => csharpType ?? "any"
            };
        }

        // Create class name from table name
        public static string CreateClassName(string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
                return "UnknownType";
                
            // Clean the name up - remove "Properties" and "Values" suffixes, trim spaces
            return tableName
                .Replace(" Properties", "")
                .Replace(" Values", "")
                .Trim();
        }

        // Create enum name from table name
        public static string CreateEnumName(string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
                return "UnknownEnum";
                
            // "Status Values" becomes "Status", and "Status Enum" also becomes "Status".
            return tableName
                .Replace(" Values", "")
                .Replace(" Enum", "")
                .Trim();
        }
        public static Dictionary<string, string> CreateTypeMapping(
    List<PropertyAPITable> propertyTables,
    List<EnumAPITable> enumTables)
        {
            var mapping = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // Map property table names to class names
            foreach (var table in propertyTables.Where(t => !t.IsRootTable))
            {
                var cleanTableName = table.TableName.Replace(" Properties", "").Trim();
                var className = CreateClassName(table.TableName);
                mapping[cleanTableName] = className;
            }

            // Map enum table names to enum names
            foreach (var table in enumTables)
            {
                var cleanTableName = table.TableName.Replace(" Values", "").Trim();
                var enumName = CreateEnumName(table.TableName);
                mapping[cleanTableName] = enumName;
            }

            return mapping;
        }

        public static string GetPropertyDeclaration(string propertyName, string tsType, bool isOptional)
        {
            var optionalMarker = isOptional ? "?" : "";
            // ("id","number",true) gives "id?: number;".
            return $"{propertyName}{optionalMarker}: {tsType};";
        }

        public static bool IsOptionalProperty(RequiredEnum? required)
        {
            // A missing requirement value also counts as optional; any other value is treated as
            // required.
            return required == RequiredEnum.Optional || required == null;
        }
    }
}
