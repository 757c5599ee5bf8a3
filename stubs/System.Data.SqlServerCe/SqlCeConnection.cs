// Stand-in for System.Data.SqlServerCe (SQL Server Compact 4.0): the connection to the local
// single-file database. The file is an SQLite database (System.Data.SQLite does the work); the
// database password is kept as a stamp in the file header (PRAGMA user_version), so a wrong
// password is refused as SQL Server Compact refuses it (error 25028). The file is not encrypted.
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        string connectionString = "";
        SQLiteConnection inner;
        internal SqlCeTransaction CurrentTransaction;
        long informationSchemaVersion = -1;

        public SqlCeConnection() { }

        public SqlCeConnection(string connectionString)
        {
            this.connectionString = connectionString ?? "";
        }

        public override string ConnectionString
        {
            get => connectionString;
            set
            {
                if (State != ConnectionState.Closed) throw new InvalidOperationException("The connection string can't be changed while the connection is open.");
                connectionString = value ?? "";
            }
        }

        public override string Database => DataSource;
        public override string DataSource => FilePath(connectionString);
        /// <summary>
        /// SQL Server Compact gives its own engine build here; this stub reports 4.0 followed by
        /// the SQLite version, taken from the open connection or else from the loaded library.
        /// </summary>
        public override string ServerVersion => "4.0 (SQLite " + (inner?.ServerVersion ?? SQLiteConnection.SQLiteVersion) + ")";
        public override ConnectionState State => inner?.State ?? ConnectionState.Closed;
        public override int ConnectionTimeout => 0;

        internal SQLiteConnection Inner => inner;

        public override void Open()
        {
            if (State == ConnectionState.Open) throw new InvalidOperationException("The connection is already open.");
            var path = FilePath(connectionString);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                throw new SqlCeException($"The database file cannot be found. Check the path to the database. [ Data Source = {path} ]", SqlCeException.FileNotFound);
            var c = OpenFile(path);
            try
            {
                var pw = new SqlCeConnectionStringBuilder(connectionString).Password;
                if (ReadStamp(c) != PasswordStamp(pw))
                    throw new SqlCeException("The specified password does not match the database password. [ Data Source = " + path + " ]", SqlCeException.WrongPassword);
                // SQL Server Compact has its INFORMATION_SCHEMA views built in; here they live in
                // a separately attached database that RefreshInformationSchema fills, and the
                // reset of the recorded version below makes the first refresh after each Open fill
                // it.
                using (var cmd = new SQLiteCommand(SqlCeInformationSchema.AttachSql, c)) cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                c.Dispose();
                throw SqlCeException.From(ex);
            }
            inner = c;
            informationSchemaVersion = -1;
        }

        public override void Close()
        {
            CurrentTransaction = null;
            inner?.Dispose();
            inner = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string databaseName) => throw new NotSupportedException("SQL Server Compact has one database per file.");

        public new SqlCeTransaction BeginTransaction() => (SqlCeTransaction)BeginDbTransaction(IsolationLevel.ReadCommitted);
        public new SqlCeTransaction BeginTransaction(IsolationLevel isolationLevel) => (SqlCeTransaction)BeginDbTransaction(isolationLevel);

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (State != ConnectionState.Open) throw new InvalidOperationException("The connection is not open.");
            // SQLite runs Serializable (an immediate lock) or ReadCommitted (a deferred one).
            var level = isolationLevel == IsolationLevel.Serializable || isolationLevel == IsolationLevel.RepeatableRead ? IsolationLevel.Serializable : IsolationLevel.ReadCommitted;
            // The transaction reports the level asked for, with Unspecified reported as
            // ReadCommitted. Underneath there are only two lock kinds, so RepeatableRead takes
            // Serializable's lock, while SQL Server Compact treats RepeatableRead as a level of
            // its own.
            try { CurrentTransaction = new SqlCeTransaction(this, inner.BeginTransaction(level), isolationLevel == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : isolationLevel); }
            catch (Exception ex) { throw SqlCeException.From(ex); }
            return CurrentTransaction;
        }

        public new SqlCeCommand CreateCommand() => new SqlCeCommand { Connection = this };
        protected override DbCommand CreateDbCommand() => CreateCommand();

        /// <summary>Fills the INFORMATION_SCHEMA views again when the schema changed since the last fill.</summary>
        internal void RefreshInformationSchema()
        {
            long version;
            using (var cmd = new SQLiteCommand("PRAGMA main.schema_version", inner)) version = Convert.ToInt64(cmd.ExecuteScalar());
            // The views are a copy here, not live as in SQL Server Compact. They are filled again
            // only when main's schema_version differs from the one recorded at the last fill.
            if (version == informationSchemaVersion) return;
            SqlCeInformationSchema.Fill(inner);
            informationSchemaVersion = version;
        }

        #region File, password stamp
        /// <summary>The file a SQL Server Compact connection string names: |DataDirectory| resolved, quotes and backslashes as the OS needs.</summary>
        internal static string FilePath(string connectionString)
        {
            var b = new SqlCeConnectionStringBuilder(connectionString ?? "");
            // An SQLite connection string of the core (URI=file:path) names its file this way.
            var ds = (b.DataSource ?? (b.TryGetValue("URI", out var uri) ? Regex.Replace(uri.ToString(), "^file:(//)?", "") : null))?.Trim().Trim('\'', '"');
            if (string.IsNullOrEmpty(ds)) return ds;
            if (ds.StartsWith("|DataDirectory|", StringComparison.OrdinalIgnoreCase))
            {
                var dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
                ds = Path.Combine(dir, ds.Substring("|DataDirectory|".Length).TrimStart('\\', '/'));
            }
            if (Path.DirectorySeparatorChar == '/') ds = ds.Replace('\\', '/');
            return ds;
        }

        internal static SQLiteConnection OpenFile(string path)
        {
            var b = new SQLiteConnectionStringBuilder { DataSource = path, ForeignKeys = true, Pooling = false };
            var c = new SQLiteConnection(b.ConnectionString);
            try { c.Open(); }
            catch (Exception ex) { c.Dispose(); throw SqlCeException.From(ex); }
            return c;
        }

        internal static int ReadStamp(SQLiteConnection c)
        {
            using (var cmd = new SQLiteCommand("PRAGMA main.user_version", c)) return Convert.ToInt32(cmd.ExecuteScalar());
        }

        internal static void WriteStamp(SQLiteConnection c, string password)
        {
            using (var cmd = new SQLiteCommand("PRAGMA main.user_version = " + PasswordStamp(password), c)) cmd.ExecuteNonQuery();
        }

        /// <summary>0 for no password, else a non-zero 31-bit FNV-1a hash of the password.</summary>
        internal static int PasswordStamp(string password)
        {
            if (string.IsNullOrEmpty(password)) return 0;
            uint h = 2166136261;
            foreach (char ch in password) { h ^= ch; h *= 16777619; }
            int s = (int)(h & 0x7fffffff);
            return s == 0 ? 1 : s;
        }
        #endregion
    }

    public sealed class SqlCeTransaction : DbTransaction
    {
        readonly SqlCeConnection connection;
        readonly IsolationLevel isolationLevel;
        internal SQLiteTransaction Inner { get; private set; }

        internal SqlCeTransaction(SqlCeConnection connection, SQLiteTransaction inner, IsolationLevel isolationLevel)
        {
            this.connection = connection;
            this.isolationLevel = isolationLevel;
            Inner = inner;
        }

        public new SqlCeConnection Connection => Inner == null ? null : connection;
        protected override DbConnection DbConnection => Connection;
        public override IsolationLevel IsolationLevel => isolationLevel;

        public override void Commit()
        {
            if (Inner == null) throw new InvalidOperationException("The transaction has already been committed or rolled back.");
            try { Inner.Commit(); } catch (Exception ex) { throw SqlCeException.From(ex); }
            End();
        }

        public override void Rollback()
        {
            if (Inner == null) throw new InvalidOperationException("The transaction has already been committed or rolled back.");
            try { Inner.Rollback(); } catch (Exception ex) { throw SqlCeException.From(ex); }
            End();
        }

        void End()
        {
            Inner.Dispose();
            Inner = null;
            if (connection.CurrentTransaction == this) connection.CurrentTransaction = null;
        }

        protected override void Dispose(bool disposing)
        {
            // An open transaction that is disposed is rolled back.
            if (disposing && Inner != null) { try { Inner.Rollback(); } catch { } End(); }
            base.Dispose(disposing);
        }
    }
}
