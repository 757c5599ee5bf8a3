/*
 * Sends an email in two steps: AwsHelper creates tokens for sender and recipient, and
 * EmailClient.Send uses them. A failure in either step has its items merged into the returned
 * Result and stops the send.
 */
using System;
using System.Linq;

namespace tornevo.Core.API

{
    public class _EmailClient : APIClass
    {
        internal static Result Send(string mailbox_name, string mailbox_address, string from, string to, string subject, string bodytext, string bodyhtml, string cc = null, string[] attachments = null)
        {
            Result r = new Result();
            var rt = Aws.AwsHelper.CreateEmailTokens(from, to);
            if (!rt.Finished){
                r.MergeItems( rt);
                return r;
            }

            var tokens = rt.Object;
            var rs = EmailClient.Send(tokens, mailbox_name, mailbox_address, from, to, subject, bodytext, bodyhtml, cc, attachments);
            if (!rs.Finished)
            {
                r.MergeItems(rs);
                return r;
            }
            return r;
        }
    }
}
