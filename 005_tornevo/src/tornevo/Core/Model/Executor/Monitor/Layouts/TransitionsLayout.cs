/*
 * Lists recent task state transitions, newest first, as a table of timestamp, task name and the
 * from and to states read from the store engine.
 */
using tornevo.Core.API;
using tornevo.Core.Output.ConsoleEx;
using Spectre.Console;
using System.Text.Json;

namespace tornevo.Core.Model.Executor.Monitor.Layouts;
public class TransitionsLayout : Core.API.TaskExecutor.TaskTableBaseLayoutComponent<TransitionDetail>
{
    static string LayoutName = "Transitions";

    public static Layout GetLayout() => new(LayoutName);
    public override string Name => LayoutName;

    public override string Description => "Task transition history";

    public TransitionsLayout(TaskManager taskManager, CancellationTokenSource cancellationSource) : base(taskManager, cancellationSource)
    {
        // Timestamp uses the shared ColumnConfig.Timestamp preset; the other columns use defaults.
        var config = new TableConfig()
        {
            ColumnConfigs = new Dictionary<string, ColumnConfig>
                    {
                        { "Timestamp", ColumnConfig.Timestamp },
                        { "Name", new ColumnConfig() },
                        { "From", new ColumnConfig() },
                        { "To", new ColumnConfig() },
                    }
        };
        content= CreateEmptyTable(config);
    }

    protected override Result<List<TransitionDetail>> GetData()
    {
        return new Result<List<TransitionDetail>>()
            .ExecuteMerge(() => { 
                // At most five pages of entries are kept: with a PageSize of 20, that is the 100
                // newest transitions.
                var logData= TaskManager.StoreEngine.GetAll()
                  ?.OrderByDescending(t => t.Timestamp)
                  .Take(PageSize*5)
                  .ToList();
                // A null result from GetAll becomes an empty list.
                return logData ?? new List<TransitionDetail>();
            });
    
    }
    }
