using tornevo.Core.Model.Executor;
using Spectre.Console;
using Spectre.Console.Rendering;
using Table = Spectre.Console.Table;

namespace tornevo.Core.Monitoring;

/// <summary>
/// Manages task measurements for comparison and reporting
/// Provides centralized storage and analysis of task performance
/// </summary>
public class TaskMeasurementManager
{
    #region Properties

    /// <summary>
    /// Represents a task measurement record
    /// </summary>
    public class TaskMeasurementEntry
    {
        /// <summary>
        /// Gets or sets the unique identifier for this measurement
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();
    
        /// <summary>
        /// Gets or sets the name of the task
        /// </summary>
        public string TaskName { get; set; } = string.Empty;
    
        /// <summary>
        /// Gets or sets the task metrics
        /// </summary>
        public TaskMetrics? CompletedMetrics { get; set; }
    
        /// <summary>
        /// Gets or sets the active measurement
        /// </summary>
        public TaskMeasurement? ActiveMeasurement { get; set; }
    
        /// <summary>
        /// Gets or sets the timestamp when this measurement was created
        /// </summary>
        public DateTime CreatedAt { get; set; } = DateTime.Now;

        /// <summary>
        /// Gets a value indicating whether the measurement is completed
        /// </summary>
        public bool IsCompleted => CompletedMetrics != null;

        /// <summary>
        /// Gets the duration of the measurement
        /// </summary>
        public TimeSpan? Duration => CompletedMetrics?.Duration;

        /// <summary>
        /// Gets the status of the measurement
        /// </summary>
        public TaskStateEnum Status => CompletedMetrics?.Status ?? TaskStateEnum.Running;
    }

    #endregion

    #region Start

    /// <summary>
    /// Starts a new measurement and registers it with the manager
    /// </summary>
    /// <param name="taskName">The name of the task to measure</param>
    /// <param name="showReport">Whether to show report on disposal</param>
    /// <returns>A tracked measurement instance</returns>
    public TrackedTaskMeasurement StartMeasurement(string taskName, bool showReport = true)
    {
        lock (_lock)
        {
            // The measurement is started inside the lock, so its registration and the entry's
            // creation happen together with respect to other threads.
            var activeMeasurement = TaskPerformanceHelper.StartMeasurement(taskName, showReport);
            var entry = new TaskMeasurementEntry
            {
                TaskName = taskName,
                ActiveMeasurement = activeMeasurement,
                CreatedAt = DateTime.Now
            };
            
            _measurements.Add(entry);
            
            // The log shows only the first 8 characters of the GUID to keep the line short; these
            // are not unique and do not serve as a lookup key.
            TaskMeasurementUtils.LogText(
                $"TaskMeasurementManager: Registered measurement " +
                $"'{taskName}' (ID: {entry.Id.ToString()[..8]}...)", 
                ORM.Model.Logging.DebugLevel.Debug);
            
            // The entry ID is handed to the tracker so that its completion can find this entry
            // through OnMeasurementCompleted.
            return new TrackedTaskMeasurement(activeMeasurement, this, entry.Id);
        }
    }

    /// <summary>
    /// Registers a completed task manually
    /// </summary>
    /// <param name="taskMetrics">The completed task metrics</param>
    /// <returns>The measurement entry ID</returns>
    public Guid RegisterCompletedTask(TaskMetrics taskMetrics)
    {
        lock (_lock)
        {
            var entry = new TaskMeasurementEntry
            {
                TaskName = taskMetrics.TaskName,
                CompletedMetrics = taskMetrics,
                CreatedAt = taskMetrics.StartTime
            };
            
            _measurements.Add(entry);
            
            TaskMeasurementUtils.LogText(
                $"TaskMeasurementManager: Registered completed " +
                $"task '{taskMetrics.TaskName}' " +
                $"(ID: {entry.Id.ToString()[..8]}...)", 
                ORM.Model.Logging.DebugLevel.Debug);
            
            return entry.Id;
        }
    }

