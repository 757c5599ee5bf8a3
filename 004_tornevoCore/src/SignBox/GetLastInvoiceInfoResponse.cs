/*
 * Reply to the last-invoice query, with nothing added to DeviceCommandResponse.
 */
namespace tornevo.Core.SignBox
{
    public class GetLastInvoiceInfoResponse : DeviceCommandResponse
    {
        public GetLastInvoiceInfoResponse()
        {
        }
    }
}
