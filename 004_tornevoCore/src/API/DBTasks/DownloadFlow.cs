/*
 * Runs a file download as a chain of flow steps. For remote files an S3 fetch comes first, then a
 * .zip is extracted into a temp folder named after the file, and the move-data chain also copies
 * that folder into the application directory. Each step receives and returns the same FilesInfo,
 * so later steps depend on paths set by earlier ones, and GetTempPath links extraction to copying.
 * DownloadTaskFlow builds a FlowProcess from one of the two step arrays, starts it, and completes
 * a caller's TaskCompletionSource when the flow finishes. The S3 step blocks on a static signal
 * shared by every call.
 */
using Amazon.Lambda.APIGatewayEvents;
using Amazon.S3.Model;
using DevExpress.Utils;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.Aws;
using tornevo.Core.ORM.Model;
using System.IO;
using System.Threading;
using FileSystem = tornevo.Core.API.Utils.FileSystem;
using tornevo.Core.ORM.Model.Attributes;
namespace tornevo.Core.API.DBTasks
{
	public class DownloadFlow : APIFlow<FilesInfo>
	{
		/// <summary>
		/// The base chain is download then extract. GetAsyncResult blocks on the async download,
		/// because each step delegate must return a FlowResult directly.
		/// </summary>
		public static FlowStepProcess<FilesInfo>[] FlowSteps = new FlowStepProcess<FilesInfo>[]
		{
		new FlowStepProcess<FilesInfo>(FlowStepsEnum.STEP_FLOWMICRO_DOWNLOADFILES_DOWNLOAD, (fsp,bi) => DownloadRemote(fsp,bi).GetAsyncResult()),
		new FlowStepProcess<FilesInfo>(FlowStepsEnum.STEP_FLOWMICRO_DOWNLOADFILES_EXTRACTTOTEMP, (fsp,bi) => ExtractToTemp(fsp,bi)),
		};

		/// <summary>
		/// This chain has the same two steps plus a copy into the app folder, which reads the temp
		/// folder that ExtractToTemp writes.
		/// </summary>
		public static FlowStepProcess<FilesInfo>[] FlowStepsMoveData = new FlowStepProcess<FilesInfo>[]
		{
		new FlowStepProcess<FilesInfo>(FlowStepsEnum.STEP_FLOWMICRO_DOWNLOADFILES_DOWNLOAD, (fsp,bi) => DownloadRemote(fsp,bi).GetAsyncResult()),
		new FlowStepProcess<FilesInfo>(FlowStepsEnum.STEP_FLOWMICRO_DOWNLOADFILES_EXTRACTTOTEMP, (fsp,bi) => ExtractToTemp(fsp,bi)),
		new FlowStepProcess<FilesInfo>(FlowStepsEnum.STEP_FLOWMICRO_DOWNLOADFILES_COPYTOAPPDIR, (fsp,bi) => CopyToAppFolder(fsp,bi)),
		};

		/// <summary>
		/// Because they are static, this signal and asyncResponse are shared by every
		/// DownloadRemote call. awss3_OnAwsResponse sets them and DownloadRemote waits on them.
		/// </summary>
		private static readonly AutoResetEvent _signal = new AutoResetEvent(false);
		static AwsResponse asyncResponse = null;
		private static void awss3_OnAwsResponse(object sender, AwsResponse e)
		{
			asyncResponse = e;
			_signal.Set();
		}

		private static void Awss3_OnAwsDownloadProgress(object sender, WriteObjectProgressArgs e)
		{
		}


