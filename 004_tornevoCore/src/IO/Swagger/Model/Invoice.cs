using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Formatting = Newtonsoft.Json.Formatting;
using System.ComponentModel.DataAnnotations;
using tornevo.Core.API;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.mydata.Providers;
using tornevo.Core.DataTypes;
using tornevo.Core.DataTypes.Entities.Interfaces;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.Model.Parochos;
using tornevo.Core.Model.POS;
using tornevo.Core.ProviderService;

namespace IO.Swagger.Model
{
    /// <summary>
    /// invoice
    /// </summary>
    [DataContract]
    public class Invoice : IEquatable<Invoice>, IValidatableObject, IAPI_RequestBody, InvoiceExternalBase
    {
        /// <summary>
        /// Defines SpecialCategory
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum SpecialCategoryEnum
        {
            /// <summary>
            /// Enum None for value: None
            /// </summary>
            [EnumMember(Value = "None")] None = 1,

            /// <summary>
            /// Enum SubsidiesGrants for value: SubsidiesGrants
            /// </summary>
            [EnumMember(Value = "SubsidiesGrants")]
            SubsidiesGrants = 2,

            /// <summary>
            /// Enum HotelRetailRevenueRoomCharges for value:
            /// HotelRetailRevenue_RoomCharges
            /// </summary>
            [EnumMember(Value = "HotelRetailRevenue_RoomCharges")]
            HotelRetailRevenueRoomCharges = 3,

            /// <summary>
            /// Enum AccountingRegistration for value: AccountingRegistration
            /// </summary>
            [EnumMember(Value = "AccountingRegistration")]
            AccountingRegistration = 4,

            /// <summary>
            /// Enum TaxFree for value: TaxFree
            /// </summary>
            [EnumMember(Value = "TaxFree")]
            TaxFree = 5
        }

        /// <summary>
        /// Gets or Sets Issuer
        /// </summary>
        [DataMember(Name = "Issuer", EmitDefaultValue = false)]
        public Party Issuer { get; set; } = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private RequestInvoiceMethod? _SourceMethod;

        /// <summary>
        /// Initializes a new instance of the <see cref="Invoice" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Invoice()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Invoice" /> class.
        /// </summary>
        /// <param name="lines">Line.</param>
        /// <param name="invoiceType">Invoice Type.</param>
        /// <param name="invoiceNumber">Invoice Number.</param>
        /// <param name="date">Date.</param>
        /// <param name="seriesNum">invoice series.</param>
        /// <param name="customer">Customer.</param>
        /// <param name="issuer">Issuer.</param>
        /// <param name="paymentLines">Payment Methods.</param>
        /// <param name="specialCategory">Special Category.</param>
        /// <param name="selfPricing">Self-pricing or not (default to false).</param>
        /// <param name="vatPaymentSuspension">Vat payment suspension or not
        /// (default to false).</param>
        /// <param name="isNotDeliveryNote">IsNotDeliveryNote (default to
        /// false).</param>
        /// <param name="movePurpose">MovePurpose.</param>
        /// <param name="dispatchDate">DispatchDate.</param>
        /// <param name="dispatchCountryCode">DispatchCountryCode (default to
        /// 1).</param>
        /// <param name="correlatedInvoiceMark">invoice correlated to
        /// provider.</param>
        public Invoice(List<InvoiceItem> lines = default,
                       InvoiceType invoiceType = InvoiceType.Item11,
                       string invoiceNumber = default, DateTime? date = default,
                       string seriesNum = default, Party customer = default,
                       Party issuer = default,
                       List<InvoicePayment> paymentLines = default,
                       SpecialCategoryEnum? specialCategory = default,
                       bool selfPricing = default,
                       bool vatPaymentSuspension = default,
                       TransmissionTypes transmissionType =
                           TransmissionTypes.IssueInvoice,
                       ObstructionCauseEnum? obstructionCause = default,
                       bool isNotDeliveryNote = default,
                       string movePurpose = default,
                       DateTime? dispatchDate = default,
                       int? dispatchCountryCode = 1,
                       string correlatedInvoiceMark = default)
        {
            // to ensure "invoiceNumber" is required (not null)
            if (invoiceNumber == null)
            {
                // The constructor rejects a null invoice number, date or series. The parameterless
                // constructor used for JSON does not, so deserialized instances may still have
                // these fields null.
                throw new InvalidDataException(
                    "invoiceNumber is a required property for Invoice and cannot be null");
            }

            InvoiceType = invoiceType;
            InvoiceNumber = invoiceNumber;
            // to ensure "date" is required (not null)
            if (date == null)
            {
                throw new InvalidDataException(
                    "date is a required property for Invoice and cannot be null");
            }

            Date = date;
            // to ensure "seriesNum" is required (not null)
            if (seriesNum == null)
            {
                throw new InvalidDataException(
                    "seriesNum is a required property for Invoice and cannot be null");
            }

            SeriesNum = seriesNum;
            Lines = lines;
            Customer = customer;
            Issuer = issuer;
            PaymentLines = paymentLines;
            SpecialCategory = specialCategory;
            SelfPricing = selfPricing;
            VatPaymentSuspension = vatPaymentSuspension;
            TransmissionType = transmissionType;
            // A null obstruction cause is stored as the enum's default value, because the property
            // is not nullable.
            ObstructionCause = obstructionCause.GetValueOrDefault();
            IsNotDeliveryNote = isNotDeliveryNote;
            MovePurpose = movePurpose;
            DispatchDate = dispatchDate;
            DispatchCountryCode = dispatchCountryCode;
            CorrelatedInvoice = correlatedInvoiceMark;
        }

