/*
 * Manages a local SQL Server Compact (.sdf) database file. It builds connection strings by
 * splicing a password into strings kept in application settings, and wraps SqlEngine to verify,
 * repair, compact and re-password the file. Password lives in a static field shared by every
 * instance, and setting it rewrites the saved connection string through GetCS. CheckIfSQLDB is the
 * main verification path: it can prompt for a new owner password, re-encrypt with the trial
 * password, or verify a temporary copy. Record deletion adds child-relation checks and a cascade
 * before calling the base class, and export scripts an upgraded copy of the file into a .sql file.
 */
using alneria.Connectivity;
using alneria.API.Admin;
using tornevo.Core.Registration;
using tornevo.Core.Properties;
using alneria.API;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;




using System.Data.Common;
using System.Data.SqlServerCe;
using tornevo.Core.API;
using tornevo.Core.Sql;
using tornevo.Core.ORM.Model;

using ErikEJ.SqlCeScripting;

namespace tornevo.Core {
    public class Conn : ConnSql, IConnSingleFile {

        /// <summary>
        /// Sets the static ConnBase.DatabaseKind on every construction, then chooses the Db backend
        /// from ConnBase.RemoteDB, so that flag must be set before any Conn is built.
        /// </summary>
        public Conn() {
            ConnBase.DatabaseKind = DatabaseKindEnum.MicrosoftAccess;
            if (ConnBase.RemoteDB) this.Db = new MSSqlServerDb();
            else this.Db = new MSSqlCeDb();
        }

        /// <summary>
        /// Static, so every Conn shares one password; the private ExportToSQLFiles passes it to
        /// GetCS directly instead of going through the Password property.
        /// </summary>
        static string password = "";
        /// <summary>
        /// Returns a ConnSqlServer when ConnBase.RemoteDB is set and a Conn otherwise, using the
        /// same flag the constructor checks.
        /// </summary>
        public static alneria.Connectivity.ConnBase Create() {
            
            if (ConnBase.RemoteDB)
                return new ConnSqlServer();
            
            else
                return new Conn();
        }

        /// <summary>
        /// With the default extension this is "DB.sdf". A subclass that overrides DBFile_Extension
        /// changes this name and DB_INITFilename together.
        /// </summary>
        public virtual string DBFilename { get { return "DB" + DBFile_Extension; } }

        public virtual string DB_INITFilename { get { return "DB_INIT" + DBFile_Extension; } }
        public virtual string DBFile_Extension { get { return ".sdf"; } }

        // Properties
        public override string Password {
            get {
                return password;
            }
            // The equality check means assigning the current value does not rewrite the setting.
            // GetCS reads Password, which already returns the new value once the field is
            // assigned.
            set {
                // care with infinite loops
                if (password != value) { password = value; Properties.Settings.Default.ConnectionString = GetCS(); }
            }
        }

        /// <summary>
        /// Returns the first non-null of ConnBase.hardcoded_cred and UserRegInfo.AWSIAM, or "-1"
        /// when both are null.
        /// </summary>
        public static string GetCredentials() {
            return alneria.Connectivity.ConnBase.hardcoded_cred ??
                Registration.UserRegInfo.AWSIAM ?? "-1";
        }

        /// <summary>
        /// Appended after the password in every connection string built by the four-argument GetCS.
        /// </summary>
        private static string suffix = "Persist Security Info=True;Max Database Size=4091";
        
        /// <summary>
        /// using password.
        /// </summary>
        /// <returns></returns>
        public override string GetCS(bool usetrialpass = false, string datasource = null) {
            // Delegates with the current shared Password and the default trial password.
            return GetCS(Password, usetrialpass, datasource);
        }
        public override string GetCS_INIT() {


            
            // The settings string must contain ";Password=", or IndexOf returns -1 and Substring
            // throws. Everything after the password is dropped. For example, "Data
            // Source=x.sdf;Password=abc;Max Database Size=4091" becomes "Data
            // Source=x.sdf;Password=TRIAL_DB_PASSWORD;Persist Security Info=True", without the
            // size limit that GetCS adds.
            string cs = string.Format("{0}", Properties.Settings.Default.DB_INITConnectionString);
            cs = cs.Substring(0, cs.IndexOf(";Password=")) + ";Password=TRIAL_DB_PASSWORD;" + "Persist Security Info=True";

            return cs;
        }

