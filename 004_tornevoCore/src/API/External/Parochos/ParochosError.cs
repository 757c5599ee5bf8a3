/*
 * Defines error codes, each member pairing an explicit number with an ErrorMessagesAttribute
 * holding five strings: an English message, a Greek message, a three-letter category (TED, BED,
 * BTA or TTA), an eight-digit code string and a label such as All, Get or Send/SubmitPayment. The
 * code string is the member's number left-padded with zeros to eight digits, so 10003 gives
 * 00010003 and 80002 gives 00080002. UnknownError is the one member that does not follow that
 * rule.
 */
#nullable enable
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API.External.Parochos;

/// <summary>
/// Values are explicit and not in declaration order, so moving members changes no number. Casting
/// an int that has no member, such as 10001, gives an undefined ParochosError, not UnknownError, so
/// a conversion from an int needs its own check, for example Enum.IsDefined, to reach UnknownError.
/// Number and code string are written separately, so a renumbered member needs its code string
/// edited to keep the padding rule.
/// </summary>
public enum ParochosError
{
    /// <summary>
    /// Listed first although 10003 is not the lowest value; TED category with the All label, a
    /// pairing it shares with SubscriptionLocked, LicenseFailUnauthorized and UnknownError.
    /// </summary>
    [ErrorMessagesAttribute(
        "Subscription information is not valid",
        "Οι πληροφορίες συνδρομής δεν είναι έγκυρες",
        "TED",
        "00010003",
        "All")]
    SubscriptionInvalid = 10003,

    /// <summary>
    /// One of two members in the 80000 range, with InvalidExternalSystemId; the padding rule still
    /// applies, giving 00080002.
    /// </summary>
    [ErrorMessagesAttribute(
        "ProcessId or ExternalSystemId is required",
        "Απαιτείται το ProcessId ή το ExternalSystemId",
        "BED",
        "00080002",
        "All")]
    IdsRequired = 80002,

    [ErrorMessagesAttribute(
        "The input provided does not correspond to a system registration",
        "Η παρεχόμενη είσοδος δεν αντιστοιχεί σε εγγραφή συστήματος",
        "BED",
        "00080003",
        "All")]
    InvalidExternalSystemId = 80003,

    /// <summary>
    /// 10002 is the lowest number in the enum, yet it is declared after the 80000-range members.
    /// </summary>
    [ErrorMessagesAttribute(
        "Input data is not valid",
        "Τα δεδομένα εισόδου δεν είναι έγκυρα",
        "BED",
        "00010002",
        "All")]
    InputDataInvalid = 10002,

    [ErrorMessagesAttribute(
        "Failure while retrieving invoice information",
        "Αποτυχία κατά την ανάκτηση πληροφοριών τιμολογίου",
        "BED",
        "00010004",
        "Get")]
    InvoiceRetrievalFail = 10004,

    [ErrorMessagesAttribute(
        "Invoice not available",
        "Το τιμολόγιο δεν είναι διαθέσιμο",
        "BED",
        "00010005",
        "Get")]
    InvoiceNotAvailable = 10005,

    /// <summary>
    /// The only member labelled plain Send, as distinct from the Send/SubmitPayment label.
    /// </summary>
    [ErrorMessagesAttribute(
        "Invoice creation failed",
        "Η δημιουργία τιμολογίου απέτυχε",
        "BED",
        "00010011",
        "Send")]
    InvoiceCreateFail = 10011,

    [ErrorMessagesAttribute(
        "Errors while processing invoice source data",
        "Σφάλματα κατά την επεξεργασία των δεδομένων πηγής του τιμολογίου",
        "BED",
        "00010014",
        "Get")]
    SourceDataProcessErr = 10014,

    [ErrorMessagesAttribute(
        "Errors while validating invoice source data",
        "Σφάλματα κατά την επαλήθευση των δεδομένων πηγής του τιμολογίου",
        "BED",
        "00010015",
        "Get")]
    SourceDataValidateErr = 10015,

