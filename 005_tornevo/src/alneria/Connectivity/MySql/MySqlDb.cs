/*
 * Adapts a SQL Server–oriented database layer to MySQL by overriding the base class's factories,
 * so that connections, commands, parameters and data adapters are built from MySqlConnector types.
 * Both DbConnection overloads hand off to the inherited GetConnectionInternal. The parameterless
 * one first takes its connection string from the connection-server object. Type handling rests on
 * two static tables that map MySQL type names and SqlDbType values onto MySqlDbType. Reverse
 * lookups are derived from them, and where several entries share a MySqlDbType, the one listed
 * first wins. When LogConnectionIds is on, the last connection string, server ID and thread are
 * kept in inherited fields, so that only changes are logged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Reflection;
using System.Data.Common;
using System.Threading;
using DevExpress.Data.Db;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using MySqlConnector;

namespace alneria.Connectivity.MySql;

using static tornevo.Core.Configuration;

public class MySqlDb : MSSqlServerDb
{
	/// <summary>
	/// When true, CreatePhysicalConnection opens every new connection to ask the server for its ID.
	/// When false, connections are returned unopened with no extra round trip.
	/// </summary>
	protected bool LogConnectionIds = false;
	/// <summary>
	/// This is null when conn_server is not a ConnMySqlServer, and GetDefaultConnectionString then
	/// falls back to an empty string.
	/// </summary>
	private ConnMySqlServer connMysql   => conn_server as ConnMySqlServer;

	public override SqlConnectionSettings GetDefaultConnectionSettings() => SqlConnectionSettings.HighReliability;

	public override DbConnection DbConnection(string connectionString, bool forcenew = false, SqlConnectionSettings? reliability = null) 
	{
		return GetConnectionInternal(connectionString, forcenew, reliability);
	}

	/// <summary>
	/// The string comes from GetDefaultConnectionString and can be empty when no MySQL connection
	/// server is configured.
	/// </summary>
	public override DbConnection DbConnection(bool forcenew = false, SqlConnectionSettings? reliability = null) 
	{
		string connectionString = this.GetDefaultConnectionString();
		return GetConnectionInternal(connectionString, forcenew, reliability);
	}

	/// <summary>
	/// Builds the MySqlConnection without opening it, unless ID logging is enabled, in which case
	/// GetConnectionId leaves it open.
	/// </summary>
	protected override DbConnection CreatePhysicalConnection(string connectionString) 
	{
		var mySqlConnection = new MySqlConnection(connectionString);

		if (LogConnectionIds) 
		{
			// Both strings pass through HidePassword before logging, so that the password value
			// never reaches the log.
			if (LastConnectionString != connectionString) 
			{
				LogConnection($"MySQL connection string changed. Previous: {MySqlDbUtils.HidePassword(LastConnectionString)}, New: {MySqlDbUtils.HidePassword(connectionString)}", connectionString);
				LastConnectionString = connectionString;
			}

			// Opens the connection as a side effect, because the ID can only be read from a live
			// session.
			long newConnectionId = GetConnectionId(mySqlConnection);

			// A repeated ID writes nothing and leaves the stored ID and thread unchanged, so each
			// log line records a switch from one server session to another.
			if (LastConnectionId != newConnectionId) 
			{
				int newThreadId = Thread.CurrentThread.ManagedThreadId;

				LogConnection(
				new[]
				{
					$"New MySQL connection established with ID: {newConnectionId} (threadId:{newThreadId}). "
					+ $"Previous ID: {LastConnectionId} (threadId:{LastConnectionThreadId})"
				}.ToTextLines(), null);

				LastConnectionId= newConnectionId;
				LastConnectionThreadId = newThreadId;
			}
		}

		return mySqlConnection;
	}

	/// <summary>
	/// Returns 0 for any connection that is not a MySqlConnection. Otherwise it opens the
	/// connection if needed, leaves it open, and converts the scalar from SELECT CONNECTION_ID() to
	/// long.
	/// </summary>
	protected override long GetConnectionId(DbConnection conn) 
	{
		if (conn is MySqlConnection mySqlConnection)
		{
			if (conn.State != ConnectionState.Open)
				conn.Open();

			using var cmd = new MySqlCommand("SELECT CONNECTION_ID()", mySqlConnection);
			object result = cmd.ExecuteScalar();
			long connectionId = Convert.ToInt64(result);
			return connectionId;
		}

		return 0;
	}

	/// <summary>
	/// The connection string is ignored, so every MySQL connection uses the pooled strategy.
	/// </summary>
	protected override ConnectionStrategy GetConnectionStrategy(string connectionString)
	{
		return ConnectionStrategy.Pooled;
	}

	protected override string GetDefaultConnectionString() 
	{
		if (connMysql != null && connMysql.GetCS(false) is { } mySqlconnString) 
			return mySqlconnString;

		return string.Empty;
	}

	/// <summary>
	/// The connectionString argument is not used, and every message is prefixed with "MySQL: "
	/// before going to the shared connection log.
	/// </summary>
	protected override void LogConnection(string message, string? connectionString) 
	{
		ConnBase.LogForConnection("MySQL: " + message);
	}

	public override object GetDefaultDbType(string dataType) => GetDbType<MySqlConnector.MySqlDbType>(dataType);

	/// <summary>
	/// Resolves a type name through nameTodbtype first, replacing it with the enum name of the
	/// first match. For example, "CHAR" becomes "VarChar" and "BOOL" becomes "Byte". Names not
	/// found there pass through unchanged. The resolved name then goes to GetDbTypeInner, and an
	/// ArgumentException is thrown when that yields null.
	/// </summary>
	public override TDbType GetDbType<TDbType>(string dataType)
	{
		if (nameTodbtype.TryGetValuesNocase(dataType, out var answers, false)) 
		{
			if (answers.Length == 1)
				dataType = answers[0].ToString();
			else if (answers.Length > 1)
			{
				dataType= answers[0].ToString();
			}
		}

		if (GetDbTypeInner<TDbType, MySqlConnector.MySqlDbType>(dataType) is {} casted)
			return casted;

		throw new ArgumentException("Unsupported type (MySqlDbType): " + dataType);
	}

	public override DbCommand DbCommand(string sql, DbConnection? connection) 
	{
		return new MySqlCommand(sql, (MySqlConnection)connection);
	}

	public override DbCommand DbCommand() 
	{
		return new MySqlCommand();
	}

	/// <summary>
	/// The SqlDbType is translated through GetDbType&lt;MySqlDbType&gt;(SqlDbType), which means a
	/// SQL Server type such as NVarChar arrives as MySqlDbType.VarChar.
	/// </summary>
	public override DbParameter DbParameter(string parameterName, SqlDbType dbType, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value) 
	{
		return new MySqlConnector.MySqlParameter(parameterName, (MySqlConnector.MySqlDbType)(GetDbType<MySqlDbType>(dbType)), size, direction, isNullable, precision, scale, sourceColumn, sourceVersion, value);  // This may not be a direct equivalent to SqlParameter
	}

	public override DbParameter DbParameter(string parameterName, object value) 
	{
		return new MySqlConnector.MySqlParameter(parameterName, value);
	}

   public override DbParameter DbParameter(string parameterName, object value, SqlDbType sqlDbType) 
   {
      return new MySqlConnector.MySqlParameter(parameterName, value)
      {
         MySqlDbType = (MySqlDbType)GetDbType<MySqlDbType>(sqlDbType)
      };
   }

   /// <summary>
   /// Because of the "as T" cast, the result is null when T is not a type that a MySqlParameter can
   /// be assigned to.
   /// </summary>
   public override T DbParameter<T>(string parameterName, object value, SqlDbType sqlDbType) 
   {
      return new MySqlConnector.MySqlParameter(parameterName, value)
      {
         MySqlDbType = (MySqlDbType)GetDbType<MySqlDbType>(sqlDbType)
      } as T;
   }

   public override DbParameter DbParameter() 
	{
		return new MySqlConnector.MySqlParameter();
	}

	public override DbDataAdapter DbDataAdapter() 
	{
		return new MySqlDataAdapter();
	}

	public override DbDataAdapter DbDataAdapter(DbCommand command) 
	{
		return new MySqlDataAdapter((MySqlCommand)command);
	}

	/// <summary>
	/// Accepts only values within SqlDateTime.MinValue and SqlDateTime.MaxValue, inclusive at both
	/// ends, which is the same lower bound DateTimeMinValue returns.
	/// </summary>
	public override bool IsValidDBDateTime(DateTime datetime) {
		return (DateTime)SqlDateTime.MinValue <= datetime && datetime <= (DateTime)SqlDateTime.MaxValue;
	}

	public override DateTime DateTimeMinValue() => (DateTime)SqlDateTime.MinValue;

   public override DBParameters SetParameters() {
      return new DBParameters(this);
   }

   public override SqlDbType? GetSqlType(Type clrtype, bool isntext = false, bool enumasstring = false) 
   {
      return base.GetSqlType(clrtype, isntext, enumasstring);
   }

	/// <summary>
	/// Returns the MySQL type name, the length, and two nulls. For example, SqlDbType.NVarChar with
	/// maxlen 50 maps to VarChar and yields ("VARCHAR", 50, null, null). SqlDbType.TinyInt yields
	/// "TINYINT", because TINYINT precedes BOOL in nameTodbtype.
	/// </summary>
	public override (string, int?, int?, int?)? GetDbTypeDetails(SqlDbType sqlDbType, int? maxlen) 
	{
		MySqlDbType mysqlDbType;

		switch (sqlDbType) {
			case SqlDbType.Money: // No equivalent type in MySQL
				mysqlDbType = MySqlDbType.Decimal;
				break;
			case SqlDbType.UniqueIdentifier:
				mysqlDbType = MySqlDbType.VarChar;
				// Thirty-six is the length of a GUID's hyphenated text form, so every
				// UniqueIdentifier becomes VARCHAR(36) regardless of the maxlen passed in.
				maxlen = 36; // Assuming maxlen is always 36 for UUIDs
				break;
			default:
				// Every MySqlDbType reachable through SqlToMySqlTypeMapping except Guid has a name
				// in dbtypeToName. Guid is handled by the case above, so the indexer below finds a
				// key for these types.
				mysqlDbType = (MySqlDbType)GetDbType<MySqlDbType>(sqlDbType);
				break;
		}

		return (dbtypeToName[mysqlDbType], maxlen, null, null);
	}

	/// <summary>
	/// This is the reverse of nameTodbtype and is filled by the static constructor.
	/// </summary>
	private static Dictionary<MySqlDbType, string>  dbtypeToName = null;
	/// <summary>
	/// Several names share a type, such as VARCHAR and CHAR mapping to VarChar, or TINYINT and BOOL
	/// mapping to Byte. Order therefore matters, because the reverse map keeps the name listed
	/// first.
	/// </summary>
	private static Dictionary<string, MySqlDbType> nameTodbtype =
		new Dictionary<string, MySqlDbType>
		{
			{ "VARCHAR", MySqlDbType.VarChar },
			{ "TINYINT", MySqlDbType.Byte },
			{ "DATE", MySqlDbType.Date },
			{ "DATETIME", MySqlDbType.DateTime },
			{ "DECIMAL", MySqlDbType.Decimal },
			{ "YEAR", MySqlDbType.Year },
			{ "TIME", MySqlDbType.Time },
			{ "TIMESTAMP", MySqlDbType.Timestamp },
			{ "SET", MySqlDbType.Set },
			{ "ENUM", MySqlDbType.Enum },
			{ "BIT", MySqlDbType.Bit },
			{ "SMALLINT", MySqlDbType.Int16 },
			{ "MEDIUMINT", MySqlDbType.Int24 },
			{ "INT", MySqlDbType.Int32 },
			{ "SERIAL", MySqlDbType.UInt64 },
			{ "BIGINT", MySqlDbType.Int64 },
			{ "FLOAT", MySqlDbType.Float },
			{ "DOUBLE", MySqlDbType.Double },
			{ "TEXT", MySqlDbType.Text },
			{ "BLOB", MySqlDbType.Blob },
			{ "LONGBLOB", MySqlDbType.LongBlob },
			{ "LONGTEXT", MySqlDbType.LongText },
			{ "MEDIUMBLOB", MySqlDbType.MediumBlob },
			{ "MEDIUMTEXT", MySqlDbType.MediumText },
			{ "TINYBLOB", MySqlDbType.TinyBlob },
			{ "TINYTEXT", MySqlDbType.TinyText },
			{ "BINARY", MySqlDbType.Binary },
			{ "VARBINARY", MySqlDbType.VarBinary },
			{ "CHAR", MySqlDbType.VarChar },
			{ "BOOL", MySqlDbType.Byte },
		};

	/// <summary>
	/// C# runs static field initializers before the static constructor body, so nameTodbtype is
	/// already populated here. As an example, VarChar maps back to "VARCHAR" because it precedes
	/// "CHAR".
	/// </summary>
	static MySqlDb()
	{
		dbtypeToName = nameTodbtype.GroupBy(kvp => kvp.Value).ToDictionary(g => g.Key, g => g.First().Key);
	}

    /// <summary>
    /// This list is searched in order, with the first matching SqlType winning. VarChar, NVarChar,
    /// Char and NChar all collapse to MySqlDbType.VarChar, so the mapping cannot round-trip these
    /// types.
    /// </summary>
    private static readonly List<(SqlDbType SqlType, MySqlDbType MySqlType)> SqlToMySqlTypeMapping = new List<(SqlDbType SqlType, MySqlDbType MySqlType)>
	{
	   (SqlDbType.Int, MySqlDbType.Int32),
	   (SqlDbType.Bit, MySqlDbType.Bit),
	   (SqlDbType.DateTime, MySqlDbType.DateTime),
	   (SqlDbType.Decimal, MySqlDbType.Decimal),
	   (SqlDbType.Float, MySqlDbType.Double),
	   (SqlDbType.BigInt, MySqlDbType.Int64),
	   (SqlDbType.Image, MySqlDbType.LongBlob),
	   (SqlDbType.Binary, MySqlDbType.Binary),
	   (SqlDbType.VarChar, MySqlDbType.VarChar),
	   (SqlDbType.NVarChar, MySqlDbType.VarChar),
	   (SqlDbType.NText, MySqlDbType.Text),
	   (SqlDbType.Text, MySqlDbType.Text),
	   (SqlDbType.SmallInt, MySqlDbType.Int16),
	   (SqlDbType.TinyInt, MySqlDbType.Byte),
	   (SqlDbType.UniqueIdentifier, MySqlDbType.Guid),
	   (SqlDbType.Money, MySqlDbType.Decimal),
	   (SqlDbType.Real, MySqlDbType.Float),
	   (SqlDbType.SmallMoney, MySqlDbType.Decimal),
	   (SqlDbType.VarBinary, MySqlDbType.VarBinary),
	   (SqlDbType.Date, MySqlDbType.Date),
	   (SqlDbType.Time, MySqlDbType.Time),
	   (SqlDbType.DateTime2, MySqlDbType.DateTime),
	   (SqlDbType.DateTimeOffset, MySqlDbType.DateTime),  // Note: MySQL does not have a direct equivalent of DateTimeOffset
	   (SqlDbType.Char, MySqlDbType.VarChar),
	   (SqlDbType.NChar, MySqlDbType.VarChar),
	   (SqlDbType.Timestamp, MySqlDbType.Timestamp)
	};

	/// <summary>
	/// Because NText is listed before Text, MySqlDbType.Text maps back to SqlDbType.NText.
	/// Likewise, Decimal maps back to SqlDbType.Decimal rather than Money or SmallMoney.
	/// </summary>
	private static readonly Dictionary<MySqlDbType, SqlDbType> MySqlToSqlTypeMapping = SqlToMySqlTypeMapping
																					   .GroupBy(pair => pair.MySqlType)
																					   .ToDictionary(
																					      group => group.Key,
																					      group => group.First()
																							   .SqlType);  // Take the first SqlDbType in case of duplicates

	/// <summary>
	/// TEnum plays no part in the lookup, and the result is always a boxed MySqlDbType taken from
	/// the first matching pair. For example, SqlDbType.Real gives MySqlDbType.Float, and
	/// SqlDbType.Float gives MySqlDbType.Double.
	/// </summary>
	public override object GetDbType<TEnum>(SqlDbType sqlDbType) 
	{
		if (SqlToMySqlTypeMapping.FirstOrDefault(x => x.SqlType == sqlDbType).MySqlType is { } mySqlDbType)
			return mySqlDbType;

		throw new ArgumentException($"Unsupported SqlDbType: {sqlDbType}");
	}

	internal override object? ConvertValue(ModelAttributes ma, PropertyInfo p, object value_orig) 
	{
		object? result = value_orig;

		// A string bound for a byte[] property is treated as Base64 and decoded, so text that is
		// not valid Base64 raises a FormatException. Every other value goes to the base
		// conversion.
		if (value_orig is string base64 && p.PropertyType == typeof(byte[])) 
			return Convert.FromBase64String(base64);

		return base.ConvertValue(ma, p, value_orig);
	}
}
