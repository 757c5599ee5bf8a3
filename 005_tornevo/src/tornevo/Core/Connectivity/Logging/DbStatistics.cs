/*
 * Keeps one DbOperationStats per DbOperationType and a global rolling log of the last 1000
 * operations, both guarded by a ReaderWriterLockSlim. Operations are recorded directly or through
 * the TimeOperation wrappers. These time a delegate with a Stopwatch and record its duration and
 * outcome whether it returns or throws. Writers hold the write lock for the per-type update and
 * the log append together, while readers hold the read lock. ExportStatistics copies what it needs
 * under the read lock, then builds a plain-text report of per-type summaries, up to five slowest
 * commands per type, and the ten slowest logged operations over 500 ms split by cached flag.
 */
using System.Diagnostics;
using System.Text;
using alneria.Connectivity;
using tornevo.Core.API.Utils;

namespace tornevo.Core.Connectivity.Logging
{
    public class DbStatistics
    {
        /// <summary>
        /// Filled with every DbOperationType value in the constructor, so indexing by a defined
        /// enum value never misses.
        /// </summary>
        private readonly Dictionary<DbOperationType, DbOperationStats> _stats;
        private readonly ReaderWriterLockSlim _lock = new();
        /// <summary>
        /// Rolling log ordered oldest first; RecordOperation removes index 0 once the log passes
        /// MaxLoggedOperations.
        /// </summary>
        private readonly List<(DateTime Timestamp, DbOperationType OperationType, TimeSpan Duration, string? CommandText, bool Success, bool UsedCachedValue, int? TotalRecords, string? ErrorMessage)> _allOperationsLog;
        private const int MaxLoggedOperations = 1000; // Keep last 1000 operations globally

        public DbStatistics()
        {
            _stats = new Dictionary<DbOperationType, DbOperationStats>();
            _allOperationsLog = new List<(DateTime, DbOperationType, TimeSpan, string?, bool, bool, int?, string?)>();
            // Creating every entry up front lets RecordOperation and GetStats index the dictionary
            // without adding keys, so the dictionary never changes shape after construction.
            foreach (DbOperationType opType in Enum.GetValues(typeof(DbOperationType)))
            {
                _stats[opType] = new DbOperationStats();
            }
        }

        public void RecordOperation(DbOperationType opType, double duration, 
                                    string? commandText = null, 
                                    bool success = true, 
                                    bool usedCachedValue = false, 
                                    int? totalRecords = null, 
                                    string? errorMessage = null)
        {
            // The double is taken as seconds, so 0.25 becomes a 250 ms TimeSpan.
            RecordOperation(opType, TimeSpan.FromSeconds(duration), commandText, success, usedCachedValue, totalRecords, errorMessage);
        }

