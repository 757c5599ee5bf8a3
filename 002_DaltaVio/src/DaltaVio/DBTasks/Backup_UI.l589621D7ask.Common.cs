/*
 * Runs a database backup either into a local folder or into the app temp folder, in which case the
 * finished file is then uploaded to cloud storage. The shared Common.BackupInProgress flag makes a
 * second call fail at once, and the main form's StartBackup and StopBackup calls bracket the work.
 * For a local backup the flag is cleared before returning. For a cloud upload, clean-up and the
 * final result event run later in the upload response handler.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.Aws;
using tornevo.Core.ORM.Model;
using alneria.API.DBTasks;
using System;
using System.IO;
using System.Threading.Tasks;
using tornevo.Core.API.DBTasks;
using AwsS3 = tornevo.Core.Aws.AwsS3;
using FlowDBResult = tornevo.Core.API.DBTasks.FlowDBResult;

namespace DaltaVio.DBTasks;

internal static class Backup_UI
{
    public static async Task<FlowDBResult> DoBackup(string defaultpath, bool silent = false, bool oncloud = false, bool isautobackup=false)
    {
        var res = new FlowDBResult();

        // Any state other than None refuses the call, and Number -10 lets callers tell this
        // refusal apart from other failures.
        if (Common.BackupInProgress != BackupProgressEnum.None)
        {
            res.AddError(tornevo.Core.API.Resource1.Backup_BackupIsInProgress);
            res.Number = -10;
            return res;
        }

        string path = "";

        if (oncloud == false)
        {

            // With no usable default path the user picks a folder, which is pre-selected from the
            // stored owner path when that still exists. Cancelling returns an error before the
            // main form or the flag is touched.
            if (defaultpath == null || Directory.Exists(defaultpath) == false)
            {
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                var backuppath = tornevo.Core.API.DBTasks.Backup.GetOwnerBackupPath();

                if (string.IsNullOrEmpty(backuppath) == false && Directory.Exists(backuppath))
                {
                    dialog.SelectedPath = backuppath;
                }
                dialog.RootFolder = Environment.SpecialFolder.MyComputer;
                dialog.ShowNewFolderButton = true;
                dialog.Description = Resource1.Select_Backup_Directory;

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    tornevo.Core.API.DBTasks.Backup.SetOwnerBackupPath(dialog.SelectedPath);
                    tornevo.Core.Properties.Settings.Default.Save();
                }
                else
                {
                    res.AddError("Backup Canceled");
                    return res;
                }
            }
            else
            {
                // A valid default path replaces the stored owner path, but only the dialog branch
                // saves settings.
                tornevo.Core.API.DBTasks.Backup.SetOwnerBackupPath(defaultpath);
            }

            // Both local branches read the folder back from the stored owner path, so it has a
            // single source.
            path = tornevo.Core.API.DBTasks.Backup.GetOwnerBackupPath();

        }
        else
        {
            // Use a temp folder to store a backup of the database before sending to the cloud,
            // the files are deleted when the upload is done
            path = Configuration.app_temp_dir;
        }

        _Program.mainFormNew.StartBackup(oncloud);
        
        // A separator is appended so the backup call receives a folder path. The isautobackup flag
        // only chooses between the two backup reasons.
        var dbresult = await tornevo.Core.API.DBTasks.Backup.CreateUserBackup(path + Path.DirectorySeparatorChar, isautobackup ? BackupReason.AutomaticAppExit : BackupReason.UserRequested,
            null, oncloud);

        // The silent flag only suppresses this error box, and the failed result is still returned.
        if (dbresult.Finished == false && !silent)
        {
            Configuration.Out.ShowError(Translations.S(dbresult.GetFirstError.Message));
        }

        // An upload is attempted only when the local backup finished.
        if (oncloud && dbresult.Finished)
        {
            Configuration.Out.RestoreApp();

            AwsS3 aws = await tornevo.Core.Aws.AwsHelper.CreateS3ForOwner();

            if (aws != null)
            {

                // Uploading keeps new DoBackup calls refused until the response handler sets the
                // flag back to None.
                Common.BackupInProgress = BackupProgressEnum.Uploading;

                var s3path = AwsS3.GetS3Path(uploadS3_reason.Sync);
                // Transfer file to cloud

                await aws.TransferUploadAsyncWithProgress(dbresult.Filename, s3path, dbresult.Object.HashId);
                // On the upload response, the handler deletes the local backup file and its JSON
                // sidecar, which has the same name with the database extension replaced. It then
                // clears the flag and stops the form indicator. A non-zero status adds the upload
                // error before the result event fires.
                aws.OnAwsResponse += (sender, e) =>
                {
                    if (File.Exists(dbresult.Filename))
                        File.Delete(dbresult.Filename);

                    var jsonfilename = dbresult.Filename.Replace(Configuration.conn_singlefile.DBFile_Extension,
                        FileExt.json.GetFromFileExt());
                    
                    if (File.Exists(jsonfilename))
                        File.Delete(jsonfilename);
                    
                    Common.BackupInProgress = BackupProgressEnum.None;
                    _Program.mainFormNew.StopBackup();
                    if (e.Status != 0)
                        dbresult.Items.Add(e.GetFirstError);
                    dbresult.TriggerResultEvent();
                };
                // Upload progress is passed on to the result's listeners, with the percentage
                // converted to decimal.
                aws.OnAwsUploadProgress += (sender, e) =>
                {
                    dbresult.TriggerProgressEvent(new FlowProgressData
                    {
                        PercentDone = (decimal)e.PercentDone,
                        TotalBytes = e.TotalBytes,
                        TransferredBytes = e.TransferredBytes
                    });
                };
            }

            else
            {
                // Without an S3 client the result gets an error, and the flag and indicator are
                // reset here because no response handler will run.
                dbresult.AddError(tornevo.Core.API.Resource1.DBTasks_CannotAccessCloud);
                Common.BackupInProgress = BackupProgressEnum.None;
                _Program.mainFormNew.StopBackup();
            }
        }

        // Local backups end here, while cloud uploads reset the flag and indicator in the handlers
        // above.
        if(oncloud == false)
        {
            Common.BackupInProgress = BackupProgressEnum.None;
            _Program.mainFormNew.StopBackup();
        }
        return dbresult;
    }
}
