using System;
using System.Collections.Generic;
using tornevo.Core.API;

namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
/// A layout part that pages its rows through a TableAdv (BaseTableLayoutComponent implements it).
/// .NET Framework runs no protected or default interface members: the members are public and the
/// default GetData is BaseTableLayoutComponent's.
/// </summary>
public interface ITableLayoutComponent<T>
{

    int PageSize { get; set; }

    TableAdv<T> _table { get; set; }

    Spectre.Console.Table CreateEmptyTable();

    Result<List<T>> GetData();
}
