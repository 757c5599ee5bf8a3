/*
 * Once per database, adds a nullable NVARCHAR(50) invi_guid column to Invoices and a nullable BIT
 * ipay_pos_voided column to InvoicePayments. Unlike several neighbouring steps, it rebuilds no
 * connection-server views.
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
  public class Upgrade_2_04_58 : Upgrade
  {
    [UpgradeOncePerDb("2.04.58")]
    public static void Upgrade_OncePerDb_2_04_58(string cstring)
    {
      conn.AddDbTableColumn("Invoices", "invi_guid", "NVARCHAR(50) NULL", cstring);
      conn.AddDbTableColumn("InvoicePayments", "ipay_pos_voided", "BIT NULL", cstring);
    }
  }
}
