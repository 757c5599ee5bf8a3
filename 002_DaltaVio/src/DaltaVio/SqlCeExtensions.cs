/*
 * Wraps ADO.NET command and data-adapter calls in extension methods. Each wrapper can log the
 * statement with its parameter values inlined and its elapsed time, and enlists the work in the
 * shared current transaction. When the connection is remote, inserts and updates go into local
 * records instead of to the server. _Fill also runs a permission check, which may rewrite the
 * select text, and keeps a result cache keyed on the query and its parameters. After an update,
 * the new identity comes from SELECT @@IDENTITY locally, or remotely from an @inserted_code
 * parameter that the RowUpdating handler leaves on the command. SqlEngine forwards maintenance
 * calls to a SQL Server Compact engine.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Linq;
using DaltaVio.Caching;
using DaltaVio.Sql;
using System.Data;

namespace DaltaVio
{
    /// <summary>
    /// Every public wrapper reads the global Conn flags (LogQueries, RemoteDB, CurrentTransaction)
    /// on each call, so the same call acts differently as that shared state changes.
    /// </summary>
    public static class SqlCeExtensions
    {
        /// <summary>
        /// Writes the statement text and returns the start time that the caller later passes to
        /// Log(DateTime?). A null command is ignored, and the current time is still returned.
        /// </summary>
        public static DateTime Log(System.Data.Common.DbCommand command)
        {
            try
            {
                if (command != null)
                {
                    string message;
                    // Any SqlParameter selects the SqlClient renderer and the true output flag. A
                    // command with no parameters at all has a count of 0, so it takes the SQL
                    // Compact branch.
                    if (command.Parameters.OfType<SqlParameter>().Count() > 0)
                    {
                        message = command.CommandAsSql();
                        // The renderers return null when every parameter value is null, and then
                        // nothing is written.
                        if (message != null)
                            Utils.WriteLine(message, true);
                    }
                    else
                    {
                        message = command.CommandAsSqlCe();
                        if (message != null)
                            Utils.WriteLine(message, false);
                    }
                }
            }
            catch (Exception)
            {
                return MetaData.Now;
            }

            return MetaData.Now;
        }

        /// <summary>
        /// Logs all four adapter commands in turn. Commands the adapter does not define are null
        /// and are skipped by the null check in Log(DbCommand).
        /// </summary>
        static DateTime Log(System.Data.Common.DbDataAdapter value)
        {
            Log(value.SelectCommand);
            Log(value.InsertCommand);
            Log(value.UpdateCommand);
            Log(value.DeleteCommand);
            return MetaData.Now;
        }

        /// <summary>
        /// The elapsed time covers only the ExecuteReader call, not the later reading of rows from
        /// the returned reader.
        /// </summary>
        public static System.Data.Common.DbDataReader _ExecuteReader(this System.Data.Common.DbCommand value)
        {
            DateTime? d = null;

            if (Conn.LogQueries)
            {
                d = Log(value);
            }

            var result = value.ExecuteReader();

            if (Conn.LogQueries)
            {
                Log(d);
            }

            return result;
        }

        public static int _ExecuteNonQuery(this System.Data.Common.DbCommand value)
        {
            DateTime? d = null;
            if (Conn.LogQueries)
            {
                d = Log(value);
            }
            int result = 0;
            // On a remote connection, a plain-text INSERT is never executed. Its parameters are
            // rebuilt into a local insert, and the result is InsertLocalRecord's return value, not
            // a row count.
            if (Conn.RemoteDB && value.CommandType == System.Data.CommandType.Text && value.CommandText.Contains("INSERT INTO"))
            {
                result = TransformInsert<SqlParameter>(value as SqlCommand);
            }
            else
            {
                // A command's Transaction must belong to its Connection, so a command bound
                // elsewhere is first moved to Db.DbConnection(). When CurrentTransaction is null,
                // Transaction is simply cleared and the connection is left alone.
                if (Conn.CurrentTransaction != null && value.Connection != Conn.CurrentTransaction.Connection) value.Connection = Db.DbConnection();
                value.Transaction = Conn.CurrentTransaction;
                result = value.ExecuteNonQuery();
            }

            if (Conn.LogQueries)
            {
                Log(d);
            }

            return result;
        }

        /// <summary>
        /// Prints elapsed seconds with two decimals in the invariant culture. For example, a start
        /// 1.234 s ago prints "Total Seconds: 1.23". A null start, meaning logging was off, prints
        /// nothing.
        /// </summary>
        private static void Log(DateTime? d)
        {
            if (d != null)
                DaltaVio.Utils.WriteLine($"Total Seconds: {(MetaData.Now - d.Value).TotalSeconds.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)}", true);
        }

        public static int _Fill(this System.Data.Common.DbDataAdapter value, System.Data.DataTable dataTable)
        {
            DateTime? d = null;
            if (Conn.LogQueries)
            {
                d = Log(value);
            }

            bool RunQuery = true;
            CacheItem<List<object[]>> cache = null;
            // The permission check runs before the cache key is built, so the key uses the
            // possibly rewritten command text. When the check returns true, RunQuery is false: the
            // cache is bypassed and stays null, and nothing is stored after the fill.
            RunQuery = !CheckForPermissionsAndTransformQuery(value);

            if (RunQuery)
            {
                cache = new CacheItem<List<object[]>>();
                // The key combines the command text with all select parameters, so the same text
                // with different parameter values gets a separate entry.
                cache.SetKeyFromQuery(value.SelectCommand.CommandText, value.SelectCommand.Parameters.Cast<DbParameter>().ToArray());
                if (cache.GetOrFalse())
                {
                    // The cached rows are bare object arrays, so an empty table first gets its
                    // columns from the adapter's schema. Otherwise, setting ItemArray would have
                    // no columns to map the values onto.
                    if (dataTable.Columns.Count == 0)
                    {
                        value.FillSchema(dataTable, System.Data.SchemaType.Mapped);
                    }
                    cache.CachedValue.ToList().ForEach(p =>
                    {
                        DataRow row = dataTable.NewRow();
                        row.ItemArray = p;
                        dataTable.Rows.Add(row);
                    });
                    if (Conn.LogQueries)
                    {
                        Log(d);
                    }
                    // On a cache hit, the database is not queried. The count returned is the
                    // number of cached rows appended.
                    return cache.CachedValue.Count;
                }
            }

            // Only the local path enlists the select command in the current transaction.
            if (!Conn.RemoteDB)
            {
                if (Conn.CurrentTransaction != null && value.SelectCommand.Connection != Conn.CurrentTransaction.Connection) value.SelectCommand.Connection = Db.DbConnection();
                value.SelectCommand.Transaction = Conn.CurrentTransaction;
            }

            int result = (value.Fill(dataTable));
            if (cache != null)
            {
                // Stores the rows as object arrays, so a later hit can rebuild them without
                // querying.
                cache.Set(dataTable.Rows.Cast<DataRow>().Select(p => p.ItemArray).ToList());
            }

            if (Conn.LogQueries)
            {
                Log(d);
            }

            return result;
        }
        /// <summary>
        /// Passes the select text by reference to the permission check and writes any rewritten
        /// text back onto the command before returning the check's result.
        /// </summary>
        static bool CheckForPermissionsAndTransformQuery(DbDataAdapter value)
        {
            var cmd = value.SelectCommand.CommandText;
            bool RunQuery = Program.conn.CheckQueryForPermissions(ref cmd, Conn.RemoteDB);
            value.SelectCommand.CommandText = cmd;
            return RunQuery;
        }

        public static int _Update(this DbDataAdapter value, DataTable dataTable)
        {
            DateTime? d = null;
            if (Conn.LogQueries)
            {
                d = Log(value);
            }

            // Removing the handler before adding it keeps exactly one subscription, even when the
            // same adapter is updated many times. The handler writes inserts and updates locally
            // and skips the server call for those rows.
            if (Conn.RemoteDB)
            {
                (value as SqlDataAdapter).RowUpdating -= SqlCeExtensions_RowUpdating;
                (value as SqlDataAdapter).RowUpdating += SqlCeExtensions_RowUpdating;
            }
            else
            {
                // Only the insert and update commands are enlisted. The delete command keeps
                // whatever connection and transaction it already has.
                if (Conn.CurrentTransaction != null && value.InsertCommand.Connection != Conn.CurrentTransaction.Connection) value.InsertCommand.Connection = Db.DbConnection();
                value.InsertCommand.Transaction = Conn.CurrentTransaction;
                if (Conn.CurrentTransaction != null && value.UpdateCommand.Connection != Conn.CurrentTransaction.Connection) value.UpdateCommand.Connection = Db.DbConnection();
                value.UpdateCommand.Transaction = Conn.CurrentTransaction;
            }
            int result = value.Update(dataTable);

            if (Conn.LogQueries)
            {
                Log(d);
            }

            if (!Conn.RemoteDB)
            {
                // On the local path, the return value may be a new identity rather than the row
                // count; see SqlCeIndetity.
                return SqlCeIndetity(value, dataTable.Rows.Cast<DataRow>().ToArray(), result);
            }

            // The RowUpdating handler adds @inserted_code to the command it receives. It is read
            // and removed here from InsertCommand, so a later call does not find a stale value.
            DbParameter insertedCodeParam = value.InsertCommand.Parameters.Cast<DbParameter>().FirstOrDefault(p => p.ParameterName == "@inserted_code");
            if (insertedCodeParam != null)
            {
                value.InsertCommand.Parameters.Remove(insertedCodeParam);
            }

            // Returns the local insert's value when the parameter exists and holds an int. In
            // every other case it returns the adapter's own count.
            return insertedCodeParam == null || !(insertedCodeParam.Value is int) ? result : (int)insertedCodeParam.Value;
        }
        /// <summary>
        /// Only rebinds the insert and update connections when a transaction is active. This
        /// overload attaches no RowUpdating handler and returns the adapter's count unchanged.
        /// </summary>
        public static int _Update(this DbDataAdapter value, DataSet dataSet, string srcTable)
        {
            DateTime? d = null;
            if (Conn.LogQueries)
            {
                d = Log(value);
            }
            if (!Conn.RemoteDB)
            {
                if (Conn.CurrentTransaction != null && value.InsertCommand.Connection != Conn.CurrentTransaction.Connection) value.InsertCommand.Connection = Db.DbConnection();
                if (Conn.CurrentTransaction != null && value.UpdateCommand.Connection != Conn.CurrentTransaction.Connection) value.UpdateCommand.Connection = Db.DbConnection();
            }
            int result = value.Update(dataSet, srcTable);

            if (Conn.LogQueries)
            {
                Log(d);
            }

            return result;
        }
        /// <summary>
        /// Works like the DataTable overload, and also passes the update command's parameters to
        /// the audit handler when ConnContext.DBAudit is set.
        /// </summary>
        public static int _Update(this DbDataAdapter value, DataRow[] dataRows)
        {
            DateTime? d = null;
            if (Conn.LogQueries)
            {
                d = Log(value);
            }

            if (Conn.RemoteDB)
            {
                (value as SqlDataAdapter).RowUpdating -= SqlCeExtensions_RowUpdating;
                (value as SqlDataAdapter).RowUpdating += SqlCeExtensions_RowUpdating;
            }
            else
            {
                if (Conn.CurrentTransaction != null && value.InsertCommand.Connection != Conn.CurrentTransaction.Connection) value.InsertCommand.Connection = Db.DbConnection();
                value.InsertCommand.Transaction = Conn.CurrentTransaction;
                if (Conn.CurrentTransaction != null && value.UpdateCommand.Connection != Conn.CurrentTransaction.Connection) value.UpdateCommand.Connection = Db.DbConnection();
                value.UpdateCommand.Transaction = Conn.CurrentTransaction;
            }
            int result = value.Update(dataRows);

            if (Conn.ConnContext.DBAudit != null)
            {
                SQLParser.SQLMetadata md = SQLParser.GetSqlMetadata(value.UpdateCommand.CommandText);
                string tableName = md.FromTable;
                // Runs after the adapter's Update, so the audit handler receives the parameters as
                // the adapter left them after the last row.
                Conn.ConnContext.DBAudit.HandleAuditTables(value.UpdateCommand.Parameters.Cast<DbParameter>().ToArray());
            }

            if (Conn.LogQueries)
            {
                Log(d);
            }

            if (!Conn.RemoteDB)
            {
                return SqlCeIndetity(value, dataRows, result);
            }

            DbParameter insertedCodeParam = value.InsertCommand.Parameters.Cast<DbParameter>().FirstOrDefault(p => p.ParameterName == "@inserted_code");
            if (insertedCodeParam != null)
            {
                value.InsertCommand.Parameters.Remove(insertedCodeParam);
            }

            return insertedCodeParam == null || !(insertedCodeParam.Value is int) ? result : (int)insertedCodeParam.Value;
        }
        static int SqlCeIndetity(DbDataAdapter value, DataRow[] dataRows, int u)
        {
            if (dataRows.Length > 0 && (int)dataRows[0].ItemArray[0] < 0)
            {
                DbCommand retrieveid = DaltaVio.Sql.Db.DbCommand("SELECT @@IDENTITY;", value.InsertCommand.Connection);
                retrieveid.Transaction = Conn.CurrentTransaction;
                if (Conn.LogQueries) Log(retrieveid);
                object obj = retrieveid.ExecuteScalar();
                if (!(obj is System.DBNull))
                    return int.Parse(obj.ToString());
            }
            return u;
        }

        static void SqlCeExtensions_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
        {
        }
        /// <summary>
        /// Handles only plain-text statements. Deletes and stored procedures fall through, and the
        /// adapter runs them as usual.
        /// </summary>
        static void SqlCeExtensions_RowUpdating(object sender, SqlRowUpdatingEventArgs e)
        {
            if (e.StatementType == StatementType.Insert && e.Command.CommandType == CommandType.Text)
            {
                // Writes the row locally and records the value InsertLocalRecord returns as
                // @inserted_code. SkipCurrentRow then stops the adapter from sending the insert to
                // the server.
                int i = TransformInsert<SqlParameter>(e.Command);

                e.Command.Parameters.Add(new SqlParameter("@inserted_code", SqlDbType.Int) { Value = i });
                e.Status = UpdateStatus.SkipCurrentRow;
            }
            else if (e.StatementType == StatementType.Update && e.Command.CommandType == CommandType.Text)
            {
                // The parsed statement supplies the table, the raw WHERE text and the column lists
                // that pick out which parameters belong to WHERE and which to SET.
                var md = SQLParser.GetSqlMetadata(e.Command.CommandText);
                string tableName = md.FromTable;
                string whereClause = md.WhereClause;

                List<SqlParameter> where_param_ar = new List<SqlParameter>();

                var cParam = e.Command.Parameters;
                (from SqlParameter p in cParam
                 where md.WhereColumnNames.Contains(p.ParameterName)
                 select p).ToList().ForEach(p =>
                    {
                        // Parameters are copied into new SqlParameter objects because a
                        // SqlParameter can belong to only one parameter collection. WHERE
                        // parameters keep their original names.
                        where_param_ar.Add(new SqlParameter(p.ParameterName, p.SqlDbType) { Value = p.Value });
                    });

                List<SqlParameter> set_param_ar = new List<SqlParameter>();

                (from SqlParameter p in cParam
                 where md.SetColumnNames.Contains(p.SourceColumn)
                 select p).ToList().ForEach(p =>
                 {
                     // SET parameters are renamed after their source column. For example, a
                     // parameter "@p3" with SourceColumn "Name" becomes "@Name", with its type and
                     // value copied.
                     set_param_ar.Add(new SqlParameter("@" + p.SourceColumn, p.DbType) { SqlDbType = p.SqlDbType, Value = p.Value });
                 });

                // The row is skipped on the server and its changes are applied through
                // UpdateLocalRecords instead.
                e.Status = UpdateStatus.SkipCurrentRow;
                Program.conn.UpdateLocalRecords(tableName, whereClause, set_param_ar.ToArray(), true, null, false, null, where_param_ar.ToArray(), true);
            }
        }

        /// <summary>
        /// Rebuilds an INSERT as a local insert into the parsed target table. Each parameter
        /// becomes a T named "@" plus its source column, with its value and a type from
        /// GetSqlDbType. Parameters whose SourceColumn is null are left out.
        /// </summary>
        public static int TransformInsert<T>(DbCommand insertcommand) where T : DbParameter
        {
            var md = SQLParser.GetSqlMetadata(insertcommand.CommandText);
            string tableName = md.FromTable;
            List<DbParameter> insert_param_ar = new List<DbParameter>();
            insertcommand.Parameters.Cast<DbParameter>().Where(p => p.SourceColumn != null).ToList().ForEach(p =>
            {
                insert_param_ar.Add(Db.DbParameter<T>("@" + p.SourceColumn, p.Value, DaltaVio.Sql.Db.GetSqlDbType(p)));
            });
            return Program.conn.InsertLocalRecord(tableName, insert_param_ar.ToArray(), IdentityInsert.No);
        }

        /// <summary>
        /// Builds a readable copy of the statement with the values written in, for logging only.
        /// </summary>
        public static string CommandAsSqlCe(this DbCommand sc)
        {
            IEnumerable<System.Data.SqlServerCe.SqlCeParameter> sp = sc.Parameters.Cast<SqlCeParameter>();

            // Returns null when there are parameters but every Value is null. DBNull.Value is not
            // null, so it counts as a value.
            if (sp.Count() > 0 && sp.Where(p => p.Value != null).Count() == 0) return null;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.AppendLine(sc.CommandText);

            switch (sc.CommandType)
            {
                case CommandType.Text:

                    string cmdText = sc.CommandText;
                    foreach (SqlCeParameter p in sp)
                    {
                        try
                        {
                            // The checks look at the original text, and the replacements work on
                            // the builder. Only the first matching pattern is used, and every
                            // occurrence of it is replaced. For example, in "a = @id AND (b =
                            // @id)", " @id)" matches first and is replaced, while "= @id AND"
                            // keeps its placeholder. The trailing delimiters keep "@p1" from
                            // matching inside "@p10".
                            if (cmdText.Contains("(" + p.ParameterName + ")"))
                                sb.Replace("(" + p.ParameterName + ")", "(" + p.ParameterValueForSQL() + ")");
                            else if (cmdText.Contains("(" + p.ParameterName + ","))
                                sb.Replace("(" + p.ParameterName + ",", "(" + p.ParameterValueForSQL() + ",");
                            else if (cmdText.Contains(" " + p.ParameterName + ","))
                                sb.Replace(" " + p.ParameterName + ",", " " + p.ParameterValueForSQL() + ",");
                            else if (cmdText.Contains(" " + p.ParameterName + ")"))
                                sb.Replace(" " + p.ParameterName + ")", " " + p.ParameterValueForSQL() + ")");
                            else if (cmdText.Contains(" " + p.ParameterName + " "))
                                sb.Replace(" " + p.ParameterName + " ", " " + p.ParameterValueForSQL() + " ");
                        }
                        catch (Exception) { }
                    }
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            // Breaks lists onto separate lines. String literals that contain ", " are split the
            // same way.
            sb.Replace(", ", ",\n");
            return sb.ToString();
        }
        /// <summary>
        /// Same rendering as CommandAsSqlCe, for SqlClient parameters.
        /// </summary>
        public static string CommandAsSql(this DbCommand sc)
        {
            IEnumerable<System.Data.SqlClient.SqlParameter> sp = sc.Parameters.Cast<SqlParameter>();

            if (sp.Count() > 0 && sp.Where(p => p.Value != null).Count() == 0) return null;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.AppendLine(sc.CommandText);

            switch (sc.CommandType)
            {
                case CommandType.Text:

                    string cmdText = sc.CommandText;
                    foreach (SqlParameter p in sp)
                    {
                        try
                        {
                            if (cmdText.Contains("(" + p.ParameterName + ")"))
                                sb.Replace("(" + p.ParameterName + ")", "(" + p.ParameterValueForSQL() + ")");
                            else if (cmdText.Contains("(" + p.ParameterName + ","))
                                sb.Replace("(" + p.ParameterName + ",", "(" + p.ParameterValueForSQL() + ",");
                            else if (cmdText.Contains(" " + p.ParameterName + ","))
                                sb.Replace(" " + p.ParameterName + ",", " " + p.ParameterValueForSQL() + ",");
                            else if (cmdText.Contains(" " + p.ParameterName + ")"))
                                sb.Replace(" " + p.ParameterName + ")", " " + p.ParameterValueForSQL() + ")");
                            else if (cmdText.Contains(" " + p.ParameterName + " "))
                                sb.Replace(" " + p.ParameterName + " ", " " + p.ParameterValueForSQL() + " ");
                        }
                        catch (Exception) { }
                    }
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            sb.Replace(", ", ",\n");
            return sb.ToString();
        }

        /// <summary>
        /// Turns a parameter value into a SQL literal for the log text. Null and DBNull both become
        /// NULL, and the cases are chosen by SqlDbType.
        /// </summary>
        public static string ParameterValueForSQL(this SqlCeParameter sp)
        {
            string val = "";

            if (sp.Value == null || sp.Value is System.DBNull) return "NULL";

            switch (sp.SqlDbType)
            {
                case System.Data.SqlDbType.Decimal:
                case System.Data.SqlDbType.Money:
                    // Rounds to two decimals with a '.' separator in every culture. For example,
                    // 3.14159 becomes "3.14".
                    val = ((decimal)sp.Value).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case System.Data.SqlDbType.Float:
                    val = ((double)sp.Value).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case System.Data.SqlDbType.Char:
                case System.Data.SqlDbType.NChar:
                case System.Data.SqlDbType.NText:
                case System.Data.SqlDbType.NVarChar:
                case System.Data.SqlDbType.Text:
                case System.Data.SqlDbType.VarChar:
                case System.Data.SqlDbType.Xml:
                case System.Data.SqlDbType.Time:
                case System.Data.SqlDbType.DateTimeOffset:
                    // Single quotes are doubled inside the quotes, so O'Brien becomes 'O''Brien'.
                    // Time and DateTimeOffset values are quoted using their own ToString output.
                    val = "'" + sp.Value.ToString().Replace("'", "''") + "'";
                    break;
                case System.Data.SqlDbType.Date:
                    val = "'" + ((DateTime)sp.Value).ToString("yyyy-MM-dd") + "'";
                    break;
                case System.Data.SqlDbType.DateTime:
                case System.Data.SqlDbType.DateTime2:
                    val = "'" + ((DateTime)sp.Value).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                    break;
                case System.Data.SqlDbType.Bit:
                    bool bo = false;
                    // The value's text goes through bool.TryParse, so a bool true gives 1. Any
                    // text TryParse cannot read gives 0.
                    bool.TryParse(sp.Value.ToString(), out bo);
                    val = bo ? "1" : "0";
                    break;
                default:
                    // Other types are written unquoted, with any single quotes doubled.
                    val = sp.Value.ToString().Replace("'", "''");
                    break;
            }
            return val;
        }
        /// <summary>
        /// Same formatting rules as the SqlCeParameter overload.
        /// </summary>
        public static string ParameterValueForSQL(this SqlParameter sp)
        {
            string val = "";

            if (sp.Value == null || sp.Value is System.DBNull) return "NULL";

            switch (sp.SqlDbType)
            {
                case System.Data.SqlDbType.Decimal:
                case System.Data.SqlDbType.Money:
                    val = ((decimal)sp.Value).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case System.Data.SqlDbType.Float:
                    val = ((double)sp.Value).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case System.Data.SqlDbType.Char:
                case System.Data.SqlDbType.NChar:
                case System.Data.SqlDbType.NText:
                case System.Data.SqlDbType.NVarChar:
                case System.Data.SqlDbType.Text:
                case System.Data.SqlDbType.VarChar:
                case System.Data.SqlDbType.Xml:
                case System.Data.SqlDbType.Time:
                case System.Data.SqlDbType.DateTimeOffset:
                    val = "'" + sp.Value.ToString().Replace("'", "''") + "'";
                    break;
                case System.Data.SqlDbType.Date:
                    val = "'" + ((DateTime)sp.Value).ToString("yyyy-MM-dd") + "'";
                    break;
                case System.Data.SqlDbType.DateTime:
                case System.Data.SqlDbType.DateTime2:
                    val = "'" + ((DateTime)sp.Value).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                    break;
                case System.Data.SqlDbType.Bit:
                    bool bo = false;
                    bool.TryParse(sp.Value.ToString(), out bo);
                    val = bo ? "1" : "0";
                    break;
                default:
                    val = sp.Value.ToString().Replace("'", "''");
                    break;
            }
            return val;
        }
    }

}

namespace DaltaVio.Sql
{
    /// <summary>
    /// Holds one SqlCeEngine and forwards each member straight to it, adding no behaviour of its
    /// own.
    /// </summary>
    public class SqlEngine 
    {
        System.Data.SqlServerCe.SqlCeEngine sqlceengine;

        public SqlEngine()
        {
            sqlceengine = new System.Data.SqlServerCe.SqlCeEngine();
        }

        /// <summary>
        /// The engine is bound to the connection string given here. The parameterless constructor
        /// leaves it unset.
        /// </summary>
        public SqlEngine(string connectionString)
        {
            sqlceengine = new System.Data.SqlServerCe.SqlCeEngine(connectionString);
        }

        public string LocalConnectionString
        {
            get
            {
                return sqlceengine.LocalConnectionString;
            }
        }

        /// <summary>
        /// The engine compacts into the database named by connectionString.
        /// </summary>
        public void Compact(string connectionString)
        {
            sqlceengine.Compact(connectionString);
        }

        public void CreateDatabase()
        {
            sqlceengine.CreateDatabase();
        }

        public void Dispose()
        {
            sqlceengine.Dispose();
        }

        /// <summary>
        /// Both the target connection string and the repair option are passed through to the engine
        /// unchanged.
        /// </summary>
        public void Repair(string connectionString, System.Data.SqlServerCe.RepairOption options)
        {
            sqlceengine.Repair(connectionString, options);
        }

        public void Shrink()
        {
            sqlceengine.Shrink();
        }

        public void Upgrade()
        {
            sqlceengine.Upgrade();
        }

        /// <summary>
        /// The engine upgrades into the database named by destConnectionString. The parameterless
        /// overload upgrades in place.
        /// </summary>
        public void Upgrade(string destConnectionString)
        {
            sqlceengine.Upgrade(destConnectionString);
        }

        public bool Verify()
        {
            return sqlceengine.Verify();
        }

        /// <summary>
        /// Returns the engine's verification result for the chosen option.
        /// </summary>
        public bool Verify(System.Data.SqlServerCe.VerifyOption option)
        {
            return sqlceengine.Verify(option);
        }
    }
}
