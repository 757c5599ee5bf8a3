namespace ConsoleUI.Components
{
    /// <summary>
    /// Color configuration for Tabs component.
    /// All colors use Spectre.Console color names for consistency with Spectre markup.
    /// </summary>
    public class TabColors
    {
        /// <summary>
        /// These names go straight into "[style]" markup, and the current tab is drawn as
        /// "CurrentForeground on CurrentBackground".
        /// </summary>
        public string Arrows { get; set; } = "white";
        public string CurrentBackground { get; set; } = "blue";
        public string CurrentForeground { get; set; } = "white";
        public string Inactive { get; set; } = "white";
        public string CheckboxFilled { get; set; } = "white";
        public string CheckboxEmpty { get; set; } = "grey";
    }
}
