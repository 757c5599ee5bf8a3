/*
 * Adds or updates other-tax entries and then brings the master database's messages and lists of
 * values up to date. The master method calls the once-per-database method, which only creates a
 * Result, and the global-data method directly. It then updates the master Messages and
 * ListOfValues tables keyed on their code columns, and finally clears and reloads the in-memory
 * lists. The global-data method runs the static task of UpgOtherTaxes steps.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using alneria.API.DBTasks;
using alneria.API.DBTasks.Upgrade;


namespace tornevo.Core
{
  public class Upgrade_2_04_70 : Upgrade
  {
    #region UPGRADES

    #region Master
    [UpgradeMasterSingleDb("2.04.70")]
    public static void Upgrade_Master_2_04_70(string cs)
    {
      // Called here directly, both steps run against the master database's connection string
      // before its tables are updated.
      Upgrade_OncePerDb_2_04_70(cs);
      Upgrade_Source_2_04_70(cs);

      Configuration.conn.UpdateMasterTable("Messages", "mess_code", cs);
      Configuration.conn.UpdateMasterTable("ListOfValues", "lval_code", cs);
      // Caches are cleared only after both master tables are updated, and messages are then
      // repopulated, so the lists read the new rows.
      ObjectLists.ResetListOfValues();
      CommonLists.ResetMessages();
      CommonLists.PopulateMessages(false);
    }
    #endregion


    #region OncePerCompany
    [UpgradeOncePerDb("2.04.70")]
    public static void Upgrade_OncePerDb_2_04_70(string cstring)
    {
      Result result = new Result();
    }
    #endregion



    #region GLOBAL DATA
    /// <summary>
    /// Each step gives a code, a description, either a fixed amount or a percentage with the other
    /// left null, and two integers passed as they stand; every row ends with 180. new decimal(50,
    /// 0, 0, false, 2) is 50 / 10^2 = 0.50, and likewise 150 gives 1.50, 300 gives 3.00 and 1000
    /// gives 10.00, while new decimal(5) is a plain 5.
    /// </summary>
    private static UpgradeTask GlobalData_2_04_70 = new UpgradeDataGlobalData(
      "Upgrade_Source_2_04_70 - Update/add other taxes",
      new UpgradeStepBase[]
      {
        new UpgOtherTaxes("6", "Ξενοδοχεία 1-2 αστέρων 0,50 €", new decimal(50, 0, 0, false, 2), null, 181, 180),
        new UpgOtherTaxes("7", "Ξενοδοχεία 3 αστέρων 1,50 €", new decimal(150, 0, 0, false, 2), null, 182, 180),
        new UpgOtherTaxes("8", "Ξενοδοχεία 4 αστέρων 3,00 €", new decimal(300, 0, 0, false, 2), null, 183, 180),
        new UpgOtherTaxes("9", "Ξενοδοχεία 4 αστέρων 4,00 €", new decimal(400, 0, 0, false, 2), null, 184, 180),
        new UpgOtherTaxes("10", "Ενοικιαζόμενα - επιπλωμένα δωμάτια -διαμερίσματα 0,50 €", new decimal(50, 0, 0, false, 2), null, 185, 180),
        new UpgOtherTaxes("11", "Ειδικός Φόρος στις διαφημίσεις που προβάλλονται από την τηλεόραση (ΕΦΤΔ) 5%", null, new decimal(5), 166, 180),
        new UpgOtherTaxes("12", "3.1 Φόρος πολυτελείας 10% επί της φορολογητέας αξίας για τα ενδοκοινοτικώς αποκτούμενα και εισαγόμενα από τρίτες χώρες 10%", null, new decimal(10), 168, 180),
        new UpgOtherTaxes("13", "3.2 Φόρος πολυτελείας 10% επί της τιμής πώλησης προ Φ.Π.Α. για τα εγχωρίως παραγόμενα είδη 10%", null, new decimal(10), 169, 180),
        new UpgOtherTaxes("20", "Ξενοδοχεία 1-2 αστέρων 1,50€ (ανά Δωμ./Διαμ.)", new decimal(150, 0, 0, false, 2) ,null, 730, 180),
        new UpgOtherTaxes("21", "Ξενοδοχεία 3 αστέρων 3,00€ (ανά Δωμ./Διαμ.)", new decimal(300, 0, 0, false, 2) ,null, 731, 180),
        new UpgOtherTaxes("22", "Ξενοδοχεία 4 αστέρων 7,00€ (ανά Δωμ./Διαμ.)", new decimal(700, 0, 0, false, 2) ,null, 732, 180),
        new UpgOtherTaxes("23", "Ξενοδοχεία 5 αστέρων 10,00€ (ανά Δωμ./Διαμ.)", new decimal(1000, 0, 0, false, 2) ,null, 733, 180),
        new UpgOtherTaxes("24", "Ενοικιαζόμενα επιπλωμένα δωμάτια – διαμερίσματα 1,50€ (ανά Δωμ./Διαμ.)", new decimal(150, 0, 0, false, 2) ,null, 734, 180),
        new UpgOtherTaxes("25", "Ακίνητα βραχυχρόνιας μίσθωσης 1,50€", new decimal(150, 0, 0, false, 2) ,null, 735, 180),
        new UpgOtherTaxes("26", "Ακίνητα βραχυχρόνιας μίσθωσης μονοκατοικίες άνω των 80 τ.μ. 10,00€", new decimal(1000, 0, 0, false, 2) ,null, 736, 180),
        new UpgOtherTaxes("27", "Αυτοεξυπηρετούμενα καταλύματα – τουριστικές επιπλωμένες επαύλεις (βίλες) 10,00€", new decimal(1000, 0, 0, false, 2) ,null, 737, 180),
        new UpgOtherTaxes("28", "Ακίνητα βραχυχρόνιας μίσθωσης 0,50€", new decimal(50, 0, 0, false, 2) ,null, 738, 180),
        new UpgOtherTaxes("29", "Ακίνητα βραχυχρόνιας μίσθωσης μονοκατοικίες άνω των 80 τ.μ. 4,00€", new decimal(400, 0, 0, false, 2) ,null, 739, 180),
        new UpgOtherTaxes("30", "Αυτοεξυπηρετούμενα καταλύματα – τουριστικές επιπλωμένες επαύλεις (βίλες) 4,00€", new decimal(400, 0, 0, false, 2) ,null, 740, 180),
      });
    #endregion


    [UpgradeGlobalData("2.04.70")]
    public static void Upgrade_Source_2_04_70(string cs)
    {
      Result result = new Result();
      // The field is declared as UpgradeTask; the type test binds t as UpgradeDataGlobalData, and
      // if it did not match, the method would run nothing.
      if (GlobalData_2_04_70 is UpgradeDataGlobalData t)
      {
        // Set false here, unlike the true used for the 2.04.61 task.
        t.StopOnCheckError = false;
        t.Start();
        t.ExecuteAll(cs);
        t.ValidateResultBase(result);
      }
    }
    #endregion

  }

}
