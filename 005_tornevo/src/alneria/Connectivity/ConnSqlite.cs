using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.XPath;
using DevExpress.Data.Filtering;
using ErikEJ.SqlCeScripting;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.Connectivity;
using tornevo.Core.Connectivity.Logging;
using tornevo.Core.Connectivity.Sqlite;
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.ORM.Model;

namespace alneria.Connectivity
{
    /// <summary>
    /// The single-file connection kind: there is no server, so RemoteDB is false and the database
    /// is addressed only by its file path.
    /// </summary>
    public class ConnSqlite : ConnSql, IConnSingleFile
    {
        /// <summary>
        /// Static, so every ConnSqlite instance reads and writes this one value through Password.
        /// </summary>
        static string password = "";
        /// <summary>
        /// Holds the password GetCS last chose, trial or given. The connection string GetCS builds
        /// does not carry it.
        /// </summary>
        string _password = null;

        public ConnSqlite()
        {
            // RemoteDB false makes CheckIfSQLDB run its file checks instead of returning at once.
            Db = new SqliteDb();
            DatabaseKind = DatabaseKindEnum.Sqlite;
            RemoteDB = false;
        }

        /// <summary>
        /// Factory that returns a fresh instance typed as the common base.
        /// </summary>
        public static ConnBase Create()
        {
            return new ConnSqlite();
        }

        /// <summary>
        /// last_insert_rowid() is kept per connection, so this text must run on the connection that
        /// did the INSERT.
        /// </summary>
        public override string LastInsertedId => "SELECT last_insert_rowid(); ";
        public override string ConcatOp => " || ";
        // SQLite has no replicate(): count zero bytes, written in hex ('00' each), each '00' replaced by the character.
        public override string ReplicateText(string character, string count) => $"replace(hex(zeroblob({count})), '00', '{character}')";
        /// <summary>
        /// Writes the static field, so setting it on one instance changes it for all of them.
        /// </summary>
        public override string Password { get => password; set { if (password != value) { password = value; } } }
        /// <summary>
        /// With the default extension this is "DB.db"; subclasses can change the name or the
        /// extension.
        /// </summary>
        public virtual string DBFilename => "DB" + DBFile_Extension;
        public virtual string DB_INITFilename => "DB_INIT" + DBFile_Extension;

        public virtual string DBFile_Extension => ".db";

        /// <summary>
        /// Null when the app domain has no "DataDirectory" entry; Path.Combine then throws
        /// ArgumentNullException in every method that builds a path from it.
        /// </summary>
        string datadirectory => AppDomain.CurrentDomain.GetData("DataDirectory") as string;

        /// <summary>
        /// With no argument, an OtherDatasource path is returned as it stands, without joining it
        /// to DataDirectory. Otherwise the name is placed under DataDirectory\Data. For example,
        /// with DataDirectory "C:\app" this gives "C:\app\Data\DB.db".
        /// </summary>
        public virtual string GetFullDBFilename(string dbfilename = null)
        {
            if (dbfilename == null)
            {
                if (OtherDatasource != null) return OtherDatasource;
                dbfilename = DBFilename;
            }
            return Path.Combine(datadirectory, "Data", dbfilename);
        }

        /// <summary>
        /// Created on first use by WhereGenerator and then reused for every GetWhereClause call.
        /// </summary>
        SqliteWhereGenerator wheregenerator = null;

        public override Table GetTable(string tablename, string cstring = null, bool nocache = false, string dbschema = null, TableTypeEnum? tabletype = TableTypeEnum.Table)
        {
            // Goes through GetTables with the name as a filter, so it reads the per-connection
            // cache unless nocache is set, and returns null when no table has that name
            // (case-insensitive).
            return GetTables(null, TableTypeEnum.Table, tablename, cstring, nocache).FirstOrDefault();
        }
        public override string GetTableType(TableTypeEnum tableType)
        {
            return base.GetTableType(tableType);
        }

        /// <summary>
        /// The data source is chosen in this order: the datasource argument, then OtherDatasource,
        /// then DataDirectory\Data\DB.db. The result is always a "file:" URI.
        /// </summary>
        public override string GetCS(string password, bool usetrialpass = false, string datasource = null, string trialpassword = "<trial-password>")
        {
            SQLiteConnectionStringBuilder connectionStringBuilder = new SQLiteConnectionStringBuilder();
            // Not pooled: a pooled connection left idle keeps the schema it read before another
            // connection's ALTER TABLE, and SQLite parses the next ALTER on it against that schema
            // ("duplicate column name" for a column dropped meanwhile). The code opens a second
            // connection while one is open (InsertRecord's GetNextInternalCode), so the pool holds several.
            connectionStringBuilder.Pooling = false;
            // An explicit datasource takes precedence over OtherDatasource.
            if(OtherDatasource != null && datasource == null) datasource = OtherDatasource;
            if (datasource is not null)
            {
                connectionStringBuilder.Uri = "file:"+datasource;
            }
            else
            {
                connectionStringBuilder.Uri = "file:" + Path.Combine(datadirectory, "Data", DBFilename);
            }

            // ShouldUseTrialPass decides between the trial password and the given one. The choice
            // is only kept in _password.
            _password = ShouldUseTrialPass(usetrialpass, password) ? trialpassword : password;
            string connectionString = connectionStringBuilder.ConnectionString.ToString();
            return connectionString;
        }

