// Stand-in for System.Data.SqlServerCe (SQL Server Compact 4.0): the data reader, over SQLite's
// reader. Columns declared INTEGER (the identity columns, and SQL Server Compact's integer type)
// are read as Int32 as SQL Server Compact returns them; typed getters convert the stored value.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataReader : DbDataReader
    {
        readonly SQLiteDataReader inner;
        readonly SQLiteCommand command;

        internal SqlCeDataReader(SQLiteDataReader inner, SQLiteCommand command)
        {
            this.inner = inner;
            this.command = command;
        }

        bool IsInt32(int i) => string.Equals(inner.GetDataTypeName(i), "INTEGER", StringComparison.OrdinalIgnoreCase);
        // A computed column (no declared type, e.g. sum(a - b) of numeric columns) holding a real number is numeric in
        // SQL Server Compact, so it is read as decimal, as the declared numeric columns are.
        // A SUM/AVG (of the numeric amounts and quantities) is numeric too, also where SQLite gives a whole number as an
        // integer (a numeric(18,2) column stores 40.00 as 40; `else 0` is an integer).
        // So is one that reads a numeric, float or money column (an amount: -1 * i.invi_net, coalesce(x, 0) + y), where
        // SQLite gives a whole amount as an integer; any other computed column holding a whole number is an int there
        // (coalesce(cntr_code_vat, 1), case ... then 1 else cntr_code end, count(*)), as its operands are.
        bool IsComputedReal(int i) => inner.GetDataTypeName(i) == "" && (inner.GetFieldType(i) == typeof(double) || SumColumns.Contains(inner.GetName(i)) || ReadsNumeric(i));
        bool IsComputedInt(int i) => inner.GetDataTypeName(i) == "" && inner.GetFieldType(i) == typeof(long) && !IsComputedReal(i);
        readonly Dictionary<int, bool> readsNumeric = new Dictionary<int, bool>();
        bool ReadsNumeric(int i)
        {
            if (readsNumeric.TryGetValue(i, out var r)) return r;
            // The column's expressions (one per part of a union): the select-list text before "as <name>", back to its
            // comma or opening parenthesis.
            var sql = command?.CommandText ?? "";
            var numeric = NumericColumns(command?.Connection);
            r = false;
            foreach (Match m in Regex.Matches(sql, @"\bas\s+\[?" + Regex.Escape(inner.GetName(i)) + @"\]?(?!\w)", RegexOptions.IgnoreCase))
            {
                int start = m.Index - 1;
                for (int depth = 0; start >= 0 && !(depth == 0 && (sql[start] == ',' || sql[start] == '(')); start--)
                    depth += sql[start] == ')' ? 1 : sql[start] == '(' ? -1 : 0;
                r |= Regex.Matches(sql.Substring(start + 1, m.Index - start - 1), @"\w+").Cast<Match>().Any(w => numeric.Contains(w.Value));
            }
            return readsNumeric[i] = r;
        }
        static readonly Dictionary<string, (long version, HashSet<string> columns)> numericColumns = new Dictionary<string, (long, HashSet<string>)>();
        /// <summary>The columns declared numeric, float or money in the database's tables (read again when its schema changes).</summary>
        static HashSet<string> NumericColumns(SQLiteConnection c)
        {
            if (c == null) return new HashSet<string>();
            long version;
            using (var cmd = new SQLiteCommand("PRAGMA main.schema_version", c)) version = Convert.ToInt64(cmd.ExecuteScalar());
            lock (numericColumns)
            {
                if (numericColumns.TryGetValue(c.FileName ?? "", out var known) && known.version == version) return known.columns;
                var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                using (var cmd = new SQLiteCommand("SELECT p.name FROM sqlite_master AS m JOIN pragma_table_info(m.name) AS p WHERE m.type = 'table' AND (p.type LIKE '%numeric%' OR p.type LIKE '%decimal%' OR p.type LIKE '%float%' OR p.type LIKE '%real%' OR p.type LIKE '%money%')", c))
                using (var r = cmd.ExecuteReader())
                    while (r.Read()) set.Add(r.GetString(0));
                numericColumns[c.FileName ?? ""] = (version, set);
                return set;
            }
        }
        HashSet<string> sumColumns;
        HashSet<string> SumColumns => sumColumns ??= new HashSet<string>(Regex.Matches(command?.CommandText ?? "",
            @"\b(?:sum|avg)\s*\((?>[^()]+|\((?<d>)|\)(?<-d>))*(?(d)(?!))\)\s*(?:as\s+)?\[?(\w+)", RegexOptions.IgnoreCase)
            .Cast<Match>().Select(m => m.Groups[1].Value), StringComparer.OrdinalIgnoreCase);

        public override object GetValue(int ordinal)
        {
            var v = inner.GetValue(ordinal);
            if (v is long l && l >= int.MinValue && l <= int.MaxValue && (IsInt32(ordinal) || IsComputedInt(ordinal))) return (int)l;
            if (v is double d && IsComputedReal(ordinal)) return (decimal)d;
            if (v is long n && IsComputedReal(ordinal)) return (decimal)n;
            return v;
        }

        public override Type GetFieldType(int ordinal) => IsInt32(ordinal) || IsComputedInt(ordinal) ? typeof(int) : IsComputedReal(ordinal) ? typeof(decimal) : inner.GetFieldType(ordinal);
        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }

        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));
        public override int FieldCount => inner.FieldCount;
        public override bool HasRows => inner.HasRows;
        public override bool IsClosed => inner.IsClosed;
        public override int RecordsAffected => inner.RecordsAffected;
        public override int Depth => 0;

        public override bool Read() { try { return inner.Read(); } catch (Exception ex) { throw SqlCeException.From(ex); } }
        public override bool NextResult() { try { return inner.NextResult(); } catch (Exception ex) { throw SqlCeException.From(ex); } }
        public override string GetName(int ordinal) => inner.GetName(ordinal);
        public override int GetOrdinal(string name) => inner.GetOrdinal(name);
        public override string GetDataTypeName(int ordinal) => IsInt32(ordinal) ? "int" : inner.GetDataTypeName(ordinal);
        public override bool IsDBNull(int ordinal) => inner.IsDBNull(ordinal);
        public override DataTable GetSchemaTable()
        {
            // The column types as GetFieldType gives them (DataTable.Load types its columns from here).
            var t = inner.GetSchemaTable();
            foreach (DataRow r in t.Rows) r[SchemaTableColumn.DataType] = GetFieldType((int)r[SchemaTableColumn.ColumnOrdinal]);
            return t;
        }
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);

        public override bool GetBoolean(int ordinal) => Convert.ToBoolean(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override byte GetByte(int ordinal) => Convert.ToByte(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override char GetChar(int ordinal) => Convert.ToChar(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override DateTime GetDateTime(int ordinal) => Convert.ToDateTime(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override double GetDouble(int ordinal) => Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override float GetFloat(int ordinal) => Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override Guid GetGuid(int ordinal) => GetValue(ordinal) is Guid g ? g : new Guid(GetValue(ordinal).ToString());
        public override short GetInt16(int ordinal) => Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override int GetInt32(int ordinal) => Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override long GetInt64(int ordinal) => Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override string GetString(int ordinal) => Convert.ToString(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);

        public override void Close()
        {
            inner.Close();
            command.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }
}
