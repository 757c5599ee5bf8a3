/*
 * Models one invoice line, holding the myDATA codes next to their UBL 2.1 equivalents. The value
 * constructor stores what it is given and derives only the UBL VAT category and exemption texts.
 * The row constructor reads a myDATA InvoiceRowType and its matching InvoiceItem, chains into the
 * value constructor, then copies the optional row fields and builds TaxInfo.
 * SetAdditionalProperties must be called once totalValue is final, since it produces the string
 * form of that amount.
 */
namespace tornevo.Core.ORM.Model.Parochos
{
    using System.Linq;
    using UBL;
    using API.Utils;
    using tornevo.Core.ORM.Model.myDATA;
    using tornevo.Core.ORM.Model.UBL;

    public class InvoiceDetail
    {
        /// <summary>
        /// Takes the category of the first income classification. It falls back to the first
        /// expense classification only when the row has no income entries (null or empty list), and
        /// returns null when neither list has one.
        /// </summary>
        private static string GetClassificationCategory(InvoiceRowType x) => 
            x.incomeClassification?.FirstOrDefault()?.classificationCategory.ToString() ??
            x.expensesClassification?.FirstOrDefault()?.classificationCategory.ToString();

        /// <summary>
        /// Uses the same income-then-expense order as GetClassificationCategory, so the type comes
        /// from the same first entry as the category.
        /// </summary>
        private static string GetClassificationType(InvoiceRowType x) =>
            x.incomeClassification?.FirstOrDefault()?.classificationType.ToString() ??
            x.expensesClassification?.FirstOrDefault()?.classificationType.ToString();

        /// <summary>
        /// The caller must already have converted the unit and classification values; only the two
        /// UBL VAT texts are worked out here.
        /// </summary>
        public InvoiceDetail(decimal quantity, string entityName, decimal netValue,
            int vatCategory, tornevo.aws.myDATAProvider.UBL.VATCategoryCode vatCategoryCode,  
            int? vatExemption, decimal vatAmount, decimal vatPercent, int measurementUnit, 
            string measurementUnitUbl, string classificationCategory, string classificationType,
            string cpvCode)
        {
            this.quantity = quantity;
            this.entityName = entityName;
            this.netValue = netValue;
            this.vatCategory = vatCategory;
            // The UBL VAT category is the short description attached to the code's enum value, not
            // the numeric myDATA category.
            this.vatCategoryUbl = EnumUtils.GetEnumAttrCommon(vatCategoryCode).ShortDescription;
            this.vatExemption = vatExemption;
            // With no exemption code the UBL reason stays null, and a code missing from the
            // mapping also ends as null.
            this.vatExemptionUbl = vatExemption.HasValue ? GetTaxExemptionReason(vatExemption.Value) : null;
            this.vatAmount = vatAmount;
            this.vatPercent = vatPercent;
            this.measurementUnit = measurementUnit;
            this.measurementUnitUbl = measurementUnitUbl;
            this.classificationType = classificationType;
            this.classificationCategory = classificationCategory;
            this.cpvCode = cpvCode;
        }
        /// <summary>
        /// A line from the myDATA row built for it: amounts, categories, units and classification
        /// come from the row, the VAT percent (the line's rate as a percentage) and the CPV code
        /// from the invoice line, which is null for a payments-only document.
        /// </summary>
        public InvoiceDetail(tornevo.Core.ORM.Model.InvoiceItem item, InvoiceRowType x)
            : this(x.quantity, item?.Description ?? x.itemDescr, x.netValue, x.vatCategory,
                  API.UBL.UBLBuilder.GetTaxCategoryType(x.vatCategory),
                  ((int?)x.vatExemptionCategory).IfSpecified(x.vatExemptionCategorySpecified),
                  x.vatAmount, (item?.Tax ?? 0) * 100, x.measurementUnit,
                  Utils.ConvertToUBL_MeasurementUnitUbl(x.measurementUnit),
                  GetClassificationCategory(x), GetClassificationType(x), item?.GetB2G_CpvCode())
        {
            // These are set after the chained constructor has run. Each nullable value goes
            // through IfSpecified together with the XmlSerializer Specified flag that marks
            // whether the element was present in the row.
            this.lineNumber = x.lineNumber;
            this.recType = ((int?)x.recType).IfSpecified(x.recTypeSpecified);
            this.notVAT195 = x.notVAT195.IfSpecified(x.notVAT195Specified);
            this.invoiceDetailType = ((int?)x.invoiceDetailType).IfSpecified(x.invoiceDetailTypeSpecified);
            this.otherMeasurementUnitQuantity = ((int?)x.otherMeasurementUnitQuantity).IfSpecified(x.otherMeasurementUnitQuantitySpecified);
            this.otherMeasurementUnitTitle = x.otherMeasurementUnitTitle;
            this.lineComments = x.lineComments;
            // TaxInfo is built from the whole row, not from the values copied above.
            this.taxInfo = new TaxInfo(x);
        }

