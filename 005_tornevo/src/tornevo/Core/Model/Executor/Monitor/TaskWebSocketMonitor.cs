/*
 * Publishes task manager activity to WebSocket clients as named JSON messages and accepts simple
 * JSON commands back. Attach stores the manager, subscribes to its events and pushes a snapshot of
 * engine status, the task list and the last 10 transitions. State-change and transition events are
 * each forwarded as a single message. Client messages are dispatched on their "type" field to
 * kill, start, disable or refresh handlers, which answer with a commandResult message. Stop
 * detaches before stopping the server base.
 */
using System.Net.WebSockets;
using System.Text.Json;

using tornevo.Core.Monitoring;
using JsonSerializer = System.Text.Json.JsonSerializer;

namespace tornevo.Core.Model.Executor.Monitor;

/// <summary>
/// Event payload carrying the task and, optionally, the result of the operation that changed it.
/// </summary>
public class TaskEventArgs(Task task, Result? result = null) : EventArgs
{
    public Task Task { get; } = task;
    public Result? Result { get; } = result;
}

public partial class TaskWebSocketMonitor(int port = 5000) : WebSocketMonitorBase(port), ITaskMonitor
{
    private TaskManager _taskManager = null!;

    public override void Attach(TaskManager taskManager, bool forwardLogs)
    {
        _taskManager = taskManager ?? throw new ArgumentNullException(nameof(taskManager));
        SubscribeToEvents();
        // The returned task is not awaited, so Attach returns before the snapshot messages are
        // sent.
        BroadcastInitialState();
    }

    public override void Detach()
    {
        // Does nothing when not attached; events are unsubscribed before the manager is cleared,
        // and clients receive monitorDetached with the time.
        if (_taskManager != null)
        {
            UnsubscribeFromEvents();
            _taskManager = null!;
            BroadcastMessageAsync("monitorDetached", new { timestamp = DateTime.Now });
        }
    }

    /// <summary>
    /// Sends three messages in a fixed order: engineStatus, then taskList, then transitionList. It
    /// returns without sending anything if no manager is attached.
    /// </summary>
    private async System.Threading.Tasks.Task BroadcastInitialState()
    {
        if (_taskManager == null) return;

        var engineStatus = new
        {
            ExecutorEngine = new
            {
                isActive = _taskManager.ExecutorEngine.IsAlive(),
                started = _taskManager.ExecutorEngine.Started
            },
            SchedulerEngine = new
            {
                isActive = _taskManager.SchedulerEngine.IsAlive(),
                started = _taskManager.SchedulerEngine.Started
            }
        };
        await BroadcastMessageAsync("engineStatus", engineStatus);

        // The projection is lazy and reads the tasks only when the sequence is enumerated; each
        // dependency carries whether it can run now.
        var tasks = _taskManager.StoreEngine.GetTasksByState().Object.Select(task => new
        {
            uniqueId = task.UniqueId,
            name = task.Name,
            state = task.State,
            schedule = new
            {
                type = task.Schedule.Type,
                startTime = task.Schedule.StartTime,
                interval = task.Schedule.Interval,
                nextRunTime = task.NextRunTime
            },
            dependencies = task.Dependencies.Select(d => new
            {
                name = d.Name,
                state = d.State,
                canRun = Task.IfDependencyCanRun(d).Object
            }).ToList(),
            performance = new
            {
                retryCount = task.RetryPolicy.MaxRetries,
                running = task.RetryCount,
                maxRetries = task.RetryPolicy.RetryInterval
            },
            lastRunTime = task.LastRunStartTime,
            lastDuration = task.LastExecutionDuration
        });
        await BroadcastMessageAsync("taskList", tasks);

        // Only the 10 newest transitions, by timestamp, are sent.
        var transitions = _taskManager.StoreEngine
            .GetAll()
            .OrderByDescending(t => t.Timestamp)
            .Take(10)
            .Select(t => new
            {
                taskName = t.Task.Name,
                previousState = t.PreviousState,
                newState = t.NewState,
                reason = t.Reason,
                timestamp = t.Timestamp
            });
        await BroadcastMessageAsync("transitionList", transitions);
    }

