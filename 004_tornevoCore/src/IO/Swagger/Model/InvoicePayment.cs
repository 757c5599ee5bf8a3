using System;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.IO;
using tornevo.Core.ORM.Model;

namespace IO.Swagger.Model
{
    /// <summary>
    /// InvoicePayment object
    /// </summary>
    [DataContract]
    public class InvoicePayment :  IEquatable<InvoicePayment>, IValidatableObject
    {

        /// <summary>
        /// PaymentMethod and PaymentType are kept in step. Setting either one recomputes the other
        /// from it.
        /// </summary>
        private PaymentMethodEnum paymentMethod;
#nullable enable
        /// <summary>
        /// Gets or Sets PaymentMethod
        /// </summary>
        [DataMember(Name="PaymentMethod", EmitDefaultValue=false)]
        public PaymentMethodEnum PaymentMethod
        {
            get
            {
                return paymentMethod;
            }
            set
            {
                paymentMethod = value;
                // Each time the payment method is set, the payment type is worked out again from
                // it.
                paymentType = tornevo.Core.API.Invoices.GetPaymentMethodType(this.paymentMethod);
            }
        }

        private tornevo.Core.ORM.Model.PaymentMethodTypesEnum paymentType { set; get; }

        /// <summary>
        /// Gets or Sets PaymentType
        /// </summary>
        [DataMember(Name = "PaymentType", EmitDefaultValue = false)]
        public tornevo.Core.ORM.Model.PaymentMethodTypesEnum PaymentType
        {
            get
            {
                return paymentType;
            }
            set
            {
                paymentType = value;
                // Setting the payment type replaces the payment method with the one mapped from
                // that type. If JSON holds both values, the one read last wins.
                paymentMethod = tornevo.Core.API.Invoices.PaymentMethod(paymentType);
            }
        }

#nullable restore 

        /// <summary>
        /// TerminalId
        /// </summary>
        /// <value>TerminalId</value>
        [DataMember(Name="TerminalId", EmitDefaultValue=false)]
        public string? TerminalId { get; set; }

        /// <summary>
        /// Gets or Sets PaymentNSP
        /// </summary>
        [DataMember(Name="PaymentNSP", EmitDefaultValue=false)]
        public string? PaymentNSP { get; set; }

        /// <summary>
        /// Gets or Sets ProviderSignature
        /// </summary>
        [DataMember(Name="ProviderSignature", EmitDefaultValue=false)]
        public string? ProviderSignature { get; set; }

        /// <summary>
        /// Gets or Sets Signature
        /// </summary>
        [DataMember(Name="Signature", EmitDefaultValue=false)]
        public string? Signature { get; set; }

        /// <summary>
        /// Gets or Sets TransactionId
        /// </summary>
        [DataMember(Name="TransactionId", EmitDefaultValue=false)]
        public string? TransactionId { get; set; }

        /// <summary>
        /// Gets or Sets InvoiceMARK
        /// </summary>
        [DataMember(Name="InvoiceMARK", EmitDefaultValue=false)]
        public string? InvoiceMARK { get; set; }

        /// <summary>
        /// Gets or Sets Comments
        /// </summary>
        [DataMember(Name="Comments", EmitDefaultValue=false)]
        public string? Comments { get; set; }

