using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace tornevo.Core.WebRequests.Ecos
{
#pragma warning disable 1591

    using System = global::System;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.7.0 (NJsonSchema v10.6.7.0 (Newtonsoft.Json v12.0.0.0))")]

    public enum SupportedDocumentEnum
    {

        [EnumMember( Value = @"UNKNOWN" )]
        UNKNOWN = 0,

        [EnumMember( Value = @"INVOICE" )]
        INVOICE = 1,

        [EnumMember( Value = @"ORDER" )]
        ORDER = 2,

        [EnumMember( Value = @"DELIVERYNOTE" )]
        DELIVERYNOTE = 3,

        [EnumMember( Value = @"OFFER" )]
        OFFER = 4,

        [EnumMember( Value = @"INTINVOICE" )]
        INTINVOICE = 5,

        [EnumMember( Value = @"APPROVALDOC" )]
        APPROVALDOC = 6,

        [EnumMember( Value = @"ELB2G" )]
        ELB2G = 7,

        [EnumMember( Value = @"INVOICEDOC" )]
        INVOICEDOC = 8,

        [EnumMember( Value = @"ERPINVOICE" )]
        ERPINVOICE = 9,

        [EnumMember( Value = @"INCOMECLASS" )]
        INCOMECLASS = 10,

        [EnumMember( Value = @"ERPEINVOICE" )]
        ERPEINVOICE = 11,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.7.0 (NJsonSchema v10.6.7.0 (Newtonsoft.Json v12.0.0.0))")]

    public enum AllowanceChargeTypeEnum
    {

        /// <summary>
        /// ΕΚΠΤΩΣΗ
        /// </summary>
        [EnumMember( Value = @"ALLOWANCE" )]
        ALLOWANCE = 0,

        /// <summary>
        /// ΕΠΙΒΑΡΥΝΣΗ
        /// </summary>
        [EnumMember( Value = @"CHARGE" )]
        CHARGE = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.7.0 (NJsonSchema v10.6.7.0 (Newtonsoft.Json v12.0.0.0))")]

    public enum RecordTypeEnum
    {

        /// <summary>
        /// ΙΔΙΟΤΕΛΩΣ/ΕΠΙΤΗΔΕΥΜΑΤΙΑΣ
        /// </summary>
        [EnumMember( Value = @"NORMAL" )]
        NORMAL = 0,

        /// <summary>
        /// ΠΑΡΟΧΕΣ ΥΠΟΚΕΙΜΕΝΕΣ ΣΕ ΑΠΟΞΗΡΑΝΣΗ
        /// </summary>
        [EnumMember( Value = @"WITHHELD" )]
        WITHHELD = 1,

        /// <summary>
        /// ΠΑΡΟΧΕΣ ΥΠΟΚΕΙΜΕΝΕΣ ΣΕ ΕΙΔΙΚΗ ΕΙΣΦΟΡΑ
        /// </summary>
        [EnumMember( Value = @"FEE" )]
        FEE = 2,

        /// <summary>
        /// ΠΑΡΟΧΕΣ ΥΠΟΚΕΙΜΕΝΕΣ ΣΕ ΕΙΔΙΚΟ ΦΟΡΟ
        /// </summary>
        [EnumMember( Value = @"OTHERTAX" )]
        OTHERTAX = 3,

        /// <summary>
        /// ΥΠΟΚΕΙΜΕΝΑ ΣΕ ΔΙΚΑΙΩΜΑ ΧΑΡΤΟΣΗΜΟΥ ΔΗΜΟΣΙΟΥ
        /// </summary>
        [EnumMember( Value = @"STAMPDUTY" )]
        STAMPDUTY = 4,

        /// <summary>
        /// ΥΠΟΚΕΙΜΕΝΑ ΣΕ ΦΠΑ ΠΟΥ ΝΟΜΙΜΟΠΟΙΕΙ ΑΦΑΙΡΕΣΗ
        /// --------------------
        /// ΠΑΡΟΧΕΣ ΥΠΟΚΕΙΜΕΝΕΣ ΣΕ ΑΚΥΡΩΣΕΙΣ
        /// </summary>
        [EnumMember( Value = @"DEDUCTION" )]
        DEDUCTION = 5,

        /// <summary>
        /// ΧΡΗΜΑ ΜΕΣΩ ΚΑΡΤΩΝ ΜΕ ΔΩΡΕΑΝ ΚΕΡΜΑΤΑ
        /// </summary>
        [EnumMember( Value = @"GIFTCARD" )]
        GIFTCARD = 6,

        /// <summary>
        /// ΑΡΝΗΤΙΚΟ ΠΟΣΟ ΣΕ ΚΑΘΕ ΤΥΠΟ ΦΠΑ
        /// </summary>
        [EnumMember( Value = @"NEGATIVEVAL" )]
        NEGATIVEVAL = 7,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.7.0 (NJsonSchema v10.6.7.0 (Newtonsoft.Json v12.0.0.0))")]
    public enum DocumentStatusEnum
    {

        [EnumMember( Value = @"UNKNOWN" )]
        UNKNOWN = 0,

        /// <summary>
        /// Εγκεκριμένα (ΑΑΔΕ)
        /// </summary>
        [EnumMember( Value = @"SUBMITTED" )]
        SUBMITTED = 1,

        /// <summary>
        /// Αναμονή αποστολής
        /// </summary>
        [EnumMember( Value = @"PENDING" )]
        PENDING = 2,

        /// <summary>
        /// Μη αποδεκτά
        /// </summary>
        [EnumMember( Value = @"INVALID" )]
        INVALID = 3,

        /// <summary>
        /// Εγκεκριμένα (αποστολέας)
        /// </summary>
        [EnumMember( Value = @"SELFSIGNED" )]
        SELFSIGNED = 4,

        /// <summary>
        /// Ακυρωμένα
        /// </summary>
        [EnumMember( Value = @"CANCELED" )]
        CANCELED = 5,

        /// <summary>
        /// Μόνο στοιχεία
        /// </summary>
        [EnumMember( Value = @"NOBLOB" )]
        NOBLOB = 6,

        [EnumMember( Value = @"SUBMITTEDERP" )]
        SUBMITTEDERP = 7,
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.7.0 (NJsonSchema v10.6.7.0 (Newtonsoft.Json v12.0.0.0))")]

    public enum TransmissionFailureEnum
    {

        [EnumMember( Value = @"LIVE" )]
        LIVE = 0,

        /// <summary>
        /// Αποτυχία στην πλευρά του σύμβαση. Εισήλθε στο σύστημα του αποστολέα του παραστατικού, αλλά κάτι πήγε στραβά.
        /// </summary>
        [EnumMember( Value = @"CLIENT" )]
        CLIENT = 1,

        /// <summary>
        /// Αποτυχία στην πλευρά της ΑΑΔΕ.  Εισήλθε στο σύστημα της ΑΑΔΕ, αλλά κάτι πήγε στραβά.
        /// </summary>
        [EnumMember( Value = @"IAPR" )]
        IAPR = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.7.0 (NJsonSchema v10.6.7.0 (Newtonsoft.Json v12.0.0.0))")]

    public enum IAPRSignPolicyEnum
    {

        [EnumMember( Value = @"DEFAULT" )]
        DEFAULT = 0,

        [EnumMember( Value = @"LOOSE" )]
        LOOSE = 1,

        [EnumMember( Value = @"STRICT" )]
        STRICT = 2,
    }

#pragma warning restore  1591
}
