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

    /// <summary>
    /// The cast throws if the provider's registered attribute is not an OtherProviderAttribute.
    /// </summary>
    public OtherProviderAttribute? GetProviderInfo()
    {
        return (OtherProviderAttribute)ProviderAttribute.GetInfo(InvoicingProvider);
    }

    public ECDSAKeyHandler? GetPublicKey(StageEnum stage)
    {
        // If GetProviderInfo returns null, this dereference throws. No key registered for the
        // stage gives null.
        return GetProviderInfo()
            .PublicKeys?.FirstOrDefault(x => x.Stage == stage);
    }
}
