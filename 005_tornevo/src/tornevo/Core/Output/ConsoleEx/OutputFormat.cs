namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
/// How a console client prints its results.
/// </summary>
public enum OutputFormat
{
    Default,
    Markdown,
    Json,
    Text,
}
