/*
 * Read-only contract exposing provider signature data, a payment token, a preload flag and a Uid.
 */
using tornevo.Core.ORM.Model;

namespace tornevo.Core.Model.POS;

public interface ISignPaymentData
{
    ProviderSignatureData ProviderSignatureData { get; }
    PaymentToken PaymentToken { get; }

    bool IsPreloadTransaction { get; }

    string Uid { get; }
}
