/*
 * Renders a sequence of objects as one Spectre table, with one row per object and one cell per
 * public readable property, which the base class's GetPropertyInfo reads by reflection and
 * FormatValue turns into markup. The fluent With methods set the title, the display mode and a
 * property-name filter before Render runs. Render either writes straight to AnsiConsole and
 * returns null, or returns the table as text when the output mode is Text. An empty sequence
 * produces a yellow "No records found" panel instead of a table.
 */
using Spectre.Console;
using Table = Spectre.Console.Table;

namespace tornevo.Core.API.Utils.AnsiConsoleExt
{
    public class CollectionReport<T> : ReportBuilder where T : class
    {
        /// <summary>
        /// The sequence is enumerated several times (by Any, First and the row loop), so a lazy
        /// query runs again on each pass.
        /// </summary>
        private readonly IEnumerable<T> _records;
        private string _title;
        private List<string> _propertiesFilter;
        private PropertyDisplayMode _displayMode = PropertyDisplayMode.KeyValuePairs;

        public CollectionReport(IEnumerable<T> records)
        {
            _records = records ?? throw new ArgumentNullException(nameof(records));
            // Default title from the element type, for example "Order Collection" when T is Order.
            _title = typeof(T).Name + " Collection";
            _propertiesFilter = new List<string>();
        }

        public CollectionReport<T> WithDisplayMode(PropertyDisplayMode displayMode)
        {
            _displayMode = displayMode;
            return this;
        }

        public CollectionReport<T> WithTitle(string title)
        {
            _title = title;
            return this;
        }

        public CollectionReport<T> WithProperties(params string[] propertyNames)
        {
            // Replaces any earlier filter rather than adding to it; calling this with no names
            // leaves an empty list, which turns filtering off.
            _propertiesFilter = propertyNames.ToList();
            return this;
        }

        public override string Render()
        {
            // For empty collections, return a message
            if (!_records.Any())
            {
                var emptyPanel = new Panel("No records found")
                    .Header(_title)
                    .BorderColor(Spectre.Console.Color.Yellow);

                // Empty input ends here, so no columns are built from a missing sample.
                if (OutputMode == ReportOutput.Console)
                {
                    AnsiConsole.Write(emptyPanel);
                    return null;
                }
                else
                {
                    return RenderInTextControl(emptyPanel);
                }
            }

            // Get a sample record to determine columns
            var sample = _records.First();
            // Column headers come from the first record only, while each row later reads its own
            // record's runtime type; headers and cells line up only when every record exposes the
            // same properties in the same order.
            var properties = GetPropertyInfo(sample);

            // Apply property filters if specified
            if (_propertiesFilter.Any())
            {
                // Matching is case-sensitive and keeps reflection order, not the order the names
                // were given in.
                properties = properties.Where(p => _propertiesFilter.Contains(p.property.Name));
            }

            // Create the table
            var table = new Table().Border(TableBorder.Rounded).Title(_title);

            // Add columns based on the display mode
            if (_displayMode == PropertyDisplayMode.KeyValuePairs)
            {
                // In key-value mode, we add one column for each property
                foreach (var prop in properties)
                {
                    var info = prop.property;
                    table.AddColumn($"[blue]{info.Name}[/]");
                }
            }
            else // Compact display mode
            {
                // In compact mode, we add one generic column for each value
                int i = 1;
                foreach (var prop in properties)
                {
                    // Headers are numbered from 1, so three kept properties give "Value 1", "Value
                    // 2" and "Value 3".
                    table.AddColumn($"[green]Value {i++}[/]");
                }
            }

            // Add rows for each record
            foreach (var record in _records)
            {
                // The same filter as for the headers is applied again here so that each row has as
                // many cells as there are columns.
                var rowProps = GetPropertyInfo(record);

                // Apply property filters if specified
                if (_propertiesFilter.Any())
                {
                    rowProps = rowProps.Where(p => _propertiesFilter.Contains(p.property.Name));
                }

                // FormatValue escapes markup and formats nulls, dates, booleans and numbers before
                // the cells are added.
                var values = rowProps.Select(p => FormatValue(p.value)).ToArray();
                table.AddRow(values);
            }

            //if we export to console
            if (OutputMode == ReportOutput.Console)
            {
                AnsiConsole.Write(table);
                return null;
            }
            else
            {
                // Text mode returns the rendered table as a string for the caller to place where
                // it needs.
                var result = RenderInTextControl(table);
                return result ;
            }

        }
    }
}
