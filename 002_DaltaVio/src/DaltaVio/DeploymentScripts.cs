/*
 * Static upgrade and data-migration routines, most taking a database path argument and working
 * through Program.conn. Long-running routines report progress through the static OnProgressStatus
 * event as a fraction between 0 and 1, then send -1 when finished. CommonAfterUpgrade also calls
 * the schema-file copy routine. CleanTransactionalData reads customer balances before it empties
 * the transactional tables, so it can write them back afterwards if asked.
 */
using DaltaVio.Model;
using DaltaVio.Sql;
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using Db = DaltaVio.Sql.Db;

namespace DaltaVio
{
    public class DeploymentScripts
    {
        /// <summary>
        /// Carries one progress value: a fraction of the work done, or -1 to signal completion.
        /// </summary>
        public class ProgressEventArgs : EventArgs
        {
            public decimal Progress { get; private set; }
            public ProgressEventArgs(decimal progress)
            {
                this.Progress = progress;
            }
        }

        public delegate void ProgressStatusHandler(object sender, ProgressEventArgs e);

        public static event ProgressStatusHandler OnProgressStatus;

        /// <summary>
        /// Returns without doing anything when no handler is attached. The sender is the type
        /// itself because every caller is static.
        /// </summary>
        private static void UpdateProgressStatus(decimal progress)
        {
            if (OnProgressStatus == null) return;
            var eventArgs = new ProgressEventArgs(progress);
            OnProgressStatus(typeof(DeploymentScripts), eventArgs);
        }

        /// <summary>
        /// Fills only the null vtyp_machine_sign_user values from vtyp_machine_sign: 0 or 2 gives
        /// 0, and 1 gives 1. Rows with any other sign value stay null. Query logging is switched on
        /// only around these two statements.
        /// </summary>
        public static void CommonAfterUpgrade(string sdf)
        {
            Conn.LogQueries = true;
            Program.conn.ExecuteScript("UPDATE VoucherTypes SET vtyp_machine_sign_user = 0 WHERE vtyp_machine_sign_user is NULL and vtyp_machine_sign in (0, 2)", sdf);
            Program.conn.ExecuteScript("UPDATE VoucherTypes SET vtyp_machine_sign_user = 1 WHERE vtyp_machine_sign_user is NULL and vtyp_machine_sign in (1)", sdf);
            Conn.LogQueries = false;
            CopyDefaultSchemaFilesIfAbsent();
        }

