/*
 * Downloads a zipped data-migration package, reads the migration record from its JSON file, and
 * then does one of two things: it reports record counts from the exported SqlCe database, or it
 * imports the package's SQL script files into a MySQL-server target. SqlCeToMySqlRemotePrepare
 * reconciles ids and builds the import record, and SqlCeToMySqlRemote runs the import and saves or
 * uploads the outcome. The first ImportFromSQLFiles overload sets up the target connection; the
 * second confirms with the user, opens one transaction, optionally deletes data, runs
 * ExecuteScriptsAsync and UpdateFKValues, then commits or rolls back. Every step shares the static
 * Configuration connections and one TLK_DataMigration record, which collects log lines, errors and
 * the finished-file count.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.Aws;
using tornevo.Core.Output;
using tornevo.Core.Sql;
using tornevo.Core.DataTypes.Entities;
using tornevo.Core.DataTypes.Infrastructure.Cli;
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.Registration;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Newtonsoft.Json;
using Spectre.Console;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using AngleSharp.Text;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using System.Runtime.CompilerServices;
using alneria.Connectivity.MySql;
using static tornevo.Core.API.Utils.EnumUtils;
using Table = tornevo.Core.ORM.Model.Table;
using tornevo.Core.DataTypes.Infrastructure.Database.DataMigration;
using Report = tornevo.Core.API.Utils.AnsiConsoleExt.Report;



namespace alneria.Connectivity.Maintenance;

/// <summary>
/// Holds only static members. State passes between calls through Configuration and through the
/// TLK_DataMigration record given to each method.
/// </summary>
public class ConnSqlServer_Migration
{
    /// <summary>
    /// Reads Configuration.ConsoleOut on every access, so a console output replaced later is picked
    /// up by all logging.
    /// </summary>
    static AnsiConsoleOut consoleOut => Configuration.ConsoleOut;
        
    /// <summary>
    /// Downloads the package and takes the password given here, or the record's stored source
    /// password when none is given. It locates the exported SqlCe file and writes a table-count
    /// report for it. Download and export errors are returned in the result. Exceptions are only
    /// passed to Log.Exc, so the returned result then carries no error.
    /// </summary>
    public static async Task<Result> GetDataMigrationReport(string packageRemoteURI, string entityId, string reportFilename, string source_sdf_password = null)
    {
        Result res = new Result();
        try
        {
            var res_dbmi = await DownloadDataMigrationRecord(packageRemoteURI);
            if (res.Check(res_dbmi).HasErrors)
                return res;
            TLK_DataMigration dbmi = res_dbmi.Object;
            // Called before the record's SourceDatasourcePassword is read as the fallback
            // password.
            dbmi.SetSourceDatasourcePassword(false);
            if (source_sdf_password == null)
                source_sdf_password = dbmi.SourceDatasourcePassword;
                
            var res_exportdb = dbmi.GetExportedFile(DbMigrationFiles.ExportDb);
            if (res.Check(res_exportdb).HasErrors)
                return res;
            
            string dbfile = res_exportdb.Object;
            // With no exported file path, no report is written and the result is returned with
            // whatever the earlier checks left in it.
            if(dbfile != null)
            {
                // Switches the global configuration to SqlCe, so later users of Configuration.conn
                // in the process see the SqlCe connection.
                Configuration.Setup(DatabaseKindEnum.SqlCe);
                Configuration.conn.Password = source_sdf_password;
                ConnBase conn = Configuration.conn;
                // The password is assigned on the connection before the connection string for the
                // exported file is built from it.
                string cs = conn.GetCS(false, dbfile);

                // report all tables
                WriteDataMigrationReport(conn, dbmi, cs, entityId, reportFilename);
            }
        }
        catch (Exception ex)
        {
            tornevo.Core.Log.Exc(ex);
        }
        return res;
    }

    /// <summary>
    /// For each table it sets the user-records filter, counts records against cs, and adds a
    /// DataTableStats entry to a DataMigrationResult. It then renders the collected stats as a
    /// dictionary report. The Table objects passed in are changed by these calls. An exception
    /// leaves Object unset and adds an internal error.
    /// </summary>
    public static Result<DictionaryReport<string, DataTableStats>> DataMigrationRecordsReport(
        Table[] usertables, string entityId, string cs, bool orderByTotalRecods = false)
    {
        Result<DictionaryReport<string, DataTableStats>> res =
            new Result<DictionaryReport<string, DataTableStats>>();

        try
        {
            DataMigrationResult dmt = new DataMigrationResult(entityId);
            foreach (var table in usertables)
            {
                // The where clause is set before the counting call on the same table, and both
                // calls change the Table instance in place.
                table.SetUserRecordsWhereClause();
                table.SetAllCountedNoRecords(cs);
                dmt.AddTable(new DataTableStats(table));
            }

            var tableStats = dmt.TableStats;

            var tableStatsSorted = 
                (orderByTotalRecods
                    ? tableStats.OrderByDescending(x => x.Value.AllRecords)
                    : tableStats.OrderBy(x => x.Key)).ToDictionary(x => x.Key, x => x.Value);


            var totals = new DataTableStats(DataTableStats.TotalsName, 
                tableStatsSorted.Sum(x => x.Value.AllRecords),
                tableStatsSorted.Sum(x => x.Value.VisibleRecords));

            // Builds the report from dmt.TableStats with the table name as the key column and the
            // VisibleRecords and AllRecords properties as columns.
            var reportCheckResults = Report.ForDictionary(tableStats)
                .WithTitle("Database Tables")
                .WithKeyColumnName("Table")
                .WithProperties("VisibleRecords", "AllRecords");
            res.Object = reportCheckResults;
            
            
            
        }
        catch (Exception e)
        {
            // Internal visibility keeps the exception details out of user-facing messages, and the
            // caller sees only HasErrors.
            res.AddException("Error creating data migration report", e, MessageVisibility.Internal);
        }

        return res;
    }
    
    /// <summary>
    /// Lists the user tables of the source database, counts their records and writes a plain-text
    /// report, with a header, to reportFilename. Errors from counting are copied into dbmi and
    /// logged instead of being written to the report.
    /// </summary>
    public static void WriteDataMigrationReport(ConnBase conn, TLK_DataMigration dbmi, string cs, string entityId, string reportFilename)
    {
        // When cs is null the connection's own connection string is used for listing the tables.
        string target_cs_mssql = cs ?? conn.GetCS();


        // All user tables in source database
        var (_, usertables, sortedNames) =
            conn.GetUserTables(target_cs_mssql, null, dbmi: dbmi);

        var res_report = DataMigrationRecordsReport(usertables, entityId, cs);
        // Check merges the report result's messages into dbmi, so the errors logged next are
        // dbmi's accumulated errors, not only the report's.
        if (dbmi.Check(res_report).HasErrors)
        {
            LogError(dbmi, dbmi.Errors.ToTextLines());
        }
        else
        {
            var data = res_report.Object;
            // The report has three text lines (entity id, staging user id, creation time), then
            // the table dictionary between two horizontal rules, rendered as plain text.
            string data_text = Report.CreateCompositeReport()
                .AddText($"Export data for {entityId}")
                .AddText($"userid: {dbmi.StageUserId}")
                .AddText(dbmi.CreatedAt.ToString())

                .AddRule()
                .AddDictionary(data)
                .AddRule()
                .WithOutputMode(ReportOutput.Text)
                .Render();

            // Passes reportFilename to the core log writer as the destination for the rendered
            // report.
            tornevo.Core.Log.WriteLine(data_text, false, reportFilename);
        }

    }        

    /// <summary>
    /// Downloads the record, asks the user to confirm any mismatch of user id or entity id, builds
    /// the SQL-server import record and applies the optional resume point and entity exclusion. It
    /// then runs the import from the package's extracted folder. Declining either mismatch question
    /// returns a cancelled result with an error before anything is imported.
    /// </summary>
    public static async Task<Result> SqlCeToMySqlRemotePrepare(
    (string EntityId, string Uri) remote_zip,
    int? userid, string source_sdf_filename, string source_sdf_password,
    string dbserver_name, string target_password, 
    (string Table, int Id) lastrecord,
    ExcludeEntityEnum excludeEntity,
    bool stoponerror)
    {
        Result r_import = new Result();
        var r_dbmi = await DownloadDataMigrationRecord(remote_zip.Uri);
        if (r_import.Check(r_dbmi).HasErrors)
        {
            return r_import;
        }

        var dbmi_local = r_dbmi.Object;
        if (dbmi_local == null)
        {
            r_import.AddError("Cannot download package.");
            return r_import;
        }
        
        // A null userid means the record's own FinalUserId, which makes the mismatch check below
        // false. For example, record 42 with userid null gives 42 and no prompt; userid 7 gives a
        // prompt.
        int userid_final = userid ?? dbmi_local.FinalUserId;

        if (dbmi_local.FinalUserId != userid_final)
        {
            string message = $"Final user id {dbmi_local.FinalUserId} " +
                             $"does not match with provided user id {userid_final}.";
            // On Yes both FinalUserId and ImportInfo.Final_UserId are overwritten. Later steps
            // (validation, the user lookup, the user_id rewrite and the custom-field procedure)
            // read ImportInfo.Final_UserId.
            if (Configuration.Out.ShowQuestion(message + $"Keep {userid_final} values?") ==
                OutResult.Yes)
            {
                dbmi_local.FinalUserId = userid_final;
                dbmi_local.ImportInfo.Final_UserId = userid_final;
            }
            else
            {
                string finalmessage = message + " Migration cannot continue.";
                // The message is passed by reference, so the error added next holds whatever text
                // SetUserCancelled leaves in it.
                r_import.SetUserCancelled(ref finalmessage);
                r_import.AddError(finalmessage);
                return r_import;
            }
        }

        // Same confirmation pattern for the entity id, but only EntityId is overwritten on Yes.
        if (dbmi_local.EntityId != remote_zip.EntityId)
        {
            string message = $"Entity id {dbmi_local.EntityId} " +
                             $"does not match with provided entity id {remote_zip.EntityId}.";
            if (Configuration.Out.ShowQuestion(message + $"Keep {remote_zip.EntityId} values?") ==
                OutResult.Yes)
            {
                dbmi_local.EntityId = remote_zip.EntityId;
            }
            else
            {
                string finalmessage = message + " Migration cannot continue";
                r_import.SetUserCancelled(ref finalmessage);
                r_import.AddError(finalmessage);
                return r_import;
            }
        }

        // From here on settings go to the new import record, and dbmi_local is used only for its
        // ExtractedFolder.
        TLK_DataMigration dbmi_import = DataMigrationUtils.StartForSqlServer(MigrationStepType.ImportToSqlServer, dbmi_local);

            
        // A resume point is applied only with a table name and a positive id, so ("Invoices", 0)
        // is ignored. ExecuteScriptsAsync reads these Details fields to find the record to resume
        // after.
        if (lastrecord.Table != null && lastrecord.Id > 0)
        {
            dbmi_import.Details.LastInsertedRecordTable = lastrecord.Table;
            dbmi_import.Details.LastInsertedRecordSourceId = lastrecord.Id;
            LogWarning(dbmi_import, $"The last record has been set: " +
                                    $"{lastrecord.Table} with id {lastrecord.Id}");
        }

        // The enum default means "exclude nothing". ExecuteScriptsAsync compares ExcludeEntity
        // with 0 to decide whether to look up excluded tables.
        if (excludeEntity != default)
        {
            dbmi_import.ExcludeEntity = excludeEntity;
        }

        // The scripts are looked up in the folder where the package was extracted, which
        // DownloadDataMigrationRecord stored on the downloaded record.
        r_import.Check(await SqlCeToMySqlRemote(
            dbmi_import,
            dbmi_local.ExtractedFolder,
            dbserver_name, target_password,
            stoponerror));

        if (!r_import.Finished)
            return r_import;
        return r_import;
    }

    /// <summary>
    /// Runs the import, marks the record finished, and then uploads its results or saves the record
    /// through the target connection. Import exceptions, including those rethrown by
    /// ExecuteScriptsAsync when stoponerror is set, are caught here and stored on dbmi_import, so
    /// the result-saving steps still run.
    /// </summary>
    public static async Task<Result> SqlCeToMySqlRemote(
        TLK_DataMigration dbmi_import,
        string exportedPath,
        string dbserver_name, string target_password, bool stoponerror)
    {
        Result r = new Result();
        string exportSQLFilename = Path.GetFileName(dbmi_import.Details?.SQLScriptsFile);
        string filename_prefix = FileSystem.GetFileNameWithoutExtension(exportSQLFilename);
        string filename_ext = Path.GetExtension(exportSQLFilename);
        // Builds a wildcard from the record's script file name, so "export.sql" becomes
        // "export*.sql" and matches "export_01.sql", "export_02.sql" and so on.
        string source_filename_fmt = filename_prefix + "*" + filename_ext;
        try
        {
            await ImportFromSQLFiles(
                dbmi_import, exportedPath, source_filename_fmt,
                dbserver_name, target_password, stoponerror);


        }
        catch (Exception ex)
        {
            // The exception goes onto the record rather than the returned result; it reaches r
            // through the Check(dbmi_import) call below.
            dbmi_import.AddException("Error during migration (SqlCeToMySqlRemote)", ex);
        }


        //set as finished
        dbmi_import.SetResult();


        // A non-null item from the upload is added to the result as is. Only a null return leads
        // to saving the record directly in the target database.
        ResultItem res_remote_upload = await dbmi_import.UploadResults();
        if (res_remote_upload != null)
        {
            r.AddItem(res_remote_upload);
        }
        else
        {
            // Sets a static flag on ConnBase before saving through dbmi_import.ConnTarget, which
            // ImportFromSQLFiles assigned to the target connection. The flag is not reset here.
            ConnBase.RemoteDB = true;
            r.Check(dbmi_import.SaveRecord(dbmi_import.ConnTarget, true));
        }

        // Merges every message collected on the migration record into the returned result, so
        // import errors make the result unfinished and skip the success log.
        r.Check(dbmi_import);
        if (!r.Finished)
            return r;
        LogOK(dbmi_import, "Data migration attempt saved successfully.");
        return r;
    }



    /// <summary>
    /// Execute all sql scripts in the specified folder and import data in the target database
    /// </summary>
    /// <param name="dbmi">
    /// Already imported data migration record with import information
    /// </param>
    /// <param name="source_path">
    /// Path to the folder containing the sql scripts
    /// </param>
    /// <param name="source_filename_fmt">
    /// File name format to filter the sql scripts
    /// </param>
    /// <param name="dbserver_name">
    /// Name of the database server where the target database is located
    /// defined in appsettings.ini (Not to asssume that is the database name)
    /// </param>
    /// <param name="target_password">
    /// Password both for server and database
    /// </param>
    /// <param name="stoponerror">
    /// Stop execution on error
    /// </param>
    /// <returns></returns>
    public static async Task ImportFromSQLFiles(
        TLK_DataMigration dbmi,
        string source_path, string source_filename_fmt,
        string dbserver_name, string target_password,
        bool stoponerror = true) 
    {
        // A failure to build the connection is copied into dbmi and the method returns without
        // throwing, so the caller still marks and saves the record.
        var res_conn = GetTargetConnectrion(dbserver_name, target_password);
        if (dbmi.Check(res_conn).HasErrors)
        {
            return;
        }

        // Replaces the global connection, then reads Configuration.conn_server. UserConfirmation
        // and UpdateFKValues later read the same global server connection.
        Configuration.conn = res_conn.Object;
        ConnSqlServer conn_server = Configuration.conn_server;

        dbmi.ConnTarget = conn_server;
        
        // Connection string of the target, built after the credentials' password was set in
        // GetTargetConnectrion.
        string target_cs_mysql = conn_server.GetCS();

        // Resets ORM database metadata before any table lists are read from the new target.
        ORMObject.ResetDBMetadata();

        Configuration.SetLogQueries();
        Configuration.LogQueriesForScript = false;

        // Delegates to the server connection's import with the target connection string and the
        // file pattern, passing true for the final argument.
        await conn_server.ImportFromSQLFiles(
            dbmi,
            target_cs_mysql,
            source_path,
            source_filename_fmt,
            stoponerror,
            true);
    }

    /// <summary>
    /// ExecuteScriptsAsync switches query logging to this value before each executed part, so with
    /// false the INSERT statements of the scripts are not logged.
    /// </summary>
    static readonly bool LogInsertIntoStatements = false;

    /// <summary>
    /// Creates a MySQL-server connection from the configured server name and puts the given
    /// password on its Credentials. Any exception becomes an internal error and Object stays null.
    /// </summary>
    public static Result<ConnBase> GetTargetConnectrion(string dbserver_name, string target_password)
    {
        Result<ConnBase> res = new Result<ConnBase>();
        try
        {
            // dbserver_name is the configured server entry name, used both for the connection and
            // to create its credentials.
            ConnMySqlServer conn = new ConnMySqlServer(dbserver_name);
            SqlCredentials credentials = conn.CreateCredentials(dbserver_name);
            conn.Credentials.Password = target_password;
            
            res.Object = conn;
        }
        catch (Exception e)
        {
            res.AddException("Error creating connection to target database", e, MessageVisibility.Internal);
        }
        return res;
    }

    /// <summary>
    /// Maps each exclusion option to the target tables whose INSERT statements are skipped: one
    /// table for DCLRecords and twelve for Invoices. Names are compared with ContainsNoCase in
    /// ShouldSkipTable.
    /// </summary>
    static readonly Dictionary<ExcludeEntityEnum, string[]> ExcludeTablesDict = new()
    {
        { ExcludeEntityEnum.DCLRecords, new[] { "DCLRecords" } },
        { 
            ExcludeEntityEnum.Invoices, new[]
            {
                "Invoices", "InvoiceItems", "InvoicePayments", 
                "InvoiceSigning", "RelativeInvoices", 
                "T_CustomersDebit", "T_CustomersDTax", 
                "T_CustomersNet", "T_ItemsInventory", 
                "T_TaxCredit", "Appointments", 
                "GroupedInvoices"
            }
        }
    };



    /// <summary>
    /// Tables skipped in every import, whatever exclusion option is chosen.
    /// </summary>
    static readonly string[] skipTables = { "backups", "alneria_exectasks" };


    /// <summary>
    /// Execute all sql scripts in the specified folder and import data in the target database
    /// </summary>
    ///<param name="dbmi">
    /// Already imported data migration record with import information
    /// </param>
    /// <param name="cs_target">
    ///  Out -> CS to target database
    /// </param>
    /// <param name="source_path">
    /// Path to the folder containing the sql scripts
    /// </param>
    /// <param name="source_filename_fmt">
    /// File name format to filter the sql scripts
    /// </param>
    /// <param name="stoponerror">
    /// Stop execution of scripts if one of them fails
    /// </param>
    public static async Task ImportFromSQLFiles(
        TLK_DataMigration dbmi,
        string cs_target, 
        string source_path, 
        string source_filename_fmt,
        bool stoponerror,
        bool splitparts = false)
    {
        // The reporter is created only when it is first needed, so the skip-import path also gets
        // one before the foreign key update.
        IImportProgressReporter reporter = null;
        Configuration.SetLogQueries(true);
        // Get log import information
        ImportDbFromScriptInfo info_script = dbmi.ImportInfo;
        // Taken once, before confirmation. With a resume point, validation and data deletion are
        // skipped.
        bool resumeFromRecord = dbmi.LastInsertedRecordIsSet;
            
        // The deletion loop below covers only the staging user id.
        List<int> userIdsToDelete = new List<int>(){info_script.Staging_UserId};

        // Files run in sorted path order, so "export_01.sql" runs before "export_02.sql".
        var files = Directory.GetFiles(source_path, source_filename_fmt)
            .OrderBy(x => x)
            .ToArray();
        int files_total = files.Length;
        LogOK(dbmi, files_total.ToString() + " files found for execution");


        // Confirmation happens before the empty-folder check, so the user is asked even when no
        // files match. Cancelling or a validation failure leaves the record not Finished, and
        // nothing is opened or changed.
        await UserConfirmation(dbmi, cs_target);
        if(!dbmi.Finished)
            return;
            
        // With zero files, only a warning is logged, and the foreign key and user id updates are
        // not run either.
        if (files_total == 0)
        {
            LogWarning(dbmi, "No files found for execution");
            return;
        }

        ValidateDbSchemas(dbmi, cs_target);

        // One connection context and one transaction (restarted in batches by ExecuteScriptsAsync)
        // cover deletion, script execution and the final commit or rollback. The context is
        // disposed on every exit, including a rethrown script error.
        using (ConnContext cc = new ConnContext(0, cs_target))
        {
            ConnMySqlServer conn = cc.conn as ConnMySqlServer;
            dbmi.ConnTarget = conn;

            List<Table> alltables_target = new List<Table>();
            List<Table> usertables_target = new List<Table>();
            // Fills both lists from the default schema. The user-table list feeds
            // EnsureExtraFields.
            GetTablesLists(conn, cs_target, out alltables_target, out usertables_target);

            // disable foreign key checks
            // use case: columns that will be inserted without reference have reference
            conn.ExecuteScript(conn.SetForeignKeysChecks(false), cs_target);

            // if user_id + version_id fields do not exist target db, create them
            // Need to re-read table lists
            // 
            cc.BeginTransaction();
            // Foreign key checks are switched off both before and after the transaction begins, so
            // inserts whose referenced rows are not present yet are accepted.
            conn.ExecuteScript(conn.SetForeignKeysChecks(false), cs_target);
            
            if (info_script.AddExtraFields)
            {
                // Returns true when any user_id, version_id or source id column was added, and
                // then the lists are read again.
                bool schemaAdded = EnsureExtraFields(
                    dbmi, conn, cs_target, 
                    usertables_target);
                if (schemaAdded)
                    GetTablesLists(conn, cs_target, out alltables_target, out usertables_target);
            }

            bool skipImport = false;
            // Deletion runs only without a resume point and only when the import info asks for it.
            if (!resumeFromRecord && info_script.ClearExistingDataFromUserId)
            {
                // Delete possible existing data using user_id
                foreach (int useridToDelete in userIdsToDelete)
                {
                    // A prompt is skipped only when an automatic answer is configured and the id
                    // is the staging id. For example, with AutoResult set and staging id 900, id
                    // 900 is deleted without asking; with AutoResult unset, every id is asked
                    // about.
                    bool needsConfirmation = !ConsoleOut.AutoResult.HasValue ||
                                             useridToDelete != info_script.Staging_UserId;
                    // Declining deletion marks the record cancelled. The user may still choose to
                    // skip the import and run only the foreign key updates; otherwise the method
                    // returns without completing the transaction.
                    if (needsConfirmation &&
                        Configuration.Out.ShowQuestion($"Delete data exist having user_id: {useridToDelete}?") !=
                        OutResult.Yes)
                    {
                        LogError(dbmi, $"Data deletion for userid  `{useridToDelete}` " +
                                       $"was scheduled but user didnt confirm. ", true);
                        // Both this question and the confirmation must be accepted. Break leaves
                        // the deletion loop, so any later ids in the list are not deleted.
                        if (Configuration.ConsoleOut.ShowQuestion(
                                "Do you want to skip data import and continue with the FK updates?") ==
                            OutResult.Yes)
                        {
                            var res = await Configuration.ConsoleOut.ShowConfirmation("update fk values");
                            if (res == true)
                            {
                                skipImport = true;
                                break;
                            }
                        }

                        return;
                    }

                    // A failed deletion stops the method before any script runs, and the error is
                    // kept on dbmi.
                    Result res_delete = DeleteExistingData(dbmi, conn, cs_target, useridToDelete);
                    if (dbmi.Check(res_delete).HasErrors)
                    {
                        LogError(dbmi, "Error deleting existing data for userid: " + useridToDelete, false);
                        return;
                    }
                }
            }

            // With skipImport set, no script is executed, but the foreign key and user id rewrite
            // below still runs on the data already in the target.
            if (!skipImport)
            {
                if (reporter == null)
                    reporter = GetReporter();

                await RunWithProgressAsync(cc, dbmi, files, info_script, splitparts, stoponerror, reporter);
            }

            if (reporter == null)
                reporter = GetReporter();
            // Foreign key and user id updates run only when the record holds no errors at this
            // point.
            if (!dbmi.HasErrors)
            {
                await UpdateFKValuesWithProgressAsync(dbmi, reporter);
            }


            // Any cancellation or error recorded during import or update ends here with
            // Complete(false, ...), which is logged as a rollback.
            if (!dbmi.Finished)
            {
                LogError(dbmi, "Process ends with errors. Transaction rollback", false);
                cc.Complete(false, true, cs_target);
                return;
            }

            // Complete with true commits. The messages logged after it report foreign key checks
            // enabled and the commit.
            cc.Complete(true, true, cs_target);
            LogOK(dbmi, "Foreign keys checks enabled.");
            LogOK(dbmi, "Transaction committed.");
            
            
            
        }

        // Summary counts: skipped files are total minus finished. For example, 10 files with 8
        // finished reports 2 skipped.
        if (!dbmi.HasErrors)
            LogOK(dbmi, "Process ends without errors.");
        LogOK(dbmi, "Total files found: " + files_total.ToString());
        LogOK(dbmi, "Total files executed: " + dbmi.FilesFinished.ToString());
        LogOK(dbmi,
            $"Total files skipped due error: {files_total - dbmi.FilesFinished} (errors: {dbmi.Errors.Count()}");
       
    }

    /// <summary>
    /// Non-interactive consoles get the plain console reporter. The interactive Spectre reporter
    /// makes the progress wrappers run the work inside ExecuteWithProgressAsync.
    /// </summary>
    private static IImportProgressReporter GetReporter()
    {
        return
            !Configuration.ConsoleOut.IsInteractive
                ? new ConsoleProgressReporter()
                : new SpectreProgressReporter();
    }

    static void ValidateDbSchemas(TLK_DataMigration dbmi, string csTarget)
    {
    }

    /// <summary>
    /// Reads the global server connection, which must already be set, then asks the user to approve
    /// the import. Without a resume point it first validates that Final_UserId is not already
    /// present. Any outcome other than confirmation sets UserCancelled or an error on dbmi, which
    /// ImportFromSQLFiles checks through Finished.
    /// </summary>
    static async Task UserConfirmation(TLK_DataMigration dbmi, string cs_target)
    {
        try
        {
            ConnSqlServer conn = Configuration.conn_server;

            // Get log import information
            ImportDbFromScriptInfo info_script = dbmi.ImportInfo;
            int userid = info_script.Final_UserId;
            List<int> userIdsToDelete = new List<int>(){info_script.Staging_UserId};

            // With a resume point, the existing-user validation is skipped, since the target is
            // expected to hold the data of the earlier run.
            bool resumeFromRecord = dbmi.LastInsertedRecordIsSet;
            if (!resumeFromRecord)
            {
                // validate 
                Result res_val = ValidateImport(info_script, cs_target);
                // Each validation error is checked in turn: only a UserIdExists error answered
                // with Yes lets the loop go on. Any other error, or No, cancels the import and
                // returns.
                if (dbmi.Check(res_val).HasErrors)
                {
                    // handle case where user_id is set and already exists in target database
                    // ask for confirmation to delete existing data
                    foreach (var ri in res_val.Errors)
                    {
                        if (ri is ResultItem<ValidateImportResult> ri_obj &&
                            ri_obj.GetObject<ValidateImportResult>() == ValidateImportResult.UserIdExists &&
                            Configuration.Out.ShowQuestion(
                                "Data already exists for user_id: " + info_script.Final_UserId +
                                ". Do you want to delete existing data?") == OutResult.Yes)
                        {
                            LogWarning(dbmi, "User confirmed to delete existing data!!");
                            userIdsToDelete.Add(info_script.Final_UserId);
                        }
                        else
                        {
                            LogError(dbmi, "Data already exists for user_id: " + info_script.Final_UserId + ". ",
                                true);
                            return;
                        }
                    }
                }
            }
                
            // ask for confirmation
            Spectre.Console.Table grid = dbmi.CreateTableRow(false, x => x.EntityId,
                    x => x.FinalUserId, x => x.CreatedAt, x => x.LastInsertedRecordIsSet)
                .Insert("target db", conn.GetDatabase(), 0)
                .Insert("env", conn.DbServer.Name, 0)
                .PropertyGrid();

            string textPrompt = grid.ExportText(null);

            string resumeFromRecordText = resumeFromRecord 
                ? $"Last inserted record is set. Resume from `{dbmi.Details.LastInsertedRecordTable}` " +
                  $"with id {dbmi.Details.LastInsertedRecordSourceId}?" 
                : "";
            // The prompt shows the grid text, then the resume or start question, then a blank
            // line. Any answer other than OK cancels the import; OK is the default.
            if (Configuration.ConsoleOut.ShowQuestion(
                new[]
                {
                    textPrompt,
                    resumeFromRecord ? resumeFromRecordText : "Start data import?",
                    ""
                }.ToTextLines(), OutChoices.OKCancel, defaultValue: OutResult.OK) != OutResult.OK) 
            {
                dbmi.UserCancelled = true;
                LogWarning(dbmi, $"User cancelled. Data import to `{conn.GetDBCaption()}` " +
                                 $"using user_id: {info_script.Final_UserId} was cancelled.");
                return;
            }

            #region Check if user exists already
            // Looks up Final_UserId in ALNERIA_Users on the target. A match only logs a warning
            // with five user fields and does not stop the import.
            Dict existingUser = conn.SelectLocalRecord("ALNERIA_Users", "user_id = " + userid, cstring: cs_target);
            if (existingUser != null && existingUser.Count > 0)
            {
                string[] keys = ["user_code", "user_id", "user_enabled", "user_firstname", "user_lastname"];
                string message = new string[]
                {
                    "User already exists in target database!!",
                    keys.Select(x => $"{x}: {existingUser[x]}").ToTextLines()
                }.ToTextLines();
                    
                LogWarning(dbmi, message);
            }
            else
            {
                LogInfo(dbmi, "User does not exist in target database");
            }
            #endregion
                
            // ask for confirmation
            if (! await consoleOut.ShowConfirmation("Continue"))
            {
                dbmi.UserCancelled = true;
                LogWarning(dbmi, $"User cancelled. Data import to `{conn.GetDBCaption()}` " +
                                 $"using user_id: {info_script.Final_UserId} was cancelled.");
                return;
            }


        }

        catch (Exception ex)
        {
            // Exceptions are stored on dbmi rather than thrown, so the caller's Finished check
            // ends the import.
            dbmi.AddException("Error during user confirmation", ex);

            LogError(dbmi, tornevo.Core.Log.Exc2String(ex), false);
        }
    }



    /// <summary>
    /// With the Spectre reporter, UpdateFKValues runs inside its progress display and gets the
    /// inner progress object. Any other reporter is passed straight through.
    /// </summary>
    public static async Task UpdateFKValuesWithProgressAsync(TLK_DataMigration dbmi, IImportProgressReporter reporterKind)
    {
        if (reporterKind is SpectreProgressReporter spectre)
        {

            await spectre.ExecuteWithProgressAsync(
                async progress => { await UpdateFKValues(dbmi,progress); });
        }
        else
        {
            await UpdateFKValues(dbmi,reporterKind);

        }
    }


    /// <summary>
    /// Same wrapping as UpdateFKValuesWithProgressAsync, applied to script execution.
    /// </summary>
    public static async Task RunWithProgressAsync(
        ConnContext cc,
        TLK_DataMigration dbmi,
        string[] files,
        ImportDbFromScriptInfo info_script,
        bool splitparts,
        bool stoponerror,
        IImportProgressReporter reporterKind)
    {
        if (reporterKind is SpectreProgressReporter spectre)
        {

            await spectre.ExecuteWithProgressAsync(
                async progress =>
                {
                    await ExecuteScriptsAsync(cc, dbmi, files, info_script, splitparts, stoponerror, progress);
                });
        }
        else
        {
                
            await ExecuteScriptsAsync(cc, dbmi, files, info_script, splitparts, stoponerror, reporterKind);

        }
    }

    /// <summary>
    /// The fixed skip list is checked first, then the optional exclusion list; a null exclusion
    /// list means only the fixed list applies.
    /// </summary>
    private static bool ShouldSkipTable(string currentTable, string[] excludedTables = null) 
    {
        if (skipTables.ContainsNoCase(currentTable))
            return true;
        if (excludedTables != null ? excludedTables.ContainsNoCase(currentTable) : false)
            return true;
        return false;
    }
        
    /// <summary>
    /// Runs every part of every file on the context's connection. It detects table changes from
    /// INSERT statements to apply the resume point and table exclusions, and commits in batches. A
    /// part error with stoponerror set rolls back and rethrows; without it, the error is logged and
    /// execution goes on. A parse failure while detecting a table change returns early, with the
    /// error kept on dbmi.
    /// </summary>
    private static async Task ExecuteScriptsAsync(
        ConnContext cc,
        TLK_DataMigration dbmi,
        IEnumerable<string> files,
        ImportDbFromScriptInfo info_script,
        bool splitparts,
        bool stoponerror,
        IImportProgressReporter progressReporter = null )
    {
        // Estado de lotes
        string table;
        // Batch size for intermediate commits, counted in part indices, not in executed inserts.
        int? totalInTransaction = 5000;
        int current = 0;
        string counter_txt = "";
        int files_total = files.Count();
        // The record's line separator is normalized before use as the split string for the script
        // text.
        string scriptlinesep = info_script.LineSeparator.NormalizeLineEndings();

        string cs_target = cc.ConnectionString;

        bool resumeFromRecord = dbmi.LastInsertedRecordIsSet;
        // Resume target as table name and source id, or (null, 0) when no resume point is set.
        var resumeFromRecordInfo = resumeFromRecord
            ? (Table : dbmi.Details?.LastInsertedRecordTable, Id: dbmi.Details?.LastInsertedRecordSourceId)
            : (null, 0);

        // Only a non-zero ExcludeEntity is turned into a one-element array.
        var excludeEntityArray = dbmi.ExcludeEntity != 0
            ? new[] { dbmi.ExcludeEntity }
            : null;
        // For example, Invoices gives its twelve table names. A value missing from the dictionary
        // gives an empty array, so only the fixed skip list applies.
        string[] excludeEntities = excludeEntityArray?.Any() == true
            ? excludeEntityArray
                .Where(x => ExcludeTablesDict.ContainsKey(x))
                .SelectMany(x => ExcludeTablesDict[x])
                .Distinct()
                .ToArray()
            : null;
        ConnMySqlServer conn = cc.conn as ConnMySqlServer;
        foreach (string filenamepath in files)
        {
            // Each file is read whole. Without splitparts, the entire file is executed as one
            // part.
            string text = File.ReadAllText(filenamepath);
            // RemoveEmptyEntries drops empty pieces, such as the one left by a trailing separator.
            string[] parts = splitparts ? text.Split(scriptlinesep, StringSplitOptions.RemoveEmptyEntries) : new[]{text};
            int part_idx = 0;
            string part = "";
            try
            {
                current++;
                counter_txt = current.ToString() + " / " + files_total.ToString();
                LogOK(dbmi, "Starting script execution " + counter_txt + ": " + filenamepath);

                

                int total_parts = parts.Length;
                LogInfo(dbmi, $"Found {total_parts} parts to execute");

                progressReporter?.StartList(filenamepath, total_parts);
                string progressDescr = "Starting...";


                string currentTableText = "";
                bool currentTableShouldSkipped = false;
                bool hasInserted = false;
                for (int i = 0; i < total_parts; i++)
                {
                    part = parts[i].Trim();


                    // Only the first 100 characters are used to recognize statement types and the
                    // table name.
                    string partBegin = part.Length <= 100 ? part : part.Substring(0, 100);



                    // skip "BEGIN transaction" and "COMMIT" only statements
                    if (partBegin.EqNoCase("begin transaction") ||
                        partBegin.EqNoCase("commit"))
                    {
                        // "begin transaction" is already executed
                        // and we want to keep one transaction
                        progressReporter?.UpdateProgress(i, total_parts, "skipped");
                        continue;
                    }


                    // are we changing tables in script?
                    if (partBegin.StartsWithNoCase("insert into") &&
                        partBegin.Split() is { Length: > 2 } words &&
                        (table = words[2]) != null &&
                        (!currentTableText.EqNoCase(table) || resumeFromRecord))
                    {
                        // The table is the third whitespace-separated word, so "INSERT INTO
                        // [Invoices] (…" gives "[Invoices]" and then "Invoices". While resuming,
                        // every INSERT is examined, not only table changes.
                        currentTableText = table;
                        string currentTable = currentTableText.Trim().Trim('[', ']').Trim();
                        // Each table change requires the statement to parse and to have a column
                        // ending in "_sourceid" with a value. Otherwise the method returns,
                        // leaving the remaining files unrun and the error on dbmi.
                        var res_currentPairs = ParsePart(part, null, new[] { "_sourceid" });
                        if (dbmi.Check(res_currentPairs).HasErrors)
                        {
                            LogError(dbmi, res_currentPairs.Errors.ToTextLines());
                            return;
                        }

                        var currentPairs = res_currentPairs.Object;

                        // While resuming, every table other than the resume table is skipped.
                        // Inside the resume table, rows are skipped until the matching source id
                        // is found.
                        bool skipTableUntilResumeFromRecord =
                            resumeFromRecord && !(resumeFromRecordInfo.Table.EqNoCase(currentTable));
                        if (resumeFromRecord && !skipTableUntilResumeFromRecord)
                        {
                            // we need user id and sourceid with serveral fields
                            var (sourceId, userId) = GetSpecialValues(currentPairs);
                            // For example, resuming at ("Invoices", 120): rows with source ids 118
                            // and 119 are skipped, the row with 120 is skipped as already
                            // imported, and execution restarts with the next part.
                            if (sourceId == resumeFromRecordInfo.Id)
                            {
                                // we found the last record, continue from next
                                // and continue from next table
                                LogOK(dbmi,
                                    $"Last record processed found: " +
                                    $"{currentTable} with id {sourceId}");
                                LogOK(dbmi, "Resume from next record.");
                                resumeFromRecord = false;
                                skipTableUntilResumeFromRecord = false;
                                // After the match, resume mode is off. Later parts of the same
                                // table keep this skip flag, because the table-change branch runs
                                // again only when the table name changes.
                                currentTableShouldSkipped = ShouldSkipTable(currentTable, excludeEntities);
                                continue;
                            }
                            else
                            {
                                skipTableUntilResumeFromRecord = true;
                            }
                        }

                        // The progress text reflects the skip decision for the new table.
                        currentTableShouldSkipped = skipTableUntilResumeFromRecord || ShouldSkipTable(currentTable, excludeEntities);
                        progressDescr = (currentTableShouldSkipped ? "Skipping " : "Importing ") + currentTable;
                    }
                    else if (currentTableText == "" && resumeFromRecord)
                    {
                        // not the native table containing last record id, skipp
                        continue;
                    }

                    // Remembered so the per-file error message can quote the failing part.
                    part_idx = i;

                    // --- Check whether to commit in batches
                    table = null;
                    // Each part is rewritten by the connection's TransformFromSqlScript, using the
                    // import info, before execution.
                    part = conn.TransformFromSqlScript(info_script, part);

                    // In batches, Commit and open new transaction            
                    if (i > 0 && ((i % totalInTransaction) == 0 && hasInserted))
                    {
                        // Triggers at part indices 5000, 10000 and so on, and only if something
                        // was executed since the last commit. The transaction is reopened straight
                        // away so later parts stay transactional.
                        LogOK(dbmi, $"Commiting transaction (after {totalInTransaction}) insertions.");
                        cc.Commit();
                        hasInserted = false;
                        cc.BeginTransaction();
                        LogOK(dbmi, "Transaction restarted.");
                    }

                    // Progress advances for skipped parts too, so the bar reaches the end of the
                    // file either way.
                    progressReporter?.UpdateProgress(i, total_parts, progressDescr);
                    if (currentTableShouldSkipped)
                        continue;


                    // Execute
                    try
                    {
                        // log queries
                        if (Configuration.LogQueries != LogInsertIntoStatements)
                            Configuration.SetLogQueries(LogInsertIntoStatements);

                        // Runs on the context's connection string. Success marks the current batch
                        // as needing a commit.
                        conn.ExecuteScript(part, cs_target);
                        hasInserted = true;

                        // resume to default debug level
                        Configuration.DebugLevel = DebugLevel.DebugQueries;
                    }
                    catch (Exception exc)
                    {
                        // A failing part is reported to the progress display before the
                        // stoponerror decision.
                        progressReporter?.ReportError($"Chunk {i + 1}: {exc.Message}");

                        // Cancel if needed
                        if (stoponerror)
                        {
                            var errormessage = "Error in chunk: " + CommonAPI.NEWLINE +
                                               part + CommonAPI.NEWLINE +
                                               tornevo.Core.Log.Exc2String(exc);
                            LogError(dbmi, errormessage, false);
                            // Rolls back the open transaction before rethrowing. The rethrow
                            // reaches the per-file catch below, which logs again and rethrows out
                            // to SqlCeToMySqlRemote.
                            cc.Complete(false, true, cs_target);
                            LogOK(dbmi, "Transaction rollback");
                            LogOK(dbmi, "ForeignKeysChecks enabled");
                            throw;
                        }

                        // skip -> continue and inform to dbmi
                        LogWarning(dbmi, "Process continues because of stoponerror = false");
                    }

                    // Yields asynchronously after every part, including failed ones whose error
                    // was tolerated.
                    await Task.Delay(1);

                }
                progressReporter?.CompleteList();
                LogOK(dbmi, "Successful execution " + counter_txt + ": " + filenamepath);
                // Counts files that reached their end, including those where part errors were
                // tolerated with stoponerror false.
                dbmi.FilesFinished++;
            }

            // exceptions per file
            catch (Exception exc)
            {
                // For split files, the message also carries the text of the last part that reached
                // execution.
                string errormessage = "Error while executing " + counter_txt + ": " + filenamepath;
                if (parts.Length > 1)
                    errormessage = errormessage + ", chunk: " + parts[part_idx];

                progressReporter?.ReportError(errormessage);

                LogError(dbmi, errormessage, false);
                LogError(dbmi, tornevo.Core.Log.Exc2String(exc), false);

                // Cancel if needed
                if (stoponerror)
                {
                    // With stoponerror the exception is recorded and rethrown, which stops all
                    // remaining files; otherwise a warning is added and the next file starts.
                    dbmi.AddException("Error in script execution", exc);
                    LogError(dbmi, "Process stops due to error.", false);
                    throw;
                }
                else
                    dbmi.AddWarning(exc.Message);
                    LogWarning(dbmi, "Process continues because of stoponerror = false");

            } //Catch en bucle
            


        } // filenamepath

    }

    /// <summary>
    /// Takes the first pair whose name ends with "_sourceid" and the pair named "user_id", and
    /// converts their values with Convert.ToInt32. A missing pair gives null; for example,
    /// ("inv_sourceid", "120") gives sourceId 120.
    /// </summary>
    private static (int? sourceId, int? userId) GetSpecialValues((string, string)[] currentPairs)
    {
        // A missing match is the default tuple, whose null name is what the IsNullOrEmpty test
        // detects.
        var sourcePair = currentPairs.FirstOrDefault(x => x.Item1.EndsWithNoCase("_sourceid"));
        int? sourceId = string.IsNullOrEmpty(sourcePair.Item1) 
            ? null : Convert.ToInt32(sourcePair.Item2);
        var userPair = currentPairs.FirstOrDefault(x => x.Item1.EqNoCase("user_id"));
        int? userId = string.IsNullOrEmpty(userPair.Item1) 
            ? null : Convert.ToInt32(userPair.Item2);
        return (sourceId, userId);
    }

    /// <summary>
    /// Parses the INSERT statement and returns all fields and their values.
    /// </summary>
    /// <param name="sqlStatement">Script sql to parse</param>
    /// <param name="fields_equals">List of field names to return</param>
    /// <param name="fields_endswith">List of field names to return if they end with the specified string</param>
    /// <param name="verbose"></param>
    /// <returns>{table_name}_sourceif if found plus each field if requieredfields not null</returns>
    static Result<(string FieldName, string Value)[]> ParsePart(string sqlStatement, 
        string[] fields_equals,
        string[] fields_endswith,
        bool verbose = false)
    {
        // Parses the statement with the T-SQL parser and pairs the column names with the first row
        // of VALUES. It returns only the requested fields: suffix matches first, then exact-name
        // matches. A requested field that is missing or has a blank value returns an error at once
        // with Object unset. For example, "INSERT INTO Invoices (inv_id, inv_sourceid) VALUES (5,
        // 120)" with suffix "_sourceid" gives [("inv_sourceid", "120")].
        Result<(string FieldName, string Value)[]> r =  new Result<(string FieldName, string Value)[]>();
        try
        { 
        // Crear parser para SQL Server
            var parser = new TSql140Parser(false);

            // Intentar parsear el script
            var sr = new System.IO.StringReader(sqlStatement);
            // The parser is created with quoted identifiers off. Parse errors are collected into
            // the list instead of being thrown.
            var parsedTree = parser.Parse(sr, out var errors);

            // Verificar si hubo errores
            if (errors.Count == 0)
            {
                // Recorrer el árbol para encontrar el `InsertStatement`
                if (parsedTree is TSqlScript script &&
                    script.Batches[0].Statements[0] is InsertStatement insertStatement)
                {
                    // Extraer los nombres de los campos
                    var fieldNames = insertStatement.InsertSpecification.Columns
                        .Select(c => c.MultiPartIdentifier.Identifiers.Last().Value)
                        .ToList();

                    // Verificar si hay valores para los campos
                    if (insertStatement.InsertSpecification.InsertSource is ValuesInsertSource valuesInsert)
                    {
                        // Only the first row is read. Zip stops at the shorter of the column and
                        // value lists, so columns without values are dropped.
                        var values = valuesInsert.RowValues[0].ColumnValues;

                        // Emparejar nombres de campos con valores
                        var fieldValuePairs = fieldNames
                            .Zip(values, (fieldname, value) => (fieldname, GetValueAsString(value)))
                            .ToList();

                        if (verbose)
                        {
                            foreach (var pair in fieldValuePairs)
                            {
                                Console.WriteLine($"{pair.fieldname} = {pair.Item2}");
                            }
                        }
                        // Each requested field adds the first pair that matches it, so one column
                        // can be added twice if two requests match it.
                        List<(string fieldname, string Value)> result = [];

                        if (fields_endswith?.Any() == true)
                        {
                            foreach (var f in fields_endswith)
                            {
                                var match = fieldValuePairs.FirstOrDefault(p => p.fieldname.EndsWithNoCase(f));
                                if (string.IsNullOrEmpty(match.fieldname) || string.IsNullOrWhiteSpace(match.Item2))
                                {
                                    r.AddError("No field name ending with " + f + " found in insert statement.");
                                    return r;
                                }

                                result.Add(match);
                            }
                        }

                        if (fields_equals?.Any() == true)
                        {
                            foreach (var f in fields_equals)
                            {
                                var match = fieldValuePairs.FirstOrDefault(p => p.fieldname.EqNoCase(f));
                                if (string.IsNullOrEmpty(match.fieldname) || string.IsNullOrWhiteSpace(match.Item2))
                                {
                                    r.AddError("No field name " + f + " found in insert statement.");
                                    return r;
                                }

                                result.Add(match);
                            }
                        }

                        // Object is set only when every requested field was found with a non-blank
                        // value.
                        r.Object = result.ToArray();
                        if (verbose) 
                            Console.WriteLine(result.Select(x => $"{x.fieldname} = {x.Value}").ToTextLines());
                    }
                    else
                    {
                        // INSERT … SELECT and other non-VALUES sources are rejected.
                        r.AddError("Insert statement does not contain values.");
                    }
                }
                else
                {
                    r.AddError("The SQL statement is not an insert statement.");
                }
            }
            else
            {
                // Every parse error is added, so the result lists all problems found in the
                // statement.
                foreach (var error in errors)
                {
                    r.AddError($"Parse error at line {error.Line}, " + 
                               $"FieldName {error.Column}: {error.Message}.");
                }
            }
        }
        catch (Exception e)
        {
            r.AddException("Error parsing SQL statement", e);
        }
        
        
        return r;
    }
    /// <summary>
    /// String literals give their unquoted value, integers their digits, and NULL the text "NULL".
    /// Any other expression, such as a negative number or a function call, falls back to ToString.
    /// </summary>
    private static string GetValueAsString(ScalarExpression value)
    {
        return value switch
        {
            StringLiteral stringValue => stringValue.Value,
            IntegerLiteral intValue => intValue.Value,
            NullLiteral => "NULL",
            _ => value.ToString()
        };
    }




    /// <summary>
    /// Deletes data from tables returning the count of deleted records
    /// </summary>
    /// <param name="dbmi"></param>
    /// <param name="conn"></param>
    /// <param name="cs_target"></param>
    /// <param name="userid"></param>
    static Result DeleteExistingData(TLK_DataMigration dbmi, ConnSql conn, string cs_target, int userid)
    {
        // Deletes, in every user-entity table that has a source id field, the rows of the given
        // user_id whose primary key is at or above the table's maximum internal code. A negative
        // user_id also requires a non-null source id and uses a hard delete, while user_id 0
        // deletes nothing. A failed positive-id delete stops at that table.
        Result r = new Result();
        try
        {
            // Tables come from the default schema of the target and are limited to user entities.
            var usertables = conn.GetTables(DbServerDetails.DefaultSchemaName, TableTypeEnum.Table, null,
                       cs_target)
                .Where(x => x.IsUserEntity());
            foreach (var table in usertables)
            {
                // Tables without a source id field are left untouched.
                string sourceid_field = table.DBMetaData?.PrimaryKeySourceField;                    
                if(sourceid_field == null)
                    continue;
                
                // case for record inserted from tornevo core in target database. We dont want
                // to delete them. For now we delete them based on a internal code range
                string pkfieldname = table.PK_TableField.NAME;
                List<string> whereclause = new List<string>();
                // For example, user 900 on a table with key inv_id gives "inv_id >= <max internal
                // code> AND user_id = 900".
                whereclause.Add($"{pkfieldname} >= {ConnBase.GetMaxInternalCode(table.Name)}");
                whereclause.Add($"{"user_id"} = {userid}");
                
                if(userid < 0)
                {
                    // a negative user_id is a special case deleting only inserted records (having a source_id)
                    whereclause.Add($"{sourceid_field} IS NOT NULL");
                    string whereclause_combined = whereclause.ToText(" AND ");
                    // Hard delete returns a count, which is logged only when positive; failures
                    // here surface only as exceptions.
                    int deleted0 = conn.HardDelete(cs_target, table.Name, 
                        whereclause_combined);
                    if(deleted0 > 0)
                        LogOK(dbmi, $"Deleted records in table: {table.Name} ({deleted0})");
                }
                else if(userid > 0)
                {
                    string whereclause_combined = whereclause.ToText(" AND ");
                    // DeleteLocalRecord reports errors through its result, and the first error
                    // ends the loop; its Number holds the deleted count that is logged.
                    Result s = conn.DeleteLocalRecord(table.Name,
                        pkfieldname,
                        where: whereclause_combined,
                        cstring: cs_target);
                    if (r.Check(s).HasErrors)
                        return r;

                    var deleted = s.Number;
                    LogOK(dbmi, "Deleted records in table " + table.Name + ": " + deleted.ToString());
                }
            } // user tables foreach cycle
        }
        catch (Exception e)
        {
            r.AddException($"Error deleting existing data for user_id: {userid}.", e);
            return r;
        }

        return r;
    }

    /// <summary>
    /// Adds user_id and version_id columns to each user table and a source id column across them,
    /// and returns true when anything was added. Each per-table call is made before the OR, so
    /// every table is processed even after one returns true.
    /// </summary>
    static bool EnsureExtraFields(
    TLK_DataMigration dbmi, 
    ConnBase conn, 
    string cs_target,
    List<Table> usertables_target)
    {
        bool added = false;
        foreach (var usertable in usertables_target)
        {
            bool didnot_exist = conn.AddUserIdVersionIdColumns(dbmi, usertable.Name, cs_target, setuseridvalue: null);
            added = added || didnot_exist;
        }

        // setpkvalue false is passed to AddSourceIdColumn for all target user tables in one call.
        bool sourceIdAdded = conn.AddSourceIdColumn(dbmi, usertables_target, cs_target, setpkvalue: false);
        added = added || sourceIdAdded;

        return added;

    }

    /// <summary>
    /// Reads both lists from the default schema of the target; the out parameters replace the
    /// caller's lists.
    /// </summary>
    static void GetTablesLists(ConnBase conn, string cs_target, out List<Table> alltables_target, out List<Table> usertables_target)
    {
        conn.GetTablesLists(cs_target, DbServerDetails.DefaultSchemaName,
            out alltables_target, out usertables_target);
    }


    /// <summary>
    /// Read from tornevo.Core.Configuration on every access; used only to check whether markup is
    /// allowed.
    /// </summary>
    static AnsiConsoleOut Out => tornevo.Core.Configuration.ConsoleOut;

    /// <summary>
    /// Builds " tag: text postfix". The tag comes from dialogToPrefix when given, otherwise from
    /// index as "[3]". It is coloured by dialog type when markup is allowed and the type is not
    /// None.
    /// </summary>
    static string GetWithTag(string text, DialogType dialogType = DialogType.None, string postfix = null,
        Dictionary<DialogType, string> dialogToPrefix = null, int? index = null)
    {
        string statusTag = null;
        if (dialogToPrefix != null)
            statusTag = dialogToPrefix.GetValueOrDefault(dialogType);
        else if (index != null)
            statusTag = $"[{index.Value}]";

        if (Out.MarkupPermitted && dialogType != DialogType.None)
        {
            statusTag = statusTag.EnsureMarkup().AnsiColor(dialogType);
        }

        // With no postfix the string still ends in a space, for example " [2]: hello ".
        return $" {statusTag}: {text} {postfix ?? ""}";
    }

    /// <summary>
    /// With usercancelled set, the record is marked cancelled and the message may be rewritten by
    /// reference before it is logged.
    /// </summary>
    public static void LogError(TLK_DataMigration dbmi, string message, bool usercancelled = false)
    {
        if (usercancelled)
            dbmi.SetUserCancelled(ref message);

        Log(dbmi, message, DialogType.Error);
    }

    public static void LogWarning(TLK_DataMigration dbmi, string message)
        => Log(dbmi, message, DialogType.Warning);

    public static void LogOK(TLK_DataMigration dbmi, string message)
        => Log(dbmi, message, DialogType.Success);

    public static void LogInfo(TLK_DataMigration dbmi, string message)
        => Log(dbmi, message, DialogType.Information);

    /// <summary>
    /// Writes the message to the record's log, the core log and the console, tagged with the dialog
    /// type's symbol. After that, whenever the record holds an error, its first error is shown as a
    /// dialog on each call.
    /// </summary>
    public static void Log(TLK_DataMigration dbmi, string message, DialogType dialogType)
    {
        dbmi?.Log(message);
        tornevo.Core.Log.WriteLine(message);
        consoleOut?.ConsoleOut_WriteLine(GetWithTag(message, dialogType, null, 
            DialogTypeSymbols.Symbols));

        // dbmi is used here without the null check applied above.
        var res = dbmi.GetFirst(ResultItemKindEnum.Error);
        if(res != null) 
            consoleOut?.ShowDialog(res);
    }

    
    
    /// <summary>
    /// Reads every Options row on the target through the global connection. It adds a user-visible
    /// error typed UserIdExists when any row's user_id equals Final_UserId; non-integer user_id
    /// values count as 0.
    /// </summary>
    private static Result ValidateImport(ImportDbFromScriptInfo info_script, string cs_target)
    {
        Result res = new Result();
        ConnBase conn = Configuration.conn;

        #region Check if user_id already exists
        // For example, Options user_ids [0, 900] with Final_UserId 900 produce the UserIdExists
        // error that UserConfirmation offers to resolve.
        var userids = conn.SelectLocalRecords("Options", null, cstring: cs_target).Select(x => x["user_id"] is int id ? id : 0).ToList();
        if (userids.Contains(info_script.Final_UserId))
        {
            res.AddItem(new ResultItem<ValidateImportResult>($"There are existing data with user_id (Options)" +
                                                             $" {info_script.Final_UserId}.",
                ValidateImportResult.UserIdExists, MessageVisibility.User, null, null, null,
                ResultItemKindEnum.Error));
        }
            
        #endregion

        return res;
    }

    /// <summary>
    /// Rewrites the imported data in three stages. Foreign key columns that hold source ids are
    /// mapped to the real keys of the referenced rows. Then user_id is moved from the staging to
    /// the final id. Last, the custom-field maintenance procedure runs for invoices. The user_id
    /// step must follow the key mapping, because the join filters referenced rows by the staging
    /// user_id.
    /// </summary>
    static async Task UpdateFKValues(TLK_DataMigration dbmi, IImportProgressReporter progressReporter = null)
    {
        ImportDbFromScriptInfo info_script = dbmi.ImportInfo;

        Configuration.SetLogQueries(true);
        ConnSqlServer conn_server = Configuration.conn_server;
        string target_cstring = conn_server.GetCS();
        // Only user-entity tables in the default schema of the global server connection are
        // processed.
        List<Table> usertables = conn_server.GetTables(DbServerDetails.DefaultSchemaName,
                TableTypeEnum.Table)
            .Where(x => x.IsUserEntity())
            .ToList();
        string useridfield = "user_id";

        progressReporter?.StartList("Updating foreign key references", usertables.Count);
        string update_script = "";
        // Update fk values
        for (int tableIndex = 0; tableIndex < usertables.Count; tableIndex++)
        {
            Table usertable = usertables[tableIndex];
            update_script = "";
            try
            {

                string sourceid_field = usertable.DBMetaData.PrimaryKeySourceField;

                // Only relations to other user-entity tables are remapped.
                var usertableRef = usertable.TableForeignKeys
                    .Where(x => x.ReferenceTable.IsUserEntity())
                    .ToList();

                string visiblefield = usertable.DBMetaData.VisibleKeyField;
                foreach (var rel in usertableRef)
                {
                    string usertableRer_sourceid_field = rel.ReferenceTable.DBMetaData.PrimaryKeySourceField;

                    // For example, an InvoiceItems row holding 120 in its invoice column joins the
                    // staging Invoices row whose source id is 120. The column takes that row's
                    // real key, say 5031. Only visible staging rows with a non-null reference are
                    // changed.
                    update_script = $"\n" +
                        $"UPDATE    {usertable.Name} as T\n" +
                        $"JOIN   \t  {rel.REFERENCED_TABLE_NAME} as REF\n" +
                        $"ON        REF.{usertableRer_sourceid_field} = T.{rel.COLUMN_NAME}\n" +
                        $"AND       REF.{useridfield} = {info_script.Staging_UserId}\n" +
                        $"SET \t  T.{rel.COLUMN_NAME} = REF.{rel.REFERENCED_COLUMN_NAME}\n" +
                        $"WHERE     T.{useridfield} = {info_script.Staging_UserId}\n" +
                        $"AND     T.{rel.COLUMN_NAME} IS NOT NULL\n" +
                        $"AND       T.{visiblefield} = 1";

                    // Execute update                                      
                    conn_server.ExecuteScript(update_script, target_cstring);
                }

                progressReporter?.UpdateProgress(tableIndex, usertables.Count,
                    $"Updated foreign keys for {usertable.Name}");

            }
            catch (Exception ex)
            {
                string message = "Error updating foreign keys: " +
                                 update_script + CommonAPI.NEWLINE +
                                 ex.Message;
                progressReporter?.ReportError(message);
                dbmi.Log(message);

                // A failed relation ends that table's remaining relations. Answering No stops the
                // whole update with an error; any other answer moves on to the next table.
                if (Configuration.Out.ShowQuestion(message + $"Continue?") ==
                    OutResult.No)
                {
                    dbmi.AddError(message);
                    return;
                }
            }

        }
        progressReporter?.CompleteList();

        progressReporter?.StartList("Updating pk records", usertables.Count);
        // Moves every visible staging row to the final user id, one table at a time, with the new
        // value passed as a parameter.
        for (var i = 0; i < usertables.Count; i++)
        {
            var t = usertables[i];
            progressReporter?.UpdateProgress(i, usertables.Count,
                $"Updating userid for {t.Name}");

            string visiblefield = t.DBMetaData.VisibleKeyField;
            // The where clause is built as text, such as "user_id = 900 AND <visible field> = 1",
            // while Final_UserId goes in as the user_id parameter.
            conn_server.UpdateLocalRecords(t.Name,
                new[] { $"{useridfield} = {info_script.Staging_UserId}", $"{visiblefield} = 1" }.ToText(" AND "),
                new DbParameter[] { conn_server.Db.DbParameter(useridfield, info_script.Final_UserId) }, cstring: target_cstring);

            await Task.Delay(1);
        }

        progressReporter?.CompleteList();

        #region Customfields2
        // Only the invoices entity is processed by the custom-field procedure.
        progressReporter?.StartList("Updating Custom fields records", 1);
        string[] entities = ["invoices"];
        for (var i = 0; i < entities.Length; i++)
        {
            var cufi_entity = entities[i];
            progressReporter?.UpdateProgress(i, entities.Length,
                $"Updating Custom fields records for {cufi_entity}");
            try
            {
                dbmi.Log($"Updating Custom fields records for {cufi_entity}");
                // Runs the procedure with the final user id, so it must follow the user_id rewrite
                // above.
                var resCustomFieldsUpdate = conn_server.CallProcedure("Proc_MaintFIXCustomFieldValues2",
                    new Dictionary<string, object>
                    {
                        ["p_user_id"] = info_script.Final_UserId, 
                        ["p_cufi_entity"] = cufi_entity
                    }, target_cstring);
            }
            catch (Exception ex)
            {
                // A procedure failure adds an error and returns before the progress list is
                // completed.
                string message = $"Error updating Custom fields records for {cufi_entity}: {ex.Message}";
                progressReporter?.ReportError(message);
                dbmi.Log(message);
                dbmi.AddError(message);
                return;
            }
        }
        #endregion
        progressReporter?.CompleteList();
    }

    /// <summary>
    /// Uploads the migration files to the specified folder in S3
    /// </summary>
    /// <param name="local_fullfilename">
    /// Name of the local location file (fullname) to be uploaded
    /// </param>
    /// <param name="entityId"></param>
    /// <param name="awss3">Optional. If not specified, the default S3 bucket is 
    /// used and client credentials are created on the fly using the  specified primary AFM</param>
    public static async Task<Result<string>> UploadMigrationFiles(string local_fullfilename, string entityId,
        AwsS3 awss3)
    {
        // Uploads one local file to the entity's dbmigration path under the primary registration
        // folder. It uses a new GUID as the object id, Intelligent-Tiering storage and an expiry
        // ten years ahead, and returns the upload's filename token.
        Result<string> r = new Result<string>();
        try
        {
            // When no S3 client is passed, one is created for the entity with the registered IAM
            // info.
            awss3 =
                awss3 ?? _AwsHelper.CreateS3ForOwner("tornevo-userobjects", UserRegInfo.AWSIAM, entityId);
            var filename = Path.GetFileName(local_fullfilename);
            var target_folder =
                S3PathHelper.AwsS3CombineKeys(UserRegInfo.PrimaryAFM, 
                    AwsS3.GetS3Path(uploadS3_reason.dbmigration, entityId, false));
            DateTime expiresAt = Configuration.Now.AddYears(10);
            string hashId = Guid.NewGuid().ToString();
            var res_upload = await UploadToS3.UploadObject(target_folder,
                local_fullfilename, hashId,
                awss3, false, true,
                s3StorageClass: Amazon.S3.S3StorageClass.IntelligentTiering, expiresAt: expiresAt);
            if (r.Check(res_upload).HasErrors)
                return r;
            // The token may be null when the upload returns no object, even without errors.
            r.Object = res_upload.Object?.FilenameToken;
        }
        catch (Exception ex)
        {
            r.AddError("Failed to upload migration log package: " + ex.Message);
        }

        return r;
    }

    /// <summary>
    /// Wraps GetTempTimestampedFilename in a FileInfo.
    /// </summary>
    public static FileInfo GetTempTimestampedFileInfo(DateTime? dt = null, string separator = "_", FileExt? fileext = null, params string[] parts)
        => new FileInfo(GetTempTimestampedFilename(dt, separator, fileext, parts));
    
    public static string GetTempTimestampedFilename(DateTime? dt = null, string separator = "_",
        FileExt? fileext = null, params string[] parts)
        => TextUtils.GetTempFile(GetTimestampedFilename(dt, separator, fileext, parts));

    /// <summary>
    /// Uses Configuration.UtcNow when no time is given. The format has second resolution, so two
    /// calls within one second give the same stamp.
    /// </summary>
    public static string GetTimestampUTC(DateTime? dt)
        => DateUtils.ToStringDate(dt ?? Configuration.UtcNow, "yyyyMMdd_HHmmss");


    /// <summary>
    /// Joins the parts and the timestamp with the separator and adds the extension when one is
    /// given. With no parts the name is just the stamp, for example "&lt;yyyyMMdd_HHmmss&gt;.zip".
    /// </summary>
    public static string GetTimestampedFilename(DateTime? dt = null, string separator = "_",
        FileExt? fileext = null, params string[] parts)
    {
        // The timestamp is always the last segment of the name.
        string filename = parts.Concat(new[] { GetTimestampUTC(dt) }).ToText(separator);
        if (fileext != null)
            filename = filename.WithFileExt(fileext.Value);
        return filename;
    }


    /// <summary>
    /// Extracts the package and deserializes the first file whose name starts with the record
    /// file's short description. It stores that file's folder as ExtractedFolder, which later
    /// serves as the script source folder. No matching file, or any exception, returns an error
    /// with Object unset.
    /// </summary>
    public static async Task<Result<TLK_DataMigration>> DownloadDataMigrationRecord(string uri)
    {
        Result<TLK_DataMigration> res = new Result<TLK_DataMigration>();
        try
        {
            var res_files = await ExtractDataMigrationPackage(uri);
            if (res.Check(res_files).HasErrors)
                return res;

            var files = res_files.Object;
            // FirstOrDefault picks the first match in the order returned by the extraction.
            string recordFullFilename = files.FirstOrDefault(x =>
                x.ToFileInfo().Name.StartsWithNoCase(DbMigrationFiles.Record.CommonShortDescr()));
            if (recordFullFilename != null)
            {
                var recordFileInfo = new FileInfo(recordFullFilename);
                var extractFolder = recordFileInfo.DirectoryName;

                if (recordFileInfo.Exists)
                {
                    string contents = File.ReadAllText(recordFullFilename);
                    TLK_DataMigration dbmi = JsonConvert.DeserializeObject<TLK_DataMigration>(contents);
                    // The folder of the record file is stored so the SQL scripts can later be
                    // searched there.
                    dbmi.ExtractedFolder = extractFolder;
                    
                    res.Object = dbmi;
                    return res;

                }
            }
            res.AddError("No record file found in the archive");
            return res;

        }
        catch (Exception ex)
        {
            res.AddError("Failed to download migration log package: " + ex.Message);
            return res;
        }
    }

    /// <summary>
    /// Downloads the archive to a timestamped temporary zip, without an MD5 check. It then extracts
    /// it into a temp subfolder with the same base name and returns the full, normalized path of
    /// each extracted entry.
    /// </summary>
    public static async Task<Result<string[]>> ExtractDataMigrationPackage(string uri)
    {
        Result<string[]> res = new Result<string[]>();
        // The zip name comes from the current UTC second, and the extraction folder is derived
        // from it.
        FileInfo downloadPath = GetTempTimestampedFileInfo(fileext: FileExt.zip);
        string archiveFilename = downloadPath.FullName;
        // Download remote file (zip with record .json and .zip files with inputfile and exporteddatabase)
        var res_download = await WebUtils.DownloadFile(uri, archiveFilename, md5check: null);
        if (res.Check(res_download).HasErrors)
            return res;

        // Extract in folder
        string extractFolder = FileSystem.CombineAndNormalize(Configuration.app_temp_dir, downloadPath.GetNameWithoutExtension());
        // Extraction errors are merged into the result, which is returned without a file list.
        var res_files = Compress.ExtractZipFile(archiveFilename, extractFolder);
        if (res.Check(res_files).HasErrors)
            return res;

        // Each relative entry name from the extraction is combined with the extraction folder and
        // normalized into a full path.
        res.Object = res_files.Object.SelectToArray(x => x = FileSystem.CombineAndNormalize(extractFolder, x));
        return res;
    }



}
