/*
 * Shared enums and string constants for the invoicing model: invoice and voucher kinds, copy and
 * report layouts, option keys, myDATA provider and request kinds, transmission and request status,
 * inventory and payment types. Many members carry attributes with an English and a Greek label, a
 * one-letter short code, a JSON name or, on InvRequestKind, the request, response and result types
 * of a call. Most values are set explicitly, and any member without a value takes the previous
 * value plus one, so inserting or reordering members shifts those numbers. Several enums depend on
 * others: VoucherTypeEnum takes its values from VoucherTypeCommon, TransmissionChannelEnum uses
 * PriorityNames, and the two payment enums refer to each other through attributes.
 */
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.WebRequests.MyData;
using tornevo.Core.WebRequests.Provider;
using tornevo.Core.WebRequests.Parochos;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using TimeZoneConverter;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// Each string equals its constant's name. TransmissionChannelEnum passes Success, Warning and
    /// Question from here as the third CommonAttribute argument.
    /// </summary>
    public static class PriorityNames
    {
        //Standard Bootstrap Priority Message Types 

        public const string Primary = "Primary";
        public const string Success = "Success";
        public const string Danger = "Danger";
        public const string Warning = "Warning";
        public const string Question = "Question";
    }

    /// <summary>
    /// None is -1 rather than 0, so default(TaxAthorityChangeReasonEnum) is 0, which has no name.
    /// Merge = 2 is the only other member.
    /// </summary>
    public enum TaxAthorityChangeReasonEnum
    {
        None = -1,

        Merge = 2
    }

    public enum InvoiceTypeEnum
    {
        Normal = 0,
        Credit = 1,
        Cancel = 2
    }

    /// <summary>
    /// Correction and Transform have no explicit value, so they follow CopyChangeType = 5 and
    /// become 6 and 7.
    /// </summary>
    public enum TransformInvoiceEnum
    {
        /// <summary>
        /// Transformation from Debit to Cancel or a Credit invoice 
        /// </summary>
        CancelOrCredit = 1,

        /// <summary>
        /// Transformation from Debit to Cancel
        /// </summary>
        Cancel = 2,

        /// <summary>
        /// Transformation from Debit to Credit
        /// </summary>
        Credit = 3,

        /// <summary>
        /// Transformation to Copy with same voucher type
        /// </summary>
        Copy = 4,

        /// <summary>
        /// Transformation to Copy with changing voucher type
        /// </summary>
        CopyChangeType = 5,
        Correction,
        Transform,
    }

    /// <summary>
    /// The copy values 19, 20 and 21 are fixed, and JustForInfo follows as 22.
    /// </summary>
    public enum VoucherCopiesEnum
    {
        None = 0,
        OriginalCopy = 19,
        StubCopy = 20,
        AccountingCopy = 21,
        JustForInfo,
    }

    /// <summary>
    /// BasicFormMainGrid, CustomerGrid and MyCompanyGrid count on from PaymentMethods = 1 as 2, 3
    /// and 4.
    /// </summary>
    public enum VoucherGrids
    {
        Items = 0,
        PaymentMethods = 1,
        BasicFormMainGrid,
        CustomerGrid,
        MyCompanyGrid,
    }

    /// <summary>
    /// None is 4, placed last rather than at 0, so default(TransactionTypeEnum) is Debit.
    /// </summary>
    public enum TransactionTypeEnum
    {
        Debit = 0,
        Credit = 1,
        NegativeDebit = 2,
        NegativeCredit = 3,
        None = 4
    }

    /// <summary>
    /// VoucherTypeEnum builds its members from these, so changing a number here also changes the
    /// matching VoucherTypeEnum value.
    /// </summary>
    public enum VoucherTypeCommon
    {
        None = 0,

        ForosDiamonis = 583, //Περιοδική δήλωση φόρου διαμονής = APYΔΙ.
        ESAETA = 658, //Ενταλμα πληρωμής επιστροφή φόρου = fyi sfpapydi.
        APY = 589, //Ενταλμα πληρωμής απο κτηματολόγιο.
        TPY = 586, //Τακτοποίηση απόδειξης παραβόλου πυροσβεστικής.
        TIM = 505, //iSight invoice.
        ALS = 508, //EOT - απο fs_vouchercode=17 στο fs_vouchercode_ALS
        TitlosKtisisMiYpoxreos = 511, //EOT - Τιτλος κτισης ιδιοκτητων μη υποχρεων λογιστικες βεβαιωσεις - fyi sfpepim
        DA = 506, //EOT - Δελτιο αποστολης  - iSight darchives
        DeltioPosParalavis = 610, //for receiving cash from external source
        DeltioPosParalavisAgorwn = 605, //for receiving cash from shopping
        AploLogTaks = 656, //fs_postypecode = 1 & fs_vouchercode = 5 (accounting()
        StAytoparadosis = 592, //EOT - External loa "Στοιχεία αυτοπαράδοσης" (smart module). sp_ventory_module_insert_voucher_line
        StIdioxrisimopoiisis = 594, //EOT - External loa "Στοιχεία ιδιοχρησιμοποίησης" (smart module). sp_ventory_module_insert_voucher_line
        ClearanceOfThirdPartySales = 666, // External loa "Απόδειξη περαίωσης πωλήσεων τρίτων". "fyi fs_commission_invoice_clearance"
        CommissionOfThirdPartSales = 700, // External loa "Απόδειξη περαίωσης πωλήσεων τρίτων" But for fs_postype 2 (Buy)
        PistotikoMhSysxetizomeno = 596, // EOT - External loa "Πιστωτικό μη συσχετιζόμενο"
        ApodEispraxisPOS = 501, //App Fullness POS Customer professional.
        // Named by callers; their stored codes are not known here, so they match no stored voucher
        // type (502-505 would fall on TIM = 505).
        ClearingProvisional = -1,
        DeliveryNote = -2,
        ExportationWithBreakDown = -3,
        ExportationWithoutBreakDown = -4,
        EntolaDapanis = -5,
    }

    /// <summary>
    /// Voucher type codes that the relation rules (Invoice.SetTransformRelations) compare with; each is the
    /// code of its VoucherTypeCommon.
    /// </summary>
    public enum VoucherTypeEnum
    {
        SalesInvoice = VoucherTypeCommon.TIM,
        ReceiptSales = VoucherTypeCommon.ALS,
        SalesDispatch = VoucherTypeCommon.DA,
        /// <summary>
        /// Takes DeliveryNote's value of -2, which makes it the only negative member of this enum.
        /// </summary>
        SalesDispatchMove = VoucherTypeCommon.DeliveryNote,
        ESD_Sales = VoucherTypeCommon.ForosDiamonis,
        ESD_Purchases = VoucherTypeCommon.ESAETA,
        ESD_WithoutAccountingEffect = VoucherTypeCommon.APY,
        TZF_WithoutAccountingEffect = VoucherTypeCommon.TPY,
    }

    public enum VoucherTypeParentCommmon
    {
        None = 0,

        /// <summary>
        /// Vouchers with Parent_type_code = 5
        /// </summary>
        IsSales = 524,

        /// <summary>
        /// VoucherS with Parent_type_code = 6
        /// </summary>
        IsPurchases = 547
    }

    public enum SpecialInvoiceCategoryEnum
    {
        None = 0,

        SubsidiesGrants = 1,

        HotelRetailRevenue_RoomCharges = 2,

        AccountingRegistration = 3,

        TaxFree = 4

    }

    /// <summary>
    /// Starts at 1 with no zero member, so an unset TerritoriesEnum field holds 0, which matches
    /// none of the three.
    /// </summary>
    public enum TerritoriesEnum
    {
        GREECE = 1,
        InEU = 2,
        OutsideEU = 3
    }

    /// <summary>
    /// Header values run out of name order (B = 20, C = 19, D = 18). None of them repeats a number
    /// used by InvoiceFormEnum (15, 17, 21, 23), so compare members by value, not by position.
    /// </summary>
    public enum InvoiceHeaderEnum
    {
        [CommonAttribute("Header A", "Επικεφαλίδα Α")]
        HeaderA = 1,
        [CommonAttribute("Header B", "Επικεφαλίδα Β")]
        HeaderB = 20,
        [CommonAttribute("Header C", "Επικεφαλίδα Γ")]
        HeaderC = 19,
        [CommonAttribute("Header D", "Επικεφαλίδα Δ")]
        HeaderD = 18,
        [CommonAttribute("Header 80mm", "Επικεφαλίδα 80mm")]
        Header80mm = 22,
        [CommonAttribute("Header 40mm", "Επικεφαλίδα 40mm")]
        Header40mm = 24
    }

    public enum InvoiceFormEnum
    {
        [CommonAttribute("Form A", "Φόρμα Α")]
        FormA = 15,
        [CommonAttribute("Form B", "Φόρμα Β")]
        FormB = 17,
        [CommonAttribute("Form 80mm", "Φόρμα 80mm")]
        Form80mm = 21,
        [CommonAttribute("Form 40mm", "Φόρμα 40mm")]
        Form40mm = 23
    }

    /// <summary>
    /// A5, Receipt80mm and Receipt40mm take 1, 2 and 3 after A4 = 0.
    /// </summary>
    public enum ReportPaperKindEnum
    {
        A4 = 0,

        A5,

        Receipt80mm,

        Receipt40mm
    }

    /// <summary>
    /// Labels through Style_2 become 1 to 4, counting on from Basic = 0.
    /// </summary>
    public enum ReportRegions
    {
        Basic = 0,
        Labels,
        BoundFields,
        Style_1,
        Style_2
    }

    public enum ReportTypeEnum
    {
        Invoice = 0,
        Header
    }

    /// <summary>
    /// Email_ERP is -1, below Default = 0. Only Email, Snailmail, Hybrid and Archive carry a
    /// ShortDescription letter; No and Yes have no attributes and take 5 and 6.
    /// </summary>
    public enum NotifySendMethod
    {
        [Common("Direct ERP email sending", "Άμεση αποστολή από ERP")]
        Email_ERP = -1,

        /// <summary>
        /// Use system default
        /// </summary>        
        [Common("Use default system setting", "Προεπιλεγμένη ρύθμιση συστήματος")]
        Default = 0,

        [Common("Send via email", "Αποστολή μέσω email")]
        [ShortDescription("E")]
        Email = 1,

        [Common("Send via postal mail", "Αποστολή μέσω ταχυδρομείου")]
        [ShortDescription("S")]
        Snailmail = 2,

        [Common("Send via email and post", "Αποστολή email και ταχυδρομείου")]
        [ShortDescription("H")]
        Hybrid = 3,

        [Common("Archive without sending", "Αρχειοθέτηση χωρίς αποστολή")]
        [ShortDescription("A")]
        Archive = 4,
        No,
        Yes,
    }

    /// <summary>
    /// Each self-pricing code is its plain counterpart plus 10: None 0 gives SelfPricing 10,
    /// Omission 1 gives 11 and Deviation 3 gives 13. Those three carry IsSelfpricingAttribute.
    /// </summary>
    public enum TransmittedByRecipient
    {
        None = 0,
        Omission_TransmissionByRecipient = 1,
        Deviation_TransmissionByRecipient = 3,
        [IsSelfpricingAttribute]
        Omission_SelfPricing_TransmissionByRecipient = 11,
        [IsSelfpricingAttribute]
        Deviation_SelfPricing_TransmissionByRecipient = 13,
        [IsSelfpricingAttribute]
        SelfPricing = 10,
    };

    /// <summary>
    /// StringEnumConverter writes these values to JSON as strings rather than numbers, using the
    /// EnumMember values, which here equal the member names. DidntExistInMyDataAndDenied has no
    /// EnumMember and follows Force_Failure = 30 as 31.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ObstructionCauseEnum
    {
        [EnumMember(Value = "None")]
        None = 0,
        [EnumMember(Value = "Failure_Client_Provider")]
        Failure_Client_Provider = 1,
        [EnumMember(Value = "Failure_Provider_IARP")]
        Failure_Provider_IARP = 2,//error kwdikos 2  sfalma parochou gia parochous na sbinei to antistoixo mark
        [EnumMember(Value = "Failure_Client_IARP")]
        Failure_Client_IARP = 3,//error kwdikos 3  sfalma pelath toy parochou gia parochous na kratisei to pelat
        [EnumMember(Value = "Failure_Unknown")]
        Failure_Unknown = 20,
        [EnumMember(Value = "Force_Failure")]
        Force_Failure = 30,
        DidntExistInMyDataAndDenied,
    };

    /// <summary>
    /// DoNotUsePayers, HideCancelledInvoices and PrintingGeneralAccounts follow
    /// MyDataProvider_Parochos_Creds_Url = 222 and become 223, 224 and 225. A key later set
    /// explicitly to one of those numbers would be equal to that member.
    /// </summary>
    public enum OptItems
    {
        #region AutoBackup
        AUTOBACKUP_FREQ = 10,
        BACKUP_CLOUD = 12,
        #endregion

        #region Invoice

        InvoiceLanguage = 20,

        InvoiceCustomerBalance = 21,

        InvoicemyDATASendGracePeriod = 30,

        InvoicemyDATAUseRecordForOtherAmountVat = 31,

        InvoicemyDATAQRCodeUrlPath = 32,
        #endregion

        #region InvoiceItems

        InvoiceItemsVatExemptionCategory = 40,

        InvoiceItemsVATCountry_VatExemption_default = 41,
        #endregion

        #region UI_Dialogs
        UI_Dialogs_VoucherTypes = 100,
        #endregion

        #region Reports
        Reports_IncludeCancelledInvoices = 110,

        Reports_IncludeDispatchDocuments = 111,

        #endregion

        #region Inventory
        InventoryItemsPeriodResolution = 120,

        InventoryItemsCodeName_SalesPrefix = 130,

        InventoryItemsCodeName_PurchasesPrefix = 131,
        #endregion
        #region MyDATA
        #region Provider
        MyDataProvider_Selected = 135,
        #endregion

        #region Ecos
        MyDataProvider_Ecos_SendMethod = 150,

        /// <summary>
        /// These three keys (160 to 162) sit inside the Ecos region but lack the Ecos prefix that
        /// the keys at 170 to 172 have.
        /// </summary>
        MyData_Creds_UserId = 160,

        MyData_Creds_ApiKey = 161,

        MyData_Creds_Url = 162,

        MyDataProvider_Ecos_Creds_UserId = 170,

        MyDataProvider_Ecos_Creds_ApiKey = 171,

        MyDataProvider_Ecos_Creds_Url = 172,

        #endregion

        #region tornevo
        MyDataProvider_tornevo_SendMethod = 190,

        /// <summary>
        /// The tornevo credential keys run 183, 181 and 182, out of name order, so read the
        /// numbers rather than assuming a sequence.
        /// </summary>
        MyDataProvider_tornevo_Creds_UserId = 183,

        MyDataProvider_tornevo_Creds_ApiKey = 181,

        MyDataProvider_tornevo_Creds_Url = 182,
        #endregion

        #region Parochos
        /// <summary>
        /// Like Ecos with 150 and 170 to 172, this provider block has its send method first and its
        /// UserId, ApiKey and Url keys in a separate run of three.
        /// </summary>
        MyDataProvider_Parochos_SendMethod = 210,

        MyDataProvider_Parochos_Creds_UserId = 220,

        MyDataProvider_Parochos_Creds_ApiKey = 221,

        MyDataProvider_Parochos_Creds_Url = 222,
        #endregion
        #endregion,
        DoNotUsePayers,
        HideCancelledInvoices,
        PrintingGeneralAccounts,
    }

    /// <summary>
    /// IAPR, Welnevex and Parochos are the same attribute names that InvRequestKind uses to tag
    /// each call by provider. Provider_Service is tagged ProviderService, whereas InvRequestKind
    /// uses ServiceProvider, and Provider_SignBox has no attribute.
    /// </summary>
    public enum MyDATAProviders
    {
        Provider_None = 0,

        [IAPR]
        Provider_IAPR = 1,

        [Welnevex]
        Provider_Welnevex = 10,

        [Parochos]
        Provider_ParochosGR = 12,

        [ProviderService]
        Provider_Service = 100,

        Provider_SignBox = 200
    }

    /// <summary>
    /// The attributes on each member give the provider and the request, response and result types
    /// for that call. Hundreds digits group the calls by provider: 10 to 50 myDATA, 150 to 180
    /// tornevo, 200 to 250 service provider, 300 and up Parochos.
    /// </summary>
    public enum InvRequestKind
    {
        [SignBox]
        SignBox = 0,

        #region myDATA
        /// <summary>
        /// In the myDATA block only SendInvoices names a RequestType, and only SendInvoices and
        /// CancelInvoice name a MyDATAResult; every other call here gives just a ResponseType.
        /// </summary>
        [IAPR]   //Αποστολή τιμολογίων
        [MyDATAResult(typeof(MyDataResultResponse))]
        [ResponseType(typeof(ResponseType))]
        [RequestType(typeof(AadeBookInvoiceType))]
        myDATA_SendInvoices = 10,

        [IAPR]  //Ανάκτησης τιμολογίων που εκκρεμούν διαβίβαση
        [ResponseType(typeof(ResponseType))]
        myDATA_ReceivedInvoices = 15,

        [IAPR]  //Ακύρωση τιμολογίου
        [MyDATAResult(typeof(MyDataResultResponse))]
        [ResponseType(typeof(ResponseType))]
        myDATA_CancelInvoice = 20,

        [IAPR]  //Ανάκτηση ακυρωθεισών διαβιβάσεων
        [ResponseType(typeof(ResponseType))]
        myDATA_ReceivedCancelInvoice = 25,

        [IAPR]  //Αίτηση διαβιβασμένων παραστατικών
        [ResponseType(typeof(ResponseType))]
        myDATA_RequestTrasmittedDocs = 30,

        [IAPR]  //Ανάκτηση παραστατικών που διαβιβάστηκαν από άλλον πάροχο 
        [ResponseType(typeof(ResponseType))]
        myDATA_RequestDocsFormOthers= 35,

        [IAPR]  //Αποστολή Ταξινόμησης Εσόδων 
        [ResponseType(typeof(ResponseType))]
        myDATA_SendIncomeClassification= 40,

        [IAPR]  //Αποστολή Ταξινόμησης Εξόδων 
        [ResponseType(typeof(ResponseType))]
        myDATA_SendExpensesClassification = 50,
        #endregion

        #region inv tornevo
        /// <summary>
        /// All four tornevo calls share one set of types: ProviderRequestDoc as the request,
        /// ProviderResponseType as the response and ProviderResultResponse as the result, each
        /// tagged Welnevex.
        /// </summary>
        [MyDATAResult(typeof(ProviderResultResponse))]
        [Welnevex]
        [ResponseType(typeof(ProviderResponseType))]
        [RequestType(typeof(ProviderRequestDoc))]
        myDATAtornevo_SendInvoices = 150,//Αποστολή τιμολογίων

        [MyDATAResult(typeof(ProviderResultResponse))]
        [Welnevex]
        [ResponseType(typeof(ProviderResponseType))]
        [RequestType(typeof(ProviderRequestDoc))]
        myDATAtornevo_SendPayments = 160,//Αποστολή εισπράξεων πληρωμών

        [MyDATAResult(typeof(ProviderResultResponse))]
        [Welnevex]
        [ResponseType(typeof(ProviderResponseType))]
        [RequestType(typeof(ProviderRequestDoc))]
        myDATAtornevo_ProviderSignature = 170,//Συνάρτηση για υπογραφή 
        
        [MyDATAResult(typeof(ProviderResultResponse))]
        [Welnevex]
        [ResponseType(typeof(ProviderResponseType))]
        [RequestType(typeof(ProviderRequestDoc))]
        myDATAtornevo_SearchInvoices = 180,//Αναζήτηση 
        #endregion

        #region inv Provider
        #region ContainerDoc
        [MyDATAResult(typeof(MyDataResultResponse))]  //Αποστολή τιμολογίων Προμ. Υπηρεσίας
        [ServiceProvider]
        [ResponseType(typeof(ResponseType))]
        [RequestType(typeof(AadeBookInvoiceType))]
        myDATAProvider_SendInvoices = 200,   
    
        /// <summary>
        /// Unlike myDATAProvider_SendInvoices, this call pairs MyDataResultResponse with
        /// ProviderResponseType and uses PaymentMethodType as its request.
        /// </summary>
        [MyDATAResult(typeof(MyDataResultResponse))]  //Αποστολή εισπράξεων πληρωμών Προμ. Υπηρεσίας
        [ServiceProvider]
        [ResponseType(typeof(ProviderResponseType))]
        [RequestType(typeof(PaymentMethodType))]
        myDATAProvider_SendPayments = 230,   
        #endregion

        /// <summary>
        /// Carries only the ServiceProvider marker, with no request, response or result type.
        /// </summary>
        [ServiceProvider]
        Provider_ProviderSignature = 250,//Συνάρτηση για υπογραφή 
        #endregion

        #region inv Parochos
        [MyDATAResult(typeof(ParochosResultResponse))]
        [Parochos]
        [ResponseType(typeof(ParochosResponseType))]
        [RequestType(typeof(ParochosRequestDoc))]
        myDATAParochos_SendInvoices = 300,//Αποστολή τιμολογίων Parochos 

        [MyDATAResult(typeof(ParochosResultResponse))]
        [Parochos]
        [ResponseType(typeof(ParochosResponseType))]
        [RequestType(typeof(ParochosRequestDoc))]
        myDATAParochos_RequestTrasmittedDocs = 310,//Παραστατικά που έχουν διαβιβαστεί 
        #endregion
    }

    /// <summary>
    /// ExistedInMyDataSearchRqtInvalid follows Failed = 20 and becomes 21.
    /// </summary>
    public enum InvRequestStatus
    {
        None = 0,
        Completed = 10, //ολοκληρώθηκε
        Failed = 20,    //απέτυχε
        ExistedInMyDataSearchRqtInvalid,
    }

    public enum Priority
    {
        Low = 0,
        Medium = 1,
        High = 2
    }

    public enum OrderByEnum
    {
        None = 0,
        IsOtherProvider = 1,
        Priority = 2,
        Name = 3,
    }

    /// <summary>
    /// Receive and Send have the same magnitude with opposite signs, +1 and -1, and None = 0 lies
    /// between them.
    /// </summary>
    public enum QuantityTransaction
    {
        None = 0,
        Receive = 1,
        Send = -1
    }

    public enum MYFCategoryEnum
    {
        None = 0,
        Esoda = 1,
        Lianikes = 2,
        ExodaMhYpoxreos = 3,
        ExodaYpoxreos = 4,
        Dapanes = 5,
        Exoda = 6
    }

    /// <summary>
    /// Cancel and Credit use the same values, 2 and 3, as TransformInvoiceEnum.Cancel and Credit.
    /// The five members after Contract = 59 have no explicit value and take 60 to 64.
    /// </summary>
    public enum RelationInvoiceEnum
    {
        Cancel = 2,
        Credit = 3,
        DeltioApostolis_Timologio = 51,
        DeltioApostolis_ALS = 52,
        Axeiako_ApodeixhEispraxis = 53,
        APYTPY_ForosDiamonis = 54,
        TIMALS_Aplopoiimeno = 55,
        APYTPY_ESAETA = 56,
        SUPP_SALE = 57,
        SUPP_SERV = 58,
        Contract = 59,
        GoodsDispatchNotice_WithholdStatement,
        InvoicePreparationDocument_GoodsDispatchNotice,
        Invoice_DeliveryAcceptanceDeclaration,
        Invoice_Payment,
        Invoice_PlainInvoice,
    }

    public enum PageInfoLocationEnum
    {
        Top = 0,
        Bottom = 1
    }
    
    /// <summary>
    /// IRIS_As_Card is set to 0, the same value as Card, so the two members are equal, and a value
    /// of 0 cannot show which of them was chosen.
    /// </summary>
    public enum POSPaymentType
    {
        [PaymentTypeEnum("Card Payment", "Πληρωμή με κάρτα")]
        Card = 0,
        [PaymentTypeEnum("IRIS Payment", "Πληρωμή IRIS")]
        IRIS = 1,
        [PaymentTypeEnum("PayPal Payment", "Πληρωμή με PayPal")]
        PayPal = 2,
        [PaymentTypeEnum("QR Code Payment", "Πληρωμή με QR Code")]
        QRCode = 3,

        [PaymentTypeEnum("Other Payment Method", "Άλλος Τρόπος Πληρωμής")]
        Other = 99,

        [PaymentTypeEnum("IRIS As Card Payment", "Πληρωμή IRIS ως κάρτα")]
        IRIS_As_Card = 0,
    }

    /// <summary>
    /// OpeningBalance follows Periodic = 3 as 4.
    /// </summary>
    public enum InventoryChangeReasonEnum
    {
        Sale = 0,
        Purchase = 1,
        Adjustment = 2,
        Periodic = 3,
        OpeningBalance,
    }

    /// <summary>
    /// Semiannually is 2, after Quarterly = 1, so the numbers do not follow period length.
    /// ByAcceptance, ByFinancial and ByTransformation become 3, 4 and 5.
    /// </summary>
    public enum InventoryPeriodResolution
    {
        Annually = 0,
        Quarterly = 1,
        Semiannually = 2,
        ByAcceptance,
        ByFinancial,
        ByTransformation,
    }

    /// <summary>
    /// Values 0 to 3 match ItemInventoryReasonEnum member for member, but 4 is Inventory here and
    /// UnsupportedItemCategory there, so a numeric cast between the two enums turns one into the
    /// other.
    /// </summary>
    public enum ItemActivitiesEnum
    {
        None = 0,
        SalesOnly = 1,
        PurchasesOnly = 2,
        Both = 3,
        Inventory,
    }

    public enum ItemInventoryReasonEnum
    {
        None = 0,
        SalesOnly = 1,
        PurchasesOnly = 2,
        Both = 3,
        UnsupportedItemCategory = 4
    }

    public enum LogoLocationEnum
    {
        Left = 0,
        Right = 1,
        Top = 2
    }

    public enum MachineSignOptionEnum
    {
        NotApplicable = 0,
        SignRequired = 1,
        SignOptional = 2
    }

    public enum NotesTypeEnum
    {
        Empty = 0,
        Invoice = 1,
        Template = 2
    }

    /// <summary>
    /// Each member names its PaymentTypesEnum counterpart in the attribute because the numbers
    /// differ between the two enums: cash is 3 here and 1 there, web banking is 6 here and 16
    /// there. Only POS and IRIS set IsPOSPaymentType.
    /// </summary>
    public enum PaymentMethodTypesEnum
    {
        [PaymentTypeEnum<PaymentTypesEnum>(PaymentTypesEnum.PAYMENT_TYPE_ACCOUNT_DOMESTIC, "Domestic payment account", "Λογαριασμός πληρωμών ημεδαπής")]
        PAYMENT_TYPE_ACCOUNT_DOMESTIC = 1,
        [PaymentTypeEnum<PaymentTypesEnum>(PaymentTypesEnum.PAYMENT_TYPE_ACCOUNT_FOREIGN, "Foreign payment account", "Λογαριασμός πληρωμών αλλοδαπής")]
        PAYMENT_TYPE_ACCOUNT_FOREIGN = 2,
        [PaymentTypeEnum<PaymentTypesEnum>(PaymentTypesEnum.PAYMENT_TYPE_CASH, "Cash", "Μετρητά")]
        PAYMENT_TYPE_CASH = 3,
        [PaymentTypeEnum<PaymentTypesEnum>(PaymentTypesEnum.PAYMENT_TYPE_MONEYORDER, "Money order", "Επιταγή")]
        PAYMENT_TYPE_MONEYORDER = 4,
        [PaymentTypeEnum<PaymentTypesEnum>(PaymentTypesEnum.PAYMENT_TYPE_ONCREDIT, "On credit", "Επί πιστώσει")]
        PAYMENT_TYPE_ONCREDIT = 5,
        [PaymentTypeEnum<PaymentTypesEnum>(PaymentTypesEnum.PAYMENT_TYPE_WEBBANKING, "Web banking", "Web banking")]
        PAYMENT_TYPE_WEBBANKING = 6,
        [PaymentTypeEnum<PaymentTypesEnum>(PaymentTypesEnum.PAYMENT_TYPE_POS, "POS / e-POS", "POS / e-POS", IsPOSPaymentType = true)]
        PAYMENT_TYPE_POS = 7,
        [PaymentTypeEnum<PaymentTypesEnum>(PaymentTypesEnum.PAYMENT_TYPE_IRIS, "IRIS instant payments", "Άμεσες πληρωμές IRIS", IsPOSPaymentType = true)]
        PAYMENT_TYPE_IRIS = 8
    }

    /// <summary>
    /// PAYMENT_TYPE_POS is set to 3, the value of PAYMENT_TYPE_CREDITCARD, so the two members are
    /// equal. Other follows PAYMENT_TYPE_ACCOUNT_FOREIGN = 12 as 13, and PAYMENT_TYPE_ALL is the
    /// only member with an attribute.
    /// </summary>
    public enum PaymentTypesEnum
    {
        PAYMENT_TYPE_CASH = 1,
        PAYMENT_TYPE_CHECK = 2,
        PAYMENT_TYPE_CREDITCARD = 3,
        PAYMENT_TYPE_MONEYORDER = 4,
        [PaymentTypeEnum<PaymentMethodTypesEnum>("All", "Όλα")]
        PAYMENT_TYPE_ALL = 5,
        PAYMENT_TYPE_IRIS = 8,
        PAYMENT_TYPE_ONCREDIT = 10,
        PAYMENT_TYPE_WEBBANKING = 16,
        PAYMENT_TYPE_POS = 3,
        PAYMENT_TYPE_ACCOUNT_DOMESTIC = 11,
        PAYMENT_TYPE_ACCOUNT_FOREIGN = 12,
        Other,
    }

    public enum PercentageType
    {
        DecimalPercentage = 0,
        Percentage = 1
    }

    public enum SeriesSourceTypeEnum
    {
        Owners = 0,
        ThirdParty = 1
    }

    /// <summary>
    /// The third attribute argument gives each channel a PriorityNames style: Success, Warning or
    /// Question. None has no attribute.
    /// </summary>
    public enum TransmissionChannelEnum
    {
        None = 0,
        [CommonAttribute("IAPR", "ERP", PriorityNames.Success)]
        IAPR = 1,
        [CommonAttribute("Provider", "Πάροχος ΥΠΑΗΕΣ", PriorityNames.Warning)]
        Provider = 2,
        [CommonAttribute("EAFDS", "ΦΗΜ", PriorityNames.Question)]
        EAFDS = 3
    }

    public enum ValuesOrderEnum
    {
        Default = 0,
        Order1 = 1
    }

    public enum usertask_contactby
    {
        None = 0,
        Telephone = 1,
        Remote = 2,
        Email = 3,
        OnSite = 4
    }

    public enum usertask_status
    {
        NotStarted = 0,
        Pending = 1,
        Completed = 2
    }
}
