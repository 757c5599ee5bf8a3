using tornevo.Core.ORM.Model.Logging;

namespace tornevo.Core.Monitoring;

/// <summary>
/// Global task manager singleton instance for the application
/// </summary>
public static class GlobalTaskManager
{
    /// <summary>
    /// One manager shared by the whole process, created when the class is first touched and never
    /// replaced.
    /// </summary>
    public static TaskMeasurementManager Instance => _instance;
    
    private static readonly TaskMeasurementManager _instance = new TaskMeasurementManager();
    
    /// <summary>
    /// Convenience method to start a measurement using the global instance
    /// </summary>
    public static TrackedTaskMeasurement StartMeasurement(string taskName, bool showReport = true)
    {
        // With showReport false the measurement is still tracked and counted; only the report
        // display is affected.
        var result = _instance.StartMeasurement(taskName, showReport);
        return result;
    }
    
    /// <summary>
    /// Convenience method to show the summary report
    /// </summary>
    public static tornevo.Core.API.Result ShowSummary() => _instance.DisplaySummaryReport();
    
    /// <summary>
    /// Convenience method to show comparison report for a specific task
    /// </summary>
    public static tornevo.Core.API.Result ShowComparison(string taskName) => _instance.DisplayComparisonReport(taskName);
    
    /// <summary>
    /// Gets count of all measurements
    /// </summary>
    public static (int total, int active, int completed, int uniqueTaskNames) GetCounts() => _instance.GetCounts();
}
