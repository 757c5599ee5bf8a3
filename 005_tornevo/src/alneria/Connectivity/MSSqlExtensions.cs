/*
 * Builds loggable SQL text from SQL Server commands, runs readers and non-queries, and runs
 * data-adapter updates, passing each step through the shared configuration connection. Before a
 * command runs, its parameters are substituted into the command text as literals and logged, if
 * logging is on. When the database is remote, commands are rewritten for the procedure proxy.
 * Adapter inserts and updates are diverted through a RowUpdating handler into local-record calls;
 * an inserted id comes back through a temporary "@inserted_code" parameter that _Update reads and
 * then removes.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.Sql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using static tornevo.Core.Configuration;
using static tornevo.Core.Log;

namespace alneria.Connectivity
{
	public static class MSSqlExtensions
	{
		/// <summary>
		/// Re-read from Configuration on every access, so it always follows the currently
		/// configured connection.
		/// </summary>
		static ConnBase conn => tornevo.Core.Configuration.conn;


		public static DateTime LogCommand(DbCommand command)
		{
			// Text stays empty when there is nothing to log, so only real statements reach the
			// log.
			var (text, ts) = PrepareLogCommand(command);
			if (text != "")
				Log.WriteLine(text);
			return ts;
		}

		/// <summary>
		/// Returns empty text for a null command or when every parameter value is null. Any
		/// exception while building the text is logged and swallowed, so logging can never stop the
		/// command from running; the timestamp is returned either way.
		/// </summary>
		public static (string command, DateTime executedAt) PrepareLogCommand(this DbCommand command)
		{
			string text = "";
			try
			{
				if (command != null)
				{
					if (command.HasAnyParameterValue())
					{
						string commandAsSql = command.CommandAsSql();

						if (commandAsSql != null)
						{
							var scriptmode = tornevo.Core.Configuration.LogQueriesForScript;
							// The connection string is logged only when the command has a
							// connection and LogConnectionString is set.
							text = Log.PrepareSqlStatement(
							command.Connection == null || !tornevo.Core.Configuration.LogConnectionString ? "" : command.Connection.ConnectionString,
							commandAsSql,
							!scriptmode,
							command.Parameters?.Cast<DbParameter>());

							// In script mode each statement is followed by a GO separator line, so
							// the log can be replayed as a batch script.
							if (scriptmode)
								text += CommonAPI.NEWLINE + "GO" + CommonAPI.NEWLINE;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.Exc(ex);
			}
			return (text, tornevo.Core.Configuration.Now);
		}

		public static DateTime LogCommand(DbDataAdapter value)
		{
			// Adapter commands that are not set are null and produce no text, because
			// PrepareLogCommand checks for null.
			LogCommand(value.SelectCommand);
			LogCommand(value.InsertCommand);
			LogCommand(value.UpdateCommand);
			LogCommand(value.DeleteCommand);
			return Now;
		}
		public static void LogCommand(DateTime? d)
		{
		}

		/// <summary>
		/// Renders a parameter value as a T-SQL literal. Null or DBNull gives NULL, and the case is
		/// picked from GetSqlDbType. For example, the string O'Brien becomes 'O''Brien', decimal
		/// 3.456 becomes 3.46, and a DateTime becomes '2020-01-02 13:45:00' style text.
		/// </summary>
		public static string ParameterValueForSQL(this DbParameter sp)
		{
			string result = "";
			if (sp.Value == null || sp.Value is System.DBNull) return "NULL";
			switch (sp.GetSqlDbType())
			{
				case System.Data.SqlDbType.Date:
					result = "'" + ((DateTime)sp.Value).ToString("yyyy-MM-dd") + "'";
					break;
				case System.Data.SqlDbType.Char:
				case System.Data.SqlDbType.DateTimeOffset:
				case System.Data.SqlDbType.NChar:
				case System.Data.SqlDbType.NText:
				case System.Data.SqlDbType.NVarChar:
				case System.Data.SqlDbType.Text:
				case System.Data.SqlDbType.VarChar:
				case System.Data.SqlDbType.Xml:
				case System.Data.SqlDbType.Time:
					result = "'" + sp.Value.ToString().Replace("'", "''") + "'";
					break;
				case System.Data.SqlDbType.Decimal:
				case System.Data.SqlDbType.Money:
					decimal dvalue = (decimal)sp.Value;
					// The fixed "0.00" format rounds to two decimals and uses the invariant
					// culture, so the decimal separator is always a dot.
					result = dvalue.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
					break;
				case System.Data.SqlDbType.Float:
					double fvalue = (double)sp.Value;
					result = fvalue.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
					break;
				case System.Data.SqlDbType.DateTime:
				case System.Data.SqlDbType.DateTime2:
					var val = sp.Value;
					// A SqlDateTime is unwrapped first, because casting the boxed value straight
					// to DateTime would throw.
					if (val is System.Data.SqlTypes.SqlDateTime)
					{
						var sdt = (System.Data.SqlTypes.SqlDateTime)val;
						val = sdt.Value;
					}
					result = "'" + ((DateTime)val).ToString("yyyy-MM-dd HH:mm:ss") + "'";
					break;
				case System.Data.SqlDbType.Bit:
					bool bvalue = false;
					// The value's text is parsed, so "True" gives 1; text that does not parse
					// leaves false, which gives 0.
					bool.TryParse(sp.Value.ToString(), out bvalue);
					result = (bvalue == true) ? "1" : "0";
					break;
				default:
					// Enum values are written as their integer, not their name.
					if (sp.Value != null && sp.Value.GetType().IsEnum)
					{
						result = ((int)sp.Value).ToString();
						break;
					}
					result = sp.Value.ToString().Replace("'", "''");
					break;
			}

			return result;
		}

		/// <summary>
		/// Returns true when there are no parameters at all, and false only when parameters exist
		/// and every value is null.
		/// </summary>
		public static bool HasAnyParameterValue(this DbCommand cmd)
		{
			if (cmd.Parameters != null && cmd.Parameters.Count > 0)
			{
				var param_ar = cmd.Parameters.Cast<DbParameter>().ToList();
				if (param_ar.All(x => x.Value == null))
					return false;
			}
			return true;
		}

		public static string CommandAsSql(this DbCommand cmd)
		{
			var r = cmd.CommandText;
			var tokens = Regex.Split(r, @"([\s,])").ToList();
			if (cmd.Parameters != null && cmd.Parameters.Count > 0)
			{
				var param_ar = cmd.Parameters.Cast<DbParameter>().ToList();
				foreach (var p in param_ar)
				{
					var pName = p.ParameterName;
					// Names stored without the @ prefix are still matched, so a parameter named id
					// replaces the token @id.
					if (!pName.StartsWith("@"))
					{
						pName = "@" + pName;
					}
					if (p != null)
					{
						var replaceString = ParameterValueForSQL(p);
						var indices = GetAllIndices(tokens, pName);
						foreach(var i in indices)
						{
							tokens[i] = replaceString;
						}
					}
				}

				var str = string.Join("", tokens);
				return str;

			}
			return r;
		}

		public static List<int> GetAllIndices(List<string> tokens, string pname)
		{
			List<int> indices = new List<int>();
			for(int i = 0; i < tokens.Count; i++)
			{
				if (tokens[i] == pname)
				{
					indices.Add(i);
				}
			}
			return indices;
		}

		/// <summary>
		/// Starts the log context, rewrites the command for the proc proxy when remote (unless a
		/// non-SQL Server connection is forced), and runs the reader. On failure, a DbException is
		/// also handed to the connection's handler; then the error is recorded on the context,
		/// logged and rethrown with its stack intact.
		/// </summary>
		public static System.Data.Common.DbDataReader __ExecuteReader(this System.Data.Common.DbCommand value, LogCommandContext logContext, ConnSqlCommandBehavior? commandBehavior = null, ConnBase forceConn = null)
		{
			try
			{
				// A behaviour set on the log context overrides the argument; with neither, the default.
				var behaviour = logContext.ConnSqlCommandBehavior ?? commandBehavior ?? ConnSqlCommandBehavior.Default;
				logContext.Start(value, behaviour, conn.DbStats);
				if (ConnBase.RemoteDB && (forceConn == null || forceConn is ConnSqlServer))
					Configuration.conn_server.TransformForProcProxy(false, value);
				var r = value.ExecuteReader(behaviour.GetCommandBehavior());
				logContext?.PostExecute();
				return r;
			}
			catch (Exception ex)
			{
				if (ex is DbException)
				{
					Configuration.conn.HandleExc(ex as DbException);
				}
				logContext.CatchedException(ex);
				Log.Exc(ex);

				throw;
			}
		}

		public static int __ExecuteNonQuery(this System.Data.Common.DbCommand value, bool no_transform = false)
		{
			try
			{
				DateTime? d = null;
				if (Configuration.LogQueries)
				{
					d = LogCommand(value);
				}

				int r = 0;

				// When a transaction is active, a command on another connection is moved to a
				// connection from the Db factory, and then the current transaction is attached.
				// With no transaction, Transaction is set to null.
				if (ConnBase.CurrentTransaction != null && (value.Connection != ConnBase.CurrentTransaction.Connection)) // Ad-hoc insert check
					value.Connection = conn.Db.DbConnection();
				value.Transaction = ConnBase.CurrentTransaction;

				// When the proxy rewrite applies, the command is run as a scalar, and an int
				// result such as a new identity is returned in place of a row count; any non-int
				// result gives 0.
				if (ConnBase.RemoteDB && !no_transform && Configuration.conn_server.TransformForProcProxy(true, value))
				{
					var retval = value.ExecuteScalar();
					if (retval is int) { var an_id = (int)retval; r = an_id; }
					else r = default;
				}
				else
				{
					r = value.ExecuteNonQuery();
				}
				if (Configuration.LogQueries)
				{
					LogCommand(d);
				}
				return r;
			}
			catch (Exception ex)
			{
				if (ex is DbException)
				{
					Configuration.conn.HandleExc(ex as DbException);
				}
				Log.Exc(ex);

				throw;
			}
		}

		public static int _Update(this System.Data.Common.DbDataAdapter value, DataRow[] dataRows)
		{
			DateTime? d = null;
			if (Configuration.LogQueries)
			{
				d = LogCommand(value);
			}
			if (ConnBase.RemoteDB)
			{
				(value as SqlDataAdapter).RowUpdating -= SqlCeExtensions_RowUpdating;
				(value as SqlDataAdapter).RowUpdating += SqlCeExtensions_RowUpdating;
			}
			var r = value.Update(dataRows);
			if (ConnBase.ConnContext.DBAudit != null)
			{
				var metadata = SQLParser.GetSqlMetadata(value.UpdateCommand.CommandText);
				var tableName = metadata.FromTable;

				// The audit receives the update command's parameters after the update has run.
				ConnBase.ConnContext.DBAudit.HandleAuditTables(value.UpdateCommand.Parameters.Cast<DbParameter>().ToArray());
			}
			if (Configuration.LogQueries)
			{
				LogCommand(d);
			}
			var inserted_code = value.InsertCommand.Parameters.Cast<DbParameter>().FirstOrDefault((p) => p.ParameterName == "@inserted_code");
			if (inserted_code != null)
			{
				value.InsertCommand.Parameters.Remove(inserted_code);

			}
			return inserted_code != null && inserted_code.Value is int ? (int)inserted_code.Value : r;
		}
		/// <summary>
		/// Same flow as the row-array overload, but the handler is attached without checking
		/// RemoteDB, and no audit step runs.
		/// </summary>
		public static int _Update(this System.Data.Common.DbDataAdapter value, DataTable dataTable)
		{
			DateTime? d = null;
			if (Configuration.LogQueries)
			{
				d = LogCommand(value);
			}
			(value as SqlDataAdapter).RowUpdating -= SqlCeExtensions_RowUpdating;
			(value as SqlDataAdapter).RowUpdating += SqlCeExtensions_RowUpdating;

			var r = value.Update(dataTable);
			if (Configuration.LogQueries)
			{
				LogCommand(d);
			}
			var inserted_code = value.InsertCommand.Parameters.Cast<DbParameter>().FirstOrDefault((p) => p.ParameterName == "@inserted_code");
			if (inserted_code != null)
			{
				value.InsertCommand.Parameters.Remove(inserted_code);

			}
			return inserted_code != null && inserted_code.Value is int ? (int)inserted_code.Value : r;
		}
		/// <summary>
		/// Rewrites the select text for identifiers first, then checks permissions, which may
		/// rewrite it again. The final text is stored back on the command, and the result of the
		/// permission check is returned.
		/// </summary>
		public static bool CheckForPermissionsAndTransformQuery(DbDataAdapter value)
		{
			var query = value.SelectCommand.CommandText;
			conn.TransformIdentifiers(ref query);
			var r = conn.CheckQueryForPermissions(ref query, null, ConnBase.RemoteDB);

			value.SelectCommand.CommandText = query;
			return r;
		}
		static void SqlCeExtensions_RowUpdating(object sender, SqlRowUpdatingEventArgs e)
		{
			if (e.StatementType == System.Data.StatementType.Insert && e.Command.CommandType == System.Data.CommandType.Text)
			{
				var retval = MSSqlExtensions.TransformInsert<System.Data.SqlClient.SqlParameter>(e.Command);
				e.Command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@inserted_code", System.Data.SqlDbType.Int) { Value = retval });
				e.Status = System.Data.UpdateStatus.SkipCurrentRow;
			}
			else if (e.StatementType == System.Data.StatementType.Update && e.Command.CommandType == System.Data.CommandType.Text)
			{
				var metadata = SQLParser.GetSqlMetadata(e.Command.CommandText);
				var table_name = metadata.FromTable;
				var where_clause = metadata.WhereClause;
				var where_param_ar = new List<System.Data.SqlClient.SqlParameter>();
				e.Command.Parameters.Cast<System.Data.SqlClient.SqlParameter>()
					.Where(p => metadata.WhereColumnNames.Contains(p.ParameterName))
					.ToList().ForEach((p) => where_param_ar.Add(new System.Data.SqlClient.SqlParameter(p.ParameterName, p.SqlDbType) { Value = p.Value }));
				var set_param_ar = new List<System.Data.SqlClient.SqlParameter>();
				e.Command.Parameters.Cast<System.Data.SqlClient.SqlParameter>()
					.Where(p => metadata.SetColumnNames.Contains(p.SourceColumn))
					.ToList().ForEach((p) => set_param_ar.Add(new System.Data.SqlClient.SqlParameter("@" + p.SourceColumn, p.DbType) { SqlDbType = p.SqlDbType, Value = p.Value }));

				// we need to skip the update because has been rewritten as a local record update
				e.Status = System.Data.UpdateStatus.SkipCurrentRow;

				conn.UpdateLocalRecords(table_name, where_clause, set_param_ar.ToArray(), true, null, false, null, where_param_ar.ToArray());
			}
		}
		public static int TransformInsert<T>(DbCommand insertcommand) where T : DbParameter
		{
			var metadata = SQLParser.GetSqlMetadata(insertcommand.CommandText);
			var table_name = metadata.FromTable;
			var insert_spc = new List<DbParameter>();

			insertcommand.Parameters.Cast<DbParameter>()
				.Where(p => p.SourceColumn != null)
				.ToList().ForEach((p) => insert_spc.Add(conn.Db.DbParameter<T>("@" + p.SourceColumn, p.Value, p.GetSqlDbType())));

			var retval = conn.InsertLocalRecord(table_name, insert_spc.ToArray(), IdentityInsert.No);
			return retval;
		}
		/// <summary>
		/// Uses a scratch SqlParameter so that SqlClient's own DbType-to-SqlDbType mapping does the
		/// conversion. Date and Time are forced to DateTime. If the mapping throws, the scratch
		/// parameter's default type is returned.
		/// </summary>
		public static SqlDbType GetSqlDbType(this DbParameter dbparameter)
		{
			var sparam = new System.Data.SqlClient.SqlParameter();
			try
			{
				if (dbparameter.DbType == System.Data.DbType.Date || dbparameter.DbType == System.Data.DbType.Time)
					sparam.SqlDbType = System.Data.SqlDbType.DateTime;
				else
					sparam.DbType = dbparameter.DbType;
			}
			catch (Exception) { }

			return sparam.SqlDbType;
		}
		public static void SetSqlDbType(this SqlParameter dbparameter, SqlDbType sqldbtype)
		{
			dbparameter.SqlDbType = sqldbtype;
		}
	}
}
