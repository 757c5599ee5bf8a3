/*
 * Carries what a payment-signature request returns: the invoice uid, the payment token and the
 * provider signature data.
 */
using tornevo.Core.Model.POS;

namespace tornevo.Core.ORM.Model
{
    public class ProviderServicePaymentResponse : ISignPaymentData
    {
        public string Uid { get; set; }
        public PaymentToken PaymentToken { get; set; }
        public ProviderSignatureData ProviderSignatureData { get; set; }
        public bool IsPreloadTransaction { get; set; }
    }
}
