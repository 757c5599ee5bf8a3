/*
 * Provides the SQL Server Compact single-file (.sdf) connection, and makes SQLCode_Connection a
 * project-wide alias for DbConnection. Connection strings come from the application settings: the
 * part before ";Password=" is kept and the password and fixed options are rebuilt. Database files
 * are resolved under the AppDomain DataDirectory, and the SqlCe engine is wrapped for repair,
 * compaction, password change, format upgrade and verification; the two select overrides upgrade
 * the file once and retry when the engine reports a newer format. Export copies the source file to
 * a stage database, upgrades the copy if needed and saves the schema, then scripts either the
 * whole structure or the user tables in foreign-key order into one SQL file, a record-count log
 * and a JSON report.
 */
global using SQLCode_Connection = System.Data.Common.DbConnection;

using System;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlServerCe;
using System.IO;
using alneria.API;
using alneria.Connectivity;
using alneria.API.Admin;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.ORM.Model.Attributes;
using System.Data;
using tornevo.Core.Output;
using ErikEJ.SqlCeScripting;
using tornevo.Core.DataTypes.Infrastructure.Database;
using System.Text.Json.Serialization;
using DevExpress.Utils.Extensions;
using System.Text;
using tornevo.Core.API.Utils.Serialization;
using System.Net.Http;
using System.Transactions;
using tornevo.Core.Connectivity.Logging;
using tornevo.Core.Sql;
using Maintenance = alneria.Connectivity.Maintenance;

namespace tornevo.Core
{
    /// <summary>
    /// Single-file SQL CE connection built on the shared ConnSql base; all settings-based
    /// connection strings and file paths for the local database are produced here.
    /// </summary>
    public class ConnSqlCe : alneria.Connectivity.ConnSql, IConnSingleFile
    {
        #region Members & Properties...
        /// <summary>
        /// Static, so every instance shares one password; it is read by GetCS and by the export
        /// routines, and assigning it through Password rewrites the settings connection string.
        /// </summary>
        static string password = "";
        /// <summary>
        /// Appended after the password segment of every connection string that the GetCS overload
        /// with a password argument builds.
        /// </summary>
        static string suffix = "Persist Security Info=True;Max Database Size=4091";

        /// <summary>
        /// Fixes the database kind, the CE-specific dialect object and marks the connection as
        /// local, not remote.
        /// </summary>
        public ConnSqlCe()
        {
            this.DatabaseKind = DatabaseKindEnum.SqlCe;
            this.Db = new tornevo.Core.Sql.MSSqlCeDb();
            RemoteDB = false;
        }

        /// <summary>
        /// Maps the table-type enum to the TABLE_TYPE text used in schema queries; any value other
        /// than Table or View throws ArgumentOutOfRangeException.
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
        /// Wraps the message in a plain Exception with no provider-specific type.
        /// </summary>
        public override Exception CreateException(string message)
        {
            return new Exception(message);
        }

        #region Static members ...

        /// <summary>
        /// Factory returning a new instance typed as the common ConnBase.
        /// </summary>
        public static ConnBase Create()
        {
            return new ConnSqlCe();
        }
        #endregion

        /// <summary>
        /// With the default extension these give "DB.sdf" and "DB_INIT.sdf"; overriding
        /// DBFile_Extension changes both names.
        /// </summary>
        public virtual string DBFilename => "DB" + DBFile_Extension;
        public virtual string DB_INITFilename => "DB_INIT" + DBFile_Extension;
        public FileExt DBFileExt => FileExt.sdf;
        public virtual string DBFile_Extension => ".sdf";

        /// <summary>
        /// The setter does nothing when the value is unchanged; otherwise it stores the new
        /// password and regenerates the settings ConnectionString through GetCS, without calling
        /// Save.
        /// </summary>
        public override string Password
        {
            get { return password; }
            set
            {
                if (password != value)
                {
                    password = value;
                    tornevo.Core.Properties.Settings.Default.ConnectionString = GetCS();
                }
            }
        }

        /// <summary>
        /// Uses the current static password; datasource and trial-password handling are those of
        /// the main overload below.
        /// </summary>
        public override string GetCS(bool usetrialpass = false, string datasource = null)
        {
            return GetCS(Password, usetrialpass, datasource);
        }

        /// <summary>
        /// Builds the connection string for the DB_INIT database, always with the trial password
        /// and no Max Database Size option.
        /// </summary>
        public override string GetCS_INIT()
        {
            string cs = $"{Properties.Settings.Default.DB_INITConnectionString}";
            // The setting must contain ";Password=", otherwise IndexOf gives -1 and Substring
            // throws; e.g. "Data Source=DB_INIT.sdf;Password=x;..." becomes "Data
            // Source=DB_INIT.sdf;Password=TRIAL_PASSWORD;Persist Security Info=True".
            cs = cs.Substring(0, cs.IndexOf(";Password=")) + ";Password=TRIAL_PASSWORD;Persist Security Info=True";
            return cs;
        }

        /// <summary>
        /// Starts from the settings DBConnectionString, optionally swaps the data source, then
        /// replaces everything from ";Password=" onward with the chosen password plus the fixed
        /// suffix.
        /// </summary>
        public override string GetCS(string password, bool usetrialpass = false, string datasource = null, string trialpassword = "TRIAL_PASSWORD")
        {
            // An explicit datasource argument wins; OtherDatasource is used only when none is
            // passed.
            if (OtherDatasource != null && datasource == null)
                datasource = OtherDatasource;

            string cs = Properties.Settings.Default.DBConnectionString;
            if (datasource != null)
            {
                // Keeps only the settings tail from ";Password" and prefixes the new source; e.g.
                // source "C:\d\a.sdf" and setting "Data Source=DB.sdf;Password=p;X" give "Data
                // Source=C:\d\a.sdf;Password=p;X".
                cs = "Data Source=" + datasource + Properties.Settings.Default.DBConnectionString.Substring(Properties.Settings.Default.DBConnectionString.IndexOf(";Password"));
            }

            // ShouldUseTrialPass decides between the given password and trialpassword; whatever
            // followed the old password in the setting is dropped and replaced by the suffix.
            cs = cs.Substring(0, cs.IndexOf(";Password=")) + ";Password=" + (!ShouldUseTrialPass(usetrialpass, password) ? password : trialpassword) + (Encrypt && !ShouldUseTrialPass(usetrialpass, password) ? ";" + suffix : ";" + suffix);
            return cs;
        }
        /// <summary>
        /// Read from AppDomain data each time; the "as" cast yields null when DataDirectory is
        /// unset or not a string.
        /// </summary>
        string datadirectory => AppDomain.CurrentDomain.GetData("DataDirectory") as string;

