/*
 * Holds the Greek display text for the B2G invoice forms as compile-time constants: field labels
 * grouped by invoice kind, input placeholders, selection prompts and validation messages. It also
 * holds the enums whose Description attributes supply the text for the invoice-type and TEES
 * option lists. Every label except InvoiceType and the order number has a matching …Required
 * message in B2GValidationMessages. Because these are const fields, C# copies their values into
 * each calling assembly at compile time, so callers in other assemblies must be rebuilt to pick up
 * edited text.
 */
using tornevo.Core.ORM.Model;
using System.ComponentModel;

namespace tornevo.Core.ORM.Model.AADE.B2G
{
    /// <summary>
    /// Centralized field labels for B2G forms
    /// </summary>
    public static class B2GFieldLabels
    {
        // Common fields
        public const string InvoiceType = "Τύπος Τιμολογίου (μόνο για ΕΟΠΥΥ)";
        public const string PharmacyCode = "Κωδικός Φαρμακείου ΕΟΠΥΥ";
        public const string OrderNumber = "Αριθμός Παραγγελίας";
        public const string OrderNumberOptional = "Αριθμός Παραγγελίας (προαιρετικό)";
        public const string SubmissionNumber = "Αριθμός Υποβολής";
        public const string ContractNumber = "Αριθμός Σύμβασης";
        public const string SubmissionNumberNote = "Τα αρχικά μηδενικά θα αφαιρεθούν αυτόματα";
        
        // EDAPY specific
        public const string PharmacyContractNumber = "Αριθμός Σύμβασης Φαρμακείου";
        /// <summary>
        /// Both month labels give the expected format in Greek letters as year then month, six
        /// digits; for example, March 2024 is entered as 202403.
        /// </summary>
        public const string ReferenceMonth = "Μήνας Αναφοράς (ΥΥΥΥΜΜ)";
        public const string SubmissionMonth = "Μήνας Υποβολής (ΥΥΥΥΜΜ)";
        
        // TEES specific
        public const string SubmissionTypeLabel = "Τύπος Υποβολής";
        public const string TEESOtherType = "Τύπος Τιμολογίου";
        public const string Year = "Έτος";
        
        // ACCT CLAWBACK specific
        public const string ProtocolNumber = "Αριθμός Πρωτοκόλλου Βεβαιωτικού Σημειώματος";
        public const string NotificationDate = "Ημερομηνία Έκδοσης Ενημερωτικού Σημειώματος";
        public const string PEDICode = "Κωδικός ΠΕΔΙ";
        /// <summary>
        /// This note and Placeholders.PEDICode state the same rule: a three-digit code, where 000
        /// stands for EOPYY as a whole. Change them together.
        /// </summary>
        public const string PEDICodeNote = "3ψήφιος κωδικός (000 για συνολικά ΕΟΠΥΥ)";
        
        // Placeholders
        public static class Placeholders
        {
            /// <summary>
            /// Each placeholder reuses the name of the label it goes with, so
            /// Placeholders.PharmacyCode pairs with B2GFieldLabels.PharmacyCode. Every text starts
            /// with the Greek abbreviation for "e.g.".
            /// </summary>
            public const string PharmacyCode = "π.χ. PHARM001";
            public const string OrderNumber = "π.χ. ORDER123";
            public const string SubmissionNumber = "π.χ. 580999";
            public const string ContractNumber = "π.χ. 2024000001";
            public const string PharmacyContractNumber = "π.χ. 2012000352";
            public const string ProtocolNumber = "π.χ. PROT12345";
            public const string PEDICode = "π.χ. 001 ή 000 για συνολικά ΕΟΠΥΥ";
            public const string Year = "π.χ. 2024";
        }
        
        // Selection prompts
        public static class SelectionPrompts
        {
            /// <summary>
            /// The InvoiceType and TEESOtherType prompts have identical text. SubmissionType pairs
            /// with the label SubmissionTypeLabel, whose name carries an extra suffix.
            /// </summary>
            public const string InvoiceType = "Επιλέξτε τύπο τιμολογίου";
            public const string SubmissionType = "Επιλέξτε τύπο υποβολής";
            public const string TEESOtherType = "Επιλέξτε τύπο τιμολογίου";
        }
    }

    /// <summary>
    /// Each member other than None has a Description that ends with a code in parentheses, such as
    /// PHARM, EDAPY or TEES-MONTHLY. None = 0 is also the enum's default value.
    /// </summary>
    public enum B2GInvoiceTypeEnum
    {
        [Description("")]
        None = 0,

        [Description("Φαρμακεία ΕΟΠΥΥ (PHARM)")]
        EOPYYPharmacies = 1,

        [Description("e-ΔΑΠΥ (EDAPY)")]
        EDAPY = 2,

        [Description("ΚΜΕΣ Μηνιαία Υποβολή (TEES-MONTHLY)")]
        KMESMonthly = 3,

        [Description("ΚΜΕΣ Άλλα Τιμολόγια (TEES-OTHER)")]
        KMESOther = 4,

        [Description("Rebate/Clawback (ACCT-CLAWBACK)")]
        RebateClawback = 5,

        [Description("Μη Υγειονομικά (ACCT-OTHEREXP)")]
        OtherExpenses = 6,
    }

    /// <summary>
    /// The only member is valued 2, not 0, so a default-initialized TEESSubmissionTypeEnum holds 0,
    /// which has no name.
    /// </summary>
    public enum TEESSubmissionTypeEnum
    {
        [Description("Δικαιούχοι ΕΚΑΑ")]
        EKAA_Recipients = 2,
    }

    /// <summary>
    /// The only member is valued 1, so the default value 0 again matches no member.
    /// </summary>
    public enum TEESOtherInvoiceTypeEnum
    {
        [Description("Ετήσια πιστωτικά παρακρατήσεων")]
        AnnualCreditDeductions = 1,
    }

    /// <summary>
    /// Centralized validation messages for B2G forms
    /// </summary>
    public static class B2GValidationMessages
    {
        /// <summary>
        /// ParametersNull covers the whole parameter set being absent. The other messages are per
        /// field and follow the label names, e.g. PEDICodeRequired for PEDICode.
        /// </summary>
        public const string ParametersNull = "Οι παράμετροι B2G δεν μπορούν να είναι κενές";
        public const string PharmacyCodeRequired = "Κωδικός φαρμακείου είναι υποχρεωτικός";
        public const string SubmissionNumberRequired = "Αριθμός υποβολής είναι υποχρεωτικός";
        public const string ContractNumberRequired = "Αριθμός σύμβασης είναι υποχρεωτικός";
        public const string PharmacyContractNumberRequired = "Αριθμός σύμβασης φαρμακείου είναι υποχρεωτικός";
        public const string ReferenceMonthRequired = "Μήνας αναφοράς είναι υποχρεωτικός";
        public const string SubmissionMonthRequired = "Μήνας υποβολής είναι υποχρεωτικός";
        public const string SubmissionTypeRequired = "Τύπος υποβολής είναι υποχρεωτικός";
        public const string TEESOtherTypeRequired = "Τύπος τιμολογίου είναι υποχρεωτικός";
        public const string YearRequired = "Έτος είναι υποχρεωτικό";
        public const string ProtocolNumberRequired = "Αριθμός πρωτοκόλλου είναι υποχρεωτικός";
        public const string NotificationDateRequired = "Ημερομηνία ειδοποίησης είναι υποχρεωτική";
        public const string PEDICodeRequired = "Κωδικός ΠΕΔΙ είναι υποχρεωτικός";
    }
}
