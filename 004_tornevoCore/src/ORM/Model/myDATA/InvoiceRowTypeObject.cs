using tornevo.Core.API;
using tornevo.Core.API.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace tornevo.Core.ORM.Model.myDATA {
    /// <summary>
    /// An object based on the invoice line type
    /// </summary>
    public partial class InvoiceRowTypeObject : ORMObject {

        /// <summary>
        /// Text appended to categories whose extra amount includes VAT
        /// </summary>
        public static string ExtraAmount_BehaviourText;

        private InvoiceRowType invoiceRowType { get; set; }
        private ExpensesClassificationType expensesClassificationType { get; set; }

        public InvoiceRowTypeObject(InvoiceRowType row, ExpensesClassificationType expensesclass = null) {
            invoiceRowType = row;
            expensesClassificationType = expensesclass;
        }

        /// <summary>
        /// Returns the treatment of a fee. An IncludesVAT treatment means that the fee
        /// has to be added to the value, not the tax.
        /// </summary>
        [Description(124671, name: nameof(FeesBehaviour))]
        public ExtraAmountBehaviour FeesBehaviour {
            // Looked up on every read from the shared lists, by the category number as text.
            get => tornevo.Core.PersistentData.ObjectLists_MyData.GetCategoryKind(MyDataListTypesEnum.Fees, invoiceRowType.feesPercentCategory.ToString());
        }

        /// <summary>
        /// Returns the treatment of other taxes. An IncludesVAT treatment means that the amount
        /// has to be added to the value, not the tax.
        /// </summary>
        [Description(124671, name: nameof(OtherTaxesBehaviour))]
        public ExtraAmountBehaviour OtherTaxesBehaviour {
            get => tornevo.Core.PersistentData.ObjectLists_MyData.GetCategoryKind(MyDataListTypesEnum.OtherTaxes, invoiceRowType.otherTaxesPercentCategory.ToString());
        }

        // --- LineNumber (integer/no rules)
        [Description("Α/Α", name: nameof(invoicerowtype_lineNumber))]
        public int invoicerowtype_lineNumber {
            get => invoiceRowType.lineNumber;
        }
        // --- RecType (enum/available-list)
        [Description("Λειτουργία", name: nameof(invoicerowtype_recType))]
        public string invoicerowtype_recType {
            get {
                // Only recType values 7, 2 and 3 get a caption with the code in brackets; every
                // other value, including an unset one, shows "-".
                if(invoiceRowType.recType == 7) {
                    return Resource1.myDATA_RecType_NegativeValues + " (" + invoiceRowType.recType.ToString() + ")";
                } else if(invoiceRowType.recType == 2)
                    return Resource1.myDATA_RecType_FeesWithVat + " (" + invoiceRowType.recType.ToString() + ")";
                else if(invoiceRowType.recType == 3)
                    return Resource1.myDATA_RecType_OtherTaxesWithVat + " (" + invoiceRowType.recType.ToString() + ")";
                else
                    return "-";
            }
        }
        // --- Quantity (integer/nullable)
        [Description("Ποσότητα", name: nameof(invoicerowtype_quantity))]
        public decimal invoicerowtype_quantity {
            get => invoiceRowType.quantity;
        }
        // --- MeasurementUnit (enum/no rules)
        [Description("Μον. Αρίθμ.", name: nameof(invoicerowtype_measurementUnit))]
        public string invoicerowtype_measurementUnit {
            get {
                return Utils.CaptionCode(tornevo.Core.PersistentData.ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.MeasurementUnit, invoiceRowType.measurementUnit.ToString()));
            }
        }
        // --- InvoiceDetailType (enum/nullable)
        [Description(227104, name: nameof(invoicerowtype_invoiceDetailType))]
        public string invoicerowtype_invoiceDetailType {
            get {
                return Utils.CaptionCode(tornevo.Core.PersistentData.ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.InvoiceDetailType, invoiceRowType.invoiceDetailType.ToString()));
            }
        }
        // --- NetValue (decimal/nullable)
        [Description("Καθαρή Αξία", name: nameof(invoicerowtype_netValue))]
        public decimal? invoicerowtype_netValue {
            get => invoiceRowType.netValue;
        }
        // --- VatAmount (decimal/no rules)
        [Description("Αξία Φ.Π.Α", name: nameof(invoicerowtype_vatAmount))]
        public decimal? invoicerowtype_vatAmount {
            get => invoiceRowType.vatAmount;
        }
        // --- VatCategory (integer/no rules)
        [Description("Κατ.ΦΠΑ", name: nameof(invoicerowtype_vatCategory))]
        public string invoicerowtype_vatCategory {
            get {
                // Zero or a negative category is shown as "-"; the setter ignores null and
                // non-numeric input, leaving the old value.
                return invoiceRowType.vatCategory > 0 ? invoiceRowType.vatCategory.ToString() : "-";
            }
            set {
                if(value != null) {
                    var code = 0;
                    if(int.TryParse(value, out code)) {
                        invoiceRowType.vatCategory = code;
                    }
                }
            }
        }
        // --- VatExemptionCategory (integer/nullable)
        [Description("Κατ.Εξ.Φ.Π.Α", name: nameof(invoicerowtype_vatExemptionCategory))]
        public string invoicerowtype_vatExemptionCategory {
            get {
                var code = invoiceRowType.vatExemptionCategory;
                // The code is shown only when it is positive and marked as specified; a positive
                // code without the specified flag still shows "-".
                return code > 0 && invoiceRowType.vatExemptionCategorySpecified ? code.ToString() : "-";
            }
            set {
                if(value != null) {
                    var code = 0;
                    if(int.TryParse(value, out code)) {
                        // Parsing a number stores it without setting the specified flag, so the
                        // getter keeps showing "-" until the flag is set elsewhere; null only
                        // clears the flag.
                        invoiceRowType.vatExemptionCategory = code;
                    }
                } else {
                    invoiceRowType.vatExemptionCategorySpecified = false; // turn off nullable
                }
            }
        }
        // --- DiscountOption (boolean/no rules)
        [Description("Δήλωση Έκπτωσης", name: nameof(invoicerowtype_discountOption))]
        public bool invoicerowtype_discountOption {
            get {
                return invoiceRowType.discountOption;
            }
        }
        // --- NotVAT195 (boolean/nullable)
        [Description("Χρή Φ.Π.Α 1.9.5", name: nameof(invoicerowtype_notVAT195))]
        public bool invoicerowtype_notVAT195 {
            get {
                return invoiceRowType.notVAT195.GetValueOrDefault();
            }
            set {
                // False is written as unspecified, so an explicit false is never sent; the getter
                // cannot tell false from absent.
                if(value) {
                    invoiceRowType.notVAT195 = true;
                    invoiceRowType.notVAT195Specified = true;
                } else {
                    invoiceRowType.notVAT195 = false;
                    invoiceRowType.notVAT195Specified = false;
                }
            }
        }
        // --- TaricNo (string/no rules)
        [Description("Κωδ.ΤΑΡΙC", name: nameof(invoicerowtype_TaricNo))]
        public string invoicerowtype_TaricNo {
            get {
                return invoiceRowType.TaricNo;
            }
            set {
                invoiceRowType.TaricNo = value;
                NotifyPropertyChanged(nameof(invoicerowtype_TaricNo));
            }
        }
        // --- itemCode (string/no rules)
        [Description("Κωδ.Είδους", name: nameof(invoicerowtype_itemCode))]
        public string invoicerowtype_itemCode {
            get {
                return invoiceRowType.itemCode;
            }
            set {
                invoiceRowType.itemCode = value;
                NotifyPropertyChanged(nameof(invoicerowtype_itemCode));
            }
        }
        // --- itemDescr (string/no rules)
        [Description("Περιγραφή Είδους", name: nameof(invoicerowtype_itemDescr))]
        public string invoicerowtype_itemDescr {
            get {
                return invoiceRowType.itemDescr;
            }
            set {
                invoiceRowType.itemDescr = value;
                NotifyPropertyChanged(nameof(invoicerowtype_itemDescr));
            }
        }
        // --- otherMeasurementUnitQuantity (integer/nullable)
        [Description("Ποσ.Μον.Μέτρ.", name: nameof(invoicerowtype_otherMeasurementUnitQuantity))]
        public int invoicerowtype_otherMeasurementUnitQuantity {
            get {
                return invoiceRowType.otherMeasurementUnitQuantity;
            }
            set {
                invoiceRowType.otherMeasurementUnitQuantity = value;
                // Zero or a negative quantity marks the field unspecified, so it is left out
                // rather than sent as zero.
                if(value > 0)
                    invoiceRowType.otherMeasurementUnitQuantitySpecified = true;
                else
                    invoiceRowType.otherMeasurementUnitQuantitySpecified = false;
                NotifyPropertyChanged(nameof(invoicerowtype_otherMeasurementUnitQuantity));
            }
        }
        // --- otherMeasurementUnitTitle (string/no rules)
        [Description("Λοιπή Μον.Μετρ.", name: nameof(invoicerowtype_otherMeasurementUnitTitle))]
        public string invoicerowtype_otherMeasurementUnitTitle {
            get {
                return invoiceRowType.otherMeasurementUnitTitle;
            }
            set {
                invoiceRowType.otherMeasurementUnitTitle = value;
                NotifyPropertyChanged(nameof(invoicerowtype_otherMeasurementUnitTitle));
            }
        }
        // --- WithheldAmount (decimal/no rules)
        [Description("Αξία Κράτησης", name: nameof(invoicerowtype_withheldAmount))]
        public decimal invoicerowtype_withheldAmount {
            get => invoiceRowType.withheldAmount;
        }
        /// <summary>
        /// Ποσοστό κράτησης (Withheld) in code, e.g. '37'
        /// </summary>
        [Description("Ποσοστό Κατ.Κρατ", name: nameof(invoicerowtype_withheldPercentCategoryValue), isVisible: false)]
        public string invoicerowtype_withheldPercentCategoryValue {
            get {
                return invoiceRowType.withheldPercentCategory.ToString();
            }
        }
        // --- withheldPercentCategory (integer/no rules)
        [Description("Ποσοστό Κατ.Κρατ", name: nameof(invoicerowtype_withheldPercentCategory))]
        public string invoicerowtype_withheldPercentCategory {
            get {
                return invoiceRowType.withheldPercentCategory.ToString();
            }
            set {
                if(value != null) {
                    var num = 0;
                    if(int.TryParse(value, out num)) {
                        // As with the VAT exemption, a parsed number does not set the specified
                        // flag; only null changes it, by clearing it.
                        invoiceRowType.withheldPercentCategory = num;
                    }
                } else {
                    invoiceRowType.withheldPercentCategorySpecified = false; // turn off nullable
                }
            }
        }
        /// <summary>
        /// Linear value of Withheld with caption
        /// </summary>
        [Description("Σύνολο κράτησης", name: nameof(invoicerowtype_withheldSummary), isVisible: false)]
        public string invoicerowtype_withheldSummary {
            get {
                var desc = Utils.CaptionCode(tornevo.Core.PersistentData.ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.Withheld, invoiceRowType.withheldPercentCategory.ToString()));
                return RenderAmountCaption(invoicerowtype_withheldAmount, desc);
            }
        }
        // --- StampDutyAmount (decimal/no rules)
        [Description("Αξία Χαρτ.Δημοσ.", name: nameof(invoicerowtype_stampDutyAmount))]
        public decimal invoicerowtype_stampDutyAmount {
            get {
                return invoiceRowType.stampDutyAmount;
            }
        }

        /// <summary>
        /// The description from the lov
        /// </summary>
        [Description(227104, name: nameof(invoicerowtype_stampDutyPercentCategory))]
        public string invoicerowtype_stampDutyPercentCategory {
            get {
                var desc = Utils.CaptionCode(tornevo.Core.PersistentData.ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.StampDuty, invoiceRowType.stampDutyPercentCategory.ToString()));
                return desc;
            }
        }
        /// <summary>
        /// The caption value of the stampduty lov
        /// </summary>
        [Description("Καθαρή αξία", name: nameof(invoicerowtype_stampDutySummary), isVisible: false)]
        public string invoicerowtype_stampDutySummary {
            get {
                return RenderAmountCaption(invoicerowtype_stampDutyAmount, invoicerowtype_stampDutyPercentCategory);
            }
        }

        // --- FeesAmount (decimal/nullable)
        [Description("Ποσό Αμοιβών", name: nameof(invoicerowtype_feesAmount))]
        public decimal invoicerowtype_feesAmount {
            get => invoiceRowType.feesAmount;
        }
        // --- FeesPercentCategory (integer/no rules)
        [Description("Ποσοσ", name: nameof(invoicerowtype_feesPercentCategory))]
        public string invoicerowtype_feesPercentCategory {
            get {
                var t = tornevo.Core.PersistentData.ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.Fees, invoiceRowType.feesPercentCategory.ToString());
                // The caption can carry the VAT-included suffix, so the fees summary shows it as
                // well.
                return Utils.CaptionCode(t) + GetExtraAmountCategSuffix(t);
            }
        }


        /// <summary>
        /// Represents a value and its unit with label
        /// </summary>
        [Description("Σύνολο Αμοιβών", name: nameof(invoicerowtype_feesSummary), isVisible: false)]
        public string invoicerowtype_feesSummary {
            get {
                return RenderAmountCaption(invoicerowtype_feesAmount, invoicerowtype_feesPercentCategory);
            }
        }
        private string RenderAmountCaption(decimal amount, string caption) {
            // The format groups thousands and keeps 2 to 5 decimals, e.g. 1234.5 gives "1,234.50
            // €" under an invariant-style culture; a caption of "-" means no category and is left
            // off, giving just the amount.
            return $"{amount.ToString("#########,##0.00### €")}{(caption == "-" ? "" : (" / " + caption))}";
        }

        // --- OtherTaxesPercentCategory (integer/no rules)
        [Description("Ποσοστό Κατ.Δαπ.Είδ", name: nameof(invoicerowtype_otherTaxesPercentCategory))]
        public string invoicerowtype_otherTaxesPercentCategory {
            get {
                var t = tornevo.Core.PersistentData.ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.OtherTaxes, invoiceRowType.otherTaxesPercentCategory.ToString());
                return Utils.CaptionCode(t) + GetExtraAmountCategSuffix(t);
            }
        }

        private string GetExtraAmountCategSuffix(LOVValue_MyData lov) {
            // The suffix is added only when the category's amount includes VAT; a missing list
            // value adds nothing.
            return lov != null && lov.CategoryKind == ExtraAmountBehaviour.IncludesVAT ? " " + ExtraAmount_BehaviourText : "";
        }

        // --- OtherTaxesAmount (decimal/nullable)
        [Description("Ποσό Λοιπών Δαπανών", name: nameof(invoicerowtype_otherTaxesAmount))]
        public decimal invoicerowtype_otherTaxesAmount {
            get => invoiceRowType.otherTaxesAmount;
        }
        [Description("Σύνολο Λοιπών Δαπανών", name: nameof(invoicerowtype_otherTaxesSummary), isVisible: false)]
        public string invoicerowtype_otherTaxesSummary {
            get {
                return RenderAmountCaption(invoicerowtype_otherTaxesAmount, invoicerowtype_otherTaxesPercentCategory);
            }
        }
        // --- DeductionsAmount (decimal/nullable)
        [Description("Ποσό Κρατήσεων", name: nameof(invoicerowtype_deductionsAmount))]
        public decimal invoicerowtype_deductionsAmount {
            get => invoiceRowType.deductionsAmount;
        }
        private IncomeClassificationType SingleIncomeClassification {
            get {
                // Only the first classification entry is shown or edited; any further entries are
                // ignored by this object, and a null list gives null.
                return invoiceRowType.incomeClassification?.FirstOrDefault();
            }
        }

        private IncomeClassificationValueType? SingleIncomeClassificationValueType {
            get {
                return SingleIncomeClassification?.classificationType;
            }
        }

        private IncomeClassificationCategoryType? SingleIncomeClassificationCategoryType {
            get {
                return SingleIncomeClassification?.classificationCategory;
            }
        }

        /// <summary>
        /// Incomeclass string: income category with income type
        /// </summary>
        [Description("Ι. Κατηγορία / Ι. Τύπος", name: nameof(invoicerowtype_incomeClassificationPair))]
        public string invoicerowtype_incomeClassificationPair {
            get {
                // An empty string means no classification entry, as distinct from "-" which the
                // single-field getters use for a missing value.
                return SingleIncomeClassification == null ? "" : tornevo.Core.PersistentData.ObjectLists_MyData.IncomeClassificationPairToCode(Tuple.Create(SingleIncomeClassification.classificationCategory, SingleIncomeClassification.classificationType));
            }
            set {
                if(value != null) {
                    var pair = tornevo.Core.PersistentData.ObjectLists_MyData.GetIncomeClassificationPairFromCode(value);
                    // The category is set before the type; both go through the single-property
                    // setters, so each raises its own change notification and both require an
                    // existing classification entry.
                    invoicerowtype_incomeClassificationCategory = pair.Item1?.ToString();
                    invoicerowtype_incomeClassification = pair.Item2?.ToString();
                }
            }
        }

        /// <summary>
        /// Ιncomeclass value type
        /// </summary>
        [Description("Ι. Τύπος", name: nameof(invoicerowtype_incomeClassification))]
        public string invoicerowtype_incomeClassification {
            get {
                var type = SingleIncomeClassificationValueType;
                return type == null ? "-" : type.ToString();
            }
            set {
                IncomeClassificationValueType? valueType = null;
                IncomeClassificationValueType type;
                if(value != null) {
                    if(Enum.TryParse(value, out type))
                        valueType = type;
                } else
                    valueType = null;
                // The notification is raised before the new value is stored, so a listener reading
                // the property in its handler still sees the old value.
                if(valueType != SingleIncomeClassification.classificationType)
                    NotifyPropertyChanged(nameof(invoicerowtype_incomeClassification));
                // This throws when the row has no income classification, because
                // SingleIncomeClassification is null; an unparsable string stores null rather than
                // keeping the old value.
                SingleIncomeClassification.classificationType = valueType;
            }
        }

        /// <summary>
        /// Ιncomeclass category type
        /// </summary>
        [Description("Ι. Κατηγορία", name: nameof(invoicerowtype_incomeClassificationCategory))]
        public string invoicerowtype_incomeClassificationCategory {
            get {
                var type = SingleIncomeClassificationCategoryType;
                return type == null ? "-" : type.ToString();
            }
            set {
                if(value != null) {
                    IncomeClassificationCategoryType type;
                    if(Enum.TryParse(value, out type)) {
                        // Unlike the value type, an unparsable or null category leaves the stored
                        // category untouched; the notification again fires before the store.
                        if(type != SingleIncomeClassification.classificationCategory)
                            NotifyPropertyChanged(nameof(invoicerowtype_incomeClassificationCategory));
                        SingleIncomeClassification.classificationCategory = type;
                    }
                }
            }
        }

        private ExpensesClassificationType SingleExpensesClassification {
            get {
                // Only the first expenses classification of the row is used; the constructor
                // argument expensesclass is stored but not read here.
                return invoiceRowType.expensesClassification?.FirstOrDefault();
            }
        }

        private ExpensesClassificationTypeClassificationType? SingleExpensesClassificationValueType {
            get {
                return SingleExpensesClassification?.classificationType;
            }
        }

        private ExpensesClassificationCategoryType? SingleExpensesClassificationCategoryType {
            get {
                return SingleExpensesClassification?.classificationCategory;
            }
        }

        /// <summary>
        /// Expenseclass string: expense category with expense type
        /// </summary>
        [Description("Ε. Κατηγορία / Ε. Τύπος", name: nameof(invoicerowtype_expensesClassificationPair))]
        public string invoicerowtype_expensesClassificationPair {
            get {
                return SingleExpensesClassification == null ? "" : tornevo.Core.PersistentData.ObjectLists_MyData.ExpensesClassificationPairToCode(Tuple.Create(SingleExpensesClassification.classificationCategory, SingleExpensesClassification.classificationType));
            }
            set {
                if(value != null) {
                    var pair = tornevo.Core.PersistentData.ObjectLists_MyData.GetExpensesClassificationPairFromCode(value);
                    // Same order as the income pair: category first, then type, each through its
                    // own setter.
                    invoicerowtype_expensesClassificationCategory = pair.Item1?.ToString();
                    invoicerowtype_expensesClassification = pair.Item2?.ToString();
                }
            }
        }

        /// <summary>
        /// Expenseclass type
        /// </summary>
        [Description("Ε. Τύπος", name: nameof(invoicerowtype_expensesClassification))]
        public string invoicerowtype_expensesClassification {
            get {
                var type = SingleExpensesClassificationValueType;
                return type == null ? "-" : type.ToString();
            }
            set {
                ExpensesClassificationTypeClassificationType? valueType = null;
                ExpensesClassificationTypeClassificationType type;
                if(value != null) {
                    if(Enum.TryParse(value, out type))
                        valueType = type;
                } else
                    valueType = null;
                // The notification fires before the store, as in the income setter, and a missing
                // expenses classification makes this throw.
                if(valueType != SingleExpensesClassification.classificationType)
                    NotifyPropertyChanged(nameof(invoicerowtype_expensesClassification));
                // An unparsable string clears the type to null here rather than being ignored.
                SingleExpensesClassification.classificationType = valueType;
            }
        }

        /// <summary>
        /// Expenseclass category type
        /// </summary>
        [Description("Ε. Κατηγορία", name: nameof(invoicerowtype_expensesClassificationCategory))]
        public string invoicerowtype_expensesClassificationCategory {
            get {
                var type = SingleExpensesClassificationCategoryType;

                return type == null ? "-" : type.ToString();
            }
            set {
                if(value != null) {
                    ExpensesClassificationCategoryType type;
                    if(Enum.TryParse(value, out type)) {
                        if(type != SingleExpensesClassification.classificationCategory)
                            NotifyPropertyChanged(nameof(invoicerowtype_expensesClassificationCategory));
                        SingleExpensesClassification.classificationCategory = type;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Types of transactions based on incoming/outgoing.
    /// </summary>
    public class InvoiceTypeExternal {

        /// <summary>
        /// Id: when specific; irp_icore_documenttypes
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Code: default implementation; proper OECD values
        /// </summary>
        public int Code { get; set; }
        /// <summary>
        /// Description
        /// </summary>
        public string Description1 { get; set; }
        /// <summary>
        /// Description
        /// </summary>
        public string Description2 { get; set; }
        private Func<decimal, decimal> ChangeAmountFunc { get; set; }
        /// <summary>
        /// Whether it is an allowed type based on the logic of the codes and amounts.
        /// Used for a warning in the 096 transaction IncomingOutgoing=6 case.
        /// </summary>
        public bool Allowed { get; set; }
        /// <summary>
        /// Over applying a general rule for distinguising invoice from the rest;
        /// unique rule for catchall case with invoice & 6 (any code) & positive/negative amounts.
        /// </summary>
        public bool Invoice { get; set; }
        /// <summary>
        /// Indicates whether the transactiontype is an invoice by the input parameters, which should be based on the corresponding LOVDocumentTypes id column.<br/>
        /// It is basically a lookup parameter by the myDATA data structures.
        /// </summary>
        public InvoiceType? myDATAInvoiceType { get; set; }
        /// <summary>
        /// Change of amount category.<br/>
        /// If Custom is inserted, a function should be provided.
        /// </summary>
        public AmountChangeEnum AmountChange { get; set; }
        /// <summary>
        /// Whether the income/expense classification applies to the type, and whether it is filled automatically.
        /// </summary>
        public bool IsClassificationActive { get; set; }
        public bool IsClassificationAutomatic { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public InvoiceTypeExternal(int id, int code, string description1, string description2 = "", AmountChangeEnum? amountChange = null, bool isClassificationActive = false, bool isClassificationAutomatic = false, InvoiceType? classificationType = null) {
            Id = id;
            Code = code;
            Description1 = description1;
            Description2 = description2;
            // A null amountChange becomes the enum default, and the order matters:
            // SetAmountChangeFunc reads this property for the Nullify case.
            AmountChange = amountChange.GetValueOrDefault();
            // The returned Result is discarded, so a Custom type built here has no function and
            // Change returns the amount unchanged.
            SetAmountChangeFunc(amountChange);
            IsClassificationActive = isClassificationActive;
            IsClassificationAutomatic = isClassificationAutomatic;
            myDATAInvoiceType = classificationType;
        }
        /// <summary>
        /// Supplying a delegate always switches AmountChange to Custom; a null delegate leaves both
        /// the function and AmountChange as they were and only returns an error.
        /// </summary>
        private Result SetAmountChangeFunc(Func<decimal, decimal> func) {
            var error = new Result();
            if(func != null) {
                ChangeAmountFunc = func;
                AmountChange = AmountChangeEnum.Custom;
            } else
                error.AddError("Function must be provided.");
            return error;
        }
        private Result SetAmountChangeFunc(AmountChangeEnum? amountChange = null) {
            var error = new Result();
            // A null argument falls back to the current AmountChange, which is still the default
            // when called from the constructor, so a null from the caller ends in the identity
            // function.
            amountChange = amountChange ?? AmountChange;
            if(amountChange == AmountChangeEnum.Negate) {
                ChangeAmountFunc = amount => -amount;
            } else if(AmountChange == AmountChangeEnum.Nullify) {
                ChangeAmountFunc = amount => 0.00M;
            } else if(amountChange == AmountChangeEnum.Custom) {
                error.AddError("Function must be provided for custom amount change.");
            } else
                ChangeAmountFunc = amount => amount;
            return error;
        }

        /// <summary>
        /// Indicates whether the record with Id exists in the table, which we need for the constructor parameter.
        /// </summary>
        public bool IsReady { get => Id > 0; }

        /// <summary>
        /// Returns the change amount. It requires to set the ChangeAmountFunc and the AmountChange == Custom explicitly.
        /// </summary>
        public decimal Change(decimal amount) {
            // Any failure (no Id, no function) falls back to the input amount, so callers cannot
            // tell a failed change from an identity change; use ChangeAmount to see the error.
            var res = ChangeAmount(amount);
            if(res.Finished)
                return res.Object;
            else
                return amount;
        }

        /// <summary>
        /// Returns the change amount. It requires to set the ChangeAmountFunc and the AmountChange == Custom explicitly.
        /// </summary>
        public Result<decimal> ChangeAmount(decimal amount) {
            // The readiness check comes first, so a type with Id 0 reports a missing record even
            // when a function is set.
            var res = new Result<decimal>();
            if(!IsReady)
                res.AddError("There is no appropriate record.");
            else if(ChangeAmountFunc != null)
                res.Object = ChangeAmountFunc(amount);
            else
                res.AddError("Function for amount change hasnt be provided.");
            return res;
        }
    }

    /// <summary>
    /// Attribute for the <see cref="tornevo.Core.ORM.Model.myDATA.MyDataListTypesEnum" /> 
    /// </summary>
    public class MyDataListTypeAttribute : tornevo.Core.ORM.Model.Attributes.CommonAttribute {
        public int CodeForOther { get; set; }

        /// <summary>
        /// Contains data in quantity field
        /// </summary>
        public bool HasQuantityValue { get; }

        public string ListTypeName { get => ShortDescription; }
        /// <summary>
        /// Default value (Symbol) that we use in our software, instead of -. All existing values to be checked.
        /// </summary>
        public string DefaultTypeName { get; set; }

        /// <summary>
        /// When no description is given the list type name doubles as the description; ListTypeName
        /// reads back the short description.
        /// </summary>
        public MyDataListTypeAttribute(string listTypeName, string desc = null, int codeForOther = 0, bool hasQuantityValue = false) : base(desc ?? listTypeName, listTypeName) {
            CodeForOther = codeForOther;
            HasQuantityValue = hasQuantityValue;
        }

        /// <summary>
        /// Built once at type load from the enum's attributes; enum members without the attribute
        /// are absent and GetInfoAttribute returns null for them.
        /// </summary>
        static Dictionary<MyDataListTypesEnum, MyDataListTypeAttribute> myDataListTypeAttributes = EnumUtils.GetAllEnumAttrs<MyDataListTypesEnum, MyDataListTypeAttribute>(false).ToDictionary(x => x.Item1, x => x.Item2);

        public static MyDataListTypeAttribute GetInfoAttribute(string listTypeName) {
            // A linear search; with duplicate names the first match in dictionary order wins, and
            // an unknown name gives null.
            return myDataListTypeAttributes.Values.Where(x => x.ListTypeName == listTypeName).FirstOrDefault();
        }

        public static MyDataListTypeAttribute GetInfoAttribute(MyDataListTypesEnum listType) {
            return myDataListTypeAttributes.ContainsKey(listType) ? myDataListTypeAttributes[listType] : null;
        }

        public static string GetListTypeName(MyDataListTypesEnum listType) {
            var info = GetInfoAttribute(listType);
            return info?.ListTypeName;
        }

        public static string GetDefaultTypeName(MyDataListTypesEnum listType) {
            var info = GetInfoAttribute(listType);
            return info?.DefaultTypeName;
        }
    }

    /// <summary>
    /// For works at the corepro layer, we define a lov value class with an ORMCode too.
    /// In order to support existing and imported lov values with a predefined code,
    /// we also need the ORMCode.
    /// </summary>
    public class LOVValue_MyData : ORMObject, ICaption, ICaption<int> {
        public LOVValue_MyData() {
            // New values default to a decimal percentage unless the caller sets another type.
            PercentageType = PercentageType.DecimalPercentage;
        }
        public int MyDataCodeInt {
            get {
                // A code that is not an integer, or is null, becomes 0, and Code below returns
                // that same value.
                var num = 0;
                if(int.TryParse(MyDataCode, out num))
                    return num;
                else
                    return 0;
            }
        }
        public int ORMCode { get; set; }
        public MyDataListTypesEnum ListType { get; set; }
        private ExtraAmountBehaviour? categoryKind;
        /// <summary>
        /// Indicates extra amount is included in invoice amounts which either are netValue or amount.
        /// </summary>
        public ExtraAmountBehaviour CategoryKind {
            get {
                // The behaviour is looked up once per instance and cached, so later changes to
                // ListType or MyDataCode do not refresh it.
                if(categoryKind == null) {
                    categoryKind = tornevo.Core.PersistentData.ObjectLists_MyData.GetCategoryKind(ListType, MyDataCode);
                }
                return categoryKind.Value;
            }
        }
        public int Order { get; set; }
        public bool Enabled => Visible;
        private ExtraAmountEntity? categoryForEntity;
        /// <summary>
        /// Restrict extra amount to a certain entity.
        /// </summary>
        public ExtraAmountEntity CategoryForEntity {
            get {
                // Cached on first read, like CategoryKind; changing ListType or MyDataCode
                // afterwards has no effect on it.
                if(categoryForEntity == null) {
                    categoryForEntity = tornevo.Core.PersistentData.ObjectLists_MyData.GetCategoryForEntity(ListType, MyDataCode);
                }
                return categoryForEntity.Value;
            }
        }
        public bool ForCustomer {
            get {
                return CategoryForEntity == ExtraAmountEntity.ForCustomer;
            }
        }
        public virtual string MyDataCode { get; set; }
        public virtual int? Items { get; set; }

        /// <summary>
        /// As storing the list value into LOV_Value
        /// </summary>
        public virtual string Caption { get; set; }

        public string Name => Caption;

        /// <summary>
        /// The previous repository value
        /// </summary>
        public LOVValue LOVValue { get; set; }

        /// <summary>
        /// The original myDATA object from attribute
        /// </summary>
        public ORMObject ORMObject { get; set; }

        public override int Code => MyDataCodeInt;

        /// <summary>
        /// Type coercion for fields based on the predefined meaning of the MyDataListTypes.
        /// </summary>
        public decimal? ValueDecimal { get; set; }

        /// <summary>
        /// Type of decimal value.
        /// </summary>
        public PercentageType PercentageType { get; set; }

        /// <summary>
        /// But when we do not want to retrieve from the database only objects with predefined codes.
        /// The default created objects are the only local, not the ones in the database.
        /// This requirement is mainly based on the work with integrations.
        /// </summary>
        public LOVValue CreateDefaultLOVValue() {
            // The new LOVValue copies only code, caption and decimal value; it is not linked back
            // to this object's LOVValue property.
            return new LOVValue {
                MyDataCode = MyDataCode,
                Name = Caption,
                ValueDecimal = ValueDecimal
            };
        }

        /// <summary>
        /// For simple applications only.
        /// </summary>
        [Obsolete("Use LOVFields instead")]
        public virtual string S(string language, bool isshortname = false) {
            // When the linked LOVValue has a Type, the translation key is that type, an underscore
            // and the code; otherwise it is the code alone.
            return Translations.S((LOVValue?.Type != null ? LOVValue?.Type + "_" : "") + MyDataCode, language);
        }

        /// <summary>
        /// Return the caption
        /// </summary>
        public string GetCaption<CultureNamesEnum>(CultureNamesEnum language) {
            // The language argument is ignored; the same caption is returned for every culture.
            return Caption;
        }

        public string GetLOVName() {
            return LOVValue?.Name;
        }
    }

    public class MyDATAMappingAttribute : tornevo.Core.ORM.Model.Attributes.CommonAttribute {
        public string Codename { get => ShortDescription; }
        public MyDATAMappingAttribute(string desc, string codename) : base(desc, codename) { }
    }

    public abstract class ProviderAttribute : tornevo.Core.ORM.Model.Attributes.CommonAttribute {
        /// <summary>
        /// If provector is listed as an AADE one
        /// </summary>
        public tornevo.Core.API.External.ProvidersInvoicingEnum ProviderAADE {
            get;
            protected set;
        }
        public MyDATAProviders Provider { get; }

        /// <summary>
        /// The name that is written in key field of app option of integrations
        /// </summary>
        public string OptionItemName { get; set; }

        /// <summary>
        /// For the payment providers, which are no myDATA provider and fill their descriptions
        /// themselves.
        /// </summary>
        protected ProviderAttribute() : base(null) { }

        public ProviderAttribute(MyDATAProviders provider, string optionitemname, string description, string name,
            string providerId, string url, int priority = 0) : base(description, name, providerId, url) {
            // Providers start with no disabling reason; subclasses set Enabled to disable them.
            Enabled = ProviderReasonEnum.None;
            Provider = provider;
            OptionItemName = optionitemname;
            Priority = priority;
        }

        public int Priority { get; }

        /// <summary>
        /// Returns a permanent link to a bill
        /// </summary>
        /// <param name="stage">Stage of provector</param>
        /// <param name="serviceKind">If one provector has a test service apart from the actual one.</param>
        public virtual string GetPermanentInvoiceLink(string[] paths, Dictionary<string, string> parameters, StageEnum? stage = null, bool paramsAsPathSegments = true, ServiceKindEnum serviceKind = default) => null;

        public string Name { get => ShortDescription; }

        /// <summary>
        /// The reason(s) why the provider is not enabled.
        /// If there is not a reason, the None flag is marked.
        /// </summary>
        protected ProviderReasonEnum Enabled {
            get;
            set;
        }

        /// <summary>
        /// If a provider has no any remaining useful reason to be disabled, it will return null otherwise it will return a textual reason about the disabled state.
        /// </summary>
        public virtual ResultItem IsEnabled {
            get {
                // Null means usable. A testing-stage provider is usable only when the testing
                // endpoint is configured; any other reason reports Disabled, even when
                // InTestingStage is combined with other flags and the testing endpoint is on,
                // because that flag is checked first.
                if(Enabled == ProviderReasonEnum.None)
                    return null;
                else if(Enabled.HasFlag(ProviderReasonEnum.InTestingStage)) {
                    if(Configuration.APIClientTestingEndpoint)
                        return null;
                    else
                        return new ResultItem<ProviderReasonEnum>(EnumUtils.CommonShortDescr<ProviderReasonEnum>(ProviderReasonEnum.InTestingStage), ProviderReasonEnum.InTestingStage);
                } else
                    return new ResultItem<ProviderReasonEnum>(EnumUtils.CommonShortDescr<ProviderReasonEnum>(ProviderReasonEnum.Disabled), ProviderReasonEnum.Disabled);
            }
        }

        /// <summary>
        /// Indicates if the provider can be used within the POS environment as a processing connection.
        /// Default is false.
        /// </summary>
        public bool EnablePOSProcessing { get; internal set; }

        /// <summary>
        /// CodeName
        /// </summary>
        public string CodeName { get => Symbol; }

        public int GetCode() {
            // A non-numeric code name gives 0.
            return int.TryParse(CodeName, out var res) ? res : 0;
        }

        public bool IsOtherProvider { get => this is OtherProviderAttribute; }

        public bool B2GEnabled { get; set; }
        /// <summary>
        /// Always true, since this is never null inside an instance member.
        /// </summary>
        public bool IsMyDataProvider { get => this != null; }

        /// <summary>
        /// Description of common transmission channel.
        /// </summary>
        public virtual string CommonTransmittionDescription {
            get;
            protected set;
        }

        /// <summary>
        /// The channel type of transmitting data.
        /// </summary>
        public TransmissionChannelEnum TransmissionChannel {
            get;
            protected set;
        }

        /// <summary>
        /// Test tax number of the provider
        /// </summary>
        public string OwnerAFM_Testing {
            get;
            protected set;
        }

        public string GetFullNameCode() => Name + " (" + CodeName + ")";

        public string GetColorLabel() => "<span class='label label-default'>" + Name + "</span>";

        /// <summary>
        /// Get the appropriate attribute associated with the provider in the string format, given as input
        /// </summary>
        public static ProviderAttribute GetInfo(MyDATAProviders provider) => ProviderInfoCache.GetInfo(provider);

        internal static OtherProviderAttribute GetInfo(API.External.ProvidersInvoicingEnum provider) => ProviderInfoCache.GetInfo(provider);
    }
}
