/*
 * Adds a nullable smallint column for an obstruction cause to both Invoices and InvoiceSigning,
 * tagged to run once per database for version 2.03.92.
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
  public class Upgrade_2_03_92 : Upgrade
  {
    [UpgradeOncePerDb("2.03.92")]
    public static void Upgrade_OncePerDb_2_03_92(string cstring)
    {
      Result<bool> ok;
      ok = conn.AddDbTableColumn("Invoices", "invi_obstruction_cause", "smallint NULL", cstring);
      // Both columns get the same declaration, so the two tables hold the value in the same type.
      ok = conn.AddDbTableColumn("InvoiceSigning", "insi_obstruction_cause", "smallint NULL", cstring);

    }

  }
}
