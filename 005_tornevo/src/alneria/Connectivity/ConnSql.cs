/*
 * Runs SQL for the application: it builds SELECT, INSERT, UPDATE and DELETE text from table names,
 * where clauses and DbParameter arrays, executes it on connections opened from a connection string
 * inside the shared CurrentTransaction, and returns rows as Dict arrays, DataRow arrays or ORM
 * objects. The read paths (QueryScriptList, QueryScriptToDataRows, SelectRecords) look up a
 * CacheItem keyed by statement and parameters, unless the caller opts out or the query touches a
 * user entity, and store fresh results after execution. Write paths mark DBTasks.Common.DBTouched,
 * and database exceptions are routed through Configuration.conn.HandleExc, which decides whether
 * they are rethrown. Schema and maintenance helpers read INFORMATION_SCHEMA and run DDL through
 * ExecuteScript, and the ORM region turns Dict rows into ORMObject instances together with their
 * custom field values.
 */
using DevExpress.Data.Db;
using DevExpress.Data.Filtering;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.Caching;
using tornevo.Core.Connectivity;
using tornevo.Core.Connectivity.Logging;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using alneria.API;
using DBTasks = alneria.API.DBTasks;
using PersistentData = tornevo.Core.PersistentData;

namespace alneria.Connectivity
{
    /// <summary>
    /// Abstract SQL connection that derived kinds specialise through its virtual and overridden
    /// members. The static SelectRecords, SelectRecord and CountRecordsCreated run against
    /// Configuration.conn (or a passed forceConn), so the configured connection's
    /// LimitRecordsSQLText, ConvertColumnValue and Db factory shape their SQL and results rather
    /// than this instance's.
    /// </summary>
    public abstract class ConnSql : ConnBase
    {
        /// <summary>
        /// Names of tables that CopyTableRecords has already copied; it is read and extended only
        /// when the skip check in CopyTableRecords is active.
        /// </summary>
        public List<string> TableCopied = new List<string>();
        /// <summary>
        /// Combined with a null where_condition in CopyTableRecords to decide whether the
        /// TableCopied skip list is consulted.
        /// </summary>
        bool EnabledIfCopied = false;
        /// <summary>
        /// Per-table cache filled by GetMaxFieldLength: key is the lowercased table name, value
        /// maps each field name, exactly as TableFields reports it, to its maximum character
        /// length.
        /// </summary>
        public Dictionary<string, Dictionary<string, long>> tableFieldMaxCharsLength = new Dictionary<string, Dictionary<string, long>>();
        /// <summary>
        /// Server version settings handed to the DevExpress MsSqlFormatterHelper whenever
        /// FormatFunction renders a function operator.
        /// </summary>
        DevExpress.Data.Db.MsSqlFormatterHelper.MSSqlServerVersion mssqlserver_default = new MsSqlFormatterHelper.MSSqlServerVersion(true, false, null);
        /// <summary>
        /// Passed by ref to SelectRecords as refstatement; because it stays null, SelectRecords
        /// executes the query instead of only returning the generated statement. Assigning it a
        /// non-null value would turn every call that passes it into a SQL-only call that returns no
        /// rows.
        /// </summary>
        protected string refAlwaysNull = null;


        public ConnSql()
        {
        }

        /// <summary>
        /// Maps the enum to the TABLE_TYPE text used by INFORMATION_SCHEMA; any value other than
        /// Table or View throws ArgumentOutOfRangeException.
        /// </summary>
        public override string GetTableType(TableTypeEnum tableType)
        {
            switch (tableType)
            {
                case TableTypeEnum.Table: return "TABLE";
                case TableTypeEnum.View: return "VIEW";
                default: throw new ArgumentOutOfRangeException(nameof(tableType), tableType, null);
            }
        }


        /// <summary>
        /// Splits the script into GO-separated batches and runs each as its own command on one
        /// connection and the current transaction. The return value is the affected-row count of
        /// the last batch that ran, or, with returnidentity, the value read back through
        /// LastInsertedId. The same dbparameters array is attached to every batch, so each batch
        /// may reference any of them.
        /// </summary>
        public override int ExecuteScript(string script, string cstring = null, bool returnidentity = false, DbParameter[] dbparameters = null, bool no_transform = false)
        {
            int result = 0;
            try
            {
                // A null connection string falls back to the one GetCS(false) returns.
                cstring = cstring ?? this.GetCS(false);
                var conn = Db.DbConnection(cstring);
                OpenConn(conn, true);
                var res = 0;
                // Splits where a line holds only GO (any case, optional spaces or tabs) and is
                // preceded by a line break; for example "CREATE ...\nGO\nUPDATE ..." gives two
                // batches. A GO on the very first line has no preceding break and is not treated
                // as a separator.
                string[] statements = Regex.Split(script, @"\r?\n[ \t]*GO[ \t]*(?:\r?\n|$)", RegexOptions.IgnoreCase);
                foreach (var sript_to_execute in statements)
                {
                    // Blank pieces, such as the one left after a trailing GO, are skipped so no
                    // empty command is sent.
                    if (sript_to_execute.Trim() == string.Empty) continue;

                    using (var cmd = conn.CreateCommand())
                    {
                        string txt = sript_to_execute;
                        // Identifiers are transformed per batch, after splitting, so each batch's
                        // text is rewritten independently before it runs.
                        TransformIdentifiers(ref txt);
                        // Every batch joins the shared CurrentTransaction, so the whole script
                        // commits or rolls back with it.
                        cmd.Transaction = CurrentTransaction;
                        cmd.CommandText = txt;
                        if (dbparameters != null)
                            cmd.Parameters.AddRange(dbparameters);

                        try
                        {
                            OpenConn(cmd.Connection, true);

                            // no_transform is passed through to __ExecuteNonQuery, which receives
                            // the already transformed text.
                            res = cmd.__ExecuteNonQuery(no_transform);
                            result = res;
                            // The identity is read only when rows were affected; an insert of one
                            // row whose identity is 1045 makes result 1045 instead of 1, while a
                            // DBNull scalar leaves the row count in place.
                            if (returnidentity && res > 0)
                            {
                                var identity = Db.DbCommand(LastInsertedId, conn);
                                identity.Transaction = CurrentTransaction;
                                object identres = identity.ExecuteScalar();
                                if (!(identres is DBNull)) result = int.Parse(identres.ToString());
                            }

                            // Set after every batch that executed without an exception, regardless
                            // of how many rows it touched.
                            DBTasks.Common.DBTouched = true;
                            if (Configuration.LogQueries)
                                tornevo.Core.Log.WriteAsSqlComment(string.Format("OK {0} rows affected.", res), false, null);
                        }
                        catch (DbException dbe)
                        {
                            // A batch whose DbException is reported as handled, or gets a null
                            // result, is skipped and the loop moves on. A rethrow here leaves the
                            // using block and reaches the outer catch, which calls HandleExc again
                            // for the same exception.
                            var handleResult = Configuration.conn.HandleExc(dbe);
                            if (handleResult != null && !handleResult.Handled) // not handled
                                throw;
                        }
                        catch (Exception e)
                        {
                            // Non-database exceptions are logged here and again by the outer catch
                            // before they leave the method.
                            Log.Exc(e);
                            throw;
                        }
                        // Clearing detaches the shared parameter objects from this command so the
                        // same array can be added to the next batch's command.
                        cmd.Parameters.Clear();
                    }
                }
                // Reached only when every batch finished or was swallowed; an exception that
                // propagates skips this close.
                CloseConnection(conn);
                Log.WriteLineDebug(string.Format("OK \n"), true);
            }
            catch (DbException dbe)
            {
                var handleResult = Configuration.conn.HandleExc(dbe);
                if (handleResult != null && !handleResult.Handled) // not handled
                    throw;
            }
            catch (Exception e)
            {
                Log.Exc(e);
                throw;
            }
            return result;
        }


        /// <summary>
        /// Reads from the init connection string and forces this instance as the executing
        /// connection, so its own overrides format and convert the result.
        /// </summary>
        public override Dict[] SelectInitRecords(string table, string where, DbParameter[] param, bool onlyone, string[] orderby = null, bool nocache = false)
        {
            return SelectRecords(GetCS_INIT(), table, where, param, orderby, onlyone, ref refAlwaysNull, nocache, forceConn: this);
        }

        /// <summary>
        /// Unlike SelectInitRecords, no forceConn is passed, so SelectRecords runs through
        /// Configuration.conn; an empty Dict is returned when nothing matches.
        /// </summary>
        public override Dict SelectInitRecord(string table, string where, DbParameter[] param, string[] orderby = null, bool nocache = false)
        {
            return SelectRecord(GetCS_INIT(), table, where, param, ref refAlwaysNull, orderby, nocache);
        }

        /// <summary>
        /// The Dict of parameters is turned into DbParameters by Db.GetDbParameters before the
        /// shared SelectRecords path is used.
        /// </summary>
        public override Dict[] SelectLocalRecords(string table, string where, Dict param = null, string[] orderby = null, string cstring = null, bool onlyone = false, bool nocache = false, string prefix = null, bool onlyvisible = false, int auditversion_id = -1, LogCommandContext logCommandContext = null)
        {
            var param_array = Db.GetDbParameters(param);
            if (cstring == null)
                cstring = GetCS(false);

            return SelectRecords(cstring, table, where, param_array, orderby, onlyone, ref refAlwaysNull, nocache, auditversion_id, prefix, onlyvisible, logCommandContext: logCommandContext);
        }


        /// <summary>
        /// Returns the first matching row, or an empty Dict when there is none; selected_fields
        /// narrows the SELECT list instead of "*".
        /// </summary>
        public override Dict SelectLocalRecord(string table, string where, DbParameter[] param = null, string[] orderby = null, string cstring = null, bool nocache = false, int auditversion_id = -1, string prefix = null, string[] selected_fields = null)
        {
            if (cstring == null)
                cstring = GetCS(false);

            return SelectRecord(cstring, table, where, param, ref refAlwaysNull, orderby, nocache, auditversion_id, prefix, select_fields: selected_fields);
        }

        /// <summary>
        /// Overload taking ready DbParameters; onlyone makes SelectRecords add a one-row limit.
        /// </summary>
        public override Dict[] SelectLocalRecords(string table, string where, DbParameter[] param, bool onlyone, string[] orderby = null, string cstring = null, bool nocache = false, string prefix = null, bool onlyvisible = false)
        {
            if (cstring == null)
                cstring = GetCS(false);

            return SelectRecords(cstring, table, where, param, orderby, onlyone, ref refAlwaysNull, nocache, prefix: prefix, onlyvisible: onlyvisible);
        }


        /// <summary>
        /// Builds "field=key" and also passes the key, so the other overload appends the key
        /// condition again; key 5 on item_code gives "item_code=5 and item_code = 5".
        /// </summary>
        public override Result DeleteLocalRecord(string table, string primary_key_field, int primary_key, bool cascade, bool harddelete = false, bool checkchildrenecords = false, string cstring = null)
        {
            return DeleteLocalRecord(table, primary_key_field, primary_key, primary_key_field + "=" + primary_key, cascade, harddelete, checkchildrenrecords: checkchildrenecords, cstring: cstring);
        }
        /// <summary>
        /// Deletes by clearing the visibility flag unless harddelete is set, in which case rows are
        /// removed with HardDelete. Returns the affected row count in Result.Number.
        /// </summary>
        public override Result DeleteLocalRecord(string table, string primary_key_field, int? primary_key = null, string where = null, bool cascade = false, bool harddelete = false, bool donttouch = false, bool checkchildrenrecords = false, string cstring = null)
        {
            var affected = 0;

            // VISIBLE = 0
            var param = new List<DbParameter>();
            // The flag column is derived from the key name by replacing "_code" with "_visible",
            // so item_code becomes the parameter item_visible with value false.
            var visible = Db.DbParameter(primary_key_field.Replace("_code", "_visible"), false);
            visible.DbType = DbType.Boolean;
            param.Add(visible);

            // A missing or non-positive key leaves where as given; otherwise the key condition is
            // appended, and an empty where becomes a single space before it.
            if (primary_key.HasValue && primary_key.Value > 0)
            {
                if (string.IsNullOrWhiteSpace(where)) where = " "; else where += " and ";
                where += primary_key_field + " = " + primary_key;
            }

            if (!harddelete)
            {
                // The soft path goes through UpdateLocalRecords with useupdated true, so the
                // updated-at column is also stamped where the table has one.
                affected = UpdateLocalRecords(table, where, param.ToArray(), true, cstring, donttouch: donttouch);
            }
            else
            {
                affected = HardDelete(cstring, table, where, donttouch: donttouch);
            }

            return new Result
            {
                Number = affected
            };
        }


        /// <summary>
        /// Hides every row matching where_replace by setting visible_key to false, and reports the
        /// count as a multi-row delete tagged with the table.
        /// </summary>
        public override DataChange DeleteAll(string table, string where_replace, string visible_key, bool deleteonlyvisible = true)
        {
            var param = new List<DbParameter>();
            var visible = Db.DbParameter();
            visible.DbType = DbType.Boolean;
            visible.ParameterName = visible_key;
            if (deleteonlyvisible == true)
            {
                visible.Value = true;

                // While the parameter still holds true, its SQL literal is baked into the where
                // text, restricting the update to rows that are currently visible. The value is
                // then switched to false for the SET clause, so this order matters: swapping the
                // two lines would put the false literal in the filter.
                where_replace = where_replace + " AND " + visible_key.TrimStart('@') + " = " + visible.ParameterValueForSQL();
            }
            visible.Value = false;

            param.Add(visible);
            // Only the visibility parameter goes in the SET clause; where_replace has to stand on
            // its own literals because no other parameters are passed.
            var affected = UpdateLocalRecords(table, where_replace, param.ToArray());

            DataChange change = new DataChange();
            change.SetMultipleRowsDeleted(affected);
            change.ApplyTag(table);
            return change;
        }




        /// <summary>
        /// Overload that always returns every matching row, with no one-row limit.
        /// </summary>
        public Dict[] SelectLocalRecords(string table, string where, DbParameter[] param, string[] orderby = null, string cstring = null)
        {
            if (cstring == null)
                cstring = GetCS(false);

            return SelectRecords(cstring, table, where, param, orderby, false, ref refAlwaysNull);
        }


