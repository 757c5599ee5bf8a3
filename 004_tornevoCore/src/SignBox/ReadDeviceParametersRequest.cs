/*
 * Command sent as code "s", with no parameter type or reserved fields, giving the packet "s/".
 */
using tornevo.Core.API;
using tornevo.Core.WebRequests;

namespace tornevo.Core.SignBox
{
    public class ReadDeviceParametersRequest : DeviceCommandRequest
    {
        static string[] requestCode { get; } = new string[] { "s" };
        public ReadDeviceParametersRequest() : base(requestCode)
        {

        }
    }
}
