namespace tornevo.Core.Output.ConsoleExTerminal
{
    /// <summary>
    /// The order in which docked panels take their space (OrderAttribute).
    /// </summary>
    public enum OrderStratetgy
    {
        [Order(new[] { MyDockStyle.Top, MyDockStyle.Bottom, MyDockStyle.Left, MyDockStyle.Right, MyDockStyle.Fill })]
        TopBottomLeftRight,
    }
}
