/*
 * Runs a backup restore as a FlowProcess over a BackupInstance and resolves the caller's
 * TaskCompletionSource when it finishes. PrepareFlow chooses the step array, sets the static
 * RestoreFlow.SourcePath and then starts the flow.
 */
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.DBTasks
{
	public class RestoreTaskFlow
	{
		private TaskCompletionSource<FlowArgs<tornevo.Core.ORM.Model.BackupInstance>> completion_source;
		public ORM.Model.FlowProcess<tornevo.Core.ORM.Model.BackupInstance> Flow = null;

		/// <summary>
		/// Nothing in this class sets this to false, so PrepareFlow selects FlowStepsFirstTime.
		/// </summary>
		private bool isFirstTimeUse = true;

		public RestoreTaskFlow(TaskCompletionSource<FlowArgs<tornevo.Core.ORM.Model.BackupInstance>> completion)
		{
			this.completion_source = completion;

			
		}
		public Result PrepareFlow(tornevo.Core.ORM.Model.BackupInstance bi)
		{
			Flow = new ORM.Model.FlowProcess<tornevo.Core.ORM.Model.BackupInstance>();
			if (isFirstTimeUse)
				Flow.FlowSteps = RestoreFlow.FlowStepsFirstTime;
			else
				Flow.FlowSteps = RestoreFlow.FlowSteps;

			// Cloud backups are read from app_temp_dir and others from their own path. SourcePath
			// is static, so it must be set before Start.
			var sourcePath = bi.IsCloud ? Configuration.app_temp_dir : bi.Path;
			RestoreFlow.SourcePath = sourcePath;

			ITaskFlow<tornevo.Core.ORM.Model.BackupInstance> flow = new RestoreFlowExecutor();
			flow.OpenFlow(Flow, bi);

			Flow.FlowBegin += Flow_FlowBegin;
			Flow.FlowFinish += Flow_FlowFinish;

			var res = new FlowDBResult() { Object = bi };
			Flow.Start(res,true);
			// The result is reported only through completion_source, because this method always
			// returns null.
			return null;
		}

		void Flow_FlowFinish(object o, FlowArgs<BackupInstance> args)
		{
			// TrySetResult ignores a repeated finish.
			completion_source.TrySetResult(args);
		}

		void Flow_FlowBegin(object o, FlowArgs<BackupInstance> args)
		{
		}

	}

	public class RestoreFlowExecutor : ITaskFlow<BackupInstance>
	{
		public ORM.Model.FlowProcess<BackupInstance> Flow { get; set; }

		public void OpenFlow(ORM.Model.FlowProcess<BackupInstance> flow,BackupInstance o)
		{
		}
	}
}
