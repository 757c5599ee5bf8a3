/*
 * Models payment amounts and the state of a provider payment signature. PaymentInfo holds paid,
 * unpaid and pending amounts; PaymentPOSSummary derives these from invoice payments and maps them
 * to a SignatureStatus. PaymentSignatureInfo carries the signature fields for a payment and keeps
 * an ISignatureDetails object beside its SignatureDetails text. Its SetPaymentCommonStatus checks
 * the 24-hour expiry first, then whether amount, signature, transaction and mark are present.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace tornevo.Core.ORM.Model
{
    public class PaymentInfo
    {
        public PaymentInfo(PaymentMethodTypesEnum paymentMethodType, decimal amount_paid = decimal.Zero, decimal amount_unpaid = decimal.Zero, decimal amount_pending = decimal.Zero)
        {
            this.PaymentMethodType = paymentMethodType;
            this.amount_paid = amount_paid;
            this.amount_unpaid = amount_unpaid;
            this.amount_pending = amount_pending;
        }
        /// <summary>
        /// The setters are protected so that subclasses can fill in the amounts after the base
        /// constructor has run, as PaymentPOSSummary does.
        /// </summary>
        public PaymentMethodTypesEnum PaymentMethodType { get; protected set; }

        public decimal amount_paid { get; protected set; }
        public decimal amount_unpaid { get; protected set; }
        public decimal amount_pending { get; protected set; }
        public decimal amount_total { get => amount_paid + amount_unpaid + amount_pending; }
    }

    public class PaymentPOSSummary : PaymentInfo
    {
        private InvoicePayment[] pospayments;

        /// <summary>
        /// Sums amounts from the payment list, which must not be null. Pending covers the unpaid
        /// payments that already have a provider signature, so those amounts are also counted in
        /// amount_unpaid. Example: paid 10, unpaid 5 with a signature and unpaid 3 without gives
        /// paid 10, unpaid 8 and pending 5.
        /// </summary>
        public PaymentPOSSummary(InvoicePayment[] pospayments, PaymentMethodTypesEnum paymentMethodType) :
            base(paymentMethodType, decimal.Zero, decimal.Zero, decimal.Zero)
        {
            PaymentMethodType = paymentMethodType;

            this.pospayments = pospayments;
            this.amount_paid = pospayments.Where(x => x.Paid).Sum(x => x.Amount);
            this.amount_unpaid = pospayments.Where(x => !x.Paid).Sum(x => x.Amount);
            this.amount_pending = pospayments.Where(x => !x.Paid && x.ProviderSignatureExists).Sum(x => x.Amount);
        }

        /// <summary>
        /// Any pending amount gives AwaitingTransaction. Success requires nothing unpaid and
        /// something paid. Every other case, including an empty list or only unsigned unpaid
        /// payments, gives NotSigned.
        /// </summary>
        public SignatureStatus GetPaymentStatus()
        {
            if (amount_pending > 0) return SignatureStatus.AwaitingTransaction;
            else if (amount_unpaid == 0 && amount_paid > 0) return SignatureStatus.PaymentSucceded;

            return SignatureStatus.NotSigned;
        }
    }

    [ClassAttributes(IsApiProviderReady = false)]
    public class PaymentSignatureInfo : tornevo.Core.WebRequests.MyData.IResponseType
    {
        /// <summary>
        /// Runtime object set through SetSignatureDetails, separate from the SignatureDetails
        /// string property; changing one does not change the other.
        /// </summary>
        ISignatureDetails signatureDetails;

        public PaymentSignatureInfo() { }

        [ModelAttributesAPI]
        public tornevo.Core.WebRequests.MyData.ResponseTypeStatusCodeEnum StatusCode { get; set; }

        [ModelAttributesAPI]
        public string InvoiceMark { get; set; }
        public long InvoiceMarkLong
        {
            // Zero when InvoiceMark is null, empty, or not a whole number within the range of
            // long.
            get { return long.TryParse(this.InvoiceMark, out var value) ? value : 0; }
        }

        [ModelAttributesAPI]
        public string PaymentMethodMark { get; set; }
        public string statusCode { get => StatusCode.ToString(); }
        [ModelAttributesAPI]
        public string Author { get; set; }
        [ModelAttributesAPI]
        public DateTimeOffset CreationTimestamp { get; set; }
        [ModelAttributesAPI]
        public decimal PaymentAmount { get; set; }
        [ModelAttributesAPI]
        public string TerminalId { get; set; }
        [ModelAttributesAPI]
        public string TransactionId { get; set; }
        [ModelAttributesAPI]
        public string NSPType { get; set; }

        public string SourceName { get; set; }

        [ModelAttributes(ApiProvider = Core.ORM.APIProviderEnum.AO_Internal)]
        public string SignatureDetails { get; set; }
        [ModelAttributesAPI]
        public string Signature { get; set; }
        [ModelAttributesAPI]
        public string SignatureClearText { get; set; }

        public ISignatureDetails GetSignatureDetails()
        {
            return signatureDetails;
        }

        [ModelAttributesAPI]
        public SignatureStatus PaymentStatus { get; set; }
        [ModelAttributesAPI]
        public string PaymentStatusDetails { get; set; }

        public void SetSignatureDetails(ISignatureDetails value)
        {
            signatureDetails = value;
        }

        /// <summary>
        /// An expired or missing timestamp overrides everything else. Otherwise each argument left
        /// null falls back to the matching property before the status is computed.
        /// </summary>
        public void SetPaymentCommonStatus(string signature = null, string transactionId = null, decimal? amount = default, string paymentMethodMark = null)
        {
            var signatureexpiration = ValidatePOSSignatureExpiration(this);
            if (signatureexpiration != null)
            {
                PaymentStatus = SignatureStatus.SignatureExpired;
                PaymentStatusDetails = signatureexpiration.Message;
            }
            else
            {
                PaymentStatus = GetPaymentCommonStatus(signature ?? this.Signature, transactionId ?? this.TransactionId, amount ?? this.PaymentAmount, paymentMethodMark ?? this.PaymentMethodMark);
            }
        }

        /// <summary>
        /// Returns null while the signature is valid, otherwise a ResultItem giving the reason; a
        /// null info or a default timestamp counts as missing. Example: a signature created 25
        /// hours ago exceeds 24 hours and is reported expired. One exactly 24 hours old still
        /// passes, because the test is strictly greater than.
        /// </summary>
        public static ResultItem ValidatePOSSignatureExpiration(PaymentSignatureInfo info)
        {
            TimeSpan expiration = new TimeSpan(24, 0, 0);
            if (info == null || info.CreationTimestamp.Equals(default(DateTimeOffset)))
                return new ResultItem($"CreationTimestamp is missing.");
            else if (DateTimeOffset.Now - info.CreationTimestamp > expiration)
                return new ResultItem($"Signature is expired. {expiration.TotalHours} since creation.");
            return null;
        }

        /// <summary>
        /// Requires a positive amount and a signature, otherwise the result is NotSigned. Then a
        /// transaction id gives PaymentSucceded, or PaymentSuccededFinishedConfirmed when a payment
        /// method mark is also present; without a transaction id the result is AwaitingTransaction.
        /// Only null counts as missing, so empty strings count as present.
        /// </summary>
        public static SignatureStatus GetPaymentCommonStatus(string signature, string transactionId, decimal amount, string paymentMethodMark)
        {
            if (amount > decimal.Zero && signature != null)
            {
                if (transactionId != null)
                {
                    if (paymentMethodMark != null)
                        return SignatureStatus.PaymentSuccededFinishedConfirmed;
                    else
                        return SignatureStatus.PaymentSucceded;
                }
                else
                    return SignatureStatus.AwaitingTransaction;
            }
            return SignatureStatus.NotSigned;
        }
    }
}
