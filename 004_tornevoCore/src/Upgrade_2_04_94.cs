/*
 * Recreates Installations.inst_dbversion as an NVarChar column of length 100. The old column is
 * dropped first, so any values stored in it are lost. The master entry runs only this step, and
 * the global-data step does nothing.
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

public class Upgrade_2_04_94 : Upgrade
{
    [UpgradeMasterSingleDb("2.04.94")]
    public static void Upgrade_Master_2_04_94(string cs)
    {
        Upgrade_OncePerDb_2_04_94(cs);
    }

    [UpgradeOncePerDb("2.04.94")]
    public static void Upgrade_OncePerDb_2_04_94(string cstring)
    {
        var result = new Result();

        var drop = conn.DropDbTableColumn("Installations", "inst_dbversion", cstring);
        // If the drop reports errors, the step ends here and the add is not attempted.
        if (result.Check(drop).HasErrors) return;
        var add = conn.AddDbTableColumn("Installations", "inst_dbversion", conn.Db.GetTypeDecl(SqlDbType.NVarChar, true, 100), cstring);
        var v = result.Check(add);
    }

    [UpgradeGlobalData("2.04.94")]
    public static void Upgrade_Source_2_04_94(string cs)
    {
        var result = new Result();
    }
}