        /// <summary>
        /// Line
        /// </summary>
        /// <value>Line</value>
        [DataMember(Name = "Lines", EmitDefaultValue = false)]
        public List<InvoiceItem> Lines { get; set; }
        [DataMember(Name = "InvoiceType", EmitDefaultValue = false)]
        public InvoiceType InvoiceType { get; set; }

        [DataMember(Name = "InvoiceTypeCode", EmitDefaultValue = false)]
        public string InvoiceTypeCode
        {
            // Types with no entry in InvoiceTypes.ToName give a null code. With EmitDefaultValue
            // false, such a code is left out of the serialized output.
            get =>
                InvoiceTypes.ToName.ContainsKey(InvoiceType)
                    ? InvoiceTypes.ToName[InvoiceType]
                    : null;
            // A null or unknown code leaves InvoiceType unchanged instead of throwing. This means
            // deserialization keeps whichever value InvoiceType already holds, which is the
            // default or the value read from the InvoiceType member.
            set
            {
                InvoiceType parsedType;
                if (value != null &&
                    InvoiceTypes.ToInvoiceType.ContainsKey(value))
                {
                    parsedType = InvoiceTypes.ToInvoiceType[value];
                }
                else return;

                InvoiceType = parsedType;
            }
        }
        /// <summary>
        /// Invoice Number
        /// </summary>
        /// <value>Invoice Number</value>
        [DataMember(Name = "InvoiceNumber", EmitDefaultValue = false)]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Special Category
        /// </summary>
        /// <value>Special Category</value>
        [DataMember(Name = "SpecialCategory", EmitDefaultValue = false)]
        public SpecialCategoryEnum? SpecialCategory { get; set; }

        /// <summary>
        /// Self-pricing or not (default to false)
        /// </summary>
        /// <value>Self-pricing or not (default to false)</value>
        [DataMember(Name = "SelfPricing", EmitDefaultValue = false)]
        public bool SelfPricing { get; set; }

        /// <summary>
        /// Vat payment suspension or not (default to false)
        /// </summary>
        /// <value>Vat payment suspension or not (default to false)</value>
        [DataMember(Name = "VatPaymentSuspension", EmitDefaultValue = false)]
        public bool VatPaymentSuspension { get; set; }

        /// <summary>
        /// IsNotDeliveryNote (default to false)
        /// </summary>
        /// <value>IsNotDeliveryNote (default to false)</value>
        [DataMember(Name = "IsNotDeliveryNote", EmitDefaultValue = false)]
        public bool IsNotDeliveryNote { get; set; }

        /// <summary>
        /// MovePurpose
        /// </summary>
        /// <value>MovePurpose</value>
        [DataMember(Name = "MovePurpose", EmitDefaultValue = false)]
        public string MovePurpose { get; set; }

