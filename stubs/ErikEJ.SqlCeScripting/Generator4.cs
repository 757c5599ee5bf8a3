// Stand-in for ErikEJ.SqlCeScripting (SQL Server Compact scripting library): scripts the schema
// and the data of a database, for SQL Server (T-SQL, GO between statements) or for SQLite.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace ErikEJ.SqlCeScripting
{
    /// <summary>What a script holds, and for which engine.</summary>
    public enum Scope
    {
        Schema,
        Data_Schema,
        DataStructure,
        Data,
        Sqlite_Schema,
        Sqlite_Data_Schema,
        Sqlite_Data,
    }

    public static class Helper
    {
        /// <summary>The files the last script went to, separated by ", ".</summary>
        public static string FinalFiles { get; set; } = string.Empty;
    }

    public class Generator4
    {
        readonly DB4Repository repository;
        readonly string outFile;
        readonly HashSet<string> excluded = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        StringBuilder script = new StringBuilder();
        bool sqlite;

        public Generator4(IRepository repository, string outFile)
        {
            // This stub casts to DB4Repository, so any other IRepository throws
            // InvalidCastException; the real Generator4 also scripts from server and SQLite
            // repositories.
            this.repository = (DB4Repository)repository;
            this.outFile = outFile;
        }

        /// <summary>The script made by the last call.</summary>
        public string GeneratedScript => script.ToString();

        /// <summary>The files written by the last call (none when the script was only kept in memory).</summary>
        public string[] GeneratedFiles { get; private set; } = new string[0];

        public void ExcludeTables(string[] tables)
        {
            foreach (var t in tables ?? new string[0]) excluded.Add(t);
        }

        /// <summary>Scripts the tables (all but the excluded ones) to the file given to the constructor.</summary>
        public void ScriptDatabaseToFile(Scope scope)
        {
            sqlite = scope == Scope.Sqlite_Schema || scope == Scope.Sqlite_Data_Schema || scope == Scope.Sqlite_Data;
            bool schema = scope != Scope.Data && scope != Scope.Sqlite_Data;
            bool data = scope != Scope.Schema && scope != Scope.Sqlite_Schema;
            script = new StringBuilder();
            var tables = repository.GetAllTableNames().Where(t => !excluded.Contains(t)).ToList();
            if (schema) foreach (var t in tables) CreateTable(t);
            if (data) foreach (var t in Ordered(tables)) Inserts(t, null);
            if (schema && !sqlite) foreach (var t in tables) ForeignKeys(t);
            // This stub always writes the whole script to the one file it was given. The real
            // library can split a large script over several numbered files and list them all in
            // FinalFiles.
            File.WriteAllText(outFile, script.ToString(), Encoding.UTF8);
            GeneratedFiles = new[] { outFile };
            Helper.FinalFiles = outFile;
        }

        /// <summary>Scripts one table (its rows matching filter, a WHERE condition) into GeneratedScript.</summary>
        public void GenerateTableContent(string tableName, bool origin_IsWinCe, bool dataOnly = false, string filter = null)
        {
            script = new StringBuilder();
            GeneratedFiles = new string[0];
            if (!dataOnly) CreateTable(tableName);
            Inserts(tableName, filter);
        }

        #region Script parts
        string Go => sqlite ? ";" + Environment.NewLine : Environment.NewLine + "GO" + Environment.NewLine;

        List<object[]> Columns(string table) => repository.Rows(
            "SELECT COLUMN_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE, IS_NULLABLE, COLUMN_DEFAULT, AUTOINC_INCREMENT, AUTOINC_SEED FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @t ORDER BY ORDINAL_POSITION", ("@t", table));

        void CreateTable(string table)
        {
            if (sqlite)
            {
                var sql = repository.Rows("SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @t", ("@t", table)).Select(r => r[0] as string).FirstOrDefault();
                if (sql != null) script.Append(sql).Append(Go);
                foreach (var r in repository.Rows("SELECT sql FROM sqlite_master WHERE type = 'index' AND tbl_name = @t AND sql IS NOT NULL", ("@t", table)))
                    script.Append((string)r[0]).Append(Go);
                return;
            }
            var lines = new List<string>();
            foreach (var c in Columns(table))
            {
                string type = Convert.ToString(c[1]);
                if (c[2] != DBNull.Value && type != "ntext" && type != "image" && type != "text") type += "(" + c[2] + ")";
                else if (c[3] != DBNull.Value) type += "(" + c[3] + "," + c[4] + ")";
                string line = $"[{c[0]}] {type}";
                if (c[7] != DBNull.Value) line += $" IDENTITY ({c[8]},{c[7]})";
                line += Convert.ToString(c[5]) == "NO" ? " NOT NULL" : " NULL";
                if (c[6] != DBNull.Value) line += " DEFAULT " + Convert.ToString(c[6]).Replace("datetime('now','localtime')", "getdate()");
                lines.Add(line);
            }
            var pk = repository.Rows("SELECT k.CONSTRAINT_NAME, k.COLUMN_NAME FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE k JOIN INFORMATION_SCHEMA.TABLE_CONSTRAINTS c ON c.CONSTRAINT_NAME = k.CONSTRAINT_NAME AND c.TABLE_NAME = k.TABLE_NAME WHERE k.TABLE_NAME = @t AND c.CONSTRAINT_TYPE = 'PRIMARY KEY' ORDER BY k.ORDINAL_POSITION", ("@t", table));
            if (pk.Count > 0) lines.Add($"CONSTRAINT [{pk[0][0]}] PRIMARY KEY ({string.Join(", ", pk.Select(p => "[" + p[1] + "]"))})");
            script.Append($"CREATE TABLE [{table}] (").Append(Environment.NewLine).Append("  ").Append(string.Join("," + Environment.NewLine + "  ", lines)).Append(Environment.NewLine).Append(")").Append(Go);
            var indexes = repository.Rows("SELECT INDEX_NAME, \"UNIQUE\", COLUMN_NAME FROM INFORMATION_SCHEMA.INDEXES WHERE TABLE_NAME = @t AND PRIMARY_KEY = 0 ORDER BY INDEX_NAME, ORDINAL_POSITION", ("@t", table));
            foreach (var ix in indexes.GroupBy(r => (string)r[0]))
                script.Append($"CREATE {(Convert.ToBoolean(ix.First()[1]) ? "UNIQUE " : "")}INDEX [{ix.Key}] ON [{table}] ({string.Join(", ", ix.Select(r => "[" + r[2] + "]"))})").Append(Go);
        }

        void ForeignKeys(string table)
        {
            var fks = repository.Rows(@"SELECT RC.CONSTRAINT_NAME, CU.COLUMN_NAME, RC.UNIQUE_CONSTRAINT_TABLE_NAME, PK.COLUMN_NAME, RC.DELETE_RULE, RC.UPDATE_RULE
FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS RC
JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE CU ON CU.CONSTRAINT_NAME = RC.CONSTRAINT_NAME AND CU.TABLE_NAME = RC.CONSTRAINT_TABLE_NAME
JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE PK ON PK.CONSTRAINT_NAME = RC.UNIQUE_CONSTRAINT_NAME AND PK.ORDINAL_POSITION = CU.ORDINAL_POSITION
WHERE RC.CONSTRAINT_TABLE_NAME = @t ORDER BY RC.CONSTRAINT_NAME, CU.ORDINAL_POSITION", ("@t", table));
            foreach (var fk in fks.GroupBy(r => (string)r[0]))
                script.Append($"ALTER TABLE [{table}] ADD CONSTRAINT [{fk.Key}] FOREIGN KEY ({string.Join(", ", fk.Select(r => "[" + r[1] + "]"))}) REFERENCES [{fk.First()[2]}] ({string.Join(", ", fk.Select(r => "[" + r[3] + "]"))}) ON DELETE {fk.First()[4]} ON UPDATE {fk.First()[5]}").Append(Go);
        }

        /// <summary>Referenced tables before the tables that refer to them.</summary>
        List<string> Ordered(List<string> tables)
        {
            var refs = repository.Rows("SELECT CONSTRAINT_TABLE_NAME, UNIQUE_CONSTRAINT_TABLE_NAME FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS")
                .GroupBy(r => (string)r[0], StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => g.Select(r => (string)r[1]).ToList(), StringComparer.OrdinalIgnoreCase);
            var done = new List<string>();
            void Visit(string t, HashSet<string> path)
            {
                if (done.Contains(t, StringComparer.OrdinalIgnoreCase) || !path.Add(t)) return;
                if (refs.TryGetValue(t, out var parents))
                    foreach (var p in parents.Where(p => tables.Contains(p, StringComparer.OrdinalIgnoreCase))) Visit(p, path);
                done.Add(t);
            }
            foreach (var t in tables) Visit(t, new HashSet<string>(StringComparer.OrdinalIgnoreCase));
            return done;
        }

        void Inserts(string table, string filter)
        {
            var columns = Columns(table);
            bool identity = !sqlite && columns.Any(c => c[7] != DBNull.Value);
            string names = string.Join(", ", columns.Select(c => "[" + c[0] + "]"));
            var rows = repository.Rows($"SELECT {names} FROM [{table}]" + (string.IsNullOrWhiteSpace(filter) ? "" : " WHERE " + filter));
            if (rows.Count == 0) return;
            if (identity) script.Append($"SET IDENTITY_INSERT [{table}] ON").Append(Go);
            foreach (var row in rows)
                script.Append($"INSERT INTO [{table}] ({names}) VALUES ({string.Join(", ", row.Select(Literal))})").Append(Go);
            if (identity) script.Append($"SET IDENTITY_INSERT [{table}] OFF").Append(Go);
        }

        string Literal(object v)
        {
            switch (v)
            {
                case null: case DBNull _: return "NULL";
                case string s: return (sqlite ? "'" : "N'") + s.Replace("'", "''") + "'";
                case bool b: return b ? "1" : "0";
                case DateTime d: return "'" + d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
                case Guid g: return "'" + g + "'";
                case byte[] bytes: return sqlite ? "X'" + BitConverter.ToString(bytes).Replace("-", "") + "'" : "0x" + BitConverter.ToString(bytes).Replace("-", "");
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return "N'" + v.ToString().Replace("'", "''") + "'";
            }
        }
        #endregion
    }
}
