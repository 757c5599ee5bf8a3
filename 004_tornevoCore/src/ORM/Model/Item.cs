/*
 * Item maps a row of the Items table to an object with custom fields, exposing columns as
 * attributed properties and deriving related data from the shared lists in PersistentData and
 * Configuration. Invoice types, categories, units of measurement, myDATA tax classifications and
 * current inventory are resolved from those lists on demand, and several are cached in private
 * fields or properties after the first read. Loading children fills InvoiceTypes first and then
 * serializes their voucher type codes into IncludeinInvoices, so that string depends on the list
 * being loaded. Inventory figures are only filled by LoadCurrentInventory, and only for items
 * linked to a counterpart on the other side (sales versus purchases).
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.myDATA;
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "Items", IsApiProviderReady = true)]
    public class Item : ORMObjectCustomFieldsSave, IAPI_ORMObject, ISupportCustomFields
    {
        /// <summary>
        /// Caches the unit of measurement display name on first read; it is not cleared when
        /// UnitMeasurementCode changes, so a later code change keeps the old name.
        /// </summary>
        private string unitmeasurementname = null;
        /// <summary>
        /// Backing value for IncomeClassificationPairLOV, overwritten whenever that getter finds an
        /// income pair.
        /// </summary>
        private LOVValue incomeclassificationpairLOV = null;
        /// <summary>
        /// Backing cache for ExpensesClassificatoinPairLOV; set on the first read that finds an
        /// expense pair and kept for the life of the object.
        /// </summary>
        private LOVValue expenseclassificationpairLOV = null;

        #region Functions

        /// <summary>
        /// The parameterless constructor sets Code to -1, and LoadInvoiceTypes and
        /// LoadCurrentInventory pass that value on as the item code when called before a real code
        /// is assigned.
        /// </summary>
        public Item()
        {
            Code = -1;
        }

        /// <summary>
        /// Only this overload exposes keepinternalcopy; every other constructor passes true, and
        /// the ones without custom field rows pass null for them.
        /// </summary>
        public Item(Dict row, Dict[] custom, bool keepinternalcopy = true) : base(row, custom, keepinternalcopy)
        {
        }

        public Item(Dict row, Dict[] custom) : this(row, custom, true)
        {
        }

        public Item(System.Data.DataRow row, Dict[] custom) : base(row, custom, true)
        {
        }

        public Item(Dict row) : this(row, null, true)
        {
        }

        public Item(System.Data.DataRow row) : base(row, null, true)
        {
        }

        /// <summary>
        /// Uses the already loaded invoice types if present, then writes IncludeinInvoices with 0
        /// as the text for an item with no invoice types. The order matters because
        /// SetIncludeinInvoices reads LoadInvoiceTypes(false), so loading first lets it work from
        /// the list just obtained.
        /// </summary>
        public override void LoadChildren(bool ondemand)
        {
            LoadInvoiceTypes(false);
            SetIncludeinInvoices(0);
        }

        /// <summary>
        /// Same sequence as LoadChildren, but forces a fresh fetch of invoice types from
        /// PersistentData before serializing them; ondemand is not read by either method.
        /// </summary>
        public virtual void LoadChildren_API(bool ondemand)
        {
            LoadInvoiceTypes(true);
            SetIncludeinInvoices(0);
        }

        #endregion

        public string ObjectDesctiption() => Description;

        public bool IsAllowedCustomField(CustomField customfield) => true;

        public InvoiceTypeItem[] InvoiceTypes { get; set; }

        /// <summary>
        /// Fetches invoice types for Code only when none are loaded or force is true. If the lookup
        /// yields null, InvoiceTypes stays null and the next call fetches again, even without
        /// force.
        /// </summary>
        public InvoiceTypeItem[] LoadInvoiceTypes(bool force)
        {
            if (InvoiceTypes == null || force == true)
                InvoiceTypes = PersistentData.ObjectLists.GetInvoiceTypesForItem(Code)?.ToArray();
            return InvoiceTypes;
        }

        /// <summary>
        /// Holds the inventory record last fetched by LoadCurrentInventory.
        /// </summary>
        private ItemsInventoryDataObject CurrentInventory { get; set; }

        /// <summary>
        /// Acts only when InventoryItemActivity is Both, i.e. the item has a counterpart code;
        /// otherwise it returns whatever is cached (null if never loaded) and leaves the Inventory_
        /// properties untouched. With force false, a cached record is returned without refreshing.
        /// </summary>
        public ItemsInventoryDataObject LoadCurrentInventory(bool force)
        {
            if (InventoryItemActivity == ItemActivitiesEnum.Both && (CurrentInventory == null || force == true))
            {
                // Inventory is queried by the sales-side code: a sales item uses its own Code, a
                // purchases item uses item_code_sales, falling back to Code when that is null. For
                // example, purchases item 50 with item_code_sales 12 queries inventory 12.
                int itemcode = IsSales ? Code : item_code_sales ?? Code;
                CurrentInventory = PersistentData.ObjectLists.GetCurrentInventory(itemcode, force);
                // Each figure passes through AmountRounding; when no inventory record is found the
                // inputs are null.
                Inventory_Quantity = AmountRounding(CurrentInventory?.Quantity);
                Inventory_UnitValueCost = AmountRounding(CurrentInventory?.InvoiceItemPurchasesUnitValue_WA);
                // The amount is recomputed from the already rounded quantity and cost rather than
                // read from the record: quantity 3 and cost 2.50 give 7.50 before the final
                // rounding.
                Inventory_Amount = AmountRounding(Inventory_Quantity * Inventory_UnitValueCost);
                Inventory_Date = CurrentInventory?.InventoryRecordDate;
                Inventory_UnitValueLatestPurchases = AmountRounding(CurrentInventory?.InventoryUnitValuePrevious);
            }
            return CurrentInventory;
        }


        #region PROPERTIES

        [ModelAttributesAPI(null, Field = "item_code",
            ApiProvider = tornevo.Core.ORM.APIProviderEnum.ImportKey, Order = 1)]
        [Attributes.CommonAttribute("Item's internal code identifier", "Εσωτερικός κωδικός αναγνώρισης είδους")]
        public override int Code { get; set; }

        [ModelAttributes(Field = "item_visible", ApiProvider = tornevo.Core.ORM.APIProviderEnum.Export)]
        public override bool Visible { get; set; }

        [ModelAttributesAPI(null, Field = "item_tags")]
        [Attributes.CommonAttribute("Item Tags", "Ετικέτες Είδους")]
        public override string Tags { get; set; }

        [ModelAttributesAPI(null, Field = "item_favourite_user")]
        [Attributes.CommonAttribute("User favourite flag", "Ένδειξη επιλογής χρήστη")]
        public int? UserFavourite { get; set; }

        [ModelAttributesAPI(null, Field = "item_codename",
            ApiProvider = tornevo.Core.ORM.APIProviderEnum.Import)]
        [Attributes.CommonAttribute("Code Name", "Κωδική ονομασία")]
        public string CodeName { get; set; }

        [ModelAttributesAPI(null, Field = "item_desc",
            ApiProvider = tornevo.Core.ORM.APIProviderEnum.Import)]
        [Attributes.CommonAttribute("Description", "Περιγραφή")]
        public string Description { get; set; }

        /// <summary>
        /// item_code_sales and item_code_purchases link this item to its counterpart on the other
        /// side; item_code_other returns whichever of the two lies opposite IsSales.
        /// </summary>
        [ModelAttributes(Field = "item_code_sales", ApiProvider = tornevo.Core.ORM.APIProviderEnum.Export)]
        public int? item_code_sales { get; set; }
        [ModelAttributes(Field = "item_code_purchases", ApiProvider = tornevo.Core.ORM.APIProviderEnum.Export)]
        public int? item_code_purchases { get; set; }
        public int? item_code_other => IsSales ? item_code_purchases : item_code_sales;

        /// <summary>
        /// Both when the code on the opposite side of IsSales is set; otherwise SalesOnly for a
        /// sales item and PurchasesOnly for a purchases item. LoadCurrentInventory relies on this
        /// to decide whether inventory applies.
        /// </summary>
        public ItemActivitiesEnum InventoryItemActivity
        {
            get
            {
                if ((IsSales && item_code_purchases != null) || (!IsSales && item_code_sales != null)) return ItemActivitiesEnum.Both;
                else if (IsSales && item_code_purchases == null) return ItemActivitiesEnum.SalesOnly;
                else if (!IsSales && item_code_sales == null) return ItemActivitiesEnum.PurchasesOnly;
                else return ItemActivitiesEnum.None;
            }
        }

        [ModelAttributes(Field = "item_priority", ApiProvider = tornevo.Core.ORM.APIProviderEnum.Export)]
        public int Priority { get; set; }
        [ModelAttributes(Field = "item_ggpsid", ApiProvider = tornevo.Core.ORM.APIProviderEnum.Export)]
        public int? GGPS_Id { get; set; }
        /// <summary>
        /// A Priority of exactly -10 marks the item as disabled for use.
        /// </summary>
        public bool DisabledForUse() => Priority == -10;
        /// <summary>
        /// Reading maps any nonzero Priority, -10 included, to true; writing stores only 1 or 0, so
        /// setting PriorityBool replaces a -10 or any other value.
        /// </summary>
        public bool PriorityBool { get => Priority == 0 ? false : true; set { if (value) Priority = 1; else Priority = 0; } }

        [ModelAttributesAPI(null, Field = "item_category_0")]
        [Attributes.CommonAttribute("Item's category ", "Κατηγορία που ανήκει το είδος")]
        public int Category_0 { get; set; }
        /// <summary>
        /// Looks Category_0 up in the cached item categories; 0 means no category, and a code with
        /// no match also yields null.
        /// </summary>
        public ItemCategory Category_0FK
        {
            get
            {
                if (Category_0 == 0)
                    return null;
                else
                    return tornevo.Core.PersistentData.ObjectLists.ItemCategories.FirstOrDefault(x => x.Code == Category_0);
            }
        }

        [ModelAttributes(Field = "item_mydata_taxcategory")]
        public int? TaxCategoryCode { get; set; }

        [ModelAttributes]
        public LOVValue TaxCategory => (TaxCategoryCode == null && TaxCategoryCode > 0) ? null : tornevo.Core.PersistentData.ObjectLists.ListOfValues.FirstOrDefault(x => x.Code == TaxCategoryCode);

        #region LOVs

        [ModelAttributesAPI(null, Field = "item_unitmeasurement", EditableForInternal = true)]
        [Attributes.CommonAttribute("Unit of Measurement", "Μονάδα μέτρησης")]
        public int? UnitMeasurementCode { get; set; }
        [ModelAttributesAPI(null, Field = "item_vatexemptioncategory", EditableForInternal = true)]
        [Attributes.CommonAttribute("VAT Exemption Category", "Αιτία εξαίρεσης ΦΠΑ")]
        public int? VatExemptionCode { get; set; }

        /// <summary>
        /// Returns null when no code is set; the &gt; 0 test inside the predicate makes a code of 0
        /// or below match nothing, so it also gives null.
        /// </summary>
        [ModelAttributes]
        public LOVValue UnitMeasurement => !UnitMeasurementCode.HasValue ? null : tornevo.Core.PersistentData.ObjectLists.ListOfValues.FirstOrDefault(x => (x.Code == UnitMeasurementCode.Value && UnitMeasurementCode.Value > 0));

        /// <summary>
        /// Null while UnitMeasurement is null; otherwise the name comes from S() on first read and
        /// is served from unitmeasurementname afterwards.
        /// </summary>
        public string UnitMeasurementName => UnitMeasurement == null ? null : unitmeasurementname ?? (unitmeasurementname = UnitMeasurement.S());

        #endregion LOVs

        #region MyData

        /// <summary>
        /// These helpers translate an internal code into the matching myDATA list entry through
        /// GetFromORM; the first fixes the list type to MeasurementUnit, the second takes it as an
        /// argument.
        /// </summary>
        public static LOVValue_MyData CodeToUnitMeasurementMyData(int? code) => PersistentData.ObjectLists_MyData.GetFromORM(MyDataListTypesEnum.MeasurementUnit, code);

        public static LOVValue_MyData CodeToPercentCategoryMyData(MyDataListTypesEnum mydatatype, int? code) => PersistentData.ObjectLists_MyData.GetFromORM(mydatatype, code);

        /// <summary>
        /// MyData - Item Tax Category
        /// </summary>
        [ModelAttributes(Field = "item_mydata_classcategory", EditableForInternal = true)]
        public int? ClassCategoryCode { get; set; }

        /// <summary>
        /// Both pairs are recomputed on every read from the same two codes, ClassCategoryCode and
        /// ClassTypeCode; which one resolves decides whether the item is classified as income or
        /// expenses.
        /// </summary>
        public Tuple<IncomeClassificationCategoryType, IncomeClassificationValueType?> IncomeClassPair
        {
            get => PersistentData.ObjectLists_MyData.GetIncomeClassificationPairFromORMCodes(ClassCategoryCode, ClassTypeCode);
        }
        public Tuple<ExpensesClassificationCategoryType, ExpensesClassificationTypeClassificationType?> ExpensesClassPair
        {
            get => PersistentData.ObjectLists_MyData.GetExpensesClassificationPairFromORMCodes(ClassCategoryCode, ClassTypeCode);
        }

        [ModelAttributes(Field = "item_mydata_classtype", EditableForInternal = true)]
        /// <summary>
        /// MyData - Item Tax Class Type
        /// </summary>
        public int? ClassTypeCode { get; set; }

        /// <summary>
        /// Whenever an income pair exists, this getter looks up the category and type entries,
        /// derives the pair's code and builds a new LOV, overwriting the backing field on every
        /// read instead of reusing it. The type entry is requested with null when the pair has no
        /// Item2.
        /// </summary>
        private LOVValue IncomeClassificationPairLOV
        {
            get
            {
                if (IncomeClassPair != null || incomeclassificationpairLOV != null)
                {
                    var cat = PersistentData.ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.IncomeClassCategory, IncomeClassPair.Item1.ToString());
                    var type = PersistentData.ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.IncomeClassType, IncomeClassPair.Item2?.ToString());
                    incomeclassificationpairLOV = PersistentData.ObjectLists_MyData.GetClassificationLOV(cat, type, PersistentData.ObjectLists_MyData.IncomeClassificationPairToCode(IncomeClassPair), IncomeClassPair.Item1.ToString());

                }
                return incomeclassificationpairLOV;
            }
        }

        /// <summary>
        /// Built once from the expense pair's category entry, type entry and derived code, then
        /// returned from expenseclassificationpairLOV, so later changes to ClassCategoryCode or
        /// ClassTypeCode are not reflected here.
        /// </summary>
        public LOVValue ExpensesClassificatoinPairLOV
        {
            get
            {
                if (ExpensesClassPair != null && expenseclassificationpairLOV == null)
                {
                    var cat = PersistentData.ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.ExpensesClassCategory, ExpensesClassPair.Item1.ToString());
                    var type = PersistentData.ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.ExpensesClassType, ExpensesClassPair.Item2?.ToString());
                    expenseclassificationpairLOV = PersistentData.ObjectLists_MyData.GetClassificationLOV(cat, type, PersistentData.ObjectLists_MyData.ExpensesClassificationPairToCode(ExpensesClassPair), ExpensesClassPair.Item1.ToString());
                }
                return expenseclassificationpairLOV;
            }
        }

        /// <summary>
        /// Expenses are checked first, so if both pairs resolve the expenses caption is shown; null
        /// when neither pair resolves.
        /// </summary>
        public string ClassificationPair
        {
            get
            {
                if (ExpensesClassPair != null)
                {
                    return PersistentData.ObjectLists_MyData.DisplayCaptionOnly(ExpensesClassificatoinPairLOV);
                }
                else if (IncomeClassPair != null)
                {
                    return PersistentData.ObjectLists_MyData.DisplayCaptionOnly(IncomeClassificationPairLOV);
                }
                else return null;
            }
        }
        /// <summary>
        /// Same precedence as ClassificationPair, but returns only the codes part of the chosen
        /// LOV.
        /// </summary>
        public string ClassificationPairCodes
        {
            get
            {
                if (ExpensesClassPair != null)
                {
                    return PersistentData.ObjectLists_MyData.DisplayCodesOnly(ExpensesClassificatoinPairLOV);
                }
                else if (IncomeClassPair != null)
                {
                    return PersistentData.ObjectLists_MyData.DisplayCodesOnly(IncomeClassificationPairLOV);
                }
                else return null;

            }
        }
        /// <summary>
        /// Uses the income pair's category when one resolves, otherwise falls back to the income
        /// category of the books subcategory; null when neither is available.
        /// </summary>
        public IncomeClassificationCategoryType? ClassificationCategory => IncomeClassPair?.Item1 ?? CategoryBooksFK?.GetIncomeCategory();

        #endregion MyData

        [ModelAttributesAPI(null, Field = "item_unitvalue", EditableForInternal = true)]
        [Attributes.CommonAttribute("Unit Value", "Τιμή μονάδας")]
        public decimal Unitvalue { get; set; }

        [ModelAttributesAPI(null, Field = "item_novat195", EditableForInternal = false)]
        [Attributes.CommonAttribute("Not participating in VAT", "Μη συμμετοχή στο ΦΠΑ")]
        public bool NOT_VAT_195 { get; set; }

        [ModelAttributesAPI(null, Field = "item_cpvcode", EditableForInternal = false)]
        [Attributes.CommonAttribute("CPV Code", "Κωδικός CPV")]
        public string B2G_CpvCode { get; set; }

        [ModelAttributesAPI(null, Field = "item_fpa")]
        [Attributes.CommonAttribute("VAT Category", "Κατηγορία ΦΠΑ")]
        public int FPA { get; set; }

        [ModelAttributesAPI(null, Field = "item_usedefaultfpa")]
        [Attributes.CommonAttribute("Use Default VAT", "Χρήση προεπιλεγμένου ΦΠΑ")]
        public bool UseDefaultFPA { get; set; }

        [ModelAttributesAPI(null, Field = "item_category_books", ApiProvider = tornevo.Core.ORM.APIProviderEnum.Import)]
        [Attributes.CommonAttribute("Item's subcategory", "Υποκατηγορία που ανήκει το είδος")]
        public int CategoryBooks { get; set; }
        /// <summary>
        /// Resolves CategoryBooks the same way Category_0FK resolves Category_0: 0 or an unmatched
        /// code gives null.
        /// </summary>
        public ItemCategory CategoryBooksFK
        {
            get
            {
                if (CategoryBooks == 0)
                    return null;
                else
                    return tornevo.Core.PersistentData.ObjectLists.ItemCategories.FirstOrDefault(x => x.Code == CategoryBooks);
            }
        }

        [ModelAttributes(Field = "item_category_1", ApiProvider = tornevo.Core.ORM.APIProviderEnum.Export)]
        public int Category_1 { get; set; }
        [ModelAttributes(Field = "item_category_2", ApiProvider = tornevo.Core.ORM.APIProviderEnum.Export)]
        public int Category_2 { get; set; }
        /// <summary>
        /// Books categories that mark a sales item as a service; IsSalesServices tests
        /// CategoryBooks against this array.
        /// </summary>
        public static int[] CategoryBooksSales_IsServices = new int[] { 223 }; //ΠΑΡΟΧΗ ΥΠΗΡΕΣΙΩΝ ΚΑΜΙΑ ΔΡΑΣΤΗΡΙΟΤΗΤΑ
        public bool IsSalesServices => IsSales && CategoryBooksSales_IsServices.Contains(CategoryBooks);
        /// <summary>
        /// The goods tests use separate allowed-category lists from InventoryItemPairs, gated by
        /// IsSales, so an item can satisfy at most one of them.
        /// </summary>
        public bool IsSalesProductsGoods => IsSales && API.InventoryItemPairs.InventoryAllowedCategoryBooksSales.Contains(CategoryBooks);
        public bool IsPurchasesProductsGoods => !IsSales && API.InventoryItemPairs.InventoryAllowedCategoryBooksPurchases.Contains(CategoryBooks);

        [ModelAttributesAPI(null, Field = "item_issales", ApiProvider = tornevo.Core.ORM.APIProviderEnum.Import)]
        [Attributes.CommonAttribute("Sales/Purchases", "Πωλήσεις / Αγορές")]
        public bool IsSales { get; set; }

        [ModelAttributesAPI(null, Field = "item_internal", ApiProvider = tornevo.Core.ORM.APIProviderEnum.Export)]
        [Attributes.CommonAttribute("Internal", "Εσωτερικό")]
        public bool Internal { get; set; }

        [ModelAttributes(Field = "item_deductible", ApiProvider = tornevo.Core.ORM.APIProviderEnum.Export)]
        public DeductibleEnum Deductible { get; set; }

        [ModelAttributes(Field = "item_stampdutypercentcategory")]
        public int? StampDutyPercentCategoryCode { get; set; }

        [ModelAttributesAPI(null, Field = "item_othertaxespercentcategory")]
        [Attributes.CommonAttribute("Other Taxes Percent Category", "Κατηγορία % λοιπών φόρων")]
        public int? OtherTaxesPercentCategoryCode { get; set; }

        [ModelAttributesAPI(null, Field = "item_feespercentcategory")]
        [Attributes.CommonAttribute("Fees Percent Category", "Κατηγορία % τελών")]
        public int? FeesPercentCategoryCode { get; set; }

        [ModelAttributesAPI(null, Field = "item_withheldcategory")]
        [Attributes.CommonAttribute("Withheld Tax Category", "Κατηγορία παρακρατούμενου φόρου")]
        public int? WithheldPercentCategoryCode { get; set; }

        [ModelAttributesAPI(null, Field = "item_othertaxesamount")]
        [Attributes.CommonAttribute("Other Taxes Amount", "Ποσό λοιπών φόρων")]
        public decimal? OtherTaxesAmount { get; set; }

        [ModelAttributesAPI(null, Field = "item_withheldamount")]
        [Attributes.CommonAttribute("Withheld Tax Amount", "Ποσό παρακρατούμενου φόρου")]
        public decimal? WithheldAmount { get; set; }

        [ModelAttributesAPI(null, Field = "item_feesamount")]
        [Attributes.CommonAttribute("Fees Amount", "Ποσό τελών")]
        public decimal? FeesAmount { get; set; }

        [ModelAttributesAPI(null, Field = "item_stampdutyamount")]
        [Attributes.CommonAttribute("Stamp Duty Amount", "Ποσό χαρτοσήμου")]
        public decimal? StampDutyAmount { get; set; }

        [ModelAttributes(Field = "icat_order", NonUpdatable = true, ApiProvider = tornevo.Core.ORM.APIProviderEnum.Export)]
        public int CategoryOrder { get; set; }

        [ModelAttributesAPI(null, Field = "item_ignoreautocodename")]
        [Attributes.CommonAttribute("Ignore Auto Code Name", "Αγνόηση αυτόματης κωδικής ονομασίας")]
        public bool IgnoreAutoCodeName { get; set; }

        [ModelAttributesAPI(null, Field = "item_onlyfpa")]
        [Attributes.CommonAttribute("VAT Amount Only", "Μόνο ποσό ΦΠΑ")]
        public bool VATAmountOnly { get; set; }

        /// <summary>
        /// Has no database field; its value is produced by SetIncludeinInvoices from the loaded
        /// invoice types.
        /// </summary>
        [ModelAttributesAPIYes(null, Field = "", NonUpdatable = true)]
        [Attributes.CommonAttribute("Invoice Types that can include this item (comma separated)", "Τύποι παραστατικών που συμμετέχει (comma separated)")]
        public string IncludeinInvoices { get; set; }
        public void SetIncludeinInvoices(int[] codes, int? codeforempty = null)
        {
            IncludeinInvoices = SerializeInvoiceTypeCodes(codes, codeforempty);
        }
        /// <summary>
        /// Sorts the codes ascending and joins them with commas, e.g. {7, 3, 5} gives "3,5,7". With
        /// no codes it returns codeforempty as text, or an empty string when that is null;
        /// LoadChildren passes 0, giving "0".
        /// </summary>
        public static string SerializeInvoiceTypeCodes(int[] codes, int? codeforempty = null)
        {
            return codes.HasAny(returnnullifenumerableisempty: true) ? TextUtils.ToText(codes.OrderBy(x => x), ",") : codeforempty?.ToString() ?? "";
        }
        /// <summary>
        /// Works from the cached invoice types unless none are loaded yet, taking each
        /// VoucherTypeCode.
        /// </summary>
        public void SetIncludeinInvoices(int? codeforempty = null)
        {
            SetIncludeinInvoices(LoadInvoiceTypes(false).Select(x => x.VoucherTypeCode).ToArray(), codeforempty);
        }

        /// <summary>
        /// The effective VAT code is the configured default option when UseDefaultFPA is set,
        /// otherwise the item's own FPA; GetFPAFk finds it in _FpaAll and returns null when no
        /// entry matches.
        /// </summary>
        private int FPAOrUseDefault => UseDefaultFPA ? Configuration.options.opt_fpa : FPA;
        public tornevo.Core.ORM.Model.FPA GetFPAFk() => Configuration2.data._FpaAll.FirstOrDefault(p => p.Code == FPAOrUseDefault);

        /// <summary>
        /// The Inventory_ values are marked NonUpdatable and are filled by LoadCurrentInventory;
        /// Inventory_UnitValueLatestPurchases has no field mapping at all.
        /// </summary>
        [ModelAttributes(Field = "Inventory_Date", NonUpdatable = true)]
        public DateTime? Inventory_Date { get; set; }
        [ModelAttributes(Field = "Inventory_Quantity", NonUpdatable = true)]
        public decimal? Inventory_Quantity { get; set; }
        [ModelAttributes(Field = "Inventory_UnitValueCost", NonUpdatable = true)]
        public decimal? Inventory_UnitValueCost { get; set; }
        [ModelAttributes(Field = "Inventory_Amount", NonUpdatable = true)]
        public decimal? Inventory_Amount { get; set; }
        public decimal? Inventory_UnitValueLatestPurchases { get; set; }

        #endregion PROPERTIES
        #region INVENTORY  

        /// <summary>
        /// Path of the books subcategory without the root label; CodeNameDescription stacks code
        /// name and description on two lines.
        /// </summary>
        public string ItemCategoryFullPath => GetCategoryFullPath(CategoryBooksFK, " > ", false);
        public string CodeNameDescription => CodeName + CommonAPI.NEWLINE + Description;
        /// <summary>
        /// Joins the descriptions from GetCategories with sep, or returns null when the category
        /// has no parent. For example, parent "Goods" and category "Food" give "Goods &gt; Food",
        /// preceded by the root label when include_root is true.
        /// </summary>
        public string GetCategoryFullPath(ItemCategory icat, string sep = " > ", bool include_root = true)
        {
            var result = GetCategories(icat, include_root);
            return result != null ? String.Join(sep, result) : null;
        }
        /// <summary>
        /// Only the category and its direct parent enter the list, so deeper levels are never
        /// shown; descriptions that are null are dropped before the array is returned.
        /// </summary>
        private string[] GetCategories(ItemCategory icat, bool include_root)
        {
            if (icat?.Parent == null) return null;
            var pcat = icat?.Parent;
            var ancestor = icat.Parent?.Parent;
            List<string> resultlist = new List<string>
            {
                pcat?.Description,
                icat?.Description
            };
            if (include_root)
            {
                // The root label is the sales or purchases tree caption chosen by IsSales,
                // upper-cased with Misc.ToUpper2 and placed first.
                resultlist.Insert(0, Misc.ToUpper2(IsSales ? Translations.S("SalesItemsTree") : Translations.S("PurchasesItemsTree")));
            }
            var result = resultlist.Where(x => x != null);
            return result.ToArray();
        }

        /// <summary>
        /// Null when CategoryBooks resolves to no category.
        /// </summary>
        internal bool? IsService => CategoryBooksFK?.IsService;
        #endregion INVENTORY  
    }
}
