/*
 * Renders a dictionary as a Spectre table with the key in the first column and the value's public
 * readable properties, read by reflection, in the columns after it. Fluent With methods set the
 * title, the key column header, the display mode, the border style, a property filter and an
 * optional footer object that becomes a totals row. Render builds the headers from the first value
 * and then adds one row per entry, followed by the footer row. In Console mode on a terminal the
 * table is written to AnsiConsole and null is returned; otherwise its text is returned.
 */
using Spectre.Console;
using System;
using System.Collections.Generic;
using System.Linq;
using Spectre.Console.Rendering;
using Table = Spectre.Console.Table;

namespace tornevo.Core.API.Utils.AnsiConsoleExt
{
    public class DictionaryReport<TKey, TValue> : ReportBuilder where TValue : class
    {
        private readonly Dictionary<TKey, TValue> _records;
        private string _title;
        private List<string> _propertiesFilter;
        private PropertyDisplayMode _displayMode = PropertyDisplayMode.KeyValuePairs;
        private string _keyColumnName = "Key";
        private bool _showRowSeparators = false;
        private bool _showFooters = false;
        /// <summary>
        /// The footer is an instance of the value type, and its property values fill the last row.
        /// </summary>
        private TValue _footerValues = null;

        public DictionaryReport(Dictionary<TKey, TValue> records)
        {
            _records = records ?? throw new ArgumentNullException(nameof(records));
            _title = typeof(TValue).Name + " Dictionary";
            _propertiesFilter = new List<string>();
        }

        public DictionaryReport<TKey, TValue> WithDisplayMode(PropertyDisplayMode displayMode)
        {
            _displayMode = displayMode;
            return this;
        }

        public DictionaryReport<TKey, TValue> WithTitle(string title)
        {
            _title = title;
            return this;
        }

        public DictionaryReport<TKey, TValue> WithKeyColumnName(string keyColumnName)
        {
            _keyColumnName = keyColumnName;
            return this;
        }

        public DictionaryReport<TKey, TValue> WithRowSeparators()
        {
            _showRowSeparators = true;
            return this;
        }

        /// <summary>
        /// A null footer object turns the flag on, but Render still skips the footer row.
        /// </summary>
        public DictionaryReport<TKey, TValue> WithFooter(TValue footerValues)
        {
            _showFooters = true;
            _footerValues = footerValues;
            return this;
        }

        public DictionaryReport<TKey, TValue> WithProperties(params string[] propertyNames)
        {
            _propertiesFilter = propertyNames.ToList();
            return this;
        }

        public Dictionary<TKey, TValue> GetRecords()
        {
            return _records;
        }

        public override string Render()
        {
            // For empty dictionaries, return a message
            if (!_records.Any())
            {
                var emptyPanel = new Panel("No records found")
                    .Header(_title)
                    .BorderColor(Spectre.Console.Color.Yellow);

                if (OutputMode == ReportOutput.Console)
                {
                    AnsiConsole.Write(emptyPanel);
                    return null;
                }
                else
                {
                    // Text output for the empty case goes through the same extension that
                    // RenderInTextControl wraps.
                    return emptyPanel.ExportTextWithAlterConsole();
                }
            }

            // Get a sample value to determine columns
            var sample = _records.First().Value;
            // Headers are taken from the first entry's value, so values of a different runtime
            // type may produce rows that do not line up with them.
            var properties = GetPropertyInfo(sample);

            // Apply property filters if specified
            if (_propertiesFilter.Any())
            {
                // Names are matched without regard to case, but ordering uses the case-sensitive
                // IndexOf, so a name matched only by case gets -1 and sorts first; for example,
                // with the filter ["Name","count"], Count (-1) comes before Name (0).
                properties = properties.Where(p => _propertiesFilter.ContainsNoCase(p.property.Name))
                    .OrderBy(p => _propertiesFilter.IndexOf(p.property.Name));
            }

            // Create the table
            var table = new Table().Border(TableBorder.Rounded).Title(_title);

            // Add separators if requested
            if (_showRowSeparators)
            {
                // This only changes the border to square with grey lines.
                table.Border(TableBorder.Square);
                table.BorderStyle(new Style(Color.Grey));
            }

            // Add the key column
            table.AddColumn($"[blue]{_keyColumnName}[/]");

            // Add columns based on the display mode
            if (_displayMode == PropertyDisplayMode.KeyValuePairs)
            {
                foreach (var prop in properties)
                {
                    var info = prop.property;
                    table.AddColumn($"[blue]{info.Name}[/]");
                }
            }
            else // Compact display mode
            {
                int i = 1;
                foreach (var prop in properties)
                {
                    // The key column keeps its name in compact mode, so three properties give
                    // headers Key, Value 1, Value 2 and Value 3.
                    table.AddColumn($"[green]Value {i++}[/]");
                }
            }

            // Add rows for each record
            foreach (var entry in _records)
            {
                // Each row repeats the header filter and ordering so that its cells match the
                // columns.
                var rowProps = GetPropertyInfo(entry.Value);

                // Apply property filters if specified
                if (_propertiesFilter.Any())
                {
                    rowProps = rowProps.Where(p =>_propertiesFilter.ContainsNoCase(p.property.Name)).OrderBy(p=> _propertiesFilter.IndexOf(p.property.Name));
                }

                // The key goes through FormatValue as well, so a bool key shows as Yes or No and a
                // DateTime key in the fixed date pattern.
                var rowValues = rowProps.Select(p => FormatValue(p.value)).ToList();

                // Add key as the first column
                rowValues.Insert(0, FormatValue(entry.Key));
                table.AddRow(rowValues.ToArray());
            }

            // Add footer if specified
            if (_showFooters && _footerValues != null)
            {
                // The footer row goes through the same filter and ordering as the data rows.
                var footerProps = GetPropertyInfo(_footerValues);

                // Apply property filters if specified
                if (_propertiesFilter.Any())
                {
                    footerProps = footerProps.Where(p =>_propertiesFilter.ContainsNoCase(p.property.Name)).OrderBy(p=> _propertiesFilter.IndexOf(p.property.Name));
                }

                var footerValues = footerProps.Select(p => FormatValue(p.value)).ToList();

                // Add the totals label for the key column
                footerValues.Insert(0, tornevo.Core.DataTypes.Infrastructure.Database.DataMigration.DataTableStats.TotalsName);
                // The key cell holds a shared totals label, and the cells after it hold the footer
                // object's formatted properties.
                table.AddRow(footerValues.ToArray());
            }

            // Export the table to the appropriate output
            if (OutputMode == ReportOutput.Console && Configuration.ConsoleOut.IsTerminal)
            {
                // Console mode writes to the terminal only when the configured output is a
                // terminal; otherwise the text below is returned even in Console mode.
                AnsiConsole.Write(table);
                return null;
            }
            else
            {
                // The true argument is passed to the ExportText extension.
                return table.ExportText(true);
            }
        }
    }
}