        /// <summary>
        /// using password.
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public override string GetCS(string password, bool usetrialpass = false, string datasource = null, string trialpassword = "TRIAL_DB_PASSWORD") {
            // use OtherDatasource if not overwritten
            if (OtherDatasource != null && datasource == null) datasource = OtherDatasource;

            // An explicit datasource replaces only the Data Source part. The settings string is
            // kept from ";Password" onward, so "Data Source=a.sdf;Password=p;..." with datasource
            // "b.sdf" becomes "Data Source=b.sdf;Password=p;...".
            string cs_SDF = Properties.Settings.Default.DBConnectionString;
            if (datasource != null) {
                cs_SDF = "Data Source=" + datasource + Properties.Settings.Default.DBConnectionString.Substring(Properties.Settings.Default.DBConnectionString.IndexOf(";Password"));
            }
            // The string is cut at ";Password=" again and rebuilt. When
            // ShouldUseTrialPass(usetrialpass, password) is true, trialpassword replaces the given
            // password. The suffix is appended in either case, so any other options in the
            // settings string are lost.
            cs_SDF = cs_SDF.Substring(0, cs_SDF.IndexOf(";Password=")) + ";Password=" + (ShouldUseTrialPass(usetrialpass, password) ? trialpassword : password) + (ConnBase.Encrypt && !ShouldUseTrialPass(usetrialpass, password) ? ";" + suffix : ";" + suffix);
            return cs_SDF;
        }
        /// <summary>
        /// The "as" cast gives null when the AppDomain has no string "DataDirectory"; Path.Combine
        /// then throws ArgumentNullException in GetFullDBFilename.
        /// </summary>
        private string datadirectory =>
            AppDomain.CurrentDomain.GetData("DataDirectory") as string;

        /// <summary>
        /// OtherDatasource is returned as it is only when no file name is passed. Otherwise the
        /// path is DataDirectory\Data\name, for example "C:\App\Data\DB.sdf" for DataDirectory
        /// "C:\App".
        /// </summary>
        public virtual string GetFullDBFilename(string dbfilename = null) {
            if (dbfilename == null) {
                if (OtherDatasource != null) return OtherDatasource;
                dbfilename = DBFilename;
            }
            return Path.Combine(datadirectory, "Data", dbfilename);
        }

        /// <summary>
        /// Uses cs when given and falls back to GetCS(). repairoption is cast straight to the
        /// RepairOption enum. Object holds the Verify result after the repair. Any exception
        /// becomes an error message, and Object keeps its default.
        /// </summary>
        public Result<bool> RepairLocalDB(string cs, int repairoption = 1) {
            var r = new Result<bool>();
            string cs_SDF = cs ?? GetCS();
            try {
                SqlEngine engine = new SqlEngine(cs_SDF);
                engine.Repair(null, (RepairOption)repairoption);
                r.Object = engine.Verify();
            } catch (Exception ex) {
                r.AddError(ex.Message);
                return r;
            }
            return r;
        }

        public void ChangeDBPassword(string currentSDF, string currentpassword, string newpassword) {
            
            // Keeps only the part of currentSDF before ";Password=" and appends currentpassword
            // with nothing after it, so the engine opens the file with the old password.
            string cs_SDF = currentSDF.Substring(0, currentSDF.IndexOf(";Password=")) + ";Password=" + currentpassword;
            SqlEngine engine_sdf = new SqlEngine(cs_SDF);
            string newcs_sdf = null;
            // Compact receives a connection string carrying the new password only when one is
            // given; otherwise null is passed.
            if (!string.IsNullOrEmpty(newpassword)) {
                newcs_sdf = "Data Source=; Password =" + newpassword + ";";
            }

            try {
                // Exceptions from Compact are caught and discarded, so the method returns normally
                // either way.
                engine_sdf.Compact(newcs_sdf);
            }
            catch {
            }
        }

        // Methods
        public virtual void CompactDB(string SDF, bool throwexception = false) {
            // Opens the engine with the caller's connection string; the target password comes from
            // the base class's NewPassword.
            SqlEngine engine_sdf = new SqlEngine(SDF);
            /*this new password*/
            string newcs_sdf = null;

            if (!string.IsNullOrEmpty(NewPassword)) {
                newcs_sdf = "Data Source=; Password =" + NewPassword + ";";
            }
            try {
                engine_sdf.Compact(newcs_sdf);
            }
            catch(Exception) {
                if (throwexception) throw;
            }

            // Runs after Compact whether or not it succeeded, unless the exception was rethrown.
            // Setting Password rewrites the saved connection string, and clearing NewPassword
            // keeps the next compaction from applying it again.
            if (NewPassword != "") {
                Password = NewPassword;
                NewPassword = "";
            }

        }

