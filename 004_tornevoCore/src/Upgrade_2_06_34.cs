/*
 * Adds invi_otherentitycode to the invoice table for 2.06.34. The master entry point calls only
 * the once-per-database method, which runs Alter_Invoice. The global data entry point runs
 * GlobalData_2_06_34 in the usual Start, ExecuteAll, ValidateResultBase order.
 */
using tornevo.Core.API;
using tornevo.Core.PersistentData;
using alneria.API.DBTasks.Upgrade;

namespace tornevo.Core;

public class Upgrade_2_06_34 : Upgrade
{
    [UpgradeMasterSingleDb("2.06.34")]
    public static void Upgrade_Master_2_06_34(string cs)
    {
        Upgrade_OncePerDb_2_06_34(cs);
    }

    [UpgradeOncePerDb("2.06.34")]
    public static void Upgrade_OncePerDb_2_06_34(string cs)
    {
        // The check on Alter_Invoice below has an empty body. An error is recorded in res, but the
        // method ends the same way in both cases.
        var res = new API.Result();

        // DataDefs ...
        if (res.Check(Alter_Invoice(cs)).HasErrors) { }
    }

    private static Result Alter_Invoice(string cs)
    {
        var res = new Result();

        // Uses the model-typed overload, so the target is the table mapped by Invoice. The column
        // gets an int declaration, and any error returns res at once.
        if (res.Check(conn.AddDbTableColumn<tornevo.Core.ORM.Model.Invoice>("invi_otherentitycode", conn.TypeDecl_Int(true), cs)).HasErrors) return res;

        return res;
    }

    private static UpgradeTask GlobalData_2_06_34;

    [UpgradeGlobalDataAttribute("2.06.34")]
    public static void Upgrade_Source_2_06_34(string cs)
    {
        var res = new API.Result();

        if (GlobalData_2_06_34 is UpgradeDataGlobalData checkDataDefs)
        {
            checkDataDefs.StopOnCheckError = true;
            checkDataDefs.Start();
            checkDataDefs.ExecuteAll(cs);
            checkDataDefs.ValidateResultBase(res);
        }
    }

    private static tornevo.Core.API.Result UpgradeStepCommon(alneria.Connectivity.ConnBase conn)
    {
        var res = new API.Result();
        var con = conn.GetCS();

        return res;
    }
}
