/*
 * Sends data files to recipients in four steps: check, prepare, upload and notify. The check
 * refuses trial and read-only installations. For notification arguments, it also refuses any
 * recipient owner missing from the authorized recipients. Before the shared upload runs, every
 * database file is re-owned with a password built from the installation name and the first
 * recipient. A notification is uploaded last, and the user sees either the success message or the
 * first error.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using tornevo.Core.API.DBTasks;
using tornevo.Core.API.External.POS;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.API.Utils.SimplifiedHTML;
using tornevo.Core.ORM.Model;
using tornevo.Core.Registration;
using alneria.API.Admin;

namespace tornevo.Core.API.Admin
{
    public class SendData : APIFlow<Notification>
    {
        public static string[] SUPPORT_RECIPIENTS = new string[] { "support" };

        public static FlowNotifStep[] FlowSteps = new FlowNotifStep[] {
            new FlowNotifStep(FlowStepsEnum.STEP_ACCOUNTANT_SENDDATA_INITIALCHECK, Flow_IntialCheck),
            new FlowNotifStep(FlowStepsEnum.STEP_ACCOUNTANT_SENDDATA_PREPAREFILES, WrapPrepareFilesForUpload),
            new FlowNotifStep(FlowStepsEnum.STEP_ACCOUNTANT_SENDDATA_UPLOADFILES, WrapSendDataUpload),
            new FlowNotifStep(FlowStepsEnum.STEP_ACCOUNTANT_SENDDATA_NOTIFY, Flow_SendData_Notify)
                   };
        public static FlowResult<IFilesToUpload> WrapPrepareFilesForUpload(FlowStepProcess<IFilesToUpload> step, IFilesToUpload args) => UploadFiles.Flow_UploadFiles_PrepareFilesForUpload(step, args).ConfigureAwait(false).GetAwaiter().GetResult();
        public static FlowResult<IFilesToUpload> WrapSendDataUpload(FlowStepProcess<IFilesToUpload> step, IFilesToUpload args) => Flow_SendData_Upload(step, args).ConfigureAwait(false).GetAwaiter().GetResult();

        private static FlowResult<IFilesToUpload> Flow_IntialCheck(FlowStepProcess<IFilesToUpload> step, IFilesToUpload args)
        {
            var res = new FlowNotifResult();
            // Check returns false when the trial validation fails, which stops the flow before any
            // other test.
            if (!res.Check(UserRegInfo.ValidateIfTrial())) return res;
        
            if (UserRegInfo.IsReadOnlyMode != ReadOnlyModeEnum.NoRestriction)
            {
                res.AddError(Resource1.Common_NotSupportedInReadonOnlyMode);
                return res;
            }

            // Only Notification arguments get the recipient test; other IFilesToUpload pass
            // through unchecked.
            if (args as Notification is Notification notification)
            {
                // Every recipient owner must appear in the authorized list. With owners {a,b} and
                // authorized {a}, the intersection count is 1, not 2, so it fails. Intersect drops
                // duplicates, so owners {a,a} also fail. Empty owners give 0 == 0 and pass.
                var recipients = UserRegInfo.AuthRecipients;
                // incorrect recipient use
                if (recipients is null ||
                    recipients.Length == 0 ||
                    notification.RecipientsOwners.Intersect(recipients).Count() != notification.RecipientsOwners.Length
                    )
                {
                    res.AddError("Resource1.Support_SendData_RecipientNotAuthorized");
                    return res;
                }
            }

            // The checked arguments are carried on as the result object.
            res.Object = args;
            return res;
        }

        private static async Task<FlowResult<IFilesToUpload>> Flow_SendData_Upload(FlowStepProcess<IFilesToUpload> step, IFilesToUpload args)
        {
            var r = new FlowNotifResult();
            if(args.Files is not null)
            {
                // Only files whose IsDBFileExtension is true are re-owned. The others go to the
                // upload unchanged.
                foreach (var dbfile in args.Files.Where(x => x.IsDBFileExtension))
                {
                    // The password depends only on the installation and the first recipient, so
                    // every database file gets the same one.
                    var new_password = GetPasswordForAccountant(args as Notification);
                    Log.WriteLine("new password for accountant generated", true);
                    var r_db = SupportCore.ChangeDBOwnerOnOtherFile(dbfile.FullFilename, null, new_password, false);
                    // The first failing file logs its result, adds an error naming its
                    // Description, and returns before anything is uploaded.
                    if (!r_db.Finished)
                    {
                        Log.WriteResult(r_db);
                        r.AddError(string.Format(Resource1.Support_FLOW_ACCOUNTANT_SENDDATA_UPLOAD_Error, dbfile.Description));
                        return r;
                    }
                }
            }
            // The upload runs only after all database files have been re-owned.
            return await UploadFiles.Flow_UploadFiles_Upload(step, args);
        }
        /// <summary>
        /// With installation "shop" and first recipient "acc1", the password is "shop-acc1". First
        /// throws when RecipientsOwners is empty.
        /// </summary>
        private static string GetPasswordForAccountant(Notification notification) => 
            UserRegInfo.InstallationName + '-' + notification.RecipientsOwners.First();

        internal static FlowResult<IFilesToUpload> Flow_SendData_Notify(FlowStepProcess<IFilesToUpload> step, IFilesToUpload args)
        {
            var r = new FlowNotifResult();

            // at this point, no user input is required
            if (r.UserCancelled) return r;

            // upload notification
            var notification = args as Notification;
            r.MergeItems(Notifications.UploadNotification(notification.TimeStamp, NotificationKindEnum.SyncPrivate_Accountant_SendBackup, NotificationLevel.Info, FlowsEnum.FLOW_ACCOUNTANT_SENDDATA, FlowStepsEnum.STEP_ACCOUNTANT_SENDDATA_NOTIFY,
                   notification.RecipientsOwners, notification.ReferenceOwners, notification.Notes, notification.Attachments));

            if (r.Finished)
            {
                // Recipient owners are joined with '-' in the success message, e.g. "acc1-acc2".
                Out.ShowSuccess(string.Format(Resource1.Support_FLOW_ACCOUNTANT_SENDDATA_NOTIFY_Completed, string.Join('-', notification.RecipientsOwners)));
            }
            else
            {
                Out.ShowDialog(r.GetFirstError);
                return r;
            }

            return r;
        }
    }
}
