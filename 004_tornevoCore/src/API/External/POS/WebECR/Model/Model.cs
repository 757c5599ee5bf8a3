/*
 * Models for a WebECR payment-terminal provider: the token exchange, starting a transaction intent
 * on a terminal, reading back intent, session and transaction records, and listing terminals. Each
 * class carries a WebECRProvider attribute pairing a route template with a request or response
 * schema kind, and property attributes give the wire names. An intent request is filled in, then
 * PrepareRequest runs the base preparation and attaches the fiscal signature either as
 * EcrTokenData or as a WebECRProviderData built from the invoice totals. Responses keep the
 * provider's raw integer status and translate it into RequestStatusEnum through one
 * ToRequestStatus mapping, which the list response reuses. The only state shared between instances
 * is a static cache of payment-type attribute pairs.
 */
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.External.POS.WebECR.Model;
using tornevo.Core.API.Storage;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.External.POS;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests;
using tornevo.Core.ProviderService.Interfaces;

namespace tornevo.Core.API.External.POS.WebECR.Model;

/////// REQUEST ///////

[WebECRProvider("token/", APISchemaKind.RequestModel)]
public class WebECRTokenRequest : IGetTokenRequest
{
    /// <summary>
    /// The parameterless constructor leaves both credentials null for later assignment; the second
    /// sets them directly. RequestId and PaymentsNSP carry no wire-name attribute, unlike Username
    /// and Password.
    /// </summary>
    public WebECRTokenRequest() {}
    public WebECRTokenRequest(string username, string password)
    {
        Username = username;
        Password = password;
    }

    [ModelAttributesAPI("username")]
    public string Username { get; set; }

    [ModelAttributesAPI("password")]
    public string Password { get; set; }

    public string? RequestId { get; set; }
    public PaymentsNSPsEnum PaymentsNSP { get; set; }
}

/// <summary>
/// Request that starts a transaction on a terminal. Amounts travel as encoded strings in
/// AmountEncoded and TipAmountEncoded, and the payment type is held both here and in the base enum
/// value.
/// </summary>
[WebECRProvider("/terminal/{id}/txninit", APISchemaKind.RequestModel)]
public class WebECRTransactionIntentRequest : PosTransactionRequestBase
{
    /// <summary>
    /// Timeout has no initializer, so it is always null at this point and becomes 180 seconds. The
    /// constructor runs before any object initializer or deserializer assignment, so an explicit
    /// Timeout still replaces this default.
    /// </summary>
    public WebECRTransactionIntentRequest()
    {
        if (Timeout == null)
            Timeout = 180; // Timeout in Seconds
    }

    public override string? MerchantReference { get; set; }

    public override string? AmountEncoded { get; set; }
    public override int CurrencyCode { get; set; }

    public override int? TransactionType { get; set; }

    public override bool IsPreloaded { get; set; }

    public override int? PreloadedDuration { get; set; }

    /// <summary>
    /// PrepareRequest fills this only for invoicing providers other than FHMAS. For FHMAS it stays
    /// null and EcrTokenData carries the signature instead.
    /// </summary>
    [QueryStringJsonSerialize]
    public WebECRProviderData? WebECRProviderData { get; set; }

    public override EcrTokenDataType? EcrTokenData { get; set; }

    public override string? TipAmountEncoded { get; set; }

    [ModelProperty("Instalments")] public override int? Installments { get; set; }

    [ModelProperty("CashbackAmount")] public int CashbackAmount { get; set; } // in decimals (e.g 1234 euros)

    [ModelProperty("IsTaxFree")] public bool IsTaxFree { get; set; }

    [ModelProperty("OnBehalfCollection")] public bool OnBehalfCollection { get; set; }

    [ModelProperty("CustomerEmail")]
    public string? CustomerEmail { get; set; }

    [ModelProperty("CustomerPhone")] public string? CustomerPhone { get; set; }

    [ModelProperty("InitialTransaction")] public override string? InitialTransaction { get; set; }

    [ModelProperty("Timeout")] public int? Timeout { get; set; }

