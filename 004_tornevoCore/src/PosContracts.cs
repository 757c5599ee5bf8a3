/*
 * Shared POS contracts: binding and token status codes, two transaction-type numberings, and
 * interfaces for signature providers, credential context and transaction responses.
 */
using System;
using System.Collections.Generic;
using tornevo.Core.API;
using tornevo.Core.API.External;
using tornevo.Core.API.External.POS;
using tornevo.Core.Model.POS;
using Tlk.API.Licensing;

/// <summary>
/// Inactive is -1 and Unkown is 0, so an uninitialized value reads as Unkown. The pairing statuses
/// start at 10.
/// </summary>
public enum BindingStatus : int
{
    Unkown = 0,
    Inactive = -1,
    Active = 1,
    MacKeyReady = 2,
    MacKeyError = 3,
    NeedToCloseDay = 4,
    // Pairing of an EFTPOS terminal with the fiscal box (AlgoBoxManager).
    Paired = 10,
    VerificationFailed = 11,
    Unpaired = 12,
    AlreadyPaired = 13,
    KeysExchangeFailed = 14,
}

/// <summary>
/// These numbers differ from EftTransType_IssueToken, e.g. Sale is 0 here but 1 there, and Refund
/// is 2 here but 6 there. Casting one enum to the other changes the meaning.
/// </summary>
public enum EftPosTransactionType_JSON : int
{
    Sale = 0,
    SaleInstallments = 1,
    Refund = 2,
    Cancel = 3,
    PreApproval = 4,
    MailOrder = 5,
}

/// <summary>
/// Numbering starts at 1, so the default value 0 matches no member.
/// </summary>
public enum EftTransType_IssueToken : int
{
    Sale = 1,
    PreInstallment = 2,
    PreApproval = 3,
    MailOrder = 4,
    RegReceipt = 5,
    Refund = 6,
    Void = 7,
}

/// <summary>
/// Issued is 0, so a new or default token status reads as Issued.
/// </summary>
public enum TokenStatus : int
{
    Issued = 0,
    Completed = 1,
    Cancelled = 2,
    Error = 3,
}

public interface IInvoicingProvider
{
    ProvidersInvoicingEnum? InvoicingProvider { get; set; }
    IProviderSignatureConfig SignatureConfig { get; set; }
    void GenerateSignature(IPosTransactionRequest request, ProvidersInvoicingEnum invoicingProvider);
    /// <summary>
    /// The payment signature token is optional and defaults to null.
    /// </summary>
    void SetProviderSignatureData(IPosTransactionRequest request, ProvidersInvoicingEnum invoicingProvider, IPaymentSignatureToken paymentSignatureToken = null);
}

public interface IPosContext
{
    AppCredentials CredentialsAuth { get; }
    AppCredentials Credentials { get; }
    /// <summary>
    /// apiStage is optional and defaults to null.
    /// </summary>
    void SetCredentials(AppCredentials credentials, StageEnum? apiStage = null);
    AppCredentials GetCredentials(ServiceKindEnum serviceKind);
    StageEnum APIStage { get; }
}

public interface IPosISVRelatedRequest
{
    string MerchantId { get; set; }
}

public interface IPosResponse
{
    string Message { get; set; }
}

public interface IPosTransactionResponse : IPosResponse
{
    bool IsSuccessful { get; }
    string RequestId { get; set; }
    string TransactionId { get; set; }
    string AmountEncoded { get; set; }
    decimal Amount { get; set; }
    decimal? TipAmount { get; set; }
    string TipAmountEncoded { get; set; }
    string AuthorizationCode { get; set; }
    string MaskedPan { get; set; }
    DateTime? TransactionDateTime { get; set; }
    /// <summary>
    /// Holds values that have no typed property, keyed by name.
    /// </summary>
    Dictionary<string, object> AdditionalParameters { get; set; }
}

public interface IPreloadRequest
{
    string RequestId { get; set; }
}
