// Stand-in for System.Data.SqlServerCe (SQL Server Compact 4.0): the engine's file operations
// (create, verify, repair, compact, shrink, upgrade), done on the SQLite file underneath.
using System.Data.SQLite;
using System.IO;

namespace System.Data.SqlServerCe
{
    public enum RepairOption
    {
        RecoverAllPossibleRows = 1,
    }

    public enum VerifyOption
    {
        Default = 0,
    }

    public sealed class SqlCeEngine : IDisposable
    {
        public SqlCeEngine() { }
        public SqlCeEngine(string connectionString) { LocalConnectionString = connectionString; }

        public string LocalConnectionString { get; set; }

        string Path_ => SqlCeConnection.FilePath(LocalConnectionString);
        string Password => new SqlCeConnectionStringBuilder(LocalConnectionString ?? "").Password;

        /// <summary>Creates the database file named by LocalConnectionString, with its password.</summary>
        public void CreateDatabase()
        {
            var path = Path_;
            if (string.IsNullOrEmpty(path)) throw new SqlCeException("The connection string names no database file.");
            if (File.Exists(path)) throw new SqlCeException($"The database file already exists. [ Data Source = {path} ]", SqlCeException.FileExists);
            using (var c = SqlCeConnection.OpenFile(path))
                SqlCeConnection.WriteStamp(c, Password);
        }

        /// <summary>Runs SQLite's integrity check over the whole file.</summary>
        public bool Verify() => Verify(VerifyOption.Default);

        public bool Verify(VerifyOption option)
        {
            using (var c = OpenChecked(Path_, Password))
            using (var cmd = new SQLiteCommand("PRAGMA integrity_check", c))
                return string.Equals(Convert.ToString(cmd.ExecuteScalar()), "ok", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Rebuilds the indexes and the file; a connection string given here may set a new password.</summary>
        public void Repair(string connectionString, RepairOption options)
        {
            using (var c = OpenChecked(Path_, Password))
            {
                Exec(c, "REINDEX");
                Exec(c, "VACUUM");
                NewPassword(c, connectionString);
            }
        }

        /// <summary>
        /// Compacts the file. With a Data Source in the given connection string the compacted copy goes
        /// there; a Password in it becomes the (new) database password.
        /// </summary>
        public void Compact(string connectionString)
        {
            var dest = SqlCeConnection.FilePath(connectionString);
            using (var c = OpenChecked(Path_, Password))
            {
                if (string.IsNullOrEmpty(dest))
                {
                    Exec(c, "VACUUM");
                    NewPassword(c, connectionString);
                    return;
                }
                if (File.Exists(dest)) throw new SqlCeException($"The database file already exists. [ Data Source = {dest} ]", SqlCeException.FileExists);
                using (var cmd = new SQLiteCommand("VACUUM INTO @dest", c))
                {
                    cmd.Parameters.AddWithValue("@dest", dest);
                    cmd.ExecuteNonQuery();
                }
            }
            using (var d = SqlCeConnection.OpenFile(dest))
                if (!NewPassword(d, connectionString)) SqlCeConnection.WriteStamp(d, Password);
        }

        public void Shrink()
        {
            using (var c = OpenChecked(Path_, Password)) Exec(c, "VACUUM");
        }

        /// <summary>The file is always in the current format, so an upgrade in place only checks that it opens.</summary>
        public void Upgrade()
        {
            using (OpenChecked(Path_, Password)) { }
        }

        /// <summary>Upgrades into a new file: a copy in the current format, with the password of the given connection string.</summary>
        public void Upgrade(string destConnectionString)
        {
            var dest = SqlCeConnection.FilePath(destConnectionString);
            if (string.IsNullOrEmpty(dest)) { Upgrade(); return; }
            Compact(destConnectionString);
        }

        public void Dispose() { }

        static SQLiteConnection OpenChecked(string path, string password)
        {
            var cs = new SqlCeConnectionStringBuilder { DataSource = path, Password = password }.ConnectionString;
            using (var ce = new SqlCeConnection(cs)) ce.Open(); // file and password checks
            return SqlCeConnection.OpenFile(path);
        }

        static bool NewPassword(SQLiteConnection c, string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString)) return false;
            var b = new SqlCeConnectionStringBuilder(connectionString);
            if (!b.ContainsKey("Password") && !b.ContainsKey("Pwd")) return false;
            SqlCeConnection.WriteStamp(c, b.Password);
            return true;
        }

        static void Exec(SQLiteConnection c, string sql)
        {
            using (var cmd = new SQLiteCommand(sql, c))
            {
                try { cmd.ExecuteNonQuery(); } catch (Exception ex) { throw SqlCeException.From(ex); }
            }
        }
    }
}
