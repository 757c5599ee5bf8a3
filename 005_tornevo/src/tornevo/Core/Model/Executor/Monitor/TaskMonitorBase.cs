/*
 * Holds the TaskManager attachment and monitoring state shared by console monitors, and gives task
 * commands that look a task up by unique id. Attach must come first: EnsureTaskManager throws
 * otherwise. Start hands console output off from the log store and Stop gives it back.
 */
using Spectre.Console;
using tornevo.Core.Output.ConsoleEx;

using tornevo.Core.Monitoring;

namespace tornevo.Core.Model.Executor.Monitor;
using Task = System.Threading.Tasks.Task;

public abstract class TaskMonitorBase : ConsoleViewBase, ITaskMonitor
{
    #region ITaskMonitor
    public virtual TaskManager TaskManager { get; protected set; } = null!;
    /// <summary>
    /// A 14-digit yyyyMMddHHmmss stamp of StartedAt, or null before the first start.
    /// </summary>
    public virtual string UniqueId => StartedAt?.ToString("yyyyMMddHHmmss")!;
    public virtual void Attach(TaskManager taskManager, bool forwardLogs)
    {
        TaskManager = taskManager ?? throw new ArgumentNullException(nameof(taskManager));
        // The factory is rebuilt with the current token source so components it creates belong to
        // this manager.
        _factory = new LayoutComponentFactory(_cancellationSource, taskManager);

        OnMonitoringStateChanged(false);
        TaskManager.MonitoringAttached(forwardLogs);
    }

    public override void Detach()
    {
        // Stops first while TaskManager is still set, since Stop reads TaskManager.TaskLogsEngine.
        if (IsMonitoring) Stop();

        TaskManager = null!;
        OnMonitoringStateChanged(false);
    }

    public override Task Start()
    {
        base.Start();
        // Clears the console's log store engine for the duration of monitoring;
        // ConsoleTaskMonitor's Start overrides this method without calling it and uses
        // AttachConsole instead.
        Configuration.ConsoleOut.LogStoreEngine = null;
        return Task.CompletedTask;
    }

    public override void Stop()
    {
        if (!IsMonitoring) return;

        // Cleared before base.Stop, so a second Stop call returns at the guard.
        IsMonitoring = false;

        // send logs back and stop intercepting
        Configuration.ConsoleOut.LogStoreEngine = TaskManager.TaskLogsEngine;
        base.Stop();
        OnMonitoringStateChanged(false);
    }
    #endregion ITaskMonitor

    #region Task Management
    /// <summary>
    /// Each command here checks the attachment, throws ArgumentException for an unknown id, and
    /// runs the task operation on the thread pool.
    /// </summary>
    public virtual async Task KillTaskAsync(string taskId)
    {
        EnsureTaskManager();
        var task = TaskManager.StoreEngine.GetTaskByUniqueId(taskId)
            ?? throw new ArgumentException($"Task not found: {taskId}", nameof(taskId));

        await Task.Run(() => task.Kill());
    }

    public virtual async Task StartTaskAsync(string taskId)
    {
        EnsureTaskManager();
        var task = TaskManager.StoreEngine.GetTaskByUniqueId(taskId)
            ?? throw new ArgumentException($"Task not found: {taskId}", nameof(taskId));

        // Task.Run unwraps a returned task, so awaiting this waits for the execution to finish.
        await Task.Run(() => TaskManager.ExecutorEngine.ExecuteTask(task));
    }

    public virtual async Task DisableTaskAsync(string taskId)
    {
        EnsureTaskManager();
        var task = TaskManager.StoreEngine.GetTaskByUniqueId(taskId)
            ?? throw new ArgumentException($"Task not found: {taskId}", nameof(taskId));

        await Task.Run(() => task.SetState(TaskStateEnum.Disabled));
    }

    public virtual async Task EnableTaskAsync(string taskId)
    {
        EnsureTaskManager();
        var task = TaskManager.StoreEngine.GetTaskByUniqueId(taskId)
            ?? throw new ArgumentException($"Task not found: {taskId}", nameof(taskId));

        // Enabling goes through the executor's CreateOrEnableTask, not a direct state change as
        // disable does.
        await Task.Run(() => TaskManager.ExecutorEngine.CreateOrEnableTask(task));
    }
    #endregion

    protected void EnsureTaskManager()
    {
        if (TaskManager == null)
            throw new InvalidOperationException("No TaskManager attached. Call Attach first.");
    }
}
