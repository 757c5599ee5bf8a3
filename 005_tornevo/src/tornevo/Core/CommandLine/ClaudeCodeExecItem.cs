namespace tornevo.Core.CommandLine
{
    /// <summary>
    /// Specifies the output format for Claude CLI responses.
    /// </summary>
    public enum ClaudeOutputFormat
    {
        /// <summary>
        /// Formatted text output (default)
        /// </summary>
        Text,

        /// <summary>
        /// Structured JSON output
        /// </summary>
        Json,

        /// <summary>
        /// Real-time streaming JSON output
        /// </summary>
        StreamingJson
    }

    /// <summary>
    /// Specifies preapproved permissions for Claude CLI operations.
    /// </summary>
    public enum ClaudePermission
    {
        /// <summary>
        /// Auto-approves Chrome DevTools MCP operations
        /// </summary>
        ChromeDevtools
    }
}
