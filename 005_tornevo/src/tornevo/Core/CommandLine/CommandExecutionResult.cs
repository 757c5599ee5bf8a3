/*
 * Holds the outcome of one external command: a success flag, the exit code, and the captured
 * output and error text.
 */
namespace tornevo.Core.CommandLine;

/// <summary>
/// Universal result for external command execution.
/// </summary>
public class CommandExecutionResult
{
    public bool Success { get; init; }
    public int ExitCode { get; init; }
    public string StandardOutput { get; init; }
    public string StandardError { get; init; }

    /// <summary>
    /// Whitespace-only text counts as absent.
    /// </summary>
    public bool HasOutput => !string.IsNullOrWhiteSpace(StandardOutput);
    public bool HasError => !string.IsNullOrWhiteSpace(StandardError);
}
