/*
 * Manages one database connection opened at construction, plus a transaction and named locks taken
 * on it. Callers construct a context, start or join a transaction with BeginTransaction or
 * BeginTransactionWithLock, optionally take more locks with AcquireNamedLock, then finish through
 * Commit, Complete or Rollback and finally Dispose. A context that finds an open
 * ConnBase.CurrentTransaction joins it instead of starting one; it then neither commits it nor
 * disposes its own connection. The owning context registers itself in the static
 * ConnBase.ConnContext, which Dispose and ResetStatic clear. Lock names are kept in a list so
 * Commit and Dispose can release them first.
 */
namespace tornevo.Core.Sql
{
    using tornevo.Core.API;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading;
    using alneria.Connectivity;

    public class ConnContext : IDisposable
    {
        private DbConnection Connection { get; set; }
        public DbTransaction Transaction { get; set; }

        private int ConnectionId { get; set; }
        private List<string> _acquiredLocks = new List<string>();
        /// <summary>
        /// Set when BeginTransactionWithLock joined ConnBase.CurrentTransaction: Commit then skips,
        /// a failed lock does not roll back, and Dispose keeps the connection and
        /// ConnBase.ConnContext as they are.
        /// </summary>
        private bool TransactionWasAlreadyOpen = false;

        public long CurrentVersion { get; set; }

        public KeyValuePair<string, long>[] FK_ChangeVersion { get; set; }

        /// <summary>
        /// Read from Configuration.conn on every access, so connections, locks and scripts all go
        /// through whichever ConnBase is configured at that moment.
        /// </summary>
        public ConnBase conn => Configuration.conn;

        public string ConnectionString { get; }

        public ConnContext(long currentversion = 0, string cstring = null)
        {
            // With no connection string given, the configured ConnBase supplies its default
            // through GetCS; the chosen string is kept in ConnectionString.
            if (cstring == null) cstring = this.conn.GetCS();

            this.ConnectionString = cstring;

            this.Connection = this.conn.Db.DbConnection(cstring);

            if (this.Connection.State != ConnectionState.Open)
                this.Connection.Open();

            this.CurrentVersion = currentversion;

            SetConnectionDetails(conn);
        }

        private void SetConnectionDetails(ConnBase conn)
        {
            // The MySqlConnector server thread id tags this context's log lines so entries from
            // different connections can be told apart; other providers log with id 0.
            if (Connection is MySqlConnector.MySqlConnection mySqlConnection) this.ConnectionId = mySqlConnection.ServerThread;
            else this.ConnectionId = 0;
        }

        /// <summary>Generic starter for transaction only.</summary>
        public void BeginTransaction()
        {
            BeginTransactionWithLock(null);
        }

        public bool BeginTransactionWithLock(string[] lockNameParts, int timeoutSeconds = 60)
        {
            // Joins the ambient transaction only when both it and its Connection are set; this
            // context's own Connection is still the one later passed to AcquireLock together with
            // that transaction.
            if (ConnBase.CurrentTransaction != null && ConnBase.CurrentTransaction.Connection != null)
            {
                this.TransactionWasAlreadyOpen = true;
                this.Transaction = ConnBase.CurrentTransaction;
                LogForConnection("Transaction already open");
            }
            else
            {
                this.Transaction = Connection.BeginTransaction();
                LogForConnection("Begin Transaction");
                // Only a context that started its own transaction registers itself as the static
                // ConnBase.ConnContext.
                ConnBase.ConnContext = this;
            }

            // If no lock is needed, return
            if (lockNameParts == null || lockNameParts.Length == 0)
            {
                // Without lock parts the transaction is just started or joined and the call
                // succeeds.
                return true;
            }

            // Acquire the lock
            string lockName = string.Join("_", new[] { "sequence_lock" }.Concat(lockNameParts));

            try
            {
                LogForConnection("Acquire lock (request)", lockName);
                this.conn.AcquireLock(this.Connection, this.Transaction, lockName, timeoutSeconds);
                LogForConnection("Acquire lock (got) is", lockName);

                _acquiredLocks.Add(lockName);

                return true;
            }
            catch (Exception exc)
            {
                LogForConnection("Failed to acquire lock", lockName);

                // Undoes only a transaction this call started: it is rolled back, disposed and
                // cleared from this context and ConnBase.ConnContext; a joined transaction is left
                // as it is, and the exception is rethrown either way.
                if (TransactionWasAlreadyOpen == false && this.Transaction != null)
                {
                    this.Transaction.Rollback();
                    LogForConnection("Transaction rolled back (lock failure)", lockName);

                    this.Transaction.Dispose();
                    LogForConnection("Transaction disposed (lock failure)", lockName);

                    this.Transaction = null;
                    ConnBase.ConnContext = null;
                }
                Log.Exc(exc);

                // Re-throw so the caller knows we failed to lock
                throw;
            }
        }

