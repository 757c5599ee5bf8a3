/*
 * Maps numeric error ids from the card-payment terminal service to messages in English and Greek.
 * Each member's ErrorEnum attribute carries both texts and a number equal to the member's own
 * value. The two extension methods read that attribute through GetEnumAttr and return a text
 * paired with a code. When no attribute is found, GetDescription still yields a numeric code but
 * GetAlternativeDescription yields null, so callers must handle a missing alternative text.
 */
using tornevo.Core.API.Utils;

namespace tornevo.Core.API.External.POS.Viva;


/// <summary>
/// Values are explicit and not contiguous: 1005, 1015, 1022 to 1046, 1073 and 1078 have no member,
/// so casting such a number gives a value with no attribute to read.
/// </summary>
public enum VivaAPIErrorId
{
    /// <summary>
    /// Ids from 1000 to 1110 report transaction and card outcomes. The thousands digit groups the
    /// rest: 1301 to 1303 for SCA reading, 2000 for location, the 3000s for the terminal link, 4000
    /// for the network, the 5000s for missing capabilities, the 6000s for request and role problems
    /// and the 7000s for SaF limits.
    /// </summary>
    [ErrorEnum("Transaction canceled by user", "Η συναλλαγή ακυρώθηκε από το χρήστη", 1000)]
    TransactionCanceledByUser = 1000,

    /// <summary>
    /// 1001 here and 1100 further down both report that another operation is still running on the
    /// payment side.
    /// </summary>
    [ErrorEnum("Payments SDK is busy at the moment", "Το SDK πληρωμών είναι απασχολημένο αυτή τη στιγμή", 1001)]
    PaymentsSdkBusy = 1001,

    [ErrorEnum("There are stored transactions that need to be voided", "Υπάρχουν αποθηκευμένες συναλλαγές που πρέπει να ακυρωθούν", 1002)]
    StoredTransactionsNeedVoiding = 1002,

    [ErrorEnum("Terminal timed out", "Το τερματικό έληξε χρονικά", 1003)]
    TerminalTimedOut = 1003,

    [ErrorEnum("Terminal declined transaction", "Το τερματικό απέρριψε τη συναλλαγή", 1004)]
    TerminalDeclinedTransaction = 1004,

    [ErrorEnum("Transaction declined by server", "Η συναλλαγή απορρίφθηκε από το διακομιστή", 1006)]
    TransactionDeclinedByServer = 1006,

    [ErrorEnum("Declined by card", "Απορρίφθηκε από την κάρτα", 1007)]
    DeclinedByCard = 1007,

    [ErrorEnum("Non reversible transaction", "Μη αναστρέψιμη συναλλαγή", 1008)]
    NonReversibleTransaction = 1008,

    [ErrorEnum("Invalid amount for void", "Μη έγκυρο ποσό για ακύρωση", 1009)]
    InvalidAmountForVoid = 1009,

    [ErrorEnum("Invalid card", "Μη έγκυρη κάρτα", 1010)]
    InvalidCard = 1010,

    [ErrorEnum("No transactions found", "Δεν βρέθηκαν συναλλαγές", 1011)]
    NoTransactionsFound = 1011,

    [ErrorEnum("Transaction does not exist", "Η συναλλαγή δεν υπάρχει", 1012)]
    TransactionDoesNotExist = 1012,

    [ErrorEnum("Could not initialize an ISV Sale. Please check your input parameters", "Δεν ήταν δυνατή η έναρξη πώλησης ISV. Ελέγξτε τις παραμέτρους εισόδου σας", 1013)]
    CouldNotInitializeIsvSale = 1013,

    [ErrorEnum("Refund is disabled merchant. AllowLiquidation role missing", "Η επιστροφή χρημάτων είναι απενεργοποιημένη. Λείπει ο ρόλος AllowLiquidation", 1014)]
    RefundDisabledMerchant = 1014,

    [ErrorEnum("Transaction aborted", "Η συναλλαγή διακόπηκε", 1016)]
    TransactionAborted = 1016,

