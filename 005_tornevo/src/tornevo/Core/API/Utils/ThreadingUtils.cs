/*
 * Runs an action while holding a monitor lock with a timeout; if the lock is not acquired in time,
 * it logs a message and skips the action.
 */
using System;
using System.Threading;

namespace tornevo.Core.API.Utils
{
    public static class ThreadingUtils
    {

        public static void Lock(Action action, TimeSpan timeout, object lockObject)
        {
            bool lockacquired = false;
            try
            {
                if (Monitor.TryEnter(lockObject, timeout))
                {
                    lockacquired = true;
                    action.Invoke();
                }
                else
                    Log.WriteLine($"Failed to acquire lock within the timeout period " +
                          $"({timeout.TotalSeconds} seconds).");
            }
            finally
            {
                // The flag makes Exit run only after a successful TryEnter, because exiting an
                // unowned monitor throws. An exception from the action still releases the lock.
                if (lockacquired)
                {
                    Monitor.Exit(lockObject);
                }
            }
        }
    }
}
