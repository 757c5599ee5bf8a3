// Stand-in for ErikEJ.SqlCeScripting (SQL Server Compact scripting library): the repository over
// one database, reached through the System.Data.SqlServerCe stand-in (an SQLite file underneath).
// ExecuteSql runs a query and returns its plan as showplan XML, built from SQLite's query plan.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;

namespace ErikEJ.SqlCeScripting
{
    public interface IRepository : IDisposable
    {
        List<string> GetAllTableNames();
        void ExecuteSql(string script, out string showPlanString);
    }

    /// <summary>
    /// Only the 4.0 member is declared here; the library's enum also names the older SQL Server
    /// Compact formats, which DetermineVersion can report there.
    /// </summary>
    public enum SQLCEVersion
    {
        SQLCE40,
    }

    /// <summary>File format checks of the database files.</summary>
    public class SqlCeHelper4
    {
        static readonly byte[] Header = Encoding.ASCII.GetBytes("SQLite format 3\0");

        /// <summary>The engine's format of the file: every file this engine writes is of the current (4.0) format.</summary>
        public SQLCEVersion DetermineVersion(string fileName)
        {
            var head = new byte[Header.Length];
            int read;
            using (var fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                read = fs.Read(head, 0, head.Length);
            // The library reads the SQL Server Compact file header and maps its version stamp;
            // here a file passes only if it starts with the SQLite format header, and anything
            // else throws.
            if (read == Header.Length && head.SequenceEqual(Header)) return SQLCEVersion.SQLCE40;
            throw new SqlCeInvalidDatabaseFormatException("The file is not a database file of a known format: " + fileName);
        }

        public void UpgradeTo40(string connectionString)
        {
            using (var engine = new SqlCeEngine(connectionString)) engine.Upgrade();
        }
    }

    public class DB4Repository : IRepository
    {
        internal readonly SqlCeConnection Connection;

        public DB4Repository(string connectionString)
        {
            Connection = new SqlCeConnection(connectionString);
            Connection.Open();
        }

        public void Dispose() => Connection.Dispose();

        public List<string> GetAllTableNames() =>
            Rows("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'TABLE' ORDER BY TABLE_NAME").Select(r => (string)r[0]).ToList();

