/*
 * Drives tasks through their states. Every state change goes through AddTransition, which writes a
 * TransitionDetail to the shared TransitionsStoreEngine, logs it through LogService and only then
 * sets the task's state. Construction calls Start, which marks tasks left Running as Failed; Stop
 * can optionally kill running tasks and then saves the store. CreateOrEnableTask registers a task
 * and moves it to NotStarted. ExecuteTask checks the task's state, its dependencies and its own
 * ExecutionCheck before running it on a thread-pool thread. Failures go to HandleTaskFailure,
 * which either reschedules the task as NotStarted or leaves it Failed.
 */
using System.ComponentModel.DataAnnotations;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.Model.Executor.Monitor;

namespace tornevo.Core.Model.Executor
{
    public class ExecutorEngine : IEngine, ILoggableEngine
    {


        /// <summary>
        /// Store used by every method here; it holds tasks and their transition history and is
        /// written on every AddTransition.
        /// </summary>
        private readonly TransitionsStoreEngine _taskStore;
        public TaskLogStorageEngine LogService { get; }

        public ExecutorEngine(TransitionsStoreEngine taskStore, TaskLogStorageEngine taskLogsEngine)
        {
            _taskStore = taskStore;
            LogService = taskLogsEngine;
            // Start runs inside the constructor, so stale Running states are cleared before any
            // caller can execute tasks.
            Start();
        }
        /// <summary>
        /// Always reports alive; no internal state is checked.
        /// </summary>
        public bool IsAlive() => true;

        #region Start/Stop Workflow

        public DateTime Started { get; set; }
        public DateTime Stopped { get; set; }
        public System.Threading.Tasks.Task Start()
        {
            Started = Configuration.Now;
            LogService.AddLog(null, new ResultItem("Executor Engine started at " + Started.ToDefaultString()), LogSourceEnum.Executor);
            // The running-task list is filtered again below by State, so only tasks still marked
            // Running are reset.
            var tasksResult = _taskStore.GetRunningTasks();
            var tasks = tasksResult.Object;
            foreach (var item in tasks)
            {
                if (item.State == TaskStateEnum.Running)
                {
                    LogService.AddLog(null, new ResultItem("Task was running when the engine was stopped; reset its state.", MessageVisibility.User, null, null, null, ResultItemKindEnum.Warning), LogSourceEnum.Executor);
                    // An interrupted run is recorded as Failed through AddTransition, so the
                    // change is stored and also logged as an error.
                    AddTransition(item, TaskStateEnum.Failed, "Failed unexpectedly");
                }
            }
            return System.Threading.Tasks.Task.CompletedTask;
        }

        public void Stop(bool forceKill = false)
        {
            // Without forceKill, running tasks keep their state and only the store is saved.
            if (forceKill)
            {
                // get a list of all running tasks
                var res_tasks = _taskStore.GetRunningTasks();
                var cur_tasks = res_tasks.Object;
                foreach (var item in cur_tasks)
                {
                    KillTask(item);
                }
            }
            // Saving happens on both paths and after any kill transitions, so those transitions
            // are persisted too.
            _taskStore.Save();
            Stopped = Configuration.Now;
            LogService.AddLog(null, new ResultItem("Executor Engine stopped at " + Stopped.ToDefaultString(), MessageVisibility.User, null, null, null, ResultItemKindEnum.Warning), LogSourceEnum.Executor);
        }

        /// <summary>
        /// Records Killing before calling Kill, then Killed or Failed depending on whether Kill
        /// reported errors.
        /// </summary>
        private void KillTask(Task task)
        {
            AddTransition(task, TaskStateEnum.Killing, "Attempting to kill task");
            var res = task.Kill();
            if (!res.HasErrors)
            {
                AddTransition(task, TaskStateEnum.Killed, "Task killed successfully");
            }
            else
            {
                AddTransition(task, TaskStateEnum.Failed, "Failed to kill task");
            }
        }
        #endregion
        #region Checks

