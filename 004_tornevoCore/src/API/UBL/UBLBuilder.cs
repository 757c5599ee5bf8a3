/*
 * Builds a UBL invoice from an internal invoice and its myDATA document, filling two parallel
 * transformation contexts. The first is built from the invoice's own fields. The second starts as
 * a copy of the first once header and parties are set, and then gets delivery, lines and totals
 * taken from the myDATA details and summary. The constructor registers itself on the static Assign
 * helper, loads metadata, creates both contexts, and then runs Assign.Init, BuildInvoiceType and
 * Assign.Finish in that order. ApplyMyDATAResponse later adds document references from the
 * invoice's mark, authentication code and URLs, and calls Assign.Finish again.
 */
using tornevo.aws.myDATAProvider.UBL;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.Model.myDATA.UBL;
using tornevo.Core.ORM.Model.UBL;
using tornevo.Core.PersistentData;
using tornevo.Core.ProviderService;
using tornevo.Core.WebRequests.Provider;
using Spectre.Console;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Invoice = tornevo.Core.ProviderService.Invoice;
using InvoiceItem = tornevo.Core.ProviderService.InvoiceItem;

namespace tornevo.Core.API.UBL
{
    /// <summary>
    /// All build state lives in TransformContexts. The index-based accessors below need the list to
    /// hold at least the two entries the constructor adds: index 0 is the source context and index
    /// 1 is the myDATA-derived one.
    /// </summary>
    public class UBLBuilder
    {
        internal List<TransformationContext> TransformContexts { get; set; }
        /// <summary>
        /// Returns null on an empty list, whereas the indexed accessors below throw
        /// ArgumentOutOfRangeException when their entry is missing.
        /// </summary>
        public TransformationContext DefaultContext => TransformContexts.FirstOrDefault();
        public TransformationContext context_mydata => TransformContexts[1];
        /// <summary>
        /// Shorthand for the source context's invoice. Every builder method reads invoice data
        /// through it.
        /// </summary>
        private Invoice inv => TransformContexts[0].Invoice;
        string InputBody { get; set;}
        /// <summary>
        /// The myDATA document of the source context, whose invoiceSummary and invoiceDetails feed
        /// the myDATA-side totals and lines.
        /// </summary>
        private AadeBookInvoiceType? invdoc => TransformContexts[0].AaadeBookInvoice;
        private InvoiceType? ublinv => TransformContexts[0].UBLInvoice;
        /// <summary>
        /// The myDATA-side UBL invoice. It only holds the shared header once BuildInvoiceType has
        /// replaced context 1's UBLInvoice with a copy of the source invoice.
        /// </summary>
        private InvoiceType? ublinv2 => TransformContexts[1].UBLInvoice;
        public bool? IsValid => TransformContexts[0].IsValid;
        public UBLElement[] UBLElements { get; set; }
        public UBLMetadata UBLMetadata { get; private set; }
        public UBLValidations Validations { get; set; }
        /// <summary>
        /// Assign is static, so setting Assign.UBLBuilder here is shared state: it holds whichever
        /// builder was constructed last. That assignment comes before LoadMetadata and before any
        /// Assign.New call made during the build.
        /// </summary>
        public UBLBuilder(UBLMetadata ublmetadata, string inputBody, Invoice invoice, InvoicesDocDataObject invdoc) 
        {
            InputBody = inputBody;
            Assign.UBLBuilder = this;
            UBLMetadata = ublmetadata;
            Assign.LoadMetadata();

            Validations = new UBLValidations(this);
            TransformContexts = new List<TransformationContext>();
            // One StandardBusinessDocument with a fresh Invoice is handed to both contexts, so
            // they start from the same document object.
            var sbd = new StandardBusinessDocument();
            sbd.Invoice = new();

            // Both contexts receive the same invoice and myDATA document. Only their names and
            // later contents differ.
            TransformContexts.Add(new TransformationContext("source", invoice, invdoc, sbd));
            TransformContexts.Add(new TransformationContext("from_mydata", invoice, invdoc, sbd));
            
            // The default currency is set before Assign.Init and before any amount is created.
            Assign.DefaultCurrencyID = "EUR";

            Assign.Init();

            // The whole build runs between Assign.Init and Assign.Finish. ApplyMyDATAResponse
            // calls Finish again after it adds references.
            BuildInvoiceType();
            
            Assign.Finish();

        }

