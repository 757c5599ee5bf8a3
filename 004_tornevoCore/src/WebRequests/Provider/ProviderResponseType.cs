/*
 * Provider response for one invoice submission, holding the raw myDATA request and response text,
 * status, links and payment signatures. Process parses the stored response XML into a ResponseType
 * and copies its mark and uid into inherited fields. It then sets the status code, negating the
 * mark when a completed signing record with that mark already exists. Payment signatures arrive as
 * a JSON string and are parsed into a cached list on demand. The attached ProviderRequestDoc is
 * set through SetProviderRequestDoc and read back through GetRequestDoc.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using tornevo.Core.WebRequests.MyData;
using IO.Swagger.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace tornevo.Core.WebRequests.Provider
{
    public class ProviderResponseType : ResponseType, ITransmissionFailureItem, IMyDataResponseType<ProviderRequestDoc>
    {
        public readonly string _SchemaVersion = "ProviderResponseType:2.03.60";

        public ProviderResponseType()
        {
            // Stamped with the configured current time at creation.
            ProcessTimestamp = Core.Configuration.Now;
        }

        public string ApiExceptionMessage { get; set; }

        public int ApiExceptionStatusCode { get; set; }

        public string MyDataRequestText { get; set; }
        public string MyDataResponseText { get; set; }

        public DateTime ProcessTimestamp { get; set; }

        string myDataUid;
        public string MyDataUid
        {
            get
            {
                return myDataUid;
            }
            set
            {
                this.myDataUid = value;
                // Keeps the inherited invoiceUid equal to this uid on every assignment.
                this.invoiceUid = this.MyDataUid;
            }
        }

        /// <summary>
        /// Parsed form of PaymentSignatures, excluded from JSON and XML so only the string form is
        /// serialized.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        List<PaymentSignatureInfo> paymentSignatures { get; set; }

        public string PaymentSignatures { get; set; }

        public string RequestSchemaVersion { get; set; }

        public string ResponseSchemaVersion { get; set; }

        public string BatchUserId { get; set; }

        public DateTime InvoiceIssueDate { get; set; }

        InvRequestStatus myDataStatus;

        public InvRequestStatus MyDataStatus
        {
            get
            {
                return myDataStatus;
            }
            set
            {
                // Completed maps statusCode to "10" and Failed to "30"; any other status leaves
                // statusCode unchanged.
                myDataStatus = value; statusCode = value switch
                {
                    InvRequestStatus.Completed => 10.ToString(),
                    InvRequestStatus.Failed => 30.ToString(),
                    _ => statusCode,
                };
            }
        }

        public string PermanentURL { get; set; }

        public string InvoiceEN_HTML { get; set; }
        public string InvoiceEN_XML { get; set; }
        public string InvoiceEN_PDF { get; set; }

        public ObstructionCauseEnum? ObstructionCause { get; set; }

        public string WebViewerUrl { get; set; }

        [JsonIgnore]
        [XmlIgnore]
        public ResponseType MyDataResponseType { get; set; }


        /// <summary>
        /// A copy of the inherited errors, or null when none were set.
        /// </summary>
        public ErrorType[] Errors => errors?.ToArray();

        ProviderRequestDoc ProviderRequestDoc { get; set; }

        /// <summary>
        /// Null until SetProviderRequestDoc has been called.
        /// </summary>
        public ProviderRequestDoc GetRequestDoc => this.ProviderRequestDoc;

        [JsonIgnore]
        [XmlIgnore]
        public string InvoiceInfo => ProviderRequestDoc.GetInvoiceShortPreview(this.ProviderRequestDoc?.ProviderDocument, null);
        public string GetAuthenticationCode => this.authenticationCode;

        public void SetProviderRequestDoc(InvRequestKind requestkind, IO.Swagger.Model.Invoice inv_prov, tornevo.Core.ORM.Model.myDATA.AadeBookInvoiceType invdoc = null)
            => ProviderRequestDoc = new ProviderRequestDoc(requestkind, inv_prov, invdoc);

        /// <summary>
        /// Replaces the cached list with a fresh parse of the JSON string; a null string leaves the
        /// cache as it is.
        /// </summary>
        public void SetPaymentSignaturesFK()
        {
            if (PaymentSignatures != null)
                paymentSignatures = JsonConvert.DeserializeObject<List<PaymentSignatureInfo>>(PaymentSignatures);
        }

        /// <summary>
        /// Returns the cached list when present, otherwise parses it from the string; returns null
        /// when both are null.
        /// </summary>
        public List<PaymentSignatureInfo> GetPaymentSignaturesFK()
        {
            if (paymentSignatures is { })
                return paymentSignatures;

            if (PaymentSignatures != null)
                this.SetPaymentSignaturesFK();

            return paymentSignatures;
        }


        public void Process()
        {
            SetPaymentSignaturesFK();

            var destxml = this.MyDataResponseText;
            if (destxml != null)
            {
                MyDataResponseType = Core.API.Utils.XML.Deserialize<tornevo.Core.ORM.Model.myDATA.ResponseType>(destxml);

                // A missing mark becomes 0, which skips the duplicate check below.
                this.invoiceMark = MyDataResponseType.invoiceMark ?? 0;
                this.invoiceUid = MyDataResponseType.invoiceUid;

                if (MyDataStatus != InvRequestStatus.Completed)
                {
                    if (invoiceMark > 0)
                    {
                        // A mark that already belongs to a completed signing is flagged by
                        // negation, e.g. 123 becomes -123, and statusCode is left as it was; a
                        // mark with no such record sets statusCode to "10".
                        var validation_check = CheckForMark(invoiceMark.Value, InvRequestStatus.Completed);
                        if (validation_check is { })
                        {
                            invoiceMark = -1 * invoiceMark;
                        }
                        else
                        {
                            statusCode = 10.ToString();
                        }
                    }
                }
                else
                {
                    statusCode = 10.ToString();
                }
            }
        }

        /// <summary>
        /// Looks up a signing record with insi_sign equal to the mark's text and insi_status equal
        /// to the status's integer value.
        /// </summary>
        ORM.Model.InvoiceSigning CheckForMark(long invoiceMark, InvRequestStatus? status = InvRequestStatus.Completed) => Core.Configuration.conn.ORMObject<ORM.Model.InvoiceSigning>($"insi_sign = '{invoiceMark}' " + $"AND insi_status = {(int)status}");

        void AddError(string message, int code = 0)
        {
            // Builds a new array on each call; Union skips an entry that compares equal to one
            // already present.
            errors = (errors ?? new ErrorType[] { })
                .Union(new ErrorType[] { new ErrorType { message = message, code = code } })
                .ToArray();
        }
    }
}
