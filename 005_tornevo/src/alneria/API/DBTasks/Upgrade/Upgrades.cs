/*
 * Finds static upgrade methods tagged with UpgradeDbAttribute on a given class through reflection
 * and selects them by version or by name. It narrows them by UpgradeKind, turns each into an
 * Action<string> and runs it against either a database server or a set of single-file databases.
 * On a server, every selected script runs inside one shared transaction, followed by an optional
 * update of the recorded database version. On single-file databases, each file gets its own
 * transaction and is compacted after its script succeeds. Every run is recorded through
 * TLK_ExecTaskLogger with LogTaskInit first, then start and end updates. The code reads and writes
 * shared static state on Configuration: conn, conn_server, the query-logging flags and
 * DatabaseVersion.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.Sql;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Tlk.API.Licensing;
using alneria.API.Admin;
using alneria.Connectivity;

namespace alneria.API.DBTasks.Upgrade
{
    /// <summary>
    /// Entry points for running versioned or named upgrade scripts and for generating lists of
    /// version strings between two versions.
    /// </summary>
    public static class Upgrades
    {
        /// <summary>
        /// Get upgrade methods for a version
        /// </summary>
        public static KeyValuePair<MethodInfo, UpgradeDbAttribute[]>[] GetUpgradeScriptsByVersion<TUpgrade>(
            string version, bool continueOnMissing = false)
        {
            // Keeps a method only when every UpgradeDbAttribute on it names exactly this version.
            // String equality is ordinal, so "1.2.0" does not match "1.2".
            var methoddata = ReflectionUtils.GetMethodsWithAttribute<TUpgrade, UpgradeDbAttribute>(
                    true, true)
                    .Where(x => x.Value.All(a => a.Version == version))
                    .ToArray();
            if (methoddata.Length == 0)
            {
                var msg = $"Upgrade script for version '{version}' is missing.";
                // With continueOnMissing the user is only told, and the empty array is returned.
                if (continueOnMissing)
                    Configuration.Out.ShowWarning(msg, OutChoices.OK);
                else
                {
                    // Cancel throws and No returns an empty array. Any other answer falls through
                    // and returns methoddata, which is also empty at this point.
                    var res_message = Configuration.Out.ShowWarning(msg + " Continue?", OutChoices.OK);
                    if (OutResult.Cancel == res_message)
                        throw new Exception(msg);
                    if (OutResult.No == res_message)
                        return Array.Empty<KeyValuePair<MethodInfo, UpgradeDbAttribute[]>>();
                }
            }
            return methoddata;
        }

        /// <summary>
        /// Finds methods by exact name, so several overloads with that name are all returned.
        /// only_with_attr is forwarded as the second flag of GetMethodsWithAttribute. The method
        /// throws when nothing matches.
        /// </summary>
        public static KeyValuePair<MethodInfo, UpgradeDbAttribute[]>[] GetUpgradeScriptByName<TUpgrade>(
            string methodname, bool only_with_attr)
        {

            var methoddata = ReflectionUtils.GetMethodsWithAttribute<TUpgrade, UpgradeDbAttribute>(
                    true, only_with_attr)
                    .Where(x => x.Key.Name == methodname )
                    .ToArray();
            if (methoddata.Length == 0)
            {
                throw new Exception($"Upgrade script '{methodname}' is missing " +
                    $"(only_with_attr: {only_with_attr})");
            }
            return methoddata;
        }

        /// <summary>
        /// A null upgradekind keeps every method. Otherwise a method is kept if any of its
        /// attributes has a Kind for which HasFlag is true for any requested kind; HasFlag needs
        /// all bits of the requested value to be set in Kind. When expected_count is given, any
        /// other number of matches throws; ExecuteUpgradeScript uses this to demand exactly one.
        /// </summary>
        static KeyValuePair<MethodInfo, UpgradeDbAttribute[]>[] FilterByAttr(
            this KeyValuePair<MethodInfo, UpgradeDbAttribute[]>[] upgrade_methods,
            UpgradeKind[] upgradekind,
            int? expected_count)
        {
            var methoddata = upgrade_methods
                .Where(x => upgradekind == null ||
                    x.Value.Any(a => upgradekind.Any(f => a.Kind.HasFlag(f))))
                .ToArray();
            if (expected_count.HasValue && methoddata.Length != expected_count)
                throw new Exception($"FilterByAttr: " +
                    $"Found {methoddata.Length} (expected {expected_count}) upgrade methods " +
                    $"(upgradekind: {upgradekind.ToString()})");

            return methoddata;
        }

        //convert upgrade_methods to func/upgrade attributes
        static (UpgradeDbAttribute attr, Action<string> Action)[] ToActions(
            this KeyValuePair<MethodInfo, UpgradeDbAttribute[]>[] upgrade_methods)
        {
            // Pairs each method's first attribute with a delegate that a caller can invoke with
            // one string argument, a connection string in every caller here.
            return upgrade_methods.Select(x =>
            {
                var attr = x.Value.FirstOrDefault();
                // The delegate is bound with a null target, so the method must be static, take one
                // string and return void. Otherwise CreateDelegate throws.
                var action = (Action<string>)(Delegate.CreateDelegate(typeof(Action<string>),
                    null, x.Key));
                // A missing description falls back to the method name, so log entries always carry
                // a readable label.
                if (attr.Description.IsEmpty())
                    attr.SetDesctiption(x.Key.Name);
                return (attr, action);
            }).ToArray();
        }

        /// <summary>
        /// Single-file variant that takes explicit upgrade kinds. UpgradeSingleFileDbSource reaches
        /// this overload because it passes an UpgradeKind array as the last argument.
        /// </summary>
        static bool UpgradeDbSource<TUpgradeClass>(string version, 
            DatabaseKindEnum dbkind, string data_filenamepath, //String Overload
            string dbservername, bool update_dbversion, //DbServer Overload
            UpgradeKind[] upgradeKind = null)
        {
            TLK_ExecTask task = null;
            var res = true;

            // With no kinds given, only scripts flagged SingleFile_SourceDb are run.
            if (upgradeKind == null)
                upgradeKind = [UpgradeKind.SingleFile_SourceDb];
            
            (UpgradeDbAttribute attr, Action<string> Action)[] upgrademethods;
            {
                // Passing only the version binds to the one-parameter overload, which sorts by
                // kind order and prompts with Yes/No when nothing is found.
                var methods = GetUpgradeScriptsByVersion<TUpgradeClass>(version);
                var methods_filtered = FilterByAttr(methods, upgradeKind, null);
                upgrademethods = ToActions(methods_filtered);
            }

            //Test methodnames/versions
            if (TestVersionNunmbersOnly)
                return true;
            // res is combined with &&. After the first failed script, later scripts still get a
            // log entry from LogTaskInit, but UpgradeScriptSingleFileDb is no longer called for
            // them.
            foreach (var (attr, action) in upgrademethods)
            {
                // No connection string or script name is passed at init time. UpgradeDBFiles later
                // stores the connection string on the task for each file.
                Result<TLK_ExecTask> errtask = TLK_ExecTaskLogger.LogTaskInit(attr, action, upgradeKind, null, null);
                if (errtask.Finished && (task = errtask.Object) != null)
                {
                    //Execute
                    res = res && UpgradeScriptSingleFileDb(
                        task, dbkind, data_filenamepath);
                }
                else
                {
                    // A failure to create the log entry is shown and logged, but it neither stops
                    // the loop nor changes res.
                    errtask.CheckAndShow(true);
                    Log.WriteLine("Error logging upgrade script start: " + errtask.GetFirstError
                        ?.Message, true);
                }
            }
            return res;
        }

        /// <summary>
        /// Run and log upgrade script  on SINGLEFILE DB...
        /// </summary>
        /// <param name="task">target TLK_exectask </param>
        /// <param name="dbkind">DB Kind for target json</param>
        /// <param name="data_filenamepath">target path for json</param>
        /// <returns>success or not</returns>
        private static bool UpgradeScriptSingleFileDb(TLK_ExecTask task,
            DatabaseKindEnum dbkind, string data_filenamepath = null)
        {
            // Builds the datasource set for one database kind around the given data path.
            // Use_Sourcecode_DbFile has to run before UpgradeDBFiles, which only fills the file
            // slots that are already non-null.
            FileDatasources files = new FileDatasources(data_filenamepath);
            files.AddDatabaseKind(dbkind);
            files.Use_Sourcecode_DbFile();

            // Success means the combined Result finished without errors. The task's own start and
            // end status is written inside UpgradeDBFiles.
            var res = UpgradeDBFiles(task, files);
            return res.Finished;
        }
        /// <summary>
        /// Get upgrade methods for a version, sorted by upgrade kind order
        /// </summary>
        public static KeyValuePair<MethodInfo, UpgradeDbAttribute[]>[] GetUpgradeScriptsByVersion<TUpgrade>(
            string version)
        {
            // Same version filter as the other overload, but methods are sorted by the highest
            // Order among their attribute kinds, descending. A method whose highest Order is
            // greater runs earlier, which puts source scripts before data scripts.
            var methoddata = ReflectionUtils.GetMethodsWithAttribute<TUpgrade, UpgradeDbAttribute>(
                    true, true)
                    .Where(x => x.Value.All(xx => xx.Version == version))
                    .OrderByDescending(x => x.Value.Max(y =>
                        y.Kind.GetEnumAttrCommon().Order)) //source then data
                    .ToArray();
            // Test mode skips the missing-script prompt. Otherwise, answering No throws and any
            // other answer returns the empty array.
            if (!TestVersionNunmbersOnly && methoddata.Length == 0)
            {
                string s;
                // The pattern test on the freshly built message is always true, so the prompt is
                // always shown once the outer condition holds.
                if ((s = $"Upgrade script for version '{version}' is missing.")
                    is not null && Configuration.Out.ShowWarning(s + " Continue?",
                    OutChoices.YesNo) == OutResult.No)
                    throw new Exception(s);
            }
            return methoddata;
        }

        /// <summary>
        /// Runs one named script with query logging turned on, bracketed by log-task start and end
        /// updates. Exceptions from the script propagate to the caller.
        /// </summary>
        public static void ExecuteUpgradeScript<TUpgrade>(string cstring, string scriptname, Version version, string[] args)
        {
            Log.WriteLine($"Executing upgrade script: {scriptname} " +
                $"for version {version.FormatVersion(false)}, {string.Join(",", args)}...", true);
            // The connection string is placed first, and the action is invoked with
            // script_args[0], which is that connection string.
            var script_args = new List<string>() { cstring };
            script_args.AddRange(args);
            Configuration.SetLogQueries(true, false);
            Configuration.LogQueriesForScript = true;
            // Only scripts flagged for server user data or single-file user databases qualify.
            UpgradeKind[] upgradeKinds = [UpgradeKind.Server_UserData, UpgradeKind.SingleFile_UserDb];
            // Scripts without the attribute are considered only when no global server connection
            // exists, that is when only_with_attr is false.
            var methods = Upgrades.GetUpgradeScriptByName<TUpgrade>(scriptname, 
                Configuration.conn_server != null);

            // Exactly one method must survive the filter, otherwise FilterByAttr throws. That
            // keeps the FirstOrDefault result from being a default tuple.
            var method_filtered =FilterByAttr(methods, upgradeKinds, 1);
            var upgrade = ToActions(method_filtered).FirstOrDefault();

            Result rex = new Result();
            //LogTask
            Result<TLK_ExecTask> errtask =
                TLK_ExecTaskLogger.LogTaskInit(upgrade.attr, upgrade.Action,
                upgradeKinds,
                cstring, scriptname);
            // Folds any errors from creating the log entry into rex, so they later decide whether
            // the end status is Finished or Failed.
            rex.Check(errtask, null);
            TLK_ExecTask task = null;
            if (errtask.Finished && (task = errtask.Object) != null)
            {
                var action = upgrade.Action;
                try
                {
                    // Marks the task as Starting before the script runs, so a crash still leaves a
                    // started entry.
                    rex.Check(TLK_ExecTaskLogger.LogTaskUpdate(task,
                        LogTaskStatus.Starting, errtask), null);
                    //Execute
                    action(script_args[0]);
                }
                catch (Exception ex)
                {
                    Log.Exc(ex);
                    rex.AddException(ex, "Upgrade script error", MessageVisibility.Internal);
                    // The exception is rethrown after recording. The finally block still writes
                    // the Failed status first.
                    throw;
                }
                finally
                {
                    // Runs on both success and failure. A failure to write the end status throws,
                    // and thrown from finally it replaces any exception already propagating.
                    Result err2 = TLK_ExecTaskLogger.LogTaskUpdate(task, rex.Finished ? 
                        LogTaskStatus.Finished : 
                        LogTaskStatus.Failed,
                        rex);
                    Log.WriteResult(err2, "UpgradeDBFiles");
                    if (err2.HasErrors)
                        throw new Exception("Error logging upgrade script end: " + err2.GetFirstError
                            ?.Message);
                }
            }
            else
            {
                // When the log entry cannot be created, the script is not run. The problem is only
                // shown and logged, and the method continues to the cleanup below.
                errtask.CheckAndShow(true);
                Log.WriteLine("Error logging upgrade script start: " + errtask.GetFirstError
                    ?.Message, true);
            }

            // Query logging is switched off again once the script has run or been skipped.
            Configuration.SetLogQueries(false);
            Configuration.LogQueriesForScript = false;
            Log.Write("Finished.");
        }

        /// <summary>
        /// Upgrade DB server for a version
        /// </summary>
        /// <typeparam name="TUpgradeClass">Upgrade script class</typeparam>
        /// <param name="version">version upgrade</param>
        /// <param name="dbserver">DB server details</param>
        /// <param name="update_dbversion">Update Db version info</param>
        /// <param name="continueOnMissing">continue when no upgrade script exists</param>
        /// <returns>success or not</returns>
        public static bool UpgradeDbServerSource<TUpgradeClass>(string version, 
            DbServerDetails dbserver, //DB server name
            bool update_dbversion, //Update Db version info?
            bool continueOnMissing) => 
            UpgradeDbSource<TUpgradeClass>(version, dbserver.DbKind, null,
            dbserver.Name, update_dbversion, continueOnMissing);

        /// <summary>
        /// Upgrade SINGLEFILE DB
        /// </summary>
        /// <typeparam name="TUpgradeClass">Upgrade script class</typeparam>
        /// <param name="version">version upgrade</param>
        /// <param name="dbkind">DB kind</param>
        /// <param name="data_filenamepath">data file path</param>
        /// <param name="upgradeKind">(optional) upgrade kinds</param>
        /// <returns>success or not</returns>
        public static bool UpgradeSingleFileDbSource<TUpgradeClass>(string version,
            DatabaseKindEnum dbkind, string data_filenamepath, UpgradeKind[] upgradeKind = null)
            => UpgradeDbSource<TUpgradeClass>(version, dbkind, data_filenamepath,
            null, false, upgradeKind);

        /// <summary>
        /// Run and log upgrade script on USER dbserver + common dbserver
        /// </summary>
        /// <param name="upgrademethods">method list</param>
        /// <param name="dbserver">DB server name</param>
        /// <param name="dbkind">DB kind</param>
        /// <param name="update_dbversion">Update version</param>
        /// <returns>Finished or not</returns>
        public static Result UpgradeScriptsDbServer((UpgradeDbAttribute attr, Action<string> Action)[] 
            upgrademethods,
            DbServerDetails dbserver,
            DatabaseKindEnum dbkind = DatabaseKindEnum.MySqlServer, 
            string update_dbversion = null)
        {
            // Runs every given script against the server inside one transaction. The first failure
            // rolls all of them back and is reported in the returned Result rather than thrown.
            Result res = new Result();
            Configuration.SetLogQueries(true, false);
            Configuration.LogQueriesForScript = true;

            // Reuses or creates the global server connection through GetConnServer; its connection
            // string is then passed to each script.
            ConnSqlServer connServer = GetConnServer(dbserver.Name, dbkind);
            string cstring = connServer.GetCS();


            // Resets the ORM metadata and registers only Installation, which is what the version
            // lookup and UpdateDbVersion below work with.
            ORMObject.ResetDBMetadata(true);
            DBMetadata dbmeta = new DBMetadata(typeof(Installation));
            ORMObject.DbMetadata.Add(dbmeta);

            // The installed version is read from the database only when no global version is known
            // yet.
            Configuration.DatabaseVersion ??= SupportCore.GetInstalledVersion(cstring)?.inst_version;

            using ConnContext Ctx = new ConnContext(0, cstring);
            
            string scriptInfo = "";
            try
            {
                // A single transaction covers all scripts and the optional version update, so they
                // commit or roll back together.
                Ctx.BeginTransaction();
                foreach (var (attr, Action) in upgrademethods)
                {
                    // scriptInfo holds the current script's description, so the outer catch can
                    // name the script that failed.
                    scriptInfo = $"'{Action.Method.Name}' on {connServer.GetServer()} " +
                        $"{connServer.GetDatabase()}" +
                        $" by '{connServer.Credentials.Username}' ...";
                    Log.WriteAsSqlComment("Execution starting: " + scriptInfo);

                    // Each script gets its own log entry, tied to this connection string.
                    Result<TLK_ExecTask> errtask =
                        TLK_ExecTaskLogger.LogTaskInit(attr, Action, null, cstring, null);
                    // Check merges the init errors into res. The script runs only when init
                    // finished and returned a task.
                    if (res.Check(errtask).Finished
                        && errtask.Object is TLK_ExecTask task)
                    {

                        try
                        {
                            // A failure to log the start aborts before the script runs. The thrown
                            // exception reaches the outer catch and rolls everything back.
                            if (res.Check(TLK_ExecTaskLogger.LogTaskUpdate(task,
                                LogTaskStatus.Starting, errtask)).HasErrors)
                                throw new Exception("Error logging upgrade script start: " + res.GetFirstError
                            ?.Message);
                            //Execute
                            Action(cstring);
                            Log.WriteAsSqlComment("Execution completed successfully: " + scriptInfo);
                        }
                        catch (Exception ex)
                        {

                            // Records the error as user-visible and rethrows. After the finally
                            // block, the outer catch rolls the whole transaction back.
                            Log.Exc(ex);
                            res.AddException(ex, MessageVisibility.User);
                            throw;
                        }
                        finally
                        {
                            // The end status depends on whether res has collected any error so
                            // far, including errors from earlier scripts in this loop.
                            Result err2 = TLK_ExecTaskLogger.LogTaskUpdate(task, res.Finished ?
                                LogTaskStatus.Finished :
                                LogTaskStatus.Failed, 
                                res);
                            Log.WriteResult(err2, "UpgradeDBFiles");
                            if (err2.HasErrors)
                                throw new Exception("Error logging upgrade script end: " + err2.GetFirstError
                                    ?.Message);
                        }
                    }
                    else
                    {
                        // A failed log init throws instead of skipping the script, which aborts
                        // the whole batch.
                        errtask.CheckAndShow(true);
                        throw new Exception("Error logging upgrade script start: " +
                            errtask.GetFirstError?.Message);
                    }
                }

                // The version is written only after every script succeeded and the user confirmed
                // with OK. Its result is merged, so a failed update also triggers the rollback
                // below.
                if (update_dbversion is not null && Configuration.Out
                    .ShowWarning("Change db version to " + update_dbversion + "?",
                    OutChoices.OKCancel) == OutResult.OK)
                    res.MergeItems(UpdateDbVersion(update_dbversion, cstring));

                // Errors collected without an exception, such as a failed version update, still
                // roll back the transaction.
                if (!res.Finished)
                {
                    Ctx.Transaction.Rollback();
                    Log.WriteAsSqlComment("Rollback due error: " + res.GetFirstError.Message);
                    return res;
                }
                else
                {
                    Ctx.Commit();
                    Log.WriteAsSqlComment("Transaction Committed!");
                }
            }
            catch (Exception ex)
            {
                // Any exception rolls back all scripts run so far. Its message is added to res,
                // and res is returned instead of the exception being rethrown.
                Ctx.Transaction.Rollback();
                Log.Exc(ex); 
                res.AddError(ex.Message);
                Log.WriteAsSqlComment("Rollback due execution failure : " + scriptInfo);
            }
            return res;
        }

        /// <summary>
        /// Returns the global server connection, creating and configuring it on first use. Later
        /// calls ignore dbservername and dbkind.
        /// </summary>
        public static ConnSqlServer GetConnServer(string dbservername, DatabaseKindEnum dbkind)
        {
            var connServer = Configuration.conn_server;
            //setup global conn
            if (connServer == null)
            {
                // Setup is expected to populate Configuration.conn_server for this database kind.
                Configuration.Setup(dbkind);
                connServer = Configuration.conn_server;

                connServer.Credentials =
                    connServer.CreateDefaultCredentials(dbservername);

                // The password comes from RemoteAdminCredentials rather than from the default
                // credentials.
                connServer.Credentials.Password = RemoteAdminCredentials.GetSecretKey();

            }

            return connServer;
        }

        /// <summary>
        /// Variant used by UpgradeDbServerSource, reached because a bool is passed as the last
        /// argument. Server kinds run schema scripts in one transaction, and every other kind
        /// follows the single-file path.
        /// </summary>
        static bool UpgradeDbSource<TUpgradeClass>(string version,
            DatabaseKindEnum dbkind, string data_filenamepath, //String Overload
            string dbservername, bool update_dbversion, //DbServer Overload
            bool continueOnMissing = false)
        {
            var res = true;

            // Only MySqlServer and SqlServer take the server path.
            if (dbkind == DatabaseKindEnum.MySqlServer || 
                dbkind == DatabaseKindEnum.SqlServer)
            {
                var dbserver = DbServerDetails.GetCommon(dbservername);

                // This call passes two arguments, so it binds to the overload that can warn
                // without prompting when continueOnMissing is set.
                var upgrademethods = GetUpgradeScriptsByVersion<TUpgradeClass>(version, continueOnMissing);

                //Cancelled if empty
                if (upgrademethods.Length == 0 && continueOnMissing)
                    return true;

                // On a server only scripts flagged Server_Schema run, in discovery order rather
                // than sorted by kind order.
                var methodfiltered = FilterByAttr(upgrademethods, [UpgradeKind.Server_Schema], null);

                var action_attr_actions = ToActions(methodfiltered);

                // The version string is passed on only when update_dbversion is set, which lets
                // UpgradeScriptsDbServer offer to record it afterwards.
                var result = Upgrades.UpgradeScriptsDbServer(action_attr_actions,
                    dbserver, dbkind, update_dbversion ? version : null);
                res = res && result.Finished;
            }
            //SINGLEFILE
            else
            {
                // Mirrors the UpgradeKind-array overload with its default SingleFile_SourceDb
                // kind, including the && behaviour that stops executing scripts after the first
                // failure.
                UpgradeKind[] upgradeKind = [UpgradeKind.SingleFile_SourceDb];
                {
                    var methods = GetUpgradeScriptsByVersion<TUpgradeClass>(version);
                    var methods_filtered = FilterByAttr(methods, upgradeKind, null);
                    var action_attr_actions = ToActions(methods_filtered);

                    //Execute
                    foreach (var (attr, action) in action_attr_actions)
                    {
                        Result<TLK_ExecTask> errtask = TLK_ExecTaskLogger.LogTaskInit(attr, action, upgradeKind, null, null);
                        if (errtask.Finished && errtask.Object is TLK_ExecTask task)
                        {
                            //Execute
                            res = res && UpgradeScriptSingleFileDb(
                                task, dbkind, data_filenamepath);
                        }
                        else
                        {
                            errtask.CheckAndShow(true);
                            Log.WriteLine("Error logging upgrade script start: " + errtask.GetFirstError
                                ?.Message, true);
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Marks every row in Installations as not visible, then saves a new visible Installation
        /// row for the given version. The returned Result never collects errors here.
        /// </summary>
        public static Result UpdateDbVersion(string version, string cstring)
        {
            var conn = Configuration.conn;
            Result rex = new Result();

            // The condition "1=1" matches every row, so after this call no earlier installation
            // stays visible.
            conn.UpdateLocalRecords("Installations", "1=1",
                [conn.Db.DbParameter("@inst_visible", false)],
            false, cstring);

            // The new row is stamped with Configuration.Now and becomes the only visible
            // installation.
            Installation version_inst = new Installation()
            {
                Visible = true,
                inst_date = Configuration.Now,
                inst_version = version
            };

            version_inst.Save();

            //global version update!!
            Configuration.DatabaseVersion = version;

            // Configuration.DatabaseVersion has just been set to the new version, so later code
            // sees it without reading the database again.
            return rex;
        }

        /// <summary>
        /// Run and log an upgrade task on each single-file database
        /// </summary>
        /// <param name="task">task to run</param>
        /// <param name="files">target database files</param>
        /// <returns>result</returns>
        public static Result UpgradeDBFiles(TLK_ExecTask task, FileDatasources files)
        {
            // Runs one task on every database file of every database kind in files, with a
            // separate transaction per file. The first exception stops all remaining files and is
            // returned as an error instead of thrown.
            Result rex = new Result();
            Configuration.SetLogQueries(true, false);
            Configuration.LogQueriesForScript = true;

            string scriptInfo = "";
            try
            {
                // The init file and the source-code file are opened with dbinitpass. The data file
                // uses the key from Configuration.AuthKeys.
                string dbinitpass = "<db-init-password>";
                string dbpass = Configuration.AuthKeys?.GetPKey();

                // Each database kind replaces the global configuration and Configuration.conn, so
                // after the loop they belong to the last kind processed.
                foreach (var dbkind in files.DatabaseKinds)
                {
                    Configuration.Setup(dbkind);
                    var conn = Configuration.ConnCreate();
                    Configuration.conn = conn;

                    // The connection is treated as a single-file connection, which supplies file
                    // names and compaction.
                    var conn_file = conn as IConnSingleFile;

                    // Each file slot is filled only if it was already set, and it is replaced with
                    // the full path for this kind plus the password to use for it.
                    if (files.DataDbInitFile is not null)
                        files.DataDbInitFile = (conn_file.GetFullDBFilename(
                                conn_file.DB_INITFilename), dbinitpass);
                    if (files.DataDbFile is not null)
                        files.DataDbFile = (conn_file.GetFullDBFilename(
                                conn_file.DBFilename), dbpass);
                    if (files.SourceCode_DbFile is not null)
                        files.SourceCode_DbFile = (files.GetSourceCodePath(
                                conn_file.DBFilename), dbinitpass);

                    // The list is built from the slots filled above, so a slot left null is never
                    // opened.
                    var allfiles = files.GetDatasourceList();
                    foreach (var (fn, pass) in allfiles)
                    {
                        // Points the same connection at each file in turn, so every file gets its
                        // own connection string.
                        conn.OtherDatasource = (fn);
                        conn.Password = pass;
                        string cs = conn.GetCS();

                        Action<String> action = task?.MethodAction;

                        //Execute
                        scriptInfo = $"'{action.Method.Name}' on {conn.OtherDatasource}...";
                        Log.WriteAsSqlComment("Execution starting: " + scriptInfo);

                        // The transaction is committed only after the action returns. An exception
                        // disposes the context without a commit.
                        using (ConnContext Ctx = new ConnContext(0, cs))
                        {
                            Ctx.BeginTransaction();
                            // The task records which file it is running on before its Started
                            // status is written.
                            task.ConnectionString = cs;
                            // The Result returned by this update also collects the script's
                            // exception, so it decides between Finished and Failed below.
                            var err = TLK_ExecTaskLogger.LogTaskUpdate(task, LogTaskStatus.Started, null, scriptInfo);
                            try
                            {
                                action(cs);
                                Ctx.Commit();
                                Log.WriteAsSqlComment("Execution completed successfully: " + scriptInfo);
                            }
                            catch (Exception ex)
                            {
                                // Rethrown after recording, so the finally block logs Failed and
                                // the outer catch stops processing every remaining file.
                                err.AddException(ex, MessageVisibility.User);
                                throw;
                            }
                            finally
                            {
                                // An error while writing the end status throws before the result
                                // is logged.
                                var err2 = TLK_ExecTaskLogger.LogTaskUpdate(task, err.Finished 
                                    ? LogTaskStatus.Finished 
                                    : LogTaskStatus.Failed, 
                                    err);
                                if (err2.HasErrors)
                                    throw new Exception("Error logging upgrade script end: " + err2.GetFirstError
                                        ?.Message);
                                Log.WriteResult(err2, "UpgradeDBFiles");
                            }
                        }
                        // Compaction runs only after a file's script completed, because an
                        // exception skips this line.
                        conn_file.CompactDB(cs, true);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure ends up here. rex is the only place the caller sees it, and
                // UpgradeScriptSingleFileDb checks rex.Finished.
                Log.Exc(ex);
                rex.AddException("UpgradeDBFiles error", ex);
                Log.WriteAsSqlComment("Execution failed : " + scriptInfo);

            }
            return rex;
        }

        /// <summary>
        /// Lists versions from startVersion up to but excluding endVersion. Both must be in the
        /// form a.b.c with integer parts, otherwise parsing or indexing throws. Start equal to or
        /// after end gives an empty array.
        /// </summary>
        public static string[] GenerateVersions(string startVersion, string endVersion)
        {
            List<string> versions = new List<string>();

            // Split the start and end version numbers into parts
            int[] startParts = Array.ConvertAll(startVersion.Split('.'), int.Parse);
            int[] endParts = Array.ConvertAll(endVersion.Split('.'), int.Parse);

            // Only the first three parts are used; any further parts are ignored.
            int a = startParts[0];
            int b = startParts[1];
            int c = startParts[2];

            int endA = endParts[0];
            int endB = endParts[1];
            int endC = endParts[2];

            // Generate versions
            while (a < endA || (a == endA && b < endB) || (a == endA && b == endB && c < endC))
            {
                // Example: from "1.2.98" to "1.3.1" gives 1.2.98, 1.2.99, then c becomes 100 and
                // rolls over to 1.3.0, and the loop stops at 1.3.1.
                versions.Add($"{a}.{b}.{c}");
                c++;
                // Each part wraps after 99. A c above 99 resets to 0 and increments b, and a b
                // above 99 resets to 0 and increments a.
                if (c > 99)
                {
                    c = 0;
                    b++;
                    if (b > 99)
                    {
                        b = 0;
                        a++;
                    }
                }
            }

            return versions.ToArray();
        }

        /// <summary>
        /// Supplies the password that GetConnServer puts on a newly created server connection
        /// through GetSecretKey.
        /// </summary>
        public static AppCredentials RemoteAdminCredentials = new AppCredentials("tornevo-admin", ("TORNEVO_ADMIN", "TORNEVO_DB"));

        /// <summary>
        /// When true, the single-file path with explicit kinds returns right after building its
        /// script list. The one-parameter version lookup also skips its missing-script prompt in
        /// this mode.
        /// </summary>
        public static bool TestVersionNunmbersOnly = false;

    }
}