    protected override async System.Threading.Tasks.Task HandleClientMessageAsync(WebSocket client, string message)
    {
        try
        {
            // Expects a flat JSON object of string values. Invalid JSON, a non-string value, a
            // literal null, or a missing "type" key all throw, and the catch below turns that into
            // an error message. Unknown types are ignored.
            var command = JsonSerializer.Deserialize<Dictionary<string, string>>(message);
            switch (command!["type"])
            {
                case "killTask":
                    await HandleKillTaskCommand(command);
                    break;
                case "startTask":
                    await HandleStartTaskCommand(command);
                    break;
                case "disableTask":
                    await HandleDisableTaskCommand(command);
                    break;
                case "refreshState":
                    await BroadcastInitialState();
                    break;
            }
        }
        catch (Exception ex)
        {
            // The error goes out through BroadcastMessageAsync, not to the client parameter.
            await BroadcastMessageAsync("error", new { message = ex.Message });
        }
    }

    private async System.Threading.Tasks.Task HandleKillTaskCommand(Dictionary<string, string> command)
    {
        // Sends no reply when no manager is attached, the taskId key is missing, or no task has
        // that id; the same holds in the other two handlers.
        if (_taskManager != null && command.TryGetValue("taskId", out var taskId))
        {
            var task = _taskManager.StoreEngine.GetTaskByUniqueId(taskId);
            if (task != null)
            {
                var result = task.Kill();
                await BroadcastMessageAsync("commandResult",
                    new { command = "killTask", success = !result.HasErrors, message = result.ErrorsToString });
            }
        }
    }

    private async System.Threading.Tasks.Task HandleStartTaskCommand(Dictionary<string, string> command)
    {
        if (_taskManager != null && command.TryGetValue("taskId", out var taskId))
        {
            var task = _taskManager.StoreEngine.GetTaskByUniqueId(taskId);
            if (task != null)
            {
                // The reply is sent only after the execution completes, so a long task delays its
                // commandResult.
                var result = await _taskManager.ExecutorEngine.ExecuteTask(task);
                await BroadcastMessageAsync("commandResult",
                    new { command = "startTask", success = !result.HasErrors, message = result.ErrorsToString });
            }
        }
    }

    private async System.Threading.Tasks.Task HandleDisableTaskCommand(Dictionary<string, string> command)
    {
        if (_taskManager != null && command.TryGetValue("taskId", out var taskId))
        {
            var task = _taskManager.StoreEngine.GetTaskByUniqueId(taskId);
            if (task != null)
            {
                // Disable always reports success, since SetState's outcome is not checked.
                task.SetState(TaskStateEnum.Disabled);
                await BroadcastMessageAsync("commandResult",
                    new { command = "disableTask", success = true });
            }
        }
    }

    /// <summary>
    /// Being async void, the event raiser does not wait for the broadcast, and an exception thrown
    /// here does not come back to it. This message also carries finish time and duration, which the
    /// snapshot list leaves out.
    /// </summary>
    private async void OnTaskStateChanged(object? sender, TaskEventArgs e)
    {
        var taskInfo = new
        {
            uniqueId = e.Task.UniqueId,
            name = e.Task.Name,
            state = e.Task.State,
            lastRunStartTime = e.Task.LastRunStartTime,
            lastRunFinishTime = e.Task.LastRunFinishTime,
            lastExecutionDuration = e.Task.LastExecutionDuration,
            nextRunTime = e.Task.NextRunTime,
            dependencies = e.Task.Dependencies.Select(d => new
            {
                name = d.Name,
                state = d.State,
                canRun = Task.IfDependencyCanRun(d).Object
            }).ToList()
        };
        await BroadcastMessageAsync("taskStateChanged", taskInfo);
    }

    /// <summary>
    /// Forwards one transition with the same fields as a transitionList entry.
    /// </summary>
    private async void OnTransitionAdded(object? sender, TransitionDetail transition)
    {
        var transitionInfo = new
        {
            taskName = transition.Task.Name,
            previousState = transition.PreviousState,
            newState = transition.NewState,
            reason = transition.Reason,
            timestamp = transition.Timestamp
        };
        await BroadcastMessageAsync("transitionAdded", transitionInfo);
    }

    protected override void OnError(Exception ex)
    {
        // Logs socket errors with the TaskMonitor source.
        TaskManager.LogException(null, ex, "WebSocket monitor error", LogSourceEnum.TaskMonitor);
    }

    public override void Stop()
    {
        // Detach runs first, while the base is still running, so the monitorDetached broadcast is
        // started before base.Stop.
        Detach();
        base.Stop();
    }

    /// <summary>
    /// Left empty: this monitor draws no console layout.
    /// </summary>
    public override void InitializeLayout() { }
}