    [ErrorEnum("Invalid amount for capture", "Μη έγκυρο ποσό για δέσμευση", 1017)]
    InvalidAmountForCapture = 1017,

    [ErrorEnum("No parameters found for this merchant", "Δεν βρέθηκαν παράμετροι για αυτόν τον έμπορο", 1018)]
    NoParametersFoundForMerchant = 1018,

    [ErrorEnum("Try another card", "Δοκιμάστε άλλη κάρτα", 1019)]
    TryAnotherCard = 1019,

    [ErrorEnum("Insufficient funds", "Ανεπαρκές υπόλοιπο", 1020)]
    InsufficientFunds = 1020,

    /// <summary>
    /// Same English and Greek text as NonReversibleTransaction (1008); only the number 1021 tells
    /// them apart, so match on the id or code, never on the message.
    /// </summary>
    [ErrorEnum("Non reversible transaction", "Μη αναστρέψιμη συναλλαγή", 1021)]
    NonReversibleTransactionSecond = 1021,

    [ErrorEnum("Invalid Merchant", "Μη έγκυρος έμπορος", 1047)]
    InvalidMerchant = 1047,

    [ErrorEnum("General Error", "Γενικό σφάλμα", 1048)]
    GeneralError = 1048,

    [ErrorEnum("Invalid Transaction", "Μη έγκυρη συναλλαγή", 1049)]
    InvalidTransaction = 1049,

    [ErrorEnum("No action taken", "Δεν έγινε καμία ενέργεια", 1050)]
    NoActionTaken = 1050,

    [ErrorEnum("Reenter transaction", "Επανεισαγωγή συναλλαγής", 1051)]
    ReenterTransaction = 1051,

    [ErrorEnum("Format error", "Σφάλμα μορφής", 1052)]
    FormatError = 1052,

    [ErrorEnum("No credit account", "Δεν υπάρχει πιστωτικός λογαριασμός", 1053)]
    NoCreditAccount = 1053,

    [ErrorEnum("Lost card", "Χαμένη κάρτα", 1054)]
    LostCard = 1054,

    [ErrorEnum("Stolen card", "Κλεμμένη κάρτα", 1055)]
    StolenCard = 1055,

    [ErrorEnum("Closed account", "Κλειστός λογαριασμός", 1056)]
    ClosedAccount = 1056,

    /// <summary>
    /// Shares its Greek text with InsufficientFunds (1020), while the English texts differ, so the
    /// Greek message alone cannot distinguish 1020 from 1057.
    /// </summary>
    [ErrorEnum("No sufficient funds", "Ανεπαρκές υπόλοιπο", 1057)]
    NoSufficientFunds = 1057,

    [ErrorEnum("No checking account", "Δεν υπάρχει λογαριασμός όψεως", 1058)]
    NoCheckingAccount = 1058,

    [ErrorEnum("No savings account", "Δεν υπάρχει λογαριασμός ταμιευτηρίου", 1059)]
    NoSavingsAccount = 1059,

    [ErrorEnum("Expiration Date Issue", "Πρόβλημα ημερομηνίας λήξης", 1060)]
    ExpirationDateIssue = 1060,

    [ErrorEnum("Pin incorrect or missing", "Λανθασμένο ή ελλιπές PIN", 1061)]
    PinIncorrectOrMissing = 1061,

    [ErrorEnum("Transaction not permitted to cardholder", "Η συναλλαγή δεν επιτρέπεται στον κάτοχο της κάρτας", 1062)]
    TransactionNotPermittedToCardholder = 1062,

    [ErrorEnum("Transaction not allowed at terminal", "Η συναλλαγή δεν επιτρέπεται στο τερματικό", 1063)]
    TransactionNotAllowedAtTerminal = 1063,

    [ErrorEnum("Amount limit exceeded", "Υπέρβαση ορίου ποσού", 1064)]
    AmountLimitExceeded = 1064,

    [ErrorEnum("Restricted card", "Περιορισμένη κάρτα", 1065)]
    RestrictedCard = 1065,