        /// <summary>
        /// OtherMovePurposeTitle
        /// </summary>
        /// <value>OtherMovePurposeTitle</value>
        [DataMember(Name = "OtherMovePurposeTitle", EmitDefaultValue = false)]
        public string OtherMovePurposeTitle { get; set; }

        /// <summary>
        /// TransmissionType
        /// </summary>
        /// <value>TransmissionType</value>
        [DataMember(Name = "TransmissionType", EmitDefaultValue = false)]
        public TransmissionTypes TransmissionType { get; set; }

        /// <summary>
        /// Obstruction Cause
        /// </summary>
        /// <value>Obstruction Cause</value>
        [DataMember(Name = "ObstructionCause", EmitDefaultValue = false)]
        public ObstructionCauseEnum ObstructionCause { get; set; }

        /// <summary>
        /// InvoiceTemplateForm
        /// </summary>
        /// <value>InvoiceTemplateForm</value>
        [DataMember(Name = "InvoiceTemplateForm", EmitDefaultValue = false)]
        public InvoiceFormEnum? InvoiceTemplateForm { get; set; }

        /// <summary>
        /// InvoiceTemplateHeader
        /// </summary>
        /// <value>InvoiceTemplateHeader</value>
        [DataMember(Name = "InvoiceTemplateHeader", EmitDefaultValue = false)]
        public InvoiceHeaderEnum? InvoiceTemplateHeader { get; set; }

        /// <summary>
        /// InvoiceTemplateLanguage
        /// </summary>
        /// <value>InvoiceTemplateLanguage</value>
        [DataMember(Name = "InvoiceTemplateLanguage", EmitDefaultValue = false)]
        public CultureNamesEnum? InvoiceTemplateLanguage { get; set; }

        /// <summary>
        /// Date
        /// </summary>
        /// <value>Date</value>
        [DataMember(Name = "Date", EmitDefaultValue = false)]
        public DateTime? Date { get; set; }

        /// <summary>
        /// DispatchDate
        /// </summary>
        /// <value>DispatchDate</value>
        [DataMember(Name = "DispatchDate", EmitDefaultValue = false)]
        public DateTime? DispatchDate { get; set; }

        /// <summary>
        /// DispatchCountryCode (default to 1)
        /// </summary>
        /// <value>DispatchCountryCode (default to 1)</value>
        [DataMember(Name = "DispatchCountryCode", EmitDefaultValue = false)]
        public int? DispatchCountryCode { get; set; }

        /// <summary>
        /// DispatchCountryType
        /// </summary>
        /// <value>DispatchCountryType</value>
        [DataMember(Name = "DispatchCountryType", EmitDefaultValue = false)]
        public int? DispatchCountryType { get; set; }

        /// <summary>
        /// DispatchCountryISO3166_2
        /// </summary>
        /// <value>DispatchCountryISO3166_2</value>
        [DataMember(Name = "DispatchCountryISO3166_2", EmitDefaultValue = false)]
        public CountryType? DispatchCountryISO3166_2 { get; set; }

        /// <summary>
        /// CorrelatedInvoice
        /// </summary>
        /// <value>CorrelatedInvoice</value>
        [DataMember(Name = "CorrelatedInvoice", EmitDefaultValue = false)]
        public string CorrelatedInvoice { get; set; }

        /// <summary>
        /// InvoiceTimeZoneId
        /// </summary>
        /// <value>InvoiceTimeZoneId</value>
        [DataMember(Name = "InvoiceTimeZoneId", EmitDefaultValue = false)]
        public string InvoiceTimeZoneId { get; set; }

        /// <summary>
        /// InvoiceNotes
        /// </summary>
        /// <value>InvoiceNotes</value>
        [DataMember(Name = "InvoiceNotes", EmitDefaultValue = false)]
        public string InvoiceNotes { get; set; }

        /// <summary>
        /// invoice series
        /// </summary>
        /// <value>invoice series</value>
        [DataMember(Name = "SeriesNum", EmitDefaultValue = false)]
        public string SeriesNum { get; set; }

        /// <summary>
        /// Customer
        /// </summary>
        /// <value>Customer</value>
        [DataMember(Name = "Customer", EmitDefaultValue = false)]
        public Party Customer { get; set; }

