/*
 * Builds two executor tasks, B depending on A, where A's step fails on its first call and A may
 * retry twice immediately, then runs them through a TaskManager until the scheduler reports
 * nothing left to run; the recorded step names give the order of attempts.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.Model.Executor;
using Xunit;
using Task = tornevo.Core.Model.Executor.Task;

namespace Core.Tests.Tasks;

[Collection("AnsiConsole")]
public class TaskExecutorTests
{
    [Fact] // C77: as Upgrade.ProcessTasks runs them: a failing step is retried, its dependant waits for it, the scheduler stops when nothing is left
    public void TaskManager_RetriesAndRunsDependantsInOrder()
    {
        var ran = new List<string>();
        int attempts = 0;
        // Each step records its name under a lock because steps may run on other threads; with
        // failFirst only the call that takes the shared counter to 1 gets an error, so the retry
        // succeeds.
        Func<Task, System.Threading.Tasks.Task<Result>> Step(string name, bool failFirst = false) => t =>
        {
            lock (ran) ran.Add(name);
            var r = new Result();
            if (failFirst && Interlocked.Increment(ref attempts) == 1) r.AddError("first attempt fails");
            return System.Threading.Tasks.Task.FromResult(r);
        };
        var a = new Task(Guid.NewGuid(), "A", "T_A", null, null, Step("A", failFirst: true), () => new Result(),
            new ScheduleConfig(DateTime.Now), null, new RetryPolicy(2, RetryFrequency.Immediate));
        var b = new Task(Guid.NewGuid(), "B", "T_B", null, null, Step("B"), () => new Result(),
            new ScheduleConfig(DateTime.Now), new List<Task> { a }, RetryPolicy.NeverRetry);

        var manager = new TaskManager();
        manager.SchedulerEngine.TasksExpectedToRunChanged += (s, more) => { if (!more) manager.SchedulerEngine.Stop(); };
        manager.StoreEngine.Add(a);
        manager.StoreEngine.Add(b);
        foreach (var t in manager.StoreEngine.GetTasksByState(null, null).Object!)
            manager.ExecutorEngine.CreateOrEnableTask(t);
        manager.Start().Wait();
        // Waits at most 300 × 100 ms, about 30 seconds, so a scheduler that never stops fails the
        // assertion instead of hanging.
        for (int i = 0; i < 300 && manager.SchedulerEngine.IsRunning; i++) Thread.Sleep(100);
        manager.Stop();

        Assert.False(manager.SchedulerEngine.IsRunning, "the scheduler did not stop");
        Assert.Equal(new[] { "A", "A", "B" }, ran.ToArray());
        Assert.Equal(TaskStateEnum.Completed, a.State);
        Assert.Equal(TaskStateEnum.Completed, b.State);
    }
}
