using System.Diagnostics;
using System.Runtime.CompilerServices;
using tornevo.Core.Output;

namespace tornevo.Core.API.Utils {
    /// <summary>
    /// Specifies the allowed execution modes for a method.
    /// </summary>
    /// <remarks>
    /// This attribute can be applied to an async method to control how execution should proceed.
    /// Use it to decide whether the method should await completion, continue as a background task,
    /// or operate in both modes based on context.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Method)]
    public class AsyncExecutionOptionsAttribute : Attribute
    {
        /// <summary>
        /// Defines the allowed execution options for an async method.
        /// </summary>
        /// <value>
        /// The configured value of type <see cref="AsyncExecutionOptions"/> that determines how the method may be executed.
        /// </value>
        public AsyncExecutionOptions AllowedOptions { get; }

        /// <summary>
        /// Specifies the execution options that an async method can use.
        /// </summary>
        /// <param name="allowedOptions">
        /// A flag enumeration that indicates whether the method can run in a background task that does not block the caller, wait for its completion, or do both.
        /// </param>
        public AsyncExecutionOptionsAttribute(AsyncExecutionOptions allowedOptions)
        {
            AllowedOptions = allowedOptions;
        }
    }

    /// <summary>
    /// Provides helper methods for executing asynchronous tasks with configurable execution options.
    /// </summary>
    /// <remarks>
    /// The AsyncHelper class offers utility methods to run asynchronous operations either in a background context or synchronously.
    /// It enforces method-level constraints via the <see cref="AsyncExecutionOptionsAttribute"/> and leverages execution option flags,
    /// such as <see cref="AsyncExecutionOptions.RunInBackground"/> and <see cref="AsyncExecutionOptions.WaitForCompletion"/>, to manage execution behavior.
    /// </remarks>
    public static partial class AsyncHelper
    {
        /// <summary>
        /// Executes the specified task and blocks the current thread until the task completes.
        /// This method is useful when you need to run an asynchronous operation but want the caller to wait for its completion.
        /// </summary>
        /// <param name="func">The asynchronous operation to execute, provided as a function that returns a task.</param>
        public static void BlockUntilCompletion(this Func<Task> func)
        {
            Execute(func, AsyncExecutionOptions.WaitForCompletion);
        }

        /// <summary>
        /// Executes a task in a non-blocking manner, allowing the caller
        /// to continue execution without waiting for the task to complete.
        /// </summary>
        /// <param name="func">
        /// The task to execute, represented as a function that returns a
        /// <see cref="Task"/>. The function should represent an
        /// asynchronous operation that can run independently.
        /// </param>
        public static void NonBlocking(this Func<Task> func)
        {
            Execute(func, AsyncExecutionOptions.RunInBackground);
        }

        /// <summary>
        /// Runs the specified asynchronous operation to completion and merges its result into <paramref name="res"/>.
        /// </summary>
        /// <param name="res">The result that receives the outcome of the operation.</param>
        /// <param name="other">The asynchronous operation to execute.</param>
        /// <param name="subject">An optional subject describing the operation.</param>
        /// <returns>The result returned by the check.</returns>
        public static Result CheckRunBlockUntilCompletion(this Result res, Func<Task<Result>> other, string subject = null)
        {
            return res.CheckRun(() => Execute(other, AsyncExecutionOptions.WaitForCompletion), null, subject);
        }

        /// <summary>
        /// Executes the specified asynchronous function and blocks until its completion.
        /// Useful when you need to run an asynchronous operation synchronously from a non-async context.
        /// </summary>
        /// <param name="func">The asynchronous function to run, which returns a task of type <typeparamref name="T"/>.</param>
        /// <returns>The result returned by the asynchronous function after it completes.</returns>
        public static T BlockUntilCompletion<T>(this Func<Task<T>> func)
        {
            return Execute(func, AsyncExecutionOptions.WaitForCompletion);
        }

        /// <summary>
        /// Executes the specified task in a non-blocking manner.
        /// </summary>
        /// <typeparam name="T">The type of the result produced by the task.</typeparam>
        /// <param name="func">A delegate that returns a task to be executed asynchronously.</param>
        /// <returns>The default value of <typeparamref name="T"/>, since the task is not awaited.</returns>
        public static T NonBlocking<T>(this Func<Task<T>> func)
        {
            return Execute(func, AsyncExecutionOptions.RunInBackground);
        }

        /// <summary>
        /// The function must be given; every combination of options is accepted (no flag waits).
        /// </summary>
        private static void ValidateExecution(Delegate func, AsyncExecutionOptions options)
        {
            if (func == null) throw new ArgumentNullException(nameof(func));
        }

