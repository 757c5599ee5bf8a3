/*
 * Runs an interactive SQL prompt against either a remote MySQL server or a local SqlCe database.
 * Start configures the connection and sets up the terminal panels, then loops reading input. Lines
 * starting with a colon change terminal settings or quit. Anything else is run as SQL through
 * RequestData and CallDbStatement: SELECT results are shown as a table, while other statements are
 * confirmed first and reported as an affected-row count. Autocomplete suggestions come from
 * MatchNames, which matches the typed prefix against a word list that GetAllTerms builds once and
 * keeps in a static cache.
 */
using System.Data.Common;
using ArrayExtensions;
using System.ArrayExtensions;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.ORM.Model;
using tornevo.Core.Output.ConsoleExTerminal;
using tornevo.Core.Registration;
using alneria.Connectivity;

namespace tornevo.Core.API.DBTasks {
    public static class SQLTerminal {

        /// <summary>
        /// Cache of autocomplete terms; it is filled on the first GetAllTerms call and reused
        /// afterwards.
        /// </summary>
        private static List<string> _AllWords = new();

        private static ConsoleOut Out = Configuration.ConsoleOut;
        /// <summary>
        /// Runs one statement and returns the rows in Object for a query, or the affected-row count
        /// in Number otherwise. Without credentials it asks for a passcode and connects as
        /// "sqlterminal_user" with it; an empty answer or an empty script ends with an error. Any
        /// exception becomes an error message and is logged instead of being thrown.
        /// </summary>
        public async static Task<Result<Dict[]>> CallDbStatement(bool expectresult, string script, DbParameter[] param = null, string credentials = null) {
            var conn = Configuration.conn;
            var Out = Configuration.Out;
            var res = new Result<Dict[]>();
            try {

                // Default connection string, used unchanged when the caller supplies credentials.
                var cstring = conn.GetCS(false, null);
                if (credentials == null) {
                    credentials = await Out.ShowInputBox("Provide security passcode:", null, null, OutChoices.YesNo,null,InputKindEnum.Secret);
                    if (string.IsNullOrWhiteSpace(credentials)) {
                        res.AddError("Password not provided");
                        return res;
                    }
                    cstring = conn.GetCS(credentials, false, null, "sqlterminal_user");
                    // Checked only on the passcode path; with supplied credentials an empty script
                    // goes straight to the database.
                    if (string.IsNullOrEmpty(script)) {
                        res.AddError("No sql statement to execute");
                        return res;
                    }
                }
                // ExecuteScript returns the affected-row count; QueryScriptList returns the rows
                // as dictionaries.
                if (!expectresult) {
                    var ret_exec = conn.ExecuteScript(script, cstring, false, param);
                    res.Number = ret_exec;
                }
                else {
                    var ret_query = conn.QueryScriptList(script, param, cstring);
                    res.Object = ret_query;
                }
                return res;
            }
            catch (Exception e) {
                res.AddError(e.Message);
                Log.Exc(e);
                return res;
            }
        }


        /// <summary>
        /// Seeds the autocomplete list; multi-word entries such as "ORDER BY" are offered as a
        /// single term.
        /// </summary>
        public static string[] sqlKeywords = new string[]
       {
            "SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "ORDER BY", "GROUP BY", "HAVING",
            "INNER JOIN", "LEFT JOIN", "RIGHT JOIN", "FULL JOIN", "OUTER JOIN",
            "UNION", "UNION ALL", "INTERSECT", "EXCEPT",
            "INSERT INTO", "VALUES", "UPDATE", "SET", "DELETE", "TRUNCATE",
            "CREATE", "ALTER", "DROP", "DATABASE", "TABLE", "VIEW", "INDEX",
            "PRIMARY KEY", "FOREIGN KEY", "CONSTRAINT",
            "DISTINCT", "AS", "LIKE", "IN", "BETWEEN", "IS NULL", "IS NOT NULL",
            "CASE", "WHEN", "THEN", "ELSE", "END",
            "COUNT", "SUM", "AVG", "MIN", "MAX",
            "TOP", "LIMIT", "OFFSET", "FETCH", "NEXT", "FIRST", "ROW_NUMBER",
            "BEGIN", "COMMIT", "ROLLBACK", "IF", "ELSE", "WHILE", "BREAK", "CONTINUE",
            "DECLARE", "SET", "PRINT", "EXEC", "EXECUTE", "GO", "USE",
            "WITH", "RECURSIVE","INTO", "EXISTS"
       };
        static AutocompleteResults AllWords=new AutocompleteResults((string)null);

