/*
 * Prepares a POS transaction request for signing by an invoicing provider. GenerateSignature
 * records the provider and a fresh timestamp and writes that timestamp into the request's
 * SignatureData. It then calls SetProviderSignatureData, which attaches a new ProviderData built
 * from the provider, this object's SignatureConfig and that SignatureData. Finally it passes the
 * ProviderData to SignMessageProviderPaymentData.
 */
using System;
using tornevo.Core.API.External;
using tornevo.Core.API.External.POS;
using tornevo.Core.Model;
using tornevo.Core.Model.POS;
using IPaymentSignatureToken = tornevo.Core.Model.POS.IPaymentSignatureToken;

namespace tornevo.Core.ORM.Model.POS
{
    public class InvoicingProvider : IInvoicingProvider
    {
        public InvoicingProvider(IProviderSignatureConfig signatureConfig)
        {
            SignatureConfig = signatureConfig;
        }

        public IProviderSignatureConfig SignatureConfig { get; set; }

        public ProvidersInvoicingEnum InvoicingProviderId { get; set; }

        public DateTimeOffset SignatureTimestamp { get; private set; }

        /// <summary>
        /// Explicit interface property kept apart from InvoicingProviderId; neither method here
        /// assigns it.
        /// </summary>
        ProvidersInvoicingEnum? IInvoicingProvider.InvoicingProvider { get; set; }

        public void GenerateSignature(IPosTransactionRequest request, ProvidersInvoicingEnum invoicingProvider)
        {
            InvoicingProviderId = invoicingProvider;
            SignatureTimestamp = (new DateTimeOffset(Configuration.Now));
            //WE NEED THE TIMESTAMP 
            request.SignatureData.SignatureDateTime = SignatureTimestamp;

            // Runs after the timestamp is written, because request.SignatureData is passed into
            // the new ProviderData built here.
            SetProviderSignatureData(request, invoicingProvider);

            // το request.ProviderData περιέχει την υπογραφή
            new SignMessageProviderPaymentData(request.ProviderData, SignatureConfig);
        }

        public void SetProviderSignatureData(IPosTransactionRequest request, ProvidersInvoicingEnum invoicingProvider, IPaymentSignatureToken? paymentSignatureToken = null)
        {
            request.InvoicingProvider = invoicingProvider;
            request.ProviderData = new ProviderData(invoicingProvider, SignatureConfig, request.SignatureData);
            // GenerateSignature passes no token, so on that path no signature is set at this step.
            if (paymentSignatureToken != null)
                request.ProviderData.SetSignature(paymentSignatureToken);
        }
    }
}
