/*
 * Runs an external command-line tool as a child process and returns its exit code with captured
 * standard output and error. A derived class names the executable and may override BuildArguments
 * and BuildStandardInput. ExecuteAsync passes those, along with the input's working directory and
 * timeout, to RunAsync. RunAsync writes standard input and reads both output streams before
 * waiting for exit. On Windows the tool is launched through cmd.exe; elsewhere it is started
 * directly.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using tornevo.Core.API.Utils;

namespace tornevo.Core.CommandLine;

/// <summary>
/// Provides a reusable infrastructure for running external command-line tools
/// with optional standard input and output handling.
///
/// This abstract base class is intended to be inherited by concrete implementations
/// that wrap specific CLI commands (e.g. mysqldump, git, import/export tools).
///
/// Supports both cross-platform and explicit executable invocation, returning
/// a structured execution result including exit code and captured output streams.
///
/// If StandardInput is provided, it will be written to the process standard input
/// and the stream will be closed. Standard error is always captured.
/// </summary>
public abstract class CommandExecutionBase<TInput>
    where TInput : ICommandInput
{
    protected abstract string ExecutableName { get; }

    protected virtual IEnumerable<string> BuildArguments(TInput input)
    {
        return [];
    }

    protected virtual string? BuildStandardInput(TInput input)
    {
        return null;
    }

    public virtual Task<CommandExecutionResult> ExecuteAsync(
        TInput input,
        CancellationToken cancellationToken = default)
    {
        // This overload reads standard output in one piece. No per-line callback is invoked.
        return RunAsync(
            ExecutableName,
            BuildArguments(input).ToArray(),
            BuildStandardInput(input),
            input.WorkingDirectory,
            input.TimeoutMs,
            onOutputLine: null,
            cancellationToken);
    }

    public virtual Task<CommandExecutionResult> ExecuteAsync(
        TInput input,
        Action<string> onOutputLine,
        CancellationToken cancellationToken = default)
    {
        // Each line of standard output is passed to onOutputLine as it arrives. The full text is
        // still returned in the result.
        return RunAsync(
            ExecutableName,
            BuildArguments(input).ToArray(),
            BuildStandardInput(input),
            input.WorkingDirectory,
            input.TimeoutMs,
            onOutputLine,
            cancellationToken);
    }

    protected static async Task<CommandExecutionResult> RunAsync(
        string executable,
        string[] args,
        string? standardInput = null,      // ← optional
        string? workingDirectory = null,   // ← optional
        int? timeoutMs = null,             // ← optional
        Action<string>? onOutputLine = null,
        CancellationToken cancellationToken = default)
    {
        // Standard input is redirected only when there is text to send, so tools that read nothing
        // keep their normal input.
        var psi = BuildProcessStartInfo(executable, args, standardInput != null);
        // When no working directory is given, the child starts in the caller's current directory.
        psi.WorkingDirectory = workingDirectory ?? Directory.GetCurrentDirectory();

        using var process = new Process { StartInfo = psi };
        process.Start();

        if (standardInput != null)
        {
            await process.StandardInput.WriteAsync(standardInput.AsMemory(), cancellationToken);
            // Closing the stream signals end of input. Tools that read until EOF would otherwise
            // wait forever.
            process.StandardInput.Close();
        }

        // Standard error is drained in the background while standard output is read. If one pipe
        // buffer fills up, the child can block and never exit.
        var stderrTask = process.StandardError.ReadToEndAsync();

        string stdout;
        if (onOutputLine != null)
        {
            var sb = new StringBuilder();
            while (true)
            {
                var line = await process.StandardOutput.ReadLineAsync();
                if (line == null) break;
                // AppendLine adds the platform newline after each line, so the returned text may
                // use different line endings than the tool wrote.
                sb.AppendLine(line);
                onOutputLine(line);
            }
            stdout = sb.ToString();
        }
        else
        {
            stdout = await process.StandardOutput.ReadToEndAsync();
        }

        // The timeout starts only after standard output has reached its end. When it expires, or
        // the caller's token is cancelled, WaitForExitAsync throws instead of returning a result.
        if (timeoutMs.HasValue)
        {
            using var linked = CancellationTokenSource
                .CreateLinkedTokenSource(cancellationToken);
            linked.CancelAfter(timeoutMs.Value);
            await process.WaitForExitAsync(linked.Token);
        }
        else
        {
            await process.WaitForExitAsync(cancellationToken);
        }

        // Success depends only on a zero exit code. Whatever was written to standard error does
        // not affect it.
        return new CommandExecutionResult
        {
            Success = process.ExitCode == 0,
            ExitCode = process.ExitCode,
            StandardOutput = stdout,
            StandardError = await stderrTask
        };
    }

    private static ProcessStartInfo BuildProcessStartInfo(
        string executable,
        string[] args,
        bool redirectInput)
    {
        var psi = new ProcessStartInfo
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            RedirectStandardInput = redirectInput,
            CreateNoWindow = true,
            StandardOutputEncoding = Encoding.UTF8,
            StandardErrorEncoding = Encoding.UTF8
        };

        if (ProcessUtils.OSPlatform == OSPlatform.Windows)
        {
            // The command goes through cmd.exe /C, so the shell resolves the executable name, for
            // example batch files found on PATH.
            psi.FileName = "cmd.exe";
            psi.ArgumentList.Add("/C");
            psi.ArgumentList.Add(executable);
        }
        else
        {
            psi.FileName = executable;
        }

        // ArgumentList quotes each argument on its own, so values containing spaces stay single
        // arguments.
        foreach (var arg in args)
            psi.ArgumentList.Add(arg);

        return psi;
    }
}
