/*
 * Defines the fields that a point-of-sale payment session response carries as a storable item:
 * transaction identifiers, amounts, card and terminal details, the abort outcome and display
 * flags, plus a typed error lookup. An extension method picks the transaction id from the two
 * identifier properties.
 */
using tornevo.Core.API;
using tornevo.Core.API.Storage;
using tornevo.Core.External.POS;
using System;
using System.Collections.Generic;

namespace tornevo.Core.External.POS
{
    public interface ISessionResponse:IStoreItem
    {
        Dictionary<string, object> AdditionalParameters { get; set; }
        string AadeECRTokenTransactionId { get; set; }
        string AadeProviderTransactionId { get; set; }
        /// <summary>
        /// AbortOperation, AbortSuccess and AbortTime are nullable, so an unset value stays
        /// distinct from false or from a recorded time.
        /// </summary>
        bool? AbortOperation { get; set; }
        bool? AbortSuccess { get; set; }
        DateTime? AbortTime { get; set; }
        string Aid { get; set; }
        string ApplicationLabel { get; set; }
        string AuthorizationCode { get; set; }
        decimal AuthorizedAmount { get; set; }
        string CashRegisterId { get; set; }
        string CurrencyCode { get; set; }
        string CustomerTrns { get; set; }
        /// <summary>
        /// EventDescription and Status, unlike the other properties, have no setter on this
        /// interface.
        /// </summary>
        string EventDescription { get; }
        int EventId { get; set; }
        int? Installments { get; set; }
        bool IsSuccessful { get; set; }
        string MaskedPan { get; set; }
        string MerchantReference { get; set; }
        string Message { get; set; }
        string OrderCode { get; set; }
        string PanEntryMode { get; set; }
        bool Preauth { get; set; }
        int? ReferenceNumber { get; set; }
        string RequestId { get; set; }
        long? RetrievalReferenceNumber { get; set; }
        string ShortOrderCode { get; set; }
        bool ShowReceipt { get; set; }
        bool ShowTransactionResult { get; set; }
        RequestStatusEnum Status { get; }
        string TerminalId { get; set; }
        string Tid { get; set; }
        int TipAmount { get; set; }
        DateTime? TransactionDateTime { get; set; }
        int? TransactionTypeId { get; set; }
        string VerificationMethod { get; set; }

        (int Code, T resp, string descr)? GetError<T>() where T : class;
    }

    public static class SessionResponseExtensions
    {
        /// <summary>
        /// The ECR token id takes precedence; the provider id is used only when the token id is
        /// null, and the result is null when both are. (An extension: .NET Framework runs no
        /// default interface members.)
        /// </summary>
        public static string TransactionId(this ISessionResponse response) => response.AadeECRTokenTransactionId ?? response.AadeProviderTransactionId;
    }
}
