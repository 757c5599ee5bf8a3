using System.Threading.Tasks;
using tornevo.Core.DataTypes.Infrastructure.Cli;
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Admin;

/// <summary>
/// The local half of moving a single-file installation to the hosted MySQL server: the SQL CE data
/// is scripted from a stage copy and the package is uploaded for the remote import
/// (ConnSqlServer_Migration.SqlCeToMySqlRemotePrepare).
/// </summary>
public static class MigrationDatabase
{
    /// <summary>
    /// The export runs on its own ExportFromSqlCe record, because only that step type puts the
    /// record into the package the remote import reads; the package address goes back to dbmi.
    /// </summary>
    public static async Task<Result> SqlCeToMySqlLocal(StepProgressArgs<TLK_DataMigration> progressData,
        TLK_DataMigration dbmi, string sourceDatasource, string sourceDatasourcePassword,
        (int finalUserId, int stageUserId) userIds)
    {
        var r = new Result();
        var conn = Configuration.conn as ConnSqlCe;
        if (conn == null)
        {
            r.AddError("The data migration exports a local SQL CE database.");
            return r;
        }

        var dbmi_export = DataMigrationUtils.StartForSqlServer(MigrationStepType.ExportFromSqlCe, dbmi.EntityId, userIds,
            sourceDatasource, sourceDatasourcePassword, dbmi.TargetDatasource);
        dbmi_export.UserRegInfo = dbmi.UserRegInfo;

        conn.ExportToSQLFiles(progressData, dbmi_export, sourceDatasource, Configuration.app_temp_dir,
            for_sqlite: false, for_sqlserver: true, export_schema: false, export_data: true,
            staging_userid: userIds.stageUserId);

        // The logs are packed and uploaded also after a failed export, for support to read.
        dbmi_export.SetResult();
        var res_upload = await dbmi_export.UploadResults();
        if (res_upload != null)
            r.AddItem(res_upload);
        r.Check(dbmi_export);

        dbmi.Details = dbmi_export.Details;
        dbmi.ResultPackageZip = dbmi_export.ResultPackageZip;
        return r;
    }
}
