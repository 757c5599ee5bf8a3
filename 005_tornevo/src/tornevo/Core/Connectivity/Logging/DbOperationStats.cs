/*
 * Accumulates timing and outcome figures for database operations under one lock: a running count,
 * success and error tallies, and total, minimum and maximum duration, plus a bounded queue of the
 * latest 100 operation records. Each RecordOperation call updates the totals, appends an
 * OperationDetail and trims the queue. When command text is given, it also forwards the same
 * figures to a nested instance kept per distinct command text. The nested instances are called
 * without command text, so nesting stops one level deep. GetSummary and
 * GetSlowestCommandsWithDetails take the lock, while the other readers enumerate the concurrent
 * queue directly to build filtered lists.
 */
using tornevo.Core.API.Utils;
using System.Collections.Concurrent;

namespace tornevo.Core.Connectivity.Logging
{
    public class DbOperationStats
    {
        // Track individual operations for better timing analysis
        private readonly ConcurrentQueue<OperationDetail> _recentOperations;
        /// <summary>
        /// Upper bound on queued details; the trim loop in RecordOperation keeps the queue at this
        /// size by dropping the oldest first.
        /// </summary>
        private const int MaxRecentOperations = 100;

        // Dictionary to track statistics per command text
        private readonly ConcurrentDictionary<string, DbOperationStats> _commandStats;

        public int Count { get; private set; }
        public int SuccessCount { get; private set; }
        public int ErrorCount { get; private set; }
        public TimeSpan TotalDuration { get; private set; }
        /// <summary>
        /// Starts at TimeSpan.MaxValue so the first recorded duration always becomes the minimum;
        /// GetSummary treats MaxValue as no data.
        /// </summary>
        public TimeSpan MinDuration { get; private set; }
        public TimeSpan MaxDuration { get; private set; }
        /// <summary>
        /// Uses integer tick division, so 3 operations totalling 10,000,000 ticks give 3,333,333
        /// ticks; before any operation it returns zero instead of dividing by zero.
        /// </summary>
        public TimeSpan AverageDuration => Count > 0 ? TimeSpan.FromTicks(TotalDuration.Ticks / Count) : TimeSpan.Zero;
        public DateTime LastExecuted { get; private set; }

        private readonly object _lock = new object();

        public DbOperationStats()
        {
            Count = 0;
            SuccessCount = 0;
            ErrorCount = 0;
            TotalDuration = TimeSpan.Zero;
            MinDuration = TimeSpan.MaxValue;
            MaxDuration = TimeSpan.Zero;
            _recentOperations = new ConcurrentQueue<OperationDetail>();
            _commandStats = new ConcurrentDictionary<string, DbOperationStats>();
        }

        public void RecordOperation(TimeSpan duration,
                                    string? commandText = null,
                                    bool success = true,
                                    bool usedCachedValue = false,
                                    int? totalRecords = null,
                                    string? errorMessage = null)
        {
            // The lock keeps count, totals and the queue trim consistent when several threads
            // record at once; the nested per-command instance takes its own lock while this one is
            // held, always parent before child.
            lock (_lock)
            {
                Count++;
                if (success) SuccessCount++; else ErrorCount++;

                TotalDuration += duration;
                if (duration < MinDuration) MinDuration = duration;
                if (duration > MaxDuration) MaxDuration = duration;
                // Configuration.UtcNow is read once here, so LastExecuted and the detail's
                // Timestamp match exactly.
                LastExecuted = Configuration.UtcNow;

                // Store detailed operation info
                var operation = new OperationDetail
                {
                    CommandText = commandText,
                    Duration = duration,
                    Timestamp = LastExecuted,
                    Success = success,
                    UsedCachedValue = usedCachedValue,
                    ErrorMessage = errorMessage
                };

                _recentOperations.Enqueue(operation);

                // Trim the queue if it gets too large
                while (_recentOperations.Count > MaxRecentOperations)
                {
                    // With 101 queued items after an enqueue, one dequeue removes the oldest and
                    // leaves 100.
                    _recentOperations.TryDequeue(out _);
                }

                // Track stats by command text
                if (!string.IsNullOrEmpty(commandText))
                {
                    // GetOrAdd creates a fresh instance the first time a command text is seen and
                    // reuses it for identical text later, so text differing only in whitespace
                    // counts as a separate command.
                    var commandStat = _commandStats.GetOrAdd(commandText, _ => new DbOperationStats());
                    // Passing null command text keeps the child from creating its own per-command
                    // children.
                    commandStat.RecordOperation(duration, null, success, usedCachedValue, totalRecords, errorMessage);
                }
            }
        }