    [ErrorMessagesAttribute(
        "Errors while mapping invoice source data to Parochos templates",
        "Σφάλματα κατά τη χαρτογράφηση των δεδομένων πηγής του τιμολογίου στο πρότυπο Parochos",
        "BED",
        "00010020",
        "Get")]
    SourceDataMapErr = 10020,

    [ErrorMessagesAttribute(
        "Invoice with the same invoice code already submitted to Tax Authorities platform",
        "Το τιμολόγιο με τον ίδιο κωδικό τιμολογίου έχει ήδη υποβληθεί στην πλατφόρμα των Φορολογικών Αρχών",
        "BED",
        "00010022",
        "Get")]
    DuplicateInvoice = 10022,

    /// <summary>
    /// The only member labelled Finalize.
    /// </summary>
    [ErrorMessagesAttribute(
        "Failure while verifying pdf file uploaded",
        "Αποτυχία κατά την επαλήθευση του ανεβασμένου αρχείου pdf",
        "BED",
        "00010028",
        "Finalize")]
    PdfVerificationFail = 10028,

    /// <summary>
    /// The only member in category BTA.
    /// </summary>
    [ErrorMessagesAttribute(
        "Tax Authorities business errors",
        "Επιχειρησιακά σφάλματα των Φορολογικών Αρχών",
        "BTA",
        "00010029",
        "Get")]
    TaxAuthBusinessErr = 10029,

    /// <summary>
    /// TTA category, shared only with TaxAuthConnFail and TransmissionSuspended.
    /// </summary>
    [ErrorMessagesAttribute(
        "Tax Authorities technical errors",
        "Τεχνικά σφάλματα των Φορολογικών Αρχών",
        "TTA",
        "00010030",
        "Get")]
    TaxAuthTechErr = 10030,

    [ErrorMessagesAttribute(
        "Tax Authorities connection failed",
        "Αποτυχία σύνδεσης με τις Φορολογικές Αρχές",
        "TTA",
        "00010032",
        "Get")]
    TaxAuthConnFail = 10032,

    [ErrorMessagesAttribute(
        "Errors while processing invoice source data for UBL 2.1",
        "Σφάλματα κατά την επεξεργασία των δεδομένων παραστατικού για UBL 2.1",
        "BED",
        "00010033",
        "Get")]
    SourceDataProcessUBL21 = 10033,

    [ErrorMessagesAttribute(
        "Errors while processing invoice source data for UBL 2.1 (V2)",
        "Σφάλματα κατά την επεξεργασία των δεδομένων παραστατικού για UBL 2.1 (V2)",
        "BED",
        "00010034",
        "Get")]
    SourceDataProcessUBL21V2 = 10034,

    [ErrorMessagesAttribute(
        "Subscription is locked",
        "Η συνδρομή είναι ανενεργή",
        "TED",
        "00010037",
        "All")]
    SubscriptionLocked = 10037,

    /// <summary>
    /// TED category with the Get label, a pairing shared only with IssuerTaxIdFail (10053).
    /// </summary>
    [ErrorMessagesAttribute(
        "Print form could not be resolved. Only for transmissionType = 2.",
        "Η φόρμα εκτύπωσης δεν μπόρεσε να επιλυθεί. Μόνο για transmissionType = 2.",
        "TED",
        "00010039",
        "Get")]
    PrintFormFail = 10039,

    [ErrorMessagesAttribute(
        "Transmission is currently suspended, due to technical issue on Tax Authorities platform",
        "Η διαβίβαση είναι προσωρινά ανενεργή λόγω τεχνικού προβλήματος στην πλατφόρμα των Φορολογικών Αρχών",
        "TTA",
        "00010040",
        "Get")]
    TransmissionSuspended = 10040,