        /// <summary>
        /// Resolves a database file name to DataDirectory\Data\name; e.g. with DataDirectory
        /// "C:\App" the default gives "C:\App\Data\DB.sdf".
        /// </summary>
        public virtual string GetFullDBFilename(string dbfilename = null)
        {
            if (dbfilename == null)
            {
                // When no name is given and OtherDatasource is set, that value is returned
                // unchanged, without joining it to the data directory.
                if (OtherDatasource != null) return OtherDatasource;
                dbfilename = this.DBFilename;
            }

            return Path.Combine(datadirectory, "Data", dbfilename);
        }
        #endregion

        #region Maintenance
        /// <summary>
        /// Repairs the database and then verifies it; the verify outcome becomes the result object,
        /// and an exception is turned into an error message on the result instead of being thrown.
        /// </summary>
        public Result<bool> RepairLocalDB(string cs, int repairoption = 1)
        {
            Result<bool> res = new Result<bool>();

            // A null cs means the current default connection string.
            string cstring = cs ?? GetCS();

            try
            {
                SqlEngine engine = new SqlEngine(cstring);
                // The integer is cast straight to the engine's RepairOption enum, so callers pass
                // its numeric value; the default is 1.
                engine.Repair(null, (RepairOption)repairoption);
                res.Object = engine.Verify(VerifyOption.Default);
            }
            catch (Exception ex)
            {
                res.AddError(ex.Message); ;
                return res;
            }

            return res;
        }


        /// <summary>
        /// Adds nothing to the base initialization.
        /// </summary>
        public override void InitDbStatsManager()
        {
            base.InitDbStatsManager();
            return;
        }