    /// <summary>
    /// Backing field for PaymentType. Null means nothing has been set on this instance, so the
    /// getter falls back to the base PaymentTypeEnumValue.
    /// </summary>
    private int? paymentType = null;

    [ModelProperty("PaymentType")]
    public int? PaymentType
    {
        // Reads the local value first, then the base value. With paymentType null and
        // PaymentTypeEnumValue 4, the getter returns 4. The setter writes both, so the two agree
        // after any assignment, including null.
        get => paymentType ?? PaymentTypeEnumValue;
        set
        {
            paymentType = value;
            PaymentTypeEnumValue = value;
        }
    }

    public PaymentTypeWebECR? PaymentTypeWebECR
    {
        // Typed view over PaymentType through ToEnum. Assigning null is ignored, so this property
        // can never clear the payment type; setting PaymentType to null does that.
        get => PaymentType?.ToEnum<PaymentTypeWebECR>();
        set
        {
            if (value != null)
                PaymentType = (int)value;
        }
    }

    // Only a few of the mappings used in receipt payment types mapping
    public override POSPaymentType? ToPOSPaymentType()
        => this.PaymentTypeWebECR?.GetEnumAttr<EnumAttribute<POSPaymentType>, PaymentTypeWebECR>().MapTo;

    /// <summary>
    /// Searches the cached (enum, attribute) pairs for the first PaymentTypeWebECR whose
    /// EnumAttribute maps to the given POSPaymentType, stores it in PaymentType and returns it as
    /// an int. When no member maps to it, FirstOrDefault yields a default tuple whose Enum is the
    /// zero value, so 0 is both stored and returned rather than null.
    /// </summary>
    public override int? FromPOSPaymentType(POSPaymentType posPaymentType)
    {
        // The pair list is built on first use and kept in the static field, so every instance
        // reuses it.
        allPosPaymentTypeAttrs ??= EnumUtils.GetAllEnumAttrs<PaymentTypeWebECR, EnumAttribute<POSPaymentType>>();
        var result = allPosPaymentTypeAttrs.FirstOrDefault(x => x.Attr.MapTo == posPaymentType).Enum;
        PaymentType = (int)result;
        return (int)result;
    }

    /// <summary>
    /// Every PaymentTypeWebECR member paired with its EnumAttribute&lt;POSPaymentType&gt;; stays
    /// null until FromPOSPaymentType first runs.
    /// </summary>
    static (PaymentTypeWebECR Enum, EnumAttribute<POSPaymentType> Attr)[]? allPosPaymentTypeAttrs;

    /// <summary>
    /// Starts from the base class result, so its errors are kept, then attaches signature data.
    /// Missing ProviderData adds an error and returns early. Otherwise the base result is returned
    /// with nothing added, so base errors still reach the caller.
    /// </summary>
    public override Result PrepareRequest(IProviderSignatureConfig signatureConfig)
    {
        var result = base.PrepareRequest(signatureConfig);

        if (ProviderData != null)
        {
            // FHMAS gets the raw SignatureData wrapped as EcrTokenData. Every other invoicing
            // provider gets a WebECRProviderData whose amounts and timestamp are encoded with the
            // signature config's DataEncoding.
            if (ProviderData.InvoicingProvider == ProvidersInvoicingEnum.FHMAS)
            {
                this.EcrTokenData = new(ProviderData.SignatureData);
            }
            else
            {
                this.WebECRProviderData = new(ProviderData, signatureConfig.DataEncoding);
            }
        }
        else
        {
            result.AddError("Provider's signature data missing.");
            return result;
        }

        return result;
    }
}

/////// RESPONSE ///////

[WebECRProvider("/transactionintent/{id}/", APISchemaKind.ResponseModel)]
public class WebECRSessionResponse : StoreItemBase, IResponseStatus, ISessionResponse
{
    public WebECRSessionResponse() { }

    /// <summary>
    /// Passes the fixed kind string "webecr-transintent", together with the caller's unique id and
    /// creation time, to StoreItemBase.
    /// </summary>
    public WebECRSessionResponse(string uniqueId, DateTime createdAt) : base("webecr-transintent", uniqueId, createdAt)
    { }

