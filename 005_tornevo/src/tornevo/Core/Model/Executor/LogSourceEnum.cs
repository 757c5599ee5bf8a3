/*
 * Where a log entry comes from. Unknown is 0 and the other four sources follow as 1 to 4.
 */
namespace tornevo.Core.Model.Executor;

public enum LogSourceEnum
{
    Unknown = 0,
    TaskManager,
    TaskMonitor,
    Scheduler,
    Executor
}