        /// <summary>
        /// Uses the shared static Password together with the base class's trial password.
        /// </summary>
        public override string GetCS(bool usetrialpass = false, string datasource = null)
        {
            return GetCS(Password, usetrialpass, datasource, trialpassword);
        }

        public override string GetCS_INIT()
        {
            // Built by hand rather than through the builder. It always points at DB_INIT in
            // DataDirectory\Data, whatever OtherDatasource says.
            return "URI=file:" + Path.Combine(datadirectory, "Data", DB_INITFilename);
        }

        /// <summary>
        /// VACUUM rewrites the whole file, so this also shows whether the file can be opened and
        /// read. An exception from ExecuteScript reaches the caller, and CheckIfSQLDB turns it into
        /// a false result.
        /// </summary>
        public virtual void CompactDB(string cstring, bool throwexception = false, bool forceCompact = false)
        {
            int res = ExecuteScript("VACUUM;", cstring);
        }

        public override Dictionary<string, CustomField[]> LoadCustomFields()
        {
            // Not before the database file is made (the first start reads DB_INIT first): its schema
            // would be read empty and kept so.
            if (!DBFileExists(GetFullDBFilename())) return null;
            else return base.LoadCustomFields();
        }

        /// <summary>
        /// A no-op: SQLite accepts explicit values in an INTEGER PRIMARY KEY column without any
        /// switch.
        /// </summary>
        public override void SetIdentityInsert(DbCommand command, string table, bool on)
        {
            // intentionally
        }

        /// <summary>
        /// Only Int64 columns are changed; every other type passes through as the reader gives it.
        /// For example, 42 becomes int 42, while 5000000000 is above Int32.MaxValue and stays long.
        /// For DBNull, or when typeonly is set, the type is reported as long and the value is left
        /// as it is.
        /// </summary>
        public override (Type Type, Object Value) ConvertColumnValue(DbDataReader reader, int ordinal, bool typeonly = false)
        {
            object value = typeonly ? null : reader.GetValue(ordinal);
            Type coltype = reader.GetFieldType(ordinal);

            if (System.Type.GetTypeCode(coltype) == TypeCode.Int64)
            {
                if (!typeonly && value != DBNull.Value)
                {
                    long temp = Convert.ToInt64(value);
                    if (temp >= Int32.MinValue && temp <= Int32.MaxValue)
                    {
                        value = Convert.ToInt32(temp);
                        coltype = typeof(int);

                    }
                    else
                    {
                        value = temp;
                        coltype = typeof(long);
                    }
                }
                else
                {
                    coltype = typeof(long);
                }

            }
            return (coltype, value);
        }


