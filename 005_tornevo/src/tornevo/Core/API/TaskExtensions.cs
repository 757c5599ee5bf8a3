/*
 * Runs an asynchronous operation that returns a Result and records any exception it throws as an
 * entry on a Result, rather than letting the exception propagate to the caller.
 */
using tornevo.Core.Model.Executor;
using tornevo.Core.Monitoring;
using tornevo.Core.Output.ConsoleEx;
using System;
using System.Threading.Tasks;
using static System.Net.Mime.MediaTypeNames;

namespace tornevo.Core.API
{
    public static class TaskExtensions
    {
        public static async Task<T> 
            RunWithExceptionHandling<T>(Func<Task<T>> backgroundTask, 
                                        Action<T> onSuccess = null, 
                                        Action<System.Exception> onError = null) where T : Result, new()
        {
            // This fresh T is returned, with onSuccess still called on it, when backgroundTask is
            // null. It is also the object that receives the exception when the task throws before
            // returning.
            var result = new T();
            
            try
            {
                // Run the background task, if any.
                result = backgroundTask is null ? result : await backgroundTask();

                // Perform any additional actions upon successful completion
                onSuccess?.Invoke(result);
            }
            catch (System.Exception ex)
            {
                result.AddException(ex, MessageVisibility.User);

                // Handle specific exceptions if needed
                onError?.Invoke(ex);
            }

            return result;
        }
    }
}
