/*
 * Runs database upgrade steps as static methods, each taking a connection string. They add columns
 * only when missing, copy or derive values into new columns, and move data between tables through
 * the shared conn, Deployment and PersistentData helpers. Methods tagged UpgradeOncePerDb carry a
 * version string. Upgrade_1_09_88 adds the invoice "_customer" columns that Upgrade_1_09_89 fills,
 * so the add step has to run before the fill step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using tornevo.Core;
using tornevo.Core.API;
using alneria.API.DBTasks.Upgrade;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using alneria.API.DBTasks;
using alneria.Connectivity;
using alneria.API.DBTasks.Upgrade;
using VoucherTypeSeries = tornevo.Core.ORM.Model.VoucherTypeSeries;

namespace tornevo.Core
{
      public class Upgrade_1 : Upgrade
    {
        /// <summary>
        /// Selects visible leaf voucher types that have no relative type, together with their
        /// cancel type, their credit type and the credit type's cancel type. Each of the four whose
        /// start number is null or an empty string is set to VoucherTypeSeries.InitStartNumber.
        /// Because the joins are left joins, a related type that does not exist comes back with a
        /// null code and is skipped.
        /// </summary>
        public static void PopulateRelativeVoucherTypesStartNumbers(string cstring)
        {
            var qs = conn.QueryScriptList(@"
select      init.vtyp_code as init_code,
            init.vtyp_nostart as init_nostart,
            cancel.vtyp_code as cancel_code,
            cancel.vtyp_nostart as cancel_nostart,
            credit.vtyp_code as credit_code,
            credit.vtyp_nostart as credit_nostart,
            creditcancel.vtyp_code as creditcancel_code,
            creditcancel.vtyp_nostart as creditcancel_nostart
from        vouchertypes as init
left join   vouchertypes as credit 
on          init.vtyp_credit_voucher = credit.vtyp_code
left join   vouchertypes as cancel 
on          init.vtyp_cancel_voucher = cancel.vtyp_code
left join   vouchertypes as creditcancel
on          credit.vtyp_cancel_voucher = creditcancel.vtyp_code
where       init.vtyp_visible = 1
and         init.vtyp_isleaf = 1
and         init.vtyp_relative is null");

            string startnumber = VoucherTypeSeries.InitStartNumber;
            // Each alias is a column prefix from the query, so "credit" reads "credit_code" and
            // "credit_nostart".
            foreach (var vtyp_name in new[] { "init", "cancel", "credit", "creditcancel" })
            {
                foreach (var q in qs)
                {
                    // Only null or empty-string start numbers are overwritten; any other existing
                    // value is kept.
                    if (q[vtyp_name + "_code"] != null && 
                        (q[vtyp_name + "_nostart"] == null ||
                        (q[vtyp_name + "_nostart"] is string && (string)q[vtyp_name + "_nostart"] == "")))
                    {
                        conn.UpdateLocalRecords("VoucherTypes", "vtyp_code = " + q[vtyp_name + "_code"],
                            new[] { conn.Db.DbParameter("vtyp_nostart", startnumber) });
                    }
                }
            }


        }

        /// <summary>
        /// Takes every series of a voucher type that is the credit voucher of another type and also
        /// has a cancel voucher. It makes sure that cancel type owns a series whose
        /// RelativeSeriesCode points back to it, reusing the credit series' start number. Series
        /// that already exist are logged and skipped, so running it again adds nothing new.
        /// </summary>
        public static void AddSeriesForCancelOfCredit(string cstring)
        {
            var seriesList = PersistentData.ObjectLists.VoucherTypes
                .Where(x => x._IsCreditVoucherOf != null && x._HasCancelVoucher != null && x.Series.Any())
                .SelectMany(x => x.Series);
            foreach (var vts_credit in seriesList)
            {
                // The cancel type is read again from each series' own voucher type, and the null
                // check guards that lookup.
                var vt_cancel = vts_credit.VoucherType._HasCancelVoucher;
                if (vt_cancel == null)
                    continue;

                // Check if cancel already has that series
                var alreadyExists = vt_cancel.Series.Any(x => x.RelativeSeriesCode == vts_credit.Code);
                if (alreadyExists)
                {
                    Log.WriteLine($"Series \"{vts_credit.Name}\" for voucher type {vt_cancel.Code} exists.", true);
                    continue;
                }

                Log.WriteLine($"Inserting new series \"{vts_credit.Name}\" for voucher type {vt_cancel.Code}...", true);
                var vts_cancel = API.VoucherTypeSeriesAPI.EditSeriesForRelativeVoucherType(vts_credit, vt_cancel, vts_credit.StartNumber);
                Log.WriteLine($"new series added with code {vts_cancel.Code}", true);
            }
            // Clears the cached voucher type lists so later readers load them again, including the
            // new series.
            PersistentData.ObjectLists.ResetVoucherTypes();
        }

        public static void Upgrade_1_09_30(string cstring)
        {
            var q="ALTER TABLE [InvoiceSigning] ADD [insi_sign2] nvarchar(200)";

            // Runs the ALTER only when the column is absent, so repeating the step does nothing.
            if (!conn.TableColumnExists("InvoiceSigning", "insi_sign2", cstring, true))
            {
                Deployment.ParseScript(q, cstring);
            }
        }
        public static void Upgrade_1_09_52(string cstring)
        {
            // The column is NOT NULL with a default of 0, so existing rows start out as not
            // deductible.
            if (!(conn.TableColumnExists("ItemCategories", "icat_deductible", cstring, true))) Deployment.ParseScript("ALTER TABLE [ItemCategories] ADD [icat_deductible] int NOT NULL Default 0", cstring);
            conn.UpdateMasterTable("ItemCategories", "icat_code", cstring);
            conn.UpdateMasterTable("Items", "item_code", cstring);
            // Only visible items in books category 219 are marked deductible; all other items keep
            // the default 0.
            Deployment.ParseScript("UPDATE [Items] SET [item_deductible] = 1 WHERE [item_category_books] = 219 and [item_visible] = 1", cstring);
        }

        [UpgradeOncePerDb("1.09.88")]
        public static void Upgrade_1_09_88(string cstring)
        {
            // Every added column is nullable, so existing invoice rows get NULL until
            // Upgrade_1_09_89 fills them.
            Result<bool> R = conn.AddDbTableColumn("Invoices", "invi_totalwithheldamount_customer", "money NULL", cstring, true, true, false);
            R = conn.AddDbTableColumn("Invoices", "invi_totalextraamount_customer", "money NULL", cstring, true, true, false);
            R = conn.AddDbTableColumn("Invoices", "invi_totalafterdtax_customer", "money NULL", cstring, true, true, false);
            R = conn.AddDbTableColumn("Invoices", "invi_totaldeductionsamount_customer", "money NULL", cstring, true, true, false);
            R = conn.AddDbTableColumn("Invoices", "invi_totalstampdutyamount_customer", "money NULL", cstring, true, true, false);
            R = conn.AddDbTableColumn("InvoiceItems", "invt_deductionsamount_entity", "int NULL", cstring, true, true, false);
        }

        [UpgradeOncePerDb("1.09.89")]
        public static void Upgrade_1_09_89(string cstring)
        {
            // Copies each existing total into its "_customer" counterpart, for visible invoices
            // only.
            Deployment.ParseScript(@"
  UPDATE    [Invoices]
  SET       [invi_totalwithheldamount_customer] = [invi_totalwithheldamount]
  WHERE     [invi_visible] = 1", cstring);

            Deployment.ParseScript(@"
  UPDATE    [Invoices]
  SET       [invi_totalextraamount_customer] = [invi_totalextraamount]
  WHERE     [invi_visible] = 1", cstring);
            Deployment.ParseScript(@"
  UPDATE    [Invoices]
  SET       [invi_totalafterdtax_customer] = [invi_totalafterdtax]
  WHERE     [invi_visible] = 1", cstring);

            // Load custom field of afterdtax
            var cf_customer = conn.ORMObject<CustomField>("cufi_entity = 'Invoices'\nAND     cufi_name = '" + API.Resource1.InvoiceEdit_CustomField_CustomerAmount + "'");
            // If the custom field is not found, invi_totalafterdtax_customer keeps the value just
            // copied from invi_totalafterdtax.
            if(cf_customer != null)
            {
                var cfvs_customer = conn.ORMListObject<CustomFieldValues>("\n        cufi_code = " + cf_customer.Code + @"
AND     cufv_code_entity is not null
AND     cufv_value is not null").ToList();
                if(cfvs_customer != null && cfvs_customer.Any())
                {
                    foreach (var cfv in cfvs_customer)
                    {
                        decimal amount; amount = 0;
                        // The parse only checks that the value is numeric. The stored string
                        // itself is written, quoted, so "12.50" becomes SET = '12.50' for that
                        // invoice, and values that do not parse leave the earlier copy in place.
                        if (string.IsNullOrWhiteSpace(cfv.cufv_value) || !decimal.TryParse(cfv.cufv_value, out amount))
                            continue;

                        // Set also value in Column
                        Deployment.ParseScript($@"
UPDATE    [Invoices]
SET       [invi_totalafterdtax_customer] = '{cfv.cufv_value}'
WHERE     [invi_code] = {cfv.cufv_code_entity}", cstring);
                    }
                }
            }

            Deployment.ParseScript(@"
UPDATE    [Invoices]
SET       [invi_totaldeductionsamount_customer] = [invi_totaldeductionsamount]
WHERE     [invi_visible] = 1", cstring);
            Deployment.ParseScript(@"
UPDATE    [Invoices]
SET       [invi_totalstampdutyamount_customer] = [invi_totalstampdutyamount]
WHERE     [invi_visible] = 1", cstring);

            // Only items that have a deductions amount get 0; all other items stay NULL.
            Deployment.ParseScript(@"
UPDATE    [InvoiceItems]
SET       [invt_deductionsamount_entity] = 0
WHERE     [invt_visible] = 1
AND       [invt_deductionsamount] is not null", cstring);
        }

        [UpgradeOncePerDb("1.09.85")]
        public static void Upgrade_1_09_85(string cstring)
        {
            // Existing voucher types take the default of 1 for the new bit column.
            Result<bool> R = conn.AddDbTableColumn("VoucherTypes", "vtyp_enabled", "bit default (1) NULL", cstring, true, true, false);
        }

        /// <summary>
        /// Moves the logo bytes from the Options row that has an owning customer onto that
        /// customer's Individual record. Nothing changes unless opt_logo1 holds a byte array and
        /// the customer exists.
        /// </summary>
        public static void MigrateLogo(string cstring)
        {
            var r = conn.SelectLocalRecord("Options", "opt_visible = 1 and cust_code is not null");
            if (r != null && r.ContainsKey("opt_logo1") && r["opt_logo1"] is byte[])
            {
                // The direct int cast throws if cust_code is stored as some other type.
                var c = conn.ORMObject<Individual>("cust_code = " + ((int)r["cust_code"]));
                if(c != null)
                {
                    c.LogoBytes = (byte[])r["opt_logo1"];
                    c.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Builds a template note from the owning customer's notes text, using an empty string when
        /// the notes are null. Each run saves one more note.
        /// </summary>
        public static void CopyTemplateNote(string cstring)
        {
            var opts = conn.ORMObject<Options>("cust_code is not null");
            if (opts == null || opts.cust_code == 0) return;

            var cust = conn.ORMObject<Individual>("cust_code = " + opts.cust_code);
            if (cust != null)
            {
                Note dbNote = new() { Code = -1, Visible = true, Type = NotesTypeEnum.Template, TemplateName = API.Resource1.Note_TemplateNameForInvoiceInit };
                dbNote.Text = (cust.Notes ?? "");
                dbNote.Save();
            }
        }

        /// <summary>
        /// Sets sale_code_parent to 10 on the owning customer's sales persons. Any exception is
        /// logged and then rethrown, so the failure still reaches the caller.
        /// </summary>
        public static void MigrateSalesPersonsAsResources(string cstring)
        {
            try
            {
                var opts = conn.ORMObject<Options>("cust_code is not null");
                if (opts == null || opts.cust_code == 0)
                    return;

                conn.UpdateLocalRecords("SalesPersons", "cust_code = " + opts.cust_code, new[] { conn.Db.DbParameter("@sale_code_parent", 10) });
            }
            catch (Exception e)
            {
                Log.Exc(e);
                throw;
            }
        }

        /// <summary>
        /// For each distinct (type, initial invoice) pair that has a row which is not the latest
        /// final, sets invr_hasmore = 1 on the latest final row of that pair. For example, rows A
        /// (not latest) and B (latest) for invoice 5, type 2 give B hasmore = 1.
        /// </summary>
        public static void PopulateRelativeInvoicesHasMore(string cstring)
        {
            try
            {
                var x = conn.SelectLocalRecords("RelativeInvoices", "invr_visible = 1 and invr_islatestfinal = 0");
                // Distinct on anonymous types compares by value, so several non-latest rows of one
                // pair produce a single update.
                var types = x.Select(x => new { type = x["invr_type"], initial = x["invi_code2"] }).Distinct();
                foreach (var item in types)
                {
                    conn.UpdateLocalRecords("RelativeInvoices", 
                        "invr_visible = 1 and invi_code2 = " + item.initial + " and invr_type = " + item.type + " and invr_islatestfinal = 1",
                        new[] { conn.Db.DbParameter("@invr_hasmore", 1) });
                }
            }
            catch (Exception e)
            {
                Log.Exc(e);
                throw;
            }
        }

        /// <summary>
        /// Assigns the owning customer to sales persons with code 1000 or more that have no
        /// customer yet.
        /// </summary>
        public static void UpdateSalesPersonsOwnerCode(string cstring)
        {
            try
            {
                var opts = conn.ORMObject<Options>("cust_code is not null");
                if (opts == null || opts.cust_code == 0)
                    return;

                conn.UpdateLocalRecords("SalesPersons", "sale_code >= 1000 and cust_code is null", 
                    new[] { conn.Db.DbParameter("@cust_code", opts.cust_code) });
            }
            catch (Exception e)
            {
                Log.Exc(e);
                throw;
            }
        }

        /// <summary>
        /// Links each invoice whose inline notes text exactly matches an existing note to that note
        /// and clears the inline text. Invoices with no matching note are left unchanged. The
        /// elapsed seconds are logged at the end.
        /// </summary>
        public static void UpdateInvoiceNotes(string cstring)
        {
            var s=Configuration.Now;
            var invNotes = new List<Note>(conn.ORMListObject<Note>("invn_visible = 1"));
            var invs = conn.ORMListObject<Invoice>("invi_visible = 1 and invi_notes <> '' and invi_notes is not null").ToList();
            var count = invs.Count;
            // percent is 2% of the invoice count, and _percent counts the steps passed. With 500
            // invoices percent is 10, so _percent becomes 2 at i = 11 and 3 at i = 21.
            decimal percent = count * 0.02m;
            int _percent = 1;
            for (int i = 0; i < count; i++)
            {
                var inv = invs[i];
                var invNote = invNotes.FirstOrDefault(p => p.Text == inv.invi_notes);
                if (invNote != null)
                {
                    inv.NotesCode = invNote.Code;
                    inv.invi_notes = "";
                    inv.SaveChanges();
                }
                if (i > percent * _percent)
                {
                    _percent+=1;
                }
                
            }
            var e=Configuration.Now;
            Log.WriteLine("UpdateInvoiceNotes " + count + " " + (e - s).TotalSeconds);
        }

        /// <summary>
        /// Points customers that use a country code above 220 to the code of 220 or below with the
        /// same trimmed name. It then deletes every country above 220. When a name has no match it
        /// throws before the delete, and updates already made for earlier customers are not undone
        /// here.
        /// </summary>
        public static void CorrectMultipleCountries(string cstring)
        {
            try
            {
                var actualCountryNames = conn.QueryScriptList(@"select * from [Countries] where cntr_code <= 220").Select(p=>new Tuple<int,string>((int)p["cntr_code"], p["cntr_name"].ToString()));

                var customersCountries = conn.QueryScriptList(@"select cust_code, cntr_name from [Customers] as Cus join [Countries] as C on Cus.cntr_code = C.cntr_code where Cus.cntr_code is not null and Cus.cntr_code > 220").Select(p => new Tuple<int, string>((int)p["cust_code"], p["cntr_name"].ToString()));
                var count = customersCountries.Count();

                foreach (var customer in customersCountries)
                {
                    // When several countries share a name, the first match wins.
                    var currentCulture = actualCountryNames.FirstOrDefault(p => p.Item2.Trim() == customer.Item2.Trim());
                    if (currentCulture != null)
                    {
                        conn.UpdateLocalRecords("Customers", "cust_code = " + customer.Item1, 
                            new[] { db.DbParameter("@cntr_code", currentCulture.Item1) });
                    }
                    else
                    {
                        throw new Exception("Cannot find country name: " + customer.Item2);
                    }
                }
                   
                Log.WriteLine("CorrectMultipleCountries: Deleting from Countries");
                conn.DeleteLocalRecord("Countries", "cntr_code", null, "cntr_code > 220");
                Log.WriteLine("CorrectMultipleCountries: " + count + " customers updated.");

            }
            catch (Exception exc)
            {
                Log.Exc(exc);
                throw;
            }
        }

        public static void Correct1_03_10b(string cstring)
        {
            var v = VersionUtils.FormatVersion(Deployment.GetInstalledVersion(cstring, true), false);
            if (v == "1.03.10.2" || v == "1.03.10")
            {
                conn.ExecuteScript(@"
          ALTER TABLE [Messages]
          ADD mess_lang nvarchar(10) null");
            }

        }

        /// <summary>
        /// Turns on query logging, then picks visible invoices with a positive dtax whose app
        /// version is null or sorts before "1.07.69" as a string. On their visible items it sets
        /// both withheld columns to net × DtaxPerc / 100, so net 200 at 20 gives 40.
        /// </summary>
        public static void UpdateWithheldAmountOnInvItemsFromDTax(string cstring)
        {
            Configuration.SetLogQueries(true);

            var invoices = conn.ORMListObject<Invoice>(@"    invi_visible = 1
        AND   invi_dtax > 0
        AND   (invi_appversion is null OR invi_appversion < '" + "1.07.69" + "')");

            foreach (var inv in invoices)
            {
                conn.ExecuteScript(@"UPDATE    [InvoiceItems]
          SET         invt_withheldamount = (invt_net * @inv_dtax / 100),
                      invt_withheldamountfinal = (invt_net * @inv_dtax / 100)
          WHERE       invt_visible = 1
          AND         invi_code = @invi_code",null,false,new[] { conn.Db.DbParameter("@inv_dtax", inv.DtaxPerc), conn.Db.DbParameter("@invi_code", inv.Code) });
            }
        }
    }
}