    /// <summary>
    /// Called when a tracked measurement is completed
    /// </summary>
    internal void OnMeasurementCompleted(Guid entryId, 
        TaskMetrics completedMetrics)
    {
        lock (_lock)
        {
            // An unknown or already-cleared ID is ignored without error, so a tracked measurement
            // that finishes after Clear() does not add an entry back.
            var entry = _measurements.FirstOrDefault(m => m.Id == entryId);
            if (entry != null)
            {
                entry.CompletedMetrics = completedMetrics;
                // Clearing the active measurement, together with setting CompletedMetrics, moves
                // the entry from running to completed in every count.
                entry.ActiveMeasurement = null;
                
                TaskMeasurementUtils.LogText(
                    $"TaskMeasurementManager: Completed " +
                    $"measurement '{completedMetrics.TaskName}' " +
                    $"(ID: {entryId.ToString()[..8]}...)", 
                    ORM.Model.Logging.DebugLevel.Debug);
            }
        }
    }
    #endregion

    #region Report

    /// <summary>
    /// Gets all measurements
    /// </summary>
    public List<TaskMeasurementEntry> GetAllMeasurements()
    {
        lock (_lock)
        {
            // A copy of the list is returned so callers can enumerate it while other threads add
            // entries. The entry objects are shared, not copied.
            return new List<TaskMeasurementEntry>(_measurements);
        }
    }

    /// <summary>
    /// Gets completed measurements only
    /// </summary>
    public List<TaskMeasurementEntry> GetCompletedMeasurements()
    {
        lock (_lock)
        {
            // ToList materialises the result inside the lock; a deferred query would run later,
            // outside it.
            return _measurements.Where(m => m.IsCompleted).ToList();
        }
    }

    /// <summary>
    /// Gets measurements by task name
    /// </summary>
    public List<TaskMeasurementEntry> GetMeasurementsByName(string taskName)
    {
        lock (_lock)
        {
            return _measurements
                .Where(m => m.TaskName.Equals(taskName, 
                    StringComparison.OrdinalIgnoreCase))
                .ToList();
        }
    }

    /// <summary>
    /// Gets summary statistics for all measurements
    /// </summary>
    public TaskSummaryStats GetSummaryStats()
    {
        // The lock is taken again inside GetCompletedMeasurements on the same thread; C# lock
        // (Monitor) is reentrant, so the nested call does not block, and both counts come from one
        // consistent view of the list.
        lock (_lock)
        {
            var completed = GetCompletedMeasurements();
            
            return new TaskSummaryStats
            {
                TotalTasks = _measurements.Count,
                CompletedTasks = completed.Count,
                RunningTasks = _measurements.Count - completed.Count,
                UniqueTaskNames = _measurements.Select(m => m.TaskName).Distinct().Count(),
                TotalDuration = TimeSpan.FromTicks(completed.Sum(m => m.Duration?.Ticks ?? 0)),
                AverageDuration = completed.Count > 0 
                    ? TimeSpan.FromTicks(completed.Sum(m => 
                        m.Duration?.Ticks ?? 0) / completed.Count) 
                    : TimeSpan.Zero,
                SuccessfulTasks = completed.Count(m => 
                    m.Status == TaskStateEnum.Completed),
                FailedTasks = completed.Count(m => 
                    m.Status == TaskStateEnum.Failed)
            };
        }
    }

    /// <summary>
    /// Displays a summary report of all measurements using Spectre.Console
    /// </summary>
    public API.Result DisplaySummaryReport()
    {
        API.Result result = new();
        
        try
        {
            // The stats and the completed list are taken under two separate locks, so entries
            // finishing in between can make the counts and the rows differ slightly.
            var stats = GetSummaryStats();
            var completed = GetCompletedMeasurements()
                            .OrderBy(m => m.CreatedAt).ToList();
            
            var panel = CreateSummaryPanel(stats, completed);
            
            Log.WriteRenderable(panel);
        }
        catch (Exception ex)
        {
            result.AddException(ex);
        }

        return result;
    }

