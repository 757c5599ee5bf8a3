/*
 * Shared two-step file upload that other flows call directly and wait on. Preparation may turn
 * files into zips and writes the prepared list back into the arguments. Upload can ask for
 * confirmation, then validates, then sends each visible local file one after another. On success,
 * the argument's file list is replaced with the returned remote file info.
 */
using DevExpress.Utils;
using tornevo.Core.API.DBTasks;
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace tornevo.Core.API.Admin
{
    public class FlowUploadFilesStep : FlowStepProcess<IFilesToUpload>
    {
        public FlowUploadFilesStep(FlowStepsEnum flowstepenum, Function2<FlowResult<IFilesToUpload>, FlowStepProcess<IFilesToUpload>, IFilesToUpload> action) : base(flowstepenum, action) { }
        public tornevo.Core.Aws.uploadS3_reason? UploadReason { get; set; }
    }

    public class UploadFiles : APIFlow<IFilesToUpload>
    {
        /// <summary>
        /// These steps wait on the async methods through GetAsyncResult. This keeps the same logic
        /// usable from the synchronous step delegate.
        /// </summary>
        public static FlowUploadFilesStep[] FlowSteps = new FlowUploadFilesStep[]{
             new FlowUploadFilesStep(FlowStepsEnum.STEP_FLOWMICRO_UPLOADFILES_PREPAREFILES, (step, args) => Flow_UploadFiles_PrepareFilesForUpload(step, args).GetAsyncResult<FlowResult<IFilesToUpload>>()),
             new FlowUploadFilesStep(FlowStepsEnum.STEP_FLOWMICRO_UPLOADFILES_UPLOAD, (step, args)=> Flow_UploadFiles_Upload(step, args).GetAsyncResult<FlowResult<IFilesToUpload>>())
        };

        public static async Task<FlowResult<IFilesToUpload>> Flow_UploadFiles_PrepareFilesForUpload(FlowStepProcess<IFilesToUpload> step, IFilesToUpload args)
        {
            var r = new FlowResult<IFilesToUpload>();
            r.Object = args;

            // The cap is 50 only when the step's flow is FLOW_SELF_DEACTIVATEMOVE; otherwise null
            // is passed.
            var max_upload_filesize = step.FlowEnum == FlowsEnum.FLOW_SELF_DEACTIVATEMOVE ? 50 : default(int?);
            var r_prepare = await DBTasks.Upload.PrepareFilesForUpload(args.Files.ToArray(), args.ZipFileName, max_upload_filesize);
            // r.Object is args itself, so on success the argument's Files are replaced with the
            // prepared list. On failure they stay untouched and the errors are merged.
            if (r_prepare.Finished)
            {
                // files may be converted to zips
                r.Object.Files = r_prepare.Object;
            }
            else
            {
                r.MergeItems(r_prepare);
            }

            return r;
        }

        /// <summary>
        /// Uploads the visible local files from args.Files, asking the user first when args.NeedsUserConfirmToUpload
        /// </summary>
        public static async Task<FlowResult<IFilesToUpload>> Flow_UploadFiles_Upload(FlowStepProcess<IFilesToUpload> step, IFilesToUpload args)
        {
            var r = new FlowResult<IFilesToUpload>();

            // a. check for user confirmation
            if (args.NeedsUserConfirmToUpload)
            {
                // The question text is built from the step's enum name, e.g.
                // "Resource1.SupportTasks_STEP_FLOWMICRO_UPLOADFILES_UPLOAD_Confirm".
                r.UserCancelled = Out.ShowQuestion("Resource1.SupportTasks_" + step.FlowStepEnum.ToString() + "_Confirm", OutChoices.YesNo) == OutResult.No;
                if (r.UserCancelled) return r;
            }

            // b. validate
            r.MergeItems(Flow_UploadFiles_Upload_Validate(step, args));
            // A validation failure shows its first error and stops before any file is sent.
            if (!r.Finished)
            {
                Out.ShowDialog(r.GetFirstError);
                return r;
            }

            var remotefilesinfo = new List<FilesInfo>();

            // not the flow notification attachment, but regular files, that may need to get zipped as well
            foreach (var fileinfo in args.Files.Where(x => x.Visible && !x.IsRemoteFile))
            {
                // Files are uploaded one at a time. The first failure logs the file name, merges
                // its errors and returns with args.Files unchanged.
                var res_upload = await DBTasks.Upload.UploadCommon(step, fileinfo, false, args.EntityNameAsPrefix, args.ZipEachFileBeforeUpload, null);
                if (res_upload.Finished)
                {
                    remotefilesinfo.Add(res_upload.Object);
                }
                else
                {
                    Log.WriteLine("Error uploading file:" + fileinfo.FullFilename, true);
                    r.MergeItems(res_upload);
                    return r;
                }
            }

            // finish
            r.Object = args;
            if (r.Finished)
            {
                // Only files that were uploaded here end up in Files, so hidden and already-remote
                // entries are dropped from the list.
                r.Object.Files = remotefilesinfo.ToArray();
            }
            else
            {
                return r;
            }
            return r;
        }

        public static FlowResult<IFilesToUpload> Flow_UploadFiles_Upload_Validate(FlowStepProcess<IFilesToUpload> step, IFilesToUpload args)
        {
            var r = new FlowResult<IFilesToUpload>();
            // With null args, AllowUploadOnlyByOwner falls back to false.
            r.Check(FlowStepCommonValidate(true, args?.AllowUploadOnlyByOwner ?? false));
            return r;
        }
    }
}
