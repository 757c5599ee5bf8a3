namespace ConsoleUI.Components;

/// <summary>
/// The type of tab item in a component.
/// </summary>
public enum TabItemType
{
    /// <summary>
    /// A standard content tab that displays a specific UI section.
    /// </summary>
    Standard,

    /// <summary>
    /// An action button tab that triggers an action rather than showing content.
    /// </summary>
    Action
}
