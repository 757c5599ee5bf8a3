/*
 * Models a schedulable unit of work with dependencies, a retry policy, state and timing, plus the
 * result types its runs produce. CanRun ranks each dependency's state and schedule on demand and
 * takes the weakest rank. Execute runs TaskAction and records duration and finish time but leaves
 * State alone; callers change State through SetState. After a run, ScheduleNextRun derives
 * NextRunTime from the schedule, and a pending retry takes precedence over it.
 */
using tornevo.Core.API;
using tornevo.Core.API.Storage;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using static tornevo.Core.Model.Executor.Task;

namespace tornevo.Core.Model.Executor;

public class Task : StoreItemBase, IDescription
{
    public Guid Guid { get; }

    public string? Description { get; set; }

    public List<Task> Dependencies { get; }

    public Func<Task, CheckExecutionResult> ExecutionCheck { get; set; }
    public Func<Task, Task<Result>>? TaskAction { get; set; }
    public Func<Result>? KillAction { get; }
    public ScheduleConfig Schedule { get; }

    public Result<CanRunEnum> CanRun { get => IfTaskWillRun(); }

    /// <summary>
    /// Completed or Killed gives DefinitelyYes, Disabled gives No with a warning, and Running gives
    /// DefaultYes; otherwise, if IsTaskDue returns null, NotStarted gives DefaultYes and any other
    /// state ExpectedYes, while a non-null answer gives No with a warning.
    /// </summary>
    public static Result<CanRunEnum> IfDependencyCanRun(Task d)
    {
        var result = new Result<CanRunEnum>();

        if (d.State == TaskStateEnum.Completed || d.State == TaskStateEnum.Killed)
            result.Object = CanRunEnum.DefinitelyYes;
        else if (d.State == TaskStateEnum.Disabled)
        {
            result.Object = CanRunEnum.No;
            result.AddWarning("Dependency is disabled.");
        }
        else if (d.State == TaskStateEnum.Running)
            result.Object = CanRunEnum.DefaultYes;
        else if (d.Schedule.IsTaskDue(Configuration.Now, d.LastRunFinishTime) == null)
            if (d.State == TaskStateEnum.NotStarted)
                result.Object = CanRunEnum.DefaultYes;
            else
                result.Object = CanRunEnum.ExpectedYes;
        else
        {
            result.Object = CanRunEnum.No;
            result.AddWarning("Dependency not completed and not due to run.");
        }
        return result;


    }
    /// <summary>
    /// The numbers order the ranks so that MinBy picks the most pessimistic one, with No lowest.
    /// </summary>
    public enum CanRunEnum
    {
        DefinitelyYes = 10,
        DefaultYes = 8,
        ExpectedYes = 5,
        No = 1
    }

    private Result<CanRunEnum> IfTaskWillRun()
    {
        //Return the minimum value of the dependencies canRun result or 'DefaultYes' if no dependencies
        Result<CanRunEnum> result = new Result<CanRunEnum>();

        result.Object = CanRunEnum.DefaultYes;

        // MinBy over no dependencies returns null, so the fallback is DefaultYes; for dependencies
        // that are Completed (10) and Running (8) the result is DefaultYes, and a single Disabled
        // one makes it No (1).
        return Dependencies.Select(x => IfDependencyCanRun(x)).MinBy(x => x.Object) ?? result;
    }

    private string? itemSignatureId { get; set; }
    /// <summary>
    /// Returns the signature stored by the constructor; it is not rebuilt when Dependencies changes
    /// later.
    /// </summary>
    public override string ItemSignatureId
    {
        get
        {
            return itemSignatureId ?? GenerateTaskSignature();
        }
    }

    public TaskStateEnum? State { get; private set; }
    public DateTime? LastRunStartTime { get; private set; }
    public DateTime? LastRunFinishTime { get; private set; }
    public int RetryCount { get; private set; }
    public DateTime? NextRunTime { get; private set; }
    public RetryPolicy RetryPolicy { get; }
    public bool IsEnabled => State != TaskStateEnum.Disabled;
    /// <summary>
    /// Negative once NextRunTime has passed, and null when no next run is set.
    /// </summary>
    public TimeSpan? TimeDue => NextRunTime != null ? NextRunTime - Configuration.Now : null;
    public TimeSpan LastExecutionDuration { get; private set; }

