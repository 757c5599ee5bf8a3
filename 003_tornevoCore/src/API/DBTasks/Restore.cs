/*
 * Runs the steps of a database restore from a BackupInstance, either a local file or a cloud
 * backup fetched from S3 into the app temp folder. Each step handler takes the flow step and the
 * instance, and returns a FlowDBResult: errors are added with AddError, and the result's Object is
 * set for the steps that pass something on. Most handlers build the source file path the same way,
 * from the temp folder for cloud backups and from bi.Path otherwise. They share the static
 * SourcePath and ApplicationDataPath, which must be set before the flow runs. DownloadRemote
 * blocks the calling thread until the S3 response handler signals.
 */
using System;
using System.IO;
using Amazon.S3.Model;
using tornevo.Core.Aws;
using tornevo.Core.ORM.Model;
using tornevo.Core.Registration;
using alneria.API.Admin;
using alneria.API.DBTasks;

namespace tornevo.Core.API.DBTasks
{
    class Restore : APIFlow<BackupInstance>
    {
        /// <summary>
        /// Two step sequences for the flow, one of them named for first-time use; the handlers
        /// below are the steps they run.
        /// </summary>
        public static FlowStepProcess<BackupInstance>[] FlowSteps;
        public static FlowStepProcess<BackupInstance>[] FlowStepsFirstTime;

        /// <summary>
        /// Target file name inside ApplicationDataPath, read from configuration; unlike
        /// bi.DBFilename, which names the backup being restored.
        /// </summary>
        public static string DBFilename => Configuration.conn_singlefile.DBFilename;
        public static string SourcePath { get; set; }
        public static string ApplicationDataPath { get; set; }
        public static string SDF { get; set; }



        #region Step Handlers

        /// <summary>
        /// Starts unsignalled, so WaitOne blocks until the response handler calls Set; being
        /// auto-reset, it returns to unsignalled after releasing one waiter.
        /// </summary>
        private static readonly System.Threading.AutoResetEvent _signal = new System.Threading.AutoResetEvent(false);
        private static AwsResponse asyncResponse;              // this var shows that task is finished
        /// <summary>
        /// Runs when S3 reports completion: stores the response before Set so the waiting thread
        /// reads it after waking.
        /// </summary>
        private static void awss3_OnAwsResponse(object sender, AwsResponse e)
        {
            asyncResponse = e;
            _signal.Set();                                      // tell that we are done
        }

        private static void Awss3_OnAwsDownloadProgress(object sender, WriteObjectProgressArgs e)
        {
        }