        public override void ConvertColumnsType(DataColumnCollection columns, DbDataReader reader, string query = null)
        {
            // Filled lazily by isNumeric, at most once per call. It is read with
            // GetTableFieldsResult(null), which covers every table's columns, and only when a
            // computed column needs the check.
            HashSet<string> numeric = null;
            // The columns the tables declare numeric, decimal, float or money (read when a computed column asks).
            Func<string, bool> isNumeric = name => (numeric ??= new HashSet<string>(GetTableFieldsResult(null)
                .Where(f => Regex.IsMatch(f["DATA_TYPE"] as string ?? "", "numeric|decimal|float|real|money", RegexOptions.IgnoreCase))
                .Select(f => f["COLUMN_NAME"] as string), StringComparer.OrdinalIgnoreCase)).Contains(name);
            // Example: for "select sum(q) as total", the column total has no declared type and
            // comes back as long; its expression " sum(q) " matches sum(, so it becomes decimal.
            // For "-1 * i.invi_net as amt", the words 1, i and invi_net are tested, and invi_net
            // being a numeric column makes amt decimal.
            columns.Cast<DataColumn>().ToList().
              ForEach(x =>
              {
                  // A computed column (no declared type) holding a real number, or a SUM or AVG, or one
                  // that reads a numeric or money column (-1 * i.invi_net) is decimal, as SQL CE gives it;
                  // SQLite gives a whole amount as an integer (and a column whose first value is null as object).
                  if (query != null && reader.GetDataTypeName(x.Ordinal) == "" && (x.DataType == typeof(double) || (x.DataType == typeof(long) || x.DataType == typeof(object))
                      && SelectExpressions(query, x.ColumnName).Any(e => Regex.IsMatch(e, @"\b(sum|avg)\s*\(", RegexOptions.IgnoreCase)
                          || Regex.Matches(e, @"\w+").Cast<Match>().Any(w => isNumeric(w.Value)))))
                      x.DataType = typeof(decimal);
                  else if (System.Type.GetTypeCode(x.DataType) == System.TypeCode.Int64)
                  {
                      // Any other 64-bit column is declared int, the same narrowing
                      // ConvertColumnValue applies to values that fit.
                      x.DataType = Convert.ToInt32(0).GetType();
                  }
                  // DataColumn.AutoIncrement makes the DataTable generate values for new rows in
                  // every unique column that does not already do so.
                  if (x.Unique && !x.AutoIncrement) x.AutoIncrement = true;
              });

        }
        /// <summary>
        /// The select-list expressions of a column, one per part of a union: the text before
        /// "as name", back to its comma or opening parenthesis.
        /// </summary>
        static IEnumerable<string> SelectExpressions(string query, string column) =>
            Regex.Matches(query, @"\bas\s+\[?" + Regex.Escape(column) + @"\]?(?!\w)", RegexOptions.IgnoreCase)
            .Cast<Match>().Select(m =>
            {
                // Walks left from "as" while keeping a parenthesis depth, so commas inside calls
                // are skipped. For "select a, round(b, 2) as r", the ')' raises depth to 1, the
                // inner comma is passed over, the '(' lowers depth to 0, and the walk stops at the
                // comma after a. The result is " round(b, 2) ". If no comma or parenthesis is
                // found, start ends at -1 and the text is taken from the start of the query.
                int start = m.Index - 1;
                for (int depth = 0; start >= 0 && !(depth == 0 && (query[start] == ',' || query[start] == '(')); start--)
                    depth += query[start] == ')' ? 1 : query[start] == '(' ? -1 : 0;
                return query.Substring(start + 1, m.Index - start - 1);
            });

        /// <summary>
        /// Example: table T with identity "id" and the column "name nvarchar(50)" gives CREATE
        /// TABLE [T] ([id] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, name nvarchar(50) ). It also
        /// creates a unique index T_UQ_00 on id, and then sets sqlite_sequence.
        /// </summary>
        public override Result CreateDbTable(string table, string column_identity_name, ColumnDefinition[] columns, ForeignKeyDefinition[] foreign_keys, int init_seed = 1000, string cstring = null, string identity_specification = null, bool onlyifnotexists = true)
        {
            identity_specification = identity_specification ?? "INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL";
            cstring = cstring ?? GetCS();
            Result result = new Result();
            // An existing table is reported as a user-visible error in the Result, not as an
            // exception. Callers that ignore the Result carry on as if the table had been made.
            if (onlyifnotexists && TableExists(table, cstring))
            {
                string msg = "Table [" + table + "] already exists.Execution is skipped.";
                if (tornevo.Core.Configuration.LogQueries) Log.WriteAsSqlComment(msg, false);
                result.AddError(msg, visibility: MessageVisibility.User);
                return result;
            }
            else
            {
                try
                {
                    foreign_keys = foreign_keys ?? Array.Empty<ForeignKeyDefinition>();

                    string[] fields = columns.Select(x => x.Column + " " + x.Specification).ToArray();
                    // A foreign key without a name is called table + ReferenceTable, for example
                    // "OrdersCustomers". Foreign keys can only be declared here, because
                    // AddDbForeignKey does not add them.
                    string[] fks = foreign_keys.Select(x =>
                      $"CONSTRAINT [{x.ForeignKeyName ?? (table + x.ReferenceTable)}] " +
                      $"FOREIGN KEY ([{x.Column}]) " + $"REFERENCES [{x.ReferenceTable}]([{x.ReferenceColumn}]) " +
                      $"ON DELETE NO ACTION ON UPDATE NO ACTION")
                      .ToArray();
                    // The identity text ends in ", ", so it always comes before the joined field
                    // list. Without an identity column it is empty.
                    string ident = column_identity_name != null ? $"[{column_identity_name}] {identity_specification}, " : "";
                    ExecuteScript(
                      $"\nCREATE TABLE    [{table}] (\n" +
                      $"{ident}\n" +
                      $"{String.Join(CommonAPI.NEWLINE + ", ", fields.Union(fks))} )", cstring);

                    if (column_identity_name != null)
                    {
                        ExecuteScript($"CREATE UNIQUE INDEX [{table}_UQ_00] " +
                        $"ON [{table}] ([{column_identity_name}] ASC)", cstring);

                        // Called with no table name, so the seed is written for every table: rows
                        // already in sqlite_sequence are updated, and rows are added for the
                        // others.
                        SetInitAutoIncSeed(null, cstring, init_seed);
                    }
                }
                catch (Exception e)
                {
                    Log.Exc(e);
                    result.AddError(e.Message, visibility: MessageVisibility.User);
                    // The error is logged and rethrown, so callers get the exception rather than
                    // the returned Result.
                    throw;
                }
                return result;
            }
        }