        /// <summary>
        /// Executes an asynchronous function with specified execution options.
        /// </summary>
        /// <param name="func">
        /// The asynchronous function to execute.
        /// </param>
        /// <param name="options">
        /// Specifies the execution mode (e.g., waiting for completion or running in background) for the function.
        /// </param>
        public static void Execute(Func<Task> func, AsyncExecutionOptions options = AsyncExecutionOptions.WaitForCompletion) {
            ValidateExecution(func, options);

            // Both flags are read separately so that Both runs on the pool and still waits.
            bool runInBackground = options.HasFlag(AsyncExecutionOptions.RunInBackground);
            bool waitForCompletion = options.HasFlag(AsyncExecutionOptions.WaitForCompletion);

           var stopwatch = Stopwatch.StartNew();

            // Task.Run moves the work off the caller's context, so blocking on it here does not
            // deadlock a caller's synchronization context.
            Task task = Task.Run(async () => await func.Invoke());

            // Only RunInBackground alone skips the wait; with no flags set the call still waits.
            if (!runInBackground || waitForCompletion)
            {
                // GetResult rethrows the original exception rather than an AggregateException.
                task.GetAwaiter().GetResult();
            }

            // In background mode this measures only the scheduling time, not the work itself.
            LogElapsedTime(func.Method.Name, options, stopwatch);
        }
           

        /// <summary>
        /// Executes the specified asynchronous function, either synchronously or as a background task,
        /// and returns the computed result wrapped in an object of type <c>T</c>.
        /// </summary>
        /// <typeparam name="T">The type of value returned by the asynchronous function.</typeparam>
        /// <param name="func">A function that returns a task representing an asynchronous operation.</param>
        /// <param name="options">
        /// The options that determine whether the method should wait for completion ( <see cref="AsyncExecutionOptions.WaitForCompletion"/> )
        /// or run in the background ( <see cref="AsyncExecutionOptions.RunInBackground"/> ) without blocking the caller.
        /// </param>
        /// <returns>An instance of <c>T</c> containing the result of the asynchronous operation.</returns>
        public static T Execute<T>(Func<Task<T>> func, AsyncExecutionOptions options = AsyncExecutionOptions.WaitForCompletion)
        {
            ValidateExecution(func, options);

            bool runInBackground = options.HasFlag(AsyncExecutionOptions.RunInBackground);
            bool waitForCompletion = options.HasFlag(AsyncExecutionOptions.WaitForCompletion);

            var stopwatch = Stopwatch.StartNew();

            Task<T> task = Task.Run(async () => await func.Invoke());

            // In background mode the caller gets default(T) and the task's result and any
            // exception are not observed here.
            var r = runInBackground && !waitForCompletion ? default(T) : task.GetAwaiter().GetResult();

            LogElapsedTime(func.Method.Name, options, stopwatch);

            return r;
        }

        /// <summary>
        /// Stops the stopwatch even when logging is off, so the timer is not left running.
        /// </summary>
        public static void LogElapsedTime(string methodName, AsyncExecutionOptions options,Stopwatch stopwatch) {
           
            stopwatch.Stop();
            if (Configuration.LogAny) {
                var elapsed = stopwatch.Elapsed.GetDurationDescription(TimeSpan.FromMicroseconds(0));
                var txtoptions = options.GetFlags().ToText(" | ");
                Log.WriteLineDebug($"{methodName}: Execution Time: {elapsed} {txtoptions}");
            }
        }

        /// <summary>
        /// Executes the specified asynchronous function and blocks until completion.
        /// This method is useful in scenarios where an asynchronous operation needs to be turned into a synchronous operation.
        /// </summary>
        /// <param name="func">
        /// A function that returns a <see cref="Task"/> representing the asynchronous operation to be executed.
        /// </param>
        public static void RunAsync(Func<Task> func)
        {
            Execute(func, AsyncExecutionOptions.WaitForCompletion);
        }

        /// <summary>
        /// Runs an asynchronous function synchronously and blocks execution until the task completes.
        /// </summary>
        /// <typeparam name="T">The type of the value returned by the asynchronous function.</typeparam>
        /// <param name="func">The asynchronous function to execute, returning a task of type <typeparamref name="T"/>.</param>
        /// <returns>The result returned by the asynchronous function once it completes execution.</returns>
        public static T RunASync<T>(Func<Task<T>> func)
        {
            return Execute(func, AsyncExecutionOptions.WaitForCompletion);
        }

        /// <summary>
        /// Executes an asynchronous function synchronously and waits for its completion.
        /// </summary>
        /// <typeparam name="T">The type of the value returned by the asynchronous function.</typeparam>
        /// <param name="func">The asynchronous function to execute, where the result is of type T.</param>
        /// <returns>An instance of T that represents the result returned by the executed asynchronous function.</returns>
        public static T RunAsync<T>(Func<Task<T>> func)
        {
            return Execute(func, AsyncExecutionOptions.WaitForCompletion);
        }
    }
}
