/*
 * Extends the provider send response with the owner, recipient, credit and request details that
 * are kept when a provider transmission is saved, and adds a per-recipient variant. Constructors
 * build the inherited part either from an InvoiceSigning or from an existing ProviderSendResponse,
 * then set the saved fields. GetSendResponse goes the other way, copying only the inherited fields
 * into a new plain response. ProviderSaveRecipient copies a save and blanks the myDATA request and
 * response texts and schema versions.
 */
using tornevo.Core.API;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(IsApiProviderReady = false)]
    public class ProviderSave : ProviderSendResponse
    {
        public string BaseUrl_myDATA { get; set; }
        public string CreditsBalance { get; set; }
        public string CreditsUsed { get; set; }
        public string FailedCause { get; set; }
        [ModelImmutable]
        public string InvoiceName { get; set; }
        [ModelImmutable]
        public string OwnerName { get; set; }
        [ModelImmutable]
        public string OwnerVatNumber { get; set; }
        [ModelImmutable]
        public string PaymentSignaturesDetails { get; set; }
        public string ProviderSignature { get; set; }
        [ModelImmutable]
        public string RecipientName { get; set; }
        [ModelImmutable]
        public string RecipientVatNumber { get; set; }
        public string RelatedRequest { get; set; }
        [ModelImmutable]
        public string RequestId { get; set; }
        public string UBLInvoiceDoc { get; set; }
        [ModelImmutable]
        public string owner { get; set; }
        /// <summary>
        /// Copies every field of send that the full base constructor takes. InvoiceSummary and any
        /// deserialised payment signatures are not carried over, so call SetPaymentSignatureInfo
        /// again on the copy. MyDataStatus goes through ToString, so send and its status must not
        /// be null.
        /// </summary>
        public ProviderSave(ProviderSendResponse send)
    : base(
        authenticationCode: send.AuthenticationCode,
        cancellationMark: send.CancellationMark,
        classificationMark: send.ClassificationMark,
        invoiceData: send.InvoiceData,
        invoiceDataSignature: send.InvoiceDataSignature,
        invoiceIssueDate: send.InvoiceIssueDate,
        invoiceEN_PDF: send.InvoiceEN_PDF,
        invoiceEN_PDF_External: send.InvoiceEN_PDF_External,
        invoiceEN_HTML: send.InvoiceEN_HTML,
        invoiceEN_XML: send.InvoiceEN_XML,
        invoiceEN_QRCODEImage: send.InvoiceEN_QRCODEImage,
        invoiceGuid: send.InvoiceGuid,
        myDATARequest_XML: send.MyDATARequest_XML,
        webViewerUrl: send.WebViewerUrl,
        invoiceMark: send.InvoiceMark,
        myDataRequestText: send.MyDataRequestText,
        myDataRequestTextSignature: send.MyDataRequestTextSignature,
        myDataResponseText: send.MyDataResponseText,
        myDataStatus: send.MyDataStatus.ToString(),
        myDataUid: send.MyDataUid,
        obstructionCause: send.ObstructionCause,
        paymentMethodMark: send.PaymentMethodMark,
        paymentSignatures: send.PaymentSignatures,
        permanentURL: send.PermanentURL,
        processTimestamp: send.ProcessTimestamp,
        requestKind: send.RequestKind,
        requestSchemaVersion: send.RequestSchemaVersion,
        responseSchemaVersion: send.ResponseSchemaVersion,
        timestamp: send.Timestamp,
        transmissionType: send.TransmissionType,
        invoiceMarkConcerned: send.InvoiceMarkConcerned,
        myDataMarkConcerned: send.MyDataMarkConcerned)
        {
        }
        /// <summary>
        /// Builds the inherited fields from invsign, then sets the saved fields. The
        /// transmissionType argument replaces the TransmissionType the base derived from invsign.
        /// </summary>
        public ProviderSave(
    //InvoiceSigning
    InvoiceSigning invsign,
    string baseUrl_myDATA ,
    string creditsBalance ,
    string creditsUsed ,
    string failedCause ,
    string invoiceName ,
    string ownerName ,
    string ownerVatNumber ,
    string paymentSignaturesDetails ,
    string providerSignature ,
    string recipientName ,
    string recipientVatNumber ,
    string relatedRequest ,
    string requestId ,
    string transmissionType ,
    string ublInvoiceDoc ,
    string owner
    ) : base(invsign)
        {
            this.BaseUrl_myDATA = baseUrl_myDATA;
            this.CreditsBalance = creditsBalance;
            this.CreditsUsed = creditsUsed;
            this.FailedCause = failedCause;
            this.InvoiceName = invoiceName;
            this.OwnerName = ownerName;
            this.OwnerVatNumber = ownerVatNumber;
            this.PaymentSignaturesDetails = paymentSignaturesDetails;
            this.ProviderSignature = providerSignature;
            this.RecipientName = recipientName;
            this.RecipientVatNumber = recipientVatNumber;
            this.RelatedRequest = relatedRequest;
            this.RequestId = requestId;
            this.TransmissionType = transmissionType;
            this.UBLInvoiceDoc = ublInvoiceDoc;
            this.owner = owner;
        }
        /// <summary>
        /// Works like the InvoiceSigning overload but starts from a copy of send made by
        /// this(send), so the assignments below run after that copy. transmissionType again
        /// overrides the copied TransmissionType.
        /// </summary>
        public ProviderSave(
   //ProviderSendResponse
   ProviderSendResponse send,
    string baseUrl_myDATA,
    string creditsBalance,
    string creditsUsed,
    string failedCause,
    string invoiceName,
    string ownerName,
    string ownerVatNumber,
    string paymentSignaturesDetails,
    string providerSignature,
    string recipientName,
    string recipientVatNumber,
    string relatedRequest,
    string requestId,
    string transmissionType,
    string ublInvoiceDoc,
    string owner
   ) : this(send)
        {
            this.BaseUrl_myDATA = baseUrl_myDATA;
            this.CreditsBalance = creditsBalance;
            this.CreditsUsed = creditsUsed;
            this.FailedCause = failedCause;
            this.InvoiceName = invoiceName;
            this.OwnerName = ownerName;
            this.OwnerVatNumber = ownerVatNumber;
            this.PaymentSignaturesDetails = paymentSignaturesDetails;
            this.ProviderSignature = providerSignature;
            this.RecipientName = recipientName;
            this.RecipientVatNumber = recipientVatNumber;
            this.RelatedRequest = relatedRequest;
            this.RequestId = requestId;
            this.TransmissionType = transmissionType;
            this.UBLInvoiceDoc = ublInvoiceDoc;
            this.owner = owner;
        }
        /// <summary>
        /// Leaves every property at its default value.
        /// </summary>
        public ProviderSave()
        {

        }
        /// <summary>
        /// Instance shortcut for the static overload below.
        /// </summary>
        public ProviderSendResponse GetSendResponse() => GetSendResponse(this);
        /// <summary>
        /// Drops the ProviderSave-only fields by rebuilding a plain ProviderSendResponse from the
        /// inherited ones. InvoiceSummary and deserialised payment signatures are not included.
        /// MyDataStatus is passed as the string it already is, without the ToString used in the
        /// copy constructor.
        /// </summary>
        public static ProviderSendResponse GetSendResponse(ProviderSave save)
        {
            return
            new ProviderSendResponse(
                authenticationCode: save.AuthenticationCode,
                cancellationMark: save.CancellationMark,
                classificationMark: save.ClassificationMark,
                invoiceData: save.InvoiceData,
                invoiceDataSignature: save.InvoiceDataSignature,
                invoiceIssueDate: save.InvoiceIssueDate,
                invoiceEN_PDF: save.InvoiceEN_PDF,
                invoiceEN_PDF_External: save.InvoiceEN_PDF_External,
                invoiceEN_HTML: save.InvoiceEN_HTML,
                invoiceEN_XML: save.InvoiceEN_XML,
                invoiceEN_QRCODEImage: save.InvoiceEN_QRCODEImage,
                invoiceGuid: save.InvoiceGuid,
                myDATARequest_XML: save.MyDATARequest_XML,
                webViewerUrl: save.WebViewerUrl,
                invoiceMark: save.InvoiceMark,
                myDataRequestText: save.MyDataRequestText,
                myDataRequestTextSignature: save.MyDataRequestTextSignature,
                myDataResponseText: save.MyDataResponseText,
                myDataStatus: save.MyDataStatus,
                myDataUid: save.MyDataUid,
                obstructionCause: save.ObstructionCause,
                paymentMethodMark: save.PaymentMethodMark,
                paymentSignatures: save.PaymentSignatures,
                permanentURL: save.PermanentURL,
                processTimestamp: save.ProcessTimestamp,
                requestKind: save.RequestKind,
                requestSchemaVersion: save.RequestSchemaVersion,
                responseSchemaVersion: save.ResponseSchemaVersion,
                timestamp: save.Timestamp,
                transmissionType: save.TransmissionType,
                invoiceMarkConcerned: save.InvoiceMarkConcerned,
                myDataMarkConcerned: save.MyDataMarkConcerned);
        }

    }
    /// <summary>
    /// Saved response tied to a single recipient VAT number.
    /// </summary>
    [ClassAttributes(IsApiProviderReady = false)]
    public class ProviderSaveRecipient : ProviderSave
    {
        [ModelImmutable]
        public string VatNumber { get; set; }

        /// <summary>
        /// base(save) runs the copy constructor, which accepts save because ProviderSave is a
        /// ProviderSendResponse; CopyPropertiesTo then runs over this. The resets come last so the
        /// request and response texts and schema versions end up null whatever the copies set.
        /// </summary>
        public ProviderSaveRecipient(ProviderSave save, string vatNumber) : base(save)
        {
            save.CopyPropertiesTo(this);
            VatNumber = vatNumber;
            MyDataResponseText = null;
            MyDataRequestText = null;
            MyDataRequestTextSignature = null;
            RequestSchemaVersion = null;
            ResponseSchemaVersion = null;
        }
    }
}
