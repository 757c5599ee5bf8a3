using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.aws.myDATAProvider.UBL {
    public enum PaymentMeansCode {
        /// <summary>
        /// Instrument not defined
        /// </summary>
		[CommonAttribute("Instrument not defined", "1")]
        Item_1,

        /// <summary>
        /// Automated clearing house credit
        /// </summary>
        [CommonAttribute("Automated clearing house credit", "2")]
        Item_2,

        /// <summary>
        /// Automated clearing house debit
        /// </summary>
        [CommonAttribute("Automated clearing house debit", "3")]
        Item_3,

        /// <summary>
        /// ACH demand debit reversal
        /// </summary>
        [CommonAttribute("ACH demand debit reversal", "4")]
        Item_4,

        /// <summary>
        /// ACH demand credit reversal
        /// </summary>
        [CommonAttribute("ACH demand credit reversal", "5")]
        Item_5,

        /// <summary>
        /// ACH demand credit
        /// </summary>
        [CommonAttribute("ACH demand credit", "6")]
        Item_6,

        /// <summary>
        /// ACH demand debit
        /// </summary>
        [CommonAttribute("ACH demand debit", "7")]
        Item_7,

        /// <summary>
        /// Hold
        /// </summary>
        [CommonAttribute("Hold", "8")]
        Item_8,

        /// <summary>
        /// National or regional clearing
        /// </summary>
        [CommonAttribute("National or regional clearing", "9")]
        Item_9,

        /// <summary>
        /// In cash
        /// </summary>
        [CommonAttribute("In cash", "10")]
        [MyDATAMapping("Cash", "3")]
        Item_10,

        /// <summary>
        /// ACH savings credit reversal
        /// </summary>
        [CommonAttribute("ACH savings credit reversal", "11")]
        Item_11,

        /// <summary>
        /// ACH savings debit reversal
        /// </summary>
        [CommonAttribute("ACH savings debit reversal", "12")]
        Item_12,

        /// <summary>
        /// ACH savings credit
        /// </summary>
        [CommonAttribute("ACH savings credit", "13")]
        Item_13,

        /// <summary>
        /// ACH savings debit
        /// </summary>
        [CommonAttribute("ACH savings debit", "14")]
        Item_14,

        /// <summary>
        /// Bookentry credit
        /// </summary>
        [CommonAttribute("Bookentry credit", "15")]
        Item_15,

        /// <summary>
        /// Bookentry debit
        /// </summary>
        [CommonAttribute("Bookentry debit", "16")]
        Item_16,

        /// <summary>
        /// ACH demand cash concentration/disbursement (CCD) credit
        /// </summary>
        [CommonAttribute("ACH demand cash concentration/disbursement (CCD) credit", "17")]
        Item_17,

        /// <summary>
        /// ACH demand cash concentration/disbursement (CCD) debit
        /// </summary>
        [CommonAttribute("ACH demand cash concentration/disbursement (CCD) debit", "18")]
        Item_18,

        /// <summary>
        /// ACH demand corporate trade payment (CTP) credit
        /// </summary>
        [CommonAttribute("ACH demand corporate trade payment (CTP) credit", "19")]
        Item_19,

        /// <summary>
        /// Cheque
        /// </summary>
        [CommonAttribute("Cheque", "20")]
        Item_20,

        /// <summary>
        /// Banker's draft
        /// </summary>
        [CommonAttribute("Banker's draft", "21")]
        Item_21,

        /// <summary>
        /// Certified banker's draft
        /// </summary>
        [CommonAttribute("Certified banker's draft", "22")]
        Item_22,

        /// <summary>
        /// Bank cheque (issued by a banking or similar establishment)
        /// </summary>
        [CommonAttribute("Bank cheque (issued by a banking or similar establishment)", "23")]
        Item_23,

        /// <summary>
        /// Bill of exchange awaiting acceptance
        /// </summary>
        [CommonAttribute("Bill of exchange awaiting acceptance", "24")]
        Item_24,

        /// <summary>
        /// Certified cheque
        /// </summary>
        [CommonAttribute("Certified cheque", "25")]
        Item_25,

        /// <summary>
        /// Local cheque
        /// </summary>
        [CommonAttribute("Local cheque", "26")]
        Item_26,

        /// <summary>
        /// ACH demand corporate trade payment (CTP) debit
        /// </summary>
        [CommonAttribute("ACH demand corporate trade payment (CTP) debit", "27")]
        Item_27,

        /// <summary>
        /// ACH demand corporate trade exchange (CTX) credit
        /// </summary>
        [CommonAttribute("ACH demand corporate trade exchange (CTX) credit", "28")]
        Item_28,

        /// <summary>
        /// ACH demand corporate trade exchange (CTX) debit
        /// </summary>
        [CommonAttribute("ACH demand corporate trade exchange (CTX) debit", "29")]
        Item_29,

        /// <summary>
        /// Credit transfer
        /// </summary>
        [CommonAttribute("Credit transfer", "30")]
        Item_30,

        /// <summary>
        /// Debit transfer
        /// </summary>
        [CommonAttribute("Debit transfer", "31")]
        Item_31,

        /// <summary>
        /// ACH demand cash concentration/disbursement plus (CCD+) credit
        /// </summary>
        [CommonAttribute("ACH demand cash concentration/disbursement plus (CCD+) credit", "32")]
        Item_32,

        /// <summary>
        /// ACH demand cash concentration/disbursement plus (CCD+) debit
        /// </summary>
        [CommonAttribute("ACH demand cash concentration/disbursement plus (CCD+) debit", "33")]
        Item_33,

        /// <summary>
        /// ACH prearranged payment and deposit (PPD)
        /// </summary>
        [CommonAttribute("ACH prearranged payment and deposit (PPD)", "34")]
        Item_34,

        /// <summary>
        /// ACH savings cash concentration/disbursement (CCD) credit
        /// </summary>
        [CommonAttribute("ACH savings cash concentration/disbursement (CCD) credit", "35")]
        Item_35,

        /// <summary>
        /// ACH savings cash concentration/disbursement (CCD) debit
        /// </summary>
        [CommonAttribute("ACH savings cash concentration/disbursement (CCD) debit", "36")]
        Item_36,

        /// <summary>
        /// ACH savings corporate trade payment (CTP) credit
        /// </summary>
        [CommonAttribute("ACH savings corporate trade payment (CTP) credit", "37")]
        Item_37,

        /// <summary>
        /// ACH savings corporate trade payment (CTP) debit
        /// </summary>
        [CommonAttribute("ACH savings corporate trade payment (CTP) debit", "38")]
        Item_38,

        /// <summary>
        /// ACH savings corporate trade exchange (CTX) credit
        /// </summary>
        [CommonAttribute("ACH savings corporate trade exchange (CTX) credit", "39")]
        Item_39,

        /// <summary>
        /// ACH savings corporate trade exchange (CTX) debit
        /// </summary>
        [CommonAttribute("ACH savings corporate trade exchange (CTX) debit", "40")]
        Item_40,

        /// <summary>
        /// ACH savings cash concentration/disbursement plus (CCD+) credit
        /// </summary>
        [CommonAttribute("ACH savings cash concentration/disbursement plus (CCD+) credit", "41")]
        Item_41,

        /// <summary>
        /// Payment to bank account
        /// </summary>
        [CommonAttribute("Payment to bank account", "42")]
        Item_42,

        /// <summary>
        /// ACH savings cash concentration/disbursement plus (CCD+) debit
        /// </summary>
        [CommonAttribute("ACH savings cash concentration/disbursement plus (CCD+) debit", "43")]
        Item_43,

        /// <summary>
        /// Accepted bill of exchange
        /// </summary>
        [CommonAttribute("Accepted bill of exchange", "44")]
        Item_44,

        /// <summary>
        /// Referenced home-banking credit transfer
        /// </summary>
        [CommonAttribute("Referenced home-banking credit transfer", "45")]
        Item_45,

        /// <summary>
        /// Interbank debit transfer
        /// </summary>
        [CommonAttribute("Interbank debit transfer", "46")]
        Item_46,

        /// <summary>
        /// Home-banking debit transfer
        /// </summary>
        [CommonAttribute("Home-banking debit transfer", "47")]
        Item_47,

        /// <summary>
        /// Bank card
        /// </summary>
        [CommonAttribute("Bank card", "48")]
        Item_48,

        /// <summary>
        /// Direct debit
        /// </summary>
        [CommonAttribute("Direct debit", "49")]
        Item_49,

        /// <summary>
        /// Payment by postgiro
        /// </summary>
        [CommonAttribute("Payment by postgiro", "50")]
        Item_50,

        /// <summary>
        /// FR, norme 6 97-Telereglement CFONB (French Organisation for
        /// </summary>
        [CommonAttribute("FR, norme 6 97-Telereglement CFONB (French Organisation for", "51")]
        Item_51,

        /// <summary>
        /// Urgent commercial payment
        /// </summary>
        [CommonAttribute("Urgent commercial payment", "52")]
        Item_52,

        /// <summary>
        /// Urgent Treasury Payment
        /// </summary>
        [CommonAttribute("Urgent Treasury Payment", "53")]
        Item_53,

        /// <summary>
        /// Credit card
        /// </summary>
        [CommonAttribute("Credit card", "54")]
        Item_54,

        /// <summary>
        /// Debit card
        /// </summary>
        [CommonAttribute("Debit card", "55")]
        Item_55,

        /// <summary>
        /// Bankgiro
        /// </summary>
        [CommonAttribute("Bankgiro", "56")]
        Item_56,

        /// <summary>
        /// Standing agreement
        /// </summary>
        [CommonAttribute("Standing agreement", "57")]
        Item_57,

        /// <summary>
        /// SEPA credit transfer
        /// </summary>
        [CommonAttribute("SEPA credit transfer", "58")]
        Item_58,

        /// <summary>
        /// SEPA direct debit
        /// </summary>
        [CommonAttribute("SEPA direct debit", "59")]
        Item_59,

        /// <summary>
        /// Promissory note
        /// </summary>
        [CommonAttribute("Promissory note", "60")]
        Item_60,

        /// <summary>
        /// Promissory note signed by the debtor
        /// </summary>
        [CommonAttribute("Promissory note signed by the debtor", "61")]
        Item_61,

        /// <summary>
        /// Promissory note signed by the debtor and endorsed by a bank
        /// </summary>
        [CommonAttribute("Promissory note signed by the debtor and endorsed by a bank", "62")]
        Item_62,

        /// <summary>
        /// Promissory note signed by the debtor and endorsed by a third party
        /// </summary>
        [CommonAttribute("Promissory note signed by the debtor and endorsed by a third party", "63")]
        Item_63,

        /// <summary>
        /// Promissory note signed by a bank
        /// </summary>
        [CommonAttribute("Promissory note signed by a bank", "64")]
        Item_64,

        /// <summary>
        /// Promissory note signed by a bank and endorsed by another bank
        /// </summary>
        [CommonAttribute("Promissory note signed by a bank and endorsed by another bank", "65")]
        Item_65,

        /// <summary>
        /// Promissory note signed by a third party
        /// </summary>
        [CommonAttribute("Promissory note signed by a third party", "66")]
        Item_66,

        /// <summary>
        /// Promissory note signed by a third party and endorsed by a bank
        /// </summary>
        [CommonAttribute("Promissory note signed by a third party and endorsed by a bank", "67")]
        Item_67,

        /// <summary>
        /// Online payment service
        /// </summary>
        [CommonAttribute("Online payment service", "68")]
        Item_68,

        /// <summary>
        /// Bill drawn by the creditor on the debtor
        /// </summary>
        [CommonAttribute("Bill drawn by the creditor on the debtor", "70")]
        Item_70,

        /// <summary>
        /// Bill drawn by the creditor on a bank
        /// </summary>
        [CommonAttribute("Bill drawn by the creditor on a bank", "74")]
        Item_74,

        /// <summary>
        /// Bill drawn by the creditor, endorsed by another bank
        /// </summary>
        [CommonAttribute("Bill drawn by the creditor, endorsed by another bank", "75")]
        Item_75,

        /// <summary>
        /// Bill drawn by the creditor on a bank and endorsed by a third party
        /// </summary>
        [CommonAttribute("Bill drawn by the creditor on a bank and endorsed by a third party", "76")]
        Item_76,

        /// <summary>
        /// Bill drawn by the creditor on a third party
        /// </summary>
        [CommonAttribute("Bill drawn by the creditor on a third party", "77")]
        Item_77,

        /// <summary>
        /// Bill drawn by creditor on third party, accepted and endorsed by bank
        /// </summary>
        [CommonAttribute("Bill drawn by creditor on third party, accepted and endorsed by bank", "78")]
        Item_78,

        /// <summary>
        /// Not transferable banker's draft
        /// </summary>
        [CommonAttribute("Not transferable banker's draft", "91")]
        Item_91,

        /// <summary>
        /// Not transferable local cheque
        /// </summary>
        [CommonAttribute("Not transferable local cheque", "92")]
        Item_92,

        /// <summary>
        /// Reference giro
        /// </summary>
        [CommonAttribute("Reference giro", "93")]
        Item_93,

        /// <summary>
        /// Urgent giro
        /// </summary>
        [CommonAttribute("Urgent giro", "94")]
        Item_94,

        /// <summary>
        /// Free format giro
        /// </summary>
        [CommonAttribute("Free format giro", "95")]
        Item_95,

        /// <summary>
        /// Requested method for payment was not used
        /// </summary>
        [CommonAttribute("Requested method for payment was not used", "96")]
        Item_96,

        /// <summary>
        /// Clearing between partners
        /// </summary>
        [CommonAttribute("Clearing between partners", "97")]
        Item_97,

        /// <summary>
        /// Mutually defined
        /// </summary>
        [CommonAttribute("Mutually defined", "ZZZ")]
        ZZZ,
    }

    /// <summary>
    /// Allowance reason codes, each with its description and its code string in CommonAttribute.
    /// Unlike PaymentMeansCode, every member sets its integer explicitly to the same number as its
    /// code string, so Code_95 is 95 and its attribute code is "95". An integer cast therefore
    /// gives the code, and reordering members changes no stored value. Keep each explicit integer
    /// equal to its attribute code when adding a member, or the two ways of reading the code will
    /// disagree. The list is sparse. Codes 43 to 59, 61, 69, 72 to 87, 89 to 94, 96 to 99 and 101
    /// have no member, and casting one of those integers to this enum yields a value with no name
    /// and no attribute. There is no member with value 0, so a default-initialised field of this
    /// type holds 0, and 0 matches none of the listed codes.
    /// </summary>
    public enum TaxCategories_UNCL5189Codes {
        /// <summary>
        /// Bonus for works ahead of schedule
        /// </summary>
        [CommonAttribute("Bonus for works ahead of schedule", "41")]
        Code_41 = 41,

        /// <summary>
        /// Other bonus
        /// </summary>
        [CommonAttribute("Other bonus", "42")]
        Code_42 = 42,

        /// <summary>
        /// Manufacturer’s consumer discount
        /// </summary>
        [CommonAttribute("Manufacturer’s consumer discount", "60")]
        Code_60 = 60,

        /// <summary>
        /// Due to military status
        /// </summary>
        [CommonAttribute("Due to military status", "62")]
        Code_62 = 62,

        /// <summary>
        /// Due to work accident
        /// </summary>
        [CommonAttribute("Due to work accident", "63")]
        Code_63 = 63,

        /// <summary>
        /// Special agreement
        /// </summary>
        [CommonAttribute("Special agreement", "64")]
        Code_64 = 64,

        /// <summary>
        /// Production error discount
        /// </summary>
        [CommonAttribute("Production error discount", "65")]
        Code_65 = 65,

        /// <summary>
        /// New outlet discount
        /// </summary>
        [CommonAttribute("New outlet discount", "66")]
        Code_66 = 66,

        /// <summary>
        /// Sample discount
        /// </summary>
        [CommonAttribute("Sample discount", "67")]
        Code_67 = 67,

        /// <summary>
        /// End-of-range discount
        /// </summary>
        [CommonAttribute("End-of-range discount", "68")]
        Code_68 = 68,

        /// <summary>
        /// Incoterm discount
        /// </summary>
        [CommonAttribute("Incoterm discount", "70")]
        Code_70 = 70,

        /// <summary>
        /// Point of sales threshold allowance
        /// </summary>
        [CommonAttribute("Point of sales threshold allowance", "71")]
        Code_71 = 71,

        /// <summary>
        /// Material surcharge/deduction
        /// </summary>
        [CommonAttribute("Material surcharge/deduction", "88")]
        Code_88 = 88,

        /// <summary>
        /// Discount
        /// </summary>
        [CommonAttribute("Discount", "95")]
        Code_95 = 95,

        /// <summary>
        /// Special rebate
        /// </summary>
        [CommonAttribute("Special rebate", "100")]
        Code_100 = 100,

        /// <summary>
        /// Fixed long term
        /// </summary>
        [CommonAttribute("Fixed long term", "102")]
        Code_102 = 102,

        /// <summary>
        /// Temporary
        /// </summary>
        [CommonAttribute("Temporary", "103")]
        Code_103 = 103,

        /// <summary>
        /// Standard
        /// </summary>
        [CommonAttribute("Standard", "104")]
        Code_104 = 104,

        /// <summary>
        /// Yearly turnover
        /// </summary>
        [CommonAttribute("Yearly turnover", "105")]
        Code_105 = 105,
    }
}