        /// <summary>
        /// Order matters here. Header fields and both parties are set on the source invoice before
        /// it is copied into context 1, so the copy has them. Delivery, lines and totals are then
        /// built as pairs and split between the two invoices. GetPaymentDetails must follow
        /// GetTotals because it reads the payable amount. Payment means, tax totals and
        /// document-level allowances and charges are set only on the source invoice.
        /// </summary>
        void BuildInvoiceType()
        {
            ublinv.ID = Assign.New<IDType>(BT._1, inv.InvoiceId);
            ublinv.IssueDate = Assign.New<IssueDateType>(BT._2, inv.Date);
            // The myDATA invoice type is mapped to a UBL code through InvoiceTypeMappings, and the
            // resulting enum's short description is stored.
            ublinv.InvoiceTypeCode = Assign.New<InvoiceTypeCodeType>(BT._3, EnumUtils.CommonShortDescr<InvoiceTypeUBLCode>(InvoiceTypeMappings.GetUBLCode(inv.InvoiceTypeMyData.Value)));
            // The document currency is fixed to EUR whatever the invoice holds.
            ublinv.DocumentCurrencyCode = Assign.New<DocumentCurrencyCodeType>(BT._5, CurrencyType.EUR);

            ublinv.DespatchDocumentReference = Assign.New<DocumentReferenceType>(BT._16,inv.DespatchDocument).ToArray();
            
            ublinv.Note = Assign.New<NoteType>(BT._22,inv.Notes).ToArray();
            
            ublinv.CustomizationID = Assign.New<CustomizationIDType>(BT._24,TransformationContext.CustomizationID);
            

            // A billing reference is only created when the invoice names a preceding invoice.
            if (inv.PrecedingInvoiceNumber != null)
                ublinv.BillingReference = Assign.New<BillingReferenceType, DocumentReferenceType>(BT._25, inv.PrecedingInvoiceNumber).ToArray();
            

            ublinv.AccountingSupplierParty = Assign.Set(BT.BG_4, GetAccountingSupplierParty());
            ublinv.AccountingCustomerParty = Assign.Set(BT.BG_7, GetAccountingCustomerParty());

            // The copy is taken after the parties are assigned and before delivery, lines and
            // totals, so those later parts are set separately on each invoice.
            TransformContexts[1].UBLInvoice = ublinv.Copy();

            // Each helper returns a pair: the first element goes to the source invoice and the
            // second to the myDATA copy.
            var ctx = ublinv;
            (ctx.Delivery, ublinv2.Delivery) = GetDelivery();
            (ctx.InvoiceLine, ublinv2.InvoiceLine) = GetInvoiceLines();
            (ctx.LegalMonetaryTotal, ublinv2.LegalMonetaryTotal) = GetTotals();
            GetPaymentDetails();

            // Joins the document-level charges and allowances. GetCharges returns null when there
            // are none, hence the empty fallback, while GetAllowances returns an empty array in
            // that case. The leading empty array only fixes the element type.
            var allowancecharges = Enumerable.Union(Enumerable.Union(new AllowanceChargeType[0]
                                                                            , GetCharges() ?? new AllowanceChargeType[0])
                                                      , GetAllowances());

            // Charges count positive and allowances negative. For example, a charge of 10 adds 10
            // and an allowance of 10 subtracts 10 from the taxable base of its VAT group.
            var taxdata1 = allowancecharges.Select(x => new TaxDetails((x.IsCharges?1:-1) * x.Amount.ValueDecimal
                                                                        , x.FirstTaxCategory.Percent.Value
                                                                        , default(PercentageType)
                                                                        , 0
                                                                        , x.TaxCategoryKey
                                                                        , x.FirstTaxCategory.ID.Value));
            
            // Each invoice line contributes its net line amount. A line without a tax category is
            // counted at 0%, so it adds taxable amount but no tax.
            var taxdata2 = ublinv.InvoiceLine.Select(x => new TaxDetails(x.LineExtensionAmount.ValueDecimal
                                                                        , x.TaxCategory?.Percent.Value ?? 0
                                                                        , default(PercentageType)
                                                                        , 0
                                                                        , x.TaxCategoryKey
                                                                        , x.TaxCategory?.ID.Value));

            var taxdata = taxdata1.Union(taxdata2);

            // Entries are grouped by TaxDetails.UniqueId. For each group, the taxable amount is a
            // plain sum, while tax is rounded per entry before summing and is computed only for
            // positive rates. Example: a line of 100 at 24% plus an allowance of -10 at 24% gives
            // taxable 90 and tax 24 + (-2.4) = 21.6. The group's category and rate come from its
            // first entry, and only category E gets the exemption reason text.
            var taxamountbygroup = taxdata.GroupBy(x => x.UniqueId)
                        .Select(x => Assign.New<TaxSubtotalType>(
                                    Assign.Set(BT._116, x.Sum(s=> s.TaxableAmount)),
                                    Assign.Set(BT._117, x.Sum(s=> (s.Percentage > 0 ? AmountRounding(s.TaxableAmount * s.Percentage.Value / 100) : 0))),
                                    x.FirstOrDefault() is TaxDetails td ? 
                                       Assign.New<TaxCategoryType>(Assign.Set(BT._118, td.TaxCategory.ToString())
                                                , Assign.Set(BT._119, td.Percentage.Value)
                                                , Assign.Set(BT._120, IsTaxExemption(td.TaxCategory) ? "Reason for tax exempt" : default(string))) : default(TaxCategoryType)));

            // A single TaxTotal is built: BT._110 is the sum of all group tax amounts, and the
            // groups themselves become the BG_23 subtotals.
            var taxtotals = Assign.New<TaxTotalType>(BT.None, 
                                            Assign.NewAmount<TaxAmountType>(BT._110,taxamountbygroup.Sum(x => x.TaxAmount.ValueDecimal)),
                                            Assign.Set(BT.BG_23,taxamountbygroup.ToArray()) 
                                            ).ToArray();
            
            ublinv.TaxTotal = taxtotals;

            // AllowanceCharge stays unset when there are neither charges nor allowances.
            if (allowancecharges.Any())
                ublinv.AllowanceCharge = allowancecharges.ToArray();
        }

