/*
 * Holds the display and state fields for one row of a selection list, which is either a regular
 * labelled option or a custom text-input row.
 */
using System;

namespace ConsoleUI.Components
{
    namespace SelectionList
    {
        /// <summary>
        /// Represents a single item in a selection list with label and description.
        /// </summary>
        public class SelectionItem
        {
            public string Label { get; set; }
            public string Description { get; set; }
            public bool IsSelected { get; set; }
            public bool IsAnswered { get; set; }
            public bool IsCustomInput { get; set; }
            public string CustomText { get; set; }
            /// <summary>
            /// True only for a custom-input row whose text contains a non-whitespace character; a
            /// regular option never reports custom text.
            /// </summary>
            public bool HasCustomText => IsCustomInput && !string.IsNullOrWhiteSpace(CustomText);
            public string Placeholder { get; set; } = "Type something.";

            public SelectionItem(string label, string description = "")
            {
                Label = label;
                Description = description;
            }

            /// <summary>
            /// Creates a special custom input option item.
            /// </summary>
            public static SelectionItem CreateCustomInput(string placeholder = "Type something.", string description = "")
            {
                // The placeholder doubles as the label, so a custom-input row shows text even
                // before anything is typed.
                return new SelectionItem(placeholder, description)
                {
                    IsCustomInput = true,
                    Placeholder = placeholder
                };
            }
        }
    }
}
