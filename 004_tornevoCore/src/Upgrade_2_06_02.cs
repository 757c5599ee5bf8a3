/*
 * Adds the invi_isnotdeliverynote column to Invoices for 2.06.02. The master entry point and the
 * global data entry point both end up in the once-per-database method. That method runs the single
 * task GlobalData_2_06_02_Invoices_IsNotDeliveryNote through the Start, ExecuteAll,
 * ValidateResultBase sequence.
 */
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;

namespace tornevo.Core;

public class Upgrade_2_06_02 : Upgrade
{
    [UpgradeMasterSingleDb("2.06.02")]
    public static void Upgrade_Master_2_06_02(string cs)
    {
        Upgrade_OncePerDb_2_06_02(cs);
    }

    [UpgradeOncePerDb("2.06.02")]
    public static void Upgrade_OncePerDb_2_06_02(string cs)
    {
        var res = new API.Result();

        var steps = new UpgradeTask[]
        {
            GlobalData_2_06_02_Invoices_IsNotDeliveryNote,
        };

        foreach (var s in steps)
        {
            s.StopOnCheckError = true;
            s.Start();
            s.ExecuteAll(cs);
            s.ValidateResultBase(res);
        }
    }

    [UpgradeGlobalDataAttribute("2.06.02")]
    public static void Upgrade_Source_2_06_02(string cs)
    {
        // Delegating here makes the global data path do exactly the same column work as the
        // once-per-database path.
        Upgrade_OncePerDb_2_06_02(cs);
    }

    private static tornevo.Core.API.Result AddInvoiceIsNotDeliveryNote(ConnBase conn)
    {
        var res = new API.Result();

        // The column is declared with TypeDecl_Bool(true, false), the same arguments used for
        // dbmi_details_savebalances in the 2.05.60 upgrade. The first error returns res unchanged.
        if (res.Check(conn.AddDbTableColumn("Invoices", "invi_isnotdeliverynote", conn.TypeDecl_Bool(true, false))).HasErrors) return res;

        return res;
    }

    private static UpgradeTask GlobalData_2_06_02_Invoices_IsNotDeliveryNote = new UpgradeDataGlobalData("GlobalData_2_06_02_Invoices_IsNotDeliveryNote", new UpgradeStepBase[]
    {
        new UpgradeStepCommon
            ("Adds invi_isnotdeliverynote column", "Adds invi_isnotdeliverynote column in Invoices table",
                (alneria.Connectivity.ConnBase conn, UpgradeStepBase step) =>
                {
                    return AddInvoiceIsNotDeliveryNote(conn);
                }),
    });

}