        internal List<object[]> Rows(string sql, params (string, object)[] parameters)
        {
            var rows = new List<object[]>();
            using (var cmd = new SqlCeCommand(sql, Connection))
            {
                foreach (var (n, v) in parameters) cmd.Parameters.Add(new SqlCeParameter(n, v ?? DBNull.Value));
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

        /// <summary>Runs the script (every row read) and gives its plan as showplan XML.</summary>
        public void ExecuteSql(string script, out string showPlanString)
        {
            using (var cmd = new SqlCeCommand(script, Connection))
            using (var r = cmd.ExecuteReader())
                do { while (r.Read()) { } } while (r.NextResult());
            showPlanString = ShowPlan(script);
        }

        #region Plan
        /// <summary>
        /// SQLite's plan (EXPLAIN QUERY PLAN) as showplan RelOps: a full scan is a Table Scan, a search
        /// through an index an Index Seek on its columns, through the primary key a Clustered Index
        /// Seek. The comparisons the program makes on each table (from the EXPLAIN program) go into a
        /// Filter with its predicate. Costs are estimated from the tables' row counts.
        /// </summary>
        string ShowPlan(string script)
        {
            var steps = Rows("EXPLAIN QUERY PLAN " + script).Select(r => (id: Convert.ToInt32(r[0]), detail: Convert.ToString(r[3]))).ToList();
            var aliases = Aliases(script);
            var predicates = Predicates(script);
            var sb = new StringBuilder();
            sb.Append("<ShowPlanXML xmlns=\"http://schemas.microsoft.com/sqlserver/2004/07/showplan\" Version=\"1.0\"><BatchSequence><Batch><Statements>");
            sb.Append("<StmtSimple StatementText=\"").Append(SecurityElement.Escape(script)).Append("\"><QueryPlan>");
            int node = 0;
            foreach (var (id, detail) in steps)
            {
                var m = Regex.Match(detail, @"^(SCAN|SEARCH)\s+(?:TABLE\s+)?(\S+)(?:\s+AS\s+(\S+))?(?:\s+USING\s+(COVERING INDEX|INDEX|INTEGER PRIMARY KEY|PRIMARY KEY)\s*(\S+)?)?(?:\s*\((.*)\))?", RegexOptions.IgnoreCase);
                if (!m.Success) continue;
                string name = m.Groups[2].Value;
                string table = aliases.TryGetValue(name, out var t) ? t : name;
                bool search = m.Groups[1].Value.Equals("SEARCH", StringComparison.OrdinalIgnoreCase);
                string how = m.Groups[4].Value.ToUpperInvariant();
                string index = how.Contains("PRIMARY KEY") ? PrimaryKeyName(table) : m.Groups[5].Value;
                string op = how.Length == 0 ? "Table Scan" : how.Contains("PRIMARY KEY") ? (search ? "Clustered Index Seek" : "Clustered Index Scan") : (search ? "Index Seek" : "Index Scan");
                long rows = RowCount(table);
                // These costs come from row counts alone, not from an optimizer: a Table Scan of
                // 100 rows gives 0.003125 + 0.00074074 × 2 + 0.0001581 + 0.00011 ≈ 0.0048746,
                // while a seek over the same table adds only 0.0000011 × log2(101) ≈ 0.0000073 to
                // the fixed 0.0032831.
                double cost = op.EndsWith("Scan")
                    ? 0.003125 + 0.00074074 * Math.Ceiling(rows / 50.0) + 0.0001581 + 0.0000011 * rows
                    : 0.003125 + 0.0001581 + 0.0000011 * Math.Log(rows + 1, 2);
                string costText = cost.ToString("0.0000000", CultureInfo.InvariantCulture);
                var seekColumns = search ? Regex.Matches(m.Groups[6].Value, @"(\w+)\s*[=<>]").Cast<Match>().Select(x => x.Groups[1].Value).Where(c => c != "rowid").ToList() : new List<string>();
                sb.Append($"<RelOp NodeId=\"{node++}\" PhysicalOp=\"{op}\" LogicalOp=\"{op}\" EstimateRows=\"{rows}\" EstimatedTotalSubtreeCost=\"{costText}\">");
                sb.Append($"<IndexScan><Object Table=\"{X(table)}\"{(index.Length > 0 ? $" Index=\"{X(index)}\"" : "")} />");
                if (seekColumns.Count > 0)
                {
                    sb.Append("<SeekPredicates><SeekPredicate><RangeColumns>");
                    foreach (var c in seekColumns) sb.Append($"<ColumnReference Table=\"{X(table)}\" Column=\"{X(c)}\" />");
                    sb.Append("</RangeColumns></SeekPredicate></SeekPredicates>");
                }
                sb.Append("</IndexScan>");
                if (predicates.TryGetValue(table, out var preds) && preds.Count > 0)
                {
                    sb.Append($"<RelOp NodeId=\"{node++}\" PhysicalOp=\"Filter\" LogicalOp=\"Filter\" EstimatedTotalSubtreeCost=\"{costText}\"><Filter><Predicate>");
                    foreach (var (column, cmp) in preds)
                        sb.Append($"<Compare CompareOp=\"{cmp}\"><ColumnReference Table=\"{X(table)}\" Column=\"{X(column)}\" /></Compare>");
                    sb.Append("</Predicate></Filter></RelOp>");
                }
                sb.Append("</RelOp>");
            }
            sb.Append("</QueryPlan></StmtSimple></Statements></Batch></BatchSequence></ShowPlanXML>");
            return sb.ToString();
        }

        static string X(string s) => SecurityElement.Escape(s);

        /// <summary>alias → table, from the FROM and JOIN clauses of the script.</summary>
        static Dictionary<string, string> Aliases(string script)
        {
            var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "WHERE", "ON", "JOIN", "INNER", "LEFT", "RIGHT", "OUTER", "CROSS", "FULL", "GROUP", "ORDER", "UNION", "HAVING", "AS", "WITH" };
            foreach (Match m in Regex.Matches(script, @"\b(?:FROM|JOIN)\s+\[?(\w+)\]?(?:\s+(?:AS\s+)?\[?(\w+)\]?)?", RegexOptions.IgnoreCase))
            {
                map[m.Groups[1].Value] = m.Groups[1].Value;
                if (m.Groups[2].Success && !keywords.Contains(m.Groups[2].Value)) map[m.Groups[2].Value] = m.Groups[1].Value;
            }
            return map;
        }

