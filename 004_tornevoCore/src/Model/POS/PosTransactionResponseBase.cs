/*
 * Base shape for a point-of-sale transaction response. Subclasses map their own status into
 * RequestStatusEnum through GetStatus. The shared properties carry amounts, card and authorization
 * data, tax-authority references, and the current and initial transaction details.
 */
using tornevo.Core.API;
using tornevo.Core.API.External.POS.WebECR.Model;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace tornevo.Core.Model.POS
{
    public abstract class PosTransactionResponseBase : IPosTransactionResponse
    {
        public virtual bool IsPreloadTransaction { get; set; }
        public virtual int RequestStatus { get; set; }

        public abstract API.RequestStatusEnum GetStatus();

        /// <summary>
        /// True only when GetStatus returns Completed, and any other status reads as failure, so
        /// subclasses decide success entirely through their GetStatus mapping.
        /// </summary>
        public virtual bool IsSuccessful
        {
            get
            {
                return GetStatus() == API.RequestStatusEnum.Completed;
            }
        }

        public virtual string RequestId { get; set; }
        public virtual string TransactionId { get; set; }
        public virtual string AmountEncoded { get; set; }
        public virtual decimal Amount { get; set; }
        public virtual string AuthorizationCode { get; set; }
        public virtual string MaskedPan { get; set; }
        public virtual DateTime? TransactionDateTime { get; set; }
        public virtual string Message { get; set; }
        public virtual string AadeProviderTransactionId { get; set; }
        public virtual string AadeECRTokenTransactionId { get; set; }
        public virtual Dictionary<string, object> AdditionalParameters { get; set; }
        public virtual decimal? TipAmount { get; set; }
        public string TipAmountEncoded { get; set; }

        public virtual TransactionDetails Transaction { get; set; }
        public virtual TransactionDetails InitialTransaction { get; set; }

        protected PosTransactionResponseBase()
        {
            // Starts empty so callers can add parameters without a null check, unless something
            // later assigns null.
            AdditionalParameters = new Dictionary<string, object>();
        }
    }
}
