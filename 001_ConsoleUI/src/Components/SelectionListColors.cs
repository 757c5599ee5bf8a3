/*
 * Groups the style names for each part of a selection list row and its footer. By default, blue
 * marks the highlighted option and white the others, while green and grey separate checked from
 * unchecked multi-select boxes. Descriptions, placeholders and the footer are grey.
 */
namespace ConsoleUI.Components
{
    namespace SelectionList
    {
        /// <summary>
        /// Color configuration for SelectionList component.
        /// All colors use Spectre.Console color names for consistency with Spectre markup.
        /// </summary>
        public class SelectionListColors
        {
            public string SelectionIndicator { get; set; } = "blue";
            public string OptionIndex { get; set; } = "white";
            public string OptionLabel { get; set; } = "blue";
            public string OptionLabelUnselected { get; set; } = "white";
            public string OptionDescription { get; set; } = "grey";
            public string AnsweredCheckmark { get; set; } = "green";
            public string MultiSelectChecked { get; set; } = "green";
            public string MultiSelectUnchecked { get; set; } = "grey";
            public string CustomInputPlaceholder { get; set; } = "grey";
            public string CustomInputCursor { get; set; } = "white";
            public string Footer { get; set; } = "grey";
        }
    }
}
