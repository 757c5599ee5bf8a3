/*
 * Represents one report row: an invoice line mapped from named database fields, with its item
 * amounts, invoice-level totals, customer and country data, tax breakdowns and links to related
 * invoices. Most other properties are read-only views over the stored fields. They turn country
 * codes into names or ISO codes, category codes into rates and amounts into "book pivot" columns
 * that honour tax deductibility. Two static filters work on a sequence of ITimeValue rows. One
 * drops cancelled documents; the other drops or sign-flips dispatch documents, and it mutates rows
 * in place. The myDATA columns load the row's Invoice through Configuration.conn on first use and
 * cache it in the instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using tornevo.Core.PersistentData;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// Accepts every custom field and gives an empty description, so custom columns are never
    /// filtered out for this type; the row and custom dictionaries go straight to the base
    /// constructors.
    /// </summary>
    public class ReportDataObject : BaseDataObject, ISupportCustomFields
    {
        #region SUPPORT CUSTOM FIELDS

        public ReportDataObject() : base() { }
        public ReportDataObject(System.Data.DataRow row, tornevo.Core.Dict[] custom = null) : base(row, custom) { }
        public ReportDataObject(tornevo.Core.Dict row, tornevo.Core.Dict[] custom = null) : base(row, custom) { }
        /// <summary>
        /// Returns true for any argument, including null, so no custom field is rejected for report
        /// rows.
        /// </summary>
        public bool IsAllowedCustomField(CustomField customfield) { return true; }
        public String ObjectDesctiption() { return ""; }

        /// <summary>
        /// Main meaning of an object is total money.
        /// </summary>
        public override decimal Value
        {
            // Uses the invoice-level total rather than a line amount; NegateValues negates
            // InvoiceTotal too, so Value follows that sign flip.
            get { return InvoiceTotal; }
        }

        #endregion

        /// <summary>
        /// CustomerPhone can only be set from within this assembly, unlike the country code below,
        /// which is publicly settable.
        /// </summary>
        [ModelAttributes(Field = "customerphone")]
        public string CustomerPhone { get; internal set; }

        [ModelAttributes(Field = "customer_country")]
        public int? CustomerCountryCode { get; set; }

        /// <summary>
        /// A null code gives "" without a lookup, and a code missing from Core.Data.Countries or
        /// lacking a translated name also gives "".
        /// </summary>
        public string CustomerCountry => this.CustomerCountryCode == null ? "" : GetCountry(this.CustomerCountryCode)?.DefaultTranslatedText ?? "";

        /// <summary>
        /// Prefixes CustomerAFM with the country's VatinPrefix. For example, a prefix "XX" and
        /// CustomerAFM " 123 " give "XX - 123"; with no prefix the result is just "123".
        /// </summary>
        public string CustomerAFMWithVatin
        {
            get
            {
                // A null, empty or whitespace CustomerAFM gives "" at once, so no country lookup
                // happens and no prefix appears on its own.
                if (String.IsNullOrWhiteSpace(CustomerAFM))
                    return "";

                var vatin = this.CustomerCountryCode == null ? "" : GetCountry(this.CustomerCountryCode)?.VatinPrefix ?? "";
                // The separator is added only when a prefix was found, so an unknown country never
                // leaves a dangling " - ".
                if (vatin != "")
                    vatin += " - ";

                return vatin + CustomerAFM.Trim();
            }
        }

        /// <summary>
        /// Maps a null code to CountryBase.Greece and then returns the first country with that
        /// Code, or null when none matches. Callers must handle the null result.
        /// </summary>
        private Country GetCountry(int? countrycode)
        {
            countrycode = countrycode ?? CountryBase.Greece;
            return Core.Data.Countries.FirstOrDefault(x => x.Code == countrycode);
        }

        /// <summary>
        /// This code drives CountryForVat_OtherThanOwner, which changes how the VAT rate is shown
        /// in ItemFPAWithCountry and ItemFPABookPivot.
        /// </summary>
        [ModelAttributes(Field = "countrycodeforvat")]
        public int? CountryCodeForVat { get; internal set; }

        [ModelAttributes(Field = "dispatchcountry")]
        public int? DispatchCountryCode { get; internal set; }

        public string CountryForVat => this.CountryCodeForVat == null ? "" : GetCountry(this.CountryCodeForVat)?.DefaultTranslatedText ?? "";

        /// <summary>
        /// Returns the country's ISO3166_2 value. It gives "" when the code is null or unknown, and
        /// ItemFPAWithCountry appends this text in parentheses.
        /// </summary>
        public string CountryForVat_ISO3166_2 => this.CountryCodeForVat == null ? "" : GetCountry(this.CountryCodeForVat)?.ISO3166_2 ?? "";

        public string DispatchCountry => this.DispatchCountryCode == null ? "" : GetCountry(this.DispatchCountryCode)?.DefaultTranslatedText ?? "";



        /// <summary>
        /// The item-level sales flag, kept separate from InvoiceIsSales below; ItemActivity reads
        /// this one and FilterDispatchDocuments reads the invoice one.
        /// </summary>
        [ModelAttributes(Field = "item_issales")]
        public bool ItemIsSales { get; protected set; }
        public string ItemActivity => ItemIsSales ? API.Resource1.Item_ItemsSales : API.Resource1.Item_ItemsPurchases;
        /// <summary>
        /// Read by FilterDispatchDocuments to pick the sales dispatch rows that get their signs
        /// flipped.
        /// </summary>
        [ModelAttributes(Field = "invoiceissales")]
        public bool InvoiceIsSales { get; protected set; }

        /// <summary>
        /// Item code
        /// </summary>
        [ModelAttributes(Field = "item")]
        public String Item { get; protected set; }

        /// <summary>
        /// Item code
        /// </summary>
        [ModelAttributes(Field = "invt_desc")]
        public String Item_invoice { get; protected set; }
        /// <summary>
        /// Item code
        /// for books
        /// </summary>
        [ModelAttributes(Field = "item")]
        public String ItemBook { get; protected set; }

        /// <summary>
        /// Stored as read, except that NegateValues flips its sign for sales dispatch rows that
        /// receive quantity.
        /// </summary>
        [ModelAttributes(Field = "quantity")]
        public decimal ItemQuantity { get; protected set; }

        /// <summary>
        /// Τιμή χωρίς φπα
        /// </summary>
        [ModelAttributes(Field = "valueBeforeFPA")]
        public decimal ItemValueBeforeFPA { get; internal set; }

        /// <summary>
        /// valueAfterFPA - valueBeforeFPA == totalTax (kati akribws)
        /// Τιμή μετα φπα
        /// </summary>
        [ModelAttributes(Field = "valueAfterFPA")]
        public decimal ItemValueAfterFPA { get; internal set; }

        /// <summary>
        /// Ποσό παρακράτησης εσόδων
        /// </summary>
        [ModelAttributes(Field = "withheldAmount")]
        public decimal ItemWithheldAmount { get; internal set; }
        /// <summary>
        /// Each ...BookPivot amount below returns its stored amount unchanged, giving the book
        /// pivot its own column names over the same value; they therefore also show any negation
        /// done by NegateValues.
        /// </summary>
        public decimal ItemWithheldAmountBookPivot => ItemWithheldAmount;

        /// <summary>
        /// Ποσό ανταποδοτικών τελών
        /// </summary>
        [ModelAttributes(Field = "feesAmount")]
        public decimal ItemFeesAmount { get; internal set; }
        public decimal ItemFeesAmountBookPivot => ItemFeesAmount;

        /// <summary>
        /// Φπα ανταπόδοτικών τελών
        /// </summary>
        [ModelAttributes(Field = "feesVatAmount")]
        public decimal ItemFeesVatAmount { get; internal set; }
        public decimal ItemFeesVatAmountBookPivot => ItemFeesVatAmount;

        /// <summary>
        /// Ποσό άλλων φόρων
        /// </summary>
        [ModelAttributes(Field = "otherTaxesAmount")]
        public decimal ItemOtherTaxesAmount { get; internal set; }
        public decimal ItemOtherTaxesAmountBookPivot => ItemOtherTaxesAmount;

        /// <summary>
        /// Φπα άλλων φόρων
        /// </summary>
        [ModelAttributes(Field = "otherTaxesVatAmount")]
        public decimal ItemOtherTaxesVatAmount { get; internal set; }
        public decimal ItemOtherTaxesVatAmountBookPivot => ItemOtherTaxesVatAmount;

        /// <summary>
        /// Ποσό χαρτοσήμου
        /// </summary>
        [ModelAttributes(Field = "stampDutyAmount")]
        public decimal ItemStampDutyAmount { get; internal set; }
        public decimal ItemStampDutyAmountBookPivot => ItemStampDutyAmount;

        /// <summary>
        /// Ποσό παρακρατήσεων υπέρ τρίτων
        /// </summary>
        [ModelAttributes(Field = "deductionsAmount")]
        public decimal ItemDeductionsAmount { get; internal set; }
        public decimal ItemDeductionsAmountBookPivot => ItemDeductionsAmount;

        /// <summary>
        /// Ποσοστό παρακράτησης εσόδων
        /// </summary>
        [ModelAttributes(Field = "withheldPercentCategory")]
        public int? ItemWithheldPercentCategory { get; protected set; }

        /// <summary>
        /// A null category gives null. Otherwise the code is looked up in the myDATA Withheld list
        /// through ObjectLists_MyData.GetFromORM, and that entry's ValueDecimal is returned.
        /// </summary>
        public decimal? ItemWithheldPercentCategoryValue => ItemWithheldPercentCategory == null ? null : ObjectLists_MyData.GetFromORM(myDATA.MyDataListTypesEnum.Withheld, ItemWithheldPercentCategory.Value).ValueDecimal;

        /// <summary>
        /// Καθεστώς χαρτοσήμου
        /// </summary>
        [ModelAttributes(Field = "stampDutyPercentCategory")]
        public int? ItemStampDutyPercentCategory { get; protected set; }
        /// <summary>
        /// Same lookup as the withheld rate, but against the StampDuty list; a null category gives
        /// null.
        /// </summary>
        public decimal? ItemStampDutyPercentCategoryValue => ItemStampDutyPercentCategory == null ? null : ObjectLists_MyData.GetFromORM(myDATA.MyDataListTypesEnum.StampDuty, ItemStampDutyPercentCategory.Value).ValueDecimal;

        /// <summary>
        /// Καθεστώς ανταποδοτικών τελών
        /// </summary>
        [ModelAttributes(Field = "feesPercentCategory")]
        public int? ItemFeesPercentCategory { get; protected set; }
        /// <summary>
        /// Same lookup against the Fees list; a null category gives null.
        /// </summary>
        public decimal? ItemFeesPercentCategoryValue => ItemFeesPercentCategory == null ? null : ObjectLists_MyData.GetFromORM(myDATA.MyDataListTypesEnum.Fees, ItemFeesPercentCategory.Value).ValueDecimal;

        /// <summary>
        /// Καθεστώς άλλων φόρων
        /// </summary>
        [ModelAttributes(Field = "otherTaxesPercentCategory")]
        public int? ItemOtherTaxesPercentCategory { get; protected set; }
        /// <summary>
        /// Same lookup against the OtherTaxes list; a null category gives null.
        /// </summary>
        public decimal? ItemOtherTaxesPercentCategoryValue => ItemOtherTaxesPercentCategory == null ? null : ObjectLists_MyData.GetFromORM(myDATA.MyDataListTypesEnum.OtherTaxes, ItemOtherTaxesPercentCategory.Value).ValueDecimal;


        /// <summary>
        /// The line's whole tax; TaxTotalBookPivot subtracts ItemTotalTax_OtherCountry from it to
        /// get the owner-country share.
        /// </summary>
        [ModelAttributes(Field = "totaltax")]
        public decimal ItemTotalTax { get; internal set; }

        [ModelAttributes(Field = "totaltax_othercountry")]
        public decimal ItemTotalTax_OtherCountry { get; internal set; }

        /// <summary>
        /// NonDeductibleTax zeroes every tax pivot column below and moves the tax into
        /// ItemValueBeforeFPABookPivot.
        /// </summary>
        [ModelAttributes(Field = "item_deductible")]
        public DeductibleEnum ItemDeductibleTax { get; internal set; }


        /// <summary>
        /// Maps the same "FPA" field as ItemFPABookPivotOrig, so both hold the same rate, formatted
        /// differently.
        /// </summary>
        [ModelAttributes(Field = "FPA")]
        public decimal ItemFPA { get; internal set; }

        /// <summary>
        /// True only when a VAT country code is set and differs from
        /// Configuration.OptionsOwnerCountryCode; a null code counts as the owner's country.
        /// </summary>
        public bool CountryForVat_OtherThanOwner => this.CountryCodeForVat != null && this.CountryCodeForVat.Value != Configuration.OptionsOwnerCountryCode;
        public string ItemFPAWithCountry
        {
            get
            {
                // The rate is formatted with Field.percentage1.FormatString; with a foreign VAT
                // country and ISO code "XX", a formatted rate R becomes "R (XX)".
                var fpa = ItemFPA.ToString(Field.percentage1.FormatString);

                if (this.CountryForVat_OtherThanOwner)
                {
                    // If the foreign country is missing from the country list, the ISO part is ""
                    // and the text ends with " ()".
                    return fpa + " (" + this.CountryForVat_ISO3166_2 + ")";
                }

                return fpa;
            }
        }

        /// <summary>
        /// Sino me kwdiko kai me onoma
        /// </summary>
        [ModelAttributes(Field = "level3")]
        public String ItemLevel3 { get; protected set; }
        /// <summary>
        /// Group of items
        /// </summary>
        [ModelAttributes(Field = "level2")]
        public String ItemLevel2 { get; protected set; }
        /// <summary>
        /// Sino me kwdiko kai me onoma
        /// </summary>
        [ModelAttributes(Field = "level1")]
        public string ItemLevel1 { get; protected set; }


        [ModelAttributes(Field = "unitvalue")]
        public decimal ItemUnitValue { get; protected set; }




        #region moved from master object API


        /// <summary>
        /// Measurement name of the item
        /// </summary>
        [ModelAttributes(Field = "unitmeasurementname")]
        public String unitmeasurementname { get; protected set; }

        /// <summary>
        /// Passes the stored name through Translations.S; a null name stays null and is not
        /// translated.
        /// </summary>
        public String ItemUnitMeasurement
        {
            get { return unitmeasurementname == null ? null : Translations.S(unitmeasurementname); }
        }

        /// <summary>
        /// Casts every element to ReportDataObject and returns a lazy sequence, so the filter runs,
        /// and a bad cast throws, only when the caller enumerates.
        /// </summary>
        public static IEnumerable<ReportDataObject> FilterCancelled(IEnumerable<ITimeValue> all, bool? includecancelled = null)
        {
            // With no argument, the value is the negation of the Reports_IncludeCancelledInvoices
            // option, and an unset option counts as true. So an unset or true option gives false
            // and the filter below runs, while false gives true and every row is kept.
            includecancelled = includecancelled ?? !(Configuration.options.GetItemValueBoolean(OptItems.Reports_IncludeCancelledInvoices) ?? true);

            var x = all.Cast<ReportDataObject>();

            if (!includecancelled.Value)
            {
                // Rows with invi_type 0 are always kept. Any other row is kept only if neither its
                // own voucher type nor its related other invoice's type is a cancel type.
                x = x.Where(x => x.invi_type == 0 || (!x.IsCancel && !x.RelativeOtherInvoiceIsCancel));
            }

            return x;
        }

        [ModelAttributes(Field = "vouchertype")]
        public string InvoiceVouchertype { get; internal set; }



        [ModelAttributes(Field = "relative_code")]
        public int RelativeInvoiceCode { get; protected set; }



        [ModelAttributes(Field = "rel_init_invi_type")]
        public int RelativeInitInvoiceType { get; protected set; }

        [ModelAttributes(Field = "rel_init_invi_intcode")]
        public string RelativeInitInvoiceIntCode { get; protected set; }

        [ModelAttributes(Field = "rel_init_vtse_code")]
        public int RelativeInitInvoiceSeriesCode { get; protected set; }

        /// <summary>
        /// A type of 0 or less gives "". Otherwise the preview is built from the voucher type, the
        /// series name (looked up only when the series code is above 0, else null) and the internal
        /// code.
        /// </summary>
        public string RelativeInitInvoiceShortName => (RelativeInitInvoiceType <= 0) ? "" : ObjectLists.GetVoucherType(RelativeInitInvoiceType).GetInvoiceShortPreview(null, (RelativeInitInvoiceSeriesCode > 0) ? ObjectLists.VoucherTypeSeries.FirstOrDefault(x => x.Code == RelativeInitInvoiceSeriesCode).Name : null, RelativeInitInvoiceIntCode);




        [ModelAttributes(Field = "relative_other_code")]
        public int RelativeOtherInvoiceCode { get; protected set; }


        [ModelAttributes(Field = "rel_other_invi_type")]
        public int RelativeOtherInvoiceType { get; protected set; }

        [ModelAttributes(Field = "rel_other_invi_intcode")]
        public string RelativeOtherInvoiceIntCode { get; protected set; }

        [ModelAttributes(Field = "rel_other_vtse_code")]
        public int RelativeOtherInvoiceSeriesCode { get; protected set; }
        public string RelativeOtherInvoiceShortName
        {
            get
            {
                // Unlike the initial-invoice name, this one depends on RelativeOtherInvoiceCode
                // being above 0 and returns null rather than "" when there is no related invoice.
                if (RelativeOtherInvoiceCode > 0)
                    return ObjectLists.GetVoucherType(RelativeOtherInvoiceType).GetInvoiceShortPreview(null, (RelativeOtherInvoiceSeriesCode > 0) ? ObjectLists.VoucherTypeSeries.FirstOrDefault(x => x.Code == RelativeOtherInvoiceSeriesCode).Name : null, RelativeOtherInvoiceIntCode);

                return null;
            }
        }
        /// <summary>
        /// A type of 0 or less means no related invoice and gives false; otherwise it takes the
        /// voucher type's IsCancel flag. FilterCancelled relies on this.
        /// </summary>
        public bool RelativeOtherInvoiceIsCancel => RelativeOtherInvoiceType > 0 && ObjectLists.GetVoucherType(RelativeOtherInvoiceType).IsCancel;

        /// <summary>
        /// True only when VoucherType exists and its MakesCustomerTransaction is false; a null
        /// VoucherType gives false, so such rows are never treated as dispatch documents.
        /// </summary>
        public bool IsDispatchDocument => this.VoucherType?.MakesCustomerTransaction == false;

        /// <summary>
        /// Unlike FilterCancelled, this builds the list at once and changes the rows themselves:
        /// qualifying rows are negated in place. Calling it twice on the same objects flips their
        /// signs back.
        /// </summary>
        public static IEnumerable<ReportDataObject> FilterDispatchDocuments(IEnumerable<ITimeValue> all, bool? includedispatch = null)
        {
            // The default is derived the same way as in FilterCancelled: an unset or true
            // Reports_IncludeDispatchDocuments option gives false and removes dispatch rows, while
            // false keeps them.
            includedispatch = includedispatch ?? !(Core.Configuration.options.GetItemValueBoolean(OptItems.Reports_IncludeDispatchDocuments) ?? true);

            var x = all.Cast<ReportDataObject>().ToList();

            // Rows with invi_type 0 always survive; other rows are dropped when IsDispatchDocument
            // is true.
            if (!includedispatch.Value) //to generalized aytoy ston query: invoices.excludeNoCustomerTransaction
                x = x.Where(x => x.invi_type == 0 || !x.IsDispatchDocument).ToList();

            // This runs on the already filtered list, so when dispatch rows were removed above,
            // nothing is negated. Only sales dispatch rows whose voucher type receives quantity
            // are chosen.
            var ad = x.Where(x => x.IsDispatchDocument && x.InvoiceIsSales && x.VoucherType?.InvoiceQuantityTransaction == QuantityTransaction.Receive).ToList();

            foreach (var a in ad)
            {
                a.NegateValues();
            }

            return x;
        }

        /// <summary>
        /// Flips the sign of the line quantity, the line amounts and the invoice totals. For
        /// example, ItemQuantity 5 becomes -5 and InvoiceTotal 100 becomes -100, so Value turns to
        /// -100. Unit value, rate, discount, per-rate tax columns, ItemTotalTax_OtherCountry, Debit
        /// and Credit are left as they are.
        /// </summary>
        private void NegateValues()
        {
            this.ItemQuantity = -this.ItemQuantity;
            this.ItemValueBeforeFPA = -this.ItemValueBeforeFPA;
            this.ItemValueAfterFPA = -this.ItemValueAfterFPA;
            this.ItemTotalTax = -this.ItemTotalTax;
            this.ItemWithheldAmount = -this.ItemWithheldAmount;
            this.ItemFeesAmount = -this.ItemFeesAmount;
            this.ItemFeesVatAmount = -this.ItemFeesVatAmount;
            this.ItemOtherTaxesAmount = -this.ItemOtherTaxesAmount;
            this.ItemOtherTaxesVatAmount = -this.ItemOtherTaxesVatAmount;
            this.ItemStampDutyAmount = -this.ItemStampDutyAmount;
            this.ItemDeductionsAmount = -this.ItemDeductionsAmount;
            this.InvoiceNet = -this.InvoiceNet;
            this.InvoiceNetTotalTax = -this.InvoiceNetTotalTax;
            this.InvoiceTotalTax = -this.InvoiceTotalTax;
            this.InvoiceTotalDiscount = -this.InvoiceTotalDiscount;
            this.InvoiceValueAfterFPA = -this.InvoiceValueAfterFPA;
            this.InvoiceWithheldAmount = -this.InvoiceWithheldAmount;
            this.InvoiceExtraAmount = -this.InvoiceExtraAmount;
            this.InvoiceExtraVatAmount = -this.InvoiceExtraVatAmount;
            this.InvoiceFeesAmount = -this.InvoiceFeesAmount;
            this.InvoiceOtherTaxesAmount = -this.InvoiceOtherTaxesAmount;
            this.InvoiceStampDutyAmount = -this.InvoiceStampDutyAmount;
            this.InvoiceDeductionsAmount = -this.InvoiceDeductionsAmount;
            this.InvoiceTotal = -this.InvoiceTotal;
        }

        public string InvoiceShortNameForGrid => InvoiceShortName;

        [ModelAttributes(Field = "salesperson")]
        public string InvoiceSalesPerson { get; protected set; }
        /// <summary>
        /// Καθαρή αξία τιμολογίου
        /// </summary>
        [ModelAttributes(Field = "InvoiceNet")]
        public decimal InvoiceNet { get; protected set; }

        /// <summary>
        /// Καθαρή αξία τιμολογίου + φπα που δεν εκπίπτει (sima fpa*price*quantity)
        /// </summary>
        [ModelAttributes(Field = "InvoiceNetTotalTax")]
        public decimal InvoiceNetTotalTax { get; protected set; }

        /// <summary>
        /// Συνολικό έμμεσο φορολογικό τιμολογίου
        /// </summary>
        [ModelAttributes(Field = "InvoiceTotalTax")]
        public decimal InvoiceTotalTax { get; protected set; }

        /// <summary>
        /// Συνολική έκπτωση τιμολογίου
        /// </summary>
        [ModelAttributes(Field = "InvoiceTotalDiscount")]
        public decimal InvoiceTotalDiscount { get; protected set; }

        /// <summary>
        /// Αξία τιμολογίου μετά το φπα
        /// </summary>
        [ModelAttributes(Field = "invoiceValueAfterFPA")]
        public decimal InvoiceValueAfterFPA { get; protected set; }

        /// <summary>
        /// Αξία τιμολογίου με παρακράτηση φόρου
        /// </summary>
        [ModelAttributes(Field = "InvoiceWithheldAmount")]
        public decimal InvoiceWithheldAmount { get; protected set; }

        /// <summary>
        /// Συνολικό ποσό έκτακτης εισφοράς
        /// </summary>
        [ModelAttributes(Field = "InvoiceExtraAmount")]
        public decimal InvoiceExtraAmount { get; protected set; }

        /// <summary>
        /// Συνολικό φπα της έκτακτης εισφοράς
        /// </summary>
        [ModelAttributes(Field = "InvoiceExtraVatAmount")]
        public decimal InvoiceExtraVatAmount { get; protected set; }

        /// <summary>
        /// Συνολικό ποσό ανταποδοτικών τελών
        /// </summary>
        [ModelAttributes(Field = "InvoiceFeesAmount")]
        public decimal InvoiceFeesAmount { get; protected set; }

        /// <summary>
        /// Συνολικό ποσό άλλων φόρων
        /// </summary>
        [ModelAttributes(Field = "InvoiceOtherTaxesAmount")]
        public decimal InvoiceOtherTaxesAmount { get; protected set; }

        /// <summary>
        /// Συνολικό ποσό χαρτοσήμου
        /// </summary>
        [ModelAttributes(Field = "InvoiceStampDutyAmount")]
        public decimal InvoiceStampDutyAmount { get; protected set; }

        /// <summary>
        /// Συνολικό ποσό παρακρατήσεων υπέρ τρίτων
        /// </summary>
        [ModelAttributes(Field = "InvoiceDeductionsAmount")]
        public decimal InvoiceDeductionsAmount { get; protected set; }


        /// <summary>
        /// Έκπτωση του αντίστοιχου είδους τιμολογίου σε % 
        /// </summary>
        [ModelAttributes(Field = "discount")]
        public decimal ItemDiscount { get; protected set; }

        /// <summary>
        /// Πληρωτέο σύνολο τιμολογίου
        /// </summary>
        [ModelAttributes(Field = "invoiceTotal")]
        public decimal InvoiceTotal { get; protected set; }

        /// <summary>
        /// Κωδικός πελάτη
        /// </summary>
        [ModelAttributes(Field = "customercode")]
        public String CustomerCode { get; protected set; }

        /// <summary>
        ///Κωδικός είδους
        /// </summary>
        [ModelAttributes(Field = "itemcodename")]
        public String ItemCode { get; protected set; }

        [ModelAttributes(Field = "invoiceManual")]
        public bool InvoiceManual { get; set; }

        /// <summary>
        /// A row counts as final when its flow step equals FinalStep, or whenever InvoiceManual is
        /// set, whatever the step is.
        /// </summary>
        public bool InvoiceIsFinal => FlowStep == FinalStep || InvoiceManual;

        /// <summary>
        /// 0 εάν δεν έχει βήματα, διαφορετικά έχει το τελικό βήμα
        /// </summary>
        [ModelAttributes(Field = "InvoiceFlstCode")]
        public int FlowStep { get; set; }

        [ModelAttributes(Field = "Debit")]
        public decimal Debit { get; set; }

        [ModelAttributes(Field = "Credit")]
        public decimal Credit { get; set; }
        #endregion

        /// <summary>
        /// Read once, when the type is initialized, by finding the key for "STEP_INVOICES_FINAL" in
        /// Configuration2.data.FlowSteps. The configuration must therefore be loaded before this
        /// class is first used. The field is public and not readonly, so assigning it changes
        /// InvoiceIsFinal for every row.
        /// </summary>
        public static int FinalStep = Configuration2.data.FlowSteps.GetKeyFromValue("STEP_INVOICES_FINAL");



        [ModelAttributes(Field = "InvoiceVouchertypeForCustomer")]
        public string InvoiceVouchertypeForCustomer { get; protected set; }

        [ModelAttributes(Field = "CustomerForCustomer")]
        public string CustomerForCustomer { get; protected set; }

        /// <summary>
        /// Maps the same "customer" field as CustomerBookPivot below; the two differ only in who
        /// may set them.
        /// </summary>
        [ModelAttributes(Field = "customer")]
        public string CustomerForInvoices { get; internal set; }

        [ModelAttributes(Field = "customer")]
        public string CustomerBookPivot { get; protected set; }
        

        [ModelAttributes(Field = "customerafm")]
        public string CustomerAFMBookPivot { get; protected set; }

        [ModelAttributes(Field = "shippingpurpose")]
        public String ShippingPurpose { get; set; }

        /// <summary>
        /// Joins the short voucher name, the optional series and InvoiceCode. For example, "A",
        /// series "S" and code 12 give "A, S-12"; a blank series gives "A, 12"; and invi_type 0
        /// gives ", 12".
        /// </summary>
        public String InvoiceCodeBookPivot => InvoiceVouchertypeShortBookPivot + ", " + (!String.IsNullOrWhiteSpace(SeriesName) ? SeriesName + "-" : "") + InvoiceCode;

        /// <summary>
        /// Returns "" for invi_type 0 without reading VoucherType; any other type reads its
        /// NameShort.
        /// </summary>
        public string InvoiceVouchertypeShortBookPivot => this.invi_type == 0 ? "" : VoucherType.NameShort;
        /// <summary>
        /// For non-deductible tax the tax is folded into the value, so 100 before VAT with 24 tax
        /// gives 124. Otherwise the pivot shows 100.
        /// </summary>
        public decimal ItemValueBeforeFPABookPivot => this.ItemDeductibleTax == DeductibleEnum.NonDeductibleTax ? this.ItemValueBeforeFPA + this.ItemTotalTax : this.ItemValueBeforeFPA;

        /// <summary>
        /// Complete group of items
        /// </summary>
        [ModelAttributes(Field = "level3")]
        public String ItemLevel3BookPivot { get; protected set; }

        /// <summary>
        /// Group of items
        /// </summary>
        [ModelAttributes(Field = "level2")]
        public string ItemLevel2BookPivotOrig { get; protected set; }
        /// <summary>
        /// Puts the group's order number in front of its name; for example, order 3 and "Group"
        /// give "3: Group".
        /// </summary>
        public string ItemLevel2BookPivot => level2order.ToString() + ": " + ItemLevel2BookPivotOrig;

        [ModelAttributes(Field = "level2order")]
        public int level2order { get; protected set; }

        public string ItemLevel2BookPivotCompact => ItemLevel2BookPivot;

        /// <summary>
        /// For non-deductible tax this shows the translated "XwrisDikaiwmaEkptwshs" text instead of
        /// a rate, while the "C" variant below shows an empty string.
        /// </summary>
        public string ItemFPABookPivotPurchases => this.ItemDeductibleTax == DeductibleEnum.NonDeductibleTax ? Translations.S("XwrisDikaiwmaEkptwshs") : ItemFPABookPivot;

        public string ItemFPABookCPivotPurchases => this.ItemDeductibleTax == DeductibleEnum.NonDeductibleTax ? string.Empty : ItemFPABookPivot;

        /// <summary>
        /// Complete group of items
        /// </summary>
        [ModelAttributes(Field = "level1")]
        public string ItemLevel1BookPivot { get; protected set; }
        
        [ModelAttributes(Field = "vtyp_retailtype")]
        public int RetailTypeBookPivotInt { get; internal set; }

        

        public string RetailTypeBookPivot
        {
            get
            {
                // 1 maps to the translated wholesale label and 2 to the retail label; any other
                // value, including 0, gives "".
                switch (RetailTypeBookPivotInt)
                {
                    case 1: return Translations.S("WholesaleBook");
                    case 2: return Translations.S("RetailBook");
                }

                return "";

            }
        }
        

        /// <summary>
        /// Percentage of fpa for each item
        /// </summary>
        [ModelAttributes(Field = "FPA")]
        public decimal ItemFPABookPivotOrig { get; protected set; }
        /// <summary>
        /// A foreign VAT country shows a single translated label instead of its rate. Otherwise the
        /// rate is stored as a fraction and the "%" format multiplies it by 100, so 0.24 gives
        /// "24%" and 0.065 gives "6.5%" in the current culture.
        /// </summary>
        public string ItemFPABookPivot
        {
            get
            {
                if (this.CountryForVat_OtherThanOwner)
                    return Translations.S("PivotBookFPAOtherCountry");
                else
                    return ItemFPABookPivotOrig.ToString("#0.##%");
            }
        }

        /// <summary>
        /// Splits the line tax into an owner-country part and a foreign part; 30 total tax with 6
        /// foreign gives 24 here and 6 below. Non-deductible tax gives zero in both.
        /// </summary>
        public decimal TaxTotalBookPivot => this.ItemDeductibleTax == DeductibleEnum.NonDeductibleTax ? decimal.Zero : this.ItemTotalTax - this.ItemTotalTax_OtherCountry;
        public decimal TaxTotalBookPivot_OtherThanOwner => this.ItemDeductibleTax == DeductibleEnum.NonDeductibleTax ? decimal.Zero : this.ItemTotalTax_OtherCountry;

        [ModelAttributes(Field = "tax_othercountry")]
        public decimal TaxOtherCountry { get; protected set; }

        /// <summary>
        /// Tax amount 0
        /// </summary>
        [ModelAttributes(Field = "tax_0")]
        public decimal TaxTotal0BookPivot { get; protected set; }

        /// <summary>
        /// Tax amount 1
        /// </summary>
        [ModelAttributes(Field = "tax_1")]
        public decimal Tax_1 { get; protected set; }
        /// <summary>
        /// This and each per-rate pivot below return zero for non-deductible tax and the stored
        /// amount otherwise. TaxTotal0BookPivot above is a plain stored field and is not zeroed
        /// this way.
        /// </summary>
        public decimal TaxTotal1BookPivot => this.ItemDeductibleTax == DeductibleEnum.NonDeductibleTax ? decimal.Zero : this.Tax_1;


        /// <summary>
        /// Tax amount 1b
        /// </summary>
        [ModelAttributes(Field = "tax_1b")]
        public decimal Tax_1b { get; protected set; }
        public decimal TaxTotal1bBookPivot => this.ItemDeductibleTax == DeductibleEnum.NonDeductibleTax ? decimal.Zero : this.Tax_1b;

        /// <summary>
        /// Tax amount 2
        /// </summary>
        [ModelAttributes(Field = "tax_2")]
        public decimal Tax_2 { get; protected set; }
        public decimal TaxTotal2BookPivot => this.ItemDeductibleTax == DeductibleEnum.NonDeductibleTax ? decimal.Zero : this.Tax_2;

        /// <summary>
        /// Tax amount 3
        /// </summary>
        [ModelAttributes(Field = "tax_3")]
        public decimal Tax_3 { get; protected set; }
        public decimal TaxTotal3BookPivot => this.ItemDeductibleTax == DeductibleEnum.NonDeductibleTax ? decimal.Zero : this.Tax_3;

        /// <summary>
        /// Tax amount 3b
        /// </summary>
        [ModelAttributes(Field = "tax_3b")]
        public decimal Tax_3b { get; protected set; }
        public decimal TaxTotal3bBookPivot => this.ItemDeductibleTax == DeductibleEnum.NonDeductibleTax ? decimal.Zero : this.Tax_3b;




        /// <summary>
        /// Tax amount readonly 1
        /// </summary>
        [ModelAttributes(Field = "tax_r_1")]
        public decimal Tax_r_1 { get; protected set; }
        /// <summary>
        /// The readonly per-rate amounts follow the same rule: zero for non-deductible tax,
        /// otherwise the stored Tax_r_ value.
        /// </summary>
        public decimal TaxTotalR1BookPivot => this.ItemDeductibleTax == DeductibleEnum.NonDeductibleTax ? decimal.Zero : this.Tax_r_1;

        /// <summary>
        /// Tax amount readonly 1b
        /// </summary>
        [ModelAttributes(Field = "tax_r_1b")]
        public decimal Tax_r_1b { get; protected set; }
        public decimal TaxTotalR1bBookPivot => this.ItemDeductibleTax == DeductibleEnum.NonDeductibleTax ? decimal.Zero : this.Tax_r_1b;

        /// <summary>
        /// Tax amount readonly 2
        /// </summary>
        [ModelAttributes(Field = "tax_r_2")]
        public decimal Tax_r_2 { get; protected set; }
        public decimal TaxTotalR2BookPivot => this.ItemDeductibleTax == DeductibleEnum.NonDeductibleTax ? decimal.Zero : this.Tax_r_2;

        /// <summary>
        /// Tax amount readonly 3
        /// </summary>
        [ModelAttributes(Field = "tax_r_3")]
        public decimal Tax_r_3 { get; protected set; }
        public decimal TaxTotalR3BookPivot => this.ItemDeductibleTax == DeductibleEnum.NonDeductibleTax ? decimal.Zero : this.Tax_r_3;

        /// <summary>
        /// Tax amount readonly 3b
        /// </summary>
        [ModelAttributes(Field = "tax_r_3b")]
        public decimal Tax_r_3b { get; protected set; }
        public decimal TaxTotalR3bBookPivot => this.ItemDeductibleTax == DeductibleEnum.NonDeductibleTax ? decimal.Zero : this.Tax_r_3b;

        /// <summary>
        /// Invoice bill to
        /// </summary>
        [ModelAttributes(Field = "invi_billto")]
        public string InvoiceBillTo { get; protected set; }

        /// <summary>
        /// The key used to load the full Invoice behind the myDATA columns; 0 or less means no load
        /// is tried.
        /// </summary>
        [ModelAttributes(Field = "invi_code")]
        public int InvoiceORMCode { get; protected set; }

        /// <summary>
        /// Caches the loaded Invoice for this row. The ??= below loads again on a later access
        /// whenever this field is still null, for example when the load returned null.
        /// </summary>
        private Invoice invoiceORM;

        /// <summary>
        /// The row's invoice, read once when one of its myDATA columns is shown.
        /// </summary>
        private Invoice InvoiceORM => invoiceORM ??= InvoiceORMCode > 0 ? Configuration.conn.ORMObject<Invoice>(InvoiceORMCode) : null;

        /// <summary>
        /// These myDATA columns all go through InvoiceORM. The first one read on a row loads the
        /// invoice, and they give null when there is no invoice code or no invoice.
        /// </summary>
        public string UidmyData => InvoiceORM?.UidmyData;
        public string MarkmyData => InvoiceORM?.MarkmyData;
        public string CancellationMark => InvoiceORM?.CancellationMark;
        public string InvoiceMyDATAProvider => InvoiceORM?.InvoiceMyDATAProvider;
        public string InvoiceProviderUrl => InvoiceORM?.InvoiceProviderUrl;

    }
}
