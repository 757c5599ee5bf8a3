/*
 * Static administration routines that run against the shared Configuration.conn. They wipe
 * transactional data from a database file, optionally keeping customers, balances and backups, and
 * clone an existing voucher type into new types for specific myDATA invoice kinds. They also copy
 * per-user allowed-item links between voucher types, write one fixed item category and two fixed
 * items, and step remote and single-file databases through version upgrades with a prompt per
 * version. CleanTransactionalData replaces Configuration.conn itself, while the voucher, item and
 * category routines use whatever connection is already set there. Each voucher type builder loads
 * its source by code, copies it, resets the fields that must not be inherited, and passes the copy
 * with its names to VoucherTypes.Create; the resulting type can be given to
 * AssignSameAllowedItems, which gathers items and calls AssignAllowedItems to insert the links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using alneria.API;
using alneria.Connectivity;
using tornevo.Core.ORM.Model;
using tornevo.Core.Sql;
using tornevo.Core.ORM;
using alneria.API.DBTasks.Upgrade;
using Tlk.API.Licensing;
using System.Data.Common;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.myDATA;
using System.ComponentModel;

namespace tornevo.Core.API.Admin
{  
    /// <summary>
    /// Has only static members, so all state lives in the static Configuration settings they read
    /// and write, not in an instance.
    /// </summary>
    public class SupportCore2
    {
        /// <summary>
        /// Opens the database file named by dbfilename, using regkey as its password, and deletes
        /// invoice, payment, customer ledger and related rows inside one transaction. It returns a
        /// Result whose Success text says what was kept. Any exception is turned into an error on
        /// the Result instead of propagating to the caller.
        /// </summary>
        public static Result CleanTransactionalData(String dbfilename, String regkey, bool keep_items, bool keep_customers, bool keep_cust_balances = false,
            bool keep_backups = false)
        {
            Result result = new();
            try
            {
                
                // Points the DataDirectory app-domain setting at Configuration.app_dir before the
                // connection is created, so paths built on the DataDirectory placeholder resolve
                // against that folder.
                AppDomain.CurrentDomain.SetData("DataDirectory", Configuration.app_dir);
                // Replaces the shared Configuration.conn, so later calls in this class that read
                // Configuration.conn work against the file opened here.
                Configuration.conn = Configuration.ConnCreate();
                Configuration.conn.OtherDatasource = dbfilename;
                Configuration.conn.Password = regkey;
                // Builds the shared Configuration2.data over the new connection, with file
                // downloads turned off.
                Configuration2.data = new tornevo.Core.Data(Configuration.conn, downloadFiles: false);

                // The context is disposed at the end of this block whether the method returns
                // early, finishes normally or throws.
                using (ConnContext cntxt = new(ConnBase.CurrentVersion))
                {
                    // Everything from here runs inside the transaction, and only the Commit below
                    // makes it final. The early return on a balance error, and any exception,
                    // leave the transaction uncommitted.
                    cntxt.BeginTransaction();

                    // Stays null unless balances are being kept. The null check after the script
                    // uses this to decide whether balances are written back. Each int key maps to
                    // an optional flag and an amount.
                    Dictionary<int, (bool? balance_net_just_taxes, decimal)> ar_balances = null;
                    // Balances are captured only when both customers and their balances are kept.
                    // keep_cust_balances on its own does nothing, because without keep_customers
                    // the script deletes those customers.
                    if (keep_customers & keep_cust_balances)
                    { //keep balances first
                        // Balances are read before the script runs and written back after it, so
                        // this lookup must stay ahead of the deletes.
                        var r = API.Customers.GetCustomersBalances();
                        // Check merges the lookup's messages into result. On errors the method
                        // returns before any delete has run.
                        if (result.Check(r).HasErrors) {
                            return result;
                        } else
                            ar_balances = r.Object;
                    } //keep balances
                    
                    // Each DELETE is followed by a GO separator and, for most tables, an ALTER
                    // that restarts the identity column at 1000 with step 1, so rows added after
                    // cleaning get codes 1000, 1001 and so on. BoxDetails is emptied without an
                    // identity reset. The Backups block is added only when keep_backups is false.
                    // The customer block is added only when keep_customers is false; it removes
                    // only customers whose cust_internal and cust_isowner both differ from 1.
                    // SalesPersons goes first because its subquery reads Customers before those
                    // rows are deleted.
                    string cmd = $@"  
        DELETE FROM T_CustomersDebit
              GO
              ALTER TABLE T_CustomersDebit ALTER COLUMN tcud_code IDENTITY(1000, 1)
              GO

  DELETE FROM T_CustomersDTax
  GO
  ALTER TABLE T_CustomersDTax ALTER COLUMN tcdt_code IDENTITY (1000,1)
  GO
  
  DELETE FROM T_CustomersNet
  GO
  ALTER TABLE T_CustomersNet ALTER COLUMN tcun_code IDENTITY (1000,1)
  GO
  
  DELETE FROM T_TaxCredit
  GO
  ALTER TABLE T_TaxCredit ALTER COLUMN ttac_code IDENTITY (1000,1)
  GO
  
  DELETE FROM InvoiceItems
  GO
  ALTER TABLE InvoiceItems ALTER COLUMN invt_code IDENTITY (1000,1)
  GO

  DELETE FROM InvoicePayments
  GO
  ALTER TABLE InvoicePayments ALTER COLUMN ipay_code IDENTITY (1000,1)
  GO

  DELETE FROM InvoiceSigning
  GO
  ALTER TABLE InvoiceSigning ALTER COLUMN insi_code IDENTITY (1000,1)
  GO
       
  DELETE FROM RelativeInvoices
  GO
  ALTER TABLE RelativeInvoices ALTER COLUMN invr_code IDENTITY (1000,1)
  GO
       
  DELETE FROM Invoices
  GO
  ALTER TABLE Invoices ALTER COLUMN invi_code IDENTITY (1000,1)        
  GO

  DELETE FROM MyfList
  GO
  ALTER TABLE MyfList ALTER COLUMN myfl_code IDENTITY (1000,1)
  GO
       
  DELETE FROM GroupedInvoices
  GO
  ALTER TABLE GroupedInvoices ALTER COLUMN ginv_code IDENTITY (1000,1)
  GO

  DELETE FROM BoxDetails
  GO {(!keep_backups ? @"DELETE FROM Backups
  GO
  ALTER TABLE Backups ALTER COLUMN back_code IDENTITY (1000,1)
  GO " : "")}{(!keep_customers ? @"
  DELETE FROM SalesPersons WHERE cust_code in 
    (SELECT cust_code FROM Customers WHERE cust_internal <> 1 AND cust_isowner <> 1)

  GO
  DELETE FROM Customers WHERE cust_internal <> 1 AND cust_isowner <> 1
  GO " : "")}";
                    // The whole composed script, including any optional blocks, is sent in a
                    // single ExecuteScript call on the shared connection.
                    Configuration.conn.ExecuteScript(cmd);
                    // Captured balances are written back only after the ledger tables have been
                    // emptied, and before Commit.
                    if (ar_balances != null)                    
                        alneria.API.Admin.SupportCore.SaveCustomersBalances(ar_balances);
                    // Reached only when the balance lookup, the script and the optional balance
                    // save all completed without throwing.
                    cntxt.Commit();

                    // The summary starts with this fixed sentence and then appends what was kept.
                    string msg = "The transactional data have been deleted.";
                    // With keep_customers, a customer clause is added that also says whether
                    // balances were kept.
                    if (keep_customers) msg += "Customer data" + (keep_cust_balances ? " (with balances)" : "(without balances)");
                    // The items clause is preceded by " and " only when the customer clause came
                    // first. "No data" is used only when neither customers nor items were kept.
                    if (keep_items) msg += (keep_customers?" and ":"") + "Items data";
                    else if(!keep_customers && !keep_items)
                        msg += "No data";
                    // This closing phrase is appended in every case, whichever clauses came before
                    // it.
                    msg += " have been kept.";
                    result.Success = msg;
                } //conn
            }
            catch (Exception ex)
            {
                // Only the exception's message is kept, as an error on the returned Result.
                result.AddError(ex.Message);
            }
            return result;
        }
        
        /// <summary>
        /// Create Voucher Type 13.1: Retail Transactions of Expenses
        /// </summary>
        public static API.Result<VoucherType> CreateVoucherType_13_1(string cstring, int vtyp_code_from)
        {
            // Starts empty and is replaced by the Result that VoucherTypes.Create returns.
            Result<VoucherType> res = new();

            var conn = Configuration.conn;

            // Loads the source voucher type by its code through the shared connection. The new
            // type starts as a copy of it, so any field not reset below keeps the source's value.
            VoucherType vtyp_org = conn.ORMObject<VoucherType>(vtyp_code_from);
            VoucherType vtyp_new = vtyp_org.Copy();


            // -1 replaces the copied code, so the new type does not carry the source's key into
            // Create.
            vtyp_new.Code = -1;
            // Places the new type just after its source in the ordering. For example, a source
            // order of 50 gives 60.
            vtyp_new.vtyp_order = vtyp_new.vtyp_order + 10;

            // Manual credit and the sales flag are turned off whatever the source had.
            vtyp_new.ManualHasCredit = false;

            vtyp_new.IsSales = false;
            vtyp_new.TransactionToCustomer = vtyp_org.TransactionToCustomer;
            vtyp_new.TransactionToTaxOnly = vtyp_org.TransactionToTaxOnly;
            // All three myDATA fields, including the EU and non-EU variants, become 13.1
            // regardless of the source's types.
            vtyp_new.MyDataInvoiceType = InvoiceType.Item131;
            vtyp_new.MyDataInvoiceTypeInEU = InvoiceType.Item131;
            vtyp_new.MyDataInvoiceTypeNonEU = InvoiceType.Item131;


            // Clears what the copy would otherwise inherit: no machine, no credit or cancel
            // voucher, and a manual credit value of 0.
            vtyp_new.HasMachine = false;
            vtyp_new.vtyp_credit_voucher = null;
            vtyp_new.vtyp_cancel_voucher = null;
            vtyp_new.vtyp_manual_credit = 0; //Do not allow


            vtyp_new.vtyp_machine_sign = MachineSignOptionEnum.NotApplicable;

            // Bundles the adjusted copy with its Greek app, web, short and tree names and its
            // English name. The tree name files it under the same purchases group as the other
            // retail purchase types built here.
            VoucherTypeProvider vt_name = new(vtyp_org: vtyp_new,
                name_app: "Αγορές Λιανικών Συναλλαγών",
                name_web: "#Αγορών Λιανικών Συναλλαγών",
                name_short: "ΑΓΟΡ.ΛΙΑΝ",
                treename_app: "Αγορές#Παραστατικά Αγορών",
                treename_web: "",
                description: "",
                name_eng: "Expenses Retail Transaction Purchases"
                );
            // The Result from Create goes back to the caller unchanged, whether or not it
            // finished.
            res = VoucherTypes.Create(vt_name, cstring, false);
            if (!res.Finished) return res;
            return res;
        }
        /// <summary>
        /// Create Voucher Type 13.31 Credit Retail Transactions of Expenses
        /// </summary>
        public static API.Result<VoucherType> CreateVoucherType_13_31(string cstring, int vtyp_code_from)
        {
            Result<VoucherType> res = new();

            var conn = Configuration.conn;

            // Same load, copy and reset steps as CreateVoucherType_13_1; only the transaction
            // settings, the myDATA type and the names differ.
            VoucherType vtyp_org = conn.ORMObject<VoucherType>(vtyp_code_from);
            VoucherType vtyp_new = vtyp_org.Copy();
            

            // The code is cleared to -1 and the order moved 10 past the source, as in the 13.1
            // builder.
            vtyp_new.Code = -1;
            vtyp_new.vtyp_order = vtyp_new.vtyp_order + 10;


            vtyp_new.ManualHasCredit = false;

            
            vtyp_new.IsSales = false;
            // Unlike the 13.1 and 13.2 builders, the customer transaction is forced to Debit and
            // the tax-only transaction to None, instead of being taken from the source.
            vtyp_new.TransactionToCustomer = TransactionTypeEnum.Debit;
            vtyp_new.TransactionToTaxOnly = TransactionTypeEnum.None;
            // All three myDATA fields become 13.31.
            vtyp_new.MyDataInvoiceType = InvoiceType.Item1331;
            vtyp_new.MyDataInvoiceTypeInEU = InvoiceType.Item1331;
            vtyp_new.MyDataInvoiceTypeNonEU = InvoiceType.Item1331;


            // The machine, credit and cancel links and manual credit are cleared as in the other
            // retail builders.
            vtyp_new.HasMachine = false;
            vtyp_new.vtyp_credit_voucher = null;
            vtyp_new.vtyp_cancel_voucher = null;
            vtyp_new.vtyp_manual_credit = 0; //Do not allow


            vtyp_new.vtyp_machine_sign = MachineSignOptionEnum.NotApplicable;

            // Uses the same purchases tree group as the 13.1 and 13.2 types.
            VoucherTypeProvider vt_name = new(vtyp_org: vtyp_new,
                name_app: "Πιστωτικό Στοιχείο Αγορών Λιανικής",
                name_web: "#Πιστωτικού Στοιχείου ΑγορώνΛιανικής",
                name_short: "ΠΙΣΤ.ΛΙΑΝ",
                treename_app: "Αγορές#Παραστατικά Αγορών",
                treename_web: "",
                description: "",
                name_eng: "Retail Credit Note"
                );
            // Create's Result is returned as is.
            res = VoucherTypes.Create(vt_name, cstring, false);
            if (!res.Finished) return res;
            return res;
        }
         
        /// <summary>
        /// Create Voucher Type 13.2: Retail Provision Transaction of Expenses
        /// </summary>
        public static API.Result<VoucherType> CreateVoucherType_13_2(string cstring, int vtyp_code_from)
        {
            Result<VoucherType> res = new();

            var conn = Configuration.conn;

            // Same steps as CreateVoucherType_13_1; only the myDATA type 13.2 and the names
            // differ.
            VoucherType vtyp_org = conn.ORMObject<VoucherType>(vtyp_code_from);
            VoucherType vtyp_new = vtyp_org.Copy();


            // The order offset is again 10, so 13.1 and 13.2 types built from the same source get
            // the same order value.
            vtyp_new.Code = -1;
            vtyp_new.vtyp_order = vtyp_new.vtyp_order + 10;

            
            vtyp_new.ManualHasCredit = false;


            vtyp_new.IsSales = false;
            // Both transaction settings are taken from the source type, as in the 13.1 builder.
            vtyp_new.TransactionToCustomer = vtyp_org.TransactionToCustomer;
            vtyp_new.TransactionToTaxOnly = vtyp_org.TransactionToTaxOnly;
            // All three myDATA fields become 13.2.
            vtyp_new.MyDataInvoiceType = InvoiceType.Item132;
            vtyp_new.MyDataInvoiceTypeInEU = InvoiceType.Item132;
            vtyp_new.MyDataInvoiceTypeNonEU = InvoiceType.Item132;
            
            vtyp_new.HasMachine = false;
            vtyp_new.vtyp_credit_voucher = null;
            vtyp_new.vtyp_cancel_voucher = null;
            vtyp_new.vtyp_manual_credit = 0; //Do not allow

            
            vtyp_new.vtyp_machine_sign = MachineSignOptionEnum.NotApplicable;

            // Shares the purchases tree group with the other retail purchase types.
            VoucherTypeProvider vt_name = new(vtyp_org: vtyp_new,
                name_app: "Λήψη Παροχής Λιανικών Συναλλαγών",
                name_web: "#Λήψης Παροχής Λιανικών Συναλλαγών",
                name_short: "ΑΓΟΡ.ΠΑΡ.ΛΙΑΝ",
                treename_app: "Αγορές#Παραστατικά Αγορών",
                treename_web: "",
                description: "",
                name_eng: "Retail Transaction Provision"
                );
            // Create's Result is returned as is.
            res = VoucherTypes.Create(vt_name, cstring, false);
            if (!res.Finished) return res;
            return res;
        }
        

        /// <summary>
        /// Create Voucher Type 17.3: Revenue Regularisation Entries (Accounting Base)
        ///    VoucherType Description:    Τακτοποίηση Εσόδων (Λογιστική Βάση)
        /// </summary>
        public static API.Result<VoucherType> CreateVoucherType_17_3(string cstring, int vtyp_code_from)
        {
            Result<VoucherType> res = new();

            var conn = Configuration.conn;

            // Clones the source like the 13.x builders, but as a sales type that shows the VAT
            // analysis.
            VoucherType vtyp_org = conn.ORMObject<VoucherType>(vtyp_code_from);
            VoucherType vtyp_new = vtyp_org.Copy();

            vtyp_new.Code = -1;
            // The offsets 210, 215, 220 and 225 for 17.3 to 17.6 keep these four adjustment types
            // in a fixed order when they are cloned from one source. For example, a source order
            // of 100 gives 310, 315, 320 and 325.
            vtyp_new.vtyp_order = vtyp_new.vtyp_order + 210;
            vtyp_new.ManualHasCredit = false;
            
            vtyp_new.IsSales = true;
            vtyp_new.MakeShowFPAAnalysis = true;

            vtyp_new.TransactionToCustomer = vtyp_org.TransactionToCustomer;
            vtyp_new.TransactionToTaxOnly = vtyp_org.TransactionToTaxOnly;
            // Only the main myDATA type is set, to 17.3; the EU and non-EU variants are cleared to
            // null.
            vtyp_new.MyDataInvoiceType = InvoiceType.Item173;
            vtyp_new.MyDataInvoiceTypeInEU = null;
            vtyp_new.MyDataInvoiceTypeNonEU = null;


            // Machine, credit and cancel links and manual credit are cleared as in the other
            // builders.
            vtyp_new.HasMachine = false;
            vtyp_new.vtyp_credit_voucher = null;
            vtyp_new.vtyp_cancel_voucher = null;
            vtyp_new.vtyp_manual_credit = 0; //Do not allow


            vtyp_new.vtyp_machine_sign = MachineSignOptionEnum.NotApplicable;               



            // Filed under the sales group for income adjustment entries, alongside 17.4.
            VoucherTypeProvider vt_name = new(vtyp_org: vtyp_new,
                name_app: "Τακτοποίηση Εσόδων (Λογιστική Βάση)",
                name_web: "#Τακτοποίησης Εσόδων (Λογιστική Βάση)",
                name_short: "ΤΑΚΤ.ΕΣ.ΛΟΓ",
                treename_app: "Πωλήσεις#Εγγραφές Τακτοποίησης Εσόδων",
                treename_web: "",
                description: "",
                name_eng: "Income - Adjustment/Regularisation Entries (Accounting Base)"
                );
            // Create's Result is returned as is.
            res = VoucherTypes.Create(vt_name, cstring, false);
            if (!res.Finished) return res;
            return res;
        }

        /// <summary>
        /// Same as CreateVoucherType_17_3 except for the order offset of 215, myDATA type 17.4 and
        /// the tax-base names.
        /// </summary>
        public static API.Result<VoucherType> CreateVoucherType_17_4(string cstring, int vtyp_code_from)
        {
            Result<VoucherType> res = new();

            var conn = Configuration.conn;

            VoucherType vtyp_org = conn.ORMObject<VoucherType>(vtyp_code_from);
            VoucherType vtyp_new = vtyp_org.Copy();


            vtyp_new.Code = -1;
            vtyp_new.vtyp_order = vtyp_new.vtyp_order + 215;
            vtyp_new.ManualHasCredit = false;

            // Still a sales type with VAT analysis, like 17.3.
            vtyp_new.IsSales = true;
            vtyp_new.MakeShowFPAAnalysis = true;

            vtyp_new.TransactionToCustomer = vtyp_org.TransactionToCustomer;
            vtyp_new.TransactionToTaxOnly = vtyp_org.TransactionToTaxOnly;
            // Only the main myDATA field is set; the EU and non-EU variants are null.
            vtyp_new.MyDataInvoiceType = InvoiceType.Item174;
            vtyp_new.MyDataInvoiceTypeInEU = null;
            vtyp_new.MyDataInvoiceTypeNonEU = null;


            vtyp_new.HasMachine = false;
            vtyp_new.vtyp_credit_voucher = null;
            vtyp_new.vtyp_cancel_voucher = null;
            vtyp_new.vtyp_manual_credit = 0; //Do not allow


            vtyp_new.vtyp_machine_sign = MachineSignOptionEnum.NotApplicable;

            // Shares the income adjustment tree group with 17.3.
            VoucherTypeProvider vt_name = new(vtyp_org: vtyp_new,
                name_app: "Τακτοποίηση Εσόδων (Φορολογική Βάση)",
                name_web: "#Τακτοποίησης Εσόδων (Φορολογική Βάση)",
                name_short: "ΤΑΚΤ.ΕΣ.ΦΟΡ",
                treename_app: "Πωλήσεις#Εγγραφές Τακτοποίησης Εσόδων",
                treename_web: "",
                description: "",
                name_eng: "Income - Adjustment/Regularisation Entries (Tax Base)"
                );
            // Create's Result is returned as is.
            res = VoucherTypes.Create(vt_name, cstring, false);
            if (!res.Finished) return res;
            return res;
        }

        /// <summary>
        /// Expense counterpart of CreateVoucherType_17_3: IsSales is false, the offset is 220, the
        /// myDATA type is 17.5, and the names go under the purchases adjustment group.
        /// </summary>
        public static API.Result<VoucherType> CreateVoucherType_17_5(string cstring, int vtyp_code_from)
        {
            Result<VoucherType> res = new();

            var conn = Configuration.conn;

            VoucherType vtyp_org = conn.ORMObject<VoucherType>(vtyp_code_from);
            VoucherType vtyp_new = vtyp_org.Copy();


            vtyp_new.Code = -1;
            vtyp_new.vtyp_order = vtyp_new.vtyp_order + 220;
            vtyp_new.ManualHasCredit = false;

            // Not a sales type, but the VAT analysis is still shown.
            vtyp_new.IsSales = false;
            vtyp_new.MakeShowFPAAnalysis = true;

            vtyp_new.TransactionToCustomer = vtyp_org.TransactionToCustomer;
            vtyp_new.TransactionToTaxOnly = vtyp_org.TransactionToTaxOnly;
            // Only the main myDATA field is set; the EU and non-EU variants are null.
            vtyp_new.MyDataInvoiceType = InvoiceType.Item175;
            vtyp_new.MyDataInvoiceTypeInEU = null;
            vtyp_new.MyDataInvoiceTypeNonEU = null;


            vtyp_new.HasMachine = false;
            vtyp_new.vtyp_credit_voucher = null;
            vtyp_new.vtyp_cancel_voucher = null;
            vtyp_new.vtyp_manual_credit = 0; //Do not allow


            vtyp_new.vtyp_machine_sign = MachineSignOptionEnum.NotApplicable;

            // Filed under the purchases group for expense adjustment entries, alongside 17.6.
            VoucherTypeProvider vt_name = new(vtyp_org: vtyp_new,
                name_app: "Τακτοποίηση Εξόδων (Λογιστική Βάση)",
                name_web: "#Τακτοποίησης Εξόδων (Λογιστική Βάση)",
                name_short: "ΤΑΚΤ.ΕΞ.ΛΟΓ",
                treename_app: "Αγορές#Εγγραφές Τακτοποίησης Εξόδων",
                treename_web: "",
                description: "",
                name_eng: "Expenses - Adjustment/Regularisation Entries (Accounting Base)"
                );
            // Create's Result is returned as is.
            res = VoucherTypes.Create(vt_name, cstring, false);
            if (!res.Finished) return res;
            return res;
        }

        /// <summary>
        /// Like CreateVoucherType_17_5, with an offset of 225, myDATA type 17.6 and tax-base names.
        /// </summary>
        public static API.Result<VoucherType> CreateVoucherType_17_6(string cstring, int vtyp_code_from)
        {
            Result<VoucherType> res = new();

            var conn = Configuration.conn;

            VoucherType vtyp_org = conn.ORMObject<VoucherType>(vtyp_code_from);
            VoucherType vtyp_new = vtyp_org.Copy();


            vtyp_new.Code = -1;
            vtyp_new.vtyp_order = vtyp_new.vtyp_order + 225;
            vtyp_new.ManualHasCredit = false;

            // Not a sales type, with the VAT analysis shown, matching 17.5.
            vtyp_new.IsSales = false;
            vtyp_new.MakeShowFPAAnalysis = true;

            vtyp_new.TransactionToCustomer = vtyp_org.TransactionToCustomer;
            vtyp_new.TransactionToTaxOnly = vtyp_org.TransactionToTaxOnly;
            // Only the main myDATA field is set; the EU and non-EU variants are null.
            vtyp_new.MyDataInvoiceType = InvoiceType.Item176;
            vtyp_new.MyDataInvoiceTypeInEU = null;
            vtyp_new.MyDataInvoiceTypeNonEU = null;


            vtyp_new.HasMachine = false;
            vtyp_new.vtyp_credit_voucher = null;
            vtyp_new.vtyp_cancel_voucher = null;
            vtyp_new.vtyp_manual_credit = 0; //Do not allow


            vtyp_new.vtyp_machine_sign = MachineSignOptionEnum.NotApplicable;

            VoucherTypeProvider vt_name = new(vtyp_org: vtyp_new,
                name_app: "Τακτοποίηση Εξόδων (Φορολογική Βάση)",
                name_web: "#Τακτοποίησης Εξόδων (Φορολογική Βάση)",
                name_short: "ΤΑΚΤ.ΕΞ.ΦΟΡ",
                treename_app: "Αγορές#Εγγραφές Τακτοποίησης Εξόδων",
                treename_web: "",
                description: "",
                name_eng: "Expenses - Adjustment/Regularisation Entries (Tax Base)"
                );
            // Create's Result is returned as is.
            res = VoucherTypes.Create(vt_name, cstring, false);
            if (!res.Finished) return res;
            return res;
        }

        /// <summary>
        /// Create Voucher Type 11.3 Simplified Invoice
        /// </summary>
        public static API.Result<VoucherType> CreateVoucherType_11_3(string cstring, int vtyp_code_from)
        {
            Result<VoucherType> res = new();

            var conn = Configuration.conn;

            // Unlike the other builders, this one keeps more of the source.
            VoucherType vtyp_org = conn.ORMObject<VoucherType>(vtyp_code_from);
            VoucherType vtyp_new = vtyp_org.Copy();

            // Only the code, the order (+200), the myDATA types, the credit and cancel links and
            // the machine sign are reset. IsSales, the transaction settings, HasMachine,
            // ManualHasCredit and manual credit stay as copied from the source.
            vtyp_new.Code = -1;
            vtyp_new.vtyp_order = vtyp_new.vtyp_order + 200;
            // The main myDATA type becomes 11.3, and the EU and non-EU variants are cleared.
            vtyp_new.MyDataInvoiceType = InvoiceType.Item113;
            vtyp_new.MyDataInvoiceTypeInEU = null;
            vtyp_new.MyDataInvoiceTypeNonEU = null;


            vtyp_new.vtyp_credit_voucher = null;
            vtyp_new.vtyp_cancel_voucher = null;


            vtyp_new.vtyp_machine_sign = MachineSignOptionEnum.NotApplicable;

            // Two extra positional true arguments follow name_eng here; the LogTakt variant below
            // passes none.
            VoucherTypeProvider vt_name = new(vtyp_org: vtyp_new,
                name_app: "Απλοποιημένο Τιμολόγιο",
                name_web: "#Απλοποιημένου Τιμολογίου",
                name_short: "ΑΠΛΟ.ΤΙΜ",
                treename_app: "Πωλήσεις#Παραστατικά Πωλήσεων",
                treename_web: "",
                description: "",
                name_eng: "Simplified Invoice",
                true,
                true
                );
            // Create's Result is returned as is.
            res = VoucherTypes.Create(vt_name, cstring, false);
            if (!res.Finished) return res;
            return res;
        }
        /// <summary>
        /// Create Voucher Type 11.3 as Simplified Invoice / Accounting Regularisation of Income
        ///    VoucherType Treename:       Πωλήσεις#Εγγραφές Τακτοποίησης Εσόδων
        /// </summary>
        public static API.Result<VoucherType> CreateVoucherType_11_3_LogTakt(string cstring, int vtyp_code_from)
        {

            Result<VoucherType> res = new();

            var conn = Configuration.conn;

            // Also produces a myDATA 11.3 type, but configures it as an income adjustment entry
            // instead of a plain sales invoice.
            VoucherType vtyp_org = conn.ORMObject<VoucherType>(vtyp_code_from);
            VoucherType vtyp_new = vtyp_org.Copy();


            vtyp_new.Code = -1;
            vtyp_new.vtyp_order = vtyp_new.vtyp_order + 200;

            // Unlike CreateVoucherType_11_3, this variant forces a sales type that shows the
            // customer, has no customer or tax-only transaction, and shows the VAT analysis.
            vtyp_new.IsSales = true;
            vtyp_new.ShowCustomer = true;
            vtyp_new.TransactionToCustomer = TransactionTypeEnum.None;
            vtyp_new.TransactionToTaxOnly = TransactionTypeEnum.None;
            vtyp_new.MakeShowFPAAnalysis = true;            
            vtyp_new.MyDataInvoiceType = InvoiceType.Item113;
            vtyp_new.MyDataInvoiceTypeInEU = null;
            vtyp_new.MyDataInvoiceTypeNonEU= null;

            // Machine and manual credit are switched off, which the plain 11.3 builder leaves as
            // copied.
            vtyp_new.HasMachine = false;
            vtyp_new.ManualHasCredit = false;

            vtyp_new.vtyp_credit_voucher = null;
            vtyp_new.vtyp_cancel_voucher = null;

            vtyp_new.vtyp_machine_sign = MachineSignOptionEnum.NotApplicable;

            // Payments are excluded from this type.
            vtyp_new.IncludesPayments = IncludesPaymentEnum.No;

            // Filed under the same income adjustment group as 17.3 and 17.4.
            VoucherTypeProvider vt_name = new(vtyp_org: vtyp_new,
                name_app: "Απλοποιημένο Τιμ/Λογιστική Τακτ",
                name_web: "#Απλοποιημένου Τιμ/Λογιστικής Τακτ",
                name_short: "ΑΠΛΟ.ΤΙΜ/ΛΟΓ.ΤΑΚΤ",
                treename_app: "Πωλήσεις#Εγγραφές Τακτοποίησης Εσόδων",
                treename_web: "",
                description: "",
                name_eng: "Simplified Invoice/Accounting"
                );
            // Create's Result is returned as is.
            res = VoucherTypes.Create(vt_name, cstring, false);
            if (!res.Finished) return res;
            return res;
        }
        /// <summary>
        /// Create a voucher type for an omitted issuance (Παράλειψη Έκδοσης) from an existing one.
        ///    VoucherType Treename:       Αγορές#Παραστατικά Παράλειψης/Απόκλισης
        /// </summary>
        public static API.Result<VoucherType> CreateVoucherType_Paralipsis(string cstring, int vtyp_code_from)
        {

            Result<VoucherType> res = new();

            var conn = Configuration.conn;

            // Builds an omitted-issuance version of an existing type, with names derived from the
            // source.
            VoucherType vtyp_org = conn.ORMObject<VoucherType>(vtyp_code_from);
            VoucherType vtyp_new = vtyp_org.Copy();


            vtyp_new.Code = -1;
            vtyp_new.vtyp_order = vtyp_new.vtyp_order + 200;
            vtyp_new.ManualHasCredit = false;
            vtyp_new.IsSales = false;
            // Both transactions are None and IncludedInBook is false. MyDataInvoiceType is not
            // touched, so the main myDATA type stays that of the source while the EU and non-EU
            // variants are cleared.
            vtyp_new.TransactionToCustomer = TransactionTypeEnum.None;
            vtyp_new.TransactionToTaxOnly = TransactionTypeEnum.None;            
            vtyp_new.MyDataInvoiceTypeInEU = null;
            vtyp_new.MyDataInvoiceTypeNonEU = null;
            vtyp_new.HasMachine = false;
            vtyp_new.vtyp_credit_voucher = null;
            vtyp_new.vtyp_cancel_voucher = null;
            vtyp_new.vtyp_manual_credit = 0;
            vtyp_new.vtyp_machine_sign = MachineSignOptionEnum.NotApplicable;
            vtyp_new.IncludedInBook = false;




            // Names are built from the source's Name and NameGen. For example, a source Name of X
            // gives the app name "X (Παράλειψη Έκδοσης)", and its NameGen is used for the web name
            // after a '#'.
            var vtyp_name = vtyp_org.Name;
            var vtyp_namegen = vtyp_org.NameGen;
            // The English name is the source's English display name, unchanged.
            var vtyp_nameeng = VoucherType.GetDisplayName(vtyp_org.Code, false, "en");
            // The short name is the source's own, or an empty string when GetInvoiceShortName
            // returns null.
            VoucherTypeProvider vt_name = new(vtyp_org: vtyp_new,
                name_app: $"{vtyp_name} (Παράλειψη Έκδοσης)",
                name_web: $"#{vtyp_namegen} (Παράλειψη Έκδοσης)",
                name_short: VoucherDetail.GetInvoiceShortName(vtyp_org.Code) ?? "",
                treename_app: "Αγορές#Παραστατικά Παράλειψης/Απόκλισης",
                treename_web: "",
                description: "",
                name_eng: vtyp_nameeng
                );
            // Create's Result is returned as is.
            res = VoucherTypes.Create(vt_name, cstring, false);
            if (!res.Finished) return res;
            return res;
        }


        /// <summary>
        /// Create self-pricing voucher types for omission/deviation (Αυτοτιμολόγηση Παράλειψης/Απόκλισης) from existing ones.
        ///    VoucherType Description:    XXX - Αυτοτιμολόγηση (Παράλειψης/Απόκλισης)
        /// </summary>
        public static API.Result<(VoucherType vtyp, int vtyp_code_from)[]> CreateVoucherType_ParalipsisAutotimologisis(string cstring, int[] ar_vtyp_code_from)
        {
            // Holds the overall result; its Object is set only after every source has been
            // processed.
            Result<(VoucherType vtyp, int vtyp_code_from)[]> res = new();
            // Gets one pair per source code, in input order, pairing the created type with the
            // code it came from. An empty input array yields an empty array.
            List<(VoucherType vtyp, int vtyp_code_from)> retvoucher = new();
            var conn = Configuration.conn;


            foreach (var vtyp_code_from in ar_vtyp_code_from)
            {
                // Each source code is loaded and copied independently; the copies share no state.
                VoucherType vtyp_org = conn.ORMObject<VoucherType>(vtyp_code_from);
                VoucherType vtyp_new = vtyp_org.Copy();


                vtyp_new.Code = -1;
                vtyp_new.vtyp_order = vtyp_new.vtyp_order + 200;
                vtyp_new.ManualHasCredit = false;
                // Keeps the source's sales direction and all three myDATA types, but marks the
                // copy as self-pricing and not issued by the owner, with no customer or tax-only
                // transaction.
                vtyp_new.IsSales = vtyp_org.IsSales;
                vtyp_new.IssuedByOwner = false;
                vtyp_new.IsSelfPricing = true;

                vtyp_new.TransactionToCustomer = TransactionTypeEnum.None;
                vtyp_new.TransactionToTaxOnly = TransactionTypeEnum.None;
                vtyp_new.MyDataInvoiceType = vtyp_org.MyDataInvoiceType;
                vtyp_new.MyDataInvoiceTypeInEU = vtyp_org.MyDataInvoiceTypeInEU;
                vtyp_new.MyDataInvoiceTypeNonEU = vtyp_org.MyDataInvoiceTypeNonEU;
                vtyp_new.HasMachine = false;
                vtyp_new.vtyp_credit_voucher = null;
                vtyp_new.vtyp_cancel_voucher = null;
                vtyp_new.vtyp_manual_credit = 0;
                vtyp_new.vtyp_machine_sign = MachineSignOptionEnum.NotApplicable;
               




                // Names are derived from the source's Name, NameGen and English display name, each
                // with a self-pricing suffix.
                var vtyp_name = vtyp_org.Name;
                var vtyp_namegen = vtyp_org.NameGen;
                
                var vtyp_nameeng = VoucherType.GetDisplayName(vtyp_org.Code, false, "en");
                // If GetInvoiceShortName returns null, the interpolation inserts nothing, and the
                // short name becomes just ".ΑΥΤΟΤ.ΠΑΡΑΛΕΙΨΗ".
                VoucherTypeProvider vt_name = new(vtyp_org: vtyp_new,
                    name_app: $"{vtyp_name} - Αυτοτιμολόγηση (Παράλειψη/Απόκλιση)",
                    name_web: $"#{vtyp_namegen} - Αυτοτιμολόγηση (Παράλειψη/Απόκλιση)",
                    name_short: $"{VoucherDetail.GetInvoiceShortName(vtyp_org.Code)}.ΑΥΤΟΤ.ΠΑΡΑΛΕΙΨΗ",
                    treename_app: "Πωλήσεις#Παραστατικά Παράλειψης/Απόκλισης",
                    treename_web: "",
                    description: "",
                    name_eng: $"{vtyp_nameeng} - Self Pricing (Omitted by issuer)"
                    );
                // A failed Create does not stop the loop. Its messages are merged into res, and
                // its Object is still added, paired with the source code.
                var z = VoucherTypes.Create(vt_name, cstring, false);
                if (!z.Finished) res.MergeItems(z);
                retvoucher.Add((z.Object, vtyp_code_from));
            }
            // Converts the collected pairs to the array that callers receive.
            res.Object = retvoucher.ToArray();
            return res;
        }
        /// <summary>
        /// Create Voucher Type 8.2
        ///     Απόδειξη Είσπραξης Φόρου Διαμονής 
        /// </summary>
        public static API.Result<VoucherType> CreateVoucherType_8_2(string cstring, int vtyp_code_from, bool keepexisting = false)
        {
            Result<VoucherType> res = new();

            var conn = Configuration.conn;

            VoucherType vtyp_org = conn.ORMObject<VoucherType>(vtyp_code_from);
            // Rebuilds the accommodation tax receipt type from a source, either as a new type or
            // in place of it.
            VoucherType vtyp_new = vtyp_org.Copy();


            // With keepexisting true, the copy keeps the source's code and the same flag is passed
            // to Create. Otherwise -1 replaces the code, as in the other builders.
            vtyp_new.Code = keepexisting ? vtyp_new.Code : -1;
            // The order stays the source's in both cases, unlike the other builders, which add an
            // offset.
            vtyp_new.vtyp_order = vtyp_new.vtyp_order;
            vtyp_new.vtyp_credit_voucher = null;
            vtyp_new.vtyp_cancel_voucher = null;

            // Three extra positional true arguments follow name_eng.
            VoucherTypeProvider vt_name = new(vtyp_org: vtyp_new,
                name_app: "Απόδειξη Είσπραξης Φόρου Διαμονής",
                name_web: "#Απόδειξης Είσπραξης Φόρου Διαμονής",
                name_short: "ΑΕ.Φ.ΔΙΑΜ",
                treename_app: "Πωλήσεις#Λοιπά Παραστατικά Εσόδων",
                treename_web: "",
                description: "",
                name_eng: "Accommodation Tax Receipt",
                true,
                true,
                true
                );
            // keepexisting is forwarded as Create's last argument, where the other builders pass
            // false.
            res = VoucherTypes.Create(vt_name, cstring, keepexisting);
            if (!res.Finished) return res; else
            {
                // After a finished Create, the type is read back by code with the given connection
                // string, so the returned Object is the stored record rather than the in-memory
                // copy.
                res.Object = tornevo.Core.Configuration.conn.ORMObject<VoucherType>($"vtyp_code = {res.Object.Code}", null, null, cstring);
                return res;
            }
        }        
        /// <summary>
        /// For each matching Options row, finds the items allowed for any of the source voucher
        /// types and not yet allowed for vtyp, then passes them to AssignAllowedItems under that
        /// row's user id. Messages from every user are merged into one Result.
        /// </summary>
        public static API.Result AssignSameAllowedItems(VoucherType vtyp, int[] vtyp_codes_from, string cstring, string? userid = null)
        {
            Result res = new();
            var conn = tornevo.Core.Configuration.conn;

            IEnumerable<Options> options;
            // On a server connection, this picks the rows for the given userid, with single quotes
            // doubled in the filter, or every row that has a user id when userid is null.
            // Otherwise it picks only rows without a user id.
            if (conn.IsConnServer)
                options = conn.ORMListObject<Options>($"user_id" + (userid != null ? " = '" + userid.Replace("'", "''") + "'" : " IS NOT NULL"), null, null, cstring);
            else
                options = conn.ORMListObject<Options>($"user_id IS NULL", null, null, cstring);

            

            foreach (var o in options)
            {
                // userid is overwritten with each row's own id, so the parameter only selects rows
                // and never reaches the inserts directly.
                userid = o.UserId;
                tornevo.Core.Log.WriteAsSqlComment("Populating VoucherTypeExtra for user_id: " + o.UserId);
                // Records the flag before the body changes it. When it was false and the user id
                // is numeric, installation ids are switched on and AppCredentials are set for that
                // user while the item lists are built; both are put back before inserting.
                bool includeinsatllationid_org = Configuration.conn_server.DbServer.IncludeInstallationId;
                if (!includeinsatllationid_org && int.TryParse(userid, out int userid_int))
                {
                    conn.DbServer.IncludeInstallationId = true;
                    Configuration._AppCredentials = new AppCredentials(userid_int, null, conn.DbServer);
                }
                // Items allowed for any source type, with duplicates across sources removed by
                // ORMObjectComparer. For example, an item allowed for two sources appears once.
                var vtcode_from_items = vtyp_codes_from
                    .SelectMany(x => API.Items.GetAllAllowedInvoiceTypeItems(vtyp.IsSales, x, true)).
                    Distinct(new ORMObjectComparer<Item>());

                // Codes of the items already allowed for the target type, used only to filter the
                // list above.
                var alreadyalloweditems_codes = API.Items.GetAllAllowedInvoiceTypeItems(vtyp.IsSales, vtyp.Code, true).Select(x => x.Code);


                // Keeps only items whose code is not already allowed for the target type.
                var items_to_assign = vtcode_from_items.Where(x => alreadyalloweditems_codes.Contains(x.Code) == false);

                // Restores the settings changed above, only in the case where this iteration
                // switched them on.
                if (!includeinsatllationid_org)
                {
                    conn.DbServer.IncludeInstallationId = false;
                    Configuration._AppCredentials = null;
                }
                // The filtered items are inserted under this row's user id, and their messages are
                // merged into res.
                var ri = AssignAllowedItems(vtyp, items_to_assign, cstring, userid);
                res.MergeItems(ri);
            }
            return res;
        }
        /// <summary>
        /// Inserts one visible InvoiceTypeItems row per item, linking it to vtyp.Code under userid.
        /// An empty sequence inserts nothing, and the returned Result carries no messages.
        /// </summary>
        public static API.Result AssignAllowedItems(VoucherType vtyp, IEnumerable<Item> items, string cstring, string userid)
        {
            Result res = new();


            var conn = tornevo.Core.Configuration.conn;
            // The counter is incremented before each insert, so if GetNextInternalCode yields 500,
            // the rows get codes 501, 502 and so on.
            long itit_code_counter = conn.GetNextInternalCode("InvoiceTypeItems", cstring).Object;
            foreach (var item in items)
            {
                itit_code_counter++;
                // Each row stores the voucher type code in lval_code and the item code in
                // item_code.
                conn.InsertRecord(cstring, "InvoiceTypeItems", new DbParameter[] {
                        conn.Db.DbParameter("itit_code", itit_code_counter),
                        conn.Db.DbParameter("lval_code", vtyp.Code),
                        conn.Db.DbParameter("item_code", item.Code),
                        conn.Db.DbParameter("itit_visible", true),
                        conn.Db.DbParameter("user_id", userid) });
            }
            return res;
        }

        #region categories_items
        /// <summary>
        /// Cateroy with code 254
        /// </summary>
        internal static Result<ItemCategory> CreateItemCategory_LoipaPlhrorEsodwn(string cs)
        {
            // Writes a fixed category row and returns it as read back from the database.
            ConnBase conn = Configuration.conn;
            Result<ItemCategory> res = new Result<ItemCategory>();
            List<DbParameter> parms = new();
           
            // Fixed code 254, with parent 124 and level 124. icat_intcode becomes 254 + 1000 =
            // 1254.
            var icat_code = 254;
            var icat_level = 124;

            parms.AddRange(new DbParameter[]
            {
                conn.Db.DbParameter("@icat_code", icat_code),
                conn.Db.DbParameter("@icat_code_parent", 124),
                conn.Db.DbParameter("@icat_level", icat_level),
                conn.Db.DbParameter("@icat_desc", "Λοιπά Πληροφοριακά Στοιχεία Εσόδων"),
                conn.Db.DbParameter("@icat_visible", 1),
                conn.Db.DbParameter("@fpa_code", null),
                conn.Db.DbParameter("@icat_internal", 1),
                conn.Db.DbParameter("@icat_category", 1),
                conn.Db.DbParameter("@icat_intcode", icat_code + 1000),
                conn.Db.DbParameter("@icat_fpabreakdown", 1),
                conn.Db.DbParameter("@icat_desc2", null),
                conn.Db.DbParameter("@icat_typebreakdown", 1),
                conn.Db.DbParameter("@icat_order", 99),
                conn.Db.DbParameter("@icat_onlyfpa", 0),
                conn.Db.DbParameter("@icat_mydata_classcategory", 195), 
                conn.Db.DbParameter("@icat_mydata_classtype", null),
                conn.Db.DbParameter("@icat_deductible", 0)
                
            });

            // Uses icat_code = 254 as the match filter for the insert-or-replace. The extra
            // "@icat_visible" argument is passed through as given.
            conn.InsertOrReplaceRecord(cs, "ItemCategories", parms.ToArray(), $"icat_code = {icat_code}", 
                "@icat_visible");
            // Reads the category back by code, so the Result holds the stored row.
            res.Object = conn.ORMObject<ItemCategory>(icat_code, cs);
            return res;
        }
        
       
        /// <summary>
        /// Item with code 172
        /// </summary>
        internal static Result<Item> CreateItem_1000_09_01(string cs)
        {
            
            // Writes item 172 under category 254, the same category code that
            // CreateItemCategory_LoipaPlhrorEsodwn writes.
            Result<Item> res = new();
            ConnBase conn = Configuration.conn;            
            int item_code = 172;

            string item_codename = "1000-09-01";
            string item_desc = "Εμπεριεχόμενος ΦΠΑ (άρθρο 45)";
            var item_issales = 1;

            var item_fpa = 4;
            var item_intcode = 0;
            int icat_code = 254;
            var item_cat_code = 124;

            int item_unitmeasurement = 131;
            int item_mydata_taxcat = 220;

            // Values bind by position. The code name fills both item_codename and item_intcode,
            // icat_code fills item_category_books, item_cat_code fills item_category_0, and
            // item_intcode fills item_usedefaultfpa. item_unitmeasurement and
            // item_mydata_taxcategory get NULL, while the values named unit measurement (131) and
            // tax category (220) land in item_vatexemptioncategory and item_mydata_classcategory.
            conn.ExecuteScript($@"
INSERT INTO Items(
  item_code, 
  item_codename, 
  item_desc, 
  item_unitvalue,
item_fpa, 
item_visible, 
item_intcode, 
item_category_books,
item_category_1, 
item_category_2, 
item_internal, 
item_category_0,
[item_issales], 
[item_usedefaultfpa] , [item_priority] , [item_prefill],
[item_editdesc] , [item_fpahard] , [item_deductible] , [item_onlyfpa],
[item_ggpsid], [item_ignoreautocodename], [item_specialityspecific],
[item_unitmeasurement], [item_mydata_taxcategory],
[item_vatexemptioncategory], [item_mydata_classcategory])
values
({item_code}, 
'{item_codename}', 
'{item_desc}', 
NULL,
{item_fpa}, 
1, 
'{item_codename}', 
{icat_code},
NULL, 
NULL, 
1, 
{item_cat_code},
{item_issales}, 
{item_intcode}, 
0, NULL,
0, -1, 0, 0,
NULL, 1, 0,
NULL, NULL,
{item_unitmeasurement}, 
{item_mydata_taxcat})", cs);
            // Reads the new item back by its fixed code.
            res.Object = conn.ORMObject<Item>(item_code, cs);
            return res;
        }
        /// <summary>
        /// Same insert as CreateItem_1000_09_01, with code 173, its own code name and description,
        /// an fpa of 6 and an intcode of 1.
        /// </summary>
        internal static Result<Item> CreateItem_1000_09_02(string cs)
        {
            Result<Item> res = new();
            ConnBase conn = Configuration.conn;

            int item_code = 173;

            string item_codename = "1000-09-02";
            string item_desc = "Λοιπά Πληροφοριακά Έσοδα";
            var item_issales = 1;

            var item_fpa = 6;
            var item_intcode = 1;
            int icat_code = 254;
            var item_cat_code = 124;

            string? item_ggpsid = null;
            int item_mydata_taxcat = 220;

            // By position, item_intcode 1 fills item_usedefaultfpa. Because item_ggpsid is null,
            // the literal NULL goes into item_vatexemptioncategory, and 220 fills
            // item_mydata_classcategory.
            conn.ExecuteScript($@"
INSERT INTO Items(
  item_code, 
  item_codename, 
  item_desc, 
  item_unitvalue,
item_fpa, 
item_visible, 
item_intcode, 
item_category_books,
item_category_1, 
item_category_2, 
item_internal, 
item_category_0,
[item_issales], 
[item_usedefaultfpa] , [item_priority] , [item_prefill],
[item_editdesc] , [item_fpahard] , [item_deductible] , [item_onlyfpa],
[item_ggpsid], [item_ignoreautocodename], [item_specialityspecific],
[item_unitmeasurement], [item_mydata_taxcategory],
[item_vatexemptioncategory], [item_mydata_classcategory])
values
({item_code}, 
'{item_codename}', 
'{item_desc}', 
NULL,
{item_fpa}, 
1, 
'{item_codename}', 
{icat_code},
NULL, 
NULL, 
1, 
{item_cat_code},
{item_issales}, 
{item_intcode}, 
0, NULL,
0, -1, 0, 0,
NULL, 1, 0,
NULL, NULL,
{item_ggpsid ?? "NULL"}, 
{item_mydata_taxcat})", cs);
            // Reads the new item back by its fixed code.
            res.Object = conn.ORMObject<Item>(item_code, cs);
            return res;
        }
        #endregion

        /// <summary>
        /// Runs the remote upgrade for the single version newversion, then the single-file upgrade
        /// when a path is given. Because of &amp;&amp;, the single-file step is skipped once the
        /// remote step has returned false.
        /// </summary>
        public static bool UpgradeDbVersion(string dbName, string newversion, string? singlefile_datapath)
        {
            var Out = Configuration.Out;
                       

            bool ret=UpgradeDbVersionRemote(dbName, newversion);
            if (singlefile_datapath!=null)
            {
                ret = ret && UpgradeDbVersionSingleFile(singlefile_datapath, newversion);
            }
            return ret;
        }
        public static bool UpgradeDbVersionRemote(string dbName, string version_start, string? version_end = null)
        {
            var Out = Configuration.Out;
            bool ret = true;

            // Only the common server for dbName is upgraded, so the outer loop runs once.
            var servers = new DbServerDetails[] {
                    DbServerDetails.GetCommon(dbName) };

            // Both flags stay true for the whole run and are passed to every upgrade call.
            bool addlog = true;
            bool update_db_version = true;
            foreach (var server in servers)
            {
                Version start = new(version_start);
                // Without version_end, the range is just the start version.
                Version end = version_end != null ? new(version_end) : start;
                // Versions are visited from start to end inclusive, stepping with
                // IncrementVersion.
                for (Version k = start; k <= end; k = VersionUtils.IncrementVersion(k))
                {
                    var kstr = VersionUtils.FormatVersion(k);
                    // Any answer other than Yes skips that version without stopping the loop.
                    if (Out.ShowDialog(
                        $"Upgrade db server '{server.Name}' " +
                        $"to {kstr} (update db version: {update_db_version})?",
                        "::UpgradeDBSource::",
                        OutChoices.YesNo) != tornevo.Core.OutResult.Yes)
                        continue;
                    // Because of &&, the upgrade call is made only while every earlier upgrade in
                    // the run has succeeded.
                    ret = ret && Upgrades.UpgradeDbServerSource<tornevo.Core.Upgrade>(kstr, server, addlog, update_db_version);


                    Out.ShowDialog(ret ? "Completed" : "Failed", null);

                    //check if last version 
                    if (!ret) break;
                    // Only after the last version is the user asked whether to record it as the
                    // database version. An error from UpdateDbVersion ends the loop but leaves ret
                    // unchanged.
                    if (VersionUtils.FormatVersion(end) == kstr)
                        if (Configuration.Out.ShowWarning("Change db version to " + kstr + "?", OutChoices.OKCancel) == OutResult.OK)
                        {
                            var connserver = Upgrades.GetConnServer(server.Name, server.DbKind);
                            if (Upgrades.UpdateDbVersion(kstr, connserver.GetCS()).HasErrors)
                                break;
                        }
                }
            }
            return ret;
        }


        /// <summary>
        /// Upgrades the single-file database at singlefile_datapath for each database kind across
        /// the version range, prompting before each version and offering a retry after a failure.
        /// </summary>
        public static bool UpgradeDbVersionSingleFile(string singlefile_datapath, string version_start, string? version_end = null, UpgradeKind[]? upgradeKind=null)
        {
            var Out = Configuration.Out;
            // ret is shared across versions and both database kinds. After a failure that ended in
            // Cancel, ret stays false, so for the next kind the && skips the upgrade call and
            // reports Failed until Try Again or Continue resets ret.
            bool ret = true;

            // SQL Server is processed before SQLite, each through the same version range.
            DatabaseKindEnum[] ar = new DatabaseKindEnum[] { DatabaseKindEnum.SqlServer, DatabaseKindEnum.Sqlite };

            bool update_db_version = true;
            foreach (var dbtype in ar)
            {
                // cancelled is reset for each kind, so a Cancel ends only the current kind's
                // version loop, and the foreach still moves on to SQLite.
                bool cancelled = false;
                Version start = new(version_start);
                Version end = version_end != null ? new(version_end) : start;
                for (Version k = start; k <= end; k = VersionUtils.IncrementVersion(k))
                {
                    var kstr = VersionUtils.FormatVersion(k);
                    // Any answer other than Yes skips that version for this kind.
                    if (Out.ShowDialog(
                        $"Upgrade single-file db '{dbtype}' " +
                        $"to {kstr} (filename: {singlefile_datapath}? ",
                        "::UpgradeDBSource::",
                        OutChoices.YesNo) != tornevo.Core.OutResult.Yes)
                        continue;
                    // Repeats the same version until the user stops retrying or it succeeds.
                    bool gotoNextVersion = false;
                    while (!gotoNextVersion)
                    {
                        ret = ret && Upgrades.UpgradeSingleFileDbSource<tornevo.Core.Upgrade>(kstr, dbtype, singlefile_datapath, upgradeKind);


                        Out.ShowDialog(ret ? "Completed" : "Failed", null);
                        OutResult outResult;
                        // update_db_version is always true here, so any failure prompts Cancel,
                        // Try Again or Continue. On success the answer becomes No, which no case
                        // handles, so the loop moves to the next version.
                        if (ret==false && update_db_version){
                            outResult = Out.ShowDialog(
                                "Try again to upgrade to " + kstr + "?", "::UpgradeDBSource::",
                                OutChoices.CancelTryContinue);
                        }
                        else
                            outResult = OutResult.No;
                        switch(outResult)
                        {
                            // Resets ret and repeats the upgrade for the same version.
                            case OutResult.TryAgain:
                                ret = true;
                                continue; //try again update to the same version.
                            // This break leaves only the switch. The cancelled check after it
                            // leaves the while, and the check after the while leaves the for.
                            case OutResult.Cancel:
                                cancelled = true;
                                break;
                            // Clears the failure by resetting ret and moves on to the next
                            // version.
                            case OutResult.Continue:
                                ret = true;
                                break;
                        }
                        if (cancelled) break;
                        gotoNextVersion = true;
                        //check if last version 
                        if (ret == false) break;
                    }
                    if (cancelled) break;
                }                
            }
            // True only if no failure remains unresolved at the end.
            return ret;
        }
    }
}
