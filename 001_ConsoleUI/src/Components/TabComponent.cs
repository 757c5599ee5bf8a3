using System;
using System.Collections.Generic;
using System.Linq;
using Spectre.Console;

namespace ConsoleUI.Components
{
    /// <summary>
    /// Reusable tab navigation component for displaying and navigating tabbed interfaces.
    /// Displays tab headers with completion indicators and handles navigation between tabs.
    /// </summary>
    public class TabComponent
    {
        /// <summary>
        /// Event fired when the current tab changes.
        /// </summary>
        public event Action<int, int> TabChanged;

        /// <summary>
        /// Gets or sets the color scheme for the tabs.
        /// </summary>
        public TabColors Colors
        {
            get => _colors;
            // Assigning null restores the default colors, so _colors is never null.
            set => _colors = value ?? new TabColors();
        }

        /// <summary>
        /// Gets the currently selected tab index.
        /// </summary>
        public int CurrentTabIndex => _currentTabIndex;

        /// <summary>
        /// Gets the total number of tabs.
        /// </summary>
        public int TabCount => _tabs.Count;

        /// <summary>
        /// Gets the number of content tabs (excluding action tabs).
        /// </summary>
        public int ContentTabCount => _tabs.Count(t => t.Type == TabItemType.Standard);

        /// <summary>
        /// Gets whether the current tab is a content tab.
        /// </summary>
        public bool IsOnContentTab => CurrentTab?.Type == TabItemType.Standard;

        /// <summary>
        /// Gets whether the current tab is an action tab.
        /// </summary>
        public bool IsOnActionTab => CurrentTab?.Type == TabItemType.Action;

        /// <summary>
        /// Gets the current tab item.
        /// </summary>
        public TabItem CurrentTab => GetTab(_currentTabIndex);

        /// <summary>
        /// Gets whether the component is on the first tab.
        /// </summary>
        public bool IsFirstTab => _currentTabIndex == 0;

        /// <summary>
        /// Gets whether the component is on the last tab.
        /// </summary>
        public bool IsLastTab => _currentTabIndex == _tabs.Count - 1;

        private readonly List<TabItem> _tabs = new List<TabItem>();
        private int _currentTabIndex = 0;
        private TabColors _colors = new TabColors();

        /// <summary>
        /// Adds a tab item to the component.
        /// </summary>
        /// <param name="tab">The tab item to add.</param>
        public TabComponent AddTab(TabItem tab)
        {
            _tabs.Add(tab);
            return this;
        }

        /// <summary>
        /// Adds a standard content tab.
        /// </summary>
        /// <param name="label">The tab label.</param>
        /// <param name="isComplete">Whether the tab is complete (shows filled indicator).</param>
        public TabComponent AddContentTab(string label, bool isComplete = false)
        {
            _tabs.Add(new TabItem(label, isComplete) { Type = TabItemType.Standard });
            return this;
        }

        /// <summary>
        /// Adds an action tab (e.g., Submit, Finish, Continue).
        /// </summary>
        /// <param name="label">The tab label.</param>
        /// <param name="indicator">The indicator symbol.</param>
        public TabComponent AddActionTab(string label, string indicator = "✓")
        {
            _tabs.Add(new TabItem(label, isComplete: false)
            {
                Type = TabItemType.Action,
                CompleteIndicator = indicator,
                IncompleteIndicator = indicator
            });
            return this;
        }

        /// <summary>
        /// Sets the completion state for a tab by index.
        /// </summary>
        public void SetTabCompletion(int index, bool isComplete)
        {
            if (index >= 0 && index < _tabs.Count)
            {
                // An out-of-range index is ignored without an error.
                _tabs[index].IsComplete = isComplete;
            }
        }

        /// <summary>
        /// Updates tab completion states based on a resolver function.
        /// </summary>
        public void UpdateCompletionStates(Func<int, bool> completionResolver)
        {
            for (int i = 0; i < _tabs.Count; i++)
            {
                var tab = _tabs[i];
                // Action tabs keep their completion state. The resolver is called with the index
                // among all tabs, not among content tabs only.
                if (tab.Type == TabItemType.Standard)
                {
                    tab.IsComplete = completionResolver(i);
                }
            }
        }

