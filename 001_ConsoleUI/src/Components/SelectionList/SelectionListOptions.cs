namespace ConsoleUI.Components.SelectionList;

/// <summary>
/// Configuration options for the selection list component.
/// </summary>
public class SelectionListOptions
{
    /// <summary>
    /// Gets or sets whether multiple selections are allowed.
    /// </summary>
    public bool MultiSelect { get; set; } = false;

    /// <summary>
    /// Gets or sets whether to show the footer with keyboard hints.
    /// </summary>
    public bool ShowFooter { get; set; } = true;

    /// <summary>
    /// Gets or sets the footer text shown when ShowFooter is true.
    /// </summary>
    public string FooterText { get; set; } = "Enter to select · ↑↓ to navigate · Esc to cancel";

    /// <summary>
    /// Gets or sets whether numeric shortcuts (1-9) are enabled.
    /// </summary>
    public bool EnableNumericShortcuts { get; set; } = false;

    /// <summary>
    /// Gets or sets whether to wrap around when navigating past first/last option.
    /// </summary>
    public bool WrapAround { get; set; } = true;

    /// <summary>
    /// Gets or sets the number of custom input options to automatically add.
    /// Default is 0. The last N options will be automatically added with the Custom flag.
    /// </summary>
    public int CustomInputs { get; set; } = 0;
}
