/*
 * Inserts or replaces twenty item records and links each one to an invoice type, as a single
 * global-data upgrade step. On a master database, the Items and InvoiceTypeItems tables are then
 * refreshed. The static task GlobalData_2_04_71 holds one step, which calls UpdateItems_ESAETA
 * with fixed category and invoice-type codes. Upgrade_Source_2_04_71 starts that task, runs all
 * its steps against the given connection string and validates the result. Upgrade_Master_2_04_71
 * reloads both tables by their key columns.
 */
namespace tornevo.Core;

using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System.Data;
using System.Data.Common;
using System.Linq.Expressions;
using System.Resources;
using System.Xml.Serialization;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;

public class Upgrade_2_04_71 : Upgrade
{
    /// <summary>
    /// One-step task used by Upgrade_Source_2_04_71. The step takes the connection string from its
    /// connection and passes 255, 139 and 658 as new_item_category_books, item_category_0 and
    /// vtyp_code, in that order.
    /// </summary>
    public static UpgradeTask GlobalData_2_04_71 = new UpgradeDataGlobalData(nameof(Upgrade_Source_2_04_71), [
        new UpgradeStepCommon("new items for ESAETA", "New items for ESAETA", (conn, upgstep) =>
        {
            return UpdateItems_ESAETA(conn.GetCS(), 255, 139, 658);
        }),
        ]);
    [UpgradeGlobalData("2.04.71")]
    public static void Upgrade_Source_2_04_71(string cs)
    {
        var task = GlobalData_2_04_71;
        // The later upgrades in this set use StopOnCheckError true; this task runs with it false.
        task.StopOnCheckError = false;
        task.Start();
        var result = task.ExecuteAll(cs);
        task.ValidateResultBase(result);
    }

