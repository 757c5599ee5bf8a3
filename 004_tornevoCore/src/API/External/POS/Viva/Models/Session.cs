using tornevo.Core.Model.POS.External;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ISessionResponse = tornevo.Core.External.POS.ISessionResponse;
using tornevo.Core.ORM.Model.AADE.B2G;

namespace tornevo.Core.API.External.POS.Viva.Models
{
    /// <summary>
    /// Stored session result from a card terminal. Status is derived from IsSuccessful and EventId,
    /// and the store key combines the terminal and request ids.
    /// </summary>
    public class SessionResponse : Storage.StoreItemBase, IResponseStatus, ISessionResponse
    {
        /// <summary>
        /// Each instance gets a fresh GUID as its store id and the current configured time, so two
        /// responses for the same request are separate stored items.
        /// </summary>
        public SessionResponse() : base("VivaSessionResponse", Guid.NewGuid().ToString(), Configuration.Now) { }

        #region [Documented Properties]

        /// <summary>
        /// The parsed requestId when available.
        /// </summary>
        [ORM.Model.ModelProperty("sessionId")]
        public string RequestId { get; set; }

        /// <summary>
        /// The TerminalId
        /// </summary>
        [ORM.Model.ModelProperty("terminalId")]
        public string TerminalId { get; set; }

        /// <summary>
        /// The optional CashRegisterId
        /// </summary>
        [ORM.Model.ModelProperty("cashRegisterId")]
        public string CashRegisterId { get; set; }

        /// <summary>
        /// The authorized transaction amount
        /// </summary>
        [ORM.Model.ModelProperty("amount")]
        public decimal AuthorizedAmount { get; set; }

        /// <summary>
        /// The currency for the authorized transaction. 978 -> EUR
        /// </summary>
        [ORM.Model.ModelProperty("currencyCode")]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// String that describes the reason of the payment
        /// </summary>
        [ORM.Model.ModelProperty("merchantReference")]
        public string MerchantReference { get; set; }

        /// <summary>
        /// Optional ID designated by the Partner that comes as a reference after its successful interaction with Viva's wallet software developers kit.
        /// A field that the POS provider will use after completion of an order to associate a client reference ID to a specific transaction
        /// </summary>
        [ORM.Model.ModelProperty("clientTransactionId")]
        public string ClientTransactionId { get; set; }

        /// <summary>
        /// Optional custom-defined text
        /// </summary>
        [ORM.Model.ModelProperty("customerTrns")]
        public string CustomerTrns { get; set; }

        /// <summary>
        /// Optional integer in cents that encodes the tip from a previously made sale:
        /// Example: if a sale of 1.30 EUR was made, use this field to enter the tip
        /// (part of the change up to the full sale) as 50 cents.
        /// </summary>
        [ORM.Model.ModelProperty("tipAmount")]
        public int TipAmount { get; set; }

        /// <summary>
        /// Raw value of the "aid" field, kept alongside ApplicationLabel, which carries the card
        /// application label.
        /// </summary>
        [ORM.Model.ModelProperty("aid")]
        public string Aid { get; set; }

        /// <summary>
        /// Default it is false. Set it to true to view the transaction result screen at the end of the payment on the handheld, so the person who pays sees it.
        /// </summary>
        [ORM.Model.ModelProperty("showTransactionResult")]
        public bool ShowTransactionResult { get; set; }

        /// <summary>
        /// Use this flag to tell the app whether to print the transaction receipt or not. If false, the finish button will appear only at the end of the payment to avoid printing the customer receipt.
        /// </summary>
        [ORM.Model.ModelProperty("showReceipt")]
        public bool ShowReceipt { get; set; }

        /// <summary>
        /// If transaction is successful
        /// </summary>
        [ORM.Model.ModelProperty("success")]
        public bool IsSuccessful { get; set; }

        /// <summary>
        /// Viva's Wallet API or hardware error code. Success equals 0.
        /// [NBG Error Codes](https: //dev.viva.com/pos-end-to-end-solutions/cloud/nbg-error-code-on-ecr-callback/)
        /// </summary>
        [ORM.Model.ModelProperty("eventId")]
        public int EventId { get; set; }

        /// <summary>
        /// Viva's Wallet API or hardware error code. Success equals 0.
        /// [NBG Error Codes](https: //dev.viva.com/pos-end-to-end-solutions/cloud/nbg-error-code-on-ecr-callback/)
        /// </summary>
        public VivaAPIErrorId? VivaAPIErrorId => Enum.IsDefined(typeof(VivaAPIErrorId), EventId)
                ? (VivaAPIErrorId)EventId : (VivaAPIErrorId?)null;

        /// <summary>
        /// Event error description
        /// </summary>
        public string EventDescription => VivaAPIErrorId?.GetAlternativeDescription()?.alternativeDescription ?? VivaAPIErrorId?.GetDescription().description ?? "Unknown error";

