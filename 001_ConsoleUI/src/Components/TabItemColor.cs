namespace ConsoleUI.Components;

/// <summary>
/// Color configuration for a single tab.
/// </summary>
public record class TabItemColor
{
    /// <summary>
    /// Both values default to null, which ApplyHighlightColor treats the same as empty: no code is
    /// added.
    /// </summary>
    public TabItemColor(string? color = null, string? underline = null)
    {
        Color = color;
        Underline = underline;
    }

    /// <summary>
    /// Gets or sets the text color.
    /// </summary>
    public string? Color { get; set; }

    /// <summary>
    /// Gets or sets the underline style (empty string = none, "u" = underlined).
    /// </summary>
    public string? Underline { get; set; }
}
