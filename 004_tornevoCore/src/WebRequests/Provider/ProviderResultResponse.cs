/*
 * Provider result whose content is a ProviderResponse, defaulting to the send-invoices request
 * kind. It processes each response item, persists request and response data onto an InvoiceSigning
 * record and reads them back. It also copies its errors into another result.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using Newtonsoft.Json;
using System.Linq;

namespace tornevo.Core.WebRequests.Provider
{
    public class ProviderResultResponse : ProviderResult<ProviderResponse>
    {
        public ProviderResultResponse()
             : base(InvRequestKind.myDATAtornevo_SendInvoices)
        { }

        public ProviderResultResponse(InvRequestKind? requestkind)
              : base(requestkind)
        { }

        internal void ProcessResponse(ProviderResponse provresp)
        {
            // A null response processes nothing and still sets Content, to null.
            foreach (ProviderResponseType item in provresp?.response ?? System.Array.Empty<ProviderResponseType>())
            {
                item.Process();

                LogResponse(item as ProviderResponseType);

                var invinfo = item.InvoiceInfo;
            }

            Content = provresp;
        }

        public ProviderRequestDoc GetRequestDoc(ProviderResponseType resptype)
            => resptype?.GetRequestDoc;

        public override void SaveRequestData<K>(InvoiceSigning invsign, ORM.Model.myDATA.AadeBookInvoiceType invdoc, K resptype)
        {
            var reqdoc = GetRequestDoc(resptype as ProviderResponseType);
            if (reqdoc != null)
            {
                // RequestKind must have a value here, and the serialization type used for
                // compression is read back from the version string just stored.
                var rv = InvoiceSigning.GetSchemaVersion<ProviderRequestDoc>(this.RequestKind.Value);
                invsign.RequestSchemaVersion = rv;

                tornevo.Core.API.Utils.SerializationType st = InvoiceSigning.GetFromSchemaVersion(invsign.RequestSchemaVersion);

                invsign.RequestText = CompressToBase64(reqdoc, st);
            }
        }

        public override void SaveResponseData<K>(InvoiceSigning invsign, K resptype)
        {
            // Payment signatures are copied before the base save and the permanent URL after it,
            // so that URL is the last value this call writes to insi_sign2.
            if (resptype is ProviderResponseType type && type.PaymentSignatures != null)
                invsign.PaymentSignaturesFK = type.GetPaymentSignaturesFK();

            base.SaveResponseData(invsign, resptype);

            if (resptype is ProviderResponseType type2 && type2.PermanentURL != null)
                invsign.insi_sign2 = type2.PermanentURL.ReplacePrefix<Aws.s3endpoint>();
        }

        public override object GetActualResponse(InvoiceSigning invsign)
        {
            if (invsign.MyDataResponse is ProviderResponseType resptype)
                return resptype;
            return null;
        }

        public override object GetActualRequest(InvoiceSigning invsign)
        {
            // Returns only the inner provider invoice, or null when the decompressed request is
            // not a ProviderRequestDoc.
            var actualRequest = invsign.DecompressRequest().Object as ProviderRequestDoc;
            return actualRequest?.ProviderDocument;
        }

        /// <summary>
        /// Restores the S3 endpoint prefix removed when the permanent URL was saved; null stays
        /// null.
        /// </summary>
        public static string GetProviderUrl(string signature) => signature?.RestorePrefix<Aws.s3endpoint>();

        internal void MergeItemsTo(Result<InvoiceSigning[]> res)
        {
            // Explicit errors take precedence; only when there are none are all items from
            // AllErrors copied.
            if (this.Errors != null && this.Errors.Any())
            {
                this.Errors.ForEach(x => res.Items.Add(x));
            }
            else
            {
                this.Items.ToList().ForEach(x => res.Items.Add(x));
            }
        }
    }
}