        /// <summary>
        /// Convenience method to get the error id defined as the specified enum type. If failed, returns null.
        /// </summary>
        public (int Code, T resp, string descr)? GetError<T>() where T : class => VivaAPIErrorId is T errEnm
                ? (EventId, errEnm, EventDescription) : ((int Code, T resp, string descr)?)null;

        ///// <summary>
        ///// Returns the aadeTransactionId for the transaction (if invoicing providers are enabled on your account).
        ///// </summary>
        [ORM.Model.ModelProperty("aadeTransactionId")]
        public string AadeProviderTransactionId { get; set; }

        ///// <summary>
        ///// This value contains the sent signed token that can be used on the tax authority when needed, Please pass it as it is (Byte[] encoding of the structured token).
        ///// </summary>
        public string AadeECRTokenTransactionId { get; set; }

        /// <summary>
        /// Bank's authorisation code
        /// </summary>
        [ORM.Model.ModelProperty("authorizationId")]
        public string? AuthorizationCode { get; set; }

        /// <summary>
        /// Bank's authorisation code
        /// </summary>
        [ORM.Model.ModelProperty("authorisationCode")]
        public string AuthorisationCode { get; set; }

        /// <summary>
        /// TransactionId of the completed sale
        /// </summary>
        [ORM.Model.ModelProperty("transactionId")]
        public string TransactionId { get; set; }

        /// <summary>
        /// The type of transaction 128 -> Sale 2 -> CancelSale
        /// </summary>
        [ORM.Model.ModelProperty("transactionTypeId")]
        public int? TransactionTypeId { get; set; }

        /// <summary>
        /// _Api_: 12-digits string.
        ///  Unique identifier assigned by bank, show in receipt
        /// </summary>
        [ORM.Model.ModelProperty("retrievalReferenceNumber")]
        public long? RetrievalReferenceNumber { get; set; }

        /// <summary>
        /// Unique identifier assigned by bank
        /// </summary>
        [ORM.Model.ModelProperty("rrn")]
        public long? RetrievalReferenceNumber2 { get; set; }

        /// <summary>
        /// The card reading method
        /// </summary>
        [ORM.Model.ModelProperty("panEntryMode")]
        public string? PanEntryMode { get; set; }

        /// <summary>
        /// The AID of the selected card, or manual, if the card was entered manually
        /// </summary>
        [ORM.Model.ModelProperty("applicationLabel")]
        public string? ApplicationLabel { get; set; }

        /// <summary>
        /// The masked PAN
        /// </summary>
        [ORM.Model.ModelProperty("primaryAccountNumberMasked")]
        public string MaskedPan { get; set; }

        /// <summary>
        /// The date/time for when the transaction was processed by the bank
        /// </summary>
        [ORM.Model.ModelProperty("transactionDateTime")]
        public DateTime? TransactionDateTime { get; set; }

        /// <summary>
        /// The bank date as the raw text of "transactionDate". TransactionDateTime holds the typed
        /// value from "transactionDateTime".
        /// </summary>
        [ORM.Model.ModelProperty("transactionDate")]
        public string? TransactionDateTime2
        {
            get; set;
        }

        /// <summary>
        /// Turns a trailing offset written after a space into an ISO-style offset before parsing.
        /// For example "2024-01-01T10:00:00 03:00" becomes "...10:00:00+03:00", and " -02:00"
        /// becomes "+-02:00". Text without a trailing "dd:dd" is returned unchanged.
        /// </summary>
        public static string FixTimezoneOffset(string input)
        {
            // Replace the space before a trailing "03:00"-style offset with "+"
            return Regex.Replace(input, @" ([+-]?\d{2}:\d{2})$", "+$1");
        }

        /// <summary>
        /// Null when the sale had no loyalty program involvement.
        /// </summary>
        [ORM.Model.ModelProperty("loyaltyInfo")]
        public LoyaltyInfo? LoyaltyInfo { get; set; }

        /// <summary>
        /// The verification method 
        /// </summary>
        [ORM.Model.ModelProperty("verificationMethod")]
        public string VerificationMethod { get; set; }
        /// <summary>
        /// Alpha-numeric, 8-character string that uniquely identifies the terminal used to perform the payment transaction
        /// </summary>
        [ORM.Model.ModelProperty("tid")]
        public string? Tid { get; set; }

        /// <summary>
        /// Raw "shortOrderCode" value, kept as text.
        /// </summary>
        [ORM.Model.ModelProperty("shortOrderCode")]
        public string? ShortOrderCode { get; set; }

        /// <summary>
        /// Null when the response carries no installment count.
        /// </summary>
        [ORM.Model.ModelProperty("installments")]
        public int? Installments { get; set; }

        /// <summary>
        /// Message from bank
        /// </summary>
        [ORM.Model.ModelProperty("message")]
        public string Message { get; set; }

        /// <summary>
        /// Installments that needed for a Preauth
        /// </summary>
        [ORM.Model.ModelProperty("preauth")]
        public bool Preauth { get; set; }

