/*
 * Extends the Notifications and TLK_DataMigrations tables for 2.05.64. The master entry point
 * calls only the once-per-database method. That method runs Alter_Notifications and then
 * Alter_TLK_DataMigrations, returning early if the first reports errors. Both add text columns
 * through the model-typed AddDbTableColumn overload, passing the connection string along. The
 * global data entry point follows the same Start, ExecuteAll, ValidateResultBase sequence used by
 * the other upgrade classes.
 */
using tornevo.Core.API;
using alneria.API.DBTasks.Upgrade;

namespace tornevo.Core;

public class Upgrade_2_05_64 : Upgrade
{
    [UpgradeMasterSingleDb("2.05.64")]
    public static void Upgrade_Master_2_05_64(string cs)
    {
        Upgrade_OncePerDb_2_05_64(cs);
    }

    [UpgradeOncePerDb("2.05.64")]
    public static void Upgrade_OncePerDb_2_05_64(string cs)
    {
        Result res = new Result();

        // NOTIFICATIONS ...
        if (res.Check(Alter_Notifications(cs)).HasErrors) { return; }

        // TLK Data Migration ...
        if (res.Check(Alter_TLK_DataMigrations(cs)).HasErrors) { return; }
    }

    /// <summary>
    /// Adds noti_refissue and then noti_refother to the table mapped by the Notification model. The
    /// first error returns res immediately, so the second column is skipped.
    /// </summary>
    private static Result Alter_Notifications(string cs)
    {
        Result res = new Result();

        if (res.Check(conn.AddDbTableColumn<tornevo.Core.ORM.Model.Notification>("noti_refissue", conn.TypeDecl_Text(true, 100), cs)).HasErrors) return res;
        if (res.Check(conn.AddDbTableColumn<tornevo.Core.ORM.Model.Notification>("noti_refother", conn.TypeDecl_Text(true, 100), cs)).HasErrors) return res;

        return res;
    }

    private static Result Alter_TLK_DataMigrations(string cs)
    {
        Result res = new Result();

        // A single column, dbmi_details_issue, is added to the table mapped by TLK_DataMigration.
        // It uses the same text declaration arguments as the notification columns.
        if (res.Check(conn.AddDbTableColumn<tornevo.Core.DataTypes.Infrastructure.Database.TLK_DataMigration>("dbmi_details_issue", conn.TypeDecl_Text(true, 100), cs)).HasErrors) return res;

        return res;
    }

    private static UpgradeTask GlobalData_2_05_64;

    [UpgradeGlobalDataAttribute("2.05.64")]
    public static void Upgrade_Source_2_05_64(string cs)
    {
        var res = new API.Result();

        if (GlobalData_2_05_64 is UpgradeDataGlobalData checkDataDefs)
        {
            checkDataDefs.StopOnCheckError = true;
            checkDataDefs.Start();
            checkDataDefs.ExecuteAll(cs);
            checkDataDefs.ValidateResultBase(res);
        }
    }

    private static tornevo.Core.API.Result UpgradeStepCommon(alneria.Connectivity.ConnBase conn)
    {
        var res = new API.Result();
        var con = conn.GetCS();

        return res;
    }
}
