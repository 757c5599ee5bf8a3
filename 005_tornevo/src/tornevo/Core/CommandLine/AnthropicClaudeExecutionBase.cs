using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace tornevo.Core.CommandLine;

/// <summary>
/// Runs the claude command-line assistant, passing the prompt on standard input, and can carry one
/// session across calls on the same instance.
/// </summary>
public class AnthropicClaudeExecutionBase : CommandExecutionBase<IClaudePromptInput>
{
    /// <summary>
    /// Instance state read by BuildArguments during a run, so one instance should not run
    /// overlapping executions.
    /// </summary>
    private string _outputFormatOverride;

    /// <summary>
    /// When <c>true</c> (default), the integration switches the CLI output to
    /// <c>stream-json</c>, captures the <c>session_id</c> emitted by Claude, and passes it as
    /// <c>--resume</c> on every subsequent invocation when the caller did not supply one.
    /// This gives multi-turn sessions without the caller being aware of session management.
    /// The caller can always override by setting <see cref="IClaudePromptInput.SessionId"/> explicitly.
    /// </summary>
    public bool AutoTrackSession { get; set; } = true;

    /// <summary>
    /// The session ID captured from the last execution's Claude stream output.
    /// <c>null</c> until an execution finishes or if <see cref="AutoTrackSession"/> is <c>false</c>.
    /// </summary>
    public string LastSessionId { get; private set; }

    protected override string ExecutableName => "claude";

    public override async Task<CommandExecutionResult> ExecuteAsync(
        IClaudePromptInput input,
        Action<string> onOutputLine,
        CancellationToken cancellationToken = default)
    {
        // Set before BuildArguments is enumerated, because the stream-json mode decides both the
        // flags and how the output is parsed.
        _outputFormatOverride = AutoTrackSession ? "stream-json" : null;

        var args = BuildArguments(input).ToArray();
        Log.WriteLine("[Claude] executable : " + ExecutableName);
        Log.WriteLine("[Claude] args       : " + string.Join(" ", args));
        // Logs only the length so prompt text stays out of the log.
        Log.WriteLine($"[Claude] prompt chars: {BuildStandardInput(input)?.Length ?? 0}");
        if (!string.IsNullOrWhiteSpace(input.SessionId))
            Log.WriteLine("[Claude] resume     : " + input.SessionId);
        else if (input.ContinueLastSession)
            Log.WriteLine("[Claude] continue   : true");
        else if (AutoTrackSession && LastSessionId != null)
            Log.WriteLine("[Claude] auto-resume: " + LastSessionId);

        CommandExecutionResult r;
        if (AutoTrackSession)
        {
            var textBuilder = new StringBuilder();

            // Intercept raw NDJSON lines to extract the final text and the new session ID,
            // then forward the extracted text to the caller instead of the raw JSON.
            Action<string> streamCallback = line =>
                ParseStreamLine(line,
                    onText: chunk => { textBuilder.Append(chunk); onOutputLine?.Invoke(chunk); },
                    onSessionId: sid => LastSessionId = sid);

            // The caller's callback receives extracted text chunks, not raw JSON lines.
            r = await base.ExecuteAsync(input, streamCallback, cancellationToken);

            // Expose the full extracted text in StandardOutput (mirrors what non-streaming mode gives).
            if (textBuilder.Length > 0)
                r = new CommandExecutionResult
                {
                    Success = r.Success,
                    ExitCode = r.ExitCode,
                    StandardOutput = textBuilder.ToString(),
                    StandardError = r.StandardError
                };
        }
        else
        {
            r = await base.ExecuteAsync(input, onOutputLine, cancellationToken);
        }

        // Cleared after the run so a later run with AutoTrackSession off falls back to the
        // caller's format.
        _outputFormatOverride = null;
        Log.WriteLine($"[Claude] exit code  : {r.ExitCode}");
        Log.WriteLine($"[Claude] stdout chars: {r.StandardOutput?.Length ?? 0}");
        if (r.HasError) Log.WriteLine("[Claude] stderr     : " + r.StandardError);
        return r;
    }

