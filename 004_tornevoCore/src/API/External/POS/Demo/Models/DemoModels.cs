/*
 * Defines the simulated provider's data models: a token response and a sale response whose
 * properties are paired with external field names through ModelAttributes and with endpoint paths
 * through the DemoProvider attribute, a session record held in a store, a sale request, and an
 * empty mapping type. DemoApiService fills the token and transaction responses directly, while its
 * session queries read ISessionResponse items from a demo manager's store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using tornevo.Core.API.Storage;
using tornevo.Core.External.POS;
using tornevo.Core.Model;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests;

namespace tornevo.Core.API.External.POS.Demo.Models
{
    /// <summary>
    /// Demo provider token response that returns a mock access token
    /// </summary>
    [DemoProvider("/connect/token", APISchemaKind.JSON)]
    public class DemoTokenResponse : ITokenResponse
    {
        /// <summary>
        /// Each ModelAttributes name is the external field paired with the property; here Token
        /// goes with access_token.
        /// </summary>
        [ModelAttributes("access_token")]
        public string Token { get; set; }
        
        [ModelAttributes("expires_in")]
        public int? ExpiresInSeconds { get; set; }
        
        [ModelAttributes("token_type")]
        public AuthorizationTypes AuthType { get; set; }
        
        [ModelAttributes("scope")]
        public string Scope { get; set; }
        
        /// <summary>
        /// Message has no ModelAttributes, so it has no external field name.
        /// </summary>
        public string Message { get; set; }
        
        /// <summary>
        /// Returns the same instance typed as the interface, with no copy.
        /// </summary>
        public ITokenResponse As() => this;
    }

    /// <summary>
    /// Demo provider transaction response that mimics a successful payment
    /// </summary>
    [DemoProvider("/transactions:sale", APISchemaKind.JSON)]
    public class DemoPosTransactionResponse : PosTransactionResponseBase
    {
        [ModelAttributes("success")]
        public override bool IsSuccessful { get; }
        
        /// <summary>
        /// The provider's sessionId field is paired with RequestId, so in this model the session id
        /// and the request id are one value.
        /// </summary>
        [ModelAttributes("sessionId")]
        public override string RequestId { get; set; }
        
        [ModelAttributes("transactionId")]
        public override string TransactionId { get; set; }
        
        [ModelAttributes("amount")]
        public override string AmountEncoded { get; set; }
        
        [ModelAttributes("primaryAccountNumberMasked")]
        public override string MaskedPan { get; set; }
        
        [ModelAttributes("transactionDateTime")]
        public override DateTime? TransactionDateTime { get; set; }
        
        [ModelAttributes("message")]
        public override string Message { get; set; }
        
        /// <summary>
        /// Only code in this assembly can set Status; DemoApiService sets it to Completed and
        /// GetStatus reports it unchanged.
        /// </summary>
        public RequestStatusEnum Status { get; internal set; }

        public override RequestStatusEnum GetStatus() => Status;
    }

    /// <summary>
    /// Demo session response for tracking transactions
    /// </summary>
    public class DemoSessionResponse : StoreItemBase, ISessionResponse
    {
        /// <summary>
        /// Plain settable properties; the item holds whatever the caller assigns, with no
        /// validation.
        /// </summary>
        public string RequestId { get; set; }
        public bool IsSuccessful { get; set; }
        public string TransactionId { get; set; }
        public decimal AuthorizedAmount { get; set; }
        public RequestStatusEnum Status { get; set; }
        public Dictionary<string, object> AdditionalParameters { get; set; }
        public bool? AbortOperation { get; set; }
        public bool? AbortSuccess { get; set; }
        public DateTime? AbortTime { get; set; }
        public string Aid { get; set; }
        public string ApplicationLabel { get; set; }
        public string AuthorizationCode { get; set; }
        public string CashRegisterId { get; set; }
        public string CurrencyCode { get; set; }
        public string CustomerTrns { get; set; }
        /// <summary>
        /// Computed on each read, e.g. RequestId "R7" gives "Event for session R7".
        /// </summary>
        public string EventDescription => "Event for session " + RequestId;
        public int EventId { get; set; }
        public int? Installments { get; set; }
        public string MaskedPan { get; set; }
        public string MerchantReference { get; set; }
        public string Message { get; set; }
        public string OrderCode { get; set; }
        public string PanEntryMode { get; set; }
        public bool Preauth { get; set; }
        public string ProviderTransactionId { get; set; }
        public string AadeECRTokenTransactionId { get; set; }
        public string AadeProviderTransactionId { get; set; }
        public int? ReferenceNumber { get; set; }
        public long? RetrievalReferenceNumber { get; set; }
        public string ShortOrderCode { get; set; }
        public bool ShowReceipt { get; set; }
        public bool ShowTransactionResult { get; set; }
        public string TerminalId { get; set; }
        public string Tid { get; set; }
        public int TipAmount { get; set; }
        public DateTime? TransactionDateTime { get; set; }
        public int? TransactionTypeId { get; set; }
        public string VerificationMethod { get; set; }
        /// <summary>
        /// Identifies the item in its store by terminal and request id, e.g. "T1" and "R7" give
        /// "T1-R7"; a null part becomes empty text, so a missing TerminalId gives "-R7".
        /// </summary>
        public override string ItemSignatureId => TerminalId + "-" + RequestId;
        
        public (int, T, string)? GetError<T>() where T : class
        {
            // Always reports no error.
            return null;
        }
    }

    /// <summary>
    /// Demo transaction request model
    /// </summary>
    [DemoProvider("/transactions:sale", APISchemaKind.XML)]
    public class DemoTransactionRequest : PosTransactionRequestBase
    {
        /// <summary>
        /// Plain overrides of the base request properties with no added logic; the attribute gives
        /// this request the same sale path as DemoPosTransactionResponse but the XML schema kind.
        /// </summary>
        public override string RequestId { get; set; }
        public override string TerminalId { get; set; }
        public override string AmountEncoded { get; set; }
        public override int CurrencyCode { get; set; }
        public override string MerchantReference { get; set; }
        public override string CashRegisterId { get; set; }
    }

    /// <summary>
    /// Demo provider mapping configuration
    /// </summary>
    public class DemoMapping : IPosMapping
    {
    }
}