    [ErrorEnum("Pin tries exceeded", "Υπέρβαση προσπαθειών PIN", 1066)]
    PinTriesExceeded = 1066,

    [ErrorEnum("Card blocked or not active", "Η κάρτα είναι μπλοκαρισμένη ή ανενεργή", 1067)]
    CardBlockedOrNotActive = 1067,

    [ErrorEnum("Pin error", "Σφάλμα PIN", 1068)]
    PinError = 1068,

    [ErrorEnum("Cryptographic Failure", "Αποτυχία κρυπτογράφησης", 1069)]
    CryptographicFailure = 1069,

    [ErrorEnum("Issuer unavailable", "Ο εκδότης δεν είναι διαθέσιμος", 1070)]
    IssuerUnavailable = 1070,

    [ErrorEnum("Transaction incomplete due to law", "Η συναλλαγή δεν ολοκληρώθηκε λόγω νομοθεσίας", 1071)]
    TransactionIncompleteduToLaw = 1071,

    [ErrorEnum("System malfunction", "Δυσλειτουργία συστήματος", 1072)]
    SystemMalfunction = 1072,

    /// <summary>
    /// This id and the next three, 1074 to 1077, are the ones whose text sends the user to their
    /// ERP provider; their attributes span two lines but take the same three arguments as the
    /// others.
    /// </summary>
    [ErrorEnum("Transaction amount mismatch. Please verify and retry, or contact your ERP provider for support.",
        "Ασυμφωνία ποσού συναλλαγής. Παρακαλώ επαληθεύστε και προσπαθήστε ξανά, ή επικοινωνήστε με τον πάροχο ERP σας για υποστήριξη.", 1074)]
    TransactionAmountMismatch = 1074,

    [ErrorEnum("Signature verification failed (Terminal ID correspondence). Please contact your ERP provider for support.",
        "Αποτυχία επαλήθευσης υπογραφής (αντιστοιχία Terminal ID). Παρακαλώ επικοινωνήστε με τον πάροχο ERP σας για υποστήριξη.", 1075)]
    SignatureVerificationFailedTerminalId = 1075,

    [ErrorEnum("Signature verification failed (ProviderID). Please contact your ERP provider for support.",
        "Αποτυχία επαλήθευσης υπογραφής (ProviderID). Παρακαλώ επικοινωνήστε με τον πάροχο ERP σας για υποστήριξη.", 1076)]
    SignatureVerificationFailedProviderId = 1076,

    [ErrorEnum("Transaction AADE details mismatch. Please verify and retry, or contact your ERP provider for support.",
        "Ασυμφωνία λεπτομερειών συναλλαγής ΑΑΔΕ. Παρακαλώ επαληθεύστε και προσπαθήστε ξανά, ή επικοινωνήστε με τον πάροχο ERP σας για υποστήριξη.", 1077)]
    TransactionAadeDetailsMismatch = 1077,

    [ErrorEnum("Receipt expired (duration exceeded)", "Η απόδειξη έληξε (υπέρβαση διάρκειας)", 1079)]
    ReceiptExpired = 1079,

    [ErrorEnum("Unexpected error during AADE transaction", "Απρόσμενο σφάλμα κατά τη διάρκεια συναλλαγής ΑΑΔΕ", 1080)]
    UnexpectedErrorDuringAadeTransaction = 1080,

    /// <summary>
    /// 1081 and 1082 are the two opposite cases of one switch: an AADE transaction arriving while
    /// AADE is off, and a non-AADE one arriving while it is on.
    /// </summary>
    [ErrorEnum("AADE transaction has been received while the AADE is disabled", "Ελήφθη συναλλαγή ΑΑΔΕ ενώ η ΑΑΔΕ είναι απενεργοποιημένη", 1081)]
    AadeTransactionReceivedWhileDisabled = 1081,

    [ErrorEnum("Only AADE transaction can be received while the AADE is enabled", "Μόνο συναλλαγές ΑΑΔΕ μπορούν να ληφθούν ενώ η ΑΑΔΕ είναι ενεργοποιημένη", 1082)]
    OnlyAadeTransactionAllowedWhileEnabled = 1082,

