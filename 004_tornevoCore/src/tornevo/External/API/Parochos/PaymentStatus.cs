/*
 * Payment states; Expired stands apart at ten, leaving a gap in the numbering.
 */
namespace tornevo.External.API.Parochos
{
    public enum PaymentStatus
    {
        Pending = 0,
        Completed = 1,
        Cancelled = 2,
        PendingTransmission = 3,
        Expired = 10
    }
}
