/*
 * Creates the TLK_DataMigrations table once per database, with identity key dbmi_code. Its columns
 * hold visibility, user and customer ids, start and finish times, source, source type, target, a
 * result type and log, and a version string. The master entry runs only this per-database step.
 * The global-data step runs GlobalData_2_04_83 only when that field holds an
 * UpgradeDataGlobalData.
 */
namespace tornevo.Core;

using tornevo.Core.API;
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System.Data.Common;
using System.Linq.Expressions;
using System.Resources;
using System.Xml.Serialization;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;

public class Upgrade_2_04_83 : Upgrade
{
    private static UpgradeTask GlobalData_2_04_83;

    [UpgradeMasterSingleDb("2.04.83")]
    public static void Upgrade_Master_2_04_83(string cs)
    {
        Upgrade_OncePerDb_2_04_83(cs);
    }

    [UpgradeOncePerDb("2.04.83")]
    public static void Upgrade_OncePerDb_2_04_83(string cstring)
    {
        var result = CreateTable(cstring);
    }

    [UpgradeGlobalData("2.04.83")]
    public static void Upgrade_Source_2_04_83(string cs)
    {
        var result = new Result();

        if (GlobalData_2_04_83 is UpgradeDataGlobalData tasksource)
        {
            tasksource.StopOnCheckError = true;
            tasksource.Start();
            tasksource.ExecuteAll(cs);
            tasksource.ValidateResultBase(result);
        }
    }


    private static Result UpgradeStepCommon(ConnBase conn)
    {
        var result = new Result();
        var cs = conn.GetCS();

        return result;
    }

    /// <summary>
    /// Builds the column list in order and passes it to CreateDbTable as an array. The returned
    /// Result is created empty and no step adds to it, so a failed create is not reported through
    /// it.
    /// </summary>
    private static Result CreateTable(string cs)
    {
        var r = new Result();
        var c = conn;

        var cols = new List<ColumnDefinition>();

        cols.Add(("dbmi_visible", c.TypeDecl_Visible));
        cols.Add(("dbmi_userid", c.TypeDecl_Int(false, null)));
        cols.Add(("dbmi_custid", c.TypeDecl_Text(false, 50)));
        cols.Add(("dbmi_ts_begin", c.TypeDecl_DateTime(false)));
        cols.Add(("dbmi_ts_finish", c.TypeDecl_DateTime(false)));
        cols.Add(("dbmi_source", c.TypeDecl_Text(false, 200)));
        // dbmi_source_type is declared from MigrationStepType.Update, while dbmi_result_type below
        // passes false instead.
        cols.Add(("dbmi_source_type", c.TypeDecl_Enum(MigrationStepType.Update)));
        cols.Add(("dbmi_target", c.TypeDecl_Text(false, 200)));

        cols.Add(("dbmi_result_type", c.TypeDecl_Enum(false)));
        // Text columns are capped at these lengths: result log 500, source and target 200,
        // customer id 50, version 10.
        cols.Add(("dbmi_result_log", c.TypeDecl_Text(false, 500)));

        cols.Add(("dbmi_version", c.TypeDecl_Text(false, 10)));

        // The identity column starts at 1000.
        conn.CreateDbTable("TLK_DataMigrations", "dbmi_code", [.. cols], null, init_seed: 1000, cs);

        return r;
    }
}
