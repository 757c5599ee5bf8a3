using System;
using System.Collections.Generic;
using System.Linq;
using ConsoleUI.Utils;
using Spectre.Console;

namespace ConsoleUI.Components.AskUserQuestions;

/// <summary>
/// Configuration options for the tab component.
/// </summary>
public class TabOptions
{
    /// <summary>
    /// Gets or sets whether to show completion checkmarks.
    /// </summary>
    public bool ShowCheckmarks { get; set; } = true;

    /// <summary>
    /// Gets or sets whether to show the footer with keyboard hints.
    /// </summary>
    public bool ShowFooter { get; set; } = true;

    /// <summary>
    /// Gets or sets whether to wrap around when navigating past first/last tab.
    /// </summary>
    public bool WrapAroundNavigation { get; set; } = true;

    /// <summary>
    /// Gets or sets the default text shown in the footer.
    /// </summary>
    public string FooterText { get; set; } = "Tab/Arrow keys to navigate · Esc to cancel";
}

/// <summary>
/// Represents a single tab item.
/// </summary>
public class TabItem
{
    /// <summary>
    /// Gets or sets the primary label displayed on the tab.
    /// </summary>
    public string Label { get; set; } = "";

    /// <summary>
    /// Gets or sets an optional completion/status indicator shown before the tab label (e.g. "✔").
    /// </summary>
    public string? StatusBefore { get; set; }

    /// <summary>
    /// Gets or sets an optional status indicator shown after the tab label (e.g. "✓").
    /// </summary>
    public string? StatusAfter { get; set; }

    /// <summary>
    /// Gets or sets whether this tab is marked as completed.
    /// </summary>
    public bool IsCompleted { get; set; }

    /// <summary>
    /// Gets or sets the type of this tab.
    /// </summary>
    public TabItemType Type { get; set; } = TabItemType.Standard;
}

/// <summary>
/// Reusable tab component for console applications with support for mixed standard and action tabs.
/// </summary>
public class TabComponent
{
    private readonly List<TabItem> _items = new List<TabItem>();
    private int _currentTabIndex = 0;
    private TabColors _colors = new TabColors();
    private TabOptions _options = new TabOptions();

    /// <summary>
    /// Occurs when the current tab changes, passing the old and the new tab index.
    /// </summary>
    public event Action<int, int>? TabChanged;

    /// <summary>
    /// Gets or sets the color configuration for this component.
    /// </summary>
    public TabColors Colors
    {
        get => _colors;
        set => _colors = value ?? new TabColors();
    }

    /// <summary>
    /// Gets or sets the display options for this component.
    /// </summary>
    public TabOptions Options
    {
        get => _options;
        set => _options = value ?? new TabOptions();
    }

    /// <summary>
    /// Gets the current tab index (0-based).
    /// </summary>
    public int CurrentTabIndex => _currentTabIndex;

    /// <summary>
    /// Gets the total number of tabs.
    /// </summary>
    public int TotalTabs => _items.Count;

    /// <summary>
    /// Gets whether the current tab is a content tab.
    /// </summary>
    public bool IsOnContentTab => _currentTabIndex >= 0 && _currentTabIndex < _items.Count 
        && _items[_currentTabIndex].Type == TabItemType.Standard;

    /// <summary>
    /// Adds a standard content tab.
    /// </summary>
    /// <param name="label">The tab label.</param>
    /// <param name="isCompleted">Whether the tab is completed.</param>
    /// <returns>This instance for method chaining.</returns>
    public TabComponent AddContentTab(string label, bool isCompleted = false)
    {
        _items.Add(new TabItem 
        { 
            Label = label, 
            Type = TabItemType.Standard, 
            IsCompleted = isCompleted 
        });
        return this;
    }

    /// <summary>
    /// Adds an action tab.
    /// </summary>
    /// <param name="label">The tab label.</param>
    /// <returns>This instance for method chaining.</returns>
    public TabComponent AddActionTab(string label)
    {
        _items.Add(new TabItem 
        { 
            Label = label, 
            Type = TabItemType.Action 
        });
        return this;
    }

    /// <summary>
    /// Adds an action tab.
    /// </summary>
    /// <param name="label">The tab label.</param>
    /// <param name="statusAfter">An optional completion/status indicator shown after the label (e.g. "✓").</param>
    /// <returns>This instance for method chaining.</returns>
    public TabComponent AddActionTab(string label, string? statusAfter)
    {
        _items.Add(new TabItem
        {
            Label = label,
            StatusAfter = statusAfter,
            Type = TabItemType.Action
        });
        return this;
    }

    /// <summary>
    /// Sets the current tab index programmatically.
    /// </summary>
    /// <param name="index">The index to set as current.</param>
    public void SetCurrentTab(int index)
    {
        if (index >= 0 && index < TotalTabs)
        {
            int oldIndex = _currentTabIndex;
            _currentTabIndex = index;
            // The event fires only if the index actually changed, so re-selecting the current tab
            // does not reset the highlight.
            RaiseTabChanged(oldIndex);
        }
    }

