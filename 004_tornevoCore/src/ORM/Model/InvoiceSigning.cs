/*
 * Stores and reads back one tax-reporting transmission for an invoice: the request and response
 * texts, the marks the tax service returned, provider links and status, mapped to the
 * InvoiceSigning table through attributes. Records come from database rows, from a provider reply
 * (ProviderSave) or from an invoice before sending. Request and response texts may be held as
 * plain XML or as base64-compressed payloads; the read-side properties decompress them lazily and
 * cache the parsed response in private fields. The kind of request (insi_kind) drives nearly
 * everything: which provider applies, how response and request are typed, and which mark a getter
 * returns.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ProviderService;
using tornevo.Core.WebRequests.MyData;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.WebRequests.Provider;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static tornevo.Core.ORM.Model.InvoiceSigning;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// Persistent record of one signing or transmission; lazy caches in mydataresponse,
    /// mydataresponseplain, mydatarequestplain and mydataresultinstance are filled on first read
    /// and never cleared by this class, so changing ResponseText or RequestText after a read leaves
    /// the caches stale.
    /// </summary>
    [ClassAttributes(TableName = "InvoiceSigning")]
    public class InvoiceSigning : ORMObject, IAPI_ORMObject
    {

        /// <summary>
        /// New unsaved record; Code -1 differs from the 1 that the reply and invoice constructors
        /// set.
        /// </summary>
        public InvoiceSigning()
        {
            Code = -1;
        }
        public InvoiceSigning(Dict row) : base(row)
        {
        }

        public InvoiceSigning(DataRow row) : base(row)
        {
        }

        /// <summary>
        /// Builds a record from a provider reply; the order matters because later steps read
        /// earlier assignments: ResponseText must be set before the authentication check and
        /// insi_kind before SetSignatures.
        /// </summary>
        public InvoiceSigning(ProviderSave reference, API.TransmissionTypes transmissionType)
        {
            Code = 1;
            ResponseText = reference.MyDataResponseText;
            ResponseSchemaVersion = reference.ResponseSchemaVersion;
            RequestText = reference.MyDataRequestText;
            RequestSchemaVersion = reference.RequestSchemaVersion;

            // An unrecognised RequestKind text leaves insi_kind null, which RequestKind reads as
            // the enum's default value.
            if (Enum.TryParse(reference.RequestKind, out InvRequestKind kind))
                insi_kind = (int)kind;

            MyDataUid = reference.MyDataUid;
            InvoiceEN_XML = reference.InvoiceEN_XML;
            InvoiceEN_HTML = reference.InvoiceEN_HTML;
            PermanentQRCodeURL = reference.InvoiceEN_QRCODEImage;
            MyDATARequest_XML = reference.MyDATARequest_XML;
            WebViewerUrl = reference.WebViewerUrl;
            PermanentURL = reference.PermanentURL;
            InvoiceGuid = reference.InvoiceGuid;

            // Status stays null when the reply's status text does not parse.
            if (Enum.TryParse(reference.MyDataStatus, out InvRequestStatus status))
                Status = (int)status;

            // TimestampUTC and ProcessTimestamp are both derived from the same local time, so all
            // three describe one instant.
            Timestamp = DateUtils.GetLocalFromTimestamp(reference.Timestamp);
            TimestampUTC = Timestamp.ToUniversalTime();
            ProcessTimestamp = TimestampUTC;

            TransmissionType = transmissionType;

            InvoiceData = reference.InvoiceData;

            // AuthenticationCode is computed from the ResponseText just assigned, so this compares
            // the reply's own code with the code found inside its response payload; a mismatch
            // aborts construction.
            if (transmissionType == API.TransmissionTypes.SubmitPayments)
            {
                if (reference.AuthenticationCode != AuthenticationCode)
                {
                    throw new Exception($"Authentication code mismatch");
                }
            }

            // Only payments and invoice issuing set marks; any other transmission type leaves
            // insi_sign, insi_sign2 and MyDataMarkConcerned unset.
            if (transmissionType == API.TransmissionTypes.SubmitPayments || transmissionType == API.TransmissionTypes.IssueInvoice)
                SetSignatures(reference.InvoiceMark, null, reference.InvoiceMarkConcerned, reference.PermanentURL);
        }

        /// <summary>
        /// Placeholder record for an invoice about to be sent: no texts yet, only the kind, the
        /// unique id and timestamps.
        /// </summary>
        public InvoiceSigning(Invoice invorm, AadeBookInvoiceType invdoc, InvRequestKind reqKind, API.TransmissionTypes transmissionType)
        {
            Code = 1;
            ResponseText = null;
            ResponseSchemaVersion = null;
            RequestText = null;
            RequestSchemaVersion = null;
            insi_kind = (int)reqKind;
            MyDataUid = invorm.UidmyData;
            InvoiceEN_XML = null;
            InvoiceEN_HTML = null;
            MyDATARequest_XML = null;
            PermanentURL = null;
            // Status 20 reads back through MyDataStatus as Failed whenever the kind is a myDATA
            // request, until a response updates it.
            Status = 20;
            Timestamp = Configuration.Now;
            TimestampUTC = Timestamp.ToUniversalTime();
            ProcessTimestamp = TimestampUTC;

            TransmissionType = transmissionType;

            InvoiceData = null;
        }

        /// <summary>
        /// Shorthand that treats the reply as an invoice issue, so SetSignatures runs.
        /// </summary>
        public InvoiceSigning(ProviderSave invoicefound) : this(invoicefound, API.TransmissionTypes.IssueInvoice)
        {
        }
        /// <summary>
        /// Places marks by the common request kind: payments keep the payment mark in insi_sign and
        /// the invoice mark in MyDataMarkConcerned; invoice sends keep the invoice mark in
        /// insi_sign and the provider URL in insi_sign2; cancellations keep only the cancelled
        /// invoice's mark. Any other kind changes nothing.
        /// </summary>
        private void SetSignatures(string invoiceMark, PaymentSignatureInfo paymentSignature, string invoiceMarkConcerned, string providerUrl)
        {
            // Needs insi_kind already set, since RequestKind is read here.
            var commonkind = Invoices.GetCommon(RequestKind);
            if (commonkind == InvRequestKind.myDATAProvider_SendPayments)
            {
                insi_sign = paymentSignature?.PaymentMethodMark;
                insi_sign2 = null;
                MyDataMarkConcerned = invoiceMark;
            }
            else if (commonkind == InvRequestKind.myDATA_SendInvoices)
            {
                insi_sign = invoiceMark;
                insi_sign2 = providerUrl;
                MyDataMarkConcerned = null;
            }
            else if (commonkind == InvRequestKind.myDATA_CancelInvoice)
            {
                insi_sign = null;
                insi_sign2 = null;
                MyDataMarkConcerned = invoiceMarkConcerned;
            }
        }



        [ModelAttributes(Field = "insi_code", ApiProvider = APIProviderEnum.Provider)]
        public override int Code { get; set; }

        [ModelAttributesAPI(null, Field = "insi_signdate")]
        [CommonAttribute($"Signing Date/Time", $"Ημερομηνία/Ώρα υπογραφής")]
        public virtual DateTime Timestamp { get; set; }
        /// <summary>
        /// Not mapped to a column; only the constructors fill it, so loaded rows rely on
        /// EnsureTimestamp to pick a usable value.
        /// </summary>
        public DateTime TimestampUTC { get; set; }


        [ModelAttributesAPI(null)]
        [CommonAttribute($"Processing Timestamp", $"Χρονική σήμανδη εκτέλεσης")]
        public DateTime ProcessTimestamp { get; set; }


        /// <summary>
        /// Holds the mark for the record's own kind (invoice, payment or cancellation), or null;
        /// GetValidMyDataMark and the mark properties read it.
        /// </summary>
        [ModelAttributesAPINo(null, Field = "insi_sign")]
        public string insi_sign { get; set; }

        /// <summary>
        /// For invoice sends this is the provider URL, also exposed as InvoiceEN_PDF and used by
        /// GetProviderUrl.
        /// </summary>
        [ModelAttributesAPINo(null, Field = "insi_sign2")]
        public string insi_sign2 { get; set; }
        /// <summary>
        /// Normalises a mark: null, blank or "0" become null, so "0" from GetMaxReceivedMark means
        /// no mark; "400001" is returned unchanged.
        /// </summary>
        public static string ValidMark(string mark) => string.IsNullOrWhiteSpace(mark) || mark == "0" ? null : mark;

        /// <summary>
        /// Raw insi_sign filtered by ValidMark, but only for myDATA request kinds; other kinds
        /// yield null.
        /// </summary>
        public string ValidMyDataMark => IsMyDataRequest() ? ValidMark(insi_sign) : null;
        //--------------------------------------
        [ModelAttributes(Field = "insi_eline")]
        public string insi_eline { get; set; }
        //--------------------------------------
        [ModelAttributesAPINo(null, Field = "invi_code", RelationshipType = RelationshipType.ManyToOne, ReferencedEntityType = typeof(Invoice))]
        public int? invi_code { get; set; }

        [ModelAttributesAPINo(null, Field = "insi_visible")]
        public override bool Visible { get; set; }




        /// <summary>
        /// Nullable: a null kind reads as the enum's default through RequestKind.
        /// </summary>
        [ModelAttributesAPINo(null, Field = "insi_kind")]
        public int? insi_kind { get; set; }

        [ModelAttributesAPI(null)]
        public InvRequestKind RequestKind => (InvRequestKind)insi_kind.GetValueOrDefault();
        /// <summary>
        /// Returns insi_sign of the visible record of this kind that sorts first by insi_sign
        /// descending, or "0" when none exists. The ordering is done by the database on the
        /// column's own type.
        /// </summary>
        internal static string GetMaxReceivedMark(InvRequestKind kind)
        {
            var invsi = Configuration.conn.ORMObject<InvoiceSigning>($@"
        insi_visible = 1
AND     insi_kind = {(int)kind}", null, new[] { "insi_sign desc" });
            if (invsi != null) return invsi.insi_sign;
            return "0";
        }
        //=========---------------------------------------------
        [ModelAttributes(Field = "insi_mydata_uid")]
        public string MyDataUid { get; set; }
        /// <summary>
        /// Alias over MyDataUid so both names read and write the same value.
        /// </summary>
        [ModelAttributesAPI(null)]
        [CommonAttribute($"myDATA Unique ID", $"Μοναδικό Αναγνωριστικό myDATA")]
        public string UID { get => MyDataUid; set => MyDataUid = value; }
        //---------------------------------------------

        //=========---------------------------------------------
        [ModelAttributes(Field = "insi_mydata_mark_concerned")]
        public string MyDataMarkConcerned { get; set; }


        /// <summary>
        /// Raw stored request, either XML or base64-compressed; MyDataRequestText returns it plain.
        /// Save nulls it when it exceeds the column length.
        /// </summary>
        [ModelAttributesAPINo(null, Field = "insi_request_text")]
        public string RequestText { get; set; }

        [ModelAttributesAPI(null, Field = "insi_request_version")]
        [CommonAttribute($"Request Schema Version", $"Έκδοση Σχήματος Αιτήματος")]
        public string RequestSchemaVersion { get; set; }


        /// <summary>
        /// Raw stored response, either XML or base64-compressed; MyDataResponse parses it.
        /// </summary>
        [ModelAttributesAPINo(null, Field = "insi_response_text")]
        public string ResponseText { get; set; }

        [ModelAttributesAPI(null, Field = "insi_response_version")]
        [CommonAttribute($"Response Schema Version", $"Έκδοση Σχήματος Απάντησης")]
        public string ResponseSchemaVersion { get; set; }


        /// <summary>
        /// Response status code as received; GetFromResponseStatusCode maps it.
        /// </summary>
        [ModelAttributesAPINo(null, Field = "insi_status")]
        public int? Status { get; set; }

        [ModelAttributesAPINo(null, Field = "insi_batch_id")]
        public string BatchId { get; set; }
        [ModelAttributesAPINo(null, Field = "insi_batch_timestamp")]
        public DateTime? BatchStartedAt { get; set; }
        [ModelAttributesAPINo(null, Field = "insi_batch_userid")]
        public string BatchUserId { get; set; }


        [ModelAttributesAPI(null, Field = "insi_inv_issuedate")]
        [CommonAttribute($"Invoice Issue Date", $"Ημερομηνία Έκδοσης Παραστατικού")]
        public DateTime? InvoiceIssueDate { get; set; }


        /// <summary>
        /// Not mapped to any column by an attribute here.
        /// </summary>
        public string InvoiceName { get; set; }

        //=========----------Print----------------------------------------------

        [ModelAttributesAPINo(null, Field = "lval_code")]
        public int lval_code { get; set; }
        //==============----------Copy of Invoice--------

        public VoucherCopiesEnum Copy { get => (VoucherCopiesEnum)lval_code; }

        //=========-------------------------------------
        public InvRequestStatus GetFromResponseStatusCode(int? respstatuscode)
        {
            // Non-myDATA kinds always report None; for myDATA kinds 10 means Completed, 20, 30 and
            // 40 mean Failed, any other value or null means None.
            if (!IsMyDataRequest()) return InvRequestStatus.None;
            switch (respstatuscode)
            {
                case 10: return InvRequestStatus.Completed;
                case 20:
                case 30:
                case 40: return InvRequestStatus.Failed;
            }

            return InvRequestStatus.None;
        }


        /// <summary>
        /// Derived on every read from Status and RequestKind; not stored.
        /// </summary>
        [ModelAttributesAPI(null)]
        public InvRequestStatus MyDataStatus => GetFromResponseStatusCode(Status);

        //================-------------ResponseDocument - RequestDocumentCancel----------------========================
        public ResponseType MyDataResponse
        {
            get
            {
                // Cached result from an earlier successful parse; a failed parse leaves it null so
                // the next read tries again.
                if (mydataresponse != null) return mydataresponse;


                // Non-myDATA kinds and missing response text give null without parsing.
                if (IsMyDataRequest() && ResponseText != null)
                {

                    if (mydataresponse == null)
                    {
                        //====myDATA===
                        if (ResponseText != null)
                        {
                            // Plain XML is first deserialized directly as ResponseType.
                            if ((XML.CheckIfXML(ResponseText)
                                && XML.TryDeserialize<ResponseType>(ResponseText, ref mydataresponse))
                                && mydataresponse != null) return mydataresponse;
                        }
                        //===probably Provider===

                        var check = DecompressResponse();
                        // Otherwise the text is decompressed into the type mapped from
                        // RequestKind; the three accepted results are all assignable to
                        // ResponseType, anything else leaves the cache null.
                        if (check.Finished)
                        {
                            var responseObject = check.Object;
                            if (responseObject is ProviderResponseType prr) mydataresponse = prr;
                            else if (responseObject is ResponseType pr) mydataresponse = pr;
                            else if (responseObject is ParochosResponseType prp) mydataresponse = prp;
                        }
                    }
                    return mydataresponse;
                }
                return null;
            }
        }
        //--------------------------------------

        //================-------------ResponseDocument - RequestDocumentCancel----------------========================
        [ModelAttributes(ApiProvider = APIProviderEnum.Account)]
        public string MyDataResponseText
        {
            get
            {
                // Computed once for myDATA kinds; non-XML text is treated as base64-compressed and
                // unzipped. Non-myDATA kinds always return null.
                if (mydataresponseplain == null && IsMyDataRequest())
                {
                    if (XML.CheckIfXML(ResponseText))
                        mydataresponseplain = ResponseText;
                    else
                        mydataresponseplain = Compress.UnzipFromBase64String(ResponseText);

                }
                return mydataresponseplain;
            }
        }


        //================-------------RequestDocument - RequestDocumentCancel----------------========================
        [ModelAttributes(ApiProvider = APIProviderEnum.Account)]
        public string MyDataRequestText
        {
            get
            {
                // Like MyDataResponseText but not limited to myDATA kinds; a null RequestText
                // yields null.
                if (mydatarequestplain == null && RequestText != null)
                {
                    if (XML.CheckIfXML(RequestText))
                        mydatarequestplain = RequestText;
                    else
                        mydatarequestplain = Compress.UnzipFromBase64String(RequestText);
                }
                return mydatarequestplain;
            }
        }
        //--------------------------------------
        [ModelAttributesAPI(null)]
        [CommonAttribute($"Online Viewer URL", $"Σύνδεσμος Προβολής")]
        public string WebViewerUrl { get; set; }
        //--------------------------------------
        [ModelAttributes(ApiProvider = APIProviderEnum.Account)]
        public string MyDATARequest_XML { get; set; }

        //--------------------------------------
        public string InvoicesDocText { get; set; }
        //--------------------------------------
        public string OwnerVatNumber { get; set; }


        /// <summary>
        /// Set by callers; only read to produce MyDataRequestTextSignature.
        /// </summary>
        public ISignatureDetails MyDataRequestSignatureDetails { get; set; }

        [ModelAttributes(ApiProvider = APIProviderEnum.Account)]
        public string MyDataRequestTextSignature => MyDataRequestSignatureDetails?.GetTextDetails();

        //================-------------InvoiceData - doesnt enter table InvoiceSigning----------------========================
        public InvoiceSigning RelativePaymentSigning { get; private set; }

        /// <summary>
        /// Related invoice object; nothing in this class loads or reads it.
        /// </summary>
        public ProviderService.Invoice InvoiceDataFK { get; set; }

        /// <summary>
        /// Carried from ProviderSave; not mapped to a column by Field.
        /// </summary>
        [ModelAttributes(ApiProvider = APIProviderEnum.Account)]
        public string InvoiceData { get; set; }
        public ISignatureDetails InvoiceDataSignatureDetails { get; set; }




        /// <summary>
        /// Text form of InvoiceDataSignatureDetails, null when no details are set.
        /// </summary>
        [ModelAttributes(ApiProvider = APIProviderEnum.Account)]
        public virtual string InvoiceDataSignature => InvoiceDataSignatureDetails?.GetTextDetails();


        //--------------------------------------
        [ModelAttributesAPI(null)]
        [CommonAttribute($"E-Invoice PDF", $"Ηλεκτρονικό Τιμολόγιο PDF")]
        public string InvoiceEN_PDF => insi_sign2;
        //--------------------------------------
        [ModelAttributesAPI(null)]
        [CommonAttribute($"E-Invoice XML", $"Ηλεκτρονικό Τιμολόγιο XML")]
        public string InvoiceEN_XML { get; set; }
        //--------------------------------------
        [ModelAttributesAPI(null)]
        [CommonAttribute($"E-Invoice HTML", $"Ηλεκτρονικό Τιμολόγιο HTML")]
        public string InvoiceEN_HTML { get; set; }


        /// <summary>
        /// Provider mapping is by request kind, so records of one kind always report the same
        /// provider.
        /// </summary>
        public MyDATAProviders GetProvider() => MyDataUtils.GetProvider(this.RequestKind);

        //--------------------------------------
        [ModelAttributesAPI(null)]
        [CommonAttribute($"Invoice MARK", $"ΜΑΡΚ Παραστατικού")]
        public string InvoiceMark => ValidMyDataInvoiceMark;
        //--------------------------------------
        public string ValidMyDataInvoiceMark => GetValidMyDataMark(InvRequestKind.myDATA_SendInvoices);
        /// <summary>
        /// Returns the mark of the requested common kind. Only invoice and payment marks are
        /// answered: when the requested kind matches this record's own common kind, insi_sign is
        /// used; asking a payments record for the invoice mark returns MyDataMarkConcerned; asking
        /// an invoice record for the payment mark returns null.
        /// </summary>
        public string GetValidMyDataMark(InvRequestKind? commonRequested = default)
        {
            string mydatamark = null;
            // Both sides are reduced to their common kind, so variant kinds compare equal to their
            // base.
            var commonAktual = Invoices.GetCommon(this.RequestKind);
            // With no argument the record's own kind is asked, giving its own mark.
            commonRequested ??= commonAktual;
            commonRequested = Invoices.GetCommon(commonRequested.Value);
            if (commonRequested == InvRequestKind.myDATA_SendInvoices || commonRequested == InvRequestKind.myDATAProvider_SendPayments)
            {
                if (commonRequested == commonAktual)
                    mydatamark = insi_sign;
                else if (commonRequested == InvRequestKind.myDATA_SendInvoices)
                    mydatamark = MyDataMarkConcerned;
                else if (commonRequested == InvRequestKind.myDATAProvider_SendPayments)
                    mydatamark = null;
            }

            // The result is also run through ValidMark, so "0" or blank becomes null.
            if (mydatamark == null) return null;
            return ValidMark(mydatamark);
        }
        //--------------------------------------
        [ModelAttributesAPI(null)]
        [CommonAttribute($"Payment MARK", $"ΜΑΡΚ Πληρωμής")]
        public string PaymentMethodMark => GetValidMyDataMark(InvRequestKind.myDATAProvider_SendPayments);
        //--------------------------------------
        [ModelAttributesAPI(null)]
        [CommonAttribute($"Classification MARK", $"ΜΑΡΚ Χαρακτηρισμού")]
        public string ClassificationMark => ValidMyDataClassificationMark;
        //--------------------------------------
        public string ValidMyDataClassificationMark => RequestKind != InvRequestKind.myDATA_SendIncomeClassification && RequestKind != InvRequestKind.myDATA_SendExpensesClassification || MyDataStatus != InvRequestStatus.Completed ? null : ValidMark(insi_sign ?? MyDataResponse?.classificationMark.ToString());
        //--------------------------------------
        [ModelAttributesAPI(null)]
        [CommonAttribute($"Cancellation MARK", $"ΜΑΡΚ Ακύρωσης")]
        public string CancellationMark => ValidMyDataCancellationMark;
        //--------------------------------------
        public string ValidMyDataCancellationMark => RequestKind != InvRequestKind.myDATA_CancelInvoice || MyDataStatus != InvRequestStatus.Completed ? null : ValidMark(insi_sign ?? MyDataResponse?.cancellationMark.ToString());
        //--------------------------------------


        [ModelAttributesAPI(null)]
        [CommonAttribute($"Related Invoice MARK", $"ΜΑΡΚ Συσχετιζόμενου Παραστατικού")]
        public string InvoiceMarkConcerned => ValidMyDataInvoiceMarkConcerned ?? ValidMyDataConcernedFailedMark;


        //--------------------------------------
        public string ValidMyDataInvoiceMarkConcerned
        {
            // Cancellations and payments both point at an invoice: the stored MyDataMarkConcerned
            // is preferred, otherwise the response's invoiceMark. Every other kind has no
            // concerned mark.
            get
            {
                if (this.RequestKind == InvRequestKind.myDATA_CancelInvoice)
                    return ValidMark(MyDataMarkConcerned ?? MyDataResponse?.invoiceMark.ToString());
                else if (RequestKind == InvRequestKind.myDATAProvider_SendPayments)
                    return ValidMark(MyDataMarkConcerned ?? MyDataResponse?.invoiceMark.ToString());
                else
                    return null;
            }
        }

        //--------------------------------------
        public string ValidMyDataConcernedFailedMark
        {
            // For a failed cancellation this still returns the cancelled invoice's mark, so
            // InvoiceMarkConcerned shows it even though no cancellation mark exists.
            get
            {
                if (IsMyDataRequest() && MyDataStatus == InvRequestStatus.Failed)
                {
                    if (RequestKind == InvRequestKind.myDATA_CancelInvoice) return ValidMyDataInvoiceMarkConcerned;
                }
                return null;
            }
        }

        /// <summary>
        /// First available mark in fixed order: own invoice or payment mark, cancellation mark,
        /// classification mark, then concerned mark of a failed cancellation. Classification marks
        /// only count for the two classification kinds with Completed status.
        /// </summary>
        public string ValidMyDataAnyMark => !IsMyDataRequest() ? null : GetValidMyDataMark() ?? ValidMyDataCancellationMark ?? ValidMyDataClassificationMark ?? ValidMyDataConcernedFailedMark;

        /// <summary>
        /// Responses implementing IMyDataResponseType supply their own code; other responses use
        /// authenticationCode, and no response gives null.
        /// </summary>
        [ModelAttributesAPI(null)]
        [CommonAttribute($"Authentication Code", $"Συμβολοσειρά αυθεντικοποίησης παρόχου")]
        public string AuthenticationCode => MyDataResponse is IMyDataResponseType prr ? prr.GetAuthenticationCode : MyDataResponse?.authenticationCode;


        //--------------------------------------
        [ModelAttributesAPI(null)]
        [CommonAttribute($"Permanent URL", $"Μόνιμος Σύνδεσμος")]
        public string PermanentURL { get; set; }
        //--------------------------------------


        [ModelAttributesAPI(null)]
        [CommonAttribute($"QR Code URL", $"Σύνδεσμος Κωδικού QR")]
        public string PermanentQRCodeURL { get; set; }
        //--------------------------------------
        [ModelAttributesAPI(null)]
        [CommonAttribute($"Thermal Printer PDF URL", $"Σύνδεσμος PDF Θερμικού Εκτυπωτή")]
        public string ThermalPrinterURL { get; set; }
        //--------------------------------------

        [ModelAttributesAPI(null)]
        [CommonAttribute($"POS Transaction Parameters", $"Παράμετροι Συναλλαγής POS")]
        public string POSRequestParams { get; set; }

        //------------Payment Methods Non myDATA----------
        [ModelAttributes]
        public List<PaymentSignatureInfo> PaymentSignaturesFK { get; set; }

        //--------------------------------------
        public string insi_sign_paymentMark
        {
            // Second name for insi_sign; writing either changes both.
            get => insi_sign;
            set => insi_sign = value;
        }

        /// <summary>
        /// JSON text of PaymentSignaturesFK, or null when the list is not loaded.
        /// </summary>
        [ModelAttributesAPI(null)]
        [CommonAttribute($"Payment Signatures", $"Υπογραφές Πληρωμών")]
        public string PaymentSignatures => PaymentSignaturesFK != null ? PaymentSignaturesFK.JSONApi().Content : null;

        /// <summary>
        /// Not mapped to a column by Field; only the reply and invoice constructors set it.
        /// </summary>
        [ModelAttributesAPI(null)]
        public API.TransmissionTypes TransmissionType { get; set; }
        /// <summary>
        /// Base kind used for comparisons, as in SetSignatures and GetValidMyDataMark.
        /// </summary>
        public InvRequestKind CommonRequestKind => Invoices.GetCommon(this.RequestKind);

        /// <summary>
        /// Stored enum; ObstructionCause below is a separate text property and is not derived from
        /// it.
        /// </summary>
        [ModelAttributes(Field = "insi_obstruction_cause")]
        public ObstructionCauseEnum _ObstructionCause { get; set; }

        [ModelAttributesAPI(null)]

        [CommonAttribute($"Obstruction Cause", $"Αιτία Αποτυχίας")]
        public string ObstructionCause { get; set; }


        //--------------------------------------
        [ModelAttributesAPI(null)]
        [CommonAttribute($"Invoice GUID", $"Εσωτερικό Αναγνωριστικό Παραστατικού")]
        public string InvoiceGuid { get; set; }

        [ModelAttributesAPI(null)]
        [CommonAttribute($"Invoice code id", $"Εσωτερικός Κωδικός εγγραφής Παραστατικού")]
        public int? InvoiceCode { get; set; }

        /// <summary>
        /// <see cref="PaymentsNSPsEnum"/>
        /// </summary>
        [ModelAttributesAPI(null)]
        [CommonAttribute($"AADE Payments Provider NSP", $"Κωδικός ΑΑΔΕ Παρόχου Πληρωμών")]
        public PaymentsNSPsEnum? PaymentsNSP { get; set; }


        /// <summary>
        /// Pairs each response error's code, as text, with its message; returns null for non-myDATA
        /// kinds or when the parsed response has no error list.
        /// </summary>
        public static (string uid, string message)[] myDATAErrors(InvoiceSigning invsign)
        {
            if (!invsign.IsMyDataRequest()) return null;

            // The property pattern needs a non-null response with a non-null errors collection.
            if (invsign.MyDataResponse is { errors: { } resperr }) return resperr.Select(error => (uid: error.code.ToString(), error.message)).ToArray();
            else return null;
        }

        /// <summary>
        /// Chooses the serialization from the third colon-separated part of the schema version.
        /// </summary>
        private static Result<T> Decompress<T>(string zippedtext, string schemaversion) where T : class
                => Decompress<T>(zippedtext, GetFromSchemaVersion(schemaversion));
        /// <summary>
        /// Exceptions from decompression are turned into an error on the result and logged instead
        /// of propagating.
        /// </summary>
        private static Result<T> Decompress<T>(string zippedtext, SerializationType stype) where T : class
        {
            var check = new Result<T>();
            try
            {
                check.Object = APIResultCommon<T>.DecompressFromBase64<T>(zippedtext, stype);
            }
            catch (Exception ex)
            {
                check.AddError(ex.Message);
                Log.WriteResult(check);
            }
            return check;
        }
        /// <summary>
        /// Decompresses RequestText into the request type mapped from RequestKind by calling
        /// DecompressToObject for that type through reflection, then converts the object to that
        /// type.
        /// </summary>
        public Result<object> DecompressRequest()
        {
            var type = MyDataUtils.GetRequestType(RequestKind);
            Result<object> checkobj = ReflectionUtils.ExecuteGenericMethod(this, type, nameof(DecompressToObject), new object[] { RequestText, RequestSchemaVersion }) as Result<object>;
            checkobj.Object = Convert.ChangeType(checkobj.Object, type);
            return checkobj;
        }

        /// <summary>
        /// Same as DecompressRequest but for the response type and text, without the conversion
        /// step; MyDataResponse calls this when the response is not plain XML.
        /// </summary>
        public Result<object> DecompressResponse()
        {
            var type = MyDataUtils.GetResponseType(RequestKind);
            Result<object> checkobj = ReflectionUtils.ExecuteGenericMethod(this, type, nameof(DecompressToObject), new object[] { ResponseText, ResponseSchemaVersion }) as Result<object>;

            return checkobj;
        }

        /// <summary>
        /// Tries plain XML first, then falls back to decompression with the serialization named in
        /// RequestSchemaVersion.
        /// </summary>
        private Result<T> DecompressRequest<T>() where T : class
        {
            var check = new Result<T>();
            T res = null;
            if (RequestText != null && XML.CheckIfXML(RequestText) && XML.TryDeserialize(RequestText, ref res) && res != null)
            {
                check.Object = res;
                return check;
            }
            var dr = Decompress<T>(RequestText, RequestSchemaVersion);
            return dr;
        }
        /// <summary>
        /// Wraps a typed result as Result of object so reflection callers get one return type;
        /// failures carry the errors over and leave Object unset.
        /// </summary>
        private static Result<object> DecompressToObject<T>(string text, string schema) where T : class
        {
            Result<object> r = new();
            var c = Decompress<T>(text, schema);
            if (!c.Finished)
                r.MergeItems(c);
            else
                r.Object = c.Object;
            return r;
        }

        /// <summary>
        /// Skips the plain-XML check, so it expects ResponseText to be compressed.
        /// </summary>
        public Result<T> DecompressResponse<T>() where T : class
        {
            return Decompress<T>(ResponseText, ResponseSchemaVersion);
        }

        /// <summary>
        /// Saves the row, first replacing any text longer than its column with null and adding a
        /// warning, so an oversized payload is dropped instead of failing the whole save. Save
        /// errors are caught and returned in the change.
        /// </summary>
        public DataChange Save()
        {
            DataChange change = new();
            if (RequestText != null)
            {
                var ormtable = "InvoiceSigning";
                var field = "insi_request_text";
                // Limits are read from the database each call; both texts are checked separately.
                var len = Conn.GetMaxFieldLength(ormtable, field);
                if (RequestText.Length > len)
                {
                    var warn = $"Data length exceeds maximum value for column type [{ormtable}].[{field}] ({len}), value set to NULL.";
                    Log.WriteLine(warn);
                    change.AddWarning(warn);
                    RequestText = null;
                }
            }
            if (ResponseText != null)
            {
                var ormtable = "InvoiceSigning";
                var field = "insi_response_text";
                var len = Conn.GetMaxFieldLength(ormtable, field);
                if (ResponseText.Length > len)
                {
                    var warn = $"Data length exceeds maximum value for column type [{ormtable}].[{field}] ({len}), value set to NULL.";
                    change.AddWarning(warn);
                    Log.WriteLine(warn);
                    ResponseText = null;
                }
            }
            try
            {
                // Result of the base save, or its errors, are folded into the same change that
                // holds the warnings.
                var signing = base.Save(false, false, false);
                change.MergeItemsOrObject(signing);
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
                change.AddError(exc.Message);
            }
            return change;
        }


        /// <summary>
        /// Loads visible records of one invoice, optionally narrowed by kinds, marks and record
        /// codes; a null or empty filter array leaves its slot null and adds no condition.
        /// </summary>
        public static IEnumerable<InvoiceSigning> GetForInvoice(int invi_code, InvRequestKind[] kind, string[] marks = null, int[] insi_codes = null)
        {
            bool kind_is_any = kind?.Any() == true;
            bool marks_is_any = marks?.Any() == true;
            bool insi_codes_is_any = insi_codes?.Any() == true;
            // Marks are quoted with any single quote doubled; kinds and codes are inserted as
            // integers.
            return Configuration.conn.ORMListObject<InvoiceSigning>(new[] {
                    $"invi_code = {invi_code} ",
                    $"insi_visible = 1 ",
                    kind_is_any ? "insi_kind in (" + string.Join(",", kind.Select(x =>(int)x)) + ")" : null,
                    marks_is_any ? "insi_sign in (" + string.Join(",", marks.Select(x => $"'{x?.Replace("'", "''")}'")) + ")" : null,
                    insi_codes_is_any ? "insi_code in (" + insi_codes.ToText(",") + ")" : null
                }.ToTextLines(true, 1, " and "));
        }

        /// <summary>
        /// Shortcut that checks this record's RequestKind.
        /// </summary>
        public bool IsMyDataRequest() => IsMyDataRequest(RequestKind);
        /// <summary>
        /// myDATA kinds are exact CancelInvoice or ReceivedInvoices, or anything whose common kind
        /// is invoice sending or payment sending.
        /// </summary>
        public static bool IsMyDataRequest(InvRequestKind reqkind)
        {
            return reqkind == InvRequestKind.myDATA_CancelInvoice
                || Invoices.GetCommon(reqkind) == InvRequestKind.myDATA_SendInvoices
                || Invoices.GetCommon(reqkind) == InvRequestKind.myDATAProvider_SendPayments
                || reqkind == InvRequestKind.myDATA_ReceivedInvoices;
        }

        /// <summary>
        /// Builds the QR link from the configured base URL plus a path option; returns null when
        /// the query, base URL or option is missing.
        /// </summary>
        internal static string GetmyDATA_QRUrl(string urlquery)
        {
            if (urlquery == null)
                return null;
            // Leading "?" is removed because UriBuilder adds its own.
            urlquery = urlquery.Trim().TrimStart('?');
            var optinvurl = Configuration.options.GetItem(OptItems.InvoicemyDATAQRCodeUrlPath)?.Value;
            var mydatabaseurl = MyDataRequest.myDATA_BaseUrl;
            if (mydatabaseurl != null && optinvurl != null && urlquery != null)
            {
                UriBuilder b2 = new(mydatabaseurl);
                // Slashes are trimmed before joining, so base path "/api/" and option "/qr/" give
                // path "api/qr".
                b2.Path = string.Join("/", b2.Path?.Trim('/'), optinvurl.Trim('/'));
                b2.Query = urlquery;
                return b2.ToString();
            }
            return null;
        }




        /// <summary>
        /// Asks the request document class that matches the provider for its schema version; the
        /// Provider_ProviderSignature case is tested first because Provider_Service would otherwise
        /// take the MyDataRequest branch.
        /// </summary>
        public static string GetSchemaVersion<T>(InvRequestKind invrequest)
        {
            var prov = MyDataUtils.GetProvider(invrequest);
            if (prov == MyDATAProviders.Provider_Service
                && invrequest == InvRequestKind.Provider_ProviderSignature)
                return ProviderRequestDoc.GetSchemaVersion<T>();
            else if (prov == MyDATAProviders.Provider_IAPR
                || prov == MyDATAProviders.Provider_Service
                || prov == MyDATAProviders.Provider_Welnevex)
                return MyDataRequest.GetSchemaVersion<T>();
            else if (prov == MyDATAProviders.Provider_ParochosGR)
                return ParochosRequestDoc.GetSchemaVersion<T>();
            return "";
        }


        //==================----------Result----------
        private ISigningResult mydataresultinstance = null;
        /// <summary>
        /// Parsed response cache for MyDataResponse.
        /// </summary>
        ResponseType mydataresponse = null;
        /// <summary>
        /// Plain response text cache for MyDataResponseText.
        /// </summary>
        string mydataresponseplain = null;
        /// <summary>
        /// Plain request text cache for MyDataRequestText.
        /// </summary>
        string mydatarequestplain = null;

        /// <summary>
        /// Creates the result object for the kind's mapped type once and reuses it; no mapped type
        /// gives null, and a type that is not ISigningResult leaves the cache empty so each call
        /// tries again.
        /// </summary>
        internal ISigningResult GetMyDataResultInstance()
        {
            if (mydataresultinstance == null)
            {
                var restype = MyDataUtils.GetResultType(RequestKind);
                if (restype == null) return null;
                var check = Activator.CreateInstance(restype) as ISigningResult;
                if (check != null)
                    mydataresultinstance = check;
            }
            return mydataresultinstance;
        }


        public static SerializationType GetFromSchemaVersion(string schemaversion)
        {
            // Takes the third colon-separated part: "a:b:XML" gives "XML". Fewer than three parts
            // give the enum default; an unknown name makes Enum.Parse throw.
            string vers = schemaversion?.Split(':').Skip(2).FirstOrDefault();
            return vers != null ? Enum.Parse<SerializationType>(vers) : default;
        }



        //==================----------
        //==================----------
        //==============================================
        private bool IsIAPRProvider() => IsIAPRProvider(RequestKind);
        /// <summary>
        /// Each provider test maps the record's RequestKind through MyDataUtils.GetProvider and
        /// compares with one provider.
        /// </summary>
        private bool IstornevoProvider() => IstornevoProvider(RequestKind);
        private bool IsServiceProvider() => IsServiceProvider(RequestKind);
        private bool IsParochosProvider() => IsParochosProvider(RequestKind);
        private static bool IsIAPRProvider(InvRequestKind kind)
                => MyDataUtils.GetProvider(kind) == MyDATAProviders.Provider_IAPR;
        private static bool IsParochosProvider(InvRequestKind kind)
                => MyDataUtils.GetProvider(kind) == MyDATAProviders.Provider_ParochosGR;
        private static bool IstornevoProvider(InvRequestKind kind)
                => MyDataUtils.GetProvider(kind) == MyDATAProviders.Provider_Welnevex;
        private static bool IsServiceProvider(InvRequestKind kind)
            => MyDataUtils.GetProvider(kind) == MyDATAProviders.Provider_Service;
        /// <summary>
        /// Extracts the invoice document from the stored request by provider: some providers store
        /// it directly, others wrap it in a request document whose AadeBookInvoiceType is returned.
        /// Unknown providers give an empty result.
        /// </summary>
        public Result<AadeBookInvoiceType> GetAadeBookInvoiceType()
        {
            Result<AadeBookInvoiceType> res = new();
            if (IsIAPRProvider())
                res.MergeItemsOrObject(DecompressRequest<AadeBookInvoiceType>());
            else if (IstornevoProvider())
            {
                var rd = DecompressRequest<ProviderRequestDoc>();
                if (!rd.Finished)
                    res.MergeItems(rd);
                else res.Object = rd.Object?.AadeBookInvoiceType;
            }
            else if (IsServiceProvider())
            {
                var rd = DecompressRequest<AadeBookInvoiceType>();
                if (!rd.Finished)
                    res.MergeItems(rd);
                else res.Object = rd.Object;
            }
            else if (IsParochosProvider())
            {
                // A failed first read is retried as XML regardless of the schema version; only if
                // both fail are the errors returned.
                var rd = DecompressRequest<ParochosRequestDoc>();
                if (!rd.Finished)
                    rd = Decompress<ParochosRequestDoc>(RequestText, SerializationType.XML);
                if (!rd.Finished)
                    res.MergeItems(rd);
                else res.Object = rd?.Object?.AadeBookInvoiceType;
            }
            return res;
        }
        //==================----------
        //==================----------
        public void UpdateRelativePaymentSigning(IEnumerable<InvoiceSigning> other, bool force_update = false)
        {
            // An existing link is kept unless force_update is set.
            if (RelativePaymentSigning != null && !force_update) return;
            // For a payments record InvoiceMark reads MyDataMarkConcerned, so this matches the
            // payment made for this record's invoice; with several matches the last one wins, and
            // two null marks also count as a match.
            foreach (var signinginvoice in other)
            {
                if (signinginvoice.RequestKind == InvRequestKind.myDATAProvider_SendPayments)
                {
                    if (signinginvoice.InvoiceMark == InvoiceMark)
                    {
                        RelativePaymentSigning = signinginvoice;
                    }
                }
            }
        }

        /// <summary>
        /// Process-wide flag read by GetProviderUrl; set once for the whole process, it changes
        /// URLs for every record.
        /// </summary>
        public static bool IsProviderService { get; set; } = false;

        public string GetProviderUrl(MyDATAProviders? provider = null, API.StageEnum? stageKind = null)
        {
            provider ??= GetProvider();
            // A stored insi_sign2 is used as the URL for ParochosGR. For Welnevex it is used only
            // outside the provider service, which builds its own link.
            if (insi_sign2 != null)
            {
                if (provider == MyDATAProviders.Provider_ParochosGR)
                    return insi_sign2;

                if (provider == MyDATAProviders.Provider_Welnevex)
                {
                    if (!IsProviderService)
                        return insi_sign2;
                }
            }
            // Service records and provider-service Welnevex records always build the link from
            // OwnerVatNumber and InvoiceGuid, even when those are null.
            if (provider == MyDATAProviders.Provider_Service
                || (provider == MyDATAProviders.Provider_Welnevex && IsProviderService))
            {

                return GetProviderUrlForWelnevex(stageKind, OwnerVatNumber, InvoiceGuid);
            }
            return null;
        }

        /// <summary>
        /// Link with path segment "i" and the owner VAT number and invoice GUID as values, from the
        /// cached Welnevex provider info.
        /// </summary>
        public static string GetProviderUrlForWelnevex(API.StageEnum? stageKind, string ownerVatNumber, string invoiceGuid, API.ServiceKindEnum serviceKind = API.ServiceKindEnum.None)
        {
            var info = ORM.Model.myDATA.ProviderInfoCache.GetInfo(MyDATAProviders.Provider_Welnevex);
            string url = info.GetPermanentInvoiceLink(new[] { "i" }, new() { ["OwnerVatNumber"] = ownerVatNumber, ["InvoiceGuid"] = invoiceGuid }, stageKind, true, serviceKind);

            return url;
        }

        /// <summary>
        /// Portal link keyed by the authentication code, built for the user portal service kind.
        /// </summary>
        public static string GetAuthCodeUrlForWelnevexPortal(API.StageEnum? stageKind, string authCode)
        {
            var info = ORM.Model.myDATA.ProviderInfoCache.GetInfo(MyDATAProviders.Provider_Welnevex);
            string url = info.GetPermanentInvoiceLink(new[] { "invoice" }, new() { ["authcode"] = authCode }, stageKind, false, API.ServiceKindEnum.UserPortal);

            return url;
        }

        /// <summary>
        /// Prefers the related payment record's stored URL, then this record's own insi_sign2; both
        /// may be null.
        /// </summary>
        public string GetLatestProviderUrl()
        {
            var loaded = RelativePaymentSigning;
            if (loaded?.insi_sign2 != null)
                return loaded.insi_sign2;
            return this.insi_sign2;
        }
        /// <summary>
        /// First of Timestamp, ProcessTimestamp and TimestampUTC that is not the default value, or
        /// the default when all three are unset.
        /// </summary>
        public DateTime EnsureTimestamp() => new DateTime[] { Timestamp, ProcessTimestamp, TimestampUTC }.FirstOrDefault(x => x != default);

        /// <summary>
        /// Provider link first for ParochosGR, Welnevex and Service records; when that is null,
        /// falls back to the qrUrl in the parsed response. The flag marks links pointing at the
        /// matching test host; null when no URL is found.
        /// </summary>
        public virtual (string Url, bool test)? GetMyDataResponseQRUrl()
        {
            var provider = GetProvider();
            if (provider == MyDATAProviders.Provider_ParochosGR)
            {
                var mydurl = GetProviderUrl();
                if (mydurl != null)
                    return (mydurl, mydurl.ContainsNoCase("https://beta-srv.parochos.gr"));
            }
            if (provider == MyDATAProviders.Provider_Welnevex || provider == MyDATAProviders.Provider_Service)
            {
                var mydurl = GetProviderUrl();
                if (mydurl != null)
                    return (mydurl, mydurl.ContainsNoCase("https://develop.invoiceportal.example/"));
            }
            {
                // Reached for every provider when no provider link exists, including IAPR records.
                var mydurl = MyDataResponse?.qrUrl;
                if (mydurl != null)
                    return (mydurl, mydurl.ContainsNoCase("mydataapidev.aade.gr"));
            }

            return null;
        }



        /// <summary>
        /// Exposes the base LoadChildren for API callers with the same on-demand switch.
        /// </summary>
        public void LoadChildren_API(bool ondemand)
        {

            LoadChildren(ondemand);
        }
    }
}