        /// <summary>
        /// Returns the short description of the mapped reason. An unknown code returns null instead
        /// of throwing, so callers must accept a missing UBL reason.
        /// </summary>
        public static string GetTaxExemptionReason(int mydataVatExemptionCode)
        {
            if (UBL.VatExemptionMappings.VATExemptionReasonsMap.TryGetValue(mydataVatExemptionCode, out var vatExType))
            {
                return vatExType.CommonShortDescr();
            }

            return null;
        }
        /// <summary>
        /// Leaves every property at its default, with the non-nullable amounts at zero and taxInfo
        /// null.
        /// </summary>
        public InvoiceDetail()
        {
        }

        [ModelBTAttributes(false, "Invoice Line N/A")]
        public int? lineNumber { get; set; }
        [ModelBTAttributes(false, "Line type according to Tax Authorities' documentation")]
        public int? recType { get; set; }
        [ModelBTAttributes(false, "VAT non-participation indicator (notVAT195)")]
        public bool? notVAT195 { get; set; }
        [ModelBTAttributes(true, BT._129, "Line quantity")]
        public decimal quantity { get; set; }
        /// <summary>
        /// Neither constructor sets quantity15, fuelCode, totalValue, classificationVatType or
        /// measurementUnitStr, so they stay null unless assigned.
        /// </summary>
        [ModelBTAttributes(false, "Used only for Fuel Invoices and represents fuel quantity in 15°C")]
        public decimal? quantity15 { get; set; }
        /// <summary>
        /// When built from a row, the item's Description wins, and the row's itemDescr is used when
        /// there is no item or the Description is null.
        /// </summary>
        [ModelBTAttributes(true, BT._153, "Item's Description")]
        public string entityName { get; set; }
        [ModelBTAttributes(false, "Invoice Detail Type when necessary according Tax Authorities' documentation")]
        public int? invoiceDetailType { get; set; }
        [ModelBTAttributes(false, "Fuel Code according to Tax Authorities' documentation")]
        public int? fuelCode { get; set; }
        [ModelBTAttributes(true, BT._131, "Line net amount")]
        public decimal netValue { get; set; }
        [ModelBTAttributes(false, "Line total amount")]
        public decimal? totalValue { get; set; }
        /// <summary>
        /// Filled only by SetAdditionalProperties, from totalValue.
        /// </summary>
        [ModelBTAttributes(true, (BT[])null, "Line total amount (Addition schema property)")]
        public string totalValueStr { get; set; }
        [ModelBTAttributes(true, "Vat Category according to Tax Authorities' documentation")]
        public int vatCategory { get; set; }
        [ModelBTAttributes(true, BT._118, "Vat Category according to UBL 2.1 documentation")]
        public string vatCategoryUbl { get; set; }
        [ModelBTAttributes(false, "Vat exemption category according to Tax Authorities' documentation")]
        public int? vatExemption { get; set; }
        [ModelBTAttributes(false, BT._121, "Vat Exemption category according to UBL 2.1 documentation")]
        public string vatExemptionUbl { get; set; }
        [ModelBTAttributes(true, BT._110, "VAT amount")]
        public decimal vatAmount { get; set; }
        /// <summary>
        /// From a row this is the item's Tax fraction times 100, so 0.24 gives 24. With no item it
        /// is 0, even when the row carries a VAT amount.
        /// </summary>
        [ModelBTAttributes(true, BT._119, "VAT percent")]
        public decimal vatPercent { get; set; }
        [ModelBTAttributes(true, "Measurement Unit according to Tax Authorities' documentation")]
        public int measurementUnit { get; set; }
        [ModelBTAttributes(true, BT._130, "Measurement Unit according to UBL 2.1 documentation")]
        public string measurementUnitUbl { get; set; }
        [ModelBTAttributes(true, (BT[])null, "Measurement Unit (Addition schema property)")]
        public string measurementUnitStr { get; set; }
        [ModelBTAttributes(false, "Other measurement unit quantity")]
        public int? otherMeasurementUnitQuantity { get; set; }
        [ModelBTAttributes(false, "Other measurement unit title")]
        public string otherMeasurementUnitTitle { get; set; }
        [ModelBTAttributes(false, "Comments of line")]
        public string lineComments { get; set; }
        [ModelBTAttributes(false, "Classification category according to Tax Authorities' documentation")]
        public string classificationCategory { get; set; }
        [ModelBTAttributes(false, "Classification type according to Tax Authorities' documentation")]
        public string classificationType { get; set; }
        [ModelBTAttributes(false, "VAT classification type of in case of expense classification according to Tax Authorities' documentation")]
        public string classificationVatType { get; set; }
        [ModelBTAttributes(false, "Classification code for public procurement")]
        public string cpvCode { get; set; }

        public TaxInfo taxInfo { get; set; }
        
        /// <summary>
        /// With totalValue null the string becomes null. If it is called before totalValue is set,
        /// the string falls out of step with the amount.
        /// </summary>
        internal void SetAdditionalProperties()
        {
            this.totalValueStr = totalValue?.ToDefaultMoney();
        }
    }
}
