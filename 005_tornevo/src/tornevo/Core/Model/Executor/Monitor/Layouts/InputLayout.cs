/*
 * Supplies the prompt strip shown under the live dashboard: GetLayout gives the "PromptRow" slot,
 * and CreatePanel gives a static "Enter command: " label panel. ConsoleTaskMonitor renders this
 * panel once when it starts and gives it no refresh loop. The editor configuration is multi-line
 * with blue line-number prompts.
 */
using Spectre.Console;
using Spectre.Console.Rendering;

using RadLine;

using tornevo.Core.Output.ConsoleEx;


namespace tornevo.Core.Model.Executor.Monitor.Layouts;

public class InputLayout : BaseLayoutComponent
{
    private static string LayoutName = "PromptRow";

    public static Layout GetLayout() => new(LayoutName);

    public override string Name => LayoutName;

    protected LineEditorConfig config = new()
    {
        MultiLine = true,
        Prompt = new LineNumberPrompt(new Style().Foreground(Color.Blue))
    };

    public InputLayout(string filePath, BoundingBox box, CancellationTokenSource cancellationSource) : base(cancellationSource) { }
    public InputLayout(CancellationTokenSource cancellationSource) : this(null!, cancellationSource) { }
    public InputLayout(TaskManager taskManager, CancellationTokenSource cancellationSource) : base(cancellationSource) { }

    protected override Result<(Panel, bool)> CreatePanel(string? title = null, int? pageSize = null)
    {
        // ExecuteMerge wraps the builder, so an exception becomes part of the returned result
        // rather than being thrown.
        return new Result<(Panel, bool)>().ExecuteMerge(() =>
        {
            var label = new Text("Enter command: ");
            var panel = new Panel(label).HeaderAlignment(Justify.Center);
            return new Result<(Panel, bool)>((panel, true));
        });
    }

    /// <summary>
    /// Uses the Hours part of the uptime, which runs 0 to 23, so an engine up for 26 hours 5
    /// minutes shows as 02:05:00.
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
