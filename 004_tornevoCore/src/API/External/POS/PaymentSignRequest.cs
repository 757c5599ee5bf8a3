using tornevo.Core.API.Networking;

namespace tornevo.Core.API.External.POS;

/// <summary>
///     <para>Topaz SmartBox Manual 2.17 Page 32</para>
/// </summary>
public class PaymentSignRequest
{
    /// <summary>
    ///     The payment data that need to be signed from the token.
    /// </summary>
    public string? PaymentData { get; set; }
}
