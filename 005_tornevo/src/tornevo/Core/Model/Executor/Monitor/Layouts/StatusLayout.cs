/*
 * Builds the "Status" panel: a one-row table giving executor and scheduler engine state with
 * uptime, a store column and the current clock time. The panel is rebuilt through CreatePanel by
 * the base class's refresh loop.
 */
using Spectre.Console;

using tornevo.Core.API.TaskExecutor;
using Table = Spectre.Console.Table;

namespace tornevo.Core.Model.Executor.Monitor.Layouts;

public class StatusLayout : TaskBaseLayoutComponent
{
    private static string LayoutName = "Status";
    public static Layout GetLayout() => new(LayoutName);
    public override string Name => LayoutName;

    public StatusLayout(TaskManager taskManager, CancellationTokenSource cancellationSource) : base(taskManager, cancellationSource)
    {
        // Forced updates are on; the row holds the clock time and uptimes, which differ from one
        // refresh to the next.
        AlwaysForceUpdate = true;
    }

    protected override Result<(Panel, bool)> CreatePanel(string? title = null, int? pageSize = null)
    {
        return new Result<(Panel, bool)>().ExecuteMerge(() =>
        {
            var table = new Table()
                .Expand()
                .AddColumns("[blue]Executor Engine[/]", "[blue]Scheduler Engine[/]", "[blue]Store Engine[/]", "[blue]Current Date[/]")
                .MinimalBorder();

            // The store column is the fixed text Active and does not query the store engine.
            table.AddRow(
                GetEngineStatus(TaskManager.ExecutorEngine),
                GetEngineStatus(TaskManager.SchedulerEngine),
                "[green]Active[/]",
                DateTime.Now.ToString("HH:mm:ss")
            );

            return new Result<(Panel, bool)>((new Panel(table).HeaderAlignment(Justify.Center), true));
        });
    }

    /// <summary>
    /// An engine that is alive shows Running with uptime as HH:MM:SS taken from the TimeSpan parts.
    /// Days are not shown, so 1 day 3 hours reads 03:00:00.
    /// </summary>
    private string GetEngineStatus(IEngine engine)
    {
        if (engine.IsAlive())
        {
            var uptime = DateTime.Now - engine.Started;
            return $"[green]Running[/] ({uptime.Hours:D2}:{uptime.Minutes:D2}:{uptime.Seconds:D2})";
        }
        return "[red]Stopped[/]";
    }
}
