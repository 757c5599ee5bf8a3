using System;
using System.Collections.Generic;
using tornevo.Core.API;

namespace tornevo.Core.Output.ConsoleEx;

public interface ITableLayoutComponent<T>
{

    protected int PageSize { get; set; }

    protected TableAdv<T> _table { get; set; }

    protected Spectre.Console.Table CreateEmptyTable();

    /// <summary>
    /// The default implementation returns null, so implementers must supply their own data.
    /// </summary>
    protected Result<List<T>> GetData()
    {
        return null;
    }
}