    [ModelProperty("RequestId")]
    public string? RequestId { get; set; }

    [ModelProperty("IsSuccessful")]
    public bool IsSuccessful { get; set; }

    /// <summary>
    /// Wire names and property names differ here: "ResultCommand" lands in
    /// AadeECRTokenTransactionId and "TransactionId" in AadeProviderTransactionId. The intent
    /// response uses the same mapping.
    /// </summary>
    [ModelProperty("ResultCommand")]
    public string? AadeECRTokenTransactionId { get; set; }

    [ModelProperty("TransactionId")]
    public string? AadeProviderTransactionId { get; set; }

    [ModelProperty("Transaction")]
    public string? Transaction { get; set; }

    public WebECRTransactionIntentResponse? Details { get; set; }

    [ModelProperty("AuthorizedAmount")]
    public decimal AuthorizedAmount { get; set; }

    [ModelProperty("Status")]
    public RequestStatusEnum Status { get; set; }

    /// <summary>
    /// Returns the stored Status as it is; sessions do not go through ToRequestStatus.
    /// </summary>
    public RequestStatusEnum GetStatus() => Status;

    public Dictionary<string, object>? AdditionalParameters { get; set; }

    /// <summary>
    /// Abort an ongoing operation or validate abortion
    /// </summary>
    [ModelProperty("AbortOperation")]
    public bool AbortOperation { get; set; }

    /// <summary>
    /// Was the abortion successful?
    /// </summary>
    [ModelProperty("AbortSuccess")]
    public bool? AbortSuccess { get; set; }

    /// <summary>
    /// Date-time of event cancellation
    /// </summary>
    [ModelProperty("AbortTime")]
    public DateTime? AbortTime { get; set; }

    [ModelProperty("Aid")] public string? Aid { get; set; }

    [ModelProperty("ApplicationLabel")]
    public string? ApplicationLabel { get; set; }

    /// <summary>
    /// Code returned from the acquirer gateway. Only specific values indicate a successful approval. Please see https://developer.globalpay.com/ecr/troubleshooting#authorization-response-codes for more detalis.
    /// </summary>
    [ModelProperty("AuthorizationCode")]
    public string? AuthorizationCode { get; set; }

    /// <summary>
    /// Friendly Name of the terminal
    /// </summary>
    [ModelProperty("CashRegisterId")]
    public string? CashRegisterId { get; set; }

    /// <summary>
    /// ISO number identifying the currency (Eur: 978)
    /// </summary>
    [ModelProperty("CurrencyCode")]
    public string? CurrencyCode { get; set; }

    /// <summary>
    /// Input from the customer. Only sendt for certain VendorIds and the TRANSACTION event.
    /// </summary>
    [ModelProperty("CustomerTrns")]
    public string? CustomerTrns { get; set; }

    /// <summary>
    /// Built on every read. A null RequestId leaves only "Event for session " with nothing after
    /// it.
    /// </summary>
    public string EventDescription => "Event for session " + RequestId;

    [ModelProperty("EventId")]
    public int EventId { get; set; }

    [ModelProperty("Installments")]
    public int? Installments { get; set; }

    [ModelProperty("MaskedPan")]
    public string? MaskedPan { get; set; }

    [ModelProperty("MerchantReference")]
    public string? MerchantReference { get; set; }

    [ModelProperty("Message")]
    public string? Message { get; set; }

    [ModelProperty("OrderCode")]
    public string? OrderCode { get; set; }

    [ModelProperty("PanEntryMode")]
    public string? PanEntryMode { get; set; }

    [ModelProperty("Preauth")]
    public bool Preauth { get; set; }

    [ModelProperty("ReferenceNumber")]
    public int? ReferenceNumber { get; set; }

    [ModelProperty("RetrievalReferenceNumber")]
    public long? RetrievalReferenceNumber { get; set; }
    /// <summary>
    /// A human readable short code representing the orderCode. Useful, if sourceCode must not appear in the printed receipt.
    /// </summary>
    [ModelProperty("ShortOrderCode")]
    public string? ShortOrderCode { get; set; }

