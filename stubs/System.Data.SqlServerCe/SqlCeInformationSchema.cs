// Stand-in for System.Data.SqlServerCe (SQL Server Compact 4.0): its INFORMATION_SCHEMA views.
// Each connection attaches an in-memory database named INFORMATION_SCHEMA, filled from SQLite's
// own catalogue whenever a command reads it after the schema changed.
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeInformationSchema
    {
        internal const string AttachSql = @"ATTACH DATABASE ':memory:' AS INFORMATION_SCHEMA;
CREATE TABLE INFORMATION_SCHEMA.TABLES (TABLE_CATALOG nvarchar, TABLE_SCHEMA nvarchar, TABLE_NAME nvarchar COLLATE NOCASE, TABLE_TYPE nvarchar);
CREATE TABLE INFORMATION_SCHEMA.COLUMNS (TABLE_CATALOG nvarchar, TABLE_SCHEMA nvarchar, TABLE_NAME nvarchar COLLATE NOCASE, COLUMN_NAME nvarchar COLLATE NOCASE,
  ORDINAL_POSITION int, COLUMN_DEFAULT nvarchar, IS_NULLABLE nvarchar, DATA_TYPE nvarchar, CHARACTER_MAXIMUM_LENGTH int, CHARACTER_OCTET_LENGTH int,
  NUMERIC_PRECISION smallint, NUMERIC_SCALE smallint, AUTOINC_SEED bigint, AUTOINC_INCREMENT bigint, AUTOINC_NEXT bigint);
CREATE TABLE INFORMATION_SCHEMA.INDEXES (TABLE_CATALOG nvarchar, TABLE_SCHEMA nvarchar, TABLE_NAME nvarchar COLLATE NOCASE, INDEX_NAME nvarchar COLLATE NOCASE,
  PRIMARY_KEY bit, ""UNIQUE"" bit, CLUSTERED bit, ORDINAL_POSITION int, COLUMN_NAME nvarchar COLLATE NOCASE, CARDINALITY int);
CREATE TABLE INFORMATION_SCHEMA.TABLE_CONSTRAINTS (CONSTRAINT_CATALOG nvarchar, CONSTRAINT_SCHEMA nvarchar, CONSTRAINT_NAME nvarchar COLLATE NOCASE,
  TABLE_CATALOG nvarchar, TABLE_SCHEMA nvarchar, TABLE_NAME nvarchar COLLATE NOCASE, CONSTRAINT_TYPE nvarchar);
CREATE TABLE INFORMATION_SCHEMA.KEY_COLUMN_USAGE (CONSTRAINT_CATALOG nvarchar, CONSTRAINT_SCHEMA nvarchar, CONSTRAINT_NAME nvarchar COLLATE NOCASE,
  TABLE_CATALOG nvarchar, TABLE_SCHEMA nvarchar, TABLE_NAME nvarchar COLLATE NOCASE, COLUMN_NAME nvarchar COLLATE NOCASE, ORDINAL_POSITION int);
CREATE TABLE INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS (CONSTRAINT_CATALOG nvarchar, CONSTRAINT_SCHEMA nvarchar, CONSTRAINT_NAME nvarchar COLLATE NOCASE,
  CONSTRAINT_TABLE_NAME nvarchar COLLATE NOCASE, UNIQUE_CONSTRAINT_CATALOG nvarchar, UNIQUE_CONSTRAINT_SCHEMA nvarchar, UNIQUE_CONSTRAINT_NAME nvarchar COLLATE NOCASE,
  UNIQUE_CONSTRAINT_TABLE_NAME nvarchar COLLATE NOCASE, MATCH_OPTION nvarchar, UPDATE_RULE nvarchar, DELETE_RULE nvarchar);";

        /// <summary>
        /// Only these six views are built. SQL Server Compact also has others, such as
        /// PROVIDER_TYPES, and a query of those here fails because the table does not exist.
        /// </summary>
        static readonly string[] Views = { "TABLES", "COLUMNS", "INDEXES", "TABLE_CONSTRAINTS", "KEY_COLUMN_USAGE", "REFERENTIAL_CONSTRAINTS" };

        internal static void Fill(SQLiteConnection c)
        {
            foreach (var v in Views) Exec(c, "DELETE FROM INFORMATION_SCHEMA." + v);
            var objects = Query(c, "SELECT name, type, sql FROM main.sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite!_%' ESCAPE '!' ORDER BY name");
            var pkNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var o in objects)
            {
                string table = (string)o[0], type = (string)o[1], sql = o[2] as string ?? "";
                Insert(c, "TABLES", null, null, table, type == "view" ? "VIEW" : "TABLE");
                bool autoinc = Regex.IsMatch(sql, @"\bAUTOINCREMENT\b", RegexOptions.IgnoreCase);
                var cols = Query(c, "SELECT cid, name, type, \"notnull\", dflt_value, pk FROM pragma_table_info(@t)", table);
                var pk = cols.Where(r => Convert.ToInt32(r[5]) > 0).OrderBy(r => Convert.ToInt32(r[5])).Select(r => (string)r[1]).ToList();
                foreach (var col in cols)
                {
                    var (dataType, length, precision, scale) = ParseType(col[2] as string);
                    bool identity = autoinc && pk.Count == 1 && string.Equals(pk[0], (string)col[1], StringComparison.OrdinalIgnoreCase);
                    long? seed = null, next = null;
                    if (identity)
                    {
                        var seq = Query(c, "SELECT seq FROM main.sqlite_sequence WHERE name = @t", table);
                        long last = seq.Count > 0 ? Convert.ToInt64(seq[0][0]) : 0;
                        // In this stub, AUTOINC_SEED is always 1, and AUTOINC_INCREMENT below is
                        // always 1, whatever IDENTITY(seed, step) declared. SQL Server Compact
                        // reports the declared values. AUTOINC_NEXT still follows a declared seed,
                        // because the translated CREATE TABLE stores seed minus one in
                        // sqlite_sequence.
                        seed = 1; next = last + 1;
                    }
                    Insert(c, "COLUMNS", null, null, table, col[1], Convert.ToInt32(col[0]) + 1, col[4], Convert.ToInt32(col[3]) != 0 || identity ? "NO" : "YES",
                        dataType, length, length == null ? (long?)null : length * 2, precision, scale, seed, identity ? 1 : (long?)null, next);
                }
                if (type != "table") continue;

                if (pk.Count > 0)
                {
                    var m = Regex.Match(sql, @"CONSTRAINT\s+[\[""`]?(\w+)[\]""`]?\s+PRIMARY\s+KEY", RegexOptions.IgnoreCase);
                    string name = m.Success ? m.Groups[1].Value : "PK_" + table;
                    pkNames[table] = name;
                    Insert(c, "TABLE_CONSTRAINTS", null, null, name, null, null, table, "PRIMARY KEY");
                    for (int i = 0; i < pk.Count; i++)
                    {
                        Insert(c, "KEY_COLUMN_USAGE", null, null, name, null, null, table, pk[i], i + 1);
                        Insert(c, "INDEXES", null, null, table, name, 1, 1, 0, i + 1, pk[i], null);
                    }
                }
                foreach (var ix in Query(c, "SELECT name, \"unique\", origin FROM pragma_index_list(@t)", table))
                {
                    if ((string)ix[2] == "pk") continue;
                    var ixcols = Query(c, "SELECT seqno, name FROM pragma_index_info(@t)", (string)ix[0]);
                    foreach (var ic in ixcols)
                        Insert(c, "INDEXES", null, null, table, (string)ix[0], 0, Convert.ToInt32(ix[1]), 0, Convert.ToInt32(ic[0]) + 1, ic[1], null);
                    if ((string)ix[2] == "u")
                        Insert(c, "TABLE_CONSTRAINTS", null, null, (string)ix[0], null, null, table, "UNIQUE");
                }
            }
            // Foreign keys, named as their CONSTRAINT clauses name them (in order), else FK_<table>_<n>.
            foreach (var o in objects.Where(o => (string)o[1] == "table"))
            {
                string table = (string)o[0], sql = o[2] as string ?? "";
                var names = Regex.Matches(sql, @"CONSTRAINT\s+[\[""`]?(\w+)[\]""`]?\s+FOREIGN\s+KEY", RegexOptions.IgnoreCase).Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                var fks = Query(c, "SELECT id, seq, \"table\", \"from\", \"to\", on_update, on_delete FROM pragma_foreign_key_list(@t) ORDER BY id DESC, seq", table);
                var ids = fks.Select(r => Convert.ToInt32(r[0])).Distinct().ToList();
                foreach (var id in ids)
                {
                    int n = ids.IndexOf(id);
                    string name = n < names.Count ? names[n] : "FK_" + table + "_" + (n + 1);
                    var parts = fks.Where(r => Convert.ToInt32(r[0]) == id).ToList();
                    string refTable = (string)parts[0][2];
                    Insert(c, "TABLE_CONSTRAINTS", null, null, name, null, null, table, "FOREIGN KEY");
                    Insert(c, "REFERENTIAL_CONSTRAINTS", null, null, name, table, null, null,
                        pkNames.TryGetValue(refTable, out var pkn) ? pkn : "PK_" + refTable, refTable, "NONE", Rule(parts[0][5]), Rule(parts[0][6]));
                    for (int i = 0; i < parts.Count; i++)
                        Insert(c, "KEY_COLUMN_USAGE", null, null, name, null, null, table, parts[i][3], i + 1);
                }
            }
        }

        static string Rule(object r) => (r as string ?? "NO ACTION").ToUpperInvariant();

        /// <summary>"nvarchar(100)" → ("nvarchar", 100, null, null); "numeric(18,2)" → ("numeric", null, 18, 2); INTEGER → int.</summary>
        static (string, long?, int?, int?) ParseType(string declared)
        {
            var m = Regex.Match(declared ?? "", @"^\s*([A-Za-z ]+?)\s*(?:\(\s*(\d+|max)\s*(?:,\s*(\d+)\s*)?\))?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success) return (declared ?? "", null, null, null);
            string type = m.Groups[1].Value.ToLowerInvariant();
            if (type == "integer") type = "int";
            if (type == "decimal") type = "numeric"; // SQL CE reports its decimal columns as numeric
            if (type == "ntext" || type == "text" || type == "image") return (type, 536870911, null, null);
            if (!m.Groups[2].Success) return (type, null, null, null);
            if (type == "numeric" || type == "decimal") return (type, null, int.Parse(m.Groups[2].Value), m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0);
            return (type, m.Groups[2].Value.Equals("max", StringComparison.OrdinalIgnoreCase) ? 536870911 : long.Parse(m.Groups[2].Value), null, null);
        }

        static void Insert(SQLiteConnection c, string view, params object[] values)
        {
            using (var cmd = new SQLiteCommand($"INSERT INTO INFORMATION_SCHEMA.{view} VALUES ({string.Join(",", values.Select((v, i) => "@p" + i))})", c))
            {
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                cmd.ExecuteNonQuery();
            }
        }

        static List<object[]> Query(SQLiteConnection c, string sql, string t = null)
        {
            var rows = new List<object[]>();
            using (var cmd = new SQLiteCommand(sql, c))
            {
                if (t != null) cmd.Parameters.AddWithValue("@t", t);
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                    {
                        var row = new object[r.FieldCount];
                        r.GetValues(row);
                        rows.Add(row);
                    }
            }
            return rows;
        }

        static void Exec(SQLiteConnection c, string sql)
        {
            using (var cmd = new SQLiteCommand(sql, c)) cmd.ExecuteNonQuery();
        }
    }
}
