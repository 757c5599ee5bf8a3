/*
 * Adds a nullable INT column vtyp_favourite_user to VoucherTypes once per database, then runs two
 * column upgrades from Upgrade_2. On a master database, Upgrade_Master_2_04_72 runs this
 * per-database step first and the global-data step second.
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

public class Upgrade_2_04_72 : Upgrade
{
    private static UpgradeTask GlobalData_2_04_72;

    [UpgradeMasterSingleDb("2.04.72")]
    public static void Upgrade_Master_2_04_72(string cs)
    {
        Upgrade_OncePerDb_2_04_72(cs);
        Upgrade_Source_2_04_72(cs);
    }

    [UpgradeOncePerDb("2.04.72")]
    public static void Upgrade_OncePerDb_2_04_72(string cstring)
    {
        var result = new Result();

        // Table and column pairs; each pair gets an INT null column.
        var colsnewint = new[] { ("VoucherTypes", "vtyp_favourite_user") };

        // completely new columns
        foreach (var item in colsnewint)
        {
            conn.AddDbTableColumn(item.Item1, item.Item2, "INT null", cstring);
        }

        Upgrade_2.Upgrade_2_03_12(cstring);
        Upgrade_2.AddOptionItemsColumns(cstring);
    }

    [UpgradeGlobalData("2.04.72")]
    public static void Upgrade_Source_2_04_72(string cs)
    {
        var result = new Result();

        // The type pattern is false when GlobalData_2_04_72 is null or holds another task type, so
        // in those cases no global data is written.
        if (GlobalData_2_04_72 is UpgradeDataGlobalData tasksource)
        {
            tasksource.StopOnCheckError = true;
            tasksource.Start();
            tasksource.ExecuteAll(cs);
            tasksource.ValidateResultBase(result);
        }
    }

}
