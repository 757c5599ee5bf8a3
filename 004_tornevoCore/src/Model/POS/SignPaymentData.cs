/*
 * Sign-payment data where only IsPreloadTransaction has a setter. The other properties are
 * get-only and assigned nowhere here, so they keep their defaults: null for references and 0 for
 * the enum.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.API.External;
using tornevo.Core.API.External.POS.WebECR.Model;
using tornevo.Core.API.External.POS;

namespace tornevo.Core.Model.POS
{
    public class SignPaymentData : ISignPaymentData
    {
        public SignPaymentData()
        {
        }

        public bool IsPreloadTransaction { get; set; }

        public ProviderData ProviderData { get; }

        public ProviderSignatureData ProviderSignatureData { get; }

        public ProvidersInvoicingEnum InvoicingProvider { get; }

        public PaymentToken PaymentToken { get; }

        public string Uid { get; }
    }
}