        /// <summary>
        /// Prepares a DbDataAdapter over a command on an opened connection, bound to the current
        /// transaction. The connection is not closed here, so the caller fills the adapter while it
        /// is still open. A DbException reported as handled makes the method return null.
        /// </summary>
        public override DbDataAdapter QueryScript(string query, DbParameter[] param, string cstring = null)
        {
            DbDataAdapter da = null;
            try
            {
                if (cstring == null)
                    cstring = GetCS(false);

                var conn = Db.DbConnection(cstring);

                OpenConn(conn, true);

                var cmd = conn.CreateCommand();

                cmd.Transaction = CurrentTransaction;
                cmd.CommandText = query;
                if (param != null)
                {
                    // Parameters are added one by one to the new command.
                    foreach (var p in param) cmd.Parameters.Add(p);
                }

                da = Db.DbDataAdapter(cmd);
            }
            catch (DbException dbe)
            {
                var handleResult = Configuration.conn.HandleExc(dbe);
                if (handleResult != null && !handleResult.Handled) // not handled
                    throw;
            }
            catch (Exception e)
            {
                Log.Exc(e);
                throw;
            }

            return da;
        }

        /// <summary>
        /// Returns the first entry of the first row's Dict when it is already a T, otherwise
        /// default(T). For example a COUNT(*) that comes back as a boxed int read with T = long
        /// yields 0, because the pattern match does no conversion.
        /// </summary>
        public override T QueryScript<T>(string query, DbParameter[] param, string cstring = null, bool nocache = false)
        {
            // Up to the first 15 characters of the query label the console trace lines around the
            // call.
            var sum = query.Substring(0, Math.Min(15, query.Length));
            ConsoleWriteLine($"TEST: QueryScriptList(query, param, cstring, nocache); `{sum}` - start)");
            Dict[] dict = QueryScriptList(query, param, cstring, nocache);
            ConsoleWriteLine($"TEST: QueryScriptList(query, param, cstring, nocache); `{sum}` - end)");
            Dict d = dict?.FirstOrDefault();
            if (d != null)
            {
                var v = d?.FirstOrDefault().Value;
                if (v is T val)
                    return val;
            }
            return default;
        }


        /// <summary>
        /// Builds a map from one column to another over the matching rows. The key column must hold
        /// boxed int values for the cast to work, and two rows with the same key make
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        public override Dictionary<int, object> GetLookUp(string table, string fieldkey, string fieldvalue, string where, DbParameter[] param, string orderby)
        {
            var ar = this.SelectLocalRecords(table, where, param, false, orderby != null ? new[] { orderby } : null);

            var lookup = new Dictionary<int, object>();

            foreach (var dict in ar)
                lookup.Add((int)dict[fieldkey], dict[fieldvalue]);

            return lookup;
        }

        /// <summary>
        /// Runs the query through QueryScriptList and maps the rows to T using the table name from
        /// T's metadata, so column names must match the ORM fields.
        /// </summary>
        public override IEnumerable<T> QueryScriptORMList<T>(string query, DbParameter[] param, string cstring = null, bool nocache = false)
        {
            var ar = QueryScriptList(query, param, cstring, nocache);
            var m = tornevo.Core.ORM.Model.ORMObject.GetDBMetadata(typeof(T));
            return DictToORMObject<T>(m.Table, ar);
        }

        /// <summary>
        /// Returns rows as DataRows typed after the reader's columns, using the same transform,
        /// permission and cache steps as QueryScriptList. Each row is created from a shared
        /// DataTable so it carries the column schema, but rows are gathered in a list rather than
        /// in the table's Rows collection.
        /// </summary>
        public override DataRow[] QueryScriptToDataRows(string query, DbParameter[] param = null, string cstring = null, bool nocache = false,
            LogCommandContext logCommandContext = null)
        {
            // Identifiers are transformed before the permission check and the cache key, so the
            // cache key reflects the final text.
            TransformIdentifiers(ref query);

            // An empty list is supplied when no parameters were given so the permission check
            // always has a list to fill.
            var param_list = param?.ToList();
            if (param_list == null)
            {
                param_list = new List<DbParameter>();
            }
            // A true result means the query was rewritten for user entities; the list it was given
            // then becomes the parameter array, and caching is skipped below.
            var transformquery = CheckQueryForPermissions(ref query, param_list, changetracking: false);
            if (transformquery)
                param = param_list.ToArray();

            // Initial capacity for 1000 rows; growth is handled in the read loop.
            List<DataRow> result = new List<DataRow>(1000);

            CacheItem<DataRow[]> cache_results = null;
            logCommandContext ??= new LogCommandContext();

            try
            {
                // Only fixed queries are cached; a rewritten query carries per-user values and is
                // never looked up or stored.
                if ((nocache == false) && (transformquery == false))
                { // cached results are returned only if it's not a dynamic query
                    cache_results = new CacheItem<DataRow[]>();
                    cache_results.SetKeyFromQuery(query, param);
                    if (cache_results.GetOrFalse())
                    {
                        Log.WriteAsSqlComment("Script result got from cache");
                        logCommandContext.UseCachedValue = true;
                        // The cached array itself is returned; the finally block still runs and
                        // hands the cached rows to logCommandContext.Finish.
                        result = cache_results.CachedValue.ToList();
                        return cache_results.CachedValue;
                    }
                }

                if (cstring == null)
                    cstring = GetCS(false);

                var conn = Db.DbConnection(cstring);

                OpenConn(conn, true);

                using (DbCommand SelectCommand = conn.CreateCommand())
                {
                    SelectCommand.Transaction = CurrentTransaction;
                    SelectCommand.CommandText = query;

                    if (param != null && param.Length > 0)
                    {
                        SelectCommand.Parameters.AddRange(param);
                    }

                    using (var reader = SelectCommand.__ExecuteReader(logCommandContext))
                    {
                        int columnCount = reader.FieldCount;
                        var read_schema = new DataTable();
                        read_schema.BeginLoadData();
                        var column_types = new Type[columnCount];
                        for (int i = 0; i < columnCount; i++)
                        {
                            // With typeonly true, ConvertColumnValueFast only reports
                            // GetFieldType, giving each DataTable column the reader's type.
                            var type = ConvertColumnValueFast(reader, i, true).type;
                            column_types[i] = type;

                            read_schema.Columns.Add(reader.GetName(i), type);
                        }
                        // Runs after all columns exist and before any row is read, so every row is
                        // built against the adjusted column types.
                        ConvertColumnsType(read_schema.Columns, reader, query); // the kind's own column types (SQLite: integers as int, amounts as decimal)

                        // mark logging context
                        logCommandContext.PostConversion();
                        logCommandContext.BeforeDataLoad();

                        // One buffer is reused for every row; DBNull is written explicitly for
                        // null columns.
                        var values = new object[columnCount];
                        while (reader.Read())
                        {
                            for (int i = 0; i < columnCount; i++)
                            {
                                values[i] = reader.IsDBNull(i) ? DBNull.Value : reader.GetValue(i);
                            }

                            var dr = read_schema.NewRow();
                            dr.ItemArray = values;
                            result.Add(dr);

                            // Grows capacity in steps of 1000: after the 1000th row capacity
                            // becomes 2000, after the 2000th row 3000, and so on, instead of
                            // doubling.
                            if ((result.Count % 1000) == 0)
                            {
                                result.Capacity = result.Count + 1000;
                            }
                        }

                        read_schema.EndLoadData();

                        logCommandContext.PostDataLoad();
                    }

                    // Parameters are detached so the caller's DbParameter objects can be reused on
                    // another command.
                    SelectCommand.Parameters.Clear();

                    CloseConnection(conn);
                }
            }
            catch (DbException dbe)
            {
                // When HandleExc reports the exception as handled, the method falls through and
                // returns the rows collected before the failure.
                var handleResult = Configuration.conn.HandleExc(dbe);
                if (handleResult != null && !handleResult.Handled) // not handled
                    throw;
            }
            catch (Exception e)
            {
                Log.Exc(e);
                throw;
            }
            finally
            {
                // Runs on success, failure and the cache-hit return, always disposing the logging
                // context.
                logCommandContext?.Finish(result);
                logCommandContext?.Dispose();
            }

            // A cache item exists only when the lookup above was attempted and missed, so fresh
            // results are stored exactly then.
            if (cache_results != null)
            {
                cache_results.Set(result.ToArray());
            }
            return result.ToArray();
        }


        /// <summary>
        /// Decides whether a query touches user entities and optionally rewrites it. A query that
        /// already contains a bracketed name starting with an underscore, such as [_Orders], is
        /// treated as prepared and returns true unchanged. Otherwise every bracketed name matching
        /// a UserEntities entry (case-insensitive) is recorded, and the method returns true if at
        /// least one was found, whether or not it was rewritten.
        /// </summary>
        internal bool CheckQueryForPermissions(ref string query, bool transformquery = true, bool changetracking = false)
        {
            // Rewriting applies only to a remote database; locally the method still reports user
            // entities but leaves their names alone.
            if (!RemoteDB) transformquery = false;

            // mark query if needed - [_*]
            if (Regex.Matches(query, @"\[_(.*?)\]").Count > 0)
            {
                // we are good, nothing to do

                return true;
            }
            else
            {
                string q = query;
                List<string> tablesneedpermissions = new List<string>();
                // Collects every bracketed identifier, for example [Orders] and [Customers] in a
                // join.
                var matches = Regex.Matches(query, @"\[(.*?)\]");
                matches.Cast<Match>()
                 .Where(p => UserEntities.Any(s => s.Equals(p.Value.Replace("[", "").Replace("]", ""), StringComparison.OrdinalIgnoreCase)))
                .ToList().ForEach(a =>
                {

                    // Names are recorded lowercased and without brackets; a table that appears
                    // twice is recorded twice, which still counts as found.
                    tablesneedpermissions.Add(a.Value.Replace("[", "").Replace("]", "").ToLower());

                    // Replaces every occurrence of the bracketed name with a call form built from
                    // the name, the credentials text and CurrentVersion: [Orders] becomes
                    // "[_Orders](" followed by the quoted credentials, a comma, the version number
                    // and a closing parenthesis. Later matches of the same name find nothing left
                    // to replace.
                    if (transformquery) q = q.Replace(a.Value, "[_" + a.Value.Replace("[", "") + "('" + _AppCredentials?.ToString() + "', " + CurrentVersion.ToString() + ") ");
                    if (changetracking)
                    {
                        // Inserts a version column before every " FROM " (any case): for [Orders]
                        // each " FROM " becomes ", [orders_versno] as [_orders_versno] FROM ".
                        q = Regex.Replace(q, @" FROM ", ", " + a.Value.Replace("]", "").ToLower() + "_versno] as " + a.Value.Replace("[", "[_").Replace("]", "").ToLower() + "_versno] FROM ", RegexOptions.IgnoreCase);
                    }
                });

                query = q;
                // True when any user entity was found, even if transformquery was false and the
                // text was left unchanged.
                return tablesneedpermissions.Count() > 0;
            }
        }

        /// <summary>
        /// Main query path returning one Dict per row. The query is transformed, checked for user
        /// entities, served from the cache when allowed, otherwise executed; column names that
        /// occur more than once are prefixed with their base table name, and fresh results are
        /// cached afterwards.
        /// </summary>
        public override Dict[] QueryScriptList(string query, DbParameter[] param = null, string cstring = null, bool nocache = false,
            LogCommandContext logCommandContext = null)
        {
            // Up to the first 25 characters of the query label the console trace lines that
            // bracket each step.
            var sum = query.Substring(0, Math.Min(25, query.Length));

            CacheItem<Dict[]> cache_results = null;

            ConsoleWriteLine($"TEST: TransformIdentifiers(ref query); `{sum}` - start");
            TransformIdentifiers(ref query);
            ConsoleWriteLine($"TEST: TransformIdentifiers(ref query); `{sum}` - end");

            // checking permission - need to know for cache
            var param_list = param?.ToList();
            // An empty list is supplied so the permission check always receives a list it can add
            // to.
            if (param_list == null)
            {
                param_list = new List<DbParameter>();
            }
            ConsoleWriteLine($"TEST: CheckQueryForPermissions(ref query, param_list); `{sum}` - start");
            // When the query was rewritten, the filled list replaces param and the result is
            // neither read from nor written to the cache.
            var transformquery = CheckQueryForPermissions(ref query, param_list);
            ConsoleWriteLine($"TEST: CheckQueryForPermissions(ref query, param_list); `{sum}` - end");
            if (transformquery)
                param = param_list.ToArray();

            List<Dict> result = new List<Dict>(500);

            logCommandContext ??= new LogCommandContext();

            try
            {
                // Fixed queries consult the cache unless nocache is set; the key covers the final
                // query text and parameters.
                if ((nocache == false) && (transformquery == false))
                { // cached results are returned only if it's not a dynamic query
                    ConsoleWriteLine($"TEST: cache_results.SetKeyFromQuery(query, param); `{sum}` - start");
                    cache_results = new CacheItem<Dict[]>();
                    cache_results.SetKeyFromQuery(query, param);
                    ConsoleWriteLine($"TEST: cache_results.SetKeyFromQuery(query, param); `{sum}` - end");
                    if (cache_results.GetOrFalse())
                    {
                        Log.WriteAsSqlComment("Script result got from cache");
                        logCommandContext.UseCachedValue = true;
                        result = cache_results.CachedValue.ToList();
                        // Returns the cached array directly; the finally block still records the
                        // cached rows in the logging context.
                        return cache_results.CachedValue;
                    }
                }

                if (cstring == null)
                {
                    ConsoleWriteLine($"TEST: cstring = GetCS(); `{sum}` - start");

                    // A null connection string falls back to the one GetCS(false) returns.
                    cstring = GetCS(false);

                    ConsoleWriteLine($"TEST: cstring = GetCS(); `{sum}` - end");
                }
                ConsoleWriteLine($"TEST: var conn = Db.DbConnection(cstring); `{sum}` - start");

                var conn = Db.DbConnection(cstring);

                ConsoleWriteLine($"TEST: var conn = Db.DbConnection(cstring); `{sum}` - end");
                ConsoleWriteLine($"TEST: OpenConn(conn, true); `{sum}` - start");
                OpenConn(conn, true);
                ConsoleWriteLine($"TEST: OpenConn(conn, true); `{sum}` - end");

                ConsoleWriteLine($"TEST: conn.CreateCommand(); `{sum}` - start");

                using (DbCommand SelectCommand = conn.CreateCommand())
                {
                    ConsoleWriteLine($"TEST: conn.CreateCommand(); `{sum}` - end");
                    // The command joins the shared CurrentTransaction so reads see uncommitted
                    // changes made in it.
                    SelectCommand.Transaction = CurrentTransaction;
                    SelectCommand.CommandText = query;
                    if (param != null) SelectCommand.Parameters.AddRange(param);

                    ConsoleWriteLine($"TEST: var reader = SelectCommand.__ExecuteReader(; `{sum}` - start");
                    using (var reader = SelectCommand.__ExecuteReader(logCommandContext))
                    {
                        ConsoleWriteLine($"TEST: var reader = SelectCommand.__ExecuteReader(; `{sum}` - end");
                        // Built once per result set, before any row is read, so duplicate column
                        // names from a JOIN can be told apart.
                        var nameConflicts = GetNameConflict(reader);
                        ConsoleWriteLine($"TEST: var nameConflicts = GetNameConflict(reader); `{sum}` - end");

                        int columnCount = reader.FieldCount;
                        string[] colnames = new string[columnCount];
                        ConsoleWriteLine($"TEST: ReplaceNameWithConflict() `{sum}` - start");
                        for (int i = 0; i < columnCount; i++)
                        {
                            // Columns are resolved once into colnames and reused for every row
                            // rather than per row.
                            var colname = reader.GetName(i);

                            // for columns with same name and used in JOIN statements
                            colname = ReplaceNameWithConflict(nameConflicts, colname, i);

                            // For example two "name" columns from Customers and Orders are stored
                            // as "Customers.name" and "Orders.name", while unique names stay
                            // unprefixed.
                            colnames[i] = colname;
                        }
                        ConsoleWriteLine($"TEST: ReplaceNameWithConflict() `{sum}` - end");
                        ConsoleWriteLine($"TEST: reader.Read() `{sum}` - start");

                        while (reader.Read())
                        {
                            Dict dict = new Dict(columnCount);

                            for (int i = 0; i < columnCount; i++)
                            {
                                // Values go through ConvertColumnValueFast, which reads the common
                                // types directly and lets ConvertColumnValue handle the rest.
                                dict.Add(colnames[i], ConvertColumnValueFast(reader, i, typeonly: false).value);
                            }

                            result.Add(dict);
                        }

                        logCommandContext.PostDataLoad();
                    }

                    // Detaches the caller's parameters so they can be added to another command
                    // later.
                    SelectCommand.Parameters.Clear();
                }

                ConsoleWriteLine($"TEST: CloseConnection(conn); `{sum}` - start");

                // Closed only on the success path; an exception skips this line.
                CloseConnection(conn);

                ConsoleWriteLine($"TEST: CloseConnection(conn); `{sum}` - end");
            }
            catch (DbException dbe)
            {
                // When HandleExc reports the exception as handled, execution continues to the
                // caching and return below.
                var handleResult = Configuration.conn.HandleExc(dbe);
                if (handleResult != null && !handleResult.Handled) // not handled
                    throw;
            }
            catch (Exception e)
            {
                Log.Exc(e);
                throw;
            }
            finally
            {
                logCommandContext?.Finish(result);
                logCommandContext?.Dispose();
            }

            // Stored only when a cache item was created and its lookup missed.
            if (cache_results != null)
            {
                cache_results.Set(result.ToArray());
            }
            return result.ToArray();
        }

