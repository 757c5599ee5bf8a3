/*
 * Contract for the provider data that a POS transaction request carries. It holds the invoicing
 * provider and the data to be signed, receives the signature from a payment signature token, and
 * exposes the provider info and the public key for a given stage.
 */
using tornevo.Core.API;
using tornevo.Core.API.External;
using tornevo.Core.API.External.POS;
using tornevo.Core.API.Utils;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using tornevo.Core.API.Utils.Security;

namespace tornevo.Core.ProviderService.Interfaces;

/// <summary>
///     Payment acquiring providers require a request signature
/// </summary>
public interface IProviderData
{
    ISignatureData? ProviderSignatureData { get; }

    ProvidersInvoicingEnum InvoicingProvider { get; set; }
    string? SignatureData { get; set; }

    string? Signature { get; }

    void SetSignature(IPaymentSignatureToken paymentSignatureToken);

    OtherProviderAttribute? GetProviderInfo();

    ECDSAKeyHandler? GetPublicKey(StageEnum stage);
}
