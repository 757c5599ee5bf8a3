/*
 * Models the invoice header, keeping the myDATA values next to their UBL 2.1 counterparts. It is
 * built either from a myDATA InvoiceHeaderType or directly from plain values. The myDATA path
 * chains into the value constructor for the core fields, then copies the optional delivery-note,
 * suspension and third-party fields. Later the invoiceType string is resolved back to the
 * InvoiceType enum, and through VoucherType that gives the external system id.
 * SetAdditionalProperties fills the issue date string once issueDate is final.
 */
namespace tornevo.Core.ORM.Model.Parochos
{
    using myDATA;
    using API.mydata.Providers;
    using API.Utils;
    using tornevo.Core.ORM.Model.UBL;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    public class InvoiceHeader
    {
        /// <summary>
        /// Parameterless constructor (it needed)
        /// </summary>
        public InvoiceHeader()
        { }

        /// <summary>
        /// Creates an <see cref="InvoiceHeader"/> instance from a myDATA's <see cref="InvoiceHeaderType"/> object.
        /// </summary>
        /// <param name="mydataHeader">An <see cref="InvoiceHeaderType"/> object.</param>
        public InvoiceHeader(PublishTypeEnum publishType, InvoiceHeaderType mydataHeader, string invoiceCode) 
            : this(publishType,
                mydataHeader.series,
                mydataHeader.aa.Convert<string, long>(),
                mydataHeader.issueDate,
                mydataHeader.dispatchDate,
                mydataHeader.invoiceType.ConvertToString(),
                InvoiceTypeMappings.GetUBLCode(mydataHeader.invoiceType).CommonShortDescr(),
                mydataHeader.currencySpecified ? mydataHeader.currency.ConvertToString() : null)
        {
            // This runs after the chained constructor has set series, number, dates, types and
            // currency. The myDATA aa arrives as a string and is converted to long, and currency
            // is passed only when its Specified flag is set, otherwise null. For any publish type
            // other than B2G, paymentTerms stays null.
            if (publishType == PublishTypeEnum.B2G)
            {
                this.paymentTerms = "-"; // in case of B2G, the payment terms are always "-"
            }

            selfPricing = mydataHeader.selfPricing;
            // A false suspension flag is stored as null rather than false, so only true is carried
            // through: false gives null, true gives true.
            vatPaymentSuspension = mydataHeader.vatPaymentSuspension ? true : null;
            movePurpose = mydataHeader.movePurpose;
            otherMovePurposeTitle = mydataHeader.otherMovePurposeTitle;
            fuelInvoice = mydataHeader.fuelInvoice;
            // These optional values go through IfSpecified with the XmlSerializer Specified flag
            // that marks whether the element was present in the source header.
            isDeliveryNote = ((bool?)mydataHeader.isDeliveryNote).IfSpecified(mydataHeader.isDeliveryNoteSpecified);
            thirdPartyCollection = ((bool?)mydataHeader.thirdPartyCollection).IfSpecified(mydataHeader.thirdPartyCollectionSpecified);

            vehicleNumber = mydataHeader.vehicleNumber;
            reverseDeliveryNote = ((bool?)mydataHeader.reverseDeliveryNote).IfSpecified(mydataHeader.reverseDeliveryNoteSpecified);
            reverseDeliveryNotePurpose = ((int?)mydataHeader.reverseDeliveryNotePurpose).IfSpecified(mydataHeader.reverseDeliveryNotePurposeSpecified);
            // The delivery-note sub-header is built only when the source has one, otherwise
            // otherDeliveryNoteHeader stays null. Its branch numbers go through IfSpecified with
            // their own Specified flags.
            if (mydataHeader.otherDeliveryNoteHeader is { } otherMydataDeliveryNoteHeader)
            {
                otherDeliveryNoteHeader = new OtherDeliveryNoteHeader(
                    otherMydataDeliveryNoteHeader.loadingAddress,
                    otherMydataDeliveryNoteHeader.deliveryAddress,
                    ((int?)otherMydataDeliveryNoteHeader.startShippingBranch).IfSpecified(otherMydataDeliveryNoteHeader.startShippingBranchSpecified),
                    ((int?)otherMydataDeliveryNoteHeader.completeShippingBranch).IfSpecified(otherMydataDeliveryNoteHeader.completeShippingBranchSpecified));
            }
        }

        /// <summary>
        /// Creates an <see cref="InvoiceHeader"/> instance from invoice's header parameters (from a web service call).
        /// </summary>
        /// <param name="publishType">The publish type of the invoice.</param>
        /// <param name="series">The series involved in invoice.</param>
        /// <param name="aa">The aa involved in invoice.</param>
        /// <param name="issueDate">The issue date of the invoice.</param>
        /// <param name="dispatchDate">The dispatch date of the invoice.</param>
        /// <param name="invoiceType">The type name of the invoice.</param>
        /// <param name="invoiceTypeUbl">The UBL type code of the invoice.</param>
        /// <param name="currency">The currency of the invoice.</param>
        public InvoiceHeader(PublishTypeEnum publishType, string series, long aa, System.DateTime issueDate,
            System.DateTime dispatchDate, string invoiceType, string invoiceTypeUbl, string currency)
        {
            // Only these seven properties are set here; all others, such as dueDate and
            // paymentTerms, keep their defaults. Because dispatchDate arrives as a non-nullable
            // DateTime, it is never null after this constructor.
            this.series = series;
            this.aa = aa;
            this.issueDate = issueDate;
            this.dispatchDate = dispatchDate;
            this.invoiceType = invoiceType;
            this.invoiceTypeUbl = invoiceTypeUbl;
            this.currency = currency;
        }
        [ModelBTAttributes(true, "Series Code of Invoice issued")]
        public string series { get; set; }
        [ModelBTAttributes(true, BT._1, "Invoice Number")]
        public long aa { get; set; }
        [ModelBTAttributes(true, new[] { BT._1, BT._2 }, "Invoice Date ISO 8601")]
        public System.DateTime issueDate { get; set; }
        /// <summary>
        /// Filled only by SetAdditionalProperties, from issueDate.
        /// </summary>
        [ModelBTAttributes(true, (BT[])null, "Invoice date (Addition schema property)")]
        public string issueDateStr { get; set; }
        [ModelBTAttributes(false, BT._9, "Payment Due Date ISO 8601")]
        public System.DateTime? dueDate { get; set; }
        [ModelBTAttributes(false, BT._20, "A textual description of the payment terms")]
        public string paymentTerms { get; set; }
        [ModelBTAttributes(false, "Dispatch Date ISO 8601")]
        public System.DateTime? dispatchDate { get; set; }
        [ModelBTAttributes(false, BT._22, "Invoice note/comment as free text")]
        public string invoiceNote { get; set; }
        [ModelBTAttributes(false, "Invoice Code")]
        public string invoiceCode { get; set; }
        /// <summary>
        /// Holds the myDATA type name. GetInvoiceType matches it against XmlEnum names, so any
        /// other text makes GetInvoiceType and CreateExternalSystemId return null.
        /// </summary>
        [ModelBTAttributes(true, BT._1, "Invoice Type according to Tax Authorities' documentation")]
        public string invoiceType { get; set; }
        [ModelBTAttributes(true, BT._3, "Invoice Type according to UBL 2.1 documentation")]
        public string invoiceTypeUbl { get; set; }
        [ModelBTAttributes(true, BT._5, "Currency of Invoice ISO 4217")]
        public string currency { get; set; }
        [ModelBTAttributes(false, BT._17, "Identification of the call for tender or lot the invoice relates to")]
        public string tenderOrLotReference { get; set; }
        [ModelBTAttributes(false, BT._19, "Textual value specifying where to book relevant data into Buyer's financial accounts")]
        public string buyerAccountingReference { get; set; }
        [ModelBTAttributes(false, "Indicates whether the invoice is self-pricing. Default is false")]
        public bool? selfPricing { get; set; }
        [ModelBTAttributes(false, "VAT Payment Suspension")]
        public bool? vatPaymentSuspension { get; set; }
        [ModelBTAttributes(false, "Move purpose according to Tax Authorities' documentation")]
        public int? movePurpose { get; set; }
        [ModelBTAttributes(false, "Other move purpose title. Only for invoice type 9.3 or IsDeliveryNote = 1 and movePurpose = 19")]
        public string otherMovePurposeTitle { get; set; }
        [ModelBTAttributes(false, "Indicates whether the invoice is related to fuel industry. Default is false")]
        public bool? fuelInvoice { get; set; }
        [ModelBTAttributes(false, "Opening Point of Service. 0 = None, 1 = Open. Required only for order forms")]
        public int? openPointOfService { get; set; }
        [ModelBTAttributes(false, "Closing Point of Service. 0 = None, 1 = Closing. Required only for order forms")]
        public int? closePointOfService { get; set; }
        [ModelBTAttributes(false, "Point of service name. Required only for order forms")]
        public string pointOfService { get; set; }
        [ModelBTAttributes(false, new[] { BT._16, BT._122, BT._123 }, "Despatch advice reference. An identifier of a referenced despatch advice. Multiple despatch advice references may be defined in correlatedInvoices")]
        public string despatchDocumentReference { get; set; }
        [ModelBTAttributes(false, BT._72, "The date on which the supply of goods or services was made or completed. Format = YYYY-MM-DD")]
        public System.DateTime? actualDeliveryDate { get; set; }
        [ModelBTAttributes(false, "Indicates whether the invoice is consignment form. Default is false")]
        public bool? isDeliveryNote { get; set; }
        [ModelBTAttributes(false, "Indicates whether the invoice is recovery of third-parties. Acceptable only for invoice type 8.4 or 8.5. Default is false")]
        public bool? thirdPartyCollection { get; set; }
        [ModelBTAttributes(false, "Number of vehicle used to deliver the consignment. Applicable only for invoice type 9.3 or for invoices with isDeliveryNote = 1")]
        public string vehicleNumber { get; set; }
        [ModelBTAttributes(false, "Reverse delivery note. Applicable only for invoice type 9.3")]
        public bool? reverseDeliveryNote { get; set; }
        [ModelBTAttributes(false, "Reverse delivery note purpose. Applicable only for invoice type 9.3 when reverseDeliveryNote = true")]
        public int? reverseDeliveryNotePurpose { get; set; }
        [ModelBTAttributes(false, "To refund all Order Tickets (8.6). True = 1, False = 0")]
        public bool? cancelConnected { get; set; }

        [ModelBTAttributes(false, "Address of the consignment form")]
        public OtherDeliveryNoteHeader otherDeliveryNoteHeader { get; set; }
        
        /// <summary>
        /// Neither constructor fills this list, so it stays null unless assigned.
        /// </summary>
        [ModelBTAttributes(false, "Other correlated entities associated with the invoice")]
        public List<OtherCorrelatedEntities> otherCorrelatedEntities { get; set; }

        /// <summary>
        /// Looks up the myDATA invoice type by its name.
        /// </summary>
        /// <returns>An <see cref="InvoiceType"/> value.</returns>
        public static InvoiceType? GetInvoiceType(string invoiceTypeName) => EnumUtils.GetAllEnumAttrs<InvoiceType, XmlEnumAttribute>()
                        .FirstOrDefault(x => x.Item2.Name == invoiceTypeName) is { } invoiceType && invoiceType.Item2 is not null ?
                        invoiceType.Item1
                        : null;
        /// <summary>
        /// Resolves this header's invoiceType by comparing it, case-sensitively, with the XmlEnum
        /// name of each InvoiceType value. The extra attribute check means a failed match ends in
        /// null, whether FirstOrDefault yields null or a default pair.
        /// </summary>
        public InvoiceType? GetInvoiceType() => GetInvoiceType(this.invoiceType);
    
        /// <summary>
        /// Creates the invoice's ExternalSystemId by name value pairs using the <see cref="VoucherType"/>.
        /// </summary>
        /// <returns>System id as a string, null if invalid.</returns>
        public string CreateExternalSystemId()
        {
            // Returns null in two cases: when invoiceType does not resolve to an enum value, and
            // when VoucherType finds no voucher type for it.
            if (this.GetInvoiceType() is { } mydataInvoiceType)
            {
                // The region details come from the invoice type alone and are then passed on to
                // pick the voucher type.
                var region = VoucherType.GetInvoiceRegionDetails(mydataInvoiceType);
                var invoiceVoucherType = VoucherType.GetFromInvoiceType(mydataInvoiceType, region);

                // The id is the voucher type's short preview built from issue date, series and the
                // number as plain decimal text, so aa 42 is passed as "42".
                return invoiceVoucherType is not null ? 
                            invoiceVoucherType.GetInvoiceShortPreview(this.issueDate, this.series, this.aa.ToString()) 
                            : null;
            }
            return null;
        }

        /// <summary>
        /// The string is not kept in step automatically, so this must run after issueDate is final.
        /// issueDate is not nullable, so issueDateStr is always filled.
        /// </summary>
        internal void SetAdditionalProperties()
        {
            this.issueDateStr = this.issueDate.ToDefaultString();
        }
    }
}
