/*
 * Supplies SQL Server objects for the abstract Db factory: SqlClient connections, commands,
 * parameters and adapters, plus mapping of type names to SqlDbType and the DATETIME range checks.
 * Both connection factories return the active transaction's connection unless forcenew is set, so
 * work inside a transaction shares one connection.
 */
using tornevo.Core.API;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

namespace alneria.Connectivity
{
	public abstract class MSSqlServerDb : Db
	{
		public override object GetDefaultDbType(string dataType) { return this.GetDbType<SqlDbType>(dataType); }
		public override SqlDbType ConvertToSqlDbType<TDbType>(TDbType sqlCeDataType)
		{
			// Only a value that is already a SqlDbType is accepted; any other type throws.
			if (sqlCeDataType is SqlDbType) return (SqlDbType)((object)sqlCeDataType); else throw new ArgumentException($"Unsupported type (SqlDbType): {sqlCeDataType}");
		}

		public override TDbType GetDbType<TDbType>(string dataType)
		{
			SqlDbType dbType = SqlDbType.BigInt;
			// Enum.TryParse is case-sensitive here, so "Int" maps to SqlDbType.Int and "int"
			// throws.
			if (typeof(TDbType) == typeof(SqlDbType) && Enum.TryParse(dataType, out dbType))
				return (TDbType)(object)dbType;
			else
				throw new ArgumentException("Unsupported type: " + dataType);
		}
		public override DbConnection DbConnection(string s, bool forcenew = false, SqlConnectionSettings? reliability = null)
		{
			if (!forcenew && ConnBase.CurrentTransaction != null && ConnBase.CurrentTransaction.Connection != null)
			{
				return ConnBase.CurrentTransaction.Connection;
			}

			// The |DataDirectory| token is replaced with the AppDomain's DataDirectory value
			// before the connection is created.
			if (s.Contains("|DataDirectory|"))
				s = s.Replace("|DataDirectory|", AppDomain.CurrentDomain.GetData("DataDirectory") as string);
			return new System.Data.SqlClient.SqlConnection(s);
		}
		public override DbConnection DbConnection(bool forcenew = false, SqlConnectionSettings? reliability = null)
		{
			if (!forcenew && ConnBase.CurrentTransaction != null && ConnBase.CurrentTransaction.Connection != null)
			{
				return ConnBase.CurrentTransaction.Connection;
			}
			return new System.Data.SqlClient.SqlConnection();
		}
		public override DbCommand DbCommand(string p, DbConnection localConn)
		{
			return new System.Data.SqlClient.SqlCommand(p, (System.Data.SqlClient.SqlConnection)localConn);
		}
		public override DbCommand DbCommand()
		{
			return new System.Data.SqlClient.SqlCommand();
		}
		public override DbParameter DbParameter(string parameterName, SqlDbType dbType, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
		{
			return new System.Data.SqlClient.SqlParameter(parameterName, dbType, size, direction, isNullable, precision, scale, sourceColumn, sourceVersion, value);
		}
		public override DbParameter DbParameter(string parameterName, object value)
		{
			return new SqlParameter(parameterName, value);
		}
		public override DbParameter DbParameter(string parameterName, object value, SqlDbType SqlDbType)
		{
			return new SqlParameter(parameterName, value) { SqlDbType = SqlDbType };
		}
		public override T DbParameter<T>(string parameterName, object value, SqlDbType SqlDbType)
		{
			// Because of the "as" cast, a T that SqlParameter cannot convert to yields null.
			return new System.Data.SqlClient.SqlParameter(parameterName, value) { SqlDbType = SqlDbType } as T;
		}
		public override DbParameter DbParameter()
		{
			return new System.Data.SqlClient.SqlParameter();
		}
		public override DbDataAdapter DbDataAdapter()
		{
			return new System.Data.SqlClient.SqlDataAdapter();
		}
		public override DbDataAdapter DbDataAdapter(DbCommand command)
		{
			return new System.Data.SqlClient.SqlDataAdapter((System.Data.SqlClient.SqlCommand)command);
		}
		public override bool IsValidDBDateTime(DateTime datetime)
		{
			// Checks against SQL Server's DATETIME range of 1753-01-01 to 9999-12-31, so
			// DateTime.MinValue is reported as invalid.
			return System.Data.SqlTypes.SqlDateTime.MinValue.Value <= datetime && System.Data.SqlTypes.SqlDateTime.MaxValue.Value >= datetime;
		}
		public override DateTime DateTimeMinValue()
		{
			return System.Data.SqlTypes.SqlDateTime.MinValue.Value;
		}
		public override DBParameters SetParameters()
		{
			return new DBParameters(this);
		}
	}
}
