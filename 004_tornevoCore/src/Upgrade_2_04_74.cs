/*
 * Refreshes the Items master table from the given connection string and resets the cached item
 * lists, after a per-database step that changes nothing. A private step helper sets item_priority
 * to -10 on Items whose item_intcode lies between '1000-02-50' and '1000-02-67'. The helper throws
 * if that update reports an error.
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

public class Upgrade_2_04_74 : Upgrade
{
    private static UpgradeTask GlobalData_2_04_74;

    [UpgradeMasterSingleDb("2.04.74")]
    public static void Upgrade_Master_2_04_74(string cs)
    {
        Upgrade_OncePerDb_2_04_74(cs);
        // redownload Items including the disable
        Configuration.conn.UpdateMasterTable<Item>(cs);
        // Runs after the refresh, so the item lists are reset once the reloaded rows are in place.
        ObjectLists.ResetItems();
    }

    [UpgradeOncePerDb("2.04.74")]
    public static void Upgrade_OncePerDb_2_04_74(string cstring)
    {
        var result = new Result();
    }

    [UpgradeGlobalData("2.04.74")]
    public static void Upgrade_Source_2_04_74(string cs)
    {
        var result = new Result();

        if (GlobalData_2_04_74 is UpgradeDataGlobalData tasksource)
        {
            tasksource.StopOnCheckError = true;
            tasksource.Start();
            tasksource.ExecuteAll(cs);
            tasksource.ValidateResultBase(result);
        }
    }


    private static Result UpgradeStepCommon(ConnBase conn, UpgradeStepBase upgstep)
    {
        var result = new Result();
        var cs = conn.GetCS();

        var db = conn.Db;

        // The bounds are compared as text: '1000-02-55' and '1000-02-500' fall inside the range,
        // while '1000-02-68' and '1000-02-7' fall outside it.
        ResultExceptionHandler.Run("Upgrade_2_04_74 (Disable obsolete ESAETA-related items records)", result, () => upgstep.UpdateRecords("Items", "item_intcode >= '1000-02-50' and item_intcode <= '1000-02-67'", db.SetParameters().With("item_priority", -10, SqlDbType.Int), cs)); // itemdeactivation_obsolete
        // An error captured by Run is raised here as an exception, which passes to the caller of
        // this step.
        result.IfErrorThrowExc();

        return result;
    }
}
