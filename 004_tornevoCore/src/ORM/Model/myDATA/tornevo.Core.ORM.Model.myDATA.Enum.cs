using tornevo.Core.ORM.Model.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace tornevo.Core.ORM.Model.myDATA
{
    public enum MyDataSupported { NotSupportedVoucherType, NotReady, Ready,
 Supported,
}

    [System.Xml.Serialization.XmlType(Namespace = "https://www.aade.gr/myDATA/incomeClassificaton/v1.0")]
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    public enum IncomeClassificationCategoryType
    {
        category1_1,
        category1_2,
        category1_3,
        category1_4,
        category1_5,
        category1_6,
        category1_7,
        category1_8,
        category1_9,
        category1_10,
        category1_95,
        category3,
    }

    public enum ExtraAmountBehaviour
    {
        None = 0,
        IncludesVAT = 1,
        AsInvoiceItem = 2,
        Increment,
        Percentage,
    }

    public enum ExtraAmountEntity
    {
        ForCustomer = 0,
        ForThirdParty = 1,
        BusinessAmount,
        WithheldAmount,
    }

    public enum DeductionEntity
    {
        ForCustomer = 0,
        ForThirdParty = 1,
        ForCustomer_DontUseForWithheldCalculation = 2,
    }

    public enum EntityEnum
    {
        [Common("Counterpart", "Αντισυμβαλλόμενος")] CounterPart = 0,
        [Common("Purpose of Movement", "Σκοπός Διακίνησης")] MovePurpose = 1,
        [Common("Quantity", "Ποσότητα")] Quantity = 2,
        [Common("Unit of Measurement", "Μονάδα Μέτρησης")] MeasurementUnit = 3,
        [Common("Extra Amounts", "Επιπλέον Ποσά")] ExtraAmounts = 4,
        [Common("Other Taxes", "Λοιποί Φόροι")] OtherTaxes = 5,
        [Common("Stamp Duty", "Χαρτόσημο")] StampDuty = 6,
        [Common("Net Value of Invoice Row", "Καθαρή Αξία Γραμμής Τιμολογίου")] InvoiceRowNetValue = 7,
        [Common("Total Gross Value", "Συνολική Μικτή Αξία")] TotalGrossValue = 8,
        [Common("Allows Negative Values in Lines", "Επιτρέπονται Αρνητικές Τιμές στις Γραμμές")] AllowsNegativeValuesInLines = 9,
        [Common("No VAT Category", "Χωρίς Κατηγορία ΦΠΑ")] NoVatCategory = 10,
        [Common("Zero VAT Category", "Μηδενική Κατηγορία ΦΠΑ")] ZeroVatCategory = 11,
        [Common("Not VAT 195", "Όχι ΦΠΑ 195")] NotVAT195 = 12,
        [Common("Self Pricing", "Αυτοτιμολόγηση")] SelfPricing = 13,
        [Common("Omission - Transmission By Recipient", "Παράλειψη - Διαβίβαση από Λήπτη")] Omission_TransmissionByRecipient = 14,
        [Common("Omission - Self Pricing Transmission By Recipient", "Παράλειψη - Αυτοτιμολόγηση Διαβίβαση από Λήπτη")] Omission_SelfPricingTransmissionByRecipient = 15,
        [Common("Deviation - Transmission By Recipient", "Απόκλιση - Διαβίβαση από Λήπτη")] Deviation_TransmissionByRecipient = 16,
        [Common("Deviation - Self Pricing Transmission By Recipient", "Απόκλιση - Αυτοτιμολόγηση Διαβίβαση από Λήπτη")] Deviation_SelfPricingTransmissionByRecipient = 17,
        [Common("Counter Party Greek Address", "Ελληνική Διεύθυνση Αντισυμβαλλόμενου")] CounterPartGreekAddress = 18,
        [Common("Counter Party in Greece", "Αντισυμβαλλόμενος στην Ελλάδα")] CounterPartGreece = 19,
        [Common("Dispatch Country Other", "Χώρα Αποστολής Άλλη")] DispatchCountryOther = 20,
        [Common("Correlated Invoices", "Συσχετιζόμενα Τιμολόγια")] CorrelatedInvoices = 21,
        ProvidersSignature = 22,
        [Common("Income Classification Category", "Κατηγορία Χαρακτηρισμού Εσόδων")] IncomeClassificationCategory = 23,
        [Common("Income Classification Type", "Τύπος Χαρακτηρισμού Εσόδων")] IncomeClassificationType = 24,
        [Common("Income Classification Pair", "Ζεύγος Χαρακτηρισμού Εσόδων")] IncomeClassificationPair = 25,
        [Common("Expenses Classification Category", "Κατηγορία Χαρακτηρισμού Εξόδων")] ExpensesClassificationCategory = 26,
        [Common("Expenses Classification Type", "Τύπος Χαρακτηρισμού Εξόδων")] ExpensesClassificationType = 27,
        [Common("Expenses Classification Pair", "Ζεύγος Χαρακτηρισμού Εξόδων")] ExpensesClassificationPair = 28,
        [Common("Classification", "Χαρακτηρισμός")] Classification = 29,
        [Common("Invoice Variation Type", "Τύπος Απόκλισης Παραστατικού")] InvoiceVariationType = 30,
        [Common("myDATA Category", "Κατηγορία myDATA")] MyDataCategory = 31,
        Invoice,
        InvoiceItemStampDutyAmount,
        InvoiceItemWithheldAmount,
        InvoicesDoc,
    }

    [System.Flags]
    public enum ProviderReasonEnum
    {
        [Common("Provider is enabled for the current operation.", "Ο πάροχος είναι ενεργοποιημένος για την τρέχουσα λειτουργία.")]
        None = 0,

        [Common("Provider not enabled for the current operation.", "Ο πάροχος δεν είναι ενεργοποιημένος για την τρέχουσα λειτουργία.")]
        Disabled = 1,

        [Common("Provider is not supported but wil be enabled in the future.", "Ο πάροχος θα είναι σύντομα διαθέσιμος για χρήση.")]
        InTestingStage = 2,

        [Common("Payment POS Processing is generally disabled in the system.", "Η επεξεργασία πληρωμών POS δεν είναι ενεργοποιημένη στο σύστημα.")]
        PaymentProcessingDisabled = 4,

        [Common("Provider is not selected by user.", "Ο πάροχος δεν έχει επιλεγεί από τον χρήστη.")]
        UserSettingsDisabled = 8,

        [Common("Provider is not valid for the current operation.", "Ο πάροχος δεν είναι έγκυρος για την τρέχουσα λειτουργία.")]
        InvalidProvider = 16,
        Blocked = 0x20,
        ComingSoon = 0x40,
    }

    public enum MyDataListTypesEnum
    {
        None = -1,

        InvoiceType,

        [MyDataListType("unitmeasurement", "Μονάδα Μέτρησης", 7, true)]
        MeasurementUnit,

        TaxCategory,

        IncomeClassPair,

        [MyDataListType("incomeclasscateg_mydata", null, 0, false)]
        IncomeClassCategory,

        [MyDataListType("incomeclass_mydata", null, 0, false)]
        IncomeClassType,

        ExpensesClassPair,

        [MyDataListType("expensesclasscateg_mydata", null, 0, false)]
        ExpensesClassCategory,

        [MyDataListType("expensesclass_mydata", null, 0, false)]
        ExpensesClassType,

        Fees,

        InvoiceDetailType,

        OtherTaxes,

        [MyDataListType("shipping_purpose", "Σκοπός διακίνησης", 19, false)]
        ShippingPurpose,

        [MyDataListType("reversedeliverynote_purpose", "Αιτία Έκδοσης Αντίστροφης Διακίνησης", 0, false, DefaultTypeName = "reversal_obligation")]
        ReverseDeliveryNotePurpose,

        StampDuty,

        VatExemption,

        Withheld,

        SpecialInvoiceCategory,

        DocumentDeviationType,

        PaymentMethod,

        Deductions,
        InvoiceDocReport,
        transmittedByAlt,
    }

    public enum TotalsTaxType
    {
        Withheld = 1,
        Fees = 2,
        OtherTaxes = 3,
        StumpDuty = 4,
        Deductions = 5
    }

    public enum ShippingPurposeKindEnum
    {
        None = 0,
        DeliveryNote = 1,
    }

    public enum UnitMeasurementKind
    {
        None = 0,
        DeliveryNote = 1,
    }

    public enum RecordTypeEnum
    {
        Normal = 0,
        FeesVat = 2,
        OtherTaxesVat = 3,
        NegativeValues = 7,
        OtherCountryVat = 10,
        InvoiceDetailType_1 = 21,
        InvoiceDetailType_2 = 22,
    }

    public enum RuleEnum
    {
        [Common("Optional", "Προαιρετικό")] None = 0,
        [Common("Required", "Υποχρεωτικό")] Required = 1,
        [Common("Empty", "Κενό")] Empty = 2,
    Exclude,
    M,
    RuleHidden,
    }

    public enum PaymentType
    {
        [Common("Cash", "Μετρητά")] Cash = 0,
        [Common("Card", "Κάρτα")]Card = 1,
        [Common("Prepaid", "Προφορτωμένη")] Prepaid = 2,
        [Common("QRPayment", "QRPayment")] QRPayment = 3,
        [Common("Check", "Επιταγή")] Check = 4,
        [Common("Credit", "Επί πιστώσει")]Credit = 5,
    }

    public enum MyDataActionRequired
    {
        /// <summary>
        /// Send Invoice for first time or after Cancel failed
        /// </summary>
        None_SendPending = 0,

        /// <summary>
        /// Invoice Created and Cancelled but not sent to myData
        /// </summary>
        InvoiceNotSentCancelled_OK = 1,

        /// <summary>
        /// Invoice Sent and Cancelled succesffuly
        /// </summary>
        InvoiceSentCancelled_OK = 2,

        /// <summary>
        /// Invoice Sent, Verified and OK. No Cancel Required
        /// </summary>
        InvoiceSent_OK = 3,

        /// <summary>
        /// Invoice Sent but Payment Defitions defined by user has to be seen b, myData and verified after some history
        /// </summary>
        InvoiceSent_PaymentsPending = 4,

        /// <summary>
        /// Invoice Sent but Cancel (2.3) Pending
        /// </summary>
        InvoiceSent_CancelPending = 5,

        /// <summary>
        /// Invoice Cancelled but Pending myData (Resend)
        /// </summary>
        InvoiceCancelled_SendPending = 6,

        /// <summary>
        /// Invoice Creation has some Warnings or Errors
        /// </summary>
        None_CreationFailed = 7,

        /// <summary>
        /// Deposit Payment is Complete
        /// </summary>
        PaymentSet_PaymentsVerified = 8,
        None,
        Resend,
        Sending,
        SignAndSend,
        undefined,
    }

    public interface IRuleData
    {
        public Dictionary<string, AllAttrsMany> GetPropertiesInfo();
    }

    internal interface IUserLOVValuesBase
    {
        bool IsMyDATAOtherItems { get; }
        bool IsOtherUserRecord { get; }
        bool IsValidForSelection(int kind);
    }
}