    [ErrorMessagesAttribute(
        "Document information related to delayed transmission is not valid",
        "Οι πληροφορίες εγγράφου που σχετίζονται με την καθυστερημένη μετάδοση δεν είναι έγκυρες",
        "BED",
        "00010041",
        "Get")]
    DelayedDocInfoInvalid = 10041,

    [ErrorMessagesAttribute(
        "Failure while getting files",
        "Αποτυχία κατά την λήψη αρχείων",
        "BED",
        "00010042",
        "GetFiles")]
    GetFilesFailure = 10042,

    /// <summary>
    /// Shares the UploadFileRequest label only with UploadFileExists; the two are numbered 10043
    /// and 10050.
    /// </summary>
    [ErrorMessagesAttribute(
        "Failure while requesting file SAS URI",
        "Αποτυχία κατά την αίτηση του SAS URI του αρχείου",
        "BED",
        "00010043",
        "UploadFileRequest")]
    UploadFileReqFail = 10043,

    [ErrorMessagesAttribute(
        "File already exists in UploadFileRequest",
        "Το αρχείο υπάρχει ήδη στο UploadFileRequest",
        "BED",
        "00010050",
        "UploadFileRequest")]
    UploadFileExists = 10050,    
    
    [ErrorMessagesAttribute(
    "License failure by unauthorized user",
    "Αποτυχία άδειας από μη εξουσιοδοτημένο χρήστη",
    "TED",
    "00010052",
    "All")]
    LicenseFailUnauthorized = 10052,

    [ErrorMessagesAttribute(
    "Issuer's Tax Identification Number validation failed",
    "Η επαλήθευση του ΑΦΜ του εκδότη απέτυχε",
    "TED",
    "00010053",
    "Get")]
    IssuerTaxIdFail = 10053,

    [ErrorMessagesAttribute(
    "Failure while creating payment token",
    "Αποτυχία κατά τη δημιουργία του token πληρωμής",
    "BED",
    "00010063",
    "RequestPayment")]
    RequestPaymentFail = 10063,

    /// <summary>
    /// Send/SubmitPayment is one label string, used by this member and the next three (10064 to
    /// 10067).
    /// </summary>
    [ErrorMessagesAttribute(
    "No completed EFT-POS payments found",
    "Δεν βρέθηκαν ολοκληρωμένες πληρωμές EFT-POS",
    "BED",
    "00010064",
    "Send/SubmitPayment")]
    NoCompletedEftPayments = 10064,

    [ErrorMessagesAttribute(
    "EFT-POS payments invalid total paid amount",
    "Η συνολική καταβληθείσα ποσότητα για τις πληρωμές EFT-POS είναι μη έγκυρη",
    "BED",
    "00010065",
    "Send/SubmitPayment")]
    InvalidEftTotalPaidAmount = 10065,

    [ErrorMessagesAttribute(
    "Unexpected payments found",
    "Βρέθηκαν μη αναμενόμενες πληρωμές",
    "BED",
    "00010066",
    "Send/SubmitPayment")]
    UnexpectedPayments = 10066,

    [ErrorMessagesAttribute(
    "Invalid payment request data",
    "Μη έγκυρα δεδομένα πληρωμής",
    "BED",
    "00010067",
    "Send/SubmitPayment")]
    InvalidPaymentRequestData = 10067,

    /// <summary>
    /// The only member labelled CancelPayment, just as RequestPaymentFail (10063) is the only one
    /// labelled RequestPayment.
    /// </summary>
    [ErrorMessagesAttribute(
    "Failure while cancelling payment request",
    "Αποτυχία κατά την ακύρωση της αίτησης πληρωμής",
    "BED",
    "00010068",
    "CancelPayment")]
    CancelPaymentFail = 10068,

    /// <summary>
    /// Number 99999 with code string 99999999, the one pair here outside the zero-padding rule;
    /// label All.
    /// </summary>
    [ErrorMessagesAttribute(
    "Unknown error",
    "Άγνωστο σφάλμα",
    "TED",
    "99999999",
    "All")]
    UnknownError = 99999,  
}
