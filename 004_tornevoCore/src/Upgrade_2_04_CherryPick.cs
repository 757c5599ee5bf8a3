/*
 * Replays a fixed chain of older 2.02.x upgrades under version 2.04.70, the same version key that
 * Upgrade_2_04_70 uses. The once-per-database method adds a ListOfValues column and then calls
 * each older method in turn. The master method runs that chain and then the global-data method,
 * which only creates a Result.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using alneria.API.DBTasks;
using alneria.API.DBTasks.Upgrade;


namespace tornevo.Core
{
  public class Upgrade_2_04_CherryPick : Upgrade
  {
    #region UPGRADES

    #region Master
    [UpgradeMasterSingleDb("2.04.70")]
    public static void Upgrade_Master_2_04_CherryPick(string cs)
    {
      Upgrade_OncePerDb_2_04_CherryPick(cs);
      Upgrade_Source_2_04_CherryPick(cs);
    }
    #endregion


    #region OncePerCompany
    [UpgradeOncePerDb("2.04.70")]
    public static void Upgrade_OncePerDb_2_04_CherryPick(string cstring)
    {
      Configuration.conn.AddDbTableColumn("ListOfValues", "lval_items", "smallint NULL", cstring);


      // Only the 2.02.36 call is guarded: its failure is logged by class name and the chain goes
      // on, whereas an exception from any later call ends the method.
      try
      {
        Upgrade_2_02_36.Upgrade_Source_2_02_36(cstring);
      }
      catch
      {
        Log.WriteLine($"{nameof(Upgrade_2_02_36)} failed");
      }
      // Versions run in ascending order, and from 2.02.44 on, each version's once-per-database
      // step runs before its global-data step.
      Upgrade_2_02_37.Upgrade_Source_2_02_37(cstring);
      Upgrade_2_02_38.Upgrade_Source_2_02_38(cstring);
      Upgrade_2_02_39.Upgrade_Source_2_02_39(cstring);
      Upgrade_2_02_41.Upgrade_Source_2_02_41(cstring);
      Upgrade_2_02_44.Upgrade_OncePerDb_2_02_44(cstring);
      Upgrade_2_02_44.Upgrade_Source_2_02_44(cstring);
      Upgrade_2_02_46.Upgrade_OncePerDb_2_02_46(cstring);
      Upgrade_2_02_46.Upgrade_Source_2_02_46(cstring);
      Upgrade_2_02_52.Upgrade_OncePerDb_2_02_52(cstring);
      Upgrade_2_02_52.Upgrade_Source_2_02_52(cstring);
      Upgrade_2_02_57.Upgrade_OncePerDb_2_02_57(cstring);
      Upgrade_2_02_57.Upgrade_Source_2_02_57(cstring);
      Upgrade_2_02_60.Upgrade_OncePerDb_2_02_60(cstring);
      Upgrade_2_02_60.Upgrade_Source_2_02_60(cstring);



    }
    #endregion

    #region GLOBAL DATA
    [UpgradeGlobalData("2.04.70")]
    public static void Upgrade_Source_2_04_CherryPick(string cs)
    {
      Result result = new Result();
    }
    #endregion

    #endregion

  }

}
