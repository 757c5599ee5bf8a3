/*
 * Renders one object's public readable properties, read by reflection through the base class, as a
 * Spectre table. In the vertical layout there is one row per property; in the horizontal layout
 * the property names or generic headers form the columns, and all the values go into a single row.
 * WithOrientation, WithDisplayMode, WithTitle and WithProperties set the layout before Render
 * runs. In Console mode the table is written to AnsiConsole and Render returns null. In Text mode
 * the table's text is written into the inherited TextWriter, and Render returns that writer's full
 * contents.
 */
using Spectre.Console;
using System.Reflection;
using Table = Spectre.Console.Table;

namespace tornevo.Core.API.Utils.AnsiConsoleExt
{
    public class SingleRecordReport<T> : ReportBuilder where T : class
    {
        /// <summary>
        /// A null record is rejected in the constructor, so GetPropertyInfo always gets an object
        /// here.
        /// </summary>
        private readonly T _record;
        private string _title;
        private List<string> _propertiesFilter;
        private ReportOrientation _orientation = ReportOrientation.Vertical;
        private PropertyDisplayMode _displayMode = PropertyDisplayMode.KeyValuePairs;

        public SingleRecordReport(T record)
        {
            _record = record ?? throw new ArgumentNullException(nameof(record));
            _title = typeof(T).Name;
            _propertiesFilter = new List<string>();
        }

        public SingleRecordReport<T> WithOrientation(ReportOrientation orientation)
        {
            _orientation = orientation;
            return this;
        }

        public SingleRecordReport<T> WithDisplayMode(PropertyDisplayMode displayMode)
        {
            _displayMode = displayMode;
            return this;
        }

        public SingleRecordReport<T> WithTitle(string title)
        {
            _title = title;
            return this;
        }

        public SingleRecordReport<T> WithProperties(params string[] propertyNames)
        {
            _propertiesFilter = propertyNames.ToList();
            return this;
        }

        public override string Render()
        {
            // The property sequence is lazy, so every pass over it reads the getters again.
            var properties = GetPropertyInfo(_record);

            // Apply property filters if specified
            if (_propertiesFilter.Any())
            {
                // Case-sensitive matching that keeps reflection order, as in the collection
                // report.
                properties = properties.Where(p => _propertiesFilter.Contains(p.property.Name));
            }

            if (_orientation == ReportOrientation.Vertical)
            {
                RenderVertical(properties);
            }
            else
            {
                RenderHorizontal(properties);
            }

            // TextWriter lives as long as the report, so a second Text-mode Render appends to it
            // and returns both tables.
            return OutputMode == ReportOutput.Text ? TextWriter.ToString() : null;
        }

        private void RenderVertical(IEnumerable<(PropertyInfo property, object value)> properties)
        {
            var table = new Table().Border(TableBorder.Rounded).Title(_title);

            if (_displayMode == PropertyDisplayMode.KeyValuePairs)
            {
                // Standard key-value display
                table.AddColumns("[blue]Property[/]", "[green]Value[/]");

                // Property names go in as plain cells, while values are escaped by FormatValue.
                foreach (var (property, value) in properties)
                {
                    table.AddRow(property.Name, FormatValue(value));
                }
            }
            else
            {
                // Compact display with only values
                table.AddColumn("[green]Value[/]");

                // Compact mode drops the names, so a record with three properties gives three
                // one-cell rows.
                foreach (var (_, value) in properties)
                {
                    table.AddRow(FormatValue(value));
                }
            }

            if (OutputMode == ReportOutput.Console)
            {
                AnsiConsole.Write(table);
            }
            else
            {
                // Writing to TextWriter rather than returning directly lets Render return the
                // accumulated text.
                TextWriter.Write(RenderInTextControl(table));
            }
        }

        private void RenderHorizontal(IEnumerable<(PropertyInfo property, object value)> properties)
        {
            var table = new Table().Border(TableBorder.Rounded).Title(_title);

            if (_displayMode == PropertyDisplayMode.KeyValuePairs)
            {
                // In horizontal mode with key-value display:
                // Create a header with property names
                foreach (var (property, _) in properties)
                {
                    // One header per property, in the same order in which the values are read
                    // below.
                    table.AddColumn($"[blue]{property.Name}[/]");
                }
            }
            else
            {
                // In horizontal mode with compact display:
                // Just add generic columns for values
                foreach (var _ in properties)
                {
                    // Every header is the same plain "Value", unlike the numbered headers in the
                    // collection and dictionary reports.
                    table.AddColumn("[green]Value[/]");
                }
            }

            // Then add the values
            var values = properties.Select(p => FormatValue(p.value)).ToArray();
            // All the values go into one row whose cell count equals the number of columns added
            // above.
            table.AddRow(values);

            if (OutputMode == ReportOutput.Console)
            {
                AnsiConsole.Write(table);
            }
            else
            {
                TextWriter.Write(RenderInTextControl(table));
            }
        }
    }
}