		/// <summary>
		/// For remote files this starts an S3 transfer from the updates/downgrades path, forwards
		/// progress to the step, then blocks until the response event fires. Local files, and
		/// responses without a reported error, pass the FilesInfo on unchanged.
		/// </summary>
		private static async Task<FlowResult<FilesInfo>> DownloadRemote(FlowStepProcess<FilesInfo> fsp,FilesInfo fi)
		{
			var res = new FlowResult<FilesInfo>();

			//is remote file
			if (fi.IsRemoteFile)
			{
				string s3path = AwsS3.GetS3Path(uploadS3_reason.Updates_Downgrades, null, false);
				var awss3 = await AwsHelper.CreateS3ForOwner();
				var response = awss3.TransferDownloadAsyncWithProgress(fi.RemoteFullFilename, s3path);
				awss3.OnAwsDownloadProgress += (s, e) =>
				{
					fsp.InvokeStepProgress(new StepProgressArgs<FilesInfo>() { Step = fsp, PercentDone = e.PercentDone, TotalBytes = e.TotalBytes, TransferredBytes = e.TransferredBytes });
				};
				awss3.OnAwsResponse += awss3_OnAwsResponse;
				// The thread waits here until awss3_OnAwsResponse calls Set. The AutoResetEvent
				// resets itself after releasing one waiter.
				_signal.WaitOne();
				// The step fails only when the status is non-zero and a first error exists, and
				// the error message is logged.
				if (asyncResponse != null && asyncResponse.Status != 0)
				{
					if (asyncResponse.GetFirstError != null)
					{
						Log.WriteLine(asyncResponse.GetFirstError.Message);
						res.AddError(Resource1.Restore_ProblemDownloadingRemoteFile);
						return res;
					}
				}
			}
			res.Object = fi;

			return res;
		}

		/// <summary>
		/// This is the folder under app_temp_dir derived from the file name. ExtractToTemp uses it
		/// as its output and CopyToAppFolder uses it as its source.
		/// </summary>
		public static string GetTempPath(string fullname)
		{
			return Path.Combine(Configuration.app_temp_dir, new FileInfo(fullname).GetNameWithoutExtension());
		}
		/// <summary>
		/// fullname is ignored, so every file targets app_dir.
		/// </summary>
		public static string GetTargetAppPath(string fullname)
		{
			return Configuration.app_dir;
		}

		private static FlowResult<FilesInfo> CopyToAppFolder(FlowStepProcess<FilesInfo> fsp, FilesInfo fi)
		{
			var res = new FlowResult<FilesInfo>();
			// The temp folder is resolved from FullFilename through the same GetTempPath rule that
			// extraction uses.
			var sourcepath = GetTempPath(fi.FullFilename);
			var targetpath = GetTargetAppPath(fi.FullFilename);
			if (!Directory.Exists(sourcepath))
			{
				res.AddError("Cannot find extracted folder '" + sourcepath + "'");
				return res;
			}
			var resCopy = FileSystem.DirectoryCopy(sourcepath, targetpath, true, true);
			// CheckAndMerge copies the copy step's errors into res. When Finished is false, the
			// step stops and returns those errors.
			if (!res.CheckAndMerge(resCopy).Finished)
				return res;

			FilesInfo[] filesExtracted = resCopy.Object;
			// The list of copied files from DirectoryCopy is recorded on the FilesInfo for later
			// use.
			fi.IncludedFiles = filesExtracted;
			res.Object = fi;
			return res;
		}

		/// <summary>
		/// This step acts only on a remote file that exists at app_temp_dir/RemoteFullFilename and
		/// has a .zip extension, and it records the output folder in TempFilename. In every other
		/// case res comes back without an Object.
		/// </summary>
		private static FlowResult<FilesInfo> ExtractToTemp(FlowStepProcess<FilesInfo> fsp, FilesInfo fi)
		{
			var res = new FlowResult<FilesInfo>();

			if (fi.IsRemoteFile)
			{
				var targetpath = Path.Combine(Configuration.app_temp_dir, fi.RemoteFullFilename);
				if (File.Exists(targetpath))
				{
					//extract flow
					if (new FileInfo(targetpath).Extension == ".zip")
					{
						string outputfolder = GetTempPath(targetpath);

						var resExtract = DownloadFlow.ExtractZipFile(targetpath, outputfolder);
						if (!res.CheckAndMerge(resExtract).Finished)
							return res;

						fi.TempFilename = outputfolder;
						res.Object = fi;

					}
				}
			}
			return res;
		}

