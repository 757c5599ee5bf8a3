/*
 * Keeps a table column by column. A dictionary maps each header to an MdColumn list of cells, and
 * its keys act as the header row. AddRow splits a row across the columns by position, creating
 * columns it lacks. A cell that is itself an MdTable is moved into TablesRef under a placeholder
 * key, and string cells get Markdown.HasSpecialCharacters escaping. GetArray then builds the
 * jagged array that Markdown.ToMarkdownTable renders, with headers leading each column, transposed
 * unless the table is vertical.
 */
using tornevo.Core.API.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.ArrayExtensions;

namespace tornevo.Core.API
{
    public class MdColumn : List<object>
    {

        public string Header { get; private set; }
        public MdColumn(string header)
        {
            Header = header;
        }

        /// <summary>
        /// A null cell becomes an empty string.
        /// </summary>
        public string[] ToStringArray() => this.Select(x => (x ?? "").ToString()).ToArray();
    }

    public class MdTable : Dictionary<string, MdColumn>
    {

        /// <summary>
        /// Rebuilt from Keys on every access.
        /// </summary>
        public string[] HeaderRow => Keys.ToArray();
        public bool IsVertical { get; set; }
        /// <summary>
        /// Maps a placeholder key to the nested table that Markdown.ToHtml renders in its place.
        /// </summary>
        public Dictionary<string, MdTable> TablesRef { get; set; }
        public MdTable(string[] header = null, bool isvertical = false)
        {
            this.TablesRef = new Dictionary<string, MdTable>();
            this.IsVertical = isvertical;
            if (header != null)
                this.SetHeader(header);
        }

        /// <summary>
        /// Each header becomes an empty column. A header that is already present makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        private void SetHeader(string[] header)
        {
            if (header != null)
            {
                foreach (var cell in header)
                    Add(cell, new MdColumn(cell));
            }
        }



        public MdTable(List<object[]> values, string[] header, bool isvertical = false) : this(header, isvertical)
        {
            if (values != null)
            {
                // With no header given, the first values row becomes the header and is removed
                // from the caller's list. Every remaining row is then added.
                if (!HeaderRow.Any())
                {
                    header = values[0].Select(x => x.ToString()).ToArray();
                    this.SetHeader(header);
                    values.RemoveAt(0);
                }

                AddRows(values);
            }
        }
        public void AddRows(List<object[]> rows)
        {
            for (int i = 0; i < rows.Count; i++)
            {
                AddRow(rows[i]);
            }

        }



        /// <summary>
        /// The keys become headers and the values become a row placed by position.
        /// </summary>
        public void AddRow(Dict dict)
        {
            var keys = dict.Keys.ToArray();
            var values = dict.Values.ToArray();
            SetHeader(keys);
            AddRow(values);
        }

        /// <summary>
        /// Cell i goes to HeaderRow[i], or to a new "header_i" column when there are fewer headers.
        /// For example, a three-cell row on headers A and B creates "header_2". Placeholders and
        /// escaped strings are written back into the caller's row array.
        /// </summary>
        public void AddRow(object[] row)
        {
            for (int i = 0; i < row.Length; i++)
            {
                var column = HeaderRow.Length > i ? HeaderRow[i] : $"header_{i}";

                if (!ContainsKey(column))
                    Add(column, new MdColumn(column));

                var cell = row[i];

                if (cell is MdTable)
                {
                    // A nested table in column A is keyed "[tableref_A]". The row stores that key,
                    // and TablesRef holds the result of Copy(true).
                    var key = GetPlaceholderName("tableref", column);
                    TablesRef.Add(key, cell.Copy(true) as MdTable);
                    row[i] = key;
                }
                else if (cell is string)
                {
                    var safetychar = Markdown.HasSpecialCharacters(cell as string);
                    if (safetychar != null)
                        row[i] = safetychar;
                }


                //add a cell to the specific column
                this[column].Add(row[i]);
            }
        }

        private string GetPlaceholderName(string prefix, string key)
        {
            return $"[{prefix}_{key}]";
        }

        /// <summary>
        /// Transposes the column arrays, so each output row holds one cell from every column,
        /// headers first.
        /// </summary>
        private object[][] CreateHorizontalTable()
        {
            var list = CreateVertivalTable();
            var result = list.TransposeRowsAndColumns();
            return result;

        }

        /// <summary>
        /// ToList copies each column, so inserting the header does not change the stored MdColumn.
        /// A holding [1, 2] and B holding [3, 4] give [[A, 1, 2], [B, 3, 4]], which transposes to
        /// [[A, B], [1, 3], [2, 4]].
        /// </summary>
        private object[][] CreateVertivalTable()
        {
            var rows = new List<List<object>>();
            var columns = Values.Select(x => x.ToList()).ToList();

            if (columns.Count != HeaderRow.Length)
                throw new Exception("column number mismatch");

            for (int i = 0; i < columns.Count; i++)
                columns[i].Insert(0, HeaderRow[i]);

            var result = columns.Select(x => x.ToArray()).ToArray();

            return result;


        }

        public object[][] GetArray()
        {
            return IsVertical ? CreateVertivalTable() : CreateHorizontalTable();
        }
    }
}
