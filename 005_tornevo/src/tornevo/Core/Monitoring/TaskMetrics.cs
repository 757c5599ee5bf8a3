using tornevo.Core.Model.Executor;

namespace tornevo.Core.Monitoring;

/// <summary>
/// Metrics collected during task execution
/// </summary>
public class TaskMetrics
{
    /// <summary>
    /// Task name
    /// </summary>
    public string TaskName { get; set; } = string.Empty;

    /// <summary>
    /// Final status of the task
    /// </summary>
    public TaskStateEnum Status { get; set; } = TaskStateEnum.Completed;

    /// <summary>
    /// Time when the task started
    /// </summary>
    public DateTime StartTime { get; set; } = DateTime.Now;

    /// <summary>
    /// Time when the task completed
    /// </summary>
    public DateTime CompletedAt { get; set; } = DateTime.Now;

    /// <summary>
    /// Task duration
    /// </summary>
    public TimeSpan Duration { get; set; }

    /// <summary>
    /// Memory used during task execution in MB
    /// </summary>
    public long MemoryUsedMB { get; set; }

    /// <summary>
    /// Custom metrics specific to the task implementation
    /// </summary>
    public Dictionary<string, object> CustomMetrics { get; set; } = new();

    /// <summary>
    /// Configuration used for the task
    /// </summary>
    public Dictionary<string, object> Configuration { get; set; } = new();
}
