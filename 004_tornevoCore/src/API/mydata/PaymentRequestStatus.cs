/*
 * Payment request states; Expired is 10, so no member has 4 to 9.
 */
namespace tornevo.Core.API.mydata;

public enum PaymentRequestStatus
{
    Pending = 0,
    Completed = 1,
    Cancelled = 2,
    PendingTransmission = 3,
    Expired = 10
}
