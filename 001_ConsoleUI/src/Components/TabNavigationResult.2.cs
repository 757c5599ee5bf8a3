namespace ConsoleUI.Components;

/// <summary>
/// Result of handling navigation input.
/// </summary>
public enum TabNavigationResult
{
    /// <summary>
    /// No navigation occurred - the key was not recognized.
    /// </summary>
    None,

    /// <summary>
    /// Navigation moved to a previous tab.
    /// </summary>
    MovedPrevious,

    /// <summary>
    /// Navigation moved to the next tab.
    /// </summary>
    MovedNext
}
