using System;
using System.Collections.Generic;
using System.Threading;
using Spectre.Console;
using tornevo.Core.API;
using Table = Spectre.Console.Table;

namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
/// A layout part that shows the rows GetData returns as a paged table (TableAdv), one page of
/// PageSize rows at a time.
/// </summary>
public abstract class BaseTableLayoutComponent<T> : BaseLayoutComponent, ITableLayoutComponent<T>
{
    protected BaseTableLayoutComponent(CancellationTokenSource cancellationSource) : base(cancellationSource)
    {
    }

    protected int PageSize { get; set; } = 10;

    protected TableAdv<T> _table { get; set; }

    int ITableLayoutComponent<T>.PageSize { get => PageSize; set => PageSize = value; }

    TableAdv<T> ITableLayoutComponent<T>._table { get => _table; set => _table = value; }

    Table ITableLayoutComponent<T>.CreateEmptyTable() => CreateEmptyTable(null);

    Result<List<T>> ITableLayoutComponent<T>.GetData() => GetData();

    /// <summary>
    /// The table drawn in the panel.
    /// </summary>
    protected Table content { get; set; }

    /// <summary>
    /// Creates the paging table with the given columns and returns the Spectre table it fills.
    /// </summary>
    protected Table CreateEmptyTable(TableConfig config)
    {
        _table = new TableAdv<T>(PageSize, UpdateTableRows, config);
        return _table.GetTable();
    }

    protected virtual Result<List<T>> GetData() => new Result<List<T>>(new List<T>());

    protected virtual void UpdateTableRows(Table table, IEnumerable<T> rows) => _table.RenderTableContent(table, rows);

    protected override Result<(Panel panel, bool hasData)> CreatePanel(string? title = null, int? pageSize = null)
    {
        return new Result<(Panel panel, bool hasData)>().ExecuteMerge(() =>
        {
            var result = new Result<(Panel panel, bool hasData)>();
            if (content == null)
                content = CreateEmptyTable(null);
            if (pageSize != null)
                _table.SetPageSize(pageSize.Value);
            var res_data = GetData();
            if (result.Check(res_data).HasErrors)
                return result;
            var changed = _table.UpdateTable(content, res_data.Object, title);
            result.Object = (new Panel(content), changed || AlwaysForceUpdate);
            return result;
        });
    }
}
