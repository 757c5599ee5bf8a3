/*
 * Puts tax authority code 293 into the global data and carries the TaxAuthorities table into the
 * master database. The global-data method looks the code up through the ORM first and returns with
 * a log line when it is already there; otherwise it inserts the full row with its explicit key.
 * The master method updates the master TaxAuthorities table keyed on taxa_code.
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

namespace tornevo.Core
{
  public class Upgrade_2_04_03 : Upgrade
  {
    #region UPGRADES
    [UpgradeGlobalData("2.04.03")]
    public static void Upgrade_Source_2_04_03(string cs)
    {
      int newCode = 293;
      // The lookup makes a rerun harmless: the row is inserted only when code 293 is not yet
      // present.
      if (conn.ORMObject<tornevo.Core.ORM.Model.TaxAuthority>(newCode) != null)
      {
        Log.WriteLine("TaxAuthorities with code 293 already exists. Skipping...");
        return;
      }

      // Inserted with IdentityInsert.IncludePrimaryKey so the record keeps the explicit code 293 instead of a
      // generated identity.
      int result = conn.InsertRecord(cs,
                                "TaxAuthorities", 
                                new System.Data.Common.DbParameter[]
                                {
                                   DbParameter("@taxa_code", newCode),
                                   DbParameter("@taxa_name", "ΚΕ.ΦΟ.Δ.Ε. Αττικής"),
                                   DbParameter("@taxa_visible", true),
                                   DbParameter("@taxa_intcode", "1190"),
                                   DbParameter("@taxa_changed_reason", -1),
                                   DbParameter("@taxa_area", "ΑΤΤΙΚΗΣ"),
                                   DbParameter("@taxa_enabled", true),
                                }, 
                                IdentityInsert.IncludePrimaryKey);
    }

    #endregion

    #region Master
    [UpgradeMasterSingleDb("2.04.03")]
    public static void Upgrade_Master_2_04_03(string cs)
    {
      // taxa_code is passed as the key column for the master table update.
      conn.UpdateMasterTable("TaxAuthorities", "taxa_code", cs);
    }
    #endregion

  }
}
