using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Amazon.DynamoDBv2.DataModel;
using tornevo.Core.API;
using tornevo.Core.API.External;
using tornevo.Core.API.External.POS;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.External.POS.WebECR;
using tornevo.Core.API.External.POS.WebECR.Model;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.PersistentData;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using tornevo.Core.ProviderService.Interfaces;

namespace tornevo.Core.Model.POS
{
    public class PosTransactionRequestBase : IPosTransactionRequest, IPosISVRelatedRequest
    {
        #region Constructors
        public PosTransactionRequestBase()
        {
        }
        public PosTransactionRequestBase(string requestId, string cashRegisterId, PaymentTransactionTypeEnum transactionType, POSPaymentType posPaymentType)
        {
            this.RequestId = requestId;
            // Defaults to euro. The amount fields below are in minor units of this currency.
            this.CurrencyCode = Currency_Euro.ISO_4712;
            this.CashRegisterId = cashRegisterId;
            // The reference is derived from the request id.
            this.MerchantReference = ValidateMerchantReference(requestId);
            this.AdditionalParameters = new();
            this.TransactionType = (int)transactionType;
            this.POSPaymentType = posPaymentType;
        }
        #endregion

        POSPaymentType? posPaymentType = null;

        /// <summary>
        /// Strips non-alphanumerics only from the first 8 characters. It loops because each removal
        /// pulls later characters into that window. For example, "AB-CD-EF-GH12" becomes
        /// "ABCDEF-GH12" and then "ABCDEFGH12". Null or empty input is returned unchanged.
        /// </summary>
        public static string ValidateMerchantReference(string input)
        {
            if (String.IsNullOrEmpty(input))
                return input;

            int numToDelete = 8;
            while(!input.Substring(0, Math.Min(numToDelete, input.Length)).All(x => Char.IsLetterOrDigit(x)))
            {
                int num = Math.Min(numToDelete, input.Length);
                string start = input.Substring(0, num);
                string end = input.Length > num ? input.Substring(num) : "";
                string cleaned = TextUtils.ReplaceNonAlphanumeric(start, String.Empty);
                input = cleaned + end;
            }
            return input;
        }

        public string? MerchantId { get; set; }

        /// <summary>
        /// A unique TransactionID assigned by the merchant for end to end tracking
        /// </summary>
        public virtual string RequestId { get; set; }

        /// <summary>
        /// Indicates the type of transaction
        /// </summary>
        public virtual int? TransactionType { get; set; }

        /// <summary>
        /// A device Id that has been associated with ISV
        /// </summary>
        public virtual string? TerminalId { get; set; }

        public virtual string? SourceCode { get; set; }

        /// <summary>
        /// A store (e.g Cashier) id that has been associated with ISV and Merchant
        /// </summary>
        public virtual string? CashRegisterId { get; set; }

        /// <summary>
        /// Transaction Amount.
        /// Valid request must have either amount(Payment) and/or TipAmount value
        /// </summary>
        /// <remarks>
        /// MINOR UNITS of total amount
        /// </remarks>
        public virtual decimal Amount { get; set; }

        /// <summary>
        /// Indicates if AmountEncoded or Amount are send
        /// </summary>
        public virtual string? AmountEncoded { get; set; }

        /// <summary>
        /// Tip Transaction Amount
        /// Valid request must have either amount(Payment) and/or TipAmount value
        /// </summary>
        /// <remarks>
        /// MINOR UNITS of tip
        /// </remarks>
        public virtual decimal? TipAmount { get; set; }

        /// <summary>
        /// Indicates if TipAmountEncoded or TipAmount are send
        /// </summary>
        public virtual string? TipAmountEncoded { get; set; }

        /// <summary>
        /// Α transaction ID of the transaction considered as the Initial transaction for the current transaction
        /// </summary>
        public virtual string? InitialTransaction { get; set; }

        /// <summary>
        /// ISO 4217 currency code
        /// </summary>
        public virtual int CurrencyCode { get; set; }

        /// <summary>
        /// A merchant-supplied identifier for the transaction, commonly known as order number.
        /// </summary>
        public virtual string? MerchantReference { get; set; }

        /// <summary>
        /// Indicates the number of installments the payment is to be split into.
        /// </summary>
        public virtual int? Installments { get; set; }

        /// <summary>
        /// Indicates if transaction is pre-auth
        /// </summary>
        public virtual bool IsPreAuth { get; set; }

        /// <summary>
        /// Indicates if transaction is pre-loaded in device
        /// </summary>
        public virtual bool IsPreloaded { get; set; }

        /// <summary>
        /// Preloaded transaction duration in seconds. If not specified a default value is used
        /// </summary>
        public virtual int? PreloadedDuration { get; set; }

        /// <summary>
        /// Additional data for integrated system provider
        /// </summary>
        [QueryStringJsonSerialize]
        public virtual IProviderData ProviderData { get; set; }

        public virtual EcrTokenDataType EcrTokenData { get; set; }

        public virtual ISignatureData? SignatureData { get; set; }

        /// <summary>
        /// A stored value wins; otherwise the provider mapping is used. Assigning null throws,
        /// because the setter reads value.Value.
        /// </summary>
        public POSPaymentType? POSPaymentType
        {
            get => ((POSPaymentType?)posPaymentType) ?? ToPOSPaymentType();
            set
            {
                posPaymentType = value;
                var pt = FromPOSPaymentType(value.Value);
                if (pt.HasValue)
                    this.PaymentTypeEnumValue = pt;
            }
        }
        protected int? PaymentTypeEnumValue
        {
            get
            {
                // The provider mapping overrides the stored number on every read.
                if (ToPOSPaymentType() is POSPaymentType pt) // provider specific
                    paymentTypeEnumValue = ((int?)pt);
                return paymentTypeEnumValue;
            }
            set => paymentTypeEnumValue = value;
        }
        private int? paymentTypeEnumValue { get; set; }

        public virtual ProvidersInvoicingEnum InvoicingProvider { get; set; }

        /// <summary>
        /// The numeric value of the provider as text, e.g. "3".
        /// </summary>
        public string InvoicingProviderId => ((int)InvoicingProvider).ToString();

        private PaymentTransactionTypeEnum? GetTransactionType() => (PaymentTransactionTypeEnum?)TransactionType;

        public virtual Dictionary<string, object> AdditionalParameters { get; set; }

        public PaymentToken PaymentSignatureToken { get; set; }

        #region Methods
        /// <summary>
        /// Every request of this type needs a signature.
        /// </summary>
        public bool SignatureRequired()
        {
            return true;
        }

        /// <summary>
        /// The signature config must supply a DataEncoding. A null TipAmount is encoded as 0. A
        /// thrown exception is recorded in the result by Execute.
        /// </summary>
        public virtual Result PrepareRequest(IProviderSignatureConfig signatureConfig)
        {
            var r = new Result();
            r.Execute(() =>
            {
                DataEncoding? dataEncoding = signatureConfig.DataEncoding;
                if (dataEncoding == null)
                    throw new Exception("DataEncoding is not set in signatureConfig.");
                this.AmountEncoded = dataEncoding.EncodeDecimal(this.Amount);
                this.TipAmountEncoded = dataEncoding.EncodeDecimal(this.TipAmount ?? default);
            });
            return r;
        }

        /// <summary>
        /// Base mappings return null; provider subclasses override them.
        /// </summary>
        public virtual POSPaymentType? ToPOSPaymentType() => null;

        public virtual int? FromPOSPaymentType(POSPaymentType posPaymentType) => null;
        #endregion
    }
}
