/*
 * Adds Finland VAT rates through one static upgrade task shared by two entry points. The
 * global-data method runs the task's steps, and the master method passes the same task to
 * UpgradeMasterData.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using System.Data.Common;
using alneria.API.DBTasks;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;
using static tornevo.Core.ORM.Model.myDATA.ExpensesClassificationTypeClassificationType;

namespace tornevo.Core
{
  public class Upgrade_2_04_61 : Upgrade
  {
    #region UPGRADES
    [UpgradeMasterSingleDb("2.04.61")]
    public static void Upgrade_Master_2_04_61(string cs)
    {
      var t = GlobalData_2_04_61;
      t.UpgradeMasterData(cs);
    }
    #endregion


    #region GLOBAL DATA
    /// <summary>
    /// new decimal(lo, mid, hi, negative, scale) divides lo by ten to the scale, so the rates are
    /// 24 with scale 2 = 0.24 and 255 with scale 3 = 0.255.
    /// </summary>
    private static UpgradeTask GlobalData_2_04_61 = new UpgradeDataGlobalData(
      "Upgrade_Source_2_04_61",
      new UpgradeStepBase[]
      {
        new UpgVATRate("Finland Rates", "Finland", new decimal(24, 0, 0, false, 2), new decimal(255, 0, 0, false, 3))
      });



    [UpgradeGlobalData("2.04.61")]
    public static void Upgrade_Source_2_04_61(string cs)
    {
      Result result = new Result();
      var t = GlobalData_2_04_61;
      // Set true before Start, where 2.04.70 sets it false.
      t.StopOnCheckError = true;
      t.Start();
      t.ExecuteAll(cs);
      t.ValidateResultBase(result);
    }
    #endregion



  }
}