    [ModelProperty("ShowReceipt")]
    public bool ShowReceipt { get; set; }

    [ModelProperty("ShowTransactionResult")]
    public bool ShowTransactionResult { get; set; }

    [ModelProperty("TerminalId")] public string? TerminalId { get; set; }

    [ModelProperty("SourceCode")] public string? SourceCode { get; set; }

    [ModelProperty("Tid")] public string? Tid { get; set; }

    [ModelProperty("TipAmount")]
    public int TipAmount { get; set; } // in decimals (eg. 1234 euros or 123456 cents)

    [ModelProperty("TransactionDateTime")]
    public DateTime? TransactionDateTime { get; set; }

    [ModelProperty("TransactionTypeId")]
    public int? TransactionTypeId { get; set; }

    /// <summary>
    /// How the account owner is verified in a transaction. Only "pin" and "signature" are allowed (may be others in the future).
    /// This requirement is the way merchants can be protected from certain types of fraud, by ensuring that the person using the card is authorized to use it.
    /// </summary>
    [ModelProperty("VerificationMethod")]
    public string? VerificationMethod { get; set; }

    /// <summary>
    /// Joins the terminal and request ids, so TerminalId "T7" and RequestId "r1" give "T7-r1". A
    /// null part becomes empty, so "-r1" is possible.
    /// </summary>
    public override string ItemSignatureId => TerminalId + "-" + RequestId;

    /// <summary>
    /// Only code inside this assembly can set the result; outside code can only read it.
    /// </summary>
    [ModelProperty("RequestResult")] public WebECRIntentResult RequestResult { get; internal set; }

    /// <summary>
    /// Explicit interface view with a nullable type. Writing null stores false, and reading never
    /// returns null because the bool is only widened.
    /// </summary>
    bool? ISessionResponse.AbortOperation { get => AbortOperation; set => AbortOperation = value ?? false; }

    public (int Code, T resp, string descr)? GetError<T>() where T : class
    {
        return null;
    }
}

/// <summary>
/// Response to the txninit call for one intent. Status, result and transaction type are kept as raw
/// integers, with typed views that cast them.
/// </summary>
[WebECRProvider("/terminal/{id}/txninit", APISchemaKind.ResponseModel)]
public class WebECRTransactionIntentResponse : PosTransactionResponseBase, IResponseStatus
{
    [ModelProperty("TransactionId")]
    public override string? AadeProviderTransactionId { get; set; }

    [ModelProperty("ResultCommand")]
    public override string? AadeECRTokenTransactionId { get; set; }

    [ModelProperty("Transaction")]
    public override TransactionDetails? Transaction { get; set; }

    [ModelProperty("InitialTransaction")]
    public override TransactionDetails? InitialTransaction { get; set; }

    [ModelProperty("Id")]
    public override string? RequestId { get; set; }
    /// <summary>
    /// Amount has no ModelProperty attribute here, whereas the list response maps it from "Amount".
    /// </summary>
    public override decimal Amount { get; set; }

    [ModelProperty("Status")]
    public int Status { get; set; }
    /// <summary>
    /// The raw status integer is cast without checks. A value outside the enum still converts, and
    /// ToRequestStatus maps it to Failed.
    /// </summary>
    public WebECRIntentStatus IntentStatus => (WebECRIntentStatus)Status;

    /// <summary>
    /// Goes through ToRequestStatus, so a Status equal to Pending reports InProgress.
    /// </summary>
    public override RequestStatusEnum GetStatus() => ToRequestStatus(IntentStatus);

    [ModelProperty("Result")]
    public int Result { get; set; }
    /// <summary>
    /// Casts the Result integer the same unchecked way IntentStatus casts Status.
    /// </summary>
    public WebECRIntentResult IntentResult => (WebECRIntentResult)Result;

    [ModelProperty("TxnType")]
    public int TxnType { get; set; }
    /// <summary>
    /// Casts the raw TxnType to PaymentTransactionTypeEnum. An integer with no matching member
    /// still converts.
    /// </summary>
    public PaymentTransactionTypeEnum TransactionType => (PaymentTransactionTypeEnum)TxnType;