        (MonetaryTotalType, MonetaryTotalType) GetTotals()
        {
            // Source-side totals come straight from the invoice. Example: net 100, charges 10 and
            // allowances 5 give a tax-exclusive amount of 105. With tax 24 and extra tax 0, the
            // tax-inclusive amount is 129. The payable amount is taken as stored, not recomputed
            // from these figures.
            MonetaryTotalType basetotal = Assign.New<MonetaryTotalType>(BT.BG_22
                        , Assign.NewAmount<LineExtensionAmountType>(BT._106, inv.TotalNet)
                        , Assign.NewAmount<AllowanceTotalAmountType>(BT._107, inv.TotalAllowanceAmount)
                        , Assign.NewAmount<ChargeTotalAmountType>(BT._108, inv.TotalChargesAmount)
                        , Assign.NewAmount<TaxExclusiveAmountType>(BT._109, (inv.TotalNet + inv.TotalChargesAmount) - inv.TotalAllowanceAmount)
                        , Assign.NewAmount<TaxInclusiveAmountType>(BT._112, (inv.TotalNet + inv.TotalChargesAmount) - inv.TotalAllowanceAmount + inv.TotalTax + inv.TotalExtraTax)
                        , Assign.NewAmount<PrepaidAmountType>(BT._113, inv.TotalPaymentsAmount)
                        , Assign.NewAmount<PayableRoundingAmountType>(BT._114, 0)
                        , Assign.NewAmount<PayableAmountType>(BT._115, inv.TotalPayableAmountDue)
                        );
            
            // myDATA-side totals are rebuilt from the document summary instead of from the invoice
            // fields.
            var svars = invdoc.invoiceSummary;
            // Other taxes, fees and stamp duty are summed as charges.
            var charges1 = svars.totalOtherTaxesAmount + svars.totalFeesAmount + svars.totalStampDutyAmount;
            // Withheld amounts and deductions are summed as allowances.
            var allowances1 = svars.totalWithheldAmount + svars.totalDeductionsAmount;
            // Prepaid is the sum of all myDATA payment method amounts, or 0 when the document has
            // no payment methods.
            var prepaid = invdoc.paymentMethods?.Sum(x => x.amount) ?? 0;
            
            // Here the tax-exclusive amount is the summary's gross value, and the payable amount
            // is gross minus prepaid. Example: gross 124 with payments of 50 gives a payable
            // amount of 74. The tax-inclusive amount is net + charges - allowances + VAT.
            MonetaryTotalType uncyrtotal = Assign.New<MonetaryTotalType>(BT.BG_22
                        , Assign.NewAmount<LineExtensionAmountType>(BT._106, svars.totalNetValue)
                        , Assign.NewAmount<AllowanceTotalAmountType>(BT._107, allowances1)
                        , Assign.NewAmount<ChargeTotalAmountType>(BT._108, charges1)
                        , Assign.NewAmount<TaxExclusiveAmountType>(BT._109, svars.totalGrossValue)
                        , Assign.NewAmount<TaxInclusiveAmountType>(BT._112, svars.totalNetValue + charges1 - allowances1 + svars.totalVatAmount /* Invoice total Vat */)
                        , Assign.NewAmount<PrepaidAmountType>(BT._113, prepaid)
                        , Assign.NewAmount<PayableRoundingAmountType>(BT._114, 0)
                        , Assign.NewAmount<PayableAmountType>(BT._115, svars.totalGrossValue - prepaid)
                        );
           
            // The source total comes first, matching the tuple deconstruction in BuildInvoiceType.
            return (basetotal, uncyrtotal);
        }