    /// <summary>
    /// Used when the constructor receives no policy: three retries, fifteen seconds apart.
    /// </summary>
    public RetryPolicy DefaultRetryPolicy = new RetryPolicy(
        maxRetries: 3,
        interval: TimeSpan.FromSeconds(15)
    );


    public Task(Guid guid, string name, string uniqueid, string? description, Func<Task, CheckExecutionResult>? executionCheck,
        Func<Task, System.Threading.Tasks.Task<Result>>? taskAction, Func<Result>? killAction,
        ScheduleConfig? scheduleConfig = null, List<Task>? dependencies = null, RetryPolicy? retryPolicy = null)

        : base(name, uniqueid, null)
    {
        Guid = guid;
        Description = description;
        // This runs before Dependencies is assigned, so GenerateTaskSignature sees null there and
        // builds the stored signature from Name with an empty dependency part.
        itemSignatureId = GenerateTaskSignature();
        Dependencies = dependencies ?? new List<Task>();
        ExecutionCheck = executionCheck ?? CheckExecutionResult.Pass;
        TaskAction = taskAction;
        KillAction = killAction;
        Schedule = scheduleConfig ?? new ScheduleConfig(DateTime.Now);
        State = TaskStateEnum.Created;
        RetryPolicy = retryPolicy ?? DefaultRetryPolicy;
        KillAction = killAction;
    }

    /// <summary>
    /// Joins Name and the comma-separated dependency signatures with "-"; with applyhash the text
    /// is replaced by the SHA-256 of its UTF-8 bytes as 64 lowercase hex characters.
    /// </summary>
    private new string GenerateTaskSignature(bool applyhash = false)
    {
        var name = new[] { Name, Dependencies != null && Dependencies.Any() ? Dependencies.Select(d => d.ItemSignatureId).ToText(",") : "" }.ToText("-");

        if (applyhash)
        {
            using (var sha256 = SHA256.Create())
            {
                //The Hash function is used to generate the encoded id 
                byte[] hashBytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(name));
                var sb = new StringBuilder();
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    sb.Append(hashBytes[i].ToString("x2"));
                }
                name = sb.ToString();
            }
        }
        return name;
    }

    /// <summary>
    /// Exceptions from TaskAction go into the result instead of being thrown, and the finally block
    /// runs on every path, early returns included, so LastExecutionDuration and LastRunFinishTime
    /// are set even when no action exists.
    /// </summary>
    public async Task<TaskExecutionResult> Execute()
    {
        var r = new TaskExecutionResult();

        try
        {
            if (TaskAction == null)
            {
                r.AddError("Task action is not defined.");
                return r;
            }
            r.Start();
            var res_execute = await TaskAction(this);
            if (r.Check(res_execute).HasErrors)
                return r;
        }
        catch (Exception ex)
        {
            r.AddException("Task execution failed.", ex, MessageVisibility.Internal);
        }
        finally
        {
            r.Finish();
            LastExecutionDuration = r.Duration;
            LastRunFinishTime = r.TimeStampFinish;
        }

        return r;
    }

    /// <summary>
    /// Only a Running task can be killed, and any other state yields an error result. Exceptions
    /// from KillAction are added to the result, and State is not changed here.
    /// </summary>
    public Result Kill()
    {
        var r = new Result();

        if (State == TaskStateEnum.Running)
            try
            {
                var res_kill = KillAction?.Invoke();
                if (r.Check(res_kill).HasErrors)
                    return r;
            }
            catch (Exception ex)
            {
                r.AddException(ex);
            }
        else
        {
            r.AddError("Task can only be killed if it is in the Running state.");
        }
        return r;
    }


    /// <summary>
    /// Entering Running stamps the start time and clears the finish time; Completed, Failed and
    /// Killed stamp the finish time; other states change only State.
    /// </summary>
    internal void SetState(TaskStateEnum newState)
    {
        if (newState == TaskStateEnum.Running)
        {
            LastRunStartTime = Configuration.Now;
            LastRunFinishTime = null;
        }
        else if (newState == TaskStateEnum.Completed || newState == TaskStateEnum.Failed || newState == TaskStateEnum.Killed)
        {
            LastRunFinishTime = Configuration.Now;
        }
        State = newState;
    }

    public List<TransitionDetail> GetHistory(IStoreEngine<TransitionDetail> store, int totalrecords = 10)
    {
        return store.GetLastByUniqueId(this.UniqueId, totalrecords);
    }

    //After a task has been run, we need to schedule the next run
    //This is a different thing to the scheduler
    //The Scheduler fires the task to be executer at the the appropiate time.
    public void ScheduleNextRun(RetryPolicy? retryPolicy = null)
    {

        //First use the task's policy unless supplied
        retryPolicy = retryPolicy ?? RetryPolicy;

        // Logic to schedule the next run based on schedule configuration
        if (Schedule.Type == ScheduleType.OneTime)
        {
            NextRunTime = null; // No next run for one-time tasks
        }
        else if (Schedule.Type == ScheduleType.Recurring)
        {
            if (Schedule.CronExpression is not null)
            {
                NextRunTime = GetNextCronRunTime(Schedule.CronExpression);
            }
            else if (Schedule.Interval.HasValue)
            {
                // Counts from the last finish, or from the schedule start if the task has never
                // finished; a finish at 10:00 with a 15-minute interval gives 10:15. A recurring
                // schedule with neither cron nor interval leaves NextRunTime as it was.
                NextRunTime = (LastRunFinishTime ?? Schedule.StartTime!.Value).Add(Schedule.Interval.Value);
            }
        }

        // Handle retry logic
        if (RetryCount > 0 && retryPolicy.RetryInterval != TimeSpan.Zero) //task is retrying
        {
            // A retry overrides the schedule: with RetryCount 1 and the default policy the next
            // run is fifteen seconds from now, even for a one-time task.
            NextRunTime = Configuration.Now.Add(retryPolicy.RetryInterval);
        }
    }
    DateTime GetNextCronRunTime(string cronExpression)
    {
        return DateTime.Now.AddMinutes(1);
    }

    public void AddRetryCount()
    {
        RetryCount++;
    }

    /// <summary>
    /// Leaves State untouched; resetting RetryCount stops ScheduleNextRun from applying the retry
    /// interval.
    /// </summary>
    public void MarkAsCompleted()
    {
        LastRunFinishTime = Configuration.Now;
        RetryCount = 0; // Reset retry count on success
    }

}

