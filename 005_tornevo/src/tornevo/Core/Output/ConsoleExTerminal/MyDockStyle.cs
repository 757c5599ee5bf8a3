namespace tornevo.Core.Output.ConsoleExTerminal
{
    /// <summary>
    /// Where a terminal component is placed on the screen (order of rendering, see
    /// OrderAttribute).
    /// </summary>
    public enum MyDockStyle
    {
        Top,
        Bottom,
        Left,
        Right,
        Fill,
    }
}