        /// <summary>
        /// Prefixes a conflicting column name with the base table of the column at ordinal i. A
        /// column from an expression has an empty base table name, so it becomes ".name"; names
        /// that are not in nameConflicts come back unchanged.
        /// </summary>
        private string ReplaceNameWithConflict(Dictionary<string, (int index, string code)[]> nameConflicts, string name, int i)
        {
            if (nameConflicts.ContainsKey(name))
            {
                var code = nameConflicts[name].FirstOrDefault(x => x.index == i).code;
                name = code + "." + name;
            }

            return name;
        }

        /// <summary>
        /// Finds column names that occur more than once in the result and records, for each
        /// occurrence, its ordinal and base table name. Row i of the reader's schema table
        /// describes column i, which is why the two are read together by index.
        /// </summary>
        private Dictionary<string, (int index, string code)[]> GetNameConflict(DbDataReader reader)
        {
            var schema = new List<(string name, string code)>();
            var table = reader.GetSchemaTable();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                schema.Add((reader.GetName(i), table.Rows[i]["BaseTableName"].ToString()));
            }

            // Names are grouped with the default, case-sensitive comparer, so "Name" and "name"
            // are not treated as a conflict; only groups of two or more are kept.
            var nameGroups = schema.Select(x => x.name)
                .Select((value, index) => new { value, index })
                .GroupBy(item => item.value)
                .Where(group => group.Count() > 1);

            var dict = nameGroups.ToDictionary(group => group.Key, group => group.Select(item => (item.index, schema[item.index].code)).ToArray());

            return dict;
        }

        /// <summary>
        /// Default conversion: the reader's field type plus the raw GetValue result, or a null
        /// value when only the type is wanted. Derived kinds override this, and SelectRecords uses
        /// the configured connection's version for every column.
        /// </summary>
        public override (Type Type, Object Value) ConvertColumnValue(DbDataReader reader, int ordinal, bool typeonly = false)
        {
            return (reader.GetFieldType(ordinal), !typeonly ? reader.GetValue(ordinal) : null);
        }

        /// <summary>
        /// Reads Int32, String, DateTime, Decimal and Boolean columns with their typed getters and
        /// returns DBNull.Value for nulls without a type-specific call. Every other type is handed
        /// to the overridable ConvertColumnValue, so kind-specific conversions still apply there.
        /// </summary>
        public (Type type, object value) ConvertColumnValueFast(DbDataReader reader, int ordinal, bool typeonly = false)
        {
            if (typeonly)
                return (reader.GetFieldType(ordinal), null);
            else if (reader.IsDBNull(ordinal))
                return (reader.GetFieldType(ordinal), DBNull.Value);
            else
            {
                var type = reader.GetFieldType(ordinal);
                if (type == typeof(System.Int32))
                    return (type, reader.GetInt32(ordinal));
                else if (type == typeof(System.String))
                    return (type, reader.GetString(ordinal));
                else if (type == typeof(System.DateTime))
                    return (type, reader.GetDateTime(ordinal));
                else if (type == typeof(System.Decimal))
                    return (type, reader.GetDecimal(ordinal));
                else if (type == typeof(System.Boolean))
                    return (type, reader.GetBoolean(ordinal));
                else
                    return ConvertColumnValue(reader, ordinal); // the kind's own conversion (SQLite: in-range integers as int)
            }
        }
        
        /// <summary>
        /// Builds and runs a SELECT for one table. Extra filters for audit version, start code and
        /// visibility are prepended to where, remote user entities get a user-id clause, and limits
        /// come from the executing connection. When refstatement is non-null, only the SQL text is
        /// produced and written back. Results are cached unless the table is a user entity, and an
        /// empty audit lookup is retried against the table's Versions table.
        /// </summary>
        public static Dict[] SelectRecords(string cstring, string table, string where, DbParameter[] param, string[] orderby, bool onlyone, ref string refstatement,
                bool nocache = false, int auditversion_id = -1, string prefix = null, bool onlyvisible = false,
                LogCommandContext logCommandContext = null, int? maxlimit = null, string[] select_fields = null, ConnBase forceConn = null, int? nextCode = null)
        {
            
            // A non-null refstatement switches the method into SQL-only mode: no cache lookup, no
            // database access.
            var statement_return = refstatement != null;
            var statement = "";
            List<Dict> result = new List<Dict>();

            CacheItem<Dict[]> cache_results = null;
            // forceConn lets a caller pick which connection formats and converts; otherwise
            // Configuration.conn does.
            var conn = forceConn ?? Configuration.conn;
            logCommandContext ??= new LogCommandContext();

            try
            {
                // Each extra condition is prepended, so the last one added comes first. With
                // prefix "item", where "a=1", auditversion_id 3, nextCode 10 and onlyvisible,
                // where ends as "item_visible = 1 AND item_code >= 10 AND item_version_id = 3 AND
                // a=1".
                if (auditversion_id > -1)
                {
                    if (!string.IsNullOrWhiteSpace(where))
                        where = " AND " + where;
                    where = $"{prefix}_version_id = {auditversion_id}" + where;
                }
                
                // The pattern is false for null and for values of zero or less, so only a positive
                // nextCode adds the ">= code" condition.
                if (nextCode is > 0)
                {
                    if (!string.IsNullOrWhiteSpace(where))
                        where = " AND " + where;
                    where = $"{prefix}_code >= {nextCode}" + where;
                }

                // The visibility filter needs a prefix; onlyvisible without one adds nothing.
                if (onlyvisible && !string.IsNullOrWhiteSpace(prefix))
                {
                    if (!string.IsNullOrWhiteSpace(where))
                        where = " AND " + where;
                    where = $"{prefix}_visible = 1" + where;
                }

                // A table text starting with @@IDENTITY yields just "SELECT @@IDENTITY ..." with
                // no where, order or cache.
                if (table.Trim().StartsWith("@@IDENTITY"))//get inserted id
                {
                    statement = $@"SELECT {table}";
                }
                else
                {
                    // User-entity tables, compared case-insensitively, are never cached because
                    // their rows depend on the current user.
                    var skip_cache = UserEntities.Select(p => p.ToLower()).Contains(table.ToLower());
                    if (skip_cache == false)
                    {
                        cache_results = new CacheItem<Dict[]>();
                    }
                    // onlyone forces a limit of 1, overriding any maxlimit passed in.
                    if (onlyone) maxlimit = 1;
                    // A null or non-positive maxlimit gives two empty strings; otherwise the
                    // connection supplies the text placed after SELECT and the text appended at
                    // the end, such as " TOP(1) " and "" for this class.
                    var limit = maxlimit > 0 ? conn.LimitRecordsSQLText(maxlimit.Value) : ("", "");

                    string s = "";
                    // Only remote SQL Server connections get the user-id clause and the
                    // table-to-view swap.
                    if (RemoteDB && conn is ConnSqlServer)
                    {
                        ConnSqlServer connSqlServer = conn as ConnSqlServer;
                        DbServerDetails dbServerDetails = connSqlServer.DbServer;
                        if (skip_cache && dbServerDetails.IncludeInstallationId) // mark query if needed - [_*]
                        {
                            // The where-clause helper receives the current parameters; its
                            // returned parameters replace param entirely when present.
                            var a = conn.PrepareUserIdWhereClause(new SQLPartTable(table), param, false);
                            if (a.HasErrors) throw a.ToException();

                            var w = a.Object;
                            if (w.HasValue)
                            {
                                where = $"{where} AND {w.Value.where_sql}";

                                if (w.Value.param != null)
                                    param = w.Value.param.ToArray();
                            }
                        }

                        // When the server maps tables to views, the view name replaces the table
                        // in the FROM clause while the cache decision above stays based on the
                        // table name.
                        if (dbServerDetails.TablesToViews)
                            (table, _) = dbServerDetails.ReplaceTableWithView(table);
                    }
                    // With no where text but some parameters, the connection derives the where
                    // clause from the parameters themselves.
                    if (TextUtils.IsEmpty(where) && param != null && param.Any()) where = conn.Db.ToSqlWhereClause(param);

                    string w_where = !string.IsNullOrEmpty(where) ? $"WHERE       {where} " : null;
                    string w_orderby = orderby != null ? $"ORDER BY {string.Join(", ", orderby)} " : null;
                    string w_select = (select_fields == null || !select_fields.Any() ? "*" : select_fields.ToText(", "));
                    // Null and empty lines are dropped, so a query without where or order is just
                    // the SELECT and FROM lines, e.g. "SELECT TOP(1) *" then "FROM Items".
                    statement = new[]
                    {
                        $"SELECT      {limit.Item1} {w_select}",
                        $"FROM        {table} ",
                        w_where,
                        w_orderby,
                        limit.Item2
                    }.ToTextLines(removempty: true);
                }

                // The key is set even when nocache is true, so the lookup is skipped but the fresh
                // result still replaces the cached entry further down.
                if (cache_results != null && !statement_return)
                {
                    cache_results.SetKeyFromQuery(statement, param);

                    if (nocache == false && cache_results.GetOrFalse())
                    {
                        Log.WriteAsSqlComment("Select result got from cache");
                        logCommandContext.UseCachedValue = true;
                        result = cache_results.CachedValue.ToList();
                        return cache_results.CachedValue;
                    }
                }
                
                // In SQL-only mode the statement is written back through refstatement and an empty
                // array is returned before any connection is opened.
                if (statement_return)
                {
                    refstatement = statement;
                    return Array.Empty<Dict>();
                }

                var connection = conn.Db.DbConnection(cstring);

                // Opened through the executing connection so its opening rules apply to this
                // connection.
                conn.OpenConn(connection, true);

                using (DbCommand selectCommand = connection.CreateCommand())
                {
                    selectCommand.Transaction = CurrentTransaction;
                    selectCommand.CommandText = statement;

                    if (param != null)
                        selectCommand.Parameters.AddRange(param);

                    // A one-row request also tells __ExecuteReader to expect at most one row.
                    var behaviour = onlyone ? ConnSqlCommandBehavior.OnlyOne : ConnSqlCommandBehavior.Default;
                    using (DbDataReader reader = selectCommand.__ExecuteReader(logCommandContext, behaviour, conn))
                    {
                        while (reader.Read())
                        {
                            Dict dict = new Dict();

                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                string temp_fieldname = reader.GetName(i);
                                // Columns are read by name in reader order; each value goes
                                // through the executing connection's ConvertColumnValue rather
                                // than the fast path.
                                dict.Add(temp_fieldname, conn.ConvertColumnValue(reader, i).Value);
                            }

                            result.Add(dict);
                        }

                        logCommandContext.PostDataLoad();
                    }

                    selectCommand.Parameters.Clear();
                }

                conn.CloseConnection(connection);
            }
            catch (DbException dbe)
            {
                // A handled DbException lets execution fall through to the caching and audit steps
                // with the rows read so far.
                var handleResult = Configuration.conn.HandleExc(dbe);
                if (handleResult != null && !handleResult.Handled) // not handled
                    throw;
            }
            catch (Exception e)
            {
                Log.Exc($"ConnSql.SelectRecords():", e);
                throw;
            }
            finally
            {
                // Always finishes and disposes the logging context, including for cache hits and
                // SQL-only returns.
                logCommandContext.Finish(result);
                logCommandContext.Dispose();
            }

            if (cache_results != null)
            {
                // Stored only when a cache item was created, which excludes user-entity tables,
                // @@IDENTITY and SQL-only mode.
                cache_results.Set(result.ToArray());
            }