    [ModelProperty("CurrencyCode")]
    public string CurrencyCode { get; set; }

    [ModelProperty("Instalments")]
    public int Instalments { get; set; }

    [ModelProperty("CustomerReference")]
    public string CustomerReference { get; set; }

    [ModelProperty("Terminal")]
    public string Terminal { get; set; }

    [ModelProperty("CustomerEmail")]
    public string? CustomerEmail { get; set; }

    [ModelProperty("CustomerPhone")]
    public string? CustomerPhone { get; set; }

    [ModelProperty("Timestamp")]
    public string Timestamp { get; set; }

    /// <summary>
    /// Completed and Sent both count as done and Pending as still running. Every other value,
    /// including integers outside the enum, counts as Failed. Both intent response classes call
    /// this method, so changing it changes both.
    /// </summary>
    public static RequestStatusEnum ToRequestStatus(WebECRIntentStatus intentStatus)
        => intentStatus switch
        {
            WebECRIntentStatus.Completed or WebECRIntentStatus.Sent => RequestStatusEnum.Completed,
            WebECRIntentStatus.Pending => RequestStatusEnum.InProgress,
            _ => RequestStatusEnum.Failed,
        };
}

/// <summary>
/// Signature and invoice totals in the shape attached to a non-FHMAS intent request. Amounts are
/// turned into ints through the DataEncoding.
/// </summary>
public class WebECRProviderData
{
    ProviderSignatureData signdata;

    /// <summary>
    /// Init's ResultItem is discarded. When the signature data, signature or encoding is missing,
    /// construction still succeeds and the object keeps zero amounts and null strings. Signature
    /// data of another concrete type fails the "as" cast and counts as missing.
    /// </summary>
    public WebECRProviderData(IProviderData provdata, DataEncoding dataEncoding)
    {
        Init(provdata.InvoicingProvider, provdata.Signature, provdata.ProviderSignatureData as ProviderSignatureData, dataEncoding);
    }

    /// <summary>
    /// The checks run in order and return the first failing message; null means every property was
    /// set. Nothing is assigned until all three checks pass.
    /// </summary>
    public ResultItem? Init(ProvidersInvoicingEnum invoicingProvider, string? signature, ProviderSignatureData? signdata, DataEncoding de)
    {
        if (signdata == null)
            return new("ProviderSignatureData is null");

        if (string.IsNullOrEmpty(signature))
            return new("Signature is null or empty");

        if (de == null)
            return new("DataEncoding is null");

        // EncodeDecimal's string must parse as a plain integer. "1234" gives 1234, while a string
        // with a decimal point, such as "12.34", fails to parse and yields 0 with no error.
        // VatAmount is nullable but always receives a number here.
        NetAmount = int.TryParse(de.EncodeDecimal(signdata.InvoiceNetValue), out var b) ? b : 0;
        VatAmount = int.TryParse(de.EncodeDecimal(signdata.InvoiceVAT), out var c) ? c : 0;
        TotalAmount = int.TryParse(de.EncodeDecimal(signdata.InvoiceTotalValue), out var d) ? d : 0;
        SignatureTimestamp = de.EncodeDateTime(signdata.SignatureDateTime.DateTime);
        // An invoicing provider whose enum value is 103 yields ProviderId 3.
        ProviderId = (int)invoicingProvider - 100;// WebECR provider ids start from 100
        Uid = signdata.UID;
        Signature = signature;

        return null;
    }

    public string? Uid { get; set; }

    [ModelProperty("Mark")]
    public string? Mark { get; set; }

    /// <summary>
    /// ISO-datetime
    /// </summary>
    public string? SignatureTimestamp { get; set; }

    /// <summary>
    /// Amount in cents (e.g. 1234 euros * 100)
    /// </summary>
    public int NetAmount { get; set; }

    /// <summary>
    /// Amount in cents  (e.g. 1234 euros * 100)
    /// </summary>
    public int? VatAmount { get; set; }

