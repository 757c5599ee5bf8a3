/*
 * Carries one prompt for the Claude command-line execution, plus options that shape its arguments:
 * output format, model, system prompt, allowed tools, session resumption, working directory and
 * timeout.
 */
namespace tornevo.Core.CommandLine;

public class ClaudePromptInput : IClaudePromptInput, ICommandInput
{
    public ClaudePromptInput() { }

    public ClaudePromptInput(string prompt) : this() => Prompt = prompt;

    // input
    public string Prompt { get; init; }

    // configuration
    public ClaudeOutputFormat OutputFormat { get; init; } = ClaudeOutputFormat.Text;
    public string Model { get; init; }
    public string SystemPrompt { get; init; }
    public IEnumerable<ClaudePermission> Permissions { get; init; }

    // session management
    public string SessionId { get; init; }
    /// <summary>
    /// A non-blank SessionId outranks this flag when the arguments are built.
    /// </summary>
    public bool ContinueLastSession { get; init; }    
    public string WorkingDirectory { get; init; }
    public int? TimeoutMs { get; init; }
}
