/*
 * Reads and writes application data either in a local SQL Server Compact file or, once RemoteDB is
 * set, on a remote SQL Server. Connection strings are built from application settings, with the
 * password spliced in at the ";Password=" marker. Queries return rows as Dict records or DataRows
 * and may be served from CacheItem. On the remote server, bracketed tables listed in
 * NeedPermission are read through underscore-prefixed functions that take GetCredentials() and
 * CurrentVersion, and written through "_Insert_"/"_Update_" stored procedures. Every command joins
 * CurrentTransaction from the static ConnContext and leaves its connection open while a
 * transaction exists.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Linq;
using System.Data;
using DaltaVio.Sql;
using System.Windows.Forms;
using DaltaVio.ORM;
using DaltaVio.ORM.Model;
using DaltaVio.API;
using DaltaVio.Mod.Registration;
using DaltaVio.Caching;
using System.Text.RegularExpressions;
using System.Data.SqlClient;

namespace DaltaVio
{
    /// <summary>
    /// Only maxfieldlengths and fieldstoexclude are per instance; everything else is static and
    /// shared by all instances, and several instance methods call back through Program.conn rather
    /// than through this instance.
    /// </summary>
    public class Conn
    {
        /// <summary>
        /// UpdateMasterTable checks only the keys of this map, so a listed column is skipped in
        /// every table it copies, not just the table named in the value; skipped columns keep
        /// whatever the target database already holds.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> fieldstoexclude = 
            new System.Collections.Generic.Dictionary<string, string>{
                {"vtyp_machine_sign_user", "VoucherTypes"},
                {"vtyp_nostart", "VoucherTypes"},
                {"vtyp_ggpsid", "VoucherTypes"},
                {"item_fpa", "Items"}
            };
        /// <summary>
        /// UpdateMasterTable copies init rows whose code is below this value; GetMaxInternalCode
        /// separately uses the literal 1000 as its own upper bound.
        /// </summary>
        public const int identity_seed = 1000;
        /// <summary>
        /// For the Messages table only, UpdateMasterTable uses this higher bound instead of
        /// identity_seed.
        /// </summary>
        private const int identity_seed_messages = 1400;

        /// <summary>
        /// Maps table name to column name to CHARACTER_MAXIMUM_LENGTH, filled lazily by
        /// GetMaxFieldLength. A missing table or an empty inner map both cause a fresh schema
        /// query.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string,int>> maxfieldlengths = new System.Collections.Generic.Dictionary<string,System.Collections.Generic.Dictionary<string,int>>();

        private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> ForceCacheIfNotPresent =
            new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>{
                {"VoucherTypes", new System.Collections.Generic.List<string>{"vtyp_machine_sign_user", "vtyp_nostart"}}
            };

        /// <summary>
        /// Holds INFORMATION_SCHEMA.columns rows per table for PrepareDbParameterFromSchema. It is
        /// keyed by table name only, so the first connection string used for a table decides its
        /// cached schema for the rest of the process.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, Dict[]> schemas = new System.Collections.Generic.Dictionary<string, Dict[]>();

        /// <summary>
        /// When true, every query path calls Log with the command before executing it.
        /// </summary>
        public static bool LogQueries = false;

        #region DB remote/local connection, accounting

       
        /// <summary>
        /// Selects the remote connection string in GetCS and GetCS_INIT, enables the query rewrite
        /// in CheckQueryForPermissions and the stored-procedure paths in InsertRecord and
        /// UpdateRecords, and disables _created/_updated stamping.
        /// </summary>
        public static bool RemoteDB = false;

        

        #region AWS permissions

        public static string hardcoded_cred = "000000001";

        /// <summary>
        /// Compared case-insensitively. On the remote server these tables are read through
        /// "_"+table functions and written through "_Insert_"/"_Update_" procedures, and reads that
        /// touch them skip the cache on the local database as well.
        /// </summary>
        private static string[] NeedPermission = new string[] { 
                        "Notes","MYFList","SalesPersons",
                         "Options","Invoices", "GroupedInvoices","T_TaxCredit",
                        "Items","T_CustomersNet","T_CustomersDTax","T_CustomersDebit","InvoiceTypeItems","RelativeInvoices",
                        "InvoiceSigning","InvoicePayments","InvoiceItems","Customers","VoucherTypes",
                        "BoxDetails","Backups","CustomFields","CustomFieldValues","Notifications","Reports"};

        #endregion

        /// <summary>
        /// The repair runs against the file in the current local connection string, with
        /// RecoverAllPossibleRows keeping every row that can still be read.
        /// </summary>
        public void RepairLocalDB()
        {
            string cstring = Conn.GetCS();
            SqlEngine engine = new SqlEngine(cstring);
            engine.Repair(null, RepairOption.RecoverAllPossibleRows);
        }
        #endregion

        #region properties
        private static string password = "";
        /// <summary>
        /// Assigning a different value rebuilds the in-memory ConnectionString setting through
        /// GetCS. The setter does not call Save, and assigning the same value does nothing.
        /// </summary>
        public static string Password
        {
            get { return password; }
            set
            {
                if (password != value)
                {
                    password = value;
                    DaltaVio.Properties.Settings.Default.ConnectionString = GetCS();
                }
            }
        }

        public static string NewPassword = ""; //PASSWORD CHANGE SHOULD NOT WRITE A NEW PASSWORD TO CONFIG FILE
        public static string trialpassword = "<trial-db-password>";

        /// <summary>
        /// Only GetCS reads this flag, inside its choice of the suffix appended after the password.
        /// </summary>
        public static bool Encrypt = true;

        /// <summary>
        /// Returns true whenever Password is null or empty, whatever the argument; otherwise it
        /// returns the argument. Example: with Password "" and usetrialpass false, the result is
        /// still true.
        /// </summary>
        public static bool ShouldUseTrialPass(bool usetrialpass)
        {
            return string.IsNullOrEmpty(Password) ? true : usetrialpass;
        }


        /// <summary>
        /// On the remote server the remote string is returned as stored. Locally, the stored string
        /// must contain ";Password=", or IndexOf returns -1 and Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static String GetCS(bool usetrialpass = false, string datasource = null)
        {
            if (RemoteDB) return Properties.Settings.Default.DBConnectionStringRemote;
            else
            {
                string cs = Properties.Settings.Default.DBConnectionString;
                // A given datasource replaces everything before ";Password", so "Data
                // Source=a.sdf;Password=x" with datasource "b.sdf" becomes "Data
                // Source=b.sdf;Password=x".
                if (datasource != null)
                {
                    cs = "Data Source=" + datasource + Properties.Settings.Default.DBConnectionString.Substring(Properties.Settings.Default.DBConnectionString.IndexOf(";Password"));
                }
                // Everything from ";Password=" onwards is replaced, so any keys after the stored
                // password are dropped. The password used is Conn.Password unless
                // ShouldUseTrialPass picks the trial password, and the result always ends with
                // ";Persist Security Info=True".
                cs = cs.Substring(0, cs.IndexOf(";Password=")) + ";Password=" + (!ShouldUseTrialPass(usetrialpass) ? Conn.Password : Conn.trialpassword) + (Conn.Encrypt && !Conn.ShouldUseTrialPass(usetrialpass) ? ";Persist Security Info=True" : ";Persist Security Info=True");
                return cs;
            }
        }

        /// <summary>
        /// Reads the "Server" key from the given or current connection string, returning "" when
        /// the key is absent.
        /// </summary>
        internal static string GetDBServer(string cs = null)
        {
            string server = Conn.GetConnectionStringValue(cs ?? Conn.GetCS(), "Server");
            Utils.WriteLine("GetDBServer:" + server, true);
            return server;
        }

        /// <summary>
        /// The init database is always opened with the trial password. On the remote server this
        /// returns the remote string, so "init" reads and writes go to the same server as normal
        /// ones.
        /// </summary>
        public static String GetCS_INIT()
        {
            if (RemoteDB) return Properties.Settings.Default.DBConnectionStringRemote;
            else
            {
                // Like GetCS, the stored init string must contain ";Password=" for the Substring
                // call to succeed.
                string cs = string.Format("{0}", Properties.Settings.Default.DB_INITConnectionString);
                cs = cs.Substring(0, cs.IndexOf(";Password=")) + ";Password=" + trialpassword + ";Persist Security Info=True";
                return cs;
            }
        }

        

        #endregion

        #region typed dataset

        /// <summary>
        /// Used here only as a schema source: primary keys and columns decide _created/_updated
        /// stamping, and child relations are read in DeleteLocalRecord and UseSpecialTableFields.
        /// </summary>
        public static DaltaVio.DataSet1 DataSet1 = new DataSet1();

        #endregion

        #region Local operations

        /// <summary>
        /// Changes the password for a database with specific password
        /// </summary>
        /// <param name="currentpassword"></param>
        /// <param name="newpassword"></param>
        public static void ChangeDBPassword(string currentSDF, string currentpassword, string newpassword)
        {
            // currentSDF must contain ";Password="; the part before it is kept and the current
            // password is appended so the engine can open the file.
            string cstring = currentSDF.Substring(0, currentSDF.IndexOf(";Password=")) + ";Password=" + currentpassword;
            SqlEngine engine = new SqlEngine(cstring);
            string newstring = null;
            // An empty newpassword leaves newstring null, so the compaction keeps the existing
            // settings instead of setting a new password.
            if (!string.IsNullOrEmpty(newpassword))
            {
                newstring = "Data Source=; Password =" + newpassword + ";";
            }
            // Any failure is swallowed, so callers cannot tell whether the password actually
            // changed.
            try
            {
                engine.Compact(newstring);
            }
            catch { }
        }

        /// <summary>
        /// Compacts the database.
        /// </summary>
        /// <param name="throwexception">if set to <c>true</c> [throw exception].</param>
        public static void CompactDB(string SDF, bool throwexception = false)
        {
            // The pending NewPassword, if any, is applied as part of compaction.
            SqlEngine engine = new SqlEngine(SDF);
            string newstring = null;
            // The Compact connection string carries no data source, so the compacted database
            // stays at the same file while taking the new password.
            if (!string.IsNullOrEmpty(NewPassword))
            {
                newstring = "Data Source=; Password =" + NewPassword + ";";
            }
            try
            {
                engine.Compact(newstring);
            }
            catch (Exception ex) { if(throwexception) throw ex; }

            // Assigning through the Password property also rebuilds the settings connection
            // string. NewPassword is cleared so the next compaction does not change the password
            // again.
            if (NewPassword != "")
            {
                Password = NewPassword;
                NewPassword = "";
            }
        }

        /// <summary>
        /// Blanks the Server value while keeping every other key, then persists the settings;
        /// ConnectToRemote later fills in a server.
        /// </summary>
        public static void ResetRemoteServerConnectionString()
        {
            Utils.WriteLine(Properties.Settings.Default.DBConnectionStringRemote, true);
            Properties.Settings.Default.DBConnectionStringRemote =
                ReplaceConnectionStringValue(Properties.Settings.Default.DBConnectionStringRemote, "Server", ""); //no need for local host here..

            Utils.WriteLine(Properties.Settings.Default.DBConnectionStringRemote, true);
            Properties.Settings.Default.Save();
            
        }

        /// <summary>
        /// Returns foreign-key rows for the given parent table, each carrying FK_table, FK_column
        /// and FK_visible, as used by DeleteLocalRecord. The results may come from the query cache,
        /// since nocache is false.
        /// </summary>
        internal Dict[] GetChildrenRelations(string pk_table)
        {
            if (Conn.RemoteDB)
            {
                return Program.conn.QueryScriptList(String.Format(SqlCeQueries.tables_fk_remotedb, pk_table),
                    null, null, false);
            }
            else
            {
                return Program.conn.QueryScriptList(String.Format(SqlCeQueries.tables_fk_localdb, pk_table),
                    null, null, false);
            }
        }

        #endregion

        #region Static Regions

        /// <summary>
        /// RemoteDB is set to true before the probe and is not reset on the false-returning paths.
        /// The server is persisted only when the probe returns a DateTime.
        /// </summary>
        public static bool ConnectToRemote(string server, string cred)
        {
            try
            {
                RemoteDB = true;

                // A null credential is sent as an empty string, so hardcoded_cred is never set to
                // null from here.
                cred = cred ?? "";

                string RemoteConnString = Properties.Settings.Default.DBConnectionStringRemote;
                RemoteConnString = ReplaceConnectionStringValue(RemoteConnString, "Server", server);
                // The probe passes RemoteConnString explicitly, so it reaches the new server
                // before the setting is saved. Its query has no bracketed table name, so
                // CheckQueryForPermissions leaves it unchanged.
                Dict[] remotedate = Program.conn.QueryScriptList("SELECT dbo.GetServerDate(@cred) as remotedate", new DbParameter[] { Db.DbParameter("@cred", cred, SqlDbType.NVarChar) }, RemoteConnString, false);
                // A single DateTime means success. An empty string, whitespace or DBNull means
                // wrong credentials, because "as string" yields null for DBNull. Any other shape,
                // such as zero rows, is reported as an unspecified error.
                if (remotedate != null && remotedate.Length == 1 && remotedate[0].ContainsKey("remotedate") && remotedate[0]["remotedate"] is DateTime)
                {
                    Utils.WriteLine(@"Connection to remote OK: " + server, true);
                }
                else if (remotedate != null && remotedate.Length == 1 && remotedate[0].ContainsKey("remotedate") && String.IsNullOrWhiteSpace(remotedate[0]["remotedate"] as string))
                {
                    Program.Out.ShowDialog(Resource1.WRONG_CREDENTIALS_FOR_REMOTE, Resource1.Error, OutChoices.OK, true);
                    Utils.WriteLine(@"Connection to remote: " + server + " : WRONG_CREDENTIALS_FOR_REMOTE", true);
                    return false;
                }
                else
                {
                    Program.Out.ShowDialog("UNSPECIFIED ERROR", Resource1.Error, OutChoices.OK, true);
                    Utils.WriteLine(@"Connection to remote: " + server + " : UNSPECIFIED", true);
                    return false;
                }


                // These steps are reached only on success: the new server is persisted, the
                // credential is stored for GetCredentials, and AskForCurrentVersion loads the
                // change-tracking version.
                Properties.Settings.Default.DBConnectionStringRemote = RemoteConnString;
                Properties.Settings.Default.Save();

                hardcoded_cred = cred;
                AskForCurrentVersion();
            }
            catch (Exception ex) { 
                // Any exception, including connection failures during the probe, is shown in a
                // dialog and turned into a false result.
                Program.Out.ShowDialog(ex.Message, Resource1.Error, OutChoices.OK, true);
                return false;
            }
            return true;
        }

        static Conn()
        {
            RemoteDB = false;
            hardcoded_cred = "000000001";
        }

        #endregion

        #region STATIC functions
        /// <summary>
        /// Splits on ';' and compares each pair case-insensitively with key+"=", trimming leading
        /// spaces of the pair. Example: "Data Source=x; Server=host" with key "server" returns
        /// "host"; an absent key returns "".
        /// </summary>
        private static string GetConnectionStringValue(string cs, string key)
        {
            string[] tokens;
            string[] ss = cs.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            cs = String.Empty;
            foreach (string s in ss)
            {
                if ((s + "=").Trim().ToLower().StartsWith((key + "=").ToLower()))
                {
                    // Only the text between the first and second '=' is returned, so a value that
                    // itself contains '=' comes back truncated.
                    return s.Split(new char[] { '=' })[1];
                }
            }
            return "";
        }

        /// <summary>
        /// Rebuilds the string with every pair ending in ';' and empty entries dropped. Example:
        /// "Server=a;Database=b" with key "Server" and value "x" gives "Server=x;Database=b;". An
        /// absent key is not added.
        /// </summary>
        public static String ReplaceConnectionStringValue(string cs, string key, string newvalue)
        {
            string[] ss = cs.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            cs = String.Empty;
            foreach (string s in ss)
            {
                //trim because might have trailing spaces which may interfere..
                if ((s + "=").Trim().ToLower().StartsWith((key + "=").ToLower()))
                {
                    // The replacement is written with the key as passed in, so the casing of the
                    // original key is not kept.
                    cs += String.Format("{0}={1};", key, newvalue);
                }

                else
                    cs += s + ";";
            }
            return cs;
        }

        



        
        public int ExecuteScript(string script, string sdf = null, bool returnidentity = false)
        {
            int ret = 0;
            try
            {
                if (sdf == null) sdf = GetCS();

                DbConnection con = Db.DbConnection(sdf, false);
                if (!(con.State == System.Data.ConnectionState.Open)) con.Open();

                int affected = 0;
                //http://stackoverflow.com/questions/1730246/can-delimiter-keyword-be-used-in-sql-server-2005-query-window
                string[] queries = Regex.Split(script, Environment.NewLine + @"[\t ]*GO");//the \n may be in place of \r\n as the script was created on linux
                foreach (string q in queries)
                {
                    if (q.Trim() == String.Empty) { continue; }
                    DbCommand cmd = con.CreateCommand();
                    // Joining the ambient transaction is required, because SQL commands on a
                    // connection that has an open transaction must be enlisted in it.
                    cmd.Transaction = CurrentTransaction;
                    cmd.CommandText = q;
                    if (Conn.LogQueries) Log(cmd);
                    try
                    {
                        affected = SqlCeExtensions._ExecuteNonQuery(cmd);

                        // @@IDENTITY is read only when the batch changed rows; a later batch that
                        // also changes rows overwrites ret.
                        if (returnidentity && affected > 0)
                        {
                            DbCommand identity_com = Db.DbCommand("SELECT @@IDENTITY ", con);
                            identity_com.Transaction = CurrentTransaction;
                            object identity = identity_com.ExecuteScalar();
                            if (!(identity is System.DBNull))
                                ret = Int32.Parse(identity.ToString());
                        }

                        // DBTouched is set after every successful batch, including batches that
                        // affected zero rows.
                        DBMaintenance.Common.DBTouched = true;
                        Utils.Write(string.Format("OK {0} rows affected.\n", affected));
                    }
                    catch (Exception ex)
                    {
                        Utils.Exc(ex);
                        throw ex;
                    }
                    cmd.Parameters.Clear();

                }
                // While a transaction is active the connection stays open so that later commands
                // in the same transaction can use it.
                if (CurrentTransaction == null) con.Close();


                Utils.Write(string.Format("OK \n"));
            }
            catch (Exception ex)
            {
                Utils.Exc(ex);
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Same as SelectLocalRecords but against the init database from GetCS_INIT.
        /// </summary>
        public Dict[] SelectInitRecords(string table, string where, DbParameter[] param, bool onlyone, bool nocache = false)
        {
            return SelectRecords(GetCS_INIT(), table, where, param, onlyone, nocache);
        }

        /// <summary>
        /// Returns the first matching init record, or an empty Dict when none match.
        /// </summary>
        public Dict SelectInitRecord(string table, string where, DbParameter[] param, bool nocache = false)
        {
            return SelectRecord(GetCS_INIT(), table, where, param, nocache);
        }

        /// <summary>
        /// Returns an empty Dict rather than null when nothing matches. When auditversion_id is
        /// given, prefix names the column prefix used by SelectRecords for the version filter.
        /// </summary>
        public Dict SelectLocalRecord(string table, string where, DbParameter[] param, string sdf = null, bool nocache = false, int auditversion_id = -1, string prefix = null)
        {
            if (sdf == null) sdf = Conn.GetCS();
            return SelectRecord(sdf, table, where, param, nocache,auditversion_id,prefix);
        }


        public Dict[] SelectLocalRecords(string table, string where, DbParameter[] param, bool onlyone, string sdf = null, bool nocache = false)
        {
            if (sdf == null) sdf = Conn.GetCS();
            return SelectRecords(sdf, table, where, param, onlyone, nocache);
        }

        /// <summary>
        /// Selects the local records.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="where">The where.</param>
        /// <param name="param">The param.</param>
        /// <param name="sdf">The SDF.</param>
        /// <param name="onlyone">if set to <c>true</c> [only one].</param>
        /// <returns></returns>
        public Dict[] SelectLocalRecords(string table, string where, Dict param, string sdf = null, bool onlyone = false, bool nocache = false)
        {
            DbParameter[] dbparams = null;
            // A null or empty Dict leaves dbparams null. Otherwise each key becomes the parameter
            // name and each value its value, with Db.DbParameter choosing the type.
            if (param != null && param.Count > 0)
            {
                List<DbParameter> paramlist = new List<DbParameter>();
                
                foreach (KeyValuePair<string,object> p in param)
                {
                    paramlist.Add(Db.DbParameter(p.Key, p.Value));
                }
                dbparams = paramlist.ToArray();
            }
            if (sdf == null) sdf = Conn.GetCS();
            return SelectRecords(sdf, table, where, dbparams, onlyone, nocache);
        }

        


        /// <summary>
        /// The where built here is "field=key", and the called overload appends the key clause
        /// again. Example: "item_code=5 and item_code = 5".
        /// </summary>
        public Result DeleteLocalRecord(string table, string primary_key_field,
            int primary_key, bool cascade, bool harddelete = false, bool checkchildrenecords = false)
        {
            return DeleteLocalRecord(table, primary_key_field, primary_key, primary_key_field + "=" + primary_key,
                cascade, harddelete, false, checkchildrenecords);
        }

        /// <summary>
        /// Deletes the local record.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="primary_key_field">The primary_key_field.</param>
        /// <param name="primary_key">The primary_key.</param>
        /// <param name="cascade">if set to <c>true</c> [cascade].</param>
        /// <returns></returns>
        public Result DeleteLocalRecord(string table, string primary_key_field, 
            int? primary_key = null, string where = null, bool cascade = false, bool harddelete = false, bool donttouch = false, bool checkchildrenrecords = false)
        {
            // Works in three steps: an optional refusal when referencing rows exist, an optional
            // cascade into child tables, then a soft delete (visible flag set to false) or a hard
            // DELETE.
            int affected = 0;
            Result ret = new Result();

            Dict[] children = null;
            // A null primary_key makes every "> 1" and "> 0" test false, so only the where text
            // applies.
            if (primary_key > 1 && checkchildrenrecords)//2 here is like all records.. let alone 1!!!
            {
                children = Program.conn.GetChildrenRelations(table);

                foreach (Dict child in children)
                {
                    // && binds tighter than ||, so this reads as (Items referenced by
                    // InvoiceItems) or (any table referenced by Invoices).
                    if (table == "Items" && child["FK_table"].ToString() == "InvoiceItems" ||  
                        child["FK_table"].ToString() == "Invoices"  //IF IT EXISTS HERE IT NEEDS TO CHANGE
                        )
                    {
                        // Looks for a still-visible child row that points at this key;
                        // SelectLocalRecord returns an empty Dict when there is none.
                        Dict recorditem = Program.conn.SelectLocalRecord(
                            child["FK_table"].ToString(),
                            child["FK_visible"].ToString() + " = 1 and " + child["FK_column"] + " = " + primary_key, null);
                        if (recorditem.Count > 0)
                        {

                            string invitem = null;
                            // The referencing row must have an invi_code column. The matching
                            // invoice is rendered into Message2 so the user can see where the
                            // record is used.
                            Dict invrec = Program.conn.SelectLocalRecord("Invoices",
                                "invi_code = " + recorditem["invi_code"], null);
                            invitem = Program.data.GetInvoicePreview(invrec);
                            ret.Items.Add(new ResultItem()
                            {
                                Message = Resource1.This_record_cannot_be_deleted_because_is_already_in_use,
                                Message2 = invitem
                            });
                            // Returning here deletes nothing, and Number stays at its default.
                            return ret;
                        }
                    }
                }
            }

            //Cascade delete all those od children records who have this records as their FK
            if (primary_key > 1 && cascade)
            {
                string tables = string.Join(", ",
                                new DataSet1().Tables[table].ChildRelations.Cast<DataRelation>().Select(p => p.ChildTable.TableName).ToArray());

                if(children == null)
                    children = Program.conn.GetChildrenRelations(table);

                string fks = string.Join(", ",
                                children.Select(p => p["FK_table"].ToString()).ToArray());

                // Each child relation gets a recursive soft or hard delete of its visible rows
                // whose FK column equals this key. Passing 0 as the key makes the recursion skip
                // its own checks, cascade and key clause, so it acts on the where text alone.
                foreach (Dict FK in children)
                {
                    string FK_table = FK["FK_table"].ToString();
                    // The recursion uses FK_code only to rebuild the visible column name, so
                    // "item_visible" becomes "item_code" and then "item_visible" again.
                    string FK_code = FK["FK_visible"].ToString().Replace("_visible", "_code"); //this should be FK_CODE
                    int? _primary_key = 0;
                    Result deletechild = DeleteLocalRecord(FK_table, FK_code, _primary_key,
                        FK["FK_visible"].ToString() + " = 1 and " + FK["FK_column"] + " = " + primary_key, cascade, harddelete, donttouch, checkchildrenrecords);
                    // This counts relations processed, not rows; the final count is overwritten
                    // below anyway.
                    affected += 1;
                }
            }

            List<DbParameter> param = new List<DbParameter>(); 
            // The visible column is derived from the key field name, for example "item_code" to
            // "item_visible" set to false. Its name has no '@', so UpdateRecords writes
            // "item_visible = @item_visible".
            DbParameter visible = Db.DbParameter(primary_key_field.Replace("_code", "_visible"), false); visible.DbType = DbType.Boolean; param.Add(visible);

            // Example: where null, field "item_code" and key 5 give " item_code = 5"; where "a=1"
            // gives "a=1 and item_code = 5".
            if (primary_key > 0)
            {
                if(string.IsNullOrWhiteSpace(where))
                    where = " ";
                else
                where += " and ";
                where = where + primary_key_field + " = " + primary_key;
            }
            
            // A soft delete goes through UpdateLocalRecords with useupdated on, so on the local
            // database the row's _updated column is also stamped.
            if (!harddelete)
            {
                affected = UpdateLocalRecords(table, where, param.ToArray(), true, null, donttouch);
            }
            else
            {
                affected = HardDelete(null, table, where, false, donttouch);
            }
            
            // Number is the row count from the final update or delete only.
            return new Result() { Number = affected };
        }

        /// <summary>
        /// Selects records from LOCAL database
        /// </summary>
        /// <param name="table">table to select from</param>
        /// <param name="where">SQL condition without the "where" keyword</param>
        /// <param name="param">parameters of the query</param>
        /// <returns></returns>
        public Dict[] SelectLocalRecords(string table, string where, DbParameter[] param, string sdf = null)
        {
            // Always returns every match, because onlyone is false.
            if (sdf == null) sdf = Conn.GetCS();
            return SelectRecords(sdf, table, where, param, false);
        }
        

        /// <summary>
        /// Returns an unfilled adapter for the caller to fill. A DbDataAdapter opens and closes a
        /// closed connection by itself during Fill, so closing the connection here is harmless.
        /// </summary>
        public DbDataAdapter QueryScript(string query, System.Data.Common.DbParameter[] param, string sdf = null)
        {
            DbDataAdapter ret = null;
            try
            {
                if (sdf == null) sdf = Conn.GetCS();
                DbConnection con = Db.DbConnection(sdf, false);
                if (!(con.State == System.Data.ConnectionState.Open)) con.Open();
                System.Data.Common.DbCommand command = con.CreateCommand();
                command.Transaction = CurrentTransaction;
                command.CommandText = query;
                if (param != null)
                {
                    foreach (DbParameter p in param)
                        command.Parameters.Add(p);
                }

                if (Conn.LogQueries) Log(command);

                ret = Db.DbDataAdapter(command);
                if (CurrentTransaction == null) con.Close();
                command.Parameters.Clear();

            }
            catch (Exception ex)
            {
                Utils.Exc(ex);
                throw ex;
            }
            return ret;

        }

        
        /// <summary>
        /// Gets the look up for dropdowns for lookup tables
        /// </summary>
        /// <param name="table"></param>
        /// <param name="fieldkey"></param>
        /// <param name="fieldvalue"></param>
        /// <param name="where"></param>
        /// <param name="param"></param>
        /// <param name="orderby"></param>
        /// <returns></returns>
        public System.Collections.Generic.Dictionary<int, object> GetLookUp(string table, string fieldkey, string fieldvalue, string where, DbParameter[] param, string orderby)
        {
            // Maps each row's fieldkey value, which must be an int, to its fieldvalue. A duplicate
            // key makes Dictionary.Add throw ArgumentException.
            System.Collections.Generic.Dictionary<int, object> ret = new System.Collections.Generic.Dictionary<int, object>();
            // where is required: an empty value leaves a bare "WHERE" in the query. The ORDER BY
            // clause is added only when orderby is non-empty.
            string query = string.Format("SELECT {0}, {1} FROM [{2}] WHERE {3} " + (!string.IsNullOrEmpty(orderby) ? " ORDER BY {4} " : ""), fieldkey, fieldvalue, table, where, orderby);
            // Going through QueryScriptList means the bracketed table is rewritten and cached by
            // the same rules as any other query.
            Dict[] ds = QueryScriptList(query, param);
            foreach (Dict r in ds)
            {
                ret.Add(((int)r[fieldkey]), r[fieldvalue]);
            }
            return ret;
        }


        /// <summary>
        /// Schema rows for the table are loaded once and then reused. The column's DATA_TYPE text,
        /// such as "nvarchar", is parsed case-insensitively into SqlDbType.NVarChar.
        /// </summary>
        public static System.Data.Common.DbParameter PrepareDbParameterFromSchema(string cstring, string table, string column_name, object value)

        {
            if (!schemas.ContainsKey(table)) schemas.Add(table, SelectRecords(cstring, "INFORMATION_SCHEMA.columns",
                "table_name = '" + Safe(table) + "'", null, false));
            
            // First throws InvalidOperationException when the column is not in the schema, and
            // Enum.Parse throws ArgumentException for type names that have no SqlDbType member
            // with the same spelling.
            return Db.DbParameter(column_name, value, (System.Data.SqlDbType)(Enum.Parse(typeof(System.Data.SqlDbType), schemas[table].First(k => k["COLUMN_NAME"].ToString() == column_name
)["DATA_TYPE"].ToString(), true)));
        }



        #region Query functions

        /// <summary>
        /// All returned rows belong to one DataTable whose columns take their names and types from
        /// the reader, so rows can be used together.
        /// </summary>
        public System.Data.DataRow[] QueryScriptToDataRows(String query, DbParameter[] param, string sdf = null, bool nocache = false)
        {
            // transformquery is requested, but CheckQueryForPermissions turns it off on the local
            // database, so local queries are only classified, not rewritten.
            bool has_sysrec = CheckQueryForPermissions(ref query, true, false);

            List<DataRow> ret = new System.Collections.Generic.List<DataRow>();
            CacheItem<System.Data.DataRow[]> cache = null;
            try
            {
                // The cache key is built from the rewritten query and its parameters; queries that
                // touch permission or underscore tables are never cached.
                if (!nocache && !has_sysrec)
                {
                    cache = new CacheItem<DataRow[]>();
                    cache.SetKeyFromQuery(query, param);
                    if (cache.GetOrFalse())
                    {
                        return cache.CachedValue;
                    }
                }
                if (sdf == null) sdf = Conn.GetCS();
                    DbConnection con = Db.DbConnection(sdf, false);
                if (!(con.State == System.Data.ConnectionState.Open)) con.Open();
                DbCommand command = con.CreateCommand();
                command.Transaction = CurrentTransaction;
                command.CommandText = query;
                if (param != null)
                {
                    foreach (DbParameter p in param)
                        command.Parameters.Add(p);
                }
                if (Conn.LogQueries) Log(command);
                using (DbDataReader reader = SqlCeExtensions._ExecuteReader(command))
                {
                    DataTable schemaTable = new DataTable();

                    for (int i = 0; i < reader.FieldCount; ++i)
                    {
                        schemaTable.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                    }
                    int count = reader.FieldCount;
                    while (reader.Read())
                    {
                        DataRow row = schemaTable.NewRow();
                        for (int i = 0; i < count; ++i)
                        {
                            row[i] = reader[i];
                        }
                        ret.Add(row);
                    }
                }
                if (CurrentTransaction == null) con.Close();
                command.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Utils.Exc(ex);
                throw ex;
            }
            // The cache is filled only after a successful read, and only when the lookup above was
            // attempted.
            if (cache != null)
            {
                cache.Set(ret.ToArray());
            }
            return ret.ToArray();
        }



        /// <summary>
        /// Returns true when the query mentions a bracketed name starting with '_' or a bracketed
        /// NeedPermission table; unbracketed table names are not detected. The callers use this
        /// result to skip caching.
        /// </summary>
        internal bool CheckQueryForPermissions(ref string query, bool transformquery = true, bool changetracking = false)
        {
            bool has_sysrec = false;
            List<String> tablesneedpermissions = new List<string>();

            if (!RemoteDB) transformquery = false; //NEVER ON LOCALDB
            // Queries already naming underscore objects are returned unchanged and counted as
            // permission queries.
            if (Regex.Matches(query, @"\[_(.*?)\]").Count == 0 ? false : true)
            {
                has_sysrec = true;
            }
            else
            {
                string q = query;
                // Each bracketed token is stripped of its brackets and compared case-insensitively
                // against NeedPermission.
                Regex.Matches(query, @"\[(.*?)\]").Cast<Match>().Where(p => NeedPermission.Any(s => s.Equals(p.Value.Replace("[", "").Replace("]", ""), StringComparison.OrdinalIgnoreCase)))

                    .ToList().ForEach(a => 
                        {
                            tablesneedpermissions.Add(a.Value.Replace("[", "").Replace("]", "").ToLower());

                            if(transformquery)
                                q = q.Replace(a.Value, "[_" + a.Value.Replace("[", "") + "('" + Safe(GetCredentials()) + "', " + CurrentVersion +") ");
                            
                            if (changetracking)
                            {
                                // Example for [Invoices]: every " FROM " becomes ",
                                // [invoices_versno] as [_invoices_versno] FROM ", adding a version
                                // column to the select list for each matched table.
                                q = Regex.Replace(q, " FROM ", ", " + a.Value.Replace("]", "").ToLower() + "_versno] as " + a.Value.Replace("[", "[_").Replace("]", "").ToLower() + "_versno] FROM ", RegexOptions.IgnoreCase);
                            }
                        });
                query = q;

                // Any matched NeedPermission table marks the query as permission-bound, even on
                // the local database where no rewrite happens.
                has_sysrec = tablesneedpermissions.Count() > 0;
                
            }
            return has_sysrec;
        }

        /// <summary>
        /// Like QueryScriptToDataRows, but each row becomes a Dict of column name to value, with
        /// DBNull values kept as they are.
        /// </summary>
        public Dict[] QueryScriptList(string query, DbParameter[] param, string sdf = null, bool nocache = false)
        {
            
            CacheItem<Dict[]> cache = null;

            // On the remote server this may rewrite the query in place, and the rewritten text is
            // what gets cached and executed.
            bool has_sysrec = CheckQueryForPermissions(ref query);

            List<Dict> ret = new List<Dict>();
            try
            {
                if (!nocache && !has_sysrec)
                {
                    cache = new CacheItem<Dict[]>();
                    cache.SetKeyFromQuery(query, param);
                    if (cache.GetOrFalse())
                    {
                        return cache.CachedValue;
                    }
                }
                if (sdf == null) sdf = Conn.GetCS();
                    DbConnection con = Db.DbConnection(sdf, false);
                if (!(con.State == System.Data.ConnectionState.Open)) con.Open();
                DbCommand command = con.CreateCommand();
                command.Transaction = CurrentTransaction;
                command.CommandText = query;
                if (param != null) command.Parameters.AddRange(param);
                if (Conn.LogQueries) Log(command);
                using (DbDataReader reader = SqlCeExtensions._ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        Dict rec = new Dict();
                        for (int i = 0; i < reader.FieldCount; i++)
                            rec.Add(reader.GetName(i), reader.GetValue(i));
                        ret.Add(rec);
                    }
                }
                if (CurrentTransaction == null) con.Close();
                command.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Utils.Exc(ex);
                throw ex;
            }
            if (cache != null)
            {
                cache.Set(ret.ToArray());
            }
            return ret.ToArray();
            
        }

        #endregion





        /// <summary>
        /// On the remote server it returns true without checking anything. Locally it returns true
        /// when the engine verifies the file with the given connection string.
        /// </summary>
        public static bool CheckIfSQLDB(string cstring, bool silent = false)
        {
            if (RemoteDB) return true; 

            try
            {
                SqlEngine engine = new SqlEngine(cstring);

                // A failed Verify is treated as a wrong password: a dialog is shown unless silent
                // is set.
                if (!engine.Verify()) ////Invalid password
                {
                    if (!silent)
                    {
                        Program.Out.ShowDialog(Resource1.DB_PASSWORD_IS_NOT_FROM_OWNER, Resource1.Error, OutChoices.OK, true);
                    }
                    // The trial-password branch is entered only when no Password is configured,
                    // and it returns true only if a connection then opens. With a Password
                    // configured the result is false.
                    if (ShouldUseTrialPass(false))
                    {
                        SqlEngine engine2 = new SqlEngine(cstring);
                        string newstring = "Data Source=; Password =" + trialpassword + ";";
                        try
                        {
                            if (!engine.Verify()) return false;

                            engine2.Compact(newstring);

                            //this is only called at the beggining to check if we can open with trtial password

                            try
                            {
                                DbConnection con = Db.DbConnection(cstring, false);
                                con.Open();
                                con.Close();
                                return true;
                            }
                            catch
                            {
                                return false;
                            }


                        }
                        catch { return false; }
                    }
                    else
                        return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds "SELECT [TOP(1)] * FROM table [WHERE where]". Permission tables become function
        /// calls on the remote server, and only non-permission tables are cached.
        /// </summary>
        public static Dict[] SelectRecords(string cstring, string table, string where, DbParameter[] param, bool onlyone, bool nocache = false, int auditversion_id = -1, string prefix = null)
        {
            List<Dict> ret = new List<Dict>();
            CacheItem<Dict[]> cache = null;
            try
            {
                string query = "";
                // Example: prefix "item" and version 7 turn "item_code = 5" into "item_code = 5
                // AND item_version_id = 7".
                if (auditversion_id > -1)
                {
                    if (!string.IsNullOrWhiteSpace(where)) where += " AND ";
                    where = where + prefix + "_version_id = " + auditversion_id;
                }
                // A table argument starting with "@@IDENTITY" is selected as an expression, with
                // no FROM clause and no caching.
                if (table.Trim().StartsWith("@@IDENTITY"))
                    query = "SELECT " + table;
                else
                {
                    bool needpermission = NeedPermission.Select(t => t.ToLower()).Contains(table.ToLower());
                    if (!nocache && !needpermission)
                    {
                        cache = new CacheItem<Dict[]>();
                    }
                    // Because where is appended verbatim, callers may place an ORDER BY inside it,
                    // as GetMaxInternalCode does with TOP(1) to fetch a maximum.
                    query = "SELECT " + (onlyone ? "TOP(1)" : "") + " * FROM "
                        + (!RemoteDB || !needpermission ? table : "_" + table + "('" + Safe(GetCredentials()) + "', " + CurrentVersion + ")")
                        + (!string.IsNullOrEmpty(where) ? " WHERE " + where : "");
                }
                if (cache != null)
                {
                    cache.SetKeyFromQuery(query, param);
                    if (cache.GetOrFalse())
                    {
                        return cache.CachedValue;
                    }
                }
                DbConnection con = Db.DbConnection(cstring, false);
                if (!(con.State == System.Data.ConnectionState.Open)) con.Open();
                DbCommand command = con.CreateCommand();
                command.Transaction = CurrentTransaction;
                command.CommandText = query;
                if (param != null) command.Parameters.AddRange(param);
                if (Conn.LogQueries) Log(command);
                using (DbDataReader reader = SqlCeExtensions._ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        Dict rec = new Dict();
                        for (int i = 0; i < reader.FieldCount; i++)
                            rec.Add(reader.GetName(i), reader[reader.GetName(i)]);
                        ret.Add(rec);
                    }
                }
                if (CurrentTransaction == null) con.Close();
                command.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Utils.Exc(ex);
                throw ex;
            }
            if (cache != null)
            {
                cache.Set(ret.ToArray());
            }
            // When a versioned lookup finds nothing, it retries in the table+"Versions" table.
            // Example: "item_code = 5 AND item_version_id = 7" becomes "item_code_orig = 5 AND
            // item_version_id = 7" on ItemsVersions. The retry passes no version id, so it does
            // not recurse again.
            if (auditversion_id > -1 && ret.Count == 0)
            {
                where = where.Replace(prefix + "_code", prefix + "_code_orig");
                return SelectRecords(cstring, table + "Versions", where, param, onlyone, nocache);
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Returns the first non-null of hardcoded_cred, UserRegistrationInfo.AWSIAM and "-1". The
        /// later fallbacks apply only if something assigns null to the public hardcoded_cred field.
        /// </summary>
        public static string GetCredentials()
        {
            return hardcoded_cred ?? UserRegistrationInfo.AWSIAM ?? "-1";
        }

        private static void Log(DbCommand command)
        {
        }

        /// <summary>
        /// Fetches with TOP(1) and returns an empty Dict rather than null when nothing matches.
        /// </summary>
        public static Dict SelectRecord(string cstring, string table, string where, DbParameter[] param, bool nocache = false, int auditversion_id = -1, string prefix = null)
        {
            Dict[] rec = SelectRecords(cstring, table, where, param, true, nocache, auditversion_id, prefix);
            return rec.Length > 0 ? rec[0] : new Dict();
        }

        /// <summary>
        /// Doubles single quotes for text placed inside a single-quoted SQL literal, for example
        /// O'Brien becomes O''Brien. It does nothing for identifiers or unquoted contexts, and a
        /// null argument throws NullReferenceException.
        /// </summary>
        public static string Safe(string inputSQL)
        {
            return inputSQL.Replace("'", "''");
        }

        public int UpdateLocalRecords(string table, string where, DbParameter[] param, bool useupdated = true, string sdf = null, bool donttouch = false, string primarykey = null, DbParameter[] where_param = null, bool use_where_not = true)
        {
            string statement = "";
            // Discards the generated statement and always executes, because simulate is false.
            return UpdateLocalRecords(table, where, param, out statement, false, useupdated, sdf, donttouch, primarykey, where_param, use_where_not);
        }

        public int UpdateLocalRecords(string table, string where, DbParameter[] param, out string statement, bool simulate, bool useupdated = true, string sdf = null, bool donttouch = false, string primarykey = null, DbParameter[] where_param = null, bool use_where_not = true)
        {
            if (sdf == null) sdf = Conn.GetCS();
            return UpdateRecords(sdf, table, where, param, out statement, simulate, useupdated, donttouch, primarykey, where_param, use_where_not);
        }

        public static int UpdateRecords(string cstring, string table, string where, DbParameter[] param, out string statement, bool simulate, bool useupdated = true, bool donttouch = false, string primarykey = null, DbParameter[] where_param = null, bool use_where_not = true)
        {
            int affected = 0;
            statement = "";
            where_param = where_param ?? new DbParameter[0];
            DbConnection con = null;
            DbCommand cmd = null;
            try
            {
                try
                {
                    Dict[] records = null;
                    // The rows are pre-selected with the update and where parameters combined. A
                    // non-empty where that matches nothing ends the update with 0 and no call to
                    // the procedure.
                    if (RemoteDB && NeedPermission.Select(t => t.ToLower()).Contains(table.ToLower()))
                    {
                        records = SelectRecords(cstring, table, where, param.Union(where_param).ToArray(), false);
                        if (!string.IsNullOrWhiteSpace(where) && records.Length == 0)
                            return 0;
                    }
                    con = Db.DbConnection(cstring, false);
                    if (!(con.State == System.Data.ConnectionState.Open)) con.Open();
                    DataTable datatable = DataSet1.Tables[table];
                    // Local tables that have a prefix_updated column get it set to MetaData.Now,
                    // either by overwriting a supplied parameter or by appending
                    // "@prefix_updated".
                    if (!RemoteDB && useupdated && datatable != null)
                    {
                        // The DataSet1 table must have a primary key whose name contains '_'. The
                        // prefix is the text before the first '_', so "invo_code" gives "invo".
                        string pk = datatable.PrimaryKey[0].ColumnName;
                        string prefix = pk.Substring(0, pk.IndexOf("_"));
                        if (datatable.Columns.Contains(prefix + "_updated"))
                        {
                            // Contains matches both "@invo_updated" and "invo_updated", so a
                            // caller-supplied value is replaced with the current time.
                            DbParameter updated = param.FirstOrDefault(u => u.ParameterName.Contains(prefix + "_updated"));
                            if (updated != null) updated.Value = MetaData.Now;
                            else
                            {
                                List<DbParameter> paramlist = new List<DbParameter>(param);
                                paramlist.Add(Db.DbParameter("@" + prefix + "_updated", MetaData.Now, SqlDbType.DateTime));
                                param = paramlist.ToArray();
                            }
                        }
                    }
                    cmd = con.CreateCommand();
                    cmd.Transaction = CurrentTransaction;
                    List<string> assignments = new List<string>();
                    foreach (DbParameter prm in param)
                    {
                        // ADO.NET treats a null Value as a missing parameter, so nulls are sent as
                        // DBNull.
                        if (prm.Value == null) prm.Value = DBNull.Value;
                        if (prm.ParameterName.StartsWith("@"))
                            assignments.Add(prm.ParameterName.Replace("@", "") + " = " + prm.ParameterName);
                        else
                            assignments.Add(prm.ParameterName + " = @" + prm.ParameterName);
                        cmd.Parameters.Add(prm);
                    }
                    string setclause = string.Join(", ", assignments.ToArray());
                    if (RemoteDB && NeedPermission.Select(t => t.ToLower()).Contains(table.ToLower()))
                    {
                        // The SET clause is not used on this path. The collection is cleared so
                        // the procedure's own parameters come first and param is re-added at the
                        // end without duplicates.
                        cmd.Parameters.Clear();
                        DataTable where_codes = new DataTable();
                        where_codes.Columns.Add("Table", typeof(string));
                        where_codes.Columns.Add("Item", typeof(long));
                        foreach (Dict r in records)
                        {
                            // The first column of each pre-selected record must unbox to int, or
                            // an InvalidCastException is thrown; the Table column is left null.
                            where_codes.Rows.Add(null, (int)r.First().Value);
                        }
                        SqlParameter where_codes_param = new SqlParameter("@where_codes", SqlDbType.Structured);
                        // Both table-valued parameters use the same server-side type with a string
                        // Table column and a long Item column.
                        where_codes_param.TypeName = "__IntegerList";
                        where_codes_param.Value = where_codes;
                        cmd.Parameters.Add(where_codes_param);

                        DataTable fk_versions = new DataTable();
                        fk_versions.Columns.Add("Table", typeof(string));
                        fk_versions.Columns.Add("Item", typeof(long));
                        if (FK_ChangeVersion != null)
                        {
                            foreach (KeyValuePair<string, long> fk in FK_ChangeVersion)
                                fk_versions.Rows.Add(fk.Key, fk.Value);
                        }
                        SqlParameter fk_versions_param = new SqlParameter("@fk_checkversion", SqlDbType.Structured);
                        fk_versions_param.TypeName = "__IntegerList";
                        fk_versions_param.Value = fk_versions;
                        cmd.Parameters.Add(fk_versions_param);
                        cmd.Parameters.Add(new SqlParameter("@checkversion", SqlDbType.BigInt) { Value = CurrentVersion });
                        // statement reports the procedure name so simulated calls can show what
                        // would run.
                        cmd.CommandText = statement = "_Update_" + table;
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(Db.DbParameter<SqlParameter>("@cred", GetCredentials(), SqlDbType.NVarChar));
                        cmd.Parameters.Add(Db.DbParameter<SqlParameter>("@use_where_not", use_where_not, SqlDbType.Bit));
                        cmd.Parameters.AddRange(param);
                    }
                    else
                    {
                        // where must be non-empty, since it follows WHERE verbatim;
                        // DeleteLocalRecord always supplies one.
                        cmd.CommandText = statement = "UPDATE " + table + " SET " + setclause + " WHERE " + where;
                    }
                    if (!simulate)
                    {
                        affected = SqlCeExtensions._ExecuteNonQuery(cmd);
                        // DBTouched changes only when rows changed and donttouch is off.
                        if (affected > 0 && !donttouch) DBMaintenance.Common.DBTouched = true;
                    }
                }
                catch (Exception ex)
                {
                    Utils.Exc(ex);
                    throw ex;
                }
            }
            finally
            {
                // Clearing detaches the caller's DbParameter objects, because a parameter can
                // belong to only one collection at a time and callers reuse them.
                if (CurrentTransaction == null && con != null) con.Close();
                if (cmd != null) cmd.Parameters.Clear();
            }
            return affected;
        }

        /// <summary>
        /// Issues "DELETE table WHERE where" on the local or given database; with simulate set it
        /// only builds the command.
        /// </summary>
        private int HardDelete(string sdf, string table, string where, bool simulate = false, bool donttouch = false)
        {
            if (sdf == null) sdf = Conn.GetCS();
            int affected = 0;
            DbConnection con = null;
            DbCommand cmd = null;
            try
            {
                try
                {
                    con = Db.DbConnection(sdf, false);
                    if (!(con.State == System.Data.ConnectionState.Open)) con.Open();
                    cmd = con.CreateCommand();
                    cmd.Transaction = CurrentTransaction;
                    cmd.CommandText = "DELETE " + table + " WHERE " + where;
                    if (Conn.LogQueries) Log(cmd);
                    if (!simulate)
                    {
                        affected = SqlCeExtensions._ExecuteNonQuery(cmd);
                        if (affected > 0 && !donttouch) DBMaintenance.Common.DBTouched = true;
                    }
                }
                catch (Exception ex)
                {
                    Utils.Exc(ex);
                    throw ex;
                }
            }
            finally
            {
                if (CurrentTransaction == null && con != null) con.Close();
                if (cmd != null) cmd.Parameters.Clear();
            }
            return affected;
        }

        public int InsertInitRecord(string table, DbParameter[] param, IdentityInsert useidentityinsert = IdentityInsert.No)
        {
            // Inserts into the init database; with IdentityInsert.No no primary key is generated.
            return InsertRecord(GetCS_INIT(), table, param, useidentityinsert, true, false, null);
        }

        public int InsertLocalRecord(string table, DbParameter[] param, IdentityInsert useidentityinsert = IdentityInsert.No, string sdf = null, string primarykey = null)
        {
            if (sdf == null) sdf = Conn.GetCS();
            return InsertRecord(sdf, table, param, useidentityinsert, true, false, primarykey);
        }

        /// <summary>
        /// Updates every visible row matching where_replace, or inserts one row when none match.
        /// AffectedCode is the updated row count for an update and the new identity for an insert.
        /// </summary>
        public DataChange InsertOrReplaceLocalRecord(string table, DbParameter[] param, string where_replace, string visible_key = null, IdentityInsert useidentityinsert = IdentityInsert.No, string primarykey = null)
        {
            string where = where_replace;
            // Example: where "a=1" and visible_key "@item_visible" give "a=1 and item_visible=1".
            if (visible_key != null)
                where = where + (!string.IsNullOrEmpty(where_replace) ? " and " : "") + visible_key.Replace("@", "") + "=1";
            // The existence check passes no parameters, so where_replace must not refer to
            // parameters. Its result may come from the query cache.
            Dict[] existing = SelectLocalRecords(table, where, new Dict(), null, false, false);
            int affected;
            if (existing.Count() > 0)
            {
                affected = UpdateLocalRecords(table, where, param, true, null, false, primarykey);
                return new DataChange() { ExecutionType = TypeOfChange.Update, AffectedCode = affected };
            }
            else
            {
                affected = InsertLocalRecord(table, param, useidentityinsert, null, primarykey);
                return new DataChange() { ExecutionType = TypeOfChange.Insert, AffectedCode = affected };
            }
        }

        public int InsertAndReplaceLocalRecord(string table, DbParameter[] param, string where_replace, string visible_key, IdentityInsert useidentityinsert = IdentityInsert.No, string sdf = null)
        {
            // All rows matching where_replace are first hidden by setting visible_key to false,
            // and then the new row is inserted, returning its identity.
            if (sdf == null) sdf = Conn.GetCS();
            List<DbParameter> hideparams = new List<DbParameter>();
            DbParameter hide = Db.DbParameter();
            hide.DbType = DbType.Boolean;
            hide.ParameterName = visible_key;
            hide.Value = false;
            hideparams.Add(hide);
            UpdateLocalRecords(table, where_replace, hideparams.ToArray());
            return InsertRecord(sdf, table, param, useidentityinsert, true, false, null);
        }

        /// <summary>
        /// Hides every row matching where_replace, then for each parameter set either re-shows the
        /// matching row with the new values or inserts it visible, so only the listed rows stay
        /// visible.
        /// </summary>
        public void InsertOrUpdateVisibleLocalRecords(string table, List<DbParameter[]> param, string where_replace, string visible_key)
        {
            if (!visible_key.Contains("_visible")) throw new Exception("InsertOrUpdateLocalRecords needs a valid visible_key.");
            DbParameter visible = Db.DbParameter();
            visible.DbType = DbType.Boolean;
            visible.ParameterName = visible_key;
            visible.Value = false;
            List<DbParameter> hideparams = new List<DbParameter>();
            hideparams.Add(visible);
            UpdateLocalRecords(table, where_replace, hideparams.ToArray());
            foreach (DbParameter[] values in param)
            {
                List<DbParameter> recordparams = new List<DbParameter>(values);
                // Each row is matched on every supplied column. NText columns use LIKE because SQL
                // Server cannot compare ntext values with "=".
                string where = (!string.IsNullOrEmpty(where_replace) ? where_replace + " and " : "")
                    + string.Join(" and  ", recordparams.Select(s => s.ParameterName.Replace("@", "") + (Db.GetSqlDbType(s) == SqlDbType.NText ? " like " : " = ") + s.ParameterName).ToArray());
                Dict existing = SelectLocalRecord(table, where, recordparams.ToArray());
                // Any caller-supplied visible value is replaced by true, so every listed row ends
                // up visible.
                DbParameter oldvisible = recordparams.Find(i => i.ParameterName == visible.ParameterName);
                if (oldvisible != null) recordparams.Remove(oldvisible);
                visible = Db.DbParameter();
                visible.DbType = DbType.Boolean;
                visible.ParameterName = visible_key;
                visible.Value = true;
                recordparams.Add(visible);
                if (existing.Count > 0 && visible_key.Contains("_visible"))
                {
                    // The code column comes from the visible key name, for example "@item_visible"
                    // gives "item_code"; without that column in the found row, nothing is written
                    // for this entry.
                    string code_field = visible_key.Replace("@", "").Replace("_visible", "_code");
                    if (existing.ContainsKey(code_field))
                    {
                        UpdateLocalRecords(table, code_field + "=" + existing[code_field], recordparams.ToArray());
                    }
                }
                else
                {
                    InsertLocalRecord(table, recordparams.ToArray());
                }
            }
        }

        /// <summary>
        /// Finds the highest primary key below 1000 with a TOP(1) descending query. Example: keys
        /// 3, 7 and 1200 give 7, so InsertRecord assigns 8. An empty table returns 1, so the first
        /// generated key is 2.
        /// </summary>
        private static int GetMaxInternalCode(string cstring, string table)
        {
            string pk = GetPrimaryKey(cstring, table);
            Dict rec = SelectRecord(cstring, table, pk + " < 1000 order by " + pk + " desc", null);
            if (rec.Count > 0) return int.Parse(rec[pk].ToString());
            else return 1;
        }

        /// <summary>
        /// Reads SQL Server Compact's INFORMATION_SCHEMA.INDEXES and returns one primary-key column
        /// name, or "" when the table has none.
        /// </summary>
        private static string GetPrimaryKey(string cstring, string table)
        {
            Dict rec = SelectRecord(cstring, "INFORMATION_SCHEMA.INDEXES", "TABLE_NAME = '" + Safe(table) + "' and PRIMARY_KEY = 1", null);
            if (rec.Count > 0) return rec["COLUMN_NAME"].ToString();
            else return "";
        }

        /// <summary>
        /// Always marks the database as touched. Locally, it stamps the bound row's prefix_updated
        /// when code &gt; 0, or prefix_created otherwise, with MetaData.Now and returns whether a
        /// stamp was written.
        /// </summary>
        public static bool UseSpecialTableFields(BindingSource bsource, int code)
        {
            DBMaintenance.Common.DBTouched = true;
            if (!RemoteDB && !string.IsNullOrEmpty(bsource.DataMember) && DataSet1.Tables.Contains(bsource.DataMember))
            {
                DataTable datatable = DataSet1.Tables[bsource.DataMember];
                if (datatable.PrimaryKey.Length > 0)
                {
                    string pk = datatable.PrimaryKey[0].ColumnName;
                    string prefix = pk.Substring(0, pk.IndexOf("_"));
                    string suffix = code > 0 ? "_updated" : "_created";
                    if (datatable.Columns.Contains(prefix + suffix))
                    {
                        ((DataRowView)bsource.Current)[prefix + suffix] = MetaData.Now;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Compares "year month" strings built from createdfield and from today's date, so only
        /// rows from the same calendar month of the same year are counted. extrawhere is ANDed in
        /// front of that test.
        /// </summary>
        public static int CountRecordsCreatedThisMonth(string table, string createdfield, string extrawhere = null)
        {
            Dict[] rec = Program.conn.QueryScriptList(string.Format("SELECT \r\n          COUNT(*) as number\r\n          FROM [{0}]\r\n          WHERE "
                + (!string.IsNullOrWhiteSpace(extrawhere) ? extrawhere + " AND " : "")
                + "CONVERT(nvarchar, datepart(year, {1})) + ' ' +\r\n          CONVERT(nvarchar, datepart(month, {1})) = \r\n          CONVERT(nvarchar, datepart(year, '{2}')) + ' ' +\r\n          CONVERT(nvarchar, datepart(month, '{2}'))",
                table, createdfield, MetaData.Now.ToString("yyyy-MM-dd")), null);
            // -1 means the count could not be read as an int; COUNT(*) normally arrives as an
            // Int32.
            if (rec == null || rec.Length == 0 || !(rec[0]["number"] is int)) return -1;
            else return (int)rec[0]["number"];
        }

        public static int InsertRecord(string cstring, string table, DbParameter[] param, IdentityInsert useidentityinsert = IdentityInsert.IncludePrimaryKey, bool usecreated = true, bool donttouch = false, string primarykey = null)
        {
            int ret = 0;
            int internalcode = 0;
            try
            {
                DbConnection con = Db.DbConnection(cstring, false);
                if (!(con.State == System.Data.ConnectionState.Open)) con.Open();
                DbCommand cmd = con.CreateCommand();
                cmd.Transaction = CurrentTransaction;
                if (useidentityinsert == IdentityInsert.IncludePrimaryKey)
                {
                    List<DbParameter> paramlist = new List<DbParameter>(param);
                    // IncludePrimaryKey adds a primary key one above the current maximum below
                    // 1000 and needs IDENTITY_INSERT to write it.
                    internalcode = GetMaxInternalCode(cstring, table) + 1;
                    paramlist.Add(Db.DbParameter(GetPrimaryKey(cstring, table), internalcode));
                    param = paramlist.ToArray();
                }
                if (useidentityinsert == IdentityInsert.IncludePrimaryKey || useidentityinsert == IdentityInsert.OnlyIdentityInsert)
                {
                    // This runs on the same command before the INSERT text is assigned, because
                    // SetIdentityInsert overwrites CommandText.
                    SetIdentityInsert(cmd, table, true);
                }
                DataTable datatable = DataSet1.Tables[table];
                if (!RemoteDB && usecreated && datatable != null)
                {
                    string pk = datatable.PrimaryKey[0].ColumnName;
                    string prefix = pk.Substring(0, pk.IndexOf("_"));
                    // A prefix_created value is added only when the caller supplied neither
                    // "@prefix_created" nor "prefix_created".
                    if (datatable.Columns.Contains(prefix + "_created") && param.Count(c => c.ParameterName == "@" + prefix + "_created" || c.ParameterName == prefix + "_created") == 0)
                    {
                        List<DbParameter> paramlist = new List<DbParameter>(param);
                        paramlist.Add(Db.DbParameter("@" + prefix + "_created", MetaData.Now, SqlDbType.DateTime));
                        param = paramlist.ToArray();
                    }
                }
                string fields = "";
                string values = "";
                if (RemoteDB && NeedPermission.Select(t => t.ToLower()).Contains(table.ToLower()))
                {
                    cmd.CommandText = "_Insert_" + table;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(Db.DbParameter("@cred", GetCredentials(), SqlDbType.NVarChar));
                    cmd.Parameters.Add(new SqlParameter("@checkversion", SqlDbType.BigInt) { Value = CurrentVersion });
                    DataTable fk_versions = new DataTable();
                    fk_versions.Columns.Add("Table", typeof(string));
                    fk_versions.Columns.Add("Item", typeof(long));
                    if (FK_ChangeVersion != null)
                    {
                        foreach (KeyValuePair<string, long> fk in FK_ChangeVersion)
                            fk_versions.Rows.Add(fk.Key, fk.Value);
                    }
                    SqlParameter fk_versions_param = new SqlParameter("@fk_checkversion", SqlDbType.Structured);
                    fk_versions_param.TypeName = "__IntegerList";
                    fk_versions_param.Value = fk_versions;
                    cmd.Parameters.Add(fk_versions_param);
                    cmd.Parameters.AddRange(param);
                }
                else
                {
                    // Locally param must be non-empty; otherwise the statement ends in an empty
                    // VALUES clause.
                    foreach (DbParameter prm in param)
                    {
                        if (fields != "")
                        {
                            fields += ", ";
                            values += ", ";
                        }
                        fields += prm.ParameterName.Replace("@", "");
                        // Example: "@name" becomes a parameter reference, while a bare "code" with
                        // value 5 is inlined as '5' through Safe. Null values become the literal
                        // NULL.
                        if (prm.Value == DBNull.Value || prm.Value == null)
                            values += "NULL";
                        else if (prm.ParameterName.StartsWith("@"))
                            values = values + " " + prm.ParameterName;
                        else
                            values += "'" + Safe(prm.Value.ToString()) + "'";
                        cmd.Parameters.Add(prm);
                    }
                    if (fields != "")
                    {
                        fields = "( " + fields + " )";
                        values = "( " + values + " )";
                    }
                    cmd.CommandText = "INSERT INTO " + table + " " + fields + " VALUES " + values;
                }
                if (Conn.LogQueries) Log(cmd);
                // @@IDENTITY returns the last identity created on the connection in any scope,
                // including by triggers, and is read only when the insert changed rows.
                if (SqlCeExtensions._ExecuteNonQuery(cmd) > 0)
                {
                    if (!donttouch) DBMaintenance.Common.DBTouched = true;
                    DbCommand identity_com = Db.DbCommand("SELECT @@IDENTITY;", con);
                    identity_com.Transaction = CurrentTransaction;
                    if (Conn.LogQueries) Log(identity_com);
                    object identity = identity_com.ExecuteScalar();
                    if (!(identity is System.DBNull))
                        ret = Int32.Parse(identity.ToString());
                }
                // IDENTITY_INSERT is switched off again on the same command, since only one table
                // per session may have it on.
                if (useidentityinsert == IdentityInsert.IncludePrimaryKey || useidentityinsert == IdentityInsert.OnlyIdentityInsert)
                {
                    SetIdentityInsert(cmd, table, false);
                }
                if (useidentityinsert == IdentityInsert.IncludePrimaryKey)
                {
                    if (ret == 0 && internalcode != 0) ret = internalcode;
                }
                if (CurrentTransaction == null) con.Close();
                cmd.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Utils.Exc(ex);
                throw ex;
            }
            return ret;
        }

        public static void SetIdentityInsert(DbCommand command, string table, bool on)
        {
            // Overwrites the command's text and runs it, so callers must set their own CommandText
            // afterwards.
            command.CommandText = "SET IDENTITY_INSERT " + table + " " + (on ? "ON" : "OFF");
            SqlCeExtensions._ExecuteNonQuery(command);
        }

        /// <summary>
        /// Uses the context's version while a ConnContext exists, and otherwise the value last
        /// stored by AskForCurrentVersion.
        /// </summary>
        public static long CurrentVersion
        {
            get
            {
                return ConnContext != null ? Conn.ConnContext.CurrentVersion : initialversion;
            }
        }

        /// <summary>
        /// Without a context this is null, and the insert and update procedures then receive an
        /// empty table.
        /// </summary>
        public static KeyValuePair<string, long>[] FK_ChangeVersion
        {
            get
            {
                return ConnContext != null ? Conn.ConnContext.FK_ChangeVersion : null;
            }
        }

        /// <summary>
        /// Locally it returns 0. On the remote server it returns the change-tracking version, or -1
        /// when no row or no long value comes back; SQL Server returns NULL when change tracking is
        /// off.
        /// </summary>
        internal static long AskForCurrentVersion()
        {
            if (!Conn.RemoteDB) return 0;
            // nocache is true, so each call reads the live version.
            Dict[] _version = Program.conn.QueryScriptList("SELECT CHANGE_TRACKING_CURRENT_VERSION() as current_version", null, null, true);
            if (_version.Length == 0) return -1;
            if (!(_version[0]["current_version"] is long)) return -1;

            initialversion = (long)_version[0]["current_version"];

            // If the stored options are older than the server version, the server is asked which
            // user data changed since then, and any positive Item count triggers
            // Data.UpdateOptionsObjects.
            if (Program.options != null && Program.options.CurrentVersion < initialversion)
            {
                Dict[] sysc_rec = Program.conn.QueryScriptList("SELECT * FROM _UserDataVersions(@cred, @checkversion)", new System.Data.SqlClient.SqlParameter[]{
                new System.Data.SqlClient.SqlParameter("@cred", Conn.GetCredentials()),
                new System.Data.SqlClient.SqlParameter("@checkversion", Program.options.CurrentVersion)
                }, null, true);

                if (sysc_rec.Any(p => p["Item"] is long && (long)p["Item"] > 0))
                    Data.UpdateOptionsObjects();//Options needs to reload but NOT immediately, its o.k. since its a smaller table and checkversion will only be in Invoices
            }
            return initialversion;
            
        }

        /// <summary>
        /// Copies init rows with codes below the seed into the target database. For each row it
        /// updates by code, and when that changes nothing it inserts the row with IDENTITY_INSERT
        /// on.
        /// </summary>
        public void UpdateMasterTable(string table, string code_field, string sdf = null, string sdf_init = null)
        {
            try
            {
                Utils.Write("Updating master table: " + table + " ...");


                DbConnection con_init = Db.DbConnection(sdf_init ?? GetCS_INIT(), true);
                if (sdf == null) sdf = Conn.GetCS();
                DbConnection con = Db.DbConnection(sdf, false);
                if (!(con.State == System.Data.ConnectionState.Open)) con.Open();
                if (!(con_init.State == System.Data.ConnectionState.Open)) con_init.Open();
                DbCommand command = con_init.CreateCommand();
                // Messages uses the 1400 bound and every other table uses 1000, so user rows above
                // the seed are never touched.
                command.CommandText = "SELECT * FROM " + table + " WHERE " + code_field + " < " + (table == "Messages" ? Conn.identity_seed_messages : Conn.identity_seed);
                DbDataReader reader = SqlCeExtensions._ExecuteReader(command);
                int i = 0; int j = 0;
                while (reader.Read())
                {
                    DbCommand cmd = con.CreateCommand();

                    cmd.CommandType = CommandType.Text;
                    int code = (int)reader[code_field];

                    string up = ""; string ins_fields = ""; string ins_values = "";
                    int f = 0;
                    for (int k = 0; k < reader.FieldCount; k++)
                    {
                        // The code column is not part of the SET list; it is bound separately and
                        // only used in WHERE and the insert.
                        if (reader.GetName(k) == code_field) continue;


                        if (fieldstoexclude.ContainsKey(reader.GetName(k)))
                        {
                            continue;
                        }

                        if (f > 0)
                        {
                            up = up + ", ";
                            ins_fields = ins_fields + ", ";
                            ins_values = ins_values + ", ";
                        }
                        // Example for columns a and b: up "a = @a, b = @b", ins_fields "a, b",
                        // ins_values "@a, @b".
                        up = up + reader.GetName(k) + " = @" + reader.GetName(k);
                        ins_fields = ins_fields + reader.GetName(k);
                        ins_values = ins_values + "@" + reader.GetName(k);
                        cmd.Parameters.Add(Db.DbParameter("@" + reader.GetName(k), reader[k]));
                        f++;
                    }
                    cmd.CommandText = "UPDATE " + table + " SET "
                        + up
                        + " WHERE " + code_field + " = @" + code_field;
                    // The WHERE clause's @code_field parameter is bound from the reader's first
                    // column, so the code column must be the first column of the table for the
                    // update and insert to receive it.
                    cmd.Parameters.Add(Db.DbParameter("@" + reader.GetName(0), reader[0]));
                    int affected = SqlCeExtensions._ExecuteNonQuery(cmd);

                    DBMaintenance.Common.DBTouched = true;
                    i = i + affected;
                    // A zero update count is taken to mean the row does not exist yet; the same
                    // parameters then serve the INSERT, with the code column appended at the end.
                    if (affected == 0)
                    {
                        cmd.CommandText = "SET IDENTITY_INSERT " + table + " ON";
                        SqlCeExtensions._ExecuteNonQuery(cmd);
                        cmd.CommandText = "INSERT INTO " + table + " ( "
                        + ins_fields
                        + ", " + code_field + " ) VALUES ( "
                            + ins_values
                        + ", @" + code_field + ")";
                        int affected2 = SqlCeExtensions._ExecuteNonQuery(cmd);
                        j = j + affected2;
                        cmd.CommandText = "SET IDENTITY_INSERT " + table + " OFF";
                        SqlCeExtensions._ExecuteNonQuery(cmd);
                    }
                    cmd.Parameters.Clear();
                }
                reader.Close();
                con_init.Close();
                if (CurrentTransaction == null) con.Close();
                con_init.Close();
                command.Parameters.Clear();

                Utils.Write("OK\n");
            }
            catch (Exception ex)
            {
                Utils.Exc(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Calculates the next entry given the last one
        /// </summary>
        /// <param name="value">The value to find the continuation of.</param>
        /// <param name="query">The query.</param>
        /// <param name="fieldname">The fieldname.</param>
        /// <returns></returns>
        public static string CalculateNextEnty(string value, string query, string fieldname)
        {
            string ret = "";
            string value_trimmed = value.Trim();
            int sidx = -1;
            for (int i = value_trimmed.Length - 1; i >= 0; i--)
            {
                // Example: "INV0042" stops at 'V', so sidx is 3 and the prefix is "INV"; an
                // all-digit value leaves sidx at -1.
                if (!Char.IsDigit(value_trimmed[i]) && value_trimmed[i] != '*') { sidx = i + 1; break; }
            }
            Dict[] rec = Program.conn.QueryScriptList(string.Format(query, (sidx == -1 ? "" : Safe(value_trimmed.Substring(0, sidx)))), null);
            // With no existing row, an all-digit value is incremented ("0042" gives "43", "" gives
            // "1"); otherwise the prefix gets "1", for example "INV1".
            if (rec == null || rec.Length == 0)
            {
                if (sidx == -1)
                {
                    value_trimmed = value_trimmed.Replace("*", "");
                    if (value_trimmed == "") value_trimmed = "0";
                    ret = (Int32.Parse(value_trimmed) + 1).ToString();
                }
                else
                    ret = value_trimmed.Substring(0, sidx) + '1';


            }
            else
            {
                Dict l = rec[0];
                int pos = -1;
                if (l != null)
                {
                    string alttran = l[fieldname].ToString();
                    for (int i = alttran.Length - 1; i >= 0; i--)
                    {
                        if (!Char.IsDigit(alttran[i]) && alttran[i] != '*') { pos = i + 1; break; }
                    }

                    if (pos == -1)
                    {

                        // Example: alttran "0099" gives 100, which is left-padded with the first
                        // character '0' to "0100" to keep the width.
                        ret = (Int32.Parse(alttran) + 1).ToString();

                        int idlen = alttran.Length;
                        int retlen = ret.Length;
                        if (idlen > retlen) ret = ret.PadLeft(idlen, alttran[0]);
                    }
                    else
                    {
                        if (alttran.Length > 0 && !char.IsDigit(alttran[alttran.Length - 1]))
                        {
                            alttran += "0"; //this si when max tran is like TMS03 instead of TMS030
                        }
                        // Example: "INV0099" gives pos 3 and numeric part "0099", which becomes
                        // 100, then "0100", then "INV0100". "INV1999" gives "INV2000" with no
                        // padding needed.
                        ret = (Int32.Parse(alttran.Substring(pos)) + 1).ToString();

                        int idlen = alttran.Substring(pos).Length;
                        int retlen = ret.Length;
                        if (idlen > retlen) ret = ret.PadLeft(idlen, alttran.Substring(pos)[0]);
                        ret = alttran.Substring(0, pos) + ret;
                    }

                }
                else
                    ret = value_trimmed.Replace("*", "") + "1";
            }
            return ret;
        }

        /// <summary>
        /// Looks up the maximum character length of a column, loading the table's schema on first
        /// use. Unknown columns, non-character columns and any exception give -1.
        /// </summary>
        public int GetMaxFieldLength(string table, string field)
        {
            if (maxfieldlengths.ContainsKey(table) && maxfieldlengths[table].Count > 0)
            {
                if (maxfieldlengths[table].ContainsKey(field))
                    return maxfieldlengths[table][field];
                else
                    return -1;
            }
            else
            {
                if (!maxfieldlengths.ContainsKey(table)) maxfieldlengths.Add(table, new Dictionary<string, int>());
                try
                {
                    Dict[] rec = SelectLocalRecords("INFORMATION_SCHEMA.COLUMNS", String.Format("TABLE_NAME = '{0}'", Safe(table)), new Dict());

                    if (rec.Length > 0)
                    {
                        foreach (Dict r in rec)
                        {
                            // CHARACTER_MAXIMUM_LENGTH is null for non-character columns, so only
                            // text columns are cached; a table without any keeps an empty map and
                            // is re-queried every call.
                            if (r.Count > 0 && r["CHARACTER_MAXIMUM_LENGTH"] is int && r["COLUMN_NAME"] is string)
                            {
                                maxfieldlengths[table].Add(r["COLUMN_NAME"] as string, ((int)r["CHARACTER_MAXIMUM_LENGTH"]));
                            }
                        }
                    }
                    // If the column is not found, the table argument is tried as a constraint
                    // name: the table that owns the constraint is looked up and searched instead.
                    if (!maxfieldlengths[table].ContainsKey(field))
                    {
                        //try to find matching from key usage
                        Dict rec2 = SelectLocalRecord("INFORMATION_SCHEMA.KEY_COLUMN_USAGE", String.Format("CONSTRAINT_NAME = '{0}'", Safe(table)), null);
                        if (rec2.Count > 0)
                            return GetMaxFieldLength(rec2["TABLE_NAME"].ToString(), field);
                        else
                            return -1;
                    }
                    else
                        return maxfieldlengths[table][field];

                }
                catch
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Converts a data reader to a data set, keeping the column types of its schema.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static DataSet ConvertDataReadertoDataSet(IDataReader reader)
        {
            // Produces a DataSet with one table whose columns follow the reader's schema table.
            // Duplicate column names make Columns.Add throw DuplicateNameException.
            DataSet ret = new DataSet();
            DataTable schemaTable = new DataTable();
            DataTable dataTable = new DataTable();

            schemaTable = reader.GetSchemaTable();
            for (int i = 0; i < schemaTable.Rows.Count; i++)
            {
                DataRow dataRow = schemaTable.Rows[i];
                string columnName = (string)dataRow["ColumnName"];

                DataColumn column = new DataColumn(columnName, (Type)dataRow["DataType"]);
                dataTable.Columns.Add(column);
            }
            ret.Tables.Add(dataTable);

            int count = schemaTable.Rows.Count;
            object[] dataValues = new object[count];
            try
            {
                // BeginLoadData suspends notifications, index maintenance and constraints during
                // the bulk load. LoadDataRow with true leaves each row Unchanged.
                dataTable.BeginLoadData();

                while (reader.Read())
                {
                    reader.GetValues(dataValues);
                    dataTable.LoadDataRow(dataValues, true);
                }
            }
            finally
            {
                // The reader is closed even when loading fails, so callers must not use it
                // afterwards.
                dataTable.EndLoadData();
                reader.Close();
            }
            return ret;
        }

        #endregion



        internal T ORMObject<T>(string where, Dict param = null, string sdf = null, bool nocache = false, bool onlyone = false) where T : ORMObject, new()
        {
            // Builds the whole list and returns its first item, or null when nothing matches.
            IEnumerable<T> rec = ORMListObject<T>(where, param, sdf, nocache, false);
            return rec.FirstOrDefault<T>();
        }
        internal IEnumerable<T> ORMListObject<T>(string where, Dict param = null, string sdf = null, bool nocache = false, bool onlyone = false) where T : ORMObject, new()
        {
            // The table comes from T's ORM metadata; each record's first value must be its int
            // code.
            string table = DaltaVio.ORM.ORMObject.GetDBMetadata(typeof(T)).Table;

            Dict[] records = SelectLocalRecords(table, where, param, sdf, onlyone, nocache);
            Dict[] custom = null;
            bool is_icustomefields = false;
            // customFields keys are compared as written against the lower-cased table name. When
            // exactly one record is loaded, only that record's custom values are fetched;
            // otherwise null is passed.
            if (DaltaVio.ORM.ORMObject.customFields.Select(p => p.Key).Distinct().Contains(table.ToLower()))
            {
                custom = DaltaVio.ORM.ORMObject.GetCustomFieldValues(table, records.Length == 1 ? new int[]{(int)records[0].First().Value} : null);
            }
            else
            {
                is_icustomefields = typeof(ICustomFields).IsAssignableFrom(typeof(T));
            }
            // The projection is lazy, so objects are created on each enumeration. T needs a
            // constructor that takes the record, and also the joined custom fields (or null for
            // ICustomFields types); otherwise Activator throws MissingMethodException.
            return records.Select(p =>
            {
                Type c = typeof(T);
                object[] ck = custom == null ? (is_icustomefields ? new object[] { p, null } : new object[] { p }) : new object[] { (object)p, DaltaVio.ORM.ORMObject.JoinCustomFields(custom, (int)p.First().Value) };
                object o = Activator.CreateInstance(c, ck);
                return o as T;
            });

        }

        #region Versions Tracking

        /// <summary>
        /// Every command in this class sets its Transaction to this value, and connections stay
        /// open while it is non-null.
        /// </summary>
        public static DbTransaction CurrentTransaction
        {
            get
            {
                return ConnContext != null ? Conn.ConnContext.Transaction : null;
            }
        }


        /// <summary>
        /// Static and shared by all callers. While it is null there is no transaction,
        /// CurrentVersion falls back to initialversion and FK_ChangeVersion is null.
        /// </summary>
        public static ConnContext ConnContext = null;

        /// <summary>
        /// Set by AskForCurrentVersion and returned by CurrentVersion while no ConnContext exists.
        /// </summary>
        private static long initialversion = 0;

        #endregion
    }
}
