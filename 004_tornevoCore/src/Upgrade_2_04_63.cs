/*
 * Replaces NULL item CPV codes with empty strings and logs how many rows changed. The master entry
 * runs the same update locally and then updates the master Items table keyed on item_code.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using tornevo.Core.API;
using alneria.API.DBTasks;
using alneria.API.DBTasks.Upgrade;
using tornevo.Core;
using alneria.Connectivity;
using System.Data.Common;
using static tornevo.Core.ORM.Model.myDATA.ExpensesClassificationTypeClassificationType;
using tornevo.Core.DataTypes.Infrastructure.Database;

namespace tornevo.Core
{
  public class Upgrade_2_04_63 : Upgrade
  {
    #region UPGRADES

    #region GLOBAL DATA
    [UpgradeGlobalData("2.04.63")]
    public static void Upgrade_Source_2_04_63(string cs)
    {
      // Only NULL codes match, so a rerun changes no rows once they hold empty strings.
      int count = conn.UpdateLocalRecords("Items", "item_cpvcode IS NULL", 
        new DbParameter[] { conn.Db.DbParameter("@item_cpvcode", "")},  
        false, cs, false);
      Log.WriteLine("Changed: "+count);
    }
    #endregion


    [UpgradeMasterSingleDb("2.04.63")]
    public static void Upgrade_Master_2_04_63(string cs)
    {
      Upgrade_Source_2_04_63(cs);
      conn.UpdateMasterTable("Items", "item_code", cs);
    }
    #endregion

  }

}
