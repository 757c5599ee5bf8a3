/*
 * Runs the console monitor against the configured TaskManager. The monitor is attached before the
 * manager starts and the demo tasks are added, and disposal at the end calls Stop a second time.
 */
using tornevo.Core.Model.Executor.Monitor;

namespace tornevo.Core.Model.Executor.Examples;

public static class MonitoringDemo
{
    public static async System.Threading.Tasks.Task RunDemoAsync()
    {
        var taskManager = Configuration.GetTaskManager();

        using var monitor = new ConsoleTaskMonitor();
        monitor.SetupCommands();
        monitor.Attach(taskManager, true);

        taskManager.Start();
        DemoTasks.SetupDemoTasks(taskManager);

        await monitor.Start();
        monitor.Stop();
    }
}
