/*
 * Adds reverse delivery note support and dispatch date and time to invoices for 2.05.99. Three
 * static tasks are defined. One adds invi_reversedeliverynotepurpose, one adds invi_dispatch_date
 * and invi_dispatch_time, and one defines five list-of-values entries for
 * reversedeliverynote_purpose. The once-per-database method runs the two column tasks. The global
 * data method runs the list-of-values task first and then the same two column tasks. The master
 * entry point runs the once-per-database method and then refreshes the LOVValue and Message master
 * tables.
 */
using tornevo.Core.ORM.Model;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;

namespace tornevo.Core;

public class Upgrade_2_05_99 : Upgrade
{
    [UpgradeMasterSingleDb("2.05.99")]
    public static void Upgrade_Master_2_05_99(string cs)
    {
        Upgrade_OncePerDb_2_05_99(cs);
        // The master tables are refreshed only after the column tasks of the once-per-database
        // method have run. LOV values are refreshed first, then messages.
        Configuration.conn.UpdateMasterTable<ORM.Model.LOVValue>(cs);
        Configuration.conn.UpdateMasterTable<ORM.Model.Message>(cs);
    }

    [UpgradeOncePerDb("2.05.99")]
    public static void Upgrade_OncePerDb_2_05_99(string cs)
    {
        var res = new API.Result();

        var steps = new UpgradeTask[]
        {
            GlobalData_2_05_99_Invoices_ReverseDeliveryNotePurpose,
            GlobalData_2_05_99_Invoices_DispatchDateAndTime
        };

        // Each task is configured, started, executed against cs and validated into the shared res.
        // The tasks run one after another in array order.
        foreach (var s in steps)
        {
            s.StopOnCheckError = true;
            s.Start();
            s.ExecuteAll(cs);
            s.ValidateResultBase(res);
        }
    }

    [UpgradeGlobalDataAttribute("2.05.99")]
    public static void Upgrade_Source_2_05_99(string cs)
    {
        var res = new API.Result();

        // The list-of-values task comes first. The two column tasks after it are the same static
        // instances that Upgrade_OncePerDb_2_05_99 runs.
        var steps = new UpgradeTask[]
        {
            GlobalData_2_05_99_ReverseDeliveryNotePurpose,
            GlobalData_2_05_99_Invoices_ReverseDeliveryNotePurpose,
            GlobalData_2_05_99_Invoices_DispatchDateAndTime
        };

        foreach (var s in steps)
        {
            s.StopOnCheckError = true;
            s.Start();
            s.ExecuteAll(cs);
            s.ValidateResultBase(res);
        }
    }

    private static tornevo.Core.API.Result AlterInvoiceTableForReverse(ConnBase conn)
    {
        var res = new API.Result();

        // Adds one int column to Invoices. The Result is returned as is and carries no errors when
        // the column was added.
        if (res.Check(conn.AddDbTableColumn("Invoices", "invi_reversedeliverynotepurpose", conn.TypeDecl_Int(true))).HasErrors) return res;

        return res;
    }

    private static tornevo.Core.API.Result AddInvoiceDispatchDateAndTime(ConnBase conn)
    {
        var res = new API.Result();

        // The time column is attempted only when adding invi_dispatch_date raised no error. Date
        // and time live in two separate columns, one declared as DateTime and one as Timespan.
        if (res.Check(conn.AddDbTableColumn("Invoices", "invi_dispatch_date", conn.TypeDecl_DateTime(true))).HasErrors) return res;
        if (res.Check(conn.AddDbTableColumn("Invoices", "invi_dispatch_time", conn.TypeDecl_Timespan(true))).HasErrors) return res;

        return res;
    }

    /// <summary>
    /// Named with a string literal equal to the field name rather than through nameof. Its single
    /// step hands the connection to AlterInvoiceTableForReverse.
    /// </summary>
    private static UpgradeTask GlobalData_2_05_99_Invoices_ReverseDeliveryNotePurpose = new UpgradeDataGlobalData("GlobalData_2_05_99_Invoices_ReverseDeliveryNotePurpose", new UpgradeStepBase[]
    {
        new UpgradeStepCommon
            ("Add Invoices column for reverse", "Adds invi_reversedeliverynotepurpose column in Invoices table",
                (alneria.Connectivity.ConnBase conn, UpgradeStepBase step) =>
                {
                    return AlterInvoiceTableForReverse(conn);
                }),
    });

    private static UpgradeTask GlobalData_2_05_99_Invoices_DispatchDateAndTime = new UpgradeDataGlobalData("GlobalData_2_05_99_Invoices_DispatchDateAndTime", new UpgradeStepBase[]
    {
        new UpgradeStepCommon
            ("Add Invoices columns for dispatch", "Adds invi_dispatch_* columns in Invoices table",
                (alneria.Connectivity.ConnBase conn, UpgradeStepBase step) =>
                {
                    return AddInvoiceDispatchDateAndTime(conn);
                })
    });

    /// <summary>
    /// Holds five entries of list reversedeliverynote_purpose. Each has a code, an English
    /// description, two nulls, and Greek and English labels. MyDataCode runs from "1" for
    /// notobliged to "5" for reversal_obligation, in declaration order.
    /// </summary>
    private static UpgradeTask GlobalData_2_05_99_ReverseDeliveryNotePurpose = new UpgradeDataGlobalData("GlobalData_2_05_99_ReverseDeliveryNotePurpose", new UpgradeStepBase[]
    {
        new UpgListOfValues("notobliged", "Not obliged to issue", null, null, "reversedeliverynote_purpose", "μη υποχρ.", "not obliged", "Μη υπόχρεος εκδότης") { MyDataCode = "1" },
        new UpgListOfValues("nonissue", "Refusal of issue/non-issue due to clerical error", null, null, "reversedeliverynote_purpose", "μη έκδοση", "non-issue", "Άρνηση έκδοσης/εκ παραδρομής μη έκδοση") { MyDataCode = "2" },
        new UpgListOfValues("intracommunity", "Intra-community acquisition", null, null, "reversedeliverynote_purpose", "ενδ απόκτ", "intra-comm acq", "Ενδοκοινοτική απόκτηση") { MyDataCode = "3" },
        new UpgListOfValues("thirdcountry", "Third country acquisition", null, null, "reversedeliverynote_purpose", "αποκτ 3η χωρα", "3rd cntry acq", "Απόκτηση τρίτη χώρα") { MyDataCode = "4" },
        new UpgListOfValues("reversal_obligation", "Reversal of obligation", null, null, "reversedeliverynote_purpose", "αντ υποχρ", "reversal obl", "Αντιστροφή υποχρέωσης") { MyDataCode = "5" },
    });

}
