using tornevo.Core.API.Utils.AnsiConsoleExt;
using Spectre.Console;
using Table = Spectre.Console.Table;

namespace tornevo.Core.API.Utils.Schemas
{
    /// <summary>
    /// Spectre.Console table schema serializer for rich console rendering.
    /// Implements ISchemaSerializer to provide terminal table output.
    /// </summary>
    public class SpectreSchemaSerializer : ISchemaSerializer
    {
        /// <summary>
        /// Writes straight to the console; on success the returned result holds no string.
        /// schemaVersion is not used.
        /// </summary>
        public Result<string> GetResultFromTables(List<PropertyAPITable> propertyTables, List<EnumAPITable> enumTables, string title = "API Schema", string? schemaVersion = null, string? apiVersion = null)
        {
            Result<string> result = new Result<string>();

            try
            {
                // Display schema title
                AnsiConsole.WriteLine(title);
                AnsiConsole.WriteLine();

                if (!TextUtils.IsEmpty(apiVersion))
                {
                    // The version goes through markup, so square brackets in it would be read as
                    // markup tags.
                    AnsiConsole.MarkupLine($"[grey]API Version:[/] {apiVersion}");
                }

                // Process each property table
                foreach (PropertyAPITable table in propertyTables)
                {
                    RenderTable(table);
                    AnsiConsole.WriteLine();
                }

                // Process each enum table
                foreach (EnumAPITable table in enumTables)
                {
                    RenderTable(table);
                    AnsiConsole.WriteLine();
                }
            }
            catch (Exception ex)
            {
                result.AddError($"Error rendering tables: {ex.Message}");
            }

            return result;
        }

        /// <summary>
        /// Separates enum tables from regular tables.
        /// </summary>
        private static (List<PropertyAPITable> regularTables, List<PropertyAPITable> enumTables) SeparateEnumTables(List<PropertyAPITable> tables)
        {
            List<PropertyAPITable> regularTables = new List<PropertyAPITable>();
            List<PropertyAPITable> enumTables = new List<PropertyAPITable>();

            foreach (PropertyAPITable table in tables)
            {
                if (IsEnumTable(table))
                    enumTables.Add(table);
                else
                    regularTables.Add(table);
            }

            return (regularTables, enumTables);
        }

        /// <summary>
        /// Renders an enum table using Spectre.Console.
        /// </summary>
        private static void RenderTable(EnumAPITable apiTable)
        {
            Table table = new Table()
                .Title(apiTable.TableName)
                .Border(TableBorder.Square);

            // Add single column for enum values
            table.AddColumn(new TableColumn("Value"));

            // Add enum value rows
            foreach (EnumAPIValue enumValue in apiTable.Rows)
            {
                AddEnumValueRow(table, enumValue);
            }

            AnsiConsole.Write(table);
        }

        /// <summary>
        /// Renders a property table using Spectre.Console.
        /// </summary>
        private static void RenderTable(PropertyAPITable apiTable)
        {
            // Unlike the Markdown output, all five columns are always shown, even when they are
            // empty.
            Table table = new Table()
                .Title(apiTable.TableName)
                .Border(TableBorder.Square);

            // Add columns for property table
            table.AddColumn(new TableColumn("Property"));
            table.AddColumn(new TableColumn("Type"));
            table.AddColumn(new TableColumn("Required"));
            table.AddColumn(new TableColumn("Description"));
            table.AddColumn(new TableColumn("Notes"));

            // Add property rows
            foreach (PropertyAPIDescription property in apiTable.Rows)
            {
                AddPropertyRow(table, property);
            }

            AnsiConsole.Write(table);
        }

        /// <summary>
        /// Determines whether a table holds enum values.
        /// </summary>
        private static bool IsEnumTable(PropertyAPITable apiTable)
        {
            return apiTable.TableName.EndsWith(" Values");
        }

        /// <summary>
        /// Adds a property row to the table.
        /// </summary>
        private static void AddPropertyRow(Table table, PropertyAPIDescription property)
        {
            string name = property.Name;
            // The pipe is joined unescaped; EnsureMarkup(true) below is applied to every cell
            // before it is added.
            string type = string.Join(" | ", property.Type);
            string required = property.Required == RequiredEnum.Required ? "Required" : "Optional";
            string description = string.IsNullOrWhiteSpace(property.Description) ? "" : property.Description;
            string notes = string.IsNullOrWhiteSpace(property.Notes) ? "" : property.Notes;

            table.AddRow(name.EnsureMarkup(true), type.EnsureMarkup(true), required.EnsureMarkup(true), description.EnsureMarkup(true), notes.EnsureMarkup(true));
        }

        /// <summary>
        /// Adds an enum value row to the table.
        /// </summary>
        private static void AddEnumValueRow(Table table, EnumAPIValue enumValue)
        {
            table.AddRow(EnumValueToString(enumValue).EnsureMarkup(true));
        }

        /// <summary>
        /// Converts an enum value to its display representation.
        /// </summary>
        private static string EnumValueToString(EnumAPIValue value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("- ");
            sb.Append($"{value.Name}");

            if (!TextUtils.IsEmpty(value.Description)) sb.Append($": {value.Description}");

            if (!TextUtils.IsEmpty(value.Value)) sb.Append($" = {value.Value}");

            if (!TextUtils.IsEmpty(value.Notes)) sb.Append($" ({value.Notes})");

            return sb.ToString();
        }
    }
}
