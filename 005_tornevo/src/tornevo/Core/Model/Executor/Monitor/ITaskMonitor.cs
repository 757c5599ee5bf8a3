namespace tornevo.Core.Model.Executor.Monitor;
using Task = System.Threading.Tasks.Task;

/// <summary>
/// Monitor for a TaskManager; Attach binds it and can forward its logs, Detach unbinds it.
/// </summary>
public interface ITaskMonitor : IDisposable
{
    // Properties for monitor identity and state
    string UniqueId { get; }
    bool IsMonitoring { get; }
    TaskManager TaskManager { get; }
    DateTime? StartedAt { get; }
    DateTime? StoppedAt { get; }

    // Events for monitoring status
    event EventHandler<MonitorStateEventArgs> MonitoringStateChanged;
    /// <summary>
    /// Errors are raised as events rather than thrown from the monitor loop.
    /// </summary>
    event EventHandler<Exception> MonitoringError;

    // Methods for task management
    void Attach(TaskManager taskManager, bool forwardLogs);
    void Detach();

    // Methods for lifecycle control
    Task Start();
    void Stop();
    void Pause();
    void Resume();

    // Methods for task operations
    Task KillTaskAsync(string taskId);
    Task StartTaskAsync(string taskId);
    Task DisableTaskAsync(string taskId);
    Task EnableTaskAsync(string taskId);
}
