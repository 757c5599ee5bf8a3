namespace ConsoleUI.Components.AskUserQuestions;

/// <summary>
/// Color configuration using Spectre.Console markup format.
/// Use color names like "red", "cyan", "grey50", etc.
/// Use empty string "" to keep default color.
/// Use "#RRGGBB" format for hex colors.
/// </summary>
public class TabColors
{
    /// <summary>
    /// Gets or sets the color for the separator between tabs.
    /// </summary>
    public string Separator { get; set; } = "";

    /// <summary>
    /// Gets or sets the color for unselected content labels.
    /// </summary>
    public string ContentLabelUnselected { get; set; } = "grey50";

    /// <summary>
    /// Gets or sets the color for the unchecked checkbox.
    /// </summary>
    public string UncheckedCheckbox { get; set; } = "";

    /// <summary>
    /// Gets or sets the color for the checked checkbox.
    /// </summary>
    public string CheckedCheckbox { get; set; } = "green";

    /// <summary>
    /// Gets or sets the color for navigation arrows (← and →).
    /// </summary>
    public string NavigationArrows { get; set; } = "blue";

    /// <summary>
    /// Gets or sets the color for the top navigation border (the horizontal line under tabs).
    /// </summary>
    public string TopNavigationBorder { get; set; } = "grey50";

    /// <summary>
    /// Gets or sets the colour definition for unselected tabs.
    /// </summary>
    public TabItemColor Tab { get; set; } = new TabItemColor();

    /// <summary>
    /// Gets or sets the colour definition for selected tabs.
    /// </summary>
    public TabItemColor SelectedTab { get; set; } = new TabItemColor(underline: "u");

    /// <summary>
    /// Gets or sets the colour definition for unselected Action tabs.
    /// </summary>
    public TabItemColor ActionTab { get; set; } = new TabItemColor(color: "orange1");

    /// <summary>
    /// Gets or sets the colour definition for selected Action tabs.
    /// </summary>
    public TabItemColor SelectedActionTab { get; set; } = new TabItemColor(color: "orange1", underline: "u");
}