    /// <summary>
    /// Displays a comparison report for tasks with the same name using 
    /// Spectre.Console
    /// </summary>
    /// <param name="taskName">The name of the task to compare</param>
    public API.Result DisplayComparisonReport(string taskName)
    {
        API.Result result = new();
        try
        {
            // Runs are ordered by CreatedAt so that "Run 1" is the earliest. For entries added
            // through RegisterCompletedTask, CreatedAt is the task's own StartTime.
            var measurements = GetMeasurementsByName(taskName)
                .Where(m => m.IsCompleted)
                .OrderBy(m => m.CreatedAt)
                .ToList();
        
            // With fewer than two runs, only a warning is added; the panel is still built and
            // written, with one run column or none.
            if (measurements.Count < 2)
            {
                result.AddWarning($"Need at least 2 completed measurements " +
                                  $"for task '{taskName}' to compare. " +
                                  $"Found: {measurements.Count}");
            }
        
            var panel = CreateComparisonPanel(taskName, measurements);
        
            Log.WriteRenderable(panel);
        }
        catch (Exception ex)
        {
            result.AddException(ex);
        }

        return result;
    }
    
    #endregion

    #region Panels

    /// <summary>
    /// Creates a panel showing all measurements summary
    /// </summary>
    private Panel CreateSummaryPanel(TaskSummaryStats stats, 
        List<TaskMeasurementEntry> completed)
    {
        var table = new Table()
            .Border(TableBorder.Rounded)
            .BorderColor(Color.Green);

        table.AddColumn(new TableColumn("[bold yellow]Task[/]"));
        table.AddColumn(new TableColumn("[bold cyan]Duration[/]"));
        table.AddColumn(new TableColumn("[bold magenta]Rate[/]"));
        table.AddColumn(new TableColumn("[bold white]Status[/]"));
        table.AddColumn(new TableColumn("[bold gray]Started[/]"));

        // Add overall summary row
        table.AddRow(
            $"[bold blue]📊 SUMMARY ({stats.CompletedTasks} tasks)[/]",
            $"[bold cyan]{FormatDuration(stats.TotalDuration)}[/]",
            $"[bold yellow]Avg: {FormatDuration(stats.AverageDuration)}[/]",
            $"[bold green]✓{stats.SuccessfulTasks}[/] " +
            $"[bold red]✗{stats.FailedTasks}[/]",
            $"[bold gray]{stats.UniqueTaskNames} unique[/]"
        );

        if (completed.Count > 0)
        {
            table.AddEmptyRow();

            // Add individual task rows
            foreach (var measurement in completed)
            {
                // The null-forgiving operator relies on the caller passing only completed entries,
                // whose CompletedMetrics is never null.
                var metrics = measurement.CompletedMetrics!;
                
                table.AddRow(
                    $"[white]{metrics.TaskName}[/]",
                    FormatDuration(metrics.Duration),
                    GetStatusMarkup(metrics.Status),
                    $"[gray]{metrics.StartTime:HH:mm:ss}[/]"
                );
            }
        }

        return new Panel(table)
            .Header("[bold green]📋 Task Measurements Summary[/]")
            .BorderColor(Color.Green)
            .Padding(1, 0);
    }

    /// <summary>
    /// Creates a comparison panel using Spectre.Console
    /// </summary>
    private Panel CreateComparisonPanel(string taskName, 
        List<TaskMeasurementEntry> measurements)
    {
        var table = new Table()
            .Border(TableBorder.Rounded)
            .BorderColor(Color.Blue);

        table.AddColumn(new TableColumn("[bold yellow]Metric[/]"));
        
        // Add columns for each run
        for (int i = 0; i < measurements.Count; i++)
        {
            var runNumber = i + 1;
            // StartTime comes from the metrics, not from CreatedAt; for tracked runs these two can
            // differ.
            var time = measurements[i].CompletedMetrics!.StartTime;
            table.AddColumn(new TableColumn(
                $"[bold cyan]Run {runNumber}[/]\n[gray]{time:HH:mm:ss}[/]"));
        }

        // Performance comparison
        AddPerformanceComparison(table, measurements);
        
        // Configuration comparison
        AddConfigurationComparison(table, measurements);
        
        // Custom metrics comparison
        AddMetricsComparison(table, measurements);
        
        return new Panel(table)
            .Header($"[bold blue]🔍 Comparison Report: {taskName}[/]")
            .BorderColor(Color.Blue)
            .Padding(1, 0);
    }

