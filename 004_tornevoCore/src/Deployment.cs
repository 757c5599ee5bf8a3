/*
 * Prepares and upgrades the local database and checks for application updates. IsFirstRun is the
 * main path: it creates the folders, refreshes the DB_INIT copy, creates the database file from it
 * when missing, and runs the newer sections of the shipped SQL script inside one transaction. It
 * then records a new installation row and makes sure an owner record exists. CheckForUpdates runs
 * an external updater executable once to check and, when the check allows it, again to install.
 * PostDBUpgrade syncs public notifications, reloads the installation row and applies the newest
 * matching master-table update notification from a downloaded database file. Most steps share the
 * connection, paths and version held in Configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Net;
using System.Data.Common;
using System.Threading.Tasks;
using alneria.Connectivity;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.Sql;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.API.Utils;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices; 

namespace tornevo.Core
{
    public class Deployment
    {
        /// <summary>
        /// Exceptions raised inside the try, such as a missing updater executable, are logged and
        /// not rethrown. The method returns nothing, so callers learn nothing of the outcome.
        /// </summary>
        public static void CheckForUpdates()
        {
            string updater = Path.Combine(Configuration.startup_dir, "updater.exe");

            try
            {
                // {0} adds the publish version as a query value, {1} picks the testing list on
                // development builds, and {2} is always empty.
                string param = string.Format("/justcheck -url \"https://s3-eu-west-1.amazonaws.com/files.vendor.example/updates/updates_app{1}.txt?v={0}{2}\"",
                    Configuration.publishversion, Configuration.IsDevel ? "_testing" : "", "");

                Process p = Process.Start(updater, param);
                p.WaitForExit(5000);

                // A check still running after 5 seconds is left alone; reading ExitCode of a
                // process that has not exited would throw.
                if (!p.HasExited)
                    return;

                try {
                    // The exit code is logged in hexadecimal; a failure while logging is ignored
                    // so the checks below still run.
                    Log.WriteLine("Updater: " + p.ExitCode.ToString("X"),true);
                } catch (Exception) { }

                // This exit code, compared in its hex text form, ends the method without an
                // install run.
                if (p.ExitCode.ToString("X") == "E0000011")
                    return;

                // Only exit code 0 from the check leads to the install run; any other code falls
                // through and the method ends.
                if (p.ExitCode == 0)
                {

                    // The install run uses the same URL and options, with only the check switch
                    // replaced.
                    p = Process.Start(updater, param.Replace("/justcheck", "/checknow"));
                    p.WaitForExit(10000);


                    // strip minimize and maximize buttons from the updater window
                    System.Threading.Thread.Sleep(1000);
                    // The one-second pause gives the updater time to open its window. Only the
                    // first process named updater is used; every window of every one of its
                    // threads is changed.
                    Process[] processes = Process.GetProcessesByName("updater");
                    if (processes != null && processes.Length > 0)
                    {
                        var windows = Utilities.EnumerateProcessWindowHandles(processes[0].Id);
                        foreach (var w in windows)
                        {
                            Utilities.HideMinimizeAndMaximizeButtons(w.handle);
                        }
                    }


                    if (p.ExitCode != 0) return;
                }
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
            }
        }

        /// <summary>
        /// Thin wrappers over user32 window functions, used to find the updater's windows and
        /// change their style.
        /// </summary>
        internal static class Utilities
        {
            public static readonly int GWL_STYLE = -16;      //hex constant for style changing
            public static readonly ulong WS_VISIBLE = 0x10000000;
            public static readonly ulong WS_BORDER = 0x00800000;
            public static readonly ulong DESIRED_WS = WS_BORDER | WS_VISIBLE;

            [DllImport("user32.dll")]      //setwindowlong method alters windows
            internal static extern int SetWindowLong(IntPtr hwnd, int index, int value);
            [DllImport("user32.dll")]      //getWindowLong method extracts information about window
            internal static extern int GetWindowLong(IntPtr hwnd, int index);

            /// <summary>
            /// Returns process Id of a Win32 window handle.
            /// </summary>
            /// <param name="handle">Win32 window handle.</param>
            /// <param name="processId">Process id</param>
            /// <returns>Thread Id.</returns>
            [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
            public static extern int GetWindowThreadProcessId(HandleRef handle, out int processId);

            [DllImport("user32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            private static extern bool EnumThreadWindows(int dwThreadId, EnumThreadDelegate lpfn, IntPtr lParam);

            [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
            private static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder lpString, int nMaxCount);

            /// <summary>
            /// Reads the current style and clears only bits 0x00010000 and 0x00020000 with AND NOT,
            /// so the visible, border and all other bits stay as read before the style is written
            /// back.
            /// </summary>
            internal static void HideMinimizeAndMaximizeButtons(IntPtr hwnd)
            {
                long lStyle = GetWindowLong(hwnd, GWL_STYLE);
                var yy = SetWindowLong(hwnd, GWL_STYLE, (int)(lStyle & ~0x00010000L & ~0x00020000L));   //turn ex off of WS_MAXIMIZEBOX and WS_MINIMIZEBOX
            }

            /// <summary>
            /// Gets the text of the window.
            /// </summary>
            /// <param name="hWnd">The window handle.</param>
            /// <returns></returns>
            public static string GetText(IntPtr hWnd)
            {
                // The size passed is the new builder's default capacity, which caps how many
                // characters GetWindowText copies into it.
                StringBuilder sb = new StringBuilder();
                GetWindowText(hWnd, sb, sb.Capacity);

                // Get the window text.
                return sb.ToString();
            }

            private delegate bool EnumThreadDelegate(IntPtr hWnd, IntPtr lParam);

            /// <summary>
            /// Each thread of the process is enumerated in turn. The callback returns true, so
            /// enumeration goes on through all of that thread's top-level windows, and each
            /// window's title is read when it is found.
            /// </summary>
            public static List<WindowWrapper> EnumerateProcessWindowHandles(int processId)
            {
                var handles = new List<WindowWrapper>();

                // Process.GetProcessById throws when the id no longer names a running process; in
                // CheckForUpdates that exception ends in its catch.
                foreach (ProcessThread thread in Process.GetProcessById(processId).Threads)
                    EnumThreadWindows(thread.Id,
                        (hWnd, lParam) => { 
                            handles.Add(new WindowWrapper() { handle = hWnd, title = GetText(hWnd) });
                            return true;
                        }, IntPtr.Zero);

                return handles;
            }
        }

        /// <summary>
        /// Pairs a window handle with the title read at enumeration time. Implementing IWin32Window
        /// lets it serve as an owner for WinForms dialogs.
        /// </summary>
        public class WindowWrapper : IWin32Window
        {
            internal IntPtr handle;
            internal string title;

            public IntPtr Handle
            {
                get { return handle; }
            }

            public string Title
            {
                get { return title; }
            }
        }

        /// <summary>
        /// A remote database skips all local setup. Otherwise this makes sure the folders and the
        /// local database file exist, runs the version scripts inside one transaction, records the
        /// new installation and makes sure an owner record exists. The result's object tells
        /// whether the database is ready for use.
        /// </summary>
        public static async Task<Result<bool>> IsFirstRun(string sdf = null, string fulldbname = null)
        {
            var r = new Result<bool>();
            // A remote database needs no local file, so it counts as ready at once, with none of
            // the checks below.
            if (ConnBase.RemoteDB)
            {
                r.Object = true;
                return r;
            }

            var conn = Configuration.conn;
            var singlefile = Configuration.conn_singlefile;
            try
            {
                // A caller-supplied file name skips folder creation. Otherwise the folders are
                // made first, and the database file name from the single-file settings is placed
                // in the data folder.
                if (fulldbname == null)
                {
                    CreateDirectories();
                    fulldbname = Path.Combine(Configuration.app_data_dir, singlefile.DBFilename);
                }

                // DB_INIT is refreshed on every run, before the Installations check below reads
                // it.
                CopyDbInit();

                // make sure to have at leat one record in Installations
                Installation installation =
                    conn.ORMObject<Installation>
                    ("inst_visible = 1", null, null, conn.GetCS_INIT(), true, true, false);
                // The lookup reads through the DB_INIT connection string, so a missing visible
                // installation row is seeded there with the current publish version, through
                // InsertInitRecord.
                if (installation == null)
                {
                    List<DbParameter> parameters = new List<DbParameter>();
                    parameters.Add(conn.Db.DbParameter("@inst_version", Configuration.publishversion));
                    conn.InsertInitRecord("Installations", parameters.ToArray(), IdentityInsert.No);
                }

                // A missing database file is created as a copy of the DB_INIT just refreshed, and
                // the connection password is then cleared.
                if (!singlefile.DBFileExists(fulldbname))
                {
                    await CopyDBAsync(Path.Combine(Configuration.app_data_dir, singlefile.DB_INITFilename), fulldbname);

                    conn.Password = "";
                }

                // A file not recognised as a database adds a common error and stops before any
                // script runs; Object is never set to true on this path.
                var check = await singlefile.CheckIfSQLDB(conn.GetCS(false), true);
                if (!check.isDB)
                {
                    r.AddError(API.Resource1.Common_Error);
                    return r;
                }

                // When no connection string is given, the connection's own string from
                // GetCS(false) is used for every later step.
                if (sdf == null)
                    sdf = conn.GetCS(false);

                // The database is compacted before the upgrade and again after the commit.
                singlefile.CompactDB(sdf);

                // The installed version, as formatted text, is what each script section header is
                // compared against.
                string installedVersion = Deployment.GetInstalledVersion(sdf).FormatVersion();

                // All script sections, the reset of the installation rows and the new installation
                // row run in this transaction. An exception before Commit leaves the using block
                // without committing and lands in the outer catch.
                using (ConnContext connctx = new ConnContext(ConnBase.CurrentVersion, sdf))
                {
                    connctx.BeginTransaction();

                    // A missing script file means no sections run, but the new installation row is
                    // still recorded below.
                    string scriptfile = Path.Combine(Configuration.startup_dir, "Data", "script.sql");
                    if (System.IO.File.Exists(scriptfile))
                    {
                        string lastversion = "0.0";
                        TextReader reader = new StreamReader(scriptfile);
                        bool readfromhere = false;
                        string script = "";
                        // A "--!! " header closes the section being collected, running its SQL,
                        // and may open a new one. Inside an open section, "--== ", "--~~ " and
                        // "--xxCOPY" lines act at once, and every other line is added to the
                        // section's SQL. Outside a section, all lines are ignored.
                        while (true)
                        {
                            string line = reader.ReadLine();
                            if (line == null)
                            {
                                // At end of file the last open section's collected SQL is run, so
                                // a final section needs no closing header.
                                if (readfromhere)
                                {
                                    if (script != "")
                                        ParseScript(script, sdf);
                                    readfromhere = false;
                                    script = "";
                                }
                                break;
                            }


                            if (line.StartsWith("--!! "))
                            {
                                if (readfromhere)
                                {
                                    if (script != "")
                                        ParseScript(script, sdf);
                                    readfromhere = false;
                                    script = "";
                                }

                                // Whole lines are compared as strings. With an installed version
                                // text of 1.5, the header "--!! 1.6" is greater than "--!! 1.5"
                                // and opens a section, while "--!! 1.4" does not. lastversion then
                                // takes the installed version, so later headers must also be at or
                                // after it.
                                if (line.CompareTo("--!! " + installedVersion) > 0 && line.CompareTo("--!! " + lastversion) >= 0)
                                {
                                    if (script == "")
                                        readfromhere = true;
                                    lastversion = installedVersion;
                                }


                            }
                            else if (line.StartsWith("--== ") && readfromhere)
                            {
                                // The words after "--== " are table,key pairs separated by spaces.
                                // A pair with exactly one comma goes to UpdateMasterTable; others
                                // are skipped. Example: "--== Banks,bank_code" updates Banks by
                                // bank_code.
                                List<string> lst = new List<string>(line.Split(' '));
                                lst.RemoveAt(0);
                                foreach (string tablename in lst)
                                {
                                    string[] names = tablename.Split(',');
                                    if (names.Length == 2)
                                        conn.UpdateMasterTable(tablename.Split(',')[0], tablename.Split(',')[1], sdf);
                                }
                            }
                            else if (line.StartsWith("--~~ ") && readfromhere)
                            {
                                // Only the first word after "--~~ " is used: a method name, then
                                // string arguments, all separated by commas. Example: "--~~
                                // Name,a,b" calls DeploymentScripts.Name(sdf, "a", "b").
                                List<string> values = new List<string>(line.Split(' '));
                                values.RemoveAt(0);

                                List<string> parameters = values[0].Split(',').ToList();

                                Log.WriteLine("Executing: " + string.Join(",", parameters) + " ...");

                                string method = parameters[0];
                                parameters.RemoveAt(0);
                                parameters.Insert(0, sdf);

                                // The method must be public and static with all-string parameters.
                                // An unknown name makes GetMethod return null, so Invoke throws
                                // and IsFirstRun ends in its catch.
                                typeof(DeploymentScripts).GetMethod(method, BindingFlags.Public | BindingFlags.Static).Invoke(null, parameters.ToArray());

                                Log.Write("OK");
                            }
                            else if (line.StartsWith("--xxCOPY") && readfromhere)
                            {
                                // The database file is replaced by DB_INIT again, sdf points back
                                // at the connection's own string, and the version is read from the
                                // fresh file. Later headers are then compared against that
                                // version.
                                CopyDB(Path.Combine(Configuration.app_data_dir, singlefile.DB_INITFilename), fulldbname);

                                conn.Password = "";


                                sdf = conn.GetCS(false);

                                installedVersion = Deployment.GetInstalledVersion(sdf).FormatVersion();

                            }
                            else if (readfromhere)
                            {
                                script += line + Environment.NewLine;
                            }
                        }
                    }




                    // Every Installations row is first marked not visible, so the row saved next,
                    // with the current time and publish version, is the visible one that
                    // GetInstalledVersion reads.
                    var headerParameters = new List<DbParameter>();
                    headerParameters.Add(conn.Db.DbParameter("@inst_visible", false));
                    conn.UpdateLocalRecords("Installations", "1=1", headerParameters.ToArray(), false, sdf);
                    var installation1 = new Installation() { Visible = true, inst_date = Configuration.Now, inst_version = Configuration.publishversion };
                    installation1.Save(false, false, false, sdf);

                    connctx.Commit();
                }


                singlefile.CompactDB(sdf);


                // An Options row with a customer code counts as an owner. Without one,
                // CreateNewOwnerRecord makes the owner customer and its Options row.
                Dict record = conn.SelectLocalRecord("Options", "cust_code is not null", null, null, sdf);
                if (record == null || record.Count == 0)
                    Deployment.CreateNewOwnerRecord(sdf);

                // Object becomes true only when every step above has finished without an
                // exception.
                r.Object = true;
            }
            catch (Exception exc)
            {
                // The exception is logged and stored in the result, and Object is not set.
                Log.Exc(exc);
                r.AddException(exc);
            }
            return r;
        }

        /// <summary>
        /// Puts the shipped DB_INIT next to the data: always when overwrite, else only when it is
        /// missing there.
        /// </summary>
        public static void CopyDbInit(bool overwrite = true)
        {
            string source = Path.Combine(Configuration.startup_dir, "Data", Configuration.ConnDefaultDB_INITFilename);
            string target = Path.Combine(Configuration.app_data_dir, Configuration.ConnDefaultDB_INITFilename);
            if (!overwrite && File.Exists(target))
                return;

            Log.Write("Copying " + source + " to " + target + " ...");

            // The data folder may not exist yet (the splash copies before IsFirstRun makes it).
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            // The copy always overwrites; the early return above is the only way an existing
            // target is kept.
            System.IO.File.Copy(source, target, true);

            Log.Write("OK\n");
        }

        /// <summary>The local database file exists.</summary>
        public static bool LocalDBexists()
            => Configuration.conn_singlefile != null
            && File.Exists(Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename));

        /// <summary>The application's folders (data, grid and widget layouts, temporary files).</summary>
        public static void CreateDirectories()
        {
            // Null or empty paths are skipped, and CreateDirectory also makes any missing parent
            // folders.
            foreach (var dir in new[] { Configuration.app_dir, Configuration.app_data_dir, Configuration.app_data_settings_dir, Configuration.app_temp_dir })
                if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
        }

        /// <summary>
        /// Finds or inserts the visible owner customer, then finds or inserts a visible Options row
        /// for that cust_code, and returns the Options row read last.
        /// </summary>
        internal static Dict CreateNewOwnerRecord(string sdf = null)
        {
            var conn = Configuration.conn;
            if (sdf == null)
                sdf = conn.GetCS(false);

            Dict record = conn.SelectLocalRecord("Customers", "cust_visible = 1 and cust_isowner = 1", null, null, sdf);
            int lastcust = 0;
            if (record == null || record.Count == 0)
            {
                List<DbParameter> parameters = new List<DbParameter>();
                parameters.Add(conn.Db.DbParameter("@cust_isowner", 1));
                // The value returned by InsertLocalRecord is taken as the new customer's code.
                lastcust = conn.InsertLocalRecord("Customers", parameters.ToArray(), IdentityInsert.No, sdf);
            }
            else
                lastcust = int.Parse(record["cust_code"].ToString());

            record = conn.SelectLocalRecord("Options",
                "opt_visible = 1 and cust_code = " + lastcust, null, null, sdf);

            if (record == null || record.Count == 0)
            {
                List<DbParameter> parameters = new List<DbParameter>();
                parameters.Add(conn.Db.DbParameter("@cust_code", lastcust));
                conn.InsertLocalRecord("Options", parameters.ToArray(), IdentityInsert.No, sdf);
                record = conn.SelectLocalRecord("Options",
                "opt_visible = 1 and cust_code = " + lastcust, null, null, sdf);
            }

            return record;
        } 

        /// <summary>
        /// A blank owner with an invalid licence: the licence library's trial is started (the
        /// licence library may refuse it) and the owner record is read again.
        /// </summary>
        public static void SetupTrialInstallation(ref Individual owner, int cust_code)
        {
            try
            {
                // A refused or failing trial is only logged, so the owner is still read again
                // below.
                Configuration.AuthKeys.UseTrial(Tlk.API.Licensing.AuthKeys.trialFlags);
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
            }
            // When the re-read finds no individual, ?? keeps the owner the caller passed in.
            owner = Configuration.conn.ORMObject<Individual>("cust_code = " + cust_code, null, null, null, true) ?? owner;
        }

        public static Version GetInstalledVersion(string sdf, bool nocache = true)
        {
            // 0.0.0 is the default when no visible installation row exists, so every script
            // section counts as newer.
            Version installedVersion = new Version(0, 0, 0);

            Installation cursetting = Configuration.conn.ORMObject<Installation>("inst_visible = 1", null, null, sdf, nocache, true, false);
            // A missing row or a version text that Version.TryParse rejects leaves the 0.0.0
            // default.
            if (cursetting != null && Version.TryParse(cursetting.inst_version, out var version))
                installedVersion = version;

            Log.Write("Installed version: " + installedVersion + "\n");

            return installedVersion;

        }

        /// <summary>
        /// A synchronous copy that overwrites the target; IsFirstRun uses it inside the script loop
        /// for "--xxCOPY".
        /// </summary>
        public static void CopyDB(string source, string target)
        {
            Log.Write("Creating '" + target + "' ...");

            System.IO.File.Copy(source, target, true);

            Log.Write("OK\n");
        }

        /// <summary>
        /// File.Create truncates an existing target, so this also overwrites. Both streams are
        /// closed before "OK" is logged.
        /// </summary>
        public static async Task CopyDBAsync(string source, string target)
        {
            Log.Write("Creating '" + target + "' ...");

            using (var from = File.OpenRead(source))
            using (var to = File.Create(target))
                await from.CopyToAsync(to);

            Log.Write("OK\n");
        }

        /// <summary>
        /// A copy of the local database file in the backups folder of the temporary files, named
        /// after the time (before the data is removed).
        /// </summary>
        public static async Task MakeDBFileBackup()
        {
            // Nothing happens when the database file does not exist yet.
            var file = Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename);
            if (!File.Exists(file))
                return;
            var dir = Path.Combine(Configuration.app_temp_dir, "Backups");
            Directory.CreateDirectory(dir);
            // A file data.sdf becomes data_yyyyMMdd_HHmmss.sdf with the current time, so backups
            // taken in different seconds do not overwrite each other.
            await CopyDBAsync(file, Path.Combine(dir, Path.GetFileNameWithoutExtension(file) + "_" + Configuration.Now.ToString("yyyyMMdd_HHmmss") + Path.GetExtension(file)));
        }

        /// <summary>
        /// Query logging is switched on around the script run, and a script of only whitespace is
        /// not sent to the database.
        /// </summary>
        internal static void ParseScript(string script, string sdf = null)
        {
            Configuration.SetLogQueries(true);
            if (script.Trim() != "")
                Configuration.conn.ExecuteScript(script, sdf, false);
            Configuration.SetLogQueries(false);
        }

        public enum IfRecordExistsEnum
        {
            /// <summary>An existing record is left as it is.</summary>
            Skip,
            /// <summary>An existing record takes the new values.</summary>
            Update,
        }

        /// <summary>
        /// Inserts the record unless where finds one already (the parameters name the columns).
        /// </summary>
        public static int InsertRecordIfNotExists(string cstring, string table, DbParameter[] param, string where, IdentityInsert identityinsert, string primarykey)
        {
            var conn = Configuration.conn;
            // Only parameters whose names appear in the where text are passed to the select.
            // Example: where "code = @code" with parameters @code and @name sends only @code. A
            // found row returns its primary key value; otherwise the insert's return value is
            // returned.
            var existing = conn.SelectLocalRecord(table, where, param.Where(p => where.Contains(p.ParameterName)).ToArray(), null, cstring);
            if (existing != null && existing.Count > 0)
                return Convert.ToInt32(existing[primarykey]);
            return conn.InsertLocalRecord(table, param, identityinsert, cstring, primarykey);
        }

        /// <summary>
        /// Adds list-of-values records (code list, value code, Greek text, English text, decimal and
        /// integer value); an existing record of the same list and value code is skipped or updated.
        /// The English text has no column of its own (the translations come from the resources).
        /// </summary>
        public static Result UpdateLOVRecords((string LOV_Code, string LOV_Value, string value_GR, string value_EN, decimal? value_number, int? value_integer)[] records, IfRecordExistsEnum ifexists, string cstring)
        {
            var r = new Result();
            var conn = Configuration.conn;
            // Each record is handled on its own. A failure is added to the result, and the loop
            // goes on with the next record.
            foreach (var rec in records)
            {
                try
                {
                    // The keys hold only the list code and value code for the lookup. The values
                    // add the name, decimal, integer and visible flag, and null numbers become
                    // DBNull.
                    var keys = new[] { conn.Db.DbParameter("@lval_typename", rec.LOV_Code), conn.Db.DbParameter("@lval_mydatacode", rec.LOV_Value) };
                    var values = new[] {
                        conn.Db.DbParameter("@lval_typename", rec.LOV_Code),
                        conn.Db.DbParameter("@lval_mydatacode", rec.LOV_Value),
                        conn.Db.DbParameter("@lval_name", rec.value_GR),
                        conn.Db.DbParameter("@lval_value_dec", (object)rec.value_number ?? DBNull.Value),
                        conn.Db.DbParameter("@lval_items", (object)rec.value_integer ?? DBNull.Value),
                        conn.Db.DbParameter("@lval_visible", true),
                    };
                    const string where = "lval_typename = @lval_typename AND lval_mydatacode = @lval_mydatacode";
                    var existing = conn.SelectLocalRecord("ListOfValues", where, keys, null, cstring);
                    // With Skip, an existing row is left untouched; only Update rewrites it.
                    if (existing == null || existing.Count == 0)
                        conn.InsertLocalRecord("ListOfValues", values, IdentityInsert.No, cstring);
                    else if (ifexists == IfRecordExistsEnum.Update)
                        conn.UpdateLocalRecords("ListOfValues", "lval_code = " + Convert.ToInt32(existing["lval_code"]), values.Skip(2).ToArray(), true, cstring);
                }
                catch (Exception exc)
                {
                    r.AddException(exc);
                }
            }
            return r;
        }

        /// <summary>
        /// The same for records without an integer value.
        /// </summary>
        public static Result UpdateLOVRecords((string LOV_Code, string LOV_Value, string value_GR, string value_EN, decimal? value_number)[] records, IfRecordExistsEnum ifexists, string cstring)
            => UpdateLOVRecords(records.Select(x => (x.LOV_Code, x.LOV_Value, x.value_GR, x.value_EN, x.value_number, (int?)null)).ToArray(), ifexists, cstring);

        /// <summary>
        /// The custom fields are read again from the database (their captions and visibility may
        /// have changed).
        /// </summary>
        public static void ResetCustomFields()
        {
            tornevo.Core.PersistentData.CommonLists.ResetCustomFields();
        }

        internal static void ProcessUpdateMasterTablesNotifications(bool onlypending = false)
        {
            // Master-table updates apply only to the local database.
            if (ConnBase.RemoteDB)
                return;

            var conn = Configuration.conn;
            try
            {
                // Only visible master-table-update notifications whose version range includes the
                // installed version are taken, ordered by IntCode. The last one, with the highest
                // code, is the only one processed.
                var notifications = conn.ORMListObject<Notification>("noti_visible = 1 and noti_kind = " + (int)NotificationKindEnum.SyncPublic_MasterTableUpdate).
                    Where(p => p.IsInVersionRange(Configuration.installation.inst_version)).OrderBy(p => p.IntCode).ToList();

                if (onlypending)
                    notifications = notifications.Where(p => p.Status == NotificationStatusEnum.Pending).ToList();

                var theone = notifications.LastOrDefault();

                if (theone != null)
                {
                    Log.WriteLine("Trying to process notification " + theone.IntCode, true);

                    // The notification's Data is both a path under a fixed remote base address
                    // and, made file-name safe, the name of the download in the temporary folder.
                    string file = "https://s3-eu-west-1.amazonaws.com/files.vendor.example/" + theone.Data;

                    using (WebClient client = new WebClient())
                    {
                        var filen = theone.Data.ForFileName();
                        var fullfilen = Path.Combine(Configuration.app_temp_dir, filen);

                        client.DownloadFile(file, fullfilen);

                        // The downloaded file is used as the source connection for updating Banks
                        // and TaxAuthorities by their key columns.
                        conn.UpdateMasterTable("Banks", "bank_code", null, conn.GetCS(true, fullfilen));
                        conn.UpdateMasterTable("TaxAuthorities", "taxa_code", null, conn.GetCS(true, fullfilen));

                        // The notification is marked done only after both updates return. A
                        // failure goes to the catch, the status is left as it was, and the
                        // notification stays a candidate for later calls.
                        theone.Status = NotificationStatusEnum.Done;
                        theone.Save();

                        Log.WriteLine("Set notification " + theone.IntCode + " as Done.", true);
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
            }
        }

        public static async Task PostDBUpgrade(bool onlypendingchanges = false)
        {
            // The sync runs first, so newly stored notifications are present when the version
            // filter runs.
            var rescheckmasterversions = await API.Notifications.SyncPublic();
            // The installation is read again before processing, because the version filter uses
            // Configuration.installation.
            Configuration.installation =
                        Configuration.conn.ORMObject<Installation>("inst_visible = 1", null, null, null, true, true, false);
            ProcessUpdateMasterTablesNotifications(onlypendingchanges);
        }
    }
}
