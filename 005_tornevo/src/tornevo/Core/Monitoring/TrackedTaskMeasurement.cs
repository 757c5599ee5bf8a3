using System.Collections.Generic;
using tornevo.Core.API;
using tornevo.Core.Model.Executor;

namespace tornevo.Core.Monitoring;

/// <summary>
/// A wrapper around TaskMeasurement that automatically notifies the manager when the task is completed
/// </summary>
public class TrackedTaskMeasurement
{
    /// <summary>
    /// Every call is forwarded to this instance; the wrapper itself holds no measurement state of
    /// its own.
    /// </summary>
    private readonly TaskMeasurement _inner;
    private readonly TaskMeasurementManager _manager;
    /// <summary>
    /// Identifies this measurement to the manager; it is passed back unchanged on every completion
    /// callback.
    /// </summary>
    private readonly System.Guid _entryId;
    
    public TrackedTaskMeasurement(TaskMeasurement inner, TaskMeasurementManager manager, System.Guid entryId)
    {
        _inner = inner;
        _manager = manager;
        _entryId = entryId;
    }
    
    // Delegate all the measurement methods to the inner instance
    public System.DateTime StartTime => _inner.StartTime;
    public System.TimeSpan ElapsedTime => _inner.ElapsedTime;
    
    // Implementation of metric methods
    public TaskMeasurement AddMetric(string key, int value, string? log = null)
    {
        _inner.AddMetric(key, value, log);
        // The inner instance is returned, so chained calls after the first go straight to
        // TaskMeasurement and no longer pass through this wrapper.
        return _inner; // Return inner for method chaining
    }

    public TaskMeasurement AddMetric(string key, long value, string? log = null)
    {
        _inner.AddMetric(key, value, log);
        return _inner;
    }

    public TaskMeasurement AddMetric(string key, double value, string? log = null)
    {
        _inner.AddMetric(key, value, log);
        return _inner;
    }

    public TaskMeasurement AddMetric(string key, string value, string? log = null)
    {
        _inner.AddMetric(key, value, log);
        return _inner;
    }

    public TaskMeasurement AddMetric(string key, bool value, string? log = null)
    {
        _inner.AddMetric(key, value, log);
        return _inner;
    }

    public TaskMeasurement AddMetric(string key, System.DateTime value, string? log = null)
    {
        _inner.AddMetric(key, value, log);
        return _inner;
    }

    public TaskMeasurement AddMetric(string key, KeyValuePair<int, int> value, string? log = null)
    {
        _inner.AddMetric(key, value, log);
        return _inner;
    }

    public TaskMeasurement AddMetric<T>(string key, T value, string? log = null)
    {
        _inner.AddMetric(key, value, log);
        return _inner;
    }

    // Implementation of config methods
    public TaskMeasurement AddConfig(string key, int value)
    {
        _inner.AddConfig(key, value);
        return _inner;
    }

    public TaskMeasurement AddConfig(string key, long value)
    {
        _inner.AddConfig(key, value);
        return _inner;
    }

    public TaskMeasurement AddConfig(string key, double value)
    {
        _inner.AddConfig(key, value);
        return _inner;
    }

    public TaskMeasurement AddConfig(string key, string value)
    {
        _inner.AddConfig(key, value);
        return _inner;
    }

    public TaskMeasurement AddConfig(string key, bool value)
    {
        _inner.AddConfig(key, value);
        return _inner;
    }

    public TaskMeasurement AddConfig(string key, System.DateTime value)
    {
        _inner.AddConfig(key, value);
        return _inner;
    }

    public TaskMeasurement AddConfig(string key, KeyValuePair<int, int> value)
    {
        _inner.AddConfig(key, value);
        return _inner;
    }

    public TaskMeasurement AddConfig<T>(string key, T value)
    {
        _inner.AddConfig(key, value);
        return _inner;
    }

