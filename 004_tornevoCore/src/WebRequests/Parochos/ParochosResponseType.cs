/*
 * Models the response to a Parochos invoice submission. ParochosResponse holds the raw send
 * response and the parsed invoices document tagged with an external id, and turns them into at
 * most one ParochosResponseType entry marked as success. Each ParochosResponseType copies the
 * signing data (authentication code, mark, uid) and the status from the send response. When both
 * the request and the invoice are known, it also keeps a ParochosRequestDoc describing the send.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.WebRequests.MyData;

namespace tornevo.Core.WebRequests.Parochos {
    public class ParochosResponse : ResponseDoc, ITransmissionFailureItem {
        public tornevo.External.API.Parochos.SendResponse Response { get; set; }
        public TaggedItem<InvoicesDoc, string> InvoicesDoc { get; set; }

        public ObstructionCauseEnum? ObstructionCause { get; set; }

        public ParochosResponse(IEnumerable<ParochosResponseType> list) : this() {
            response = list.ToArray();
        }
        public ParochosResponse(tornevo.External.API.Parochos.InvoiceTransmissionRequest request, tornevo.External.API.Parochos.SendResponse sendResponse, TaggedItem<InvoicesDoc, string> invoicesDoc) : this() {
            Response = sendResponse;
            InvoicesDoc = invoicesDoc;
            // Only the first invoice of the parsed document is used. Without an invoice, a
            // positive signing mark alone still produces a success entry, but without a request
            // document; with neither, no response entries are set.
            AadeBookInvoiceType invoiceType = invoicesDoc?.Item?.invoice[0];
            if(invoiceType != null) {
                var resptype = new ParochosResponseType(request, sendResponse, invoiceType);
                resptype.statusCode = ResponseTypeStatusCodeEnum.Success.ToString();
                resptype.ObstructionCause = ObstructionCause;
                response = new ParochosResponseType[] { resptype };
            }
            else if(sendResponse?.Signing?.Mark > 0) {
                var resptype = new ParochosResponseType(sendResponse);
                resptype.statusCode = ResponseTypeStatusCodeEnum.Success.ToString();
                resptype.ObstructionCause = ObstructionCause;
                response = new ParochosResponseType[] { resptype };
            }
        }
        public ParochosResponse()
            : base() { }

        internal void ProcessResponse() {
        }
    }

    public class ParochosResponseType : ResponseType, ITransmissionFailureItem, IMyDataResponseType<ParochosRequestDoc> {

        public ParochosResponseType() : base() { }
        public ParochosResponseType(tornevo.External.API.Parochos.InvoiceTransmissionRequest request, tornevo.External.API.Parochos.SendResponse sendResponse, AadeBookInvoiceType aadeBook) : this() {
            SendResponse = sendResponse;
            // sendResponse and its Signing are dereferenced directly, so both must be non-null
            // here.
            var res_signing = sendResponse.Signing;
            authenticationCode = res_signing.AuthenticationCode;
            invoiceMark = res_signing.Mark;
            invoiceUid = res_signing.Uid;
            statusCode = sendResponse.Status.ToString();
            // The index is always 1; ParochosResponse builds at most one entry.
            index = 1;
            if (request != null && aadeBook!= null) RequestDoc = new ParochosRequestDoc(InvRequestKind.myDATAParochos_SendInvoices, request, aadeBook);
        }
        /// <summary>
        /// Passes a null request and invoice, so no RequestDoc is created.
        /// </summary>
        public ParochosResponseType(tornevo.External.API.Parochos.SendResponse response) : this(null, response, null) { }

        /// <summary>
        /// Read-only view of the private RequestDoc; it is null when the doc was not built.
        /// </summary>
        public ParochosRequestDoc GetRequestDoc => RequestDoc;

        /// <inheritdoc/>
        public ObstructionCauseEnum? ObstructionCause { get; set; }

        /// <inheritdoc />
        public string MyDataRequestText { get; set; }

        /// <inheritdoc />
        public string MyDataResponseText { get; set; }

        private ParochosRequestDoc RequestDoc { get; set; }
        /// <inheritdoc />
        public tornevo.External.API.Parochos.SendResponse SendResponse { get; set; }
        public List<PaymentSignatureInfo> paymentSignatures { get; set; }


        /// <inheritdoc />
        public string GetAuthenticationCode => authenticationCode;

    }
}
