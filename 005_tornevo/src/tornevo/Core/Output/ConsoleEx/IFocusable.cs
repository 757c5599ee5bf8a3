using System;
using System.Collections.Generic;

namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
/// A console element that can hold the keyboard focus (FocusManager moves it with Tab) and may
/// contain focusable elements of its own.
/// </summary>
public interface IFocusable
{
    string Id { get; }

    bool IsFocused { get; set; }

    bool HasNestedFocusables { get; }

    /// <summary>
    /// True when the element used the key.
    /// </summary>
    bool HandleKey(ConsoleKeyInfo key);

    IEnumerable<IFocusable> GetNestedFocusables();
}