        /// <summary>
        /// Fills payment means and terms on the source invoice only, using the totals that
        /// GetTotals has already set.
        /// </summary>
        void GetPaymentDetails()
        {


            // Creates one PaymentMeans per distinct payment type, coded by the enum's integer
            // value and named from the myDATA payment method list. When PaymentLines is null,
            // PaymentMeans becomes null.
            ublinv.PaymentMeans = inv.PaymentLines?.GroupBy(x => x.PaymentType)
                                                   .Select(x => Assign.New<PaymentMeansType>(BT.BG_16,
                                                        Assign.New<PaymentMeansCodeType>(BT._81, ((int)x.Key).ToString(), GetMyDataPaymentMethod(x.Key).Name)))
                                                   .ToArray();

            // Payment terms are added only when a positive amount is still payable. A missing
            // payable amount counts as 0.
            if ((ublinv.LegalMonetaryTotal.PayableAmount?.ValueDecimal ?? 0) > 0)
            {
                // The terms text is the myDATA name of the on-credit payment method.
                string ognodistates = GetMyDataPaymentMethod(PaymentMethodTypesEnum.PAYMENT_TYPE_ONCREDIT).Name;
                ublinv.PaymentTerms = Assign.New<PaymentTermsType>(Assign.Set<string>(BT._20, ognodistates)).ToArray();
            }

        }

        /// <summary>
        /// Looks up a payment method in the myDATA value list using the enum's integer value as a
        /// string key.
        /// </summary>
        LOVValue_MyData GetMyDataPaymentMethod(PaymentMethodTypesEnum method)
            => ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.PaymentMethod, ((int)method).ToString());

        /// <summary>
        /// Builds the delivery from inv.CustomerFK. The customer party below reads inv.Customer
        /// instead. Both elements of the pair are null when there is no CustomerFK.
        /// </summary>
        private (DeliveryType[] Delivery, DeliveryType[] Delivery1) GetDelivery()
        {
            var customer = inv.CustomerFK;
            if (customer == null)
                return (null, null);
            else
            {
                DeliveryType delivery = new DeliveryType();
                
                delivery.DeliveryParty = Assign.New<PartyType>(BT._70, customer.FullName);
                // The invoice's sign date is used as the actual delivery date.
                delivery.ActualDeliveryDate = Assign.New<ActualDeliveryDateType>(BT._72, inv.SignDate);
                delivery.DeliveryLocation = Assign.New<LocationType1, AddressType>
                        (BT.BG_15, Assign.New<StreetNameType>(BT._75,customer.Address),
                                   Assign.New<AdditionalStreetNameType>(BT._76,(object[])null),
                                   Assign.New<CityNameType>(BT._77, customer.Area),
                                   Assign.New<PostalZoneType>(BT._78,customer.PostalCode),
                                   Assign.New<CountrySubentityType>(BT._79,(object[])null),
                                   Assign.New<CountryType>(BT._80, customer.CountryFK.ISO3166_2)
                        ) ;
                
                // The same delivery object is passed to Assign.ToArray for both the source and the
                // myDATA invoice.
                return (Assign.ToArray(delivery), Assign.ToArray(delivery)) ;
            }
        }

        /// <summary>
        /// Maps an item's allowances to line-level BG_27 entries, using each allowance's TaxAmount
        /// as the amount and its Caption as the reason. GetAllowanceCharges is called on the item
        /// before GetAllowances is read, as in the charge variant below.
        /// </summary>
        private AllowanceChargeType[] GetAllowancesForLine(InvoiceItem invitem)
        {
            if (invitem.TotalAllowanceAmount > 0)
            {   
                invitem.GetAllowanceCharges();
                var list = invitem.GetAllowances();
                var ischarge = false;
                return list.Select(x => Assign.New<AllowanceChargeType>(BT.BG_27, ischarge
                                                                , Assign.NewAmount<AmountType2>(BT._136, x.TaxAmount)
                                                                , default(PercentType[])
                                                                , default(TaxCategoryType[])
                                                                , default(TaxTotalType[])
                                                                , Assign.New<AllowanceChargeReasonType>(BT._139, x.Caption).ToArray()
                                                                , default(LineItemType[])
                                            )).ToArray();
            }
            // Returns null, not an empty array, when the item's allowance total is not positive.
            return null;
        }

        /// <summary>
        /// Mirror of GetAllowancesForLine for charges. It marks entries as charges under BG_28 and
        /// returns null when the item's charge total is not positive.
        /// </summary>
        private AllowanceChargeType[] GetChargesForLine(InvoiceItem invitem)
        {
            if (invitem.TotalChargeAmount > 0)
            {   
                invitem.GetAllowanceCharges();
                var list = invitem.GetCharges();
                var ischarge = true;
                return list.Select(x => Assign.New<AllowanceChargeType>(BT.BG_28, ischarge
                                                                , Assign.NewAmount<AmountType2>(BT._141, x.TaxAmount)
                                                                , default(PercentType[])
                                                                , default(TaxCategoryType[])
                                                                , default(TaxTotalType[])
                                                                , Assign.New<AllowanceChargeReasonType>(BT._144, x.Caption).ToArray()
                                                                , default(LineItemType[])
                                            )).ToArray();
            }
            return null;
        }

