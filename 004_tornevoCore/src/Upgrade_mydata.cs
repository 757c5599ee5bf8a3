/*
 * Upgrade steps that seed myDATA-related reference data. Upgrade_mydata_1_06 merges fixed code
 * lists into one array and hands it to Deployment.UpdateLOVRecords. The other three steps clear
 * the static ConnBase.schemas collection, open a ConnContext and begin a transaction. They then
 * create or look up voucher types and items through SupportCore2 and link allowed items before
 * committing. Each step addresses rows by fixed numeric ids and takes its connection string either
 * directly or from ConnBase.GetCS.
 */
using tornevo.Core.API;
using tornevo.Core.API.Admin;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.Sql;
using System;
using System.Linq;
using System.Web;
using alneria.Connectivity;

namespace tornevo.Core
{
    public class Upgrade_mydata
    {
        public static Result Upgrade_mydata_1_06(ConnBase conn)
        {
            // Each list key is the enum member name plus a suffix, so MyDataListTypesEnum.Withheld
            // gives "Withheld_mydata".
            var valvatExem = MyDataListTypesEnum.VatExemption.ToString() + "_mydata";
            var valwith = MyDataListTypesEnum.Withheld.ToString() + "_mydata";
            var valOtherTax = MyDataListTypesEnum.OtherTaxes.ToString() + "_mydata";
            var valfees = MyDataListTypesEnum.Fees.ToString() + "_mydata";
            // Each tuple is (list key, code, Greek description, English description, optional
            // decimal). The decimal is null where no fixed value is given, and it is 0.10 for fee
            // codes 13 and 14, for example.
            var VatExemptionrecs = new[]
            {
                  //--Values of Tax Free – VatExemption
            (valvatExem, "28", "Χωρίς ΦΠΑ – άρθρο 24 περ. β' παρ.1 του Κώδικα ΦΠΑ, (Tax Free)", "Without VAT - Article 24 (b) (1) of the VAT Code (Tax Free)", (decimal?)null),
            (valvatExem, "29", "Χωρίς ΦΠΑ – άρθρο 47β, του Κώδικα ΦΠΑ (OSS μη ενωσιακό καθεστώς)", "Without VAT - Article 47b of the VAT Code (OSS non-EU scheme)", (decimal?)null),
            (valvatExem, "30", "Χωρίς ΦΠΑ – άρθρο 47γ, του Κώδικα ΦΠΑ (OSS ενωσιακό καθεστώς)", "Without VAT - Article 47c of the VAT Code (OSS EU scheme)", (decimal?)null),
            (valvatExem, "31", "Χωρίς ΦΠΑ – άρθρο 47δ του Κώδικα ΦΠΑ (IOSS)", "Excluding VAT - Article 47d of the VAT Code (IOSS)", (decimal?)null),
            };
            //--Values of Withholding – Withheld
            var Withheldrecs = new[]
            {
            (valwith, "18", "Παρακράτηση Φόρου Μερίσματα περ.α παρ. 1 αρ. 64 ν. 4172/2013", "Withholding Tax on Dividends para.a par. 1 no. 4172/2013", (decimal?)0.05),
            };
            //--Values of Other Taxes – OtherTaxes   
            var OtherTaxes = new[]
            {
            (valOtherTax, "19", "ΕΦΚ", "Special consumption tax", (decimal?)null)
            };
            //-- Values of Fees - Fees
            var Fees = new[]
            {
            (valfees, "13", "Για μηνιαίο λογαριασμό κάθε σύνδεσης (10%)", "For monthly bill of each connection (10%)", (decimal?)0.10),
            (valfees, "14", "Τέλος καρτοκινητής επί της αξίας του χρόνου ομιλίας (10%)", "Prepaid fee on the value of airtime (10%)", (decimal?)0.10),
            (valfees, "15", "Τέλος κινητής και καρτοκινητής για φυσικά πρόσωπα ηλικίας 15 έως και 29 ετών (0%)", "Mobile and prepaid fees for individuals aged 15 to 29 (0%)", (decimal?)0.00),
            (valfees, "16", "Εισφορά προστασίας περιβάλλοντος πλαστικών προϊόντων 0,04 λεπτά ανά τεμάχιο [άρθρο 4 ν. 4736/2020]", "Environmental protection levy on plastic products 0.04 cents per piece [Article 4 of Law 4736/2020]", (decimal?)null),
            (valfees, "17", "Τέλος ανακύκλωσης 0,08 λεπτά ανά τεμάχιο [άρθρο 80 ν. 4819/2021]", "Recycling fee 0.08 cents per piece [Article 80 of Law 4819/2021]", (decimal?)null),
            (valfees, "18", "Τέλος διαμονής παρεπιδημούντων", "Visitors' residence tax", (decimal?)null),
            (valfees, "19", "Tέλος επί των ακαθάριστων εσόδων των εστιατορίων και συναφών καταστημάτων", "Tax on the gross receipts of restaurants and similar establishments", (decimal?)null),
            (valfees, "20", "Τέλος επί των ακαθάριστων εσόδων των κέντρων διασκέδασης", "Tax on the gross receipts of entertainment centres", (decimal?)null),
            (valfees, "21", "Τέλος επί των ακαθάριστων εσόδων των καζίνο", "Tax on the gross revenue of casinos", (decimal?)null),
            (valfees, "22", "Λοιπά τέλη επί των ακαθάριστων εσόδων", "Other charges on gross revenue", (decimal?)null)
            };
            // Union compares the value tuples field by field, so identical rows are sent once. The
            // combined array is written against the connection's string, with the Skip option for
            // records that already exist.
            Result r = Deployment.UpdateLOVRecords(VatExemptionrecs.Union(Withheldrecs)
                .Union(OtherTaxes)
                .Union(OtherTaxes)
                .Union(Fees).ToArray(), Deployment.IfRecordExistsEnum.Skip, conn.GetCS());
            return r;
        }

