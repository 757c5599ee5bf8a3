namespace tornevo.Core.Output.ConsoleExTerminal
{
    /// <summary>
    /// A terminal feature that changes each row before it is shown (Rendering.LineProcessor).
    /// </summary>
    public interface IProcessRowFeature
    {
        string ProcessRow(string row);
    }
}
