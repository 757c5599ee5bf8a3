namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
/// The mode of the line editor; FunctionalPrompt reads each mode's Commands attribute (description,
/// the text that starts it and its key).
/// </summary>
public enum LineEditorModeEnum
{
    [Commands("Default", null, null)]
    Default,
    [Commands("reverse-i-search", "?", null, ConsoleKey.R, ConsoleModifiers.Control)]
    Search,
}