    /// <summary>
    /// Writes the fixed item list in order, giving each entry its own item_code and codename, and
    /// links each item to invoice type vtyp_code. The returned Result is created empty, and no step
    /// adds to it.
    /// </summary>
    internal static Result<Item> UpdateItems_ESAETA(string cs, int new_item_category_books, int item_category_0, int vtyp_code)
    {
        var r = new Result<Item>();

        var conn = Configuration.conn;
        var mpl = new List<DbParameter[]>();

        // item_code and the codename suffix each go up by one per entry. The first entry gets
        // item_code 192 and codename '1000-02-68'; the twentieth gets 211 and '1000-02-87'.
        int itemcode = 192;
        var prefix = "1000-02-";
        int typcode = 68;

        // Each tuple holds a description, a unit price and the value written to
        // item_mydata_taxcategory. That last value repeats across entries (181 to 185, 735 and
        // 736, 738 and 739 each appear more than once), so it does not identify an item.
        var ls = new (string desc, decimal price, int typcode)[]{
            ("Κύρια ξενοδοχειακά καταλύματα 1-2 αστέρων 4ος με 10ος", 2.00M, 181),
            ("Κύρια ξενοδοχειακά καταλύματα 3 αστέρων 4ος με 10ος", 5.00M, 182),
            ("Κύρια ξενοδοχειακά καταλύματα 4 αστέρων 4ος με 10ος", 10.00M, 183),
            ("Κύρια ξενοδοχειακά καταλύματα 5 αστέρων 4ος με 10ος", 15.00M, 184),
            ("Ενοικιαζόμενα επιπλωμένα δωμάτια - διαμερίσματα 4ος με 10ος", 2.00M, 185),
            ("Ακίνητα που διατίθενται μέσω βραχυχρόνιας μίσθωσης 4ος με 10ος", 8.00M, 735),
            ("Μονοκατοικίες άνω των 80 τ.μ. 4ος με 10ος", 15.00M, 736),
            ("Αυτοεξυπηρετούμενα καταλύματα - τουριστικές επιπλωμένες επαύλεις (βίλες) ος με 10ος", 15.00M, 737),
            ("Αυτοεξυπηρετούμενα καταλύματα - τουριστικές επιπλωμένες κατοικίες με πιφάνεια <80 τ.μ. 4ος με 10ος", 8.00M, 735),
            ("Αυτοεξυπηρετούμενα καταλύματα - τουριστικές επιπλωμένες κατοικίες με πιφάνεια ≥80 τ.μ. 4ος με 10ος", 15.00M, 736),
            ("Κύρια ξενοδοχειακά καταλύματα 1-2 αστέρων 11ος με 3ος", 0.50M, 181),
            ("Κύρια ξενοδοχειακά καταλύματα 3 αστέρων 11ος με 3ος", 1.50M, 182),
            ("Κύρια ξενοδοχειακά καταλύματα 4 αστέρων 11ος με 3ος", 3.00M, 183),
            ("Κύρια ξενοδοχειακά καταλύματα 5 αστέρων 11ος με 3ος", 4.00M, 184),
            ("Ενοικιαζόμενα επιπλωμένα δωμάτια - διαμερίσματα 11ος με 3ος", 0.50M, 185),
            ("Ακίνητα που διατίθενται μέσω βραχυχρόνιας μίσθωσης 11ος με 3ος", 2.00M, 738),
            ("Μονοκατοικίες άνω των 80 τ.μ. 11ος με 3ος", 4.00M, 739),
            ("Αυτοεξυπηρετούμενα καταλύματα - τουριστικές επιπλωμένες επαύλεις (βίλες) 1ος με 3ος", 4.00M, 740),
            ("Αυτοεξυπηρετούμενα καταλύματα - τουριστικές επιπλωμένες κατοικίες με πιφάνεια <80 τ.μ. 11ος με 3ος", 2.00M, 738),
            ("Αυτοεξυπηρετούμενα καταλύματα - τουριστικές επιπλωμένες κατοικίες με επιφάνεια ≥80 τ.μ. 11ος με 3ος", 4.00M, 739),
        };


        // Update Items
        foreach (var v in ls)
        {
            // item_codename and item_intcode are built from the running counter typcode, not from
            // the tuple's typcode. The tuple's typcode only feeds item_mydata_taxcategory.
            DbParameter[] pars = {
            conn.Db.DbParameter("@item_internal", true),
            conn.Db.DbParameter("@item_codename", prefix + typcode),
            conn.Db.DbParameter("@item_intcode", prefix + typcode),
            conn.Db.DbParameter("@item_desc", v.desc),
            conn.Db.DbParameter("@item_ignoreautocodename", true),
            conn.Db.DbParameter("@item_unitvalue", v.price, SqlDbType.Decimal),
            conn.Db.DbParameter("@item_category_books", new_item_category_books),
            conn.Db.DbParameter("@item_category_0", item_category_0),
            conn.Db.DbParameter("@item_fpa", 4),
            conn.Db.DbParameter("@item_usedefaultfpa", false),
            conn.Db.DbParameter("@item_mydata_taxcategory", v.typcode),
        };

            // The row to replace is chosen by a filter built from the counter, for example
            // 'item_code = 192' for the first entry.
            conn.InsertOrReplaceRecord(cs, "Items", pars, "item_code = " + itemcode, "@item_visible");

            // InvoiceTypeItems
            DbParameter[] itit_pars = { conn.Db.DbParameter("@lval_code", vtyp_code), conn.Db.DbParameter("@item_code", itemcode), };
            // The filter joins both parameters with AND, so a link is matched by its invoice type
            // and item pair; itit_code is named as the primary key.
            conn.InsertOrReplaceRecord(cs, "InvoiceTypeItems", itit_pars, conn.Db.ToSqlClause(itit_pars, " AND "), primarykey: "itit_code");

            itemcode++;
            typcode++;
        }

        return r;
    }


    [UpgradeMasterSingleDb("2.04.71")]
    public static void Upgrade_Master_2_04_71(string cs)
    {
        var task = GlobalData_2_04_71;

        // Items is refreshed before InvoiceTypeItems, keyed on item_code and itit_code
        // respectively.
        conn.UpdateMasterTable("Items", "item_code", cs);
        conn.UpdateMasterTable("InvoiceTypeItems", "itit_code", cs);
    }
}
