/*
 * Binds an invoicing provider to signature material, either encoded up front from signature data
 * or taken later from a payment signature token. It also looks up the provider's attribute
 * metadata and its stage-specific public key.
 */
using tornevo.Core.API;
using tornevo.Core.API.External;
using tornevo.Core.API.External.POS;
using tornevo.Core.API.Utils;
using tornevo.Core.ProviderService.Interfaces;
using tornevo.Core.API.Utils.Security;

namespace tornevo.Core.Model.POS
{
    public class ProviderData : IProviderData
    {
        /// <summary>
        /// Chains to the provider-only constructor first, then encodes the signature data's array
        /// with the config's encoding, so SignatureData is ready before any token arrives.
        /// </summary>
        public ProviderData(ProvidersInvoicingEnum invoicingProvider, IProviderSignatureConfig config, ISignatureData providerSignatureData) : this(invoicingProvider)
        {
            ProviderSignatureData = providerSignatureData;
            var array = ProviderSignatureData.GetArray();
            SignatureData = config.DataEncoding.EncodeObjects(array);
        }

        public ProviderData(ProvidersInvoicingEnum invoicingProvider)
        {
            InvoicingProvider = invoicingProvider;
        }

        #region Interface IProviderData Members

        /// <summary>
        /// Replaces both Signature and SignatureData from the token; a null token sets both to null
        /// and overwrites anything the constructor encoded.
        /// </summary>
        public void SetSignature(IPaymentSignatureToken paymentSignatureToken)
        {
            PaymentSignatureToken = paymentSignatureToken;
            Signature = PaymentSignatureToken?.Signature;
            SignatureData = PaymentSignatureToken?.SignatureClearText;
        }

        public ProvidersInvoicingEnum InvoicingProvider { get; set; }
        public string SignatureData { get; set; }

        public IPaymentSignatureToken PaymentSignatureToken { get; private set; }


        #region ISignableRequest Members

        public string Signature { get; private set; }
        #endregion

        public ISignatureData ProviderSignatureData { get; private set; }

        public OtherProviderAttribute? GetProviderInfo()
        {
            // The explicit cast throws if the provider's attribute is of another type.
            return (OtherProviderAttribute)ProviderAttribute.GetInfo(InvoicingProvider);
        }

        /// <summary>
        /// Returns the first key whose stage matches, or null when none match or PublicKeys is
        /// null.
        /// </summary>
        public ECDSAKeyHandler? GetPublicKey(StageEnum stage)
        {
            return GetProviderInfo()
                .PublicKeys?.FirstOrDefault(x => x.Stage == stage);
        }
        #endregion
    }
}
