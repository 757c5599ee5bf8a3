/*
 * Builds a demo workload of eight tasks and registers them with a TaskManager. Each factory method
 * returns a Task whose check always passes and whose body blocks its thread for a fixed time. All
 * but one body then report success or a simulated failure through SimulateTaskResult.
 * SetupDemoTasks wires the dependency graph first, then adds every task to the store, then reads
 * the stored tasks back and hands each to the executor. Dependencies are therefore in place before
 * the store or the executor sees any task.
 */
using tornevo.Core.API;
using tornevo.Core.Output.ConsoleEx;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace tornevo.Core.Model.Executor.Examples
{
    public class DemoTasks
    {
        /// <summary>
        /// Shared by every task body through SimulateTaskResult, so all simulated outcomes draw
        /// from one random sequence.
        /// </summary>
        private static readonly Random Random = new();

        public static void SetupDemoTasks(TaskManager taskManager)
        {
            // ETL Pipeline Tasks
            var dataExtractTask = CreateDataExtractionTask();
            // Factories are called before any dependency is set. Each returns a new Task with a
            // fresh Guid, so a second call to SetupDemoTasks yields a second, independent set of
            // tasks.
            var dataValidateTask = CreateDataValidationTask();
            var dataTransformTask = CreateDataTransformTask();
            var dataLoadTask = CreateDataLoadTask();
            var reportingTask = CreateReportingTask();

            // Set ETL dependencies
            dataValidateTask.Dependencies.Add(dataExtractTask);
            // Transform depends on Extract, not on Validate, so Validate and Transform form two
            // separate branches after Extract. From there the chain runs Transform, then Load,
            // then Report.
            dataTransformTask.Dependencies.Add(dataExtractTask);
            dataLoadTask.Dependencies.Add(dataTransformTask);
            reportingTask.Dependencies.Add(dataLoadTask);

            // System Monitoring Tasks
            var monitoringTask = CreateMonitoringTask();

            // Maintenance Tasks
            var archiveTask = CreateArchiveTask();
            var cleanupTask = CreateCleanupTask();
            // Cleanup waits on both Load and Report, and Archive waits on Cleanup, which makes
            // Archive the last step of the graph. The monitoring task has no dependencies at all.
            cleanupTask.Dependencies.Add(dataLoadTask);
            cleanupTask.Dependencies.Add(reportingTask);
            archiveTask.Dependencies.Add(cleanupTask);

            // Add all tasks
            taskManager.StoreEngine.Add(dataExtractTask);
            // Every task goes into the store, and the order of these calls does not follow the
            // dependency order.
            taskManager.StoreEngine.Add(dataValidateTask);
            taskManager.StoreEngine.Add(dataTransformTask);
            taskManager.StoreEngine.Add(dataLoadTask);
            taskManager.StoreEngine.Add(reportingTask);
            taskManager.StoreEngine.Add(monitoringTask);
            taskManager.StoreEngine.Add(archiveTask);
            taskManager.StoreEngine.Add(cleanupTask);

            // Start task executions
            foreach (var task in taskManager.StoreEngine.GetTasksByState(null, null).Object!)
            {
                // The tasks passed on are those in the store's result for GetTasksByState(null,
                // null), not the local variables. The Object! dereference expects that result to
                // carry a list.
                taskManager.ExecutorEngine.CreateOrEnableTask(task);
            }
        }

        private static Task CreateDataExtractionTask()
        {
            return new Task(
                Guid.NewGuid(),
                "Extract Data",
                "ETL001",
                "Extract data from source system with validation",
                _ => new CheckExecutionResult { Object = CheckExecutionOutcome.Pass },
                _ =>
                {
                    // Thread.Sleep blocks the calling thread for 20 seconds before the result task
                    // is even created. The sleeps across these tasks range from 0.8 to 60 seconds.
                    Thread.Sleep(20000);
                    // With 90, the run succeeds when Random.Next(100) returns 0 to 89, which is 90
                    // of the 100 possible values.
                    return SimulateTaskResult(90); // High success rate
                },
                () => new Result(),
                new ScheduleConfig(DateTime.Now),
                [],
                RetryPolicy.NeverRetry);
        }

        private static Task CreateDataValidationTask()
        {
            return new Task(
                Guid.NewGuid(),
                "Validate Data",
                "ETL002",
                "Validate extracted data integrity and format",
                _ => new CheckExecutionResult { Object = CheckExecutionOutcome.Pass },
                _ =>
                {
                    Thread.Sleep(60000);
                    return SimulateTaskResult(90);
                },
                () => new Result(),
                new ScheduleConfig(DateTime.Now),
                [],
                RetryPolicy.NeverRetry);
        }

        private static Task CreateDataTransformTask()
        {
            // Unlike the other tasks, this one is built with a null ScheduleConfig. It still
            // depends on Extract.
            return new Task(
                Guid.NewGuid(),
                "Transform Data",
                "ETL003",
                "Transform and enrich validated data",
                _ => new CheckExecutionResult { Object = CheckExecutionOutcome.Pass },
                _ =>
                {
                    Thread.Sleep(60000);
                    return SimulateTaskResult(90);
                },
                () => new Result(),
                null,
                [],
                RetryPolicy.NeverRetry);
        }

        private static Task CreateDataLoadTask()
        {
            // Load is the only task built with a RetryPolicy count of 3. Report, Cleanup and
            // Archive use 2, and the rest use RetryPolicy.NeverRetry. Every explicit policy here
            // uses a two-second span.
            return new Task(
                Guid.NewGuid(),
                "Load Data",
                "ETL004",
                "Load transformed data into target system",
                _ => new CheckExecutionResult { Object = CheckExecutionOutcome.Pass },
                _ =>
                {
                    Thread.Sleep(12500);
                    // 95 widens the success window to Random.Next(100) values 0 to 94.
                    return SimulateTaskResult(95);
                },
                () => new Result(),
                new ScheduleConfig(DateTime.Now),
                [],
                new RetryPolicy(3, TimeSpan.FromSeconds(2)));
        }

        private static Task CreateReportingTask()
        {
            return new Task(
                Guid.NewGuid(),
                "Generate Report",
                "REP001",
                "Generate summary report from processed data",
                _ => new CheckExecutionResult { Object = CheckExecutionOutcome.Pass },
                _ =>
                {
                    Thread.Sleep(11800);
                    return SimulateTaskResult(90);
                },
                () => new Result(),
                new ScheduleConfig(DateTime.Now),
                [],
                new RetryPolicy(2, TimeSpan.FromSeconds(2)));
        }

        private static Task CreateMonitoringTask()
        {
            // The monitor body always returns a successful Result instead of calling
            // SimulateTaskResult. Its ScheduleConfig adds a ten-second interval, and it is the
            // only task here with one.
            return new Task(
                Guid.NewGuid(),
                "System Monitor",
                "MON001",
                "Monitor system health and performance metrics",
                _ => new CheckExecutionResult { Object = CheckExecutionOutcome.Pass },
                async _ =>
                {
                    Thread.Sleep(800);
                    return await System.Threading.Tasks.Task.FromResult(new Result());
                },
                () => new Result(),
                new ScheduleConfig(
                    startTime: DateTime.Now,
                    interval: TimeSpan.FromSeconds(10)),
                [],
                RetryPolicy.NeverRetry);
        }

        private static Task CreateCleanupTask()
        {
            return new Task(
                Guid.NewGuid(),
                "Cleanup Data",
                "CLEAN001",
                "Clean up temporary data and work files",
                _ => new CheckExecutionResult { Object = CheckExecutionOutcome.Pass },
                _ =>
                {
                    Thread.Sleep(11200);
                    return SimulateTaskResult(90);
                },
                () => new Result(),
                new ScheduleConfig(DateTime.Now),
                [],
                new RetryPolicy(2, TimeSpan.FromSeconds(2)));
        }

        private static Task CreateArchiveTask()
        {
            return new Task(
                Guid.NewGuid(),
                "Archive Data",
                "ARCH001",
                "Archive processed data for long-term storage",
                _ => new CheckExecutionResult { Object = CheckExecutionOutcome.Pass },
                _ =>
                {
                    Thread.Sleep(11700);
                    return SimulateTaskResult(90);
                },
                () => new Result(),
                new ScheduleConfig(DateTime.Now),
                [],
                new RetryPolicy(2, TimeSpan.FromSeconds(2)));
        }

        /// <summary>
        /// Returns an already completed task. Random.Next(100) yields 0 to 99, so a successRate of
        /// 90 succeeds on 90 values and fails on 10 with "Simulated failure". A rate of 0 always
        /// fails, and 100 or more always succeeds.
        /// </summary>
        private static async Task<Result> SimulateTaskResult(int successRate)
        {
            return await System.Threading.Tasks.Task.FromResult(Random.Next(100) < successRate ?
                new Result() :
                new Result("Simulated failure"));
        }
    }
}
