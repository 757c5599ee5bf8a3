/*
 * Partial Invoice model covering invoice totals, shipping and reverse-delivery purposes, dispatch
 * timing, e-invoicing provider signatures, links and QR data, notes and related-invoice fields.
 * Stored amounts carry attributes that name their fields, and the derived totals combine them on
 * each read. Purpose codes are resolved against the lookup lists in PersistentData. Most
 * provider-facing members read SigningMyDataLatest, or the Signing collection for Signature2, and
 * return null when no matching signing is present. The timestamp helpers choose the first
 * timestamp that is not DateTime.MinValue and shift it into local or Greek time.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.myDATA;
using System;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;

namespace tornevo.Core.ORM.Model
{
    public partial class Invoice : ORMObjectCustomFieldsSave, ISupportCustomFields, ITimeValue
    {
        /// <summary>
        /// Customer-side withheld amount; together with TotalDeductionsAmountForCustomer it feeds
        /// TotalAllowanceAmountForCustomer.
        /// </summary>
        [CommonAttribute("Total withheld amount for customer", "Συνολικό ποσό παρακράτησης για πελάτη")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_totalwithheldamount_customer")]
        public decimal TotalWithheldAmountForCustomer { get; set; }

        /// <summary>
        /// Computed on every read and has no setter. For example, withheld 5 plus deductions 3
        /// gives 8.
        /// </summary>
        public decimal TotalAllowanceAmountForCustomer { get => TotalWithheldAmountForCustomer + TotalDeductionsAmountForCustomer; }

        [CommonAttribute("Total extra amount", "Συνολικό επιπλέον ποσό")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_totalextraamount")]
        public decimal TotalExtraAmount { get; set; }
        /// <summary>
        /// Read-only alias that returns TotalExtraAmount unchanged.
        /// </summary>
        public decimal TotalChargesAmount { get => TotalExtraAmount; }

        [CommonAttribute("Total extra amount for customer", "Συνολικό επιπλέον ποσό για πελάτη")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_totalextraamount_customer")]
        public decimal TotalExtraAmountForCustomer { get; set; }

        [CommonAttribute("Total fees amount", "Συνολικό ποσό τελών")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_totalfeesamount")]
        public decimal TotalFeesAmount { get; set; }

        [CommonAttribute("Total other taxes amount", "Συνολικό ποσό άλλων φόρων")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_totalothertaxesamount")]
        public decimal TotalOtherTaxesAmount { get; set; }

        [CommonAttribute("Total stamp duty amount", "Συνολικό ποσό χαρτοσήμου")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_totalstampdutyamount")]
        public decimal TotalStampDutyAmount { get; set; }

        [CommonAttribute("Total stamp duty amount for customer", "Συνολικό ποσό χαρτοσήμου για πελάτη")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_totalstampdutyamount_customer")]
        public decimal TotalStampDutyAmountForCustomer { get; set; }

        [CommonAttribute("Total deductions amount", "Συνολικό ποσό εκπτώσεων")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_totaldeductionsamount")]
        public decimal TotalDeductionsAmount { get; set; }

        [CommonAttribute("Total deductions amount for customer", "Συνολικό ποσό εκπτώσεων για πελάτη")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_totaldeductionsamount_customer")]
        public decimal TotalDeductionsAmountForCustomer { get; set; }

        /// <summary>
        /// Taken from TotalWithheldAmount when SupportsmyDATA_1 is true. Otherwise it is the gap
        /// between the totals before and after document tax, so 100 before and 80 after gives 20.
        /// </summary>
        [CommonAttribute("Total document tax amount", "Συνολικό ποσό φόρου παραστατικού")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi)]
        public decimal TotalDtaxAmount { get => SupportsmyDATA_1 ? TotalWithheldAmount : TotalBeforeDtax - TotalAfterDTax; }

        [CommonAttribute("Total before document tax", "Σύνολο πριν τον φόρο παραστατικού")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_total")]
        public decimal TotalBeforeDtax { get; set; }

        [CommonAttribute("Total discount", "Συνολική έκπτωση")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_totaldiscount")]
        public decimal TotalDiscount { get; set; }

        /// <summary>
        /// Derived as TotalNet plus TotalDiscount, so a net of 90 with a discount of 10 gives 100.
        /// Its attribute points at the discount field and is flagged NonUpdatable.
        /// </summary>
        [CommonAttribute("Total before discount", "Σύνολο πριν την έκπτωση")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_totaldiscount", NonUpdatable = true)]
        public decimal TotalBeforeDiscount
        {
            get
            {
                return TotalNet + TotalDiscount;
            }
        }

        [CommonAttribute("Total tax", "Συνολικός φόρος")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_totaltax")]
        public decimal TotalTax { get; set; }

        [CommonAttribute("Total extra tax", "Συνολικός επιπλέον φόρος")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_totalextratax")]
        public decimal TotalExtraTax { get; set; }

        /// <summary>
        /// These three amounts are plain settable values with no mapping attributes, unlike the
        /// totals around them.
        /// </summary>
        public decimal TotalNetExtraAmountWithVAT { get; set; }
        public decimal TotalNetFeesWithVAT { get; set; }
        public decimal TotalNetOtherTaxesWithVAT { get; set; }

        /// <summary>
        /// Nullable, so a null value can be told apart from an entered zero.
        /// </summary>
        [CommonAttribute("Total tax manual", "Συνολικός φόρος χειροκίνητα")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_totaltax_manual")]
        public decimal? TotalTaxManual { get; set; }

        [CommonAttribute("Total net", "Συνολικό καθαρό")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_net")]
        public decimal TotalNet { get; set; }

        [CommonAttribute("Total net manual", "Συνολικό καθαρό χειροκίνητα")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi, Field = "invi_net_manual")]
        public decimal? TotalNetManual { get; set; }

        /// <summary>
        /// Returned as stored when HasPositiveAmountsAny finds a positive amount among VDetail.
        /// Otherwise it is negated, so 50 becomes -50.
        /// </summary>
        [CommonAttribute("Total after document tax with sign", "Σύνολο μετά φόρο παραστατικού με πρόσημο")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.TraDi)]
        public decimal TotalAfterDTaxWithSign
        {
            get
            {
                return HasPositiveAmountsAny(VDetail) ? TotalAfterDTax : (TotalAfterDTax * -1);
            }
        }

        [CommonAttribute("Bill to", "Τιμολόγηση σε")]
        [ModelAttributesAPINo(Field = "invi_billto")]
        public string Billto { get; set; }

        [CommonAttribute("Ship to", "Αποστολή σε")]
        [ModelAttributesAPINo(Field = "invi_shipto", ApiDefaultValue = "")]
        public virtual string Shipto { get; set; }

        [CommonAttribute("Shipping purpose", "Σκοπός Διακίνησης")]
        [ModelAttributesAPI(Field = "invi_shippingpurpose")]
        public int? ShippingPurpose { get; set; }

        [CommonAttribute("Shipping purpose", "Σκοπός Διακίνησης")]
        public string MovePurpose { get; set; }

        [CommonAttribute("Reverse delivery note purpose", "Αιτία Έκδοσης Αντίστροφης Διακίνησης")]
        [ModelAttributesAPI(Field = "invi_reversedeliverynotepurpose")]
        public int? ReverseDeliveryNotePurpose { get; set; }

        [CommonAttribute("Is not delivery note", "Δεν είναι δελτίο αποστολής")]
        [ModelAttributesAPI(Field = "invi_isnotdeliverynote")]
        public bool IsNotDeliveryNote { get; set; }

        /// <summary>
        /// Resolves ShippingPurpose through the MyDATA shipping-purpose list on every read.
        /// </summary>
        public LOVValue_MyData MovePurposeMyData { get => PersistentData.ObjectLists_MyData.GetFromORM(MyDataListTypesEnum.ShippingPurpose, ShippingPurpose); }

        /// <summary>
        /// Returns null when ShippingPurpose is empty. Otherwise it returns the first list entry
        /// that is a shipping_purpose whose MyDataCodeInt matches, or any entry whose Code matches,
        /// taking whichever comes first in list order.
        /// </summary>
        public LOVValue GetShippingPurposeByMydataCode() => ShippingPurpose == null ? null : PersistentData.ObjectLists.ListOfValues.FirstOrDefault(x => (x.Type == "shipping_purpose" && x.MyDataCodeInt == ShippingPurpose) || x.Code == (ShippingPurpose ?? 0));

        /// <summary>
        /// Matches only on Code, across every list type. An empty ShippingPurpose matches only
        /// entries whose Code also compares equal to null.
        /// </summary>
        public LOVValue GetShippingPurposeByORMCode() => PersistentData.ObjectLists.ListOfValues.FirstOrDefault(x => x.Code == ShippingPurpose);

        /// <summary>
        /// Gives an empty string when no purpose is set.
        /// </summary>
        public string GetShippingPurposeName(CultureNamesEnum language)
        {
            if (!ShippingPurpose.HasValue)
                return string.Empty;

            // A user-defined record shows its stored Name, and any other record shows its caption
            // in the requested language.
            var item = GetShippingPurposeByORMCode();
            return item.IsUserRecord() ? item.Name : item.GetCaption(language);
        }

        /// <summary>
        /// Uses the invoice's CultureName as the language.
        /// </summary>
        public string ShippingPurposeName { get { return GetShippingPurposeName(CultureName); } }

        /// <summary>
        /// Same lookup as MovePurposeMyData, but on the reverse-delivery-note list.
        /// </summary>
        public LOVValue_MyData ReverseDeliveryNotePurposeMyDataCode { get => PersistentData.ObjectLists_MyData.GetFromORM(MyDataListTypesEnum.ReverseDeliveryNotePurpose, ReverseDeliveryNotePurpose); }

        /// <summary>
        /// Follows the same steps as GetShippingPurposeName, with the match found by Code on
        /// ReverseDeliveryNotePurpose.
        /// </summary>
        public string GetReverseDeliveryNotePurposeName(CultureNamesEnum language)
        {
            if (!ReverseDeliveryNotePurpose.HasValue)
                return string.Empty;

            var item = PersistentData.ObjectLists.ListOfValues.FirstOrDefault(x => x.Code == ReverseDeliveryNotePurpose);
            return item.IsUserRecord() ? item.Name : item.GetCaption(language);
        }
        public string ReverseDeliveryNotePurposeName { get { return GetReverseDeliveryNotePurposeName(CultureName); } }

        /// <summary>
        /// Stored as whole seconds and exposed as a TimeSpan through DispatchTime.
        /// </summary>
        [CommonAttribute("Dispatch time (in seconds)", "Ώρα έναρξης αποστολής (σε δευτερόλεπτα)")]
        [ModelAttributesAPINo(Field = "invi_dispatch_time")]
        public int? DispatchTimeInt { get; set; }
        /// <summary>
        /// The setter casts TotalSeconds to int, which truncates the fraction, so 1:30:45.9 is
        /// stored as 5445. Null passes through in both directions.
        /// </summary>
        public TimeSpan? DispatchTime { get => DispatchTimeInt.HasValue ? TimeSpan.FromSeconds(DispatchTimeInt.Value) : null; set => DispatchTimeInt = value.HasValue ? (int)value.Value.TotalSeconds : null; }

        [CommonAttribute("Dispatch date", "Ημερομηνία έναρξης αποστολής")]
        [ModelAttributesAPI(Field = "invi_dispatch_date")]
        public DateTime? DispatchDate { get; set; }

        [CommonAttribute("Delivery time", "Ώρα παράδοσης")]
        [ModelAttributesAPINo(Field = "invi_delivery_time")]
        public DateTime? DeliveryTime { get; set; }

        [CommonAttribute("Sales person internal code", "Εσωτερικός κωδικός πωλητή")]
        [ModelAttributes(ApiProvider = APIProviderEnum.TraDi, Field = "invi_sale_intcode", ApiDefaultValue = "")]
        public string SalesPersonIternalCode { get; set; }

        [CommonAttribute("Sales person name", "Όνομα πωλητή")]
        [ModelAttributes(ApiProvider = APIProviderEnum.TraDi, Field = "invi_sale_name", ApiDefaultValue = "")]
        public string SalesPersonName { get; set; }

        [CommonAttribute("Sign date", "Ημερομηνία υπογραφής")]
        [ModelAttributesOther(ApiProvider = APIProviderEnum.TraDi, Field = "invi_signdate")]
        public DateTime SignDate { get; set; }

        [CommonAttribute("Special category", "Ειδική κατηγορία")]
        [ModelAttributes(Field = "invi_specialcategory")]
        public SpecialInvoiceCategoryEnum SpecialCategory { get; set; }

        [CommonAttribute("Deviation type", "Τύπος απόκλισης")]
        [ModelAttributesAPINo(Field = "invi_variationtype")]
        public TransmittedByRecipient DeviationType { get; set; }

        /// <summary>
        /// Reads the IssuedByOwner flag of the voucher type that GetVoucherTypeOfFirstInitial
        /// returns.
        /// </summary>
        public bool IssuedByOwner() => GetVoucherTypeOfFirstInitial().IssuedByOwner;

        [CommonAttribute("Obstruction cause", "Αιτία παρακώλυσης")]
        [ModelAttributesAPI(Field = "invi_obstruction_cause")]
        public ObstructionCauseEnum? ObstructionCause { get; set; }
        public int? _ObstructionCause { get; set; }

        /// <summary>
        /// Starts false and can be set only from within the class hierarchy.
        /// </summary>
        public bool ShowSignatureOnManual { get; protected set; } = false;

        /// <summary>
        /// Logs the provider, the machine time zone and each timestamp with its Kind, picks an hour
        /// offset by provider, scans the timestamps in order and converts the outcome with
        /// ToLocalTime. The provider argument only affects the offset and the log.
        /// </summary>
        internal DateTime FixServerTime(MyDATAProviders providers, params DateTime[] processTimestamp)
        {
            Log.WriteLine(
                $"[FixServerTime] provider={providers}, " +
                $"machine timezone={TimeZoneInfo.Local.Id} (UTC{TimeZoneInfo.Local.GetUtcOffset(DateTime.Now):hh\\:mm}), " +
                $"timestamps ({processTimestamp.Length}): {string.Join(", ", processTimestamp.Select(t => $"{t:o} Kind={t.Kind}"))}");

            // MinValue also means that no timestamp has been chosen yet. With no arguments, or
            // with only MinValue entries, it is MinValue that gets converted.
            var result = DateTime.MinValue;
            int offsetHours = 0;
            // The offset depends on the provider: 3 hours for Provider_Welnevex, 0 for every
            // other provider, including ones not listed here.
            if (providers == MyDATAProviders.Provider_ParochosGR)
                offsetHours = 0;
            else if (providers == MyDATAProviders.Provider_Service)
                offsetHours = 0;
            else if (providers == MyDATAProviders.Provider_Welnevex)
                offsetHours = 3;

            Log.WriteLine($"[FixServerTime] offsetHours={offsetHours} for provider={providers}");

            // MinValue entries count as empty slots and are skipped. The scan stops at the first
            // real timestamp, and that is the only one offset.
            foreach (var time in processTimestamp)
            {
                if (time != DateTime.MinValue)
                {
                    Log.WriteLine($"[FixServerTime] selected timestamp={time:o} Kind={time.Kind}, applying offset {offsetHours}h");
                    result = time.AddHours(offsetHours);
                    Log.WriteLine($"[FixServerTime] after offset: {result:o} Kind={result.Kind}");
                    break;
                }
            }

            if (result != DateTime.MinValue)
                result = processTimestamp.FirstOrDefault();

            // ToLocalTime treats an Unspecified Kind as UTC and returns a Local value unchanged,
            // so the incoming Kind decides whether the clock moves.
            var local = result.ToLocalTime();
            Log.WriteLine($"[FixServerTime] ToLocalTime: {result:o} Kind={result.Kind} → {local:o} Kind={local.Kind}");
            return local;
        }

        /// <summary>
        /// Picks the first timestamp that is not MinValue, converts it to UTC according to its Kind
        /// and the machine time zone, then converts it to Athens time. The provider appears only in
        /// the log.
        /// </summary>
        internal DateTime ConsiderServerTime(MyDATAProviders providers, params DateTime[] processTimestamp)
        {
            // TimeZoneConverter resolves the IANA id on both Windows and other platforms.
            var greekTz = TimeZoneConverter.TZConvert.GetTimeZoneInfo("Europe/Athens");
            var machineTz = TimeZoneInfo.Local;

            Log.WriteLine(
                $"[ConsiderServerTime] provider={providers} (ignored for offset), " +
                $"machine timezone={machineTz.Id} (UTC{machineTz.GetUtcOffset(DateTime.Now):hh\\:mm}), " +
                $"Greek timezone={greekTz.Id}, " +
                $"timestamps ({processTimestamp.Length}): {string.Join(", ", processTimestamp.Select(t => $"{t:o} Kind={t.Kind}"))}");

            DateTime raw = DateTime.MinValue;
            foreach (var time in processTimestamp)
            {
                if (time != DateTime.MinValue)
                {
                    raw = time;
                    break;
                }
            }

            // With no usable timestamp, MinValue is returned as is rather than converted, so
            // callers can still detect the empty case.
            if (raw == DateTime.MinValue)
            {
                Log.WriteLine("[ConsiderServerTime] all timestamps are MinValue, returning MinValue");
                return DateTime.MinValue;
            }

            Log.WriteLine($"[ConsiderServerTime] chosen={raw:o} Kind={raw.Kind}");

            // For example, a Local 09:00 in January on a UTC+1 machine becomes 08:00 UTC and then
            // 10:00 in Athens, which is UTC+2 in winter.
            DateTime utc;
            switch (raw.Kind)
            {
                case DateTimeKind.Utc:
                    utc = raw;
                    Log.WriteLine($"[ConsiderServerTime] already UTC: {utc:o}");
                    break;
                case DateTimeKind.Local:
                    utc = raw.ToUniversalTime();
                    Log.WriteLine($"[ConsiderServerTime] Local→UTC using machine tz ({machineTz.Id}): {raw:o} → {utc:o}");
                    break;
                default: // Unspecified
                    // An Unspecified value is read as machine-local time. ConvertTimeToUtc throws
                    // when that wall time falls in the machine zone's daylight-saving gap.
                    utc = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(raw, DateTimeKind.Unspecified), machineTz);
                    Log.WriteLine($"[ConsiderServerTime] Unspecified→UTC via machine tz ({machineTz.Id}): {raw:o} → {utc:o}");
                    break;
            }

            // The Athens zone applies its own daylight-saving rules, so the shift from UTC is two
            // or three hours depending on the date.
            var eet = TimeZoneInfo.ConvertTimeFromUtc(utc, greekTz);
            Log.WriteLine($"[ConsiderServerTime] UTC→Greek ({greekTz.Id}): {utc:o} → {eet:o}");

            return eet;
        }

        /// <summary>
        /// True only for the Welnevex, Service and ParochosGR providers. Every other provider value
        /// gives false.
        /// </summary>
        public bool IsAnyMyDATAProvider(InvoiceSigning invsign)
        {
            switch (invsign.GetProvider())
            {
                case MyDATAProviders.Provider_Welnevex:
                case MyDATAProviders.Provider_Service:
                case MyDATAProviders.Provider_ParochosGR:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A text by its full resource key, in the invoice's language.
        /// </summary>
        public string S_noprefix(string name) => Translations.S(name, Language, API.Resource1.ResourceManager);

        /// <summary>
        /// The first caption is always the translated label. The second stays null unless the
        /// latest signing reports a provider, and it is then built from that provider's attribute
        /// info.
        /// </summary>
        public (string caption1, string caption2) GetProviderNameCaption()
        {
            var caption1 = S_noprefix("InvoiceReport_ProviderName");
            string caption2 = null;
            // The type pattern matches only a non-null provider value.
            if (SigningMyDataLatest?.GetProvider() is MyDATAProviders p)
            {
                var info = Core.ORM.Model.myDATA.ProviderAttribute.GetInfo(p);
                caption2 = $"{info.Description}  (Κωδ: {info.Symbol})   [{info.Url}]" ?? Translations.S(p.ToString() + "_Caption") ?? "-";
            }

            return (caption1, caption2);
        }

        /// <summary>
        /// Each of the three English document properties first runs ensure_invoice_request_response
        /// and then returns its backing field.
        /// </summary>
        public string InvoiceEN_HTML
        {
            get
            {
                ensure_invoice_request_response();
                return invoiceEN_HTML;
            }
        }

        public string InvoiceEN_XML
        {
            get
            {
                ensure_invoice_request_response();
                return invoiceEN_XML;
            }
        }

        public string InvoiceEN_PDF
        {
            get
            {
                ensure_invoice_request_response();
                return invoiceEN_PDF;
            }
        }

        /// <summary>
        /// Fills the three backing fields only when a latest signing exists, is missing its stored
        /// XML or HTML, and its decompressed response is finished and of the provider response
        /// type. In every other case the fields keep whatever values they already hold.
        /// </summary>
        private void ensure_invoice_request_response()
        {
            var isign = SigningMyDataLatest;

            if (isign != null)
            {
                if (isign.InvoiceEN_XML == null || isign.InvoiceEN_HTML == null)
                {
                    var resp = isign.DecompressResponse<WebRequests.Provider.ProviderResponseType>();
                    // Both checks are needed, because an unfinished response, or one holding
                    // another object type, carries none of the documents.
                    if (resp.Finished && resp.Object is WebRequests.Provider.ProviderResponseType providerResponse)
                    {
                        invoiceEN_XML = providerResponse.InvoiceEN_XML;
                        invoiceEN_HTML = providerResponse.InvoiceEN_HTML;
                        invoiceEN_PDF = providerResponse.InvoiceEN_PDF;
                    }
                }
            }
        }

        /// <summary>
        /// Null when there is no latest signing.
        /// </summary>
        public string AuthenticationCode => SigningMyDataLatest?.AuthenticationCode;

        /// <summary>
        /// The value slot is null when no authentication code is present, and the caption is always
        /// filled.
        /// </summary>
        public (string caption, string value) GetProviderSignatureCaption()
        {
            var caption1 = S_noprefix("InvoiceReport_ProviderSignature");
            string caption2 = null;
            var code = AuthenticationCode;
            if (code != null)
                caption2 = code;

            return (caption1, caption2);
        }
        public string InvoiceURL_PDF
        {
            get
            {
                // For Provider_Welnevex, the PDF link stored in the provider response is used.
                // Any other provider, or a response without a PDF link, falls back to InvoiceURL.
                if (GetActualProvider()?.Provider == MyDATAProviders.Provider_Welnevex)
                    if (SigningMyDataLatest is InvoiceSigning signing && IsAnyMyDATAProvider(signing))
                        if (signing.MyDataResponse is WebRequests.Provider.ProviderResponseType providerResponse)
                            if (providerResponse.InvoiceEN_PDF is string url)
                                return url;

                return InvoiceURL;
            }
        }

        /// <summary>
        /// Serves only the three providers accepted by IsAnyMyDATAProvider, and asks the latest
        /// signing for its newest provider URL.
        /// </summary>
        public string InvoiceURL
        {
            get
            {
                if (SigningMyDataLatest is InvoiceSigning signing && IsAnyMyDATAProvider(signing))
                    return signing.GetLatestProviderUrl();

                return null;
            }
        }

        /// <summary>
        /// Null in, null out.
        /// </summary>
        public string GetInvoiceUrl()
        {
            var url = InvoiceURL_PDF;
            // When IsOtherMyDATAProvider returns null for VType, the URL is passed through
            // ProviderResultResponse.GetProviderUrl. Otherwise it is returned as is.
            return url == null ? null : API.Invoices.IsOtherMyDATAProvider(VType) == null ? WebRequests.Provider.ProviderResultResponse.GetProviderUrl(url) : url;
        }

        public MyDATAProviders _GetMyDATAProviders() => API.Invoices._GetMyDATAProvider<Invoice>(this, MyDATAProviders.Provider_IAPR);

        /// <summary>
        /// Downloads the provider's invoice file and returns the local file name. It returns null
        /// when any guard fails or the download yields no file name.
        /// </summary>
        public async Task<string> EnsureLocal_ProviderInvoiceUrl(params string[] rootpath)
        {
            // All four conditions must hold, and the last one also captures the URL to fetch. The
            // ParochosGR provider is excluded here even though IsAnyMyDATAProvider accepts it.
            if (IsOtherMyDATAProvider && _GetMyDATAProviders() != MyDATAProviders.Provider_ParochosGR && GetProviderUrl() is not null && GetInvoiceUrl() is string invurl)
            {
                // With no path given, the file goes under the app data directory, the owner's AFM
                // and a provider-userobjects folder.
                rootpath = rootpath.Length > 0 ? rootpath : ([Configuration.app_data_files_dir, GetOwner().AFM, "provider-userobjects"]);
                var filename = (await new FileManager(rootpath).DownloadFile(invurl, null, true, null, 120)).Object;
                if (filename != null)
                    return filename;
            }

            return null;
        }

        /// <summary>
        /// Returns the second signature field of the latest signing, limited to the same three
        /// providers as InvoiceURL.
        /// </summary>
        public string SignatureProvider
        {
            get
            {
                if (SigningMyDataLatest is InvoiceSigning signing && IsAnyMyDATAProvider(signing))
                    return signing.insi_sign2;

                return null;
            }
        }

        /// <summary>
        /// Looks only at the first entry of Signing, and only when its provider is SignBox.
        /// </summary>
        public string Signature2
        {
            get
            {
                var signing = Signing?.FirstOrDefault();
                if (signing != null && signing.GetProvider() == MyDATAProviders.Provider_SignBox)
                    return signing.insi_sign2;

                return null;
            }
        }

        /// <summary>
        /// Null when Signature2 is blank.
        /// </summary>
        public string QRCodeURL
        {
            get
            {
                // A value that starts with http is used unchanged. Otherwise it is prefixed with
                // the SIGNBOX_QRSERVER setting and a question mark, so X and abc give X?abc. A
                // missing setting leaves just ?abc.
                if (!String.IsNullOrWhiteSpace(Signature2))
                    return (Signature2.StartsWith("http") ? "" : Configuration.ApplicationSettings["SIGNBOX_QRSERVER"]?.ToString() + "?") + Signature2;

                return null;
            }
        }

        /// <summary>
        /// Yields the query part for the MyDATA QR link, or null when the version check, the mark
        /// or the provider check fails.
        /// </summary>
        private string myDATA_QRUrlQuery
        {
            get
            {
                // AppVersion is compared as a string, character by character, so 2.01.49 sorts
                // below 2.01.50.
                if (AppVersion.CompareTo("2.01.50") >= 0 && MarkmyData != null)
                {
                    // Loads the signing for the send-invoices request keyed by MarkmyData only
                    // when none is loaded yet, so repeated reads do not reload it.
                    if (SigningMyDataMark == null)
                        LoadInvoiceSigningMyData(null, (InvRequestKind.myDATA_SendInvoices, MarkmyData));

                    // Only the IAPR and Service providers supply this value.
                    if (SigningMyDataMark is InvoiceSigning sign && (sign.GetProvider() is MyDATAProviders.Provider_IAPR or MyDATAProviders.Provider_Service))
                        return sign.insi_sign2;
                }

                return null;
            }
        }

        /// <summary>
        /// Passes the query, which may be null, to InvoiceSigning.GetmyDATA_QRUrl on every read.
        /// </summary>
        public string myDATA_QRUrl => InvoiceSigning.GetmyDATA_QRUrl(myDATA_QRUrlQuery);

        [CommonAttribute("Notes text", "Κείμενο σημειώσεων")]
        public string invi_notes { get; set; }

        [CommonAttribute("Notes code", "Κωδικός σημειώσεων")]
        [ModelAttributes(ApiProvider = APIProviderEnum.Internal, Field = "invn_code", RelationshipType = RelationshipType.ManyToOne, ReferencedEntityType = typeof(Note))]
        public int NotesCode { get; set; }

        /// <summary>
        /// InvoiceNotes wins whenever it is non-null, including an empty string. Otherwise the text
        /// of the linked note is used, or an empty string when there is no linked note.
        /// </summary>
        [CommonAttribute("Invoice notes", "Παρατηρήσεις παραστατικού")]
        [ModelAttributes(ApiProvider = APIProviderEnum.TraDi)]
        public string Notes { get { return InvoiceNotes ?? (NotesFK != null ? NotesFK.Text : ""); } }

        [CommonAttribute("Invoice notes", "Παρατηρήσεις παραστατικού")]
        [ModelAttributesAPI()]
        public string InvoiceNotes { get; set; }

        [CommonAttribute("Email date", "Ημερομηνία email")]
        [ModelAttributes(ApiProvider = APIProviderEnum.TraDi, Field = "invi_email_date")]
        public DateTime? invi_email_date { get; set; }

        [CommonAttribute("Email address", "Διεύθυνση email")]
        [ModelAttributes(ApiProvider = APIProviderEnum.TraDi, Field = "invi_email_address")]
        public string invi_email_address { get; set; }

        [CommonAttribute("Customer version ID", "ID έκδοσης πελάτη")]
        [ModelAttributes(ApiProvider = APIProviderEnum.ZSag, Field = "invi_opt_cust_version_id")]
        public int? invi_opt_cust_version_id { get; set; }

        public Individual Owner { get; set; }

        /// <summary>
        /// The related invoice and its type are both flagged NonUpdatable in their attributes.
        /// </summary>
        [CommonAttribute("Related invoice", "Σχετικό παραστατικό")]
        [ModelAttributes(ApiProvider = APIProviderEnum.ZSag, Field = "rel_inv", NonUpdatable = true)]
        public int? rel_inv { get; set; }

        [CommonAttribute("Related invoice type", "Τύπος σχετικού παραστατικού")]
        [ModelAttributes(ApiProvider = APIProviderEnum.ZSag, Field = "rel_inv_type", NonUpdatable = true)]
        public TransformInvoiceEnum rel_inv_type { get; set; }
    }
}
