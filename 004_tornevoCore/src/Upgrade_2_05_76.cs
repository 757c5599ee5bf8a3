/*
 * Creates the TLK_ExecTasks table for 2.05.76. Its columns record a version split into major,
 * minor and revision, a task name and kind, and execution begin, finish, status, result and
 * reason. They also hold creation and update times. Begin, finish, result, reason and updated
 * allow NULL; the rest are NOT NULL. The master entry point runs the once-per-database method and
 * then the global data method, which only creates a Result.
 */
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;
namespace tornevo.Core;

public class Upgrade_2_05_76 : Upgrade
{
    [UpgradeMasterSingleDb("2.05.76")]
    public static void Upgrade_Master_2_05_76(string cs)
    {
        Upgrade_OncePerDb_2_05_76(cs);
        Upgrade_Source_2_05_76(cs);
    }

    [UpgradeOncePerDb("2.05.76")]
    public static void Upgrade_OncePerDb_2_05_76(string cstring)
    {
        Configuration.SetLogQueries(true);
        var res = new API.Result();

        #region TLK_ExecTasks

        // Create new table
        conn.CreateDbTable(
            "TLK_ExecTasks",
            "exta_code",
            new ColumnDefinition[]
            {
                ("exta_visible", conn.TypeDecl_Visible),
                ("exta_version_major", "smallint NOT NULL"),
                ("exta_version_minor", "smallint NOT NULL"),
                ("exta_version_revision", "smallint NOT NULL"),
                ("exta_task_name", "nvarchar(100) NOT NULL"),
                ("exta_task_kind", "smallint NOT NULL"),
                ("exta_exec_begin", "datetime NULL"),
                ("exta_exec_finish", "datetime NULL"),
                ("exta_exec_status", "smallint NOT NULL"),
                ("exta_exec_result", "smallint NULL"),
                ("exta_exec_reason", "nvarchar(500) NULL"),
                ("exta_created", "datetime NOT NULL"),
                ("exta_updated", "datetime NULL"),
            }, cstring: cstring
        );

        // The static table list on ConnBase is replaced by an empty collection before GetTable
        // looks up TLK_ExecTasks. This way the lookup does not depend on a list gathered before
        // the table was created.
        alneria.Connectivity.ConnBase.Tables = [];
        tornevo.Core.ORM.Model.Table tb = conn.GetTable("TLK_ExecTasks", tabletype: alneria.Connectivity.TableTypeEnum.Table);

        #endregion TLK_ExecTasks
    }

    [UpgradeGlobalDataAttribute("2.05.76")]
    public static void Upgrade_Source_2_05_76(string cs)
    {
        var res = new API.Result();
    }
}
