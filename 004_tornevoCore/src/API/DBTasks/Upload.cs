using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Spectre.Console;
using alneria.API.DBTasks;
using tornevo.Core.ORM.Model;
using tornevo.Core.Aws;
using tornevo.Core.API.Admin;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;
using Common = alneria.API.DBTasks.Common;

namespace tornevo.Core.API.DBTasks;

/// <summary>
/// Static client side proper code to upload the files.
/// Needs Compress (tornevo.fwk.Net-mobile has it too if native is needed)
/// </summary>
public class Upload
{
    static TaskCompletionSource<bool> _tcs;
    static AwsResponse asyncResponse;
    const int default_max_upload_filesize = 10;
    static void Awss3_OnAwsResponse(object sender, AwsResponse e)
    {
        asyncResponse = e;
        _tcs?.TrySetResult(true);
    }
    static void Awss3_OnAwsDownloadProgress(object sender, Amazon.S3.Model.WriteObjectProgressArgs e)
    {
    }
    /// <summary>
    /// Collects the visible local files to upload. Returns an empty result when none remain after
    /// filtering, and an error result when a backup fails or the zip is over the size limit.
    /// </summary>
    public static async Task<Result<FilesInfo[]>> PrepareFilesForUpload(FilesInfo[] files, string onezipfilename,
        int? max_upload_filesize = default_max_upload_filesize)
    {
        var r = new Result<FilesInfo[]>();
        string targetpath_prepare = Configuration.app_temp_dir.EnsureTrailingDirChar();
        List<FilesInfo> newfiles = [];
        files = files
            .Where(x=>x.Visible && !x.IsRemoteFile)
            .ToArray();
        // The Where/ToArray above never yields null, so in practice only the empty case returns
        // here, with Object left unset.
        if (files == null || !files.Any()) return r;
        List<FilesInfo> filesToZIP = [];
        for (int i = 0; i < files.Length; i++)
        {
            FilesInfo file = files[i];
            string owner = file.Owner;
            bool isdbfile = Configuration.conn_singlefile != null && file.Filename == Configuration.conn_singlefile.DBFilename;
            // The open database file without an owner is not copied directly; a fresh backup is
            // made into the temp dir instead.
            if (isdbfile && owner == null) //database file
            {
                var result = await Backup.CreateUserBackup(
                    targetpath_prepare, 
                    backupReason: BackupReason.Encrypt);
                if (result.Finished)
                {
                    FilesInfo newfile = file.NewFromSource(result.Filename, owner, file.Description, file.Visible);
                    newfiles.Add(newfile);
                    
                }
                else
                {
                    // A failed backup aborts the whole preparation, discarding files gathered so
                    // far.
                    r.MergeItems(result, null, null);
                    return r;
                }
                Common.BackupInProgress = BackupProgressEnum.None;
            }
            else if (owner != null) //backup of a user
            {
                if (isdbfile)
                {
                    // A user's database file gets a backup-style name and is copied, so the source
                    // file is left as it is.
                    string newfilename = Backup.GetDBFilename(owner, true, BackupReason.Encrypt, Configuration.Now, file.HashId);
                    var targetpath = targetpath_prepare;
                    // The primary user's copy goes in its own subfolder under the temp dir,
                    // created on first use.
                    if (owner == Registration.UserRegInfo.PrimaryAFM)
                    {
                        targetpath = Path.Combine(Configuration.app_temp_dir,owner) + Path.DirectorySeparatorChar; 
                        if (!Directory.Exists(targetpath)) Directory.CreateDirectory(targetpath);
                    }
                    // File.Copy without overwrite throws if the target name already exists.
                    File.Copy(file.FullFilename, targetpath + newfilename);
                    FilesInfo newfile = file.NewFromSource(targetpath + newfilename, owner, file.Description, file.Visible);
                    newfiles.Add(newfile);
                }
                else //must be an Journal or Attachment file?
                {
                    FilesInfo newfile = file.NewFromSource(file.FullFilename, owner, file.Description, file.Visible);
                    newfiles.Add(newfile);
                }
            }
            else if (!string.IsNullOrWhiteSpace(onezipfilename)) filesToZIP.Add(file);
            else newfiles.Add(file);
        }
        if (!string.IsNullOrWhiteSpace(onezipfilename) && filesToZIP.Count > 0)
        {
            string[] ar_files = filesToZIP
                .Where(x => x.IsFileExists)
                .Select(x => x.FullFilename)
                .ToArray();
            string zipfullfilename = Path.Combine(targetpath_prepare, onezipfilename);
            // Files and folders are written to the same zip path in two passes, each opening it
            // with OpenOrCreate.
            if (ar_files.Any())
                using (FileStream fcompressed = new FileStream(zipfullfilename, FileMode.OpenOrCreate))
                {
                    Compress.CompressFile(fcompressed, ar_files);
                }
            string[] ar_folders = filesToZIP
                .Where(x => x.IsFolderExists)
                .Select(x => x.FullFilename)
                .ToArray();
            if (ar_folders.Any())
                using (FileStream fcompressed = new FileStream(zipfullfilename, FileMode.OpenOrCreate))
                {
                    // Contains if file does not exist in the FoldersToZip to remove from the zip in the attachments folder
                    var singlefiles = newfiles.Select(x => x.FullFilenameSource);
                    ar_folders.ToList().ForEach(x => Compress.CompressDirectory(fcompressed, x, fileinzip => singlefiles.Contains(fileinzip)));
                }

            // Size is compared in whole megabytes with integer division, so with the default 10 a
            // 10.9 MB zip passes and 11 MB fails. A null limit makes the comparison false, so no
            // limit applies.
            if (File.Exists(zipfullfilename) && new FileInfo(zipfullfilename).Length / 1024 / 1024 > max_upload_filesize)
            {
                r.AddError(Resource1.Upload_MaxFileSize);
                return r;
            }
            newfiles.Add(new FilesInfo(zipfullfilename, null, null, true));
        }
        r.Object = newfiles.ToArray();
        return r;
    }
    /// <summary>
    /// Upload one file to the server. FilesInfo contains all information needed to upload the file.
    /// If <paramref name="uniquenamewithprefix"/> is given, the file is first copied to the temp dir with a unique name.
    /// Then if the zip parameter is true and the file is not a database file, creates a zip file of it.
    /// Then it uploads the file to the server.
    /// </summary>
    /// <param name="fsp">Flowstepprocess (base type) giving all needs to upload files. If null the file is uploaded as exchanged data.</param>
    /// <param name="fileinfo">All info to upload the file.</param>
    /// <param name="generateurls">True if the <see cref="AwsS3.UploadResponse.Urls">Urls</see> (open in browser url and download file url)
    /// are needed. They are temporary (for 7 days with AwsS3) and make the result arive slower!</param>
    /// <param name="uniquenamewithprefix">Just to prepare a unique filename. But any one can be used as files are stored with genetared hex string.
    /// Typically we use the <see cref="EnvironmentInfo.UpperCaseAlphanumericPrefix">EnvironmentInfo.UpperCaseAlphanumericPrefix</see> if called by Flowstep, which ensures
    /// unique prefix to libraries spesific root path (distinct ergo s3 bucket).</param>
    /// <param name="zip">True to upload the file zipped. Database files are never zipped.</param>
    /// <param name="awss3">The AWS S3 cloud to use. If null the shared one is used, or one is created for the owner.</param>
    /// <returns>Result of the upload with all Errors and Messages. On succes the <see cref="Result{T}.Object">Object</see> equals with the <paramref name="fileinfo"/>
    /// with added <see cref="FilesInfo.RemoteFullFilename"/> after succesfull upload.</returns>
    public static async Task<Result<FilesInfo>> UploadCommon(FlowStepProcess<IFilesToUpload>? fsp,
        FilesInfo fileinfo,
        bool generateurls,
        string uniquenamewithprefix=null,
        bool zip = false,
        AwsS3 awss3=null)
    {
        // Cleared first because the response handler stores into this static field, shared by all
        // calls.
        asyncResponse = null;
        string targetpath_prepare = Configuration.app_temp_dir.EnsureTrailingDirChar();
        Result <FilesInfo> result = new Result<FilesInfo>();
        uploadS3_reason uploadreason;
        // No flow step means exchanged data; an upload step with an explicit reason uses that; any
        // other step uses journal/attachment.
        if (fsp is null) uploadreason = uploadS3_reason.Data_Exchanged;
        else if (fsp is FlowUploadFilesStep uploadstep && uploadstep.UploadReason is not null) uploadreason = uploadstep.UploadReason.Value;
        else uploadreason = uploadS3_reason.Journal_Attach;
        string AmazonUserObjectFolder = AwsS3.GetS3Path(uploadreason, fileinfo.Owner, false);
        if (fsp != null && fsp.FlowStepEnum == FlowStepsEnum.STEP_FLOWMICRO_UPLOADFILES_UPLOAD && fileinfo.IsDBFileExtension)
            AmazonUserObjectFolder += "-temp";
        string fullfilename = fileinfo.FullFilename;
        if (uniquenamewithprefix != null)
        {
            if (File.Exists(fileinfo.FullFilename))
            {
                // Five random hex digits after the prefix give the temp copy a distinct name. If
                // the source file is missing, the original path is kept.
                string newfilename = uniquenamewithprefix + "_" + Crypto.GetRandomHexNumber(5);
                fullfilename = Path.Combine(targetpath_prepare, newfilename);
                File.Copy(fileinfo.FullFilename, fullfilename);
            }
        }
        // Database files are never zipped, even when zip is true.
        if (zip && !fileinfo.IsDBFileExtension)
        {
            string zipfullfilename = fullfilename + ".zip";
            var r_zip = Compress.CreateZipFile([fullfilename], zipfullfilename);
            if (!r_zip.Finished)
            {
                result.MergeItems(r_zip);
                return result;
            }
            fullfilename = zipfullfilename;
        }
        // An explicit client wins, then the shared one from an earlier call, and only then a new
        // one is created for the owner. The chosen client is kept for later calls.
        UploadToS3.awss3 = awss3 ?? UploadToS3.awss3 ?? await AwsHelper.CreateS3ForOwner();
        // The local file is passed for deletion only when running inside a flow step.
        var res = await UploadToS3.UploadObject(AmazonUserObjectFolder, fullfilename, fileinfo.HashId, UploadToS3.awss3, false, generateurls);
        if (fsp != null && res.Finished && File.Exists(fullfilename))
            File.Delete(fullfilename);
        result.MergeItems(res);
        if (!result.Finished)
        {
            // A missing S3 client is reported as a connectivity problem and marked handled so the
            // caller need not report it again.
            if (result.Items.First().Tag == "awss3=null")
            {
                Registration.Internet.IfNullBlameTheInternet(null, Translations.S(fsp?.FlowStepEnum.ToString() ?? ""));
                result.Handled = true;
            }
            return result;
        }
        result.Object = fileinfo;
        if (!result.Finished)
        {
            Configuration.Out.RestoreApp();
            if (result.Items.First().Tag == "awss3=null")
            {
                Registration.Internet.IfNullBlameTheInternet(null, Resource1.Common_Email_Send);
                result.Handled = true;
            }
            return result;
        }
        if (fsp is not null)
        {
            // Progress is forwarded to the flow step as percent and byte counts. The handlers are
            // added to the shared client on every call with a step.
            UploadToS3.awss3.OnAwsUploadProgress += (s, e) =>
            {
                fsp.InvokeStepProgress(new StepProgressArgs<IFilesToUpload>() { Step = fsp, 
                    PercentDone = (decimal)e.PercentDone, 
                    TotalBytes = e.TotalBytes, TransferredBytes = e.TransferredBytes });
            };
            UploadToS3.awss3.OnAwsResponse += Awss3_OnAwsResponse;
            _tcs = new TaskCompletionSource<bool>();
        }
        if (asyncResponse != null && 
            asyncResponse.Status != AwsResponseEnum.Error && asyncResponse.GetFirstError != null)
        {
            result.AddError(asyncResponse.GetFirstError.Message);
        }
        if (result.Finished)
        {
            // The token returned by the upload becomes the remote filename stored on the caller's
            // FilesInfo.
            fileinfo.RemoteFullFilename = res.Object.FilenameToken;
        }
        return result;
    }
}