        /// <summary>
        /// Re-encrypts the file with a new password by compacting it; the current connection string
        /// is cut at ";Password=" and rebuilt with currentpassword, dropping any options that
        /// followed.
        /// </summary>
        public void ChangeDBPassword(string currentSDF, string currentpassword, string newpassword)
        {
            string cstring = currentSDF.Substring(0, currentSDF.IndexOf(";Password=")) + ";Password=" + currentpassword;
            SqlEngine engine = new SqlEngine(cstring);
            string newpasswordctring = null;
            // An empty or null new password leaves the target string null, so Compact runs without
            // a new password setting.
            if (!string.IsNullOrEmpty(newpassword))
            {
                newpasswordctring = "Data Source=; Password =" + newpassword + ";";
            }
            try
            {
                // Exceptions from Compact are caught and discarded, so the method returns normally
                // whether or not the password changed.
                engine.Compact(newpasswordctring);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Compacts the file named by the connection string SDF, applying any pending NewPassword,
        /// and then makes that password current.
        /// </summary>
        public virtual void CompactDB(string SDF, bool throwexception = false, bool forceCompact = false)
        {
            SqlEngine engine = new SqlEngine(SDF);
            string newpasswordctring = null;
            if (!string.IsNullOrEmpty(NewPassword))
            {
                newpasswordctring = "Data Source=; Password =" + NewPassword + ";";
            }
            try
            {
                // Unless forced, compaction runs only when a verification of the file reports it
                // fit for compaction; a failure is rethrown only when throwexception is true.
                if (forceCompact || IsValidForCompact(engine))
                    engine.Compact(newpasswordctring);
            }
            catch (Exception)
            {
                if (throwexception)
                    throw;
            }

            // This runs whether or not compaction happened; assigning Password also rewrites the
            // settings connection string, and NewPassword is then cleared.
            if (NewPassword != "")
            {
                Password = NewPassword;
                NewPassword = "";
            }
        }

        /// <summary>
        /// Blocks the calling thread on the asynchronous SafeVerify and asks its result whether
        /// compaction may proceed.
        /// </summary>
        private bool IsValidForCompact(SqlEngine engine)
        {
            var res_verify = AsyncHelper.BlockUntilCompletion(() => engine.SafeVerify(this));
            return res_verify.IsValidForCompact();
        }
        #endregion

        #region Overridables
        /// <summary>
        /// Reads rows from the DB_INIT database using the trial-password connection string.
        /// </summary>
        public override Dict[] SelectInitRecords(string table, string where, DbParameter[] param, bool onlyone, string[] orderby = null, bool nocache = false)
        {
            var cs = GetCS_INIT();
            try
            {
                return ConnSql.SelectRecords(cs, table, where, param, orderby, onlyone, ref refAlwaysNull, nocache);
            }
            catch (Exception ex)
            {
                Log.Exc(ex);
                // Only the newer-format error checked by CheckExceptionForVersionUpgrade triggers
                // an in-place upgrade and a single retry; a failure of the retry, or any other
                // exception, propagates after being logged.
                if (CheckExceptionForVersionUpgrade(ex))
                {
                    UpgradeDBToVersion4(cs);
                    return ConnSql.SelectRecords(cs, table, where, param, orderby, onlyone, ref refAlwaysNull, nocache);
                }
                throw;
            }

        }

        /// <summary>
        /// Reads one row from the local database; a null cstring means the default connection
        /// string.
        /// </summary>
        public override Dict SelectLocalRecord(string table, string where, DbParameter[] param = null, string[] orderby = null, string cstring = null, bool nocache = false, int auditversion_id = -1, string prefix = null, string[] selected_fields = null)
        {
            if (cstring == null) cstring = GetCS();
            try
            {
                return ConnSql.SelectRecord(cstring, table, where, param, ref refAlwaysNull, orderby, nocache, auditversion_id, prefix, select_fields: selected_fields);
            }
            catch (Exception ex)
            {
                Log.Exc(ex);
                // Same upgrade-then-retry-once pattern as SelectInitRecords; the retry call passes
                // no selected_fields argument.
                if (CheckExceptionForVersionUpgrade(ex))
                {
                    UpgradeDBToVersion4(cstring);
                    return ConnSql.SelectRecord(cstring, table, where, param, ref refAlwaysNull, orderby, nocache, auditversion_id, prefix);
                }
                throw;
            }
        }

   
        /// <summary>
        /// The result comes entirely from Deployment.IsFirstRun for the given SDF and database
        /// name.
        /// </summary>
        public async Task<Result<bool>> UpgradeToCurrentVersion(string version, string SDF, string fulldbname)
        {
            return await Deployment.IsFirstRun(SDF, fulldbname);
        }

        /// <summary>
        /// Blanks the Server value of the remote connection string, logging it before and after,
        /// and saves the settings so the change persists.
        /// </summary>
        public static void ResetRemoteServerConnectionString()
        {
            Log.WriteLine(Properties.Settings.Default.DBConnectionStringRemote, true);
            Properties.Settings.Default.DBConnectionStringRemote = ConnSql.ReplaceConnectionStringValue(Properties.Settings.Default.DBConnectionStringRemote, "Server", "");
            Log.WriteLine(Properties.Settings.Default.DBConnectionStringRemote, true);
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Verifies that cstring opens the database, optionally asking the user for a new owner
        /// password, falling back to a trial-password compaction, or verifying a temporary copy;
        /// returns whether it is usable plus the last verify result.
        /// </summary>
        public async virtual Task<(bool isDB, VerifyResult? result)> CheckIfSQLDB(string cstring, bool silent = false, bool askforpassifneeded = true, string dbfilename = null, bool iffails_validatetemp = false)
        {
            try
            {
                var ce = new SqlEngine(cstring);
                var res_verify = await ce.SafeVerify(this, dbfilename);

                // When no verify variant succeeds, the recovery branches below run; a successful
                // first verify returns (true, result) directly.
                if (!res_verify.IsAnyVerified())
                {
                    if (!silent)
                    {
                        Configuration.Out.ShowError(Resource1.Support_DB_PASSWORD_IS_NOT_FROM_OWNER);
                        if (askforpassifneeded)
                        {
                            // Loops until the owner change succeeds, which returns through a
                            // recursive check, or until the user enters a blank value, which
                            // breaks out; a failed change shows its first message and asks again.
                            while (true)
                            {
                                string newpass = await Configuration.Out.ShowInputBox(string.Format(Resource1.Support_EnterNewDBPass, Configuration.app_name),
                                    $"{Resource1.Common_Warning} :: {Resource1.Support_PasswordChange}");
                                if (!string.IsNullOrWhiteSpace(newpass))
                                {
                                    // Without an explicit file, the owner change targets the
                                    // default database file in the application data directory.
                                    var r = SupportCore.ChangeDBOwner(dbfilename ?? Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename), newpass);
                                    if (r.Finished)
                                    {
                                        Configuration.Out.ShowInfo(r.Success);

                                        // Rechecks with the same options but iffails_validatetemp
                                        // false, so the recursive call never tries the temporary
                                        // copy.
                                        return await CheckIfSQLDB(cstring, silent, askforpassifneeded, dbfilename, false);
                                    }
                                    else
                                    {
                                        Configuration.Out.ShowDialog(r.Items.First(), "");
                                    }
                                }
                                else break;
                            }
                        }
                    }
                    // Trial-password path: the file is verified again and, if that passes,
                    // compacted with the trial password and test-opened.
                    if (base.ShouldUseTrialPass(false))
                    {
                        var engine = new SqlEngine(cstring);
                        string newpassword = "Data Source=; Password =" + "TRIAL_PASSWORD" + ";";

                        var verify = await ce.SafeVerify(this);
                        if (!verify.IsAnyVerified())
                            return (false, verify);
                        //otherwise correct password already
                        //try to decrypt/compact
                        try
                        {
                            // Compacts with the trial-password target string; the open and close
                            // that follow decide success, and any exception in either step returns
                            // false with the last verify result.
                            engine.Compact(newpassword);
                            //verify the decryption was successful
                            try
                            {

                                var conn = Configuration.conn.Db.DbConnection(cstring);
                                conn.Open();
                                conn.Close();

                                return (true, verify); //connection was successful => decryption successful!

                            }
                            catch
                            {
                                return (false, verify);
                            }
                        }
                        catch
                        {
                            return (false, verify);
                        }

                    }
                    else
                    {
                        //verified in temp?
                        if (iffails_validatetemp)
                        {
                            // Copies the file to "<name>.temp" in the application temp directory,
                            // overwriting any earlier copy, and verifies the copy with a
                            // connection string pointing at it.
                            if (!string.IsNullOrWhiteSpace(dbfilename) && File.Exists(dbfilename))
                            {
                                string filename = Path.GetFileName(dbfilename);
                                string temp_to_validate = Path.Combine(Configuration.app_temp_dir, filename + ".temp");
                                File.Copy(dbfilename, temp_to_validate, true);
                                var cstring_temp = Configuration.conn.GetCS(false, temp_to_validate);

                                var ce_temp = new SqlEngine(cstring_temp);
                                var verify_temp = await ce_temp.SafeVerify(this);
                                bool verifed = verify_temp.IsAnyVerified();
                                if (verifed)
                                {
                                    // The copy is deleted only when it verified; a failed copy
                                    // stays in the temp directory.
                                    try { File.Delete(temp_to_validate); } catch { }
                                }
                                return (verifed, verify_temp);
                            }
                        }
                        else
                            return (false, res_verify);
                    }
                }

                else
                    return (true, res_verify);
            }
            catch { }
            // Reached when an exception was swallowed above, or when temp validation was requested
            // but dbfilename is blank or missing.
            return (false, null);
        }
        #endregion

        /// <summary>
        /// Closes the connection only when no transaction is current and a connection was passed,
        /// so a connection used by an open transaction stays open; the close is timed as a
        /// Disposing operation.
        /// </summary>
        public override void CloseConnection(DbConnection conn = null)
        {
            if (CurrentTransaction == null && conn != null)
                TimeOperation(DbOperationType.Disposing, () =>
                {

                    try
                    {
                        if (conn.State == ConnectionState.Open)
                            conn.Close();
                    }
                    finally
                    {
                    }
                });
        }
        /// <summary>
        /// True only for SqlCeInvalidDatabaseFormatException with native error 25138; every other
        /// exception, including other native errors of that type, gives false.
        /// </summary>
        public static bool CheckExceptionForVersionUpgrade(Exception exc)
        {
            if (exc is SqlCeInvalidDatabaseFormatException)
            {
                SqlCeInvalidDatabaseFormatException ex = exc as SqlCeInvalidDatabaseFormatException;

                if (ex.NativeError == 25138)
                {
                    //System.Data.SqlServerCe.SqlCeInvalidDatabaseFormatException: 
                    //Database engine cannot open the file because it is created with a later version. [ , ]
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Upgrades the file behind cstring in place through the engine; exceptions are not caught
        /// here.
        /// </summary>
        public static void UpgradeDBToVersion4(string cstring)
        {
            var ce = new SqlEngine(cstring);

            Log.WriteLine($"Trying to upgrade to sqlce 4.0.");
            ce.Upgrade();

        }



        /// <summary>
        /// Before the base delete, optionally blocks the delete when invoice-related child rows
        /// exist and optionally deletes child rows first through each foreign-key relation.
        /// </summary>
        public override Result DeleteLocalRecord(string table, string primary_key_field, int? primary_key = null, string where = null, bool cascade = false, bool harddelete = false, bool donttouch = false, bool checkchildrenrecords = false, string cstring = null)
        {
            int count = 0;
            var res = new Result();
            Dict[] childrelations = null;
            // Both child checks need primary_key greater than 1; a null key compares false, so
            // where-based deletes skip them.
            if (primary_key > 1 && checkchildrenrecords)
            {
                childrelations = this.GetChildrenRelations(table);
                foreach (Dict xx in childrelations)
                {
                    // && binds tighter than ||, so this matches InvoiceItems children only when
                    // deleting from Items, and Invoices children for any table.
                    if (table == "Items" && xx["FK_table"].ToString() == "InvoiceItems"
                        || xx["FK_table"].ToString() == "Invoices"
                        )
                    {
                        // Looks for a visible child row whose foreign key column equals the key
                        // being deleted.
                        Dict row = Configuration.conn.SelectLocalRecord(xx["FK_table"].ToString(), xx["FK_visible"].ToString() + " = 1 and " + xx["FK_column"] + " = " + primary_key, null, null, cstring);
                        if (row.Count > 0)
                        {
                            // When res.Check on the associated invoice information returns true,
                            // the method returns res at once and nothing is deleted.
                            if (res.Check(GetAssociatedRecordInfo("Invoices", "invi_code", int.Parse(row["invi_code"].ToString()), cstring,
                                                                    invoiceRow => VoucherDetail.GetInvoicePreview(invoiceRow))))
                                return res;
                        }
                    }
                }
            }
            // Cascade recurses once per relation, deleting visible child rows that reference this
            // key.
            if (primary_key > 1 && cascade)
            {
                if (childrelations == null) childrelations = this.GetChildrenRelations(table);
                var children = string.Join(", ", childrelations.Select(p => p["FK_table"].ToString()).ToArray());
                foreach (Dict x in childrelations)
                {
                    // The child key field comes from the visible column name, e.g. "invi_visible"
                    // becomes "invi_code"; primary key 0 is passed, so the child call skips its
                    // own child checks and cascade.
                    this.DeleteLocalRecord(x["FK_table"].ToString(), x["FK_visible"].ToString().Replace("_visible", "_code"), 0, x["FK_visible"].ToString() + " = 1 and " + x["FK_column"] + " = " + primary_key, cascade, harddelete, donttouch, checkchildrenrecords, cstring);
                    count += 1;
                }
            }
            // The actual delete of the requested row is always left to the base implementation.
            return base.DeleteLocalRecord(table, primary_key_field, primary_key, where, cascade, harddelete, donttouch, checkchildrenrecords, cstring);

        }
        #region repair utilities
        /// <summary>
        /// Returns null instead of loading when the local database file does not exist.
        /// </summary>
        public override Dictionary<string, CustomField[]> LoadCustomFields()
        {
            if (!Deployment.LocalDBexists()) return null;
            else return base.LoadCustomFields();
        }


        /// <summary>
        /// The pk_table name is formatted straight into the CE foreign-key query template.
        /// </summary>
        public override Dict[] GetChildrenRelations(string pk_table)
        {
            return Configuration.conn.QueryScriptList(string.Format(SqlCeQueries.tables_fk_sqlcedb, pk_table), null);
        }
        #endregion
        /// <summary>
        /// Silently checks the connection string built with usetrialpass set; true means that
        /// string verified the database.
        /// </summary>
        public async Task<bool> NeedUserLoginPassword()
        {
            var res = await CheckIfSQLDB(Configuration.conn.GetCS(true), silent: true);
            return (res.Item1);
        }

        /// <summary>
        /// A zero-length file counts as missing, not only an absent one.
        /// </summary>
        public bool DBFileExists(string fulldbname)
        {
            var dbfileinfo = new FileInfo(fulldbname);
            if (dbfileinfo.Exists && dbfileinfo.Length > 0)
                return true;
            return false;
        }

        //datamigration
        public override void AcquireLock(DbConnection connection, DbTransaction transaction, string lockName, int timeoutSeconds)
        {

        }

        /// <summary>
        /// Empty, as is AcquireLock above, so lock requests have no effect on this connection.
        /// </summary>
        public override void ReleaseLock(DbConnection connection, DbTransaction transaction, string lockName)
        {

        }


        #region Export to sqlserver
        /// <summary>
        /// Chooses the export scope from the target and data/schema flags; the sqlite target takes
        /// precedence over sqlserver, and neither flag set does nothing.
        /// </summary>
        public override void ExportToSQLFiles(StepProgressArgs<TLK_DataMigration> progressData, TLK_DataMigration dbmi, string source_filename, string target_path, bool for_sqlite, bool for_sqlserver, bool export_schema = true, bool export_data = true, int staging_userid = -99)
        {
            Scope? scope = null;
            if (for_sqlite)
            {
                if (export_data && export_schema)
                    scope = Scope.Sqlite_Data_Schema;
                else if (export_data && !export_schema)
                    scope = Scope.Sqlite_Data;
                else if (!export_data && export_schema)
                    scope = Scope.Sqlite_Schema;

                // With both export_data and export_schema false no scope is found and an error is
                // recorded instead.
                if (!scope.HasValue)
                    dbmi.AddError("Error finding how to export script for sqlite.");
                else
                    this.ExportToSQLFiles(progressData, dbmi, source_filename, target_path, scope.Value, onlyuserrows: true, userid: 0);
            }
            else
            {
                scope = null;
                if (for_sqlserver)
                {
                    if (export_data && export_schema)
                        scope = Scope.Data_Schema;
                    else if (export_data && !export_schema)
                        scope = Scope.Data;
                    else if (!export_data && export_schema)
                        scope = Scope.Schema;

                    if (!scope.HasValue)
                    {
                        dbmi.AddError("Error finding how to export script for sqlserver.");
                        return;
                    }
                    this.ExportToSQLFiles(progressData, dbmi, source_filename, target_path, scope.Value, onlyuserrows: true, userid: staging_userid);
                }
            }
        }

        /// <summary>
        /// Copies the source to a stage file, upgrades the copy to CE 4.0 if needed, saves the
        /// source schema, then scripts the stage data.
        /// </summary>
        private void ExportToSQLFiles(StepProgressArgs<TLK_DataMigration> progressData, TLK_DataMigration dbmi, string source_filename, string target_path, Scope scope, bool onlyuserrows, int userid)
        {
            string stageSDF = null;

            Maintenance.ConnSqlServer_Migration.LogOK(dbmi, "Starging exporting data from source database, to SQL files");
            Configuration.SetLogQueries(true);
            // Both connection strings use the static password with their file as data source.
            var cs_source = GetCS(password, false, source_filename);
            stageSDF = Maintenance.ConnSqlServer_Migration.GetTempTimestampedFilename(null, "_", DBFileExt, EnumUtils.CommonShortDescr(DbMigrationFiles.sourceStage));
            var cs_stage = GetCS(password, false, stageSDF);
            try
            {
                // File.Copy without overwrite throws if the timestamped stage file already exists;
                // errors end the export with the exception recorded on dbmi.
                File.Copy(source_filename, stageSDF);
                Maintenance.ConnSqlServer_Migration.LogOK(dbmi, "Stage db created: " + stageSDF);
            }
            catch (Exception ex)
            {
                Maintenance.ConnSqlServer_Migration.LogError(dbmi, "Error creating stage db: " + ex.Message);
                dbmi.AddException("Error copying source db " + source_filename + " to " + stageSDF, ex);
                return;
            }


            progressData?.Increase(1);

            dbmi.SetStageDetails(stageSDF);



            var helper = new SqlCeHelper4();
            // The version is read from the source file, but only the stage copy is upgraded, so
            // the source file stays in its original format.
            var dbVersion = helper.DetermineVersion(source_filename);
            if (dbVersion != SQLCEVersion.SQLCE40)
            {
                Maintenance.ConnSqlServer_Migration.LogWarning(dbmi, "Database version expected SQL CE 4.0 and found " + dbVersion.ToString() + "Upgrading to SQL CE 4.0");
                try
                {
                    helper.UpgradeTo40(cs_stage);
                    Maintenance.ConnSqlServer_Migration.LogOK(dbmi, "Stage db upgraded to SQL CE 4.0");
                }
                catch (Exception ex)
                {
                    Maintenance.ConnSqlServer_Migration.LogError(dbmi, "Error upgrading stage db: " + ex.Message);
                    dbmi.AddException("Error upgrading source db " + source_filename + " to SQL CE 4.0", ex);
                    return;
                }
            }

            // serialize table schema
            Result<string> schema = SerializeTableSchema(cs_source);
            // The schema is serialized from the source file, before any later step alters the
            // stage copy.
            if (dbmi.Check(schema).HasErrors) return;
            string export_schema_file = Maintenance.ConnSqlServer_Migration.GetTempTimestampedFilename(null, "_", FileExt.sql, EnumUtils.CommonShortDescr(DbMigrationFiles.DbSchemas));
            // Overwrite is true, so an existing schema file of that name is replaced; SaveFile
            // reports problems through dbmi, checked on the next line.
            SaveFile(dbmi, DbMigrationFiles.DbSchemas, schema.Object, export_schema_file, true);
            if (dbmi.HasErrors) return;


            dbmi.SetStageDetails(null, null, export_schema_file);

            progressData?.Increase(5);
            Maintenance.ConnSqlServer_Migration.LogOK(dbmi, "Saved table schemas from source database");
            progressData?.Increase(5);

            // From here all work targets the stage copy, so the columns added for the migration
            // never touch the source file.
            cs_source = cs_stage;

            string data_file = Maintenance.ConnSqlServer_Migration.GetTempTimestampedFilename(null, "_", FileExt.sql, EnumUtils.CommonShortDescr(DbMigrationFiles.SQLScripts), scope.ToString());
            string info_file = Maintenance.ConnSqlServer_Migration.GetTempTimestampedFilename(null, "_", FileExt.txt, EnumUtils.CommonShortDescr(DbMigrationFiles.restults));
            // Only Scope.Data takes the user-data path; every other scope, the sqlite ones
            // included, scripts the stage database with Scope.DataStructure.
            if (scope == Scope.Data)
            {
                // progressData is dereferenced here, so the Data scope needs a non-null progress
                // object.
                progressData.SetTempMaxPercentDone(100);
                GenerateMigrationScriptUserDataOnly(progressData, dbmi, cs_source, data_file, info_file, userid);
            }
            else
            {
                using (var repo = new DB4Repository(cs_source))
                {
                    var generator = new Generator4(repo, data_file);
                    generator.ScriptDatabaseToFile(Scope.DataStructure);
                }
            }

        }

        /// <summary>
        /// Writes contents to filename, replacing an existing file only when overwrite is true;
        /// returns false and records the problem on dbmi otherwise.
        /// </summary>
        private bool SaveFile(TLK_DataMigration dbmi, DbMigrationFiles migrationfile, string contents, string filename, bool overwrite)
        {
            try
            {
                ConnBase.LogToAll(dbmi, $"Trying to save file for {EnumUtils.CommonShortDescr(migrationfile)}");
                if (File.Exists(filename))
                {
                    ConnBase.LogToAll(dbmi, "File already exists: " + filename);
                    if (overwrite == false)
                    {
                        string msg = "Overwrite is disabled and will not overwrite file: " + filename;
                        dbmi.AddError(msg);
                        ConnBase.LogToAll(dbmi, msg);

                        return false;
                    }
                    File.Delete(filename); ConnBase.LogToAll(dbmi, "Deleted existing export file: " + filename);
                }
                // The file was deleted or never existed at this point, so appending creates it
                // with exactly these contents.
                File.AppendAllText(filename, contents, Encoding.UTF8);
                ConnBase.LogToAll(dbmi, "File saved file");
            }
            catch (Exception ex)
            {
                dbmi.AddException("Error deleting file " + filename, ex);
                ConnBase.LogToAll(dbmi, "Error deleting file: " + ex.Message);
                return false;
            }
            return true;
        }

        #region stage tables
        /// <summary>
        /// Always asks the base for plain tables, never views, with no schema filter.
        /// </summary>
        public IEnumerable<Table> GetTables(string tablename = null, string cstring = null, bool nocache = false, StepProgressArgs<TLK_DataMigration> progressData = null)
        {
            return base.GetTables(null, TableTypeEnum.Table, tablename, cstring, nocache, progressData);
        }
        #endregion
        /// <summary>
        /// Builds the user-data migration script: adds tracking columns to the stage tables,
        /// optionally stores customer balances, writes each table's rows in foreign-key order to
        /// its own file, concatenates them and writes the report.
        /// </summary>
        private void GenerateMigrationScriptUserDataOnly(StepProgressArgs<TLK_DataMigration> progressData, TLK_DataMigration dbmi, string cs_source, string export_file, string report_file, int userid)
        {
            // Weights are percentages of TempMaxPercentDone; with 100 they are 15, 15, 40 and 1
            // points.
            decimal increaseStep1 = 15 * progressData.TempMaxPercentDone / 100m;
            decimal increaseStep2 = 15 * progressData.TempMaxPercentDone / 100m;
            decimal increaseStep3 = 40 * progressData.TempMaxPercentDone / 100m;
            decimal completeStep = 1 * progressData.TempMaxPercentDone / 100m;


            List<Table> exported_user_tables = new List<Table>();

            // Column additions go through the shared configured connection, aimed at the stage
            // database by passing cs_source.
            var cleanup = Configuration.conn;
            // Lowers the global debug level to Critical for the rest of the run; it is not
            // restored in this method.
            Configuration.DebugLevel = DebugLevel.Critical;

            (var usertables, var nouserTables, var tablesunexported) = this.GetUserTables(cs_source, progressData, dbmi);

            Maintenance.ConnSqlServer_Migration.LogOK(dbmi, "Found " + tablesunexported.Count.ToString() + " non-user tables in the database.");
            // All foreign keys of the user tables, flattened into one list used for ordering in
            // ExportByFKOrder.
            var relations = usertables.Where(x => x.TableForeignKeys != null && x.TableForeignKeys.Any()).SelectMany(x => x.TableForeignKeys).ToList();
            Maintenance.ConnSqlServer_Migration.LogOK(dbmi, "Found " + relations.Count.ToString() + " foreign key relationships in the database.");

            Maintenance.ConnSqlServer_Migration.LogOK(dbmi, "Starting generating migration scripts for user data only.");


            // Each table gets an equal share of the step, e.g. 15 points over 5 tables is 3 each;
            // no tables gives 0, avoiding a division by zero.
            decimal individualstep_done = nouserTables.Length == 0 ? 0 : increaseStep2 / nouserTables.Length;
            foreach (var table in nouserTables)
            {
                // Adds the user id, version id and source id columns to each table in the stage
                // database, then marks it for export.
                cleanup.AddUserIdVersionIdColumns(dbmi, table.Name, cs_source, userid, false, true);
                cleanup.AddSourceIdColumn(dbmi, tables: new[] { table }, cstring: cs_source, true);
                exported_user_tables.Add(table);
                if (progressData == null) continue;
                progressData.Increase(individualstep_done);
            }

            if (dbmi.SaveCustomerBalances)
            {

                dbmi.Details?.AddAdditionalInfo(AdditionalInfoEnum.IncludeCustomerBalances);

                Log.WriteLine($"Calculating all customers current balances.");
                var res_calc_balances = tornevo.Core.API.Customers.GetCustomersBalances();
                // Balances are computed and then saved into the stage database; any error from
                // either call ends the method.
                if (dbmi.Check(res_calc_balances).HasErrors) return;

                var res_balances = SupportCore.SaveCustomersBalances(res_calc_balances.Object, -199, cs_source);
                if (dbmi.Check(res_balances).HasErrors) return;
            }

            Encoding encoding = Encoding.UTF8;

            string export_fullpathwithoutextension = export_file.GetFullPathWithoutExtension();
            List<string> exported = new List<string>();

            // One repository and generator serve the whole loop; tables are visited in the order
            // the repository lists them.
            using (DB4Repository repo = new DB4Repository(cs_source))
            {
                var generator = new Generator4(repo, export_file);

                Helper.FinalFiles = string.Empty;
                List<string> tables_data = repo.GetAllTableNames();

                int tables_data_cc = tables_data.Count;
                decimal individualstep_done2 = tables_data_cc == 0 ? 0 : increaseStep3 / tables_data_cc;

                foreach (var tablename in tables_data)
                {
                    // Names are matched case-insensitively; tables not marked for export are
                    // collected as unexported once each.
                    Table currentTable = exported_user_tables.FirstOrDefault(x => x.Name.EqNoCase(tablename));
                    if (currentTable != null)
                        ExportByFKOrder(dbmi, generator, currentTable, exported, tablesunexported, relations, export_fullpathwithoutextension, encoding);
                    else if (!tablesunexported.ContainsNoCase(tablename))
                        tablesunexported.Add(tablename);

                    if (progressData == null) continue; ;
                    progressData.Increase(individualstep_done2);

                }
                // Hands the collected unexported names to the generator as its exclusion list.
                generator.ExcludeTables(tablesunexported.ToArray());
            }
            try
            {
                // The per-table record counts written by LogRecordsFromScriptFile are stored on
                // dbmi when the log exists.
                FileInfo fi_info = new FileInfo(export_fullpathwithoutextension + "-results.log");
                if (fi_info.Exists)
                    dbmi.ExportScriptStats = File.ReadAllText(fi_info.FullName);
                List<string> allCommandsInSingleScript = new List<string>();
                // Rebuilds each per-table file name from the same prefix and table name as
                // ExportByFKOrder, in export order, so referenced tables precede the tables that
                // reference them.
                foreach (var exportedTable in exported)
                {
                    string include = FilenameUtils.GetFilename(export_fullpathwithoutextension + "-" + exportedTable, FileExt.txt, acceptFirstExisting: true, postfixOption: PostfixOption.Default);
                    allCommandsInSingleScript.Add(include);
                }


                // The target is deleted first so the concatenation writes a fresh file.
                if (File.Exists(export_file))
                {
                    Log.WriteLine($"Export file already exists: " + export_file);
                    File.Delete(export_file);
                    Log.WriteLine($"Deleted existing export file: " + export_file);
                }
                allCommandsInSingleScript.ConcatenateFilesText(export_file, appendToTarget: false, encoding);
                dbmi.SetStageDetails(null, export_file);
                Maintenance.ConnSqlServer_Migration.LogOK(dbmi, "SQL script written to: " + export_file);

                // The report covers the tables that received the tracking columns and is read from
                // the stage database.
                WriteReportToFile(dbmi, nouserTables, report_file, cs_source);
                if (dbmi.HasErrors) return;

                dbmi.SetStageDetails(null, null, null, report_file);


                Maintenance.ConnSqlServer_Migration.LogOK(dbmi, "Data migration records report written to: " + report_file);
                if (progressData == null) return; ;
                progressData.SetComplete(completeStep);
            }
            catch (Exception ex)
            {
                // Failures here are only logged; nothing is added to dbmi, so callers see no error
                // on it.
                Maintenance.ConnSqlServer_Migration.LogError(dbmi, "Error writing SQL script to " + export_file + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Marks rows matching where_conditions as excluded by setting their source id to -1, then
        /// does the same to rows in related tables that match the collected keys.
        /// </summary>
        private Result ExcludeRecords(TLK_DataMigration dbmi, List<TableIndexFK> allrelations, ConnBase c, string table, string sourceId, string primaryKey, string where_conditions, string cs)
        {
            Result res = new Result();
            try
            {

                int count_updated = c.ExecuteScript(
                    new[] {
                        $"UPDATE [{table}]",
                        $"SET {sourceId} = -1",
                        $"WHERE {where_conditions}" }.ToText(" "),
                    cstring: cs);

                ConnBase.LogToAll(dbmi, $"Updating {sourceId} = -1 where {where_conditions} for table '{table}': {count_updated} records will be excluded.");

                // Collects the matching primary keys; a value that is not a string parsable as int
                // becomes -1.
                var recs = c.QueryScriptList(
                    new[] {
                        $"SELECT {primaryKey}",
                        $"FROM [{table}]",
                        $"WHERE {where_conditions}" }.ToText(" "),
                    null, cstring: cs).SelectToList(p =>
                    p.ContainsKey(primaryKey) ? (p[primaryKey] is string s && int.TryParse(s, out int i) ? i : -1) : -1);

                // Uses the relations whose ReferenceTable is this table, and updates each
                // relation's REFERENCED_TABLE_NAME column values.
                var foreignkeys_to_update = allrelations.Where(x => x.ReferenceTable?.Name.EqNoCase(table) == true).ToList();
                foreach (var fk in foreignkeys_to_update)
                {
                    string reference_table = fk.REFERENCED_TABLE_NAME;
                    var dbmeta = tornevo.Core.ORM.Model.ORMObject.GetDBMetadata(reference_table);
                    string fk_sourceId = dbmeta.PrimaryKeySourceField;
                    string reference_field = fk.REFERENCED_COLUMN_NAME;
                    // A relation missing the table, the column or a source id field in the
                    // metadata is skipped.
                    if (string.IsNullOrEmpty(reference_table) || string.IsNullOrEmpty(reference_field) || string.IsNullOrEmpty(fk_sourceId)) continue;
                    const int MaxChunkSize = 100;
                    int count_total = 0;
                    // Keys go into IN lists of at most 100, e.g. 250 keys give updates of 100, 100
                    // and 50.
                    foreach (var recs_chunk in recs.Chunk(MaxChunkSize))
                    {
                        count_total += c.ExecuteScript(
                                new[] {
                                    $"UPDATE [{reference_table}]",
                                    $"SET {fk_sourceId} = -1",
                                    $"WHERE {reference_field} IN ({recs_chunk.ToText(",")})" }.ToText(" "),
                                cstring: cs);
                        ConnBase.LogToAll(dbmi, $"Updating {fk_sourceId} = -1 for {MaxChunkSize} records for table '{reference_table}'.");
                    }
                    ConnBase.LogToAll(dbmi, $"Update completed for table '{reference_table}': {count_total} total records updated.");

                }
            }
            catch (Exception ex)
            {
                // Any failure is returned as an exception on the result rather than thrown.
                res.AddException("Error excluding records", ex);
            }
            return res;
        }



        /// <summary>
        /// Builds the migration record report for the given tables, serializes it to indented JSON
        /// and saves it over report_file.
        /// </summary>
        private void WriteReportToFile(TLK_DataMigration dbmi, Table[] usertables, string report_file, string cs_source)
        {
            var res_report = Maintenance.ConnSqlServer_Migration.DataMigrationRecordsReport(usertables, dbmi.EntityId, cs_source);
            if (dbmi.Check(res_report).HasErrors) return;
            var report = res_report.Object?.GetRecords();
            // A null report writes nothing and adds no error.
            if (report != null && report.JsonDefaultSerialize(true) is Result<string> res_serialize)
            {
                if (dbmi.Check(res_serialize).HasErrors) return;

                string serialized_report = res_serialize.Object;
                if (serialized_report != null)
                {
                    SaveFile(dbmi, DbMigrationFiles.restults, serialized_report, report_file, true);
                    if (dbmi.HasErrors) return;
                }
                else
                {
                    // A null serialized string is recorded as an error on dbmi.
                    dbmi.AddError("Error deserializing data migration report.");
                }

            }
        }

        /// <summary>
        /// Exports a table only after every table it references, using an explicit stack as a
        /// depth-first walk over the foreign keys.
        /// </summary>
        private void ExportByFKOrder(TLK_DataMigration dbmi,
            Generator4 generator,
            Table table,
            List<string> exported,
            List<string> excluded,
            List<TableIndexFK> allrelations,
            string export_fullpathwithoutextension,
            Encoding encoding = null)
        {
            try
            {
                if (encoding == null) encoding = Encoding.UTF8;
                // A table already in the excluded list is skipped without touching its references.
                if (excluded.ContainsNoCase(table.Name))
                {
                    string logmsg = $"Skipping export of table: {table.Name}";
                    Maintenance.ConnSqlServer_Migration.LogOK(dbmi, logmsg);
                    return;
                }

                StringBuilder sqlData = new StringBuilder();
                Stack<Table> stack = new Stack<Table>();
                stack.Push(table);
                while (stack.Count > 0)
                {
                    // Peeks rather than pops: the table stays on the stack until all its
                    // references are handled.
                    var currentTable = stack.Peek();
                    var relations = allrelations.Where(x => x.TABLE_NAME.EqNoCase(currentTable.Name)).Select(x => x.ReferenceTable).ToList();
                    bool innerContinue = false;
                    // Pushes the first referenced table that is not exported, not already on the
                    // stack and not excluded; the stack check stops cycles from looping forever.
                    foreach (Table table_relation in relations)
                    {
                        var reftableName = table_relation.Name;
                        if (reftableName != null)
                        {
                            if (!exported.ContainsNoCase(reftableName))
                                if (!stack.Any(x => x.Name.EqNoCase(reftableName)))
                                    if (!excluded.ContainsNoCase(reftableName))
                                    {
                                        stack.Push(table_relation);
                                        innerContinue = true;
                                        break;
                                    }
                        }
                    }

                    // Restarts with the newly pushed table; e.g. Invoices referencing Customers
                    // referencing Countries exports Countries, then Customers, then Invoices.
                    if (innerContinue) continue;

                    // A table without a primary key field in its metadata is added to the excluded
                    // list and never exported.
                    string primaryKeyField = currentTable?.DBMetaData?.PrimaryKeyField;
                    if (primaryKeyField != null)
                    {
                        if (!exported.ContainsNoCase(currentTable.Name))
                        {
                            string whereClause = GetUserRecordsWhereClause(currentTable?.DBMetaData);

                            Helper.FinalFiles = string.Empty;
                            // FinalFiles is cleared first, then only rows passing the user-records
                            // filter are generated, as data with no schema.
                            generator.GenerateTableContent(tableName: currentTable.Name, origin_IsWinCe: false, dataOnly: true, filter: whereClause);

                            string tableDataPath = FilenameUtils.GetFilename(export_fullpathwithoutextension + "-" + currentTable.Name, FileExt.txt, acceptFirstExisting: false, postfixOption: PostfixOption.Default);
                            string logFile = export_fullpathwithoutextension + "-results.log";

                            // Generated .sql files matching the export prefix are merged into the
                            // per-table text file when the generator reports any generated files.
                            var generatedFilesLoaction = (export_fullpathwithoutextension + "*").WithFileExt(FileExt.sql, true, false);

                            if ((generator.GeneratedFiles as string[])?.Where(x => !string.IsNullOrEmpty(x)).ToArray()?.Any() ?? false)
                            {
                                generatedFilesLoaction.ConcatenateFilesText(tableDataPath,
                                    appendToTarget: false,
                                    encoding);
                            }

                            // Any script text the generator holds in memory is appended after the
                            // merged files.
                            var add_scripntext = generator.GeneratedScript;
                            if (add_scripntext != null && !string.IsNullOrEmpty(add_scripntext))
                                File.AppendAllText(tableDataPath, generator.GeneratedScript, encoding);

                            LogRecordsFromScriptFile(currentTable.Name, logFile, tableDataPath, whereClause);
                            string logmsg = $"Registering for export: {currentTable.Name}";
                            Maintenance.ConnSqlServer_Migration.LogOK(dbmi, logmsg);
                            // Recording the name prevents a second export when another table
                            // references this one later.
                            exported.Add(currentTable.Name);
                        }
                        else
                        {
                            string logmsg = $"Skipping already exported table: {currentTable.Name}";
                            Maintenance.ConnSqlServer_Migration.LogOK(dbmi, logmsg);
                        }

                    }
                    else
                    {
                        if (!excluded.ContainsNoCase(currentTable.Name)) excluded.Add(currentTable.Name);
                        string logmsg = $"Skipping export of table: {currentTable.Name}";
                        Maintenance.ConnSqlServer_Migration.LogOK(dbmi, logmsg);
                    }
                    stack.Pop();
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine($"Error processing table for export: {table.Name}");
                Log.Exc(ex);


                // After logging, the exception propagates, ending the export of the remaining
                // tables.
                throw;
            }
            return;
        }


        /// <summary>
        /// Logs the records counts for a given table in a .sql script export file, compared to what exists in the database
        /// </summary>
        /// <param name="tableName">The name of the table.</param>
        /// <param name="logFile">The log file containing the results.</param>
        /// <param name="sqlFile">The SQL file containing the table script.</param>
        /// <param name="whereClause">The where clause to filter the records for the count in the database.</param>
        private void LogRecordsFromScriptFile(string tableName, string logFile, string sqlFile, string whereClause = null)
        {
            // The script file is made to exist so the count below works even when nothing was
            // generated.
            sqlFile.EnsureFilenameExists();
            // Each occurrence of "INSERT INTO" is counted as one scripted row.
            LocInFile[] insert_labels = sqlFile.FindAllTextInFile("INSERT INTO");
            // Builds a SELECT that reports the database count under the same filter next to the
            // script count, flagging 'ERROR' on mismatch; e.g. 3 inserts against 4 matching rows
            // gives ERROR. Each entry is followed by a UNION ALL line.
            string[] CMD_logRecordCount = [
                $"SELECT " +
                        $"'{tableName}' as [table] " +
                        $",COUNT(*) as [total_in_db] " +
                        $",{insert_labels.Length} as [total_in_script] " +
                        $",CASE WHEN COUNT(*) <> {insert_labels.Length} THEN 'ERROR' ELSE '' END as [validation] " +
                    $"FROM {tableName} WHERE {whereClause}",
                $"UNION ALL"
            ];
            // Appended to the results log that GenerateMigrationScriptUserDataOnly later reads
            // into ExportScriptStats.
            Log.WriteLine(CMD_logRecordCount.ToTextLines(), false, logFile);
        }
        #endregion

        /// <summary>
        /// Reads the CE file format version with a new helper on each call.
        /// </summary>
        private SQLCEVersion DetermineVersion(string dbfilename) => new SqlCeHelper4().DetermineVersion(dbfilename);

        /// <summary>
        /// Returns the plan from the current default connection, optionally compacting the database
        /// first.
        /// </summary>
        public Result<(decimal seconds, string planxml)> GetExecutionPlan(string query, bool rebuild = false, bool formatted = true)
        {

            var file = GetFullDBFilename(this.DBFilename);

            string cs = Configuration.conn.GetCS();

            IRepository repo;
            repo = new DB4Repository(cs);

            // With rebuild set, CompactDB receives the connection string, compacting unless
            // verification rejects it and applying any pending NewPassword.
            if (rebuild)
            {
                //rebuild
                CompactDB(cs);
            }
            // Plan extraction is shared with the Sqlite connection, working over the CE
            // repository.
            return ConnSqlite.GetExecutionPlan(repo, query, formatted);
        }



        /// <summary>
        /// Lists foreign keys with their columns, the referenced table's primary key column and any
        /// column of the referencing table whose name matches '%_visible'; either filter is added
        /// only when its argument is non-null.
        /// </summary>
        protected override string Query_GetTableFKs(string table, string referencedtable, string schema = null) =>
            $@"
SELECT		CONSTRAINT_TABLE_NAME as TABLE_NAME,
			      CU.COLUMN_NAME as COLUMN_NAME,
			      FK_V.COLUMN_NAME as COLUMN_VISIBLE,
			      RC.CONSTRAINT_NAME as CONSTRAINT_NAME, 
			      UNIQUE_CONSTRAINT_TABLE_NAME as REFERENCED_TABLE_NAME,
			      PK_CU.COLUMN_NAME as REFERENCED_COLUMN_NAME
FROM 		    INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS as RC
INNER JOIN 	INFORMATION_SCHEMA.KEY_COLUMN_USAGE as CU 
on			    CU.CONSTRAINT_NAME = RC.CONSTRAINT_NAME
INNER JOIN 	INFORMATION_SCHEMA.TABLE_CONSTRAINTS as TC 
on			    TC.CONSTRAINT_TYPE = 'PRIMARY KEY' 
AND			    TC.TABLE_NAME = UNIQUE_CONSTRAINT_TABLE_NAME
INNER JOIN 	INFORMATION_SCHEMA.KEY_COLUMN_USAGE as PK_CU 
on			    PK_CU.CONSTRAINT_NAME = TC.CONSTRAINT_NAME
LEFT JOIN 	INFORMATION_SCHEMA.COLUMNS as FK_V 
on			    FK_V.TABLE_NAME = CU.TABLE_NAME 
AND			    FK_V.COLUMN_NAME like '%_visible'
WHERE 		  1 =1 { (table != null ? " AND CONSTRAINT_TABLE_NAME = '" + table.Replace("'", "''") + "'" : "")}
AND         1 =1 { (referencedtable != null ? " AND UNIQUE_CONSTRAINT_TABLE_NAME = '" + referencedtable.Replace("'", "''") + "'" : "")}
ORDER BY 	  CONSTRAINT_TABLE_NAME, UNIQUE_CONSTRAINT_TABLE_NAME, CU.COLUMN_NAME";

        /// <summary>
        /// Extra flags recorded on migration details; IncludeCustomerBalances is added when
        /// customer balances are saved with the export.
        /// </summary>
        public enum AdditionalInfoEnum
        {
            [Common("IncludeCustomerBalances", "IncludeCustomerBalances")]
            IncludeCustomerBalances = 10,
        }
    }

}