    /// <summary>
    /// Amount in cents  (e.g. 1234 euros * 100)
    /// </summary>
    public int TotalAmount { get; set; }

    public int ProviderId { get; set; }

    [ModelProperty("epwnymia_paroxoy")] // temporary whilst POS not ready
    public string? PaymentProviderName { get; set; }

    public string? Signature { get; set; }

    [ModelProperty("tid")] // temporary whilst POS not ready
    public string? TerminalId { get; set; }
}

/// <summary>
/// List-view form of an intent. Transaction and InitialTransaction arrive as reference id strings
/// rather than the TransactionDetails objects of the single response. Status translation is shared
/// with WebECRTransactionIntentResponse.
/// </summary>
public class WebECRTransactionIntentForListResponse : PosTransactionResponseBase, IResponseStatus
{
    public WebECRIntentStatus IntentStatus => (WebECRIntentStatus)Status;

    public override RequestStatusEnum GetStatus()
        => WebECRTransactionIntentResponse.ToRequestStatus(IntentStatus);

    [ModelProperty("Id")] public string Id { get; set; }

    [ModelProperty("Status")] public int Status { get; set; }

    [ModelProperty("Result")] public int Result { get; set; }

    [ModelProperty("TxnType")] public int TxnType { get; set; }

    [ModelProperty("Void")] public bool Void { get; set; }

    /// <summary>
    /// Unlike the single intent response, Amount and TipAmount here are read from the "Amount" and
    /// "TipAmount" fields.
    /// </summary>
    [ModelProperty("Amount")] public override decimal Amount{ get; set; }

    [ModelProperty("TipAmount")] public override decimal? TipAmount { get; set; }

    [ModelProperty("CurrencyCode")] public int CurrencyCode { get; set; }

    [ModelProperty("Instalments")] public int? Instalments { get; set; }

    [ModelProperty("CustomerReference")] public string? CustomerReference { get; set; }

    [ModelProperty("Terminal")] public string? Terminal { get; set; }

    [ModelProperty("CustomerEmail")] public string? CustomerEmail { get; set; }

    [ModelProperty("CustomerPhone")] public string? CustomerPhone { get; set; }

    [ModelProperty("Transaction")] public string? TransactionRefId { get; set; }

    [ModelProperty("InitialTransaction")] public string? InitialTransactionRefId { get; set; }

    [ModelProperty("TransactionId")] public override string? TransactionId { get; set; }

    [ModelProperty("ResultCommand")] public string? ResultCommand { get; set; }
}

/// <summary>
/// One transaction row from a list, mapping short wire names such as "TID", "MID", "RRN" and "STAN"
/// onto TransactionDetails.
/// </summary>
public class WebECRTransactionForListResponse : TransactionDetails, IResponseStatus
{
    [ModelProperty("Id")] public string Id { get; set; }

    [ModelProperty("TxnType")] public int TxnType { get; set; }

    [ModelProperty("Timestamp")] public string Timestamp { get; set; }

    [ModelProperty("VoidTimestamp")] public override string? VoidTimestamp { get; set; }

    [ModelProperty("CardPAN")] public string? CardPAN { get; set; }

    [ModelProperty("Approved")] public override bool Approved { get; set; }

    [ModelProperty("Voided")] public override bool Voided { get; set; }

    [ModelProperty("STAN")] public override int STAN { get; set; }

    [ModelProperty("BatchNumber")] public override int BatchNumber { get; set; }

    [ModelProperty("TID")] public override string TerminalId { get; set; }

    [ModelProperty("MID")] public override string MID { get; set; }

    [ModelProperty("Amount")] public decimal Amount { get; set; }

    [ModelProperty("TipAmount")] public decimal? TipAmount { get; set; }

    [ModelProperty("CashbackAmount")] public override int CashbackAmount { get; set; }

    [ModelProperty("LoyaltyRedemptionAmount")]
    public override int LoyaltyRedemptionAmount { get; set; }

    [ModelProperty("Instalments")] public int? Instalments { get; set; }

    [ModelProperty("RRN")] public override string? RRN { get; set; }

