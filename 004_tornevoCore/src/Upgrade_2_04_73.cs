/*
 * Registers the 2.04.73 upgrade entry points, with no changes per database. The master entry runs
 * the empty per-database step and then the global-data step. That step runs GlobalData_2_04_73
 * with StopOnCheckError true only when the field holds an UpgradeDataGlobalData; while the field
 * is null, nothing happens.
 */
namespace tornevo.Core;

using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System.Data.Common;
using System.Linq.Expressions;
using System.Resources;
using System.Xml.Serialization;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;

public class Upgrade_2_04_73 : Upgrade
{
    private static UpgradeTask GlobalData_2_04_73;

    [UpgradeMasterSingleDb("2.04.73")]
    public static void Upgrade_Master_2_04_73(string cs)
    {
        Upgrade_OncePerDb_2_04_73(cs);
        Upgrade_Source_2_04_73(cs);
    }

    [UpgradeOncePerDb("2.04.73")]
    public static void Upgrade_OncePerDb_2_04_73(string cstring)
    {
        var result = new Result();
    }

    [UpgradeGlobalData("2.04.73")]
    public static void Upgrade_Source_2_04_73(string cs)
    {
        var result = new Result();

        if (GlobalData_2_04_73 is UpgradeDataGlobalData tasksource)
        {
            tasksource.StopOnCheckError = true;
            tasksource.Start();
            tasksource.ExecuteAll(cs);
            tasksource.ValidateResultBase(result);
        }
    }

}
