/*
 * Presents one InvoiceSigning record, a myDATA submission, as display strings: provider, marks,
 * batch data, status, numbered error text and a download link. The error list is built once in the
 * constructor from the signing's response. Later reads of errors therefore show that snapshot,
 * while the other properties read the signing live. Missing values are mostly shown as "-".
 */
using tornevo.Core.WebRequests.MyData;
namespace tornevo.Core.ORM.Model.myDATA
{
    public class MyDataRequestObject
    {
        InvoiceSigning invsign { get; set; }

        ResponseType responsetype { get; set; }

        /// <summary>
        /// The error list is computed before anything else reads it, and invsign must not be null
        /// because its response is read here.
        /// </summary>
        public MyDataRequestObject(InvoiceSigning invsign)
        {
            this.invsign = invsign;
            errors = GetMyDataRequestErrorList(invsign);
            responsetype = invsign.MyDataResponse;
        }

        /// <summary>
        /// Returns null, not an empty list, when there is no response or no errors;
        /// mydatarequest_errorsText relies on this to show "-".
        /// </summary>
        public static List<string> GetMyDataRequestErrorList(InvoiceSigning invsign)
        {
            if (invsign.MyDataResponse != null && invsign.MyDataResponse.errors != null && invsign.MyDataResponse.errors.Length > 0)
            {
                // Each entry puts the message first and the code in parentheses, so code 101 with
                // message "Invalid VAT" becomes "Invalid VAT (101)".
                return invsign.MyDataResponse.errors.Select(x => string.Format("{1} ({0})", x.code, x.message)).ToList();
            }
            else return null;
        }

        MyDATAProviders? MyDATAProvider => invsign.GetProvider();

        /// <summary>
        /// Reads .Value, so it assumes GetProvider returned a provider. The caption key is the
        /// provider name plus "_Caption", and a missing translation falls back to "-".
        /// </summary>
        public string mydatarequest_provider => Translations.S(MyDATAProvider.Value.ToString() + "_Caption") ?? "-";


        public string paymentMethodMark => invsign.PaymentMethodMark;

        public string master_providersignature
        {
            get
            {
                // The authentication code is returned only when a provider is known; otherwise the
                // result is null.
                return MyDATAProvider == null ? null : invsign.AuthenticationCode;
            }
        }


        public string mydatarequest_mark => invsign.ValidMyDataAnyMark ?? "-";
        public string mydatarequest_invoiceMark => invsign.ValidMyDataInvoiceMark ?? "-";
        public string mydatarequest_paymentMethodMark => paymentMethodMark ?? "-";
        public string mydatarequest_classificationMark => invsign.ValidMyDataClassificationMark ?? "-";
        public string mydatarequest_cancellationMark => invsign.ValidMyDataCancellationMark ?? "-";
        public string mydatarequest_InvoiceMarkForPayment => invsign.InvoiceMarkConcerned ?? "-";
        public string mydatarequest_invoiceUid => invsign?.MyDataUid ?? "-";
        /// <summary>
        /// Joins batch id and invoice uid with "#". A missing uid reads as "-" (length 1), which
        /// fails the length test, so the invoice code is used instead. For example, no BatchId, no
        /// MyDataUid and invi_code 42 give "-#42".
        /// </summary>
        public string mydatarequest_uid => mydatarequest_batchId + "#" + (mydatarequest_invoiceUid.Length > 2 ? mydatarequest_invoiceUid : invsign?.invi_code?.ToString() ?? "-");

        public string mydatarequest_batchId => invsign.BatchId ?? "-";
        public DateTime? mydatarequest_batchStartedAt => invsign.BatchStartedAt;
        public string mydatarequest_batchUserId => invsign.BatchUserId ?? "-";

        public string mydatarequest_kind
        {
            get => invsign?.RequestKind != null ? Translations.S(invsign.RequestKind.ToString() + "_Caption") ?? "-" : "-";
        }

        public string mydatarequest_status
        {
            get
            {
                // The numeric status is cast to ResponseTypeStatusCodeEnum and shown by name.
                // Without a status, a set obstruction cause gives its text; otherwise the result
                // is an empty string, not "-".
                if (invsign.Status != null) return ((ResponseTypeStatusCodeEnum)invsign.Status.Value).ToString();
                else if (invsign._ObstructionCause != ObstructionCauseEnum.None)
                    return PersistentData.ObjectLists_MyData.GetObstructionCauseText(invsign._ObstructionCause);
                else return "";
            }
        }

        List<string> errors { get; set; }

        public string mydatarequest_errorsText
        {
            get
            {
                // A null error list means no errors.
                if (errors == null) return "-";
                else
                {
                    int i = 1;
                    // The counter is local to each read, so numbering restarts at 1 every time,
                    // giving "1: ...\n2: ...".
                    return string.Join("\n", errors.Select(x => (i++).ToString() + ": " + x));
                }
            }
        }




        /// <summary>
        /// Delegates to the result instance for this signing and returns null when there is none;
        /// GetActualResponse follows the same pattern.
        /// </summary>
        public object GetActualRequest()
        {
            var instace = invsign.GetMyDataResultInstance();

            return instace == null ? null : instace.GetActualRequest(invsign);
        }

        public object GetActualResponse()
        {
            var instace = invsign.GetMyDataResultInstance();

            return instace == null ? null : instace.GetActualResponse(invsign);
        }






        public InvRequestKind InvoiceRequestKind => invsign.RequestKind;

        public string mydatarequest_requestData
        {
            get
            {
                string caption = API.Resource1.InvoiceDocReport_downloadRequestData;

                // Builds an href-style tag with mydatarequest_uid as the target and the localized
                // download caption as the text.
                return $"<href={mydatarequest_uid}>{caption}</href>";
            }
        }
    }
}