        /// <summary>
        /// Gets or Sets TipAmount
        /// </summary>
        [DataMember(Name="TipAmount", EmitDefaultValue=false)]
        public decimal? TipAmount { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvoicePayment" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected InvoicePayment()
        {
        }

        /// <summary>
        /// Only amount is required here. Terminal and provider signature may be null or empty. The
        /// stricter checks live in SubmitPayments.InvoicePayment.
        /// </summary>
        public InvoicePayment(decimal? amount, PaymentMethodEnum paymentMethod, string? terminalId = default, string? providerSignature = default)
        {
            // to ensure "amount" is required (not null)
            if (amount == null)
            {
                throw new InvalidDataException("amount is a required property for InvoicePayment and cannot be null");
            }
            else
            {
                this.Amount = amount;
            }
            
            // Going through the setter keeps PaymentType in step with the method.
            this.PaymentMethod = paymentMethod;

            this.TerminalId = terminalId;
            this.ProviderSignature = providerSignature; 
        }

        /// <summary>
        /// Amount to pay
        /// </summary>
        /// <value>Amount to pay</value>
        [DataMember(Name = "Amount", EmitDefaultValue = false)]
        public decimal? Amount { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class InvoicePayment {\n");
            sb.Append("  Amount: ").Append(Amount).Append("\n");
            sb.Append("  PaymentMethod: ").Append(PaymentMethod).Append("\n");
            sb.Append("  TerminalId: ").Append(TerminalId).Append("\n");
            sb.Append("  ProviderSignature: ").Append(ProviderSignature).Append("\n");
            sb.Append("  TransactionId: ").Append(TransactionId).Append("\n");
            sb.Append("  InvoiceMARK: ").Append(InvoiceMARK).Append("\n");
            sb.Append("  Comments: ").Append(Comments).Append("\n");
            sb.Append("  TipAmount: ").Append(TipAmount).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as InvoicePayment);
        }

        /// <summary>
        /// Returns true if InvoicePayment instances are equal
        /// </summary>
        /// <param name="input">Instance of InvoicePayment to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(InvoicePayment input)
        {
            if (input == null)
                return false;

            // Only Amount and PaymentMethod are compared. Payments that differ only in terminal,
            // signatures, transaction, MARK, comments or tip compare equal.
            return 
                (
                    this.Amount == input.Amount ||
                    (this.Amount != null &&
                    this.Amount.Equals(input.Amount))
                ) && 
                (
                    this.PaymentMethod == input.PaymentMethod ||
                    (this.PaymentMethod.Equals(input.PaymentMethod))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The hash uses the same two fields as Equals, keeping the two consistent.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if (this.Amount != null)
                {
                    hashCode = hashCode * 59 + this.Amount.GetHashCode();
                }

                // The method is always mixed in, even at its default value of 0, which is not a
                // defined member.
                hashCode = hashCode * 59 + this.PaymentMethod.GetHashCode();

                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            yield break;
        }

        /// <summary>
        /// Defines PaymentMethod
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum PaymentMethodEnum
        {
            
            /// <summary>
            /// Enum CASH for value: PAYMENT_TYPE_CASH
            /// </summary>
            [EnumMember(Value = "PAYMENT_TYPE_CASH")]
            CASH = 1,

            /// <summary>
            /// Enum CHECK for value: PAYMENT_TYPE_CHECK
            /// </summary>
            [EnumMember(Value = "PAYMENT_TYPE_CHECK")]
            CHECK = 2,

            /// <summary>
            /// Enum CREDITCARD for value: PAYMENT_TYPE_CREDITCARD
            /// </summary>
            [EnumMember(Value = "PAYMENT_TYPE_CREDITCARD")]
            CREDITCARD = 3,

            /// <summary>
            /// Enum MONEYORDER for value: PAYMENT_TYPE_MONEYORDER
            /// </summary>
            [EnumMember(Value = "PAYMENT_TYPE_MONEYORDER")]
            MONEYORDER = 4,

            /// <summary>
            /// Enum ALL for value: PAYMENT_TYPE_ALL
            /// </summary>
            [EnumMember(Value = "PAYMENT_TYPE_ALL")]
            ALL = 5,

            /// <summary>
            /// Enum ONCREDIT for value: PAYMENT_TYPE_ONCREDIT
            /// </summary>
            [EnumMember(Value = "PAYMENT_TYPE_ONCREDIT")]
            ONCREDIT = 6,

            /// <summary>
            /// Enum ACCOUNTDOMESTIC for value: PAYMENT_TYPE_ACCOUNT_DOMESTIC
            /// </summary>
            [EnumMember(Value = "PAYMENT_TYPE_ACCOUNT_DOMESTIC")]
            ACCOUNTDOMESTIC = 7,

            /// <summary>
            /// Enum ACCOUNTFOREIGN for value: PAYMENT_TYPE_ACCOUNT_FOREIGN
            /// </summary>
            [EnumMember(Value = "PAYMENT_TYPE_ACCOUNT_FOREIGN")]
            ACCOUNTFOREIGN = 8,

            /// <summary>
            /// Enum WEBBANKING for value: PAYMENT_TYPE_WEBBANKING
            /// </summary>
            [EnumMember(Value = "PAYMENT_TYPE_WEBBANKING")]
            WEBBANKING = 9,

            /// <summary>
            /// Enum POS for value: PAYMENT_TYPE_POS
            /// </summary>
            [EnumMember(Value = "PAYMENT_TYPE_POS")]
            POS = 10,

            /// <summary>
            /// Enum IRIS for value: PAYMENT_TYPE_IRIS
            /// </summary>
            [EnumMember(Value = "PAYMENT_TYPE_IRIS")]
            IRIS = 11
        }

    }
}
