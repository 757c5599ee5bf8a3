/*
 * Creates a new sales voucher type copied from an existing one, a child item category, and
 * eighteen fee items that are linked to the new voucher type. GlobalData_2_02_35 declares the
 * three steps with their codes. Upgrade_Source_2_02_35 reads those codes back from the steps and
 * runs each step through its creator method, in a fixed order: voucher type, then category, then
 * items. It returns at the first step whose checked result is not finished. Upgrade_Master_2_02_35
 * refreshes common voucher-type and item data around the task's master-data pass. The public task
 * field is reused by Upgrade_2_02_39.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Linq;

using System.Collections.Concurrent;
using System.Linq.Expressions;

using alneria.API;
using alneria.API.DBTasks;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;
using tornevo.Core;
using tornevo.Core.API.DBTasks;
using tornevo.Core.ORM.Model;
using tornevo.Core.API;

using System.ServiceModel;
using System.ServiceModel.Description;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using NotImplementedException = System.NotImplementedException;
using NotSupportedException = System.NotSupportedException;
using Amazon.Lambda.APIGatewayEvents;
using DevExpress.XtraPrinting.Drawing;

namespace tornevo.Core
{
	public class Upgrade_2_02_35 : Upgrade
	{
        /// <summary>
        /// Step parameters are the single source of the codes that Upgrade_Source_2_02_35 later
        /// passes to the creators: 658 as the copy source, 583 as the new voucher type, and 139 as
        /// the new category under parent 255. Upgrade_2_02_39 reuses this same field, so editing a
        /// step here changes that upgrade too.
        /// </summary>
        public static UpgradeTask GlobalData_2_02_35 = new UpgradeDataGlobalData(nameof(Upgrade_Source_2_02_35),
           // Step 01: VoucherType ESAETA
            new UpgNewVoucherType("ESAETA",
              copyfrom: 658,
              vtyp_newcode: 583
            ),

            // Step 02: Item_Category i.e ( ΦΠΑ/Κατηγορία ειδους )
            new UpgNewItemCategory("Τέλος Ανθεκτ.Κλ.Αλ",
                icat_parent_code: 255,
                icat_newcode: 139
            ),

            // Step 03: Items
            new UpgCreateItems("ESAETA items",
                item_category0: 255,
                item_category_books: 139,
                vtyp_code: 658
			)
		);

        [UpgradeGlobalData(dbVersion: "2.02.35")]
		public static void Upgrade_Source_2_02_35(string cs)
		{
            UpgradeTask G = GlobalData_2_02_35;
            // With this flag set, and with the early returns below, a failing step ends the
            // upgrade before any later step writes data.
            G.StopOnCheckError = true;
			G.Start();

            Result r = new Result();

            var c = Configuration.conn; // -V3007


            // Each step type appears exactly once in the task, so each lookup by type finds one
            // step.
            UpgNewVoucherType vtyp_create = G.GetStep<UpgNewVoucherType>();
            UpgNewItemCategory icat_create = G.GetStep<UpgNewItemCategory>();
            UpgCreateItems items_create = G.GetStep<UpgCreateItems>();

            var vtyp_copyfrom = vtyp_create.Copyfrom;
            // NewCode is nullable, and .Value throws InvalidOperationException when it is null. In
            // that case the method stops here, before anything is written.
            int vtyp_newcode = vtyp_create.NewCode.Value;

            int icat_newcode = icat_create.NewCode.Value;
            int icat_parent_code = icat_create.ParentCode.Value;


            // r.Check records the step's result. If it is not finished, the method returns without
            // creating the category or items and without reaching ValidateResultBase.
            var res1 = r.Check(vtyp_create.Execute(cs, () => CreateVoucherType_ESAETA(cs, vtyp_copyfrom.Value, vtyp_newcode)));
            if (!res1.Finished) return;
            

            // This runs after the new voucher type exists and before the category and items that
            // are built against it.
            Upgrade.ResetVoucherTypesItems();
            var res2 = r.Check(icat_create.Execute(cs, () => CreateItemCategory_255(cs, icat_newcode, icat_parent_code)));
            if (!res2.Finished) return;


            // This step must come last: each item is stored with the new category and its parent,
            // and is linked to vtyp_newcode.
            var res3 = r.Check(items_create.Execute(cs, () => CreateItems_ESAETA(cs, icat_newcode, icat_parent_code, vtyp_newcode)));
            if (!res3.Finished) return;

			// Only reached when all three steps finished.
			G.ValidateResultBase(r);
            
		}

        /// <summary>
        /// Refreshes the common voucher-type and item data, applies the task's master data, and
        /// then resets, in that order.
        /// </summary>
        [UpgradeMasterSingleDb(dbVersion: "2.02.35")]
        public static void Upgrade_Master_2_02_35(string cs)
        {
            UpgradeTask G = GlobalData_2_02_35;

            UpgNewItemCategory icat_step = G.GetStep<UpgNewItemCategory>();
            int? item_category_0 = icat_step.NewCode;

            UpgNewVoucherType voucher_step = G.GetStep<UpgNewVoucherType>();
            int? vtyp_code = voucher_step.NewCode;

            var c = Configuration.conn; // -V3007
            Upgrade.Upgrade_Master_Common_VoucherTypesItems(cs);
            G.UpgradeMasterData(cs);
            Upgrade.ResetVoucherTypesItems();
		}

		/// <summary>
		/// Builds the new voucher type by loading the type with code vtyp_code_from, copying it,
		/// and overriding most settings to make a sales document. It then creates the type through
		/// VoucherTypes.Create with the optional newcode. On success the returned Object is
		/// reloaded from the database.
		/// </summary>
		public static Result<VoucherType> CreateVoucherType_ESAETA(string cstring, int vtyp_code_from, int? newcode = null)
		{
            Result<VoucherType> r = new();
            var c = Configuration.conn;

            VoucherType vtype01 = c.ORMObject<VoucherType>(vtyp_code_from, null, false);
			
            VoucherType vtype = vtype01.Copy(true); // deep copy

            // The copied code is replaced with -1; the intended code travels separately as newcode
            // to VoucherTypes.Create.
            vtype.Code = -1;
            vtype.Visible = true;

            // This drops the source's cancel and credit voucher links, so the copy does not point
            // at the source's related types.
            vtype.vtyp_cancel_voucher = null;
            vtype.vtyp_credit_voucher = null;
			// The copy's sort order becomes the source's order plus 10; for example, 30 becomes
			// 40.
			vtype.vtyp_order += 10;

            vtype.IsSales = true;
            vtype.TransactionToCustomer = TransactionTypeEnum.Debit;
            // When the source's stored tax-only code is null, the copy gets
            // TransactionTypeEnum.None; otherwise the stored int is cast to the enum.
            vtype.TransactionToTaxOnly = (TransactionTypeEnum)(vtype01.TransactionToTaxOnlyCode ?? (int)TransactionTypeEnum.None);
            vtype.MyDataInvoiceType = ORM.Model.myDATA.InvoiceType.Item82;
            vtype.MyDataInvoiceTypeInEU = ORM.Model.myDATA.InvoiceType.Item82;
            vtype.MyDataInvoiceTypeNonEU = ORM.Model.myDATA.InvoiceType.Item82;

            vtype.HasMachine = true;
            vtype.ShowCustomer = true;
            vtype.HasManual = true;
            vtype.ManualHasCredit = true;
            vtype.IncludesPayments = IncludesPaymentEnum.Yes;

            // Retail type, salesperson display, private-individual permission, shipping purpose
            // and unit of measure are inherited from the source; the other flags in this block are
            // fixed values.
            vtype.ShowSalesPerson = vtype01.ShowSalesPerson;
            vtype.ShowShipTo = false;
            vtype.MakeShowFPAAnalysis = false;
            vtype.AllowIndividualPrivate = vtype01.AllowIndividualPrivate;
            vtype.IncludesDTax = false;
            vtype.DebitCustomer = false;
            vtype.AllowEmptyItems = AllowEmptyValuesEnum.NotPermitted;
            vtype.vtyp_machine_sign = MachineSignOptionEnum.NotApplicable;
            vtype.vtyp_retailtype = vtype01.vtyp_retailtype;
            vtype.IncludesTime = false;
            vtype.IncludesQuantities = true;
            vtype.vtyp_myfcategory = MYFCategoryEnum.None;
            vtype.DefaultShippingPurpose = vtype01.DefaultShippingPurpose;
            vtype.vtyp_unitmeas = vtype01.vtyp_unitmeas;

			var tprov = new VoucherTypeProvider(vtype,
				"Eιδικό στοιχείο Απόδειξης Είσπραξης τέλους ανθεκτικότητας στην κλιματική κρίση",
				"#Ειδικού στοιχείου απόδειξης είσπραξης τέλους ανθεκτικότητας στην κλιματική κρίση",
				"ΕΣΤΑ",
				"Πωλήσεις#Λοιπά Παραστατικά εσόδων",
				"Ακυρωτικό Εδ.Στ.Τέλους Ανθ. Κ.Α",
				"Πιστωτικό Εδ.Στ.Τέλους Ανθ. Κ.Α",
				"Receipt of climate resilience fee"
            );

            Result<VoucherType> vtyp_create_result = tornevo.Core.API.VoucherTypes.Create(tprov, cstring, false, newcode);

            // A failed create is returned unchanged. On success, the object is re-read by its
            // assigned Code through cstring, so callers get the stored row rather than the
            // in-memory copy.
            if (!vtyp_create_result.Finished)
                return vtyp_create_result;

            // Reaload
            vtyp_create_result.Object = Configuration.conn.ORMObject<VoucherType>("vtyp_code = " + vtyp_create_result.Object.Code, null, null, cstring, true, true, true, -1);

            return vtyp_create_result;
        }

        /// <summary>
        /// Writes the new category row directly, at level 2 under icat_parent_code, with internal
        /// code 1255 and order 99. It then reads the row back into ret.Object. No failure state is
        /// set on ret here.
        /// </summary>
        internal static Result<ItemCategory> CreateItemCategory_255(string cs, int icat_newcode, int icat_parent_code)
        {
            var c = Configuration.conn;
            Result<ItemCategory> ret = new();


            List<DbParameter> p01 = new();
            p01.AddRange(new DbParameter[]{
                c.Db.DbParameter("@icat_code", icat_newcode),
                c.Db.DbParameter("@icat_code_parent", icat_parent_code),
                c.Db.DbParameter("@icat_level", 2),
                c.Db.DbParameter("@icat_desc", "Τέλος Ανθεκτ.Κλ.Αλ"),
                c.Db.DbParameter("@icat_visible", 1),
                c.Db.DbParameter("@fpa_code", null),
                c.Db.DbParameter("@icat_internal", 1),
                c.Db.DbParameter("@icat_category", 1),
                c.Db.DbParameter("@icat_intcode", 1255),
                c.Db.DbParameter("@icat_fpabreakdown", 1),
                c.Db.DbParameter("@icat_desc2", null),
                c.Db.DbParameter("@icat_typebreakdown", 0),
                c.Db.DbParameter("@icat_order", 99),
                c.Db.DbParameter("@icat_onlyfpa", 0),
                c.Db.DbParameter("@icat_mydata_classcategory", null),
                c.Db.DbParameter("@icat_mydata_classtype", null),
                c.Db.DbParameter("@icat_deductible", 0)
            });


            // The match clause is icat_code = icat_newcode, so running this again addresses the
            // same row.
            c.InsertOrReplaceRecord(cs, "ItemCategories", p01.ToArray(), "icat_code = " + icat_newcode, "@icat_visible", IdentityInsert.No);

            ret.Object = c.ORMObject<ItemCategory>(icat_newcode, cs, true);
            return ret;
        }

        internal static Result<Item> CreateItems_ESAETA(string cs, int new_item_category_books, int item_category_0, int vtyp_code)
        {
            Result<Item> ret = new();

            var c = Configuration.conn; // -V3007

            List<DbParameter[]> p01 = new();

            // i supplies item codes and j the codename suffix, starting at 174 and 50. The 18
            // entries therefore get codes 174–191 and codenames 1000-02-50 through 1000-02-67.
            int i = 174;
            string temp = "1000-02-";
            int j = 50;
            // Each entry holds a description, the rate stored as the item's unit value, and the
            // myDATA tax category. The list has two groups of nine matching kinds, each with its
            // own rates. Several kinds share category 188.
            foreach (var rr in new (string item_name, decimal retention_rate, int myd_item_code)[]
            {
                ("Kύρια ξενοδοχειακά καταλύματα 1-2 αστέρων (3ος-10ος)", rr: 1.5m, 181),
                ("Kύρια ξενοδοχειακά καταλύματα 3 αστέρων (3ος-10ος)", rr: 3m, 182),
                ("Κύρια ξενοδοχειακά καταλύματα 4 αστέρων (3ος-10ος)", rr: 7m, 183),
                ("Kύρια ξενοδοχειακά καταλύματα 5 αστέρων (3ος-10ος)", rr: 10m, 184),
                ("Ενοικιαζόμενα επιπλωμένα δωμάτια - διαμερίσματα (3ος-10ος)", rr: 1.5m, 185),
                ("Ακίνητα που διατίθενται μέσω βραχυχρόνιας μίσθωσης (3ος-10ος)", rr: 1.5m, 188),
                ("Μονοκατοικίες κάτω των ογδόντα 80τ.μ (3ος-10ος)", rr: 1.5m, 188),
                ("Μονοκατοικίες άνω των ογδόντα 80τ.μ (3ος-10ος)", rr: 10m, 188),
                ("Tουριστικές επιπλωμένες επαύλεις (βίλες) (3ος-10ος)", rr: 10m, 188),

                ("Kύρια ξενοδοχειακά καταλύματα 1-2 αστέρων (11ος-2ος)", rr: 0.5m, 181),
                ("Kύρια ξενοδοχειακά καταλύματα 3 αστέρων (11ος-2ος)", rr: 1.5m, 182),
                ("Κύρια ξενοδοχειακά καταλύματα 4 αστέρων (11ος-2ος)", rr: 3m, 183),
                ("Kύρια ξενοδοχειακά καταλύματα 5 αστέρων (11ος-2ος)", rr: 4m, 184),
                ("Ενοικιαζόμενα επιπλωμένα δωμάτια - διαμερίσματα (11ος-2ος)", rr: 0.5m, 185),
                ("Ακίνητα που διατίθενται μέσω βραχυχρόνιας μίσθωσης (11ος-2ος)", rr: 0.5m, 188),
                ("Μονοκατοικίες κάτω των ογδόντα 80τ.μ (11ος-2ος)", rr: 0.5m, 188),
                ("Μονοκατοικίες άνω των ογδόντα 80τ.μ (11ος-2ος)", rr: 4m, 188),
                ("Tουριστικές επιπλωμένες επαύλει/βίλες (11ος-2ος)", rr: 4m, 188),
                
                }
            )
            {
                // Codename and internal code receive the same string. For the first entry that
                // string is 1000-02-50, with unit value 1.5 and tax category 181.
                DbParameter[] parameters = new DbParameter[]{
                    c.Db.DbParameter("@item_internal", true),
                    c.Db.DbParameter("@item_codename", temp + j),
                    c.Db.DbParameter("@item_intcode", temp + j),
                    c.Db.DbParameter("@item_desc", rr.item_name),
                    c.Db.DbParameter("@item_ignoreautocodename", true),
                    c.Db.DbParameter("@item_unitvalue", rr.retention_rate, SqlDbType.Decimal),
                    c.Db.DbParameter("@item_category_books", new_item_category_books),
                    c.Db.DbParameter("@item_category_0", item_category_0),
                    c.Db.DbParameter("@item_fpa", 4),
                    c.Db.DbParameter("@item_usedefaultfpa", false),
                    c.Db.DbParameter("@item_mydata_taxcategory", rr.myd_item_code),
                };

                // Existing rows are matched by item_code = i. For the first pass that means
                // item_code = 174.
                c.InsertOrReplaceRecord(cs, "Items", parameters.ToArray(), "item_code = " + i, "@item_visible", IdentityInsert.No);

                // Create entry in Items Type
                DbParameter[] item_types = new DbParameter[]{
                    c.Db.DbParameter("@lval_code", vtyp_code),
                    c.Db.DbParameter("@item_code", i)
                };
                 
                // The match clause is built from both link values joined with AND, so each
                // voucher-type/item pair is addressed separately.
                c.InsertOrReplaceRecord(cs, "InvoiceTypeItems", item_types, c.Db.ToSqlClause(item_types, " AND "), null, IdentityInsert.No, "itit_code");
                // Both counters advance together, so item code 174+n always pairs with suffix
                // 50+n.
                i += 1;
                j += 1;
            }

            // ret comes back without an Object; callers get only the Result itself.
            return ret;
        }
    }
}
