/*
 * Makes a Spectre table focusable by drawing its border yellow when focused and grey otherwise.
 * Keys are passed to an optional OnKeyPress callback. It never has nested elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spectre.Console;
using Table = Spectre.Console.Table;

namespace tornevo.Core.Output.ConsoleEx;

public class FocusableTable : IFocusable
{
    private Table _table;
    private bool _isFocused;

    public string Id { get; }

    public bool IsFocused
    {
        get => _isFocused;
        set
        {
            _isFocused = value;
            UpdateTableStyle();
        }
    }

    public Func<ConsoleKeyInfo, bool> OnKeyPress { get; set; }

    public FocusableTable(string id, Table table)
    {
        Id = id;
        _table = table;
        // Since _isFocused starts false, a new table gets a grey border straight away.
        UpdateTableStyle();
    }

    private void UpdateTableStyle()
    {
        _table.BorderStyle(new Style
        {
            Foreground = _isFocused ? Color.Yellow : Color.Grey
        });
    }

    public bool HandleKey(ConsoleKeyInfo key)
    {
        // Without a callback, every key counts as unhandled.
        return OnKeyPress?.Invoke(key) ?? false;
    }

    public IEnumerable<IFocusable> GetNestedFocusables()
    {
        return Enumerable.Empty<IFocusable>();
    }

    public bool HasNestedFocusables => GetNestedFocusables().Any();

    // Method to get the current table
    public Table GetTable() => _table;

    // Method to update the table contents
    public void UpdateTable(Table newTable)
    {
        // A replacement table gets the current focus colour applied to it.
        _table = newTable;
        UpdateTableStyle();
    }
}
