/*
 * Models one invoice line mapped to the InvoiceItems table and derives its money figures:
 * discount, VAT rate, unit of measure, and the withheld, deductions, fees, other-taxes and
 * stamp-duty amounts. LoadForeignKeyObjects loads the referenced Item into ItemFK and then runs
 * CalculateExtraAmounts. That method resolves each percent-category code to its myDATA list entry
 * once and fills the *Final and VAT fields from explicit amounts or from percentages of Net.
 * GetAllowanceCharges packs those results into a cached InvoiceLineCharges list, and GetByKind,
 * GetAllowances and GetCharges filter it. The *Final values, the Has* checks that read them and
 * the cached list are only current after CalculateExtraAmounts has run, and several getters load
 * ItemFK on their own. The nested Queries class returns SQL text for pivot reports, with numbered
 * markers left in the text.
 */
using tornevo.aws.myDATAProvider.UBL;
using tornevo.Core.API;
using tornevo.Core.API.InvoiceCalculations;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using tornevo.Core.ProviderService;
using System;
using System.Collections.Generic;
using System.Linq;
using alneria.Connectivity;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// The Field value on each property attribute names its column in InvoiceItems. The same column
    /// names (invt_tax, invt_net, invt_total, invt_quantity_dec, invt_visible and others) are read
    /// directly by the SQL in Queries, so renaming a Field also means editing those queries.
    /// </summary>
    [ClassAttributes(TableName = "InvoiceItems", IsApiProviderReady = true)]
    public class InvoiceItem : ORMObjectCustomFieldsSave, ISupportCustomFields
    {
        /// <summary>
        /// Backing value for VATRate. It is kept apart from Tax so that the getter can tell "never
        /// set" (null, which falls back to Tax) from an explicit value.
        /// </summary>
        private decimal? vatRate;

        /// <summary>
        /// Looks up the UBL unit code for MeasurementUnit in unitPairs. The list holds value
        /// tuples, so when nothing matches (for example MeasurementUnit null or 9) FirstOrDefault
        /// returns the default tuple, and the result is the enum's zero value rather than null.
        /// </summary>
        public UnitMeasureCode_UNECERec20 GetUBLMeasUnit() => unitPairs.FirstOrDefault(x => x.Item1 == MeasurementUnit).Item3;

        /// <summary>
        /// Cache filled by GetAllowanceCharges. It stays null until the first call and is rebuilt
        /// only when that method is called with force set to true.
        /// </summary>
        public List<InvoiceLineCharges> AllowancesCharges = null;

        /// <summary>
        /// Kinds that GetAllowances passes to GetByKind. Withheld and deductions are the amounts
        /// that TotalAllowanceAmount also adds up.
        /// </summary>
        protected AllowanceChargesKind[] AllowanceType = new AllowanceChargesKind[] { AllowanceChargesKind.Withheld, AllowanceChargesKind.Deductions };
        /// <summary>
        /// Kinds that GetCharges passes to GetByKind. They match the three amounts summed by
        /// TotalChargeAmount.
        /// </summary>
        protected AllowanceChargesKind[] ChargesType = new AllowanceChargesKind[] { AllowanceChargesKind.OtherTaxes, AllowanceChargesKind.Fees, AllowanceChargesKind.StampDuty };

        /// <summary>
        /// Maps MeasurementUnit numbers 1 to 8 to a display name and a UNECE Rec 20 unit code.
        /// GetUBLMeasUnit matches on the first element and returns the third.
        /// </summary>
        private static List<(int, string, UnitMeasureCode_UNECERec20)> unitPairs = new List<(int, string, UnitMeasureCode_UNECERec20)>
        {
            (1, "Τεμάχια", UnitMeasureCode_UNECERec20.H87)
            , (2, "Κιλά", UnitMeasureCode_UNECERec20.KGM)
            , (3, "Λίτρα", UnitMeasureCode_UNECERec20.LTR)
            , (4, "Μέτρα", UnitMeasureCode_UNECERec20.MTR)
            , (5, "Τετραγωνικά Μέτρα", UnitMeasureCode_UNECERec20.MTK)
            , (6, "Κυβικά Μέτρα", UnitMeasureCode_UNECERec20.MTQ)
            , (7, "Τεμάχια_Λοιπές Περιπτώσεις", UnitMeasureCode_UNECERec20.EA)
            , (8, "Παροχή υπηρεσίας", UnitMeasureCode_UNECERec20.HUR)
        };

        /// <summary>
        /// Cache for GetVatRate. It stays null, and the lookup is repeated on every call, until a
        /// matching rate has been found.
        /// </summary>
        private InvoicingVATRate vatRateFK = null;

        /// <summary>
        /// A new in-memory line starts with Code -1. The row-based constructors below take Code
        /// from the row instead.
        /// </summary>
        public InvoiceItem()
        {
            this.Code = -1;
        }
        /// <summary>
        /// Both row constructors hand the row and the optional custom-field rows to the base class
        /// together with a fixed true flag.
        /// </summary>
        public InvoiceItem(Dict row, Dict[] custom = null) : base(row, custom, true) { }
        public InvoiceItem(System.Data.DataRow row, Dict[] custom = null) : base(row, custom, true) { }

        /// <summary>
        /// Accepts every custom field, whatever its content.
        /// </summary>
        public bool IsAllowedCustomField(CustomField customfield)
        {
            return true;
        }

        /// <summary>
        /// Returns the same one-character text for every instance, whatever the line's state.
        /// </summary>
        public string ObjectDesctiption()
        {
            return "?";
        }

        #region Table Fields

        /// <summary>
        /// Primary key column. ApiProvider marks it as the key for the API provider layer.
        /// </summary>
        [ModelAttributes(Field = "invt_code", ApiProvider = APIProviderEnum.PKey)]
        [CommonAttribute("Invoice item code", "Κωδικός στοιχείου τιμολογίου")]
        public override int Code { get; set; }

        /// <summary>
        /// Foreign key to the owning Invoice. The relationship is declared as OneToMany on the
        /// attribute.
        /// </summary>
        [ModelAttributes(Field = "invi_code", ApiProvider = APIProviderEnum.APIs, ReferencedEntityType = typeof(Invoice), RelationshipType = RelationshipType.OneToMany)]
        [CommonAttribute("Invoice code reference", "Αναφορά κωδικού τιμολογίου")]
        public int? InvoiceCode { get; set; }

        /// <summary>
        /// Foreign key to Item. Only the code is mapped: the Item object itself is loaded by
        /// LoadItem into ItemFK.
        /// </summary>
        [ModelAttributes(Field = "item_code", ApiProvider = APIProviderEnum.APIs, ReferencedEntityType = typeof(Item), RelationshipType = RelationshipType.OneToOne)]
        [CommonAttribute("Item code reference", "Αναφορά κωδικού είδους")]
        public int? ItemCode { get; set; }
        /// <summary>
        /// Has no mapping attribute, so it is filled only by LoadItem or by outside assignment.
        /// Several getters below call LoadItem before reading it.
        /// </summary>
        public Item ItemFK { get; set; }

        [ModelAttributesAPIYes(Field = "invt_desc")]
        [CommonAttribute("Item description", "Περιγραφή είδους")]
        public string Description { get; set; }

        /// <summary>
        /// Carries no Field, unlike most neighbouring properties, so no column name is given for it
        /// here.
        /// </summary>
        [ModelAttributesAPI]
        [CommonAttribute("Discount option", "Δικαίωμα Έκπτωσης")]
        public bool? DiscountOption { get; set; }

        /// <summary>
        /// Per-unit price. DiscountValue multiplies it by Quantity, and the tax-category path in
        /// CalculateExtraAmounts uses it when the category has no value of its own.
        /// </summary>
        [ModelAttributesAPIYes(Field = "invt_uvalue", DisplayFormat = "########,##0.00#### $")]
        [CommonAttribute("Unit value price", "Τιμή μονάδας")]
        public decimal UnitValue { get; set; }

        /// <summary>
        /// Stored in the invt_recordtype column. Only the exact value 1 is treated as negative by
        /// HasNegativeValue and RecordType.
        /// </summary>
        [ModelAttributesAPINo(Field = "invt_recordtype")]
        [CommonAttribute("Negative value indicator", "Δείκτης αρνητικής αξίας")]
        public int IsNegativeValue { get; set; }
        /// <summary>
        /// Any value other than 1, including 0 or 2, counts as not negative.
        /// </summary>
        public bool HasNegativeValue() => this.IsNegativeValue == 1;

        /// <summary>
        /// Line-level CPV code. GetB2G_CpvCode prefers it over the item's code.
        /// </summary>
        [ModelAttributesAPI(Field = "invt_cpvcode")]
        [CommonAttribute("B2G CPV code", "Κωδικός CPV για B2G")]
        public string B2G_CpvCode { get; set; }

        /// <summary>
        /// Maps the flag to a RecordTypeEnum value by casting an integer: 7 when IsNegativeValue is
        /// 1, otherwise 0.
        /// </summary>
        public RecordTypeEnum RecordType => (RecordTypeEnum)(IsNegativeValue == 1 ? 7 : 0);

        /// <summary>
        /// Can be written directly, or indirectly through the MeasurementUnit setter when its
        /// myDATA lookup succeeds.
        /// </summary>
        [ModelAttributesAPINo(Field = "invt_unitmeasurement")]
        [CommonAttribute("Unit measurement code", "Κωδικός μονάδας μέτρησης")]
        public int? UnitMeasurementCode { get; set; }

        /// <summary>
        /// Resolves UnitMeasurementCode against the global ListOfValues. A null, zero or negative
        /// code makes the predicate false for every entry, so the result is null.
        /// </summary>
        [ModelAttributes]
        [CommonAttribute("Unit measurement value", "Αξία μονάδας μέτρησης")]
        public LOVValue UnitMeasurement
        {
            get
            {
                return tornevo.Core.PersistentData.ObjectLists.ListOfValues.FirstOrDefault(x => UnitMeasurementCode > 0 && x.Code == UnitMeasurementCode);
            }
        }

        /// <summary>
        /// When there is no unit code and the loaded item is a service, returns the entry for code
        /// 104 with its MyDataCode cleared. Otherwise it converts UnitMeasurementCode, which may be
        /// null, through Item.CodeToUnitMeasurementMyData.
        /// </summary>
        public LOVValue_MyData UnitMeasMyData
        {
            get
            {
                // ItemIsService reads ItemFK without loading it. This branch is therefore taken
                // only when the item has already been loaded.
                if (!UnitMeasurementCode.HasValue && ItemIsService)
                {
                    var x = Item.CodeToUnitMeasurementMyData(104); // Υπηρεσία with no associated code in dropdowns
                    // The object returned by CodeToUnitMeasurementMyData is changed in place
                    // before being returned.
                    x.MyDataCode = null;
                    return x;
                }
                else
                    return Item.CodeToUnitMeasurementMyData(UnitMeasurementCode);
            }
        }

        public virtual int? OtherMeasurementUnitQuantity { get; set; }

        public virtual string OtherMeasurementUnitTitle { get; set; }

        /// <summary>
        /// VAT rate as a fraction; the 0.##% format shows 0.24 as 24%. The VATRate setter
        /// overwrites it, and the VAT amounts in CalculateExtraAmounts multiply by it directly.
        /// </summary>
        [ModelAttributesAPINo(Field = "invt_tax", DisplayFormat = "0.##%")]
        [CommonAttribute("Tax rate", "Συντελεστής φόρου")]
        public decimal Tax { get; set; }

        /// <summary>
        /// Line total. CalculateExtraAmounts sets it to 0 when the item's tax category resolves.
        /// </summary>
        [AmountWithCurrency(Field = "invt_total", ApiProvider = APIProviderEnum.Providers)]
        [CommonAttribute("Total amount", "Συνολικό ποσό")]
        public decimal Total { get; set; }

        /// <summary>
        /// Discount as a percentage, so 5 means five per cent. DiscountValue divides it by 100.
        /// </summary>
        [ModelAttributesAPI(Field = "invt_discount")]
        [CommonAttribute("Discount percentage", "Ποσοστό έκπτωσης")]
        public decimal Discount { get; set; }

        /// <summary>
        /// Rounded discount money: Quantity × UnitValue × Discount / 100. Example: 3 × 10 × 5 / 100
        /// = 1.5, then passed through AmountRounding.
        /// </summary>
        public decimal DiscountValue
        {
            get { return AmountRounding(Quantity * UnitValue * Discount / 100); }
        }

        /// <summary>
        /// Base for the fees, other-taxes and stamp-duty percentages and for
        /// AmountForWitheldCalculation. CalculateExtraAmounts zeroes it on the tax-category path.
        /// </summary>
        [AmountWithCurrency(Field = "invt_net", ApiProvider = APIProviderEnum.APIe)]
        [CommonAttribute("Net amount", "Καθαρό ποσό")]
        public decimal Net { get; set; }

        public decimal NetCorrection { get; set; }

        public decimal RealNet { get; set; }

        /// <summary>
        /// The SQL in Queries only reads lines whose invt_visible is 1.
        /// </summary>
        [ModelAttributes(Field = "invt_visible", ApiProvider = APIProviderEnum.Providers)]
        [CommonAttribute("Visibility flag", "Ένδειξη ενεργής εγγραφής")]
        public override bool Visible { get; set; }

        /// <summary>
        /// Decimal quantity stored in invt_quantity_dec. This is the column the pivot queries sum,
        /// and it is separate from the integer invt_quantity below.
        /// </summary>
        [ModelAttributesAPI(Field = "invt_quantity_dec", DisplayFormat = "#########,##0.#####")]
        [CommonAttribute("Quantity", "Ποσότητα")]
        public decimal Quantity { get; set; }

        /// <summary>
        /// Does not call LoadItem. It reports false when ItemFK has not been loaded yet, even if
        /// the item is a service.
        /// </summary>
        bool ItemIsService => this.ItemFK?.IsService ?? false;

        /// <summary>
        /// The answer from the unit of measure wins. The item's flag is used only when
        /// UnitMeasMyData is null.
        /// </summary>
        public bool? IsService => IsUnitMeasService(this.UnitMeasMyData) ?? ItemIsService;

        /// <summary>
        /// Returns null for a null entry, so callers can fall back to another source. Otherwise it
        /// is true only when ORMCode is 104.
        /// </summary>
        static bool? IsUnitMeasService(LOVValue_MyData unitMeasMyData) => unitMeasMyData == null ? null : (bool?)(unitMeasMyData.ORMCode == 104);

        /// <summary>
        /// Integer column kept next to Quantity. Its setter is private, so outside code can only
        /// read it.
        /// </summary>
        [ModelAttributes(Field = "invt_quantity", ApiProvider = APIProviderEnum.Providers)]
        [CommonAttribute("Quantity integer (deprecated)", "Ποσότητα ακέραιος (παλαιό)")]
        public int invt_quantity { get; private set; }

        /// <summary>
        /// Private setter and no Field, so its value comes from the mapping layer or from this
        /// class.
        /// </summary>
        [ModelAttributesAPI]
        [CommonAttribute("Invoice detail type", "Τύπος λεπτομέρειας τιμολογίου")]
        public int InvoiceDetailType { get; private set; }

        /// <summary>
        /// Works out the myDATA VAT category number for this line. Two early exits return 8, and
        /// every other case asks myDATA.Utils.TaxToVatCategoryMyData using the country code and
        /// Tax.
        /// </summary>
        public Result<int?> VatCategoryMyData(int? cntr_code, TaxTypeEnum taxtype, VoucherType vt)
        {
            var res = new Result<int?>();

            // A null voucher type makes the null-conditional expression null, and ?? turns that
            // into false, so the check is skipped.
            if (vt?.IsCommon(VoucherTypeCommon.DA) ?? false)
            {
                res.Object = 8;
                return res;
            }

            // Both conditions are required. A zero Tax with any other tax type still goes through
            // the lookup.
            if (Tax == 0 && taxtype == TaxTypeEnum.Without)
            {
                res.Object = 8;
                return res;
            }

            // The inner result goes through MergeAndReturnOther on res before its values are read
            // here.
            var result = res.MergeAndReturnOther(myDATA.Utils.TaxToVatCategoryMyData(cntr_code, Tax));

            // When the inner lookup is not Finished, res.Object stays null but res is still
            // returned. Callers must check the result rather than rely on Object alone.
            if (result.Finished)
                res.Object = result.Object;

            return res;
        }

        /// <summary>
        /// Has an internal setter and is not read or written by the shown code of this class.
        /// </summary>
        public decimal VatAmount { get; internal set; }

        /// <summary>
        /// Stored code. CalculateVatExemptionCategory resolves it into VatExemptionCategoryMyData.
        /// </summary>
        [ModelAttributesAPINo(Field = "invt_vatexemptioncategory")]
        [CommonAttribute("VAT exemption category code", "Κωδικός κατηγορίας απαλλαγής ΦΠΑ")]
        public int? VatExemptionCategoryCode { get; set; }
        /// <summary>
        /// Stays null until CalculateVatExemptionCategory finds a code greater than 0. It is
        /// resolved only once while it is non-null.
        /// </summary>
        public LOVValue_MyData VatExemptionCategoryMyData { get; set; }

        /// <summary>
        /// Explicit withheld amount. CalculateExtraAmounts uses it only when it is greater than 0;
        /// otherwise the percentage category decides.
        /// </summary>
        [ModelAttributesAPI(Field = "invt_withheldamount")]
        [CommonAttribute("Withheld amount", "Ποσό παρακράτησης")]
        public decimal? WithheldAmount { get; set; }

        /// <summary>
        /// Withheld percentage category code, resolved into WithheldPercentCategoryMyData by
        /// CalculateExtraAmounts.
        /// </summary>
        [ModelAttributesAPINo(Field = "invt_withheldpercentcategory")]
        [CommonAttribute("Withheld percentage category code", "Κωδικός κατηγορίας ποσοστού παρακράτησης")]
        public int? WithheldPercentCategoryCode { get; set; }
        /// <summary>
        /// Also decides WithheldAmountEntity. While this is null, the entity defaults to
        /// ForCustomer.
        /// </summary>
        public LOVValue_MyData WithheldPercentCategoryMyData { get; set; }

        /// <summary>
        /// Written only by CalculateExtraAmounts, from WithheldAmount or from the category
        /// percentage.
        /// </summary>
        [ModelAttributesAPINo(Field = "invt_withheldamountfinal")]
        [CommonAttribute("Final withheld amount", "Τελικό ποσό παρακράτησης")]
        public decimal? WithheldAmountFinal { get; internal set; }

        /// <summary>
        /// Shows the withheld amount only when it is borne by the customer. For any other entity
        /// the result is null, even if WithheldAmountFinal has a value.
        /// </summary>
        public decimal? WithheldAmountFinalForCustomer => (WithheldAmountEntity == ExtraAmountEntity.ForCustomer) ? WithheldAmountFinal : default(decimal?);

        /// <summary>
        /// Explicit fees amount. Any non-null value, zero included, takes priority over the fees
        /// percentage.
        /// </summary>
        [ModelAttributesAPI(Field = "invt_feesamount")]
        [CommonAttribute("Fees amount", "Ποσό τελών")]
        public decimal? FeesAmount { get; set; }

        /// <summary>
        /// The setter is internal. CalculateExtraAmounts resolves this code into
        /// FeesPercentCategoryMyData.
        /// </summary>
        [ModelAttributesAPINo(Field = "invt_feespercentcategory")]
        [CommonAttribute("Fees percentage category code", "Κωδικός κατηγορίας ποσοστού τελών")]
        public int? FeesPercentCategoryCode { get; internal set; }
        public LOVValue_MyData FeesPercentCategoryMyData { get; internal set; }

        /// <summary>
        /// Copied from FeesPercentCategoryMyData only when that lookup runs. It decides
        /// FeesAmountHasVat.
        /// </summary>
        public ExtraAmountBehaviour FeesCategoryKind { get; internal set; }

        /// <summary>
        /// Result of CalculateExtraAmounts: the rounded explicit fees, or the category value × Net.
        /// </summary>
        [ModelAttributesAPINo(Field = "invt_feesamountfinal")]
        [CommonAttribute("Final fees amount", "Τελικό ποσό τελών")]
        public decimal? FeesAmountFinal { get; internal set; }
        /// <summary>
        /// Overwritten on each CalculateExtraAmounts run: true only when FeesCategoryKind is
        /// IncludesVAT.
        /// </summary>
        public bool FeesAmountHasVat { get; set; }

        /// <summary>
        /// Null unless FeesAmountHasVat. Otherwise it holds FeesAmountFinal × Tax, rounded.
        /// </summary>
        [ModelAttributes(Field = "invt_feesvatamount")]
        [CommonAttribute("Fees VAT amount", "Ποσό ΦΠΑ τελών")]
        public decimal? FeesVatAmount { get; set; }

        /// <summary>
        /// Explicit other-taxes amount. The tax-category path in CalculateExtraAmounts can also
        /// fill it.
        /// </summary>
        [ModelAttributesAPI(Field = "invt_othertaxesamount")]
        [CommonAttribute("Other taxes amount", "Ποσό άλλων φόρων")]
        public decimal? OtherTaxesAmount { get; set; }

        /// <summary>
        /// Also set by the tax-category path, which sets it to the category's ORMCode.
        /// </summary>
        [ModelAttributesAPINo(Field = "invt_othertaxespercentcategory")]
        [CommonAttribute("Other taxes percentage category code", "Κωδικός κατηγορίας ποσοστού άλλων φόρων")]
        public int? OtherTaxesPercentCategoryCode { get; set; }
        /// <summary>
        /// Resolved from OtherTaxesPercentCategoryCode once, by CalculateExtraAmounts.
        /// </summary>
        public LOVValue_MyData OtherTaxesPercentCategoryMyData { get; internal set; }

        /// <summary>
        /// Set only when the other-taxes lookup returns a non-null entry. It decides
        /// OtherTaxesAmountHasVat.
        /// </summary>
        public ExtraAmountBehaviour OtherTaxesCategoryKind { get; internal set; }

        /// <summary>
        /// Result of CalculateExtraAmounts: the rounded explicit amount, or the category value ×
        /// Net.
        /// </summary>
        [ModelAttributesAPINo(Field = "invt_othertaxesamountfinal")]
        [CommonAttribute("Final other taxes amount", "Τελικό ποσό άλλων φόρων")]
        public decimal? OtherTaxesAmountFinal { get; internal set; }

        /// <summary>
        /// Null unless OtherTaxesAmountHasVat. Otherwise it holds OtherTaxesAmountFinal × Tax,
        /// rounded.
        /// </summary>
        [ModelAttributes(Field = "invt_othertaxesvatamount")]
        [CommonAttribute("Other taxes VAT amount", "Ποσό ΦΠΑ άλλων φόρων")]
        public decimal? OtherTaxesVatAmount { get; internal set; }

        /// <summary>
        /// Overwritten on each CalculateExtraAmounts run from OtherTaxesCategoryKind.
        /// </summary>
        public bool OtherTaxesAmountHasVat { get; set; }

        /// <summary>
        /// Sum of FeesVatAmount and OtherTaxesVatAmount, with null counted as 0.
        /// </summary>
        [ModelAttributes(Field = "invt_extraamounttotalvat")]
        [CommonAttribute("Extra amount total VAT", "Συνολικό ΦΠΑ επιπλέον ποσών")]
        public decimal ExtraAmountTotalVat { get; internal set; }


        /// <summary>
        /// Explicit stamp-duty amount. A non-null value, zero included, takes priority over the
        /// percentage.
        /// </summary>
        [ModelAttributesAPI(Field = "invt_stampdutyamount")]
        [CommonAttribute("Stamp duty amount", "Ποσό χαρτοσήμου")]
        public decimal? StampDutyAmount { get; internal set; }

        [ModelAttributesAPINo(Field = "invt_stampdutypercentcategory")]
        [CommonAttribute("Stamp duty percentage category code", "Κωδικός κατηγορίας ποσοστού χαρτοσήμου")]
        public int? StampDutyPercentCategoryCode { get; internal set; }
        /// <summary>
        /// Resolved from StampDutyPercentCategoryCode by CalculateExtraAmounts when the code is
        /// greater than 0.
        /// </summary>
        public LOVValue_MyData StampDutyPercentCategoryMyData { get; internal set; }

        /// <summary>
        /// Result of CalculateExtraAmounts: the rounded explicit amount, or the category value ×
        /// Net.
        /// </summary>
        [ModelAttributesAPINo(Field = "invt_stampdutyamountfinal")]
        [CommonAttribute("Final stamp duty amount", "Τελικό ποσό χαρτοσήμου")]
        public decimal? StampDutyAmountFinal { get; internal set; }

        /// <summary>
        /// Reading StampDutyEntity may load ItemFK, so this getter can trigger a cache or database
        /// lookup.
        /// </summary>
        public decimal? StampDutyAmountFinalForCustomer => (StampDutyEntity == ExtraAmountEntity.ForCustomer) ? StampDutyAmountFinal : default(decimal?);

        /// <summary>
        /// Raw deductions. CalculateExtraAmounts copies it, rounded, into DeductionsAmountFinal.
        /// </summary>
        [ModelAttributes(Field = "invt_deductionsamount")]
        [CommonAttribute("Deductions amount", "Ποσό εκπτώσεων")]
        public decimal? DeductionsAmount { get; internal set; }

        /// <summary>
        /// Has no mapping attribute and is filled only by CalculateExtraAmounts. HasDeductions,
        /// AmountForWitheldCalculation and TotalAllowanceAmount all read it.
        /// </summary>
        public decimal? DeductionsAmountFinal { get; internal set; }

        /// <summary>
        /// Decides whether the deductions are shown for the customer and whether they reduce the
        /// base used for the withheld percentage.
        /// </summary>
        [ModelAttributesAPINo(Field = "invt_deductionsamount_entity")]
        [CommonAttribute("Deductions amount entity", "Οντότητα ποσού εκπτώσεων")]
        public DeductionEntity DeductionsEntity { get; internal set; }

        /// <summary>
        /// Both ForCustomer and ForCustomer_DontUseForWithheldCalculation count as customer-facing.
        /// The second value only changes the withheld calculation.
        /// </summary>
        public static bool HasForCustomer(DeductionEntity entity) => entity == DeductionEntity.ForCustomer || 
            entity == DeductionEntity.ForCustomer_DontUseForWithheldCalculation;

        /// <summary>
        /// Null unless HasForCustomer accepts DeductionsEntity. Otherwise it returns
        /// DeductionsAmountFinal.
        /// </summary>
        public decimal? DeductionsAmountForCustomer => (HasForCustomer(DeductionsEntity)) ? DeductionsAmountFinal : default(decimal?);


        /// <summary>
        /// Decides whether the deductions reduce the base for the withheld percentage. It returns
        /// false for three cases: the item whose CodeName is the literal checked here, the
        /// DontUseForWithheldCalculation entity, and the ForThirdParty entity.
        /// </summary>
        public bool UseDeductionsForWitheldCalculation
        {
            get
            {
                // Loads the item so the CodeName check can see it. If ItemCode is not set, ItemFK
                // stays null and the check passes through.
                if (this.ItemFK == null)
                    LoadItem();

                if (this.ItemFK?.CodeName == "1000-07-01")
                    return false;

                if (DeductionsEntity == DeductionEntity.ForCustomer_DontUseForWithheldCalculation)
                    return false;

                if (DeductionsEntity == DeductionEntity.ForThirdParty) 
                    return false;

                // Every other DeductionEntity value, including ForCustomer, lets the deductions
                // count.
                return true;
            }
        }

        /// <summary>
        /// Taken from the resolved withheld category. It falls back to ForCustomer while
        /// WithheldPercentCategoryMyData is null, for example before CalculateExtraAmounts has
        /// resolved it.
        /// </summary>
        public ExtraAmountEntity WithheldAmountEntity
        {
            get
            {
                if (WithheldPercentCategoryMyData != null)
                    return WithheldPercentCategoryMyData.CategoryForEntity;

                return ExtraAmountEntity.ForCustomer;
            }
        }

        /// <summary>
        /// Stamp duty is assigned to a third party only for the item with the CodeName literal
        /// below; every other line reports ForCustomer.
        /// </summary>
        public ExtraAmountEntity StampDutyEntity
        {

            get
            {
                // Loads the item on demand, so this getter can reach the item cache or the
                // database.
                if (this.ItemFK == null)
                    LoadItem();

                if (this.ItemFK?.CodeName == "1000-07-01")
                    return ExtraAmountEntity.ForThirdParty;

                return ExtraAmountEntity.ForCustomer;
            }
        }

        /// <summary>
        /// Base amount for the withheld percentage. Example: Net 100 and DeductionsAmountFinal 10
        /// with deductions in use give 90; with deductions null or not in use the result is 100.
        /// </summary>
        public decimal AmountForWitheldCalculation
        {
            get
            {
                decimal net = this.Net;
                // Unary minus binds before ??, so a null DeductionsAmountFinal becomes null and
                // then 0, while 10 becomes -10.
                decimal deductions = this.UseDeductionsForWitheldCalculation ? -this.DeductionsAmountFinal ?? 0 : 0;

                return net + deductions;   
                 
            }
        }

        /// <summary>
        /// Adds only the extra amounts whose category includes VAT. Example: fees 5 with
        /// FeesAmountHasVat and other taxes 3 without it give 5.
        /// </summary>
        public decimal ExtraAmountTotalWithTax => (FeesAmountHasVat ? FeesAmountFinal ?? 0 : 0) + (OtherTaxesAmountHasVat ? OtherTaxesAmountFinal ?? 0 : 0);

        /// <summary>
        /// Internal setter only; this class does not read it.
        /// </summary>
        public bool AllowEmptyUnitValue { get; internal set; }

        /// <summary>
        /// Null parts count as 0. Both inputs are filled by CalculateExtraAmounts.
        /// </summary>
        public decimal TotalAllowanceAmount => (WithheldAmountFinal ?? 0) + (DeductionsAmountFinal ?? 0);
        /// <summary>
        /// Sum of fees, other taxes and stamp duty final amounts, with nulls counted as 0.
        /// </summary>
        public decimal TotalChargeAmount => (FeesAmountFinal ?? 0) + (OtherTaxesAmountFinal ?? 0) + (StampDutyAmountFinal ?? 0);

        /// <summary>
        /// True for a non-zero explicit amount or for any category code, even if that category
        /// resolves to nothing.
        /// </summary>
        public bool HasWithheldAmount() => (WithheldAmount.HasValue && WithheldAmount.Value != 0) || WithheldPercentCategoryCode.HasValue;
        /// <summary>
        /// Reads the computed DeductionsAmountFinal rather than DeductionsAmount. It stays false
        /// until CalculateExtraAmounts has run.
        /// </summary>
        public bool HasDeductions() => DeductionsAmountFinal.HasValue;
        /// <summary>
        /// True for a non-zero explicit fees amount or for any fees category code.
        /// </summary>
        public bool HasFeesAmount() => (FeesAmount.HasValue && FeesAmount.Value != 0) || FeesPercentCategoryCode.HasValue;
        public bool HasOtherAmount() => (OtherTaxesAmount.HasValue && OtherTaxesAmount.Value != 0) || OtherTaxesPercentCategoryCode.HasValue;
        /// <summary>
        /// True for a non-zero explicit stamp-duty amount or for any stamp-duty category code.
        /// </summary>
        public bool HasStampDutyAmount() => (StampDutyAmount.HasValue && StampDutyAmount.Value != 0) || StampDutyPercentCategoryCode.HasValue;

        /// <summary>
        /// Covers fees, other taxes and stamp duty. Withheld amounts and deductions are checked
        /// separately.
        /// </summary>
        public bool HasExtraAmount() => HasFeesAmount() || HasOtherAmount() || HasStampDutyAmount();

        /// <summary>
        /// Default version handed to AmountRounding when CalculateExtraAmounts gets no appversion
        /// of its own.
        /// </summary>
        public string InvoiceAppVersion { get; set; }

        /// <summary>
        /// Backing value for UseTaxCategory, which may set it from the loaded item.
        /// </summary>
        private bool useTaxCategory { get; set; }

        /// <summary>
        /// While the backing value is false, each read loads the item and re-checks
        /// TaxCategoryCode. Once it is true, it stays true until the setter changes it.
        /// </summary>
        public bool UseTaxCategory
        {
            get
            {
                if (!useTaxCategory)
                {
                    LoadItem();

                    // True only when an item was found and it carries a tax category code.
                    // CalculateExtraAmounts relies on this before reading ItemFK.TaxCategoryCode.
                    useTaxCategory = ItemFK != null && ItemFK.TaxCategoryCode != null;
                }

                return useTaxCategory;
            }
            set
            {
                useTaxCategory = value;
            }
        }

        [ModelAttributesAPI(Field = "invt_novat195")]
        [CommonAttribute("No VAT 195 flag", "Χωρίς ΦΠΑ 195")]
        public bool NOT_VAT_195 { get; set; }

        /// <summary>
        /// Loads the item on every read. It is false when no item can be found.
        /// </summary>
        public bool VATAmountOnly
        {
            get
            {
                LoadItem();

                return this.ItemFK != null && this.ItemFK.VATAmountOnly;
            }
        }

        /// <summary>
        /// Converts the fractional rate to a percentage, so a rate of 0.24 gives 24. It is null
        /// only when VATRate is null.
        /// </summary>
        public decimal? VATPercentage => VATRate * 100;

        [ModelAttributesAPIYes]
        [CommonAttribute("VAT rate", "Συντελεστής ΦΠΑ")]
        public decimal? VATRate
        {
            // Falls back to Tax when no explicit rate was set. Because Tax is never null, the
            // getter never returns null.
            get => vatRate ?? Tax;            
            set
            {
                this.vatRate = value;

                // Keeps Tax in step with the rate. Setting null stores 0 in Tax, so the getter
                // then returns 0 rather than null.
                this.Tax = vatRate ?? 0;
            }
        }

        /// <summary>
        /// Writing this also tries to set UnitMeasurementCode from the myDATA measurement-unit
        /// list.
        /// </summary>
        [ModelAttributesAPI]
        [CommonAttribute("Measurement unit", "Μονάδα μέτρησης")]
        public int? MeasurementUnit
        {
            get => measurementUnit;
            set
            {
                this.measurementUnit = value;
                // The lookup key is the number's string form.
                var unitmeas = ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.MeasurementUnit, measurementUnit.ToString());
                // A failed lookup leaves the previous UnitMeasurementCode unchanged, so the two
                // properties can disagree.
                if (unitmeas != null)
                    this.UnitMeasurementCode = unitmeas.ORMCode;
            }
        }

        #endregion

        public InvoiceLineItem ChangedLineCalculations { get; internal set; }
        /// <summary>
        /// Backing value for MeasurementUnit. Its setter also updates UnitMeasurementCode.
        /// </summary>
        private int? measurementUnit;

        /// <summary>
        /// Does nothing when ondemand is false. Otherwise the item is loaded first, because
        /// CalculateExtraAmounts reads ItemFK through UseTaxCategory.
        /// </summary>
        public override void LoadForeignKeyObjects(bool ondemand = true)
        {
            if (ondemand)
            {
                LoadItem();

                // Passes InvoiceAppVersion explicitly, which is the same value
                // CalculateExtraAmounts would use when given null.
                CalculateExtraAmounts(InvoiceAppVersion);
            }
        }

        /// <summary>
        /// Fills ItemFK at most once. It does nothing when ItemFK is already set or ItemCode is
        /// null, zero or negative, because a null ItemCode makes the comparison false.
        /// </summary>
        private void LoadItem()
        {
            if (ItemCode > 0 && ItemFK == null)
            {
                // Tries the in-memory item list first.
                ItemFK = PersistentData.ObjectLists.Items.FirstOrDefault(x => x.Code == ItemCode);

                // Falls back to a database query limited to visible items. If that also finds
                // nothing, ItemFK stays null and later calls query again.
                if (ItemFK == null)
                    ItemFK = Configuration.conn.ORMObject<Item>($"item_visible = 1 and item_code = {ItemCode}");
            }
        }



        /// <summary>
        /// Resolves the exemption category once. A code of 0 or less, or an already set object,
        /// means no lookup.
        /// </summary>
        public void CalculateVatExemptionCategory()
        {
            if (VatExemptionCategoryCode > 0 && VatExemptionCategoryMyData == null)
            {
                VatExemptionCategoryMyData = Item.CodeToPercentCategoryMyData(MyDataListTypesEnum.VatExemption, VatExemptionCategoryCode.Value);
            }
        }

        /// <summary>
        /// Recomputes every extra amount. The order matters: the tax-category step can set the
        /// other-taxes code before the category lookups run, DeductionsAmountFinal is set before
        /// the withheld amount that depends on it, and the fees and other-taxes final amounts are
        /// set before the VAT figures built from them.
        /// </summary>
        public void CalculateExtraAmounts(string appversion = null)
        {
            // Every AmountRounding call below receives this version.
            appversion = appversion ?? InvoiceAppVersion;

            if (UseTaxCategory)
            {
                // UseTaxCategory has already confirmed that ItemFK and its TaxCategoryCode are
                // set.
                var taxCategoryMyData = ObjectLists_MyData.GetFromORM(null, ItemFK.TaxCategoryCode);
                if (taxCategoryMyData != null)
                {
                    // Net and Total are zeroed whenever the category resolves, whatever its list
                    // type. Later percentage amounts based on Net therefore come out as 0.
                    Net = 0;
                    Total = 0;
                    // Example: Quantity 2 with a category value of 1.5 gives 3. If the category
                    // value is null and UnitValue is 4, the result is 8.
                    var otherTaxesAmount = this.AmountRounding(Quantity * (taxCategoryMyData.ValueDecimal ?? UnitValue), appversion);
                    // Only an OtherTaxes category keeps the computed amount. For other list types
                    // it is discarded, while Net and Total stay at 0.
                    if (taxCategoryMyData.ListType == MyDataListTypesEnum.OtherTaxes)
                    {
                        OtherTaxesPercentCategoryCode = taxCategoryMyData.ORMCode;
                        // Being non-null, this amount takes priority over the other-taxes
                        // percentage further down.
                        OtherTaxesAmount = otherTaxesAmount;
                    }
                }
            }

            CalculateVatExemptionCategory();

            // Each lookup below runs only while its object is still null. A later change of the
            // code is not picked up while the resolved object is still set.
            if (WithheldPercentCategoryCode > 0 && WithheldPercentCategoryMyData == null)
            {
                WithheldPercentCategoryMyData = Item.CodeToPercentCategoryMyData(MyDataListTypesEnum.Withheld, WithheldPercentCategoryCode.Value);
            }
            if (FeesPercentCategoryCode > 0 && FeesPercentCategoryMyData == null)
            {
                FeesPercentCategoryMyData = Item.CodeToPercentCategoryMyData(MyDataListTypesEnum.Fees, FeesPercentCategoryCode.Value);
                // The fees kind is copied only at the moment the lookup runs.
                FeesCategoryKind = FeesPercentCategoryMyData.CategoryKind;
            }
            if (OtherTaxesPercentCategoryCode > 0 && OtherTaxesPercentCategoryMyData == null)
            {
                OtherTaxesPercentCategoryMyData = Item.CodeToPercentCategoryMyData(MyDataListTypesEnum.OtherTaxes, OtherTaxesPercentCategoryCode.Value);
                // Unlike the fees branch, the kind is copied only when the lookup returned an
                // entry.
                if (OtherTaxesPercentCategoryMyData != null)
                    OtherTaxesCategoryKind = OtherTaxesPercentCategoryMyData.CategoryKind;
            }
            if (StampDutyPercentCategoryCode > 0 && StampDutyPercentCategoryMyData == null)
            {
                StampDutyPercentCategoryMyData = Item.CodeToPercentCategoryMyData(MyDataListTypesEnum.StampDuty, StampDutyPercentCategoryCode.Value);
            }

            // A null DeductionsAmount stays null; any value, zero included, is rounded.
            DeductionsAmountFinal = DeductionsAmount == null? DeductionsAmount : this.AmountRounding(DeductionsAmount.Value, appversion);

            // Only a positive explicit amount is used. Zero or negative falls through to the
            // percentage path. Example: category value 0.2, Net 100 and deductions 10 in use give
            // 0.2 × 90 = 18 before rounding.
            if (WithheldAmount > 0)
                WithheldAmountFinal = this.AmountRounding(WithheldAmount.Value, appversion);
            else
                WithheldAmountFinal = this.AmountRounding(WithheldPercentCategoryMyData == null ? null : WithheldPercentCategoryMyData.ValueDecimal * AmountForWitheldCalculation, appversion);


            // Any non-null explicit amount, including 0, wins over the category. Without a
            // category the product is null.
            if (OtherTaxesAmount != null)
                OtherTaxesAmountFinal = this.AmountRounding(OtherTaxesAmount.Value, appversion);
            else
                OtherTaxesAmountFinal = this.AmountRounding(OtherTaxesPercentCategoryMyData?.ValueDecimal * Net, appversion);

            // Recomputed on every run from the stored kind, which keeps its last value when no new
            // lookup happens.
            OtherTaxesAmountHasVat = OtherTaxesCategoryKind == ExtraAmountBehaviour.IncludesVAT;

            // Same rule as other taxes: a non-null explicit fees amount, even 0, wins over the
            // percentage.
            if (FeesAmount != null)
                FeesAmountFinal = this.AmountRounding(FeesAmount.Value, appversion);
            else
                FeesAmountFinal = this.AmountRounding(FeesPercentCategoryMyData?.ValueDecimal * Net, appversion);

            FeesAmountHasVat = FeesCategoryKind == ExtraAmountBehaviour.IncludesVAT;

            // Example: fees 10 with Tax 0.24 give 2.4 before rounding.
            if (FeesAmountHasVat)
                FeesVatAmount = this.AmountRounding(FeesAmountFinal * Tax, appversion);
            else
                FeesVatAmount = null;

            if (OtherTaxesAmountHasVat)
                OtherTaxesVatAmount = this.AmountRounding(OtherTaxesAmountFinal * Tax, appversion);
            else
                OtherTaxesVatAmount = null;

            // Null parts count as 0, so the total is 0 when neither extra amount carries VAT.
            ExtraAmountTotalVat = (FeesVatAmount ?? 0) + (OtherTaxesVatAmount ?? 0);

            // A non-null explicit stamp duty, zero included, wins; otherwise the category value ×
            // Net is used.
            if (StampDutyAmount != null)
                StampDutyAmountFinal = this.AmountRounding(StampDutyAmount.Value, appversion);
            else
                StampDutyAmountFinal = this.AmountRounding(StampDutyPercentCategoryMyData?.ValueDecimal * Net, appversion);
        }


        /// <summary>
        /// Goods count toward a total quantity and services do not. It returns null when IsService
        /// is unknown.
        /// </summary>
        internal virtual bool? IncludeInTotalQuantity()
        {
            var s = this.IsService;
            return s == null ? null : !s;
        }

        /// <summary>
        /// Recalculates the extra amounts and rebuilds the cache only when forced or when nothing
        /// is cached yet. The list then holds, in order, withheld, other taxes, fees and stamp
        /// duty, each added only when its Has* check passes.
        /// </summary>
        public List<InvoiceLineCharges> GetAllowanceCharges(bool force = false, params AllowanceChargesKind[] kind)
        {
            if (force || this.AllowancesCharges == null)
            {
                // Ensures the *Final values and VAT amounts used below are current before they are
                // packed.
                this.CalculateExtraAmounts(null);

                AllowancesCharges = new List<InvoiceLineCharges>();

                // The withheld entry uses AmountForWitheldCalculation as its base; the other
                // entries use Net.
                if (HasWithheldAmount())
                    AllowancesCharges.Add(new InvoiceLineCharges(AmountForWitheldCalculation, WithheldAmountFinal.GetValueOrDefault(), WithheldPercentCategoryMyData
                        ));

                // The other-taxes entry gets a non-null percentage, with 0 used for a missing
                // rate.
                if (HasOtherAmount())
                    AllowancesCharges.Add(new InvoiceLineCharges(this.Net, OtherTaxesAmountFinal.GetValueOrDefault(), OtherTaxesPercentCategoryMyData, OtherTaxesAmountHasVat, this.VATPercentage.GetValueOrDefault(), OtherTaxesVatAmount));

                // The fees entry gets the nullable percentage, and its VAT amount only when
                // FeesAmountHasVat is set.
                if (HasFeesAmount())
                    AllowancesCharges.Add(new InvoiceLineCharges(this.Net, FeesAmountFinal.GetValueOrDefault(), FeesPercentCategoryMyData, FeesAmountHasVat, this.VATPercentage, FeesAmountHasVat ? this.FeesVatAmount : default(decimal?)));

                if (HasStampDutyAmount())
                    AllowancesCharges.Add(new InvoiceLineCharges(this.Net, StampDutyAmountFinal.GetValueOrDefault(), StampDutyPercentCategoryMyData));
            }

            // A null or empty kind array returns the whole cached list. Calling with no kinds
            // passes an empty params array, so it lands here.
            if (kind?.Any() != true)
                return this.AllowancesCharges;

            return GetByKind(kind);
        }

        /// <summary>
        /// Filters the list to withheld and deductions entries.
        /// </summary>
        public List<InvoiceLineCharges> GetAllowances() => GetByKind(AllowanceType);
        /// <summary>
        /// Converts each requested kind with ChargesUtils.Convert and keeps entries whose category
        /// ListType is among the results. If nothing is cached yet, it builds the list first
        /// through GetAllowanceCharges.
        /// </summary>
        public List<InvoiceLineCharges> GetByKind(params AllowanceChargesKind[] kind)
        {
            var list = kind.Select(x => ChargesUtils.Convert(x)).ToArray();
            if (list != null)
                return (this.AllowancesCharges ?? GetAllowanceCharges())?.Where(x => list.Contains(x.AllowanceCharges.ListType))?.ToList();

            return null;
        }

        /// <summary>
        /// Filters the list to other taxes, fees and stamp duty entries.
        /// </summary>
        public List<InvoiceLineCharges> GetCharges() => GetByKind(ChargesType);

        /// <summary>
        /// The line's own CPV code wins over the item's. ItemFK is not loaded here, so the item's
        /// code is seen only if it is already loaded.
        /// </summary>
        internal string GetB2G_CpvCode()
        {
            if (!string.IsNullOrWhiteSpace(B2G_CpvCode))
                return B2G_CpvCode;

            if (this.ItemFK != null && !string.IsNullOrWhiteSpace(this.ItemFK.B2G_CpvCode))
                return this.ItemFK.B2G_CpvCode;

            return null;
        }

        /// <summary>
        /// Builds an InvoicingVATRate from the Greece FPA entry whose rate equals VATRate, and
        /// caches it. When VATRate is null or no entry matches, the result is null and the lookup
        /// is retried next time.
        /// </summary>
        internal InvoicingVATRate GetVatRate()
        {
            if (this.vatRateFK == null)
            {
                if (this.VATRate.HasValue)
                {
                    var fpa = Data.GetGreece().GetFPAByRateValue(this.VATRate.Value);

                    if (fpa != null)
                        this.vatRateFK = new InvoicingVATRate(fpa.Descr, VATRate.Value, 4);
                }
            }

            return this.vatRateFK;
        }

        /// <summary>
        /// Returns the first reason the line cannot go to the calculation service, or null when
        /// none applies. HasDeductions reads DeductionsAmountFinal, so CalculateExtraAmounts must
        /// have run for the deductions check to see anything.
        /// </summary>
        internal ResultItem ValidForCalculationService()
        {
            if (this.HasExtraAmount())
                return new ResultItem("Invoice item has Extra Amounts");
            else if (this.HasDeductions())
                return new ResultItem("Invoice item has Deduction Amounts");

            return null;
        }

        /// <summary>
        /// SQL text builders for pivot reports. Inside these $@ strings, a doubled brace comes out
        /// as a single brace, so the returned text keeps literal {0}, {1}, … markers, while
        /// single-brace holes are filled in now from the connection.
        /// </summary>
        public static class Queries
        {
            /// <summary>
            /// Returns an aggregated row set for the prior-period totals. Its date filter keeps
            /// invoices before the {6} date and from the start of that date's year. Every money
            /// column flips sign when vtyp_issales and vtyp_transactiontype match the listed
            /// combinations. The text ends with union all, so it only forms valid SQL when another
            /// SELECT with the same columns follows it.
            /// </summary>
            public static string DataForPivotPreviousTotal(ConnBase conn)
            {
                // Many columns here are constants so the row lines up with the detail query's
                // columns. Lines prefixed with a marker such as {1} or {0} depend on what later
                // replaces that marker.
                return $@"
select 
'0' as invi_type,
'2014-01-01' as fulldatetime,
'2014-01-01' as fulldatetimepivot,
-1 as month, 
null as weekday, 
null as year,
null as quarter,  

null as invoiceManual,
null as InvoiceFlstCode,
null as invoiceissales,

'0' as invoicecode,
''  as  seriesname,
'' as shippingpurpose,
{{12}}'' as vouchertype,
'' as vouchertypeshort,
{{0}}S.sale_name as salesperson,

null as InvoiceNet,  -- kathari axia
SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totaltax else i.invi_totaltax end) as InvoiceNetTotalTax,
SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totaldiscount else i.invi_totaldiscount end) as InvoiceTotalDiscount,
null as invoiceValueAfterFPA,
SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (COALESCE(i.invi_totalextratax,0) + i.invi_totaltax) else (COALESCE(i.invi_totalextratax,0) + i.invi_totaltax) end) as InvoiceTotalTax,

SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totalwithheldamount else i.invi_totalwithheldamount end) as InvoiceWithheldAmount,
SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totalextraamount else i.invi_totalextraamount end) as InvoiceExtraAmount,
SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totalextratax else i.invi_totalextratax end) as InvoiceExtraVatAmount,
SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totalfeesamount else i.invi_totalfeesamount end) as InvoiceFeesAmount,
SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totalothertaxesamount else i.invi_totalothertaxesamount end) as InvoiceOtherTaxesAmount,
SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totalstampdutyamount else i.invi_totalstampdutyamount end) as InvoiceStampDutyAmount,
SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totaldeductionsamount else i.invi_totaldeductionsamount end) as InvoiceDeductionsAmount,


null, -- invoiceTotal,

{{1}}IC3.icat_desc as level3,
{{1}}IC2.icat_desc as level2,
{{1}}IC1.icat_desc as level1,
{{1}}IC2.icat_order as level2order,

{{1}}VT.vtyp_retailtype,

{{1}}It.item_deductible,
{{1}}IIt.invt_tax as FPA,
{{1}}SUM(case when RI.invi_code is not null and RI2.invi_code is null then IIt.invt_discount else IIt.invt_discount end) as discount,
{{1}}SUM(case when (It.item_onlyfpa = 1 OR IC3.icat_onlyfpa = 1) then 0 when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_total else IIt.invt_total end) as valueAfterFPA,
{{1}}SUM(case when (VT.vtyp_issales = 1 AND (VT.vtyp_transactiontype in (1,2) OR VT.vtyp_transactiontype_other in (1,2)) OR VT.vtyp_issales = 0 AND (VT.vtyp_transactiontype in (0,3) OR VT.vtyp_transactiontype_other in (0,3))) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end) as totaltax,
{{1}}SUM(case when COALESCE(I.cntr_code_vat, 1) <> 1 then CASE WHEN (VT.vtyp_issales = 1 AND (VT.vtyp_transactiontype in (1,2) OR VT.vtyp_transactiontype_other in (1,2)) OR VT.vtyp_issales = 0 AND (VT.vtyp_transactiontype in (0,3) OR VT.vtyp_transactiontype_other in (0,3))) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end) as totaltax_othercountry,
{{1}}SUM(case when (It.item_onlyfpa = 1 OR IC3.icat_onlyfpa = 1) then 0 when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_net else IIt.invt_net end) as valueBeforeFPA,
{{1}}SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_quantity_dec else IIt.invt_quantity_dec end) as quantity,
{{1}}SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_withheldamountfinal else IIt.invt_withheldamountfinal end) as withheldAmount,
{{1}}SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_feesamountfinal else IIt.invt_feesamountfinal end) as feesAmount,
{{1}}SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_feesvatamount else IIt.invt_feesvatamount end) as feesVatAmount,
{{1}}SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_othertaxesamountfinal else IIt.invt_othertaxesamountfinal end) as otherTaxesAmount,
{{1}}SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_othertaxesvatamount else IIt.invt_othertaxesvatamount end) as otherTaxesVatAmount,
{{1}}SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_stampdutyamountfinal else IIt.invt_stampdutyamountfinal end) as stampDutyAmount,
{{1}}SUM(case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_deductionsamount else IIt.invt_deductionsamount end) as deductionsAmount,

