/*
 * Reruns the 2.04.45 invoice-column step and the 2.04.46 no-VAT step for each database. It then
 * lists the tables again with nocache set, so the column additions are not hidden by a cached
 * list.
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
  public class Upgrade_2_04_57 : Upgrade
  {
    [UpgradeOncePerDb("2.04.57")]
    public static void Upgrade_OncePerDb_2_04_57(string cstring)
    {
      Upgrade_2_04_45.Upgrade_OncePerDb_2_04_14C(cstring);
      Upgrade_2_04_46.Upgrade_OncePerDb_2_04_46(cstring);
      conn.GetTables(null, null, cstring: cstring, nocache: true);
    }
  }
}
