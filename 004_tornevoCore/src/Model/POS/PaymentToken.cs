/*
 * Holds a payment signature with its timestamp, amount and invoicing provider. Built from an ECR
 * token, the provider is fixed to FHMAS and the token's text becomes both signature and clear
 * text. The explicit constructor takes every value and leaves ECRToken null.
 */
using System;
using tornevo.Core.API.External;
using tornevo.Core.API.External.POS;
using tornevo.Core.ORM.Model;
using tornevo.Core.ProviderService.NSPs.Raiffeisen.Box;

namespace tornevo.Core.Model.POS
{
    public class PaymentToken : IPaymentSignatureToken
    {
        public PaymentToken()
        {
        }
        public PaymentToken(EcrToken ecrToken, decimal amount)
        {
            this.Timestamp = new(ecrToken.TransactionDateTime);
            this.Provider = ProvidersInvoicingEnum.FHMAS;
            this.Signature = ecrToken.TextValue;
            this.SignatureClearText = ecrToken.TextValue;
            this.Amount = amount;
            this.ECRToken = ecrToken;
        }
        public PaymentToken(ProvidersInvoicingEnum provider, string signature, string signatureClearText, DateTime timestamp, decimal amount)
        {
            // Converting a DateTime to DateTimeOffset takes its offset from the value's Kind: UTC
            // gets zero, while Local or Unspecified get the machine's local offset.
            this.Timestamp = new(timestamp);
            this.Provider = provider;
            this.Signature = signature;
            this.SignatureClearText = signatureClearText;
            this.Amount = amount;
        }
        public ProvidersInvoicingEnum? Provider { get; set; }
        public DateTimeOffset Timestamp { get; set; }
        public string Signature { get; set; }
        public string SignatureClearText { get; set; }
        public decimal Amount { get; set; }
        public EcrToken ECRToken { get; set; }
    }
}