public class TransitionResult : Result<TransitionDetail>
{
    public TransitionResult()
    {
    }
}

public class CheckExecutionResult : Result<CheckExecutionOutcome>
{
    /// <summary>
    /// The default ExecutionCheck: every task passes.
    /// </summary>
    public static Func<Task, CheckExecutionResult> Pass = task => new CheckExecutionResult { Object = CheckExecutionOutcome.Pass };
}


public class DependenciesCompletedResult : Result
{
    /// <summary>
    /// Adds and returns a warning for a dependency that is neither Completed nor Killed, or returns
    /// null when it counts as done.
    /// </summary>
    public ResultItem? AddDependencyResult(Task dependency)
    {

        ResultItem? ri = null;

        if (dependency.State != TaskStateEnum.Completed && dependency.State != TaskStateEnum.Killed)
        {
            ri = new ResultItem("Dependency " + dependency.Name + " not completed", kind: ResultItemKindEnum.Warning);
            this.AddItem(ri);
        }

        return ri;
    }
}

public class TaskExecutionResult : Result
{
    /// <summary>
    /// The start time is the base TimeStamp, so Duration holds only after both Start and Finish
    /// have run.
    /// </summary>
    public DateTime TimeStampStart { get => this.TimeStamp; }
    public DateTime TimeStampFinish { get; private set; }

    public void Start()
    {
        this.TimeStamp = Configuration.Now;
    }
    public void Finish()
    {
        this.TimeStampFinish = Configuration.Now;
    }
    public TimeSpan Duration { get => this.TimeStampFinish - this.TimeStamp; }
}

public class TaskExecutionException(string message, Exception innerException) : Exception(message, innerException);

public class TaskKillException(string message, Exception innerException) : Exception(message, innerException);
