/*
 * Lets voucher type 613 accept empty items as part of 2.05.75. The global data entry point runs
 * UpdateVoucherTypeCancel and then the GlobalData_2_05_75 task block. The master entry point calls
 * just the once-per-database method, which only creates a Result.
 */
using System;
using System.Data.Common;

using tornevo.Core.API;
using alneria.API.DBTasks.Upgrade;

namespace tornevo.Core;

public class Upgrade_2_05_75 : Upgrade
{
    [UpgradeMasterSingleDb("2.05.75")]
    public static void Upgrade_Master_2_05_75(string cs)
    {
        Upgrade_OncePerDb_2_05_75(cs);
    }

    [UpgradeOncePerDb("2.05.75")]
    public static void Upgrade_OncePerDb_2_05_75(string cstring)
    {
        var res = new API.Result();
    }

    private static UpgradeTask GlobalData_2_05_75;

    [UpgradeGlobalDataAttribute("2.05.75")]
    public static void Upgrade_Source_2_05_75(string cs)
    {
        var res = new API.Result();

        // An exception is recorded in res and then rethrown. A failed update therefore ends the
        // method before the task block runs.
        try
        {
            UpdateVoucherTypeCancel(cs);
        }
        catch (Exception exc)
        {
            res.AddException(exc);
            throw;
        }

        if (GlobalData_2_05_75 is UpgradeDataGlobalData checkDataDefs)
        {
            checkDataDefs.StopOnCheckError = true;
            checkDataDefs.Start();
            checkDataDefs.ExecuteAll(cs);
            checkDataDefs.ValidateResultBase(res);
        }
    }

    private static void UpdateVoucherTypeCancel(string cs)
    {
        Log.WriteLine("Allow empty unit value for Ακυρωτικό Πιστωτικού Απόδειξης Παροχής Υπηρεσίας", true);

        // The single parameter sets vtyp_emptyitems to 1. UpdateLocalRecords applies it to the
        // VoucherTypes rows matching vtyp_code = 613, using the connection string cs.
        DbParameter[] parameters = new DbParameter[]
        {
            db.DbParameter("@vtyp_emptyitems", 1)
        };

        conn.UpdateLocalRecords(table: "VoucherTypes", "vtyp_code = 613", parameters, true, cstring: cs);
    }

    private static tornevo.Core.API.Result UpgradeStepCommon(alneria.Connectivity.ConnBase conn)
    {
        var res = new API.Result();
        var con = conn.GetCS();

        return res;
    }
}