        /// <summary>
        /// Document-level charges: all line charges are pooled and grouped by kind, whether the
        /// amount includes VAT, VAT rate and caption. Each group becomes one entry whose amount is
        /// the sum of its TaxAmount values. For example, two lines each carrying a charge with the
        /// same caption and rate at 5 give a single charge of 10.
        /// </summary>
        private AllowanceChargeType[] GetCharges()
        {
            if (inv.TotalChargesAmount > 0)
            {
                var groups = inv.Lines.SelectMany(x => x.GetCharges()).GroupBy(x => (x.Kind, x.AmountHasVat, x.VATPercentage, x.Caption));
                var ischarge = true;
                return groups.Select(x => Assign.New<AllowanceChargeType>(BT._111, ischarge
                                                                , Assign.NewAmount<AmountType2>(BT._99, x.Sum(o => o.TaxAmount))
                                                                , default(PercentType[])
                                                                , Assign.New<TaxCategoryType>(Assign.Set(BT._102, GetTaxCategoryTypeOld(x.Key.VATPercentage, inv.GetRegion(), null))
                                                                                            , Assign.Set<decimal>(BT._116, x.Key.VATPercentage.GetValueOrDefault())).ToArray()
                                                                , default(TaxTotalType[])
                                                                , Assign.New<AllowanceChargeReasonType>(BT._104, x.Key.Caption).ToArray()
                                                                , default(LineItemType[])
                                                                )).ToArray();
            }
            // Returns null when the invoice charge total is not positive. BuildInvoiceType
            // substitutes an empty array in that case.
            return null;
        }

        /// <summary>
        /// Same grouping as GetCharges but for allowances, flagged as non-charges. It returns an
        /// empty array instead of null when the invoice allowance total is not positive.
        /// </summary>
        private AllowanceChargeType[] GetAllowances()
        {
            if (inv.TotalAllowanceAmount > 0)
            {
                var groups = inv.Lines.SelectMany(x => x.GetAllowances()).GroupBy(x => (x.Kind, x.AmountHasVat, x.VATPercentage, x.Caption));
                var ischarge = false;
                return groups.Select(x => Assign.New<AllowanceChargeType>(BT._103, ischarge
                                                                , Assign.NewAmount<AmountType2>(BT._92, x.Sum(o => o.TaxAmount))
                                                                , default(PercentType[])
                                                                , Assign.New<TaxCategoryType>(Assign.Set(BT._95, GetTaxCategoryTypeOld(x.Key.VATPercentage, inv.GetRegion(), null))
                                                                                            , Assign.Set<decimal>(BT._108, x.Key.VATPercentage.GetValueOrDefault())).ToArray()
                                                                , default(TaxTotalType[])
                                                                , Assign.New<AllowanceChargeReasonType>(BT._97, x.Key.Caption).ToArray()
                                                                , default(LineItemType[])
                                                                )).ToArray();

            } else return new AllowanceChargeType[0];
        }

        /// <summary>
        /// Builds both line lists in one pass over inv.Lines, so the two arrays have the same
        /// length and order. The myDATA list holds null entries when the document is not of type
        /// Invoices.
        /// </summary>
        private (InvoiceLineType[], InvoiceLineType[]) GetInvoiceLines()
        {
            List<InvoiceLineType> invlines = new List<InvoiceLineType>();
            List<InvoiceLineType> mydatalines = new List<InvoiceLineType>();
            for (int i = 0; i < inv.Lines.Count; i++)
            {
                (InvoiceLineType line, InvoiceLineType line1) = GetInvoiceLine(i);
                invlines.Add(line);
                mydatalines.Add(line1);
            }

            return (invlines.ToArray(), mydatalines.ToArray());
        }