		/// <summary>
		/// outputfolder defaults to app_temp_dir. Extractor errors are merged into the result, and
		/// any exception is logged and turned into a generic extraction error.
		/// </summary>
		public static Result<string[]> ExtractZipFile(string zipfilename, string outputfolder = null)
		{
			Result<string[]> res = new();
			try
			{
				outputfolder = outputfolder ?? Configuration.app_temp_dir;

				//extract
				Result<string[]> resExtract = API.Utils.Compress.ExtractZipFile(zipfilename, outputfolder);
				if (res.Check(resExtract).HasErrors)
					return res;

				string[] zipFolders = resExtract.Object;
			}
			catch (Exception ex)
			{
				Log.Exc(ex);
				res.AddError(Resource1.Common_ErrorExtractingZipFile);
			}
			return res;
		}
	}

	/// <summary>
	/// Callers await the Task of the TaskCompletionSource they pass in, because PrepareFlow always
	/// returns null.
	/// </summary>
	public class DownloadTaskFlow
	{
		private TaskCompletionSource<FlowArgs<FilesInfo>> completion_source;
		public ORM.Model.FlowProcess<FilesInfo> Flow = null;

		/// <summary>
		/// The field initializer runs before a derived constructor, so DownloadMoveDataTaskFlow can
		/// replace this array before PrepareFlow runs.
		/// </summary>
		protected FlowStepProcess<FilesInfo>[] flowsteps = DownloadFlow.FlowSteps;

		private bool isFirstTimeUse = true;

		public DownloadTaskFlow(TaskCompletionSource<FlowArgs<FilesInfo>> completion)
		{
			this.completion_source = completion;

		}

		public virtual Result PrepareFlow(FilesInfo fi)
		{
			Flow = new ORM.Model.FlowProcess<FilesInfo>();
			Flow.FlowSteps = flowsteps;
			ITaskFlow<FilesInfo> flow = new DownloadFlowExecutor();
			flow.OpenFlow(Flow, fi);

			// The handlers are attached before Start, so a flow that finishes during Start still
			// reaches Flow_FlowFinish.
			Flow.FlowBegin += Flow_FlowBegin;
			Flow.FlowFinish += Flow_FlowFinish;

			var res = new FlowFileResult() { Object = fi };
			Flow.Start(res, true);
			return null;
		}

		void Flow_FlowFinish(object o, FlowArgs<FilesInfo> args)
		{
			// TrySetResult ignores a second finish instead of throwing.
			completion_source.TrySetResult(args);
		}

		void Flow_FlowBegin(object o, FlowArgs<FilesInfo> args)
		{
		}

	}

	public class DownloadMoveDataTaskFlow : DownloadTaskFlow
	{
		public DownloadMoveDataTaskFlow(TaskCompletionSource<FlowArgs<FilesInfo>> completion) : base(completion)
		{
			// The base constructor has already run, so this overwrite selects the three-step
			// chain.
			flowsteps = DownloadFlow.FlowStepsMoveData;
		}
	}

	public class DownloadFlowExecutor : ITaskFlow<FilesInfo>
	{
		public ORM.Model.FlowProcess<FilesInfo> Flow { get; set; }

		public void OpenFlow(ORM.Model.FlowProcess<FilesInfo> flow, FilesInfo o)
		{
		}
	}
	/// <summary>
	/// PrepareFlow seeds the flow with this type but does not set Filename.
	/// </summary>
	public class FlowFileResult : FlowResult<FilesInfo>
	{
		public string Filename { get; set; }
	}

	public class FlowFileStep : FlowStepProcess<FilesInfo>
	{
		public FlowFileStep(FlowStepsEnum flowstepenum, Function2<FlowResult<FilesInfo>, FlowStepProcess<FilesInfo>, FilesInfo> action) : base(flowstepenum, action)
		{
		}
	}
}