        private static FlowDBResult DownloadRemote(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
        {
            FlowDBResult r = new FlowDBResult();

            // Local backups skip the download and go straight to returning bi.
            if (bi.IsCloud)
            {
                // Get the correct remote path for backup
                string key = AwsHelper.GetS3Path(uploadS3_reason.Backup);
                AwsS3 awss3 = AwsHelper.CreateS3ForOwner();
                // First download the file
                var task = awss3.TransferDownloadAsyncWithProgress(bi.DBFilename, key, "tornevo-userobjects");

                // add progress handler
                awss3.OnAwsDownloadProgress += (sender, e) =>
                {
                    // Forwards S3 byte counts and percentage to listeners of this flow step, so
                    // the UI can show download progress.
                    fsp.InvokeStepProgress(new StepProgressArgs<BackupInstance>()
                    {
                        Step = fsp,
                        PercentDone = e.PercentDone,
                        TransferredBytes = e.TransferredBytes,
                        TotalBytes = e.TotalBytes,
                    });
                };

                // add an OnResponse handler
                awss3.OnAwsResponse += awss3_OnAwsResponse;
                // WAIT UNTIL   the download finishes
                _signal.WaitOne();
                // The download counts as failed only if a response arrived with a non-success
                // status and an error attached; otherwise the step goes on.
                if (asyncResponse != null && asyncResponse.Status != AwsResponseEnum.Success && asyncResponse.GetFirstError != null)
                {
                    Log.WriteLine(asyncResponse.GetFirstError.Message, true);
                    r.AddError(tornevo.Core.API.Resource1.Restore_ProblemDownloadingRemoteFile);
                    return r;
                }
                // Since a downloaded db is ownerless, need to change owner and delete original sched task
                if (!UserRegInfo.IsPrimaryOwner)
                {
                    // Previous owner tag is InstallationName, a dash, then PrimaryAFM; for example
                    // "Shop" and "123" give "Shop-123".
                    string prevowner = UserRegInfo.InstallationName + "-" + UserRegInfo.PrimaryAFM;
                    string localfile = Path.Combine(Configuration.app_temp_dir, bi.DBFilename);
                    // Ownership is rewritten only when the downloaded copy is in the temp folder
                    // under the backup's file name.
                    if (File.Exists(localfile))
                    {
                        var u = alneria.API.Admin.SupportCore.ChangeDBOwnerOnOtherFile(localfile, prevowner, UserRegInfo.GetPKey(), false);
                    }
                }
            }

            r.Object = bi;
            return r;
        }


        private static FlowDBResult ValidateBackup(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
        {
            FlowDBResult r = new FlowDBResult();
            try
            {
                // Cloud backups are read from the temp folder, where DownloadRemote leaves them.
                string path = bi.IsCloud ? Configuration.app_temp_dir : bi.Path;
                // For example, a key "backups/db.sdf" becomes "db.sdf".
                string file = Path.GetFileName(bi.DBFilename);         // in case file has path prefix s3 keyname
                string fn = Path.Combine(path, file);
                if (File.Exists(fn))
                {
                    var rr = Backup.ValidateBackup(fn, true, bi);
                    // If Backup.ValidateBackup does not finish, its own result and errors are
                    // passed up unchanged.
                    if (!rr.Finished) return rr;
                    var connstr = tornevo.Core.Configuration.conn.GetCS(false, fn);
                    var installedto = Deployment.GetInstalledVersion(connstr, true);
                    // Rejects a backup whose installed schema version compares greater than this
                    // build's publish version, because this build cannot open a newer database.
                    if (installedto != null && installedto.CompareTo(Configuration.publishversion.ToString()) > 0)
                    {
                        var message = tornevo.Core.API.Resource1.Support_DBNewerVersion + $" ({installedto} > {Configuration.publishversion})";
                        rr.AddError(message);
                        Log.WriteLine(message, true);
                        return rr;
                    }
                    // On success the caller receives the validator's result, not r.
                    return rr;                                      // Validation ok
                }
                else
                {
                    // A missing file is reported as not found, not as a format problem.
                    r.AddError(tornevo.Core.API.Resource1.Restore_DBFilenameNotFound);
                    return r;
                }
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
                // Any exception during validation, including while reading the version, is
                // reported as a backup-format problem.
                r.AddError(tornevo.Core.API.Resource1.Restore_BackupFileFormatProblem);
                return r;
            }
        }

        /// <summary>
        /// Creates a backup of existing db
        /// before applying version scripts and any error occurs
        /// so that we can Rollback instead of risking a corrupt file
        /// </summary>
        /// <param name="fsp"></param>
        /// <param name="bi"></param>
        /// <returns></returns>
        private static FlowDBResult TempBackupForRestorePoint(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
        {
            FlowDBResult r = new FlowDBResult();
            try
            {
                string path = bi.IsCloud ? Configuration.app_temp_dir : bi.Path;
                string file = Path.GetFileName(bi.DBFilename);         // in case file has path prefix s3 keyname
                string fn = Path.Combine(path, file);

                var source = SourcePath;
                // Backs up the current database at SourcePath, with a trailing separator added, so
                // there is a restore point before the files are changed.
                var rbackup = Backup.CreateUserBackup(source + Path.DirectorySeparatorChar, BackupReason.Manual);
                // Clears the in-progress flag and restores the app state after the backup call,
                // whether or not it finished.
                Common.BackupInProgress = BackupProgressEnum.None;
                tornevo.Core.Configuration.Out.RestoreApp();
                // An unfinished backup falls through to the generic restore error below.
                if (rbackup.Finished)
                {
                    r.Object = bi;
                    return r;
                }
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
            }
            r.AddError(tornevo.Core.API.Resource1.Admin_Restore_Error);
            return r;
        }



        /// <summary>
        /// To upgrade to current version:
        /// 1) Create a temp backup from the restored file
        /// 2) Apply the version scripts on that backup
        /// 3) continue with copy + restart
        /// </summary>
        /// <param name="fsp"></param>
        /// <param name="bi"></param>
        /// <returns></returns>
        private static FlowDBResult ApplyVersionScriptsOnTempDB(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
        {
            FlowDBResult r = new FlowDBResult();
            try
            {
                string path = bi.IsCloud ? Configuration.app_temp_dir : bi.Path;
                string file = Path.GetFileName(bi.DBFilename);         // in case file has path prefix s3 keyname
                string fn = Path.Combine(path, file);

                var source = SourcePath;
                // Makes a working copy from the backup file fn with reason Reinstall, so version
                // scripts run on that copy and not on the file itself.
                var rbackup = Backup.CreateUserBackup(source + Path.DirectorySeparatorChar, BackupReason.Reinstall, fn);
                Common.BackupInProgress = BackupProgressEnum.None;
                tornevo.Core.Configuration.Out.RestoreApp();
                var r1 = rbackup.Object;
                // If our file is of previous version, then upgrade it

                if (Conn.UpgradeToCurrentVersion(bi.Version, r1.ConnectionString, fn))
                {
                    r.Object = r1;
                    return r;
                }
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
            }
            // Reached on a failed upgrade or on any exception.
            r.AddError(tornevo.Core.API.Resource1.Admin_Restore_Error);
            return r;
        }


        private static FlowDBResult CopyDB(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
        {
            FlowDBResult r = new FlowDBResult();
            try
            {
                string path = bi.IsCloud ? Configuration.app_temp_dir : bi.Path;
                string file = Path.GetFileName(bi.DBFilename);         // in case file has path prefix s3 keyname
                string fn = Path.Combine(path, file);

                // Overwrites the live database file with the backup in one copy; any failure is
                // logged and becomes a restore error.
                File.Copy(fn, Path.Combine(ApplicationDataPath, DBFilename), true);
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
                r.AddError(tornevo.Core.API.Resource1.Admin_Restore_Error);
            }
            return r;
        }
        private static FlowDBResult CopyUpdatedDB(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
        {
            FlowDBResult r = new FlowDBResult();
            try
            {
                // Here bi.DBFilename is used as a full path. The source is deleted only after the
                // copy succeeds, because an exception from Copy skips the Delete.
                File.Copy(bi.DBFilename, Path.Combine(ApplicationDataPath, DBFilename), true);
                File.Delete(bi.DBFilename);
                // Runs post-upgrade work and reinitialises the program against the newly copied
                // database.
                Deployment.PostDBUpgrade(false);
                Program.Init();
                r.Object = bi;
                return r;
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
                r.AddError(tornevo.Core.API.Resource1.Admin_Restore_Error);
            }
            return r;

        }


        private static FlowDBResult RestoreTempBackup(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
        {
            FlowDBResult r = new FlowDBResult();
            try
            {
                // Returns bi unchanged as this step's result.
                r.Object = bi;
                return r;

            }
            catch (Exception exc)
            {
                Log.Exc(exc);
                r.AddError(tornevo.Core.API.Resource1.Admin_Restore_Error);
            }
            return r;
        }

        private static FlowDBResult Restart(FlowStepProcess<BackupInstance> fsp, BackupInstance bi)
        {
            FlowDBResult r = new FlowDBResult();
            try
            {
                // Returns bi unchanged as this step's result.
                r.Object = bi;
                return r;
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
                r.AddError(tornevo.Core.API.Resource1.Admin_Restore_Error);
            }
            return r;
        }
        #endregion

    }
}
