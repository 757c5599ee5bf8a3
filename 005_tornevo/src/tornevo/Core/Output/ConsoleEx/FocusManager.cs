/*
 * Keeps an ordered list of focusable elements and tracks which one has focus. Tab moves focus
 * through them in registration order, Escape clears the running flag, and every other key goes to
 * the focused element.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.Output.ConsoleEx;

public class FocusManager
{
    private List<IFocusable> _elements = new();
    private IFocusable _currentFocus;
    private bool _isRunning = true;

    public void RegisterElement(IFocusable element)
    {
        _elements.Add(element);
    }

    public IFocusable GetCurrentFocus() => _currentFocus;

    public void MoveFocus()
    {
        if (_elements.Count == 0) return;

        if (_currentFocus != null)
        {
            _currentFocus.IsFocused = false;
        }

        // The first move focuses the first registered element.
        if (_currentFocus == null)
        {
            _currentFocus = _elements.First();
        }
        else
        {
            int currentIndex = _elements.IndexOf(_currentFocus);
            // The index wraps around. With 3 elements and focus at index 2, (2+1)%3 = 0 returns
            // focus to the first element.
            currentIndex = (currentIndex + 1) % _elements.Count;
            _currentFocus = _elements[currentIndex];
        }

        _currentFocus.IsFocused = true;
    }

    public bool HandleInput(ConsoleKeyInfo key)
    {
        bool handled = false;

        switch (key.Key)
        {
            case ConsoleKey.Tab:
                MoveFocus();
                handled = true;
                break;

            case ConsoleKey.Escape:
                // Escape stops the loop but is still reported as unhandled.
                _isRunning = false;
                break;

            default:
                // If nothing has focus yet, the key counts as unhandled.
                handled = _currentFocus?.HandleKey(key) ?? false;
                break;
        }

        return handled;
    }

    public bool IsRunning => _isRunning;
}
