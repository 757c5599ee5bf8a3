/*
 * Provides a header panel with the fixed centred text "Task Monitor", expanded to full width and
 * reading no task data; GetLayout supplies the empty "Header" slot it fills.
 */
using Spectre.Console;
using tornevo.Core.API.TaskExecutor;

namespace tornevo.Core.Model.Executor.Monitor.Layouts;

public class HeaderLayout : TaskBaseLayoutComponent
{
    private static string LayoutName = "Header";
    public static Layout GetLayout() => new(LayoutName);
    public override string Name => LayoutName;

    public HeaderLayout(TaskManager taskManager, CancellationTokenSource cancellationSource) : base(taskManager, cancellationSource) { }

    protected override Result<(Panel, bool)> CreatePanel(string? title = null, int? pageSize = null)
    {
        Result<(Panel, bool)> result = new();

        var panel = new Panel(new Text("Task Monitor").Centered()).Expand();
        result.Object = (panel, true);
        return result;
    }
}