            // audit processing
            if (auditversion_id > -1 && result.Count == 0)
            {
                // When a versioned lookup found nothing, the same where is retried against the
                // table's Versions table with prefix_code renamed prefix_code_orig;
                // "item_version_id = 3 AND item_code = 12" on Items becomes "item_version_id = 3
                // AND item_code_orig = 12" on ItemsVersions. The retry passes neither
                // auditversion_id nor prefix, so it adds no further filters and does not recurse
                // again.
                string versionsStatement = null;
                where = where.Replace($"{prefix}_code", $"{prefix}_code_orig");
                return SelectRecords(cstring, table + "Versions", where, param, orderby, onlyone, ref versionsStatement, nocache, prefix: null);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Runs SelectRecords with a one-row limit and returns that row, or an empty Dict when none
        /// matched or when refstatement put it into SQL-only mode.
        /// </summary>
        public static Dict SelectRecord(string cstring, string table, string where, DbParameter[] param, ref string refstatement, string[] orderby = null, bool nocache = false, int auditversion_id = -1, string prefix = null, bool onlyvisible = false, string[] select_fields = null, ConnBase forceConn = null)
        {
            var ar = SelectRecords(cstring, table, where, param, orderby, true, ref refstatement, nocache, auditversion_id, prefix, onlyvisible, select_fields: select_fields, forceConn: forceConn);
            return ar.Length > 0 ? ar[0] : new Dict();
        }


        /// <summary>
        /// Doubles single quotes so text can be placed inside a SQL string literal: "it's" becomes
        /// "it''s". A null input throws NullReferenceException, which is why callers pass table ??
        /// "".
        /// </summary>
        public static string Safe(string inputSQL)
        {
            return inputSQL.Replace("'", "''");
        }

        /// <summary>
        /// Updates rows and discards the generated statement; simulate is false, so the update
        /// always runs.
        /// </summary>
        public override int UpdateLocalRecords(string table, string where, DbParameter[] param, bool useupdated = true, string cstring = null, bool donttouch = false, string primarykey = null, DbParameter[] where_param = null)
        {
            var statement = "";

            return UpdateLocalRecords(table, where, param, out statement, false, useupdated, cstring, donttouch, primarykey, where_param);
        }

        /// <summary>
        /// A null connection string falls back to GetCS(false) before UpdateRecords builds the
        /// statement.
        /// </summary>
        public override int UpdateLocalRecords(string table, string where, DbParameter[] param, out string statement, bool simulate, bool useupdated = true, string cstring = null, bool donttouch = false, string primarykey = null, DbParameter[] where_param = null)
        {
            if (cstring == null)
                cstring = GetCS(false);

            return UpdateRecords(cstring, table, where, param, out statement, simulate, useupdated, donttouch, primarykey, where_param);
        }

        public override int UpdateRecords(string cstring, string table, string where, DbParameter[] @params, out string statement, bool simulate, bool useupdated = true, bool donttouch = false,
            string primarykey = null, DbParameter[] where_param = null)
        {
            var result = 0;
            statement = "";

            // Without the Update flag nothing is built or executed: the statement stays empty and
            // 0 is returned.
            if (!AllowChanges.HasFlag(DBChangesEnum.Update))
                return result;

            // An empty array lets the Union calls below work when no where parameters were given.
            where_param = where_param ?? new DbParameter[0]; // for convenience reasons below

            DbConnection connection = null;

            var conn = Configuration.conn;

            try
            {
                // Only user-entity tables on a remote database with installation ids get the extra
                // condition.
                if (RemoteDB && IsUserEntity(table))
                {
                    // mark query if needed - [_*]
                    if (!DbServer.IncludeInstallationId)
                    {
                    }
                    else
                    {
                        // add DbServer.GetQueryExtraConditionsUpdate + v_current_owner
                        IEnumerable<DbParameter> allParams = @params.Union(where_param);
                        // The helper sees both the SET and the where parameters; its returned
                        // parameters replace where_param, not extend it.
                        Result<(string sql, IEnumerable<DbParameter> param)?> a = PrepareUserIdWhereClause(new SQLPartTable(table), allParams, true);
                        if (a.HasErrors) throw a.ToException();

                        var w = a.Object;
                        if (w.HasValue)
                        {
                            where = $"{where} AND {w.Value.sql}";
                            if (w.Value.param != null)
                                where_param = w.Value.param.ToArray();
                        }
                    }
                }

                // The connection comes from Configuration.conn's factory, even though this
                // instance opens and closes it.
                connection = conn.Db.DbConnection(cstring);

                OpenConn(connection, true);

                // Locally the updated-at column is always considered; remotely only when the
                // server enables created/updated columns.
                if (useupdated && (!RemoteDB || DbServer?.UseCreatedUpdatedAt == true))
                {
                    // May replace @params with a longer array holding the updated-at parameter,
                    // which then becomes part of the SET clause.
                    EnsureCreatedUpdatedParameter(RecordDates.UpdatedAt, ref @params, table, cstring);
                }

                using (var command = connection.CreateCommand())
                {
                    command.Transaction = CurrentTransaction;

                    // Add the parameters to the last command
                    foreach (var param in @params.Union(where_param).Distinct())
                    {
                        // Null values are replaced with DBNull.Value so the parameter is sent as
                        // SQL NULL.
                        if (param.Value == null)
                            param.Value = DBNull.Value;

                        // The same parameter instance passed in both arrays is added once because
                        // of the Union.
                        command.Parameters.Add(param);
                    }

                    // Only @params form the SET clause; where_param only binds placeholders used
                    // in the where text.
                    var clause = Db.ToSqlClause(@params, ", ");
                    // For table Items and where "item_code = 5" the text is "UPDATE Items SET "
                    // plus the clause plus " WHERE item_code = 5".
                    statement = command.CommandText = "UPDATE " + table + " SET " + clause + " WHERE " + where;

                    // In simulate mode the statement is built and returned but never executed, and
                    // DBTouched is left alone.
                    if (!simulate)
                    {
                        OpenConn(command.Connection, true);

                        result = command.__ExecuteNonQuery();

                        // DBTouched is set only when a row changed and the caller did not pass
                        // donttouch.
                        if (result > 0) if (!donttouch) DBTasks.Common.DBTouched = true;
                    }

                    command.Parameters.Clear();
                }
            }
            catch (DbException dbe)
            {
                var handleResult = Configuration.conn.HandleExc(dbe);
                if (handleResult != null && !handleResult.Handled) // not handled
                    throw;
            }
            catch (Exception e)
            {
                Log.Exc(e);
                throw;
            }
            finally
            {
                // The connection is closed on every path, including failures after it was opened.
                CloseConnection(connection);
            }

            return result;
        }

        /// <summary>
        /// Produces "DELETE table WHERE where" with no FROM keyword; derived kinds can override it
        /// for their own syntax.
        /// </summary>
        public override string DeleteStatement(string table, string where)
        {
            return "DELETE " + table + " WHERE " + @where;
        }


        /// <summary>
        /// Deletes rows for real. The connection is opened directly rather than through OpenConn,
        /// and simulate only logs the statement with its connection string. Returns the number of
        /// rows deleted.
        /// </summary>
        public int HardDelete(string cstring, string table, string where, bool simulate = false, bool donttouch = false)
        {
            if (cstring == null)
                cstring = GetCS(false);

            var result = 0;

            var statement = "";

            DbConnection connection = null;

            try
            {
                connection = Db.DbConnection(cstring);

                if (connection.State != ConnectionState.Open) connection.Open();

                using (var command = connection.CreateCommand())
                {
                    command.Transaction = CurrentTransaction;
                    statement = command.CommandText = DeleteStatement(table, where);

                    if (!simulate)
                    {
                        result = command.__ExecuteNonQuery();

                        // DBTouched is set only when rows were deleted and donttouch is false.
                        if (result > 0) if (!donttouch) DBTasks.Common.DBTouched = true;
                    }
                    else
                    {
                        Log.WriteSqlStatement(cstring, statement);
                    }

                    command.Parameters.Clear();
                }
            }
            catch (DbException dbe)
            {
                var handleResult = Configuration.conn.HandleExc(dbe);
                if (handleResult != null && !handleResult.Handled) // not handled
                    throw;
            }
            catch (Exception e)
            {
                Log.Exc(e);
                throw;
            }
            finally
            {
                CloseConnection(connection);
            }

            return result;
        }


        public override int InsertInitRecord(string table, DbParameter[] param, IdentityInsert useidentityinsert = IdentityInsert.No)
        {
            // Inserts against the init connection string with created-date handling on and
            // DBTouched updated.
            return InsertRecord(GetCS_INIT(), table, param, useidentityinsert, true,false);
        }

        /// <summary>
        /// A null connection string falls back to GetCS(false); created-date handling is on.
        /// </summary>
        public override int InsertLocalRecord(string table, DbParameter[] param, IdentityInsert useidentityinsert = IdentityInsert.No, string cstring = null, string primarykey = null)
        {
            if (cstring == null)
                cstring = GetCS(false);

            return InsertRecord(cstring, table, param, useidentityinsert, true, primarykey: primarykey);
        }

        /// <summary>
        /// Always runs against GetCS(false); there is no way to pass another connection string
        /// here.
        /// </summary>
        public override DataChange InsertOrReplaceLocalRecord(string table, DbParameter[] param, string where_replace, string visible_key = null, IdentityInsert useidentityinsert = IdentityInsert.No, string primarykey = null, bool nocache = false)
        {
            var cstring = GetCS(false);

            return InsertOrReplaceRecord(cstring, table, param, where_replace, visible_key, useidentityinsert, primarykey, nocache: nocache);
        }

        public override DataChange InsertRecordIfNotExists(string cstring, string table, DbParameter[] param, string where_exists, string visible_key = null,
            IdentityInsert useidentityinsert = IdentityInsert.No, string primarykey = null, bool nocache = true)
        {
            DataChange change = null;

            string where_sql = where_exists;
            if (visible_key != null)
                where_sql = where_sql + " AND " + visible_key.Replace("@", "") + " = 1";

            if (RecordExists(cstring, table, param, where_sql, nocache: nocache))
            {
                change = new DataChange();
            }
            else
            {
                // The returned code, an identity or generated key, is reported through
                // InsertDataChange.
                int code = this.InsertRecord(cstring, table, param, useidentityinsert, true, primarykey: primarykey);

                change = new InsertDataChange(code, table);
            }

            return change;
        }


        /// <summary>
        /// Runs the existence query with no order and no limit, so every matching row is fetched
        /// before counting.
        /// </summary>
        private bool RecordExists(string cstring, string table, DbParameter[] param, string where_exists, bool nocache)
        {
            var result = SelectRecords(cstring, table, where_exists, param, null, false, ref refAlwaysNull, nocache: nocache);
            return result.Count() > 0;
        }

        /// <summary>
        /// Updates all matching rows when any exist, otherwise inserts one row. The param array
        /// serves both as the existence query's parameters and as the SET or INSERT values.
        /// </summary>
        public override DataChange InsertOrReplaceRecord(string cstring, string table, DbParameter[] param, string where_replace, string visible_key = null, IdentityInsert useidentityinsert = IdentityInsert.No, string primarykey = null, bool nocache = true)
        {
            var replace_param = new List<DbParameter>();

            string where_sql = where_replace;
            if (visible_key != null)
                where_sql = where_sql + " AND " + visible_key.Replace("@", "") + " = 1";

            if (RecordExists(cstring, table, param, where_sql, nocache))
            {
                var statement = "";
                // Updates every row matching where_sql, not just the first, and stamps the
                // updated-at column because useupdated keeps its default.
                var affected = UpdateRecords(cstring, table, where_sql, param, out statement, simulate: false, donttouch: false, primarykey: primarykey);

                return new UpdateDataChange(affected, null, table);
            }
            else
            {
                int code = InsertRecord(cstring, table, param, useidentityinsert, true, primarykey: primarykey);

                return new InsertDataChange(code, table);
            }
        }


        /// <summary>
        /// First hides every row matching where_replace by setting visible_key to false, then
        /// inserts the new row with the caller's parameters. Returns the insert result, an identity
        /// or key, not the number of rows hidden.
        /// </summary>
        public override int InsertAndReplaceLocalRecord(string table, DbParameter[] param, string where_replace, string visible_key, IdentityInsert useidentityinsert = IdentityInsert.No, string cstring = null)
        {
            if (cstring == null)
                cstring = GetCS(false);

            var replace_param = new List<DbParameter>();
            var setvisible = Db.DbParameter();
            setvisible.DbType = DbType.Boolean;
            setvisible.ParameterName = visible_key;
            setvisible.Value = false;
            replace_param.Add(setvisible);
            UpdateLocalRecords(table, where_replace, replace_param.ToArray());

            return InsertRecord(cstring, table, param, useidentityinsert);
        }

        public override int InsertOrReplaceExistedRecord(string table, DbParameter[] param, string where_replace, string primary_key)
        {
            // find pk 
            var identity_fields = SelectLocalRecords(table, where_replace, new DbParameter[] { });

            // Each matching row contributes "primary_key=value", joined with " and "; a single
            // match with code 28756 gives "code=28756" as the update filter.
            if (identity_fields != null && identity_fields.Length > 0)
            {
                // build member@code=? or 
                // example Code=28756 or code=59685
                var where_clause = string.Join(" and ", identity_fields.Select(p => primary_key + "=" + p[primary_key]));

                return UpdateLocalRecords(table, where_clause, param);
            }
            else
            {
                // With no match a new row is inserted with IdentityInsert.No, so the database
                // assigns the key.
                return InsertLocalRecord(table, param, cstring: null);
            }
        }

        public override void InsertOrUpdateVisibleLocalRecords(string table, List<DbParameter[]> param, string where_replace, string visible_key)
        {
            // The visible key must contain "_visible", because the code column is later derived by
            // replacing that part.
            if (!visible_key.Contains("_visible"))
                throw new Exception("InsertOrUpdateLocalRecords needs a valid visible_key.");

            var setVisibleFalse = Db.DbParameter();
            setVisibleFalse.DbType = DbType.Boolean;
            setVisibleFalse.ParameterName = visible_key;
            setVisibleFalse.Value = false;
            var res = new List<DbParameter>();
            res.Add(setVisibleFalse);
            // Hides all candidate rows up front; rows that reappear in param are made visible
            // again below.
            var affected = UpdateLocalRecords(table, where_replace, res.ToArray());

            foreach (var l in param)
            {
                var replace_param = new List<DbParameter>(l);

                // Each parameter becomes a condition: NText parameters use like, others use =, so
                // @name and @notes (NText) give "name = @name and  notes like @notes".
                where_replace = (!string.IsNullOrEmpty(where_replace) ? where_replace + " and " : "") +
                                string.Join(" and  ", replace_param.Select(s =>
                                    s.ParameterName.Replace("@", "") +
                                    (s.GetSqlDbType() == SqlDbType.NText ? " like " : " = ") +
                                    s.ParameterName).ToArray());

                // Finds the first matching row; an empty Dict means no match.
                var rowFound = SelectLocalRecord(table, where_replace, replace_param.ToArray());

                // Any caller-supplied visibility parameter is removed and replaced by a new one
                // set to true, so the written row ends up visible.
                var d = replace_param.Find(i => i.ParameterName == setVisibleFalse.ParameterName);
                if (d != null)
                    replace_param.Remove(d);
                setVisibleFalse = Db.DbParameter();
                setVisibleFalse.DbType = DbType.Boolean;
                setVisibleFalse.ParameterName = visible_key;
                setVisibleFalse.Value = true;
                replace_param.Add(setVisibleFalse);

                if (rowFound.Count > 0 && visible_key.Contains("_visible"))
                {
                    // "@item_visible" becomes "item_code", which names the key column read from
                    // the found row.
                    var key = visible_key.Replace("@", "").Replace("_visible","_code");

                    if (rowFound.ContainsKey(key))
                    {
                        // Updates exactly the found row by its code with the set's values plus
                        // visibility true; a row without the key column is left as it was.
                        var affected2 = UpdateLocalRecords(table, key + "=" + rowFound[key],
                            replace_param.ToArray());
                    }
                }
                else
                {
                    // With no match the set is inserted as a new row, visible, with the database
                    // assigning the key.
                    var code = InsertLocalRecord(table, replace_param.ToArray());
                }
            }
        }

        /// <summary>
        /// Counts rows of a table, optionally limited by extrawhere and by a created-date column
        /// falling in the current month. Returns -1 when the query gives no row or the count is not
        /// a boxed int.
        /// </summary>
        public static int CountRecordsCreated(string table, bool thismonthonly, string createdfield, string extrawhere = null)
        {
            var conn = Configuration.conn;

            // The connection's concatenation operator glues year and month into one text on both
            // sides of the comparison.
            var c = conn.ConcatOp;

            conn.Fixme("datepart");


            // The month test compares the record's year and month, joined with a space, against
            // the same text built from Configuration.Now. The query goes through QueryScriptList
            // with nocache left false, so the count may come from the query cache.
            Dict[] res = conn.QueryScriptList($@"
SELECT      COUNT(*) as number
FROM        [{table}]
WHERE       1 = 1 " +
                    (!string.IsNullOrWhiteSpace(extrawhere) ? $"\n  AND       {extrawhere}" : "") +
                    (thismonthonly && !string.IsNullOrWhiteSpace(createdfield) ? $@"
  AND       CONVERT(nvarchar, datepart(year, {createdfield})) {c} ' ' {c}
            CONVERT(nvarchar, datepart(month, {createdfield})) = 
            CONVERT(nvarchar, datepart(year, '{Configuration.Now.ToString("yyyy-MM-dd")}')) {c} ' ' {c}
            CONVERT(nvarchar, datepart(month, '{Configuration.Now.ToString("yyyy-MM-dd")}'))" : "")
                , null);

            if (res == null || res.Length == 0)
                return -1;

            // A count returned as any type other than int, for example a long, also yields -1.
            if (!(res[0]["number"] is int))
                return -1;

            return (int)res[0]["number"];
        }


        /// <summary>
        /// Inserts one row and returns its identity, or the generated key when no identity could be
        /// read. Without the Insert flag nothing runs and 0 is returned. The primary key can be
        /// generated, identity insert toggled, created-at and installation-id parameters added, and
        /// null values are written as literal NULL.
        /// </summary>
        public override int InsertRecord(string cstring, string table, DbParameter[] @params, IdentityInsert useidentityinsert = IdentityInsert.IncludePrimaryKey, bool usecreated = true, bool donttouch = false, string primarykey = null)
        {
            var result = 0;

            if (!AllowChanges.HasFlag(DBChangesEnum.Insert))
                return result;

            var code = 0;

            try
            {
                var conn = Configuration.conn;

                var connection = conn.Db.DbConnection(cstring);

                OpenConn(connection, true);

                using (var command = connection.CreateCommand())
                {
                    command.Transaction = CurrentTransaction;

                    // The given key is written; without one, the next internal code is.
                    if (useidentityinsert == IdentityInsert.IncludePrimaryKey && !@params.Any(x => x.ParameterName.TrimStart('@').EqNoCase(GetPrimaryKey(cstring, table))))
                    {
                        // Runs only for IncludePrimaryKey when no parameter is named like the
                        // table's primary key, with "@" ignored and compared through EqNoCase.
                        List<DbParameter> p = new List<DbParameter>(@params);
                        var nextCodeAr = GetNextInternalCode(table, cstring);
                        if (nextCodeAr.Finished)
                        {
                            // The new key is one above the value GetNextInternalCode reports: 41
                            // gives 42, added as an Int parameter named after the primary key.
                            // When the lookup did not finish, no key is added.
                            code = Convert.ToInt32(nextCodeAr.Object + 1);

                            p.Add(conn.Db.DbParameter(GetPrimaryKey(cstring, table), code, SqlDbType.Int));
                            @params = p.ToArray();
                        }
                    }

                    // Identity insert is switched on through the same command, which overwrites
                    // its text; the INSERT text is set afterwards, so this order must be kept.
                    if (useidentityinsert == IdentityInsert.IncludePrimaryKey || useidentityinsert == IdentityInsert.OnlyIdentityInsert) SetIdentityInsert(command, table, true);

                    if (usecreated && (!RemoteDB || DbServer?.UseCreatedUpdatedAt == true))
                    {
                        // Adds or fills the created-at parameter under the same local-or-server
                        // rule that UpdateRecords uses for updated-at.
                        EnsureCreatedUpdatedParameter(RecordDates.CreatedAt, ref @params, table, cstring);
                    }

                    string field = "", val = "";
                    if (RemoteDB && DbServer.IncludeInstallationId)
                    {
                        // On remote databases with installation ids, the installation-id parameter
                        // is merged into the insert values when the helper returns one.
                        Result<DbParameter> a = SetInstallationId(new SQLPartTable(table), @params);
                        if (a.HasErrors) throw a.ToException();

                        var vari = a.Object;
                        if (vari != null)
                        {
                            @params = @params.Union(new DbParameter[] { vari }).ToArray();
                        }
                    }
                    foreach (DbParameter dbp in @params)
                    {
                        // Builds the column and value lists in parameter order; column names are
                        // the parameter names with every "@" removed.
                        if (field != "") { field += ", "; val += ", "; }
                        field += dbp.ParameterName.Replace("@", "");

                        // Null or DBNull values become the literal NULL in the value list,
                        // although the parameter is still added to the command.
                        if (dbp.Value == DBNull.Value || dbp.Value == null)
                            val += "NULL";
                        else if (dbp.ParameterName.StartsWith("@"))
                        {
                            // Names that already start with "@" are used as placeholders as is;
                            // others get "@" prepended, so "name" and "@name" both give "@name".
                            val += " " + dbp.ParameterName;
                        }
                        else
                        {
                            val += " @" + dbp.ParameterName;
                        }
                        command.Parameters.Add(dbp);
                    }

                    if (field != "")
                    {
                        field = "( " + field + " )";
                        val = "( " + val + " )";
                    }

                    // For @name="A" and notes=null this yields "INSERT INTO Items ( name, notes )
                    // VALUES (  @name, NULL )".
                    command.CommandText = "INSERT INTO " + table + " " + field +
                                              " VALUES " + val;
                    OpenConn(command.Connection, true);

                    // The identity is read only when the insert affected a row, on the same
                    // connection and transaction so that connection's last identity is returned.
                    if (command.__ExecuteNonQuery() > 0)
                    {
                        if (!donttouch) DBTasks.Common.DBTouched = true;
                        using (var db = conn.Db.DbCommand(conn.LastInsertedId, connection))
                        {
                            db.Transaction = CurrentTransaction;
                            object value = db.ExecuteScalar();
                            // A DBNull identity, as for tables without an identity column, leaves
                            // result at 0.
                            if (!(value is DBNull)) result = int.Parse(value.ToString());
                        }
                    }

                    // Switched back off whenever it was switched on above, before the command is
                    // reused or disposed.
                    if (useidentityinsert == IdentityInsert.IncludePrimaryKey || useidentityinsert == IdentityInsert.OnlyIdentityInsert)
                    {
                        SetIdentityInsert(command, table, false);
                    }

                    if (useidentityinsert == IdentityInsert.IncludePrimaryKey)
                    {
                        // With a generated key and no identity read, the generated key is
                        // returned: DBNull from the identity query leaves 0, which becomes 42 in
                        // the earlier example.
                        if (result == 0 && code != 0)
                            result = code;
                    }

                    command.Parameters.Clear();
                }
                // Closed only on the success path; an exception skips this line.
                CloseConnection(connection);
            }
            catch (DbException dbe)
            {
                var handleResult = Configuration.conn.HandleExc(dbe);
                if (handleResult != null && !handleResult.Handled) // not handled
                    throw;
            }
            catch (Exception e)
            {
                Log.Exc(e);
                throw;
            }

            return result;
        }

        /// <summary>
        /// Makes sure the created-at or updated-at column, when the table has one, has a parameter
        /// with a value. An existing parameter with a null value gets the timestamp, and a missing
        /// one is appended as a DateTime parameter. Returns true only when the column was found,
        /// and replaces the caller's array through ref when it appends.
        /// </summary>
        private bool EnsureCreatedUpdatedParameter(RecordDates kind, ref DbParameter[] @params, string table, string cstring, DateTime? datetimeValue = null)
        {
            Dict[] d = GetTableFields(table, cstring);
            // A table whose fields cannot be read gets no timestamp parameter and returns false.
            if (d == null || d?.Length == 0)
                return false;

            var columnNames = GetRecordDatesColumnName(kind, table, d, cstring);
            var name = columnNames.Item1;

            // Both parts of the name pair must be present; otherwise the table is treated as
            // having no such column.
            var ok = name != null && columnNames.Item2 != null;
            if (ok)
            {
                // datetimeValue
                if (datetimeValue == null)
                    datetimeValue = Configuration.Now;

                // update if exists, add if doesn't exist
                DbParameter a = @params.GetByName(name);
                // A parameter that already has a value, including DBNull.Value, keeps it, so a
                // caller-supplied timestamp wins over Configuration.Now.
                if (a != null)
                {
                    if (a.Value == null)
                        a.Value = datetimeValue;
                }
                else
                {
                    // The new parameter name always carries exactly one leading "@".
                    name = "@" + name.TrimStart('@');
                    var list_params = new List<DbParameter>(@params);
                    var created = Db.DbParameter(name, datetimeValue, SqlDbType.DateTime);
                    list_params.Add(created);

                    @params = list_params.ToArray();
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// Runs "SET IDENTITY_INSERT table ON|OFF" through the given command, replacing its
        /// CommandText; callers must set their real statement text afterwards.
        /// </summary>
        public override void SetIdentityInsert(DbCommand command, string table, bool on)
        {
            command.CommandText = "SET IDENTITY_INSERT " + table + " " + (on ? "ON" : "OFF");
            OpenConn(command.Connection, true);
            command.__ExecuteNonQuery();
        }


        /// <summary>
        /// Copies rows whose code is below the table's maximum internal code from the init database
        /// into the local one; a maximum of 1000 on item_code gives the filter "item_code &lt;
        /// 1000".
        /// </summary>
        public override void UpdateMasterTable(string table, string code_field, string cstring = null, string cstring_init = null, string where_clause = null, bool copy_user_editable_columns = false)
        {
            var internal_where = code_field + " < " + GetMaxInternalCode(table);

            CopyTableRecords(table, code_field, cstring ?? GetCS(false), cstring_init ?? GetCS_INIT(), where_clause, internal_where, copy_user_editable_columns);
        }


        /// <summary>
        /// Copies rows from a source to a target database by updating each target row with the same
        /// code and inserting it with identity insert when no row was updated. Only columns present
        /// in the target schema are copied, the code column is never in the SET list, and
        /// user-editable columns are skipped unless copy_user_editable_columns is set.
        /// </summary>
        public override void CopyTableRecords(string table, string code_field, string cs_target, string cs_source, string where_condition, string internal_records_condition, bool copy_user_editable_columns, ConnBase conn_target = null, ConnBase conn_source = null)
        {
            LogCommandContext logCommandContext = new LogCommandContext();
            logCommandContext.UseCachedValue = false;
            try
            {

                // executing only of table is not copied
                var handle_if_copied = EnabledIfCopied && where_condition == null;
                // With the skip check active, a table already in TableCopied is logged as skipped
                // and returned from immediately; otherwise it is added to the list before copying.
                var status = "Starting";
                var text = "{0} Updating table: " + table + " (check if copied: {1}) ...";
                if (handle_if_copied)
                {
                    if (TableCopied.Contains(table))
                    {
                        Log.WriteLine(text.F("Skipped", "yes"));
                        return;
                    }

                    TableCopied.Add(table);
                    text = text.F(status, "yes");
                }
                else
                {
                    text = text.F(status, "ignore check");
                }

                Log.WriteLine(text);

                // Query logging is switched off for the copy so the per-row statements are not
                // logged.
                Configuration.SetLogQueries(false);

                conn_target = conn_target ?? Configuration.conn;
                conn_source = conn_source ?? Configuration.conn;

                var source = conn_source.Db.DbConnection(cs_source);
                var dest = conn_target.Db.DbConnection(cs_target);

                // Both connections are opened directly; the target is opened first, then the
                // source.
                if (dest.State != ConnectionState.Open)
                    dest.Open();

                if (source.State != ConnectionState.Open)
                    source.Open();

                // Column names come from the target schema, so every listed column must also exist
                // in the source rows read by name below.
                var columns = conn_target.GetTableFields(table, cs_target).Select(x => x["COLUMN_NAME"].ToString()).ToArray();
                // Empty conditions are dropped before joining with " AND ", so a null
                // where_condition with "item_code < 1000" gives "SELECT * FROM Items WHERE
                // (item_code < 1000)".
                var where = new[] { where_condition, internal_records_condition }.ToText(" AND ", removeempty: true);

                using (DbCommand SelectCommand = source.CreateCommand())
                {
                    SelectCommand.CommandText = "SELECT * FROM " + table + " WHERE (" + where + ")";

                    ////query cache disabled for this statement
                    DbDataReader reader = SelectCommand.__ExecuteReader(logCommandContext);

                    // updatedCount and insertedCount total the rows touched by each step.
                    int updatedCount = 0;
                    int insertedCount = 0;
                    while (reader.Read())
                    {
                        using (var updcommand = dest.CreateCommand())
                        {
                            updcommand.CommandType = CommandType.Text;

                            var code_ordinal = reader.GetOrdinal(code_field);
                            // The code value must convert to a boxed int, or the cast throws.
                            int code = (int)ConvertColumnValue(reader, code_ordinal).Value;

                            //Define the update SQL
                            string update = "";
                            string insert = "";
                            string insert_values = "";
                            var counter = 0;
                            foreach (var colname in columns)
                            {
                                // The code column is bound separately, so it stays out of the SET
                                // list and is appended to the INSERT list later.
                                if (colname == code_field) continue; // NOT SET code field

                                // Columns listed for this table in ConnBase.UserEditableColumns,
                                // compared through EqNoCase, keep their target values unless
                                // copying them is requested.
                                if (!copy_user_editable_columns && ConnBase.UserEditableColumns.Any(x => x.Item1.EqNoCase(table) && x.Item2.EqNoCase(colname)))
                                    continue;

                                if (counter > 0)
                                {
                                    update += ", ";
                                    insert += ", ";
                                    insert_values += ", ";
                                }
                                update = update + colname + " = @" + colname;
                                insert += colname;
                                insert_values = insert_values + "@" + colname;

                                // Each value is read from the source row by the target's column
                                // name and bound under the same name.
                                updcommand.Parameters.Add(conn_target.Db.DbParameter("@" + colname, reader[colname]));
                                counter++;
                            }

                            updcommand.CommandText = $@"
UPDATE        {table} 
SET           {update}
WHERE         {code_field} = @{code_field}";
                            // The code placeholder is bound from the source's first column, so the
                            // copy relies on code_field being the first column of SELECT *.
                            updcommand.Parameters.Add(conn_target.Db.DbParameter("@" + reader.GetName(0), reader[0]));

                            OpenConn(updcommand.Connection, true);
                            var result = updcommand.__ExecuteNonQuery();
                            // DBTouched is set for every copied row, whether it changed anything
                            // or not.
                            DBTasks.Common.DBTouched = true;
                            updatedCount += result;
                            // Zero updated rows means the code is absent in the target, so the row
                            // is inserted with identity insert on and its code kept.
                            if (result == 0)
                            {
                                conn_target.SetIdentityInsert(updcommand, table, true);
                                updcommand.CommandText = "INSERT INTO " + table + " ( " + insert + ", " + code_field +
                                                         " ) VALUES ( " + insert_values + ", @" + code_field + ")";
                                if (Configuration.LogQueries) Log.WriteLine(updcommand.CommandText);
                                OpenConn(updcommand.Connection, true);
                                var res_i = updcommand.__ExecuteNonQuery();
                                insertedCount += res_i;
                                // Identity insert is switched off again right after each insert,
                                // on the same command.
                                conn_target.SetIdentityInsert(updcommand, table, false);
                            }

                            updcommand.Parameters.Clear();
                        }
                    }

                    logCommandContext.PostDataLoad();

                    reader.Close();
                    SelectCommand.Parameters.Clear();
                }

                source.Close();

                // The target connection stays open while a transaction is running, since the
                // transaction still needs it.
                if (CurrentTransaction == null) dest.Close();

                Log.WriteLine("Finished Updating table: " + table + ".");
            }
            catch (DbException dbe)
            {
                var handleResult = Configuration.conn.HandleExc(dbe);
                if (handleResult != null && !handleResult.Handled) // not handled
                    throw;
            }
            catch (Exception e)
            {
                Log.Exc(e);
                throw;
            }
            finally
            {
                logCommandContext.Finish();
                logCommandContext.Dispose();
            }
        }

        /// <summary>
        /// Produces the next code after value by incrementing its trailing digits. query is a
        /// format string whose {0} receives value's non-numeric prefix and which should return the
        /// latest existing entry in fieldname. Without a result value itself is incremented: "12"
        /// gives "13", "A*" gives "A1". With a result its numeric tail is incremented, keeping
        /// width and the prefix: "INV007" gives "INV008", "99" gives "100".
        /// </summary>
        public static string CalculateNextEntry(string value, string query, string fieldname)
        {
            var res = "";
            var search = value.Trim();

            var nonnumber_end = -1;
            // Scans backwards over digits and '*'; nonnumber_end is the length of the leading
            // prefix, or stays -1 when the whole text is digits and '*'.
            for (var endsearch = search.Length - 1; endsearch >= 0; endsearch--)
            {
                if (!(char.IsDigit(search[endsearch]) || search[endsearch] == '*'))
                {
                    nonnumber_end = endsearch + 1;
                    break;
                }
            }

            // An all-numeric value passes an empty prefix into the query.
            var last = Configuration.conn.QueryScriptList(
                string.Format(query, nonnumber_end == -1 ? "" : search.Substring(0, nonnumber_end)), null);

            if (last == null || last.Length == 0)
            {
                if (nonnumber_end == -1)
                {
                    search = search.Replace("*", "");
                    // An all-'*' or empty value counts as 0, so the next entry is "1"; a value
                    // like "12" becomes "13".
                    if (search == "") search = "0";

                    res = (int.Parse(search) + 1).ToString();
                }
                else
                    res = search.Substring(0, nonnumber_end) + "1";
            }
            else
            {
                Dict lastid = last[0];

                var prevsearch_nonnumber_end = -1;

                if (lastid != null)
                {
                    // The field is read from the first returned row only, so the query must order
                    // its latest entry first.
                    var prevsearch = lastid[fieldname].ToString();

                    for (var endsearch = prevsearch.Length - 1; endsearch >= 0; endsearch--)
                    {
                        if (!(char.IsDigit(prevsearch[endsearch]) || prevsearch[endsearch] == '*'))
                        {
                            prevsearch_nonnumber_end = endsearch + 1;
                            break;
                        }
                    }

                    if (prevsearch_nonnumber_end == -1) // only numbers
                    {
                        // Leading characters are kept by padding with the first character up to
                        // the old width: "0099" gives 100, padded with '0' to "0100", while "99"
                        // gives "100" unpadded because the result is longer.
                        res = (ulong.Parse(prevsearch) + 1).ToString();
                        var len1 = prevsearch.Length;
                        var len2 = res.Length;
                        if (len1 > len2) res = res.PadLeft(len1, prevsearch[0]);
                    }
                    else
                    {
                        if (prevsearch.Length > 0 && !char.IsDigit(prevsearch[prevsearch.Length - 1]))
                        {
                            // A trailing non-digit gets a "0" appended so there is a number to
                            // increment: "INV" becomes "INV0", which gives "INV1".
                            prevsearch += "0";
                        }

                        res = (ulong.Parse(prevsearch.Substring(prevsearch_nonnumber_end)) + 1).ToString();
                        var len1 = prevsearch.Substring(prevsearch_nonnumber_end).Length;
                        var len2 = res.Length;
                        // The tail is padded with its own first character to its old width, so
                        // "007" gives "008", then the prefix is put back in front.
                        if (len1 > len2) res = res.PadLeft(len1, prevsearch.Substring(prevsearch_nonnumber_end)[0]);
                        res = prevsearch.Substring(0, prevsearch_nonnumber_end) + res;
                    }
                }
                else
                    res = search.Replace("*", "") + "1";
            }

            return res;
        }
        


        /// <summary>
        /// Returns a field's maximum character length, or -1 when it cannot be found, reading from
        /// tableFieldMaxCharsLength and filling it from the table metadata on first use. Once a
        /// table's map holds any entries, a field missing from it gives -1 without a reload.
        /// Exceptions are logged and also give -1.
        /// </summary>
        public override long GetMaxFieldLength(string table, string field)
        {
            try
            {
                table = table.ToLower();
                if (table == "" || field == "")
                {
                    return -1;
                }

                if (table == null || field == null)
                    return -1;

                // A non-empty map is final for the table; field names are matched case-sensitively
                // as they were stored.
                if (tableFieldMaxCharsLength.ContainsKey(table) && tableFieldMaxCharsLength[table]?.Any() == true)
                {
                    if (tableFieldMaxCharsLength[table].ContainsKey(field))
                        return tableFieldMaxCharsLength[table][field];
                    else
                        return -1; // real = -1
                }
                else
                {
                    // The entry is created before loading; if loading adds nothing, the empty map
                    // makes the next call try again.
                    if (!tableFieldMaxCharsLength.ContainsKey(table))
                        tableFieldMaxCharsLength.Add(table, new Dictionary<string, long>());

                    var ttable = GetTable(table, null, false);
                    if (ttable != null)
                    {
                        // Table fields are loaded from GetCS(false) only when the length
                        // information has not been loaded yet.
                        if (ttable.TableFieldsCharacterMaxLength == null)
                        {
                            var cs = GetCS(false);
                            ttable.LoadTableFields(cs, true);
                        }

                        if (ttable.TableFieldsCharacterMaxLength == null) // NOT SET FOR SURE
                            return -1;

                        foreach (var t in ttable.TableFields)
                        {
                            var fname = t?.NAME;
                            if (fname != null)
                            {
                                var v = ttable.GetTableFieldMaxCharLength(t);

                                // Refreshes every field's length, adding new names and overwriting
                                // existing ones.
                                if (!tableFieldMaxCharsLength[table].ContainsKey(fname))
                                    tableFieldMaxCharsLength[table].Add(fname, v);
                                else
                                    tableFieldMaxCharsLength[table][fname] = v;
                            }
                        }
                    }

                    if (tableFieldMaxCharsLength.ContainsKey(table) && tableFieldMaxCharsLength[table].ContainsKey(field))
                        return tableFieldMaxCharsLength[table][field];
                }
            }
            catch (Exception e)
            {
                Log.Exc(e);
            }

            return -1;
        }


        /// <summary>
        /// Returns the KEY_COLUMN_USAGE row whose CONSTRAINT_NAME equals the given text,
        /// quote-doubled by Safe, or an empty Dict when none matches.
        /// </summary>
        protected override Dict GetConstraintName(string table)
        {
            return SelectLocalRecord("INFORMATION_SCHEMA.KEY_COLUMN_USAGE", string.Format(@"CONSTRAINT_NAME = '{0}'", Safe(table ?? "")), null);
        }

        /// <summary>
        /// Estimates download speed in KB per second by timing one GET request; 51200 bytes in 0.5
        /// s gives 50 / 0.5 = 100. The byte count is divided by 1024 as integers first, so
        /// fractions of a kilobyte are dropped, and a failed request yields 1.
        /// </summary>
        public async Task<double> CheckInternetSpeed()
        {
            var req = new RequestDetails("http://google.com", tornevo.Core.API.HttpMethods.GET);
            DateTime dt1 = DateTime.UtcNow;
            var res = await GenericWebRequest.Execute(req);
            if (res.Finished)
            {
                DateTime dt2 = DateTime.UtcNow;
                return Math.Round(res.Object.Length / 1024 / (dt2 - dt1).TotalSeconds, 2); // KBs/sec
            }

            return 1;
        }

        /// <summary>
        /// Lists a table's columns with data type, maximum character length and a PRIMARY_KEY value
        /// that is null for columns not in a primary key index. It always bypasses the cache, so
        /// schema changes are seen at once.
        /// </summary>
        protected override Dict[] GetTableFieldsResult(string table, string cstring = null)
        {
            return QueryScriptList(@"
SELECT		C.TABLE_NAME,
		C.COLUMN_NAME,
		C.DATA_TYPE,
		I.PRIMARY_KEY,
		CHARACTER_MAXIMUM_LENGTH
FROM		INFORMATION_SCHEMA.COLUMNS as C
LEFT JOIN	INFORMATION_SCHEMA.INDEXES as I
ON		I.TABLE_NAME = C.TABLE_NAME 
AND		C.COLUMN_NAME = I.COLUMN_NAME
AND		I.PRIMARY_KEY = 1
WHERE		C.TABLE_NAME = '" + Safe(table ?? "") + "'", null, cstring, true);
        }

        /// <summary>
        /// Creates a parameter whose SqlDbType is parsed case-insensitively from the column's
        /// DATA_TYPE, e.g. "nvarchar" becomes SqlDbType.NVarChar. The schemas cache gets the
        /// table's INFORMATION_SCHEMA rows once. A column absent from GetTableFields makes First
        /// throw, and a DATA_TYPE with no SqlDbType member makes Enum.Parse throw.
        /// </summary>
        public override DbParameter PrepareDbParameterFromSchema(string cstring, string table, string column_name, object value)
        {
            if (!schemas.Any(x => x.Key.EqNoCase(table)))
                schemas.Add(table, SelectRecords(cstring, "INFORMATION_SCHEMA.columns", "table_name = '" + Safe(table ?? "") + "'", null, null, false, ref refAlwaysNull));

            return Db.DbParameter(column_name, value,
                (SqlDbType)Enum.Parse(typeof(SqlDbType), GetTableFields(table).First(k => k["COLUMN_NAME"].ToString() == column_name)["DATA_TYPE"].ToString(), true));
        }

        #region ORM

        /// <summary>
        /// Returns null when the CustomFields table has no fields, i.e. does not exist; otherwise
        /// loads all visible CustomField rows without cache and groups them by lowercased
        /// cufi_entity.
        /// </summary>
        public override Dictionary<string, CustomField[]> LoadCustomFields()
        {
            var a = GetTableFields("CustomFields");
            if (a == null || !a.Any()) return null;

            Dictionary<string, CustomField[]> r = this
                .ORMListObject<CustomField>("", null, null, null, nocache: true)
                .GroupBy(x => x.cufi_entity.ToLower())
                .ToDictionary(p => p.Key, p => p.ToArray());
            return r;
        }
        
        /// <summary>
        /// Shared default query configuration returned by GetQueryConfig and used when Conds are
        /// converted in ORMListObject.
        /// </summary>
        private static readonly QueryConfig defaultQueryConfig = QueryConfig.Default;
        
        /// <summary>
        /// Builds "&lt;Code field&gt; = &lt;code&gt;" from T's metadata, e.g. "item_code = 42", and
        /// loads the first match.
        /// </summary>
        public override T ORMObject<T>(int code, string cstring = null, bool nocache = false)
        {
            return ORMObject<T>(tornevo.Core.ORM.Model.ORMObject.GetDBMetadata(typeof(T)).GetField("Code").FieldAttributes.Field + " = " + code, null, null, cstring: cstring, nocache: nocache);
        }

        /// <summary>
        /// Converts the conditions without GetQueryConfig and throws "Conditions failed" when
        /// conversion does not finish or yields nothing.
        /// </summary>
        public override T ORMObject<T>(Conds cond, string[] orderby = null, string cstring = null, bool nocache = false, bool onlyone = true, int auditversion_id = -1)
        {
            var convres = cond.ToQueryFormat();
            if (convres != null && convres.Finished && convres.Object != null)
                return ORMObject<T>(convres.Object.QueryClause, convres.Object.Parameters, orderby, cstring: cstring, nocache: nocache, onlyone: onlyone, auditversion_id: auditversion_id);
            else
                throw new Exception("Conditions failed");
        }
        
        /// <summary>
        /// Returns the first object of the list, or null when nothing matched; onlyone defaults to
        /// true, so the query itself is limited to one row.
        /// </summary>
        public override T ORMObject<T>(
            DbParameter[] param = null,
            string where = "",
            string[] orderby = null,
            string cstring = null,
            bool nocache = false,
            bool onlyone = true,
            bool onlyvisible = true,
            int auditversion_id = -1)
        {
            var result = ORMListObject<T>(param, where, orderby, cstring, nocache, onlyone, onlyvisible, auditversion_id);
            return result.FirstOrDefault();
        }
        /// <summary>
        /// Same as the DbParameter overload but taking parameters as a Dict.
        /// </summary>
        public override T ORMObject<T>(
            string where = "",
            Dict param = null,
            string[] orderby = null,
            string cstring = null,
            bool nocache = false,
            bool onlyone = true,
            bool onlyvisible = true,
            int auditversion_id = -1)
        {
            var result = ORMListObject<T>(where, param, orderby, cstring, nocache, onlyone, onlyvisible, auditversion_id);
            return result.FirstOrDefault();
        }

        /// <summary>
        /// Every ConnSql instance shares the one default configuration.
        /// </summary>
        public override QueryConfig GetQueryConfig => defaultQueryConfig;

        /// <summary>
        /// Turns lambda-selected fields with values and match operators into an And condition, and
        /// each ordering pair into "name  DESC" (true) or "name " (false or null). A field that
        /// cannot be resolved gives a null order entry.
        /// </summary>
        public virtual IEnumerable<T> ORMListObject<T>((Expression<Func<T, object>>, object, MatchOp?)[] fields, (Expression<Func<T, object>>, bool?)[] orderBy = null, int? maxlimit = null)
            where T : tornevo.Core.ORM.Model.ORMObject, new()
        {
            string[] columnNames = orderBy?.SelectToArray(x => ORMField<T>.Get(x.Item1)?.FieldName is string d ? (object)d + " " + (x.Item2 == true ? " DESC" : "") : null);
            Conds cond = new Conds(CondOp.And, DBMetadata<T>.GetFieldWithValues(fields));
            var result = this.ORMListObject<T>(cond,
                orderby: columnNames,
                onlyone: false,
                maxlimit: maxlimit);
            return result;
        }

        /// <summary>
        /// Like the overload above, but the fields become a plain where clause and parameters
        /// through ToWhereClause instead of Conds.
        /// </summary>
        public virtual IEnumerable<T> ORMListObject<T>((Expression<Func<T, object>>, object)[] fields, (Expression<Func<T, object>>, bool?)[] orderBy = null, int? maxlimit = null)
            where T : tornevo.Core.ORM.Model.ORMObject, new()
        {
            string[] columnNames = orderBy?.SelectToArray(x => ORMField<T>.Get(x.Item1)?.FieldName is string d ? (object)d + " " + (x.Item2 == true ? " DESC" : "") : null);
            ORMField[] fieldV = DBMetadata<T>.GetFieldWithValues(fields);
            var (where, @params) = fieldV.ToWhereClause();
            var result = this.ORMListObject<T>(@params, where,
                orderby: columnNames,
                onlyone: false,
                maxlimit: maxlimit);
            return result;
        }

        /// <summary>
        /// Converts conditions with GetQueryConfig and forwards every option; a failed conversion
        /// throws "Conditions failed".
        /// </summary>
        public override IEnumerable<T> ORMListObject<T>(
            Conds cond,
            string[] orderby = null,
            string cstring = null,
            bool nocache = false,
            bool onlyone = false,
            bool onlyvisible = true,
            int auditversion_id = -1,
            int? maxlimit = null,
            int? nextCode = null)
        {
            var convres = cond.ToQueryFormat(GetQueryConfig);
            if (convres != null && convres.Finished && convres.Object != null)
            {
                return this.ORMListObject<T>(convres.Object.QueryClause, convres.Object.Parameters, orderby, cstring: cstring, nocache: nocache, onlyone: onlyone, onlyvisible: onlyvisible, auditversion_id: auditversion_id, maxlimit: maxlimit, nextCode: nextCode);
            }
            else
                throw new Exception("Conditions failed");
        }

        public override IEnumerable<T> ORMListObject<T>(int[] codes)
        {
            // Builds an IN list from the codes, e.g. [1, 2, 3] gives "item_code in (1, 2, 3)".
            string where = tornevo.Core.ORM.Model.ORMObject.GetDBMetadata(typeof(T)).GetField("Code").FieldAttributes.Field + " in (" + string.Join(", ", codes) + ")";

            var result = this.ORMListObject<T>(where, null);
            return result;
        }

        public override IEnumerable<T> ORMListObject<T>(string where = "", Dict param = null, string[] orderby = null,
            string cstring = null, bool nocache = false, bool onlyone = false, bool onlyvisible = true, int auditversion_id = -1,
            int? maxlimit = null, int? nextCode = null)
            => ORMListObject<T>(param != null ? Db.GetDbParameters(param) : null, where, orderby, cstring, nocache, onlyone, onlyvisible, auditversion_id, maxlimit: maxlimit, nextCode: nextCode);

        /// <summary>
        /// Central ORM loader: reads rows of T's table through SelectRecords, filtering on
        /// visibility with T's prefix when onlyvisible, then converts them. The custom field lookup
        /// runs during this call, but the objects themselves are built when the result is
        /// enumerated, so each enumeration creates new instances.
        /// </summary>
        public override IEnumerable<T> ORMListObject<T>(
            DbParameter[] param, string @where = "", string[] orderby = null, string cstring = null, bool nocache = false, bool onlyone = false, bool onlyvisible = true, int auditversion_id = -1,
            int? maxlimit = null, int? nextCode = null)
        {
            cstring = cstring ?? this.GetCS(false);

            var m = tornevo.Core.ORM.Model.ORMObject.GetDBMetadata(typeof(T));

            var table = m.Table;

            // A type without a table name gives an empty result without touching the database.
            if (string.IsNullOrEmpty(table)) return Array.Empty<T>();

            // The prefix is passed only for visibility filtering; without onlyvisible, no
            // prefix-based filter is added.
            string onlyvisible_prefix = onlyvisible ? m.Prefix : null;

            LogCommandContext logCommandContext = new LogCommandContext();
            Dict[] dictar = SelectRecords(cstring, table, @where, param, orderby, onlyone, ref refAlwaysNull,
                nocache: nocache, auditversion_id: auditversion_id, prefix: onlyvisible_prefix, onlyvisible: onlyvisible, logCommandContext: logCommandContext, 
                maxlimit: maxlimit, nextCode: nextCode);
            // Marks the ORM phase in the logging context that SelectRecords used.
            logCommandContext.BeforeORMLoad();
            IEnumerable<T> result = DictToORMObject<T>(table, dictar, DataFetchKind.FullRecordFetch);
            logCommandContext.FinishORMLoad();

            return result;
        }


        /// <summary>
        /// Turns row Dicts into instances of T through constructors chosen by case: (dict, joined
        /// custom values) when the table has custom fields, (dict, null) for ISupportCustomFields
        /// types on tables without them, and (dict) otherwise. CustomFields and CustomFieldValues
        /// tables are excluded so that loading custom fields does not ask for custom fields of
        /// those tables themselves.
        /// </summary>
        private IEnumerable<T> DictToORMObject<T>(string table, Dict[] dictar, DataFetchKind dataFetchKind = DataFetchKind.Unknown) where T : tornevo.Core.ORM.Model.ORMObject, new()
        {
            // Custom values are matched to objects through the primary key field read from T's
            // metadata.
            var primaryKey = tornevo.Core.ORM.Model.ORMObject.GetDBMetadata<T>().PrimaryKeyField;
            Dict[] custom = null;
            OptimizedList<CustomFieldValues> cusvals = null;

            bool is_icustomefields = false; // when we reload IEntityTable we don't need to load custom fields

            if (!table.EqNoCase("customfields") && !table.EqNoCase("customfieldvalues"))
            {
                // Checks, case-insensitively, whether the in-memory custom field list has an entry
                // for this table.
                var contains = PersistentData.CommonLists.CustomFields?.Select(p => p.Key).Distinct().ContainsNoCase(table);
                if (contains == true)
                {
                    if (dictar.Length == 0) Log.WriteLine("=====> Why no entity code provided?");
                    // Entity codes are collected from the primary key column; with no rows nothing
                    // is passed.
                    int[] entity_codes = dictar.Length > 0 ? dictar.SelectToArray(x => Convert.ToInt32(x[primaryKey])) : null;

                    // Values are taken from the in-memory lists first; only when that gives
                    // nothing are they queried through GetCustomFieldValuesDict.
                    cusvals = PersistentData.CommonLists.GetCustomFieldValues(table, entity_codes);

                    if (cusvals?.Any() != true)
                        custom = tornevo.Core.ORM.Model.ORMObject.GetCustomFieldValuesDict(table, entity_codes: entity_codes);
                    else
                    {
                        custom = cusvals.SelectToArray(x => x.ToDict());
                    }
                }
                else
                {
                    // improved performance
                    is_icustomefields = typeof(ISupportCustomFields).IsAssignableFrom(typeof(T));
                }
            }

            return dictar.Select(dict =>
            {
                // The code is read only when custom values exist; otherwise 0 is a placeholder
                // that is never used.
                int code = custom != null ? Convert.ToInt32(dict[primaryKey]) : 0;

                // T needs a public constructor matching the chosen argument list, or
                // Activator.CreateInstance throws.
                T obj = Activator.CreateInstance(typeof(T), custom != null ? new object[] { dict, tornevo.Core.ORM.Model.ORMObject.JoinCustomFields(custom, code) } :
                    (is_icustomefields ? new object[] { dict, null } : new object[] { dict })) as T;
                // Records how the object was fetched; ORMListObject passes FullRecordFetch.
                obj.DataFetchKind = dataFetchKind;

                return obj;
            });
        }

        #endregion ORM

        #region Maintenance

        /// <summary>
        /// Drops the index when it exists and creates it again with all columns ascending,
        /// returning true when it was created. Exceptions are logged and rethrown.
        /// </summary>
        public override bool CreateIndex(string tablename, string indexname, string[] indexcolumns, string cstring = null)
        {
            var defaultDirection = "ASC";

            try
            {
                // forceload bypasses the cached lookup so an index created or dropped earlier is
                // seen.
                if (IndexExists(tablename, indexname, cstring, true))
                {
                    Log.WriteLine("Dropping an existing index on [" + tablename + "]...");

                    ExecuteScript($@"
DROP INDEX  [{tablename}].[{indexname}];
", cstring);
                }

                // Checked again without cache so the drop above is reflected before creating.
                if (!IndexExists(tablename, indexname, cstring, true))
                {
                    Log.WriteLine("Creating an index on [" + tablename + "]...");

                    // Each column is bracketed and ascending: ["a","b"] gives "[a] ASC, [b] ASC".
                    var columns = string.Join(", ", indexcolumns.Select(x => "[" + x + "] " + defaultDirection));

                    var index = "[" + indexname + "]";

                    var table = "[" + tablename + "]";

                    var statement = $@"
CREATE INDEX  {index}
ON            {table}
              ({columns});
";
                    ExecuteScript(statement, cstring);

                    return true;
                }
                else
                    Log.WriteLine("Index already exists.");
            }
            catch (Exception e)
            {
                Log.Exc(e);

                throw;
            }

            return false;
        }

        /// <summary>
        /// Returns, without running it, a script that changes a column's type via a temporary
        /// column: add tmp, copy and clear, drop the old column, re-add it with the new type, copy
        /// back, drop tmp. Each step is followed by a "GO" line that ExecuteScript's splitter
        /// recognises, so the steps run as separate batches.
        /// </summary>
        public static string ChangeNTextColumnType(string table, string ntextcol, string sqltype_new = "nvarchar(4000) NULL")
        {
            var script = string.Format(
                "\n        ALTER TABLE [{0}] ADD COLUMN [{1}_tmp] {2}; " +
                "\n        GO" +
                "\n        UPDATE [{0}] SET [{1}_tmp] = [{1}], [{1}] = NULL; " +
                "\n        GO" +
                "\n        ALTER TABLE [{0}] DROP COLUMN [{1}]; " +
                "\n        GO" +
                "\n        ALTER TABLE [{0}] ADD COLUMN [{1}] {2}; " +
                "\n        GO" +
                "\n        UPDATE [{0}] SET [{1}] = [{1}_tmp], [{1}_tmp] = NULL; " +
                "\n        GO" +
                "\n        ALTER TABLE [{0}] DROP COLUMN [{1}_tmp]; " +
                "\n        GO", table, ntextcol, sqltype_new);
            return script;
        }


        /// <summary>
        /// Looks the index up in INFORMATION_SCHEMA.INDEXES by table and index name; forceload maps
        /// to nocache.
        /// </summary>
        public override bool IndexExists(string tablename, string indexname, string cstring, bool forceload = false)
        {
            var result = SelectLocalRecord("INFORMATION_SCHEMA.INDEXES",
                        "        TABLE_NAME = '" + Safe(tablename ?? "") + "' AND     INDEX_NAME = '" + Safe(indexname ?? "") + "'",
                        null, cstring: cstring, nocache: forceload);

            if (result.Count > 0) return true;

            return false;
        }


        /// <summary>
        /// Takes the first table GetTables returns for the name; views are only included when
        /// tabletype asks for them.
        /// </summary>
        public override Table GetTable(string tablename, string cstring = null, bool nocache = false, string dbschema = null, TableTypeEnum? tabletype = TableTypeEnum.Table)
        {
            return GetTables(dbschema, tabletype, tablename: tablename, cstring: cstring, nocache: nocache).FirstOrDefault();
        }

        public override bool TableExists(string tablename, string cstring)
        {
            // Uses the cached table list, since nocache is left false.
            var result = GetTable(tablename, cstring);

            if (result != null) return true;

            return false;
        }

        /// <summary>
        /// Both names must be non-null; forcereload defaults to true, so the table's metadata is
        /// reloaded before the column check.
        /// </summary>
        public override bool TableColumnExists(string tablename, string columnname, string cstring, bool forcereload = true)
        {
            if (tablename != null && columnname != null)
            {
                var table = GetTable(tablename, cstring, forcereload);
                if (table != null && table.HasTableField(columnname))
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Fills the child-relations query template with pk_table and runs it through the cached
        /// QueryScriptList path.
        /// </summary>
        public override Dict[] GetChildrenRelations(string pk_table)
        {
            return QueryScriptList(string.Format(MSSqlQueries.tables_fk_mssqldb, pk_table), null);
        }

        #endregion Maintenance

        #region IConnection

        public override string GetCS(string password, bool usetrialpass = false, string datasource = null, string trialpassword = "<trial-password>")
        {   
            throw new Exception();
        }
        /// <summary>
        /// Returns the remote connection string from settings; both parameters are ignored.
        /// </summary>
        public override string GetCS(bool usetrialpass = false, string datasource = null)
        {
            return tornevo.Core.Properties.Settings.Default.DBConnectionStringRemote;
        }

        public override string GetCS_INIT()
        {
            return "";
        }

        /// <summary>
        /// Forwards to the static implementation, which runs through Configuration.conn.
        /// </summary>
        public override Dict[] GetCustomFieldValues(string table, int? cufi_code, int[] entity_codes, (int from, int to)? entityCodeRange = null)
        {
            return _GetCustomFieldValues(table, cufi_code, entity_codes, entityCodeRange);
        }
        /// <summary>
        /// Query template for custom field values: {1}, {3} and {5} are either empty or "-- ",
        /// which comments out the following filter line. {0} is the entity name, {2} the entity
        /// code list, {4} the field code, and {6} and {7} the code range. Rows come per field,
        /// newest first.
        /// </summary>
        private static string CustomFieldValues =
        @"SELECT 
            cufv_code_entity, 
            cufi_name, 
            cufv_value,
            cufi_entity,
            cufv_datetime,
            cufv_link_1,
            cufv_code,
            CFV.cufi_code,
            cufv_visible
            FROM [CustomFields] as CF
            JOIN [CustomFieldValues] as CFV on CFV.cufi_code = CF.cufi_code AND CFV.cufv_visible = 1
            WHERE (cufi_list = 0 or cufi_list = 1) and cufi_entity = '{0}' AND cufi_visible = 1
            {1}AND cufv_code_entity IN ({2})
            {3}AND CFV.cufi_code = {4}
            {5}AND cufv_code_entity >= {6} AND cufv_code_entity <= {7}
            ORDER BY CF.cufi_code, cufv_datetime DESC";
        public static Dict[] _GetCustomFieldValues(string table, int? cufi_code, int[] entity_codes, (int from, int to)? entityCodeRange = null)
        {
            // The code range filter needs both bounds above zero, e.g. (100, 200) adds
            // "cufv_code_entity >= 100 AND cufv_code_entity <= 200".
            var v2 = entityCodeRange.HasValue && entityCodeRange.Value.from > 0 && entityCodeRange.Value.to > 0;
            // With no entity codes the IN line is commented out, so values for every entity of the
            // table are returned.
            var hasEntityCodes = !(entity_codes == null || entity_codes.Length == 0);
            // Only a positive field code filters on CFV.cufi_code.
            var hasCufiCode = cufi_code.HasValue && cufi_code.Value > 0;
            return Configuration.conn.QueryScriptList(
                string.Format(CustomFieldValues,
                    Safe(table ?? ""),
                    hasEntityCodes ? "" : "-- ",
                    hasEntityCodes ? string.Join<int>(",", entity_codes) : "",
                    hasCufiCode ? "" : "-- ",
                    hasCufiCode ? cufi_code.Value.ToString() : "",
                    v2 ? "" : "-- ",
                    v2 ? (object)entityCodeRange.Value.from : "",
                    v2 ? (object)entityCodeRange.Value.to : "")
                , null);
        }

        /// <summary>
        /// Read by ExecuteScript and InsertRecord right after an insert on the same connection to
        /// get the new identity.
        /// </summary>
        public override string LastInsertedId { get => "SELECT @@IDENTITY;"; }

        /// <summary>
        /// Used when building text expressions, as CountRecordsCreated does for its year-month
        /// comparison.
        /// </summary>
        public override string ConcatOp { get => " + "; }

        /// <summary>
        /// SelectRecords puts the first element right after SELECT and appends the second at the
        /// end, so 5 rows give "SELECT TOP(5) ..." with nothing appended.
        /// </summary>
        public override (string, string) LimitRecordsSQLText(int norecords)
        {
            return ($" TOP({norecords}) ", "");
        }

        /// <summary>
        /// Truncates a datetime to midnight by counting whole days since day 0 and adding them back
        /// to day 0.
        /// </summary>
        public override string DateSQLText(string datetime_expr)
        {
            return " DATEADD(dd, DATEDIFF(dd, 0, " + datetime_expr + "), 0) ";
        }

        /// <summary>
        /// LEN expression around the given SQL expression.
        /// </summary>
        public override string LengthSQLText(string expr)
        {
            return " LEN(" + expr + ") ";
        }

        /// <summary>
        /// Uses the enum member name lowercased as the DATEPART unit, so a member named Month gives
        /// " DATEPART(month, expr) ".
        /// </summary>
        public override string DatePartSQLText(DatePartEnum datepart, string date_expr)
        {
            var s = datepart.ToString().ToLower();
            return " DATEPART(" + s + ", " + date_expr + ") ";
        }



        /// <summary>
        /// Delegates function formatting to DevExpress with the stored server version.
        /// </summary>
        public override string FormatFunction(FunctionOperatorType funcop, params string[] operands)
        {
            return MsSqlFormatterHelper.FormatFunction(funcop, mssqlserver_default, operands);
        }

        /// <summary>
        /// DATALENGTH returns bytes rather than characters, unlike LengthSQLText.
        /// </summary>
        public override string DataLengthSQLText(string fieldname)
        {
            return " DATALENGTH(" + fieldname + ") ";
        }

        /// <summary>
        /// Converts a DevExpress criteria tree into SQL Server where text through
        /// CriteriaToWhereClauseHelper.
        /// </summary>
        public override string GetWhereClause(CriteriaOperator filterCriteria)
        {
            return CriteriaToWhereClauseHelper.GetMsSqlWhere(filterCriteria);
        }

        #endregion IConnection

        #region Import/Export

        /// <summary>
        /// Delegates the import of SQL files into cs_target to the migration helper.
        /// </summary>
        public async override Task ImportFromSQLFiles(tornevo.Core.DataTypes.Infrastructure.Database.TLK_DataMigration dbmi,
            string cs_target, string source_path, string source_filename_fmt, bool stoponerror, bool splitparts = false)
        {
            await alneria.Connectivity.Maintenance.ConnSqlServer_Migration.ImportFromSQLFiles(dbmi, cs_target, source_path, source_filename_fmt, stoponerror, splitparts);
        }

        /// <summary>
        /// Hook for adjusting each imported script part; returns the part unchanged here.
        /// </summary>
        public virtual string TransformFromSqlScript(ImportDbFromScriptInfo info, string part)
        {
            return part;
        }

        #endregion Import/Export


        /// <summary>
        /// Drops a table, optionally only if it exists, and optionally first dropping the foreign
        /// keys that reference it. Errors are logged, added to the result and rethrown, so a
        /// returned Result carries no errors.
        /// </summary>
        public override Result DropDbTable(string table, bool onlyifexists = true, bool drop_fk = false, string cstring = null)
        {
            var result = new Result();

            try
            {
                cstring = cstring ?? GetCS(false);

                if (!onlyifexists || this.TableExists(table, cstring))
                {
                    if (drop_fk)
                    {
                        // Referencing keys are found in the cached ConnBase.Tables metadata for
                        // this connection string, not by querying the database.
                        var refs = ConnBase.Tables[cstring].SelectMany(x => x.TableIndicesFK)
                            .Where(x => x.REFERENCED_TABLE_NAME == table);
                        if (refs.Any())
                            refs.ToList().ForEach(x =>
                            {
                                ExecuteScript($"ALTER TABLE {Wrap(x.TABLE_NAME)} " +
                                              $"DROP FOREIGN KEY {Wrap(x.INDEX_NAME)}", cstring);
                            });
                    }
                    ExecuteScript("DROP TABLE " + Wrap(table), cstring);
                    // The dropped table is removed from the cached table list so later lookups do
                    // not find it.
                    ConnBase.Tables[cstring].RemoveAll(x => x.Name == table);
                }
            }
            catch (Exception e)
            {
                Log.Exc(e);
                result.AddError(e.Message);
                throw e;
            }

            return result;
        }

        /// <summary>
        /// Creates a table with an identity key column, a primary key constraint and optional
        /// foreign keys, each run as its own script. When the table exists and onlyifnotexists is
        /// set, nothing runs and the Result carries an error instead of an exception.
        /// </summary>
        public override Result CreateDbTable(string table, string column_identity_name,
                                             ColumnDefinition[] columns, ForeignKeyDefinition[] foreign_keys = null,
                                             int init_seed = 1000, string cstring = null, string identity_specification = null, bool onlyifnotexists = true)
        {
            // By default the key is "int IDENTITY (1000,1) NOT NULL", so the first row gets 1000
            // and each next row 1 more.
            identity_specification = identity_specification ?? $"int IDENTITY ({init_seed},1) NOT NULL";
            cstring = cstring ?? GetCS(false);
            var result = new Result();
            if (onlyifnotexists && this.TableExists(table, cstring))
            {
                var log = "Table [" + table + "] already exists." +
                          "Execution is skipped.";
                if (Configuration.LogQueries)
                    Log.WriteAsSqlComment(log);
                result.AddError(log);
                return result;
            }

            try
            {
                // Each column becomes "name specification", joined with line breaks after the
                // identity column.
                var script_columns = columns.Select(x => x.Column + " " + x.Specification).ToArray();
                ExecuteScript(
                     $@"
CREATE TABLE    [{table}] (
[{column_identity_name}] {identity_specification}
, {string.Join(CommonAPI.NEWLINE + ", ", script_columns)} )"
                    , cstring);

                // The primary key constraint is named PK_ plus the table name.
                ExecuteScript(
                    $"ALTER TABLE [{table}] " +
                    $"ADD CONSTRAINT [PK_{table}] " +
                    $"PRIMARY KEY([{column_identity_name}])"
                    , cstring);

                if (foreign_keys != null)
                {
                    foreach (var fk in foreign_keys)
                    {
                        // An unnamed key is named after both tables, e.g. Orders referencing
                        // Customers gives OrdersCustomers; deletes and updates are not cascaded.
                        ExecuteScript(
                            $"ALTER TABLE [{table}] " +
                            $"ADD CONSTRAINT [{fk.ForeignKeyName ?? table + fk.ReferenceTable}] " +
                            $"FOREIGN KEY([{fk.Column}]) " +
                            $"REFERENCES[{fk.ReferenceTable}]([{fk.ReferenceColumn}]) " +
                            $"ON DELETE NO ACTION ON UPDATE NO ACTION"
                            , cstring);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Exc(e);
                result.AddError(e.Message);
                throw e;
            }

            return result;
        }

        /// <summary>
        /// Adds a column unless it exists and onlyifnotexists is set. Object is true only when the
        /// column was added; a skipped add leaves it false without a warning or error.
        /// </summary>
        public override Result<bool> AddDbTableColumn(string tablename, string columnname, string specification, string cstring = null, bool onlyifnotexists = true, bool forcereload = true, bool updatetableviewforserver = true)
        {
            cstring = cstring ?? GetCS(false);
            var result = new Result<bool>();
            if (onlyifnotexists && this.TableColumnExists(tablename, columnname, cstring, forcereload))
            {
                var log = $"Column [{columnname}] already exists in table [{tablename}]." +
                          "Execution is skipped.";
                if (Configuration.LogQueries)
                    Log.WriteAsSqlComment(log);
            }
            else
            {
                ExecuteScript($@"
ALTER TABLE     {Wrap(tablename)}
ADD COLUMN      {Wrap(columnname)} {specification}", cstring);

                result.Object = true;
            }

            return result;
        }

        /// <summary>
        /// Alters a column's type or specification; a missing column with onlyifexists set yields a
        /// warning instead.
        /// </summary>
        public override Result ModifyDbTableColumn(string tablename, string columnname, string specification, string cstring = null, bool onlyifexists = true)
        {
            cstring = cstring ?? GetCS(false);
            var result = new Result();
            if (!onlyifexists || this.TableColumnExists(tablename, columnname, cstring))
            {
                ExecuteScript($@"
ALTER TABLE     [{tablename}] 
ALTER COLUMN    [{columnname}] {specification}", cstring);
            }
            else
            {
                result.AddWarning($"Column [{columnname}] does't exists in table [{tablename}]." +
                                  "Execution is skipped.");
            }

            return result;
        }

        /// <summary>
        /// Drops a column and then reloads the table's field list so cached metadata no longer
        /// shows it; a missing column with onlyifexists set yields a warning.
        /// </summary>
        public override Result DropDbTableColumn(string tablename, string columnname, string cstring = null, bool onlyifexists = true)
        {
            cstring = cstring ?? GetCS(false);

            var result = new Result();
            if (!onlyifexists || this.TableColumnExists(tablename, columnname, cstring))
            {
                ExecuteScript(
                    "\nALTER TABLE     " + Wrap(tablename) + " " +
                    "\nDROP COLUMN     " + Wrap(columnname), cstring);

                GetTable(tablename).LoadTableFields(cstring, true);
            }
            else
            {
                result.AddWarning($"Column [{columnname}] does't exists in table [{tablename}]." +
                                  "Execution is skipped.");
            }

            return result;
        }

        /// <summary>
        /// Returns the statement text toggling foreign key checks as 1 or 0; it is not executed
        /// here.
        /// </summary>
        public virtual string SetForeignKeysChecks(bool value)
        {
            return "SET FOREIGN_KEY_CHECKS = " + (value ? 1 : 0);
        }

        /// <summary>
        /// Loads foreign keys for a table or referenced table, or for all tables when neither is
        /// given. Loading all keys also refreshes the per-connection-string cache in TableFKsAll.
        /// When that cache does not exist yet, even a specific request is widened to all keys so
        /// the cache gets filled.
        /// </summary>
        public override TableIndexFK[] LoadTableFk(Table table, Table referencedtable, string cstring, bool nocache = true)
        {
            string tableName = table?.BaseTableName;
            string referencedTableName = referencedtable?.BaseTableName;
            // Both names are cleared here, so the query below asks for every foreign key.
            if ((table == null && referencedTableName == null) || TableFKsAll == null)
            {
                tableName = null;
                referencedTableName = null;
                if (TableFKsAll == null)
                    TableFKsAll = new Dictionary<string, List<TableIndexFK>>();
                TableFKsAll[cstring] = new List<TableIndexFK>();
            }

            // The query text comes from Query_GetTableFKs and its rows map to TableIndexFK objects
            // by column name.
            TableIndexFK[] result = QueryScriptORMList<TableIndexFK>(Query_GetTableFKs(tableName, referencedTableName, null), null, cstring, nocache).ToArray();

            // Only a full load replaces the cached list for this connection string; filtered
            // results are returned without caching.
            if (tableName == null && referencedTableName == null)
                TableFKsAll[cstring] = result.ToList();

            return result;
        }

    }
}
