/*
 * Runs a three-step flow that prepares files, uploads them, then deactivates the installation. The
 * first two steps reuse the async UploadFiles steps and block until they finish. The last step
 * asks for confirmation, uploads an owner notification and then calls
 * Configuration.AuthKeys.Deactivate. On success the process exits; otherwise the first error is
 * shown and the result is returned.
 */
using DevExpress.Utils;
using tornevo.Core.API.DBTasks;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.SimplifiedHTML;
using tornevo.Core.ORM.Model;
using tornevo.Core.Registration;
using System;
using System.Security.AccessControl;

namespace tornevo.Core.API.Admin
{
    public class PrepareMove : APIFlow<Notification>
    {

        /// <summary>
        /// Preparation is given a size cap of 50 when the step's FlowEnum is
        /// FLOW_SELF_DEACTIVATEMOVE; any other flow passes no cap.
        /// </summary>
        public static FlowNotifStep[] FlowSteps = new FlowNotifStep[]{
             new FlowNotifStep(FlowStepsEnum.STEP_SELF_DEACTIVATEMOVE_PREPAREFILES, WrapPrepareFilesForUpload),
             new FlowNotifStep(FlowStepsEnum.STEP_SELF_DEACTIVATEMOVE_UPLOADFILES, WrapUploadFiles),
             new FlowNotifStep(FlowStepsEnum.STEP_SELF_DEACTIVATEMOVE_DEACTIVATE, Flow_PrepareMove_Deactivate)
        };

        /// <summary>
        /// Step delegates return a FlowResult rather than a Task, so each wrapper waits
        /// synchronously on the shared async step.
        /// </summary>
        static FlowResult<IFilesToUpload> WrapPrepareFilesForUpload(FlowStepProcess<IFilesToUpload> step, IFilesToUpload args)=> UploadFiles.Flow_UploadFiles_PrepareFilesForUpload(step, (IFilesToUpload)args).ConfigureAwait(false).GetAwaiter().GetResult();
        static FlowResult<IFilesToUpload> WrapUploadFiles(FlowStepProcess<IFilesToUpload> step, IFilesToUpload args)=> UploadFiles.Flow_UploadFiles_Upload(step, (IFilesToUpload)args).ConfigureAwait(false).GetAwaiter().GetResult();

        internal static FlowResult<IFilesToUpload> Flow_PrepareMove_Deactivate(FlowStepProcess<IFilesToUpload> step, IFilesToUpload args)
        {
            var res = new FlowNotifResult();

            // a. check for user confirmation
            var confirmation_lines = Resource1.Support_FLOW_SELF_DEACTIVATEMOVE_DEACTIVATE_Confirm.SplitLines();
            // Only the last line of the confirmation text is bolded. A one-line text is bolded in
            // full.
            confirmation_lines[confirmation_lines.Length - 1] = confirmation_lines[confirmation_lines.Length - 1].Bold();
            // Answering No sets UserCancelled and returns before any notification is uploaded or
            // keys are deactivated.
            res.UserCancelled = Out.ShowSuccess(confirmation_lines.ToTextLines(), OutChoices.YesNo) == OutResult.No;
            if (res.UserCancelled) return res;

            // b. upload notification & files
            var notification = args as Notification;
            res.MergeItems(Notifications.UploadNotification(notification.TimeStamp, NotificationKindEnum.SyncPrivate_Owner_DeactivateSendBackup, NotificationLevel.Info,
                    FlowsEnum.FLOW_SELF_DEACTIVATEMOVE, FlowStepsEnum.STEP_SELF_DEACTIVATEMOVE_DEACTIVATED, notification.RecipientsOwners, notification.ReferenceOwners, notification.Notes, notification.Attachments));
            // c. deactivate
            try
            {
                // Deactivation is attempted even if the notification upload added errors. A thrown
                // exception is logged and recorded as an error on the result.
                Configuration.AuthKeys.Deactivate(true);
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
                res.AddError(Resource1.Support_FLOW_SELF_DEACTIVATEMOVE_DEACTIVATED_NotCompleted);
            }

            if (res.Finished)
            {
                // e. inform user of success
                Out.ShowSuccess(Resource1.Support_FLOW_SELF_DEACTIVATEMOVE_DEACTIVATED_Completed);
                // Exit ends the process here, so a successful run never returns to the flow
                // runner.
                System.Environment.Exit(0);
            }
            else
            {
                // e. inform user of no success
                Out.ShowDialog(res.GetFirstError);
                return res;
            }
            return res;

        }
    }
}
