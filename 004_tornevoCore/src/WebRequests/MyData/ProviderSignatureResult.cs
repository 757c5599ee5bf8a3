/*
 * Result of a provider signature call over an array of InvoiceSigning records, tagged
 * Provider_ProviderSignature.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using System;

namespace tornevo.Core.WebRequests.MyData
{
    public class ProviderSignatureResult : Other<InvoiceSigning[]>
    {
        public ProviderSignatureResult() : base(InvRequestKind.Provider_ProviderSignature)
        {
        }

        public override void SaveResponseData<T>(InvoiceSigning invsign, T resptype)
        {
            // The schema version is looked up for the response type under
            // Provider_ProviderSignature and selects how ResponseText is compressed; Status
            // changes only when statusCode parses.
            invsign.ResponseSchemaVersion = InvoiceSigning.GetSchemaVersion<T>(this.RequestKind.Value);
            var serialtype = InvoiceSigning.GetFromSchemaVersion(invsign.ResponseSchemaVersion);
            invsign.ResponseText = this.CompressToBase64<T>(resptype, serialtype);

            if (Enum.TryParse(resptype.statusCode, out ResponseTypeStatusCodeEnum status))
                invsign.Status = (int)status;
        }

    }
}
