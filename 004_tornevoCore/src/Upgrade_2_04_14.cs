/*
 * Schema steps for 2.04.14 and 2.04.14b. The first adds a customer text code column to Customers
 * and CustomersVersions and CPV code columns to Items and InvoiceItems. The second adds budget
 * type, budget id and contract id columns to Invoices.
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
  public class Upgrade_2_04_14 : Upgrade
  {
    [UpgradeOncePerDb("2.04.14")]
    public static void Upgrade_OncePerDb_2_04_14(string cstring)
    {
      conn.AddDbTableColumn("Customers", "cust_aahtcode", "nvarchar(100) NULL", cstring);
      // The table's view is rebuilt after a column is added only when the connection goes through
      // a connection server; CustomersVersions gets no view update.
      if (conn.IsConnServer) connserver.UpdateTableView("Customers", cstring);
      conn.AddDbTableColumn("CustomersVersions", "cust_aahtcode", "nvarchar(100) NULL", cstring);

      conn.AddDbTableColumn("Items", "item_cpvcode", "nvarchar(50) NULL", cstring);
      if (conn.IsConnServer) connserver.UpdateTableView("Items", cstring);
      
      conn.AddDbTableColumn("InvoiceItems", "invt_cpvcode", "nvarchar(50) NULL", cstring);
      if (conn.IsConnServer) connserver.UpdateTableView("InvoiceItems", cstring);

    }


    /// <summary>
    /// Tagged with its own version key, 2.04.14b, separate from the step above.
    /// </summary>
    [UpgradeOncePerDb("2.04.14b")]
    public static void Upgrade_OncePerDb_2_04_14B(string cstring)
    {
      Configuration.conn.AddDbTableColumn("Invoices", "invi_budget_type", "smallint NULL", cstring);
      conn.AddDbTableColumn("Invoices", "invi_budget_type", "smallint NULL", cstring);
      conn.AddDbTableColumn("Invoices", "invi_budget_id", "nvarchar(50) NULL", cstring);
      conn.AddDbTableColumn("Invoices", "invi_contract_id", "nvarchar(50) NULL", cstring);

    }

  }


}
