/*
 * Draws a summary panel for the task monitor: a bar chart counting tasks by state, next to a side
 * table that shows a Paused label while the monitor is paused. Tasks come from the task manager's
 * store, and every enum state gets a bar, even at zero.
 */
using tornevo.Core.API;
using Spectre.Console;
using Table = Spectre.Console.Table;
namespace tornevo.Core.Model.Executor.Monitor.Layouts;

public class SummaryLayout : Core.API.TaskExecutor.TaskBaseLayoutComponent
{
    public static string LayoutName = "Summary";

    public override string Name => LayoutName;
    public bool Expand { get; private set; }


    public static Layout GetLayout() => new(LayoutName);

    public SummaryLayout(TaskManager taskManager, CancellationTokenSource cancellationSource) : base(taskManager, cancellationSource)
    {
        AlwaysForceUpdate = true;
    }

    /// <summary>
    /// Keeps the expand flag, fills in the default header and lets the base run the live display,
    /// refreshing every half second unless told otherwise.
    /// </summary>
    public override async Task<Result> StartDisplayAsync(LiveDisplayContext ctx, ConsoleViewBase view, bool expand, string header = null, decimal refreshIntervalSeconds = 0.5M)
    {
        Expand=expand;
        header??="Summary Panel";
       return await base.StartDisplayAsync(ctx,view,  expand, header, refreshIntervalSeconds);
    }

    protected override Result<(Panel panel, bool hasData)> CreatePanel(string title = null, int? pageSize = null)
    {
        return new Result<(Panel panel, bool hasData)>()
            .ExecuteMerge(() => { 
                var allTasks = GetAllTasks().ToList();
                // Tasks with no State count as NotStarted; for instance, states Running, null and
                // NotStarted give Running 1 and NotStarted 2.
                var stateCounts = allTasks
                    .GroupBy(t => t.State ?? TaskStateEnum.NotStarted)
                    .ToDictionary(g => g.Key, g => g.Count());


                var chart = new BarChart()
                .Width(40)
                .Label("[blue]Tasks by State[/]")
                .CenterLabel();
            

                foreach(TaskStateEnum state in Enum.GetValues(typeof(TaskStateEnum)))
                {
                    int value = stateCounts.GetValueOrDefault(state, 0);
                    // Each bar uses the state's foreground colour, or the console's current
                    // foreground colour when none is defined.
                    chart.AddItem($"{state.ToString()}", value, (Color)(TaskModel.GetStateColor(state, false)?.Foreground??Console.ForegroundColor));
                }
                var grid = new Grid()
                    .AddColumn(new GridColumn { Width = 100 })
                    .AddColumn(new GridColumn { Width = 20 });
                var secondTable = new Table().NoBorder()
                    .AddColumn("")
                    .Width(30);
                    
                    if (IsPaused) secondTable.AddRow(new Text("Paused".PadLeft(15).PadRight(14), new Style(Color.Black, Color.White)));
                grid.AddRow(chart, secondTable);
                var panel = new Panel(grid)
                {
                    Header = new PanelHeader(title)
                };
                // hasData is reported as true even when the task list is empty.
                var r = new Result<(Panel panel, bool hasData)>((panel, true));
                return r;
            });
    }

    /// <summary>
    /// A missing store engine or a null result yields an empty sequence, so the chart then shows
    /// all zeros.
    /// </summary>
    IEnumerable<Task> GetAllTasks()
    {
        var result = TaskManager.StoreEngine?.GetTasksByState();
        var tasks = result?.Object
            ?.OrderBy(t => t.Name)
            ;
        return tasks ?? Enumerable.Empty<Task>();
    }
}
