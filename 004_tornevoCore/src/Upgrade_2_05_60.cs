/*
 * Adds two columns to the TLK_DataMigrations table as the 2.05.60 upgrade. The master single-db
 * entry point hands off to the global data entry point. That entry point runs the statically built
 * task GlobalData_2_05_60, which holds one common step whose delegate calls UpdateTable on the
 * connection it is given.
 */
using alneria.API.DBTasks.Upgrade;

namespace tornevo.Core;

public class Upgrade_2_05_60 : Upgrade
{
    [UpgradeMasterSingleDb("2.05.60")]
    public static void Upgrade_Master_2_05_60(string cs)
    {
        Upgrade_Source_2_05_60(cs);
    }

    [UpgradeGlobalDataAttribute("2.05.60")]
    public static void Upgrade_Source_2_05_60(string cs)
    {
        var res = new API.Result();

        if (GlobalData_2_05_60 is UpgradeDataGlobalData checkDataDefs)
        {
            // The task is configured before Start and ExecuteAll run. ValidateResultBase comes
            // last so the outcome of the executed steps is folded into res. Every upgrade class
            // here uses this same order.
            checkDataDefs.StopOnCheckError = true;
            checkDataDefs.Start();
            checkDataDefs.ExecuteAll(cs);
            checkDataDefs.ValidateResultBase(res);
        }
    }

    private static tornevo.Core.API.Result UpdateTable(alneria.Connectivity.ConnBase conn)
    {
        var res = new API.Result();

        // Each AddDbTableColumn result is checked in turn, and the first error returns res at
        // once. So dbmi_details_savebalances is not attempted when adding dbmi_details_exclude
        // failed.
        if (res.Check(conn.AddDbTableColumn("TLK_DataMigrations", "dbmi_details_exclude", conn.TypeDecl_Text(true, 200)), null).HasErrors) return res;
        if (res.Check(conn.AddDbTableColumn("TLK_DataMigrations", "dbmi_details_savebalances", conn.TypeDecl_Bool(true, false)), null).HasErrors) return res;

        return res;
    }

    /// <summary>
    /// Built by a static initializer and named after Upgrade_Source_2_05_60 through nameof. The
    /// step's lambda ignores its step argument and only forwards the connection.
    /// </summary>
    private static UpgradeTask GlobalData_2_05_60 = new UpgradeDataGlobalData(nameof(Upgrade_Source_2_05_60), new UpgradeStepBase[]
    {
        new UpgradeStepCommon
            ("Add TLK_DataMigration columns", "Adds more columns to TLK_DataMigration table",
                (alneria.Connectivity.ConnBase conn, UpgradeStepBase step) =>
                {
                    return UpdateTable(conn);
                })
    });
}
