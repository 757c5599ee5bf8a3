/*
 * Builds Spectre.Console tables from the program's table-row entities and from arrays of
 * dictionaries. The public overloads all lead to TableInner. The string-header overloads first
 * turn plain captions into (header, alignment, style) tuples, defaulting to centered
 * EmphasisStyle. TableInner then creates the columns and turns each cell into markup, recursing
 * for nested rows. Property grids pass through CreatePropertyGridLayout first, which turns items
 * into columns. AnsiSQLTable is a separate path that chooses, orders and caps columns before
 * building its own table.
 */
using Spectre.Console;
using Spectre.Console.Rendering;
using tornevo.Core.DataTypes.Entities;
using tornevo.Core.Output.Components;
using Tlk.API.Console;

namespace tornevo.Core.API.Utils.AnsiConsoleExt;

public static class AnsiConsoleTableExtensions
{
    static AnsiConsoleOut Out => Configuration.ConsoleOut;

    /// <summary>
    /// Created on the first read of EmphasisStyle and reused afterwards, so a later change of
    /// Out.Theme does not affect it.
    /// </summary>
    private static Style? _emphasisStyle;
    private static ThemeColors _themeColors;
    public static Style EmphasisStyle => _emphasisStyle ??= new Style(ThemeColors.Emphasis);

