/*
 * Fills the "Logs" slot with a table of recent warnings and errors from the task log engine,
 * newest first. The constructor fixes four columns (timestamp, task name, severity, message) on an
 * empty table. The base class's display loop calls GetData on each refresh and fills that table
 * with the rows it returns.
 */
using Spectre.Console;
using tornevo.Core.API.TaskExecutor;
using tornevo.Core.API;
using tornevo.Core.Output.ConsoleEx;


namespace tornevo.Core.Model.Executor.Monitor.Layouts;

public class LogsLayout : TaskTableBaseLayoutComponent<TaskLogsResultItem>
{
    private static string LayoutName = "Logs";
    public static Layout GetLayout() => new(LayoutName);
    public override string Name => LayoutName;

    public LogsLayout(TaskManager taskManager, CancellationTokenSource cancellationSource) : base(taskManager, cancellationSource)
    {
        var config = new TableConfig()
        {
            ColumnConfigs = new Dictionary<string, ColumnConfig>
                    {
                        { "Timestamp", ColumnConfig.Timestamp },
                        { "TaskName", new() },
                        { "Severity", new() },
                        { "Message", new() }
                    }
        };
        content = CreateEmptyTable(config);
    }

    protected override Result<List<TaskLogsResultItem>> GetData()
    {
        var result = new Result<List<TaskLogsResultItem>>();
        try
        {
            // Only Warning and Error entries are requested; Cast throws if an entry is not a
            // TaskLogsResultItem, and that exception, like any lookup failure, ends up on the
            // result instead of escaping. Sorting goes through IStoreItem.CreatedAt, descending.
            result.Object = [.. TaskManager.TaskLogsEngine.GetLatestLogs(severity: [ResultItemKindEnum.Warning, ResultItemKindEnum.Error])
                .Cast<TaskLogsResultItem>().OrderByDescending(l => ((API.Storage.IStoreItem)l).CreatedAt)];
        }
        catch (Exception ex)
        {
            result.AddException("Error getting logs data", ex, API.MessageVisibility.Internal);
        }
        return result;
    }

    public override async Task<Result> StartDisplayAsync(LiveDisplayContext ctx,
        ConsoleViewBase view, bool expand, string? header = null,
        decimal refreshIntervalSeconds = 1)
    {
        // The default header applies only when the caller passes null, as ConsoleTaskMonitor does.
        header ??= "Logs (last X)";
        return await base.StartDisplayAsync(ctx, view, expand, header, refreshIntervalSeconds);
    }
}
