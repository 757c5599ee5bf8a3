using System;

namespace ConsoleUI.Components
{
    /// <summary>
    /// Represents a single tab in the tab navigation component.
    /// </summary>
    public class TabItem
    {
        /// <summary>
        /// Gets or sets the display label for this tab.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets whether this tab is complete (shows filled indicator).
        /// </summary>
        public bool IsComplete { get; set; }

        /// <summary>
        /// Gets or sets the type of this tab (affects completion indicator).
        /// </summary>
        public TabItemType Type { get; set; } = TabItemType.Standard;

        /// <summary>
        /// Gets or sets a custom indicator for complete state (e.g., "✓", "●").
        /// </summary>
        public string CompleteIndicator { get; set; } = "☒";

        /// <summary>
        /// Gets or sets a custom indicator for incomplete state (e.g., "□", "○").
        /// </summary>
        public string IncompleteIndicator { get; set; } = "□";

        public TabItem(string label, bool isComplete = false)
        {
            Label = label;
            IsComplete = isComplete;
        }

        /// <summary>
        /// Gets the appropriate indicator character based on completion state.
        /// </summary>
        public string GetIndicator()
        {
            // Action tabs use the same symbol for both states, so their indicator never changes.
            return IsComplete ? CompleteIndicator : IncompleteIndicator;
        }
    }
}
