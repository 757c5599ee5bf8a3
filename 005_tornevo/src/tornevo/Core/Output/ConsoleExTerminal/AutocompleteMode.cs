namespace tornevo.Core.Output.ConsoleExTerminal
{
    /// <summary>
    /// How Tab completion offers its matches. Inline and SelectionPrompt are opposite numbers, so
    /// negating the value switches between them (SQLTerminal's :autocomplete).
    /// </summary>
    public enum AutocompleteMode
    {
        SelectionPrompt = -1,
        None = 0,
        Inline = 1,
    }
}
