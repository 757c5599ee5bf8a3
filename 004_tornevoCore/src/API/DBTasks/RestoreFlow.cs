/*
 * Restores the application database from a local or S3-stored backup as an ordered series of flow
 * steps. Each step is a delegate that takes the step and the BackupInstance and returns a
 * FlowDBResult. FlowSteps is the full path: fetch the file, validate it and its version, back up
 * the current database, upgrade a backup copy to the current schema, copy it over the live
 * database and reinitialise. FlowStepsFirstTime only downloads the file and copies it into place.
 * Steps share the static configuration paths, and downloads also share a static signal and a
 * response field that the S3 response event fills. ListMovedDataFiles formats file-move results
 * into grouped text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Amazon.S3.Model;
using DevExpress.Utils;
using tornevo.Core.API.Utils;
using tornevo.Core.Aws;
using tornevo.Core.ORM.Model;
using tornevo.Core.Registration;
using System.IO;
using alneria.API.Admin;
using alneria.API.DBTasks;
using alneria.API.DBTasks.Upgrade;
using tornevo.Core.PersistentData;
using Common = alneria.API.DBTasks.Common;

namespace tornevo.Core.API.DBTasks;

public class RestoreFlow : APIFlow<BackupInstance>
{
    /// <summary>
    /// Order matters here: the restore-point backup is taken before CopyUpdatedDB overwrites the
    /// live file, and the upgrade scripts run on a backup copy. The async steps are adapted to the
    /// synchronous Function2 delegate through GetAsyncResult.
    /// </summary>
    public static FlowStepProcess<BackupInstance>[] FlowSteps =
            new FlowDBStep[]
            {
                new (FlowStepsEnum.STEP_FLOWMICRO_RESTORE_DownloadRemote, delegate(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
                                                 {
                                                     return DownloadRemote(fsp, bi).GetAsyncResult();
                                                 }),
                new (FlowStepsEnum.STEP_FLOWMICRO_RESTORE_ValidateBackup, delegate(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
                                                 {
                                                     return ValidateBackup(fsp, bi).GetAsyncResult();
                                                 }),
                new (FlowStepsEnum.STEP_FLOWMICRO_RESTORE_TempBackupForRestorePoint, delegate(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
                                                          {
                                                              return TempBackupForRestorePoint(fsp, bi).GetAsyncResult();
                                                          }),
                new (FlowStepsEnum.STEP_FLOWMICRO_RESTORE_ApplyVersionScriptsOnTempDB, delegate(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
                                                   {
                                                       return ApplyVersionScriptsOnTempDB(fsp, bi).GetAsyncResult();
                                                   }),
                new (FlowStepsEnum.STEP_FLOWMICRO_RESTORE_CopyUpdatedDB, delegate(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
                                                  {
                                                      return CopyUpdatedDB(fsp, bi).GetAsyncResult();
                                                  }),
                new (FlowStepsEnum.STEP_FLOWMICRO_RESTORE_RestoreTempBackup, RestoreTempBackup),
                new (FlowStepsEnum.STEP_FLOWMICRO_RESTORE_Restart, Restart)
            };

    /// <summary>
    /// The first-time sequence skips validation, the restore point and the upgrade scripts. It
    /// registers CopyDB, a plain file copy, under the CopyUpdatedDB step id.
    /// </summary>
    public static FlowStepProcess<BackupInstance>[] FlowStepsFirstTime =
            new FlowDBStep[] { 
                new(FlowStepsEnum.STEP_FLOWMICRO_RESTORE_DownloadRemote, delegate(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
                {
                    return DownloadRemote(fsp, bi).GetAsyncResult();
                }), new(FlowStepsEnum.STEP_FLOWMICRO_RESTORE_CopyUpdatedDB, CopyDB), new(FlowStepsEnum.STEP_FLOWMICRO_RESTORE_Restart, Restart) };

    public static string DBFilename => Configuration.conn_singlefile.DBFilename;
    /// <summary>
    /// Directory that CreateUserBackup writes into; a separator is appended at each use, so a null
    /// value passes just the separator character.
    /// </summary>
    public static string SourcePath { get; set; }
    public static string ApplicationDataPath => Configuration.app_data_dir;

    /// <summary>
    /// Connection string from the shared connection's GetCS(false).
    /// </summary>
    public static string SDF => Configuration.conn.GetCS(false);

    /// <summary>
    /// Shared across calls: DownloadRemote blocks on it and awss3_OnAwsResponse releases it. As an
    /// AutoResetEvent it resets itself after releasing one waiter.
    /// </summary>
    private static readonly AutoResetEvent _signal = new(false);
    private static AwsResponse? asyncResponse = null;

    private static void awss3_OnAwsResponse(object sender, AwsResponse e)
    {
        // The response is stored before Set, so the woken DownloadRemote reads this response.
        asyncResponse = e;
        _signal.Set();
    }

    private static void Awss3_OnAwsDownloadProgress(object? sender, WriteObjectProgressArgs e)
    {
    }


    /// <summary>
    /// For cloud backups, starts a download of bi.DBFilename from the DB_BACKUP S3 path and waits
    /// for the response, after which the file is expected in app_temp_dir. Local backups pass
    /// through unchanged. On success the result's Object is bi.
    /// </summary>
    private static async Task<FlowDBResult> DownloadRemote(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
    {
        var res = new FlowDBResult();

        if (bi.IsCloud)
        {
            var s3path    = AwsS3.GetS3Path(uploadS3_reason.DB_BACKUP);
            var awss3     = await AwsHelper.CreateS3ForOwner(null);
            var response = awss3.TransferDownloadAsyncWithProgress(bi.DBFilename, s3path);

            // Forwards each transfer progress report as a step progress event with the percent
            // done and the byte counts.
            awss3.OnAwsDownloadProgress += (_, e) =>
                                  fsp.InvokeStepProgress(new StepProgressArgs<BackupInstance>
                                                         {
                                                             Step = fsp,
                                                             PercentDone = e.PercentDone,
                                                             TotalBytes = e.TotalBytes,
                                                             TransferredBytes = e.TransferredBytes
                                                         });
            awss3.OnAwsResponse += awss3_OnAwsResponse;

            // Blocks with no timeout until the response handler signals and has stored its
            // response in asyncResponse.
            _signal.WaitOne();

            // The step fails here only when a response exists, its Status is not Error and it
            // carries a first error. In that case the message is logged and a download-problem
            // error is returned without an Object.
            if (asyncResponse is
                not null
                and {
                    Status: not AwsResponseEnum.Error,
                    GetFirstError: not null
                })
            {
                Log.WriteLine(asyncResponse.GetFirstError.Message);
                res.AddError(Resource1.Restore_ProblemDownloadingRemoteFile);
                return res;
            }

            // When this installation is not the primary owner, the downloaded file in
            // app_temp_dir, if present, is re-owned through ChangeDBOwnerOnOtherFile. The password
            // is the installation name and the primary AFM joined by a hyphen, and the key comes
            // from GetPKey.
            if (!UserRegInfo.IsPrimaryOwner)
            {
                string otheruser_password = UserRegInfo.InstallationName + "-" + UserRegInfo.PrimaryAFM;
                string localfilename      = Path.Combine(Configuration.app_temp_dir, bi.DBFilename);
                if (File.Exists(localfilename))
                {
                    var r_db = SupportCore.ChangeDBOwnerOnOtherFile(localfilename, otheruser_password, UserRegInfo.GetPKey(), false);
                }
            }
        }

        res.Object = bi;

        return res;
    }

    /// <summary>
    /// Checks that the backup file exists, passes Backup.ValidateBackup and is not newer than this
    /// build. Cloud backups are looked for in app_temp_dir and local ones in bi.Path, using only
    /// the file-name part of DBFilename.
    /// </summary>
    private static async Task<FlowDBResult> ValidateBackup(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
    {
        var res = new FlowDBResult();

        try
        {
            string path     = bi.IsCloud ? Configuration.app_temp_dir : bi.Path;
            string filename = Path.GetFileName(bi.DBFilename);
            string fullfilename = Path.Combine(path, filename);

            if (File.Exists(fullfilename))
            {
                // Sets the shared connection's password to the registration key before validation,
                // which changes Configuration.conn for later steps too.
                Configuration.conn.Password = UserRegInfo.GetPKey();

                FlowDBResult resvalidate = await Backup.ValidateBackup(fullfilename, true, bi);

                // An unfinished validation result is returned as it is, so its errors reach the
                // flow.
                if (!resvalidate.Finished) 
                    return resvalidate;

                string sdf                = Configuration.conn.GetCS(false, fullfilename);
                // Reads the version stored in the backup database itself, through a connection
                // string that points at that file.
                string installed_version  = Deployment.GetInstalledVersion(sdf, true).FormatVersion();

                // The versions are compared as formatted strings. For example, a backup at "2.3.1"
                // against PublishVersion "2.2.0" gives CompareTo 1 and an error, while a null
                // installed_version makes the test false and passes.
                if (installed_version?.CompareTo(Configuration.PublishVersion.ToString()) > 0) 
                {
                    string mess = Resource1.Support_DBNewerVersion + string.Format(" ({0} > {1})", installed_version ?? "", Configuration.PublishVersion);
                    resvalidate.AddError(mess);
                    Log.WriteLine(mess);
                    return resvalidate;
                }

                return resvalidate;
            }
            
            // Reached only when the backup file is missing.
            res.AddError(Resource1.Restore_DBFilenameNotFound);
            return res;
        }
        catch (Exception exc)
        {
            Log.Exc(exc);

            // Any exception during validation, including one from reading the version, is reported
            // as a file-format problem.
            res.AddError(Resource1.Restore_BackupFileFormatProblem);

            return res;
        }
    }

    /// <summary>
    /// Backs up the current live database as a restore point before anything overwrites it. With no
    /// live database file, it returns neither an Object nor an error. When CheckIfSQLDB's Item1 is
    /// false, it passes bi on without a backup. Otherwise it sets the Object only if the backup
    /// finished, and falls through to the restore error if not.
    /// </summary>
    private static async Task<FlowDBResult> TempBackupForRestorePoint(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
    {
        var res = new FlowDBResult();

        try
        {
            string dbfilename = Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename);

            if ( ! File.Exists( dbfilename ) )
                return res;

            var resDbVerified = await Configuration.conn_singlefile.CheckIfSQLDB( Configuration.conn.GetCS(false) ) ; 
            
            if (resDbVerified.Item1) 
            {
                string path = bi.IsCloud ? Configuration.app_temp_dir : bi.Path;
                string filename = Path.GetFileName(bi.DBFilename);
                string fullfilename = Path.Combine(path, filename);

                // Backup with reason DBUpdate of the live database file, written under SourcePath.
                var tempbackup = await Backup.CreateUserBackup(SourcePath + Path.DirectorySeparatorChar, BackupReason.DBUpdate, dbfilename );
                // Clears the shared in-progress flag and calls RestoreApp after the backup,
                // whether or not it finished.
                Common.BackupInProgress = BackupProgressEnum.None;

                Configuration.Out.RestoreApp();
                if (tempbackup.Finished)
                {
                    res.Object = bi;
                    return res;
                }
            }
            else
            {
                res.Object = bi;
                return res;
            }

        }
        catch (Exception exc)
        {
            Log.Exc(exc);
        }

        res.AddError(Resource1.Admin_Restore_Error);

        return res;

    }

    /// <summary>
    /// Makes a DBUpdateScript backup copy of the restored file, then runs the upgrade from
    /// bi.Version to the current version with the copy's connection string. The result's Object is
    /// the copy's BackupInstance, not bi.
    /// </summary>
    private static async Task<FlowDBResult> ApplyVersionScriptsOnTempDB(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
    {
        var res = new FlowDBResult(); ;

        try
        {
            string path     = bi.IsCloud ? Configuration.app_temp_dir : bi.Path;
            string filename = Path.GetFileName(bi.DBFilename);
            string fullfilename = Path.Combine(path, filename);

            FlowDBResult tempbackupforupdate = await Backup.CreateUserBackup(SourcePath + Path.DirectorySeparatorChar, BackupReason.DBUpdateScript, fullfilename);
            Common.BackupInProgress = BackupProgressEnum.None;
            Configuration.Out.RestoreApp();

            // If the backup produced no Object, the next line throws and the step ends with the
            // restore error.
            BackupInstance dbforupdate = tempbackupforupdate.Object;

            var res_upgrade = await Configuration.conn_singlefile.UpgradeToCurrentVersion(bi.Version, dbforupdate.ConnectionString, fullfilename);
            
            // When checking the upgrade result leaves res with errors, the step returns them
            // without an Object.
            if (res.Check(res_upgrade).HasErrors)
                return res;

            res.Object = dbforupdate;

            return res;

        }
        catch (Exception exc)
        {
            Log.Exc(exc);
        }

        res.AddError(Resource1.Admin_Restore_Error);
        return res;
    }

    /// <summary>
    /// Used by FlowStepsFirstTime: overwrites the live database file with the downloaded or
    /// selected backup and records both paths on bi. If the copy fails, the error is added but bi
    /// is still returned as the Object.
    /// </summary>
    private static FlowDBResult CopyDB(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
    {
        var res = new FlowDBResult();

        try
        {
            string path     = bi.IsCloud ? Configuration.app_temp_dir : bi.Path;
            string filename = Path.GetFileName(bi.DBFilename);
            string tempfullfilename = Path.Combine(path, filename);
            string fullfilename = Path.Combine(ApplicationDataPath, DBFilename);

            File.Copy(tempfullfilename, fullfilename, true);

            bi.FullFilename = fullfilename;
            bi.TempFilename = tempfullfilename;
        }
        catch (Exception exc)
        {
            Log.Exc(exc);
            res.AddError(Resource1.Admin_Restore_Error);
        }

        res.Object = bi;
        return res;
    }

    /// <summary>
    /// Overwrites the live database with the file at bi.DBFilename, deletes that file, runs the
    /// post-upgrade work and reinitialises the program. Copying before deleting means a failed copy
    /// leaves the source in place; any exception yields the restore error with no Object.
    /// </summary>
    private static async Task<FlowDBResult> CopyUpdatedDB(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
    {
        var res = new FlowDBResult();

        try
        {
            File.Copy(bi.DBFilename, Path.Combine(ApplicationDataPath, DBFilename), true);
            File.Delete(bi.DBFilename);

            await Deployment.PostDBUpgrade();

            Program.Init();

            res.Object = bi;
            return res;
        }
        catch (Exception exc)
        {
            Log.Exc(exc);
            res.AddError(Resource1.Admin_Restore_Error);
        }

        return res;
    }

    /// <summary>
    /// Sets bi as the Object and does no other work.
    /// </summary>
    private static FlowDBResult RestoreTempBackup(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
    {
        var res = new FlowDBResult();
        try
        {
            res.Object = bi;
        }
        catch (Exception exc)
        {
            Log.Exc(exc);
            res.AddError(Resource1.Admin_Restore_Error);
        }

        return res;
    }

    /// <summary>
    /// Sets bi as the Object and does no other work.
    /// </summary>
    private static FlowDBResult Restart(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
    {
        var res = new FlowDBResult();
        try
        {
            res.Object = bi;
        }
        catch (Exception exc)
        {
            Log.Exc(exc);
            res.AddError(Resource1.Admin_Restore_Error);
        }

        return res;
    }

    /// <summary>
    /// Maps every result other than Skipped to Copied, so the grouping below yields at most two
    /// groups.
    /// </summary>
    private static FileMoveResult AnyCopied(FileMoveResult o) =>
            o != FileMoveResult.Skipped ? FileMoveResult.Copied : o;

    /// <summary>
    /// Formats file-move results as text, with one block per group joined by ToTextLines(2). Each
    /// block is headed by the translated result name and a count, followed by one " - relative
    /// path" line per file. For example, three copied files and one skipped file give a "(3)" block
    /// with three lines and a "(1)" block with one line.
    /// </summary>
    public static string ListMovedDataFiles(FilesInfo[] logfiles)
    {
        var format_saved = Configuration.Out.TextFormat;

        // Maps each FileMoveResult value to its translated text, so every group key has a heading.
        var moveresults = Enum.GetValues<FileMoveResult>().ToDictionary(x => x, y => tornevo.Core.API.Utils.TranslateUtils.TranslateEnum(y));
        
        // Files are sorted by MoveResult in descending order before grouping, so the group whose
        // first file sorts highest is listed first.
        string logfilenams = 
                           OrderBy(logfiles.SelectMany(x => x.IncludedFiles))
                                   .GroupBy(x => AnyCopied(x.MoveResult))
                                   .Select(x =>
                                               new[]
                                               {
                                                   moveresults[x.Key] + $" ({x.Count()})",
                                                   x.Select(a => " - " + a.RelativeFromAppDir()).ToTextLines()
                                               }.ToTextLines())
                                   .ToTextLines(2);

        return new[]
               {
                   logfilenams,
               }
                   .ToTextLines(2);
    }
    
    /// <summary>
    /// Descending by the enum's underlying value.
    /// </summary>
    private static IOrderedEnumerable<FilesInfo> OrderBy(IEnumerable<FilesInfo> logfiles) =>
            logfiles.OrderByDescending(x => x.MoveResult);

}