        /// <summary>
        /// Acquires a named lock from the database to ensure exclusive access
        /// </summary>
        /// <param name="lockNameParts">Array of strings that will be joined to form the lock name</param>
        /// <param name="timeoutSeconds">Timeout in seconds for acquiring the lock</param>
        /// <returns>True when the lock was acquired</returns>
        public bool AcquireNamedLock(string[] lockNameParts, int timeoutSeconds = 60)
        {
            // Unlike BeginTransactionWithLock this starts no transaction, so a Begin method must
            // run first; a null lockNameParts makes Concat throw ArgumentNullException.
            if (this.Transaction == null)
                throw new InvalidOperationException("Cannot acquire a lock without an active transaction");

            string lockName = string.Join("_", new[] { "sequence_lock" }.Concat(lockNameParts));

            try
            {
                this.conn.AcquireLock(this.Connection, this.Transaction, lockName, timeoutSeconds);
                LogForConnection("Acquire lock", lockName);
                // Track locks that need to be released
                _acquiredLocks.Add(lockName);
                return true;
            }
            catch (Exception ex)
            {
                Log.WriteLine($"Failed to acquire lock {lockName}: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Releases a previously acquired named lock
        /// </summary>
        /// <param name="lockNameParts">Array of strings that were joined to form the lock name</param>
        /// <returns>True when the lock was released</returns>
        public bool ReleaseNamedLock(string[] lockNameParts)
        {
            string lockName = string.Join("_", new[] { "sequence_lock" }.Concat(lockNameParts));

            try
            {
                this.conn.ReleaseLock(this.Connection, this.Transaction, lockName);
                LogForConnection("Release lock", lockName);
                // List.Remove drops only the first matching entry, so a name acquired twice stays
                // tracked once and is released again by Commit or Dispose.
                _acquiredLocks.Remove(lockName);
                return true;
            }
            catch (Exception ex)
            {
                Log.WriteLine($"Failed to release lock {lockName}: {ex.Message}");
                throw;
            }
        }

        public static void ResetStatic()
        {
            if (ConnBase.ConnContext != null)
            {
                if (ConnBase.ConnContext.Transaction != null)
                {
                    // Disposes the registered transaction without calling Rollback and clears the
                    // static context; the log line is written even when no context was registered.
                    ConnBase.ConnContext.Transaction.Dispose();
                    ConnBase.ConnContext.Transaction = null;
                }

                ConnBase.ConnContext = null;
            }

            ConnBase.LogForConnection("Transaction Rolled Back (ResetStatic)");
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Release any held locks before disposing transaction
                if (_acquiredLocks.Count > 0 && this.Transaction != null)
                {
                    foreach (var lockName in _acquiredLocks.ToList())
                    {
                        try
                        {
                            this.conn.ReleaseLock(this.Connection, this.Transaction, lockName);
                            LogForConnection("Release lock (Dispose)", lockName);
                        }
                        catch (Exception ex)
                        {
                            // Just log but continue - we're in cleanup
                            Log.WriteLine($"Error releasing lock {lockName}: {ex.Message}");
                        }
                    }
                    _acquiredLocks.Clear();
                }

                // The connection is disposed and the static registration cleared unless this
                // context joined another transaction, including when no transaction was ever
                // begun.
                if (this.TransactionWasAlreadyOpen == false)
                {
                    if (this.Connection != null)
                    {
                        this.Connection.Dispose();
                        this.Connection = null;
                    }

                    if (ConnBase.ConnContext != null)
                        ConnBase.ConnContext = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public DbAudit DBAudit { get; set; }

        public void Commit()
        {
            // Only the owner of the transaction commits; a joined context returns without
            // releasing its locks or committing.
            if (this.Transaction != null && this.TransactionWasAlreadyOpen == false)
            {
                foreach (var lockName in _acquiredLocks.ToList())
                {
                    try
                    {
                        this.conn.ReleaseLock(this.Connection, this.Transaction, lockName);
                        LogForConnection("Release Lock", lockName);
                    }
                    catch (Exception ex)
                    {

                        Log.WriteLine($"Error releasing lock {lockName}: {ex.Message}");
                        // A failed release rethrows before Transaction.Commit, so the transaction
                        // stays open and every name stays in the list for Dispose.
                        throw;
                    }
                }

                this.Transaction.Commit();
                LogForConnection("Commit Transaction");
                _acquiredLocks.Clear();
            }
        }

        private void LogForConnection(string text, string lockname = null)
        {
            ConnBase.LogForConnection(text, lockname, this.ConnectionId);
        }

        public void Complete(bool? commit, bool? enableForeignKeysChecks = null, string cs = null)
        {
            if (enableForeignKeysChecks != null && conn is alneria.Connectivity.MySql.ConnMySqlServer mysql)
            {
                // Runs only when a foreign-key setting is passed and the configured connection is
                // the MySQL one, and always before the commit or rollback below.
                conn.ExecuteScript(mysql.SetForeignKeysChecks(enableForeignKeysChecks.Value), cs, false);
            }

            // A null commit leaves the transaction as it is; false rolls back any transaction,
            // joined or owned, while true goes through Commit, which commits only an owned one.
            if (commit != null)
            {
                if (commit.Value)
                    Commit();
                else if (this.Transaction != null)
                    this.Transaction.Rollback();
            }
        }

        public void Rollback()
        {
            // Passes false for the foreign-key setting too, so on the MySQL connection the
            // foreign-key script runs with false before the rollback.
            Complete(false, false, null);
        }
    }

}
