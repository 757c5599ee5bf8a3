/*
 * Inputs for a command run: a working directory and an optional timeout in milliseconds. The
 * Claude prompt input extends these with a model, system prompt, output format, permissions, and a
 * session to resume or continue.
 */
namespace tornevo.Core.CommandLine
{
    using System.Collections.Generic;

    public interface ICommandInput
    {
        string WorkingDirectory { get; }
        int? TimeoutMs { get; }
    }

    public interface IClaudePromptInput : ICommandInput
    {
        string Prompt { get; }
        string Model { get; }
        string SystemPrompt { get; }
        ClaudeOutputFormat OutputFormat { get; }
        IEnumerable<ClaudePermission> Permissions { get; }
        string SessionId { get; }
        bool ContinueLastSession { get; }
    }
}
