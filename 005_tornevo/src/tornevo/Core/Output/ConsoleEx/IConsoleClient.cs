namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
/// A console client seen without its context type.
/// </summary>
public interface IConsoleClient
{
    ConsoleContextBase Context { get; }
}