    public static ThemeColors ThemeColors => _themeColors ??= new ThemeColors(Theme);
    public static StyleTheme Theme => Out.Theme;
    /// <summary>
    /// Renders one row: RealHeader gives the captions and DataRowValues the only data row. A title,
    /// if given, gets its style from the string-header overload's fallback.
    /// </summary>
    public static Spectre.Console.Table Table(this TableCollectionRow tablerow, bool inherit = false, string? tableTitle = null, Style? styleHeader = null, Justify? align = null)
    {
        var headers = tablerow.RealHeader;
        var data = new List<object[]> { tablerow.DataRowValues.ToArray() };
        return Table(headers, data, inherit, styleHeader, align, (tableTitle, null));
    }
    /// <summary>
    /// Shows one row as a vertical key/value grid. Each header becomes a left-aligned emphasized
    /// key, and the single value row becomes one value column. A gridHeader pair supplies the key
    /// caption and the caption of that value column.
    /// </summary>
    public static Spectre.Console.Table PropertyGrid(this TableCollectionRow tablerow, bool inherit = false, (string? key, string? Items)? gridHeader = null, Justify keyAlign = Justify.Left, Justify valueAlign = Justify.Left, bool? showRowSeparators = null)
    {
        var headers = tablerow.RealHeader;
        var column_headers = headers.Select(x => (x, Justify.Left, EmphasisStyle)).ToArray();

        var data = new List<object[]> { tablerow.DataRowValues.ToArray() };
        return PropertyGridInner(column_headers, data, inherit, showRowSeparators, gridHeader != null ? (gridHeader.Value.key, new[] { gridHeader.Value.Items }) : null, keyAlign: keyAlign, valueAlign: valueAlign)
            .SquareBorder();
    }
    /// <summary>
    /// Captions come from the first element only, so every element is expected to produce the same
    /// columns. With includeIndices, a "#" column is prepended and each row gets its 1-based
    /// position inserted into DataRowValues; three elements get 1, 2 and 3.
    /// </summary>
    public static Spectre.Console.Table Table<T>(this IEnumerable<T> list, bool inherit = false, string? tableTitle = null, bool includeIndices = false, bool rowSeparators = true, StyleTheme? theme = null, Justify align = Justify.Center) where T : ITableCollection, new()
    {
        var fd = list.FirstOrDefault()!;
        var tablerow = fd.GetDataRow(inherit);
        var headers = tablerow.RealHeader;
        if (includeIndices) headers = System.Linq.Enumerable.Concat(["#"], headers).ToArray();
        var table = Table(theme ?? Theme, headers, null, inherit, tableTitle, rowSeparators, align);
        var index = 1;
        // The first element's row was already built for the headers, so it is added here, and the
        // loop below skips it.
        if (includeIndices) tablerow.DataRowValues.Insert(0, index++);
        table.AddRow(tablerow.DataRow.EnsureMarkup());
        foreach (var row in list.Skip(1))
        {
            var tablerow2 = row.GetDataRow(inherit);
            if (includeIndices) tablerow2.DataRowValues.Insert(0, index++);
            table.AddRow(tablerow2.DataRow.EnsureMarkup());
        }

        return table;
    }
    /// <summary>
    /// Looks the theme up in AllThemes. When the entry is null, the header falls back to
    /// EmphasisStyle and the title style to null, which the next overload replaces with
    /// Out.Styles.TableHeaderStyle.
    /// </summary>
    static Spectre.Console.Table Table(StyleTheme theme, string[] headers, List<object[]>? values = null, bool inherit = false, string? tableTitle = null, bool rowSeparators = false, Justify align = Justify.Center)
    {
        var style = AnsiComponentsUtils.AllThemes[theme];
        return Table(headers, values, inherit, style?.TableHeaderStyle ?? EmphasisStyle, align, tableTitle != null ? (tableTitle, style?.TableTitleStyle) : null, rowSeparators);
    }
    public static Spectre.Console.Table Table(string[]? headers, List<object[]>? values = null, bool inherit = false, Style? styleHeader = null, Justify? align = null, (string? content, Style? style)? tableTitle = null, bool rowSeparators = false)
    {
        var column_headers = headers?.SelectToArray(h => (h, align ?? Justify.Center, styleHeader ?? EmphasisStyle));
        var table = Table(column_headers, values, inherit);
        // TableInner defaults separators to off for non-grid tables, so the caller's flag is
        // applied afterwards.
        table.ShowRowSeparators = rowSeparators;
        if (tableTitle != null)
        {
            table.Title = new TableTitle(tableTitle.Value.content?.EnsureMarkup(true) ?? "");
            var style = tableTitle.Value.style ?? Out.Styles.TableHeaderStyle;
            table.Title.SetStyle(style);
        }
        return table;
    }
    public static Spectre.Console.Table Table((string header, Justify align, Style style)[]? headers, List<object[]>? values = null, bool inherit = false)
    {
        return TableInner(headers, values, inherit);
    }
    /// <summary>
    /// Same as the tuple overload of Table, but sets the property-grid flag, so rows are transposed
    /// and separators default to on.
    /// </summary>
    public static Spectre.Console.Table PropertyGridInner((string header, Justify align, Style style)[]? headers, List<object[]>? values = null, bool inherit = false, bool? showRowSeparators = null, (string? key, string?[]? Items)? gridHeader = null, Justify keyAlign = Justify.Left, Justify valueAlign = Justify.Left)
    {
        return TableInner(headers, values, inherit, true, showRowSeparators, gridHeader, keyAlign: keyAlign, valueAlign: valueAlign);
    }
    private static Spectre.Console.Table TableInner((string header, Justify align, Style style)[]? headers, List<object[]>? values = null, bool inherit = false, bool isPropertyGrid = false, bool? showRowSeparators = null, (string? key, string?[]? Items)? gridHeader = null, Justify keyAlign = Justify.Left, Justify valueAlign = Justify.Left)
    {
        showRowSeparators ??= isPropertyGrid;

        (string header, Justify align, Style style)[]? finalHeaders;
        List<object[]>? finalValues;

        // A null or empty header array skips the transposition and leaves the values as plain
        // rows.
        if (isPropertyGrid && headers != null && headers.Length > 0)
        {
            (finalHeaders, finalValues) = CreatePropertyGridLayout(headers, values, gridHeader, keyAlign, valueAlign);
        }
        else
        {
            finalHeaders = headers;
            finalValues = values;
        }

        var column_headers = finalHeaders?.SelectToArray(x => (new Markup(x.header.EnsureMarkup(true), x.style), x.align));

        var ad = new Spectre.Console.Table();

        if (column_headers?.Any() == true) ad.AddColumns(column_headers.Select(x => new TableColumn(x.Item1).Alignment(x.Item2)).ToArray());
        // Headers are hidden when the first caption is empty. The default grid layout uses an
        // empty key caption, so grids without a gridHeader show no header line.
        ad.ShowHeaders = column_headers != null && !string.IsNullOrEmpty(finalHeaders.FirstOrDefault().header);
        if (finalValues?.Any() == true)
        {
            foreach (var row in finalValues)
            {
                // Counts cell positions inside the Select, so that in a property grid the first
                // cell (the field name) takes the key column's style; every other cell gets no
                // style.
                int index = -1;
                var cr = row.Select(x =>
                {
                    index++;
                    var style = index == 0 && isPropertyGrid ? finalHeaders[index].style : null;

                    switch (x)
                    {
                        // A nested row becomes a nested table with the same settings, so inside a
                        // property grid it is itself transposed.
                        case TableCollectionRow tcr:
                            return (IRenderable)TableInner(tcr.RealHeader.Select(h => (h, Justify.Left, EmphasisStyle)).ToArray(), [tcr.DataRowValues?.ToArray()], inherit, isPropertyGrid, showRowSeparators, gridHeader, keyAlign, valueAlign);
                        // A sequence of rows takes its captions from its first element and gets
                        // one data row per element. An empty sequence renders as an empty cell.
                        case IEnumerable<TableCollectionRow> icr:
                            var enumerable = icr.FirstOrDefault();
                            if (enumerable == null) return new Markup("", style);
                            return (IRenderable)TableInner(enumerable.RealHeader.Select(h => (h, Justify.Left, EmphasisStyle)).ToArray(), [.. icr.SelectToList(g => g.DataRowValues?.ToArray())], inherit, isPropertyGrid, showRowSeparators, gridHeader, keyAlign, valueAlign);
                        default:
                            return (IRenderable)new Markup(x?.ToDefaultString(false, null, true, false).EnsureMarkup(true) ?? "", style);
                    }
                }
                ).ToArray();
                // Rows that yield no cells are dropped instead of being added empty.
                if (cr?.Any() != true) continue;
                ad.AddRow(cr);
            }
        }
        ad.ShowRowSeparators = showRowSeparators.Value;
        return ad;
    }
    /// <summary>
    /// Each field becomes a row whose first cell is its name, and each item (value row) becomes a
    /// column. For headers A, B and values [1, 2], [3, 4], the result has columns key, Item 1, Item
    /// 2 and rows [A, 1, 3], [B, 2, 4]. A field missing from a shorter item becomes an empty
    /// string.
    /// </summary>
    private static ((string header, Justify align, Style style)[]? headers, List<object[]> values) CreatePropertyGridLayout((string header, Justify align, Style style)[] headers, List<object[]>? values, (string? key, string?[]? Items)? gridHeader = null, Justify keyAlign = Justify.Left, Justify valueAlign = Justify.Left)
    {
        var fieldNames = headers.Select(x => x.header).ToArray();
        var mainStyles = headers.Select(x => x.style).ToArray();

        var itemCount = values?.Count ?? 0;

        var newHeaders = new List<(string header, Justify align, Style style)>();

        // Without a gridHeader, the key caption and every item caption are empty strings. The
        // "Item n" fallback is then unused, and TableInner hides the header row.
        gridHeader ??= (string.Empty, Enumerable.Repeat(string.Empty, itemCount).ToArray());

        if (gridHeader.Value.key != null)
            newHeaders.Add((gridHeader.Value.key, keyAlign, mainStyles.ElementAt(0)));

        var gridHeaders = gridHeader.Value.Items;

        for (int i = 0; i < itemCount; i++)
        {
            // Items beyond the given captions get a numbered one; a third item without a caption
            // becomes "Item 3".
            var currentGridHeader = gridHeaders is not null && i < gridHeaders.Length ? gridHeaders![i] : $"Item {i + 1}";

            // Value column i borrows the style of field header i + 1, and EmphasisStyle is
            // appended when there are too few. With one field and two items, two styles are
            // appended and both value columns use EmphasisStyle.
            if (mainStyles.Length <= i + 1) mainStyles = mainStyles.Concat(Enumerable.Repeat(EmphasisStyle, 1)).ToArray();

            newHeaders.Add((currentGridHeader, valueAlign, mainStyles.ElementAt(i + 1)));
        }

        var newValues = new List<object[]>();

        for (int fieldIndex = 0; fieldIndex < fieldNames.Length; fieldIndex++)
        {
            var rowData = new List<object> { fieldNames[fieldIndex] };

            for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
            {
                var itemRow = values[itemIndex];
                var fieldValue = fieldIndex < itemRow.Length ? itemRow[fieldIndex] : string.Empty;
                rowData.Add(fieldValue);
            }

            newValues.Add(rowData.ToArray());
        }

        return (newHeaders?.ToArray(), newValues);
    }
    /// <summary>
    /// Empty or null input shows a warning dialog and returns null. Columns are picked by the
    /// filter, ordered, and capped at maxcolumns. A column whose values are all distinct is pinned
    /// first in color as the reference column.
    /// </summary>
    public static IRenderable AnsiSQLTable(Dict[] res, (string[]? includedColumns, string[]? excludedColumns)? filter = null, string? title = null, int? maxcolumns = 1000, bool showschema = false, bool smartdisplay = true, bool promptforpages = true)
    {
        string[] lowpriority = ["NULL", "", "0", "0.00"];
        if (res is null || !res.Any())
        {
            Out.ShowDialog("Empty results", "Warning", OutChoices.OK, DialogType.Warning);
            return null;
        }
        var style = Justify.Left;
        var colors = "blue";
        var wrapcells = false;
        int? cellwidth = 15;
        var rowseparators = true;

        if (showschema)
        {
            // Schema mode replaces the data with one single-entry row per key of the first row,
            // listing the column names under "Field name".
            res = res.First().Select(x => new Dict { { "Field name", x.Key } }).ToArray();
        }

        var table = new Spectre.Console.Table
        {
            ShowRowSeparators = rowseparators
        };
        if (title != null) table.Title = new TableTitle(title.EnsureMarkup(true));


        var firstrow = res.FirstOrDefault();

        // Holds the key count of the first row. It is the default cap and the total in the
        // "Showing x of y" notice.
        var rowcount = res.First().Count;
        maxcolumns ??= rowcount;
        var columnnames = firstrow.Keys.ToArray();

        var accepted_columns = filter?.includedColumns;
        string[]? ignored_columns = null;

        // ignored_columns ends up holding the columns to display: either the include list as given
        // or, with only an exclude list, every first-row key not excluded.
        if (accepted_columns != null && accepted_columns.HasAny(true)) ignored_columns = accepted_columns;
        else
        {
            var excluded_columns = filter?.excludedColumns;
            if (excluded_columns != null && excluded_columns.HasAny(true)) ignored_columns = columnnames.Where(x => !excluded_columns.ContainsNoCase(x, false)).ToArray();
        }
        if (ignored_columns != null) columnnames = firstrow.Keys.Except(ignored_columns).ToArray();

        // Keys whose values never repeat across rows. For rows with ids 1, 2, 3 and a status that
        // repeats, only the id key qualifies.
        var samecontent = from pair in res.SelectMany(dict => dict)
                          group pair by pair.Key into grp
                          where grp.Select(pair => pair.Value).Distinct().Count() == grp.Count()
                          select grp.Key;
        var refcol = samecontent.FirstOrDefault();

        string[]? columnnames2 = ignored_columns;
        if (columnnames2 == null)
        {
            if (smartdisplay)
            {
                // Columns whose first-row value is not in lowpriority come first, and the stable
                // sort keeps the original order within each group; keys a=0, b=5 become b, a.
                columnnames2 = firstrow.OrderByDescending(x => !lowpriority.Contains(x.Value?.ToDefaultString(false, null, false, true) ?? "")).Select(x => x.Key).ToArray();
                columnnames = columnnames2.ToArray();
            }
            else
                columnnames2 = columnnames.Select(x => x.ToLower()).ToArray();
        }
        // The cap is applied after ordering, so with smartdisplay the low-priority columns are
        // dropped first.
        columnnames2 = columnnames2.Take(maxcolumns.Value).ToArray();

        columnnames = columnnames.Where(x => !columnnames2.Contains(x)).ToArray();

        if (columnnames2.Length != rowcount) Out.ShowInfo($"Showing {columnnames2.Length} of {rowcount} columns");

        var headers = columnnames2.Select(x => AnsiConsoleFormat.GetHeaderName(x, cellwidth)).ToList();
        // If the reference column is not already first, it is inserted in front. Either way, the
        // first caption is then replaced by the plain reference name in color, without
        // GetHeaderName's formatting.
        if (refcol != columnnames2[0]) headers.Insert(0, refcol);


        headers[0] = $"[{colors}]{refcol}[/]";

        // All columns are left-aligned, not wrapped, and 15 characters wide.
        table.AddColumns(
            headers.Select(x =>
            {
                TableColumn tc = new(x);
                tc.Alignment(style);
                if (!wrapcells) tc.NoWrap();
                if (cellwidth > 0) tc.Width(cellwidth);
                return tc;
            }).ToArray()
            );

        foreach (var row in res)
        {
            var rows = columnnames2.Select(name =>
            {
                return row[name]?.ToDefaultString(false, null, false, true).EnsureMarkup(true) ?? "";
            }).ToList();

            // Mirrors the header insertion: a placeholder keeps cell positions aligned and is then
            // overwritten with the row's reference value in color.
            if (columnnames2[0] != refcol) rows.Insert(0, $"x");
            rows[0] = $"[{colors}]{row[refcol]}[/]";
            table.AddRow(rows.ToArray());
        }

        var tabletext = "";
        tabletext = table.ExportText(null);
        return table;

    }
}
