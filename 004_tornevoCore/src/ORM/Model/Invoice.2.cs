/*
 * Adds the parts of the invoice model that cover draft and final state, the myDATA identifiers and
 * signings, the customer and dispatch country, and the payable totals. Most members are computed
 * properties that read stored fields and the global Configuration and Configuration2 settings.
 * CustomerCountry and DispatchCountry cache the looked-up Country in backing fields, and
 * DispatchCountry can set DispatchCountryCode itself. The myDATA lookups depend on IsFinal: before
 * finalization IntCode is empty, so GetIntCodeSeriesForMydata reports "0" as the number. The
 * signing properties match stored mark strings against the SigningMyData and SigningPayments
 * collections.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.ORM.Model
{
    public partial class Invoice : ORMObjectCustomFieldsSave, ISupportCustomFields, ITimeValue
    {
        /// <summary>
        /// The P3 display format shows the stored fraction as a percentage with three decimals, so
        /// 0.24 displays as 24.000 %.
        /// </summary>
        [Common("Document tax percentage", "Ποσοστό φόρου παραστατικού")]
        [ModelAttributesAPINo(Field = "invi_dtax", DisplayFormat = "P3")]
        public decimal DtaxPerc { get; set; }

        [Common("Withheld category", "Κατηγορία παρακράτησης")]
        [ModelAttributesAPINo(Field = "invi_withheldcategory")]
        public int? WithheldCategory { get; set; }

        public string DateString
        {
            get
            {
                // In a .NET custom format "/" is the culture's date separator, so the output can
                // differ from a literal slash outside invariant-style cultures.
                return Date.ToString("dd/MM/yyyy");
            }
        }

        public string TimeString
        {
            get
            {
                // Uses 24-hour time; ":" is likewise the culture's time separator.
                return Date.ToString("HH:mm:ss");
            }
        }

        [Common("Sales transaction indicator", "Ένδειξη συναλλαγής πωλήσεων")]
        [ModelAttributesAPINo(Field = "invi_issales")]
        public bool IsSales { get; set; }

        [Common("Customer previous balance", "Προηγούμενο υπόλοιπο πελάτη")]
        [AmountWithCurrency(Field = "invi_customerdept_prev", ApiProvider = APIProviderEnum.SoldaVia_B2B_Webshop)]
        public decimal CustomerPreviousBalance { get; set; }


        [Common("Customer new balance", "Νέο υπόλοιπο πελάτη")]
        [ModelAttributes(Field = "invi_customerdept_new", ApiProvider = APIProviderEnum.SoldaVia_B2B_Webshop)]
        public decimal CustomerNewBalance { get; set; }

        [Common("Manual entry indicator", "Ένδειξη χειροκίνητης εισαγωγής")]
        [ModelAttributesAPINo(Field = "invi_manual")]
        public bool Manual { get; set; }

        [Common("Application version", "Έκδοση εφαρμογής")]
        [ModelAttributes(Field = "invi_appversion", ApiProvider = APIProviderEnum.tornevo)]
        public override string AppVersion { get; set; }

        public override string ShortDescription
        {
            // Delegates to GetInvoiceShortName with its default arguments, which include the date.
            // ShortDescriptionWithouDate below differs only by passing includedate: false.
            get => GetInvoiceShortName();
        }

        public string ShortDescriptionWithouDate
        {
            get => GetInvoiceShortName(includedate: false);
        }

        [Common("Internal category", "Εσωτερική κατηγορία")]
        [ModelAttributes(Field = "invi_myfcategory", ApiProvider = APIProviderEnum.tornevo)]
        public int invi_myfcategory { get; set; }

        public bool IsDraft
        {
            get
            {
                // Defined as the exact negation of IsFinal, so the two can never disagree.
                return !IsFinal;
            }
        }

        public bool IsFinal
        {
            get
            {
                // An invoice counts as final when its flow step equals the configured final step,
                // or when it is manual. A manual invoice is therefore never a draft, whatever its
                // FlowStep.
                return FlowStep == Configuration2.data.FinalStep || Manual == true;
            }
        }

        public bool IsFinalManual
        {
            get
            {
                // Stricter than IsFinal: it needs the manual flag, a non-blank myDATA mark and a
                // blank cancellation mark. A manual invoice that was cancelled, or never got a
                // mark, is final but not final-manual.
                return Manual && !String.IsNullOrWhiteSpace(MarkmyData) && String.IsNullOrWhiteSpace(CancellationMark);
            }
        }


        public string IntCode
        {
            get
            {
                // Hides the internal code until the invoice is final. Drafts get an empty string,
                // which GetIntCodeSeriesForMydata turns into "0".
                return IsFinal == true ? InternalCode : "";
            }
        }

        /// <summary>
        /// Returns (number, series) for myDATA. The number is normally the trimmed IntCode and the
        /// series is SeriesMyDATA, with "0" substituted for a blank code. Only when the code holds
        /// more than its trailing digits and the series is "0" or the invoice is a credit, the
        /// leading part becomes the series. Trace with a trimmed code of "A.12" whose ending
        /// numbers are "12": the index is 2, the prefix is "A.", and the result is ("12", "A.").
        /// For a credit with SeriesMyDATA "B" it is ("12", "B-A.").
        /// </summary>
        public (string, string) GetIntCodeSeriesForMydata()
        {
            string intCodeStr = string.Empty;
            string seriesStr = SeriesMyDATA;
            string trimmedIntCode = string.Empty;

            trimmedIntCode = Invoice.TrimIntCode(IntCode);

            // Drafts and blank codes end up here as "0", so callers always get a non-blank number
            // when the trim returns blank.
            trimmedIntCode = string.IsNullOrWhiteSpace(trimmedIntCode) ? "0" : trimmedIntCode;

            var trimmedIntCodeEndingNumbers = TextUtils.KeepOnlyEndingNumbers(trimmedIntCode);

            if (trimmedIntCode != trimmedIntCodeEndingNumbers && (SeriesMyDATA == "0" || IsCredit == true))
            {
                // we extract the prpoper series from the internal code
                // using the fake series of "0" as an indicator

                seriesStr = (SeriesMyDATA ?? string.Empty).Trim();

                // "A.1" -> A is the actual series

                var ind = trimmedIntCode.LastIndexOf(trimmedIntCodeEndingNumbers);
                // When the ending numbers cannot be found, the series stays the trimmed
                // SeriesMyDATA, but the number is still replaced below.
                if (ind > -1)
                {
                    string addSeriesBeforeHand = trimmedIntCode.Substring(0, ind);
                    // The own series is prefixed only for credits with a real series. A "0" or
                    // empty series is dropped so the extracted prefix stands alone.
                    if (IsCredit == true && !String.IsNullOrEmpty(seriesStr) && seriesStr != "0")
                    {
                        addSeriesBeforeHand = seriesStr + "-" + addSeriesBeforeHand;
                    }
                    seriesStr = addSeriesBeforeHand;
                }

                trimmedIntCode = trimmedIntCodeEndingNumbers;
            }


            intCodeStr = trimmedIntCode;

            return (intCodeStr, seriesStr);
        }
        public string IntCodeMydata
        {
            get
            {
                // Returns only the number part of the pair and ignores the derived series.
                return GetIntCodeSeriesForMydata().Item1 ?? "0";

            }
        }


        public int? InvoiceOwnerBranchId
        {
            get
            {
                // The null-coalescing makes this 0, not null, when the options or owner are
                // missing, even though the type is nullable.
                return Configuration2.options?.Owner?.BranchId ?? 0;
            }
        }

        [Common("MyData unique identifier", "Μοναδικό αναγνωριστικό MyData")]
        [ModelAttributes(Field = "invi_mydata_uid", ApiProvider = APIProviderEnum.SoldaVia_B2B_Webshop)]
        public string UidmyData { get; set; }

        [Common("MyData mark", "Μάρκα MyData")]
        [ModelAttributes(Field = "invi_mydata_mark", ApiProvider = APIProviderEnum.SoldaVia_B2B_Webshop)]
        public string MarkmyData { get; set; }

        /// <summary>
        /// A null mark gives null. Any other value, including an empty string, goes through
        /// long.Parse, which throws on non-numeric text.
        /// </summary>
        public long? MarkmyDataLong { get => MarkmyData is null ? null : long.Parse(MarkmyData); }

        [Common("Cancellation mark", "Μάρκα ακύρωσης")]
        [ModelAttributes(Field = "invi_mydata_cancelmark", ApiProvider = APIProviderEnum.SoldaVia_B2B_Webshop)]
        public string CancellationMark { get; set; }

        /// <summary>
        /// Same conversion as MarkmyDataLong, applied to the cancellation mark.
        /// </summary>
        public long? CancellationMarkLong { get => CancellationMark is null ? null : long.Parse(CancellationMark); }


        [Common("Latest MyData signing code", "Κωδικός τελευταίας υπογραφής MyData")]
        [ModelAttributes(Field = "insi_code_mydata_latest", ApiProvider = APIProviderEnum.SoldaVia_B2B_Webshop, ReferencedEntityType = typeof(InvoiceSigning), RelationshipType = RelationshipType.FK)]
        public int? SigningMyDataCodeLatest { get; set; }

        /// <summary>
        /// Null when GetActualProvider returns null.
        /// </summary>
        public string InvoiceMyDATAProvider => GetActualProvider()?.ShortDescription;

        public string InvoiceProviderUrl => GetProviderUrl();

        [Common("Invoice report code override", "Κωδικός εκτυπωτικού παραστατικού")]
        [ModelAttributesAPI]
        public InvoiceFormEnum? InvoiceTemplateForm { get; set; }


        [Common("Header report code override", "Κωδικός εκτυπωτικού επικεφαλίδας")]
        [ModelAttributesAPI]
        public InvoiceHeaderEnum? InvoiceTemplateHeader { get; set; }

        public InvoiceSigning SigningMyDataMark
        {
            get
            {
                // Only looks up a signing when the mark parses to a positive number. The match
                // then compares the raw mark string with insi_sign, not the parsed value.
                return MarkmyDataLong is > 0 && SigningMyData != null ?
                    SigningMyData.FirstOrDefault(x => x.insi_sign == MarkmyData) : null;
            }
        }

        public int? SigningPaymentMethodCodeLatest { get; set; }
        public string PaymentMethodMark { get; set; }
        public InvoiceSigning SigningPaymentLatest
        {
            get
            {
                // With no PaymentMethodMark the predicate is always true, so the first payment
                // signing is returned. With a mark set, only a signing whose insi_sign equals it
                // is returned.
                return SigningPayments != null ?
                SigningPayments.FirstOrDefault(x => PaymentMethodMark != null ? x.insi_sign == PaymentMethodMark : true) : null;
            }
        }

        public InvoiceSigning SigningMyDataLatest
        {
            get
            {
                // The pattern is false for a null code, so a missing latest code yields null.
                // Codes from -1 upward are matched against each signing's Code.
                return SigningMyDataCodeLatest is >= -1 && SigningMyData != null ?
                    SigningMyData.FirstOrDefault(x => x.Code == SigningMyDataCodeLatest) : null;

            }
        }

        public InvoiceSigning SigningMyDataCancel
        {
            get
            {
                // Works like SigningMyDataMark, but looks up the cancellation mark.
                return CancellationMarkLong is > 0 && SigningMyData != null ?
                    SigningMyData.FirstOrDefault(x => x.insi_sign == CancellationMark) : null;
            }
        }

        [Common("Classification mark MyData", "Μάρκα ταξινόμησης MyData")]
        [ModelAttributes(Field = "invi_mydata_classmark", ApiProvider = APIProviderEnum.SoldaVia_B2B_Webshop)]
        public string ClassificationMarkmyData { get; set; }

        public bool SupportsmyDATA_1
        {
            get
            {
                // Asks InvoiceEditVersion whether this invoice meets the basic myDATA schema
                // level.
                return InvoiceEditVersion.IsSupported(this, InvoiceSchemasEnum.myDATA_BasicSupport);
            }
        }

        [Common("Voucher type", "Τύπος παραστατικού")]
        [ModelAttributesAPINo(Field = "invi_type")]
        public int VoucherType { get; set; }

        public Country CustomerCountry
        {
            get
            {
                // The pattern only passes when CustomerCode has a value, so invoices without a
                // customer always return null.
                if (CustomerCode is int)
                {
                    // Once resolved, the cached country is returned as is, even if CustomerCode
                    // changes later.
                    if (this.customercountry != null)
                    {
                        return this.customercountry;
                    }

                    // try load customer
                    if (CustomerFK == null)
                    {
                        this.LoadCustomer();
                    }
                    // Customers without a positive country code give null and nothing is cached,
                    // so the load is retried on the next read.
                    if (CustomerFK is { CountryCode: > 0 })
                    {
                        if (CustomerFK.CountryFK == null)
                        {
                            CustomerFK.LoadCountry();
                        }
                        // Assigns the cache and returns it in one expression.
                        return customercountry = CustomerFK.CountryFK;

                    }

                }

                return null;
            }
        }

        /// <summary>
        /// Builds a copy of the linked customer that carries the customer details stored on this
        /// invoice. Callers see the customer as it was on the invoice, not its current record.
        /// Returns null without loading when CustomerFK is not set.
        /// </summary>
        public Individual GetCustomerVersion()
        {
            if (CustomerFK == null)
            {
                return null;
            }
            var customerVersion = (Individual)CustomerFK.Clone();
            // Prefers the invoice's resolved customer country and falls back to the clone's own
            // country.
            customerVersion.CountryCode = this.CustomerCountry?.Code ?? customerVersion.CountryFK?.Code;
            // Loads the clone's related objects first; the invoice snapshot values below then
            // overwrite the clone's fields.
            customerVersion.LoadForeignKeyObjects(true);

            customerVersion.BranchId = this.CustomerBranchId;
            customerVersion.Name = this.customername;
            customerVersion.Address = this.CustomerAddress;
            customerVersion.Area = this.CustomerArea;
            customerVersion.PostalCode = this.CustomerPostalCode;
            customerVersion.Phone1 = this.CustomerPhone1;
            customerVersion.Phone2 = this.CustomerPhone2;
            customerVersion.Phone3 = this.CustomerPhone3;
            customerVersion.Email = this.CustomerEmail;
            customerVersion.AFM = this.CustomerAFM;

            customerVersion.LastName = customerlastname;
            customerVersion.FirstName = customerfirstname;
            customerVersion.IntCode = CustomerIntCode;
            customerVersion.Occupation = CustomerOccupation;
            customerVersion.TaxAuthorityCode = CustomerTaxaName;
            customerVersion.Fax = CustomerFax;

            // CustomerIsIndividual is copied into CustomerType.
            customerVersion.CustomerType = CustomerIsIndividual;

            customerVersion.DispatchCountryCode = this.DispatchCountryCode;


            return customerVersion;
        }

        #region Customer
        [Common("Customer code", "Κωδικός πελάτη")]
        [ModelAttributes(Field = "cust_code", ApiProvider = APIProviderEnum.SoldaVia, ReferencedEntityType = typeof(Individual), RelationshipType = RelationshipType.FK)]
        public int? CustomerCode { get; set; }

        public Individual CustomerFK { get; set; }

        public Individual GetCustomerFK(bool forcereload = false)
        {
            // Reloads only for a positive code when the loaded customer is missing, belongs to a
            // different code, or forcereload is set. For a null or non-positive code, whatever
            // CustomerFK holds is returned unchanged.
            if (CustomerCode > 0 && (CustomerFK == null || CustomerFK.Code != CustomerCode || forcereload))
                this.LoadCustomer();
            return CustomerFK;
        }

        #endregion Customer

        #region Other Entity

        [Common("Other entity code", "Κωδικός εγγραφής συσχετιζόμενης οντότητας")]
        [ModelAttributes(Field = "invi_otherentitycode", ApiProvider = APIProviderEnum.SoldaVia, ReferencedEntityType = typeof(Individual), RelationshipType = RelationshipType.FK)]
        public int? OtherEntityCode { get; set; }

        public Individual OtherEntityFK { get; set; }

        public Individual GetOtherEntityFK(bool forcereload = false)
        {
            // Same reload rule as GetCustomerFK, using LoadOtherEntity(false).
            if (OtherEntityCode > 0 && (OtherEntityFK == null || OtherEntityFK.Code != OtherEntityCode || forcereload))
                this.LoadOtherEntity(false);
            return OtherEntityFK;
        }

        [Common("Sales person code", "Κωδικός πωλητή")]
        [ModelAttributes(Field = "sale_code", ApiProvider = APIProviderEnum.SoldaVia, ReferencedEntityType = typeof(Associate), RelationshipType = RelationshipType.FK)]
        public int? SalesPersonCode { get; set; }

        public Associate SalesPersonFK { get; set; }

        #endregion Other Entity

        [Common("Flow step", "Βήμα ροής")]
        [ModelAttributes(Field = "flst_code", ApiProvider = APIProviderEnum.tornevo)]
        public int FlowStep { get; set; } = 0;

        [Common("Total after document tax", "Σύνολο μετά τον φόρο παραστατικού")]
        [AmountWithCurrency(Field = "invi_totalafterdtax", ApiProvider = APIProviderEnum.SoldaVia_B2B_Webshop)]
        public decimal TotalAfterDTax { get; set; }

        [Common("Total after document tax for customer", "Σύνολο μετά τον φόρο παραστατικού για πελάτη")]
        [AmountWithCurrency(Field = "invi_totalafterdtax_customer", ApiProvider = APIProviderEnum.SoldaVia_B2B_Webshop)]
        public decimal TotalAfterDTaxForCustomer { get; set; }



        public decimal TotalAmountForPayment
        {
            get
            {
                // When the customer-amount custom field is defined and allowed here, its value is
                // the payable amount. A missing value is read as 0.
                if (CustomField_CustomerAmount != null && IsAllowedCustomField(CustomField_CustomerAmount))
                {
                    object customerAmountOriginal = GetCustomFieldValue(CustomField_CustomerAmount.cufi_name) ?? 0;

                    dynamic customerAmount = customerAmountOriginal;
                    // Uses dynamic comparison, so the stored value must be numeric at runtime.
                    // Example: field 0, TotalAfterDTax 100, TotalAfterDTaxForCustomer 0 gives 100.
                    if (customerAmount == 0 && TotalAfterDTax != 0)
                    {
                        // This branch takes the customer total only when it is positive. The
                        // branch below takes it whenever it is non-zero, so a negative customer
                        // total is used there but not here.
                        customerAmount = TotalAfterDTaxForCustomer > 0 ? TotalAfterDTaxForCustomer : TotalAfterDTax;
                    }

                    // The dynamic value is converted to decimal when it is returned.
                    return customerAmount;
                }
                else
                {
                    return (TotalAfterDTaxForCustomer != 0) ? TotalAfterDTaxForCustomer : TotalAfterDTax;
                }


            }
        }

        [Common("Total withheld amount", "Συνολικό ποσό παρακράτησης")]
        [AmountWithCurrency(Field = "invi_totalwithheldamount", ApiProvider = APIProviderEnum.SoldaVia_B2B_Webshop)]
        public decimal TotalWithheldAmount { get; set; }

        public decimal TotalAllowanceAmount
        {
            // Sums withheld amounts and TotalDeductionsAmount.
            get => TotalWithheldAmount + TotalDeductionsAmount;
        }

        #region VAT

        [Common("VAT country code", "Κωδικός χώρας ΦΠΑ")]
        [ModelAttributesAPINo(Field = "cntr_code_vat")]
        public int? VATCountryCode { get; set; }

        public Country VATCountry
        {
            get
            {
                // Without a VAT country code the owner's country code from Configuration is used,
                // so the result is null only when neither code matches a loaded country.
                return Data.Countries.FirstOrDefault(x => x.Code == (this.VATCountryCode ?? Configuration.OptionsOwnerCountryCode));
            }
        }

        public bool VATCountry_OtherThanOwners
        {
            get
            {
                // False when the country cannot be resolved, not only when it matches the owner.
                return this.VATCountry != null && !this.VATCountry.SameOwnerCountry;
            }
        }

        #endregion VAT

        public Country DispatchCountry
        {
            get
            {
                // clear dispatchloaded if dispatch country code changed
                if (dispatchcountry != null && (!DispatchCountryCode.HasValue || dispatchcountry.Code != DispatchCountryCode.Value))
                {
                    dispatchcountry = null;
                }

                // Side effect: reading this property with no dispatch code and a Greek customer
                // stores Greece in DispatchCountryCode.
                if (dispatchcountry == null && DispatchCountryCode == null && CustomerCountry?.IsGreek == true)
                {
                    DispatchCountryCode = CountryBase.Greece;
                }

                // Only positive codes are looked up. A zero or missing code leaves the result
                // null.
                if (dispatchcountry == null && DispatchCountryCode is { } countrycode && countrycode > 0)
                {
                    dispatchcountry = Data.Countries.FirstOrDefault(x => x.Code == DispatchCountryCode.Value);
                }

                return dispatchcountry;
            }
        }

        /// <summary>
        /// ApiDefaultValue supplies 1 for this API field.
        /// </summary>
        [Common("Dispatch country code", "Κωδικός χώρας αποστολής")]
        [ModelAttributesAPI(Field = "cntr_code_dispatch", ApiDefaultValue = 1)]
        public int? DispatchCountryCode { get; set; }

        [Common("Dispatch country ISO3166_2", "Κωδικός χώρας αποστολής ISO3166_2")]
        [ModelAttributesAPI]
        public CountryType? DispatchCountryType
        {
            get => dispatchCountryType;

            set
            {
                // Setting the same type again does nothing. A new type clears the cached country
                // and sets DispatchCountryCode from the first country whose type matches.
                if (value != dispatchCountryType)
                {
                    dispatchCountryType = value;
                    dispatchcountry = null;
                    DispatchCountryCode = Data.Countries.FirstOrDefault(x => x.GetCountryType(true) == dispatchCountryType).Code;
                }
            }
        }

        public InvoiceType? GetInvTypeMyDataOfFirstInitial()
        {
            // Same as GetInvoiceTypeMyDataValue, but starts from the voucher type of the first
            // initial document.
            return GetInvoiceTypeMyData(GetVoucherTypeOfFirstInitial())?.Item1;
        }

        public InvoiceType? GetInvoiceTypeMyDataValue(VoucherType vt = null, Country dispatchcountry = null)
        {
            return GetInvoiceTypeMyData(vt, dispatchcountry)?.Item1;
        }

        public (InvoiceType, string)? GetInvoiceTypeMyData(VoucherType vt = null, Country dispatchcountry = null)
        {
            // Null arguments fall back to the invoice's own voucher type and DispatchCountry.
            vt ??= GetVoucherType(null);
            dispatchcountry ??= DispatchCountry;
            return vt.GetInvoiceTypeMyDataCode(dispatchcountry);
        }

        public CountryRegionKind GetRegion(VoucherType vt = null, Country dispatchcountry = null)
        {
            vt ??= GetVoucherType(null);
            dispatchcountry ??= DispatchCountry;

            // A missing dispatch country is treated as Greece.
            if (dispatchcountry == null || dispatchcountry.IsGreek)
            {
                return CountryRegionKind.Greece;
            }

            // Country-specific voucher details, when present, take priority over the EU membership
            // check.
            var details = dispatchcountry.GetCountryVoucherTypeDetails(vt);
            if (details != null)
            {
                return details.Region;
            }

            return dispatchcountry.InEuropeanUnion ? CountryRegionKind.InEuropeanUnionExceptGreece : CountryRegionKind.NotInEuropeanUnion;
        }

        public InvoiceType? InvoiceTypeMyData
        {
            // Equivalent to GetInvoiceTypeMyDataValue() with no arguments.
            get => GetInvoiceTypeMyData(GetVoucherType(null), DispatchCountry)?.Item1;
        }

        public bool DispatchCountry_OtherThanOwners
        {
            get
            {
                return this.DispatchCountry != null && !this.DispatchCountry.SameOwnerCountry;
            }
        }

        public int? OtherCountryVAT_DispatchCountry_OtherThanOwners
        {
            get
            {
                // Reports the dispatch country code only when VDetail has no other-country VAT
                // invoice type and the dispatch country differs from the owner's.
                // OtherCountryVAT_IsEligible is true exactly when this is non-null.
                if (API.Invoices.OtherCountryVAT_InvoiceType(VDetail) == null && DispatchCountry_OtherThanOwners)
                {
                    return DispatchCountry.Code;
                }
                else
                {
                    return null;
                }
            }
        }

        public bool OtherCountryVAT_IsEligible
        {
            get => OtherCountryVAT_DispatchCountry_OtherThanOwners != null;
        }

        [Common("Tax type", "Τύπος φορολογίας")]
        [ModelAttributesAPINo(Field = "invi_taxtype", ApiDefaultValue = 10)]
        public int? TaxType { get; set; }

        [Common("Voucher type code", "Κωδικός τύπου παραστατικού")]
        [ModelAttributesAPINo(Field = "vtyp_code", NonUpdatable = true)]
        public int vtyp_code { get; set; }
    }
}