    // Implementation of metric increment methods
    public TaskMeasurement IncrementMetric(string key, int increment = 1, string? log = null)
    {
        _inner.IncrementMetric(key, increment, log);
        return _inner;
    }

    public TaskMeasurement IncrementMetric(string key, long increment = 1, string? log = null)
    {
        _inner.IncrementMetric(key, increment, log);
        return _inner;
    }

    // Implementation of list methods
    public TaskMeasurement AddToMetricList(string listKey, string value, string? log = null)
    {
        _inner.AddToMetricList(listKey, value, log);
        return _inner;
    }

    public TaskMeasurement AddToMetricList(string listKey, IEnumerable<string> values, string? log = null)
    {
        _inner.AddToMetricList(listKey, values, log);
        return _inner;
    }

    // Implementation of getter methods
    public List<string> GetMetricList(string listKey) => _inner.GetMetricList(listKey);

    public TaskMeasurement CalculateListDuplicateMetrics(string listKey, string? log = null)
    {
        _inner.CalculateListDuplicateMetrics(listKey, log);
        return _inner;
    }
    
    public TaskMeasurement AddToConfigList(string listKey, string value)
    {
        _inner.AddToConfigList(listKey, value);
        return _inner;
    }

    public List<string> GetConfigList(string listKey) => _inner.GetConfigList(listKey);

    public T GetMetricValue<T>(string key) => _inner.GetMetricValue<T>(key);
    
    public T GetConfigValue<T>(string key) => _inner.GetConfigValue<T>(key);

    public int GetTotalMetricValue(string key) => _inner.GetTotalMetricValue(key);

    public long GetTotalMetricValueLong(string key) => _inner.GetTotalMetricValueLong(key);
    
    // Methods for task state management
    public Result Pause() => _inner.Pause();
    
    /// <summary>
    /// Complete the task without a task result object
    /// </summary>
    public Result<TaskMetrics> Complete(long recordsProcessed = 0, TaskStateEnum status = TaskStateEnum.Completed)
    {
        // The manager is told only when the inner completion reports no errors and yields metrics;
        // a failed completion is returned to the caller without notification.
        Result<TaskMetrics> result = _inner.Complete(recordsProcessed, status);
        
        // If the task completed successfully, notify the manager to display the report
        if (!result.HasErrors && result.Object != null)
        {
            // Each call to a Complete method that succeeds notifies the manager again, so
            // completing twice reports twice.
            _manager.OnMeasurementCompleted(_entryId, result.Object);
        }
        
        return result;
    }
    
    /// <summary>
    /// Complete the task with a strongly-typed task result object
    /// </summary>
    public Result<TaskMetrics> Complete<T>(
        T taskResult,
        TaskStateEnum status = TaskStateEnum.Completed)
    {
        // Same notification rule as the untyped Complete: only an error-free result with a metrics
        // object reaches the manager.
        Result<TaskMetrics> result = _inner.Complete<T>(taskResult, status);
        
        // If the task completed successfully, notify the manager to display the report
        if (!result.HasErrors && result.Object != null)
        {
            _manager.OnMeasurementCompleted(_entryId, result.Object);
        }
        
        return result;
    }
    
    /// <summary>
    /// Complete the task with an error message
    /// </summary>
    public Result<TaskMetrics> CompleteWithError(string errorMessage, long recordsProcessed = 0)
    {
        // An error message describes the task, not this call; the manager is still notified when
        // the inner result itself has no errors.
        Result<TaskMetrics> result = _inner.CompleteWithError(errorMessage, recordsProcessed);
        
        // If completion was successful (even though it includes an error message),
        // notify the manager to display the report
        if (!result.HasErrors && result.Object != null)
        {
            // This is the path by which failed tasks reach the manager's report.
            _manager.OnMeasurementCompleted(_entryId, result.Object);
        }
        
        return result;
    }
    
    // Allow implicit conversion back to TaskMeasurement
    public static implicit operator TaskMeasurement?(TrackedTaskMeasurement? tracked) => tracked?._inner;
}
