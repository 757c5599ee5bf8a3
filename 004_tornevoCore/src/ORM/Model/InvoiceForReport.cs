/*
 * Flattens one invoice into string, decimal and flag properties that a report layout can bind to,
 * including translated labels, item, VAT and payment rows, quantity totals, notes and the
 * signature footer. The constructor does the heavy work once: it loads the invoice's children,
 * foreign keys and owner, refreshes totals on non-final invoices, and builds the item, VAT
 * analysis and payment lists. Most properties then read straight from the wrapped invoice or from
 * those lists. The Language property drives every translation, and several getters write the
 * lowercased culture name back onto the invoice before reading translated text. The
 * quantity-by-unit getters share cached state and depend on the order in which they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.ORM.Model;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.SimplifiedHTML;
using System.ComponentModel;
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// Report-facing view of a single Invoice. Nearly every public property is computed on each
    /// read, so repeated reads can reload or re-translate data on the wrapped invoice.
    /// </summary>
    [ClassAttributes()]
    public class InvoiceForReport : IORMObjectForReport
    {
        Report report_header { get; set; }
        Report report_footer { get; set; }

        public CultureNamesEnum Language { get; set; }
        /// <summary>
        /// Converts the report culture on every read, so it always follows the current value of
        /// Language.
        /// </summary>
        LangEnum Lang { get => Language.ToLangEnum(); }

        public ReportPaperKindEnum PaperKind { get; set; }

        /// <summary>
        /// The wrapped invoice. The constructor sets it and every other member reads through it.
        /// </summary>
        Invoice invoice = null;
        /// <summary>
        /// True unless the customer is known to be in a different country from the owner.
        /// CustomerAFM uses it to decide whether to add a VAT prefix.
        /// </summary>
        bool samecountry = true;
        List<InvoicePaymentForReport> payments = new List<InvoicePaymentForReport>();
        /// <summary>
        /// Lazily built, unmaterialised query of formatted quantity strings. The first
        /// totalquantityline call stores it and later calls reuse it.
        /// </summary>
        IEnumerable<string> totalquantities = null;
        /// <summary>
        /// Units per report line for quantity slots 2 and 3, and the start offset of slot 1.
        /// TotalQuantityByUnitMeasurement_1 overwrites both on each read.
        /// </summary>
        int um_per_line = 2;
        int um_first_line = 0;

        public InvoiceForReport(Invoice invoice)
        {
            this.invoice = invoice;
            // Children must be loaded before totals are refreshed and before Items, FPAAnalysis
            // and Payments are copied below.
            invoice.LoadChildren(true);
            // Totals are refreshed only while the invoice is neither final nor manually final.
            // Final invoices keep their stored amounts.
            if (!invoice.IsFinal && !invoice.IsFinalManual)
                tornevo.Core.API.Invoices.UpdateTotalAmount(invoice);
            // Foreign keys are loaded before samecountry is computed, because CustomerCountryCode
            // reads invoice.CustomerFK. LoadOwner supplies invoice.Owner for the same comparison.
            invoice.LoadForeignKeyObjects(true);
            invoice.LoadOwner(Configuration.opt_cust_code, false, false);

            var ivt = invoice.VDetail.InitVoucher.Code;
            // If the customer has no country code, the invoice is treated as same-country. For
            // example, owner code 30 with customer code 30 gives true, and customer code 49 gives
            // false.
            samecountry = CustomerCountryCode == null || invoice.Owner.CountryCode == CustomerCountryCode;
            Items = new List<InvoiceItemForReport>();
            if (invoice.Items != null)
                Items.AddRange(invoice.Items.Where(p=>p.Visible).Select(i => new InvoiceItemForReport(i) { Language = Language }).ToList());
            FPAAnalysis = new();
            if (invoice.FPAAnalysis != null)
                FPAAnalysis.AddRange(invoice.FPAAnalysis.Where(p => p.Visible).Select(i => new InvoiceFPAAnalysisForReport(i)).ToList());
            FPAAnalysisExtra = new();
            if (invoice.FPAAnalysisExtra != null)
                FPAAnalysisExtra.AddRange(invoice.FPAAnalysisExtra.Where(p => p.Visible).Select(i => new InvoiceFPAAnalysisForReport(i)).ToList());

            if (invoice.Payments != null)
            {
                // Card/POS payments stay one row each, with their position passed along. Unpaid
                // ones come first because false sorts before true. Zero and negative amounts are
                // excluded.
                var cardPayments = invoice.Payments
                            .Where(p => p.IsCardPOSMethod && p.Visible && p.Amount > 0)
                            .OrderBy(x => x.Paid) // Orders false first, then true
                            .Select((payment, index) => new InvoicePaymentGroupForReport((payment, index), Language));

                // Other payments are merged when method, terminal, transaction, provider signature
                // and mark all match. Amounts and tips are summed per group, and only the three
                // largest groups are kept.
                var otherPayments = invoice.Payments
                            .Where(p => !p.IsCardPOSMethod && p.Visible && p.Amount > 0)
                            .GroupBy(p => new { p.PaymentMethod, p.TerminalId, p.TransactionId, p.ProviderSignature, p.PaymentMethodMark })
                            .Select(p => new InvoicePaymentGroupForReport(Language)
                            {
                                PaymentMethod = p.Key.PaymentMethod,
                                TipAmount = p.Sum(x => x.TipAmount),
                                Amount = p.Sum(x => x.Amount)
                            })
                            .OrderByDescending(p => p.Amount)
                            .Take(3);

                // Card rows always precede the other groups. This sets the order of the
                // PaymentMethod_n / PaymentAmount_n slots.
                PaymentsAnalysis = cardPayments.Concat(otherPayments).ToList();



                // Keeps every visible payment, including zero amounts, unlike PaymentsAnalysis.
                // When invoice.Payments is null, the field keeps its empty initial list.
                payments = new List<InvoicePaymentForReport>();
                if (invoice.Payments != null)
                {
                    payments.AddRange(invoice.Payments.Where(p => p.Visible).Select(i => new InvoicePaymentForReport(i)).ToList());
                }
            }
            else
            {
                PaymentsAnalysis = new();
            }
        }


        public bool IsReady()
        {
            // Returns true unconditionally. All data is gathered in the constructor.
            return true;
        }

        public List<InvoiceItemForReport> Items { get; private set; }

        public List<InvoicePaymentForReport> Payments
        {
            get
            {
                // Each read re-translates every payment into the current Language before handing
                // back the shared list.
                payments.ForEach(p => p.Translate(Language));
                return payments;
            }
        }
        List<InvoiceFPAAnalysisForReport> FPAAnalysis { get; set; }
        List<InvoiceFPAAnalysisForReport> FPAAnalysisExtra { get; set; }
        public List<InvoicePaymentGroupForReport> PaymentsAnalysis { get; set; }

        public Invoice GetInternalInvoice() {
            return invoice;
        }

        public ORM.Model.Individual GetOwner(CultureNamesEnum culturename = CultureNamesEnum._default, bool forcereload = false)
        {
            // For a ProviderService.Invoice the owner is never force-reloaded, whatever the caller
            // passes.
            if (invoice is ProviderService.Invoice) forcereload = false;
            // The default culture uses the primary customer code option. Any other culture uses
            // the English code option.
            invoice.LoadOwner(culturename == CultureNamesEnum._default ? Configuration.options.cust_code : Configuration.options.cust_code_en, false, forcereload);
            return invoice.Owner;
        }

        public string VoucherTypeName
        {
            get
            {
                // The invoice holds a lowercased culture name. Changing it and resetting
                // translations makes the voucher type name come back in the report's language.
                if (invoice.Language != Language.ToString().ToLower())
                {
                    invoice.Language = Language.ToString().ToLower();
                    invoice.ResetTranslations();
                }
                return invoice.VoucherTypeName.ToUpper2();
            }
        }

        public string InvoiceMyDataTypeCode
        {
            get
            {
                // Second element of the myDATA type pair, or null when no type is returned.
                return invoice.GetInvoiceTypeMyData()?.Item2;
            }
        }
        public string CustomerName => invoice.CustomerName;
        public string InternalCode => invoice.InternalCode;
        public string Series => invoice.Series;
        /// <summary>
        /// Series "A" with internal code "123" gives "A-123". A blank series gives just "123".
        /// </summary>
        public string SeriesInternalCode => (!string.IsNullOrWhiteSpace(Series) ? Series + "-" : "") + InternalCode;
        public int? CustomerCountryCode => invoice.CustomerFK?.CountryCode;
        /// <summary>
        /// The resource key ends with the code of the first initial voucher type. Code 5, for
        /// example, looks up "InvoiceReport_Signature_1_5".
        /// </summary>
        public string Signature_1 => Translations.S("InvoiceReport_Signature_1_" + GetInitialVoucherCode.ToString(), Language.ToString().ToLower(), API.Resource1.ResourceManager);
        public string Signature_2 => Translations.S("InvoiceReport_Signature_2_" + GetInitialVoucherCode.ToString(), Language.ToString().ToLower(), API.Resource1.ResourceManager);

        int GetInitialVoucherCode => invoice.GetVoucherTypeOfFirstInitial().Code;
        [ModelAttributes(DisplayFormat = "dd/MM/yyyy HH:mm")]
        public DateTime SignDate => invoice.SignDate;
        [ModelAttributes(DisplayFormat = "HH:mm")]
        public DateTime? DeliveryTime => invoice.DeliveryTime;
        /// <summary>
        /// Purchase invoices get the purchases label. Sales invoices, and a null invoice, get the
        /// sales label.
        /// </summary>
        public string NameCustomerLabel => invoice != null && !invoice.CounterPartIsSales ? tornevo.Core.API.Resource1.InvoiceReport_NameCustomerLabel_Purchases : tornevo.Core.API.Resource1.InvoiceReport_NameCustomerLabel_Sales;

        public string SeriesInternalCodeLabel
        {
            get
            {
                var lang = Language.ToString().ToLower();
                var lbl_intcode = Translations.S("InvoiceReport_InternalCode", lang, API.Resource1.ResourceManager);
                // The label gains a series part only when the invoice has a series, matching how
                // SeriesInternalCode is built.
                if (!string.IsNullOrWhiteSpace(invoice.Series))
                    return Translations.S("InvoiceReport_Series", lang, API.Resource1.ResourceManager) + " - " + lbl_intcode;
                else return lbl_intcode;
            }
        }

        public string SignDateTimeLabel {
            get {
                var lang = Language.ToString().ToLower();
                // A sign date at exactly midnight is taken as date-only. Any other time switches
                // to the date-and-time label, whose " - " separator becomes a line break.
                if (SignDate.TimeOfDay == TimeSpan.Zero)
                    return Translations.S("InvoiceReport_SignDate", lang, API.Resource1.ResourceManager);
                else
                    return Translations.S("InvoiceReport_SignDate_ShippingTime", lang, API.Resource1.ResourceManager).Replace(" - ", Environment.NewLine);
            }
        }
        /// <summary>
        /// Midnight prints day/month/year only. Any other time also appends hours and minutes.
        /// </summary>
        public string Date => SignDate.TimeOfDay == TimeSpan.Zero ? SignDate.ToString("dd/MM/yyyy") : SignDate.ToString("dd/MM/yyyy HH:mm");
        public string CustomerOccupation => invoice.CustomerOccupation;
        public string RelativeVoucherTypeNameAndIntCode {
            get {
                // Same language sync as VoucherTypeName, so the relative voucher text is
                // translated into the report's language.
                if (invoice.Language != Language.ToString().ToLower())
                {
                    invoice.Language = Language.ToString().ToLower();
                    invoice.ResetTranslations();
                }
                return invoice.RelativeVoucherTypeNameAndIntCode();
            }
        }
        public string Shipto_OneLine => Shipto.Replace(Environment.NewLine, " ");

        public string Shipto
        {
            get {
                var dt = "";
                // The delivery-time line appears only when a delivery time exists and it is not
                // midnight.
                if (DeliveryTime != null && DeliveryTime.Value.TimeOfDay != TimeSpan.Zero)
                {
                    dt = string.Format("{0} {1}", Translations.S("InvoiceReport_DeliveryTime", Language.ToString().ToLower(), API.Resource1.ResourceManager), DeliveryTime.Value.ToString("HH:mm"));
                }
                var t = invoice.Shipto;
                // The empty-ship-to placeholder replaces a blank ship-to only when the voucher
                // shows ship-to, the customer country is known, and the dispatch country is unset
                // or equals the customer country.
                if (invoice.VDetail.ShowShipTo
                    && string.IsNullOrWhiteSpace(t)
                    && invoice.CustomerCountry != null
                    && (invoice.DispatchCountryCode == null || invoice.DispatchCountryCode == invoice.CustomerCountry.Code)
                    )
                    t = Translations.S("InvoiceReport_EMPTY_SHIPTO", Language.ToString());

                // Joins the optional delivery-time line and the ship-to text as separate text
                // lines.
                return TextUtils.ToTextLines((new[] { dt, t }).AsEnumerable());
            }
        }
        public string Billto_OneLine => BilltoNoLineBreak.Replace(Environment.NewLine, " ");
        /// <summary>
        /// Bill-to text followed by the translated country name on the same line. Returns an empty
        /// string when there is no bill-to, even if a country exists.
        /// </summary>
        public string BilltoNoLineBreak => !string.IsNullOrWhiteSpace(invoice.Billto) ? invoice.Billto + (!string.IsNullOrWhiteSpace(CountryTranslated) ? " " + CountryTranslated : "") : ""; 
        public string Billto => !string.IsNullOrWhiteSpace(invoice.Billto) ? invoice.Billto ?? "" : "";
        public string CustomerAMKA => invoice.CustomerFK?.AMKA;
        public string CustomerPhones => invoice.CustomerPhones;

        string CountryTranslated
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(invoice.CountryName))
                {
                    // Matches countries by exact stored name. An unmatched name is returned
                    // untranslated, and a blank name gives null.
                    var c = Data.Countries.FirstOrDefault(x => x.Name == invoice.CountryName);
                    if (c != null) return c.GetTranslation(Language);
                    else return invoice.CountryName;
                }
                else return null;
            }
        }

        public string CustomerAFM
        {
            get
            {
                // Retail customers show no tax number. A foreign customer with a customer record
                // and a known country gets the country's VAT prefix in front, for example "DE" +
                // "123456789".
                if (invoice.IsRetailCustomer) return "";
                else return !samecountry && invoice.CustomerFK != null && invoice.CustomerCountry != null ? invoice.CustomerCountry.VatinPrefix + invoice.CustomerAFM : invoice.CustomerAFM;
            }
        }

        public string CustomerAFMTaxaName_OneLine => CustomerAFMTaxaName.Replace(Environment.NewLine, " ");
        public string CustomerTaxaName => invoice.CustomerTaxaName;
        /// <summary>
        /// Tax number, with the tax office name on a second line when one exists.
        /// </summary>
        public string CustomerAFMTaxaName => CustomerAFM + (!string.IsNullOrWhiteSpace(CustomerTaxaName) ? Environment.NewLine + CustomerTaxaName : "");

        string totalquantityline(int skip,int take)
        {
            if (totalquantities == null)
            {
                // A null result is treated as no units, so the stored query yields nothing and
                // every quantity slot prints empty.
                var totalquantity_unitofmeasurements = invoice.TotalQuantityByUnitMeasurement(true) ?? new List<Tuple<LOVValue, decimal>>();
                var empty_um_label_s = Translations.S("InvoiceReport_EMPTY_UNITMEASUREMENT", Language.ToString());
                // The placeholder for a unit-less quantity is used only if at least one entry has
                // a real unit. When every entry lacks a unit, the quantities print with no label
                // at all.
                var empty_um_label_exists = (totalquantity_unitofmeasurements != null && totalquantity_unitofmeasurements.Any(x => x.Item1 != null));
                var empty_um_label = empty_um_label_exists && !TextUtils.IsEmpty(empty_um_label_s) ? "(" + empty_um_label_s + ")" : "";
                // Largest quantities come first. Each one is formatted with up to five decimals
                // and group separators, then followed by its unit's short name in the current
                // language, e.g. 1234.5 with unit "kg" becomes "1,234.5 kg" under an English
                // culture.
                totalquantities = totalquantity_unitofmeasurements
                    .OrderByDescending(x => x.Item2)
                    .Select(x => x.Item2.ToString("#########,##0.#####") + " " + (x.Item1?.GetShortName(Lang) ?? empty_um_label));
            }
            IEnumerable<string> totalquantitylines = totalquantities.Skip(skip).Take(take);
            // Several quantities on one line are joined with " & ". An empty range yields an empty
            // string.
            return string.Join(" & ", totalquantitylines);
        }

        /// <summary>
        /// The take count is large enough to cover every unit in one line.
        /// </summary>
        public string TotalQuantityByUnitMeasurement_all => totalquantityline(0, 99999);
        public string TotalQuantityByUnitMeasurement_1
        {
            get
            {
                // Reading this property sets the layout for slots 2 to 4, so it must be read
                // before them. The fields are not reset, so values set by an earlier read stay in
                // place.
                var totalquantity_unitofmeasurements_count = 0;
                var totalquantity_unitofmeasurements = invoice.TotalQuantityByUnitMeasurement(true);
                if (totalquantity_unitofmeasurements != null) totalquantity_unitofmeasurements_count = totalquantity_unitofmeasurements.Count();
                // With exactly one unit, it fills this slot. With 0 to 3 units, one unit goes per
                // later slot. With 8 or more, three go per slot. With 4 to 7, the current per-line
                // value is kept (2 initially). For example, 5 units give slot 2 indices 0–1, slot
                // 3 indices 2–3 and slot 4 the rest.
                if (totalquantity_unitofmeasurements_count == 1) um_first_line = 1;
                else if (totalquantity_unitofmeasurements_count < 4) um_per_line = 1;
                else if (totalquantity_unitofmeasurements_count > 7) um_per_line = 3;
                var result = totalquantityline(0, um_first_line);
                // When this slot takes no units, it shows "0" instead of an empty string.
                if (result == "") result = "0";
                return result;
            }
        }


        public string TotalQuantityByUnitMeasurement_2 => totalquantityline(um_first_line, um_per_line);
        public string TotalQuantityByUnitMeasurement_3 => totalquantityline(um_first_line + um_per_line, um_per_line);
        /// <summary>
        /// The last slot takes everything after the first two line groups.
        /// </summary>
        public string TotalQuantityByUnitMeasurement_4 => totalquantityline(um_first_line + 2 * um_per_line, 10000);

        [ModelAttributes(DisplayFormat = "#########,##0.#####")]
        public decimal TotalQuantity => invoice.TotalQuantity;
        public string Notes { get {
                var n = new List<string>();
                if (!string.IsNullOrWhiteSpace(invoice.Notes))
                {
                    n.Add(invoice.Notes);
                    // A break follows the free-text notes so the payment details start on their
                    // own line.
                    n.Add(SimplifiedHTML.Break(""));
                }

                // Only paid payments with a transaction id are listed. Each gets a heading with
                // its caption and a superscript number starting at [1], followed by its POS detail
                // lines. Union drops duplicate lines.
                IEnumerable<string> pos = (invoice.Payments ?? Enumerable.Empty<InvoicePayment>()).Where(x=>x.Paid==true && x.TransactionId!=null).SelectMany((value, index) =>
                    {
                        return (new[] { "Πληρωμή με " + Bold(value.GetCaption<CultureNamesEnum>(Language) + " ") + SimplifiedHTML.Sup($"[{index + 1}]") }).Union(InvoiceCardPayment.GetPOSInfo(value, "<b>{0}:  </b> {1}", false, true, "-", false, 0, CultureNamesEnum._default));
                    });
                // The payment block, with a break before it, is added only when at least one such
                // payment exists.
                if (pos.Count() > 0)
                {
                    var lp = TextUtils.ToTextLines(pos.Select(x => FixMissingChar(x)));
                    n.Add(SimplifiedHTML.Break(""));
                    n.Add(lp);

                }
                // Every line is padded and joined, then the text gets a trailing line break. The
                // payment block is padded as a whole here, on top of its per-line padding.
                var notestext = TextUtils.ToTextLines(n.Select(x => FixMissingChar(x))).BreakLineAtEnd();
                return notestext;
            } }


        public static string FixMissingChar(string value)
        {
            // Appends three spaces to any non-null string. Null is returned unchanged.
            if (value != null)
                value += "   ";
            return value;
        }

        /// <summary>
        /// Two spaces are added inside the bold markup before wrapping.
        /// </summary>
        string Bold(string v) => SimplifiedHTML.Bold(v + "  ");
        string Size(string v, int delta) => SimplifiedHTML.Size(v ?? "", delta);

        public string GetFooterText()
        {
            // When true, the provider name line also carries the full publish version.
            var ate = Configuration.APIClientTestingEndpoint;
            var signatures = new List<string>();

   
            // Only the first entry of the invoice's signing list contributes, and only if its
            // signature text is not blank.
            if (invoice.Signing != null && invoice.Signing.Count > 0)
            {
                var sg = invoice.Signing.First().insi_sign;
                if (!string.IsNullOrWhiteSpace(sg))
                    signatures.Add(sg);
            }

            // myDATA signing data is loaded only when none is present and the invoice is either
            // ready for myDATA or already has a signing code.
            if(invoice.SigningMyDataLatest==null && (invoice.MyDataInvoiceStatus() == MyDataSupported.Ready || invoice.SigningMyDataCodeLatest != null))
                invoice.LoadAllInvoiceSigningMyData();


            if (invoice.SigningMyDataLatest != null)
            {
                string mi = "";
                // An invoice mark takes priority over a cancellation mark. Its time comes from
                // ConsiderServerTime, while the cancellation time uses ProcessTimestamp directly.
                // With neither mark, mi stays an empty string.
                if (invoice.SigningMyDataLatest.ValidMyDataInvoiceMark != null)
                {
                    var DateTimeProcessed = invoice.ConsiderServerTime(invoice.SigningMyDataLatest.GetProvider(), invoice.SigningMyDataLatest.Timestamp, invoice.SigningMyDataLatest.ProcessTimestamp);
                    mi = Bold(S_noprefix("InvoiceReport_MarkSignature")) + ":" + invoice.SigningMyDataLatest.ValidMyDataInvoiceMark + " - " + DateTimeProcessed.ToString("dd/MM/yyyy HH:mm");
                }
                else if (invoice.SigningMyDataLatest.ValidMyDataCancellationMark != null)
                {
                    mi = Bold(S_noprefix("InvoiceReport_MarkCancelSignature")) + ":" + invoice.SigningMyDataLatest.ValidMyDataCancellationMark + " - " + invoice.SigningMyDataLatest.ProcessTimestamp.ToString("dd/MM/yyyy HH:mm");
                }

                // Only these two failure causes add their bold obstruction text, and it goes
                // before the mark line.
                if (invoice.ObstructionCause == ObstructionCauseEnum.Failure_Client_Provider || invoice.ObstructionCause == ObstructionCauseEnum.Failure_Provider_IARP)
                {
                    var ocs = tornevo.Core.PersistentData.ObjectLists_MyData.GetObstructionCauseText(invoice.ObstructionCause);
                    var ocn = Bold(ocs);
                    signatures.Add(ocn);
                }

                string ui = Bold(S_noprefix("InvoiceReport_UidSignature")) + ":" + invoice.SigningMyDataLatest.MyDataUid;
                // The mark and UID lines are added even when the mark is empty.
                signatures.Add(mi);
                signatures.Add(ui);
                if (invoice.IsAnyMyDATAProvider(invoice.SigningMyDataLatest))
                {
                    var c2 = invoice.GetProviderSignatureCaption();
                    // The provider lines are written only when the provider signature has both a
                    // caption and a value.
                    if (c2.caption != null && c2.value != null)
                    {
                        var c3 = invoice.GetProviderNameCaption();
                        var add = c3.Item2;
                        if (ate) add += " [" + Configuration.PublishVersionFull + "]";
                        signatures.Add(Bold(c2.caption) + ":" + (c2.value ?? ""));
                        if (add != null)
                            signatures.Insert(0, Bold(add));
                    }
                }
            }

            if (signatures.Count > 0)
            {
                // Each line is padded and the lines are joined with simplified-HTML breaks. With
                // no lines, the result is an empty string.
                return TextUtils.ToText(signatures.Select(x => FixMissingChar(x)), SimplifiedHTML.Break(""), false);
            }
            else return "";
        }

        private string S_noprefix(string v) => invoice.S_noprefix(v);


        /// <summary>
        /// Rebuilds the footer on every read, which may trigger the myDATA load above.
        /// </summary>
        public string Signature => GetFooterText();
        public string QRCodeURL => invoice.QRCodeURL;
        public string myDATA_QRUrl => invoice.myDATA_QRUrl;

        public bool CustomerIsRetail => invoice.IsRetailCustomer;

        public CustomerTypeEnum CustomerType => invoice.CustomerIsIndividual;
        public bool ShowCustomer => invoice.VDetail.ShowCustomer;
        /// <summary>
        /// Balances are shown only for non-retail customers on vouchers that show the customer.
        /// </summary>
        public bool ShowBalances => ShowCustomer && !CustomerIsRetail;
        public string ShippingPurpose {
            get {
                return new[] { invoice.GetShippingPurposeName(Language), ReverseDeliveryNotePurpose }.ToText(" | ");
            }
        }
        public string ReverseDeliveryNotePurpose => invoice.GetReverseDeliveryNotePurposeName(Language);
        /// <summary>
        /// The AMKA label is shown only for a non-blank AMKA on an individual customer, corporate
        /// or private.
        /// </summary>
        public bool ShowAMKALabel => (CustomerAMKA ?? "").Trim() != "" && (this.CustomerType == CustomerTypeEnum.Individual_Corporate || this.CustomerType == CustomerTypeEnum.Individual_Private);

        [AmountWithCurrency]
        public decimal? FPANetAmount_1 => FPAAnalysis.Count > 0 ? FPAAnalysis[0].NetAmount : default(decimal?);
        [ModelAttributes(DisplayFormat = "0.##%")]
        public decimal? FPAValue_1 => FPAAnalysis.Count > 0 ? FPAAnalysis[0].FPAValue : default(decimal?);
        [AmountWithCurrency]
        public decimal? FPAAmount_1 => FPAAnalysis.Count > 0 ? FPAAnalysis[0].FPAAmount : default(decimal?);
        [AmountWithCurrency]
        public decimal? FPANetAmount_2 => FPAAnalysis.Count > 1 ? FPAAnalysis[1].NetAmount : default(decimal?);
        [ModelAttributes(DisplayFormat = "0.##%")]
        public decimal? FPAValue_2 => FPAAnalysis.Count > 1 ? FPAAnalysis[1].FPAValue : default(decimal?);
        [AmountWithCurrency]
        public decimal? FPAAmount_2 => FPAAnalysis.Count > 1 ? FPAAnalysis[1].FPAAmount : default(decimal?);
        [AmountWithCurrency]
        public decimal? FPANetAmount_3 => FPAAnalysis.Count > 2 ? FPAAnalysis[2].NetAmount : default(decimal?);
        [ModelAttributes(DisplayFormat = "0.##%")]
        public decimal? FPAValue_3 => FPAAnalysis.Count > 2 ? FPAAnalysis[2].FPAValue : default(decimal?);
        [AmountWithCurrency]
        public decimal? FPAAmount_3 => FPAAnalysis.Count > 2 ? FPAAnalysis[2].FPAAmount : default(decimal?);
        [AmountWithCurrency]
        public decimal? FPANetAmount_4 => FPAAnalysis.Count > 3 ? FPAAnalysis[3].NetAmount : default(decimal?);
        [ModelAttributes(DisplayFormat = "0.##%")]
        public decimal? FPAValue_4 => FPAAnalysis.Count > 3 ? FPAAnalysis[3].FPAValue : default(decimal?);
        [AmountWithCurrency]
        public decimal? FPAAmount_4 => FPAAnalysis.Count > 3 ? FPAAnalysis[3].FPAAmount : default(decimal?);
        [AmountWithCurrency]
        public decimal? FPANetAmountExtra_1 => FPAAnalysisExtra.Count > 0 ? FPAAnalysisExtra[0].NetAmount : default(decimal?);
        [ModelAttributes(DisplayFormat = "0.##%")]
        public decimal? FPAValueExtra_1 => FPAAnalysisExtra.Count > 0 ? FPAAnalysisExtra[0].FPAValue : default(decimal?);
        [AmountWithCurrency]
        public decimal? FPAAmountExtra_1 => FPAAnalysisExtra.Count > 0 ? FPAAnalysisExtra[0].FPAAmount : default(decimal?);
        [AmountWithCurrency]
        public decimal? FPANetAmountExtra_2 => FPAAnalysisExtra.Count > 1 ? FPAAnalysisExtra[1].NetAmount : default(decimal?);
        [ModelAttributes(DisplayFormat = "0.##%")]
        public decimal? FPAValueExtra_2 => FPAAnalysisExtra.Count > 1 ? FPAAnalysisExtra[1].FPAValue : default(decimal?);
        [AmountWithCurrency]
        public decimal? FPAAmountExtra_2 => FPAAnalysisExtra.Count > 1 ? FPAAnalysisExtra[1].FPAAmount : default(decimal?);
        [AmountWithCurrency]
        public decimal? FPANetAmountExtra_3 => FPAAnalysisExtra.Count > 2 ? FPAAnalysisExtra[2].NetAmount : default(decimal?);
        [ModelAttributes(DisplayFormat = "0.##%")]
        public decimal? FPAValueExtra_3 => FPAAnalysisExtra.Count > 2 ? FPAAnalysisExtra[2].FPAValue : default(decimal?);
        [AmountWithCurrency]
        public decimal? FPAAmountExtra_3 => FPAAnalysisExtra.Count > 2 ? FPAAnalysisExtra[2].FPAAmount : default(decimal?);
        [AmountWithCurrency]
        public decimal? FPANetAmountExtra_4 => FPAAnalysisExtra.Count > 3 ? FPAAnalysisExtra[3].NetAmount : default(decimal?);
        [ModelAttributes(DisplayFormat = "0.##%")]
        public decimal? FPAValueExtra_4 => FPAAnalysisExtra.Count > 3 ? FPAAnalysisExtra[3].FPAValue : default(decimal?);
        [AmountWithCurrency]
        public decimal? FPAAmountExtra_4 => FPAAnalysisExtra.Count > 3 ? FPAAnalysisExtra[3].FPAAmount : default(decimal?);

        /// <summary>
        /// With no payment rows, slot 1 shows the translated on-credit payment type. Later empty
        /// slots are null.
        /// </summary>
        public string PaymentMethod_1 => PaymentsAnalysis.Count > 0 ? GetPaymentMethodText(PaymentsAnalysis[0]) : API.CommonAPI.GetTranslation(PaymentTypesEnum.PAYMENT_TYPE_ONCREDIT.ToString(), Language);
        [AmountWithCurrency]
        public decimal? PaymentAmount_1 => PaymentsAnalysis.Count > 0 ? PaymentsAnalysis[0].Amount : default(decimal?);

        public string PaymentMethod_2 => PaymentsAnalysis.Count > 1 ? GetPaymentMethodText(PaymentsAnalysis[1]) : null;
        [AmountWithCurrency]
        public decimal? PaymentAmount_2 => PaymentsAnalysis.Count > 1 ? PaymentsAnalysis[1].Amount : default(decimal?);
        /// <summary>
        /// The attribute at the end of this line applies to PaymentAmount_3 below.
        /// </summary>
        public string PaymentMethod_3 => PaymentsAnalysis.Count > 2 ? GetPaymentMethodText(PaymentsAnalysis[2]) : null; [AmountWithCurrency]

        public decimal? PaymentAmount_3 => PaymentsAnalysis.Count > 2 ? PaymentsAnalysis[2].Amount : default(decimal?);

        public string PaymentMethod_4 => PaymentsAnalysis.Count > 3 ? GetPaymentMethodText(PaymentsAnalysis[3]) : null;
        [AmountWithCurrency]
        public decimal? PaymentAmount_4 => PaymentsAnalysis.Count > 3 ? PaymentsAnalysis[3].Amount : default(decimal?);

        [AmountWithCurrency]
        public decimal? PaymentAmount_Total => PaymentsAnalysis.Sum(p => p.Amount);

        string GetPaymentMethodText(InvoicePaymentGroupForReport ipg)
        {
            return ipg.Description;
        }

        [AmountWithCurrency]
        public decimal TotalBeforeDiscount => invoice.TotalBeforeDiscount;
        [AmountWithCurrency]
        public decimal TotalDiscount => invoice.TotalDiscount;
        [AmountWithCurrency]
        public decimal TotalNet => invoice.TotalNet;
        [AmountWithCurrency]
        public decimal TotalTax => invoice.TotalTax;
        [AmountWithCurrency]
        public decimal TotalExtraTax => invoice.TotalExtraTax;
        [AmountWithCurrency]
        public decimal TotalBeforeDtax => invoice.TotalBeforeDtax;
        [AmountWithCurrency]
        public decimal TotalDtaxAmount => invoice.TotalDtaxAmount;
        [AmountWithCurrency]
        public decimal TotalExtraAmount => invoice.TotalExtraAmount;
        [AmountWithCurrency]
        public decimal TotalDeductionsAmount => invoice.TotalDeductionsAmount;
        /// <summary>
        /// Withholding tax plus deductions, both read from the invoice.
        /// </summary>
        [AmountWithCurrency]
        public decimal TotalDtaxAndDeductionsAmount => invoice.TotalDtaxAmount + invoice.TotalDeductionsAmount;
        [AmountWithCurrency]
        public decimal TotalAfterDTax => invoice.TotalAfterDTaxForCustomer;
        [AmountWithCurrency]
        public decimal TotalPaymentsAmount => invoice.TotalPaymentsAmount;

        [ModelAttributes(DisplayFormat = "0.###%")]
        public decimal DtaxPerc => invoice.DtaxPerc / 100;

        [AmountWithCurrency]
        public decimal? CustomerPreviousBalance => invoice.CustomerPreviousBalance;
        [AmountWithCurrency]
        public decimal? CustomerNewBalance
        {
            get
            {
                // If the previous balance is null, it stays null through the nullable arithmetic
                // below.
                var result = invoice.CustomerPreviousBalance;
                if (invoice.TransactionAnyToCustomer != TransactionTypeEnum.None)
                {
                    // Credit and negative-debit transactions lower the balance. Every other
                    // non-None type raises it.
                    var multiplier = invoice.TransactionAnyToCustomer == TransactionTypeEnum.Credit || invoice.TransactionAnyToCustomer == TransactionTypeEnum.NegativeDebit ? -1 : 1;
                    // Payments are subtracted from the payable amount unless the main grid is the
                    // payment-methods grid. For example, previous 100, payable 50 and payments 20
                    // give 130 for a debit and 70 for a credit.
                    result += multiplier * (invoice.TotalAmountForPayment - (invoice.MainGrid == VoucherGrids.PaymentMethods ? 0 : invoice.TotalPaymentsAmount));
                }
                return result;
            }
        }

    }

}
