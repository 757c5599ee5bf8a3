/*
 * Renders a list of T as a paged Spectre.Console table with one highlighted row. UpdateTable is
 * the entry point: it stores the items, checks whether the data, page or current line changed
 * since the last render, and only then configures columns, fills the rows of the current page and
 * rewrites the title. Columns come from the keys of TableConfig.ColumnConfigs, each matched to a
 * property of T by name. Widths come from the longest formatted value seen per column and can be
 * trimmed to fit MaxTableWidth. HandlePagingInput, GotoLine and GoToPage move the page and line
 * state that the next render reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using Spectre.Console;
using Table = Spectre.Console.Table;
using AnsiConsoleExt = tornevo.Core.API.Utils.AnsiConsoleExt;


namespace tornevo.Core.Output.ConsoleEx {


  public class TableAdv<T> : IAutoUpdatable {
    /// <summary>
    /// Property-to-attribute map for T, taken from ORMObject.ModelAttributes; null until the first
    /// ConfigureTable call, which doubles as the "columns not built yet" flag.
    /// </summary>
    private Dictionary<System.Reflection.PropertyInfo, AllAttrs> _propAttr { get; set; }

    // State tracking fields
    private int _currentPage = 1;
    private IList<T> _items = new List<T>();
    private int _pageSize;
    private Table _table;
    private Dictionary<string, TableColumnMetadata> _columns { get; set; } = new();
    private readonly TableConfig _config;
    private readonly Action<Table, IEnumerable<T>> _updateTableFunc;
    private bool _autoUpdateEnabled;

    public bool GetAutoUpdateEnabled() {
      return _autoUpdateEnabled;
    }

    public bool SetAutoUpdateEnabled(bool value) {
      // Returns the value just assigned, not the previous one.
      return _autoUpdateEnabled = value;
    }
    

    public TableConfig GetConfig() {
      return _config;
    }

    public void SetPageSize(int value) {
      _pageSize = value;
    }

    public ColumnConfig GetColumn(string columnName) {
      // Returns null rather than creating an entry; EnsureColumnConfig is the variant that adds a
      // default config.
      return _config.ColumnConfigs.TryGetValue(columnName, out var cfg) ? cfg : null;
    }


    public void SetColumnConfig(string columnName, ColumnConfig config) {
      _config.ColumnConfigs[columnName] = config;
    }

    /// <summary>
    /// Snapshot of the last rendered state; UpdateTable compares against these to decide whether a
    /// redraw is needed.
    /// </summary>
    private IList<T> _lastRenderedItems;
    private int _lastRenderedPage;
    private int _lastCurrentLine;


    public int CurrentPage => _currentPage;

    /// <summary>
    /// Rounds up so a partial last page counts, e.g. 25 items with page size 10 gives 3 pages.
    /// </summary>
    public int TotalPages => (int)Math.Ceiling((double)_items.Count / _pageSize);
    /// <summary>
    /// Absolute 1-based line across all items, not within the page.
    /// </summary>
    public int CurrentLine { get; internal set; }


    public int CurrentLineInPage => CurrentLine % _pageSize == 0 ? _pageSize : CurrentLine % _pageSize;
    public bool AlwaysForceUpdate { get; set; }

    public TableAdv(int pageSize, Action<Table, IEnumerable<T>> updateTableFunc, TableConfig config = null) {
      _table = new Table();
      _pageSize = pageSize;
      _updateTableFunc = updateTableFunc;
      _config = config ?? new TableConfig();
      _currentPage = 1;
    }

    public Table GetTable() {
      return _table;

    }

    private int? _lastDataHash;


    public IEnumerable<T> GetCurrentPageItems() {
      // Pages are 1-based, so page 3 with page size 10 skips 20 items and takes up to 10.
      return _items?.Skip((_currentPage - 1) * _pageSize).Take(_pageSize) ?? new List<T>();
    }


    public bool UpdateTable(Table table, IList<T> items = null, string baseTitle = null) {
      // The passed table replaces the stored one even when nothing is rendered, so GotoLine later
      // draws into this table.
      _table = table;

      if(items != null)
        _items = items;
      else {
        // A null list leaves the previous items in place and reports no change.
        return false;
      }

      // Moving the cursor or the page alone also forces a redraw, because the highlighted row or
      // the row set differs.
      bool hasChanged= HasDataChanged(_items) || CurrentLine != _lastCurrentLine || _currentPage != _lastRenderedPage;

      if(hasChanged) {
        // Apply basic configuration
        ConfigureTable(table);
        RenderTableContent(table, GetCurrentPageItems());

        // Track state
        _lastRenderedItems = new List<T>(_items);
        _lastRenderedPage = _currentPage;
        _lastCurrentLine = CurrentLine;
        // The title is rewritten only on a redraw, so its timestamp shows the time of the last
        // real change.
        UpdateTableTitle(table, baseTitle);

      }
      return hasChanged;
    }

    // Core configuration methods
    private void ConfigureTable(Table table) {
      table.Border = _config.Border;
      table.Expand = _config.ExpandToFit;

      // Create properties and columns only if needed (first time or when changed)
      if(_propAttr == null) {
        // Columns are built once; later config edits to column keys are not picked up after this.
        CreateProperties();
      }

      // Calculate widths and configure columns
      CalculateColumnWidths();
      // Width trimming runs after CalculateColumnWidths because it reads each column's
      // LongestText.
      if(_config.BestColumnWidths)
        OptimizeColumnWidths();

      ConfigureColumns(table);
    }

    private void CreateProperties() {
      var colConfigs = _config.ColumnConfigs;

      var lookup = typeof(T);
      var all = ORMObject.GetOrderedProps(lookup, true);
      var ocol = all.ToArray();
      _propAttr = ORMObject.ModelAttributes[lookup];



      // Only configured column keys become columns; the property is the one whose name matches the
      // key under EqNoCase. The TableColumn starts null and is created in ConfigureColumns.
      _columns = colConfigs.Where(c => true).ToDictionary(
          x => x.Key,
          x => new TableColumnMetadata(
              x.Value,
              _propAttr.FirstOrDefault(p => p.Key.Name.EqNoCase(x.Key)).Key,
              null
          )
      );
    }

    private void CalculateColumnWidths() {
      // Scans every item, not just the current page, so column widths stay stable while paging.
      foreach(var item in _items) {
        foreach(var (columnName, column) in _columns) {
          try {
            var prop = column.PropertyInfo;
            var value = prop.GetValue(item);

            string str = null;
            if(column.ColConfig.Serialize != null && value != null)
              str = column.ColConfig.Serialize(value);
            else
              str = value?.ToString() ?? "NULL";
            // Markup is stripped so that tags do not count toward the visible width.
            str = str?.RemoveMarkup();
            var width = str.Length;

            // LongestText only ever grows, because nothing resets it between calls.
            if(column.LongestText.Length < width) {
              column.LongestText = (Math.Max(column.LongestText.Length, width), str);
            }
          } catch(Exception ex) {
            throw ex;
          }

        }
      }
    }


    public enum DataChangeStrategy {
      Default


    }

    public enum OptimizeColumnStrategy {
      ReduceAll = 0,
      ReduceLongest = 1,
    }
    private void OptimizeColumnWidths(OptimizeColumnStrategy strategy = OptimizeColumnStrategy.ReduceLongest) {
      var values = _columns.Values;
      if(values.Count() == 0)
        return;
      // Name of the column with the longest content; with ReduceLongest it is the only column that
      // gets shrunk.
      var longestColumn = _columns.MaxBy(x => x.Value.LongestText.Length).Key;
      int totalWidth = 0;
      var exceeding = new List<TableColumnMetadata>();
      int borderSpacing = 1;
      int tablePaddingMargin = 2;
      foreach(var (columnName, metadata) in _columns) {
        var column = metadata.ColConfig;
        var width = metadata.LongestText;

        // Worked example: two columns with longest 20 and 50 and no limits add up to 23 + 53 = 76.
        // If ExpandToFit caps MaxTableWidth at a console width of 75, the excess of 1 is taken
        // from the longest column, so its MaxWidth becomes 49.
        int columnWidth = Math.Min(width.Length, column?.MaxWidth ?? width.Length);

        if(column?.MaxLinesWrap > 0) {
          // A wrapped column needs only a share of its length per line, e.g. 60 characters over 3
          // lines gives 20, but never less than 10.
          columnWidth = Math.Max(columnWidth / column.MaxLinesWrap, 10);
        }

        totalWidth += columnWidth + borderSpacing + tablePaddingMargin;
        if(column == null || column.MaxWidth == null || column.MaxWidth > columnWidth)
          if(strategy == OptimizeColumnStrategy.ReduceAll || (strategy == OptimizeColumnStrategy.ReduceLongest && longestColumn == columnName))
            exceeding.Add(metadata);
      }

      if(_config.ExpandToFit) {
        // This overwrites the shared config's MaxTableWidth, so the value persists into later
        // renders and into anyone else holding this TableConfig.
        _config.MaxTableWidth = Math.Min(TableConfig.ConsoleWidth, totalWidth);
      }

      if(totalWidth > _config.MaxTableWidth && exceeding.Any()) {
        int excess = totalWidth - _config.MaxTableWidth;
        // The excess is split evenly with integer division across the chosen columns, and each
        // shrunk column keeps at least 10.
        int reduction = excess / exceeding.Count;

        foreach(var column in exceeding) {
          // The new limit is written into the ColumnConfig itself, so later width passes and
          // FormatCellValue truncation both see it.
          column.ColConfig.MaxWidth = Math.Max(10,
              column.LongestText.Length - reduction);
        }
      }
    }

    private void ConfigureColumns(Table table) {
      foreach(var (columnName, column) in _columns) {
        // Sanitize column name to prevent markup issues
        var header = Markup.Escape(columnName);
        var configColumn = column.ColConfig;
        var prop = column.PropertyInfo;
        var width = column.LongestText;
        var adjustedWidth = GetAdjustedWidth(width.Length, configColumn?.MaxWidth);

        // Existing columns are reused and only resized, so rows already added keep their column
        // positions.
        if(column.TableColumn != null) {
          if(column.TableColumn.Width != adjustedWidth) {
            column.TableColumn.Width = adjustedWidth;
          }
        } else {
          var tableColumn = new TableColumn(header)
              .Width(adjustedWidth)
              .Padding(1, 1);
          column.TableColumn = tableColumn;

          // An explicit alignment wins; otherwise numeric columns are right-justified.
          if(configColumn?.Alignment.HasValue == true)
            tableColumn.Alignment(configColumn.Alignment.Value);
          else if(configColumn?.IsNumeric == true)
            tableColumn.Alignment(Justify.Right);

          table.AddColumn(tableColumn);
        }
      }
    }

    /// <summary>
    /// Adds an empty ColumnConfig under the name if none exists and returns the stored instance, so
    /// the caller's edits go straight into the config.
    /// </summary>
    private ColumnConfig EnsureColumnConfig(string columnName) {
      var configs = _config.ColumnConfigs;

      if(!configs.ContainsKey(columnName)) {
        configs.Add(columnName, new ColumnConfig());
      }

      return configs[columnName];
    }

    public void RenderTableContent(Table table, IEnumerable<T> items) {
      // Rows are cleared and rebuilt completely, so the rendered rows always match the items
      // passed in.
      Console.CursorVisible = false;
      while(table.Rows.Count>0)
        table.Rows.RemoveAt(0);

      int lineNumber = 0;
      foreach(var item in items) {
        lineNumber++;
        var cells = _columns.Select(col => {
          var prop = col.Value.PropertyInfo;
          var value = prop.GetValue(item);
          // lineNumber counts from 1 within the page, matching CurrentLineInPage, so exactly one
          // row on the page can be highlighted.
          return new Markup(FormatCellValue(value, col.Value.ColConfig,
              CurrentLineInPage == lineNumber));
        }).ToArray();

        table.AddRow(cells);
      }
    }

    private void UpdateTableTitle(Table table, string baseTitle) {
      // Without a base title, the existing title is cut at the first '(' to drop the old " (Page
      // x/y)" suffix before a new one is appended.
      var title = baseTitle ?? table.Title?.Text?.Split('(')[0].Trim() ?? string.Empty;
      var pageInfo = TotalPages > 1
          ? $" (Page {_currentPage}/{TotalPages})"
          : "";
      var postDate = Configuration.Now.ToDefaultString();
      table.Title = new TableTitle(AnsiConsoleExt.AnsiConsoleExt.AnsiColor(title, ConsoleColor.Yellow) + pageInfo + " " + postDate); // Set the table caption
    }

    /// <summary>
    /// With no configured maximum, widths up to 30 pass through, and longer content is capped at
    /// DefaultMaxWidth, e.g. 450 with the default 400 gives 400.
    /// </summary>
    private int GetAdjustedWidth(int contentWidth, int? configuredMax) {
      if(configuredMax.HasValue)
        return Math.Min(contentWidth, configuredMax.Value);

      // Smart default width calculation
      return contentWidth switch {
        <= 12 => contentWidth, // Small content: no constraint
        <= 30 => Math.Min(contentWidth, 500), // Medium content
        _ => Math.Min(contentWidth, _config.DefaultMaxWidth) // Large content: apply default
      };
    }

    private string FormatCellValue(object value, ColumnConfig config, bool isCurrentLine) {
      // Null is shown as grey markup, not through Serialize.
      if(value == null) return "[grey]NULL[/]";

      string str = value.ToString();

      // Apply numeric formatting
      if(config?.IsNumeric == true && decimal.TryParse(str, out decimal num)) {
        str = num.ToString(config.Format ?? "G");
      } else
      if(config.Serialize != null) {
        var res = config.Serialize(value) ;
        if(res != null)
          str = res;
      }

      // Sanitize control characters
      str = str.Replace("\t", "→")
              .Replace("\n", "↵")
              .Replace("\r", "");


      // Handle text wrapping/truncation

      if(config != null && config.MaxWidth != null) {
        // Truncation keeps the total at MaxWidth, e.g. a MaxWidth of 6 turns "1234567" into
        // "123...".
        if(config.MaxLinesWrap > 0)
          str = TableAdv<T>.WrapText(str, config.MaxWidth.Value, config.MaxLinesWrap);
        else if(str.Length > config.MaxWidth)
          str = str.Substring(0, config.MaxWidth.Value - 3) + "...";
      } else if(str.Length > _config.DefaultMaxWidth) {
        // Default truncation for very long values
        str = str.Substring(0, _config.DefaultMaxWidth - 3) + "...";
      }

      if(isCurrentLine)
        str = AnsiConsoleExt.AnsiConsoleExt.AnsiColor(str, ConsoleColor.Black, ConsoleColor.White);
      return str;
    }

    /// <summary>
    /// Greedy word wrap that never splits words. Example with width 10 and maxLines 2: "aa bbbb
    /// cccc dddd" becomes "aa bbbb" and "cccc dddd". A word that overflows on the last allowed line
    /// stops the loop, and the remaining words are dropped.
    /// </summary>
    private static string WrapText(string text, int width, int maxLines) {
      if(string.IsNullOrEmpty(text)) return text;

      var words = text.Split(' ');
      var lines = new List<string>();
      var currentLine = new List<string>();
      int currentLength = 0;

      foreach(var word in words) {
        if(currentLength + word.Length + (currentLength > 0 ? 1 : 0) <= width) {
          if(currentLength > 0) {
            currentLength++;
            currentLine.Add(" ");
          }
          currentLine.Add(word);
          currentLength += word.Length;
        } else {
          if(lines.Count < maxLines - 1) {
            lines.Add(string.Concat(currentLine));
            currentLine.Clear();
            currentLine.Add(word);
            currentLength = word.Length;
          } else {
            // Truncate at the last line
            var lastLine = string.Concat(currentLine);
            // The current line is cut to width - 3 and given "..." only if it is longer than that;
            // otherwise it is kept as is without an ellipsis.
            if(lastLine.Length > width - 3)
              lastLine = lastLine.Substring(0, width - 3) + "...";
            lines.Add(lastLine);
            break;
          }
        }
      }

      if(currentLine.Any() && lines.Count < maxLines)
        lines.Add(string.Concat(currentLine));

      return string.Join("\n", lines);
    }


    /// <summary>
    /// Moves one page left or right within 1..TotalPages and leaves CurrentLine unchanged; the
    /// return value tells the caller whether a redraw is worth doing.
    /// </summary>
    public bool HandlePagingInput(ConsoleKeyInfo key) {
      var prevPage = _currentPage;
      if(key.Key == ConsoleKey.LeftArrow && _currentPage > 1)
        _currentPage--;
      else if(key.Key == ConsoleKey.RightArrow && _currentPage < TotalPages)
        _currentPage++;
      return prevPage != _currentPage;
    }

    // Enhanced strategy-based change detection
    private bool HasDataChanged(IList<T> newItems, DataChangeStrategy strategy = DataChangeStrategy.Default) {
      if(_lastRenderedItems == null || newItems == null) return true;
      if(_lastRenderedItems.Count != newItems.Count) return true;

      switch(strategy) {
      default:
        // The one-argument call binds to the parameterless overload below, because overload
        // resolution prefers the candidate without defaulted parameters.
        return HasDataChanged(newItems);
      }
    }

    // Helper methods for different strategies
    private int ComputeCollectionHash(IList<T> items) {
      // Order-sensitive rolling hash, e.g. item hashes 5 and 7 give (17·23+5)·23+7 = 9115.
      // Reference types without a GetHashCode override hash by identity, so only swapped instances
      // register.
      return items.Aggregate(17, (hash, item) => hash * 23 + (item?.GetHashCode() ?? 0));
    }


    private bool HasDataChanged(IList<T> newItems) {
      if(_lastRenderedItems == null || newItems == null) return true;
      if(_lastRenderedItems.Count != newItems.Count) return true;

      // For types implementing any IEquatable<>, items are compared element by element; otherwise
      // the stored hash decides, and a new hash is saved as it is found.
      if(typeof(T).GetInterface("IEquatable`1") != null) {
        return !_lastRenderedItems.SequenceEqual(newItems);
      } else {
        var newHash = ComputeCollectionHash(newItems);
        if(_lastDataHash != newHash) {
          _lastDataHash = newHash;
          return true;
        }
      }

      return false;
    }

    public void GotoLine(int lineNumber) {
      // Clamps to 1 and to the full page capacity rather than the item count, then redraws rows at
      // once without touching the page or the title.
      CurrentLine = Math.Max(Math.Min(lineNumber, TotalPages * _pageSize), 1);
      RenderTableContent(_table, GetCurrentPageItems());
    }


    public void GoToPage(int page, int currentLineInPage) {
      if(page != _currentPage) {
        _currentPage = Math.Min(Math.Max(1, page), TotalPages);
        int currentLine = (_currentPage - 1) * _pageSize + currentLineInPage;
        CurrentLine = Math.Max(Math.Min(currentLine, _items.Count), 1);
      }
    }
  }

  public class TableColumnMetadata {
    public TableColumnMetadata(ColumnConfig colConfig, System.Reflection.PropertyInfo propertyInfo, TableColumn tableColumn) {
      ColConfig = colConfig;
      PropertyInfo = propertyInfo;
      TableColumn = tableColumn;
    }

    public ColumnConfig ColConfig { get; private set; }
    public System.Reflection.PropertyInfo PropertyInfo { get; private set; }
    public TableColumn TableColumn { get; set; }

    /// <summary>
    /// Length and text of the widest formatted value seen; starts as (0, null) and is filled by
    /// CalculateColumnWidths.
    /// </summary>
    public (int Length, string Text) LongestText { get; set; }
  }


  public class TableConfig {
    public TableConfig(int? maxtablewidth=null, TableBorder border = null) {
      // Defaults to the console width at construction time; ConsoleWidth itself is re-read on
      // every access.
      MaxTableWidth = maxtablewidth ?? ConsoleWidth;
      Border = border ?? TableBorder.Minimal;
    }

    public int MaxTableWidth { get; set; }
    public static int ConsoleWidth => Console.WindowWidth - 5;
    public bool BestColumnWidths { get; set; } = false;

    public bool ExpandToFit { get; set; } = true;
    public TableBorder Border { get; set; } // Minimal, Double, Rounded
    public int DefaultMaxWidth { get; set; } = 400;

    public Dictionary<string, ColumnConfig> ColumnConfigs { get; set; } = new();

    // Fluent configuration methods
    public TableConfig SetBestColumnWidths(bool bestColumnWidths) {
      this.BestColumnWidths = bestColumnWidths;
      return this;
    }

    public TableConfig SetMaxTableWidth(int maxTableWidth) {
      this.MaxTableWidth = maxTableWidth;
      return this;
    }

    public TableConfig SetExpandToFit(bool expandToFit) {
      this.ExpandToFit = expandToFit;
      return this;
    }

  }

}
