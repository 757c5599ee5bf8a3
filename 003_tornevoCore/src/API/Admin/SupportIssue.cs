/*
 * Runs a support-issue flow with three steps: it prepares files for upload, uploads them, then
 * sends a notification. The notify step asks for confirmation, reads the recipients, referenced
 * owners, notes and attachments from the Notification passed in as the step's args, and uploads an
 * error-support notification.
 */
using DevExpress.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Admin;

internal class SupportIssue : APIFlow<Notification>
{
    internal static FlowResult<IFilesToUpload> Flow_SupportIssue_Notify(FlowStepProcess<IFilesToUpload> step,
        IFilesToUpload args)
    {
        // A Cancel answer sets UserCancelled and returns before anything is sent.
        var res = new FlowNotifResult();
        res.UserCancelled = Configuration.Out.ShowWarning("Resource1.FLOW_SUPPORT_ISSUE_NOTIFY_Confirm") ==
                            OutResult.Cancel;
        if (res.UserCancelled) return res;

        var notification = args as Notification;

        // The notification keeps its own timestamp instead of the current time; no JSON payload or
        // issue reference is sent.
        res.MergeItems(Notifications.UploadNotification(notification.TimeStamp,
            NotificationKindEnum.SyncPrivate_Support_NotifyForError, NotificationLevel.Info,
            FlowsEnum.FLOW_SUPPORT_ISSUE, FlowStepsEnum.STEP_SUPPORT_ISSUE_NOTIFY,
            notification.RecipientsOwners, notification.ReferenceOwners,
            notification.Notes, notification.Attachments, null, null));

        return res;
    }

    // define steps
    public static FlowNotifStep[] FlowSteps =
    {
        new FlowNotifStep(FlowStepsEnum.STEP_SUPPORT_ISSUE_PREPAREFILES,
            (step, args) => UploadFiles.Flow_UploadFiles_PrepareFilesForUpload(step, args).GetAsyncResult()),
        new FlowNotifStep(FlowStepsEnum.STEP_SUPPORT_ISSUE_UPLOADFILES,
            (step, args) => UploadFiles.Flow_UploadFiles_Upload(step, args).GetAsyncResult()),
        new FlowNotifStep(FlowStepsEnum.STEP_SUPPORT_ISSUE_NOTIFY,
            Flow_SupportIssue_Notify)
    };
}