        /// <summary>
        /// Names of the colon commands; their ToString values are compared with the text after the
        /// colon, and :help lists them all.
        /// </summary>
        private enum argterms
        {
            help,
            cols,
            fields,
            quit,
            history,
            autocomplete,
            multiline,

        }
        // full sql handling, similar to speqliteexpert on windows
        public static void Start(DatabaseKindEnum dbk, IConsoleTerminal terminal ) {
            // Configuration must be set up for the chosen database kind before any connection is
            // used. MySqlServer connects remotely with default credentials; SqlCe stays local and
            // loads the stored key when activation succeeds; any other kind throws.
            Configuration.Setup(dbk);
            // setting up

            if (dbk == DatabaseKindEnum.MySqlServer) {
                ConnBase.RemoteDB = true;
                var conn = Configuration.conn_server;
                var cred = conn.CreateDefaultCredentials("demo-aws");
                var res = conn.ConnectToRemote(cred, userkey: null);
            }
            else if (dbk == DatabaseKindEnum.SqlCe) {
                ConnBase.RemoteDB = false;
                // try load prev cfg
                if (Configuration.AuthKeys.IsActivated())
                    Configuration.conn.Password = UserRegInfo.GetPKey();
            }
            else throw new Exception("DatabaseKind not assigned");

            // This connection string is passed as credentials to every statement, so while it is
            // not null CallDbStatement skips the passcode prompt.
            var credentials = Configuration.conn.GetCS(false, null);

            var expectresult = true;
            // this is the input text buffer
            string originput = "";
            // full current input
            originput ="--";
            // Terminal settings toggled by the colon commands: field names in the table output,
            // multiline input and the autocomplete mode.
            var showFields = false;
            var multiline = false;
            var autocomplete=AutocompleteMode.Inline;
            // Seed entries for the history panel; each executed line is inserted at the front, so
            // the newest comes first.
            List<string> default_history = new List<string>() {
                "SELECT * FROM Items order by item_code ",
                "SELECT * FROM Installations",
                "SELECT * FROM CustomFields",
                "SELECT * FROM Customers",
            };
            // Column limit passed to the table renderer; ":cols N" changes it.
            int maxcolumns = 15;
            // The input panel asks MatchNames to complete each typed prefix, matching from the
            // start of a term and ignoring case.
            Out.ShowInfo("SQL terminal started");

            (terminal).InputPanel(prefix => MatchNames(prefix, null, true, false))
                     .ResultsPanel()
                     .History(default_history)
                     .Pager();
            // Loops until :quit or :exit returns; each pass reads one input from the terminal.
            while (true) {

                originput = terminal.StartReader();
                var fullinput = originput.Trim();
                // just clicked enter, let it print out a clean prompt
                if (fullinput == "")
                    continue;
                var splits = fullinput.Split(" ");


                // For ":cols 20", the colon is trimmed and "cols 20" is split, and PadArray(2)
                // gives argt "cols" and argv "20".
                if (fullinput.StartsWith(":")) {


                    var arg0 = fullinput.TrimStart(':').Split(" ");
                    var (argt, argv) = arg0.PadArray(2);

                    // Only a numeric argument changes the limit; ":cols abc" falls through every
                    // branch to the unknown-argument error and the help list.
                    if (argt == argterms.cols.ToString() && int.TryParse(argv, out var newcolumns)) {

                        maxcolumns = newcolumns;
                        Out.ShowInfo($"maxcolumns {maxcolumns}");
                    } else if (argt == argterms.autocomplete.ToString()) {

                        // Negates the enum's underlying value, so each call flips between a mode
                        // and the mode with the opposite sign.
                        autocomplete = (AutocompleteMode)((int)autocomplete * -1);
                        Out.ShowInfo($"autocomplete mode: {autocomplete}");
                    }
                    else if (argt == argterms.multiline.ToString()) {

                        multiline = !multiline;
                        Out.ShowInfo($"multiline mode: {multiline}");
                    } else if (argt == argterms.fields.ToString()) {

                        showFields = !showFields;
                        Out.ShowInfo("showing field names " + (showFields ? "ON" : "OFF"));
                    }
                    else if (argt == argterms.quit.ToString() || argt == "exit") {
                        Out.ShowInfo("Exiting sql terminal");
                        return;
                    }
                    else if (argt == argterms.history.ToString()) {
                        Out.ShowInfo(CommonAPI.NEWLINE + default_history.ToTextLines(), OutChoices.OK, "History");
                    }
                    else {
                        // An unknown command gets an error, and both it and :help end by showing
                        // the command list.
                        if (argt != argterms.help.ToString())
                            Out.ShowError("Unknown argument " + argt + ".");

                        Out.ShowInfo(CommonAPI.NEWLINE + Enum.GetNames<argterms>().Select(x => ":" + x).ToTextLines(), OutChoices.OK, "Available arguments");
                    }
                    continue;
                }
                else {
                    // Only input whose first word is SELECT, in any case, is treated as a query.
                    // Anything else, such as "UPDATE ..." or "WITH x AS (...) SELECT ...", takes
                    // the confirmation and row-count path.
                    expectresult = splits.FirstOrDefault().Trim().EqNoCase("select");

                    // The line is added before the confirmation, so a cancelled statement still
                    // appears in the history.
                    default_history.Insert(0, originput);
                    // execute
                    if (!expectresult && OutResult.OK != Out.ShowWarning(fullinput, OutChoices.OKCancel)) continue;
                    // RequestData blocks on CallDbStatement while the status display runs; the
                    // untrimmed input is what gets sent.
                    var r = Out.Status("Running query", (c) => RequestData<Dict[]>(originput, expectresult, credentials));
                    // When the call does not finish, only the first error message is shown.
                    if (r.Finished) {
                        if (expectresult) {

                            // The trimmed input, the column limit and the field-name setting go to
                            // the table renderer, and the terminal displays the built element.
                            var el = AnsiConsoleTableExtensions.AnsiSQLTable(r.Object, null, fullinput, maxcolumns, showFields, true, true);

                            terminal.RenderContent(el);
                        }
                        else
                            Out.ShowWarning($"{r.Number} rows affected")
                                ;
                    } else
                        Configuration.Out.ShowError(r.GetFirstError.Message.EnsureMarkup());
                } 
            }

        }