    [ErrorEnum("Not all required AADE request parameters are provided", "Δεν έχουν παρασχεθεί όλες οι απαιτούμενες παράμετροι αιτήματος ΑΑΔΕ", 1083)]
    MissingRequiredAadeRequestParameters = 1083,

    /// <summary>
    /// 1099 is the catch-all for transaction errors, as 3099 is for terminal errors.
    /// </summary>
    [ErrorEnum("Generic transaction error", "Γενικό σφάλμα συναλλαγής", 1099)]
    GenericTransactionError = 1099,

    [ErrorEnum("There is already a request in progress", "Υπάρχει ήδη ένα αίτημα σε εξέλιξη", 1100)]
    RequestAlreadyInProgress = 1100,

    [ErrorEnum("Could not fetch parameters for parentSessionId", "Δεν ήταν δυνατή η ανάκτηση παραμέτρων για το parentSessionId", 1101)]
    CouldNotFetchParametersForParentSessionId = 1101,

    [ErrorEnum("Transaction expired", "Η συναλλαγή έληξε", 1102)]
    TransactionExpired = 1102,

    [ErrorEnum("Internal transaction broker error", "Εσωτερικό σφάλμα μεσίτη συναλλαγών", 1110)]
    InternalTransactionBrokerError = 1110,

    [ErrorEnum("SCA insert error", "Σφάλμα εισαγωγής SCA", 1301)]
    ScaInsertError = 1301,

    [ErrorEnum("SCA double tap error", "Σφάλμα διπλού χτυπήματος SCA", 1302)]
    ScaDoubleTapError = 1302,

    [ErrorEnum("SCA double tap reading again error", "Σφάλμα επανάγνωσης διπλού χτυπήματος SCA", 1303)]
    ScaDoubleTapReadingAgainError = 1303,

    [ErrorEnum("Location services disabled", "Οι υπηρεσίες τοποθεσίας είναι απενεργοποιημένες", 2000)]
    LocationServicesDisabled = 2000,

    /// <summary>
    /// 3000 to 3002 cover the terminal link itself, kept apart from 4000, which covers the network
    /// connection.
    /// </summary>
    [ErrorEnum("Terminal is not connected", "Το τερματικό δεν είναι συνδεδεμένο", 3000)]
    TerminalNotConnected = 3000,

    [ErrorEnum("Terminal connection error", "Σφάλμα σύνδεσης τερματικού", 3001)]
    TerminalConnectionError = 3001,

    [ErrorEnum("Terminal connection time out", "Λήξη χρόνου σύνδεσης τερματικού", 3002)]
    TerminalConnectionTimeout = 3002,

    [ErrorEnum("Generic terminal error", "Γενικό σφάλμα τερματικού", 3099)]
    GenericTerminalError = 3099,

    [ErrorEnum("Network connection error", "Σφάλμα σύνδεσης δικτύου", 4000)]
    NetworkConnectionError = 4000,

    /// <summary>
    /// 5000 to 5006 each name exactly one capability that is lacking, one id per capability.
    /// </summary>
    [ErrorEnum("Missing 'MOTO' capability", "Λείπει η δυνατότητα 'MOTO'", 5000)]
    MissingMotoCapability = 5000,

    [ErrorEnum("Missing 'Instalments' capability", "Λείπει η δυνατότητα 'Δόσεις'", 5001)]
    MissingInstalmentsCapability = 5001,

    [ErrorEnum("Missing 'Preauth' capability", "Λείπει η δυνατότητα 'Προέγκριση'", 5002)]
    MissingPreauthCapability = 5002,

    [ErrorEnum("Missing 'QR' capability", "Λείπει η δυνατότητα 'QR'", 5003)]
    MissingQrCapability = 5003,

    [ErrorEnum("Missing 'Void' capability", "Λείπει η δυνατότητα 'Ακύρωση'", 5004)]
    MissingVoidCapability = 5004,