        public static bool UpgradeToCurrentVersion(string version, string SDF, string fulldbname) {
            // The result of Deployment.IsFirstRun is discarded and the method reports true.
            Deployment.IsFirstRun(SDF, fulldbname);
            return true;
        }

        public static void ResetRemoteServerConnectionString() {
            // Blanks the Server value of the remote connection string, logs it, then persists all
            // settings with Save.
            Properties.Settings.Default.DBConnectionStringRemote = ConnBase.ReplaceConnectionStringValue(Properties.Settings.Default.DBConnectionStringRemote, "Server", "");
            Log.WriteLine("Remote server connection string reset.", true, null);
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Checks if db is encrypted/accepts a specific password.
        /// </summary>
        /// <param name="cstring"></param>
        /// <param name="silent"></param>
        /// <param name="askforpassifneeded"></param>
        /// <param name="iffails_validatetemp">if the DB fails verification, verify a temporary copy of the DB file with the current connection settings.</param>
        /// <returns></returns>
        public virtual bool CheckIfSQLDB(string cstring, bool silent = false, bool askforpassifneeded = true, string dbfilename = null, bool iffails_validatetemp = false) {
            // Any exception anywhere in the method, including during prompts, lands in the final
            // catch and returns false.
            try {
                SqlEngine engine_sdf = new SqlEngine(cstring);
                // A successful Verify means the file opened with the password in cstring, and the
                // method returns true.
                if (!engine_sdf.Verify()) {

                    // When not silent, the user is warned. When askforpassifneeded is also true,
                    // the user is prompted repeatedly until the input is blank.
                    if (!silent) {
                        Configuration.Out.ShowError(API.Resource1.Support_DB_PASSWORD_IS_NOT_FROM_OWNER);

                        if (askforpassifneeded) {
                            string pass = null;
                            while (!string.IsNullOrWhiteSpace(pass =
                                Configuration.Out.ShowInputBox(string.Format(API.Resource1.Support_EnterNewDBPass, Configuration.app_name),
                                $"{API.Resource1.Common_Warning} :: {API.Resource1.Support_PasswordChange}", null, false))) {

                                // Each password entered is tried with SupportCore.ChangeDBOwner on
                                // dbfilename, or on the default file under app_data_dir. When that
                                // finishes, the dialog is shown and the whole check restarts with
                                // iffails_validatetemp off. Otherwise its first result item is
                                // shown and the prompt repeats.
                                var changeres = SupportCore.ChangeDBOwner(dbfilename ?? Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename), pass);
                                if (changeres.Finished) {
                                    Configuration.Out.ShowDialog(changeres.Success, "");
                                    return CheckIfSQLDB(cstring, silent, askforpassifneeded, dbfilename, false);
                                }
                                Configuration.Out.ShowDialog(changeres.Items.First());
                            }
                        }
                    }





                    // Second engine on the same string. engine_sdf is verified once more before
                    // engine_sdf2 compacts the file to the trial password. Any failure there
                    // returns false.
                    if (ShouldUseTrialPass(false)) {
                        SqlEngine engine_sdf2 = new SqlEngine(cstring);
                        /*this new password*/
                        string newcs_sdf = "Data Source=; Password =TRIAL_DB_PASSWORD;";

                        try {
                            if (!engine_sdf.Verify()) return false;

                            // encrypt db automatically
                            engine_sdf2.Compact(newcs_sdf);
                        }
                        catch {
                            // they use it as a check, sometimes we just want to make sure it won't crash
                            // so just return false and continue...
                            return false;
                        }

                        // After compaction the original cstring must still open a connection
                        // through the global Db backend; only a successful Open returns true.
                        try {
                            System.Data.Common.DbConnection conn = Configuration.conn.Db.DbConnection(cstring);
                            conn.Open();
                            conn.Close();

                            return true;
                        }
                        catch {
                            return false;
                        }


                    }

                    // Copies the file into app_temp_dir as "<name>.temp", overwriting an earlier
                    // copy. It verifies the copy with the current shared password through GetCS
                    // and returns that result. Failure to delete the copy is ignored.
                    if (iffails_validatetemp) {
                        if (!string.IsNullOrWhiteSpace(dbfilename) && System.IO.File.Exists(dbfilename)) {
                            var srcfile = Path.GetFileName(dbfilename);
                            var fulltempdbname = Path.Combine(Configuration.app_temp_dir, srcfile + ".temp");
                            System.IO.File.Copy(dbfilename, fulltempdbname, true);
                            var tempcs = Configuration.conn.GetCS(false, fulltempdbname);
                            var newtempengine = new SqlEngine(tempcs);
                            var tempengine_passes = newtempengine.Verify();
                            try { System.IO.File.Delete(fulltempdbname); } catch { }

                            return tempengine_passes;
                        }
                    }
                    return false;
                }


                return true; // if this engine parses, then the current db has gotten the right password
            } catch {
                return false;
            }
        }

