/*
 * Abstract base that adds logging state to CommonBase's property metadata. Its log decision is
 * delegated to Loggable.ShouldCreateLog.
 */
using System;
using tornevo.Core.API.Utils.AnsiConsoleExt;

namespace tornevo.Core.API
{
    public abstract class LoggableBase : CommonBase, ILoggable
    {
        public static LogStrategies DefaultLogStrategy;

        public bool Logged { get; set; }

        public TimeSpan Duration { get; private set; }
        public bool ShouldCreateLog(LogStrategies? expected = null)
        {
            return Loggable.ShouldCreateLog(this, expected);
        }

        /// <summary>
        /// DefaultLogStrategy is read at construction, so changing it later affects only objects
        /// created afterwards.
        /// </summary>
        public LogStrategies LogStrategy { get; set; } = DefaultLogStrategy;
    }
}
