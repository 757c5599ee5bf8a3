// Stand-in for System.Data.SqlServerCe (SQL Server Compact 4.0): commands, parameters and data
// adapters. The SQL Server Compact SQL is translated to SQLite (SqlCeSqlTranslator) and run by
// System.Data.SQLite on the connection's SQLite connection.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        SqlCeConnection connection;
        SqlCeTransaction transaction;

        public SqlCeCommand() { }
        public SqlCeCommand(string commandText) { CommandText = commandText; }
        public SqlCeCommand(string commandText, SqlCeConnection connection) : this(commandText) { this.connection = connection; }
        public SqlCeCommand(string commandText, SqlCeConnection connection, SqlCeTransaction transaction) : this(commandText, connection) { this.transaction = transaction; }

        public override string CommandText { get; set; } = "";
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; } = true;
        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;

        public new SqlCeConnection Connection { get => connection; set => connection = value; }
        protected override DbConnection DbConnection { get => connection; set => connection = (SqlCeConnection)value; }

        public new SqlCeTransaction Transaction { get => transaction; set => transaction = value; }
        protected override DbTransaction DbTransaction { get => transaction; set => transaction = (SqlCeTransaction)value; }

        public new SqlCeParameterCollection Parameters { get; } = new SqlCeParameterCollection();
        protected override DbParameterCollection DbParameterCollection => Parameters;

        public new SqlCeParameter CreateParameter() => new SqlCeParameter();
        protected override DbParameter CreateDbParameter() => CreateParameter();

        public override void Cancel() { }
        /// <summary>
        /// Prepare does nothing in this stub, unlike the real SqlCeCommand, which makes a prepared
        /// (compiled) form of the command on the data source.
        /// </summary>
        public override void Prepare() { }

        SQLiteCommand Build()
        {
            if (connection == null || connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The command needs an open connection.");
            // In this stub TableDirect becomes an ordinary SELECT of every row of the named table.
            // The real SqlCeCommand instead opens the table directly as a base-table cursor.
            string sql = CommandType == CommandType.TableDirect ? "SELECT * FROM [" + CommandText + "]" : SqlCeSqlTranslator.Translate(CommandText);
            if (sql.IndexOf("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase) >= 0) connection.RefreshInformationSchema();
            var cmd = new SQLiteCommand(sql, connection.Inner);
            var tx = transaction ?? connection.CurrentTransaction;
            if (tx?.Inner != null) cmd.Transaction = tx.Inner;
            foreach (DbParameter p in Parameters)
                cmd.Parameters.Add(SqlCeParameter.ToSQLite(p));
            return cmd;
        }

        public override int ExecuteNonQuery()
        {
            using (var cmd = Build())
            {
                try { return cmd.ExecuteNonQuery(); }
                catch (Exception ex) { throw SqlCeException.From(ex); }
            }
        }

        public override object ExecuteScalar()
        {
            using (var r = ExecuteReader())
                return r.Read() && r.FieldCount > 0 ? r.GetValue(0) : null;
        }

        public new SqlCeDataReader ExecuteReader() => ExecuteReader(CommandBehavior.Default);
        public new SqlCeDataReader ExecuteReader(CommandBehavior behavior) => (SqlCeDataReader)ExecuteDbDataReader(behavior);

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            var cmd = Build();
            try { return new SqlCeDataReader(cmd.ExecuteReader(behavior), cmd); }
            catch (Exception ex) { cmd.Dispose(); throw SqlCeException.From(ex); }
        }
    }

    public sealed class SqlCeParameter : DbParameter
    {
        SqlDbType? sqlDbType;
        object value;

        public SqlCeParameter() { }
        public SqlCeParameter(string parameterName, object value) { ParameterName = parameterName; Value = value; }
        public SqlCeParameter(string parameterName, SqlDbType dbType) { ParameterName = parameterName; SqlDbType = dbType; }
        public SqlCeParameter(string parameterName, SqlDbType dbType, int size) : this(parameterName, dbType) { Size = size; }
        public SqlCeParameter(string parameterName, SqlDbType dbType, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
            : this(parameterName, dbType, size)
        {
            Direction = direction; IsNullable = isNullable; Precision = precision; Scale = scale;
            SourceColumn = sourceColumn; SourceVersion = sourceVersion; Value = value;
        }

        public override string ParameterName { get; set; } = "";
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override int Size { get; set; }
        public override byte Precision { get; set; }
        public override byte Scale { get; set; }
        public override string SourceColumn { get; set; } = "";
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get => value; set => this.value = value; }

        public SqlDbType SqlDbType
        {
            get => sqlDbType ?? Infer(value);
            set => sqlDbType = value;
        }

        public override DbType DbType
        {
            get => ToDbType(SqlDbType);
            set => sqlDbType = ToSqlDbType(value);
        }

        public override void ResetDbType() => sqlDbType = null;

        /// <summary>The SQLite parameter that carries this one's name, type and value.</summary>
        internal static SQLiteParameter ToSQLite(DbParameter p)
        {
            string name = p.ParameterName ?? "";
            if (name.Length > 0 && "@:$".IndexOf(name[0]) < 0) name = "@" + name;
            var value = p.Value ?? DBNull.Value;
            var s = new SQLiteParameter(name) { Direction = p.Direction, SourceColumn = p.SourceColumn, SourceVersion = p.SourceVersion, Value = value };
            bool typed = p is SqlCeParameter ce ? ce.sqlDbType.HasValue : value == DBNull.Value;
            if (typed) s.DbType = p.DbType;
            return s;
        }

        static SqlDbType Infer(object v)
        {
            switch (v)
            {
                case null: case DBNull _: case string _: return SqlDbType.NVarChar;
                case bool _: return SqlDbType.Bit;
                case byte _: return SqlDbType.TinyInt;
                case short _: return SqlDbType.SmallInt;
                case int _: return SqlDbType.Int;
                case long _: return SqlDbType.BigInt;
                case decimal _: return SqlDbType.Decimal;
                case float _: return SqlDbType.Real;
                case double _: return SqlDbType.Float;
                case DateTime _: return SqlDbType.DateTime;
                case Guid _: return SqlDbType.UniqueIdentifier;
                case byte[] _: return SqlDbType.VarBinary;
                default: return SqlDbType.NVarChar;
            }
        }

        static DbType ToDbType(SqlDbType t)
        {
            switch (t)
            {
                case SqlDbType.BigInt: return DbType.Int64;
                case SqlDbType.Binary: case SqlDbType.Image: case SqlDbType.Timestamp: case SqlDbType.VarBinary: return DbType.Binary;
                case SqlDbType.Bit: return DbType.Boolean;
                case SqlDbType.Char: case SqlDbType.VarChar: case SqlDbType.Text: return DbType.AnsiString;
                case SqlDbType.Date: case SqlDbType.DateTime: case SqlDbType.DateTime2: case SqlDbType.SmallDateTime: return DbType.DateTime;
                case SqlDbType.Decimal: case SqlDbType.Money: case SqlDbType.SmallMoney: return DbType.Decimal;
                case SqlDbType.Float: return DbType.Double;
                case SqlDbType.Int: return DbType.Int32;
                case SqlDbType.Real: return DbType.Single;
                case SqlDbType.SmallInt: return DbType.Int16;
                case SqlDbType.TinyInt: return DbType.Byte;
                case SqlDbType.UniqueIdentifier: return DbType.Guid;
                default: return DbType.String;
            }
        }

        static SqlDbType ToSqlDbType(DbType t)
        {
            switch (t)
            {
                case DbType.Int64: case DbType.UInt64: return SqlDbType.BigInt;
                case DbType.Binary: return SqlDbType.VarBinary;
                case DbType.Boolean: return SqlDbType.Bit;
                case DbType.AnsiString: case DbType.AnsiStringFixedLength: return SqlDbType.VarChar;
                case DbType.Date: case DbType.DateTime: case DbType.DateTime2: case DbType.DateTimeOffset: return SqlDbType.DateTime;
                case DbType.Decimal: case DbType.Currency: case DbType.VarNumeric: return SqlDbType.Decimal;
                case DbType.Double: return SqlDbType.Float;
                case DbType.Int32: case DbType.UInt32: return SqlDbType.Int;
                case DbType.Single: return SqlDbType.Real;
                case DbType.Int16: case DbType.UInt16: return SqlDbType.SmallInt;
                case DbType.Byte: case DbType.SByte: return SqlDbType.TinyInt;
                case DbType.Guid: return SqlDbType.UniqueIdentifier;
                default: return SqlDbType.NVarChar;
            }
        }
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        readonly List<DbParameter> items = new List<DbParameter>();

        public override int Count => items.Count;
        public override object SyncRoot => ((ICollection)items).SyncRoot;

        public override int Add(object value) { items.Add((DbParameter)value); return items.Count - 1; }
        public SqlCeParameter Add(SqlCeParameter value) { items.Add(value); return value; }
        public SqlCeParameter AddWithValue(string parameterName, object value) => Add(new SqlCeParameter(parameterName, value));
        public override void AddRange(Array values) { foreach (var v in values) Add(v); }
        public override void Clear() => items.Clear();
        public override bool Contains(object value) => items.Contains((DbParameter)value);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => items.GetEnumerator();
        public override int IndexOf(object value) => items.IndexOf((DbParameter)value);
        public override int IndexOf(string parameterName) => items.FindIndex(p => Same(p.ParameterName, parameterName));
        public override void Insert(int index, object value) => items.Insert(index, (DbParameter)value);
        public override void Remove(object value) => items.Remove((DbParameter)value);
        public override void RemoveAt(int index) => items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => items.RemoveAt(IndexOf(parameterName));
        protected override DbParameter GetParameter(int index) => items[index];
        protected override DbParameter GetParameter(string parameterName) => items[IndexOf(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => items[index] = value;
        protected override void SetParameter(string parameterName, DbParameter value) => items[IndexOf(parameterName)] = value;

        public new SqlCeParameter this[int index] { get => (SqlCeParameter)items[index]; set => items[index] = value; }
        public new SqlCeParameter this[string parameterName] { get => (SqlCeParameter)GetParameter(parameterName); set => SetParameter(parameterName, value); }

        static bool Same(string a, string b) => string.Equals((a ?? "").TrimStart('@'), (b ?? "").TrimStart('@'), StringComparison.OrdinalIgnoreCase);
    }

    [DesignerCategory("Code")]
    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        public SqlCeDataAdapter() { }
        public SqlCeDataAdapter(SqlCeCommand selectCommand) { SelectCommand = selectCommand; }
        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection) : this(new SqlCeCommand(selectCommandText, selectConnection)) { }
        public SqlCeDataAdapter(string selectCommandText, string selectConnectionString) : this(selectCommandText, new SqlCeConnection(selectConnectionString)) { }
    }
}