        public static DataSet1 DataSet1 = new DataSet1();

        /// <summary>
        /// Checks and cascades run only for primary_key above 1, so null, 0 and 1 go straight to
        /// the base delete.
        /// </summary>
        public override Result DeleteLocalRecord(string table, string primary_key_field, int? primary_key = null, string where = null, bool cascade = false, bool harddelete = false, bool donttouch = false, bool checkchildrenrecords = false, string cstring = null) {
            var res = new Result();
            Dict[] childrenrelations = null;
            if (primary_key > 1 && checkchildrenrecords) {
                childrenrelations = GetChildrenRelations(table);
                foreach (var rel in childrenrelations) {
                    // Operator precedence makes this block InvoiceItems children only when the
                    // table is Items, but Invoices children for any table.
                    if (table == "Items" && rel["FK_table"].ToString() == "InvoiceItems" || rel["FK_table"].ToString() == "Invoices") {
                        // Looks for visible child rows pointing at this key. On a hit, it loads
                        // the matching invoice by the child's invi_code and returns an error
                        // carrying the invoice preview, without deleting anything.
                        Dict d = Configuration.conn.SelectLocalRecord(rel["FK_table"].ToString(), $"{rel["FK_visible"].ToString()} = 1 and {rel["FK_column"]?.ToString()} = {primary_key.ToString()}", null, null, cstring);
                        if (d.Count > 0) {
                            string invoiceCode = null;
                            Dict invoice = Configuration.conn.SelectLocalRecord("Invoices", "invi_code = " + d["invi_code"]?.ToString(), null, null, cstring);
                            invoiceCode = VoucherDetail.GetInvoicePreview(invoice);
                            res.Items.Add(new ResultItem(null, null, null, null) {
                                Message = Resource1.Common_This_record_cannot_be_deleted_because_is_already_in_use                                , Message2 = invoiceCode
                            });
                            return res;
                        }
                    }
                }
            }
            // Cascades only when the table exists in a fresh DataSet1. Each child's key field is
            // derived from FK_visible, for example "invi_visible" becomes "invi_code". The
            // recursive call passes key 0 with a where filter, so it skips these checks and its
            // own cascade, and the cascade goes one level deep.
            if (primary_key > 1 && cascade && new DataSet1().Tables[table] != null) {
                if (childrenrelations == null) childrenrelations = GetChildrenRelations(table);
                foreach (var rel in childrenrelations) {
                    var fktable = rel["FK_table"].ToString();
                    var fkvisible = rel["FK_visible"].ToString().Replace("_visible", "_code");
                    DeleteLocalRecord(fktable, fkvisible, 0, $"{rel["FK_visible"].ToString()} = 1 and {rel["FK_column"]?.ToString()} = {primary_key.ToString()}", cascade, harddelete, donttouch, checkchildrenrecords, cstring);
                }
            }


            // The record itself is deleted by the base class after any child deletions.
            return base.DeleteLocalRecord(table, primary_key_field, primary_key, where, cascade, harddelete, donttouch, checkchildrenrecords, cstring);
        }

        public override List<KeyValuePair<string, CustomField>> LoadCustomFields() {
            // Returns null rather than an empty list when there is no local database file.
            if (!Deployment.LocalDBexists()) return null;
            return base.LoadCustomFields();
        }

