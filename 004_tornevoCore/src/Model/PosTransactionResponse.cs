/*
 * Carries the outcome of a POS transaction as settable properties, holding both the amount and the
 * tip as a decimal and as an encoded string.
 */
using tornevo.Core.API.External.POS;
using System;
using System.Collections.Generic;

namespace tornevo.Core.Model
{
    public class PosTransactionResponse : IPosTransactionResponse
    {
        public bool IsSuccessful { get; set; }
        public string RequestId { get; set; }
        public string TransactionId { get; set; }
        public string AmountEncoded { get; set; }
        public decimal Amount { get; set; }
        public string AuthorizationCode { get; set; }
        public string MaskedPan { get; set; }
        public DateTime? TransactionDateTime { get; set; }
        public string Message { get; set; }
        public string AadeTransactionId { get; set; }
        /// <summary>
        /// Not initialised here, so it stays null until a caller assigns it.
        /// </summary>
        public Dictionary<string, object> AdditionalParameters { get; set; } 
        public decimal? TipAmount { get; set; }

        public string TipAmountEncoded { get; set; }
    }
}
