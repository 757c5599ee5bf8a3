namespace tornevo.Core.Output.ConsoleExTerminal
{
    /// <summary>
    /// Which part of a line is cleared when text is written at a position in it.
    /// </summary>
    public enum ClearRange
    {
        All,
        BeforePosition,
        AfterPosition,
    }
}
