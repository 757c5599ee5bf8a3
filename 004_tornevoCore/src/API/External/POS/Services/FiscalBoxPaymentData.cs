/*
 * Holds the provider signature data and optional payment token passed to the constructor, which
 * alone sets them; IsPreloadTransaction remains settable by callers.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.Model.POS;

namespace tornevo.Core.API.External.POS.Services
{
	public class FiscalBoxPaymentData : ISignPaymentData
	{
		public FiscalBoxPaymentData(ProviderSignatureData providerSignatureData, PaymentToken? paymentToken)
		{
            ProviderSignatureData = providerSignatureData;
            PaymentToken = paymentToken;
		}

		public ProviderSignatureData ProviderSignatureData { get; private set; }

		public PaymentToken? PaymentToken { get; private set; }

		public bool IsPreloadTransaction { get; set; }

		public string Uid { get; }
	}
}