        /// <summary>
        /// Builds the term list once, from the keywords plus table and column names when
        /// db_metadata is true. Later calls return the cached list whatever db_metadata is.
        /// </summary>
        private static Result<string[]> GetAllTerms(bool db_metadata = false) {
            var res = new Result<string[]>();
            if (!_AllWords.Any()) {

                _AllWords = sqlKeywords.ToList();
                if (db_metadata) {
                    // gets all db table and column names based on db metadata
                    var tb0 = Out.Status("Preparing autocomplete terms", (c) => RequestData<Table[]>(null, true, ""));
                    res.Merge(tb0);
                    // _AllWords already holds the keywords at this point, so after a failed
                    // metadata fetch later calls return the keywords without fetching again.
                    if (!res.Finished)
                        return res;
                    var tb = tb0.Object;
                    if (tb?.Any() == true) {
                        _AllWords.AddRange(tb.Select(x => x.Name));
                        _AllWords.AddRange(tb.SelectMany(x => x.TableFields.Select(tf => tf.NAME)));
                    }
                }
            }
            res.Object = _AllWords.ToArray();
            return res;
        }

        /// <summary>
        /// Uses the shared term list from GetAllTerms; when building it fails, the errors are
        /// returned and no matches are added.
        /// </summary>
        private static Result<AutocompleteResults> MatchNames(string prefix, List<string> terms = null, bool startswith = true, bool casesensible = false) {
            var res = new Result<AutocompleteResults>();

            var allterms = res.Check(GetAllTerms());
            if (allterms.Finished)
                res.MergeItemsOrObject(AutocompleteFeature.MatchNames(prefix, allterms.Object, startswith, casesensible));

            return res;
        }

        /// <summary>
        /// Dispatches on T. Dict[] runs the statement synchronously by blocking on CallDbStatement,
        /// Table[] lists the database's tables, and any other type gets null.
        /// </summary>
        private static Result<T> RequestData<T>(string querytext, bool expectresult, string credentials) {
            if (typeof(T) == typeof(Dict[])) {

                return CallDbStatement(expectresult, querytext, null, credentials).GetAwaiter().GetResult() as Result<T>;
            }
            else if (typeof(T) == typeof(Table[])) {
                var res = new Result<Table[]>();

                res.Object = Configuration.conn.GetTables(null, TableTypeEnum.Table).ToArray();

                return res as Result<T>;
            }
            else
                return null;
        }
    }

}
