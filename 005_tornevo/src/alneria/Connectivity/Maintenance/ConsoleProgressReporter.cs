/*
 * Progress reporting for list or file processing, behind one interface with two implementations.
 * The Spectre version draws a live progress bar, but only while ExecuteWithProgressAsync is
 * running. That method stores the progress context and sets the active flag, and calls made
 * outside it are silently ignored. The plain console version writes throttled text lines with a
 * carriage-return progress counter.
 */
using Spectre.Console;
using System;
using System.Threading.Tasks;

namespace alneria.Connectivity.Maintenance

{
    public interface IImportProgressReporter
    {
        void StartList(string listName, int totalItems);
        void UpdateProgress(int currentItem, int totalItems, string caption = "");
        void CompleteList();
        void ReportError(string error);
    }

    public class SpectreProgressReporter : IImportProgressReporter
    {
        private ProgressTask? _currentTask;
        private ProgressContext? _context;

        public async Task ExecuteWithProgressAsync(Func<IImportProgressReporter, Task> action)
        {
            await AnsiConsole.Progress()
                .Columns(
                    new TaskDescriptionColumn(),
                    new ProgressBarColumn(),
                    new PercentageColumn(),
                    new RemainingTimeColumn(),
                    new SpinnerColumn())
                .StartAsync(async ctx =>
                {
                    // The context must be stored before the action runs, because StartList creates
                    // its tasks on it.
                    _context = ctx;
                    _isActive = true;
                    await action(this);
                    _isActive = false;
                });
        }

        private bool _isActive = false;

        public void StartList(string filename, int totalParts)
        {
            if (!_isActive) return;

            // The task is created with a maximum of 100, which is then replaced by totalParts, so
            // Value counts parts directly.
            _currentTask = _context!.AddTask(
                $"[green]Processing {System.IO.Path.GetFileName(filename)}[/]",
                autoStart: true,
                maxValue: 100
            );
            _currentTask.MaxValue = totalParts;
        }

        public void UpdateProgress(int currentItem, int totalItems, string caption = "")
        {
            if (!_isActive || _currentTask == null) return;

            // currentItem is zero-based and shown one-based. The caption is escaped so square
            // brackets in it are not read as Spectre markup.
            string description = $"[green]Processing[/] [grey]item {currentItem + 1}/{totalItems}[/]";
            if (!string.IsNullOrEmpty(caption))
            {
                description += $" [blue]{Markup.Escape(caption)}[/]";
            }

            _currentTask.Description = description;
            _currentTask.Value = currentItem + 1;
        }

        public void CompleteList()
        {
            if (!_isActive || _currentTask == null) return;
            _currentTask.StopTask();
        }

        public void ReportError(string error)
        {
            if (!_isActive) return;
            // Written straight to the console as a markup line, not attached to the current
            // progress task.
            AnsiConsole.MarkupLine($"[red]Error: {error}[/]");
        }
    }

    // For non-CLI usage or simple console apps
    public class ConsoleProgressReporter : IImportProgressReporter
    {
        private int _totalItems = 0;
        private string? _currentList;

        public void StartList(string listName, int totalItems)
        {
            _currentList = System.IO.Path.GetFileName(listName);
            _totalItems = totalItems;
            Console.WriteLine($"Processing {_currentList} ({totalItems} items)");
        }

        public void UpdateProgress(int currentItem, int totalItems, string caption = "")
        {
            // Only every tenth item and the last one are printed. With 25 items this prints 1/25
            // (4%), 11/25 (44%), 21/25 (84%) and 25/25 (100%); integer division truncates the
            // percentage.
            if (currentItem % 10 == 0 || currentItem == totalItems - 1)
            {
                int percentComplete = ((currentItem + 1) * 100) / totalItems;
                // The leading carriage return overwrites the same console line each time.
                Console.Write($"\rProgress: {currentItem + 1}/{totalItems} " +
                              $"({percentComplete}%) ");
            }
        }

        public void CompleteList()
        {
            // The leading newline ends the line left open by the carriage-return progress output.
            Console.WriteLine($"\nCompleted {_currentList}");
        }

        public void ReportError(string error)
        {
            Console.WriteLine($"Error: {error}");
        }
    }
}