    /// <summary>
    /// Adds performance metrics comparison rows
    /// </summary>
    private void AddPerformanceComparison(Table table, 
        List<TaskMeasurementEntry> measurements)
    {
        // Add section header
        table.AddRow([
            "[bold green]PERFORMANCE[/]",
            ..Enumerable.Repeat("", measurements.Count)
        ]);
        
        // Duration comparison
        var durations = measurements
                        .Select(m => m.CompletedMetrics!.Duration).ToList();
        var durationRow = new List<string> { "Duration" };
        // The index argument of Select is not used; each cell is coloured against the full list of
        // durations.
        durationRow.AddRange(durations
            .Select((d, i) => FormatComparisonDuration(d, durations)));
        table.AddRow(durationRow.ToArray());
        
        // Memory usage comparison
        var memoryUsages = measurements
            .Select(m => m.CompletedMetrics!.MemoryUsedMB).ToList();
        var memoryRow = new List<string> { "Memory Used (MB)" };
        memoryRow.AddRange(memoryUsages
            .Select((m, i) => FormatComparisonMemory(m, memoryUsages)));
        table.AddRow(memoryRow.ToArray());
        
        // Add empty row for spacing
        table.AddEmptyRow();
    }

    /// <summary>
    /// Adds configuration comparison rows
    /// </summary>
    private void AddConfigurationComparison(Table table, 
        List<TaskMeasurementEntry> measurements)
    {
        // Get all unique configuration keys
        var allConfigKeys = measurements
            .SelectMany(m => m.CompletedMetrics!.Configuration.Keys)
            .Distinct()
            .OrderBy(k => k)
            .ToList();

        if (allConfigKeys.Count > 0)
        {
            // Add section header
            table.AddRow([
                "[bold blue]CONFIGURATION[/]",
                ..Enumerable.Repeat("", measurements.Count)
            ]);
            
            foreach (var configKey in allConfigKeys)
            {
                var row = new List<string> { $"  {configKey}" };
                var values = measurements
                    .Select(m => 
                        m.CompletedMetrics!.Configuration.TryGetValue(configKey, 
                            out var value) ? value?.ToString() ?? "null" : 
                            "[gray]not set[/]")
                    .ToList();
                
                // Every run is compared with the first run's text. A column whose string differs
                // from run 1 is yellow, including "null" or "not set" against a real value.
                var firstValue = values.FirstOrDefault();
                row.AddRange(values.Select(v => 
                    v != firstValue ? $"[yellow]{v}[/]" : $"[white]{v}[/]"));
                
                table.AddRow(row.ToArray());
            }
            
            table.AddEmptyRow();
        }
    }

    /// <summary>
    /// Adds custom metrics comparison rows
    /// </summary>
    private void AddMetricsComparison(Table table, 
        List<TaskMeasurementEntry> measurements)
    {
        // Get all unique metric keys (excluding list tracking keys)
        var allMetricKeys = measurements
            .SelectMany(m => m.CompletedMetrics!.CustomMetrics.Keys)
            .Where(k => !k.StartsWith("List:"))
            .Distinct()
            .OrderBy(k => k)
            .ToList();

        if (allMetricKeys.Count > 0)
        {
            // Add section header
            table.AddRow([
                "[bold magenta]TOP METRIC DIFFERENCES[/]",
                ..Enumerable.Repeat("", measurements.Count)
            ]);
            
            // Calculate metric variance to find most different metrics
            var metricVariance = CalculateMetricVariances(measurements, 
                allMetricKeys);
            // Only keys with a computed variance can be ranked. When no key has two numeric
            // samples, the section header is still added but no metric rows follow it.
            var topDifferentKeys = metricVariance
                .OrderByDescending(kv => kv.Value)
                .Take(5) // Show only top 5 most different metrics
                .Select(kv => kv.Key)
                .ToList();

            foreach (var metricKey in topDifferentKeys)
            {
                var row = new List<string> { $"  {metricKey}" };
                var values = measurements
                    .Select(m => 
                        m.CompletedMetrics!.CustomMetrics.TryGetValue(metricKey, 
                            out var value) ? FormatMetricValue(value) : 
                            "[gray]not set[/]")
                    .ToList();
                
                // FormatMetricValue already adds the markup, so the values are added as they are.
                row.AddRange(values); // All values are shown in 
                // formatted strings
                table.AddRow(row.ToArray());
            }
        }
    }