        public override alneria.Connectivity.Dict[] GetChildrenRelations(string pk_table) {
            // Substitutes the table name into the foreign-key query and runs it on the global
            // Configuration.conn. The rows supply the FK_table, FK_column and FK_visible keys read
            // by DeleteLocalRecord.
            return Configuration.conn.QueryScriptList(string.Format(SqlCeQueries.tables_fk_sqlcedb, pk_table));
        }

        public bool NeedUserPassword() {
            // Verifies silently with a connection string that may carry the trial password;
            // because silent is true, no prompt is shown.
            return CheckIfSQLDB(Configuration.conn.GetCS(usetrialpass: true), true, true);
        }

        public bool DBFileExists(string fulldbname) {
            FileInfo fi = new FileInfo(fulldbname);
            // A zero-length file counts as missing.
            if (fi.Exists && fi.Length > 0) return true;
            return false;
        }

        
        /// <summary>
        /// Export local DB to sql script files.
        /// </summary>
        /// <param name="source_filename"></param>
        /// <param name="target_path"></param>
        /// <param name="export_schema"></param>
        /// <param name="export_data"></param>
        /// <returns></returns>
        ///
        public override Result<string> ExportToSQLFiles(string source_filename, string target_path, bool for_sqlite, bool for_sqlserver, bool export_schema = true, bool export_data = true) {
            var res = new Result<string>();
            Scope? scope = null;
            // for_sqlite wins when both targets are set. If both export flags are false, no scope
            // matches and an error is returned. If neither target is set, an empty result with no
            // error is returned.
            if (for_sqlite) {
                if (export_data && export_schema) scope = Scope.SchemaDataSQLite;
                else if (export_data && !export_schema) scope = Scope.DataOnly;
                else if (!export_data && export_schema) scope = Scope.SchemaSQLite;
                if (scope == null) {
                    res.AddError("Error finding how to export script for sqlite.");
                    return res;
                }

                var res2 = ExportToSQLFiles(source_filename, target_path, scope.Value);


                return res2;

            }

            else if (for_sqlserver) {
                if (export_data && export_schema) scope = Scope.SchemaData;
                else if (export_data && !export_schema) scope = Scope.DataOnlyForSqlServer;
                else if (!export_data && export_schema) scope = Scope.Schema;

                if (scope == null) {
                    res.AddError("Error finding how to export script for sqlserver.");
                    return res;
                }

                var res2 = ExportToSQLFiles(source_filename, target_path, scope.Value);


                return res2;
            }
            return res;
        }

        private Result<string> ExportToSQLFiles(string source_filename, string target_path, Scope scope) {
            var res = new Result<string>();
            // The timestamp keeps file names unique per second, which matters because File.Copy
            // below does not overwrite.
            string datetimetag = Configuration.Now.ToString("yyyyMMdd_HHmmss");


            string tempfolder = target_path ?? Configuration.app_temp_dir;
            string exportdbfilename = "exportdb_" + scope.ToString() + "_" + datetimetag;
            // Despite their names, these hold full connection strings built with the shared
            // password. oldpassword is replaced by newpassword before use, so scripting always
            // reads the copy.
            var oldpassword = GetCS(password, false, source_filename, "TRIAL_DB_PASSWORD");
            var tempbackdbname = Path.Combine(tempfolder, "exportdb_" + datetimetag + "_upgradeto40.sdf");
            var newpassword = GetCS(password, false, tempbackdbname, "TRIAL_DB_PASSWORD");



            File.Copy(source_filename, tempbackdbname);

            var helper4 = new SqlCeHelper4();
            // The version is read from the source file, but the upgrade targets the copy through
            // its connection string. The copy is left in the folder afterwards.
            var version = helper4.DetermineVersion(source_filename);
            if (version != SQLCEVersion.SQLCE40) {
                helper4.UpgradeTo40(newpassword);
            }
            string extension;
            extension = "sql";
            oldpassword = newpassword;
            // The repository is disposed once the script is written. The returned Object is the
            // .sql path, named like "exportdb_SchemaData_<timestamp>.sql".
            using (var repo = new DB4Repository(oldpassword)) {
                 var generator = new Generator4(repo, Path.Combine(tempfolder, exportdbfilename + "." + extension));
                generator.ScriptDatabaseToFile(scope);
            }
            res.Object = Path.Combine(tempfolder, exportdbfilename + "." + extension);

            return res;
        }
    }
}
