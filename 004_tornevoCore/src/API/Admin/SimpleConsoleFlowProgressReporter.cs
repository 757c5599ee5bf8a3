/*
 * Reports the progress of a multi-step flow as plain console text and waits for a key before the
 * flow starts. ShowFlowOverview clears the screen and prints a header and a numbered step list,
 * then WaitForUserInput polls for Enter or Escape. The step methods then print start, percentage,
 * completion, failure or cancellation lines, keyed by zero-based step index. Every write happens
 * under one lock, so lines from concurrent callers do not interleave.
 */
using tornevo.Core.ORM.Model;
using System;

namespace tornevo.Core.API.Admin;

public class SimpleConsoleFlowProgressReporter<T> : IFlowProgressReporter<T> where T : tornevo.Core.ORM.Model.ORMObject, new()
{
    private readonly object _consoleLock = new object();
    /// <summary>
    /// Step count from the last overview, or zero when no list was given.
    /// </summary>
    private int _totalSteps;

    public void UpdateStatus(string message, tornevo.Core.DialogType dialogType = tornevo.Core.DialogType.Information)
    {
        lock (_consoleLock)
        {
            string symbol = GetDialogTypeSymbol(dialogType);
            Console.WriteLine($"{symbol} {message}");
        }
    }

    public void StartStep(int stepIndex, string stepDescription)
    {
        lock (_consoleLock)
        {
            // Indexes are zero-based, so index 0 prints as Step 1.
            Console.WriteLine($"► Starting Step {stepIndex + 1}: {stepDescription}");
        }
    }

    public void UpdateStepProgress(int stepIndex, int percentDone)
    {
        // Any integer modulo 1 is zero, so every call writes. The leading \r returns to the line
        // start, so each percentage overwrites the previous one instead of adding a line.
        if (percentDone % 1 == 0 || percentDone >= 100)
        {
            lock (_consoleLock)
            {
                Console.Write($"\rStep {stepIndex + 1} Progress: {percentDone}% ");
            }
        }
    }

    public void CompleteStep(int stepIndex, bool success, string errorMessage = null)
    {
        lock (_consoleLock)
        {
            if (success)
            {
                Console.WriteLine($"✓ Completed Step {stepIndex + 1}");
            }
            else
            {
                // A null error message prints as Unknown error.
                Console.WriteLine($"✗ Failed Step {stepIndex + 1}: {errorMessage ?? "Unknown error"}");
            }
        }
    }

    public void CancelStep(int stepIndex)
    {
        lock (_consoleLock)
        {
            Console.WriteLine($"⚠ Cancelled Step {stepIndex + 1}");
        }
    }

    public void ShowFlowOverview(string header, List<(string stepName, string stepDescription)> stepDetails, string preFlowText = null)
    {
        lock (_consoleLock)
        {
            Console.Clear();
            
            Console.WriteLine(new string('=', 60));
            Console.WriteLine($" {header}");
            Console.WriteLine(new string('=', 60));
            Console.WriteLine();

            if (!string.IsNullOrEmpty(preFlowText))
            {
                Console.WriteLine(preFlowText);
                Console.WriteLine();
            }

            // The null-conditional gives null for a missing list, and null > 0 is false, so the
            // step section is skipped.
            if (stepDetails?.Count > 0)
            {
                Console.WriteLine("Flow Steps:");
                Console.WriteLine(new string('-', 40));
                
                for (int i = 0; i < stepDetails.Count; i++)
                {
                    var step = stepDetails[i];
                    // The {i+1,2} format right-aligns the number in two columns.
                    Console.WriteLine($"{i+1,2}. {step.stepName}");
                }
                Console.WriteLine();
            }

            _totalSteps = stepDetails?.Count ?? 0;
            Console.WriteLine("Press Enter to start the flow, or Escape to cancel...");
        }
    }

    public async Task<bool> WaitForUserInput(CancellationToken cancellationToken)
    {
        // Polls every 100 ms instead of blocking on ReadKey, so cancellation is noticed. Keys
        // other than Enter and Escape are read and dropped.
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

            // If the token is cancelled during this delay, Task.Delay throws instead of the loop
            // returning false.
            await Task.Delay(100, cancellationToken);
        }

        return false;
    }

    private string GetDialogTypeSymbol(tornevo.Core.DialogType dialogType)
    {
        // Dialog types not listed fall back to a bullet.
        return dialogType switch
        {
            tornevo.Core.DialogType.Information => "ℹ",
            tornevo.Core.DialogType.Success => "✓",
            tornevo.Core.DialogType.Warning => "⚠",
            tornevo.Core.DialogType.Error => "✗",
            tornevo.Core.DialogType.Question => "?",
            _ => "•"
        };
    }
}
