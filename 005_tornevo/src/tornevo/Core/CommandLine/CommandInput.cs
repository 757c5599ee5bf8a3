namespace tornevo.Core.CommandLine;

/// <summary>
/// Base record for command execution inputs.
/// </summary>
public record CommandInput : ICommandInput
{
    /// <summary>
    /// Shared execution options; a null TimeoutMs leaves the timeout choice to the executing code.
    /// </summary>
    public string WorkingDirectory { get; init; }
    public int? TimeoutMs { get; init; }
}