        public void RecordOperation(DbOperationType opType, 
                                    TimeSpan duration, 
                                    string? commandText = null,
                                    bool success = true,
                                    bool usedCachedValue = false,
                                    int? totalRecords = null,
                                    string? errorMessage = null)
        {
            try
            {
                // One write lock covers both the per-type update and the log append, so a reader
                // never sees one without the other.
                _lock.EnterWriteLock();
                _stats[opType].RecordOperation(duration, commandText, success, usedCachedValue, totalRecords, errorMessage);
                
                // Add to global operation log
                _allOperationsLog.Add((DateTime.UtcNow, opType, duration, commandText, success, usedCachedValue, totalRecords, errorMessage));
                
                // Keep log size manageable
                if (_allOperationsLog.Count > MaxLoggedOperations)
                    _allOperationsLog.RemoveAt(0);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        public DbOperationStats GetStats(DbOperationType opType)
        {
            try
            {
                _lock.EnterReadLock();
                // The returned object is the shared per-type instance, not a copy; callers use it
                // after the lock is released and rely on its own lock.
                return _stats[opType];
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        public async Task<T> TimeOperationAsync<T>(DbOperationType opType, 
                                                 Func<Task<T>> operation, 
                                                 string? commandText = null)
        {
            // The Stopwatch starts before the delegate runs, so the recorded time includes
            // creating the task as well as awaiting it.
            Stopwatch stopwatch = Stopwatch.StartNew();
            bool success = true;
            string? errorMessage = null;

            try
            {
                return await operation();
            }
            catch (Exception ex)
            {
                // Only the message is kept; the bare throw rethrows the original exception, so
                // callers still see its stack trace.
                success = false;
                errorMessage = ex.Message;
                throw;
            }
            finally
            {
                stopwatch.Stop();
                // Recording in finally logs both successful and failed runs; usedCachedValue and
                // totalRecords fall back to their defaults of false and null.
                RecordOperation(
                    opType, 
                    stopwatch.Elapsed, 
                    commandText: commandText,
                    success: success,
                    errorMessage: errorMessage
                );
            }
        }

        public async Task TimeOperationAsync(DbOperationType opType, 
                                          Func<Task> operation, 
                                          string? commandText = null)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            bool success = true;
            string? errorMessage = null;

            try
            {
                // The duration runs until the awaited task completes, not just until the delegate
                // returns it.
                await operation();
            }
            catch (Exception ex)
            {
                success = false;
                errorMessage = ex.Message;
                throw;
            }
            finally
            {
                stopwatch.Stop();
                RecordOperation(
                    opType, 
                    stopwatch.Elapsed, 
                    commandText: commandText,
                    success: success,
                    errorMessage: errorMessage
                );
            }
        }

        public T TimeOperation<T>(DbOperationType opType, 
                                 Func<T> operation, 
                                 string? commandText = null)
        {
            // Synchronous counterpart of the async wrappers: elapsed time covers only the delegate
            // call, and the finally block records it even when the delegate throws.
            Stopwatch stopwatch = Stopwatch.StartNew();
            T? result = default;
            bool success = true;
            string? errorMessage = null;

            try
            {
                result = operation();
                return result;
            }
            catch (Exception ex)
            {
                success = false;
                errorMessage = ex.Message;
                throw;
            }
            finally
            {
                stopwatch.Stop();
                RecordOperation(
                    opType, 
                    stopwatch.Elapsed, 
                    commandText: commandText,
                    success: success,
                    errorMessage: errorMessage
                );
            }
        }

        public void TimeOperation(DbOperationType opType, 
                                 Action operation, 
                                 string? commandText = null)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            bool success = true;
            string? errorMessage = null;

            try
            {
                // These console lines bracket the delegate, the stopwatch stop and the recording
                // step, so their output shows how far a call got.
                alneria.Connectivity.ConnBase.ConsoleWriteLine("TEST: operation() - start", true);
                operation();
                alneria.Connectivity.ConnBase.ConsoleWriteLine("TEST: operation() - end", true);
            }
            catch (Exception ex)
            {
                success = false;
                errorMessage = ex.Message;
                throw;
            }
            finally
            {
                alneria.Connectivity.ConnBase.ConsoleWriteLine("TEST: stopwatch.Stop(); - start", true);
                stopwatch.Stop();
                alneria.Connectivity.ConnBase.ConsoleWriteLine("TEST: stopwatch.Stop(); - end", true);
                
                alneria.Connectivity.ConnBase.ConsoleWriteLine("TEST: RecordOperation() - start", true);
                RecordOperation(
                    opType, 
                    stopwatch.Elapsed, 
                    commandText: commandText,
                    success: success,
                    errorMessage: errorMessage
                );
                alneria.Connectivity.ConnBase.ConsoleWriteLine("TEST: RecordOperation() - end", true);
            }
        }

        public Dictionary<DbOperationType, string> GetStatsSummary()
        {
            try
            {
                _lock.EnterReadLock();
                // Each per-type GetSummary takes that instance's own lock inside this read lock;
                // every type is included, even those with no recorded operations.
                var summary = _stats.ToDictionary(
                    kvp => kvp.Key,
                    kvp => kvp.Value.GetSummary()
                );
                return summary;
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        public void ResetAllStats()
        {
            try
            {
                // The write lock blocks recorders while every per-type instance is reset and the
                // log is cleared, so no operation lands in one and not the other.
                _lock.EnterWriteLock();
                foreach (var stats in _stats.Values)
                {
                    stats.Reset();
                }
                
                // Clear the operation log as well
                _allOperationsLog.Clear();
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        // Helper method to make SQL queries more readable in reports
        private string FormatCommandText(string? commandText, int maxLength = 60)
        {
            // Null or empty text yields an empty string, which the report treats as having no
            // command.
            if (string.IsNullOrEmpty(commandText))
                return string.Empty;
                
            // Remove excessive whitespace and newlines
            var cleaned = System.Text.RegularExpressions.Regex.Replace(commandText, @"\s+", " ").Trim();
            
            // Truncate if too long
            if (cleaned.Length > maxLength)
                return cleaned.Substring(0, maxLength - 3) + "...";
                
            return cleaned;
        }

        // Detailed statistics report
        public string ExportStatistics(SqlConnectionSettings? connectionSetting = null)
        {
            // Snapshot locked data first to avoid contention
            Dictionary<DbOperationType, string> summaryData;
            Dictionary<DbOperationType, List<(string CommandText, TimeSpan AvgDuration, DateTime LastExecutionTime)>> commandsData;
            List<(DateTime Timestamp, DbOperationType OperationType, TimeSpan Duration, string? CommandText, bool Success, bool UsedCachedValue, int? TotalRecords, string? ErrorMessage)> allOperationsSnapshot;

            try
            {
                // All shared state is copied under the read lock, and the report text is built
                // afterwards without holding it.
                _lock.EnterReadLock();
                
                // Get basic stats
                summaryData = _stats
                    .Where(kvp => kvp.Value.Count > 0)
                    .ToDictionary(
                        kvp => kvp.Key,
                        kvp => kvp.Value.GetSummary()
                    );
                    
                // Get detailed slowest commands
                commandsData = new Dictionary<DbOperationType, List<(string CommandText, TimeSpan AvgDuration, DateTime LastExecutionTime)>>();
                foreach (var stat in _stats.Where(s => s.Value.Count > 0))
                {
                    // Takes up to five slowest non-cached commands per type, averaged over that
                    // type's last 100 details; types with none are left out.
                    var slowestCommands = stat.Value.GetSlowestCommandsWithDetails(5);
                    if (slowestCommands.Count > 0)
                    {
                        commandsData[stat.Key] = slowestCommands;
                    }
                }
                
                // Take a snapshot of slow operations from the log
                allOperationsSnapshot = _allOperationsLog
                    .Where(op => op.Duration > TimeSpan.FromMilliseconds(500)) // Only operations slower than 500ms
                    .OrderByDescending(op => op.Duration) // Sort by duration, descending
                    .Take(10)                             // Take only 10 slowest operations
                    .ToList();
            }
            finally
            {
                _lock.ExitReadLock();
            }

            var sb = new StringBuilder();
            // The header is stamped with local time from DateTime.Now.
            sb.AppendLine($"{DateTime.Now.ToISO8601()}: Database Operation Statistics:");
            sb.AppendLine("==============================");

            // connectionSetting is a nullable value type; when present, its value is printed
            // through its own ToString.
            if (connectionSetting.HasValue)
            {
                sb.AppendLine($"Connection Setting: {connectionSetting.Value}");
            }
            
            foreach (var (opType, summary) in summaryData)
            {
                sb.AppendLine($"{opType}: {summary}");
            }

            // Add slowest commands section with more details
            if (commandsData.Count > 0)
            {
                sb.AppendLine("\nTop 3 Slowest Operations per Type:");
                foreach (var (opType, commands) in commandsData)
                {
                    sb.AppendLine($"{opType}:");
                    int rank = 1;
                    // Ranks start at 1 and follow the descending average order returned by
                    // GetSlowestCommandsWithDetails.
                    foreach (var (commandText, avgDuration, lastExec) in commands)
                    {
                        var shortCommand = FormatCommandText(commandText);
                        sb.AppendLine($"  {rank}. [{lastExec.ToISO8601()}] {avgDuration.TotalSeconds:0.00}s - {shortCommand}");
                        rank++;
                    }
                }
            }

            // Add logging of recent individual operations from our snapshot
            var recentCached = allOperationsSnapshot
                .Where(op => op.UsedCachedValue)
                .ToList();
            
            var recentNonCached = allOperationsSnapshot
                .Where(op => !op.UsedCachedValue)
                .ToList();
            
            if (recentNonCached.Count > 0)
            {
                sb.AppendLine("\nRecent Slow Operations (>500ms):");
                foreach (var op in recentNonCached)
                {
                    var shortCommand = FormatCommandText(op.CommandText);
                    // The command part is left out when formatting yields empty text, and ERROR
                    // with the message is added only for failed operations.
                    sb.AppendLine($"{op.Timestamp.ToISO8601()}: {op.OperationType} - {op.Duration.TotalSeconds:0.00}s" + 
                                 (string.IsNullOrEmpty(shortCommand) ? "" : $" - {shortCommand}") +
                                 (!op.Success ? $" - ERROR: {op.ErrorMessage}" : ""));
                }
            }
            
            if (recentCached.Count > 0)
            {
                sb.AppendLine("\nRecent Slow Cached Operations (>500ms):");
                foreach (var op in recentCached)
                {
                    var shortCommand = FormatCommandText(op.CommandText);
                    sb.AppendLine($"{op.Timestamp.ToISO8601()}: {op.OperationType} - {op.Duration.TotalSeconds:0.00}s" + 
                                 (string.IsNullOrEmpty(shortCommand) ? "" : $" - {shortCommand}") +
                                 (!op.Success ? $" - ERROR: {op.ErrorMessage}" : ""));
                }
            }

            return sb.ToString();
        }
    }
}
