using tornevo.Core.Utils.Markdown;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace tornevo.Core.API.Utils.Schemas
{/// <summary>
/// Markdown table schema serializer for API documentation.
/// Implements ISchemaSerializer to provide Markdown format generation.
/// </summary>
    public class MarkdownSchemaSerializer : ISchemaSerializer
    {
        /// <summary>
        /// Builds one Markdown document: optional version line, the root table description, then
        /// every property table followed by every enum table. Any exception is caught and reported
        /// as an error on the result instead of being thrown, and then Object is left unset.
        /// </summary>
        public Result<string> GetResultFromTables(List<PropertyAPITable> propertyTables, List<EnumAPITable> enumTables, string title = "API Schema", string schemaVersion = null, string apiVersion = null)
        {
            Result<string> result = new Result<string>();
            try
            {
                StringBuilder markdown = new StringBuilder();

                // Add header
                markdown.AppendLine($"## {title}");
                markdown.AppendLine();

                // Nothing is written for a null or empty apiVersion; schemaVersion is accepted but
                // never written.
                if (!TextUtils.IsEmpty(apiVersion))
                {
                    markdown.AppendLine($"**API Version:** `{apiVersion}`");
                    markdown.AppendLine();
                }

                // Add root table description if available
                PropertyAPITable rootTable = propertyTables.FirstOrDefault(t => t.IsRootTable);
                // Only the first root table's description goes here, which is why the property
                // table renderer skips descriptions for root tables.
                if (rootTable != null && !string.IsNullOrEmpty(rootTable.TableDescription))
                {
                    markdown.AppendLine(rootTable.TableDescription);
                    markdown.AppendLine();
                }

                // Create type to table mapping for links
                Dictionary<string, string> typeToTableMap = CreateTypeToTableMap(propertyTables, enumTables);

                // Process each property table
                foreach (PropertyAPITable table in propertyTables)
                {
                    RenderPropertyTableMarkdown(markdown, table, typeToTableMap);
                }

                // Process each enum table
                foreach (EnumAPITable table in enumTables)
                {
                    RenderEnumTableMarkdown(markdown, table, typeToTableMap);
                }

                result.Object = markdown.ToString();
            }
            catch (Exception ex)
            {
                result.AddError($"Error generating markdown: {ex.Message}");
            }

            return result;
        }

        /// <summary>
        /// Creates a mapping from type names to anchor links for table references.
        /// </summary>
        private static Dictionary<string, string> CreateTypeToTableMap(List<PropertyAPITable> tables, List<EnumAPITable> enumTables)
        {
            // Lookups ignore case, so a row type "address" still links to a table named "Address
            // Properties".
            Dictionary<string, string> typeMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // Map property tables (skip root tables)
            foreach (PropertyAPITable table in tables.Where(t => !t.IsRootTable))
            {
                // Extract the type name from table name (remove " Properties" suffix)
                string typeName = table.TableName.Replace(" Properties", "").Trim();
                // The anchor is built from the full table name, matching the "### {TableName}"
                // heading, while the key is the short type name. For example "Order Item
                // Properties" maps key "Order Item" to anchor "order-item-properties".
                string anchor = CreateAnchor(table.TableName);
                // Indexer assignment means a later table with the same short name replaces the
                // earlier link rather than throwing.
                typeMap[typeName] = anchor;
            }

            // Map enum tables
            foreach (EnumAPITable table in enumTables)
            {
                // Enum tables are added after property tables, so an enum with the same short name
                // as a property table wins the link.
                string typeName = table.TableName.Replace(" Values", "").Trim();
                string anchor = CreateAnchor(table.TableName);
                typeMap[typeName] = anchor;
            }

            return typeMap;
        }

        /// <summary>
        /// Renders an enum table including all enum values.
        /// </summary>
        private static void RenderEnumTableMarkdown(StringBuilder markdown, EnumAPITable apiTable, Dictionary<string, string> typeToTableMap)
        {
            // Add table title as header
            markdown.AppendLine($"### {apiTable.TableName}");
            markdown.AppendLine();

            // Add table description if available
            if (!string.IsNullOrEmpty(apiTable.TableDescription))
            {
                markdown.AppendLine(apiTable.TableDescription);
                markdown.AppendLine();
            }

            // Only the first ten values are listed inline; the rest go into a collapsible details
            // block. For example 14 values show 10 lines plus "4 more values".
            int maxItems = 10;
            int totalItems = apiTable.Rows.Count;
            bool hasMoreItems = totalItems > maxItems;

            foreach (EnumAPIValue enumValue in apiTable.Rows.Take(maxItems)) markdown.AppendLine(EnumValueToString(enumValue));

            if (hasMoreItems)
            {
                StringBuilder moreAttribsStr = new StringBuilder();
                foreach (EnumAPIValue enumValue in apiTable.Rows.Skip(maxItems)) moreAttribsStr.AppendLine(EnumValueToString(enumValue));
                markdown.AppendLine(MdFormat.Details(Markdown.EmphasisBold($"{totalItems - maxItems} more values"), moreAttribsStr.ToString()));
            }
        }

        /// <summary>
        /// Converts an enum value to its markdown representation.
        /// </summary>
        private static string EnumValueToString(EnumAPIValue value)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("- ");
            sb.Append($"`{value.Name}`");

            // Each part is appended only when present, giving "- `Name`: description = `value`
            // (notes)".
            if (!TextUtils.IsEmpty(value.Description)) sb.Append($": {value.Description}");

            if (!TextUtils.IsEmpty(value.Value)) sb.Append($" = `{value.Value}`");

            if (!TextUtils.IsEmpty(value.Notes)) sb.Append($" ({value.Notes})");

            return sb.ToString();
        }

        /// <summary>
        /// Renders a property table in Markdown format.
        /// </summary>
        private static void RenderPropertyTableMarkdown(StringBuilder markdown, PropertyAPITable apiTable, Dictionary<string, string> typeToTableMap)
        {
            // Add table title as header
            markdown.AppendLine($"### {apiTable.TableName}");
            markdown.AppendLine();

            // Add table description if available (skip for root tables to avoid duplication)
            if (!apiTable.IsRootTable && !string.IsNullOrEmpty(apiTable.TableDescription))
            {
                markdown.AppendLine(apiTable.TableDescription);
                markdown.AppendLine();
            }

            // Determine which columns to show based on data availability
            bool hasType = apiTable.Rows.Any(r => r.Type != null && r.Type.Any(t => t != null));
            // Required is never null for rows built through the constructor, so this column
            // normally appears.
            bool hasRequired = apiTable.Rows.Any(r => r.Required != null);
            bool hasDescription = apiTable.Rows.Any(r => !TextUtils.IsEmpty(r.Description));
            bool hasNotes = apiTable.Rows.Any(r => !TextUtils.IsEmpty(r.Notes));

            // Build header row
            List<string> headers = new List<string> { "Property" };
            List<string> separators = new List<string> { "----------" };

            if (hasType)
            {
                headers.Add("Type");
                separators.Add("------");
            }
            if (hasRequired)
            {
                headers.Add("Required");
                separators.Add("----------");
            }
            if (hasDescription)
            {
                headers.Add("Description");
                separators.Add("-------------");
            }
            if (hasNotes)
            {
                headers.Add("Notes");
                separators.Add("-------");
            }

            // Write header
            markdown.AppendLine($"| {string.Join(" | ", headers)} |");
            // The separator row must have exactly as many cells as the header row, or the table
            // will not render as a table.
            markdown.AppendLine($"|{string.Join("|", separators)}|");

            // Write property rows
            foreach (PropertyAPIDescription property in apiTable.Rows)
            {
                AddPropertyMarkdownRow(markdown, property, typeToTableMap, hasType, hasRequired, hasDescription, hasNotes);
            }

            markdown.AppendLine(); // Empty line after table
        }

        /// <summary>
        /// Adds a property row to the markdown table.
        /// </summary>
        private static void AddPropertyMarkdownRow(StringBuilder markdown, PropertyAPIDescription property, Dictionary<string, string> typeToTableMap, bool includeType = true, bool includeRequired = true, bool includeDescription = true, bool includeNotes = true)
        {
            List<string> columns = new List<string>();

            // Property name column
            columns.Add($"**{property.Name}**");

            // Type column
            if (includeType)
            {
                // The pipe between union types is escaped so it does not split the table cell.
                string typeStr = string.Join(" \\| ", property.Type.Select(t => FormatTypeWithLink(t, typeToTableMap)));
                columns.Add(typeStr);
            }

            // Required column
            if (includeRequired)
            {
                // Any value other than Required, including null, is shown as "Optional".
                string requiredStr = property.Required == RequiredEnum.Required ? "Required" : "Optional";
                columns.Add(requiredStr);
            }

            // Description column
            if (includeDescription)
            {
                // Pipes are escaped and newlines turned into <br/> so multi-line text stays within
                // a single table row.
                string descStr = string.IsNullOrWhiteSpace(property.Description) ? "" : property.Description.Replace("|", "\\|").Replace("\n", "<br/>");
                columns.Add(descStr);
            }

            // Notes column
            if (includeNotes)
            {
                string notesStr = string.IsNullOrWhiteSpace(property.Notes) ? "" : property.Notes.Replace("|", "\\|").Replace("\n", "<br/>");
                columns.Add(notesStr);
            }

            markdown.AppendLine($"| {string.Join(" | ", columns)} |");
        }

        /// <summary>
        /// Formats a type name as a markdown link if it references another table.
        /// </summary>
        private static string FormatTypeWithLink(string typeName, Dictionary<string, string> typeToTableMap)
        {
            // Handle array types
            string cleanTypeName = typeName;
            string arraySuffix = "";
            // The "[]" suffix is taken off for the lookup and put back after the link, so "Item[]"
            // becomes a link to Item followed by "[]".
            if (typeName.EndsWith("[]"))
            {
                cleanTypeName = typeName.Substring(0, typeName.Length - 2);
                arraySuffix = "[]";
            }

            if (typeToTableMap.TryGetValue(cleanTypeName, out string anchor))
            {
                return $"[`{cleanTypeName}`](#{anchor}){arraySuffix}";
            }
            else
            {
                // Types without a table keep their full name, suffix included, as plain code.
                return $"`{typeName}`";
            }
        }

        /// <summary>
        /// Creates a GitHub-compatible anchor link from a table name.
        /// </summary>
        private static string CreateAnchor(string text)
        {
            // This follows GitHub heading anchors only for spaces, dots and underscores; other
            // punctuation is left in the anchor unchanged.
            return text.ToLower()
                      .Replace(" ", "-")
                      .Replace(".", "-")
                      .Replace("_", "-");
        }
    }

}
