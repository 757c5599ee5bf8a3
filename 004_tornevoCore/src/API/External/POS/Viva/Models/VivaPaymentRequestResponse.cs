using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API.External.POS.Viva.Models;

public enum GrantTypeEnum
{
    /// <summary>
    /// SerializeEnum supplies the wire string "client_credentials" in place of the member name.
    /// </summary>
    [SerializeEnum("client_credentials")]
    ClientCredentials
}

/// <summary>
/// The values are spaced in steps of 10, so each number must match the value the other side
/// expects. Declaration order does not determine the numbers.
/// </summary>
public enum PaymentMethodVIVA
{
    /// <summary>
    ///  Card present payments
    /// </summary>
    CardPresent = 0,

    /// <summary>
    /// MOTO Transaction
    /// </summary>
    MOTO = 10,

    /// <summary>
    /// QR Default
    /// </summary>
    QrDefault = 20,

    /// <summary>
    /// This member has no summary, unlike the other members of this enum.
    /// </summary>
    QrPayconic = 30,

    /// <summary>
    /// AliPay Gateway
    /// </summary>
    AliPay = 40,

    /// <summary>
    /// PayPal Gateway
    /// </summary>
    Paypal = 50,

    /// <summary>
    /// KLARNA Gateway
    /// </summary>
    Klarna = 60,

    /// <summary>
    /// IRIS Gateway
    /// </summary>
    IRIS = 70
}