        /// <summary>
        /// Restores the constructor's starting values, including MaxValue for the minimum, empties
        /// the queue and drops every per-command child.
        /// </summary>
        public void Reset()
        {
            lock (_lock)
            {
                Count = 0;
                SuccessCount = 0;
                ErrorCount = 0;
                TotalDuration = TimeSpan.Zero;
                MinDuration = TimeSpan.MaxValue;
                MaxDuration = TimeSpan.Zero;
                while (_recentOperations.TryDequeue(out _)) { }
                _commandStats.Clear();
            }
        }

        // Access command-specific stats
        public DbOperationStats? GetCommandStats(string commandText)
        {
            // Returns null for a command text that was never recorded or was cleared by Reset; the
            // lookup is an exact, case-sensitive match.
            if (_commandStats.TryGetValue(commandText, out var stats))
                return stats;

            return null;
        }

        // Get all recent operations
        public List<OperationDetail> GetRecentOperations()
        {
            return _recentOperations.ToList();
        }

        // Get recent operations filtered by a time period
        public List<OperationDetail> GetRecentOperations(TimeSpan timeWindow)
        {
            var cutoffTime = Configuration.UtcNow - timeWindow;
            // With a one-minute window, only details stamped at or after now minus 60 seconds are
            // kept; the filter reads the queue without taking the lock.
            return _recentOperations.Where(op => op.Timestamp >= cutoffTime).ToList();
        }

        // Get comprehensive timing statistics
        public (TimeSpan avg, TimeSpan min, TimeSpan max) GetRecentStats(TimeSpan timeWindow)
        {
            var recentOps = GetRecentOperations(timeWindow);
            if (recentOps.Count == 0)
                return (TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero);

            // The average of ticks is a double and the cast drops the fraction; the empty check
            // above matters because Average, Min and Max throw on an empty list.
            var avg = TimeSpan.FromTicks((long)recentOps.Average(op => op.Duration.Ticks));
            var min = recentOps.Min(op => op.Duration);
            var max = recentOps.Max(op => op.Duration);

            return (avg, min, max);
        }

        public string GetSummary()
        {
            lock (_lock)
            {
                // A minimum still at MaxValue means nothing has been recorded since construction
                // or Reset, so N/A is shown instead of a huge number.
                var minDurationStr = MinDuration == TimeSpan.MaxValue ? "N/A" : $"{MinDuration.TotalSeconds:0.00}s";

                return $"Count: {Count} (Success: {SuccessCount}, Error: {ErrorCount}), " +
                       $"Avg: {AverageDuration.TotalSeconds:0.00}s, " +
                       $"Min: {minDurationStr}, " +
                       $"Max: {MaxDuration.TotalSeconds:0.00}s, " +
                       $"Last: {LastExecuted.ToISO8601()}";
            }
        }

        public List<OperationDetail> GetRecentOperations(bool usedCachedValue = false)
        {
            return _recentOperations.Where(op => op.UsedCachedValue == usedCachedValue).ToList();
        }

        public List<(string CommandText, TimeSpan AvgDuration, DateTime LastExecutionTime)> GetSlowestCommandsWithDetails(int top = 5, bool usedCachedValue = false)
        {
            lock (_lock)
            {
                // Works from the recent queue only, so averages cover at most the last 100 details
                // and skip those without command text. For example, A at 1s and 3s and B at 2.5s
                // average to A 2s and B 2.5s, ordered B then A.
                var commandStats = _recentOperations
                    .Where(op => !string.IsNullOrEmpty(op.CommandText) &&
                                op.UsedCachedValue == usedCachedValue)
                    .GroupBy(op => op.CommandText!)
                    .Select(g => new
                    {
                        CommandText = g.Key,
                        AvgDuration = TimeSpan.FromTicks((long)g.Average(op => op.Duration.Ticks)),
                        LastTimestamp = g.Max(op => op.Timestamp)
                    })
                    .OrderByDescending(x => x.AvgDuration)
                    .Take(top)
                    .Select(x => (x.CommandText, x.AvgDuration, x.LastTimestamp))
                    .ToList();

                return commandStats;
            }
        }
    }
}