    /// <summary>
    /// Moves to the next tab (wraps around if enabled).
    /// </summary>
    /// <param name="wrapAround">Whether to wrap around to the first tab.</param>
    /// <returns>True if the tab was moved, false if already at the last tab.</returns>
    public bool MoveToNextTab(bool wrapAround = true)
    {
        if (TotalTabs == 0) return false;

        int oldIndex = _currentTabIndex;

        if (wrapAround)
        {
            // Wraps from the last tab to the first; with one tab the index stays the same and no
            // event is raised, yet true is still returned.
            _currentTabIndex = (_currentTabIndex + 1) % TotalTabs;
            RaiseTabChanged(oldIndex);
            return true;
        }

        if (_currentTabIndex < TotalTabs - 1)
        {
            _currentTabIndex++;
            RaiseTabChanged(oldIndex);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Moves to the previous tab (wraps around if enabled).
    /// </summary>
    /// <param name="wrapAround">Whether to wrap around to the last tab.</param>
    /// <returns>True if the tab was moved, false if already at the first tab.</returns>
    public bool MoveToPreviousTab(bool wrapAround = true)
    {
        if (TotalTabs == 0) return false;

        int oldIndex = _currentTabIndex;

        if (wrapAround)
        {
            // Adding TotalTabs keeps the result non-negative when stepping back from tab 0.
            _currentTabIndex = (_currentTabIndex - 1 + TotalTabs) % TotalTabs;
            RaiseTabChanged(oldIndex);
            return true;
        }

        if (_currentTabIndex > 0)
        {
            _currentTabIndex--;
            RaiseTabChanged(oldIndex);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Raises the TabChanged event if the current tab differs from the old one.
    /// </summary>
    /// <param name="oldIndex">The previous tab index.</param>
    private void RaiseTabChanged(int oldIndex)
    {
        // Handlers are called after the index has changed, so they see the new tab as current.
        if (oldIndex != _currentTabIndex)
            TabChanged?.Invoke(oldIndex, _currentTabIndex);
    }

    /// <summary>
    /// Clears all tabs from the component.
    /// </summary>
    public void Clear()
    {
        _items.Clear();
        _currentTabIndex = 0;
    }

    /// <summary>
    /// Updates the completion states of standard tabs based on content.
    /// </summary>
    /// <param name="isCompleted">A function that returns whether a tab at given index is completed.</param>
    public void UpdateCompletionStates(Func<int, bool> isCompleted)
    {
        for (int i = 0; i < _items.Count; i++)
        {
            // Action tabs are never marked complete.
            if (_items[i].Type == TabItemType.Standard)
            {
                _items[i].IsCompleted = isCompleted(i);
            }
        }
    }

    /// <summary>
    /// Renders the tab component to the console.
    /// Tabs are rendered on a single line, with navigation indicators and checkmarks.
    /// </summary>
    public void Render()
    {
        if (_items.Count == 0) return;

        // Render tabs on a single line with separators between them
        for (int i = 0; i < _items.Count; i++)
        {
            if (i > 0)
            {
                // Add separator between tabs
                AnsiConsole.Markup(" " + ApplyHighlightColor("·", i, color: _colors.Separator) + " ");
            }

            var item = _items[i];
            bool isCurrentTab = i == _currentTabIndex;

            string checkbox;
            if (item.Type == TabItemType.Action)
            {
                // Action tabs always show unchecked checkbox
                checkbox = ApplyHighlightColor("[[", i, isCurrentTab, _colors.ContentLabelUnselected) + 
                    ApplyHighlightColor(" ", i, color: _colors.UncheckedCheckbox) + 
                    ApplyHighlightColor("]]", i, isCurrentTab, _colors.ContentLabelUnselected);
            }
            else
            {
                checkbox = ApplyHighlightColor("[[", i, isCurrentTab, _colors.ContentLabelUnselected) + (item.IsCompleted 
                    ? ApplyHighlightColor("✓", i, color: _colors.CheckedCheckbox)
                    : ApplyHighlightColor(" ", i, color: _colors.UncheckedCheckbox)) + 
                    ApplyHighlightColor("]]", i, isCurrentTab, _colors.ContentLabelUnselected);
            }

            // Apply highlight color to status indicators and label
            var statusBefore = item.StatusBefore != null 
                ? ApplyHighlightColor(item.StatusBefore + " ", i, isCurrentTab) 
                : "";
            var label = ApplyHighlightColor(item.Label, i, isCurrentTab);
            var statusAfter = item.StatusAfter != null 
                ? ApplyHighlightColor(" " + item.StatusAfter, i, isCurrentTab) 
                : "";
            
            AnsiConsole.Markup($"{checkbox} {statusBefore}{label}{statusAfter}");
        }
        Console.WriteLine(); // End line after all tabs

        
        // Calculate actual text length for underline (without markup)
        int totalTextWidth = 0;
        for (int i = 0; i < _items.Count; i++)
        {
            if (i > 0)
            {
                // The separator is drawn as space, "·", space.
                totalTextWidth += 3; // separator
            }
            // Each tab adds 4 columns for the checkbox and spacing, plus 1 extra for each status
            // string. For example, the tab "Submit" with status "✓" takes 4 + 6 + 1 + 1 = 12
            // columns.
            totalTextWidth += 4 + // checkbox and spacing
                (_items[i].StatusBefore != null ? _items[i].StatusBefore!.Length + 1 : 0) +
                _items[i].Label.Length + 
                (_items[i].StatusAfter != null ? 1 + _items[i].StatusAfter!.Length : 0);
        }
        string horizontalLine = new string('─', totalTextWidth);
        AnsiConsole.MarkupLine($"[{_colors.TopNavigationBorder}]{Markup.Escape(horizontalLine)}[/]");
        
        // Second line: navigation indicators ← and →
        const int tabDisplayWidth = 6;
        
        // First fill to center of first tab
        int firstCenterSpaces = tabDisplayWidth / 2;
        
        // Build middle spaces: from first center to current tab's center
        int middleSpaces = _currentTabIndex * (tabDisplayWidth + 3); // +3 for separator
        
        // From current tab center to Submit: half current tab + 1 + half Submit
        int lastHalfOfSubmit = _items[_items.Count - 1].Label.Length / 2;
        
        string firstFill = new string(' ', firstCenterSpaces);
        string middleFill = new string(' ', middleSpaces);
        int halfCurrentTab = tabDisplayWidth / 2;
        string submitFill = new string(' ', halfCurrentTab + 1 + lastHalfOfSubmit);

        // Left arrow row only shown when there is actually a previous tab to navigate to
        bool wrap = _options.WrapAroundNavigation;
        // With wrap-around on, both arrows are always shown.
        string leftArrowRow = (wrap || _currentTabIndex > 0) ? ColorUtils.AnsiColor("←", _colors.NavigationArrows, null, false) : "";
        string rightArrowRow = (wrap || _currentTabIndex < _items.Count - 1) ? ColorUtils.AnsiColor("→", _colors.NavigationArrows, null, false) : "";
        AnsiConsole.MarkupLine(firstFill + leftArrowRow + middleFill + 
            submitFill + rightArrowRow);
    }

    /// <summary>
    /// Handles navigation input (arrow keys).
    /// </summary>
    /// <param name="key">The key info for the pressed key.</param>
    /// <returns>The result of the navigation - whether navigation occurred.</returns>
    public TabNavigationResult HandleNavigationKey(ConsoleKeyInfo key)
    {
        switch (key.Key)
        {
            case ConsoleKey.LeftArrow:
                return MoveToPreviousTab() ? TabNavigationResult.MovedPrevious : TabNavigationResult.None;

            case ConsoleKey.RightArrow:
            case ConsoleKey.Tab:
                return MoveToNextTab() ? TabNavigationResult.MovedNext : TabNavigationResult.None;

            default:
                return TabNavigationResult.None;
        }
    }

    /// <summary>
    /// Applies the appropriate highlight color to text for a given tab.
    /// Underline first, then the default foreground, then the selected color, all in one markup tag closed at the end.
    /// </summary>
    /// <param name="text">The text to color.</param>
    /// <param name="tabIndex">The tab index.</param>
    /// <param name="isSelected">Whether this is the currently selected tab.</param>
    /// <param name="color">A color used instead of the tab's own ("" keeps the default color).</param>
    /// <returns>The text as Spectre markup.</returns>
    private string ApplyHighlightColor(string text, int tabIndex, bool isSelected = false, string? color = null)
    {
        if (string.IsNullOrWhiteSpace(text))
            return text;

        // Order matters: underline first, then the default foreground, then the new colour, which
        // replaces the default when given.
        var codes = new List<string>();
        
        if (_items[tabIndex].Type == TabItemType.Action)
        {
            // Action tabs use the action color (or selected color if current)
            var action = isSelected ? _colors.SelectedActionTab : _colors.ActionTab;
            if (!string.IsNullOrEmpty(action.Underline))
                codes.Add(TabColorCodeParser.GetUnderlineCode(action.Underline));
            codes.Add("default");
            if (!string.IsNullOrEmpty(color ?? action.Color))
                codes.Add(TabColorCodeParser.GetColorCode(color ?? action.Color));
        }
        else
        {
            // Standard tabs
            var tabColors = isSelected ? _colors.SelectedTab : _colors.Tab;
            if (!string.IsNullOrEmpty(tabColors.Underline))
                codes.Add(TabColorCodeParser.GetUnderlineCode(tabColors.Underline));
            codes.Add("default");
            if (!string.IsNullOrEmpty(color ?? tabColors.Color))
                codes.Add(TabColorCodeParser.GetColorCode(color ?? tabColors.Color));
        }

        var ansiPrefix = "[" + string.Join(" ", codes) + "]";
        // Closing the tag after each segment keeps underline and colour from spreading into the
        // separator or the next tab.
        var ansiSuffix = "[/]";
        // Markup is removed and then the plain text is escaped, so colour tags in labels are
        // dropped and brackets are printed as literal text.
        var textWithoutMarkup = Markup.Remove(text);
        return $"{ansiPrefix}{Markup.Escape(textWithoutMarkup)}{ansiSuffix}";
    }

}
