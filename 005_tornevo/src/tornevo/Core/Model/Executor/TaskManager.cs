/*
 * Builds the log and transition stores, the executor and the scheduler, and routes task error logs
 * to storage, the console or subscribers. The constructor creates both stores first because the
 * executor and scheduler each receive them, and the scheduler also receives the executor. Start
 * brings up the scheduler before the executor, and Stop halts them in that same order. ForwardLogs
 * decides whether LogInner prints errors or raises LogEvent; MonitoringAttached sets it and
 * MonitoringDetached clears it.
 */
using tornevo.Core.Model.Executor;
using tornevo.Core.Model.Executor.Monitor;
using System;
using System.Threading.Tasks;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.API;
using static tornevo.Core.Model.Executor.Task;

namespace tornevo.Core.Model.Executor;

public class TaskManager
{
    public TaskManager()
    {
        TaskLogsEngine = new TaskLogStorageEngine("taskLogs");
        StoreEngine = new TransitionsStoreEngine("transitions");

        ExecutorEngine = new ExecutorEngine(StoreEngine, TaskLogsEngine);
        SchedulerEngine = new SchedulerEngine(StoreEngine, ExecutorEngine, TaskLogsEngine);
    }

    public async Task<System.Threading.Tasks.Task> Start()
    {
        await SchedulerEngine.Start();
        await ExecutorEngine.Start();
        return System.Threading.Tasks.Task.CompletedTask;
    }

    public void Stop()
    {
        SchedulerEngine.Stop();

        ExecutorEngine.Stop(false);
    }

    internal void MonitoringAttached(bool forwardLogs)
    {
        ForwardLogs = forwardLogs;
        IsMonitoring = true;
    }

    private void IExecutorEngine_OnNewLog(String obj)
    {
        if (LogEvent is not null)
            LogEvent(this, new LogEventArgs(obj, LogSourceEnum.Executor));
    }

    internal void MonitoringDetached()
    {
        IsMonitoring = false;
        ForwardLogs = false;
    }

    private static AnsiConsoleOut Out => Configuration.ConsoleOut;
    public SchedulerEngine SchedulerEngine { get; set; }
    public ExecutorEngine ExecutorEngine { get; set; }
    public TransitionsStoreEngine StoreEngine { get; set; }
    public TaskLogStorageEngine TaskLogsEngine { get; set; }
    /// <summary>
    /// Static, so a handler receives events from every TaskManager; LogInner raises it with a null
    /// sender while IExecutorEngine_OnNewLog passes this.
    /// </summary>
    public static event EventHandler<LogEventArgs>? LogEvent;
    public static bool ForwardLogs { get; private set; }
    public bool IsMonitoring { get; private set; }

    /// <summary>
    /// The exception message is appended after a space, so "Save failed" with "Disk full" is logged
    /// as the error "Save failed Disk full".
    /// </summary>
    public void LogException(Task task, Exception ex, string message, LogSourceEnum logSource)
    {
        LogError(task, message + " " + ex.Message, logSource);
    }

    public void LogWarning(Task task, string message, LogSourceEnum logSource)
    {
        LogInner(task, message, ResultItemKindEnum.Warning, logSource);
    }

    public void LogSuccess(Task task, string message, LogSourceEnum logSource)
    {
        LogInner(task, message, ResultItemKindEnum.Information, logSource);
    }

    public void LogError(Task task, string message, LogSourceEnum? logSource = LogSourceEnum.TaskManager)
    {
        LogInner(task, message, ResultItemKindEnum.Error, (LogSourceEnum)logSource);
    }

    /// <summary>
    /// Only Error severity is acted on: the entry is stored, then printed or raised as LogEvent
    /// depending on ForwardLogs, and always written to Log; other severities return with no effect,
    /// so LogWarning and LogSuccess leave no record.
    /// </summary>
    public void LogInner(Task task, string message, ResultItemKindEnum severity = ResultItemKindEnum.Information, LogSourceEnum logSource = LogSourceEnum.Executor)
    {
        if (severity == ResultItemKindEnum.Error)
        {
            TaskLogsEngine.AddLog(task, new ResultItem(message: message, kind: severity), logSource);

            if (!ForwardLogs)
                Out.LogInfo(message: message, subject: null, dialogtype: TaskLogsResultItem.ToDialogType(severity), debug: DebugLevel.Information, debugarea: DebugAreas.LOG_TASKMANAGER);
            else
            {
                if (LogEvent is not null)
                    LogEvent(null, new LogEventArgs(message, logSource));
            }

            Log.WriteLine(message, true);
        }
    }

    /// <summary>
    /// This is a non-static version of the monitor. Usually I prefer to use the static version as it works out of the box.
    /// However this version has the option of multiple segment definitions.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public void StartMonitoring<T>() where T : TaskMonitorBase, new()
    {
        // The monitor is disposed only when this method returns, after WaitAll has blocked until
        // its Start task finishes; T must derive from ConsoleViewBase or the cast throws.
        using var monitor = new T();
        monitor.Attach(this, true);
        System.Threading.Tasks.Task.WaitAll(new System.Threading.Tasks.Task[] { ((ConsoleViewBase)monitor).Start() });
    }
}

public class LogEventArgs
{
    public LogEventArgs(string message, LogSourceEnum logSource)
    {
        LogSource = logSource;
        Message = message;
    }

    public string Message { get; set; }
    public LogSourceEnum LogSource { get; set; }
}