    [ModelProperty("AuthCode")] public string? AuthCode { get; set; }

    [ModelProperty("OriginalRRN")] public override string? OriginalRRN { get; set; }

    [ModelProperty("OriginalAuthCode")] public override string? OriginalAuthCode { get; set; }

    [ModelProperty("CurrencyCode")] public int CurrencyCode { get; set; }

    [ModelProperty("CustomerReference")] public string? CustomerReference { get; set; }

    /// <summary>
    /// Reports Completed for every row, whatever Approved or Voided hold, so those flags must be
    /// read separately.
    /// </summary>
    public RequestStatusEnum GetStatus() => RequestStatusEnum.Completed;
}

public class TODO_WebECRTerminalsResponse
{
    public required string id { get; set; }
    public required string TerminalID { get; set; }
    public required string Merchant { get; set; }
    public required string Acquirer { get; set; }
}

//////

[WebECRProvider("token/", APISchemaKind.ResponseModel)]
public class WebECRTokenResponse : ITokenResponse
{
    /// <summary>
    /// "access" and "refresh" carry the two tokens, and "expires_in" carries the lifetime in
    /// seconds.
    /// </summary>
    [ModelAttributesAPI("access")]
    public string? Token { get; set; }

    [ModelAttributesAPI("refresh")]
    public string? RefreshToken { get; set; }

    [ModelAttributesAPI("expires_in")]
    public int? ExpiresInSeconds { get; set; }

    [ModelAttributesAPI("scope")]
    public string Scope { get; set; }

    /// <summary>
    /// Defaults to Bearer, so a response with no token_type still yields bearer authorization.
    /// </summary>
    [ModelAttributesAPI("token_type")]
    public AuthorizationTypes AuthType { get; set; } = AuthorizationTypes.Bearer;

    public string Message { get; set; }
    /// <summary>
    /// Returns this same instance typed as the interface; no copy is made.
    /// </summary>
    public ITokenResponse As() => this;
}

[WebECRProvider("terminal/", APISchemaKind.RequestModel)]
public class WebECRPosDeviceRequest : PosDeviceRequestBase, IPosRequest
{
    /// <summary>
    /// Casts StatusId with the null-forgiving operator. Reading this while StatusId is null throws
    /// InvalidOperationException, so it is only meaningful once a status is known.
    /// </summary>
    public PosDeviceStatusEnum DeviceStatusCode => (PosDeviceStatusEnum)StatusId!;

    [ModelAttributesAPI("statusId")]
    public int? StatusId { get; set; }

    [ModelAttributesAPI("sourceCode")]
    public string? SourceCode { get; set; }

    public string? RequestId { get; set; }
}

/// <summary>
/// Maps the provider's terminal record onto POSTerminal: "Id" becomes SourceCode, "TerminalID"
/// becomes TerminalId, and "FriendlyName" becomes CashRegisterId.
/// </summary>
[WebECRProvider("terminal/", APISchemaKind.ResponseModel)]
public class WebECRPosDeviceResponse : POSTerminal
{
    public WebECRPosDeviceResponse() : base() {}
    /// <summary>
    /// Passes the NSP through to POSTerminal; the parameterless form uses the base constructor's
    /// default.
    /// </summary>
    public WebECRPosDeviceResponse(PaymentsNSPsEnum nsp) : base(nsp) {}

    [ModelAttributesAPI("Id")]
    public override string SourceCode { get; set; }

    [ModelAttributesAPI("TerminalID")]
    public override string TerminalId { get; set; }

    [ModelAttributesAPI("FriendlyName")]
    public override string CashRegisterId { get; set; }

    [ModelAttributesAPI("TerminalType")]
    public int? TerminalType { get; set; }

    [ModelAttributesAPI("Merchant")]
    public int Merchant { get; set; }

    [ModelAttributesAPI("Acquirer")]
    public int Acquirer { get; set; }

    [ModelAttributesAPI("Locked")]
    public bool Locked { get; set; }

    [ModelAttributesAPI("CurrentBatchNumber")]
    public int? CurrentBatchNumber { get; set; }
}
