/*
 * Adds the column invi_publish_buyerref, type nvarchar(100) NULL, to Invoices once per database;
 * the master entry runs only this step.
 */
namespace tornevo.Core;

using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System.Data.Common;
using System.Linq.Expressions;
using System.Resources;
using System.Xml.Serialization;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;

public class Upgrade_2_05_06 : Upgrade
{
    [UpgradeMasterSingleDb("2.05.06")]
    public static void Upgrade_Master_2_05_06(string cs)
    {
        Upgrade_OncePerDb_2_05_06(cs);
    }

    [UpgradeOncePerDb("2.05.06")]
    public static void Upgrade_OncePerDb_2_05_06(string cstring)
    {
        conn.AddDbTableColumn("Invoices", "invi_publish_buyerref", "nvarchar(100) NULL", cstring);
        // Only server connections refresh the Invoices view, and they do so after the column has
        // been added.
        if (conn.IsConnServer) connserver.UpdateTableView("Invoices", cstring);
    }

}
