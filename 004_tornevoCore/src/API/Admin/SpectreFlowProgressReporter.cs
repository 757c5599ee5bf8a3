/*
 * Reports flow progress with Spectre.Console markup, writing mostly through an injected
 * AnsiConsoleOut. ShowFlowOverview clears the screen and draws a header rule and a table of steps
 * marked Pending, and WaitForUserInput polls for Enter or Escape. StartStep marks one step index
 * as active, and progress, completion and cancellation calls for any other index are ignored.
 * Completing or cancelling clears the active index. Console writes are serialised through one
 * lock.
 */
using Spectre.Console;
using Spectre.Console.Rendering;
using Task = System.Threading.Tasks.Task;
using Rule = Spectre.Console.Rule;
using Table = Spectre.Console.Table;

namespace tornevo.Core.API.Admin;

public class SpectreFlowProgressReporter<T> : IFlowProgressReporter<T> where T : tornevo.Core.ORM.Model.ORMObject, new()
{
    private readonly object _consoleLock = new object();
    private readonly tornevo.Core.AnsiConsoleOut _out = null;
    /// <summary>
    /// -1 means no step is active, since no valid index equals it.
    /// </summary>
    private int _currentStepIndex = -1;
    private ProgressContext _currentStepProgressContext;
    private ProgressTask _currentStepProgressTask;

    public SpectreFlowProgressReporter(tornevo.Core.AnsiConsoleOut consoleOut)
    {
        _out = consoleOut;
    }

    public void UpdateStatus(string message, tornevo.Core.DialogType dialogType = tornevo.Core.DialogType.Information)
    {
        lock (_consoleLock)
        {
            string symbolAndColor = GetDialogTypeSymbolAndColor(dialogType);
            string formattedMessage = $"{symbolAndColor} {message}";
            _out.WriteLine(formattedMessage);
        }
    }

    public void StartStep(int stepIndex, string stepDescription)
    {
        var message = $"[yellow]▶[/] Starting: [bold]{stepDescription}[/]";
        lock (_consoleLock)
        {
            _out.ConsoleOut_WriteLine(message);
        }
        // Recorded after the message is written, so only this index is accepted by the later step
        // calls.
        _currentStepIndex = stepIndex;
    }

    public void UpdateStepProgress(int stepIndex, int percentDone)
    {
        if (stepIndex == _currentStepIndex && _currentStepProgressTask != null)
        {
            // Values above 100 are clamped, so 130 sets 100. Values below zero pass through
            // unchanged.
            _currentStepProgressTask.Value = Math.Min(percentDone, 100);
        }
        
    }

    public void CompleteStep(int stepIndex, bool success, string errorMessage = null)
    {
        if (stepIndex == _currentStepIndex)
        {
            string message;
            if (success)
            {
                message = $"[green]✓[/] Completed: [bold]Step {stepIndex + 1}[/]";
            }
            else
            {
                // The error text is escaped so square brackets in it show literally instead of
                // being parsed as markup.
                message = $"[red]✗[/] Failed: [bold]Step {stepIndex + 1}[/] - {Markup.Escape(errorMessage ?? "Unknown error")}";
            }

            lock (_consoleLock)
            {
                _out.ConsoleOut_WriteLine(message);
            }

            // Update progress bar to final state
            if (_currentStepProgressTask != null)
            {
                // A failed step keeps whatever value the bar had reached; only success forces it
                // to 100.
                _currentStepProgressTask.Value = success ? 100 : _currentStepProgressTask.Value;
                _currentStepProgressTask.Description = success ? $"[green]Completed[/] Step {stepIndex + 1}" : $"[red]Failed[/] Step {stepIndex + 1}";
                _currentStepProgressTask.StopTask();
            }

            // Clearing the active index turns repeated CompleteStep or CancelStep calls for the
            // same step into no-ops.
            _currentStepIndex = -1;
        }
    }

    public void CancelStep(int stepIndex)
    {
        if (stepIndex == _currentStepIndex)
        {
            var message = $"[orange3]⚠[/] Cancelled: [bold]Step {stepIndex + 1}[/]";
            lock (_consoleLock)
            {
                // Written through AnsiConsole directly rather than through the injected output.
                AnsiConsole.MarkupLine(message);
            }

            if (_currentStepProgressTask != null)
            {
                _currentStepProgressTask.Description = $"[orange3]Cancelled[/] Step {stepIndex + 1}";
                _currentStepProgressTask.StopTask();
            }

            _currentStepIndex = -1;
        }
    }

    public void ShowFlowOverview(string header, List<(string stepName, string stepDescription)> stepDetails,string preFlowText = null)
    {
        lock (_consoleLock)
        {
            AnsiConsole.Clear();
            
            // Header
            var rule = new Rule($"[blue]{Markup.Escape(header)}[/]") { Style = Style.Parse("blue") };
            // The header is escaped, so brackets in it print literally inside the blue rule.
            _out.ConsoleOut_Write(rule);
            _out.ConsoleOut_WriteLine();

            if (!string.IsNullOrEmpty(preFlowText))
            {
                // preFlowText is written as plain text, so any markup in it is not interpreted.
                AnsiConsole.WriteLine(preFlowText);
                _out.ConsoleOut_WriteLine();
            }
            // Steps table
            if (stepDetails?.Count > 0)
            {
                var table = new Table()
                    .AddColumn("[grey]Step[/]")
                    .AddColumn("[grey]Description[/]")
                    .AddColumn("[grey]Status[/]");

                // Each row starts as grey Pending and is numbered from 1. Step names are escaped,
                // while step descriptions are not shown.
                for (int i = 0; i < stepDetails.Count; i++)
                {
                    var step = stepDetails[i];
                    table.AddRow(
                        $"{i+1}", 
                        Markup.Escape(step.stepName),
                        "[grey]Pending[/]"
                    );
                }

                AnsiConsole.Write(table);
                _out.ConsoleOut_WriteLine();
            }

            AnsiConsole.MarkupLine("[green]Press Enter to start the flow, or Ctrl+C to cancel...[/]");
        }
    }

    public async Task<bool> WaitForUserInput(CancellationToken cancellationToken)
    {

        // Polls every 100 ms so the token is checked between reads, and other keys are discarded.
        // If cancellation comes during the delay, Task.Delay throws.
        while (!cancellationToken.IsCancellationRequested)
        {
            if (Console.KeyAvailable)
            {
                var key = Console.ReadKey(true);
                if (key.Key == ConsoleKey.Enter)
                {
                    return true;
                }
                else if (key.Key == ConsoleKey.Escape)
                {
                    return false;
                }
            }

            await Task.Delay(100, cancellationToken);
        }

        return false;
    }

    private string GetDialogTypeSymbolAndColor(tornevo.Core.DialogType dialogType)
    {
        // Returns a coloured markup symbol, and dialog types not listed get a grey bullet.
        return dialogType switch
        {
            tornevo.Core.DialogType.Information => "[blue]ℹ[/]",
            tornevo.Core.DialogType.Success => "[green]✓[/]",
            tornevo.Core.DialogType.Warning => "[yellow]⚠[/]",
            tornevo.Core.DialogType.Error => "[red]✗[/]",
            tornevo.Core.DialogType.Question => "[cyan]?[/]",
            _ => "[grey]•[/]"
        };
    }
}