        /// <summary>
        /// Transaction id for the bank to track this transaction
        /// </summary>
        [ORM.Model.ModelProperty("referenceNumber")]
        public int? ReferenceNumber { get; set; }

        /// <summary>
        /// Unique id that represents the transaction (please note that this is different than the transactionId)
        /// </summary>
        [ORM.Model.ModelProperty("orderCode")]
        public string OrderCode { get; set; }

        /// <summary>
        /// The Dynamic Currency Conversion details for the transaction (if provided)
        /// </summary>
        [ORM.Model.ModelProperty("dccDetails")]
        public DccDetails DccDetails { get; set; }

        /// <summary>
        /// Returns abortOperation param that is provided in the session object on abort
        /// </summary>
        [ORM.Model.ModelProperty("abortOperation")]
        public bool? AbortOperation { get; set; }

        /// <summary>
        /// Returns abortSuccess param that is provided in the session object on abort
        /// </summary>
        [ORM.Model.ModelProperty("abortSuccess")]
        public bool? AbortSuccess { get; set; }

        /// <summary>
        /// Returns abortAckTime param that is provided in the session object on abort
        /// </summary>
        [ORM.Model.ModelProperty("abortAckTime")]
        public DateTime? AbortTime { get; set; }

        /// <summary>
        /// Not mapped to any field, so it is filled only by code that sets it directly.
        /// </summary>
        public Dictionary<string, object> AdditionalParameters { get; set; }

        #endregion [Documented Properties]

        /// <summary>
        /// The session's status for IResponseStatus (the poll for its result reads it): the same value as Status.
        /// </summary>
        public RequestStatusEnum GetStatus() => Status;
        /// <summary>
        /// A success flag wins. Otherwise an EventId that matches a known error code means Failed,
        /// and any other code, including an unknown non-zero one, leaves the session Pending.
        /// </summary>
        public RequestStatusEnum Status => IsSuccessful ? RequestStatusEnum.Completed : VivaAPIErrorId.HasValue ?
            RequestStatusEnum.Failed : RequestStatusEnum.InProgress;

        /// <summary>
        /// Store signature key, for example terminal "T1" and request "R9" give "T1-R9". If either
        /// id is null, that part is just empty.
        /// </summary>
        public override string ItemSignatureId => TerminalId + "-" + RequestId;
    }

    /// <summary>
    /// Loyalty breakdown of a payment. The amounts are integers as received, with no unit
    /// conversion applied here.
    /// </summary>
    public class LoyaltyInfo
    {
        [ORM.Model.ModelProperty("merchantId")]
        public string? MerchantId { get; set; }
        [ORM.Model.ModelProperty("terminalId")]
        public string? TerminalId { get; set; }
        [ORM.Model.ModelProperty("paymentAmount")]
        public int PaymentAmount { get; set; }
        [ORM.Model.ModelProperty("redemptionAmount")]
        public int RedemptionAmount { get; set; }
        [ORM.Model.ModelProperty("finalAmount")]
        public int FinalAmount { get; set; }
        [ORM.Model.ModelProperty("programId")]
        public int ProgramId { get; set; }
        [ORM.Model.ModelProperty("logoUrl")]
        public string? LogoUrl { get; set; }
        [ORM.Model.ModelProperty("nbgProgramDetails")]
        public NbgProgramDetails? NbgProgramDetails { get; set; }
    }

    /// <summary>
    /// Points balances reported by the loyalty program, taken as they arrive with no consistency
    /// check between them.
    /// </summary>
    public class NbgProgramDetails
    {
        [ORM.Model.ModelProperty("packetNo")]
        public string? PacketNo { get; set; }
        [ORM.Model.ModelProperty("transactionNo")]
        public string? TransactionNo { get; set; }
        [ORM.Model.ModelProperty("pointsCollected")]
        public int PointsCollected { get; set; }
        [ORM.Model.ModelProperty("pointsRedeemed")]
        public int PointsRedeemed { get; set; }
        [ORM.Model.ModelProperty("pointsPrevBalance")]
        public int PointsPrevBalance { get; set; }
        [ORM.Model.ModelProperty("pointsNewBalance")]
        public int PointsNewBalance { get; set; }
        [ORM.Model.ModelProperty("extraMessage")]
        public string? ExtraMessage { get; set; }
    }

    /// <summary>
    /// Dynamic currency conversion figures. They are doubles, unlike the decimal AuthorizedAmount,
    /// so they carry floating-point rounding.
    /// </summary>
    public class DccDetails
    {
        [ORM.Model.ModelProperty("amount")]
        public double Amount { get; set; }

        [ORM.Model.ModelProperty("currency")]
        public string Currency { get; set; }

        [ORM.Model.ModelProperty("exchangeRate")]
        public double ExchangeRate { get; set; }

        [ORM.Model.ModelProperty("markup")]
        public double Markup { get; set; }
    }
}
