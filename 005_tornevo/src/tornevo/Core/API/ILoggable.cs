using System;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.ORM.Model.Logging;

namespace tornevo.Core.API
{
    public interface ILoggable
    {
        bool Logged { get; set; }
        LogStrategies LogStrategy { get; set; }
        TimeSpan Duration { get; }

        public interface ILogger
        {
            ILoggable Logger { get; set; }
        }
    }

    /// <summary>
    /// The log decision shared by every ILoggable (a static member of the interface itself needs a
    /// runtime with default interface methods, which .NET Framework lacks).
    /// </summary>
    public static class Loggable
    {
        public static bool ShouldCreateLog(ILoggable loggable, LogStrategies? expected = null)
        {
            // An item already logged is skipped unless its strategy carries IgnoreLoggedFlag.
            return
                (loggable.Logged && !loggable.LogStrategy.HasFlag(LogStrategies.IgnoreLoggedFlag))
                    ? false
                : loggable.Logged && loggable.LogStrategy == expected
                    ? true

                : (expected == null || expected.Value.HasFlag(LogStrategies.LogByDebugLevel) || expected.Value.HasFlag(LogStrategies.LogDefault))
                 && Configuration.DebugLevel >= DebugLevel.Debug
                    ? true
                : false;
        }
    }
}
