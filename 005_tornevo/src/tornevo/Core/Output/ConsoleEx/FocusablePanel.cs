/*
 * Wraps one layout region and renders its content inside a bordered panel. When the content is a
 * Table, UpdateContent wraps it in a FocusableTable that carries the key handler stored earlier.
 * SetTableKeyHandler must therefore be called before UpdateContent for the handler to attach. When
 * there is exactly one nested focusable, both focus and keys are passed down to it. In that case
 * the table's own border shows focus, so the panel's border stays grey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spectre.Console;
using Spectre.Console.Rendering;
using Table = Spectre.Console.Table;

namespace tornevo.Core.Output.ConsoleEx;

public class FocusablePanel : IFocusable
{
    private Layout _layout;
    private IRenderable _content;
    private bool _isFocused;
    private List<IFocusable> _nestedFocusables;

    public string Id { get; }

    public bool IsFocused
    {
        get => _isFocused;
        set
        {
            _isFocused = value;
            // Without a nested element, the panel redraws itself so its border colour changes.
            // With one nested table, only the table's flag changes, and the panel is not redrawn
            // here.
            if (!HasNestedFocusables)
            {
                Layout.Update(CreatePanel());
            }
            else
            {
                if (_nestedFocusables.Count == 1) // Only one focusable, make it focused
                {
                    _nestedFocusables[0].IsFocused = value;
                }
            }
        }
    }


    public Layout Layout => _layout;

    public bool HasNestedFocusables => GetNestedFocusables().Any();

    public FocusablePanel(string id, Layout layout)
    {
        Id = id;
        _layout = layout;
        _nestedFocusables = new List<IFocusable>();
    }

    private Func<ConsoleKeyInfo, bool> _tableKeyHandler;

    public void SetTableKeyHandler(Func<ConsoleKeyInfo, bool> handler)
    {
        _tableKeyHandler = handler;
    }

    public void UpdateContent(IRenderable content)
    {
        _content = content;

        // Find and update nested focusables
        _nestedFocusables.Clear();
        // Only Table content gets a nested focusable; any other content leaves the list empty.
        if (content is Table table)
        {
            var tableFocusable = new FocusableTable(Id + "_table", table);
            if (_tableKeyHandler != null)
            {
                tableFocusable.OnKeyPress = _tableKeyHandler;
            }
            _nestedFocusables.Add(tableFocusable);
        }

        Layout.Update(CreatePanel());
    }

    private Panel CreatePanel()
    {
        // With no content set yet, there is nothing to wrap.
        if (_content == null) return null;

        // If we have a single nested focusable and this panel is focused,
        // display it directly without a panel
        var displayContent = _content;
        if (_nestedFocusables.Count == 1 && _isFocused)
        {
            var nestedFocusable = _nestedFocusables.First();
            // Building the panel while it is focused also focuses the nested table, so rendering
            // has this side effect.
            nestedFocusable.IsFocused = true; // Focus the nested element
            if (nestedFocusable is FocusableTable focusableTable)
            {
                displayContent = focusableTable.GetTable();
            }
        }

        return new Panel(displayContent)
            .BorderStyle(new Style
            {
                Foreground = _isFocused && !HasNestedFocusables ? Color.Yellow : Color.Grey,
            });
    }

    public bool HandleKey(ConsoleKeyInfo key)
    {
        // If we have a single nested focusable, forward the input
        if (_nestedFocusables.Count == 1 && _isFocused)
        {
            // Keys are forwarded only while this panel is focused and owns exactly one nested
            // element; otherwise they count as unhandled.
            return _nestedFocusables.First().HandleKey(key);
        }
        return false;
    }

    public IEnumerable<IFocusable> GetNestedFocusables()
    {
        return _nestedFocusables;
    }
}