        /// <summary>
        /// Only IsEnabled is checked; CreateOrEnableTask uses this to decide whether a task gets a
        /// NotStarted transition and a schedule.
        /// </summary>
        public Result StartValidation(Task task)
        {
            Result result = new Result();
            if (!task.IsEnabled) result.AddError("Task is disabled and cannot be started.");
            return result;
        }
        /// <summary>
        /// Adds one entry per dependency. A null or empty Dependencies list gives an empty result,
        /// which lets ExecuteTask proceed.
        /// </summary>
        private DependenciesCompletedResult DependenciesCompleted(Task task)
        {
            var res = new DependenciesCompletedResult();
            if (task.Dependencies?.Any() == true)
            {
                foreach (var item in task.Dependencies)
                {
                    res.AddDependencyResult(item);
                }
            }
            return res;
        }
        #endregion
        /// <summary>
        /// Raised from the thread-pool thread inside ExecuteTask, after the matching state
        /// transition is recorded.
        /// </summary>
        public event EventHandler<TaskEventArgs>? TaskStarted;
        public event EventHandler<TaskEventArgs>? TaskCompleted;
        public event EventHandler<TaskEventArgs>? TaskFailed;

        /// <summary>
        /// The checks run in order: state, dependencies, ExecutionCheck, then the run itself. Early
        /// returns leave Object unset, except for the ExecutionCheck outcomes, which set a
        /// transition. Example: a task already in Completed gets a warning and is left unchanged.
        /// </summary>
        public async Task<TransitionResult> ExecuteTask(Task task)
        {
            TransitionResult result = new TransitionResult();
            #region Validations

            CheckExecutionOutcome executionOutcome = CheckExecutionOutcome.Pass;
            TransitionDetail? transition = null;
            
            // ValidateCurrentState only adds warnings, so stopping on any item means a warning
            // alone blocks the run.
            if (result.Check(ValidateCurrentState(task)).HasAnyItem()) return result;

            if (result.Check(DependenciesCompleted(task)).HasAnyItem()) return result;

            // ExecutionCheck receives the task itself; its errors stop execution here, before the
            // task's state changes.
            var res_check = result.Check(task.ExecutionCheck(task));
            if (res_check.HasErrors) return result;

            executionOutcome = res_check.Object;

            // Fail resets the task to NotStarted, and SetCompleted and SetDisabled move it
            // directly, all without running it. Any other outcome, including Pass, runs the task.
            switch (executionOutcome)
            {
                case CheckExecutionOutcome.Fail:
                    transition = AddTransition(task, TaskStateEnum.NotStarted, "ExecutionCheck failed", "System");
                    result.Object = transition;
                    return result;
                case CheckExecutionOutcome.SetCompleted:
                    transition = AddTransition(task, TaskStateEnum.Completed, "ExecutionCheck set to Completed", "System");
                    result.Object = transition;
                    return result;
                case CheckExecutionOutcome.SetDisabled:
                    transition = AddTransition(task, TaskStateEnum.Disabled, "ExecutionCheck set to Disabled", "System");
                    result.Object = transition;
                    return result;
                default:
					#endregion
                    // Execution runs on the thread pool and its result is awaited, so callers
                    // still wait for completion.
                    return await System.Threading.Tasks.Task.Run(async () =>
					
                    {
                        #region Task Execution
                        try
                        {
                            // Running is recorded before TaskStarted fires, so handlers see the
                            // task in the Running state.
                            transition = AddTransition(task, TaskStateEnum.Running, "Task started", "System");
                            TaskStarted?.Invoke(this, new TaskEventArgs(task));

                            var res_execute = await task.Execute();
                            if (res_execute.HasErrors)
                            {
                                // HandleTaskFailure may already have put the task back to
                                // NotStarted for a retry before TaskFailed fires.
                                HandleTaskFailure(task, res_execute);
                                TaskFailed?.Invoke(this, new TaskEventArgs(task, res_execute));
                                result.Check(res_execute);
                            }
                            else
                            {
                                transition = AddTransition(task, TaskStateEnum.Completed, "Task completed successfully", "System");
                                // MarkAsCompleted runs after the Completed transition has been
                                // stored.
                                task.MarkAsCompleted();
                                TaskCompleted?.Invoke(this, new TaskEventArgs(task, res_execute));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exceptions from Execute or from event handlers become a failure
                            // carrying the exception message and get the same retry handling.
                            transition = HandleTaskFailure(task, new Result(ex.Message));
                            TaskFailed?.Invoke(this, new TaskEventArgs(task, new Result(ex.Message)));
                        }
                        #endregion

                        // Object carries the last transition captured on this path.
                        if (transition != null) result.Object = transition;
                        return result;
                    });
            }
        }

        /// <summary>
        /// Execution is allowed only from NotStarted. Disabled gets its own message and every other
        /// state the generic one; both are warnings, not errors.
        /// </summary>
        private Result ValidateCurrentState(Task task)
        {
            var result = new Result();
            if (task.State == TaskStateEnum.Disabled)
            {
                result.AddWarning("Task is disabled and cannot be executed.");
                return result;
            }

            if (task.State != TaskStateEnum.NotStarted)
            {
                result.AddWarning($"Task can only be executed if it is in the NotStarted state. " +
                    $"Current state is {task.State}");
                return result;
            }
            return result;
        }

        /// <summary>
        /// A Failed transition is always recorded first, logging the first error's message. If
        /// RetryCount is below the policy's MaxRetries, the count goes up and the task returns to
        /// NotStarted with a new schedule; otherwise a second Failed transition is added. Example:
        /// with MaxRetries 3, RetryCount 2 retries, while RetryCount 3 stays Failed.
        /// </summary>
        private TransitionDetail HandleTaskFailure(Task task, Result failure)
        {
            TransitionDetail? ret = AddTransition(
                    task, TaskStateEnum.Failed, "Task Failed while executing", "System", failure.GetFirstError.Message
                    );

            if (task.RetryCount < task.RetryPolicy.MaxRetries)
            {
                // Retry logic
                task.AddRetryCount();
                ret = AddTransition(task, TaskStateEnum.NotStarted, "Task rescheduled for retry", "System");
                task.ScheduleNextRun(task.RetryPolicy);
            }
            else
            {
                // Max retries reached
                ret = AddTransition(task, TaskStateEnum.Failed, "Max retries reached", "System");
            }

            return ret;
        }

        #region Store Updates
        /// <summary>
        /// The detail is built from the task's current state before SetState runs, so it captures
        /// both the old and the new state. Failed transitions log errorMessage, or reason when that
        /// is null, as an error; all other transitions log the transition text.
        /// </summary>
        private TransitionDetail AddTransition(
            Task task, TaskStateEnum newState, string reason, string actor = "System", string? errorMessage = null)
        {
            var res = new TransitionDetail(task, task.State, newState, actor, reason);
            // The entry is keyed by both UniqueId and ItemSignatureId.
            _taskStore.Add(task.UniqueId, task.ItemSignatureId, res);

            var transitionString = res.ToString();

            if (newState == TaskStateEnum.Failed) 
                LogService.AddLog(task, new ResultItem(errorMessage ?? reason, MessageVisibility.User, null, null, null, ResultItemKindEnum.Error), LogSourceEnum.Executor);
            else
            {
                LogService.AddLog(task, new ResultItem(transitionString), LogSourceEnum.Executor);
            }
            task.SetState(newState);
            return res;
        }

        public void SaveTasks()
        {
            _taskStore.Save();
        }

        #region Create and Schedule Task
        /// <summary>
        /// A duplicate signature stops everything before the store is touched. Otherwise the task
        /// is stored even when validation fails; a disabled task is logged with a warning and gets
        /// no NotStarted transition or schedule.
        /// </summary>
        public Result CreateOrEnableTask(Task task)
        {
            var result = new Result();  
            if (!result.Check(CheckForDuplicateTask(task))) return result;

            _taskStore.Add(task);


            if (!result.Check(StartValidation(task)).HasErrors)
            {
                AddTransition(task, TaskStateEnum.NotStarted, $"Task created or enabled");
                // ScheduleNextRun receives the retry policy here, the same as in the retry path.
                task.ScheduleNextRun(task.RetryPolicy);
            }
            else
            {
                var error = "Task " + task.Name + " cannot be started: " + result.ErrorsToString;
                LogService.AddLog(task, new ResultItem(error, MessageVisibility.User, null, null, null, ResultItemKindEnum.Warning), LogSourceEnum.Executor);
            }
            return result;
        }

        /// <summary>
        /// Fails only when no task with this UniqueId exists but another task has the same
        /// signature. A task already stored under its UniqueId passes, so it can be re-added to
        /// enable it. Returns null when there is nothing to report.
        /// </summary>
        private ResultItem? CheckForDuplicateTask(Task task)
        {
            // Check if a task with the same signature already exists
            var existingUniqueIdTask = _taskStore.GetTaskByUniqueId(task.UniqueId);

            if (existingUniqueIdTask == null && _taskStore.GetTaskBySignature(task.ItemSignatureId) != null)
            {
                return new ResultItem("Task with the same signature already exists.", MessageVisibility.User, null, null, null, ResultItemKindEnum.Error);
            }
            return null;
        }
        #endregion
        #endregion
        private void CheckAndScheduleTasks(List<Task> _tasks)
        {

        }
    }
}
