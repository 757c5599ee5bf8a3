/*
 * Request and response models for a Viva cloud terminal, each tagged with its endpoint path and
 * schema kind and mapped to JSON names through ModelProperty. The token pair covers
 * /connect/token. The sale request covers /ecr/v1/transactions:sale, copies provider signature
 * data into its own fields during PrepareRequest, and keeps a payment-method string in step with
 * the base class's numeric PaymentTypeEnumValue.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests;
using System;
using System.Linq;

namespace tornevo.Core.API.External.POS.Viva.Models
{
    [VivaCloudAPI("/connect/token", APISchemaKind.MessageRequest)]
    public class VivaTokenRequest : IGetTokenRequest
    {
        public VivaTokenRequest()
        {
            // grant_type takes the description attribute of ClientCredentials, so every new
            // request asks for that grant type.
            grant_type = API.Utils.EnumUtils.GetAttrDesc(GrantTypeEnum.ClientCredentials);
        }

        [ORM.Model.ModelProperty("grant_type")]
        public string grant_type { get; set; }
        public string? RequestId { get; set; }
    }

    [VivaCloudAPI("/connect/token", APISchemaKind.MessageResponse)]
    public class VivaTokenResponse : ITokenResponse
    {
        /// <summary>
        /// Returns the same object typed as ITokenResponse.
        /// </summary>
        public ITokenResponse As() => this;
        public VivaTokenResponse() { }

        [ORM.Model.ModelProperty("access_token")]
        public string Token { get; set; }

        [ORM.Model.ModelProperty("expires_in")]
        public int? ExpiresInSeconds { get; set; }

        /// <summary>
        /// The token_type text is read into the AuthorizationTypes enum rather than kept as a
        /// string.
        /// </summary>
        [ORM.Model.ModelProperty("token_type")]
        public AuthorizationTypes AuthType { get; set; }

        [ORM.Model.ModelProperty("scope")]
        public string Scope { get; set; }

        public string? Message { get; set; }
    }

    [VivaCloudAPI("/ecr/v1/transactions:sale", APISchemaKind.MessageRequest)]
    public class VivaTransactionRequest : PosTransactionRequestBase
    {
        public override Result PrepareRequest(IProviderSignatureConfig signatureConfig)
        {
            // The base preparation runs first; the error below is added to its result.
            Result r = base.PrepareRequest(signatureConfig);
            // With no ProviderData the request returns with an error and AadeProviderId stays
            // unset.
            if (ProviderData != null)
            {
                AadeProviderSignature = ProviderData?.Signature;
                AadeProviderSignatureData = ProviderData?.SignatureData;
            }
            else
            {
                r.AddError("Provider's signature data missing.");
                return r;
            }

            // The integer value of InvoicingProvider, set only when signature data was present.
            AadeProviderId = (int)InvoicingProvider;
            return r;
        }
        [ORM.Model.ModelProperty("sessionId")]
        public override string RequestId { get; set; }
        [ORM.Model.ModelProperty("terminalId")]
        public override string TerminalId { get; set; }

        /// <summary>
        /// 12-digits string, where two first digits cover cents, the
        /// rest covers the integral part.
        /// 
        /// For example: 1.23 EUR should be passed as 000000000123.
        /// Sent as the sale's amount, a number in cents as the signature settings encode it (12.40 EUR: 1240).
        /// </summary>
        [ORM.Model.ModelProperty("amount")]
        [Newtonsoft.Json.JsonConverter(typeof(API.Utils.Serialization.StringAsNumberConverter))]
        public override string AmountEncoded { get; set; }
        /// <summary>
        /// Amount has no ModelProperty name, so only AmountEncoded maps to the amount field.
        /// </summary>
        public override decimal Amount { get; set; }

        /// <summary>
        /// The ISO 4217 currency code.
        /// For euro, it is code 978.
        /// </summary>
        [ORM.Model.ModelProperty("currencyCode")]
        public override int CurrencyCode { get; set; }
        [ORM.Model.ModelProperty("merchantReference")]
        public override string MerchantReference { get; set; }
        [ORM.Model.ModelProperty("cashRegisterId")]
        public override string? CashRegisterId { get; set; }
        public override bool IsPreloaded { get; set; }
        public override int? PreloadedDuration { get; set; }

        [ORM.Model.ModelProperty("aadeProviderSignatureData")]
        public string AadeProviderSignatureData { get; set; }

        public override ISignatureData SignatureData { get; set; }

        [ORM.Model.ModelProperty("aadeProviderId")]
        public int AadeProviderId { get; set; }

        [ORM.Model.ModelProperty("aadeProviderSignature")]
        public string AadeProviderSignature { get; set; }

        public VivaISVDetails? IsvDetails { get; set; }

        /// <summary>
        /// The optional payment method
        /// </summary>
        private string? paymentMethod = null;
        /// <summary>
        /// The getter prefers a string set explicitly; otherwise it names the PaymentMethodVIVA
        /// member for PaymentTypeEnumValue, or gives null when that is null.
        /// </summary>
        [ORM.Model.ModelProperty("paymentMethod")]
        public string? PaymentMethod
        {
            get
            {
                return paymentMethod ?? (PaymentTypeEnumValue == null
                    ? null : PaymentTypeEnumValue.Value.ToEnum<PaymentMethodVIVA>().ToString());
            }
            set
            {
                paymentMethod = value;
                // Parsing ignores case; a string that matches no member is kept but leaves
                // PaymentTypeEnumValue unchanged, and null falls back to the numeric value on the
                // next read.
                if (paymentMethod != null && Enum.TryParse(paymentMethod, true, out PaymentMethodVIVA mode))
                    PaymentTypeEnumValue = (int)mode;
            }
        }

        /// <summary>
        /// Parsing here is case-sensitive, so a string the setter accepted in another case reads
        /// back as null; assigning null changes nothing.
        /// </summary>
        public PaymentMethodVIVA? PaymentTypeVIVA { get => PaymentMethod == null ? null : Enum.TryParse(PaymentMethod, out PaymentMethodVIVA pvtype) ? pvtype : null; set { if (value.HasValue) PaymentMethod = value.Value.ToString(); } }
        /// <summary>
        /// Maps through the EnumAttribute&lt;POSPaymentType&gt; on the member, giving null when no
        /// payment method is known.
        /// </summary>
        public override POSPaymentType? ToPOSPaymentType() => PaymentTypeVIVA == null ? null : PaymentTypeVIVA.Value.GetEnumAttr<EnumAttribute<POSPaymentType>, PaymentMethodVIVA>().MapTo;
        public override int? FromPOSPaymentType(POSPaymentType posPaymentType)
        {
            // The member-attribute pairs are read once and kept in a static array shared by all
            // requests.
            allPosPaymentTypeAttrs ??= API.Utils.EnumUtils.GetAllEnumAttrs<PaymentMethodVIVA, EnumAttribute<POSPaymentType>>();
            // With no matching MapTo, FirstOrDefault yields a default pair, so the zero value of
            // PaymentMethodVIVA is written to PaymentMethod and returned as 0.
            PaymentMethodVIVA matchPaymentType = allPosPaymentTypeAttrs.FirstOrDefault(x => x.attr?.MapTo == posPaymentType).e;
            PaymentMethod = matchPaymentType.ToString();
            return (int)matchPaymentType;
        }
        private static (PaymentMethodVIVA e, EnumAttribute<POSPaymentType> attr)[] allPosPaymentTypeAttrs;

        [ORM.Model.ModelProperty("tipAmount")]
        [Newtonsoft.Json.JsonConverter(typeof(API.Utils.Serialization.StringAsNumberConverter))]
        public override string? TipAmountEncoded { get; set; }
        public override decimal? TipAmount { get; set; }

        [ORM.Model.ModelProperty("maxInstalments")]
        public override int? Installments { get; set; }
        [ORM.Model.ModelProperty("preauth")]
        public override bool IsPreAuth { get; set; }

        /// <summary>
        /// Optional custom-defined text: Max 30 characters
        /// </summary>
        [ORM.Model.ModelProperty("customerTrns")]
        public string? CustomerTrns { get; set; }

        /// <summary>
        /// Default it is false. Set it to true to view the transaction result screen at the end of the payment on the handheld, so the person who pays sees it.
        /// </summary>
        [ORM.Model.ModelProperty("showTransactionResult")]
        public bool ShowTransactionResult { get; set; } = true;

        /// <summary>
        /// Use this flag to tell the app whether to print the transaction receipt or not. If false, the finish button will appear only at the end of the payment to avoid printing the customer receipt.
        /// </summary>
        [ORM.Model.ModelProperty("showReceipt")]
        public bool ShowReceipt { get; set; } = true;

        /// <summary>
        /// Both display flags are set true here as well, so a new request starts with the result
        /// screen and receipt shown.
        /// </summary>
        public VivaTransactionRequest()
        {
            ShowTransactionResult = true;
            ShowReceipt = true;
        }
    }

    public class VivaISVDetails
    {
        /// <summary>
        /// Amount starts as "0"; Amount, Amount2 and TerminalMerchantId carry no ModelProperty
        /// names, unlike the three fields below.
        /// </summary>
        public VivaISVDetails(string terminalMerchantId)
        {
            TerminalMerchantId = terminalMerchantId;
            Amount = "0";
        }
        public int Amount2 { get; set; }
        public string Amount { get; set; }
        public string TerminalMerchantId { get; set; }

        [ORM.Model.ModelProperty("sourceCode")]
        public string? SourceCode { get; set; }

        [ORM.Model.ModelProperty("merchantId")]
        public string? MerchantId { get; set; }

        [ORM.Model.ModelProperty("merchantSourceCode")]
        public string? MerchantSourceCode { get; set; }
    }
}
