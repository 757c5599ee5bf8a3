/*
 * Builds a new TLK_DataMigration record for a migration step that is starting. The public
 * overloads all funnel into StartCommon and differ only in the line separator handed to
 * ImportDbFromScriptInfo, either the SQLite or the SQL Server one. StartCommon checks the staging
 * user id, then fills in datasources, user ids, the publish version, the start time, an InProgress
 * result and Code -1. The overload that takes an earlier step copies that step's ids and
 * datasources, then back-fills any detail fields the new record lacks.
 */
using tornevo.Core.DataTypes.Infrastructure.Database;
using alneria.Connectivity;

namespace tornevo.Core.DataTypes.Infrastructure.Cli;

public static class DataMigrationUtils
{
    public static TLK_DataMigration StartForSqlite(
        MigrationStepType stepType, string entityId, (int finalUserId, int stageUserId) useridsPair, 
        string sourceDatasource, string sourceDatasourcePassword, string targetDatasource) => 
        StartCommon(stepType, entityId, useridsPair, sourceDatasource, 
            sourceDatasourcePassword, targetDatasource, ImportDbFromScriptInfo.lineSeparatorForSqlite);

    public static TLK_DataMigration StartForSqlServer(
        MigrationStepType stepType, string entityId, (int finalUserId, int stageUserId) useridPair, 
        string sourceDatasource, string sourceDatasourcePassword, string targetDatasource) => 
        StartCommon(stepType, entityId, useridPair, sourceDatasource, 
            sourceDatasourcePassword, targetDatasource, ImportDbFromScriptInfo.lineSeparatorForSqlServer);

    /// <summary>
    /// Carries an earlier step forward into a SQL Server step. The earlier step's Details only fill
    /// gaps in the freshly built Details.
    /// </summary>
    public static TLK_DataMigration StartForSqlServer(MigrationStepType importToSqlServer, TLK_DataMigration dbmi_step)
    {
        var obj = StartCommon(importToSqlServer, dbmi_step.EntityId, (dbmi_step.FinalUserId, dbmi_step.StageUserId),
            dbmi_step.SourceDatasource, dbmi_step.SourceDatasourcePassword, dbmi_step.TargetDatasource, 
            ImportDbFromScriptInfo.lineSeparatorForSqlServer);

        MergeDetails(obj, dbmi_step.Details);
        return obj;
    }

    /// <summary>
    /// Values already on the new record win, and only null fields are taken from the earlier
    /// details. If the new record has no Details at all, the earlier object itself is assigned
    /// rather than merged.
    /// </summary>
    private static void MergeDetails(TLK_DataMigration obj, DataMigrationDetails details)
    {
        if (obj.Details is null)
            obj.Details = details;
        else
        {
            var objDetails = obj.Details;
            objDetails.SQLScriptsFile ??= details.SQLScriptsFile;
            objDetails.StageDbRemoteURI ??= details.StageDbRemoteURI;
            objDetails.StageDbLocalURI ??= details.StageDbLocalURI;
            if (objDetails.ImportInfo is null)
                objDetails.ImportInfo = details.ImportInfo;
        }
    }

    private static TLK_DataMigration StartCommon(MigrationStepType stepType, string entityId, (int finalUserId, int stageUserId) useridPair, 
        string sourceDatasource, string sourceDatasourcePassword, string targetDatasource, string linesep)
    {
        var (finalUserId, stageUserId) = useridPair;
        // The staging id must be negative: (42, -42) passes, while (42, 0) or (42, 5) throws
        // before any record is built.
        if (stageUserId >= 0)
            throw new Exception("Stage user id must be negative. It is used to identify the staging database.");
        
        var dbInfo = new ImportDbFromScriptInfo(finalUserId, linesep, stageUserId, true, true); 
        // The record starts as visible and InProgress, with Code -1. It is stamped with
        // Configuration.PublishVersion and Configuration.UtcNow.
        var obj = new TLK_DataMigration()
        {
            Details = new(dbInfo),
            SourceDatasource = sourceDatasource,
            SourceDatasourcePassword = sourceDatasourcePassword,
            TargetDatasource = targetDatasource,
            StepType = stepType,
            DBVersion = Configuration.PublishVersion,
            FinalUserId = finalUserId,
            EntityId = entityId,
            StageUserId = stageUserId,
            BeginAtUTC = Configuration.UtcNow,
            ResultType = MigrationResultType.InProgress,
            Visible = true,
            Code = -1
        };
        return obj;
    }
}
