/*
 * Gives process-wide access to DbStatistics: a lazily created default instance plus one instance
 * per SqlConnectionSettings, created on first request. The Initialize overloads create
 * DbStatsManager objects whose System.Threading.Timer periodically hands an exported report to a
 * caller-supplied action. There is one manager for the default instance and one per connection
 * setting. StopReporting disposes every timer and forgets the per-connection managers; the global
 * Initialize calls it first, so it also ends per-connection reporting.
 */
using System.Text;
using tornevo.Core.API.Utils;
using alneria.Connectivity;

namespace tornevo.Core.Connectivity.Logging
{
    public class DbStatsManager
    {
        /// <summary>
        /// ExecutionAndPublication ensures that only one default DbStatistics is built, even when
        /// several threads access it first at once.
        /// </summary>
        private static readonly Lazy<DbStatistics> _lazyInstance = new(() => new DbStatistics(), LazyThreadSafetyMode.ExecutionAndPublication);
        private static readonly Dictionary<SqlConnectionSettings, DbStatistics> _connectionInstances = new();
        private static readonly Dictionary<SqlConnectionSettings, DbStatsManager> _connectionManagers = new();
        
        private Timer? _reportingTimer;
        private readonly TimeSpan _reportingInterval;
        private readonly Action<string>? _reportAction;
        
        private static DbStatsManager? _manager;
        
        private DbStatsManager(TimeSpan reportingInterval, Action<string>? reportAction)
        {
            _reportingInterval = reportingInterval;
            _reportAction = reportAction;
            
            // No timer is created unless the interval is positive and an action is supplied; the
            // first report fires one interval after construction, then once every interval.
            if (reportingInterval > TimeSpan.Zero && reportAction != null)
            {
                _reportingTimer = new Timer(ReportStats, null, _reportingInterval, _reportingInterval);
            }
        }
        
        private void ReportStats(object? state)
        {
            // Always exports the default instance; per-connection managers also receive this text,
            // but their wrapper action discards it.
            _reportAction?.Invoke(Instance.ExportStatistics());
        }
        
        public static DbStatistics Instance => _lazyInstance.Value;
        
        public static DbStatistics GetInstance(SqlConnectionSettings setting)
        {
            // Locking the dictionary itself makes lookup and insert one step, so two threads
            // asking for the same setting share one instance.
            lock (_connectionInstances)
            {
                if (!_connectionInstances.TryGetValue(setting, out var instance))
                {
                    instance = new DbStatistics();
                    _connectionInstances[setting] = instance;
                }
                
                return instance;
            }
        }
        
        public static void Initialize(TimeSpan reportingInterval, Action<string>? reportAction)
        {
            StopReporting();
            
            _manager = new DbStatsManager(reportingInterval, reportAction);
        }
        
        public static void Initialize(SqlConnectionSettings setting, TimeSpan reportingInterval, Action<string>? reportAction)
        {
            lock (_connectionManagers)
            {
                // Stop existing manager for this connection if it exists
                if (_connectionManagers.TryGetValue(setting, out var existingManager))
                {
                    // Disposing the old timer before replacing the entry leaves only one timer
                    // reporting per setting.
                    existingManager._reportingTimer?.Dispose();
                }
                
                // Create new manager with connection-specific report action
                var manager = new DbStatsManager(
                    reportingInterval, 
                    report => reportAction?.Invoke(GetInstance(setting).ExportStatistics(setting))
                );
                
                // The wrapper passed above is never null, so a timer starts whenever the interval
                // is positive even if reportAction is null; each tick exports this setting's
                // instance with the setting in its header.
                _connectionManagers[setting] = manager;
            }
        }
        
        public static void StopReporting()
        {
            // Disposes the default manager's timer but keeps the _manager reference, while
            // per-connection managers are disposed and removed.
            _manager?._reportingTimer?.Dispose();
            
            lock (_connectionManagers)
            {
                foreach (var manager in _connectionManagers.Values)
                {
                    manager._reportingTimer?.Dispose();
                }
                
                _connectionManagers.Clear();
            }
        }
        
        // Method to export stats for all connections
        public static string ExportAllStatistics()
        {
            var sb = new StringBuilder();
            sb.AppendLine($"{DateTime.Now.ToISO8601()}: DATABASE STATISTICS OVERVIEW");
            sb.AppendLine("==================================================");
            
            // Default connection stats
            sb.AppendLine("\n== DEFAULT CONNECTION ==");
            // Exports the default instance without a setting first, then each per-connection
            // instance while holding the dictionary lock.
            sb.AppendLine(Instance.ExportStatistics());
            
            // Per-connection stats
            lock (_connectionInstances)
            {
                foreach (var (setting, stats) in _connectionInstances)
                {
                    sb.AppendLine($"\n== {setting} CONNECTION ==");
                    sb.AppendLine(stats.ExportStatistics(setting));
                }
            }
            
            return sb.ToString();
        }
    }
}
