/*
 * Adds invi_budget_type, invi_budget_id and invi_contract_id to Invoices through
 * Configuration.conn under version 2.04.45. These are the same columns as the 2.04.14b step, and
 * Upgrade_2_04_57 calls this method again by name.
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

namespace tornevo.Core
{
  public class Upgrade_2_04_45 : Upgrade
  {
    [UpgradeOncePerDb("2.04.45")]
    public static void Upgrade_OncePerDb_2_04_14C(string cstring)
    {
      Configuration.conn.AddDbTableColumn("Invoices", "invi_budget_type", "smallint NULL", cstring);
      Configuration.conn.AddDbTableColumn("Invoices", "invi_budget_id", "nvarchar(50) NULL", cstring);
      Configuration.conn.AddDbTableColumn("Invoices", "invi_contract_id", "nvarchar(50) NULL", cstring);

    }

  }


}
