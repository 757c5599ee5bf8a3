/*
 * Builds a support notification from a message and result items. It then uploads it with error
 * level, the support issue flow and step, SendData's support recipients and the installation name,
 * and returns that upload's result.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API.Utils;

namespace tornevo.Core.API.Admin
{
    public static class NotificationSupport
    {
        public static Result<string> UploadNotificationForSupport(List<ResultItem> resultItems, string message, FilesInfo[] attachements=null)
        {
            // Descending order on a boolean key puts user-visible items first; a null list stays
            // null.
            List<ResultItem>? warningResults = resultItems?.OrderByDescending(x => x.Visibility == MessageVisibility.User)?.ToList();

            var l = new List<string>();
            l.Add("Notes:");
            l.Add(message??"-");
            
            var s = Log.ResultItemsToString(warningResults);
            l.Add(s);

            var text = l.ToTextLines();

            var r = tornevo.Core.API.Notifications.UploadNotification(
                    Configuration.Now,
                    NotificationKindEnum.SyncPrivate_Support_SendDBLogs,
                    NotificationLevel.Error,
                    FlowsEnum.FLOW_SUPPORT_ISSUE,
                    FlowStepsEnum.STEP_SUPPORT_ISSUE_NOTIFY,
                    SendData.SUPPORT_RECIPIENTS,
                    [Registration.UserRegInfo.InstallationName], text, attachements);
                    return r;
        }

    }
}
