/*
 * Command sent as code "v"; ReadVersionDeviceInfoResponse reads its reply field by field.
 */
using tornevo.Core.API;
using tornevo.Core.WebRequests;

namespace tornevo.Core.SignBox
{
    public class ReadVersionDeviceInfoRequest : DeviceCommandRequest
    {
        static string[] requestCode { get; } = new string[] { "v" };
        public ReadVersionDeviceInfoRequest() : base(requestCode)
        {

        }
    }
}