        /// <summary>
        /// Payment Methods
        /// </summary>
        /// <value>Payment Methods</value>
        [DataMember(Name = "PaymentLines", EmitDefaultValue = false)]
        public List<InvoicePayment> PaymentLines { get; set; }

        /// <summary>
        /// invoiceMark is set by Digital Certificate of myDATA API
        /// </summary>
        /// <value>invoiceMark is set by Digital Certificate of myDATA API</value>
        [DataMember(Name = "InvoiceMark", EmitDefaultValue = false)]
        public string InvoiceMark { get; set; }

        /// <summary>
        /// qRUrl is set by Digital Certificate of myDATA API
        /// </summary>
        /// <value>qRUrl is set by Digital Certificate of myDATA API</value>
        [DataMember(Name = "QrUrl", EmitDefaultValue = false)]
        public string QrUrl { get; set; }

        /// <summary>
        /// Source Method
        /// </summary>
        /// <value>
        /// Source Method from which the request originated i.e: POS, Web, mobile app,
        /// external source api
        /// </value>
        [DataMember(Name = "SourceMethod", EmitDefaultValue = false)]
        public RequestInvoiceMethod? SourceMethod
        {
            get => _SourceMethod;
            set => _SourceMethod = value;
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Invoice {\n");
            // Lists and parties are appended through their own ToString, so only the fields listed
            // here appear in the output.
            sb.Append("  Lines: ").Append(Lines).Append("\n");
            sb.Append("  InvoiceType: ").Append(InvoiceType).Append("\n");
            sb.Append("  InvoiceNumber: ").Append(InvoiceNumber).Append("\n");
            sb.Append("  Date: ").Append(Date).Append("\n");
            sb.Append("  SeriesNum: ").Append(SeriesNum).Append("\n");
            sb.Append("  Customer: ").Append(Customer).Append("\n");
            sb.Append("  Issuer: ").Append(Issuer).Append("\n");
            sb.Append("  PaymentLines: ").Append(PaymentLines).Append("\n");
            sb.Append("  SpecialCategory: ").Append(SpecialCategory)
              .Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return Equals(input as Invoice);
        }

        /// <summary>
        /// Returns true if Invoice instances are equal
        /// </summary>
        /// <param name="input">Instance of Invoice to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Invoice input)
        {
            if (input == null)
                return false;

            // Equality compares only lines, type, number, date, series, parties, payment lines and
            // special category. Dispatch, transmission, template and mark fields are ignored. If
            // one side's Lines or PaymentLines is null and the other's is not, SequenceEqual
            // throws instead of returning false.
            return
                (Lines == input.Lines ||
                 Lines != null && Lines.SequenceEqual(input.Lines)) &&
                (InvoiceType == input.InvoiceType ||
                 InvoiceType.Equals(input.InvoiceType)) &&
                (InvoiceNumber == input.InvoiceNumber ||
                 InvoiceNumber != null &&
                 InvoiceNumber.Equals(input.InvoiceNumber)) &&
                (Date == input.Date || Date != null && Date.Equals(input.Date)) &&
                (SeriesNum == input.SeriesNum || SeriesNum != null &&
                    SeriesNum.Equals(input.SeriesNum)) &&
                (Customer == input.Customer ||
                 Customer != null && Customer.Equals(input.Customer)) &&
                (Issuer == input.Issuer ||
                 Issuer != null && Issuer.Equals(input.Issuer)) &&
                (PaymentLines == input.PaymentLines ||
                 PaymentLines != null &&
                 PaymentLines.SequenceEqual(input.PaymentLines)) &&
                (SpecialCategory == input.SpecialCategory ||
                 SpecialCategory != null &&
                 SpecialCategory.Equals(input.SpecialCategory));
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The hash covers the same fields that Equals compares, so equal instances agree on
            // those fields. Lines and PaymentLines contribute the list reference hash, though, not
            // their contents.
            unchecked // Overflow is fine, just wrap
            {
                var hashCode = 41;
                if (Lines != null)
                    hashCode = hashCode * 59 + Lines.GetHashCode();

                hashCode = hashCode * 59 + InvoiceType.GetHashCode();
                if (InvoiceNumber != null)
                    hashCode = hashCode * 59 + InvoiceNumber.GetHashCode();

                if (Date != null)
                    hashCode = hashCode * 59 + Date.GetHashCode();

                if (SeriesNum != null)
                    hashCode = hashCode * 59 + SeriesNum.GetHashCode();

                if (Customer != null)
                    hashCode = hashCode * 59 + Customer.GetHashCode();

                if (Issuer != null)
                    hashCode = hashCode * 59 + Issuer.GetHashCode();

                if (PaymentLines != null)
                    hashCode = hashCode * 59 + PaymentLines.GetHashCode();

                if (SpecialCategory != null)
                    hashCode = hashCode * 59 + SpecialCategory.GetHashCode();

                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult>
            IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No property checks run here. All required-field checks happen in the parameterized
            // constructor.
            yield break;
        }

        public List<Payment> Payments { get; set; }

        public List<PaymentMethod> paymentMethods { get; set; }
        public PublishTypeEnum? publishType { get; set; }

        public string TotalAmount
        {
            get
            {
                // The total is the sum of payment line amounts, formatted with the current
                // culture. It is "0" only when PaymentLines is null; an empty list also yields
                // zero through Sum.
                return PaymentLines?.Sum(x => x.Amount).ToString() ?? "0";
            }
        }

        public InvoiceType? GetInvoiceType() => InvoiceType;

        /// <summary>
        /// The external id joins issuer VAT number, date, a fixed "0", type code, series and number
        /// with "|". For example, VAT 123, 5 March 2024, type code T, series A and number 7 give
        /// "123|05/03/2024|0|T|A|7". A null part becomes an empty field, so the separators stay in
        /// place. The date is formatted with the current culture, so the separator may not be "/"
        /// everywhere.
        /// </summary>
        public string CreateExternalSystemId() => string.Join("|",
            Issuer?.VatNumber,
            Date?.ToString("dd/MM/yyyy"),
            "0",
            InvoiceTypeCode,
            SeriesNum,
            InvoiceNumber
        );

        public ProviderSignatureData GetProviderSignatureData(
            ISignPaymentData signedpaymentdata, string terminalId)
        {
            // Only payment lines of type PAYMENT_TYPE_POS count toward the card amount that is
            // signed. If PaymentLines is null, pos stays null and the card amount below becomes
            // zero.
            var pos = PaymentLines
                ?.Where(p => p.PaymentType ==
                             PaymentMethodTypesEnum.PAYMENT_TYPE_POS)
                .ToList();
            // The net total treats Discount as a percentage taken off each line. For example,
            // UnitValue 10, Quantity 2 and Discount 25 give 10 * 2 * (1 - 0.25) = 15. A missing
            // UnitValue, Quantity or Discount counts as zero, so a line with no unit value or
            // quantity adds nothing, and no Lines at all gives zero.
            var netTotal = Lines?.Sum(l => l.UnitValue.GetValueOrDefault() *
                                           l.Quantity.GetValueOrDefault() *
                                           (decimal.One -
                                            l.Discount.GetValueOrDefault() /
                                            100)) ?? decimal.Zero;
            // The tax total multiplies each discounted line value by VATRate as it stands, with no
            // division by 100, so the rate must already be a fraction for the sum to be an amount.
            // For example, UnitValue 10, Quantity 2, Discount 25 and VATRate 0.24 give 10 * 2 *
            // 0.75 * 0.24 = 3.6; a rate of 24 would give 360.
            var taxesTotal = Lines?.Sum(l => l.UnitValue.GetValueOrDefault() *
                                             l.Quantity.GetValueOrDefault() *
                                             (decimal.One - l.Discount.GetValueOrDefault() / 100) *
                                             l.VATRate.GetValueOrDefault()) ??
                             decimal.Zero;


            // The gross total passed to the provider is always netTotal + taxesTotal from the
            // lines. The card amount is summed separately from POS payment lines alone, so the two
            // can differ when other payment types are present. With no signed payment data, the
            // timestamp falls back to the local current time and the uid is null.
            return new ProviderSignatureData(
                signedpaymentdata?.Uid,
                "",
                signedpaymentdata?.PaymentToken?.Timestamp ?? DateTimeOffset.Now,
                pos?.Sum(p => p.Amount.GetValueOrDefault()) ?? decimal.Zero,
                netTotal, taxesTotal,
                netTotal + taxesTotal, terminalId,
                ValuesOrderEnum.Default
            );
        }
    }
}
