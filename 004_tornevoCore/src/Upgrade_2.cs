/*
 * Schema and reference-data upgrade steps. Most are static methods that take a connection-string
 * argument and carry an attribute with a version key: UpgradeOncePerDb, UpgradeMasterSingleDb,
 * UpgradeGlobalData or UpgradeDb. The steps add, drop or retype columns, create tables, indexes
 * and foreign keys, refresh master tables through UpdateMasterTable, and seed or correct rows such
 * as roles, capabilities, flows, countries, VAT rates, messages and voucher types. Some steps call
 * other steps or shared helpers directly, so one method body can run under several version keys.
 * Order matters within steps: tables and rows that others reference are created first, and columns
 * are added before the foreign keys or updates that use them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Transactions;
using tornevo.Core.API;
using tornevo.Core.API.Admin;
using tornevo.Core.API.Utils;
using tornevo.Core.Caching;
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using tornevo.Core.Registration;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;
using alneria.ORM;
using alneria.ORM.Model;

namespace tornevo.Core {
    public class Upgrade_2 : Upgrade {

        #region Release 2.02

        /// <summary>
        /// Adds a nullable money column for a stamp duty amount to InvoiceItems. The three flags
        /// after the cstring argument are true, true, false, the same set the 2.00.06 and 2.00.11
        /// steps pass.
        /// </summary>
        [UpgradeOncePerDb("2.00.02")]
        public static void Upgrade_2_00_02(string cstring) {
            var res = conn.AddDbTableColumn("InvoiceItems", "invt_stampdutyamount", "money NULL", cstring, true, true, false);
        }

        /// <summary>
        /// Adds an address and a shipping address column to Customers and copies of both to
        /// Invoices. The Invoices bill-to and ship-to columns are declared nvarchar(800), 300
        /// characters wider than the address columns.
        /// </summary>
        [UpgradeOncePerDb("2.00.06")]
        public static void Upgrade_2_00_06(string cstring) {
            var res = conn.AddDbTableColumn("Customers", "cust_address", "nvarchar(500)", cstring, true, true, false);
            var res2 = conn.AddDbTableColumn("Customers", "cust_shippaddress", "nvarchar(500)", cstring, true, true, false);
            var res3 = conn.AddDbTableColumn("Invoices", "invi_cust_address", "nvarchar(500)", cstring, true, true, false);
            var res4 = conn.AddDbTableColumn("Invoices", "invi_cust_shippaddress", "nvarchar(500)", cstring, true, true, false);
            var res5 = conn.AddDbTableColumn("Invoices", "invi_billto", "nvarchar(800)", cstring, true, true, false);
            var res6 = conn.AddDbTableColumn("Invoices", "invi_shipto", "nvarchar(800)", cstring, true, true, false);
        }

        [UpgradeOncePerDb("2.00.11")]
        public static void Upgrade_2_00_11(string cstring) {
            var res = conn.AddDbTableColumn("Items", "item_mydata_classtype", "int NULL", cstring, true, true, false);
            var res2 = conn.AddDbTableColumn("Items", "item_mydata_classcategory", "INT NULL", cstring, true, true, false);
        }

        /// <summary>
        /// Rewrites option value paths in two passes. First it deletes every OptionsItemValues row
        /// whose optv_name contains 'mydataprov.' anywhere. Then, on the remaining visible rows, it
        /// replaces each 'application.' with 'app.'. Because the delete runs first, the removed
        /// rows are never renamed. REPLACE changes every occurrence, so
        /// 'application.ui.application.x' becomes 'app.ui.app.x'.
        /// </summary>
        [UpgradeOncePerDb("2.03.25")]
        public static void Upgrade_FixOptionsItemValuePath(string cs) {
            conn.DeleteLocalRecord("OptionsItemValues", "optv_code", where: "optv_name like '%mydataprov.%'", cstring: cs);
            conn.ExecuteScript(@"
UPDATE    [OptionsItemValues]
SET       optv_name = REPLACE(optv_name, 'application.', 'app.')
WHERE     optv_visible = 1", cs);
        }

        /// <summary>
        /// Refreshes the three role and capability master tables, keyed on their code columns.
        /// SetRoleCapabilities below carries the same version key and fills the same three tables
        /// row by row.
        /// </summary>
        [UpgradeMasterSingleDb("2.03.25")]
        public static void Upgrade_Master_2_03_25(string cs) {
            conn.UpdateMasterTable("TLK_Roles", "role_code", cs);
            conn.UpdateMasterTable("TLK_Capabilities", "cap_code", cs);
            conn.UpdateMasterTable("TLK_RoleCapabilities", "rcap_code", cs);
        }

        /// <summary>
        /// Seeds two roles and a fixed capability list, then links capabilities to roles. ROL_OWNER
        /// gets every capability in the list, and ROL_READONLY gets the view capabilities plus
        /// login. Every insert first checks whether a matching row exists, so running the step
        /// again adds only what is absent. After that, the cache and the role lists are reset.
        /// </summary>
        [UpgradeOncePerDb("2.03.25")]
        public static void SetRoleCapabilities(string cs) {
            var roles = new[] {
                ("ROL_READONLY", "View only use."),
                ("ROL_OWNER", "Full capabilities for their account."),
            };

            // Each role is matched on role_name alone through ToSqlClause(roleNameParam). An
            // existing row with the same name is left as it is, even if its description or
            // visibility differ from the values here.
            foreach (var role in roles) {
                var roleNameParam = db.DbParameter("role_name", role.Item1);
                var roleDescParam = db.DbParameter("role_desc", role.Item2);
                var roleVisible = db.DbParameter("role_visible", true);
                conn.InsertRecordIfNotExists(cs, "TLK_Roles",
                    [roleNameParam, roleDescParam, roleVisible],
                    db.ToSqlClause(roleNameParam),
                    default(string),
                    IdentityInsert.No);
            }

            // All descriptions are empty strings, not null. Upgrade_Create_RolesCapabilities
            // declares cap_desc as nvarchar(150) NOT NULL, so an empty string is the value that
            // fits that column. Names ending in _V are the ones the read-only role receives below.
            var caps = new[] {
                ("CAP_LOGIN", ""),
                ("CAP_SETTINGS_V", ""),
                ("CAP_SETTINGS_E", ""),
                ("CAP_CUSTOMER_V", ""),
                ("CAP_CUSTOMER_E", ""),
                ("CAP_ITEM_V", ""),
                ("CAP_ITEM_E", ""),
                ("CAP_INVOICE_V", ""),
                ("CAP_INVOICE_EXP", ""),
                ("CAP_INVOICE_EMAIL", ""),
                ("CAP_INVOICE_E", ""),
                ("CAP_INVOICE_MYDATA_SENDDOC", ""),
                ("CAP_INVOICE_MYDATA_CANCEL", ""),
                ("CAP_INVOICE_MYDATA_CLASS", ""),
                ("CAP_INVOICE_MYDATA_OTHER", ""),
                ("CAP_INVOICE_MYDATAPROVIDER_SENDDOC", ""),
                ("CAP_REPORT_V", ""),
                ("CAP_REPORT_EXP", ""),
                ("CAP_CALENDAR_V", ""),
                ("CAP_CALENDAR_E", ""),
                ("CAP_ITEMINVENTORY_V", ""),
                ("CAP_ITEMINVENTORY_E", "")
            };

            // As with roles, the existence check uses only cap_name. IdentityInsert.No leaves
            // cap_code to the database, which is why the codes are read back from CommonLists
            // afterwards instead of being known here.
            foreach (var cap in caps) {
                var capnameParam = db.DbParameter("cap_name", cap.Item1);
                var capdescParam = db.DbParameter("cap_desc", cap.Item2);
                var capVisible = db.DbParameter("cap_visible", true);
                conn.InsertRecordIfNotExists(cs, "TLK_Capabilities",
                    [capnameParam, capdescParam, capVisible],
                    db.ToSqlClause(capnameParam),
                    default(string),
                    IdentityInsert.No);
            }

            // Codes are looked up through CommonLists after the inserts, because the
            // role-capability rows need the database-assigned role_code and cap_code, not the
            // names.
            var capsList = CommonLists.Capabilities;
            var rolesList = CommonLists.Roles;

            // The owner gets every capability whose Name matches one of the names in caps. A
            // capability that CommonLists.Capabilities does not return is skipped silently.
            // ownerRole is null if no role is named ROL_OWNER.
            var caps_owner_names = caps.Select(x => x.Item1);
            var ownerRole = rolesList.FirstOrDefault(x => x.RoleName == "ROL_OWNER");
            var capsOwner = capsList.Where(x => caps_owner_names.Contains(x.Name));

            AssignCapabilitiesToRole(cs, ownerRole, capsOwner);

            // Worked selection: CAP_ITEM_V and CAP_REPORT_V end in _V and are kept, while
            // CAP_INVOICE_EXP and CAP_ITEM_E are not. CAP_LOGIN does not end in _V and is added
            // through Union, which also drops any duplicate names. The read-only role therefore
            // gets seven view capabilities plus login.
            var caps_readonly_names = caps.Where(x => x.Item1.EndsWith("_V")).Select(x => x.Item1).Union(["CAP_LOGIN"]);
            var readonlyRole = rolesList.FirstOrDefault(x => x.RoleName == "ROL_READONLY");
            var capsReadonly = capsList.Where(x => caps_readonly_names.Contains(x.Name));

            AssignCapabilitiesToRole(cs, readonlyRole, capsReadonly);

            // The cache is cleared and the role-capability and role lists are reset after all
            // inserts. Later reads of CommonLists then reflect the rows written here instead of
            // earlier contents.
            Caching.CacheCommon.Clear();
            CommonLists.ResetRoleCapabilities();
            CommonLists.ResetRoles();

            rolesList = CommonLists.Roles;
        }

        /// <summary>
        /// Inserts one TLK_RoleCapabilities row per capability for the given role. role must be
        /// non-null whenever caps yields any item, because role.Code is read on every iteration. An
        /// empty caps sequence writes nothing.
        /// </summary>
        private static void AssignCapabilitiesToRole(string cs, Role role, IEnumerable<Capabilities> caps) {
            foreach (var cap in caps) {
                var rcap_code = db.DbParameter("rcap_code", role.Code, System.Data.SqlDbType.Int);
                var role_code = db.DbParameter("role_code", role.Code, System.Data.SqlDbType.Int);
                var cap_code = db.DbParameter("cap_code", cap.Code, System.Data.SqlDbType.Int);
                var rcap_visible = db.DbParameter("rcap_visible", true);

                // The inserted columns are role_code, cap_code and rcap_visible. rcap_code is not
                // among them, so the database assigns the row code, consistent with
                // IdentityInsert.No.
                var sqlParams = new DbParameter[] { role_code, cap_code }.Union(rcap_visible).ToArray();

                // The existence check combines role_code and cap_code, so that pair acts as the
                // uniqueness key. Assigning the same capability to the same role twice leaves one
                // row.
                conn.InsertRecordIfNotExists(cs, "TLK_RoleCapabilities",
                    sqlParams,
                    db.ToSqlWhereClause(role_code, cap_code),
                    default(string),
                    IdentityInsert.No);
            }

        }

        /// <summary>
        /// TLK_UserOptions is rebuilt, and the 2.03.10 step rerun, only when
        /// Configuration.conn_singlefile is set. AddOptionItemsColumns runs in every case. In the
        /// single-file case the rebuild comes first, so TLK_UserOptions exists before the foreign
        /// key that points at it is added.
        /// </summary>
        [UpgradeOncePerDb("2.03.18")]
        public static void Upgrade_2_03_18(string cs) {

            if (Configuration.conn_singlefile != null) {
                Upgrade_Create_UserOptions(cs);
                Upgrade_2_03_10(cs);
            }
            AddOptionItemsColumns(cs);
        }

        /// <summary>
        /// Adds a nullable int usop_code column to OptionsItemValues and links it to
        /// TLK_UserOptions. The column has to exist before the foreign key is added, which is why
        /// the two blocks run in this order.
        /// </summary>
        public static void AddOptionItemsColumns(string cs) {
            var columns = new[] {
                ("OptionsItemValues", "usop_code", db.GetTypeDecl(SqlDbType.Int,nullable: true)),
            };

            foreach (var col in columns) {
                var result = conn.AddDbTableColumn(col.Item1, col.Item2, col.Item3, cs);
            }

            // Each entry pairs the owning table with a ForeignKeyDefinition of key name, local
            // column, referenced table and referenced column. The same shape is used by
            // Upgrade_MissingFK.
            var cols = new[] {
                ("OptionsItemValues", new ForeignKeyDefinition("OptionsItemValues_TLKUserOptions", "usop_code", "TLK_UserOptions", "usop_code")),
            };
            conn.AddDbForeignKey(cols, cs, true);
            // Only server connections get their table view refreshed after the column change.
            // Other connection kinds skip this call.
            if (conn.IsConnServer)
                connserver.UpdateTableView("OptionsItemValues", cs);
        }

        /// <summary>
        /// Refreshes the Flows and FlowSteps master tables. InsertFlowSteps carries the same
        /// version key under UpgradeGlobalData and writes rows into these tables.
        /// </summary>
        [UpgradeMasterSingleDb("2.03.15")]
        public static void Upgrade_Master_2_03_15(string cs) {
            conn.UpdateMasterTable("Flows", "flow_code", cs);
            conn.UpdateMasterTable("FlowSteps", "flst_code", cs);
        }

        /// <summary>
        /// Writes one Flows row per FlowsEnum member and one FlowSteps row per FlowStepsEnum
        /// member. Each row is matched on its name, so existing rows are kept. Flows are inserted
        /// first, so every step's flow_code, taken from Flow.GetByFlowStepName, already has a Flows
        /// row when the step is written.
        /// </summary>
        [UpgradeGlobalData("2.03.15")]
        public static void InsertFlowSteps(string cs) {
            // Each flow is inserted with IdentityInsert.IncludePrimaryKey, so its code equals the integer value
            // of the enum member.
            var flows = EnumUtils.GetAllValues<FlowsEnum>()
                                      .Select(x => new[] {
                                          db.DbParameter("flow_name", x.ToString()),
                                          db.DbParameter("flow_code", (int)x)
                                      });

            foreach (var flow in flows) {
                var flow_name = flow.FirstOrDefault(x => x.ParameterName == "flow_name");

                conn.InsertRecordIfNotExists(cs, "Flows", flow, db.ToSqlClause(flow_name), default(string), IdentityInsert.IncludePrimaryKey);
            }

            // For each step, the code is the enum's integer value and the flow is resolved from
            // the step. The description comes from the member's description attribute, or an empty
            // string when GetAttrDesc returns null.
            var steps = EnumUtils.GetAllValues<FlowStepsEnum>()
                                      .Select(x => new[] {
                                          DbParameter("flst_name", x.ToString()),
                                          DbParameter("flst_code", (int)x),
                                          DbParameter("flow_code", (int)Flow.GetByFlowStepName(x)),
                                          DbParameter("flst_desc", EnumUtils.GetAttrDesc(x, false) ?? ""),
                                      });

            // The check uses flst_name only. A step renamed in the enum is written as a new row,
            // while one that kept its name but changed its integer value is not inserted again.
            foreach (var flow in steps) {
                var flst_name = flow.FirstOrDefault(x => x.ParameterName == "flst_name");

                conn.InsertRecordIfNotExists(cs, "FlowSteps", flow, db.ToSqlClause(flst_name), default(string), IdentityInsert.IncludePrimaryKey);
            }
        }

        /// <summary>
        /// Adds the VoucherTypeExtra columns first, then runs Upgrade_VoucherTypeExtra, so that
        /// step works against the new column set.
        /// </summary>
        [UpgradeDb("2.03.14", UpgradeKind.AllDbs)]
        public static void Upgrade_2_03_14(string cstring) {
            AddVoucherTypeExtraColumns(cstring);
            Upgrade_VoucherTypeExtra(cstring);
        }

        /// <summary>
        /// Every column in the list is dropped and then added again. The column therefore ends up
        /// with the declaration listed here even if it existed before with another one, and values
        /// it held are not carried over.
        /// </summary>
        public static void AddVoucherTypeExtraColumns(string cstring) {
            var columns = new [] {
                ("VoucherTypeExtra", "vtxt_machine_sign_user", db.GetTypeDecl(SqlDbType.Bit, nullable: true)),
                ("VoucherTypeExtra", "vtxt_nostart", db.GetTypeDecl(SqlDbType.NVarChar, nullable: false, maxlen: 100, defaultval: "''")),
                ("VoucherTypeExtra", "vtxt_ggpsid", db.GetTypeDecl(SqlDbType.NVarChar, nullable: false, maxlen: 50, defaultval: "''")),
                ("VoucherTypeExtra", "vtxt_notactive_user", db.GetTypeDecl(SqlDbType.Bit, nullable: true)),
                ("VoucherTypeExtra", "vtxt_favourite_user", db.GetTypeDecl(SqlDbType.Int, nullable: true)),
            };

            foreach (var col in columns) {
                var result = conn.DropDbTableColumn(col.Item1, col.Item2, cstring);
                result = conn.AddDbTableColumn(col.Item1, col.Item2, col.Item3, cstring);
            }

            // After the columns change, server connections refresh the VoucherTypeExtra view.
            if (conn.IsConnServer) connserver.UpdateTableView("VoucherTypeExtra", cstring);
        }


        /// <summary>
        /// Creates the role and capability tables, adds the extra TLK_Users columns, and then calls
        /// conn.GetTables after the schema changes. The 2.03.18 step also calls this method
        /// directly in the single-file case.
        /// </summary>
        [UpgradeOncePerDb("2.03.10")]
        public static void Upgrade_2_03_10(string cstring) {
            Upgrade_Create_RolesCapabilities(cstring);
            Upgrade_Users(cstring);
            conn.GetTables(null, null, cstring: cstring);

        }

        /// <summary>
        /// Adds vtse_code_relative before Upgrade_MissingFK runs. That list includes a
        /// self-reference from vtse_code_relative to vtse_code, and the column must exist before
        /// that key can be created.
        /// </summary>
        [UpgradeOncePerDb("2.03.12")]
        public static void Upgrade_2_03_12(string cstring) {
            var res = conn.AddDbTableColumn("VoucherTypeSeries", "vtse_code_relative", "INT NULL", cstring, true, true, false);
            var res2 = conn.AddDbTableColumn("VoucherTypeSeries", "vtse_sourcetype", "INT NULL", cstring, true, true, false);
            Upgrade_MissingFK(cstring);
        }


        /// <summary>
        /// Adds a fixed set of foreign keys across the schema in one call. The list includes
        /// self-references such as customers.cust_code_headoffice, items.item_code_sales and
        /// salespersons.sale_code_parent, which link rows of a table to other rows of the same
        /// table.
        /// </summary>
        public static void Upgrade_MissingFK(string cstring) {
            var cols = new[] {
             ("appointments", new ForeignKeyDefinition("appointments_customers", "cust_code", "customers", "cust_code")),
             ("appointments", new ForeignKeyDefinition("appointments_salespersons", "sale_code", "salespersons", "sale_code")),
              ("appointments", new ForeignKeyDefinition("appointments_invoices", "invi_code", "invoices", "invi_code")),
              ("customers", new ForeignKeyDefinition("customers_countries", "cntr_code_dispatch", "countries", "cntr_code")),
              ("customers", new ForeignKeyDefinition("customers_customers", "cust_code_headoffice", "customers", "cust_code")),
              ("customfields", new ForeignKeyDefinition("customfields_specialities", "spec_code", "specialities", "spec_code")),
              ("groupedinvoices", new ForeignKeyDefinition("groupedinvoices_myflist", "myfl_code", "myflist", "myfl_code")),
              ("items", new ForeignKeyDefinition("items_items_sales", "item_code_sales", "items", "item_code")),
              ("items", new ForeignKeyDefinition("items_items_purchases", "item_code_purchases", "items", "item_code")),
              ("optionsitemvalues", new ForeignKeyDefinition("optionsitemvalues_options", "opt_code", "options", "opt_code")),
              ("vouchertypes", new ForeignKeyDefinition("vouchertypes_listofvalues", "vtyp_lval_code_parent", "listofvalues", "lval_code")),
              ("invoices", new ForeignKeyDefinition("invoices_vouchertypeseries", "vtse_code", "vouchertypeseries", "vtse_code")),
              ("invoices", new ForeignKeyDefinition("invoices_countries_dispatch", "cntr_code_dispatch", "countries", "cntr_code")),
              ("invoices", new ForeignKeyDefinition("invoices_invoicesigning", "insi_code_mydata_latest", "invoicesigning", "insi_code")),
              ("invoices", new ForeignKeyDefinition("invoices_countries_vat", "cntr_code_vat", "countries", "cntr_code")),
              ("options", new ForeignKeyDefinition("options_customers", "cust_code_en", "customers", "cust_code")),
              ("salespersons", new ForeignKeyDefinition("salespersons_salespersons", "sale_code_parent", "salespersons", "sale_code")),
              ("t_itemsinventory", new ForeignKeyDefinition("t_itemsinventory_items_sales", "item_code_sales", "items", "item_code")),
              ("t_itemsinventory", new ForeignKeyDefinition("t_itemsinventory_items_purchases", "item_code_purchases", "items", "item_code")),
              ("vouchertypeseries", new ForeignKeyDefinition("vouchertypeseries_vouchertypeseries", "vtse_code_relative", "vouchertypeseries", "vtse_code")),
              ("flowsteptransitions", new ForeignKeyDefinition("flowsteptransitions_flowsteps_from", "flst_code_from", "flowsteps", "flst_code")),
              ("flowsteptransitions", new ForeignKeyDefinition("flowsteptransitions_flowsteps_to", "flst_code_to", "flowsteps", "flst_code")),
              ("flowsteptransitions", new ForeignKeyDefinition("flowsteptransitions_tlk_capabilities", "cap_code", "tlk_capabilities", "cap_code")),
              ("fpa", new ForeignKeyDefinition("fpa_countries", "cntr_code", "countries", "cntr_code")),
              ("itemcategories", new ForeignKeyDefinition("itemcategories_itemcategories", "icat_code_parent", "itemcategories", "icat_code")),
            };

            // Groups the entries by table and column, and separately by foreign-key name, and
            // keeps the groups that have more than one member.
            var duplicates = cols.GroupBy(x => new { x.Item2.Column, x.Item1 })
                .Where(x => x.Count() > 1)
                .ToList();

            var fkDuplicates = cols.GroupBy(x => new { x.Item2.ForeignKeyName })
                .Where(x => x.Count() > 1)
                .ToList();

            // The whole list goes to AddDbForeignKey in a single call with true as the last
            // argument, as in AddOptionItemsColumns.
            conn.AddDbForeignKey(cols, cstring, true);
        }

        /// <summary>
        /// Runs only on server connections. There it creates the connection log objects and adds
        /// the user and version columns to the user entity tables.
        /// </summary>
        [UpgradeOncePerDb("2.03.11")]
        public static void Upgrade_2_03_11(string cstring) {
            if (conn.IsConnServer) {
                Upgrade_LogConnections(cstring);
                Upgrade_AddColumn_SourceId(cstring);
            }
        }

        /// <summary>
        /// Calls AddUserIdVersionIdColumns for every table named in ConnBase.UserEntities, with
        /// null for the first and last arguments. Upgrade_2_03_03 runs the same loop.
        /// </summary>
        public static void Upgrade_AddColumn_SourceId(string cstring) {
            foreach (var table in ConnBase.UserEntities)
                conn.AddUserIdVersionIdColumns(null, table, cstring, null);
        }

        /// <summary>
        /// Creates the TLK_LogConnections table, a function that logs a call and returns the
        /// caller's user code, and a procedure that returns the caller's customers. EXECUTE on both
        /// is granted to the credentials' default user. Returns early when connserver is null.
        /// </summary>
        public static void Upgrade_LogConnections(string cstring) {
            if (connserver == null)
                return;
            var cred = connserver.Credentials;
            // The user_code column is nullable, so a log row can be written even when no user code
            // is found. lcon_hostname, lcon_timestamp and lcon_info are NOT NULL and are always
            // supplied by the function below.
            connserver.CreateDbTable("TLK_LogConnections", "lcon_code", [
                ("lcon_visible", connserver.TypeDecl_Visible),
                ("lcon_hostname", "nvarchar(100) NOT NULL"),
                ("user_code", "int NULL"), //code of user from TLK_Users
                                           ("lcon_timestamp", "datetime NOT NULL"),
                ("lcon_info", "nvarchar(500) NOT NULL")], null, 1, cstring);
            // usercode starts at -1 and stays -1 unless an enabled Users row matches
            // GetAssumedUserId(cred). The function then inserts one log row from the processlist
            // entry of the current connection. The host is cut at the first ':' (for example
            // 'host:51234' becomes 'host'), the timestamp comes from NOW(), and actioninfo is
            // joined to the quoted cred. The function returns usercode.
            connserver.CreateDbFunction("TLKFunc_LogUserAction", true, [("cred", "nvarchar(100)"), ("actioninfo", "nvarchar(500)")], "int", @"
DECLARE     usercode int;
SET         usercode = -1;
SELECT 	    user_code into usercode 
FROM 	    Users 
WHERE       user_enabled = 1 
AND 	    user_id = GetAssumedUserId(cred);

INSERT INTO TLK_LogConnections (
	    lcon_hostname, lcon_timestamp, user_code, lcon_info)
SELECT      SUBSTRING_INDEX(host,':',1) as hostname,
	    NOW() as timestamp,
	    usercode as user_code,
	    CONCAT(actioninfo,',', quote(cred)) as info
FROM  	    information_schema.processlist 
WHERE	    ID = connection_id();	

RETURN      usercode;", cstring);
            // The grantee host is 'localhost' when the credentials are local, and '%' otherwise.
            connserver.GrantPrivilege("EXECUTE", "FUNCTION", "TLKFunc_LogUserAction", (cred.DefaultUser, cred.IsLocalhost ? "localhost" : "%"), cstring);
            // The procedure logs the call through TLKFunc_LogUserAction with action
            // 'GetUserOptions', then returns all Customers columns reached through visible
            // UserOptions and Options rows for the returned user code. With usercode -1 no
            // customer matches unless some user_code equals -1.
            connserver.CreateDbProcedure("TLKProc_GetUserOptions", true, [("cred", "nvarchar(100)")], @"
DECLARE 	usercode int;
SET 		usercode = -1;
SELECT 		TLKFunc_LogUserAction (cred, 'GetUserOptions')
INTO 		usercode;
          
SELECT		C.*
FROM		UserOptions as UO
JOIN		Options as O
ON	        O.opt_code = UO.opt_code
JOIN		Customers as C
ON		C.cust_code = O.cust_code
WHERE		usop_visible = 1
AND		user_code = usercode;", cstring);
            connserver.GrantPrivilege("EXECUTE", "PROCEDURE", "TLKProc_GetUserOptions", (cred.DefaultUser, cred.IsLocalhost ? "localhost" : "%"), cstring);


        }

        /// <summary>
        /// Creates the capability and role tables before TLK_RoleCapabilities, because the third
        /// table declares foreign keys to both and they must already exist.
        /// </summary>
        public static void Upgrade_Create_RolesCapabilities(string cstring) {
            conn.CreateDbTable("TLK_Capabilities", "cap_code", [
                //columns
                ("cap_visible", conn.TypeDecl_Visible),
                ("cap_name", "nvarchar(50)  NOT NULL"),
                ("cap_desc", "nvarchar(150) NOT NULL"),
                ("cap_internal", conn.TypeDecl_Bool(false, false)),
                ("cap_function", "nvarchar(100) NULL"),
                ("cap_funargs", "int NULL")
            ], cstring: cstring);

            conn.CreateDbTable("TLK_Roles", "role_code", [
                //columns
                ("role_visible", conn.TypeDecl_Visible),
                ("role_name",     "nvarchar(50)  NOT NULL"),
                ("role_desc",     "nvarchar(150) NOT NULL"),
                ("role_internal", conn.TypeDecl_Bool(false, false))
            ], cstring: cstring);

            // The second list declares foreign keys as (name, column, referenced table, referenced
            // column). Each role-capability row links one role_code to one cap_code, and both are
            // NOT NULL.
            conn.CreateDbTable("TLK_RoleCapabilities", "rcap_code", [
                //columns
                ("rcap_visible", conn.TypeDecl_Visible),
                ("role_code", "int NOT NULL"),
                ("cap_code", "int NOT NULL")
            ], [
                // Foreign keys
                ("TLK_RoleCapabilitiesRoles", "role_code", "TLK_Roles", "role_code"),
                ("TLK_RoleCapabilitiesCapabilities", "cap_code", "TLK_Capabilities", "cap_code")
            ],  cstring: cstring);

        }

        /// <summary>
        /// Adds an enabled flag and optional first and last name columns to TLK_Users. This needs
        /// TLK_Users to exist, as created by Upgrade_Create_UserOptions.
        /// </summary>
        public static void Upgrade_Users(string cstring) {
            conn.AddDbTableColumn("TLK_Users", "user_enabled",
                conn.TypeDecl_Bool(false, true),
                cstring);
            conn.AddDbTableColumn("TLK_Users", "user_firstname",
                "nvarchar(50) NULL",
                cstring);
            conn.AddDbTableColumn("TLK_Users", "user_lastname",
                "nvarchar(150) NULL",
                cstring);
        }

        /// <summary>
        /// Drops the UserOptions and Users tables and creates TLK_Users and TLK_UserOptions. The
        /// drops remove any rows those tables held. UserOptions is dropped before Users, the same
        /// child-then-parent order in which TLK_UserOptions below references TLK_Users.
        /// </summary>
        [UpgradeOncePerDb("2.03.09")]
        public static void Upgrade_Create_UserOptions(string cstring) {

            conn.DropDbTable("UserOptions", cstring: cstring);
            conn.DropDbTable("Users", cstring: cstring);

            // TLK_Users is created before TLK_UserOptions, because TLK_UserOptions declares a
            // foreign key to it. The Options table it also points to must already exist.
            conn.CreateDbTable("TLK_Users", "user_code", [
                //columns
                ("user_visible", conn.TypeDecl_Visible),
                ("user_cred", "nvarchar(100) NULL"),
                ("user_id", "int NOT NULL"),
            ], cstring: cstring);

            // opt_code is nullable, so a user option row can exist without an Options row.
            // user_code is required.
            conn.CreateDbTable("TLK_UserOptions", "usop_code", [
                //columns
                ("usop_visible", conn.TypeDecl_Visible),
                ("user_code", "int NOT NULL"),
                ("opt_code", "int NULL")
            ], [
                // Foreign keys
                ("TLKUserOptions_TLKUsers", "user_code", "TLK_Users", "user_code"),
                ("TLKUserOptions_Options", "opt_code", "Options", "opt_code")
            ], cstring: cstring);        
        }

        /// <summary>
        /// Runs the role and capability table creation, the user options rebuild and the user and
        /// version column loop as one step. These are the same helpers that the 2.03.10, 2.03.18
        /// and 2.03.11 steps reach separately.
        /// </summary>
        [UpgradeOncePerDb("2.03.03")]
        public static void Upgrade_2_03_03(string cstring) {
            Upgrade_Create_RolesCapabilities(cstring);

            Upgrade_Create_UserOptions(cstring);

            foreach (var table in ConnBase.UserEntities)
                conn.AddUserIdVersionIdColumns(null, table, cstring, null);
        }

        /// <summary>
        /// Seeds a country and two VAT rates with fixed primary keys, each skipped if a row with
        /// that key already exists. The country is written first because both FPA rows carry
        /// cntr_code 254.
        /// </summary>
        [UpgradeGlobalData("2.02.30")]
        public static void Upgrade_Source_2_02_30(string cstring) {
            Log.WriteAsSqlComment("Insert new Country N.Ireland - XI", false);
            var cntr_code = 254;
            var cntr_code_param = DbParameter("@cntr_code", cntr_code);
            var paramsInsertCountry = new[] {
                    cntr_code_param,
                    DbParameter("@cntr_name",        "N.Ireland"),
                    DbParameter("@cntr_inEU",         true),
                    DbParameter("@cntr_visible",      true),
                    DbParameter("@cntr_vatin_prefix", "XI"),
                    DbParameter("@cntr_ISO3166_2",    "XI"),
                };
            // IdentityInsert.IncludePrimaryKey writes cntr_code 254 as given instead of letting
            // the database assign it, and the existence check uses that same code.
            Deployment.InsertRecordIfNotExists(cstring, "Countries", paramsInsertCountry, db.ToSqlClause(cntr_code_param), IdentityInsert.IncludePrimaryKey, "cntr_code");

            Log.WriteAsSqlComment("Insert N.Ireland fpa 20% and 5%", false);
            var fpa_code = 417;
            var fpa_code_param = db.DbParameter("@fpa_code", fpa_code);
            // Rates are stored as decimal fractions: 0.2m is 20% with fpa_type 1, and the second
            // row below uses 0.05m, 5%, with fpa_type 2. @fla_rvalue repeats the rate value.
            var paramsInsert = new[] {
                    fpa_code_param,
                    DbParameter("@fpa_type",     1),
                    DbParameter("@fpa_value",    0.2m, SqlDbType.Decimal),
                    DbParameter("@fla_rvalue",   0.2m, SqlDbType.Decimal),
                    DbParameter("@fpa_enabled",  true),
                    DbParameter("@cntr_code",    254),
                    DbParameter("@fpa_visible",  true)
                };
            Deployment.InsertRecordIfNotExists(cstring, "FPA", paramsInsert, db.ToSqlClause(fpa_code_param), IdentityInsert.IncludePrimaryKey, "fpa_code");

            // The same fpa_code and parameter variables are reused for the second rate. Its own
            // code, 418, keeps its existence check separate from the 417 row.
            fpa_code = 418;
            fpa_code_param = DbParameter("@fpa_code", fpa_code);
            paramsInsert = new[] {
                    fpa_code_param,
                    DbParameter("@fpa_type",     2),
                    DbParameter("@fpa_value",    0.05m, SqlDbType.Decimal),
                    DbParameter("@fla_rvalue",   0.05m, SqlDbType.Decimal),
                    DbParameter("@fpa_enabled",  true),
                    DbParameter("@cntr_code",    254),
                    DbParameter("@fpa_visible",  true)
                };
            Deployment.InsertRecordIfNotExists(cstring, "FPA", paramsInsert, db.ToSqlClause(fpa_code_param), IdentityInsert.IncludePrimaryKey, "fpa_code");
        }

        /// <summary>
        /// Refreshes the Countries and FPA master tables, keyed on cntr_code and fpa_code. The
        /// UpgradeGlobalData step with the same version key inserts rows into these tables.
        /// </summary>
        [UpgradeMasterSingleDb("2.02.30")]
        public static void Upgrade_Master_2_02_30(string cstring) {
            conn.UpdateMasterTable("Countries", "cntr_code", cstring);
            conn.UpdateMasterTable("FPA", "fpa_code", cstring);
        }


        [UpgradeOncePerDb("2.02.29")]
        public static void Upgrade_2_02_29(string cstring) {
            conn.AddDbTableColumn("Notifications", "noti_level", "int null", cstring, true);
        }

        [UpgradeGlobalData("2.02.28")]
        public static void Upgrade_Source_2_02_28(string cstring) {

        }
        [UpgradeOncePerDb("2.02.28")]
        public static void Upgrade_Master_2_02_28(string cstring) {
            Upgrade_Master_Common_VoucherTypesItems(cstring);
        }

        /// <summary>
        /// Adds a nullable quantity column to T_ItemsInventory with the same numeric(21,5)
        /// precision as itin_quantity.
        /// </summary>
        [UpgradeOncePerDb("2.02.21")]
        public static void Upgrade_2_02_21(string cstring) {
            conn.AddDbTableColumn("T_ItemsInventory", "invt_quantity", "numeric(21,5) null", cstring);
        }

        [UpgradeOncePerDb("2.02.17")]
        public static void Upgrade_2_02_17(string cstring) {
            conn.AddDbTableColumn("Items", "item_tags", "nvarchar(500) NULL", cstring);
        }

        [UpgradeOncePerDb("2.02.10")]
        public static void Upgrade_2_02_10(string cstring) {
            conn.AddDbTableColumn("Items", "item_withheldcategory", "int NULL", cstring);
            conn.AddDbTableColumn("Items", "item_withheldamount", "money NULL", cstring);
        }

        [UpgradeOncePerDb("2.02.03")]
        public static void Upgrade_2_02_03(string cstring) {
            conn.AddDbTableColumn("T_ItemsInventory", "itin_resolution", "INT null", cstring);
        }

        /// <summary>
        /// Adds the Items columns that T_ItemsInventory refers to, then rebuilds that table.
        /// </summary>
        [UpgradeOncePerDb("2.02.01")]
        public static void Upgrade_2_02_01(string cstring) {
            conn.AddDbTableColumn("Items", "item_code_sales", "INT null", cstring);
            conn.AddDbTableColumn("Items", "item_code_purchases", "INT NULL", cstring);
            conn.AddDbTableColumn("Items", "item_stampdutypercentcategory", "INT NULL", cstring);
            conn.AddDbTableColumn("Items", "item_othertaxespercentcategory", "INT NULL", cstring);
            conn.AddDbTableColumn("Items", "item_feespercentcategory", "INT NULL", cstring);
            conn.AddDbTableColumn("Items", "item_othertaxesamount", "money NULL", cstring);
            conn.AddDbTableColumn("Items", "item_feesamount", "money NULL", cstring);
            conn.AddDbTableColumn("Items", "item_stampdutyamount", "money NULL", cstring);

            // T_ItemsInventory is dropped and created again with the itin_* layout and four
            // foreign keys. This step copies no rows from the old table into the new one.
            conn.DropDbTable("T_ItemsInventory", true, false, cstring);
            conn.CreateDbTable("T_ItemsInventory", "itin_code", [
             //columns
              ("itin_visible", "bit DEFAULT (1) NOT NULL"),
              ("item_code", "int NOT NULL"),
              ("item_code_sales", "int NULL"),
              ("item_code_purchases", "int NULL"),
              ("itin_issales", "bit NOT NULL"),
              ("itin_date", "datetime NULL"),
              ("cust_code", "int NULL"),
              ("invi_code", "int NULL"),
              ("invt_code", "int NULL"),
              ("itin_quantity", "numeric(21,5) NOT NULL"),
              ("itin_uvalue", "numeric(21,5) NULL"),
              ("itin_type", "smallint not null")
            ], [
                // Foreign keys
                ("T_ItemsInventoryCustomers", "cust_code", "Customers", "cust_code"),
                ("T_ItemsInventoryInvoiceItems", "invt_code", "InvoiceItems", "invt_code"),
                ("T_ItemsInventoryInvoices", "invi_code", "Invoices", "invi_code"),
                ("T_ItemsInventoryItems", "item_code", "Items", "item_code")
            ], cstring: cstring);
        }

        [UpgradeOncePerDb("2.01.52")]
        public static void Upgrade_Master_2_01_52(string cstring) {
            conn.UpdateMasterTable("Reports", "repo_code", cstring);
        }

        [UpgradeOncePerDb("2.01.50")]
        public static void Upgrade_Master_2_01_50(string cstring) {
            conn.UpdateMasterTable("Reports", "repo_code", cstring);
        }

        /// <summary>
        /// Adds the 16% standard rate for country 117 as fpa_code 416, then disables every other
        /// enabled, visible standard-type rate for the same country. The insert runs first so that,
        /// once the older rates are disabled, the country still has an enabled standard rate.
        /// </summary>
        [UpgradeGlobalData("2.01.49")]
        public static void Upgrade_Source_2_01_49(string cstring) {

            Log.WriteAsSqlComment("Replace Luxemburg standard vat rate from 17% to 16%", false);
            var fpa_code = 416;
            var fpa_code_param = db.DbParameter("@fpa_code", fpa_code);
            var paramsInsert = new[] {
                    fpa_code_param,
                    DbParameter("@fpa_type",     1),
                    DbParameter("@fpa_value",    0.16m, SqlDbType.Decimal),
                    DbParameter("@fla_rvalue",   0.16m, SqlDbType.Decimal),
                    DbParameter("@fpa_enabled",  true),
                    DbParameter("@cntr_code",    117),
                    DbParameter("@fpa_visible",  true)
                };
            Deployment.InsertRecordIfNotExists(cstring, "FPA", paramsInsert, db.ToSqlClause(fpa_code_param), IdentityInsert.IncludePrimaryKey, "fpa_code");

            var paramsUpdate = new[] {
                    db.DbParameter("@fpa_enabled",  false)
                };
            // Matches cntr_code 117, fpa_type 1, enabled and visible, and excludes 416 through
            // fpa_code <> {fpa_code}. An older type-1 row such as code 300 gets fpa_enabled = 0,
            // and the new 416 row stays enabled.
            conn.UpdateLocalRecords("FPA", $@"
        cntr_code = 117
and     fpa_code <> {fpa_code}
and     fpa_type = 1
and     fpa_enabled = 1 
and     fpa_visible = 1", paramsUpdate, true, cstring);
        }

        [UpgradeOncePerDb("2.01.49")]
        public static void Upgrade_Master_2_01_49(string cstring) {
            conn.UpdateMasterTable("FPA", "fpa_code", cstring);
        }

        [UpgradeOncePerDb("2.01.47")]
        public static void Upgrade_Master_2_01_47(string cstring) {
            conn.UpdateMasterTable("Messages", "mess_code", cstring);
            conn.UpdateMasterTable("ListOfValues", "lval_code", cstring);
            conn.UpdateMasterTable("ItemCategories", "icat_code", cstring);
            conn.UpdateMasterTable("Items", "item_code", cstring);
            conn.UpdateMasterTable("VoucherTypes", "vtyp_code", cstring);
            conn.UpdateMasterTable("VoucherCopies", "vcop_code", cstring);
            conn.UpdateMasterTable("InvoiceTypeItems", "itit_code", cstring);
        }

        /// <summary>
        /// Sets fixed VAT, exemption and classification values on items 172 and 173 and clears
        /// their classification type, replacing whatever values they held.
        /// </summary>
        [UpgradeOncePerDb("2.01.47")]
        public static void Upgrade_2_01_47(string cstring) {
            Deployment.ParseScript("UPDATE [Items] SET [item_fpa] = 4, [item_vatexemptioncategory] = 131, [item_mydata_classcategory] = 220, [item_mydata_classtype] = NULL WHERE item_code in (172)", cstring);
            Deployment.ParseScript("UPDATE [Items] SET [item_fpa] = 6, [item_vatexemptioncategory] = NULL, [item_mydata_classcategory] = 220, [item_mydata_classtype] = NULL WHERE item_code in (173)", cstring);
        }

        /// <summary>
        /// The master tables are refreshed before the item updates, so items 170 and 171 are
        /// present when the two UPDATE statements run.
        /// </summary>
        [UpgradeOncePerDb("2.01.46")]
        public static void Upgrade_2_01_46(string cstring) {
            conn.UpdateMasterTable("ItemCategories", "icat_code", cstring);
            conn.UpdateMasterTable("Items", "item_code", cstring);
            conn.UpdateMasterTable("InvoiceTypeItems", "itit_code", cstring);

            Deployment.ParseScript("UPDATE [Items] SET [item_fpa] = 4, [item_vatexemptioncategory] = 131, [item_mydata_classcategory] = 220, [item_mydata_classtype] = NULL WHERE item_code in (170)", cstring);
            Deployment.ParseScript("UPDATE [Items] SET [item_fpa] = 6, [item_vatexemptioncategory] = NULL, [item_mydata_classcategory] = 220, [item_mydata_classtype] = NULL WHERE item_code in (171)", cstring);
        }

        /// <summary>
        /// Changes appo_recurrenceinfo to nvarchar(300) NULL through ModifyDbTableColumn.
        /// </summary>
        [UpgradeOncePerDb("2.01.45")]
        public static void Upgrade_2_01_45(string cstring) {
            conn.ModifyDbTableColumn("Appointments", "appo_recurrenceinfo",
                "nvarchar(300) NULL", cstring, true);
        }

        /// <summary>
        /// Rebuilds invt_discount as numeric(21,5) NOT NULL DEFAULT 0 without losing its values.
        /// The steps are: copy it to a temporary column, drop it, add it back with the new type,
        /// copy the values back, then drop the temporary column. Each copy runs before the matching
        /// drop, so the values survive the retyping.
        /// </summary>
        [UpgradeOncePerDb("2.01.34")]
        public static void Upgrade_2_01_34(string cstring) {

            Deployment.ParseScript(@"
      ALTER TABLE[InvoiceItems] ADD COLUMN[invt_discount_tmp] numeric(21, 5) DEFAULT(0) NOT NULL", cstring);
              Deployment.ParseScript(@"
      UPDATE [InvoiceItems] SET [invt_discount_tmp] = [invt_discount]", cstring);
              Deployment.ParseScript(@"
        ALTER TABLE [InvoiceItems] DROP COLUMN [invt_discount]", cstring);
              Deployment.ParseScript(@"
ALTER TABLE [InvoiceItems] ADD COLUMN [invt_discount] numeric(21, 5) DEFAULT(0) NOT NULL", cstring);
              Deployment.ParseScript(@"
UPDATE [InvoiceItems] SET [invt_discount] = [invt_discount_tmp]", cstring);
              Deployment.ParseScript(@"
ALTER TABLE [InvoiceItems] DROP COLUMN [invt_discount_tmp]", cstring);
        }

        /// <summary>
        /// Sets vtyp_individualprivate to 3 on voucher type 511. UpdateLocalRecords takes the WHERE
        /// text and the column values as separate arguments.
        /// </summary>
        [UpgradeGlobalData("2.01.32")]
        public static void Upgrade_Source_2_01_32(string cstring) {
            Log.WriteLine("Allow Individual not-private customer type for Titlos Ktisis apo mi ypoxreo (3.1)");
            var paramsUpdate = new[] {
                db.DbParameter("@vtyp_individualprivate", 3)
             };
            conn.UpdateLocalRecords("VoucherTypes", "vtyp_code = 511", paramsUpdate, true, cstring);
        }

        /// <summary>
        /// Acts only when an Options row with a customer exists. It adds the user and version
        /// columns to OptionsItemValues, then loads item 100 for those options, or builds a new one
        /// from the default of UI_Dialogs_VoucherTypes. In both cases the value is set to "0" and
        /// saved.
        /// </summary>
        [UpgradeOncePerDb("2.03.23")]
        public static void Upgrade_2_03_23(string cstring) {
            var options = conn.ORMObject<Options>("cust_code is not null", null, null, cstring);
            if (options != null) {
                conn.AddUserIdVersionIdColumns(null, "OptionsItemValues", cstring, null);
                var newItem = conn.ORMObject<OptionsItemValue>($"opit_code = {100} and opt_code = {options.Code}");
                if (newItem == null) {
                    var optItem = options.GetDefaultItem(OptItems.UI_Dialogs_VoucherTypes);
                    newItem = new OptionsItemValue(options.Code, optItem, 0);
                }
                newItem.SetValue("0");
                newItem.Save();
            }
        }

        /// <summary>
        /// Sets the default VAT exemption option item to "30" on the Options row that has a
        /// customer, and does nothing when there is no such row.
        /// </summary>
        [UpgradeOncePerDb("2.01.29")]
        public static void Upgrade_2_01_29(string cstring) {
            var options = conn.ORMObject<Options>("cust_code is not null", null, null, cstring);
            if (options != null) {
                var itemval = options.GetItem(OptItems.InvoiceItemsVATCountry_VatExemption_default, false);
                itemval.SetValue("30");
                itemval.SaveChanges(cstring: cstring);
            }
        }
        /// <summary>
        /// Inserts or replaces two InvoiceTypeItems rows linking lval_code 621 to items 121 and
        /// 138, then deletes row 230. The match clause is built from all three parameters, so a row
        /// counts as the same only when list value, item and visibility all match.
        /// </summary>
        [UpgradeGlobalData("2.01.28")]
        public static void Upgrade_Source_2_01_28(string cstring) {
            Log.WriteLine("Set new InvoiceTypeItems for Enoikio-Esodo (apo paraleipsi)");
            var para_list = new List<DbParameter[]>();
            para_list.Add(new DbParameter[] {
                DbParameter("@lval_code", 621),
                DbParameter("@item_code", 121),
                DbParameter("@itit_visible", true),
            });
            para_list.Add(new DbParameter[] {
                DbParameter("@lval_code", 621),
                DbParameter("@item_code", 138),
                DbParameter("@itit_visible", true),
            });

            foreach (var para_arr in para_list) {
                conn.InsertOrReplaceRecord(cstring, "InvoiceTypeItems", para_arr, db.ToSqlWhereClause(para_arr), default(string), IdentityInsert.No, "itit_code");
            }

            conn.DeleteLocalRecord("InvoiceTypeItems", "itit_code", 230, null, false, false, false, false, cstring);
        }

        [UpgradeOncePerDb("2.01.27")]
        public static void Upgrade_2_01_27(string cstring) {
            conn.ExecuteScript(@"
      UPDATE      [Invoices]
      SET         invi_variationtype = 0
      WHERE       invi_variationtype is null", cstring);
        }

        /// <summary>
        /// Sets message texts, then turns off the book flag and the enabled flag on four voucher
        /// types. Each tuple is a message name, a language or null, and the new description. The
        /// first group has a null language and the second uses 'en'.
        /// </summary>
        [UpgradeGlobalData("2.01.27")]
        public static void Upgrade_Source_2_01_27(string cstring) {
            var values = new (string, string?, string)[] {
                ("0_618Short", null, "ΤΙΜ"),
                ("0_620Short", null, "ΤΠΥ"),
                ("0_621Short", null, "ΑΕΝΟΙΚ"),
                ("0_622Short", null, "ΤΙΜΕΚΠΤ"),
                ("0_623Short", null, "ΑΕ.Φ.ΔΙΑΜ"),
                ("1_652Short", null, "ΤΙΜ.ΑΥΤΟΤ"),
                ("1_654Short", null, "ΤΠΥ.ΑΥΤΟΤ"),
                ("1_655Short", null, "ΤΙΜΕΚΠΤ.ΑΥΤΟΤ"),

                ("0_618" , "en", "Invoice"),
                ("0_618Gen" , "en", "Invoice"),
                ("0_620" , "en", "Invoice of rendered services"),
                ("0_620Gen" , "en", "Invoice of rendered services"),
                ("0_621" , "en", "Rent - Income"),
                ("0_621Gen" , "en", "Rent - Income"),
                ("0_622" , "en", "Credit Invoice(Not Related)"),
                ("0_622Gen" , "en", "Credit Invoice(Not Related)"),
                ("0_623" , "en", "Accommodation Tax Receipt"),
                ("0_623Gen" , "en", "Accommodation Tax Receipt"),
                ("1_652" , "en", "Invoice - Self Pricing"),
                ("1_652Gen" , "en", "Invoice - Self Pricing"),
                ("1_654" , "en", "Invoice of rendered services - Self Pricing"),
                ("1_654Gen" , "en", "Invoice of rendered services - Self Pricing"),
                ("1_655" , "en", "Credit Invoice(Not Related) - Self Pricing"),
                ("1_655Gen" , "en", "Credit Invoice(Not Related) - Self Pricing"),
            };

            foreach (var value in values) {
                // A null language must be tested with "is null", because "= NULL" never matches in
                // SQL. ("0_618", "en", "Invoice") becomes mess_name = '0_618' AND mess_lang  =
                // 'en', while ("0_618Short", null, ...) becomes mess_lang  is null.
                var mess_lang = value.Item2 is null ? " is null " : " = '" + value.Item2 + "'";
                conn.UpdateLocalRecords("Messages", $@"
          mess_name = '{value.Item1}' AND mess_lang {mess_lang}", new[]
                    {conn.Db.DbParameter("mess_descr", value.Item3, SqlDbType.NVarChar)}, true, cstring);
            }

            // The two UPDATE statements target the same four codes; one clears vtyp_inbook and the
            // other clears vtyp_enabled.
            conn.ExecuteScript(@"
      UPDATE      [VoucherTypes]
      SET         vtyp_inbook = 0
      WHERE       vtyp_code in (
                        646,	-- Τακτοποίηση Εσόδων (Λογιστική Βάση)	
                        648,	-- Τακτοποίηση Εσόδων (Φορολογική Βάση)
                        649,	-- Τακτοποίηση Εξόδων (Λογιστική Βάση)	
                        651)	-- Τακτοποίηση Εξόδων (Φορολογική Βάση)", cstring);

            conn.ExecuteScript(@"
      UPDATE      [VoucherTypes]
      SET         vtyp_enabled = 0
      WHERE       vtyp_code in (
                        646,	-- Τακτοποίηση Εσόδων (Λογιστική Βάση)	
                        648,	-- Τακτοποίηση Εσόδων (Φορολογική Βάση)
                        649,	-- Τακτοποίηση Εξόδων (Λογιστική Βάση)	
                        651)	-- Τακτοποίηση Εξόδων (Φορολογική Βάση)", cstring);
        }

        /// <summary>
        /// Clears vtyp_inbook and sets transaction type 4 on the eight listed voucher types, then
        /// marks 649 and 651 as issued by the owner. This method has no upgrade attribute.
        /// </summary>
        public static void Upgrade_Source_2_01_26(string cstring) {
            conn.ExecuteScript(@"
      UPDATE      [VoucherTypes]
      SET         vtyp_inbook = 0,
                  vtyp_transactiontype = 4
      WHERE       vtyp_code in (
                                655,	-- ΤΙΜΕΚΠΤ.ΑΥΤΟΤ	
                                654,	-- ΤΠΥ.ΑΥΤΟΤ		
                                652,	-- ΤΙΜ.ΑΥΤΟΤ		
                                623,	-- ΑΕ.Φ.ΔΙΑΜ		
                                622,	-- ΤΙΜΕΚΠΤ		
                                621,	-- ΑΕΝΟΙΚ		
                                620,	-- ΤΠΥ			
                                618)	-- ΤΙΜ	", cstring);

            conn.ExecuteScript($@"
      UPDATE      [VoucherTypes]
      SET         vtyp_issuedby_owner = 1
      WHERE       vtyp_code in (
                              649,	-- Τακτοποίηση Εξόδων (Λογιστική Βάση)	
                              651)	-- Τακτοποίηση Εξόδων (Φορολογική Βάση) ", cstring);
        }

        /// <summary>
        /// Adds the two nullable bit columns that Upgrade_Source_2_01_25 fills.
        /// </summary>
        [UpgradeOncePerDb("2.01.25")]
        public static void Upgrade_2_01_25(string cstring) {
            conn.AddDbTableColumn("VoucherTypes", "vtyp_issuedby_owner", "bit null", cstring);
            conn.AddDbTableColumn("VoucherTypes", "vtyp_selfpricing", "bit null", cstring);
        }

        /// <summary>
        /// Fills vtyp_issuedby_owner and vtyp_selfpricing in four passes whose order decides the
        /// outcome. First owner = 1 for sales types and codes 511, 549, 602 and 603. Then owner = 0
        /// for every other row. Then selfpricing = 1 and owner = 0 for 652, 654 and 655. Last,
        /// selfpricing = 0 elsewhere. A sales type 652 gets owner 1 in the first pass and 0 again
        /// in the third.
        /// </summary>
        public static void Upgrade_Source_2_01_25(string cstring) {

            conn.ExecuteScript($@"
      UPDATE      [VoucherTypes]
      SET         vtyp_issuedby_owner = 1
      WHERE       vtyp_issales = 1
      OR          vtyp_code in (511, 549) -- Initial & Cancel Tiltos Ktisis mi ypoxreoy ekdoti                
      OR          vtyp_code in (602, 603) -- Initial & Cancel Titlos Ktisis ypoxreoy ekdoti", cstring);

            // After this pass no row has a null vtyp_issuedby_owner; every row holds 0 or 1.
            conn.ExecuteScript($@"
      UPDATE      [VoucherTypes]
      SET         vtyp_issuedby_owner = 0
      WHERE       vtyp_issuedby_owner IS NULL
      OR          vtyp_issuedby_owner <> 1", cstring);

            conn.ExecuteScript($@"
      UPDATE      [VoucherTypes]
      SET         vtyp_selfpricing = 1,
                  vtyp_issuedby_owner = 0
      WHERE       vtyp_code in (
                        652,	-- Τιμολόγιο - Αυτοτιμολόγηση (Παράλειψη/Απόκλιση)
                        654,	-- Τιμολόγιο Παροχής Υπηρεσιών - Αυτοτιμολόγηση (Παράλειψη/Απόκλιση)
                        655)	-- Πιστωτικό Τιμολόγιο (Μη Συσχετιζόμενο) - Αυτοτιμολόγηση (Παράλειψη/Απόκλιση)
                  ", cstring);


            // Like the owner default above, this runs after the self-pricing rows are set, so it
            // only touches rows that were not set to 1.
            conn.ExecuteScript($@"
      UPDATE      [VoucherTypes]
      SET         vtyp_selfpricing = 0
      WHERE       vtyp_selfpricing IS NULL
      OR          vtyp_selfpricing <> 1", cstring);
        }

        /// <summary>
        /// The version key here is "Master_2_01_25" rather than a plain version number. The body
        /// runs the same Upgrade_Master_Common_VoucherTypesItems call as the 2.02.28 step.
        /// </summary>
        [UpgradeOncePerDb("Master_2_01_25")]
        public static void Upgrade_Master_2_01_25(string cstring) {
            Upgrade_Master_Common_VoucherTypesItems(cstring);
        }

        [UpgradeOncePerDb("2.01.24")]
        public static void Upgrade_2_01_24(string cstring) {
             conn.AddDbTableColumn("Invoices", "invi_cust_branch_id", "INT null", cstring);
        }

        /// <summary>
        /// Voucher types marked not active for the user get -1 in vtyp_favourite_user. It also adds
        /// vtse_sourcetype to VoucherTypeSeries, which the 2.03.12 step adds again with extra
        /// flags.
        /// </summary>
        [UpgradeOncePerDb("2.01.23")]
        public static void Upgrade_2_01_23(string cstring) {

            conn.ExecuteScript(@"
UPDATE      [VoucherTypes]
SET         vtyp_favourite_user = -1
WHERE       vtyp_notactive_user = 1", cstring);

            conn.AddDbTableColumn("VoucherTypeSeries", "vtse_sourcetype", "INT null", cstring);
        }

        /// <summary>
        /// Sets all three myDATA invoice type columns of voucher type 642 to 'Item52', then clears
        /// vtyp_debitcustomer on 640, 641 and 642.
        /// </summary>
        [UpgradeOncePerDb("2.01.22")]
        public static void Upgrade_2_01_22(string cstring) {
            conn.ExecuteScript(@"
UPDATE      [VoucherTypes]
SET         vtyp_mydata_invoicetype = 'Item52',
            vtyp_mydata_invoicetype_ineu = 'Item52',
            vtyp_mydata_invoicetype_noneu = 'Item52'
WHERE       vtyp_code = 642", cstring);

            conn.ExecuteScript(@"
UPDATE      [VoucherTypes]
SET         vtyp_debitcustomer = 0
WHERE       vtyp_code in (640, 641, 642)", cstring);
        }

        /// <summary>
        /// Adds one nullable int favourite column to each of eight tables. Customers and
        /// CustomersVersions get the same column name.
        /// </summary>
        [UpgradeOncePerDb("2.01.21")]
        public static void Upgrade_2_01_21(string cstring) {
            var cols = new List<(string, string)>() {
                ("VoucherTypes", "vtyp_favourite_user"),
                ("Items", "item_favourite_user"),
                ("ListOfValues", "lval_favourite_user"),
                ("Banks", "bank_favourite_user"),
                ("Customers", "cust_favourite_user"),
                ("CustomersVersions", "cust_favourite_user"),
                ("Notes", "invn_favourite_user"),
                ("SalesPersons", "sale_favourite_user"),
            };

            foreach (var col in cols) {
                conn.AddDbTableColumn(col.Item1, col.Item2, "INT null" , cstring);
            }
        }

        [UpgradeOncePerDb("2.01.20")]
        public static void Upgrade_2_01_20(string cstring) {
            var result = conn.AddDbTableColumn("InvoiceItems", "invt_recordtype", "INT null", cstring);
        }

        /// <summary>
        /// Drops invi_notes from Invoices, then adds two nullable int columns for special category
        /// and variation type. The 2.01.27 step later sets null variation types to 0.
        /// </summary>
        [UpgradeOncePerDb("2.01.19")]
        public static void Upgrade_2_01_19(string cstring) {
            conn.DropDbTableColumn("Invoices", "invi_notes", cstring);
            var result = conn.AddDbTableColumn("Invoices", "invi_specialcategory", "INT null", cstring);
            result = conn.AddDbTableColumn("Invoices", "invi_variationtype", "INT null", cstring);
        }

        /// <summary>
        /// Clears vtyp_debitcustomer on 592 and 593, then runs the whole 2.01.12 step directly, so
        /// its columns and report selection are applied again under this version key.
        /// </summary>
        [UpgradeOncePerDb("2.01.18")]
        public static void Upgrade_2_01_18(string cstring) {
            Deployment.ParseScript(@"
UPDATE      [VoucherTypes]
SET         [vtyp_debitcustomer] = 0
WHERE       [vtyp_code] in (592, 593)", cstring);

            Upgrade_2_01_12(cstring);
        }

        /// <summary>
        /// Adds the commercial registry column to Customers and the matching branch, dispatch,
        /// signature and registry columns to CustomersVersions. Reports is refreshed before
        /// SetSelectedInvoiceReportIfNone runs, so that call sees the refreshed report rows.
        /// </summary>
        [UpgradeOncePerDb("2.01.12")]
        public static void Upgrade_2_01_12(string cstring) {
            conn.AddDbTableColumn("Customers", "cust_gencommregistry", "nvarchar(50) NULL", cstring);
            conn.AddDbTableColumn("CustomersVersions", "cust_signature_image", "image NULL", cstring);
            conn.AddDbTableColumn("CustomersVersions", "cntr_code_dispatch", "int NULL", cstring);
            conn.AddDbTableColumn("CustomersVersions", "cust_branch_id", "int NULL", cstring);
            conn.AddDbTableColumn("CustomersVersions", "cust_branch_name", "nvarchar(100) NULL", cstring);
            conn.AddDbTableColumn("CustomersVersions", "cust_code_headoffice", "int NULL", cstring);
            conn.AddDbTableColumn("CustomersVersions", "cust_gencommregistry", "nvarchar(50) NULL", cstring);
            conn.UpdateMasterTable("Reports", "repo_code", cstring);
            Upgrade.SetSelectedInvoiceReportIfNone(cstring);
        }

        /// <summary>
        /// Converts insi_request_text and insi_response_text to nvarchar(4000). Rows whose data
        /// would not fit are first moved to new ntext columns ending in 2. Errors are logged and
        /// rethrown.
        /// </summary>
        [UpgradeOncePerDb("2.01.05")]
        public static void Upgrade_2_01_05(string cstring) {
            string t = "Upgrade_2_01_05: ";
            try {
                Deployment.ParseScript(@"
          ALTER TABLE [InvoiceSigning] 
          ADD COLUMN [insi_request_text2] ntext NULL", cstring);
                Deployment.ParseScript(@"
          ALTER TABLE [InvoiceSigning] 
          ADD COLUMN [insi_response_text2] ntext NULL", cstring);

                // A row is moved when the byte lengths of the listed columns add up to more than
                // 8060, or when either text column alone exceeds 8000 bytes (2 * 4000, two bytes
                // per nvarchar character). Missing values count as 0 through coalesce. A 9000-byte
                // request text matches the second test; a 3000-byte request with a 2000-byte
                // response matches neither.
                var condition = $@"
          coalesce({conn.DataLengthSQLText("[insi_request_text]")}, 0) +
          coalesce({conn.DataLengthSQLText("[insi_response_text]")}, 0) +
          coalesce({conn.DataLengthSQLText("[insi_batch_id]")}, 0) +
          coalesce({conn.DataLengthSQLText("[insi_batch_userid]")}, 0) +
          coalesce({conn.DataLengthSQLText("[insi_eline]")}, 0) +
          coalesce({conn.DataLengthSQLText("[insi_mydata_mark_concerned]")}, 0) +
          coalesce({conn.DataLengthSQLText("[insi_mydata_uid]")}, 0) +
          coalesce({conn.DataLengthSQLText("[insi_request_version]")}, 0) +
          coalesce({conn.DataLengthSQLText("[insi_response_version]")}, 0) +
          coalesce({conn.DataLengthSQLText("[insi_sign]")}, 0) +
          coalesce({conn.DataLengthSQLText("[insi_sign2]")}, 0) > 8060
OR        coalesce({conn.DataLengthSQLText("[insi_request_text]")},0) > 2 * 4000 
OR        coalesce({conn.DataLengthSQLText("[insi_response_text]")},0) > 2 * 4000";

                // The matching rows are counted first so the log records how many will move, and
                // the UPDATE runs only when the count is above zero.
                int count = conn.QueryScript<int>($@"
          SELECT  count(*)
          FROM    [InvoiceSigning]
          WHERE   {condition}", null, cstring);
                Log.WriteLine(t + string.Format("Found {0} rows with data size bigger than 8000.", count));

                if (count > 0) {
                    Log.WriteLine(t + string.Format("moving data to ntext columns for {0} rows.", count));
                    // Copies both text columns into the ntext columns and sets the originals to
                    // NULL in the same statement. The later type change then finds only values of
                    // 8000 bytes or less in the columns it converts.
                    int Dims = conn.ExecuteScript($@"
            UPDATE    [InvoiceSigning] 
            SET       [insi_request_text2] = [insi_request_text],
                      [insi_request_text] = NULL,
                      [insi_response_text2] = [insi_response_text],
                      [insi_response_text] = NULL
            WHERE    {condition}", cstring);
                }

                // ConnSql.ChangeNTextColumnType builds the script that changes each column's type,
                // and the two columns are converted one after the other, each logged before and
                // after.
                string script;
                Log.WriteLine(t + "Changing data type for insi_request_text... ");
                script = ConnSql.ChangeNTextColumnType("InvoiceSigning", "insi_request_text", "nvarchar(4000) NULL");
                Deployment.ParseScript(script, cstring);
                Log.WriteLine("done.");

                Log.WriteLine(t + "Changing data type for insi_response_text... ");
                script = ConnSql.ChangeNTextColumnType("InvoiceSigning", "insi_response_text", "nvarchar(4000) NULL");
                Deployment.ParseScript(script, cstring);
                Log.WriteLine("done.");

            } catch (Exception ex) {
                Log.WriteLine("failed.");
                Log.Exc(ex);
                // Rethrows after logging, so a failed conversion stops the upgrade instead of
                // being recorded as done.
                throw;
            }
        }

        /// <summary>
        /// Drops an older InvoiceSigning index and the target index if either exists, then creates
        /// the target index. Because of the drop just before, the create check always passes, so
        /// the index ends up with exactly the nine columns listed, whatever shape it had before.
        /// </summary>
        [UpgradeOncePerDb("2.01.07")]
        public static void Upgrade_2_01_07(string cstring) {
            string t = "Upgrade_2_01_07: ";
            try {

                if (conn.IndexExists("InvoiceSigning", "I_InvoiceSigning_insi_visible_invi_code_insi_kind", cstring)) {
                    Log.WriteLine(t + $"Dropping an existing index on [InvoiceSigning]...");
                    Deployment.ParseScript(@"
DROP INDEX  [InvoiceSigning].[I_InvoiceSigning_insi_visible_invi_code_insi_kind];
GO", cstring);
                }
                if (conn.IndexExists("InvoiceSigning", "UI_InvoiceSigning_insi_visible_kind_invi_code_insi_code_status_dates", cstring)) {
                    Log.WriteLine(t + $"Dropping an existing index on [InvoiceSigning]...");
                    Deployment.ParseScript(@"
DROP INDEX  [InvoiceSigning].[UI_InvoiceSigning_insi_visible_kind_invi_code_insi_code_status_dates];
GO", cstring);
                }
                // The columns run from visibility and kind through invoice code, row code, status
                // and dates. The script ends with GO, as do the two drop scripts, and all three go
                // through Deployment.ParseScript.
                if (!conn.IndexExists("InvoiceSigning", "UI_InvoiceSigning_insi_visible_kind_invi_code_insi_code_status_dates", cstring)) {
                    Log.WriteLine(t + $"Creating a new index on [InvoiceSigning]...");
                    Deployment.ParseScript(@"
CREATE INDEX  [UI_InvoiceSigning_insi_visible_kind_invi_code_insi_code_status_dates]
ON            [InvoiceSigning]
              ([insi_visible] asc,
               [insi_kind] asc,
               [invi_code] asc,
               [insi_code] asc,
               [insi_status] asc,
               [insi_signdate] asc,
               [lval_code] asc,
               [insi_batch_timestamp] asc,
               [insi_inv_issuedate] asc);
GO", cstring);
                }
            } catch (Exception ex) {
                Log.Exc(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets fixed classification values on item 131 and on items 167 to 169. The latter get
        /// classification type null through a parameter with a null value.
        /// </summary>
        [UpgradeOncePerDb("2.01.09")]
        public static void Upgrade_2_01_09(string cstring) {

            conn.UpdateLocalRecords("Items", "item_code = 131", new[] {
                conn.Db.DbParameter("@item_mydata_classcategory", 213),
                conn.Db.DbParameter("@item_mydata_classtype", 304)
            }, true, null);


            conn.UpdateLocalRecords("Items", "item_code in (167, 168, 169)", new[] {
                conn.Db.DbParameter("@item_mydata_classcategory", 220),
                conn.Db.DbParameter("@item_mydata_classtype", null)
            }, true, null);
        }


        /// <summary>
        /// Looks for installation records of versions 2.00.13 through 2.00.19. If there are any, it
        /// logs the visible VoucherTypeSeries rows as JSON and uploads them as a support
        /// notification.
        /// </summary>
        [UpgradeOncePerDb("2.01.00")]
        public static void CheckForSeries(string cstring) {
            try {
                // The bounds are compared as strings, which works for zero-padded versions of this
                // form. '2.00.15' falls inside, while '2.00.2' sorts after '2.00.19' because '2' >
                // '1' at the fifth character, so it is excluded.
                var check = conn.ORMListObject<Installation>("inst_version >= '2.00.13' AND inst_version <= '2.00.19'", null, new[] { "inst_version DESC" }, cstring);
                if (check != null && check.Any()) {
                    Log.WriteLine("VoucherTypeSeries: '2.00.13' - '2.00.19' exists? " + check.Count(), true);
                    var query2 = conn.QueryScriptList(@"SELECT 	vtyp_code, vtse_name
            FROM		[VoucherTypeSeries]
            WHERE		[vtse_visible] = 1", null, cstring);
                    if (query2 is not null && query2.Any()) {
                        var json = TextUtils.SerializeObjectToJson(query2);
                        Log.WriteLine("VoucherTypeSeries: " + json, true);
                        // The notification goes to SUPPORT_RECIPIENTS with the installation name,
                        // the support-issue flow and step, and the JSON text of the series rows.
                        var result = Notifications.UploadNotification(Configuration.Now, NotificationKindEnum.SyncPrivate_Support_NotifyForError, NotificationLevel.Info, FlowsEnum.FLOW_SUPPORT_ISSUE, FlowStepsEnum.STEP_SUPPORT_ISSUE_NOTIFY, API.Admin.SendData.SUPPORT_RECIPIENTS, [UserRegInfo.InstallationName], "VoucherTypeSeries: " + json, null);
                    }
                } else {
                    Log.WriteLine("VoucherTypeSeries: '2.00.13' - '2.00.19' exists? 0", true);
                }
            } catch (Exception ex) {
                // Exceptions are logged and not rethrown, unlike the 2.01.05 and 2.01.07 steps, so
                // a failure in this check does not propagate to the caller.
                Log.Exc(ex);
            }
        }


        /// <summary>
        /// Adds vtyp_transactiontype_other only when TableColumnExists reports it absent, so
        /// running the step again does not hit an existing column. Then it refreshes six master
        /// tables before the row updates that depend on them.
        /// </summary>
        [UpgradeOncePerDb("2.01.03")]
        public static void Upgrade_2_01_03(string cstring) {

            if (!conn.TableColumnExists("VoucherTypes", "vtyp_transactiontype_other", cstring))
                Deployment.ParseScript(@"ALTER TABLE [VoucherTypes] ADD [vtyp_transactiontype_other] int null", cstring);

            conn.UpdateMasterTable("ListOfValues", "lval_code", cstring);
            conn.UpdateMasterTable("VoucherTypes", "vtyp_code", cstring);
            conn.UpdateMasterTable("ItemCategories", "icat_code", cstring);
            conn.UpdateMasterTable("Items", "item_code", cstring);
            conn.UpdateMasterTable("VoucherCopies", "vcop_code", cstring);
            conn.UpdateMasterTable("InvoiceTypeItems", "itit_code", cstring);

            // Sets the starting number '0000000001' on 615 and 617. The item update only fills
            // item_fpa where it is null, so a value already set on item 167 is kept.
            Deployment.ParseScript(@"UPDATE [VoucherTypes] SET vtyp_nostart = '0000000001' WHERE vtyp_code in (615, 617)", cstring);
            Deployment.ParseScript("UPDATE [Items] SET item_fpa = 6 WHERE item_fpa is null and item_code in (167)", cstring);
        }

        /// <summary>
        /// Refreshes item categories, items and invoice type items. Then it gives items 168 and 169
        /// an item_fpa value, but only where the field is still null.
        /// </summary>
        [UpgradeOncePerDb("2.01.04")]
        public static void Upgrade_2_01_04(string cstring) {

            conn.UpdateMasterTable("ItemCategories", "icat_code", cstring);
            conn.UpdateMasterTable("Items", "item_code", cstring);
            conn.UpdateMasterTable("InvoiceTypeItems", "itit_code", cstring);

            Deployment.ParseScript("UPDATE [Items] SET item_fpa = 2 WHERE item_fpa is null and item_code in (168)", cstring);
            Deployment.ParseScript("UPDATE [Items] SET item_fpa = 5 WHERE item_fpa is null and item_code in (169)", cstring);
        }

        #endregion

    }
}
