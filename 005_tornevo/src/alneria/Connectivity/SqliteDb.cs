/*
 * Adapts the Db base to SQLite by building System.Data.SQLite connections, commands, parameters
 * and data adapters. Type names are resolved against the SqliteType enum, which has four storage
 * classes mapped onto SqlDbType. Parameter creation then turns a SqlDbType into a DbType through a
 * second, larger table. Connection requests hand back the open transaction's connection unless
 * forcenew is set. Date checks use the SqlDateTime range rather than anything SQLite-specific.
 */
using System.Data.Common;
using System.Data.SQLite;
using System.Data.SqlTypes;
using tornevo.Core.ORM;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace alneria.Connectivity;


public class SqliteDb : Db
{
    public override object GetDefaultDbType(string dataType) => GetDbType<SqliteType>(dataType);

    private static readonly Dictionary<SqliteType, SqlDbType> SqliteToSqlMapping = new()
    {
        { SqliteType.Integer, SqlDbType.Int },
        { SqliteType.Real, SqlDbType.Float },
        { SqliteType.Text, SqlDbType.NVarChar },
        { SqliteType.Blob, SqlDbType.VarBinary }
    };

    public override TDbType GetDbType<TDbType>(string dataType)
    {
        // GetDbTypeInner is asked with SqliteType as the source enum; any result that is not a
        // TDbType, including null, ends in the exception below.
        if (GetDbTypeInner<TDbType, SqliteType>(dataType) is TDbType r)
            return r;

        throw new ArgumentException("Unsupported type (SqliteType): " + dataType);
    }

    public override System.Data.Common.DbConnection DbConnection(string s, bool forcenew = false, SqlConnectionSettings? reliability = null)
    {
        // While a transaction's connection exists, the string s is ignored and that connection is
        // returned, so commands join the transaction; reliability is not read anywhere in this
        // method.
        if (forcenew == false && ConnBase.CurrentTransaction?.Connection is not null)
            return ConnBase.CurrentTransaction.Connection;

        // The token is swapped for the AppDomain "DataDirectory" value, e.g. "Data
        // Source=|DataDirectory|app.db" gives the directory path plus "app.db"; when that value is
        // unset, Replace gets null and simply removes the token.
        if (s.Contains("|DataDirectory|"))
            s = s.Replace("|DataDirectory|", AppDomain.CurrentDomain.GetData("DataDirectory") as string);

        var conn = new SQLiteConnection(s);
        return conn;
    }

    /// <summary>
    /// forcenew is true so a physical connection is always a fresh SQLiteConnection, never the
    /// transaction's shared one.
    /// </summary>
    protected override DbConnection CreatePhysicalConnection(string connectionString) => DbConnection(connectionString, true);

    /// <summary>
    /// An SQLite storage class maps through SqliteToSqlMapping; a SqlDbType passes unchanged.
    /// </summary>
    public override SqlDbType ConvertToSqlDbType<TDbType>(TDbType sqliteDataType)
    {
        // For example SqliteType.Real yields SqlDbType.Float; any other type argument throws.
        if (sqliteDataType is SqliteType t && SqliteToSqlMapping.TryGetValue(t, out var sqlDbType)) return sqlDbType;
        if (sqliteDataType is SqlDbType s) return s;
        throw new ArgumentException($"Unsupported type (SqliteType): {sqliteDataType}");
    }

    public override DbConnection DbConnection(bool forcenew = false, SqlConnectionSettings? reliability = null)
    {
        if (forcenew == false && ConnBase.CurrentTransaction?.Connection is not null)
            return ConnBase.CurrentTransaction.Connection;

        // The connection has no connection string yet; the caller must set one before opening it.
        return new SQLiteConnection();
    }

    public override DbCommand DbCommand(string p, DbConnection localConn)
    {
        // The cast throws InvalidCastException when localConn is not an SQLiteConnection.
        return new SQLiteCommand(p, (SQLiteConnection)localConn);
    }

    public override DbCommand DbCommand()
    {
        return new SQLiteCommand();
    }

    protected override long GetConnectionId(DbConnection conn)
    {
        if (conn is SQLiteConnection myConn)
        {
            // The id is the object's hash code, so it only tells connection instances apart within
            // this process and is not guaranteed unique; non-SQLite connections get 0.
            return myConn.GetHashCode();
        }

        return 0;
    }

    public override System.Data.Common.DbParameter DbParameter(string parameterName, System.Data.SqlDbType dbType, int size, System.Data.ParameterDirection direction, bool isNullable, byte precision, byte scale, string sourceColumn, System.Data.DataRowVersion sourceVersion, object value)
    {
        // The dictionary indexer throws KeyNotFoundException for any SqlDbType missing from
        // SqlDbTypeToDbType; NVarChar, for example, becomes DbType.String.
        return new SQLiteParameter(parameterName, SqlDbTypeToDbType[dbType], size, direction, isNullable, precision, scale, sourceColumn, sourceVersion, value);
    }

