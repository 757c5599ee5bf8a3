/*
 * Adds a provider user column to VoucherTypeExtra and, for the master database, rewrites every
 * voucher type's extra data. The master method clears the cached voucher types and runs the shared
 * VoucherTypeExtra upgrade. It then calls SetDefault(false) on each extra, saves it, and clears
 * the cache again.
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
  public class Upgrade_2_04_18 : Upgrade
  {
    #region UPGRADES
    #region OncePerCompany
    [UpgradeOncePerDb("2.04.18")]
    public static void Upgrade_OncePerDb_2_04_18(string cstring)
    {
      conn.AddDbTableColumn("VoucherTypeExtra", "vtxt_mydataprovider_user", "nvarchar(100) NULL", cstring);
      if (conn.IsConnServer) connserver.UpdateTableView("VoucherTypeExtra", cstring);
    }
    #endregion


    [UpgradeMasterSingleDb("2.04.18")]
    public static void Upgrade_UserDb_2_04_18(string cs)
    {
      ObjectLists.ResetVoucherTypes();
      Upgrade.Upgrade_VoucherTypeExtra(cs);

      var list = PersistentData.ObjectLists.VoucherTypes;
      // A null or empty list skips both the loop and the second reset.
      if (list?.Count > 0)
      {
        foreach (var vt in list)
        {
          var vte = vt.GetExtra();
          if (vte != null)
          {
            vte.SetDefault(false);
            var dc = vte.SaveChanges();
            // A failed save is only logged; the loop continues with the next voucher type.
            if (dc.HasErrors) Log.WriteResult(dc);
          }
        }
        PersistentData.ObjectLists.ResetVoucherTypes();
      }

    }
    #endregion

  }
}