        /// <summary>
        /// Writes the stored logo bytes to a temporary file, then passes that file to
        /// OptionsForm.SaveLogo with the same table, column and filter. Does nothing when there is
        /// no options row or no logo. FileMode.Create overwrites any earlier temporary file.
        /// </summary>
        public static void UpdateLogo(string sdf)
        {
            var options = Program.conn.ORMObject<Options>("cust_code is not null");
            if (options == null || options.opt_logo1 == null) return;
            var tempLogoFilePath = Program.app_temp_dir + "\\tmp_logo.image";
            using (var stream = new FileStream(tempLogoFilePath, FileMode.Create, FileAccess.Write))
            {
                stream.Write(options.opt_logo1, 0, options.opt_logo1.Length);
            }
            OptionsForm.SaveLogo(tempLogoFilePath, "Options", "opt_logo1", "cust_code is not null");
        }
        /// <summary>
        /// For each visible invoice with non-empty free-text notes, finds the first visible Note
        /// whose text matches exactly. It stores that note's code on the invoice and clears the
        /// text. Invoices without a match are left unchanged. The item count and elapsed seconds
        /// are logged at the end.
        /// </summary>
        public static void UpdateInvoiceNotes(string sdf)
        {
            var startedTime = MetaData.Now;
            var notes = new List<Note>(Program.conn.ORMListObject<Note>("invn_visible = 1"));
            var invoices = Program.conn.ORMListObject<Invoice>("invi_visible = 1 and invi_notes <> '' and invi_notes is not null").ToList();
            var count = invoices.Count;
            // The progress threshold step is 2% of the invoice count. With 500 invoices, res is
            // 10.
            var res = ((decimal)count) * 0.02M;
            var part = 1;
            for (var i = 0; i < count; i++)
            {
                var invoice = invoices[i];
                var note = notes.FirstOrDefault(p => p.invn_notes == invoice.invi_notes);
                if (note != null)
                {
                    invoice.invn_code = note.Code;
                    invoice.invi_notes = "";
                    invoice.Save(true, false);
                }
                // With res 10, index 11 passes the first threshold and reports 0.02, and index 21
                // reports 0.04. Each report raises the next threshold by one more step.
                if ((decimal)i > (res * part))
                {
                    UpdateProgressStatus(part * 0.02M);
                    part++;
                }
            }
            UpdateProgressStatus(-1);
            var endedTime = MetaData.Now;
            Utils.WriteLine("UpdateInvoiceNotes " + count + " " + (endedTime - startedTime).TotalSeconds);
        }
        /// <summary>
        /// Moves customers whose country code is above 220 to the code at or below 220 that has the
        /// same trimmed name, then deletes every country above 220. An unmatched name throws before
        /// the delete step is reached.
        /// </summary>
        public static void CorrectMultipleCountries(string sdf)
        {
            try
            {
                var countries = Program.conn.QueryScriptList("select * from [Countries] where cntr_code <= 220").Select(p => new Tuple<int, string>((int)p["cntr_code"], p["cntr_name"].ToString()));
                var customers = Program.conn.QueryScriptList("select cust_code, cntr_name from [Customers] as Cus join [Countries] as C on Cus.cntr_code = C.cntr_code where Cus.cntr_code is not null and Cus.cntr_code > 220")
                    .Select(p => new Tuple<int, string>((int)p["cust_code"], p["cntr_name"].ToString()));
                var count = customers.Count();
                var step = 0;
                foreach (var customer in customers)
                {
                    // When several low codes share a name, the first one returned is used.
                    var row = countries.FirstOrDefault(p => p.Item2.Trim() == customer.Item2.Trim());
                    if (row != null)
                    {
                        Program.conn.UpdateLocalRecords("Customers", "cust_code = " + customer.Item1, new SqlCeParameter[] { new SqlCeParameter("@cntr_code", row.Item1) }, true, null, false, null, null, true);
                        // The step is incremented after it is read, so with 4 customers the
                        // reports are 0, 0.25, 0.5 and 0.75.
                        UpdateProgressStatus(step++ / (decimal)count);
                    }
                    else
                    {
                        throw new Exception("Cannot find country name: " + customer.Item2);
                    }
                }
                Utils.WriteLine("CorrectMultipleCountries: Deleting from Countries");
                Program.conn.DeleteLocalRecord("Countries", "cntr_code", null, "cntr_code > 220", false, true, false, false);
                UpdateProgressStatus(-1);
                Utils.WriteLine("CorrectMultipleCountries: " + count + " customers updated.");
            }
            catch (Exception exc)
            {
                Utils.Exc(exc);
                throw exc;
            }
        }
        public static void ForceCopyDefaultSchemaFiles(string sdf)
        {
            CopyDefaultSchemaFiles(true);
        }
        public static void CopyDefaultSchemaFilesIfAbsent()
        {
            CopyDefaultSchemaFiles(false);
        }
        /// <summary>
        /// Copies glschema_01.csv and glschema_02.csv from the startup Data folder to the
        /// application data folder. Each file is handled on its own: it is copied, overwriting any
        /// existing copy, when forcecopy is set or its target is missing.
        /// </summary>
        public static void CopyDefaultSchemaFiles(bool forcecopy)
        {
            var source1 = Program.startup_dir + "\\Data\\glschema_01.csv";
            var source2 = Program.startup_dir + "\\Data\\glschema_02.csv";
            var target1 = Program.app_data_dir + "\\glschema_01.csv";
            var target2 = Program.app_data_dir + "\\glschema_02.csv";
            if (forcecopy || !File.Exists(target1))
            {
                Utils.Write("Copying " + source1 + " to " + target1 + " ...");
                File.Copy(source1, target1, true);
                Utils.Write("OK\n");
            }
            if (forcecopy || !File.Exists(target2))
            {
                Utils.Write("Copying " + source2 + " to " + target2 + " ...");
                File.Copy(source2, target2, true);
                Utils.Write("OK\n");
            }
        }
        /// <summary>
        /// Gives sales persons with sale_code 1000 or above and no customer code the owner's
        /// cust_code from Options. Skipped when there is no options row or the code is 0.
        /// </summary>
        public static void UpdateSalesPersonsOwnerCode(string sdf)
        {
            try
            {
                var options = Program.conn.ORMObject<Options>("cust_code is not null");
                if (options == null || options.cust_code == 0) return;
                Program.conn.UpdateLocalRecords("SalesPersons", "sale_code >= 1000 and cust_code is null", new System.Data.Common.DbParameter[] { Db.DbParameter("@cust_code", options.cust_code) }, true, null, false, null, null, true);
            }
            catch (Exception exc)
            {
                Utils.Exc(exc);
                throw exc;
            }
        }

        /// <summary>
        /// Empties the invoice and customer-ledger tables and resets their identity seeds to 1000.
        /// BoxDetails is emptied without a reseed. Commit is reached only if every step finishes
        /// without an exception.
        /// </summary>
        public static void CleanTransactionalData(string sdf, bool keep_cust_balances = false)
        {
            using (var db = new ConnContext(Conn.CurrentVersion))
            {
                db.BeginTransaction();
                // Taken before the script runs, while the transactional rows still exist. Only
                // visible, non-owner, non-internal individuals with a nonzero debit are kept.
                var balances = Program.conn.ORMListObject<Individual>("cust_isowner = 0 and cust_internal = 0 and cust_visible = 1")
                    .Select(p => new { code = p.Code, issales = p.IsSales, balance = p.GetCustomerDebit() })
                    .Where(p => p.balance != 0).ToList();
                // GO separates the batches so that each DELETE runs before its ALTER reseeds the
                // table.
                Program.conn.ExecuteScript(@"   
  DELETE FROM T_CustomersDebit
  GO
  ALTER TABLE T_CustomersDebit ALTER COLUMN tcud_code IDENTITY (1000,1)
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
  GO

  DELETE FROM Backups
  GO
  ALTER TABLE Backups ALTER COLUMN back_code IDENTITY (1000,1)
  GO
        ", null, false);
                if (keep_cust_balances)
                {
                    foreach (var balance in balances)
                    {
                        Console.Out.WriteLine(balance.code + " - " + balance.balance);
                        string f;
                        // A sales customer's balance goes into tcud_debit. Any other customer,
                        // including one whose IsSales is null, uses tcud_credit.
                        if (!balance.issales.HasValue || !balance.issales.Value)
                            f = "tcud_credit";
                        else
                            f = "tcud_debit";
                        var KtorA = f;
                        var parameters = new List<System.Data.Common.DbParameter>();
                        parameters.Add(Db.DbParameter("@" + KtorA, balance.balance));
                        Program.conn.UpdateLocalRecords("T_CustomersDebit", "cust_code = " + balance.code + " and tcud_visible = 1 and invi_code is NULL", parameters.ToArray(), true, null, false, null, null, true);
                    }
                }
                db.Commit();
            }
        }
    }
}