        public static void Upgrade_mydata_1_06_C(string cstring)
        {
            Result r = new Result();

            ConnBase.schemas.Clear();
            using (ConnContext c = new ConnContext())
            {
                c.BeginTransaction();

                //ΝΕΑ ΣΕΙΡΑ ΣΤΟΙΧΕΙΑ ΕΝΟΤΗΤΑ (Ι
                int[] vts = new[] { 505, 586, 596 };
                // The three numbers are passed as-is to SupportCore2. When the call reports
                // Finished, each returned pair supplies a voucher type (Item1) and a single id
                // (Item2) for AssignSameAllowedItems.
                var r2 = SupportCore2.CreateVoucherType_ParalipsisAutotimologisis(cstring, vts);
                if (r2.Finished)
                {
                    foreach (var item in r2.Object)
                    {
                        SupportCore2.AssignSameAllowedItems(item.Item1, new int[] { item.Item2 }, cstring);
                    }
                }
                // Commit runs whether or not r2 finished, and an exception thrown inside the block
                // skips it.
                c.Commit();
            }
        }

        public static void Upgrade_mydata_2_01_47(string cs)
        {
            Result r = new Result();
            ConnBase.schemas.Clear();
            using (ConnContext c = new ConnContext())
            {
                c.BeginTransaction();
                
                // Rows for item codes 170 and 171 are removed from Items and InvoiceTypeItems
                // before the new items are created.
                Configuration.conn.DeleteLocalRecord("Items", "item_code", null, "item_code in (170, 171)", false, false, false, false, cs);
                Configuration.conn.DeleteLocalRecord("InvoiceTypeItems", "itit_visible", null, "item_code in (170, 171)", false, false, false, false, cs);
               
                var ic1 = SupportCore2.CreateItemCategory_LoipaPlhrorEsodwn(cs);
                var itm1 = SupportCore2.CreateItem_1000_09_01(cs);
                var itm2 = SupportCore2.CreateItem_1000_09_02(cs);
                // Both items and the voucher type come from the Object of their creation results,
                // and AssignAllowedItems links the two items to that voucher type.
                var items = new Item[] { itm1.Object, itm2.Object };
                var vt = SupportCore2.CreateVoucherType_11_3_LogTakt(cs, 589);


                var vouchertype = vt.Object;
                var ri3 = SupportCore2.AssignAllowedItems(vouchertype, items, cs, null);

                c.Commit();
            }
        }




        /// <summary>
        /// Loads voucher type 645 and gives it the same allowed items as id 643 through
        /// AssignSameAllowedItems. The returned Result is a fresh instance and does not report what
        /// the step did.
        /// </summary>
        public static Result Upgrade_mydata_1_06_B(ConnBase conn)
        {
            Result r = new Result();
            string cs = conn.GetCS();
            ConnBase.schemas.Clear();

            using (ConnContext c = new ConnContext())
            {
                c.BeginTransaction();

                //ΤΙΜΟΛΟΓΙΟ ΑΓΟΡΑΣ (ΤΡΙΤΩΝ)
                var Invoicevt = conn.ORMObject<VoucherType>(645, cs);
                SupportCore2.AssignSameAllowedItems(Invoicevt, new int[] { 643 }, cs);
                c.Commit();
            }

            return r;
        }
    }
}