        /// <summary>
        /// Renders the tab navigation bar.
        /// </summary>
        public void Render()
        {
            // The arrows only show that navigation is possible. They are drawn whether or not the
            // user is on the first or last tab.
            var tabParts = new List<string> { $"[{_colors.Arrows}]←[/]" };

            for (int i = 0; i < _tabs.Count; i++)
            {
                var tab = _tabs[i];
                var indicator = tab.GetIndicator();
                // prefix is worked out here but is not used in the markup below.
                var prefix = tab.IsComplete ? _colors.CheckboxFilled : _colors.CheckboxEmpty;

                if (i == _currentTabIndex)
                {
                    // Labels are put into markup unescaped, so a "[" in a label would be read as a
                    // tag.
                    tabParts.Add($"[{_colors.CurrentForeground} on {_colors.CurrentBackground}] {indicator} {tab.Label} [/]");
                }
                else
                {
                    tabParts.Add($"[{_colors.Inactive}]{indicator} {tab.Label}[/]");
                }
            }

            tabParts.Add($"[{_colors.Arrows}]→[/]");
            AnsiConsole.MarkupLine(string.Join(" ", tabParts));
        }

        /// <summary>
        /// Moves to the previous tab if possible.
        /// </summary>
        /// <returns>True if navigation occurred, false if at first tab.</returns>
        public bool MoveToPreviousTab()
        {
            if (_currentTabIndex > 0)
            {
                var oldIndex = _currentTabIndex;
                _currentTabIndex--;
                // The event fires after the index has changed, with the old index first and the
                // new one second.
                TabChanged?.Invoke(oldIndex, _currentTabIndex);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves to the next tab if possible.
        /// </summary>
        /// <returns>True if navigation occurred, false if at last tab.</returns>
        public bool MoveToNextTab()
        {
            // There is no wrap-around. Moving past the last or first tab returns false.
            if (_currentTabIndex < _tabs.Count - 1)
            {
                var oldIndex = _currentTabIndex;
                _currentTabIndex++;
                TabChanged?.Invoke(oldIndex, _currentTabIndex);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the current tab by index.
        /// </summary>
        /// <param name="index">The tab index to select.</param>
        /// <returns>True if the index was valid.</returns>
        public bool SetCurrentTab(int index)
        {
            if (index >= 0 && index < _tabs.Count)
            {
                var oldIndex = _currentTabIndex;
                _currentTabIndex = index;
                // Selecting the tab that is already current returns true but does not fire the
                // event.
                if (oldIndex != index)
                {
                    TabChanged?.Invoke(oldIndex, _currentTabIndex);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handles a key press for tab navigation.
        /// </summary>
        /// <param name="key">The key info.</param>
        /// <returns>The navigation result.</returns>
        public TabNavigationResult HandleNavigationKey(ConsoleKeyInfo key)
        {
            switch (key.Key)
            {
                case ConsoleKey.Tab:
                    // Shift+Tab moves back and plain Tab moves forward. The arrow keys do the
                    // same. Nothing here returns Exit.
                    if (key.Modifiers.HasFlag(ConsoleModifiers.Shift))
                        return MoveToPreviousTab() ? TabNavigationResult.MovedPrevious : TabNavigationResult.None;
                    else
                        return MoveToNextTab() ? TabNavigationResult.MovedNext : TabNavigationResult.None;

                case ConsoleKey.LeftArrow:
                    return MoveToPreviousTab() ? TabNavigationResult.MovedPrevious : TabNavigationResult.None;

                case ConsoleKey.RightArrow:
                    return MoveToNextTab() ? TabNavigationResult.MovedNext : TabNavigationResult.None;

                default:
                    return TabNavigationResult.None;
            }
        }

        /// <summary>
        /// Gets a tab item by index.
        /// </summary>
        public TabItem GetTab(int index)
        {
            if (index >= 0 && index < _tabs.Count)
                return _tabs[index];
            // Out-of-range indexes give null, so CurrentTab is null when no tabs have been added.
            return null;
        }
    }
}