        /// <summary>
        /// Returns the source line and its myDATA counterpart for the same index. The counterpart
        /// is null unless the document type is Invoices.
        /// </summary>
        private (InvoiceLineType invline, InvoiceLineType mydataline) GetInvoiceLine(int lineindex)
        {
            // Line numbers are 1-based: index 0 becomes line "1".
            int lineno = lineindex + 1;
            InvoiceItem? invitem = inv.Lines[lineindex];
            string? measunit = invitem?.GetUBLMeasUnit().ToString();
            // The unit price applies the item's percentage discount and is then rounded. Example:
            // a unit value of 50 with a discount of 10 gives 50 * 90 / 100 = 45. The zero-rate
            // flag comes from the item, so a 0% rate can fall through to the region-based
            // categories.
            InvoiceLineType ublline = new InvoiceLineType(
                    Assign.Set(BT._126,lineno.ToString())
                    , Assign.New<InvoicedQuantityType>(Assign.Set(BT._129,invitem.Quantity)
                                               , Assign.Set(BT._130,measunit))
                    , Assign.NewAmount<LineExtensionAmountType>(BT._131, AmountRounding(invitem.Net), null)
                    , Assign.Set(BT.BG_27, GetAllowancesForLine(invitem))
                    , Assign.Set(BT.BG_28, GetChargesForLine(invitem))
                    , Assign.New<ItemType>(BT.BG_25
                                     , Assign.New<TaxCategoryType>(BT.BG_30
                                                               , Assign.Set(BT._151,GetTaxCategoryTypeOld(invitem.VATPercentage, inv.GetRegion(), invitem.IsZeroRate()))
                                                               , Assign.Set(BT._152, invitem.VATPercentage)).ToArray()
                                     , Assign.Set(BT._153, invitem.ItemCodename)
                                     , Assign.Set(BT._154, invitem.Description))
                    , Assign.New<PriceType>(BT.BG_29, Assign.Set<decimal>(BT._146, AmountRounding(invitem.UnitValue * (100 - invitem.Discount) / 100)), null)
                    );

            InvoiceLineType mydataline = null;

            // The myDATA line is only built for documents of type Invoices.
            if (inv.DocumentType == DocumentTypeEnum.Invoices)
            {
                // Assumes invoiceDetails and inv.Items are aligned index by index with inv.Lines.
                var invrow = invdoc.invoiceDetails[lineindex];
                var quantity1 = inv.Items[lineindex].Quantity;
                // The quantity is clamped to at least 1 so that the price division below cannot
                // divide by zero. For example, a quantity of 0 becomes 1.
                var quantity = Math.Max(1,quantity1);

                // The line number, measurement unit and net value come from the myDATA row, and
                // the item codename and description are left empty. The price is the net value
                // over the clamped quantity: net 90 with quantity 3 gives a price of 30.
                mydataline = new InvoiceLineType(
                    Assign.Set(BT._126, invrow.lineNumber.ToString())
                    , Assign.New<InvoicedQuantityType>(Assign.Set(BT._129, quantity)
                                               , Assign.Set(BT._130, invrow.measurementUnit.ToString()))
                    , Assign.NewAmount<LineExtensionAmountType>(BT._131, AmountRounding(invrow.netValue))
                    , Assign.Set(BT.BG_27, GetAllowancesForLine(invitem))
                    , Assign.Set(BT.BG_28, GetChargesForLine(invitem))
                    , Assign.New<ItemType>(BT.BG_25
                                     , Assign.New<TaxCategoryType>(BT.BG_30
                                                               , Assign.Set(BT._151,GetTaxCategoryTypeOld(invitem.VATPercentage, inv.GetRegion(), invitem.IsZeroRate()))
                                                               , Assign.Set(BT._152, invitem.VATPercentage)).ToArray()
                                     , Assign.Set(BT._153, "")
                                     , Assign.Set(BT._154, ""))
                    , Assign.New<PriceType>(BT.BG_29, Assign.Set<decimal>(BT._146, AmountRounding(invrow.netValue / quantity)), null)
                );

            }

            return (ublline, mydataline);
        }

        /// <summary>
        /// Builds the seller party from inv.Owner. The owner's full name fills both the legal
        /// registration name and the party name, and the endpoint uses the owner's AFM with the
        /// scheme ID from Assign.
        /// </summary>
        private SupplierPartyType GetAccountingSupplierParty()
        {
            var owner = inv.Owner;
            PartyType party = new PartyType();

            party.PartyLegalEntity = Assign.New<PartyLegalEntityType>(BT.None
                                        , Assign.New<RegistrationNameType>(BT._27, owner.FullName)
                                        , Assign.New<CompanyIDType>(BT._30, owner.GenCommRegistry)).ToArray();
            party.PartyName = Assign.New<PartyNameType>(BT._28, owner.FullName).ToArray();
            party.PartyTaxScheme = Assign.New<PartyTaxSchemeType, CompanyIDType>(BT._31, owner.VATIN).ToArray();
            party.EndpointID = Assign.New<EndpointIDType>(BT._34, owner.AFM, Assign.EndpointSchemeID);
            party.PostalAddress = Assign.New<AddressType>
                    (BT.BG_5, Assign.New<StreetNameType>(BT._35, owner.Address),
                              Assign.New<AdditionalStreetNameType>(BT._36, (object[])null),
                              Assign.New<CityNameType>(BT._37, owner.Area),
                              Assign.New<PostalZoneType>(BT._38, owner.PostalCode),
                              Assign.New<CountrySubentityType>(BT._39, (object[])null),
                              Assign.New<CountryType>(BT._40, owner.CountryFK.ISO3166_2));
            // The contact name is set to an empty string, while the customer contact below passes
            // null.
            party.Contact = Assign.New<ContactType>(BT.BG_6
                                        , Assign.Set<string>(BT._41, "")
                                        , Assign.New<TelephoneType>(BT._42, owner.Phone1)
                                        , Assign.New<ElectronicMailType>(BT._43, owner.Email));

            return Assign.New<SupplierPartyType>(BT.None, party);
        }