{{1}}'0' as withheldPercentCategory, -- IIt.invt_withheldpercentcategory 
{{1}}'0'  as feesPercentCategory, -- IIt.invt_feespercentcategory
{{1}}'0' as otherTaxesPercentCategory, -- IIt.invt_othertaxespercentcategory
{{1}}'0' as stampDutyPercentCategory, -- IIt.invt_stampdutypercentcategory

{{1}}'0' as recordtype,
{{1}}'0' as unitvalue,
{{1}}'' as unitmeasurementname,

-- {{1}}SUM(case when IIt.invt_tax = 0 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_0,
{{1}}SUM(case when COALESCE(I.cntr_code_vat, 1) <> 1 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_othercountry,
{{1}}SUM(case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.23 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_1,
{{1}}SUM(case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.24 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_1b,
{{1}}SUM(case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.13 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_2,
{{1}}SUM(case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.065 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_3,
{{1}}SUM(case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.06 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_3b,
{{1}}SUM(case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.16 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_r_1,
{{1}}SUM(case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.17 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_r_1b,
{{1}}SUM(case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.09 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_r_2,
{{1}}SUM(case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.05 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_r_3,
{{1}}SUM(case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.04 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_r_3b,

{{1}}SUM(IIt.invt_total - IIt.invt_net) as tax_total,

{{1}}'' as item_code,
{{1}}'' as item,
{{1}}'' as invt_desc,
{{1}}'0' as itemcodename,
{{1}}0 as item_issales,
{{1}}'' as customer,

{{0}}case when C.cust_intcode = 0 then 'ΠΕΛΑΤΗΣ ΛΙΑΝΙΚΗΣ' when C.cust_isindividual > 0 then 
{{0}} C.cust_lastname {conn.ConcatOp} ' ' {conn.ConcatOp} C.cust_firstname else C.cust_name end as customer,
{{0}}case when C.cust_intcode = 0 then '' else C.cust_intcode end as customercode, 
{{0}}case when C.cust_intcode = 0 then '' else C.cust_afm end as customerafm,
{{0}}case when C.cust_intcode = 0 then '' else C.cust_area end as customerarea, 
{{0}}case when C.cust_intcode = 0 then '' else C.cust_phone1 end as customerphone, 
{{0}}case when C.cust_intcode = 0 then 1 else C.cntr_code end as customer_country,
{{1}}'' as customerafm, 
{{1}}'' as customerarea, 
{{1}}NULL as customer_country,
COALESCE(I.cntr_code_vat, 1) as countrycodeforvat,
NULL as dispatchcountry,
'' as invoicename,
NULL as vtyp_relative,
'0' as vtyp_myfcategory,
{{11}}'' as myfcategoryname,

'0' as relative_code,
'0' as rel_init_invi_type,
'' as rel_init_invi_intcode,
'0' as rel_init_vtse_code,

'0' as relative_other_code,
'0' as rel_other_invi_type,
'' as rel_other_invi_intcode,
'0' as rel_other_vtse_code,

'0' as invi_code,
'0' as invt_code,
-- invi_billto,
1 as xxx


from [invoices] as I
join [VoucherTypes] as VT on VT.vtyp_code = I.invi_type

{{0}}left join [Customers] as C on I.cust_code = C.cust_code and cust_visible = 1
{{1}}left join [Customers] as C on I.cust_code = C.cust_code and cust_visible = 1

{{1}}join [InvoiceItems] as IIt on IIt.invi_code = I.invi_code and IIt.invt_visible = 1
{{1}}join [Items] as It on It.item_code = IIt.item_code and It.item_visible = 1
{{1}}join [ItemCategories] as IC3 on IC3.icat_code = IT.item_category_books and IC3.icat_visible = 1
{{1}}join [ItemCategories] as IC2 on IC2.icat_code = IC3.icat_code_parent and IC2.icat_visible = 1
{{1}}join [ItemCategories] as IC1 on IC1.icat_code = IC2.icat_code_parent and IC1.icat_visible = 1 and IC1.icat_level = 0
join [ListOfValues] as L on invi_type = L.lval_code
{{12}}left join [Messages] as M on M.mess_name = L.lval_name and M.mess_lang is null
left join [Messages] as Mshort on Mshort.mess_name = L.lval_name {conn.ConcatOp} 'Short' and Mshort.mess_lang is null

left join [RelativeInvoices] as RI on RI.invi_code = I.invi_code and RI.invr_visible = 1 and RI.invr_type <= 3
left join [RelativeInvoices] as RI2 on RI2.invi_code = RI.invi_code2 and RI2.invr_visible = 1 and RI2.invr_type <= 3

{{0}}left join [SalesPersons] as S on S.sale_code = I.sale_code
where invi_visible = 1 and (I.invi_issales = {{2}} or I.invi_issales = {{3}})
{{5}} and I.invi_date < '{{6}}' 
{{5}} and I.invi_date >= {conn.FormatFunction(DevExpress.Data.Filtering.FunctionOperatorType.ToStr, conn.DatePartSQLText(DatePartEnum.Year, "'{6}'"))}{conn.ConcatOp} '-01-01'
and (i.flst_code = {{9}} or i.invi_manual = 1)
and i.invi_type in ({{10}})

{{1}}group by COALESCE(I.cntr_code_vat, 1), IC3.icat_desc, IC2.icat_desc, IC2.icat_order, IC1.icat_desc, vtyp_retailtype, It.item_deductible, IIt.invt_tax 

union all

";

            }

            /// <summary>
            /// Returns one detail row per invoice, and per line where the {1} lines apply, within
            /// the range from {6} up to but not including {8}. It also adds the voucher series,
            /// shipping purpose, item categories, per-rate tax splits, and the related invoices on
            /// both sides of a RelativeInvoices link.
            /// </summary>
            public static string DataForPivot(ConnBase conn)
            {

                // The month, weekday, year and quarter expressions come from the connection, so
                // their SQL matches the database in use.
                string s2month = conn.DatePartSQLText(DatePartEnum.Month, "I.invi_date");
                string s2weekday = conn.DatePartSQLText(DatePartEnum.Weekday, "I.invi_date");
                string s2year = conn.DatePartSQLText(DatePartEnum.Year, "I.invi_date");
                string s2quarter = conn.DatePartSQLText(DatePartEnum.Quarter, "I.invi_date");


                // The per-rate tax columns compare invt_tax with fixed fractions and count only
                // invoices whose VAT country code, with a missing value treated as 1, equals 1.
                // All other countries fall into tax_foreign_country.
                return $@"
select 
I.invi_type,
I.invi_date as fulldatetime,
I.invi_date as fulldatetimepivot,
{s2month} as month, 
{s2weekday} as weekday,
{s2year} as year,
{s2quarter} as quarter, 

i.invi_manual as invoiceManual,
i.flst_code as InvoiceFlstCode,
i.invi_issales as invoiceissales,

i.invi_intcode as invoicecode,
VTS.vtse_name as seriesname,
M2.mess_descr as shippingpurpose,
{{12}}M.mess_descr as vouchertype,
Mshort.mess_descr as vouchertypeshort,
{{0}}S.sale_name as salesperson,

case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_net else i.invi_net end as InvoiceNet,  -- kathari axia
case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totaltax else i.invi_totaltax end as InvoiceNetTotalTax,
case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totaldiscount else i.invi_totaldiscount end as InvoiceTotalDiscount,
case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_total else i.invi_total end as invoiceValueAfterFPA,

case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (COALESCE(i.invi_totalextratax,0) + i.invi_totaltax) else (COALESCE(i.invi_totalextratax,0) + i.invi_totaltax) end as InvoiceTotalTax,

case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totalwithheldamount else i.invi_totalwithheldamount end as InvoiceWithheldAmount,
case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totalextraamount else i.invi_totalextraamount end as InvoiceExtraAmount,
case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totalextratax else i.invi_totalextratax end as InvoiceExtraVatAmount,
case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totalfeesamount else i.invi_totalfeesamount end as InvoiceFeesAmount,
case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totalothertaxesamount else i.invi_totalothertaxesamount end as InvoiceOtherTaxesAmount,
case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totalstampdutyamount else i.invi_totalstampdutyamount end as InvoiceStampDutyAmount,
case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totaldeductionsamount else i.invi_totaldeductionsamount end as InvoiceDeductionsAmount,

case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * i.invi_totalafterdtax else i.invi_totalafterdtax end as invoiceTotal,

{{1}}IC3.icat_desc as level3,
{{1}}IC2.icat_desc as level2,
{{1}}IC1.icat_desc as level1,
{{1}}IC2.icat_order as level2order,

{{1}}VT.vtyp_retailtype,

{{1}}It.item_deductible,
{{1}}IIt.invt_tax as FPA,
{{1}}case when RI.invi_code is not null and RI2.invi_code is null then IIt.invt_discount else IIt.invt_discount end as discount,
{{1}}case when (It.item_onlyfpa = 1 OR IC3.icat_onlyfpa = 1) then 0 when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_total else IIt.invt_total end as valueAfterFPA,
{{1}}case when (VT.vtyp_issales = 1 AND (VT.vtyp_transactiontype in (1,2) OR VT.vtyp_transactiontype_other in (1,2)) OR VT.vtyp_issales = 0 AND (VT.vtyp_transactiontype in (0,3) OR VT.vtyp_transactiontype_other in (0,3))) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end as totaltax,
{{1}}case when COALESCE(I.cntr_code_vat, 1) <> 1 then CASE WHEN (VT.vtyp_issales = 1 AND (VT.vtyp_transactiontype in (1,2) OR VT.vtyp_transactiontype_other in (1,2)) OR VT.vtyp_issales = 0 AND (VT.vtyp_transactiontype in (0,3) OR VT.vtyp_transactiontype_other in (0,3))) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end as totaltax_othercountry,
{{1}}case when (It.item_onlyfpa = 1 OR IC3.icat_onlyfpa = 1) then 0 when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_net else IIt.invt_net end as valueBeforeFPA,
{{1}}case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_quantity_dec else IIt.invt_quantity_dec end as quantity,
{{1}}case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_withheldamountfinal else IIt.invt_withheldamountfinal end as withheldAmount,
{{1}}case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_feesamountfinal else IIt.invt_feesamountfinal end as feesAmount,
{{1}}case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_feesvatamount else IIt.invt_feesvatamount end as feesVatAmount,
{{1}}case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_othertaxesamountfinal else IIt.invt_othertaxesamountfinal end as otherTaxesAmount,
{{1}}case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_othertaxesvatamount else IIt.invt_othertaxesvatamount end as otherTaxesVatAmount,
{{1}}case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_stampdutyamountfinal else IIt.invt_stampdutyamountfinal end as stampDutyAmount,
{{1}}case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * IIt.invt_deductionsamount else IIt.invt_deductionsamount end as deductionsAmount,

{{1}}IIt.invt_withheldpercentcategory as withheldPercentCategory,
{{1}}IIt.invt_feespercentcategory as feesPercentCategory,
{{1}}IIt.invt_othertaxespercentcategory as otherTaxesPercentCategory,
{{1}}IIt.invt_stampdutypercentcategory as stampDutyPercentCategory,

{{1}}IIt.invt_recordtype as recordtype,
{{1}}IIt.invt_uvalue as unitvalue,
{{1}}L3.lval_typename {Configuration.conn.ConcatOp} '_' {Configuration.conn.ConcatOp} L3.lval_name as unitmeasurementname,

-- {{1}}case when IIt.invt_tax = 0 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end as tax_0,
{{1}}case when COALESCE(I.cntr_code_vat, 1) <> 1 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end as tax_foreign_country,
{{1}}case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.23 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end as tax_1,
{{1}}case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.24 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end as tax_1b,
{{1}}case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.13 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end as tax_2,
{{1}}case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.065 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end as tax_3,
{{1}}case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.06 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end as tax_3b,
{{1}}case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.16 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end as tax_r_1,
{{1}}case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.17 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end as tax_r_1b,
{{1}}case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.09 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end as tax_r_2,
{{1}}case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.05 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end as tax_r_3,
{{1}}case when COALESCE(I.cntr_code_vat, 1) = 1 AND IIt.invt_tax = 0.04 then case when (VT.vtyp_issales = 1 AND VT.vtyp_transactiontype in (1,2) OR VT.vtyp_issales = 0 AND VT.vtyp_transactiontype in (0,3)) then -1 * (IIt.invt_total - IIt.invt_net) else (IIt.invt_total - IIt.invt_net) end else 0 end as tax_r_3b,

{{1}}IIt.invt_total - IIt.invt_net as tax_total,

{{1}}It.item_code,
{{1}}It.item_desc as item,
{{1}}IIt.invt_desc as invt_desc,
{{1}}It.item_codename as itemcodename,
{{1}}It.item_issales,
{{1}}case when C.cust_intcode = 0 then '{{4}}' when C.cust_isindividual > 0 then C.cust_lastname {Configuration.conn.ConcatOp} ' ' {Configuration.conn.ConcatOp} C.cust_firstname else C.cust_name end as customer,

{{0}}case when C.cust_intcode = 0 then '{{4}}' when C.cust_isindividual > 0 then C.cust_lastname {Configuration.conn.ConcatOp} ' ' {Configuration.conn.ConcatOp} C.cust_firstname else C.cust_name end as customer,
{{0}}case when C.cust_intcode = 0 then '' else C.cust_intcode end as customercode, 
{{0}}case when C.cust_intcode = 0 then '' else C.cust_afm end as customerafm,
{{0}}case when C.cust_intcode = 0 then '' else C.cust_area end as customerarea,
{{0}}case when C.cust_intcode = 0 then '' else C.cust_phone1 end as customerphone,
{{0}}case when C.cust_intcode = 0 then 1 else C.cntr_code end as customer_country,
{{1}}case when C.cust_intcode = 0 then '' else C.cust_afm end as customerafm, 
{{1}}case when C.cust_intcode = 0 then '' else C.cust_area end as customerarea, 
{{1}}case when C.cust_intcode = 0 then 1 else C.cntr_code end as customer_country,
COALESCE(I.cntr_code_vat, 1) as countrycodeforvat,
COALESCE(I.cntr_code_dispatch, 1) as dispatchcountry,
L.lval_name as invoicename,
VT.vtyp_relative,
VT.vtyp_myfcategory,
{{11}}Mmyf.mess_descr as myfcategoryname,

RI.invi_code2 as relative_code,
RelInit.invi_type as rel_init_invi_type,
RelInit.invi_intcode as rel_init_invi_intcode,
RelInit.vtse_code as rel_init_vtse_code,

RO.invi_code as relative_other_code,
RelOther.invi_type as rel_other_invi_type,
RelOther.invi_intcode as rel_other_invi_intcode,
RelOther.vtse_code as rel_other_vtse_code,


I.invi_code as invi_code,
{{1}}IIt.invt_code as invt_code,
-- invi_billto,
1 as xxx


FROM        [Invoices] as I
join [VoucherTypes] as VT on VT.vtyp_code = I.invi_type

{{0}}left join [Customers] as C on I.cust_code = C.cust_code and cust_visible = 1
{{1}}left join [Customers] as C on I.cust_code = C.cust_code and cust_visible = 1

LEFT JOIN   [VoucherTypeSeries] as VTS
ON          VTS.vtse_code = I.vtse_code
{{1}}join [InvoiceItems] as IIt on IIt.invi_code = I.invi_code and IIt.invt_visible = 1
{{1}}join [Items] as It on It.item_code = IIt.item_code and It.item_visible = 1
{{1}}join [ItemCategories] as IC3 on IC3.icat_code = IT.item_category_books and IC3.icat_visible = 1
{{1}}join [ItemCategories] as IC2 on IC2.icat_code = IC3.icat_code_parent and IC2.icat_visible = 1
{{1}}join [ItemCategories] as IC1 on IC1.icat_code = IC2.icat_code_parent and IC1.icat_visible = 1 and IC1.icat_level = 0
join [ListOfValues] as L on I.invi_type = L.lval_code
{{1}}left join [ListOfValues] as L3 on IIt.invt_unitmeasurement = L3.lval_code
{{12}}left join [Messages] as M on M.mess_name = L.lval_name and M.mess_lang is null
left join [Messages] as Mshort on Mshort.mess_name = L.lval_name {Configuration.conn.ConcatOp} 'Short' and Mshort.mess_lang is null

left join [ListOfValues] as L2 on i.invi_shippingpurpose = L2.lval_code
left join [Messages] as M2 on M2.mess_name = 'shipping_purpose_' {Configuration.conn.ConcatOp} L2.lval_name and M2.mess_lang is null

left join [RelativeInvoices] as RI on RI.invi_code = I.invi_code and RI.invr_visible = 1 and RI.invr_type <= 3
left join [RelativeInvoices] as RI2 on RI2.invi_code = RI.invi_code2 and RI2.invr_visible = 1 and RI2.invr_type <= 3
left join [Invoices] as RelInit on RelInit.invi_code = RI.invi_code2

left join [RelativeInvoices] as RO on RO.invi_code2 = I.invi_code and RO.invr_visible = 1 and RO.invr_type <= 3 and RO.invr_islatestfinal = 1
left join [Invoices] as RelOther on RelOther.invi_code = RO.invi_code

{{11}}left join [Messages] as Mmyf on Mmyf.mess_name = 'myfcategory_' {Configuration.conn.ConcatOp} cast((VT.vtyp_myfcategory) as nvarchar(50)) and Mmyf.mess_lang is null

left join [SalesPersons] as S on S.sale_code = I.sale_code
where I.invi_visible = 1 and (I.invi_issales = {{2}} or I.invi_issales = {{3}})
{{5}} and I.invi_date >= '{{6}}' 
{{7}} and I.invi_date < '{{8}}'
and (i.flst_code = {{9}} or i.invi_manual = 1)
and i.invi_type in ({{10}})
";

            }
        }

    }

}
