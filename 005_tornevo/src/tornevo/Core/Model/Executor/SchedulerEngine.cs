/*
 * Runs a polling loop that loads tasks from a store, starts the due ones through an executor,
 * waits for them, drops finished ones and raises an event saying whether any task is still
 * expected to run. Start repeats LoadTasks and then ScheduleTasks every ten seconds until Stop
 * cancels the shared token. LoadTasks passes the highest UniqueId it has seen in each of two sets
 * (running and not started) back to the store on the next pass, and appends the results to the
 * in-memory task list. All logging goes through one severity filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using tornevo.Core.API;
using tornevo.Core.Model.Executor;
using static tornevo.Core.Configuration;
using static tornevo.Core.Model.Executor.Task;

namespace tornevo.Core.Model.Executor;

public class SchedulerEngine : IEngine
{
    /// <summary>
    /// Includes null, so a task with no state counts as not started when deciding whether tasks are
    /// expected to run.
    /// </summary>
    static public TaskStateEnum?[] NotStartedStates = { TaskStateEnum.Created, TaskStateEnum.NotStarted, null };
    public TaskLogStorageEngine LogService { get; private set; }
    private ResultItemKindEnum _severityLevel { get; }
    /// <summary>
    /// Time between passes; the delay uses the cancellation token, so Stop ends the wait early.
    /// </summary>
    private readonly TimeSpan _pollingInterval = TimeSpan.FromSeconds(10);
    public bool IsRunning { get; private set; }
    public event EventHandler<bool>? TasksExpectedToRunChanged;

    private readonly TransitionsStoreEngine _storeEngine;
    private readonly ExecutorEngine _executorEngine;
    /// <summary>
    /// Grows through LoadTasks and shrinks only when ScheduleTasks removes tasks it has seen as
    /// Completed or Failed.
    /// </summary>
    private List<Task> _tasks;
    /// <summary>
    /// Created once and never replaced, so a Start after Stop leaves its loop at once and goes
    /// straight to its finally block.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;
    private Thread _schedulerThread;

    public SchedulerEngine(TransitionsStoreEngine storeEngine, ExecutorEngine executorEngine,
        TaskLogStorageEngine taskLogStorageEngine, ResultItemKindEnum severyLevel = ResultItemKindEnum.Debug)
    {
        LogService = taskLogStorageEngine;
        _severityLevel = severyLevel;
        _storeEngine = storeEngine;
        _executorEngine = executorEngine;
        _tasks = new List<Task>();
        _cancellationTokenSource = new CancellationTokenSource();
    }

    public DateTime Started { get; set; }
    public DateTime Stopped { get; set; }

    public bool IsAlive()
    {
        return IsRunning;
    }

    public async System.Threading.Tasks.Task Start()
    {
        IsRunning = true;
        this.Started = Configuration.Now;
        LogWarning(null, $"Scheduler Engine started at {Started.ToDefaultString()}");

        try
        {
            while (!_cancellationTokenSource.Token.IsCancellationRequested)
            {
                LoadTasks();
                await ScheduleTasks();

                // A delay cancelled by Stop throws TaskCanceledException, which the empty catch
                // swallows so that the finally block can reset IsRunning and log.
                await System.Threading.Tasks.Task.Delay(_pollingInterval, _cancellationTokenSource.Token);
            }
        }
        catch (TaskCanceledException)
        {

        }
        finally
        {
            IsRunning = false;
            LogWarning(null, "Scheduler Engine stopped");
        }
    }

    private void LogWarning(Task? task, string message)
    {
        LogCommon(task, message, ResultItemKindEnum.Warning);
    }

    private void LogDebug(Task? task, string message)
    {
        LogCommon(task, message, ResultItemKindEnum.Debug);
    }

    private void LogInformation(Task? task, string message)
    {
        LogCommon(task, message, ResultItemKindEnum.Information);
    }

    private void LogError(Task? task, string message)
    {
        LogCommon(task, message, ResultItemKindEnum.Error);
    }

    private void LogCommon(Task? task, string message, ResultItemKindEnum severity, bool forceLog = false)
    {
        // A message is written only when _severityLevel compares greater than its severity, or
        // when forceLog is set; with the default Debug level, a Debug message is never written.
        if (forceLog || _severityLevel > severity)
            LogService.AddLog(task,
                new ResultItem(message, MessageVisibility.User, null, null, null, severity),
                LogSourceEnum.Scheduler);
    }

    /// <summary>
    /// Cancels the loop, waits up to ten seconds for _schedulerThread if it is set, then stamps
    /// Stopped; Start's finally also clears IsRunning and logs separately.
    /// </summary>
    public async void Stop()
    {
        _cancellationTokenSource.Cancel();

        if (_schedulerThread != null)
        {
            bool joined = _schedulerThread.Join(10000);

            if (!joined) LogWarning(null, "Scheduler Engine did not stop within timeout.");
        }

        Stopped = Configuration.Now;
        IsRunning = false;
        LogWarning(null, $"Scheduler Engine stopped at {Stopped.ToDefaultString()}");

        await System.Threading.Tasks.Task.FromResult(0);
    }

    private string? lastNotStarted { get; set; }

    private string? lastRunning { get; set; }

    private void LoadTasks()
    {
        // The loading work runs as a delegate handed to ConsoleOut.RunOne together with a label.
        Configuration.ConsoleOut.RunOne(() =>
        {
            var result = _storeEngine.GetRunningTasks(lastRunning);
            var totalDuration = result.Duration;

            var tasks = result.Object;

            if (tasks.Any())
            {
                LogWarning(null, $"Added {tasks.Count()} tasks in Running state.");

                _tasks.AddRange(tasks);
                // The highest UniqueId under default string ordering is remembered and passed to
                // the store on the next pass.
                lastRunning = tasks.Select(x => x.UniqueId).Max();
            }

            var result1 = _storeEngine.GetNonStartedTasks(lastNotStarted);
            totalDuration.Add(result1.Duration);

            var tasks1 = result1.Object;

            if (tasks1.Any())
            {
                LogWarning(null, $"Added {tasks1.Count()} tasks in NotRunning state.");

                lastNotStarted = tasks1.Select(x => x.UniqueId).Max();
                _tasks.AddRange(tasks1);
            }

            CheckAndNotifyTasksExpectedToRun();
        }, "Loading new tasks");
    }

    private bool IsPendingState(TaskStateEnum? state)
    {
        // Null, NotStarted and Running count as pending; Completed and Failed do not.
        return state is null or TaskStateEnum.NotStarted or TaskStateEnum.Running;
    }

    private async System.Threading.Tasks.Task ScheduleTasks()
    {
        if (_cancellationTokenSource.Token.IsCancellationRequested)
            return;

        // On this early return, Completed or Failed tasks stay in _tasks until a pass with a
        // pending task reaches the removal step below.
        if (_tasks.Count(x => IsPendingState(x.State)) == 0)
        {
            LogDebug(null, "No pending tasks to run");
            CheckAndNotifyTasksExpectedToRun();

            return;
        }

        // Создаем задачи для выполнения
        var runningTaskOperations = new List<(Task Task, Task<TransitionResult> TaskOperation)>();
        var completedTasks = new List<Task>();

        foreach (var task in _tasks)
        {
            //Means we had retries
            if (!task.State.HasValue)
                _executorEngine.CreateOrEnableTask(task);

            // Only NotStarted tasks are launched; Running tasks fall through to the empty else
            // branch and are left as they are.
            if (task.State == TaskStateEnum.NotStarted)
            {
                // Check if the task is due for execution
                if (task.NextRunTime.HasValue && task.NextRunTime.Value > Configuration.Now)
                {
                    var logmessage =
                        $"Task {task.Name} is not due for execution. (NextRunTime: {task.NextRunTime.Value.ToDefaultString()}, {(int)task.TimeDue?.TotalSeconds} seconds before)";

                    LogDebug(task, logmessage);

                    continue; // Skip this task as it's not due for execution
                }

                // Task is due for execution or has no NextRunTime specified
                LogDebug(task, "Task " + task.Name + " is due for execution.");

                // Запускаем задачу и добавляем операцию в список
                var executionOperation = _executorEngine.ExecuteTask(task);
                // Operations are collected first so that all due tasks run concurrently and are
                // then awaited together.
                runningTaskOperations.Add((task, executionOperation));
            }
            else if (task.State == TaskStateEnum.Completed)
            {
                LogWarning(task, "Task " + task.Name + " completed successfully.");

                completedTasks.Add(task);
            }
            else if (task.State == TaskStateEnum.Failed)
            {
                LogError(task, "Task " + task.Name + " failed to execute (with status Failed).");

                completedTasks.Add(task);
            }
            else
            {
                //this task must have been in progress
                //we don't have to do anytihg here, we will handle it in the next iteration
            }
        }

        // Если есть задачи в работе, ждем их завершения
        if (runningTaskOperations.Any())
        {
            try
            {
                // Ждем завершения всех задач
                while (runningTaskOperations.Any())
                {
                    // WhenAny yields whichever operation finishes first; removing it from the list
                    // below means the next WhenAny waits only on those still running.
                    var completedOperation = await System.Threading.Tasks.Task.WhenAny(runningTaskOperations.Select(t => t.TaskOperation));

                    // Найти завершенную задачу
                    var taskOperation = runningTaskOperations.First(t => t.TaskOperation == completedOperation);
                    runningTaskOperations.Remove(taskOperation);

                    // Process the task's execution result.
                    var result = await completedOperation;

                    // An unfinished result is logged as Error when it has errors and as Warning
                    // otherwise, and it still passes through the severity filter.
                    if (!result.Finished)
                    {
                        string addText = $"Task \"{taskOperation.Task.Name}\" failed to execute: ";

                        LogCommon(taskOperation.Task, addText + result,
                            result.HasErrors ? ResultItemKindEnum.Error : ResultItemKindEnum.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any awaited operation ends the wait loop, and the remaining
                // operations are not awaited in this pass.
                LogCommon(null, "Error processing tasks: " + ex.Message, ResultItemKindEnum.Error);
            }
        }

        // Removal is by reference match against tasks seen as Completed or Failed during this
        // pass.
        if (completedTasks.Any())
            _tasks.RemoveAll(x => completedTasks.Contains(x));

        // Update UI.
        CheckAndNotifyTasksExpectedToRun();
    }

    /// <summary>
    /// Raises TasksExpectedToRunChanged on every call, even when the value has not changed, and
    /// returns the Result produced by Execute.
    /// </summary>
    private Result CheckAndNotifyTasksExpectedToRun()
    {
        var result = new Result().Execute("tasks expected to run:", () =>
        {
            // For example, a NotStarted task whose only dependency Failed without the ExpectedYes
            // flag does not count, while a Failed task with RetryCount 1 and MaxRetries 3 makes
            // the flag true.
            var fl = _tasks.Any(task => 
                (NotStartedStates.Contains(task.State) &&
                !task.Dependencies.Any(d => d.State == TaskStateEnum.Failed && !d.CanRun.Object.HasFlag(CanRunEnum.ExpectedYes))) ||
                (task.State == TaskStateEnum.Failed && task.RetryCount < task.RetryPolicy.MaxRetries));

            TasksExpectedToRunChanged?.Invoke(this, fl);
        });

        return result;
    }
}