        /// <summary>
        /// Returns null when the invoice has no Customer. Otherwise it builds the same structure as
        /// the supplier under the customer's BT codes.
        /// </summary>
        private CustomerPartyType GetAccountingCustomerParty()
        {
            var customer = inv.Customer;
            if (customer == null)
                return null;
            else
            {
                PartyType party = new PartyType();

                party.PartyLegalEntity = Assign.New<PartyLegalEntityType>(BT.None
                                            , Assign.New<RegistrationNameType>(BT._44, customer.FullName)
                                            , Assign.New<CompanyIDType>(BT._47, customer.GenCommRegistry)).ToArray();
                party.PartyName = Assign.New<PartyNameType>(BT._45, customer.FullName).ToArray();
                party.PartyTaxScheme = Assign.New<PartyTaxSchemeType, CompanyIDType>(BT._48, customer.VATIN).ToArray();
                // The customer endpoint uses VatNumber, whereas the supplier endpoint uses AFM.
                party.EndpointID = Assign.New<EndpointIDType>(BT._49, customer.VatNumber, Assign.EndpointSchemeID);
                party.PostalAddress = Assign.New<AddressType>
                        (BT.BG_8, Assign.New<StreetNameType>(BT._50, customer.Address),
                                  Assign.New<AdditionalStreetNameType>(BT._51, (object[])null),
                                  Assign.New<CityNameType>(BT._52, customer.Area),
                                  Assign.New<PostalZoneType>(BT._53, customer.PostalCode),
                                  Assign.New<CountrySubentityType>(BT._54, (object[])null),
                                  Assign.New<CountryType>(BT._55, customer.CountryFK.ISO3166_2));
                party.Contact = Assign.New<ContactType>(BT.BG_9
                                            , Assign.Set<string>(BT._56, (string)null)
                                            , Assign.New<TelephoneType>(BT._57, customer.Phone1)
                                            , Assign.New<ElectronicMailType>(BT._58, customer.Email));

                return Assign.New<CustomerPartyType>(BT.None, party);
            }
        }

        /// <summary>
        /// Adds BG_24 document references to the source invoice only, and only after the invoice
        /// has received its myDATA results. The returned Result is created empty and is not
        /// modified here.
        /// </summary>
        public Result ApplyMyDATAResponse()
        {
            var result = new Result();

            var mydataadditionalDocumentReferences = new List<DocumentReferenceType>();

            // The mark, authentication code and invoice URL are each added only when present.
            var mydatamark = inv.MarkmyData;
            if (mydatamark != null)
                mydataadditionalDocumentReferences.Add(GetMarkReference(mydatamark));

            var mydataauthcode = inv.AuthenticationCode;
            if (mydataauthcode != null)
                mydataadditionalDocumentReferences.Add(GetAuthCodeReference(mydataauthcode));

            var invoiceurl = inv.InvoiceURL;
            if (invoiceurl != null)
                mydataadditionalDocumentReferences.Add(GetInvoiceURLReference(invoiceurl));

            // The provider URL reference is always added, using the Lambda endpoint from
            // ProviderDeploymentInfo.
            mydataadditionalDocumentReferences.Add(GetProviderURLReference(ProviderDeploymentInfo.GetEndpoint(ServiceKindEnum.Lambda).Url));

            if (mydataadditionalDocumentReferences.Any())
                ublinv.AdditionalDocumentReference = Assign.Set(BT.BG_24, mydataadditionalDocumentReferences.ToArray());

            // Finish is called again so that the references added after construction are processed
            // by Assign.
            Assign.Finish();

            return result;

        }
        /// <summary>
        /// Rounds through MathUtils. When no app version is given, it uses
        /// Configuration.PublishVersion, so the rounding rules follow the published version unless
        /// the caller overrides them.
        /// </summary>
        public decimal AmountRounding(decimal amount, string appversion = default, int? decimals = default, MidpointRounding? mode = default)
        {
            appversion = appversion ?? Configuration.PublishVersion;
            return MathUtils.AmountRounding(amount, appversion, decimals, mode);
        }

        
        /// <summary>
        /// Only category E counts as a tax exemption. Z, K and G do not get the exemption reason.
        /// </summary>
        public static bool IsTaxExemption(VATCategoryCode taxCategory) => taxCategory == VATCategoryCode.E;

