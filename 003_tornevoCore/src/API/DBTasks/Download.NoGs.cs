/*
 * Downloads a remote file from S3 as a single flow step and extracts zip archives into a folder.
 * DownloadRemote starts a transfer download and forwards its progress events to the flow step. It
 * then blocks on a static AutoResetEvent until the response handler stores the AwsResponse and
 * signals. A failed response becomes a localized error on the FlowResult. Otherwise the FilesInfo
 * is passed on as the step's result object.
 */
using System;
using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.API;
using System.IO.Compression;
using alneria.Connectivity;
using tornevo.Core.API.Utils;
using tornevo.Core.Sql;
using tornevo.Core.Aws;
using Amazon;
using System.Threading;
using Amazon.S3.Transfer;
using Amazon.S3.Model;

namespace tornevo.Core.API.DBTasks
{
    class Download : APIFlow<FilesInfo>
    {

        /// <summary>
        /// Static, so one event and one stored response are shared by every call to DownloadRemote
        /// across all Download uses.
        /// </summary>
        private static readonly AutoResetEvent _signal = new AutoResetEvent(false);
        /// <summary>
        /// Written by awss3_OnAwsResponse just before it sets the signal, and read by
        /// DownloadRemote after WaitOne returns.
        /// </summary>
        private static AwsResponse asyncResponse = null;

        private static void awss3_OnAwsResponse(object sender, AwsResponse e)
        {
            asyncResponse = e;
            _signal.Set();
        }

        private static void Awss3_OnAwsDownloadProgress(object sender, WriteObjectProgressArgs e)
        {
        }

        private static FlowResult<FilesInfo> DownloadRemote(FlowStepProcess<FilesInfo> fsp, FilesInfo bi)
        {
            FlowResult<FilesInfo> fr = new FlowResult<FilesInfo>();


            if (bi.IsRemoteFile)
            {

                string saveto = AwsHelper.GetS3Path(uploadS3_reason.restore, null, false);
                AwsS3 awss3 = AwsHelper.CreateS3ForOwner();
                // Starts the transfer of the remote file into the restore path from the
                // "tornevo-userobjects" bucket; the handlers below report progress and completion.
                var x = awss3.TransferDownloadAsyncWithProgress(bi.RemoteFullFilename, saveto, "tornevo-userobjects");
                awss3.OnAwsDownloadProgress += (sender, e) =>
                {
                    fsp.InvokeStepProgress(new StepProgressArgs<FilesInfo>() { Step = fsp, PercentDone = e.PercentDone, TotalBytes = e.TotalBytes, TransferredBytes = e.TransferredBytes });
                };

                awss3.OnAwsResponse += awss3_OnAwsResponse;

                // Blocks this thread until awss3_OnAwsResponse calls Set; an AutoResetEvent
                // releases one waiter and then resets itself.
                _signal.WaitOne();

                // A failure is reported only when the status is not OK and an error is present; a
                // null response, or a non-OK one with no error, falls through to the success path.
                if(asyncResponse!=null &&  asyncResponse.Status != AwsResponseEnum.OK && asyncResponse.GetFirstError != null)
                {
                    Log.WriteLine(asyncResponse.GetFirstError.Message, true);
                    fr.AddError(Resource1.Restore_ProblemDownloadingRemoteFile);
                    return fr;
                }
     
            }


            // Local files skip the download and are passed on unchanged.
            fr.Object = bi;

            return fr;
        }


        internal static Core.API.Result<string[]> ExtractZipFile(string zipfilename, string outputfolder = null)
        {
            Core.API.Result<string[]> result = new Core.API.Result<string[]>();

            try
            {
                // A null outputfolder falls back to the application temp directory.
                result.Object = Compress.ExtractZipFile(zipfilename, outputfolder ?? Configuration.app_temp_dir);
            }
            catch (Exception ex)
            {
                tornevo.Core.Log.Exc(ex);
                result.AddError(Resource1.Common_ErrorExtractingZipFile);
            }
            return result;


        }


        public static FlowStepProcess<FilesInfo>[] FlowSteps = new FlowStepProcess<FilesInfo>[]{
            new FlowStepProcess<FilesInfo>(FlowStepsEnum.DownloadRemote, DownloadRemote),
        };
    }

    class APIFlow<T> : APIClass
    {
        /// <summary>
        /// Download declares its own static FlowSteps, which hides this one, so this field is only
        /// reached through APIFlow&lt;T&gt; itself.
        /// </summary>
        public static FlowStepProcess<T>[] FlowSteps;

    }


}