        public override Result DropDbTable(string table, bool onlyifexists = true, bool drop_fk = false, string cstring = null)
        {
            Result result = new Result();
            try
            {
                // With onlyifexists false, DROP TABLE runs without a check and fails inside SQLite
                // if the table is missing. The exception is then logged and rethrown.
                if (!onlyifexists || TableExists(table, cstring)) ExecuteScript("DROP TABLE [" + table + "]", cstring);
            }
            catch (Exception e)
            {
                Log.Exc(e);
                result.AddError(e.Message, visibility: MessageVisibility.User);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Runs on Configuration.conn with the given connection string, not on this instance. The
        /// first statement updates existing sqlite_sequence rows; the second adds a row for each
        /// table that has none. With seed 1000, the next AUTOINCREMENT id is 1001, as long as no
        /// row already holds a higher id. sqlite_sequence exists only once some table uses
        /// AUTOINCREMENT.
        /// </summary>
        internal void SetInitAutoIncSeed(string table = null, string cstring = null, int seed_number = 1000)
        {
            string tablefilter = table != null ? $" name = '{table}' " : " 1=1 ";
            // insert/update record in the MASTER sqlite_sequence table (Table_Name => seed/last value)
            Configuration.conn.ExecuteScript($"\nUPDATE          [sqlite_sequence] SET seq = {seed_number}\n" +
                                               $"WHERE           {tablefilter}\n" +
                                               $"GO\n\t\n" +
                                               "INSERT INTO     [sqlite_sequence] (name, seq)\n" +
                                               $"SELECT          m.tbl_name, {seed_number}\n" +
                                               "FROM            [sqlite_master]  as m\n" +
                                               "LEFT JOIN \t[sqlite_sequence] as s\n" +
                                               "ON\t\ts.name = m.name\n" +
                                               "WHERE           m.type = 'table'\n" +
                                               "AND\t\ts.name IS NULL\n" +
                                               $"AND             {tablefilter}\n" +
                                               "GO  ", cstring);
        }

        protected override Dict GetConstraintName(string table)
        {
            // No constraint names are looked up; callers get an empty Dict.
            return new Dict();
        }

        public override bool TableExists(string tablename, string cstring)
        {
            // Always reads the schema again (nocache), which also refreshes the cached entry for
            // that table.
            return GetTable(tablename, cstring, true) != null;
        }

        protected override Dict[] GetTableFieldsResult(string table, string cstring = null)
        {
            // Script logging is switched off while the schema query runs and put back at the end.
            var oldlogqueries = Configuration.LogQueriesForScript; if (oldlogqueries) Configuration.LogQueriesForScript = false; //play safe
            // Matches without regard to case: for "Orders" the filter is LOWER(m.name) = 'orders'.
            // With no table, every table's columns are returned, ordered by table and then column
            // position.
            string optablefilter = table != null ? $"LOWER(m.name) = '{table.ToLower()}'" : $" 1 = 1";
            var res = QueryScriptList($@"
          SELECT    m.[tbl_name]    as [TABLE_NAME],
          	    p.[name]        as [COLUMN_NAME],
                    p.[type]        as [DATA_TYPE],
                    p.[notnull]     as [NOTNULL],
                    p.[dflt_value]  as [DEFAULT_VALUE],
                    p.[pk]          as [PRIMARY_KEY],
                    NULL            as [CHARACTER_MAXIMUM_LENGTH]
          FROM      [sqlite_master] as m
          JOIN      pragma_table_info(m.name) AS p
          WHERE	    m.type = 'table'
          AND       {optablefilter}
          ORDER BY  m.name, p.cid", cstring: cstring, nocache: true);

            foreach (var r in res)
            {
                // pk is the column's place in the key (0 = none); TableIndex reads a bool.
                r["PRIMARY_KEY"] = Convert.ToInt64(r["PRIMARY_KEY"]) != 0;
                var dt = r["DATA_TYPE"] as string;
                // Only nvarchar(n) and varchar(n) get a length. "nvarchar(50)" gives 50, while
                // "decimal(18,2)" and a plain "text" leave CHARACTER_MAXIMUM_LENGTH null.
                if (dt.Contains("("))
                {
                    var syy = dt.Replace(")", "").Split('(');
                    if (syy.Length == 2)
                    {
                        var textype = syy[0].Trim();
                        int maxlen = 0;
                        if ((textype == "nvarchar" || textype == "varchar") && int.TryParse(syy[1].Trim(), out maxlen))
                        {
                            r["CHARACTER_MAXIMUM_LENGTH"] = maxlen;
                        }
                    }
                }
            }
            Configuration.LogQueriesForScript = oldlogqueries;
            return res;
        }

        public override Result ModifyDbTableColumn(string tableName, string columnName, string specification, string cstring = null, bool onlyIfExists = true)
        {
            Result result = new Result();
            try
            {
                // With onlyIfExists false there is no check, and a missing column makes the UPDATE
                // fail and rethrow.
                if (onlyIfExists && !TableColumnExists(tableName, columnName, cstring))
                {
                    result.AddError($"Column [" + columnName + "] does not exist in table [" + tableName + "]. Execution is skipped.", visibility: MessageVisibility.User);
                    return result;
                }
                // SQLite cannot alter a column in place: the column is added again with the new
                // specification, its values moved over, and the old one dropped, so the table keeps
                // its key and numbering, its other columns' definitions, its indices and its rows.
                var tmpcolumn = columnName + "_tmp";
                ExecuteScript($"ALTER TABLE [{tableName}] ADD COLUMN [{tmpcolumn}] {specification}", cstring);
                ExecuteScript($"UPDATE [{tableName}] SET [{tmpcolumn}] = [{columnName}]", cstring);
                ExecuteScript($"ALTER TABLE [{tableName}] DROP COLUMN [{columnName}]", cstring);
                ExecuteScript($"ALTER TABLE [{tableName}] RENAME COLUMN [{tmpcolumn}] TO [{columnName}]", cstring);
            }
            catch (Exception E)
            {
                Log.Exc(E);
                result.AddError(E.Message, visibility: MessageVisibility.User);
                throw;
            }

            return result;
        }
        /// <summary>
        /// Copies rows of a table from a source database into a SQLite target file. Both connection
        /// strings take the trial path when sql_source_password is null. Errors are collected in
        /// the Result and not rethrown.
        /// </summary>
        public static Result Maint_CopyTableRecords(string table, string code_field,
                                                    string sqlite_target_datasource, string sqlite_target_password,
                                                    string sql_source_datasource, string sql_source_password,
                                                    bool copy_user_editable_columns)
        {
            Result result = new Result();
            try
            {
                ConnSqlite ct = new ConnSqlite();
                string cstring_target = ct.GetCS(sql_source_password == null, sqlite_target_datasource);
                string cstring_source = Configuration.conn.GetCS(sql_source_password == null, sql_source_datasource);
                // Turns query logging on for the copy. It stays on afterwards.
                Configuration.SetLogQueries(Configuration.LogQueriesForScript = true);
                // Only rows whose code is below the table's maximum internal code are copied. For
                // a maximum of N the filter reads "code_field < N".
                String wherefilter = code_field + " < " + ConnBase.GetMaxInternalCode(table).ToString();
                Configuration.conn.CopyTableRecords(table, code_field, cstring_target, cstring_source, null, wherefilter, copy_user_editable_columns, ct);

            }
            catch (Exception e)
            {
                result.AddError(e.Message, visibility: MessageVisibility.User);
            }
            return result;
        }
        public override bool TableColumnExists(string tablename, string columnname, string cstring, bool forceLoad = true)
        {
            var res = GetTableFieldsResult(tablename, cstring);
            if (res != null && res.Any())
            {
                // A null column name returns true as soon as the table has any column, so it acts
                // as a table check. Names are compared without regard to case.
                if (columnname == null || res.FirstOrDefault(x => x["COLUMN_NAME"].ToString().EqNoCase(columnname)) != null) return true;
            }
            return false;
        }

        public override bool IndexExists(string tablename, string indexname, string cstring, bool forceLoad = false)
        {
            // Index names are looked up in sqlite_master, where both the index name and the table
            // name must match exactly.
            var dict = SelectLocalRecord("sqlite_master", $@"
            type = 'index'
AND         tbl_name = '{tablename}'
AND         name = '{indexname}'", cstring: cstring);
            if (dict.Count > 0) return true;
            else return false;

        }

        /// <summary>
        /// Only logs: SQLite cannot add a constraint to an existing table.
        /// </summary>
        public override void AddDbForeignKey((string table, ForeignKeyDefinition fk)[] foreign_keys, string cstring, bool ifnotexists)
        {
            // NOT SUPPORTED
            Log.WriteLine("SQLite doesn't support the ADD CONSTRAINT variant of the ALTER TABLE");
        }

        public override IEnumerable<Table> GetTables(string dbschema, TableTypeEnum? tableType, string tablename = null, string cstring = null, bool nocache = false, StepProgressArgs<TLK_DataMigration> progressData = null)
        {
            // Gives the progress share as a decimal. For example, 20 spread over 4 tables moves
            // progress by 5 per table.
            decimal maxpercent = progressData == null ? 0m : (decimal)(100 * progressData.TempMaxPercentDone) / 100m;
            if (cstring == null) cstring = GetCS();
            if (!Tables.ContainsKey(cstring)) Tables.Add(cstring, new List<Table>());
            // Without a table name, tables stays null, so listing all tables always reads the
            // schema again instead of using the cache.
            List<Table> tables = tablename != null ? Tables[cstring].Where(x => x.Name.EqNoCase(tablename)).ToList() : null;
            if (nocache || tables == null || !tables.Any())
            {
                var fields = GetTableFieldsResult(tablename, cstring);
                var groups = fields.GroupBy(x => x["TABLE_NAME"]);
                tables = new List<Table>();
                if (groups.Count() > 0)
                {
                    decimal step = maxpercent / groups.Count();
                    foreach (var group in groups)
                    {
                        var tablefields = group.Select(x => new TableField(x));
                        // One TableIndex is built from each column row, reading its PRIMARY_KEY
                        // flag set in GetTableFieldsResult.
                        var tableindices = group.Select(x => new TableIndex(x));
                        Table table = new Table(group.FirstOrDefault());
                        table.TableFields = tablefields.ToArray();
                        table.TableIndices = tableindices.ToArray();
                        table.TableForeignKeys = Configuration.conn.LoadTableFk(table, null, cstring, nocache);
                        tables.Add(table);
                        // Replaces any cached table of the same name, so the cache keeps one entry
                        // per table.
                        Tables[cstring].RemoveAll(x => x.Name.EqNoCase(table.Name));
                        Tables[cstring].Add(table);
                        progressData?.Increase(step, null);
                    }
                }
            }
            return tables;
        }

        /// <summary>
        /// Returns true only when the Options row without a password names a customer whose
        /// cust_internal flag is false. A missing row, a missing customer or an internal customer
        /// all give false. CheckIfSQLDB runs first on the trial connection string, and so compacts
        /// the file.
        /// </summary>
        public async Task<bool> NeedUserLoginPassword()
        {
            string cs = Configuration.conn.GetCS(true);
            var check = await CheckIfSQLDB(cs, true, true);
            var opt = SelectRecord(cs, "Options", "opt_password is null", null, ref refAlwaysNull);
            if (opt != null && opt.Any() && opt.ContainsKey("cust_code"))
            {
                var cust = SelectRecord(cs, "Customers", "cust_code = " + (int)opt["cust_code"], null, ref refAlwaysNull);
                if (cust != null && cust.Any())
                {
                    if (!(bool)cust["cust_internal"])
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override void CloseConnection(DbConnection conn = null)
        {
            // A connection is left open while a transaction is current. Otherwise it is closed if
            // open and always disposed, even when Close throws.
            if (CurrentTransaction == null && conn != null) TimeOperation(DbOperationType.CloseConnection, () =>
            {
                try
                {
                    if (conn.State == System.Data.ConnectionState.Open) conn.Close();
                }
                finally
                {
                    conn.Dispose();
                }
            });
        }

        /// <summary>
        /// A no-op, so callers get no mutual exclusion from this method or from ReleaseLock.
        /// </summary>
        public override void AcquireLock(DbConnection connection, DbTransaction transaction, string lockName, int timeoutSeconds)
        {
            // SQLite doesn't support this functionality
        }

        public override void ReleaseLock(DbConnection connection, DbTransaction transaction, string lockName)
        {
            // SQLite doesn't support this functionality
        }


        /// <summary>
        /// A remote connection is accepted without any check. Otherwise the file is compacted, and
        /// any exception from that gives (false, ...). The VerifyResult returned is None on every
        /// path.
        /// </summary>
        public virtual async Task<(bool isDB, VerifyResult? result)> CheckIfSQLDB(string cstring, bool silent = false, bool askforpassifneeded = true, string dbfilename = null, bool iffails_validatetemp = false)
        {
            VerifyResult verifyResult = VerifyResult.None;
            if (RemoteDB) return (true, verifyResult);
            try
            {
                bool verify = true;
                CompactDB(cstring, true);
                // SQLite keeps no password: the compact above, which read the file, verifies it with
                // the trial's empty password too (as SQL CE's trial password verifies its file).
                if (!verify)
                {
                    verify = false;
                }
                if (!verify)
                {
                    if (!silent)
                    {
                        Configuration.Out.ShowError(Resource1.Support_DB_PASSWORD_IS_NOT_FROM_OWNER, OutChoices.OK, null);
                    }
                    if (ShouldUseTrialPass(false))
                    {
                        bool verifytrial = false;
                        try
                        {
                            if (!verifytrial) return (false, verifyResult);

                            try
                            {
                                var v = Configuration.conn.Db.DbConnection(cstring);
                                v.Open();
                                v.Close();
                                return (true, verifyResult);

                            }
                            catch
                            {
                                return (false, verifyResult);
                            }

                        }
                        catch
                        {
                            return (false, verifyResult);
                        }
                    }
                    else return (false, verifyResult);
                }
                return (true, verifyResult);
            }
            catch
            {

                await Task.FromResult(0);
                return (false, verifyResult);

            }
        }

        public Result<(decimal seconds, string planxml)> GetExecutionPlan(string query, bool rebuild = false, bool formatted = true)
        {
            string cstring = GetCS();
            // With rebuild set, the file is vacuumed first, so the timing is measured on a freshly
            // rewritten database.
            if (rebuild) CompactDB(cstring);

            IRepository repository = new DB4Repository(cstring);
            return GetExecutionPlan(repository, query, formatted);
        }

        /// <summary>
        /// The repository is disposed in finally, so the one passed in cannot be used after this
        /// call. Any error becomes a user-visible message and leaves Object unset.
        /// </summary>
        public static Result<(decimal seconds, string xml)> GetExecutionPlan(IRepository repository, string query, bool formatted)
        {
            (decimal seconds, string xml) res = ((decimal)0, null);
            Result<(decimal seconds, string xml)> result = new Result<(decimal seconds, string xml)>();
            try
            {
                string xml = null;
                Stopwatch stopWatch = System.Diagnostics.Stopwatch.StartNew();
                repository.ExecuteSql(query, out xml);
                stopWatch.Stop();
                res.seconds = Convert.ToDecimal(stopWatch.Elapsed.TotalSeconds);
                if (formatted && xml != null)
                {
                    string f_xml = XML.FormatXml(xml);
                    res.xml = f_xml;
                }
                else res.xml = xml;
                result.Object = res;
            }
            catch (Exception E) { result.AddError("Error getting execution plan: " + E.Message, visibility: MessageVisibility.User); }
            finally
            {
                repository.Dispose();
            }
            return result;
        }

        public override (string, string) LimitRecordsSQLText(int norecords)
        {
            // SQLite has no TOP, so the first part is empty and the limit comes after the query.
            // For 10 this gives " LIMIT 10 ".
            return ("", $" LIMIT {norecords} ");
        }

        public override string DateSQLText(string datetime_expr)
        {
            return " DATE(" + datetime_expr + ") ";
        }

        public override string LengthSQLText(string expr)
        {
            return " LENGTH(" + expr + ") ";
        }

        public override String DatePartSQLText(DatePartEnum datepart, string date_expr)
        {
            // '%m' gives text such as "03", which is cast to 3. '%w' counts Sunday as 0, so the +1
            // gives 1 to 7 with Sunday as 1. Quarter adds 0 to make the month a number: "05" gives
            // 5, which falls between 4 and 6, so the quarter is 2. Any other date part gives NULL.
            if (datepart == DatePartEnum.Month) return " cast (strftime('%m', " + date_expr + ") as integer) ";
            else if (datepart == DatePartEnum.Weekday) return " cast (strftime('%w', " + date_expr + ") as integer) + 1 ";
            else if (datepart == DatePartEnum.Year) return " strftime('%y', " + date_expr + ") ";
            else if (datepart == DatePartEnum.Quarter) return $" case when 0 + strftime('%m', {date_expr}) between  1 and  3 then 1 " +
                                                              $"      when 0 + strftime('%m', {date_expr}) between  4 and  6 then 2 " +
                                                              $"      when 0 + strftime('%m', {date_expr}) between  7 and  9 then 3 " +
                                                              $"      when 0 + strftime('%m', {date_expr}) between 10 and 12 then 4 end ";
            else return " NULL ";
        }

        public override void Fixme(string message)
        {
            // Always throws, with the message it is given.
            throw new Exception(message);
        }

        /// <summary>
        /// For text LENGTH counts characters; for blobs it counts bytes.
        /// </summary>
        public override string DataLengthSQLText(string fieldname)
        {
            // alternatively use datalength(fieldname)
            return " LENGTH(" + fieldname + ") ";
        }
        /// <summary>
        /// Both constructor arguments are null. The instance is then kept in wheregenerator.
        /// </summary>
        private SqliteWhereGenerator WhereGenerator
        {
            get
            {
                if (wheregenerator == null) wheregenerator = new SqliteWhereGenerator(null, null);
                return wheregenerator;
            }
        }

        /// <summary>
        /// Hands DevExpress criteria functions to the SQLite formatter with no extra context
        /// argument.
        /// </summary>
        public override string FormatFunction(FunctionOperatorType funcop, params string[] operands)
        {
            return SqliteFormatterHelper.FormatFunction(funcop, null, operands);
        }


        public override string GetWhereClause(CriteriaOperator filterCriteria)
        {
            // Turns a DevExpress criteria tree into SQLite WHERE text.
            return WhereGenerator.Process(filterCriteria);
        }

        public void ChangeDBPassword(string currentcstring, string currentpassword, string newpassword)
        {
            // Always throws NotSupportedException: the connection string carries no password to
            // change.
            throw new NotSupportedException();
        }

        public bool DBFileExists(string fulldbname)
        {
            FileInfo dbInfo = new FileInfo(fulldbname);
            // A zero-length file counts as missing and is logged. LoadCustomFields relies on this
            // to skip a database that has not been made yet.
            if (dbInfo.Exists && dbInfo.Length > 0)
            {
                return true;
            }
            Log.WriteLine($"Database file {fulldbname} does not exist or is empty.");
            return false;
        }

        public override async Task ImportFromSQLFiles(TLK_DataMigration dbmi, string cs_target, string source_path, string source_filename_fmt, bool stoponerror, bool splitparts = false)
        {
            await base.ImportFromSQLFiles(dbmi, cs_target, source_path, source_filename_fmt, stoponerror, splitparts);
            // The steps after the import run only when the migration finished. A partial import is
            // left uncompacted and unseeded.
            if (!dbmi.Finished) return;
            Configuration.SetLogQueries(true);
            Configuration.LogQueriesForScript = true;
            Log.WriteLine("Trying to compress the new db");
            var cconn = Configuration.conn;
            Configuration.conn_singlefile.CompactDB(cs_target);
            int seed = 1000;
            Log.WriteLine("Setting the auto increase initial number to " + seed.ToString() + " for all tables");
            // Creating an AUTOINCREMENT table makes SQLite create sqlite_sequence, and the
            // inserted row gives it an entry. The SetInitAutoIncSeed call below then has a table
            // to write every seed into. If the table already exists, CreateDbTable returns an
            // error Result and the steps go on.
            cconn.CreateDbTable("force_sqlite_sequence", "force_a", new ColumnDefinition[] { new ColumnDefinition("force_b", "integer") }, null, seed, cstring: cs_target);
            cconn.InsertLocalRecord("force_sqlite_sequence", new DbParameter[] { cconn.Db.DbParameter("force_b", 0) }, cstring: cs_target);
            SetInitAutoIncSeed(null, cs_target, seed);
        }

        public Task<Result<bool>> UpgradeToCurrentVersion(string version, string SDF, string fulldbname)
        {
            // Reports success at once without opening or changing the file.
            Result<bool> result = new Result<bool>();
            result.Object = true;
            return Task.FromResult(result);
        }

        public Result<bool> RepairLocalDB(string cs, int repairoption)
        {
            // Always throws NotSupportedException.
            throw new NotSupportedException();
        }

        public override Exception CreateException(string message)
        {
            // Gives callers a SQLite-typed exception with the generic error code and the given
            // message.
            return new SQLiteException(SQLiteErrorCode.Error, message);
        }
        /// <summary>
        /// The ON condition leaves out foreign keys that point at their own table. Each name is
        /// built as table_referenced, for example "Orders_Customers", and the table filter matches
        /// the exact case.
        /// </summary>
        protected override string Query_GetTableFKs(string table, string referencedtable, string schema = null) => $@"
SELECT      m.name as TABLE_NAME,
            -- i.*,
            p.`table` as REFERENCED_TABLE_NAME,
            p.`from` as COLUMN_NAME,
            p.`to` as REFERENCED_COLUMN_NAME,
            m.name || '_' || p.`table` as CONSTRAINT_NAME
FROM        sqlite_master m
JOIN        pragma_foreign_key_list(m.name) p 
ON          m.name != p.`table`    
WHERE       m.type = 'table' {(table != null ? "AND m.name = '" + table + "'" : "")}
ORDER BY    m.name";
    }
}
