namespace ConsoleUI.Components;

/// <summary>
/// Represents the result of input handling in a component.
/// </summary>
public enum InputResult
{
    /// <summary>
    /// Continue processing input.
    /// </summary>
    Continue,

    /// <summary>
    /// The operation was submitted or completed successfully.
    /// </summary>
    Submit,

    /// <summary>
    /// The operation was cancelled.
    /// </summary>
    Cancel
}