        /// <summary>
        /// Rules: a null rate gives E, and any non-zero rate, including a negative one, gives S. A
        /// rate of 0 gives Z when flagged zero-rated. Otherwise it gives K outside the EU, G inside
        /// the EU except Greece, and E for all other regions.
        /// </summary>
        public static VATCategoryCode GetTaxCategoryTypeOld(decimal? vatrate, CountryRegionKind region, bool? iszerorate = default)
        {
            // When no zero-rate flag is passed, it defaults to rate == 0. So
            // GetTaxCategoryTypeOld(0, region) returns Z, and the region checks are reached only
            // when a caller passes false explicitly.
            iszerorate = iszerorate ?? vatrate == 0;
            if (vatrate == null)
                return VATCategoryCode.E;
            if (vatrate == 0)
            {
                if (iszerorate.Value)
                    return VATCategoryCode.Z;
                if (region == CountryRegionKind.NotInEuropeanUnion)
                    return VATCategoryCode.K;
                else if (region == CountryRegionKind.InEuropeanUnionExceptGreece)
                    return VATCategoryCode.G;
                else
                    return VATCategoryCode.E;
            }
            return VATCategoryCode.S;
        }

        /// <summary>
        /// Maps myDATA VAT category codes to UBL categories: codes 1 to 6 map to S, 7 to E and 8 to
        /// Z.
        /// </summary>
        public static readonly Dictionary<int, VATCategoryCode> mydataToUBLVatCategory = new()
              {{1, VATCategoryCode.S }
              ,{2, VATCategoryCode.S }
              ,{3, VATCategoryCode.S }
              ,{4, VATCategoryCode.S }
              ,{5, VATCategoryCode.S }
              ,{6, VATCategoryCode.S }
              ,{7, VATCategoryCode.E }
              ,{8, VATCategoryCode.Z }  };
        
        /// <summary>
        /// Any code missing from the table, such as 0 or 9, falls back to S.
        /// </summary>
        public static VATCategoryCode GetTaxCategoryType(int mydataVatCategoryCode)
        {
            if (mydataToUBLVatCategory.TryGetValue(mydataVatCategoryCode, out VATCategoryCode ctcode))
                return ctcode;
            else
                return VATCategoryCode.S;
        }

        /// <summary>
        /// Finds the first current VAT rate whose Code matches the credit's FPACode, takes its
        /// myDATA code for the reduced or normal variant, and maps that code through the table. It
        /// falls back to S when no integer code results.
        /// </summary>
        internal VATCategoryCode GetTaxCategoryType(T_TaxCredit taxcat)
        {
            return PersistentData.ObjectLists.GetCurrentVATRates(1)
                            .FirstOrDefault(x => x.Code == taxcat.FPACode).MyDataCode(taxcat.IsReduced) is int vatctegory ? GetTaxCategoryType(vatctegory) : VATCategoryCode.S;
        }

        /// <summary>
        /// Reference pair: BT._122 carries the value itself and BT._123 carries the reference
        /// code's symbol.
        /// </summary>
        internal DocumentReferenceType GetMarkReference(string mark)
            => Assign.New<DocumentReferenceType>(Assign.Set<string>(BT._122, mark),
                                                 Assign.Set<string>(BT._123, DocumentRefCode.myDATA_mark.Symbol()));
        internal DocumentReferenceType GetAuthCodeReference(string authcode)
            => Assign.New<DocumentReferenceType>(Assign.Set<string>(BT._122, authcode),
                                                 Assign.Set<string>(BT._123, DocumentRefCode.myDATA_authocode.Symbol()));
        /// <summary>
        /// For URL references, BT._122 holds the code's description and the URL itself is passed as
        /// the third argument.
        /// </summary>
        internal DocumentReferenceType GetInvoiceURLReference(string invoiceurl)
            => Assign.New<DocumentReferenceType>(Assign.Set<string>(BT._122, DocumentRefCode.invoice_url.Description()),
                                                 Assign.Set<string>(BT._123, DocumentRefCode.invoice_url.Symbol()),
                                                 invoiceurl);
        /// <summary>
        /// Built like the invoice URL reference, but BT._123 is also filled from Description().
        /// </summary>
        internal DocumentReferenceType GetProviderURLReference(string providerurl)
            => Assign.New<DocumentReferenceType>(Assign.Set<string>(BT._122, DocumentRefCode.provider_url.Description()),
                                                 Assign.Set<string>(BT._123, DocumentRefCode.provider_url.Description()),
                                                 providerurl);

    }
}