    /// <summary>
    /// Calculates variance for metrics across measurements
    /// </summary>
    private Dictionary<string, double> CalculateMetricVariances(
        List<TaskMeasurementEntry> measurements, 
        List<string> metricKeys)
    {
        var variances = new Dictionary<string, double>();
        
        foreach (var key in metricKeys)
        {
            var values = new List<double>();
            
            foreach (var measurement in measurements)
            {
                if (measurement.CompletedMetrics!.CustomMetrics
                    .TryGetValue(key, out var value))
                {
                    // Convert to numeric value for variance calculation
                    switch (value)
                    {
                        case int i: values.Add(i); break;
                        case long l: values.Add(l); break;
                        case double d: values.Add(d); break;
                        // Inside a switch, continue moves to the next measurement of the foreach,
                        // so non-numeric values such as bool or string are left out of the
                        // variance.
                        default: continue;
                    }
                }
            }
            
            // A key needs at least two numeric samples to get a variance. Keys seen in only one
            // run, or only with non-numeric values, get no entry and so never reach the top-five
            // list.
            if (values.Count > 1)
            {
                var average = values.Average();
                // This is the population variance, divided by the count and not by count minus
                // one. For example, values 2 and 4 have an average of 3, so the variance is (1 +
                // 1) / 2 = 1.
                var variance = 
                    values.Sum(v => Math.Pow(v - average, 2)) / 
                    values.Count;
                variances[key] = variance;
            }
        }
        
        return variances;
    }

    /// <summary>
    /// Formats duration for comparison with highlighting
    /// </summary>
    private string FormatComparisonDuration(TimeSpan duration, 
        List<TimeSpan> allDurations)
    {
        var min = allDurations.Min();
        var max = allDurations.Max();
        // Equality is exact. When several runs share the minimum, all of them are green; when
        // every duration is equal, min and max match, so all cells are green with the rocket.
        var color = duration == min ? "green" : 
                    duration == max ? "red" : "yellow";
        var indicator = duration == min ? " 🚀" :
                        duration == max ? " 🐌" : "";
        
        return $"[{color}]{FormatDuration(duration)}{indicator}[/]";
    }

    /// <summary>
    /// Formats records count for comparison with highlighting
    /// </summary>
    private string FormatComparisonRecords(long records, 
        List<long> allRecords)
    {
        var max = allRecords.Max();
        var min = allRecords.Min();
        var color = records == max ? "green" : 
                    records == min ? "red" : "yellow";
        
        return $"[{color}]{records:N0}[/]";
    }

    /// <summary>
    /// Formats processing rate for comparison with highlighting
    /// </summary>
    private string FormatComparisonRate(double rate, 
        List<double> allRates)
    {
        var max = allRates.Max();
        var min = allRates.Min();
        // Rates are matched to min and max within 0.01 instead of exactly, so nearly equal doubles
        // still get the extreme colour.
        var color = Math.Abs(rate - max) < 0.01 ? "green" : 
                    Math.Abs(rate - min) < 0.01 ? "red" : "yellow";
        var indicator = Math.Abs(rate - max) < 0.01 ? " ⚡" :
                        Math.Abs(rate - min) < 0.01 ? " 🔥" : "";
        
        return $"[{color}]{rate:N1}/s{indicator}[/]";
    }

