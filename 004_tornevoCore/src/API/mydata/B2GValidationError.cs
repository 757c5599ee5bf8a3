/*
 * Lists B2G invoice validation errors, numbered 0 to 32 without gaps. Each Common attribute holds
 * three strings: usually a message naming the invoice field (such as INVOICE.INVOICE_NUMBER) and
 * whether it is null or invalid, then a plainer Greek description, then a BT- reference. The BT-
 * reference repeats across members, so it cannot pick a member by itself.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API.mydata;

/// <summary>
/// With values 0 to 32, default(B2GValidationError) is InvoiceNumberNull; new members should take
/// 33 onward so existing numbers keep their meaning.
/// </summary>
public enum B2GValidationError
{
    /// <summary>
    /// BT-1 also appears on InvoiceNumberInvalid (14) and InvoiceIdGreekFormat (32), so BT-1 alone
    /// maps to three members.
    /// </summary>
    [Common("ΤΟ ΠΕΔΙΟ INVOICE.INVOICE_NUMBER ΕΙΝΑΙ NULL", "ΔΕΝ ΑΝΑΦΕΡΕΤΑΙ ΑΡΙΘΜΟΣ ΤΙΜΟΛΟΓΙΟΥ", "BT-1")]
    InvoiceNumberNull = 0,

    /// <summary>
    /// The first string is only NULL with the BT reference, not a field name as in the other null
    /// checks.
    /// </summary>
    [Common("NULL (BT-11)", "ΑΓΑΘΟΥ/ΕΡΓΟΥ (ΤΥΠΟΣ ΠΡΟΥΠΟΛΟΓΙΣΜΟΥ)", "BT-11")]
    GoodsWorkTypeNull = 1,

    [Common("ΤΟ ΠΕΔΙΟ INVOICE.CONTRACT_REFERENCE_ID ΕΙΝΑΙ NULL", "ΔΕΝ ΑΝΑΦΕΡΕΤΑΙ ΣΤΟΙΧΕΙΟ ΑΝΑΦΟΡΑΣ ΣΥΜΒΑΣΗΣ", "BT-12")]
    ContractRefIdNull = 2,

    [Common("ΤΟ ΠΕΔΙΟ SELLER_TAX_SCHEME.TAX_REGISTRATION_ID ΕΙΝΑΙ NULL", "ΔΕΝ ΑΝΑΦΕΡΕΤΑΙ ΑΝΑΓΝΩΡΙΣΤΙΚΟ ΦΠΑ ΠΩΛΗΤΗ", "BT-31")]
    SellerTaxRegIdNull = 3,

    [Common("ΤΟ ΠΕΔΙΟ SELLER.ELECTRONIC_ADDRESS_ID ΕΙΝΑΙ NULL", "ΔΕΝ ΑΝΑΦΕΡΕΤΑΙ ΗΛΕΚΤΡΟΝΙΚΗ ΔΙΕΥΘΥΝΣΗ ΠΩΛΗΤΗ", "BT-34")]
    SellerEmailIdNull = 4,

    [Common("ΤΟ ΠΕΔΙΟ BUYER.PARTY_ID ΕΙΝΑΙ NULL", "ΔΕΝ ΑΝΑΦΕΡΕΤΑΙ ΚΩΔΙΚΟΣ ΑΝΑΘΕΤΟΥΣΑΣ ΑΡΧΗΣ", "BT-46")]
    BuyerPartyIdNull = 5,

    [Common("ΤΟ ΠΕΔΙΟ BUYER.TAX_REGISTRATION_ID ΕΙΝΑΙ NULL", "ΔΕΝ ΑΝΑΦΕΡΕΤΑΙ ΑΝΑΓΝΩΡΙΣΤΙΚΟ ΦΠΑ ΑΓΟΡΑΣΤΗ", "BT-48")]
    BuyerTaxRegIdNull = 6,

    [Common("ΤΟ ΠΕΔΙΟ BUYER.ELECTRONIC_ADDRESS_ID ΕΙΝΑΙ NULL", "ΔΕΝ ΑΝΑΦΕΡΕΤΑΙ ΗΛΕΚΤΡΟΝΙΚΗ ΔΙΕΥΘΥΝΣΗ ΑΓΟΡΑΣΤΗ", "BT-49")]
    BuyerEmailIdNull = 7,

    [Common("ΤΟ ΠΕΔΙΟ DELIVERY.DELIVER_TO_PARTY ΕΙΝΑΙ NULL", "ΔΕΝ ΑΝΑΦΕΡΕΤΑΙ ΟΝΟΜΑ ΠΑΡΑΛΑΜΒΑΝΟΝΤΟΣ ΜΕΡΟΥΣ", "BT-70")]
    DeliverToPartyNull = 8,

    [Common("ΤΟ ΠΕΔΙΟ DELIVERY.ADDRESS_LINE_1 ΕΙΝΑΙ NULL", "ΔΕΝ ΑΝΑΦΕΡΕΤΑΙ ΔΙΕΥΘΥΝΣΗ ΠΑΡΑΔΟΣΗΣ", "BT-75")]
    DeliveryAddressLine1Null = 9,

    [Common("ΤΟ ΠΕΔΙΟ DELIVERY.LOCATION_CITY ΕΙΝΑΙ NULL", "ΔΕΝ ΑΝΑΦΕΡΕΤΑΙ ΠΟΛΗ ΠΑΡΑΔΟΣΗΣ", "BT-77")]
    DeliveryLocationCityNull = 10,

    [Common("ΤΟ ΠΕΔΙΟ DELIVERY.LOCATION_POST_CODE ΕΙΝΑΙ NULL", "ΔΕΝ ΑΝΑΦΕΡΕΤΑΙ ΤΑΧΥΔΡΟΜΙΚΟΣ ΚΩΔΙΚΑΣ ΠΑΡΑΔΟΣΗΣ", "BT-78")]
    DeliveryPostCodeNull = 11,

    [Common("ΤΟ ΠΕΔΙΟ TAX_TOTAL.VAT_AMOUNT ΕΙΝΑΙ NULL", "ΔΕΝ ΑΝΑΦΕΡΕΤΑΙ ΣΥΝΟΛΙΚΟ ΠΟΣΟ ΦΠΑ ΕΓΓΡΑΦΟΥ", "BT-110")]
    TaxTotalVatAmountNull = 12,

    [Common("ΤΟ ΠΕΔΙΟ ITEM_CLASSIFICATION.CLASSIFICATION_ID ΕΙΝΑΙ NULL", "ΔΕΝ ΑΝΑΦΕΡΕΤΑΙ ΑΝΑΓΝΩΡΙΣΤΙΚΟ ΤΑΞΙΝΟΜΗΣΗΣ ΣΤΟΙΧΕΙΟΥ", "BT-158")]
    ItemClassificationIdNull = 13,

    [Common("ΤΟ ΠΕΔΙΟ INVOICE.INVOICE_NUMBER ΔΕΝ ΕΙΝΑΙ ΕΓΚΥΡΟ", "Ο ΑΡΙΘΜΟΣ ΤΙΜΟΛΟΓΙΟΥ ΔΕΝ ΕΙΝΑΙ ΕΓΚΥΡΟΣ", "BT-1")]
    InvoiceNumberInvalid = 14,

    /// <summary>
    /// BT-48 also appears on BuyerTaxRegIdNull (6) and BuyerTaxRegIdNotExists (18): null, absent
    /// from the tax registry and absent from the list of contracting authorities each get their own
    /// member.
    /// </summary>
    [Common("ΤΟ ΠΕΔΙΟ BUYER.TAX_REGISTRATION_ID ΔΕΝ ΕΙΝΑΙ ΕΓΚΥΡΟ", "Ο ΦΠΑ ΑΓΟΡΑΣΤΗ ΔΕΝ ΥΠΑΡΧΕΙ ΣΤΟ ΦΟΡΟΛΟΓΙΚΟ ΜΗΤΡΩΟ", "BT-48")]
    BuyerTaxRegIdInvalid = 15,

    [Common("ΤΟ ΠΕΔΙΟ INVOICE_ARG.SELLER_TAX_REPR_TAX_REG_ID ΔΕΝ ΕΙΝΑΙ ΕΓΚΥΡΟ", "Ο ΦΠΑ ΦΟΡΟΛΟΓΙΚΟΥ ΑΝΤΙΠΡΟΣΩΠΟΥ ΔΕΝ ΥΠΑΡΧΕΙ ΣΤΟ ΦΟΡΟΛΟΓΙΚΟ ΜΗΤΡΩΟ", "BT-63")]
    SellerTaxReprRegIdInvalid = 16,

    [Common("ΤΟ ΠΕΔΙΟ INVOICE_ARG.SELLER_TAX_SCHEME_TBL.TAX_REGISTRATION_ID ΔΕΝ ΕΙΝΑΙ ΕΓΚΥΡΟ", "Ο ΦΠΑ ΠΩΛΗΤΗ ΔΕΝ ΥΠΑΡΧΕΙ ΣΤΟ ΦΟΡΟΛΟΓΙΚΟ ΜΗΤΡΩΟ", "BT-31")]
    SellerTaxSchemeRegIdInvalid = 17,

    /// <summary>
    /// For this member and the next the messages are swapped: the field-name phrase is the second
    /// string and the plainer Greek text the first.
    /// </summary>
    [Common("Ο ΦΠΑ ΑΓΟΡΑΣΤΗ ΔΕΝ ΥΠΑΡΧΕΙ ΣΤΗ ΛΙΣΤΑ ΑΝΑΘΕΤΟΥΣΩΝ ΑΡΧΩΝ", "ΤΟ ΠΕΔΙΟ BUYER.TAX_REGISTRATION_ID ΔΕΝ ΥΦΙΣΤΑΤΑΙ (BT-48)", "BT-48")]
    BuyerTaxRegIdNotExists = 18,

    [Common("Ο ΚΩΔΙΚΟΣ ΑΝΑΘΕΤΟΥΣΑΣ ΑΡΧΗΣ ΔΕΝ ΥΠΑΡΧΕΙ ΣΤΗ ΛΙΣΤΑ ΑΝΑΘΕΤΟΥΣΩΝ ΑΡΧΩΝ", "ΤΟ ΠΕΔΙΟ BUYER.PARTY_ID ΔΕΝ ΥΦΙΣΤΑΤΑΙ (BT-46)", "BT-46")]
    BuyerPartyIdNotExists = 19,

    [Common("ΤΟ ΠΕΔΙΟ INVOICE.CONTRACT_REFERENCE_ID ΔΕΝ ΥΦΙΣΤΑΤΑΙ", "ΤΟ ΣΤΟΙΧΕΙΟ ΑΝΑΦΟΡΑΣ ΣΥΜΒΑΣΗΣ ΔΕΝ ΥΦΙΣΤΑΤΑΙ", "BT-12")]
    InvoiceContractRefNotExists = 20,

    /// <summary>
    /// Members 21 to 25 all carry BT-122 and repeat the same text in both message strings.
    /// </summary>
    [Common("ΤΟ ΠΕΔΙΟ MARK ΔΕΝ ΥΠΑΡΧΕΙ", "ΤΟ ΠΕΔΙΟ MARK ΔΕΝ ΥΠΑΡΧΕΙ", "BT-122")]
    MarkFieldMissing = 21,

    [Common("ΤΟ ΠΕΔΙΟ AUTH CODE ΔΕΝ ΥΠΑΡΧΕΙ", "ΤΟ ΠΕΔΙΟ AUTH CODE ΔΕΝ ΥΠΑΡΧΕΙ", "BT-122")]
    AuthCodeMissing = 22,

    [Common("ΤΟ ΠΕΔΙΟ MARK ΔΕΝ ΕΙΝΑΙ ΕΓΚΥΡΟ", "ΤΟ ΠΕΔΙΟ MARK ΔΕΝ ΕΙΝΑΙ ΕΓΚΥΡΟ", "BT-122")]
    MarkInvalid = 23,

    [Common("ΤΟ ΠΕΔΙΟ AUTH CODE ΔΕΝ ΕΙΝΑΙ ΕΓΚΥΡΟ", "ΤΟ ΠΕΔΙΟ AUTH CODE ΔΕΝ ΕΙΝΑΙ ΕΓΚΥΡΟ", "BT-122")]
    AuthCodeInvalid = 24,

    [Common("ΤΟ UID ΔΕΝ ΕΙΝΑΙ ΕΓΚΥΡΟ", "ΤΟ UID ΔΕΝ ΕΙΝΑΙ ΕΓΚΥΡΟ", "BT-122")]
    UidInvalid = 25,

    [Common("ΔΕΝ ΒΡΕΘΗΚΕ ΑΝΤΙΣΤΟΙΧΟ ΧΡΕΩΣΤΙΚΟ (BILLING REF) ΔΕΝ ΒΡΕΘΗΚΕ ΤΟ ΑΝΤΙΣΤΟΙΧΟ ΧΡΕΩΣΤΙΚΟ ΤΙΜΟΛΟΓΙΟ", "ΔΕΝ ΥΠΑΡΧΕΙ ΠΛΗΡΟΦΟΡΙΑ ΣΥΣΧΕΤΙΣΗΣ ΜΕ ΤΟΝ ΠΡΟΫΠΟΛΟΓΙΣΜΟ (ΜΗ ΣΥΣΧ. ΠΙΣΤΩΤΙΚΑ Η BILLING REFERENCE)", "BT-150")]
    BillingRefMissing = 26,

    [Common("ΔΕΝ ΥΠΑΡΧΕΙ ΠΛΗΡΟΦΟΡΙΑ ΣΥΣΧΕΤΙΣΗΣ ΜΕ ΤΟΝ ΠΡΟΫΠΟΛΟΓΙΣΜΟ (ΔΕΝ ΥΠΑΡΧΕΙ ΔΥΝΑΤΟΤΗΤΑ ΔΡΟΜΟΛΟΓΗΣΗΣ)", "ΔΕΝ ΥΠΑΡΧΕΙ ΠΛΗΡΟΦΟΡΙΑ ΣΥΣΧΕΤΙΣΗΣ ΜΕ ΤΟΝ ΠΡΟΫΠΟΛΟΓΙΣΜΟ", "BT-151")]
    MissingPEPPOLInfo = 27,

    [Common("ΛΑΝΘΑΣΜΕΝΗ ΠΛΗΡΟΦΟΡΙΑ ΣΥΣΧΕΤΙΣΗΣ ΜΕ ΠΡΟΫΠΟΛΟΓΙΣΜΟ (PROJECT_REFERENCE_ID)", "ΛΑΝΘΑΣΜΕΝΗ ΠΛΗΡΟΦΟΡΙΑ ΣΥΣΧΕΤΙΣΗΣ ΜΕ ΠΡΟΫΠΟΛΟΓΙΣΜΟ", "BT-152")]
    MissingProjectRefInfo = 28,

    /// <summary>
    /// Same BT-152 as MissingProjectRefInfo (28), with the bracketed field name dropped from the
    /// first string; member 31 pairs with 30 the same way under BT-153.
    /// </summary>
    [Common("ΛΑΝΘΑΣΜΕΝΗ ΠΛΗΡΟΦΟΡΙΑ ΣΥΣΧΕΤΙΣΗΣ ΜΕ ΠΡΟΫΠΟΛΟΓΙΣΜΟ", "ΛΑΝΘΑΣΜΕΝΗ ΠΛΗΡΟΦΟΡΙΑ ΣΥΣΧΕΤΙΣΗΣ ΜΕ ΠΡΟΫΠΟΛΟΓΙΣΜΟ", "BT-152")]
    MissingPEPPOLInfoDuplicate = 29,

    [Common("ΑΦΜ ΑΓΟΡΑΣΤΗ ΚΑΙ ΚΩΔΙΚΟΣ ΑΝΑΘΕΤΟΥΣΑΣ ΜΗ ΣΥΜΒΑΤΑ (BUYER_PARTY_ID, TAX_REGISTRATION_ID)", "ΑΦΜ ΑΓΟΡΑΣΤΗ ΚΑΙ ΚΩΔΙΚΟΣ ΑΝΑΘΕΤΟΥΣΑΣ ΜΗ ΣΥΜΒΑΤΑ", "BT-153")]
    BuyerAfmCodeMismatch = 30,

    [Common("ΑΦΜ ΑΓΟΡΑΣΤΗ ΚΑΙ ΚΩΔΙΚΟΣ ΑΝΑΘΕΤΟΥΣΑΣ ΜΗ ΣΥΜΒΑΤΑ", "ΑΦΜ ΑΓΟΡΑΣΤΗ ΚΑΙ ΚΩΔΙΚΟΣ ΑΝΑΘΕΤΟΥΣΑΣ ΜΗ ΣΥΜΒΑΤΑ", "BT-153")]
    BuyerAfmCodeMismatchDuplicate = 31,

    [Common("ΤΟ ID ΤΟΥ ΤΙΜΟΛΟΓΙΟΥ ΠΡΕΠΕΙ ΝΑ ΕΧΕΙ ΕΛΛΗΝΙΚΟ FORMAT", "ΤΟ ID ΤΟΥ ΤΙΜΟΛΟΓΙΟΥ ΠΡΕΠΕΙ ΝΑ ΕΧΕΙ ΕΛΛΗΝΙΚΟ FORMAT", "BT-1")]
    InvoiceIdGreekFormat = 32
}
