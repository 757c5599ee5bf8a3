/*
 * Shows every task in a table with name, id, state, last run, retry, dependency and schedule
 * columns. The rows are built by wrapping the store's tasks, ordered by name, in TaskModel.
 */
using tornevo.Core.API;
using tornevo.Core.Output.ConsoleEx;
using Spectre.Console;
using System;
using System.Text.Json;
namespace tornevo.Core.Model.Executor.Monitor.Layouts;

public class TaskDetailsLayout : Core.API.TaskExecutor.TaskTableBaseLayoutComponent<TaskModel>
{
    static string LayoutName = "Details";
    public static Layout GetLayout() => new(LayoutName);
    public override string Name => LayoutName;
    
    public TaskDetailsLayout(TaskManager taskManager, CancellationTokenSource cancellationSource) : base(taskManager, cancellationSource)
    {
        // Only the state text column is capped, at a width of 35; the other columns keep default
        // settings.
        var config = new TableConfig()
        {
            ColumnConfigs =  new Dictionary<string, ColumnConfig>
                    {
                        { "Name", new ColumnConfig() },
                        { "UniqueId", new ColumnConfig() },
                        { "StateText", new ColumnConfig().SetMaxWidth(35) },
                        { "LastRunInfo", new ColumnConfig() },
                        { "RetryInfo", new ColumnConfig() },
                        { "DependenciesText", new ColumnConfig() },
                        { "ScheduleText", new ColumnConfig() },
                    }
        };
        // The table starts empty; its rows come from GetData.
        content=CreateEmptyTable(config);
    }

    protected override Result<List<TaskModel>> GetData()
    {
        return new Result<List<TaskModel>>()
            .ExecuteMerge(() =>
            {
                var result = new Result<List<TaskModel>>();
                result.Object = GetAllTasks().ToList();
                return result;
            });

    }


    IEnumerable<TaskModel> GetAllTasks()
    {
        var result = TaskManager.StoreEngine?.GetTasksByState();
        var tasks = result?.Object
            ?.OrderBy(t => t.Name)
            ;
        // A missing store engine or a null result gives no rows instead of an error.
        return (tasks ?? Enumerable.Empty<Task>()).Select(x => new TaskModel(x));
    }
}