    /// <summary>
    /// Formats memory usage for comparison with highlighting
    /// </summary>
    private string FormatComparisonMemory(long memory, 
        List<long> allMemory)
    {
        var max = allMemory.Max();
        var min = allMemory.Min();
        // For memory the colours are the reverse of duration: the largest use is red and the
        // smallest is green. When all values are equal, the max check wins, so every cell is red.
        var color = memory == max ? "red" : 
                    memory == min ? "green" : "yellow";
        
        return $"[{color}]{memory:N0} MB[/]";
    }
    
    /// <summary>
    /// Formats duration for display
    /// </summary>
    private string FormatDuration(TimeSpan duration)
    {
        // The colour bands go by total seconds: under 1 is green, under 30 yellow, under 300
        // orange, and anything longer red.
        var color = duration.TotalSeconds switch
        {
            < 1 => "green",
            < 30 => "yellow", 
            < 300 => "orange1",
            _ => "red"
        };
        
        // At one minute or more the mm:ss.ff format is used, which drops whole hours; below that,
        // seconds with two decimals are shown, for example "12.35s".
        var formatted = duration.TotalMinutes >= 1
            ? $"{duration:mm\\:ss\\.ff}"
            : $"{duration.TotalSeconds:F2}s";

        return $"[{color}]{formatted}[/]";
    }

    /// <summary>
    /// Formats a custom metric value with proper type-based formatting and color coding
    /// </summary>
    /// <param name="value">The metric value to format</param>
    /// <returns>Formatted string with Spectre.Console markup</returns>
    private string FormatMetricValue(object value)
    {
        // Strings are inserted into markup without escaping, so a value holding square brackets is
        // read as Spectre.Console markup.
        return value switch
        {
            int i => $"[cyan]{i:N0}[/]",
            long l => $"[cyan]{l:N0}[/]",
            double d => $"[cyan]{d:N2}[/]",
            bool b => b ? "[green]True[/]" : "[red]False[/]",
            string s => $"[white]{s}[/]",
            _ => $"[gray]{value}[/]"
        };
    }

    /// <summary>
    /// Gets the status markup with appropriate styling
    /// </summary>
    private string GetStatusMarkup(TaskStateEnum status)
    {
        // Any state other than these three falls back to its enum name in white.
        return status switch
        {
            TaskStateEnum.Completed => "[green]✓[/]",
            TaskStateEnum.Failed => "[red]✗[/]",
            TaskStateEnum.Running => "[yellow]⚠[/]",
            _ => $"[white]{status}[/]"
        };
    }
    #endregion
    
    #region Clear

    /// <summary>
    /// Clears all measurements
    /// </summary>
    public void Clear()
    {
        lock (_lock)
        {
            // Entries are dropped even while their measurements are still running; when those runs
            // complete later, OnMeasurementCompleted finds no entry for them.
            _measurements.Clear();
            TaskMeasurementUtils.LogText(
                "TaskMeasurementManager: Cleared all measurements", 
                ORM.Model.Logging.DebugLevel.Debug);
        }
    }

    /// <summary>
    /// Gets the current counts
    /// </summary>
    public (int Total, int Completed, int Running, int Failed) GetCounts()
    {
        lock (_lock)
        {
            // Completed here means a finished run with status Completed. Finished runs in any
            // other state appear in no count but the total.
            var completed = _measurements.Count(m => 
                m.IsCompleted && m.Status == TaskStateEnum.Completed);
            var failed = _measurements.Count(m => 
                m.IsCompleted && m.Status == TaskStateEnum.Failed);
            var running = _measurements.Count(m => !m.IsCompleted);
            
            return (_measurements.Count, completed, running, failed);
        }
    }

    #endregion

    // Thread-safe storage
    private readonly List<TaskMeasurementEntry> _measurements = new();
    /// <summary>
    /// Every access to the list goes through this one lock object, including reads.
    /// </summary>
    private readonly object _lock = new();
}
