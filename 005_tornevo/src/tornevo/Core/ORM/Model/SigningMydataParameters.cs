/*
 * Carries a Uid, a set of invoice marks and a local-request flag, and hands them back as one named
 * tuple.
 */
namespace tornevo.Core.ORM.Model;

public class SigningMydataParameters
{
    public string Uid { get; set; }
    public long InvoiceMark { get; set; }
    public string CancellationMark { get; set; }
    public string CancelledInvoiceMark { get; set; }
    public long? PaymentMethodMark { get; set; }
    public bool IsLocalRequest { get; set; }

    /// <summary>
    /// The tuple uses the same order and names as the properties, so callers can deconstruct it
    /// directly.
    /// </summary>
    public (string Uid, long InvoiceMark, string CancellationMark, string CancelledInvoiceMark, long? PaymentMethodMark,
            bool IsLocalRequest) ToTuple() =>
        (Uid, InvoiceMark, CancellationMark, CancelledInvoiceMark, PaymentMethodMark, IsLocalRequest);
}