    [ErrorEnum("Missing 'Tipping' capability", "Λείπει η δυνατότητα 'Φιλοδώρημα'", 5005)]
    MissingTippingCapability = 5005,

    [ErrorEnum("Missing 'Sale' capability", "Λείπει η δυνατότητα 'Πώληση'", 5006)]
    MissingSaleCapability = 5006,

    /// <summary>
    /// The parenthesized part is literal text inside the attribute; the extension methods here
    /// return the attribute text as it is, so nothing replaces it with a real detail.
    /// </summary>
    [ErrorEnum("Wrong request parameters: (additional descriptive message)", "Λανθασμένες παράμετροι αιτήματος: (πρόσθετο περιγραφικό μήνυμα)", 6000)]
    WrongRequestParameters = 6000,

    [ErrorEnum("Missing ISV Role", "Λείπει ο ρόλος ISV", 6102)]
    MissingIsvRole = 6102,

    /// <summary>
    /// 6201 and 7001 to 7005 concern SaF mode: the allowed transaction and card types, a
    /// per-transaction amount limit, a total amount limit and a duration limit.
    /// </summary>
    [ErrorEnum("Only regular sale is allowed in SaF mode", "Μόνο κανονική πώληση επιτρέπεται στη λειτουργία SaF", 6201)]
    OnlyRegularSaleAllowedInSafMode = 6201,

    [ErrorEnum("Amount exceeded SaF transaction limit", "Το ποσό υπερέβη το όριο συναλλαγής SaF", 7001)]
    AmountExceededSafTransactionLimit = 7001,

    [ErrorEnum("Total sales amount during SaF exceeded total SaF limit", "Το συνολικό ποσό πωλήσεων κατά τη διάρκεια SaF υπερέβη το συνολικό όριο SaF", 7002)]
    TotalSalesAmountExceededSafLimit = 7002,

    [ErrorEnum("SaF mode duration limit exceeded", "Υπέρβαση ορίου διάρκειας λειτουργίας SaF", 7003)]
    SafModeDurationLimitExceeded = 7003,

    [ErrorEnum("Mastercard, Visa or AMEX card is required", "Απαιτείται κάρτα Mastercard, Visa ή AMEX", 7004)]
    MastercardVisaOrAmexCardRequired = 7004,

    [ErrorEnum("Transaction type unsupported in SaF mode", "Ο τύπος συναλλαγής δεν υποστηρίζεται στη λειτουργία SaF", 7005)]
    TransactionTypeUnsupportedInSafMode = 7005
}

/// <summary>
/// The messages of an error id: the English one and the alternative (Greek) one, with the code.
/// </summary>
public static class VivaAPIErrorIdExtensions
{
    /// <summary>
    /// Returns the attribute's Description paired with its Order as the code. If the lookup yields
    /// null, for example for an undefined value such as (VivaAPIErrorId)1005, the text is null and
    /// the code falls back to the cast value, giving (null, 1005).
    /// </summary>
    public static (string description, int code) GetDescription(this VivaAPIErrorId errorId)
    {
        // Reads the ErrorEnum attribute on this member; the null-conditional accesses on the next
        // line allow for a null result.
        var attr = errorId.GetEnumAttr<ErrorEnumAttribute, VivaAPIErrorId>();
        // The ?? applies only to the code, so a missing attribute still yields a usable number
        // while the text stays null.
        return (attr?.Description, attr?.Order ?? (int)errorId);
    }

    /// <summary>
    /// Null when the id has no alternative message.
    /// </summary>
    public static (string alternativeDescription, int code)? GetAlternativeDescription(this VivaAPIErrorId errorId)
    {
        var attr = errorId.GetEnumAttr<ErrorEnumAttribute, VivaAPIErrorId>();
        // The type pattern fails both when attr is null and when ShortDescription is null, and
        // either case returns a null tuple. On a match attr is known to be non-null, so Order is
        // used without the fallback that GetDescription applies.
        return attr?.ShortDescription is string text ? (text, attr.Order) : null;
    }
}
