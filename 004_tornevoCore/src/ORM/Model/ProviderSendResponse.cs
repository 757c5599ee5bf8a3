/*
 * Holds the outcome of sending an invoice through a provider to myDATA, mostly as string fields,
 * each carrying a bilingual description. Enum-valued data (status, request kind, transmission
 * type) is stored as text and read back through parsing properties that fall back to the enum
 * default. Payment signatures arrive as a JSON string, and SetPaymentSignatureInfo deserialises
 * them on demand into a private array that GetPaymentSignatures returns. Instances are built from
 * an InvoiceSigning, from a full argument list, or empty; InvoiceSummary is filled separately from
 * a myDATA book invoice.
 */
using tornevo.Core.API;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(IsApiProviderReady = false)]
    public class ProviderSendResponse
    {

        /// <summary>
        /// Deserialised form of PaymentSignatures. It stays null until SetPaymentSignatureInfo
        /// succeeds and is not updated when PaymentSignatures changes afterwards.
        /// </summary>
        PaymentSignatureInfo[] _PaymentSignatures;
        [Model.Attributes.Common("Authentication code assigned by the YPAHES provider to validate the invoice submission", "Κωδικός αυθεντικοποίησης που χορηγείται από τον πάροχο ΥΠΑΗΕΣ για την επικύρωση της υποβολής τιμολογίου")]
        [ModelImmutable]
        public string AuthenticationCode { get; set; }

        [Model.Attributes.Common("Unique cancellation mark (MARK) assigned by myDATA when an invoice is cancelled", "Μοναδικός αριθμός καταχώρησης (ΜΑΡΚ) ακύρωσης που χορηγείται από το myDATA όταν ακυρώνεται ένα τιμολόγιο")]
        [ModelImmutable]
        public string CancellationMark { get; set; }

        [Model.Attributes.Common("Classification mark returned by myDATA when income or expense classifications are submitted", "Μοναδικός αριθμός καταχώρησης χαρακτηρισμού που επιστρέφεται από το myDATA κατά την υποβολή χαρακτηρισμών")]
        [ModelImmutable]
        public string ClassificationMark { get; set; }

        [Model.Attributes.Common("Complete invoice data in the format required by myDATA", "Πλήρη δεδομένα τιμολογίου στη μορφή που απαιτείται από το myDATA")]
        [ModelImmutable]
        public string InvoiceData { get; set; }

        [Model.Attributes.Common("Digital signature of the invoice data for integrity and authenticity", "Ψηφιακή υπογραφή των δεδομένων τιμολογίου για ακεραιότητα και αυθεντικότητα")]
        [ModelImmutable]
        public string InvoiceDataSignature { get; set; }

        [Model.Attributes.Common("Official issue date of the invoice", "Επίσημη ημερομηνία έκδοσης του τιμολογίου")]
        [ModelImmutable]
        public DateTime? InvoiceIssueDate { get; set; }

        [Model.Attributes.Common("Permanent URL for accessing the invoice details", "Μόνιμο URL για πρόσβαση στα στοιχεία του τιμολογίου")]
        [ModelURIValueImmutable]
        public string PermanentURL { get; set; }

        [Model.Attributes.Common("URL or path to the PDF representation of the invoice", "URL ή διαδρομή προς την αναπαράσταση PDF του τιμολογίου")]
        [ModelURIValueImmutable(API.Utils.FileExt.pdf)]
        public string InvoiceEN_PDF { get; set; } // insi_sign2

        /// <summary>
        /// Unlike the other document links, this one carries ModelURIValue rather than the
        /// immutable variant, and the InvoiceSigning constructor always sets it to null.
        /// </summary>
        [Model.Attributes.Common("PDF invoice provided by an external system", "Τιμολόγιο PDF που παρέχεται από εξωτερικό σύστημα")]
        [tornevo.Core.ORM.Model.ModelURIValue(API.Utils.FileExt.pdf)]
        public string InvoiceEN_PDF_External { get; set; }

        [Model.Attributes.Common("URL or path to the HTML representation of the invoice", "URL ή διαδρομή προς την αναπαράσταση HTML του τιμολογίου")]
        [ModelURIValueImmutable(API.Utils.FileExt.html)]
        public string InvoiceEN_HTML { get; set; }

        [Model.Attributes.Common("URL or path to the XML representation in myDATA format", "URL ή διαδρομή προς την αναπαράσταση XML σε μορφή myDATA")]
        [ModelURIValueImmutable(API.Utils.FileExt.xml)]
        public string InvoiceEN_XML { get; set; }

        [Model.Attributes.Common("URL or path to the mandatory QR code image for invoice verification", "URL ή διαδρομή προς την υποχρεωτική εικόνα κωδικού QR για επαλήθευση τιμολογίου")]
        [ModelURIValueImmutable(API.Utils.FileExt.png)]
        public string InvoiceEN_QRCODEImage { get; set; }

        [Model.Attributes.Common("Unique identifier (UID) assigned to the invoice", "Μοναδικό αναγνωριστικό (UID) που αποδίδεται στο τιμολόγιο")]
        [ModelImmutable]
        public string InvoiceGuid { get; set; }

        [Model.Attributes.Common("XML request data sent to the myDATA platform", "Δεδομένα αιτήματος XML που αποστέλλονται στην πλατφόρμα myDATA")]
        [ModelURIValueImmutable]
        public string MyDATARequest_XML { get; set; }

        [Model.Attributes.Common("URL to the web-based invoice viewer interface", "URL για τη διεπαφή προβολής τιμολογίων μέσω web")]
        [ModelImmutable]
        public string WebViewerUrl { get; set; }

        [Model.Attributes.Common("Unique registration number (MARK) assigned by myDATA upon successful submission", "Μοναδικός αριθμός καταχώρησης (ΜΑΡΚ) που χορηγείται από το myDATA μετά από επιτυχή υποβολή")]
        [ModelImmutable]
        public string InvoiceMark { get; set; }

        [Model.Attributes.Common("Text content of the request sent to myDATA", "Περιεχόμενο κειμένου του αιτήματος που αποστέλλεται στο myDATA")]
        public string MyDataRequestText { get; set; }

        [Model.Attributes.Common("Digital signature of the myDATA request text", "Ψηφιακή υπογραφή του κειμένου αιτήματος myDATA")]
        public string MyDataRequestTextSignature { get; set; }

        [Model.Attributes.Common("Complete response text received from the myDATA platform", "Πλήρες κείμενο απόκρισης που λήφθηκε από την πλατφόρμα myDATA")]
        [ModelImmutable]
        public string MyDataResponseText { get; set; }

        [Model.Attributes.Common("Status of the invoice submission to myDATA", "Κατάσταση της υποβολής τιμολογίου στο myDATA")]
        [ModelImmutable]
        public string MyDataStatus { get; set; }

        [Model.Attributes.Common("Unique identifier assigned by myDATA for tracking the submission", "Μοναδικό αναγνωριστικό που χορηγείται από το myDATA για την παρακολούθηση της υποβολής")]
        [ModelImmutable]
        public string MyDataUid { get; set; }
        /// <summary>
        /// Reads MyDataStatus back as InvRequestStatus with a case-sensitive Enum.TryParse; null,
        /// empty or unknown text gives default, the enum's zero value. Numeric text parses too, so
        /// "7" yields (InvRequestStatus)7 even when no member has that value.
        /// </summary>
        protected InvRequestStatus _MyDataStatus => Enum.TryParse<InvRequestStatus>(MyDataStatus, out InvRequestStatus val) ? val : default;

        [Model.Attributes.Common("Description of any obstruction that prevented successful processing", "Περιγραφή οποιασδήποτε παρεμπόδισης που εμπόδισε την επιτυχή επεξεργασία")]
        [ModelImmutable]
        public string ObstructionCause { get; set; }

        [Model.Attributes.Common("Mark identifying the payment method used for the transaction", "Σήμανση που ταυτοποιεί τον τρόπο πληρωμής που χρησιμοποιήθηκε για τη συναλλαγή")]
        [ModelImmutable]
        public string PaymentMethodMark { get; set; }

        [Model.Attributes.Common("JSON-serialized array of payment signatures for POS transactions", "Σειριοποιημένος πίνακας JSON υπογραφών πληρωμής για συναλλαγές POS")]
        [ModelImmutable]
        public string PaymentSignatures { get; set; }

        /// <summary>
        /// Non-nullable, so an instance built with the parameterless constructor holds
        /// DateTime.MinValue here.
        /// </summary>
        [Model.Attributes.Common("Timestamp when the invoice was processed by the provider", "Χρονική σήμανση όταν το τιμολόγιο επεξεργάστηκε από τον πάροχο")]
        [ModelImmutable]
        public DateTime ProcessTimestamp { get; set; }

        /// <summary>
        /// Same parsing rule as _MyDataStatus, applied to RequestKind.
        /// </summary>
        protected InvRequestKind _RequestKind => Enum.TryParse<InvRequestKind>(RequestKind, out InvRequestKind val) ? val : default;

        [Model.Attributes.Common("Type of request sent to myDATA (submission, cancellation, classification)", "Τύπος αιτήματος που αποστέλλεται στο myDATA (υποβολή, ακύρωση, χαρακτηρισμός)")]
        [ModelImmutable]
        public string RequestKind { get; set; }

        [Model.Attributes.Common("Version of the myDATA API schema used for the request", "Έκδοση του σχήματος API myDATA που χρησιμοποιήθηκε για το αίτημα")]
        public string RequestSchemaVersion { get; set; }

        [Model.Attributes.Common("Version of the myDATA API schema used in the response", "Έκδοση του σχήματος API myDATA που χρησιμοποιήθηκε στην απόκριση")]
        public string ResponseSchemaVersion { get; set; }

        [Model.Attributes.Common("Universal timestamp of when the invoice was created", "Παγκόσμια χρονική σήμανση του χρόνου δημιουργίας του τιμολογίου")]
        [ModelImmutable]
        public string Timestamp { get; set; }
        /// <summary>
        /// Same parsing rule for TransmissionType, but public, so callers outside the class
        /// hierarchy can read the parsed value.
        /// </summary>
        public API.TransmissionTypes _TransmissionType => Enum.TryParse<API.TransmissionTypes>(TransmissionType, out API.TransmissionTypes val) ? val : default;

        [Model.Attributes.Common("Type of transmission used for the invoice (B2B, B2G, B2C)", "Τύπος μετάδοσης που χρησιμοποιήθηκε για το τιμολόγιο (B2B, B2G, B2C)")]
        [ModelImmutable]
        public string TransmissionType { get; set; }

        [Model.Attributes.Common("MARK of the original invoice that this document concerns", "ΜΑΡΚ του αρχικού τιμολογίου που αφορά αυτό το έγγραφο")]
        [ModelImmutable]
        public string InvoiceMarkConcerned { get; set; }

        [Model.Attributes.Common("MyDATA UID of the related invoice that this document concerns", "UID myDATA του σχετικού τιμολογίου που αφορά αυτό το έγγραφο")]
        [ModelImmutable]
        public string MyDataMarkConcerned { get; set; }

        /// <summary>
        /// Returns the cached array as it is; call SetPaymentSignatureInfo first, or this yields
        /// null.
        /// </summary>
        public PaymentSignatureInfo[] GetPaymentSignatures() => _PaymentSignatures;

        /// <summary>
        /// Deserialises PaymentSignatures into the cached array and reports errors through the
        /// returned Result instead of throwing. A null PaymentSignatures or malformed JSON makes
        /// Json.NET throw; the exception is caught and added to the result, and the previous array
        /// stays in place. The JSON text null yields a null array.
        /// </summary>
        public Result SetPaymentSignatureInfo()
        {
            Result result = new();
            try
            {
                _PaymentSignatures = JsonConvert.DeserializeObject<PaymentSignatureInfo[]>(PaymentSignatures);
            }
            catch (Exception ex)
            {
                result.AddException(ex);
            }
            return result;
        }
        /// <summary>
        /// Not set by any constructor; it stays null until FromAadeBookInvoiceType or a setter
        /// fills it.
        /// </summary>
        [Model.Attributes.Common("Summary information including totals, taxes, and financial aggregates", "Συνοπτικές πληροφορίες συμπεριλαμβανομένων συνόλων, φόρων και οικονομικών συγκεντρωτικών")]
        public InvoiceSummary InvoiceSummary { get; set; }
        /// <summary>
        /// Takes only InvoiceSummary from the myDATA book invoice and leaves every other field as
        /// it was; invoice must not be null.
        /// </summary>
        public void FromAadeBookInvoiceType(myDATA.AadeBookInvoiceType invoice)
        {
            this.InvoiceSummary = new InvoiceSummary(invoice.invoiceSummary);
        }
        /// <summary>
        /// Maps an InvoiceSigning onto the full constructor. Some names differ: insi_sign2 becomes
        /// InvoiceEN_PDF, PermanentQRCodeURL becomes InvoiceEN_QRCODEImage, and
        /// InvoiceEN_PDF_External has no source and is null. Status, request kind and transmission
        /// type become text via ToString, which the parsing properties reverse. Timestamp is the
        /// universal timestamp of the value EnsureTimestamp returns.
        /// </summary>
        public ProviderSendResponse(InvoiceSigning i)
            : this(
                authenticationCode: i.AuthenticationCode,
                cancellationMark: i.CancellationMark,
                classificationMark: i.ClassificationMark,
                invoiceData: i.InvoiceData,
                invoiceDataSignature: i.InvoiceDataSignature,
                invoiceIssueDate: i.InvoiceIssueDate,
                invoiceEN_PDF: i.insi_sign2,
                invoiceEN_PDF_External: null,
                invoiceEN_HTML: i.InvoiceEN_HTML,
                invoiceEN_XML: i.InvoiceEN_XML,
                invoiceEN_QRCODEImage: i.PermanentQRCodeURL,
                invoiceGuid: i.InvoiceGuid,
                myDATARequest_XML: i.MyDATARequest_XML,
                webViewerUrl: i.WebViewerUrl,
                invoiceMark: i.InvoiceMark,
                myDataRequestText: i.MyDataRequestText,
                myDataRequestTextSignature: i.MyDataRequestTextSignature,
                myDataResponseText: i.MyDataResponseText,
                myDataStatus: i.MyDataStatus.ToString(),
                myDataUid: i.MyDataUid,
                obstructionCause: i.ObstructionCause,
                paymentMethodMark: i.PaymentMethodMark,
                paymentSignatures: i.PaymentSignatures,
                permanentURL: i.PermanentURL,
                processTimestamp: i.ProcessTimestamp,
                requestKind: i.RequestKind.ToString(),
                requestSchemaVersion: i.RequestSchemaVersion,
                responseSchemaVersion: i.ResponseSchemaVersion,
                timestamp: API.Utils.DateUtils.GetUniversalTimestamp(i.EnsureTimestamp()),
                transmissionType: i.TransmissionType.ToString(),
                invoiceMarkConcerned:
                i.InvoiceMarkConcerned,
                myDataMarkConcerned: i.MyDataMarkConcerned)
        { }
        /// <summary>
        /// Assigns each argument to the property of the same name, one to one. Nothing is validated
        /// or normalised, so empty strings stay empty. InvoiceSummary and the deserialised
        /// signatures are left unset.
        /// </summary>
        public ProviderSendResponse(
                    string authenticationCode,
        string cancellationMark,
        string classificationMark,
        string invoiceData,
        string invoiceDataSignature,
        DateTime? invoiceIssueDate,
        string invoiceEN_PDF,
        string invoiceEN_PDF_External,
        string invoiceEN_HTML,
        string invoiceEN_XML,
        string invoiceEN_QRCODEImage,
        string invoiceGuid,
        string myDATARequest_XML,
        string webViewerUrl,
        string invoiceMark,
        string myDataRequestText,
        string myDataRequestTextSignature,
        string myDataResponseText,
        string myDataStatus,
        string myDataUid,
        string obstructionCause,
        string paymentMethodMark,
        string paymentSignatures,
        string permanentURL,
        DateTime processTimestamp,
        string requestKind,
        string requestSchemaVersion,
        string responseSchemaVersion,
        string timestamp,
        string transmissionType,
        string invoiceMarkConcerned,
        string myDataMarkConcerned)
        {
            this.AuthenticationCode = authenticationCode;
            this.CancellationMark = cancellationMark;
            this.ClassificationMark = classificationMark;
            this.InvoiceData = invoiceData;
            this.InvoiceDataSignature = invoiceDataSignature;
            this.InvoiceIssueDate = invoiceIssueDate;
            this.InvoiceEN_PDF = invoiceEN_PDF;
            this.InvoiceEN_PDF_External = invoiceEN_PDF_External;
            this.InvoiceEN_HTML = invoiceEN_HTML;
            this.InvoiceEN_XML = invoiceEN_XML;
            this.InvoiceEN_QRCODEImage = invoiceEN_QRCODEImage;
            this.InvoiceGuid = invoiceGuid;
            this.MyDATARequest_XML = myDATARequest_XML;
            this.WebViewerUrl = webViewerUrl;
            this.InvoiceMark = invoiceMark;
            this.MyDataRequestText = myDataRequestText;
            this.MyDataRequestTextSignature = myDataRequestTextSignature;
            this.MyDataResponseText = myDataResponseText;
            this.MyDataStatus = myDataStatus;
            this.MyDataUid = myDataUid;
            this.ObstructionCause = obstructionCause;
            this.PaymentMethodMark = paymentMethodMark;
            this.PaymentSignatures = paymentSignatures;
            this.PermanentURL = permanentURL;
            this.ProcessTimestamp = processTimestamp;
            this.RequestKind = requestKind;
            this.RequestSchemaVersion = requestSchemaVersion;
            this.ResponseSchemaVersion = responseSchemaVersion;
            this.Timestamp = timestamp;
            this.TransmissionType = transmissionType;
            this.InvoiceMarkConcerned = invoiceMarkConcerned;
            this.MyDataMarkConcerned = myDataMarkConcerned;
        }
        /// <summary>
        /// Leaves every property at its default: all strings and InvoiceIssueDate null, and
        /// ProcessTimestamp at DateTime.MinValue.
        /// </summary>
        public ProviderSendResponse()
        {
        }
    }
}
