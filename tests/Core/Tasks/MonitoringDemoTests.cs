/*
 * Builds a task manager with a console monitor attached and the demo pipeline stored in it. It
 * renders the monitor's status and transitions panels into a test console, then checks that eight
 * tasks are stored. It also checks that the output shows the scheduler as stopped, every demo task
 * name and the NotStarted state.
 */
using System.Linq;
using System.Threading;
using Spectre.Console;
using Spectre.Console.Testing;
using tornevo.Core.Model.Executor;
using tornevo.Core.Model.Executor.Examples;
using tornevo.Core.Model.Executor.Monitor;
using tornevo.Core.Model.Executor.Monitor.Layouts;
using tornevo.Core.Output.ConsoleEx;
using Xunit;

namespace Core.Tests.Tasks;

[Collection("AnsiConsole")]
public class MonitoringDemoTests
{
    [Fact] // A14: MonitoringDemo's set-up (monitor attached, demo pipeline stored and enabled) and the monitor's panels
    public void Demo_StoresItsPipelineAndTheMonitorShowsIt()
    {
        // A fixed width makes the rendered panels independent of the host terminal.
        var console = new TestConsole().Width(160);
        AnsiConsole.Console = console;
        var manager = new TaskManager();
        using (var monitor = new ConsoleTaskMonitor())
        {
            monitor.SetupCommands();
            monitor.Attach(manager, true);
            DemoTasks.SetupDemoTasks(manager);

            // Builds the panels the same way the monitor's Start does, without starting it.
            var parts = new LayoutComponentFactory(new CancellationTokenSource(), manager); // as ConsoleTaskMonitor.Start makes its panels
            foreach (var part in new[] { parts.Create<StatusLayout>(), parts.Create<TransitionsLayout>() })
                console.Write(part.GetPanel(part.Description));
        }
        manager.Stop();

        Assert.Equal(8, manager.StoreEngine.GetTasksByState(null, null).Object.Count());
        // The panels were written before Stop, with no Start called here, so the engine shows as
        // Stopped.
        Assert.Matches(@"Scheduler Engine[\s\S]*Stopped", console.Output);
        foreach (var name in new[] { "Extract Data", "Validate Data", "Transform Data", "Load Data", "Generate Report", "System Monitor", "Cleanup Data", "Archive Data" })
            Assert.Contains(name, console.Output);
        Assert.Contains("NotStarted", console.Output);
    }
}
