/*
 * SQL Server Compact provider on top of MSSqlServerDb that creates SqlCe connections, commands,
 * parameters and data adapters. Each thread caches its open connections in a ThreadLocal
 * dictionary keyed by processed connection string. A shared dictionary records which managed
 * thread created each connection, and reuse and command creation outside the current transaction
 * are checked against it. String parameter values have Db.CharactersToRemove stripped first.
 * Cleanup runs on process exit or domain unload and sets a flag that makes later DbConnection
 * calls throw.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Threading;
using tornevo.Core;
using alneria.Connectivity;
using static alneria.Connectivity.Db;
using Microsoft.SqlServerCe.Management.Scripting.Common;

namespace tornevo.Core.Sql
{
    public class MSSqlCeDb : MSSqlServerDb
    {
        // Thread-local connection management
        private static readonly ThreadLocal<ConcurrentDictionary<string, SqlCeConnection>> _threadLocalConnections;
        /// <summary>
        /// Keys are the connection objects themselves; an entry is removed in SafeDisposeConnection
        /// and all entries are cleared in CleanupAllConnections.
        /// </summary>
        private static readonly ConcurrentDictionary<SqlCeConnection, int> _connectionThreadIds;
        /// <summary>
        /// Taken only by CleanupAllConnections; the connection paths rely on ThreadLocal and the
        /// concurrent dictionaries instead.
        /// </summary>
        private static readonly object _globalLock = new object();
        /// <summary>
        /// Volatile so a flag set by cleanup on one thread is seen by DbConnection on others;
        /// nothing in this class resets it.
        /// </summary>
        private static volatile bool _isShuttingDown = false;

        /// <summary>
        /// The ThreadLocal factory gives each thread its own empty dictionary the first time that
        /// thread reads Value. Both exit events lead to the same cleanup.
        /// </summary>
        static MSSqlCeDb()
        {
            _threadLocalConnections = new ThreadLocal<ConcurrentDictionary<string, SqlCeConnection>>(
                () => new ConcurrentDictionary<string, SqlCeConnection>());
            _connectionThreadIds = new ConcurrentDictionary<SqlCeConnection, int>();

            // Register cleanup on application exit
            AppDomain.CurrentDomain.ProcessExit += OnApplicationExit;
            AppDomain.CurrentDomain.DomainUnload += OnApplicationExit;
        }

        /// <summary>
        /// Resolves the name against the SQL CE DataType enum through GetDbType.
        /// </summary>
        public override object GetDefaultDbType(string dataType) => GetDbType<DataType>(dataType);

        public override TDbType GetDbType<TDbType>(string dataType)
        {
            var dbType = base.GetDbTypeInner<TDbType, DataType>(dataType);

            return dbType;
        }

        /// <summary>
        /// A SQL CE type is the SqlDbType of the same name; Numeric is Decimal and RowVersion is Timestamp.
        /// </summary>
        public override SqlDbType ConvertToSqlDbType<TDbType>(TDbType sqlCeDataType) => sqlCeDataType is DataType t
            ? (t == DataType.Numeric ? SqlDbType.Decimal : t == DataType.RowVersion ? SqlDbType.Timestamp : (SqlDbType)Enum.Parse(typeof(SqlDbType), t.ToString()))
            : base.ConvertToSqlDbType(sqlCeDataType);

        // Connection management with thread isolation
        public override DbConnection DbConnection(string connectionString, bool forcenew = false, SqlConnectionSettings? reliability = null)
        {
            // Check transaction connection first, but validate it
            if (!forcenew && ConnBase.CurrentTransaction != null && ConnBase.CurrentTransaction.Connection != null)
            {
                // Reusing the transaction's connection happens before connection-string processing
                // and the shutdown check, so inside a transaction neither applies unless forcenew
                // is set. A SqlCeConnection is accepted without the thread check because of the
                // short-circuiting or.
                var transactionConnection = ConnBase.CurrentTransaction.Connection;
                
                // Validate this is actually a connection we can use safely
                bool isSafeToUse = transactionConnection is SqlCeConnection || ValidateThreadAffinity(transactionConnection);
                if (isSafeToUse)
                {
                    LogConnection("Using existing transaction connection", connectionString);
                    return transactionConnection;
                }
                else
                {
                    LogConnection("\u26A0\uFE0F  Transaction connection from different thread - creating new", connectionString);
                }
            }

            // The processed string is also the cache key, so two raw strings that process to the
            // same value share one thread-local connection.
            connectionString = ProcessConnectionString(connectionString);
            if (string.IsNullOrEmpty(connectionString))
                throw new ArgumentException("Connection string cannot be null or empty");

            // Check if we're in shutdown mode
            if (_isShuttingDown)
                throw new InvalidOperationException("Application is shutting down");

            // Reached only outside a transaction, when the transaction connection was rejected, or
            // when forcenew is set.
            return GetThreadSafeConnection(connectionString, forcenew);
        }

        // Override base class DbConnection and DbCommand methods for thread-safety
        public override DbConnection DbConnection(bool forcenew = false, SqlConnectionSettings? reliability = null)
        {
            string conn = GetDefaultConnectionString();
            return DbConnection(conn, forcenew, reliability);
        }

        /// <summary>
        /// With forcenew, returns an opened, thread-tracked connection that is not cached, so the
        /// thread's cached connection stays in place. Otherwise a cached connection is returned if
        /// it passes IsConnectionSafeToUse; if not, it is evicted and disposed, and a fresh one is
        /// opened and cached. For example, thread 7 asking twice for the same string gets the same
        /// object both times.
        /// </summary>
        private SqlCeConnection GetThreadSafeConnection(string connectionString, bool forcenew)
        {
            int currentThreadId = Thread.CurrentThread.ManagedThreadId;
            
            if (forcenew)
            {
                var conn = CreateAndRegisterConnection(connectionString, currentThreadId);
                LogConnection($"Created forced new connection on thread {currentThreadId}", connectionString);
                return conn;
            }

            try
            {
                // Reading Value creates this thread's dictionary on first use.
                var threadConnections = _threadLocalConnections.Value;
                
                if (threadConnections.TryGetValue(connectionString, out var existingConn))
                {
                    // CRITICAL: Validate the connection is safe to use
                    if (ValidateThreadAffinity(existingConn) && 
                        IsConnectionSafeToUse(existingConn))
                    {
                        LogConnection($"Reusing thread-local connection on thread {currentThreadId}", connectionString);
                        return existingConn;
                    }
                    else
                    {
                        // Remove unsafe connection
                        threadConnections.TryRemove(connectionString, out _);
                        SafeDisposeConnection(existingConn);
                        LogConnection($"Removed unsafe connection on thread {currentThreadId}", connectionString);
                    }
                }

                // Create new connection for this thread
                var newConn = CreateAndRegisterConnection(connectionString, currentThreadId);
                // The indexer overwrites any entry, so the cache keeps one connection per string
                // per thread.
                threadConnections[connectionString] = newConn;
                
                LogConnection($"Created new thread-local connection on thread {currentThreadId}", connectionString);
                return newConn;
            }
            catch (Exception ex)
            {
                // Any failure, including an exception from Open, ends here. The returned
                // connection is not opened, not tracked and not cached.
                LogConnection($"Error in GetThreadSafeConnection on thread {currentThreadId}: {ex.Message}", connectionString);
                
                // Fallback: try to create a simple connection
                return new SqlCeConnection(connectionString);
            }
        }

        /// <summary>
        /// The creating thread is recorded before Open, and exceptions from Open propagate to the
        /// caller.
        /// </summary>
        private SqlCeConnection CreateAndRegisterConnection(string connectionString, int threadId)
        {
            var conn = new SqlCeConnection(connectionString);
            _connectionThreadIds[conn] = threadId;
            conn.Open();
            return conn;
        }

        /// <summary>
        /// Returns false only for a tracked SqlCeConnection used from a thread other than the one
        /// that created it. Other connection types and untracked connections pass, so connections
        /// created through the catch fallback or CreatePhysicalConnection always pass.
        /// </summary>
        private bool ValidateThreadAffinity(DbConnection connection)
        {
            if (!(connection is SqlCeConnection sqlConn))
                return true; // Non-SQL connections don't have threading restrictions

            if (!_connectionThreadIds.TryGetValue(sqlConn, out int createdOnThreadId))
                return true; // No thread tracking, assume safe

            int currentThreadId = Thread.CurrentThread.ManagedThreadId;
            bool isSameThread = (createdOnThreadId == currentThreadId);

            if (!isSameThread)
            {
                LogConnection($"\u26A0\uFE0F  Thread affinity violation! Connection created on thread {createdOnThreadId}, accessed from thread {currentThreadId}", "");
            }

            return isSameThread;
        }

        /// <summary>
        /// Only a Broken state is rejected, so a Closed cached connection is still handed back as
        /// is. An exception while reading the state or connection string counts as unsafe.
        /// </summary>
        private bool IsConnectionSafeToUse(SqlCeConnection connection)
        {
            if (connection == null)
                return false;

            try
            {
                // Check if connection is in a broken state
                if (connection.State == ConnectionState.Broken)
                    return false;

                // Check thread affinity
                if (!ValidateThreadAffinity(connection))
                    return false;

                // Validate connection string integrity
                if (string.IsNullOrEmpty(connection.ConnectionString))
                    return false;

                return true;
            }
            catch
            {
                // If we can't even check the connection state, it's not safe
                return false;
            }
        }

        /// <summary>
        /// The tracking entry is removed before Close, so it is gone even if Close throws. Dispose
        /// sits in its own try so it still runs after a failed Close.
        /// </summary>
        private void SafeDisposeConnection(SqlCeConnection connection)
        {
            if (connection == null)
                return;

            try
            {
                // Remove from thread tracking
                _connectionThreadIds.TryRemove(connection, out _);

                // Close if open
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
            catch
            {
                // Connection might be in invalid state, ignore
            }

            try
            {
                connection.Dispose();
            }
            catch
            {
                // Ignore disposal errors
            }
        }

        protected override DbConnection CreatePhysicalConnection(string connectionString)
        {
            return new SqlCeConnection(connectionString);
        }

        protected override ConnectionStrategy GetConnectionStrategy(string connectionString)
        {
            return ConnectionStrategy.NoStrategy;
        }

        /// <summary>
        /// The connectionString argument is ignored; messages look like "SQL CE [T5]: Reusing
        /// thread-local connection on thread 5".
        /// </summary>
        protected override void LogConnection(string message, string connectionString)
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            ConnBase.LogForConnection($"SQL CE [T{threadId}]: {message}");
        }

        /// <summary>
        /// The object hash code serves as the id, so two connections can share an id; non-SqlCe
        /// connections get 0.
        /// </summary>
        protected override long GetConnectionId(DbConnection conn)
        {
            if (conn is SqlCeConnection sqlConn)
            {
                return sqlConn.GetHashCode();
            }
            return 0;
        }

        // Enhanced cleanup methods
        public static void CleanupAllConnections()
        {
            // The shutdown flag is set first so new DbConnection calls fail while cleanup runs.
            // Tracking is cleared for all threads, but only the calling thread's cached
            // connections are closed and disposed, because Value is per thread. The ThreadLocal is
            // then disposed, and any exception is swallowed.
            lock (_globalLock)
            {
                _isShuttingDown = true;
                
                try
                {
                    _connectionThreadIds.Clear();
                    
                    // IsValueCreated refers to the calling thread only; on a thread that never
                    // cached anything, no connections are closed.
                    if (_threadLocalConnections.IsValueCreated)
                    {
                        var connections = _threadLocalConnections.Value;
                        foreach (var kvp in connections)
                        {
                            try
                            {
                                if (kvp.Value?.State == ConnectionState.Open)
                                {
                                    kvp.Value.Close();
                                }
                                kvp.Value?.Dispose();
                            }
                            catch
                            {
                                // Ignore cleanup errors
                            }
                        }
                        connections.Clear();
                    }
                    
                    _threadLocalConnections.Dispose();
                }
                catch
                {
                    // Ignore cleanup errors
                }
            }
        }

        private static void OnApplicationExit(object sender, EventArgs e)
        {
            CleanupAllConnections();
        }

        // Diagnostic method to help debug threading issues
        public static string GetDiagnosticInfo()
        {
            try
            {
                // Example result: "Thread 5: 2 local connections, 3 total tracked". Any exception,
                // such as one from a ThreadLocal that cleanup has already disposed, returns the
                // fallback text instead.
                int currentThreadId = Thread.CurrentThread.ManagedThreadId;
                int totalTrackedConnections = _connectionThreadIds.Count;
                int threadLocalCount = 0;

                if (_threadLocalConnections.IsValueCreated)
                {
                    threadLocalCount = _threadLocalConnections.Value.Count;
                }

                return $"Thread {currentThreadId}: {threadLocalCount} local connections, {totalTrackedConnections} total tracked";
            }
            catch
            {
                return "Diagnostic info unavailable";
            }
        }

        // Enhanced DbCommand creation with better thread coordination
        public override DbCommand DbCommand(string sql, DbConnection connection)
        {
            // A transaction connection is recognised by reference equality with the current
            // transaction's connection and skips the thread check.
            bool isTransaction = ConnBase.CurrentTransaction?.Connection != null && 
                               connection == ConnBase.CurrentTransaction.Connection;
            
            // Validate thread affinity of SQL CE connections outside a transaction
            if (connection is SqlCeConnection sqlConn && !isTransaction)
            {
                if (!ValidateThreadAffinity(sqlConn))
                {
                    throw new InvalidOperationException(
                        "Attempted to create command with connection from different thread. " +
                        "SQL CE connections are not thread-safe.");
                }
            }

            // The cast throws InvalidCastException for a non-null connection that is not a
            // SqlCeConnection; a null connection passes through as null.
            return new SqlCeCommand(sql, (SqlCeConnection)connection);
        }

        public override DbCommand DbCommand()
        {
            return new SqlCeCommand();
        }

        /// <summary>
        /// Only string values change, and any other object is returned untouched. Each listed entry
        /// found in the value is removed and logged. The original object comes back when nothing
        /// matched, so for a listed "-" the value "a-b" becomes "ab".
        /// </summary>
        private object RemoveCharacters(object value)
        {
            bool removedany = false;
            string valuestr = value as string;
            if (valuestr != null)
            {
                foreach (string charToRemove in Db.CharactersToRemove)
                    if (valuestr.Contains(charToRemove))
                    {
                        removedany = true;
                        // The logged value already lacks any entries removed earlier in the loop.
                        Log.WriteLine($"Special character '{charToRemove}' removed from value {valuestr}.", true);
                        valuestr = valuestr.Replace(charToRemove, "");
                    }
                if(removedany) return valuestr;
            }
            return value;
        }

        public override DbParameter DbParameter(string parameterName, SqlDbType dbType, int size, ParameterDirection direction,
            bool isNullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            // Every overload that takes a value strips characters before building the
            // SqlCeParameter; the parameterless overload has nothing to strip.
            value = RemoveCharacters(value);
            return new SqlCeParameter(parameterName, dbType, size, direction, isNullable, precision, scale, sourceColumn,
                sourceVersion, value);
        }

        public override DbParameter DbParameter(string parameterName, object value)
        {
            value = RemoveCharacters(value);
            return new SqlCeParameter(parameterName, value);
        }

        public override DbParameter DbParameter(string parameterName, object value, SqlDbType sqlDbType)
        {
            value = RemoveCharacters(value);
            return new SqlCeParameter(parameterName, value) { SqlDbType = sqlDbType };
        }

        public override T DbParameter<T>(string parameterName, object value, SqlDbType sqlDbType)
        {
            value = RemoveCharacters(value);
            // The as cast returns null when T is not assignable from SqlCeParameter.
            return new SqlCeParameter(parameterName, value) { SqlDbType = sqlDbType } as T;
        }

        public override DbParameter DbParameter()
        {
            return new SqlCeParameter();
        }

        public override DbDataAdapter DbDataAdapter()
        {
            return new SqlCeDataAdapter();
        }

        public override DbDataAdapter DbDataAdapter(DbCommand command)
        {
            // Throws InvalidCastException when the command is not a SqlCeCommand.
            return new SqlCeDataAdapter((SqlCeCommand)command);
        }
    }
}
