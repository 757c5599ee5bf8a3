/*
 * Holds task-monitoring counts and durations as plain settable properties; nothing here computes
 * or checks them, so the code that fills an instance must keep them consistent.
 */
using System;

namespace tornevo.Core.Monitoring;

/// <summary>
/// Summary statistics for task monitoring
/// </summary>
public class TaskSummaryStats
{
    public int TotalTasks { get; set; }
    public int CompletedTasks { get; set; }
    public int RunningTasks { get; set; }
    public int UniqueTaskNames { get; set; }
    public TimeSpan TotalDuration { get; set; }
    public TimeSpan AverageDuration { get; set; }
    public int SuccessfulTasks { get; set; }
    public int FailedTasks { get; set; }
}
