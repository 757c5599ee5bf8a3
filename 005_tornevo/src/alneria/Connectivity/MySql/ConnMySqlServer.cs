/*
 * Implements the MySQL side of the SQL connection layer. It builds connection strings from
 * credentials, maps reader columns to .NET types, and emits MySQL-specific SQL text for dates,
 * casts, limits, DDL, routines and privileges. Static helpers point the shared configuration
 * connection at a named remote db server, resolving credentials through DbServerDetails. Named
 * advisory locks are taken on a transaction's connection in a fixed order: check the current
 * holder, wait while another connection holds it, call GET_LOCK, then confirm ownership.
 * Per-settings connection strings are cached on the instance, and the WHERE generator is built on
 * first use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading;

using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;

using System.Text.RegularExpressions;
using alneria.Connectivity.MySql;

using MySqlConnector;
using DevExpress.Data.Filtering;
using tornevo.Core.ORM.Model;

namespace alneria.Connectivity.MySql
{
    /// <summary>
    /// MySQL override of ConnSqlServer. Members not overridden here fall through to the base class,
    /// which calls back into the SQL-text members below.
    /// </summary>
    public class ConnMySqlServer : ConnSqlServer
    {
        /// <summary>
        /// Cache filled by GetFinalConnectionString. It is keyed only by the settings value, so
        /// once an entry exists, the cs argument of later calls with that key is not consulted.
        /// </summary>
        private Dictionary<SqlConnectionSettings, string> connStrings = new Dictionary<SqlConnectionSettings, string>();

        /// <summary>
        /// SQL types handed to ReplaceSqlDbTypes while converting imported scripts in
        /// TransformFromSqlScript.
        /// </summary>
        SqlDbType[] requireconv = new SqlDbType[] {
            SqlDbType.NText,
            SqlDbType.Image,
            SqlDbType.Money,
            SqlDbType.UniqueIdentifier
        };

        /// <summary>
        /// Stays null until the WhereGenerator property first creates it.
        /// </summary>
        MysqlWhereGenerator wheregenerator = null;

        /// <summary>
        /// Sets the Db helper and kind before credentials are built, because
        /// CreateDefaultCredentials resolves a server by the given name or else by the configured
        /// default.
        /// </summary>
        public ConnMySqlServer(string dbserver_name = null) : base()
        {
            Db = new MySqlDb();

            DatabaseKind = DatabaseKindEnum.MySqlServer;

            // This is the ConnBase-wide RemoteDB flag, which GetTable checks before replacing
            // tables with views.
            ConnBase.RemoteDB = true;

            Credentials = this.CreateDefaultCredentials(dbserver_name);
        }

        /// <summary>
        /// Factory that returns a new instance typed as the base class, using the default server
        /// resolution.
        /// </summary>
        public static ConnSqlServer Create() => new ConnMySqlServer();

        /// <summary>
        /// Returns exactly what GetCS returns with its defaults.
        /// </summary>
        public override String GetCS_INIT()
        {
            return GetCS();
        }

        /// <summary>
        /// Ignores both parameters. It builds credentials lazily if they were cleared, calls
        /// SetPassword before reading ConnectionString, and then applies the default reliability
        /// settings through GetFinalConnectionString.
        /// </summary>
        public override string GetCS(bool usetrialpass = false, string datasource = null)
        {
            Credentials = Credentials ?? CreateDefaultCredentials(null);
            Credentials.SetPassword();

            string db = Credentials.ConnectionString;

            string cs = GetFinalConnectionString(db);

            return cs;
        }

        public override void InitDbStatsManager()
        {
            base.InitDbStatsManager();

        }


        /// <summary>
        /// A null reliability falls back to the Db default. Default returns cs unchanged. Any other
        /// value gets MySqlTimeoutSettings applied once, and the result is then served from
        /// connStrings.
        /// </summary>
        public string GetFinalConnectionString(string cs, SqlConnectionSettings? reliability = null)
        {
            reliability = reliability ?? Db.GetDefaultConnectionSettings();

            if (reliability != SqlConnectionSettings.Default)
            {
                string final = null;
                if (connStrings.TryGetValue(reliability.Value, out final))
                    cs = final;
                else
                {
                    // https://stackoverflow.com/a/63997128
                    var settings = new MySqlTimeoutSettings(reliability.Value);

                    cs = settings.GetConnectionString(cs);

                    connStrings[reliability.Value] = cs;
                }
            }

            return cs;
        }

        /// <summary>
        /// Reads from Credentials. The cs argument is not parsed.
        /// </summary>
        public override string GetDatabase(string cs = null)
        {
            return Credentials.Database;
        }

        public override string GetServer(string cs = null)
        {
            return Credentials.Hostname;
        }

        /// <summary>
        /// Remote connection string from application settings. CreateDefaultCredentials reads its
        /// "Server" value when no server name is given.
        /// </summary>
        private static string DBConnectionStringRemote => tornevo.Core.Properties.Settings.Default.DBConnectionStringRemote;

        /// <summary>
        /// Does not open anything. It reassigns credentials on the shared Configuration.conn_server
        /// and returns that same object, and any exception is recorded in the result rather than
        /// thrown.
        /// </summary>
        public static Result<ConnBase> InitRemoteInner2(DbServerDetails dbserver)
        {
            Result<ConnBase> result = new Result<ConnBase>();

            try
            {
                ConnSqlServer conn = tornevo.Core.Configuration.conn_server;

                conn.Credentials = conn.CreateDefaultCredentials(dbserver.Name);

                if (dbserver.IsAdmin)
                {
                    // Admin servers replace the password that the default credentials produced.
                    conn.Credentials.Password = alneria.API.DBTasks.Upgrade.Upgrades.RemoteAdminCredentials.GetSecretKey();
                }

                // the configuration handles the opening the connection to the new db
                result.Object = conn;
            }
            catch (Exception exc)
            {
                result.AddException(exc, "InitRemoteDbConnectionInner", MessageVisibility.Internal);
            }

            return result;
        }

        /// <summary>
        /// Resolves the name to server details. An unknown name yields an error result, and the
        /// shared conn_server is returned only when the inner call's checked result reports
        /// Finished.
        /// </summary>
        public static Result<ConnSqlServer> InitRemoteDbConnectionInner(string dbName)
        {
            Result<ConnSqlServer> result = new Result<ConnSqlServer>();

            var dbserver = DbServerDetails.GetCommon(dbName);

            if (dbserver == null)
                result.AddError("Cannot find provided db server id.");
            else
            {
                if (result.Check(InitRemoteDbConnectionInner(dbserver)).Finished)
                    result.Object = tornevo.Core.Configuration.conn_server;
            }

            return result;
        }

        /// <summary>
        /// Setup must run first so that conn_server exists for the selected kind. Metadata is then
        /// cleared, and only after that are credentials pointed at the target server.
        /// </summary>
        public static Result InitRemoteDbConnectionInner(DbServerDetails dbserver)
        {
            var result = new Result();

            try
            {
                tornevo.Core.Configuration.Setup(DatabaseKindEnum.MySqlServer);

                // setting server settings resets metadata
                tornevo.Core.ORM.Model.ORMObject.ResetDBMetadata();

                // Errors from the credential step are copied into this result and end the method
                // early. No log line is written in that case.
                var initres = InitRemoteInner2(dbserver);
                if (result.Check(initres).HasErrors)
                    return result;

                var conn = initres.Object;

                if (conn != null)
                {
                    tornevo.Core.Configuration.ConsoleOut.LogInfo("Database connection initialized to " + dbserver.Name, conn.ToString());
                }
            }
            catch (Exception exc)
            {
                result.AddException("Database connection failed", exc);
            }

            return result;
        }

        /// <summary>
        /// The server name comes from the argument, else from the "Server" entry of the remote
        /// connection string. If that name matches no DbServerDetails, the first allowed server is
        /// used. If neither lookup finds one, defaultname is null and reading DbUser throws.
        /// </summary>
        public override SqlCredentials CreateDefaultCredentials(string dbserver_name)
        {
            var configured_name = dbserver_name ?? ConnBase.GetValue(DBConnectionStringRemote, "Server");

            var defaultname = DbServerDetails.GetCommon(configured_name) ?? DbServerDetails.AllAllowed.FirstOrDefault();

            string user = defaultname.DbUser;

            var creds = CreateCredentials(defaultname, user);

            return creds;
        }

        /// <summary>
        /// Double quotes act as identifier quotes in MySQL only when ANSI_QUOTES is in sql_mode,
        /// which is part of the mode SetIdentityInsert(false) restores.
        /// </summary>
        public override (char, char) QuoteIdentifier => ('"', '"');   // im MySql they are actually ``, but it works with "" corner cases, ex naming a column "Like"


        /// <summary>
        /// "||" concatenates in MySQL only under PIPES_AS_CONCAT, which is also in the sql_mode
        /// that SetIdentityInsert(false) sets.
        /// </summary>
        public override string ConcatOp => " || ";

        /// <summary>
        /// BIT columns are reported as bool. Int64 columns are reported as Int32, and their values
        /// are narrowed only when at most Int32.MaxValue: 42L becomes 42, while 3000000000L stays
        /// long. DBNull passes through unchanged, and with typeonly no value is read at all.
        /// </summary>
        public override (Type Type, Object Value) ConvertColumnValue(System.Data.Common.DbDataReader reader, int ordinal, bool typeonly = false)
        {
            var type = reader.GetFieldType(ordinal);
            var typename = reader.GetDataTypeName(ordinal);

            object val = (!typeonly ? reader.GetValue(ordinal) : null);

            if (typename == "BIT")
            {
                if (!typeonly)
                {
                    if (val != DBNull.Value)
                        val = Convert.ToBoolean(val);
                    else
                    {

                    }
                }

                // Yields typeof(bool) through a converted value.
                type = Convert.ToBoolean(0).GetType();
            }
            else if (Type.GetTypeCode(type) == TypeCode.Int64)
            {
                if (!typeonly)
                {
                    // A negative long below Int32.MinValue also passes this check, and
                    // Convert.ToInt32 then throws OverflowException.
                    if (val != DBNull.Value && val is long && (long)val <= Int32.MaxValue)
                        val = Convert.ToInt32(val);
                }

                type = Convert.ToInt32(0).GetType();
            }

            return (type, val);
        }

        /// <summary>
        /// Reassigns every column's DataType from reader metadata using typeonly, so no row values
        /// are read. DataType can only be changed before the table holds rows, so this must run
        /// before loading. The query argument is not used.
        /// </summary>
        public override void ConvertColumnsType(DataColumnCollection columns, DbDataReader reader, string query = null)
        {
            columns.Cast<DataColumn>()
            .ToList()
            .ForEach(x =>
            {
                (var type, object val) = ConvertColumnValue(reader, x.Ordinal, typeonly: true);
                x.DataType = type;
            });
        }

        public override string TypeDecl_Bool(bool nullable, bool defaultvalue)
        {
            // Booleans are declared as TINYINT, with a default of "1" or "0".
            return this.Db.GetTypeDecl(SqlDbType.TinyInt, nullable, default, defaultvalue ? "1" : "0");
        }

        public override string DateSQLText(string datetime_expr)
        {
            return " DATE(" + datetime_expr + ") ";
        }

        /// <summary>
        /// MySQL LENGTH counts bytes, so a multi-byte character adds more than one.
        /// </summary>
        public override string LengthSQLText(string expr)
        {
            return " LENGTH(" + expr + ") ";
        }

        /// <summary>
        /// The character is placed inside single quotes as given: ("0", "5") yields repeat('0', 5).
        /// </summary>
        public override string ReplicateText(string character, string count) => $"repeat('{character}', {count})";

        /// <summary>
        /// typeupper holds the lower-cased type, so "INT" also matches. "int" becomes "signed", and
        /// any nvarchar form becomes "nchar" with its length dropped, so ("nvarchar(50)", 50)
        /// reaches the base as ("nchar", null). Other types pass through in their original casing.
        /// </summary>
        public override string CastType(string datatype, int? len = null)
        {
            string typeupper = datatype.ToLower();
            if (typeupper == "int")
                datatype = "signed";
            else if (typeupper.StartsWith("nvarchar"))
            {
                datatype = "nchar";
                len = null;
            }

            return base.CastType(datatype, len);
        }

        public override string DatePartSQLText(DatePartEnum datepart, string date_expr)
        {
            // MySQL WEEKDAY gives Monday=0 through Sunday=6, so the +1 maps Monday to 1 and Sunday
            // to 7. Parts not listed here produce a NULL literal.
            if (datepart == DatePartEnum.Month)
                return " month(" + date_expr + ") ";
            else if (datepart == DatePartEnum.Weekday)
                return " weekday(" + date_expr + ") + 1 ";
            else if (datepart == DatePartEnum.Year)
                return " year(" + date_expr + ") ";
            else if (datepart == DatePartEnum.Quarter)
                return " quarter(" + date_expr + ") ";
            else
                return " NULL ";
        }

        /// <summary>
        /// Returns the TABLE_TYPE strings used by INFORMATION_SCHEMA.TABLES. Any other enum value
        /// throws.
        /// </summary>
        public override string GetTableType(TableTypeEnum tableType)
        {
            switch (tableType)
            {
                case TableTypeEnum.Table:
                    return "BASE TABLE";
                case TableTypeEnum.View:
                    return "VIEW";
                default:
                    throw new ArgumentOutOfRangeException(nameof(tableType), tableType, null);
            }
        }

        protected override Dict[] GetTableFieldsResult(string table, string cstring = null)
        {
            // The table name is sent as a parameter, and the second procedure argument is passed
            // as NULL.
            var x = QueryScriptList("CALL Proc_GetTableColumns(@table,NULL);", new DbParameter[] { new MySqlParameter("@table", table) }, cstring);

            return x;
        }

        /// <summary>
        /// The tuple is (prefix, suffix). MySQL puts the limit after the query, so 10 gives ("", "
        /// LIMIT 10 ").
        /// </summary>
        public override (String, String) LimitRecordsSQLText(int norecords)
        {
            return ("", $" LIMIT {norecords} ");
        }

        /// <summary>
        /// Converts one statement of a foreign script to MySQL syntax, step by step, in the order
        /// below.
        /// </summary>
        public override string TransformFromSqlScript(ImportDbFromScriptInfo info, string part)
        {
            part = part.Trim();

            // A part containing " PRIMARY KEY " is dropped entirely, because IDENTITY columns
            // below get their primary key inline.
            if (part.Contains(" PRIMARY KEY "))
                return "";

            // 64 is passed as the identifier length limit.
            TransformIdentifiers(ref part, info.QuoteCharsIdentifier, 64);

            // For "[Id] int IDENTITY (1000,1) NOT NULL", group 1 is "1000". The IDENTITY clause
            // becomes " AUTO_INCREMENT PRIMARY KEY ", and "AUTO_INCREMENT = 1000" is appended on a
            // new line. The greedy groups can span further commas if more parentheses follow on
            // the line.
            Match match = Regex.Match(part, " IDENTITY \\((.*),(.*)\\) ");
            if (match.Success && match.Groups.Count > 1)
            {
                var seed = match.Groups[1].Value;

                if (seed != null)
                {
                    part = part.Replace(match.Value, " AUTO_INCREMENT PRIMARY KEY ");
                    // ADD AI right after column definition
                    part += CommonAPI.NEWLINE + "AUTO_INCREMENT = " + seed;
                }
            }

            if (part.Contains("SET IDENTITY_INSERT"))
            {
                // Because "." does not match a newline, only the rest of the SET IDENTITY_INSERT
                // line is removed.
                part = Regex.Replace(part, "SET IDENTITY_INSERT .* .*", "");
            }

            part = this.Db.ReplaceSqlDbTypes<MySqlDbType>(part, requireconv);

            // Backslashes are doubled last, because MySQL string literals treat a backslash as an
            // escape character. This applies to the whole part, identifiers included.
            part = part.Replace("\\", "\\\\");

            return part;
        }

        /// <summary>
        /// The table argument is not used; sql_mode is session-wide. "on" replaces the whole mode
        /// with NO_AUTO_VALUE_ON_ZERO, so an explicit 0 in an AUTO_INCREMENT column is stored
        /// instead of generating a value. "off" restores a list that includes ANSI_QUOTES and
        /// PIPES_AS_CONCAT, which QuoteIdentifier and ConcatOp depend on.
        /// </summary>
        public override void SetIdentityInsert(DbCommand command, string table, bool on)
        {
            var pattern = "SET SESSION sql_mode={0};";

            if (on)
                command.CommandText = string.Format(pattern, $"'NO_AUTO_VALUE_ON_ZERO'");
            else
                command.CommandText = string.Format(pattern, "'REAL_AS_FLOAT,PIPES_AS_CONCAT,ANSI_QUOTES,IGNORE_SPACE,ONLY_FULL_GROUP_BY,ANSI'");

            //NO VALUE ON SPECIFICATION OF NULL (OR 0) -> AUTO VALUE

            OpenConn(command.Connection);

            // Runs on the command's own connection after OpenConn, so the mode affects only that
            // session.
            command.__ExecuteNonQuery();
        }

        public override string FormatFunction(FunctionOperatorType funcop, params string[] operands)
        {
            // The second argument of the helper is always passed as null here.
            return MySqlFormatterHelper.FormatFunction(funcop, null, operands);
        }

        /// <summary>
        /// The generator is built once, on first WHERE clause request, with a default MySqlVersion.
        /// </summary>
        private MysqlWhereGenerator WhereGenerator => wheregenerator ?? (wheregenerator = new MysqlWhereGenerator(new MySqlVersion()));

        public override string GetWhereClause(CriteriaOperator filterCriteria)
        {
            return WhereGenerator.Process(filterCriteria);
        }

        /// <summary>
        /// Runs on Configuration.conn rather than this instance. The user part and the role part
        /// are wrapped separately and joined as user@role, which MySQL reads as user@host.
        /// </summary>
        public override void GrantPrivilege(string privtype, string objtype, string privlevel, (string user, string role) user_role, string cstring)
        {
            var conn = tornevo.Core.Configuration.conn;

            var qry = $"GRANT {privtype} " +
                        $"ON {objtype} {Wrap(privlevel)} " +
                        $"TO {Wrap(user_role.user)}@{Wrap(user_role.role)};";

            var executed = conn.ExecuteScript(qry, cstring);
        }

        /// <summary>
        /// Foreign key checks are turned off on conn_server around the base call, so constraints
        /// can be added regardless of existing data or order. If the base call throws, the
        /// re-enable line is not reached.
        /// </summary>
        public override void AddDbForeignKey((string table, ForeignKeyDefinition fk)[] foreign_keys, string cstring, bool ifnotexists)
        {
            var conn = (ConnSqlServer)tornevo.Core.Configuration.conn_server;

            conn.ExecuteScript(conn.SetForeignKeysChecks(false), cstring);

            base.AddDbForeignKey(foreign_keys, cstring, ifnotexists);

            conn.ExecuteScript(conn.SetForeignKeysChecks(true), cstring);
        }

        public override void CreateDbFunction(string func_name, bool dropifexists, (string param, string type)[] func_params, string returns_type, string body, string cstring)
            => CreateDbRoutine("FUNCTION", func_name, dropifexists, func_params, returns_type, body, cstring);

        public override void CreateDbProcedure(string proc_name, bool dropifexists, (string param, string type)[] proc_params, string body, string cstring)
            => CreateDbRoutine("PROCEDURE", proc_name, dropifexists, proc_params, null, body, cstring);

        /// <summary>
        /// Builds the routine line by line. Parameters are comma-joined, and the drop line and
        /// RETURNS line are null when not requested. The text is sent in one ExecuteScript call
        /// through Configuration.conn, with no DELIMITER change.
        /// </summary>
        private void CreateDbRoutine(string routine_type, string rout_name, bool dropifexists, (string col, string type)[] rout_params, string returns_type, string body, string cstring)
        {
            var conn = tornevo.Core.Configuration.conn;

            string[] script = new string[]
{
                dropifexists ? $"DROP {routine_type} IF EXISTS {Wrap(rout_name)};" : null,
                $"CREATE {routine_type} {Wrap(rout_name)} (",
                rout_params.Select(x => Wrap(x.col) + " " + x.type).ToTextLines(false, 1, ","),
                ")",
                returns_type!=null?"RETURNS " + returns_type : null,
                "BEGIN",
                body,
                "END;"
            };

            var fullproc = script.ToTextLines(num_of_lines_between: 1);

            var executed = conn.ExecuteScript(fullproc, cstring);
        }

        /// <summary>
        /// On a remote db with TablesToViews set, the name and type are swapped for the mapped view
        /// before lookup. Returns the first match, or null when none is found.
        /// </summary>
        public override Table GetTable(string tablename, string cstring = null, bool nocache = false, string dbschema = null, TableTypeEnum? tabletype = TableTypeEnum.Table)
        {
            if (ConnBase.RemoteDB && DbServer.TablesToViews)
            {
                var (table, tableType) = DbServer.ReplaceTableWithView(tablename);
                tablename = table;
                tabletype = tableType;
            }

            var tbls = GetTables(dbschema, tabletype, tablename, cstring, nocache);
            return tbls.FirstOrDefault();
        }

        /// <summary>
        /// Each argument is enclosed, and a null argument becomes the literal NULL. The values are
        /// written into the CALL text, not sent as parameters.
        /// </summary>
        protected override String Query_GetTableFKs(String table, string referencedtable, string schema = null)
        {
            table = table != null ? table.Enclose() : "NULL";
            referencedtable = referencedtable != null ? referencedtable.Enclose() : "NULL";
            schema = schema != null ? schema.Enclose() : "NULL";

            return $"CALL Proc_GetTableFK({table}, {referencedtable},{schema});";
        }

        /// <summary>
        /// If the table exists and onlyifnotexists is set, an error result is returned without
        /// throwing. Otherwise the script is the identity column, the other columns, the primary
        /// key, a KEY for each foreign key, and the constraints from GenerateDbForeignKeys, joined
        /// by commas. InnoDB starts AUTO_INCREMENT at init_seed, so with the default the first
        /// generated id is 1000.
        /// </summary>
        public override Result CreateDbTable(string table, string column_identity_name, ColumnDefinition[] columns,
            ForeignKeyDefinition[] foreign_keys, int init_seed = 1000, string cstring = null, string identity_specification = null,
            bool onlyifnotexists = true)
        {
            cstring = cstring ?? GetCS();

            Result result = new Result();

            if (onlyifnotexists && TableExists(table, cstring))
            {
                var msg = "Table [" + table + "] already exists.Execution is skipped.";
                if (Configuration.LogQueries)
                    Log.WriteAsSqlComment(msg);

                result.AddError(msg);
                return result;
            }

            try
            {
                identity_specification = identity_specification ?? "int NOT NULL AUTO_INCREMENT";

                string[] exec_script = new string[]
                {
                    Wrap(column_identity_name) + " " + identity_specification,
                    columns.Select(x=> Wrap(x.Column) +" " + x.Specification)
                        .ToTextLines(false, 1, ","),
                    "PRIMARY KEY (" + Wrap(column_identity_name) + ")",
                    foreign_keys?.Select(fk => $"KEY   {Wrap(fk.ForeignKeyName)} ({Wrap(fk.Column)})")
                        .ToTextLines(false, 1, ","),
                    GenerateDbForeignKeys(foreign_keys)
                };

                string script_columns = exec_script.ToTextLines(num_of_lines_between: 1, inc_sep: ",");

                string exec_script2 = new string[]
                {
                    "CREATE TABLE    " + Wrap(table) + " (",
                    script_columns,
                    ")",
                    $"ENGINE = InnoDB AUTO_INCREMENT = {init_seed} DEFAULT CHARSET = greek",
                }.ToTextLines();

                var executed = ExecuteScript(exec_script2, cstring);
            }
            catch (Exception exc)
            {
                // Failures are logged and rethrown, so callers see the exception rather than the
                // error result.
                Log.Exc(exc);
                result.AddError(exc.Message);
                throw exc;
            }

            return result;
        }

        /// <summary>
        /// Names are backtick-quoted here instead of going through Wrap. The existence check forces
        /// a reload. A missing column produces a warning result, not an exception.
        /// </summary>
        public override Result ModifyDbTableColumn(string tablename, string columnname, string specification, string cstring = null, bool onlyifexists = true)
        {
            cstring = cstring ?? GetCS();
            Result result = new Result();

            if (!onlyifexists || TableColumnExists(tablename, columnname, cstring: cstring, forcereload: true))
            {
                var script =
                    $@"
ALTER TABLE `{tablename}` 
MODIFY COLUMN `{columnname}` {specification};";

                var executed = ExecuteScript(script, cstring);
            }
            else
            {
                result.AddWarning($"Column `{columnname}` does not exist in table `{tablename}`. " +
                               $"Execution is skipped.");
            }
            return result;
        }

        public override Result DropDbTableColumn(string tablename, string columnname, string cstring = null, bool onlyifexists = true)
        {
            // Behaviour is entirely the base implementation.
            return base.DropDbTableColumn(tablename, columnname, cstring, onlyifexists);
        }

        /// <summary>
        /// When the column already exists, only a log line is written and Object keeps its default
        /// false. After a successful ALTER, Object is true and the table view is refreshed unless
        /// updatetableviewforserver is false.
        /// </summary>
        public override Result<bool> AddDbTableColumn(string tablename, string columnname, string specification, string cstring = null, bool onlyifnotexists = true, bool forcereload = true, bool updatetableviewforserver = true)
        {
            cstring = cstring ?? GetCS();
            var result = new Result<bool>();

            if (onlyifnotexists && TableColumnExists(tablename, columnname, cstring: cstring, forcereload: forcereload))
            {
                var msg = $"Column [{columnname}] already exists in table [{tablename}]." +
                       $"Execution is skipped.";
                if (Configuration.LogQueries)
                    Log.WriteAsSqlComment(msg);
            }
            else
            {
                string[] command = new string[]
                {
                    "ALTER TABLE     " + Wrap(tablename),
                    "ADD             " + Wrap(columnname) + " " + specification,
                };

                var script = command.ToTextLines();

                var executed = ExecuteScript(script, cstring);

                result.Object = true;

                if (updatetableviewforserver)
                    UpdateTableView(tablename, cstring);
            }

            return result;
        }

        /// <summary>
        /// Any existing index with the same truncated name is dropped, then existence is re-checked
        /// with a fresh load before CREATE INDEX, with every column ascending. Returns true when an
        /// index was created, and false only if the name still exists after the drop. Errors are
        /// logged and rethrown.
        /// </summary>
        public override bool CreateIndex(string tablename, string indexname, string[] indexcolumns, string cstring = null)
        {
            try
            {
                string defaultDirection = "ASC";

                // Ensure the index name is within MySQL's 64-character limit
                indexname = EnsureIndexName(indexname);

                // Check if the index already exists
                if (IndexExists(tablename, indexname, cstring, forceload: true))
                {
                    Log.WriteLine("Dropping an existing index on `" + tablename + "`...");
                    // If the index exists, drop it to avoid conflicts when creating a new one
                    var dropIndexQuery = $@"
DROP INDEX `{indexname}` ON `{tablename}`;
";
                    ExecuteScript(dropIndexQuery, cstring);
                }

                // Check if the index already exists
                if (!IndexExists(tablename, indexname, cstring, forceload: true))
                {
                    Log.WriteLine("Creating an index on `" + tablename + "`...");
                    // If the index does not exist, create it
                    var columnList = String.Join(", ", indexcolumns.Select(x => "`" + x + "` " + defaultDirection));
                    var createIndexQuery = $@"
CREATE INDEX `{indexname}`
ON `{tablename}`
    ({columnList});
";

                    ExecuteScript(createIndexQuery, cstring);

                    return true;
                }
                else
                    Log.WriteLine("Index already exists.");
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
                throw;
            }

            return false;
        }

        /// <summary>
        /// Keeps the first 64 characters, so a 70-character name loses its last 6. Two long names
        /// sharing the same first 64 characters map to the same index.
        /// </summary>
        private string EnsureIndexName(string indexname)
        {
            string newIndexName = indexname;

            if (newIndexName.Length > 64)
            {
                // Truncate the index name to 64 characters (first part of the name) to adhere to MySQL's limit
                newIndexName = newIndexName.Substring(0, 64); // Adjust as needed for your naming convention
                Log.WriteLine("Index name is too long. Truncated to " + newIndexName + ".");
            }

            return newIndexName;
        }

        /// <summary>
        /// Applies the same truncation as CreateIndex, so both look up the same name. Backslashes
        /// and quotes are escaped before being written into the WHERE text. The filter has no
        /// TABLE_SCHEMA condition, and forceload bypasses the cache.
        /// </summary>
        public override bool IndexExists(string tablename, string indexname, string cstring, bool forceload = false)
        {
            var idxname = EnsureIndexName(indexname);

            // test if for idx exists in the list of existing checks on table

            var res = SelectLocalRecord(
                table: "INFORMATION_SCHEMA.STATISTICS",
                where: "        TABLE_NAME = '" + tablename?.Replace("\\", "\\\\").Replace("'", "''") + "' AND " +
                       "    INDEX_NAME = '" + idxname.Replace("\\", "\\\\").Replace("'", "''") + "'",
                param: null, cstring: cstring, nocache: forceload);

            if (res.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// When drop_fk is set, the foreign keys that point at the table are dropped first so the
        /// DROP TABLE is not blocked. The table is then removed from the cached Tables list for
        /// this connection string.
        /// </summary>
        public override Result DropDbTable(string table, bool onlyifexists = true, bool drop_fk = false, string cstring = null)
        {
            Result result = new Result();

            try
            {
                cstring = cstring ?? GetCS();

                if (!onlyifexists || TableExists(table, cstring))
                {
                    if (drop_fk)
                    {
                        // Referencing keys are found in the cached Tables metadata for cstring,
                        // not by a fresh query.
                        var referencing = Tables[cstring].SelectMany(x => x.TableIndicesFK)
                            .Where(x => x.REFERENCED_TABLE_NAME == table);
                        if (referencing.Any())
                            referencing.ToList()
                                .ForEach(x =>
                                {
                                    ExecuteScript($"ALTER TABLE {Wrap(x.TABLE_NAME)} " +
                                                            $"DROP FOREIGN KEY {Wrap(x.INDEX_NAME)}", cstring);
                                });
                    }

                    var query = $"DROP TABLE " + Wrap(table);

                    var executed = ExecuteScript(query, cstring);

                    Tables[cstring].RemoveAll(x => x.Name == table);
                }
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
                result.AddError(exc.Message);
                // The error is logged, then rethrown, so the populated result is not returned.
                throw exc;
            }

            return result;
        }

        public override string BeginTransaction => "START TRANSACTION";

        public override string CommitTransaction => "COMMIT";

        /// <summary>
        /// The column to write is given only by the parameter name "@"+field. MediumBlob holds up
        /// to 16 MB.
        /// </summary>
        public override int SaveImage(byte[] byteArray, string table, string field, string where)
        {
            // Create a DbParameter with a value of the byte array
            var updateParameter = new MySqlParameter("@" + field,
                MySqlDbType.MediumBlob)
            {
                Value = byteArray
            };

            // Execute the update query and return the number of rows affected
            return UpdateLocalRecords(table, where, new[] { updateParameter });
        }

        /// <summary>
        /// Does nothing unless both objects are MySqlConnector types. GET_LOCK locks are
        /// session-scoped and are not released at commit, so ReleaseLock must be called. With
        /// timeoutSeconds=10 the total wait can reach about 20 s: up to 10 s polling, then up to 10
        /// s inside GET_LOCK.
        /// </summary>
        public override void AcquireLock(DbConnection connection, DbTransaction transaction, string lockName, int timeoutSeconds)
        {
            if (connection is MySqlConnection mySqlConnection &&
                transaction is MySqlTransaction mySqlTransaction)
            {
                using (var command = mySqlConnection.CreateCommand())
                {
                    command.Transaction = mySqlTransaction;

                    bool lockCheckNeeded = CheckLockStatus(command, lockName, out string ownerConnId);

                    if (lockCheckNeeded)
                    {
                        WaitForLockRelease(command, lockName, timeoutSeconds, ownerConnId);
                    }

                    // Proceed with acquiring the lock
                    AcquireLockDirect(command, lockName, timeoutSeconds);

                    // Verify lock acquisition
                    VerifyLockOwnership(command, lockName);
                }
            }
        }

        /// <summary>
        /// IS_USED_LOCK returns the holder's connection id, or NULL, which is mapped to "none".
        /// Returns true only when another connection holds the lock, and sets ownerConnId to that
        /// id. Owner 17 with mine 17 returns false; owner 23 with mine 17 returns true with "23"; a
        /// free lock returns false.
        /// </summary>
        private bool CheckLockStatus(MySqlCommand cmd, string lockName, out string ownerConnId)
        {
            cmd.CommandText = @"
    SELECT IS_USED_LOCK(@lockName) as lock_owner,
           CONNECTION_ID() as my_conn_id,
           IS_FREE_LOCK(@lockName) as is_free";

            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@lockName", lockName);

            using (var reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    object ownerConnId_obj = reader.IsDBNull(0) ? "none" : reader.GetValue(0);
                    string ownerId = ownerConnId_obj.ToString();

                    string myConnId = reader.GetInt32(1).ToString();
                    // is_free is read only for the log line; the decision uses the owner id alone.
                    int isFree = reader.GetInt32(2);

                    ConnBase.LogForDbConnectionStatic(
                        $"Before lock attempt: Lock={lockName}, " +
                        $"Owner={ownerId}, " +
                        $"My Connection={myConnId}, " +
                        $"Is Free={(isFree == 1 ? "yes" : "no")}");

                    if (ownerId != "none" && ownerId == myConnId)
                    {
                        ConnBase.LogForConnection($"We already own lock {lockName}");
                        ownerConnId = "";
                        return false;
                    }

                    if (ownerId != "none" && ownerId != myConnId)
                    {
                        ConnBase.LogForConnection(
                            $"WARNING: Lock {lockName} is already held " +
                            $"by connection {ownerId}");

                        ownerConnId = ownerId;
                        return true;
                    }
                }
            }

            ownerConnId = "";
            return false;
        }

        /// <summary>
        /// Polls every 500 ms until CheckLockStatus reports that no other connection holds the
        /// lock. A 5 s timeout allows about 10 checks. A timeout of 0 skips the loop and throws at
        /// once with 0 attempts. The incoming ownerConnId is overwritten on each check.
        /// </summary>
        private void WaitForLockRelease(MySqlCommand cmd, string lockName, int timeoutSeconds, string ownerConnId)
        {
            DateTime endTime = Configuration.UtcNow.AddSeconds(timeoutSeconds);
            int attempts = 0;

            ConnBase.LogForConnection($"Waiting for lock {lockName} to be released...");

            while (Configuration.UtcNow < endTime)
            {
                Thread.Sleep(500);

                if (!CheckLockStatus(cmd, lockName, out ownerConnId))
                    return;

                attempts++;
            }

            throw new TimeoutException($"Timed out waiting for lock {lockName} after {attempts} attempts");
        }

        /// <summary>
        /// GET_LOCK returns 1 on success and 0 on timeout, and both the timeout and lock name are
        /// bound as parameters. A NULL result comes back as DBNull, which Convert.ToInt32 rejects
        /// with an exception before the message below is reached.
        /// </summary>
        private void AcquireLockDirect(MySqlCommand cmd, string lockName, int timeoutSeconds)
        {
            cmd.CommandText = "SELECT GET_LOCK(@lockName, @timeout)";
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@lockName", lockName);
            cmd.Parameters.AddWithValue("@timeout", timeoutSeconds);

            var result = Convert.ToInt32(cmd.ExecuteScalar());

            if (result != 1)
            {
                throw new Exception($"Could not acquire lock: {lockName}. Timeout or error occurred.");
            }
        }

        /// <summary>
        /// Throws when the lock is free or held by a different connection id. If the query returns
        /// no row, nothing is thrown.
        /// </summary>
        private void VerifyLockOwnership(MySqlCommand cmd, string lockName)
        {
            cmd.CommandText = @"
    SELECT IS_USED_LOCK(@lockName) as lock_owner,
           CONNECTION_ID() as my_conn_id";

            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@lockName", lockName);

            using (var reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    object ownerConnId_obj = reader.IsDBNull(0) ? "none" : reader.GetValue(0);
                    string ownerConnId = ownerConnId_obj.ToString();

                    string myConnId = reader.GetInt32(1).ToString();

                    ConnBase.LogForConnection(
                        $"After lock attempt: Lock={lockName}, " +
                        $"Owner={ownerConnId}, " +
                        $"My Connection={myConnId}"
                        );

                    if (ownerConnId == "none" || ownerConnId != myConnId)
                    {
                        throw new Exception($"Failed to verify lock ownership after acquisition. " +
                            $"Owner={ownerConnId}, My Conn={myConnId}");
                    }
                }
            }
        }

        /// <summary>
        /// Sends RELEASE_LOCK through ExecuteNonQuery, so its return value is not examined.
        /// Non-MySQL connections are ignored.
        /// </summary>
        public override void ReleaseLock(DbConnection connection, DbTransaction transaction, string lockName)
        {
            if (connection is MySqlConnection)
            {
                using (var command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    command.CommandText = "SELECT RELEASE_LOCK(@lockName)";
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@lockName";
                    parameter.Value = lockName;
                    command.Parameters.Add(parameter);
                    command.ExecuteNonQuery();
                }
            }
        }



        #region tornevo routines

        public override Result<Dict[]> CallProcedure(string procName, string[] parameterNames, DbParameter[] parameters, bool skipValidate = false, string cs = null)
        {
            var result = new Result<Dict[]>();

            try
            {
                if (!skipValidate)
                {
                    var validateresults = this.Db.ValidateProcParameters(parameterNames, parameters);
                    if (!result.Check(validateresults?.FirstOrDefault()))
                        return result;
                }

                var paramstr = parameters.Select(p => p.ParameterName).ToText(", ");
                var fullproc = procName + "(" + paramstr + ")";

                var qresults = this.QueryScriptList("CALL " + fullproc + ";", parameters, cs);

                result.Object = qresults;
            }
            catch (Exception exc)
            {
                result.AddException("Σφάλμα κατά την εκτέλεση: `" + procName, exc);
                Log.Exc(exc);
            }

            return result;
        }

        public override string DeleteStatement(string table, string where)
        {
            // The table and the condition are inserted as given, with no quoting.
            return "DELETE FROM " + table + " WHERE " + where;
        }

        public override void UpdateMasterTable(string table, string code_field, string cstring = null, string cstring_init = null, string where_clause = null, bool copy_user_editable_columns = false)
        {
            // Only writes a log line; no table is changed.
            Log.Write("UpdateMasterTable not supported for mysql.");
        }

        #endregion

        // Database status management

        public override Result HandleExc(DbException dbexc)
        {
            // Starts from the base handling. A host that cannot be reached only gets an error
            // shown. AccessDenied closes the connection and runs Configuration.Setup again, and
            // Handled is set only if that whole sequence succeeds.
            var result = base.HandleExc(dbexc);

            if (dbexc is MySqlException myexc)
            {
                if (myexc.ErrorCode == MySqlErrorCode.UnableToConnectToHost)
                {
                    Configuration.Out.ShowError(new[] { dbexc.Message, "(Database server is down?)" }.ToTextLines());
                }
                // Access denied
                else if (myexc.ErrorCode == MySqlErrorCode.AccessDenied)
                {
                    try
                    {
                        Log.WriteLine("MySQL connection timed out. Attempting to reconnect...");
                        // Force close and reopen connection
                        CloseConnection();
                        Configuration.Setup(DatabaseKindEnum.MySqlServer);
                        Log.WriteLine("Successfully reconnected to database");
                        result.Handled = true;
                    }
                    catch (Exception reconnectex)
                    {
                        Configuration.Out.ShowError(new[] { "Failed to reconnect to database", reconnectex.Message }.ToTextLines());
                    }
                }
            }

            return result;
        }

        public override string DataLengthSQLText(string fieldname)
        {
            // Byte length of the field, the same expression as LengthSQLText.
            return " LENGTH(" + fieldname + ") ";
        }


        protected override void LogForDbConnection(DbConnection connection, ref int connectionId)
        {
            if (connection is MySqlConnection myconn)
            {
                // ServerThread is the server-side connection id, the same value CONNECTION_ID()
                // reports in the lock queries. Non-MySQL connections leave connectionId unchanged.
                connectionId = myconn.ServerThread;

                MySqlDbUtils.LogAll(myconn);
            }
        }

        public override long AskForCurrentVersion()
        {
            // Always returns 0.
            return 0;
        }
    }
}
