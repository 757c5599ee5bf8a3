/*
 * Named parts of a message, such as user identity, timestamp, invoice data and codes, numbered 0
 * to 8.
 */
namespace tornevo.Core.Model;

public enum MessagePart
{
    UserIdentity,
    Timestamp,
    InvoiceData,
    VatNumnber,
    MARK,
    AuthenticationCode,
    Uid,
    Email,
    PaymentPOSData
}