    protected override IEnumerable<string> BuildArguments(IClaudePromptInput input)
    {
        yield return "--print";

        if (!string.IsNullOrWhiteSpace(input.Model))
        {
            yield return "--model";
            yield return input.Model;
        }

        if (!string.IsNullOrWhiteSpace(input.SystemPrompt))
        {
            yield return "--system-prompt";
            yield return input.SystemPrompt;
        }

        // _outputFormatOverride forces stream-json when AutoTrackSession is active;
        // otherwise the caller's OutputFormat is used.
        string outputFormat = _outputFormatOverride ?? input.OutputFormat switch
        {
            ClaudeOutputFormat.Json => "json",
            ClaudeOutputFormat.StreamingJson => "stream-json",
            _ => "text"
        };

        yield return "--output-format";
        yield return outputFormat;

        // --verbose is required when combining -p with --output-format=stream-json
        if (outputFormat == "stream-json")
            yield return "--verbose";

        var perms = input.Permissions?.ToArray();
        if (perms?.Length > 0)
        {
            yield return "--allowedTools";
            yield return string.Join(",", perms.Select(ToAllowedToolArg));
        }

        // Explicit session ID takes priority over continue flag and auto-tracked session.
        if (!string.IsNullOrWhiteSpace(input.SessionId))
        {
            yield return "--resume";
            yield return input.SessionId;
        }
        else if (input.ContinueLastSession)
        {
            yield return "--continue";
        }
        else if (AutoTrackSession && LastSessionId != null)
        {
            // Resume the auto-tracked session from the previous turn.
            yield return "--resume";
            yield return LastSessionId;
        }
    }

    protected override string BuildStandardInput(IClaudePromptInput input) => input.Prompt;

    // ── private helpers ──────────────────────────────────────────────────────

    /// <summary>
    /// Parses one NDJSON line from <c>claude --output-format=stream-json --verbose</c>.
    /// Extracts extracted text via <paramref name="onText"/> and session ID via
    /// <paramref name="onSessionId"/>.  Non-JSON lines are silently ignored.
    /// </summary>
    private static void ParseStreamLine(
        string line,
        Action<string> onText,
        Action<string> onSessionId)
    {
        try
        {
            var obj  = JObject.Parse(line);
            var type = obj["type"]?.Value<string>();

            // Any event that carries a session id overwrites it, so the last one seen in the
            // stream is kept.
            var sid = obj["session_id"]?.Value<string>();
            if (!string.IsNullOrWhiteSpace(sid))
                onSessionId(sid);

            if (type == "result")
            {
                // Final text in a single "result" event (most common with --print tasks)
                var result = obj["result"]?.Value<string>();
                if (!string.IsNullOrEmpty(result))
                    onText(result);
            }
            else if (type == "assistant")
            {
                // Streaming chunks inside "assistant" events
                if (obj["message"]?["content"] is not JArray content) return;
                // Text is forwarded from both assistant chunks and the final result event, so the
                // same words can reach the callback twice.
                foreach (var block in content.OfType<JObject>())
                {
                    if (block["type"]?.Value<string>() != "text") continue;
                    var text = block["text"]?.Value<string>();
                    if (!string.IsNullOrEmpty(text))
                        onText(text);
                }
            }
        }
        catch (JsonException) { /* non-JSON or partial lines — skip */ }
    }

    /// <summary>
    /// Only DevToolsMcp is mapped; any other value throws while the arguments are being built.
    /// </summary>
    private static string ToAllowedToolArg(ClaudePermission permission) =>
        permission switch
        {
            ClaudePermission.ChromeDevtools => "mcp__chrome-devtools__*",
            _ => throw new ArgumentOutOfRangeException(nameof(permission), permission, null)
        };
}
