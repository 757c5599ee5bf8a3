namespace ConsoleUI.Components.SelectionList;

/// <summary>
/// Color configuration using Spectre.Console markup format.
/// Use color names like "red", "cyan", "grey50", etc.
/// Use empty string "" to keep default color.
/// Use "#RRGGBB" format for hex colors.
/// Use "u" for underline styling.
/// </summary>
public class SelectionListColors
{
    /// <summary>
    /// Gets or sets the color for the question/header text.
    /// </summary>
    public string Question { get; set; } = "";

    /// <summary>
    /// Gets or sets the color for the selection indicator (the ">" symbol).
    /// </summary>
    public string SelectionIndicator { get; set; } = "cyan";

    /// <summary>
    /// Gets or sets the color for the option label when highlighted.
    /// </summary>
    public string OptionLabel { get; set; } = "cyan";

    /// <summary>
    /// Gets or sets the colour for the option label when not highlighted or selected.
    /// </summary>
    public string OptionLabelUnselected { get; set; } = "white";

    /// <summary>
    /// Gets or sets the color for the option number prefix.
    /// </summary>
    public string OptionIndex { get; set; } = "white";

    /// <summary>
    /// Gets or sets the color for the option description text.
    /// </summary>
    public string OptionDescription { get; set; } = "grey50";

    /// <summary>
    /// Gets or sets the color for the multi-select checkbox when checked.
    /// </summary>
    public string MultiSelectChecked { get; set; } = "cyan";

    /// <summary>
    /// Gets or sets the color for the multi-select checkbox when unchecked.
    /// </summary>
    public string MultiSelectUnchecked { get; set; } = "grey50";

    /// <summary>
    /// Gets or sets the color for custom input option label when not selected.
    /// </summary>
    public string CustomInputPlaceholder { get; set; } = "grey50";

    /// <summary>
    /// Gets or sets the color for the custom input cursor (▯ symbol).
    /// </summary>
    public string CustomInputCursor { get; set; } = "grey50";

    /// <summary>
    /// Gets or sets the color for the footer text.
    /// </summary>
    public string Footer { get; set; } = "cyan";

    /// <summary>
    /// Gets or sets the color for the checkmark indicator on tabs and answered options.
    /// </summary>
    public string AnsweredCheckmark { get; set; } = "green";
}