        /// <summary>
        /// Table → the columns the compiled program compares (EXPLAIN): the registers Column loads
        /// from a table's or an index's cursor, used by a comparison opcode. The opcodes jump when the
        /// condition fails, so Ne stands for an equality test.
        /// </summary>
        Dictionary<string, List<(string column, string op)>> Predicates(string script)
        {
            var result = new Dictionary<string, List<(string, string)>>(StringComparer.OrdinalIgnoreCase);
            var roots = Rows("SELECT rootpage, type, name, tbl_name FROM sqlite_master WHERE rootpage > 0")
                .ToDictionary(r => Convert.ToInt64(r[0]), r => (type: (string)r[1], name: (string)r[2], table: (string)r[3]));
            var cursors = new Dictionary<long, (string table, List<string> columns)>();
            var registers = new Dictionary<long, (string table, string column)>();
            var ops = new Dictionary<string, string> { ["Ne"] = "EQ", ["Eq"] = "NE", ["Lt"] = "GE", ["Le"] = "GT", ["Gt"] = "LE", ["Ge"] = "LT" };
            foreach (var r in Rows("EXPLAIN " + script))
            {
                string opcode = Convert.ToString(r[1]);
                long p1 = Convert.ToInt64(r[2]), p2 = Convert.ToInt64(r[3]), p3 = Convert.ToInt64(r[4]);
                if ((opcode == "OpenRead" || opcode == "OpenWrite") && roots.TryGetValue(p2, out var o))
                {
                    var cols = o.type == "index"
                        ? Rows("SELECT name FROM pragma_index_info(@n) ORDER BY seqno", ("@n", o.name)).Select(x => Convert.ToString(x[0])).ToList()
                        : Rows("SELECT name FROM pragma_table_info(@n) ORDER BY cid", ("@n", o.table)).Select(x => Convert.ToString(x[0])).ToList();
                    cursors[p1] = (o.table, cols);
                }
                else if (opcode == "Column" && cursors.TryGetValue(p1, out var cur) && p2 < cur.columns.Count)
                    registers[p3] = (cur.table, cur.columns[(int)p2]);
                else if (ops.TryGetValue(opcode, out var cmp))
                    foreach (var reg in new[] { p1, p3 })
                        if (registers.TryGetValue(reg, out var col))
                        {
                            if (!result.TryGetValue(col.table, out var list)) result[col.table] = list = new List<(string, string)>();
                            if (!list.Contains((col.column, cmp))) list.Add((col.column, cmp));
                        }
            }
            return result;
        }

        long RowCount(string table)
        {
            // A table whose count fails gives 0 estimated rows, so its scan cost falls to the
            // fixed 0.0032831.
            try { return Convert.ToInt64(Rows("SELECT COUNT(*) FROM [" + table.Replace("]", "]]") + "]")[0][0]); }
            catch (SqlCeException) { return 0; }
        }

        internal string PrimaryKeyName(string table) =>
            Rows("SELECT CONSTRAINT_NAME FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE TABLE_NAME = @t AND CONSTRAINT_TYPE = 'PRIMARY KEY'", ("@t", table))
                .Select(r => (string)r[0]).FirstOrDefault() ?? "PK_" + table;
        #endregion
    }
}