    public override System.Data.Common.DbParameter DbParameter(string parameterName, object value)
    {
        // No DbType is set here, so SQLiteParameter works it out from value.
        return new SQLiteParameter(parameterName, value);
    }

    public override System.Data.Common.DbParameter DbParameter(string parameterName, object value, System.Data.SqlDbType SqlDbType)
    {
        return new SQLiteParameter(parameterName, value)
        {
            DbType = SqlDbTypeToDbType[SqlDbType]
        };
    }

    public override T DbParameter<T>(string parameterName, object value, System.Data.SqlDbType SqlDbType)
    {
        // The as cast yields null instead of throwing when T is not a type SQLiteParameter
        // converts to.
        return new SQLiteParameter(parameterName, value)
        {
            DbType = SqlDbTypeToDbType[SqlDbType]
        } as T;
    }

    public override System.Data.Common.DbParameter DbParameter()
    {
        return new SQLiteParameter();
    }

    public override DbDataAdapter DbDataAdapter()
    {
        return new SQLiteDataAdapter();
    }

    public override DbDataAdapter DbDataAdapter(DbCommand command)
    {
        return new SQLiteDataAdapter((SQLiteCommand)command);
    }

    /// <summary>
    /// Per-instance table used by the typed DbParameter overloads; several SqlDbTypes share a
    /// DbType, e.g. Money and SmallMoney both become Currency.
    /// </summary>
    private Dictionary<System.Data.SqlDbType, System.Data.DbType> SqlDbTypeToDbType = new()
    {
        { System.Data.SqlDbType.BigInt, System.Data.DbType.Int64 },
        { System.Data.SqlDbType.Binary, System.Data.DbType.Binary },
        { System.Data.SqlDbType.Bit,  System.Data.DbType.Boolean },
        { System.Data.SqlDbType.Char, System.Data.DbType.AnsiStringFixedLength },
        { System.Data.SqlDbType.DateTime, System.Data.DbType.DateTime },
        { System.Data.SqlDbType.Decimal, System.Data.DbType.Decimal },
        { System.Data.SqlDbType.Float, System.Data.DbType.Double },
        { System.Data.SqlDbType.Image, System.Data.DbType.Binary },
        { System.Data.SqlDbType.Int, System.Data.DbType.Int32 },
        { System.Data.SqlDbType.Money, System.Data.DbType.Currency },
        { System.Data.SqlDbType.NChar, System.Data.DbType.StringFixedLength },
        { System.Data.SqlDbType.NText, System.Data.DbType.String },
        { System.Data.SqlDbType.NVarChar, System.Data.DbType.String },
        { System.Data.SqlDbType.Real, System.Data.DbType.Single },
        { System.Data.SqlDbType.UniqueIdentifier, System.Data.DbType.Guid },
        { System.Data.SqlDbType.SmallDateTime, System.Data.DbType.DateTime },
        { System.Data.SqlDbType.SmallInt, System.Data.DbType.Int16 },
        { System.Data.SqlDbType.SmallMoney, System.Data.DbType.Currency },
        { System.Data.SqlDbType.Text, System.Data.DbType.AnsiString },
        { System.Data.SqlDbType.Timestamp, System.Data.DbType.Binary},
        { System.Data.SqlDbType.TinyInt, System.Data.DbType.Byte},
        { System.Data.SqlDbType.VarBinary, System.Data.DbType.Binary },
        { System.Data.SqlDbType.VarChar, System.Data.DbType.AnsiString },
        { System.Data.SqlDbType.Variant, System.Data.DbType.Object },
        { System.Data.SqlDbType.Xml, System.Data.DbType.Xml },
        { System.Data.SqlDbType.Udt, System.Data.DbType.Object },
        { System.Data.SqlDbType.Structured, System.Data.DbType.Object },
        { System.Data.SqlDbType.Date,  System.Data.DbType.Date},
        { System.Data.SqlDbType.Time, System.Data.DbType.Time},
        { System.Data.SqlDbType.DateTime2, System.Data.DbType.DateTime2 },
        { System.Data.SqlDbType.DateTimeOffset, System.Data.DbType.DateTimeOffset },
    };

    /// <summary>
    /// Both bounds are inclusive, so SqlDateTime.MinValue itself is valid while anything earlier is
    /// rejected.
    /// </summary>
    public override bool IsValidDBDateTime(System.DateTime datetime) => SqlDateTime.MinValue.Value <= datetime && SqlDateTime.MaxValue.Value >= datetime;

    /// <summary>
    /// Matches the lower bound checked in IsValidDBDateTime.
    /// </summary>
    public override System.DateTime DateTimeMinValue() => SqlDateTime.MinValue.Value;

    /// <summary>
    /// The collection receives this instance, tying it to this provider.
    /// </summary>
    public override DBParameters SetParameters() => new DBParameters(this);
}
