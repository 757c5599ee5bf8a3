/*
 * Measures how long a named task runs and how much its managed heap grows, and collects custom
 * metrics, configuration values, string lists and named sub-timers along the way. A caller gets a
 * TaskMeasurement from TaskPerformanceHelper.StartMeasurement, records values through the chaining
 * Add and Increment methods, and ends with Complete, which builds a TaskMetrics and hands it to
 * LongTaskReporter. Pause parks the object in the helper's static dictionary, keyed by task name.
 * The next StartMeasurement for that name removes it and builds a new instance that carries
 * forward the elapsed time, original start time, metrics and configuration. MeasureAndReport is a
 * one-shot path that times a delegate without creating a TaskMeasurement.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.Model.Executor;
using System;
using System.Linq;
using System.Collections.Generic;

namespace tornevo.Core.Monitoring;

public partial class TaskMeasurement
{
    private readonly System.Diagnostics.Stopwatch _stopwatch;
    /// <summary>
    /// Managed heap size read at construction or at resumption. Complete subtracts it from the
    /// final size, so after a resume the memory figure covers only the latest session.
    /// </summary>
    private readonly long _initialMemory;
    private readonly string _taskName;
    private readonly bool _showReport;
    private readonly DateTime _startTime;
    /// <summary>
    /// Active time banked from earlier sessions. The stopwatch counts only the current session, and
    /// GetTotalElapsed adds the two.
    /// </summary>
    private TimeSpan _pausedDuration = TimeSpan.Zero;
    private readonly MetricsCollection _customMetrics = new();
    private readonly MetricsCollection _configuration = new();

    /// <summary>
    /// Named sub-timers, independent of the main stopwatch. They are not carried into a resumed
    /// measurement, because the resume constructor receives only metrics and configuration.
    /// </summary>
    private readonly Dictionary<string, System.Diagnostics.Stopwatch> _activeTimers = new();

    internal TaskMeasurement(string taskName, bool showReport)
    {
        _taskName = taskName;
        _showReport = showReport;
        _startTime = DateTime.Now;

        // Initialize tracking
        _initialMemory = GC.GetTotalMemory(false);
        _stopwatch = System.Diagnostics.Stopwatch.StartNew();
    }

    /// <summary>
    /// Resume constructor used by StartMeasurement. The new stopwatch starts at zero and
    /// pausedDuration supplies the earlier active time, while the original start time is kept so
    /// StartTime still reports when the task first began.
    /// </summary>
    internal TaskMeasurement(string taskName,
        bool showReport,
        TimeSpan pausedDuration,
        System.DateTime originalStartTime,
        Dictionary<string, object> existingMetrics,
        Dictionary<string, object> existingConfiguration)
    {
        _taskName = taskName;
        _showReport = showReport;
        _startTime = originalStartTime;

        // Initialize tracking
        _initialMemory = GC.GetTotalMemory(false);
        // Carry forward paused duration
        _pausedDuration = pausedDuration;
        // Start new timing session
        _stopwatch = System.Diagnostics.Stopwatch.StartNew();

        // Restore all metrics and config from the paused session
        _customMetrics.RestoreValues(existingMetrics);
        _configuration.RestoreValues(existingConfiguration);
    }

    /// <summary>
    /// Leaves every readonly field unset, including the stopwatch; only the other two constructors
    /// start timing.
    /// </summary>
    public TaskMeasurement()
    {
        // Parameterless constructor for serialization/deserialization
    }

    /// <summary>
    /// Stop, add and reset must run in that order: the elapsed time is banked into _pausedDuration
    /// before Reset zeroes the stopwatch, so ElapsedTime afterwards equals _pausedDuration alone.
    /// Example: 12.4s banked earlier plus 3.1s this session gives 15.5s, logged as "15.5s". Storing
    /// replaces any measurement already parked under the same task name. Failures are returned in
    /// the Result rather than thrown.
    /// </summary>
    public Result Pause()
    {
        Result result = new();
        try
        {
            // Stop stopwatch and accumulate paused duration
            _stopwatch.Stop();
            _pausedDuration += _stopwatch.Elapsed;
            _stopwatch.Reset();
            
            // Store the paused measurement for potential resumption
            TaskPerformanceHelper.StorePausedMeasurement(_taskName, this);

            TaskMeasurementUtils.LogText($"Task '{_taskName}' paused at {_pausedDuration.TotalSeconds:F1}s", DebugLevel.Debug);
        }
        catch (Exception exception)
        {
            result.AddException(exception, MessageVisibility.User);
        }
        return result;
    }

    public DateTime StartTime => _startTime;


    #region Custom Metrics - 

    /// <summary>
    /// Each typed overload stores the value and logs it only when a log label is given; returning
    /// this lets calls chain. How a repeated key is treated is decided by
    /// MetricsCollection.AddValue.
    /// </summary>
    public TaskMeasurement AddMetric(string key, int value, string log = null)
    {
        _customMetrics.AddValue(key, value);
        LogValue(key, value, log);
        return this;
    }

    public TaskMeasurement AddMetric(string key, long value, string log = null)
    {
        _customMetrics.AddValue(key, value);
        LogValue(key, value, log);
        return this;
    }

    public TaskMeasurement AddMetric(string key, double value, string log = null)
    {
        _customMetrics.AddValue(key, value);
        LogValue(key, value, log);
        return this;
    }

    public TaskMeasurement AddMetric(string key, string value, string log = null)
    {
        _customMetrics.AddValue(key, value);
        LogValue(key, value, log);
        return this;
    }

    public TaskMeasurement AddMetric(string key, bool value, string log = null)
    {
        _customMetrics.AddValue(key, value);
        LogValue(key, value, log);
        return this;
    }

    public TaskMeasurement AddMetric(string key, DateTime value, string log = null)
    {
        _customMetrics.AddValue(key, value);
        LogValue(key, value, log);
        return this;
    }

    public TaskMeasurement AddMetric(string key, KeyValuePair<int, int> value, string log = null)
    {
        _customMetrics.AddValue(key, value);
        LogValue(key, value, log);
        return this;
    }

    /// <summary>
    /// Generic fallback for types without a dedicated overload. The obsolete AddValue&lt;T&gt;
    /// lands here, because a value of type T converts to none of the typed overloads.
    /// </summary>
    public TaskMeasurement AddMetric<T>(string key, T value, string log = null)
    {
        _customMetrics.AddValue(key, value);
        LogValue(key, value, log);
        return this;
    }


    /// <summary>
    /// Increments an int metric
    /// </summary>
    public TaskMeasurement IncrementMetric(string key, int increment = 1, string log = null)
    {
        // The log check here skips building the "+n" text when no label is given; LogValue would
        // drop the entry anyway.
        _customMetrics.IncrementValue(key, increment);
        if (!string.IsNullOrEmpty(log))
            LogValue(key, $"+{increment}", log);
        return this;
    }

    /// <summary>
    /// Increments a long metric
    /// </summary>
    public TaskMeasurement IncrementMetric(string key, long increment = 1, string log = null)
    {
        _customMetrics.IncrementValue(key, increment);
        if (!string.IsNullOrEmpty(log))
            LogValue(key, $"+{increment}", log);
        return this;
    }

    /// <summary>
    /// Picks a getter from the requested type. Non-nullable int, long and double read the Total
    /// getters, while their nullable forms, string, bool?, DateTime? and
    /// KeyValuePair&lt;int,int&gt;? read the plain getters. The (T)(object) cast boxes the getter's
    /// result and unboxes it as T. Types with no arm, such as non-nullable bool or DateTime, return
    /// default(T) without touching the collection.
    /// </summary>
    public T GetMetricValue<T>(string key)
    {
        return typeof(T) switch
        {
            _ when typeof(T) == typeof(int) => (T)(object)_customMetrics.GetTotalIntValue(key),
            _ when typeof(T) == typeof(int?) => (T)(object)_customMetrics.GetIntValue(key),
            _ when typeof(T) == typeof(long) => (T)(object)_customMetrics.GetTotalLongValue(key),
            _ when typeof(T) == typeof(long?) => (T)(object)_customMetrics.GetLongValue(key),
            
            _ when typeof(T) == typeof(double) => (T)(object)_customMetrics.GetTotalDoubleValue(key),
            _ when typeof(T) == typeof(double?) => (T)(object)_customMetrics.GetDoubleValue(key),

            _ when typeof(T) == typeof(string) => (T)(object)_customMetrics.GetStringValue(key),
            _ when typeof(T) == typeof(bool?) => (T)(object)_customMetrics.GetBoolValue(key),
            _ when typeof(T) == typeof(DateTime?) => (T)(object)_customMetrics.GetDateTimeValue(key),
            _ when typeof(T) == typeof(KeyValuePair<int, int>?) => (T)(object)_customMetrics.GetPairValue(key),
            _ => default
        };
    }
    /// <summary>
    /// Same dispatch over the configuration values, except there is no arm for non-nullable double,
    /// so GetConfigValue&lt;double&gt; returns 0.
    /// </summary>
    public T GetConfigValue<T>(string key)
    {
        return typeof(T) switch
        {
            _ when typeof(T) == typeof(int) => (T)(object)_configuration.GetTotalIntValue(key),
            _ when typeof(T) == typeof(int?) => (T)(object)_configuration.GetIntValue(key),
            _ when typeof(T) == typeof(long) => (T)(object)_configuration.GetTotalLongValue(key),
            _ when typeof(T) == typeof(long?) => (T)(object)_configuration.GetLongValue(key),
            _ when typeof(T) == typeof(double?) => (T)(object)_configuration.GetDoubleValue(key),
            _ when typeof(T) == typeof(string) => (T)(object)_configuration.GetStringValue(key),
            _ when typeof(T) == typeof(bool?) => (T)(object)_configuration.GetBoolValue(key),
            _ when typeof(T) == typeof(DateTime?) => (T)(object)_configuration.GetDateTimeValue(key),
            _ when typeof(T) == typeof(KeyValuePair<int, int>?) => (T)(object)_configuration.GetPairValue(key),
            _ => default
        };
    }

    /// <summary>
    /// Gets a metric value as int
    /// </summary>
    public int GetTotalMetricValue(string key)
    {
        return _customMetrics.GetTotalIntValue(key);
    }

    /// <summary>
    /// Gets a metric value as long
    /// </summary>
    public long GetTotalMetricValueLong(string key)
    {
        return _customMetrics.GetTotalLongValue(key);
    }

    #endregion

    #region Lists

    /// <summary>
    /// The log text uses the count after the add, e.g. "Added 'x' (Total: 4)", and is written only
    /// when a log label is given.
    /// </summary>
    public TaskMeasurement AddToMetricList(string listKey, string value, string log = null)
    {
        _customMetrics.AddToList(listKey, value);
        LogValue($"List:{listKey}", $"Added '{value}' (Total: {_customMetrics.GetListCount(listKey)})", log);
        return this;
    }

    // bulk list of strings
    public TaskMeasurement AddToMetricList(string listKey, IEnumerable<string> values, string log = null)
    {
        // A null sequence becomes an empty list, so the call still reaches AddToList and logs
        // "Added 0 items". Materialising the sequence once makes the logged Count and the stored
        // items come from the same enumeration.
        var valuesList = values?.ToList() ?? new List<string>();
        _customMetrics.AddToList(listKey, valuesList);
        LogValue($"List:{listKey}", $"Added {valuesList.Count} items (Total: {_customMetrics.GetListCount(listKey)})", log);
        return this;
    }

    public List<string> GetMetricList(string listKey) => _customMetrics.GetList(listKey);

    /// <summary>
    /// Turns one stored list into derived metrics named after the list key with suffixes such as
    /// "-TotalItems" and "-UniqueItems", each added through the typed AddMetric overloads. Example:
    /// 10 items of which 3 are duplicates gives DuplicatePercentage 30. The percentage is skipped
    /// for an empty list so there is no division by zero.
    /// </summary>
    public TaskMeasurement CalculateListDuplicateMetrics(string listKey, string log = null)
    {
        var totalItems = _customMetrics.GetListCount(listKey);
        var uniqueItems = _customMetrics.GetListUniqueCount(listKey);
        var duplicateItems = _customMetrics.GetListTotalDuplicatesCount(listKey);
        var duplicateCounts = _customMetrics.GetListDuplicateCounts(listKey);

        AddMetric($"{listKey}-TotalItems", totalItems, log);
        AddMetric($"{listKey}-UniqueItems", uniqueItems, log);
        AddMetric($"{listKey}-TotalDuplicates", duplicateItems, log);
        AddMetric($"{listKey}-DuplicateGroups", duplicateCounts.Count, log);

        // Calculate duplicate percentage
        if (totalItems > 0)
        {
            // The cast to double keeps the division from truncating: 2 of 7 gives 28.571…, rounded
            // to 28.57.
            var duplicatePercentage = (double)duplicateItems / totalItems * 100;
            AddMetric($"{listKey}-DuplicatePercentage", Math.Round(duplicatePercentage, 2), log);
        }

        // Log details about the most common duplicates
        if (duplicateCounts.Count > 0)
        {
            // Logs the first five groups in the order GetListDuplicateCounts returns them. With 8
            // groups the tail line reads "... and 3 more duplicate groups".
            var topDuplicates = duplicateCounts.Take(5);
            foreach (var duplicate in topDuplicates)
            {
                LogValue($"{listKey}-Duplicate", $"'{duplicate.Key}' appears {duplicate.Value} times", log);
            }

            if (duplicateCounts.Count > 5)
            {
                LogValue($"{listKey}-Duplicate", $"... and {duplicateCounts.Count - 5} more duplicate groups", log);
            }
        }

        return this;
    }

    /// <summary>
    /// Configuration lists are stored without any logging, unlike metric lists.
    /// </summary>
    public TaskMeasurement AddToConfigList(string listKey, string value)
    {
        _configuration.AddToList(listKey, value);
        return this;
    }

    public List<string> GetConfigList(string listKey) => _configuration.GetList(listKey);
    
    #endregion

    #region Config

    /// <summary>
    /// The config setters mirror AddMetric, but they take no log label and never log.
    /// </summary>
    public TaskMeasurement AddConfig(string key, int value)
    {
        _configuration.AddValue(key, value);
        return this;
    }

    public TaskMeasurement AddConfig(string key, long value)
    {
        _configuration.AddValue(key, value);
        return this;
    }

    public TaskMeasurement AddConfig(string key, double value)
    {
        _configuration.AddValue(key, value);
        return this;
    }

    public TaskMeasurement AddConfig(string key, string value)
    {
        _configuration.AddValue(key, value);
        return this;
    }

    public TaskMeasurement AddConfig(string key, bool value)
    {
        _configuration.AddValue(key, value);
        return this;
    }

    public TaskMeasurement AddConfig(string key, DateTime value)
    {
        _configuration.AddValue(key, value);
        return this;
    }

    public TaskMeasurement AddConfig(string key, KeyValuePair<int, int> value)
    {
        _configuration.AddValue(key, value);
        return this;
    }

    public TaskMeasurement AddConfig<T>(string key, T value)
    {
        _configuration.AddValue(key, value);
        return this;
    }
    #endregion

    #region Timers
    [Obsolete("Use AddMetric instead")]
    public TaskMeasurement AddValue<T>(string key, T value)
    {
        return AddMetric(key, value);
    }

    /// <summary>
    /// An existing timer restarts from zero when forceReset is true; otherwise it resumes, so its
    /// elapsed time accumulates across start/stop pairs. A new timer first gets a "-Duration"
    /// metric of 0.0, so the metric exists even if the timer is never stopped.
    /// </summary>
    public TaskMeasurement StartCustomTimer(string timerName, bool forceReset = false, string log = null)
    {
        if (_activeTimers.ContainsKey(timerName))
        {
            // This notice is written whether or not a log label is given.
            TaskMeasurementUtils.LogText($"Timer '{timerName}' is already present. {(forceReset ? "Restarting." : "Resuming.")}");
            if (forceReset)
                _activeTimers[timerName].Restart();
            else
                _activeTimers[timerName].Start();
        }
        else
        {
            AddMetric($"{timerName}-Duration", 0.0d, log);
            _activeTimers[timerName] = System.Diagnostics.Stopwatch.StartNew();
        }

        if (!string.IsNullOrEmpty(log))
            LogValue($"Timer-{timerName}", "Started", log);

        return this;
    }

    /// <summary>
    /// Records the stopwatch's total seconds through AddMetric under "-Duration". Without
    /// forceReset the stopped timer stays in _activeTimers, so GetTimerElapsed still reports it and
    /// a later StartCustomTimer resumes it. For example, 2s then another 3s records 5s on the
    /// second stop. With forceReset the timer is removed, and stopping it again only logs a
    /// warning.
    /// </summary>
    public TaskMeasurement StopCustomTimer(string timerName, bool forceReset = false, string log = null)
    {
        if (!_activeTimers.TryGetValue(timerName, out var stopwatch))
        {
            TaskMeasurementUtils.LogText($"Timer '{timerName}' was not found or already stopped.", DebugLevel.Warning);
            return this;
        }

        stopwatch.Stop();
        var elapsed = stopwatch.Elapsed.TotalSeconds;

        // Add the final duration
        AddMetric($"{timerName}-Duration", elapsed, log);

        // Remove the timer so it can't be stopped again
        if (forceReset)
            _activeTimers.Remove(timerName);

        if (!string.IsNullOrEmpty(log))
            LogValue($"Timer-{timerName}", $"Stopped ({elapsed:F2}s)", log);

        return this;
    }

    /// <summary>
    /// Returns null for an unknown or removed timer. A stopped timer that was not removed still
    /// returns its frozen total.
    /// </summary>
    public double? GetTimerElapsed(string timerName)
    {
        return _activeTimers.TryGetValue(timerName, out var stopwatch) 
            ? stopwatch.Elapsed.TotalSeconds 
            : null;
    }

    /// <summary>
    /// Returns the dictionary's live key collection, which includes stopped but not removed timers.
    /// Starting a new timer or removing one while a caller enumerates it makes the enumerator
    /// throw.
    /// </summary>
    public IEnumerable<string> GetActiveTimerNames()
    {
        return _activeTimers.Keys;
    }
    #endregion

    #region Counter Methods

    /// <summary>
    /// Increments a metric value
    /// </summary>
    [Obsolete("Use IncrementMetric instead")]
    public TaskMeasurement IncrementValue(string key, int increment = 1)
    {
        // Forwards to the int overload with no log label.
        return IncrementMetric(key, increment);
    }

    #endregion

    /// <summary>
    /// These value dictionaries feed both the resume constructor and Complete.
    /// </summary>
    internal Dictionary<string, object> GetCustomMetrics() => _customMetrics.GetAllValues();
    internal Dictionary<string, object> GetConfiguration() => _configuration.GetAllValues();
    /// <summary>
    /// Works while running or paused: a running stopwatch adds the live session, and a paused one
    /// adds zero after Reset.
    /// </summary>
    internal TimeSpan GetTotalElapsed() => _pausedDuration + _stopwatch.Elapsed;

    /// <summary>
    /// Builds the final TaskMetrics from the accumulated duration, heap growth and collected
    /// values, removes any paused entry under this task name, then reports. Duration counts only
    /// active time, while StartTime is the first start. A task that ran 20s, was paused a minute
    /// and ran 10s more reports 30s, although CompletedAt minus StartTime is about 90s. If
    /// reporting returns errors, the result carries them and has no Object.
    /// </summary>
    public Result<TaskMetrics> Complete(long recordsProcessed = 0, TaskStateEnum status = TaskStateEnum.Completed)
    {
        Result<TaskMetrics> result = new();
        try
        {
            // Stop tracking
            _stopwatch?.Stop();
            var endTime = DateTime.Now;
            var finalMemory = GC.GetTotalMemory(false);
            // Growth in whole megabytes by long integer division, with a shrinking heap clamped to
            // 0. For example, a 3,500,000-byte increase gives 3.
            var memoryUsed = Math.Max(0, finalMemory - _initialMemory) / (1024 * 1024); // MB

            // Create metrics object
            TaskMetrics metrics = new()
            {
                TaskName = _taskName,
                Duration = GetTotalElapsed(), // Use total accumulated time
                MemoryUsedMB = memoryUsed,
                Status = status,
                StartTime = _startTime, // Use original start time
                CompletedAt = endTime,
                CustomMetrics = GetCustomMetrics(),
                Configuration = GetConfiguration()
            };

            // Remove from paused measurements if it was paused before
            TaskPerformanceHelper.RemovePausedMeasurement(_taskName);

            Result reportResult = LongTaskReporter.ReportTaskMetrics(metrics, _showReport);
            if (result.Check(reportResult).HasErrors)
                return result;

            result.Object = metrics;
        }
        catch (Exception exception)
        {
            result.AddException(exception, MessageVisibility.User);
        }
        return result;
    }

    /// <summary>
    /// The number of records a task result holds: the items of a collection (or of a result's
    /// object), 1 for any other value, 0 for none.
    /// </summary>
    private static long GetRecordCount(object? taskResult) => taskResult switch
    {
        null => 0,
        string => 1,
        System.Collections.ICollection c => c.Count,
        System.Collections.IEnumerable e => e.Cast<object>().LongCount(),
        Result r when r.GetType().GetProperty("Object")?.GetValue(r) is object o => GetRecordCount(o),
        Result => 0,
        _ => 1,
    };

    /// <summary>
    /// Counts records from the task's return value via GetRecordCount before completing with the
    /// given status. A string counts as 1 because its arm precedes the IEnumerable arm, and a list
    /// of 4 counts as 4.
    /// </summary>
    public Result<TaskMetrics> Complete<T>(T taskResult, TaskStateEnum status = TaskStateEnum.Completed)
    {
        var recordCount = GetRecordCount(taskResult);
        return Complete(recordCount, status);
    }

    /// <summary>
    /// Logs the message at Critical level, then runs the normal Complete path with Failed status,
    /// so metrics are still reported.
    /// </summary>
    public Result<TaskMetrics> CompleteWithError(string errorMessage, long recordsProcessed = 0)
    {
        TaskMeasurementUtils.LogText($"Task '{_taskName}' failed: {errorMessage}", DebugLevel.Critical);

        // Complete the measurement with Failed status
        return Complete(recordsProcessed, TaskStateEnum.Failed);
    }

    public TimeSpan ElapsedTime => GetTotalElapsed();

    /// <summary>
    /// Shared by every overload. A null or empty label suppresses the entry entirely, and every
    /// call in this class uses the default Debug level.
    /// </summary>
    private static void LogValue(string key, object value, string log, DebugLevel level = DebugLevel.Debug)
    {
        if (!string.IsNullOrEmpty(log))
        {
            TaskMeasurementUtils.LogText($"Metric '{key}': {value} ({log})", level);
        }
    }
}

/// <summary>
/// Holds the process-wide set of paused measurements, keyed by task name so at most one is parked
/// per name, and creates fresh or resumed measurements from it.
/// </summary>
public static class TaskPerformanceHelper
{
    // Internal tracking of paused measurements
    private static readonly Dictionary<string, TaskMeasurement> _pausedMeasurements = new();
    
    /// <summary>
    /// A parked measurement for the name is removed and replaced by a fresh instance seeded with
    /// its elapsed time, start time, metrics and configuration; the parked object itself is not
    /// reused. The showReport argument of this call, not the parked one's, applies to the resumed
    /// measurement.
    /// </summary>
    public static TaskMeasurement StartMeasurement(string taskName, bool showReport = true)
    {
        if (_pausedMeasurements.TryGetValue(taskName, out var pausedMeasurement))
        {
            // Resume existing measurement
            _pausedMeasurements.Remove(taskName);
            TaskMeasurementUtils.LogText($"Resuming task: {taskName} (paused at {pausedMeasurement.ElapsedTime.TotalSeconds:F1}s)");

            // Return new measurement starting from where we paused
            return new TaskMeasurement(taskName, showReport,
                pausedMeasurement.ElapsedTime,
                pausedMeasurement.StartTime,
                pausedMeasurement.GetCustomMetrics(),
                pausedMeasurement.GetConfiguration());
        }

        // Start fresh measurement
        TaskMeasurementUtils.LogText($"Starting task: {taskName}");
        return new TaskMeasurement(taskName, showReport);
    }

    /// <summary>
    /// Indexer assignment replaces any earlier entry for the same name instead of throwing.
    /// </summary>
    internal static void StorePausedMeasurement(string taskName, TaskMeasurement measurement)
    {
        _pausedMeasurements[taskName] = measurement;
    }

    internal static void RemovePausedMeasurement(string taskName)
    {
        // Removing a name that is not present does nothing, so Complete can call this
        // unconditionally.
        _pausedMeasurements.Remove(taskName);
    }

    public static int GetPausedMeasurementsCount() => _pausedMeasurements.Count;

    /// <summary>
    /// Returns the static dictionary's live key view, so it reflects later pauses and resumes.
    /// </summary>
    public static IEnumerable<string> GetPausedMeasurementNames() => _pausedMeasurements.Keys;

    // Start a measurement for a task and return a wrapper with automatic reporting
    public static Result<T> MeasureAndReport<T>(string taskName, Func<T> task, bool showReport = true)
    {
        // Times the delegate and its heap growth directly. It builds a TaskMetrics with no custom
        // metrics or configuration and does not touch the paused set. On success the delegate's
        // return value becomes Object unless reporting fails. If the delegate throws, the
        // exception goes into the Result and nothing is reported.
        Result<T> result = new();
        var startTime = DateTime.Now;

        // Initialize tracking
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        var initialMemory = GC.GetTotalMemory(false);

        try
        {
            var taskResult = task();

            // Stop tracking
            stopwatch.Stop();
            var endTime = DateTime.Now;
            var finalMemory = GC.GetTotalMemory(false);
            // Same whole-megabyte calculation as Complete. GC.GetTotalMemory(false) does not force
            // a collection, so the figure is net growth after whatever the runtime collected
            // meanwhile.
            var memoryUsed = Math.Max(0, finalMemory - initialMemory) / (1024 * 1024); // MB

            // Create metrics object
            var metrics = new TaskMetrics
            {
                TaskName = taskName,
                Duration = stopwatch.Elapsed,
                MemoryUsedMB = memoryUsed,
                Status = TaskStateEnum.Completed,
                StartTime = startTime,
                CompletedAt = endTime
            };

            Result reportResult = LongTaskReporter.ReportTaskMetrics(metrics, showReport);
            if (result.Check(reportResult).HasErrors)
                return result;

            result.Object = taskResult;
        }
        catch (Exception exception)
        {
            stopwatch.Stop();
            result.AddException(exception, MessageVisibility.User);
        }
        return result;
    }

}
