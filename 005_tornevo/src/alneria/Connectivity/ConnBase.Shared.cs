/*
 * Provides the abstract base for the database connection classes. It declares each
 * provider-specific operation as an abstract or virtual member: connection strings, DDL, record
 * insert/update/delete/select, ORM loading and SQL dialect fragments. On top of those it
 * implements shared logic. Static caches keyed by connection string (Tables, Routines) or by table
 * name (schemas) hold schema metadata so later lookups avoid querying the catalog again. Rows in
 * user entities are told apart from internal rows by a primary-key threshold (GetMaxInternalCode)
 * plus user id and version id columns, and several helpers route their work through
 * tornevo.Core.Configuration.conn rather than through this instance. Connection close and
 * stored-procedure calls are also handled here, with procedure results converted to dictionaries
 * or typed objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.Connectivity.Logging;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Newtonsoft.Json;

namespace alneria.Connectivity
{
    using API = tornevo.Core.API;
    using DataTypes = tornevo.Core.DataTypes;

    /// <summary>
    /// Derived connection classes supply the provider-specific SQL. The static members are shared
    /// by every instance, so a cache filled through one connection object is visible to all others.
    /// </summary>
    public abstract class ConnBase
    {
        /// <summary>
        /// Primary-key threshold that separates internal rows (below it) from user rows (at or
        /// above it). GetMaxInternalCode returns it for every table except "messages".
        /// </summary>
        const int identity_seed = 1000;
        /// <summary>
        /// Threshold used only for the "messages" table, compared case-insensitively in
        /// GetMaxInternalCode.
        /// </summary>
        const int identity_seed_messages = 2000;

        public string OtherDatasource = null;
        public string NewPassword = "";

        Dictionary<string, List<string>> ForceCacheIfNotPresent = new Dictionary<string, List<string>>
        {
            { "VoucherTypes", new List<string>(){ "vtyp_machine_sign_user", "vtyp_nostart" }
            },
        };

        /// <summary>
        /// FK cache keyed by connection string, filled lazily by LoadTableFk. Unlike Tables and
        /// Routines it is an instance field, so each connection object keeps its own.
        /// </summary>
        protected Dictionary<string, List<TableIndexFK>> TableFKsAll = null;

        public DBChangesEnum AllowChanges { get; set; } = DBChangesEnum.All;
        /// <summary>
        /// Shared context that supplies the current transaction and change version. While it is
        /// null, CurrentTransaction is null and CurrentVersion falls back to initialversion.
        /// </summary>
        public static tornevo.Core.Sql.ConnContext ConnContext = null;
        /// <summary>
        /// Looks up a key in a "k=v;k=v" connection string, matching case-insensitively. It returns
        /// "" for a null or empty string or when the key is absent. Example: cs
        /// "Server=s1;Database=Shop" with key "database" returns "Shop".
        /// </summary>
        public static string GetValue(string cs, string key)
        {
            if (String.IsNullOrEmpty(cs)) return "";

            // RemoveEmptyEntries drops blank segments, so a trailing ';' or a doubled ';;' adds no
            // items.
            string[] values = cs.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
            cs = string.Empty;
            foreach (var item in values)
            {
                // Appending '=' and then comparing against key + "=" means the whole key must
                // match. Key "Data" does not match "Database=Shop", because "database=" does not
                // start with "data=". Trim lets an item with leading spaces still match.
                string value = (item + "=").Trim().ToLower();
                if (value.StartsWith((key + "=").ToLower()))
                {
                    // Returns the text between the first and second '=' of the matching item. The
                    // first matching item wins.
                    return item.Split('=')[1];
                }
            }
            return "";
        }

        protected ConnBase() { }

        /// <summary>
        /// Used as the default value of the trialpassword parameter in the abstract GetCS overload.
        /// </summary>
        public const string trialpassword = "TRIAL_PASSWORD_PLACEHOLDER";

        public static bool Encrypt = true;

        /// <summary>
        /// Set by InitDbStatsManager. TimeOperation reads this property from Configuration.conn,
        /// not from the instance it is called on.
        /// </summary>
        public tornevo.Core.Connectivity.Logging.DbStatistics DbStats { get; protected set; }
        /// <summary>
        /// When true, the two connection-logging methods force onlyindebug to false.
        /// </summary>
        static bool DEBUGLOGCONNECTIONS = false;

        /// <summary>
        /// Version reported by CurrentVersion when no ConnContext exists.
        /// </summary>
        protected static long initialversion = 0;
        /// <summary>
        /// When true together with DbServer.TablesToViews, table names are swapped for views in
        /// GetTableFields and GetPrimaryKey. Combined with DbServer.IncludeInstallationId, it also
        /// enables SetInstallationId.
        /// </summary>
        public static bool RemoteDB = false;
        public static bool TransformForUserEntity = false;
        /// <summary>
        /// Value returned by GetQueryConfig unless a derived class overrides it.
        /// </summary>
        private static readonly QueryConfig defaultQueryConfig = default;

        /// <summary>
        /// Table metadata cached per connection string. GetTables replaces entries by
        /// case-insensitive name, so a table appears at most once per connection string.
        /// </summary>
        public static Dictionary<string, List<Table>> Tables = new Dictionary<string, List<Table>>();
        /// <summary>
        /// Routine metadata cached per connection string. LoadRoutines replaces entries with the
        /// same routine name.
        /// </summary>
        public static Dictionary<string, List<RoutineSchema>> Routines = new Dictionary<string, List<RoutineSchema>>();

        /// <summary>
        /// Tables whose rows belong to users. IsUserEntity tests membership case-insensitively.
        /// Membership drives the version id and user id columns, installation id filtering, source
        /// id columns and the permission check.
        /// </summary>
        public static string[] UserEntities = new string[] { "Notes", "MYFList", "SalesPersons",
            "Options", "OptionsItemValues",
            "Invoices", "GroupedInvoices", "T_TaxCredit", "Items", "T_CustomersNet", "T_CustomersDTax", "T_CustomersDebit", "T_ItemsInventory",
            "InvoiceTypeItems", "RelativeInvoices", "InvoiceSigning", "InvoicePayments", "InvoiceItems",
            "Customers", "CustomersVersions", "VoucherTypes", "VoucherTypeSeries", "VoucherTypeExtra",
            "BoxDetails", "Backups", "CustomFields", "CustomFieldValues", "Notifications", "Reports", "ReportSettings", "FilesInfo",
            "Appointments",
            "DCLRecords", "ListOfValues"};

        /// <summary>
        /// Pairs of table and column that users may edit. GetUserTables logs a warning for pairs
        /// whose table is not in UserEntities; for example "Banks" is not listed there, so its
        /// column is reported as excluded from export.
        /// </summary>
        public static (string tablename, string fieldname)[] UserEditableColumns = new (string tablename, string fieldname)[] {

            ("VoucherTypes", ConstantTexts.vtyp_machine_sign_user),
            ("VoucherTypes", ConstantTexts.vtyp_nostart),
            ("VoucherTypes", ConstantTexts.vtyp_ggpsid),
            ("VoucherTypes", ConstantTexts.vtyp_notactive_user),
            ("VoucherTypes", ConstantTexts.vtyp_favourite_user),

            ("VoucherTypeExtra", ConstantTexts.vtxt_machine_sign_user),
            ("VoucherTypeExtra", ConstantTexts.vtxt_favourite_user),
            ("VoucherTypeExtra", ConstantTexts.vtxt_notactive_user),
            ("VoucherTypeExtra", ConstantTexts.vtxt_mydataprovider_user),

            ("Items", ConstantTexts.item_fpa),
            ("Items", ConstantTexts.item_unitmeasurement),
            ("Items", ConstantTexts.item_unitvalue),
            ("Items", ConstantTexts.item_vatexemptioncategory),
            ("Items", ConstantTexts.item_mydata_classcategory),
            ("Items", ConstantTexts.item_mydata_classtype),
            ("Items", ConstantTexts.item_cpvcode),
            ("Reports", ConstantTexts.repo_selected),
            ("Items", ConstantTexts.item_favourite_user),
            ("ListOfValues", ConstantTexts.lval_favourite_user),
            ("Banks", ConstantTexts.bank_favourite_user),
            ("Customers", ConstantTexts.cust_favourite_user),
            ("CustomersVersions", ConstantTexts.cust_favourite_user),
            ("Notes", ConstantTexts.invn_favourite_user),
            ("SalesPersons", ConstantTexts.sale_favourite_user),
        };

        /// <summary>
        /// Column metadata cache keyed by table name only, not by connection string. The key is
        /// stored as first passed and looked up case-insensitively by GetTableFields and
        /// GetPrimaryKey.
        /// </summary>
        public static Dictionary<string, tornevo.Core.Dict[]> schemas = new Dictionary<string, tornevo.Core.Dict[]>();

        /// <summary>
        /// Provider helper used here to build DbParameters and column type declarations.
        /// </summary>
        public Db Db { get; set; }

        public virtual string Password { get; set; }

        /// <summary>
        /// Uses this instance's Password as the password argument.
        /// </summary>
        public bool ShouldUseTrialPass(bool usetrialpass)
        {
            return ShouldUseTrialPass(usetrialpass, Password);
        }

        /// <summary>
        /// True when no password is set or the caller explicitly asks for the trial password;
        /// either condition alone is enough.
        /// </summary>
        public static bool ShouldUseTrialPass(bool usetrialpass, string password)
        {
            return (String.IsNullOrEmpty(password) || usetrialpass);
        }

        public virtual string LastInsertedId { get; }

        /// <summary>
        /// The parameterless form GetCS() is the default connection string used by many helpers
        /// below when their cstring argument is null.
        /// </summary>
        public abstract string GetCS(bool usetrialpass = false, string datasource = null);
        public abstract String GetCS(string password, bool usetrialpass = false, string datasource = null, string trialpassword = ConnBase.trialpassword);

        /// <summary>
        /// Connection string for the init database. EnsureAllExtraColumns uses it as the target
        /// side.
        /// </summary>
        public abstract string GetCS_INIT();

        /// <summary>
        /// Returns SQL text for a TOP-style clause and a LIMIT-style clause for the given row
        /// count, so a caller can place each piece where its dialect expects it.
        /// </summary>
        public abstract (string istop_sql, string limit_sql) LimitRecordsSQLText(int norecords);

        /// <summary>
        /// While this is non-null, CloseConnection leaves connections open, so that statements
        /// sharing the transaction keep their connection.
        /// </summary>
        public static DbTransaction CurrentTransaction { get
            {
                return ConnContext != null ? ConnContext.Transaction : null;
            }
        }

        public abstract void SetIdentityInsert(DbCommand command, string table, bool on);
        public abstract bool TableExists(string tablename, string cstring);

        public abstract bool TableColumnExists(string tablename, string columnname, string cstring, bool forcereload = true);

        /// <summary>
        /// Resolves the table name from the ORM metadata of TORMObject and forwards to the
        /// table-name overload. If the metadata is missing it returns a failed result instead of
        /// throwing, unlike UpdateMasterTable&lt;TORMObject&gt;.
        /// </summary>
        public API.Result<bool> AddDbTableColumn<TORMObject>(string column, string specification, string cstring = null, bool onlyifnotexists = true, bool forcereload = true, bool updatetableviewforserver = true)
            where TORMObject : ORMObject, new()
        
        {
            var write_dbm = tornevo.Core.ORM.Model.ORMObject.GetDBMetadata<TORMObject>();
            if (write_dbm != null)
                return AddDbTableColumn(write_dbm.Table, column, specification, cstring, onlyifnotexists, forcereload, updatetableviewforserver);
            return API.Result<bool>.AsFailure("Cannot find orm metadata for type " + typeof(TORMObject).Name);
        }

        /// <summary>
        /// Callers in this file read Finished and then Object as "a column was actually added".
        /// </summary>
        public abstract API.Result<bool> AddDbTableColumn(string table, string column, string specification, string cstring = null, bool onlyifnotexists = true, bool forcereload = true, bool updatetableviewforserver = true);

        public abstract API.Result DropDbTable(string table, bool onlyifexists = true, bool drop_fk = false, string cstring = null);

        /// <summary>
        /// The default init_seed of 1000 equals identity_seed, so new rows in such tables start at
        /// the user-record threshold.
        /// </summary>
        public abstract API.Result CreateDbTable(string table, string column_identity_name, ColumnDefinition[] columns, ForeignKeyDefinition[] foreign_keys = null, int init_seed = 1000, string cstring = null, string identity_specification = null, bool onlyifnotexists = true);

        public abstract API.Result ModifyDbTableColumn(string tablename, string columnname, string specification, string cstring = null, bool onlyifexists = true);

        public abstract API.Result DropDbTableColumn(string tablename, string columnname, string cstring = null, bool onlyifexists = true);

        public abstract DbParameter PrepareDbParameterFromSchema(string cstring, string table, string column_name, object value);

        public abstract bool IndexExists(string tablename, string indexname, string cstring, bool forceload = false);

        public abstract bool CreateIndex(string tablename, string indexname, string[] indexcolumns, string cstring = null);

        public abstract int InsertLocalRecord(string table, DbParameter[] param, IdentityInsert useidentityinsert = IdentityInsert.No, string cstring = null, string primarykey = null);

        /// <summary>
        /// Version of the current context, or initialversion (0 unless changed) when there is no
        /// context.
        /// </summary>
        public static long CurrentVersion => ConnContext != null ? ConnContext.CurrentVersion : initialversion;
        /// <summary>
        /// Null when there is no ConnContext.
        /// </summary>
        public static KeyValuePair<string, long>[] FK_ChangeVersion => ConnContext != null ? ConnContext.FK_ChangeVersion : null;

        public abstract int InsertRecord(string cstring, string table, DbParameter[] param, IdentityInsert useidentityinsert = IdentityInsert.IncludePrimaryKey, bool usecreated = true, bool donttouch = false, string primarykey = null);

        public abstract int InsertInitRecord(string table, DbParameter[] param, IdentityInsert useidentityinsert = IdentityInsert.No);
        public abstract int InsertOrReplaceExistedRecord(string table, DbParameter[] param, string where_replace, string primary_key);

        public abstract int InsertAndReplaceLocalRecord(string table, DbParameter[] param, string where_replace, string visible_key, IdentityInsert useidentityinsert = IdentityInsert.No, string cstring = null);

        public abstract int UpdateLocalRecords(string table, string where, DbParameter[] param, bool useupdated = true, string cstring = null, bool donttouch = false, string primarykey = null, DbParameter[] where_param = null);

        public abstract int UpdateLocalRecords(string table, string where, DbParameter[] param, out string statement, bool simulate, bool useupdated = true, string cstring = null, bool donttouch = false, string primarykey = null, DbParameter[] where_param = null);

        public abstract int UpdateRecords(string cstring, string table, string where, DbParameter[] param, out string statement, bool simulate, bool useupdated = true, bool donttouch = false, string primarykey = null, DbParameter[] where_param = null);

        /// <summary>
        /// Rebuilds a connection string with one key's value replaced, using the same
        /// case-insensitive whole-key match as GetValue. Example: "Server=a;Password=x" with key
        /// "password" and value "y" yields "Server=a;password=y;". The key is written as passed,
        /// every item ends with ';', and if the key is absent nothing is added. cs must not be null
        /// because it is split directly.
        /// </summary>
        public static string ReplaceConnectionStringValue(string cs, string key, string newvalue)
        {
            string[] values = cs.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
            cs = string.Empty;
            foreach (var item in values)
            {
                string value = (item + "=").Trim().ToLower();
                if (value.StartsWith((key + "=").ToLower()))
                {
                    cs += string.Format("{0}={1};", key, newvalue);
                }   
                else cs += item + ";";
            }
            return cs;
        }
        /// <summary>
        /// The local variant defaults nocache to false, while the variants taking an explicit
        /// cstring default it to true.
        /// </summary>
        public abstract DataChange InsertOrReplaceLocalRecord(string table, DbParameter[] param, string where_replace, string visible_key = null, IdentityInsert useidentityinsert = IdentityInsert.No, string primarykey = null, bool nocache = false);

        public abstract DataChange InsertOrReplaceRecord(string cstring, string table, DbParameter[] param, string where_replace, string visible_key = null, IdentityInsert useidentityinsert = IdentityInsert.No, string primarykey = null, bool nocache = true);

        public abstract void InsertOrUpdateVisibleLocalRecords(string table, List<DbParameter[]> param, string where_replace, string visible_key);

        public abstract DataChange InsertRecordIfNotExists(string cstring, string table, DbParameter[] param, string where_exists, string visible_key = null, IdentityInsert useidentityinsert = IdentityInsert.No, string primarykey = null, bool nocache = true);

        /// <summary>
        /// With typeonly set, a caller needs only the Type part of the returned pair.
        /// </summary>
        public abstract (Type Type, Object Value) ConvertColumnValue(System.Data.Common.DbDataReader reader, int ordinal, bool typeonly = false);

        /// <summary>
        /// Exceptions propagate from here; Result_QueryScriptList is the wrapper that turns them
        /// into result errors.
        /// </summary>
        public abstract Dict[] QueryScriptList(string query, DbParameter[] param = null, string cstring = null, bool nocache = false, LogCommandContext logCommandContext = null);

        public abstract T QueryScript<T>(string query, DbParameter[] param, string cstring = null, bool nocache = false);

        public abstract IEnumerable<T> QueryScriptORMList<T>(string query, DbParameter[] param, string cstring = null, bool nocache = false) where T : ORMObject, new();

        public abstract DataRow[] QueryScriptToDataRows(string query, DbParameter[] param = null, string cstring = null, bool nocache = false, LogCommandContext logCommandContext = null);

        public abstract API.Result DeleteLocalRecord(string table, string primary_key_field, int primary_key, bool cascade, bool harddelete = false, bool checkchildrenecords = false, string cstring = null);

        public abstract API.Result DeleteLocalRecord(string table, string primary_key_field, int? primary_key = null, string where = null, bool cascade = false, bool harddelete = false, bool donttouch = false, bool checkchildrenrecords = false, string cstring = null);

        public abstract DataChange DeleteAll(string table, string where_replace, string visible_key, bool deleteonlyvisible = true);
        /// <summary>
        /// Deletes the rows whose primary key equals delCode. A primary key field named "code" and
        /// delCode 7 give the where text "code=7", and the visible key field comes from the same
        /// metadata.
        /// </summary>
        public DataChange DeleteAll(DBMetadata dbm, int delCode, bool deleteonlyvisible)
        {
            return DeleteAll(dbm.Table, dbm.PrimaryKeyField + "=" + delCode.ToString(), dbm.VisibleKeyField);
        }

        /// <summary>
        /// Builds the filter for user-owned rows, e.g. "&lt;pk&gt; &gt;= 1000", or "&gt;= 2000" for
        /// "messages". Returns null when dbm, its primary key field or its table is null.
        /// </summary>
        public string GetUserRecordsWhereClause(DBMetadata dbm)
        {
            string pk = dbm?.PrimaryKeyField;
            string table;
            if (pk != null && (table = dbm.Table) != null)
                return $"{pk} >= {GetMaxInternalCode(table)}";

            return null;
        }

        /// <summary>
        /// Checks through Configuration.conn, not this instance, whether a row with the given code
        /// exists. If one does, it returns a "cannot be deleted because already in use" item, with
        /// optional extra text built from that row by additionalMessage. It returns null when no
        /// row matches.
        /// </summary>
        public API.ResultItem GetAssociatedRecordInfo(string table, string primarykey, int code, string cstring, Func<Dict, string> additionalMessage = null)
        {
            var operation_record = tornevo.Core.Configuration.conn.SelectLocalRecord(table, $"{primarykey} = {code}", null, null, cstring);
            if (operation_record.HasAny())
            {
                var appendtext = additionalMessage?.Invoke(operation_record);
                return new ResultItem() { Message = API.Resource1.Common_This_record_cannot_be_deleted_because_is_already_in_use, Message2 = appendtext };
            }
            return null;
        }

        public abstract Dict[] SelectInitRecords(string table, string where, DbParameter[] param, bool onlyone, string[] orderby = null, bool nocache = false);

        public abstract String DeleteStatement(string table, string where);

        public abstract Dict SelectLocalRecord(string table, string where, DbParameter[] param = null, string[] orderby = null, string cstring = null, bool nocache = false, int auditversion_id = -1, string prefix = null, string[] selected_fields = null);

        public abstract Dict[] SelectLocalRecords(string table, string where, Dict param = null, string[] orderby = null, string cstring = null, bool onlyone = false, bool nocache = false, string prefix = null, bool onlyvisible = false, int auditversion_id = -1, LogCommandContext logCommandContext = null);

        public abstract Dict SelectInitRecord(string table, string where, DbParameter[] param, string[] orderby = null, bool nocache = false);

        public abstract Dict[] SelectLocalRecords(string table, string where, DbParameter[] param, bool onlyone, string[] orderby = null, string cstring = null, bool nocache = false, string prefix = null, bool onlyvisible = false);

        

        public abstract int ExecuteScript(String script, string cstring = null, bool returnidentity = false, DbParameter[] dbparameters = null, bool no_transform = false);

        public abstract void UpdateMasterTable(string table, string code_field, string cstring = null, string cstring_init = null, string where_clause = null, bool copy_user_editable_columns = false);
        /// <summary>
        /// Resolves table and key field from ORM metadata and passes cs as the source connection
        /// string with a null init connection string. Throws when TORMObject has no metadata.
        /// </summary>
        public void UpdateMasterTable<TORMObject>(string cs, string where_clause = null, bool copy_user_editable_columns = false)
             where TORMObject : ORMObject, new()
        {
            var write_dbm = tornevo.Core.ORM.Model.ORMObject.GetDBMetadata<TORMObject>();
            if (write_dbm != null)
                UpdateMasterTable(write_dbm.Table, write_dbm.PrimaryKeyField, cs, null, where_clause, copy_user_editable_columns);
            else
                throw new Exception("Cannot find orm metadata for type " + typeof(TORMObject).Name);
        }

        public abstract void CopyTableRecords(string table, string code_field, string cs_target, string cs_source, string where_condition, string internal_records_condition, bool copy_user_editable_columns
            , ConnBase conn_target = null, ConnBase conn_source = null);

        public abstract DbDataAdapter QueryScript(string query, DbParameter[] param, string cstring = null);

        public abstract long GetMaxFieldLength(string table, string field);

        public abstract Dictionary<int, Object> GetLookUp(string table, string fieldkey, string fieldvalue, string where, DbParameter[] param, string orderby);

        /// <summary>
        /// Returns column metadata for a table, cached in schemas. With remote views enabled the
        /// view name is used instead. A cache hit is found case-insensitively; forceload removes
        /// that entry and reloads. Example: if "Items" is cached, a call with "items" returns it,
        /// while the same call with forceload removes "Items" and stores the fresh result under
        /// "items". cstring affects only the load, not the cache key.
        /// </summary>
        public virtual tornevo.Core.Dict[] GetTableFields(string table, string cstring = null, bool forceload = false)
        {
            if (RemoteDB && DbServer?.TablesToViews == true)
                table = DbServer.ReplaceTableWithView(table).Item1;

            var cachekey = schemas.FirstOrDefault(x => x.Key.EqNoCase(table)).Key;

            if (cachekey != null)
            {
                if (forceload) schemas.Remove(cachekey);
                else return schemas[cachekey];
            }

            var res = GetTableFieldsResult(table, cstring);
            schemas[table] = res;
            return res;
        }

        protected abstract tornevo.Core.Dict[] GetTableFieldsResult(string table, string cstring);

        /// <summary>
        /// Hook for adjusting DataTable column types after a read; the base does nothing.
        /// </summary>
        public virtual void ConvertColumnsType(DataColumnCollection columns, DbDataReader reader, string query = null)
        {
        }

        /// <summary>
        /// Hook for reporting a message; the base ignores it.
        /// </summary>
        public virtual void Fixme(string message)
        {
        }

        protected abstract tornevo.Core.Dict GetConstraintName(string table);
        public abstract tornevo.Core.Dict[] GetChildrenRelations(string pk_table);

        /// <summary>
        /// The base has no export; calling it without an override throws.
        /// </summary>
        public virtual void ExportToSQLFiles(StepProgressArgs<DataTypes.Infrastructure.Database.TLK_DataMigration> progressData, DataTypes.Infrastructure.Database.TLK_DataMigration res_migration,
            string source_filename, string target_path, bool for_sqlite, bool for_sqlserver,
            bool export_schema = true, bool export_data = true, int staging_userid = -99)
        {
            throw new Exception("Not implemented");
        }

        public abstract Dictionary<string, CustomField[]> LoadCustomFields();

        public abstract Dict[] GetCustomFieldValues(string table, int? cufi_code, int[] entity_codes, (int from, int to)? entityCodeRange = null);

        public abstract T ORMObject<T>(int code, string cstring = null, bool nocache = false) where T : ORMObject, new();

        public abstract T ORMObject<T>(Conds cond, string[] orderby = null, string cstring = null, bool nocache = false, bool onlyone = true, int auditversion_id = -1) where T : ORMObject, new();

        public abstract T ORMObject<T>(string where = "", Dict param = null, string[] orderby = null, string cstring = null, bool nocache = false, bool onlyone = true, bool onlyvisible = true, int auditversion_id = -1)
            where T : ORMObject, new();

        public abstract T ORMObject<T>(DbParameter[] param, string where = "", string[] orderby = null, string cstring = null, bool nocache = false, bool onlyone = true, bool onlyvisible = true, int auditversion_id = -1)
            where T : ORMObject, new();

        public abstract IEnumerable<T> ORMListObject<T>(Conds cond, string[] orderby = null, string cstring = null, bool nocache = false, bool onlyone = false, bool onlyvisible = true, int auditversion_id = -1, int? maxlimit = null, int? nextCode = null) where T : ORMObject, new();

        public abstract IEnumerable<T> ORMListObject<T>(int[] codes) where T : ORMObject, new();

        public abstract IEnumerable<T> ORMListObject<T>(string where = "", Dict param = null, string[] orderby = null, string cstring = null, bool nocache = false, bool onlyone = false, bool onlyvisible = true, int auditversion_id = -1, int? maxlimit = null, int? nextCode = null)
            where T : ORMObject, new();

        public abstract IEnumerable<T> ORMListObject<T>(DbParameter[] param, string where = "", string[] orderby = null, string cstring = null, bool nocache = false, bool onlyone = false, bool onlyvisible = true, int auditversion_id = -1, int? maxlimit = null, int? nextCode = null)
            where T : ORMObject, new();

        /// <summary>
        /// Dialect helpers that return SQL expression text. LengthSQLText and ConcatOp are combined
        /// by PadLeftText below.
        /// </summary>
        public abstract string DateSQLText(string datetime_expr);
        public abstract string LengthSQLText(string expr);

        public abstract string DatePartSQLText(DatePartEnum datepart, string date_expr);

        public abstract string FormatFunction(DevExpress.Data.Filtering.FunctionOperatorType funcop, params string[] operands);

        public abstract string DataLengthSQLText(string fieldname);

        /// <summary>
        /// Maps each field to an ascending clause through GetOrderByClause, e.g. "name " with a
        /// trailing space. The result is materialized as an array.
        /// </summary>
        public IEnumerable<string> OrderBy(params string[] fieldnames) => fieldnames.Select(x => GetOrderByClause((x, false))).ToArray();
        /// <summary>
        /// Descending form: "name" becomes "name DESC".
        /// </summary>
        public string[] OrderByDesc(params string[] fieldnames) => fieldnames.Select(x => GetOrderByClause((x, true))).ToArray();

        public abstract string GetWhereClause(DevExpress.Data.Filtering.CriteriaOperator filterCriteria);

        public abstract System.Threading.Tasks.Task ImportFromSQLFiles(DataTypes.Infrastructure.Database.TLK_DataMigration res_migration,
            string cs_target,
            string source_path, string source_filename_fmt, bool stoponerror, bool splitparts = false);
       

        public abstract Table GetTable(string tablename, string cstring = null, bool nocache = false, string dbschema = null, TableTypeEnum? tabletype = TableTypeEnum.Table);

        protected abstract string Query_GetTableFKs(string table, string referencedtable, string schema = null);

        public abstract Exception CreateException(string message);

        /// <summary>
        /// SQL string-concatenation operator of the dialect, used by PadLeftText.
        /// </summary>
        public abstract string ConcatOp { get; }

        /// <summary>
        /// Takes a named lock on the given connection and transaction. ReleaseLock with the same
        /// name releases it.
        /// </summary>
        public abstract void AcquireLock(DbConnection connection, DbTransaction transaction, string lockName, int timeoutSeconds);

        public abstract void ReleaseLock(DbConnection connection, DbTransaction transaction, string lockName);

        /// <summary>
        /// Rewrites bracket-quoted identifiers such as "[Items]" into this provider's quote
        /// characters and returns every captured group. With the default double quotes, "select
        /// [Name] from [Items]" becomes select "Name" from "Items". When maxlength is set, longer
        /// identifiers are cut to that length.
        /// </summary>
        public virtual List<Group> TransformIdentifiers(ref string input, (char opening, char closing)? quote_input = null, int? maxlength = null)
        {
            var groups = new List<Group>();
            quote_input = quote_input ?? ('[', ']');
            var lowered = input.ToLower();
            var searchtext = input;
            // For INSERT statements only the text before " values " is scanned for identifiers.
            // The marker needs a space on both sides; without it, the whole statement is scanned.
            if (lowered.StartsWith("insert"))
            {
                var valuesindex = lowered.IndexOf(" values ");
                if (valuesindex >= 0)
                    searchtext = input.Substring(0, valuesindex);
            }
            var matches = TextUtils.MatchesInBrackets(searchtext, quote_input, null);
            if (matches != null)
            {
                var opening = QuoteIdentifier.opening;
                var closing = QuoteIdentifier.closing;
                foreach (var match in matches)
                {
                    // Skip(1) drops group 0, the whole match, and keeps only the capture groups.
                    var matchgroups = match.Groups.Cast<Group>().Skip(1).ToArray();
                    groups.AddRange(matchgroups);
                    foreach (var group in matchgroups)
                    {
                        var identifier = group.Value;
                        if (maxlength.HasValue && identifier.Length > maxlength.Value)
                            identifier = identifier.Substring(0, maxlength.Value);
                        // Replace changes every occurrence in the full input at once, so an
                        // identifier that repeats is converted everywhere.
                        input = input.Replace("[" + group.Value + "]", $"{opening}{identifier}{closing}");
                    }
                }
            }
            return groups;
        }

        /// <summary>
        /// Builds a catalog filter joined with " AND ", for example "TABLE_TYPE = '&lt;type&gt;'
        /// AND TABLE_SCHEMA = 'shop' AND TABLE_NAME = 'Items'". Single-file connections leave out
        /// the schema condition. A null dbschema falls back to the Database value of the connection
        /// string. Single quotes in names are doubled.
        /// </summary>
        public string GetTableWhereClause(string cs, string dbschema, TableTypeEnum? table_type, string tablename = null, string referencedtablename = null)
        {
            var conditions = new List<string>();
            var whereclause_table_type = table_type == null ? null : "TABLE_TYPE = '" + GetTableType(table_type.Value) + "'";
            if (whereclause_table_type != null) conditions.Add(whereclause_table_type);
            dbschema = dbschema ?? GetDatabase(cs);
            var whereclause_database = this.IsConnSingleFile ? null : "TABLE_SCHEMA = '" + dbschema?.Replace("'", "''") + "'";
            if (whereclause_database != null) conditions.Add(whereclause_database);
            if (tablename != null) conditions.Add("TABLE_NAME = '" + tablename.Replace("'", "''") + "'");
            if (referencedtablename != null) conditions.Add("REFERENCED_TABLE_NAME = '" + referencedtablename.Replace("'", "''") + "'");

            return conditions.ToText(" AND ");
        }
        public abstract string GetTableType(TableTypeEnum tableType);

        /// <summary>
        /// Serves a routine from the Routines cache unless ondemand is set, and otherwise calls
        /// LoadRoutines with ondemand true. A null routineName matches the first cached routine of
        /// the schema. When dbschema is null the default comes from DbServer, which is set only for
        /// ConnSqlServer instances.
        /// </summary>
        public virtual RoutineSchema GetRoutine(string routineName, string dbschema = null, bool ondemand = false, string cstring = null)
        {
            if (cstring == null) cstring = GetCS();
            if (dbschema == null) dbschema = DbServer.Database;

            if (!ondemand && Routines.ContainsKey(cstring) && Routines[cstring] != null)
            {
                var res = Routines[cstring].FirstOrDefault(x => x.SchemaName == dbschema
                    && (routineName == null || x.RoutineName.EqNoCase(routineName)));
                if (res != null)
                    return res;
            }
            return LoadRoutines(routineName, dbschema, true, cstring).FirstOrDefault();
        }

        /// <summary>
        /// Queries routine metadata by schema, and by name when one is given. On a later call for a
        /// named routine with ondemand false it first asks GetRoutine. GetRoutine calls back here
        /// with ondemand true, which skips that check, so the two methods do not loop. Throws when
        /// a named routine is not returned.
        /// </summary>
        public virtual IEnumerable<RoutineSchema> LoadRoutines(string routineName = null, string dbschema = null, bool ondemand = false, string cstring = null)
        {
            RoutineSchema existing;
            if (cstring == null) cstring = GetCS();
            if (dbschema == null) dbschema = DbServer.Database;

            // The first call for a connection string creates its list and goes straight to the
            // query.
            if (!Routines.ContainsKey(cstring)) Routines.Add(cstring, new List<RoutineSchema>());
            else
            {
                if (!routineName.IsEmpty() && !ondemand && (existing = GetRoutine(routineName, dbschema, ondemand, cstring)) != null)
                    return new[] { existing };
            }
            var param = new List<DbParameter>
            {
                Db.DbParameter("ROUTINE_SCHEMA", dbschema)
            };
            if (routineName != null)
                param.Add(Db.DbParameter("ROUTINE_NAME", routineName));
            // nocache is true here, so this query always reads the database.
            var new_items = this.ORMListObject<RoutineSchema>(param.ToArray(), "", null, cstring, true).ToList();

            if (routineName != null && !(new_items?.Any(x => x.RoutineName.EqNoCase(routineName)) ?? false))
                throw new Exception("Cannot find routine " + routineName + " in schema " + dbschema);

            var cache_items = Routines[cstring];
            foreach (var routine in new_items)
            {
                //remove any cached with the same name
                cache_items.RemoveAll(x => x.RoutineName.EqNoCase(routine.RoutineName));
                cache_items.Add(routine);
            }
            return new_items;
        }

        /// <summary>
        /// Returns the foreign keys of table, cached per connection string in TableFKsAll. If the
        /// cache for this connection string is still empty, the reload passes null tables so that
        /// all foreign keys are fetched at once. Otherwise only this table's keys are fetched, when
        /// nocache is set or none are cached. table must not be null because its Name is read.
        /// </summary>
        public virtual TableIndexFK[] LoadTableFk(Table table, Table referencedtable, string cstring, bool nocache = true)
        {
            if (cstring == null) cstring = GetCS();
            if (TableFKsAll == null) TableFKsAll = new Dictionary<string, List<TableIndexFK>>();
            if (!TableFKsAll.ContainsKey(cstring)) TableFKsAll.Add(cstring, new List<TableIndexFK>());
            var tablename = table.Name;

            // A null table name uses the whole cached list as the "already cached" set.
            var cachedColumns = tablename != null ? TableFKsAll[cstring].Where(x => x.TABLE_NAME.EqNoCase(tablename)).ToList() : TableFKsAll[cstring];

            var isempty = !TableFKsAll[cstring].Any();
            var notcached = cachedColumns == null || !cachedColumns.Any();
            if (nocache || isempty || notcached)
            {
                // The reload is a virtual LoadTableFk call with nocache true, wrapped by
                // Log.WithDefaultDebug. The table arguments become null when the cache was empty.
                cachedColumns = Log.WithDefaultDebug(() => LoadTableFk(isempty ? null : table, isempty ? null : referencedtable, cstring, true).ToList());

                //cache is always updated
                foreach (var item in cachedColumns)
                {
                    // Entries are replaced by INDEX_NAME, so reloading a key does not duplicate
                    // it.
                    TableFKsAll[cstring].RemoveAll(x => x.INDEX_NAME.EqNoCase(item.INDEX_NAME));
                    TableFKsAll[cstring].Add(item);
                }
            }

            //apply the filter
            var result = TableFKsAll[cstring]
                .Where(x => x.TABLE_NAME.EqNoCase(tablename))
                .ToArray();
            return result;
        }

        /// <summary>
        /// Loads all base tables with nocache true, then keeps those that Table.IsUserEntity
        /// accepts.
        /// </summary>
        public virtual void GetTablesLists(string cs, string dbschema, out List<Table> alltables, out List<Table> usertables)
        {
            alltables = GetTables(dbschema, TableTypeEnum.Table, null, cs, true).ToList();
            usertables = alltables.Where(x => x.IsUserEntity()).ToList();
        }

        /// <summary>
        /// Returns table metadata from the Tables cache, reloading when nocache is set or nothing
        /// is cached for the name. The cache is keyed only by connection string and optional name,
        /// so a non-empty cached list is returned for any dbschema or tableType. Each reloaded
        /// table replaces its cached entry and gets its fields loaded; after that, its indices are
        /// loaded in a second pass.
        /// </summary>
        public virtual IEnumerable<Table> GetTables(string dbschema, TableTypeEnum? tableType, string tablename = null, string cstring = null, bool nocache = false, StepProgressArgs<DataTypes.Infrastructure.Database.TLK_DataMigration> progressData = null)
        {
            int taskscount = 10;
            int taskscount_fields = 10;

            // Uses the default connection string without the trial password.
            if (cstring == null) cstring = GetCS(false);
            if (!Tables.ContainsKey(cstring)) Tables.Add(cstring, new List<Table>());
            var tables = tablename != null ? Tables[cstring].Where(x => x.Name.EqNoCase(tablename)).ToList() : Tables[cstring];
            if (nocache || tables == null || !tables.Any())
            {
                Log.WriteLine("Requesting table schema for " + tablename, false, Log.DefaultLogFile_2);
                
                tables = this.ORMListObject<Table>(GetTableWhereClause(cstring, dbschema, tableType, tablename), null, null, cstring, true).ToList();
                int total;
                if (tables != null)
                {
                    total = tables.Count;
                    // Each pass adds 10 progress units in total, split evenly. With 4 tables each
                    // table adds 2.5 per pass, 20 in all, and zero tables add nothing.
                    decimal increase = (total == 0 ? 0 : (decimal)taskscount / (decimal)total);
                    foreach (var table in tables)
                    {
                        table.TableType = tableType;
                        Tables[cstring].RemoveAll(x => x.Name.EqNoCase(table.Name));
                        Tables[cstring].Add(table);
                        table.LoadTableFields(cstring, nocache);
                        progressData?.Increase(increase);
                    }
                    
                    increase = (total == 0 ? 0 : (decimal)taskscount_fields / (decimal)total);
                    foreach (var table in tables)
                    {
                        table.LoadTableIndices(cstring, nocache);
                        progressData?.Increase(increase);
                    }


                }
            }
            return tables;
        }
        /// <summary>
        /// The default quote pair is double quotes. Wrap, TransformIdentifiers and GetTableParts
        /// use whatever a derived class returns here.
        /// </summary>
        public virtual (char opening, char closing) QuoteIdentifier => ('"','"');
        protected virtual string Wrap(string name)
        {
            return QuoteIdentifier.opening + name + QuoteIdentifier.closing;
        }

        /// <summary>
        /// Example: CastClause("x", "nvarchar", 10) gives "CAST(x AS nvarchar(10))", while a null
        /// len gives "CAST(x AS nvarchar)".
        /// </summary>
        public virtual string CastClause(string value, string datatype, int? len = null) => $"CAST({value} AS {CastType(datatype, len)})";
        public virtual string CastType(string datatype, int? len = null) => datatype + (len.HasValue ? $"({len})" : "");
        public virtual string ReplicateText(string character, string count) => $"replicate('{character}', {count})";
        /// <summary>
        /// Left-pads expr to totalsize. PadLeftText("0", 5, "c") gives replicate('0', 5 -
        /// &lt;length of c&gt;), then ConcatOp, then " rtrim(c)".
        /// </summary>
        public virtual string PadLeftText(string character, int totalsize, string expr) => ReplicateText(character, $"{totalsize} - {LengthSQLText(expr)}") + ConcatOp + " rtrim(" + expr + ")";

        /// <summary>
        /// For each user-entity table whose metadata names a primary-key source field, adds that
        /// field as "nvarchar(10) NULL" through Configuration.conn. When setpkvalue is set, it then
        /// copies the primary key into that field for every row and logs the count. Returns true if
        /// at least one column was actually added.
        /// </summary>
        public bool AddSourceIdColumn(DataTypes.Infrastructure.Database.TLK_DataMigration dbmi, IEnumerable<Table> tables, string cstring, bool setpkvalue)
        {
            var conn = tornevo.Core.Configuration.conn;
            bool anyadded = false;
            foreach (var table in tables)
            {
                var pk_field_source = table.DBMetaData?.PrimaryKeySourceField;
                if (pk_field_source == null) continue;

                var tablename = table.Name;
                if (!ConnBase.IsUserEntity(tablename))
                {
                    continue;
                }

                var addresult = conn.AddDbTableColumn(tablename, pk_field_source, "nvarchar(10) NULL", cstring, forcereload: false, updatetableviewforserver: false);
                // A failed add leaves anyadded unchanged; only a finished add whose Object is true
                // sets it.
                if (addresult.Finished) anyadded = anyadded || addresult.Object;

                //set all pk_source to pk 
                if (setpkvalue)
                {
                    // This UPDATE has no WHERE, so every row of the table is updated.
                    var noffected = conn.ExecuteScript($"UPDATE {Wrap(tablename)} " +
                        $"SET {pk_field_source} = {table.DBMetaData.PrimaryKeyField}", cstring);
                    LogToAll(dbmi, $"Updating {pk_field_source} for table '{tablename}': {noffected} records updated.");
                }
            }

            return anyadded;
        }
        
        /// <summary>
        /// Returns 2000 for "messages" in any case and 1000 for anything else, including null.
        /// </summary>
        public static int GetMaxInternalCode(string table = null) => String.Equals(table, "messages", StringComparison.InvariantCultureIgnoreCase) ? identity_seed_messages : identity_seed;
        public const string COLUMN_CREATED_SUFFIX = "_created";
        public const string COLUMN_UPDATED_SUFFIX = "_updated";

        /// <summary>
        /// Ensures a user-entity table has the version id (bigint NULL) and user id (int NULL)
        /// columns, adding them through Configuration.conn. Returns false when the table is not
        /// found or is not a user entity. When setuseridvalue is given, user rows that still lack a
        /// user id receive it, and the updated count is logged.
        /// </summary>
        public bool AddUserIdVersionIdColumns(DataTypes.Infrastructure.Database.TLK_DataMigration dbmi, string table, string cstring, int? setuseridvalue, bool forcereload = true, bool onlyifnotexists = true)
        {
            var conn = tornevo.Core.Configuration.conn;
            var tableobj = conn.GetTable(table, cstring, forcereload, null, TableTypeEnum.Table);
            // Only the first GetTable honours forcereload; the two column adds that follow do not
            // force another reload.
            forcereload = false;

            const string COLUMN_USER_ID = ConstantTexts.user_id;
            const string COLUMN_VERSION_ID = ConstantTexts.versionid;

            bool anyadded = false;

            if (tableobj != null)
            {
                var tablename = tableobj.Name;
                if (!ConnBase.IsUserEntity(tablename)) return false;
                var addresult2 = conn.AddDbTableColumn(tablename, COLUMN_VERSION_ID, "bigint NULL", cstring,
                     onlyifnotexists, forcereload, updatetableviewforserver: false);
                if (addresult2.Finished) anyadded = anyadded || addresult2.Object;

                var addresult1 = conn.AddDbTableColumn(tablename, COLUMN_USER_ID, "int NULL", cstring,
                    onlyifnotexists, forcereload, updatetableviewforserver: false);
                if (addresult1.Finished) anyadded = anyadded || addresult1.Object;

                if (setuseridvalue.HasValue)
                {
                    var pk = GetPrimaryKey(cstring, tablename);
                    // Example: primary key "pk" gives the where text "<user id column> is null AND
                    // pk >= 1000". Internal rows below the threshold and rows that already have a
                    // user id keep their value. useupdated is false, so the update timestamp is
                    // not touched.
                    var noffected = conn.UpdateLocalRecords(tablename, COLUMN_USER_ID + " is null AND " + pk + " >= " + GetMaxInternalCode(tableobj.Name).ToString(),
                        new DbParameter[] { conn.Db.DbParameter(COLUMN_USER_ID, setuseridvalue.Value) }, 
                        useupdated: false, cstring);
                    var msg = $"Updating {COLUMN_USER_ID} for table '{tablename}': {noffected} records updated.";
                    
                    LogToAll(dbmi, msg);
                }
            }

            return anyadded;
        }

        /// <summary>
        /// Case-insensitive membership test against UserEntities.
        /// </summary>
        public static bool IsUserEntity(string tablename) => UserEntities.Any(x => x.EqNoCase(tablename));

        /// <summary>
        /// Returns the primary-key column name from the schemas cache, loading it with forceload
        /// when the table is not yet cached. A column counts as primary key when PRIMARY_KEY is 1
        /// as long or int, or true as bool, which covers the types different providers return.
        /// Returns "" when no column qualifies.
        /// </summary>
        protected string GetPrimaryKey(string cstring, string table)
        {
            if (RemoteDB && DbServer?.TablesToViews == true)
                table = DbServer.ReplaceTableWithView(table).Item1;

            if (!schemas.Any(x => x.Key.EqNoCase(table))) GetTableFields(table, cstring, true);

            var item = schemas.FirstOrDefault(x => x.Key.EqNoCase(table)).Value;

            var pk = item.FirstOrDefault(x =>
            {
                if (x["PRIMARY_KEY"] is long a && a == 1) return true;
                if (x["PRIMARY_KEY"] is bool b && b) return true;
                if (x["PRIMARY_KEY"] is int c && c == 1) return true;

                return false;
            });

            return pk != null ? pk["COLUMN_NAME"].ToString() : "";
        }

        /// <summary>
        /// Reads the "Password" key with DbConnectionStringBuilder, whose key lookup ignores case.
        /// Returns null for a blank string or when the key is absent; a malformed string makes the
        /// builder throw.
        /// </summary>
        public static string GetPasswordFromConnectionString(string connectionString)
        {
            if (string.IsNullOrWhiteSpace(connectionString)) return null;
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            if (builder.ContainsKey("Password")) return builder["Password"].ToString();
            return null;
        }

        public string TypeDecl_Text(bool nullable, int maxlen, string defaultVal = null) => Db.GetTypeDecl(SqlDbType.NVarChar, nullable, maxlen, defaultVal);
        public string TypeDecl_DateTime(bool nullable, DateTime? defaultValue = null) => Db.GetTypeDecl(SqlDbType.DateTime, nullable, defaultval: defaultValue.HasValue ? defaultValue.Value.ToDefaultString(null) : null);
        public string TypeDecl_Int(bool nullable, int? defaultValue = null) => Db.GetTypeDecl(SqlDbType.Int, nullable, defaultval: defaultValue.HasValue ? defaultValue.Value.ToDefaultString() : null);
        /// <summary>
        /// A time span is declared as an int column whose default is 0 unless another value or null
        /// is passed.
        /// </summary>
        public string TypeDecl_Timespan(bool nullable, int? defaultvalue = 0) => Db.GetTypeDecl(SqlDbType.Int, nullable, defaultval: defaultvalue.HasValue ? defaultvalue.Value.ToDefaultString() : null);

        /// <summary>
        /// The visible flag is a non-nullable bit whose default is 1, so new rows are visible.
        /// </summary>
        public virtual string TypeDecl_Visible => Db.GetTypeDecl(SqlDbType.Bit, false, defaultval: "1");
        /// <summary>
        /// Bit column with default "1" for true and "0" for false.
        /// </summary>
        public virtual string TypeDecl_Bool(bool nullable, bool defaultvalue) => Db.GetTypeDecl(SqlDbType.Bit, nullable, defaultval: defaultvalue ? "1" : "0");

        public virtual string TypeDecl_Enum(bool nullable) => Db.GetEnumDecl(nullable);
        public virtual string TypeDecl_Enum<T>(T defaultVal) where T : struct, System.Enum => Db.GetEnumDecl<T>(nullable: false, defaultVal);

        /// <summary>
        /// Transaction statements as plain SQL text; derived classes may replace them for their
        /// dialect.
        /// </summary>
        public virtual string BeginTransaction => "BEGIN TRANSACTION";
        public virtual string CommitTransaction => "COMMIT";

        /// <summary>
        /// Single-file connections are marked by implementing IConnSingleFile. This flag removes
        /// the schema filter in GetTableWhereClause, disables UseVersionId and is required by
        /// EnsureAllExtraColumns.
        /// </summary>
        public bool IsConnSingleFile => (this is alneria.Connectivity.IConnSingleFile);

        public DatabaseKindEnum DatabaseKind { get; set; }

        /// <summary>
        /// Ignores cs; it logs the kind caption and returns it.
        /// </summary>
        public virtual string GetDBCaption(string cs = null)
        {
            string DatabaseKind = GetDbKindCaption();
            Log.WriteLine("DatabaseKind:" + DatabaseKind);
            return (DatabaseKind);
        }
       
        /// <summary>
        /// Lowercases the enum name and turns any "sqlce" inside it into "sql".
        /// </summary>
        public virtual string GetDbKindCaption() => DatabaseKind.ToString().ToLower().Replace("sqlce", "sql");

        public bool IsConnServer => (this is ConnSqlServer);
        public ConnSqlServer ConnServer => this as ConnSqlServer;
        /// <summary>
        /// Null unless this instance is a ConnSqlServer. Callers here use ?. or pass a schema
        /// explicitly where that matters.
        /// </summary>
        public DbServerDetails DbServer => ConnServer?.DbServer;

        public Tlk.API.Licensing.AppCredentials _AppCredentials => tornevo.Core.Configuration._AppCredentials;

        protected string Database { get; private set; }

        /// <summary>
        /// Both helpers read a key of the given connection string, or of GetCS() when cs is null,
        /// through GetValue, so they return "" when the key is missing.
        /// </summary>
        public virtual string GetDatabase(string cs = null) => GetValue(cs ?? GetCS(), "Database");
        public virtual string GetServer(string cs = null) => GetValue(cs ?? GetCS(), "Server");


        /// <summary>
        /// Gets the next code for a table's primary key through Table.GetNextInternalCode. It
        /// returns an error when the table has no primary-key field, and errors from the table are
        /// merged in. The table must exist, because its PK_TableField is read directly.
        /// </summary>
        public virtual API.Result<long> GetNextInternalCode(string table, string cstring)
        {
            var res = new API.Result<long>();
            var tableobm = GetTable(table, cstring, false, null, TableTypeEnum.Table);
            var field_pk = tableobm.PK_TableField;
            if (field_pk == null)
            {
                res.AddError("Cannot find the primary key filed");
            }
            if (field_pk!=null)
            {
                var pkresult = tableobm.GetNextInternalCode(cstring);
                if (!pkresult.Finished)
                    res.MergeItems(pkresult);
                else res.Object = pkresult.Object;
            }

            return res;
        }

        public virtual QueryConfig GetQueryConfig => defaultQueryConfig;

        /// <summary>
        /// True only for user-entity tables on connections that are not single-file.
        /// </summary>
        public bool UseVersionId(string table) => !IsConnSingleFile && IsUserEntity(table);

        /// <summary>
        /// The base logs the exception and returns a result with no errors, so the exception counts
        /// as handled unless a derived class decides otherwise.
        /// </summary>
        public virtual API.Result HandleExc(DbException dbexc)
        {
            Log.Exc(dbexc);
            
            return new API.Result();
        }

        /// <summary>
        /// Example: ("name", false) gives "name " with a trailing space, and ("name", true) gives
        /// "name DESC".
        /// </summary>
        public static string GetOrderByClause((string, bool) item) => item.Item1 + " " + (item.Item2 ? "DESC" : "");

        /// <summary>
        /// Formats T-SQL with the ScriptDom 120 parser and generator, using uppercase keywords,
        /// semicolons and each main clause on a new line. The parser is created with quoted
        /// identifiers off. On parse errors it returns a failed result and no text.
        /// </summary>
        internal static API.Result<string> Prettify(string query)
        {
            var res = new API.Result<string>();
            TSql120Parser parser = new TSql120Parser(false);
            
            IList<Microsoft.SqlServer.TransactSql.ScriptDom.ParseError> errors;
            TSqlFragment fragment = parser.Parse(new StringReader(query), out errors);

            if (errors.Count > 0)
            {
                foreach (Microsoft.SqlServer.TransactSql.ScriptDom.ParseError error in errors)
                {
                    res.AddError("TSql120Parser Error: " + error.Message);
                    // The return sits inside the loop, so only the first parse error is recorded.
                    return res;
                }
            }

            // Generate script 120
            Sql120ScriptGenerator scriptGenerator = new Sql120ScriptGenerator(new SqlScriptGeneratorOptions
            {
                KeywordCasing = KeywordCasing.Uppercase,
                IncludeSemicolons = true,
                NewLineBeforeFromClause = true,
                NewLineBeforeOrderByClause = true,
                NewLineBeforeWhereClause = true,
                NewLineBeforeJoinClause = true,
                AlignClauseBodies = true
            });


            // The formatted script overwrites the local query and becomes the result object.
            scriptGenerator.GenerateScript(fragment, out query);
            res.Object = query;
            return res;
        }

        /// <summary>
        /// Reads inst_version from the visible Installations row. An empty row gives a null Object
        /// with no error. A null result or a non-string version gives an error.
        /// </summary>
        public API.Result<string> GetDbVersion(string cstring, bool nocache = true)
        {
            API.Result<string> res = new API.Result<string>();

            var recs = SelectLocalRecord("Installations", "inst_visible = 1", null, null, cstring, nocache);
            if (recs != null)
            {
                if (!recs.Any() ) res.Object = null; //no rows
                else
                {
                    if (recs["inst_version"] is string version)
                        res.Object = version;
                    else res.AddError("Cannot find the version: inst_version field not found");
                }
            }
            else
            {
                res.AddError("Cannot find the version: Installations table or active row not found");
            }

            return res;
        }

        public T EnsureCast<T>(object numericValue) where T : struct
        {
            return API.Utils.SqlNumericUtils.EnsureCast<T>(numericValue);
        }
        
        public virtual string[] PROXYPROC_Names { get; }

        /// <summary>
        /// Logs when onlyindebug is false or Configuration.LogAny is set. The connection argument
        /// is not read; the id passed on is 0, so LogForConnection takes the last connection id of
        /// Configuration.conn.
        /// </summary>
        public static void LogForDbConnectionStatic(string text, string lockname = null, System.Data.Common.DbConnection connection = null, bool usetimestamp = true, bool onlyindebug = true)
        {
            if (DEBUGLOGCONNECTIONS) onlyindebug = false;
            if (!onlyindebug || tornevo.Core.Configuration.LogAny)
            {
                int ConnectionId = 0;
                LogForConnection(text, lockname, ConnectionId, usetimestamp, onlyindebug);
            }
        }

        protected virtual void LogForDbConnection(DbConnection connection, ref int connectionId)
        {
        }

        /// <summary>
        /// Writes a SQL-comment log line only at DebugAll level. The line joins the text, a "for
        /// lock" phrase when lockname is given and a connection phrase when the id is above 0,
        /// separated by ", ".
        /// </summary>
        public static void LogForConnection(string text, string lockname = null, long connectionId = 0, bool usetimestamp = true, bool onlyindebug = true)
        {
            if (DEBUGLOGCONNECTIONS) onlyindebug = false;

            if (connectionId == 0) connectionId = tornevo.Core.Configuration.conn.Db.LastConnectionId;
            if (tornevo.Core.ORM.Model.Logging.DebugExtensions.IsLevel(tornevo.Core.ORM.Model.Logging.DebugLevel.DebugAll))
                Log.WriteAsSqlComment(TextUtils.ToText(new[] { text, lockname != null ? "for lock " + lockname : null, connectionId > 0 ? " in connection " + connectionId.ToString() : null }, ", "), usetimestamp, null, onlyindebug);
        }

        /// <summary>
        /// Sends one message to the migration log when dbmi is given, to the general log, and to
        /// the console sink when one is configured.
        /// </summary>
        public static void LogToAll(DataTypes.Infrastructure.Database.TLK_DataMigration dbmi, string v)
        {
            dbmi?.Log(v);
            Log.WriteLine(v);
            tornevo.Core.Configuration.ConsoleOut?.ConsoleOut_WriteLine(v);
        }

        /// <summary>
        /// Opens asynchronously if needed. OpenConn then finds the connection open and only does
        /// its connection logging.
        /// </summary>
        protected async Task OpenConnAsync(DbConnection conn, bool logConnId = true)
        {
            if (conn.State != System.Data.ConnectionState.Open)
                await conn.OpenAsync();
            OpenConn(conn, logConnId);
        }

        /// <summary>
        /// Closes and disposes the connection unless a context transaction is active or conn is
        /// null. Dispose sits in finally, so it runs even if Close throws. The work is timed
        /// through TimeOperation, which captures exceptions in a result that is not returned here.
        /// </summary>
        public virtual void CloseConnection(System.Data.Common.DbConnection conn = null)
        {
            if (CurrentTransaction == null && conn != null)
                TimeOperation(DbOperationType.CloseConnection, () =>
                {
                    try
                    {
                        if (conn.State == System.Data.ConnectionState.Open)
                            conn.Close();
                    }
                    finally
                    {
                        LogForConnection("Disposing connection");
                        conn.Dispose();
                    }
                });
        }

        /// <summary>
        /// Opens the connection if needed and logs MySqlConnector connections when logConnId is
        /// set. Every ConsoleWriteLine call here passes skip true, so none of them prints.
        /// </summary>
        public virtual void OpenConn(DbConnection conn, bool logConnId = true)
        {
            if (conn.State != System.Data.ConnectionState.Open)
            {
                ConsoleWriteLine("TEST: conn.Open() - start", true);
                conn.Open();
                ConsoleWriteLine("TEST: conn.Open() - end", true);
            }
            MySqlConnector.MySqlConnection mysql;
            if (logConnId && (mysql = conn as MySqlConnector.MySqlConnection) != null)
            {
                ConsoleWriteLine("TEST: ConnBase.LogForDbConnectionStatic(\"\", null, mysql); - start", true);
                ConnBase.LogForDbConnectionStatic("", connection: mysql);
                ConsoleWriteLine("TEST: ConnBase.LogForDbConnectionStatic(\"\", null, mysql); - end", true);
            }
        }

        /// <summary>
        /// Runs func, timed by the DbStats of Configuration.conn when present. Object is true when
        /// the call was timed and false when it ran directly. Exceptions from func are caught and
        /// added to the result instead of being rethrown.
        /// </summary>
        public static API.Result<bool> TimeOperation(DbOperationType opType, Action func)
        {
            API.Result<bool> res = new API.Result<bool>();
            try
            {
                var dbstats = tornevo.Core.Configuration.conn.DbStats;
                if (dbstats != null)
                {
                    ConsoleWriteLine("TEST: dbstats.TimeOperation(opType, func); - start", true);
                    dbstats.TimeOperation(opType, func);
                    ConsoleWriteLine("TEST: dbstats.TimeOperation(opType, func); - end", true);
                    res.Object = true;
                }
                else
                {
                    func();
                    res.Object = false;
                }
            }
            catch (Exception ex)
            {
                res.AddException("Error during operation execution (DBStatistics)", ex);
            }
            return res;
        }

        /// <summary>
        /// Procedure, function and grant hooks that do nothing in the base.
        /// </summary>
        public virtual void CreateDbProcedure(string proc_name, bool dropifexists, (string param, string type)[] proc_params, string body, string cstring)
        {
        }

        public virtual void CreateDbFunction(string func_name, bool dropifexists, (string param, string type)[] func_params, string returns_type, string body, string cstring)
        {
        }
        public virtual void GrantPrivilege(string privtype, string objtype, string privlevel, (string user, string role) user_role, string cstring)
        {
        }
        /// <summary>
        /// Builds one CONSTRAINT ... FOREIGN KEY ... REFERENCES clause per definition, with names
        /// wrapped in QuoteIdentifier, joined into lines with "," separators. Returns null for a
        /// null array.
        /// </summary>
        public virtual string GenerateDbForeignKeys(ForeignKeyDefinition[] foreign_keys)
        {
            if (foreign_keys == null) return null;
            return foreign_keys
                .Select(fk => $"CONSTRAINT  {Wrap(fk.ForeignKeyName)} " +
                $"FOREIGN KEY ({Wrap(fk.Column)}) " +
                $"REFERENCES {Wrap(fk.ReferenceTable)} ({Wrap(fk.ReferenceColumn)})"
                ).ToTextLines(false, 1, ",");
        }
        /// <summary>
        /// Groups the requested foreign keys by table and loads each table with nocache true. With
        /// ifnotexists, it skips keys found by FKExistConditions. Each remaining key runs as its
        /// own ALTER TABLE ... ADD through Configuration.conn, and the table is fetched again
        /// afterwards.
        /// </summary>
        public virtual void AddDbForeignKey((string table, ForeignKeyDefinition fk)[] foreign_keys, string cstring, bool ifnotexists)
        {
            var conn = tornevo.Core.Configuration.conn;

            var groupedtables = foreign_keys.GroupBy(x => x.table);
            foreach (var gt in groupedtables)
            {
                var table = GetTable(gt.Key, cstring, true, null, TableTypeEnum.Table);
                var constraints = new List<string>();
                foreach(var fk in gt)
                {
                    if (ifnotexists && table.TableForeignKeys.Any(x=>FKExistConditions(fk.fk, x)))
                    {
                        Log.WriteLine("Foreign Key (" + fk.fk.ForeignKeyName + ") exists, adding skipped");
                        continue;
                    }
                    var sql_add_fks = "ALTER TABLE " + fk.table + " ADD " +
                        conn.GenerateDbForeignKeys(new ForeignKeyDefinition[] { fk.fk });
                    constraints.Add(sql_add_fks);
                }
                constraints.ForEach(s => conn.ExecuteScript(s, cstring));
                table = GetTable(gt.Key, cstring, true, null, TableTypeEnum.Table);
            }
        }

        /// <summary>
        /// A foreign key counts as existing when its name matches, or when the same column already
        /// references the same table and column, all compared case-insensitively. This way a key
        /// present under a different name is not added again.
        /// </summary>
        private bool FKExistConditions(ForeignKeyDefinition item2, TableIndexFK x)
        {
            if (
                x.INDEX_NAME.EqNoCase(item2.ForeignKeyName)
                || (x.COLUMN_NAME.EqNoCase(item2.Column)
                && x.REFERENCED_TABLE_NAME.EqNoCase(item2.ReferenceTable)
                && x.REFERENCED_COLUMN_NAME.EqNoCase(item2.ReferenceColumn)))
                return true;

            return false;
        }

        /// <summary>
        /// Drops foreign keys per table. The existence check uses cached table metadata (nocache
        /// false), and with ifexists it matches by constraint name only. All drops for one table
        /// run as a single script joined with ";".
        /// </summary>
        public virtual void DropDbForeignKey((string table, string foreign_key_name)[] foreign_keys, string cstring, bool ifexists)
        {
            var conn = tornevo.Core.Configuration.conn;
            var groupedtables = foreign_keys.GroupBy(x=>x.table);
            foreach (var gt in groupedtables)
            {
                var table = GetTable(gt.Key, cstring, false, null, TableTypeEnum.Table);
                var constraint_names = new List<string>();
                foreach(var fk in gt)
                {
                    if (ifexists && !table.TableForeignKeys.Any(x => x.INDEX_NAME.EqNoCase(fk.foreign_key_name)))
                    {
                        Log.WriteLine("Foreign Key (" + fk.foreign_key_name + ") doesn't exist, drop skipped");
                        continue;
                    }

                    var sql_drop_fks = "ALTER TABLE " + fk.table + " DROP CONSTRAINT " + Wrap(fk.foreign_key_name);
                    constraint_names.Add(sql_drop_fks);
                }
                if (constraint_names.Any())
                    conn.ExecuteScript(constraint_names.ToTextLines(false, 1, ";"), cstring);
            }

        }

        /// <summary>
        /// Stores bytes in one column as an Image-typed parameter named "@" plus the field name,
        /// and returns the row count from UpdateLocalRecords.
        /// </summary>
        public virtual int SaveImage(byte[] byteArray, string table, string field, string where)
        {
            byte[] storedObject = byteArray;
            DbParameter param1 = Db.DbParameter("@" + field, storedObject, SqlDbType.Image);

            return UpdateLocalRecords(table, where, new DbParameter[] { param1 });
        }
        /// <summary>
        /// Matches the name as a whole word, ignoring case. For example "id" matches "where id = 1"
        /// but not "where ids = 1".
        /// </summary>
        public static bool ParameterExistsInQuery(string query, string parameterName)
        {
            // Regular expression to match the parameter name
            string pattern = @"\b" + Regex.Escape(parameterName) + @"\b";

            // Perform the match (case-insensitive if needed)
            return Regex.IsMatch(query, pattern, RegexOptions.IgnoreCase);
        }
        /// <summary>
        /// Same query as QueryScriptList, but an exception becomes an error holding only its
        /// message, and Object stays unset.
        /// </summary>
        public virtual API.Result<Dict[]> Result_QueryScriptList(string query, DbParameter[] param = null, string cstring = null, bool nocache = false)
        {
            API.Result<tornevo.Core.Dict[]> res = new API.Result<Dict[]>();
            try
            {
                var dicts = QueryScriptList(query, param, cstring, nocache);
                res.Object = dicts;
            }
            catch (Exception ex)
            {
                res.AddError(ex.Message);
            }
            return res;
        }

        protected API.Result<DbParameter> SetInstallationId(SQLPartTable table, IEnumerable<DbParameter> where_param)
        {
            API.Result<DbParameter> res = new API.Result<DbParameter>();
            if (RemoteDB && (DbServer?.IncludeInstallationId ?? false) && IsUserEntity(table.Table))
            {
                if (tornevo.Core.Configuration._AppCredentials == null)
                {
                    res.AddError("No credentials provided (Configuration._AppCredentials = null)");
                    return res;
                }
                int? instid = _AppCredentials.InstallationId;
                var userid_param = where_param?.FirstOrDefault(x => x.ParameterName.EndsWith("user_id"));
                if (userid_param != null)
                {
                    if (TextUtils.IsNullOrDBNull(userid_param.Value))
                        userid_param.Value = instid;
                }
                else
                    res.Object = tornevo.Core.Configuration.conn.Db.DbParameter("@user_id", instid);
            }
            return res;
        }

        /// <summary>
        /// Builds the row-ownership filter for a table that has ORM metadata. For reads it is
        /// "(&lt;pk&gt; &lt; threshold OR &lt;user id&gt; = @&lt;user id&gt;)", with column names
        /// carrying the table alias. For updates the internal-code condition is left out. The
        /// parameter list is null unless SetInstallationId produced a parameter; in that case it is
        /// the caller's parameters plus that one. Object is null when the table has no metadata.
        /// </summary>
        internal virtual API.Result<(string where_sql, IEnumerable<DbParameter> param)?> PrepareUserIdWhereClause(SQLPartTable table, IEnumerable<DbParameter> param, bool forupdate)
        {
            API.Result<(string where_sql, IEnumerable<DbParameter> param)?> res = new();
            var dbm = tornevo.Core.ORM.Model.ORMObject.GetDBMetadata(table.Table, null);
            if (dbm != null)
            {
                List<DbParameter> param2 = null;

                string whererecords = TextUtils.ToText(new string[]
                    {
                        forupdate ? null : $" {table.WithAlias(dbm.PrimaryKeyField, ".")} < {GetMaxInternalCode(table.Table)} ",
                        $"{table.WithAlias(ConstantTexts.user_id, ".")} = " + "@" + ConstantTexts.user_id + " "
                    }, " OR ");

                var setup = SetInstallationId(table, param);
                if (res.Check(setup).HasErrors) return res;

                var installation_param = setup.Object;
                if (installation_param != null)
                {
                    param2 = param != null ? param.ToList() : null;
                    if (param2 is null)
                    {
                        param2 = new List<DbParameter>();
                    }
                    param2.Add(installation_param);
                }
                res.Object = ("(" + whererecords + ")", param2);
            }
            return res;
        }

        /// <summary>
        /// Returns sub-queries from the given query text.
        /// The split is done at each UNION or UNION ALL.
        /// The matching is case-insensitive.
        /// </summary>
        /// <param name="query">The query text.</param>
        /// <returns>Enumerable of (UNION value, part) where UNION value is either "", "UNION", or "UNION ALL" and part is the sub-query.</returns>
        public static (string union, string part)[] SplitUnions(string query)
        {
            // The capture group keeps each UNION or UNION ALL separator in the split output, as
            // written in the query. The lookbehind ignores UNION inside a "--" line comment. Blank
            // pieces are dropped and the rest trimmed.
            var parts = Regex.Split(query, @"((?<!--[^\r\n]*)\bUNION(?:\s+ALL)?\b)", RegexOptions.IgnoreCase)
                .Where(part => !string.IsNullOrWhiteSpace(part))
                .Select(part => part.Trim())
                .ToArray();
            // Parts alternate as query, separator, query, so n parts give (n+1)/2 pairs. Example:
            // "SELECT a FROM t UNION ALL SELECT b FROM u" gives ("", "SELECT a FROM t") and
            // ("UNION ALL", "SELECT b FROM u").
            return Enumerable.Range(0, (parts.Length + 1) / 2)
                .SelectToArray(i => (i == 0 ? "" : parts[i * 2 - 1], parts[i * 2]));
        }

        /// <summary>
        /// Strips comments from the caller's query through ref, then extracts the table references
        /// using this provider's quote characters. Returns null when nothing is extracted.
        /// </summary>
        protected IEnumerable<SQLPartTable> GetTableParts(ref string query)
        {
            query = SqlTextUtils.StripComments(query);
            
            var parts = SqlTextUtils.ExtractTableParts(query, QuoteIdentifier, false);
            if (parts == null) return null;
            return parts;
        }

        /// <summary>
        /// The base only reports whether the query references any user-entity table; it also leaves
        /// the caller's query stripped of comments.
        /// </summary>
        public virtual bool CheckQueryForPermissions (ref string query, List<DbParameter> param, bool transformquery = true, bool changetracking = false)
        {
            var table_parts = GetTableParts(ref query);
            var user_entity_tables = table_parts.Where(p => ConnBase.IsUserEntity(p.Table));
            return user_entity_tables.Any();
        }

        /// <summary>
        /// The base has no server-side version and returns 0.
        /// </summary>
        public virtual long AskForCurrentVersion()
        {
            return 0;
        }

        static public bool DisableTestLogs = true;

        /// <summary>
        /// Prints only when skip is false and DisableTestLogs is false; with the defaults nothing
        /// is printed.
        /// </summary>
        public static void ConsoleWriteLine(string v, bool skip = true) { if(!skip && !DisableTestLogs) Console.WriteLine(v); }

        /// <summary>
        /// Compares the user tables of a staging database (cs_source) with those of the init
        /// database. An error is added for each target table that lacks the user id or version id
        /// column, and the columns are then added to the staging table. Returns the names of the
        /// staging tables that gained a column. A non-single-file connection adds an error but does
        /// not stop.
        /// </summary>
        public API.Result<string[]> EnsureAllExtraColumns(string cs_source)
        {
            var res = new API.Result<string[]>();
            var conn = tornevo.Core.Configuration.conn;
            if (!conn.IsConnSingleFile)
                res.AddError("EnsureAllExtraColumns is only for single file connections");
            var cs_target = tornevo.Core.Configuration.conn.GetCS_INIT();

            var added_columns = new List<string>();

            var targettables = GetTables(null, null, null, cs_target, true).ToList();
            var targetusertables = targettables.Where(x => IsUserEntity(x.Name) && x.DBMetaData != null).ToList();
            var stagingTables = GetTables(null, null, null, cs_source, true).ToList();
            var userStagingTables = stagingTables.Where(x => IsUserEntity(x.Name) && x.DBMetaData != null);


            string COLUMN_USER_ID = ConstantTexts.user_id;
            string COLUMN_VERSION_ID = ConstantTexts.versionid;
            foreach (var table in userStagingTables)
            {
                var table_target = targetusertables.FirstOrDefault(x=>x.Name.EqNoCase(table.Name));
                if (table_target.TableFieldExists(COLUMN_USER_ID) == null)
                {
                    res.AddError($"Table {table.Name} does not have the {COLUMN_USER_ID} column.");
                }

                if (table_target.TableFieldExists(COLUMN_VERSION_ID) == null)
                {
                    res.AddError($"Table {table.Name} does not have the {COLUMN_VERSION_ID} column.");
                }

                // Passes a null dbmi and no user id value, so no rows are updated and forcereload
                // is off.
                if (conn.AddUserIdVersionIdColumns(null, table.Name, cs_source, null, false) == true)
                {
                    added_columns.Add(table.Name);
                }
            }

            res.Object = added_columns.ToArray();
            return res;
        }

        /// <summary>
        /// Clears DbStats, configures the shared stats manager to write a report to the log every
        /// 30 minutes, and then takes its singleton instance.
        /// </summary>
        public virtual void InitDbStatsManager()
        {
            DbStats = null;
            DbStatsManager.Initialize(
                reportingInterval: TimeSpan.FromMinutes(30),
                reportAction: report => Log.WriteLine(report));

            DbStats = DbStatsManager.Instance;
        }
        /// <summary>
        /// Warns about editable columns of tables outside UserEntities, then loads all base tables
        /// with progress reporting. It returns all tables, the user-entity tables that have ORM
        /// metadata, and the names of every other table. A listed user entity without metadata
        /// therefore ends up among the other tables.
        /// </summary>
        public (Table[] alltables, Table[] usertables, List<string> usertables_only) GetUserTables(string cs_source, StepProgressArgs<DataTypes.Infrastructure.Database.TLK_DataMigration> progressData, DataTypes.Infrastructure.Database.TLK_DataMigration dbmi)
        {
            var cants = UserEditableColumns.Where(x => !UserEntities.ContainsNoCase(x.tablename)).ToList();
            alneria.Connectivity.Maintenance.ConnSqlServer_Migration.LogWarning(dbmi, $"***Warning***: " + "The following user editable columns will not be included in the export: ".BreakLineAtEnd() + cants.ToTextLines());

            var alltables = GetTables(null, TableTypeEnum.Table, null, cs_source, progressData: progressData).ToList();

            var usertables = alltables.Where(x => IsUserEntity(x.Name) && x.DBMetaData != null).ToList();
            alneria.Connectivity.Maintenance.ConnSqlServer_Migration.LogWarning(dbmi, $"Found " + usertables.Count + " user tables in the database.");
            var usertablesNames = usertables.Select(x => x.Name).ToList();
            var othertables = alltables.Where(x => !usertablesNames.ContainsNoCase(x.Name)).Select(x => x.Name).ToList();
            return (alltables.ToArray(), usertables.ToArray(), othertables);
        }

        /// <summary>
        /// Serializes all base tables, from cache when present, as compact JSON. Exceptions become
        /// a result error.
        /// </summary>
        public API.Result<string> SerializeTableSchema(string cstring)
        {
            API.Result<string> res = new API.Result<string>();
            try
            {
                var tables = GetTables(null, TableTypeEnum.Table, null, cstring).ToArray();

                var jsonSettings = API.Utils.Reflection.RecursivePropertiesJsonSettings.GetCompactSettings();
                var json = JsonConvert.SerializeObject(tables, jsonSettings);
                res.Object = json;
            }
            catch (Exception ex)
            {
                res.AddException("Error serializing database schema", ex);
            }
            return res;
        }
        
        /// <summary>
        /// Derives a column name from the part of the primary key before its first '_' plus the
        /// suffix. Example: primary key "cust_code" with suffix S gives "cust" + S. It returns that
        /// name and "cust" when the column is in tablefields, and (null, null) otherwise. The
        /// primary key must contain '_'.
        /// </summary>
        private (string, string) GetColumnName(string suffix, string table, Dict[] tablefields, string cs)
        {
            var pk=GetPrimaryKey(cs, table);
            var basename = pk.Substring(0,pk.IndexOf("_"));
            var expectedcolname = basename + suffix;
            var versioncol = tablefields.FirstOrDefault(x => x.ContainsKey("COLUMN_NAME")
                && x["COLUMN_NAME"] is string s
                && s.EqNoCase(expectedcolname));
            if (versioncol != null && versioncol.Any())
                return (expectedcolname, basename);
            return (null, null);
        }
        /// <summary>
        /// The suffix is the short description of the RecordDates value.
        /// </summary>
        protected (string createdcolumnname, string prefix) GetRecordDatesColumnName(RecordDates kind, string table, Dict[] tablefields, string cs) 
            => GetColumnName(API.Utils.EnumUtils.CommonShortDescr(kind), table, tablefields, cs);        

        /// <summary>
        /// Uses the parameters' own names and skips validation.
        /// </summary>
        public API.Result<Dict[]> CallProcedure(string procName, DbParameter[] dbParameters, string cs)
        {
            string[] parameterNames = dbParameters.SelectToArray(p => p.ParameterName);
            return CallProcedure(procName, parameterNames, dbParameters, true, cs);
        }
        /// <summary>
        /// The base cannot call procedures; derived classes must override this.
        /// </summary>
        public virtual API.Result<Dict[]> CallProcedure(string procName, string[] parameterNames, DbParameter[] dbParameters, bool skipValidate = false, string cs = null)
        {
            throw new NotImplementedException("Should be implemented in derived class.");
        }

        /// <summary>
        /// Calls the procedure and deserializes its rows into TResult items. No rows, a null
        /// deserialization result or errors from either step end in a failed result.
        /// </summary>
        public virtual API.Result<List<TResult>> CallProcedureList<TResult>(string procName, string[] parameterNames, DbParameter[] parameters, bool skipValidate = false, string cs = null)
        {
            var res = new API.Result<List<TResult>>();
            var res_dicts = CallProcedure(procName, parameterNames, parameters, skipValidate, cs);
            if (res.Check(res_dicts).HasErrors)
                return res;
            var array = res_dicts.Object;
            if (array == null || array.Length == 0)
            {
                res.AddError("No result returned from procedure");
                return res;
            }
            var deserialized = array.DeserializeToList<TResult>();
            
            if (deserialized != null)
            {
                if (res.Check(deserialized).HasErrors) return res;
                res.Object = deserialized.Object;
            }
            else
                res.AddError("Invalid result returned from procedure");
            return res;
        }

        /// <summary>
        /// Expects the first column of the first row to have a name starting with "JSON:Result:"
        /// (any case) and a string value. That value is a serialized API.Result&lt;TResult&gt;.
        /// Errors from the JSON step and from the inner result are both merged. Any other row shape
        /// gives "Invalid result returned from procedure".
        /// </summary>
        public virtual API.Result<TResult> CallProcedure<TResult>(string procName, string[] parameterNames, DbParameter[] parameters, bool skipValidate = false, string cs = null)
        {
            var res = new API.Result<TResult>();
            var res_dicts = CallProcedure(procName, parameterNames, parameters, skipValidate, cs);
            if (res.Check(res_dicts).HasErrors)
                return res;
            var array = res_dicts.Object;
            if (array == null || array.Length == 0)
            {
                res.AddError("No result returned from procedure");
                return res;
            }
            var firstpair = array[0].FirstOrDefault();
            var firstrow_key = firstpair.Key;
            string firstrow_value;
            if (firstrow_key != null && firstrow_key.StartsWithNoCase("JSON:Result:")
                && (firstrow_value = firstpair.Value as string) != null)
            {
                var jsondeserialized = JsonUtils.Deserialize<API.Result<TResult>>(firstrow_value, new JsonSettings());
                if (res.Check(jsondeserialized).HasErrors) return res;
                var data = jsondeserialized.Object;
                if (data != null)
                {
                    if (res.Check(data).HasErrors) return res;
                    res.Object = data.Object;
                    return res;
                }
            }
            res.AddError("Invalid result returned from procedure");
            return res;
        }

        /// <summary>
        /// The dictionary overloads build parameters with DbParametersFromDict and skip validation.
        /// </summary>
        public API.Result<TResult> CallProcedure<TResult>(string name, Dictionary<string, object> dict, string cs)
        {
            var (names, values) = DbParametersFromDict(dict);
            var res = this.CallProcedure<TResult>(name, names, values, skipValidate: true, cs);
            return res;
        }

        public API.Result<List<TResult>> CallProcedureList<TResult>(string name, Dictionary<string, object> dict, string cs)
        {
            var (names, values) = DbParametersFromDict(dict ); var res = this.CallProcedureList<TResult>(name, names, values, skipValidate: true, cs);
            return res;
        }

        public API.Result<Dict[]> CallProcedure(string name, Dictionary<string, object> dict, string cs)
        {
            var (names, values) = DbParametersFromDict(dict);
            var res = CallProcedure(name, names, values, skipValidate: true, cs);
            return res;
        }

        private (string[], DbParameter[]) DbParametersFromDict(Dictionary<string, object> dict)
        {
            var dict2 = dict.ToDictionary(p => "@" + p.Key.Replace("@",""),
                    p => (p.Value == null) ? DBNull.Value : (p.Value as string) is string s ? p.Value : p.Value.ToString());
            var names = dict2.Keys.ToArray();
            var values = dict2.Select(p => this.Db.DbParameter(p.Key, p.Value)).ToArray();
            return (names, values);
        }

    }
}
