/*
 * Command sent as code "a", which SerializeRequestPacket turns into the packet "a/" with no
 * parameter type.
 */
using tornevo.Core.API;
using tornevo.Core.WebRequests;

namespace tornevo.Core.SignBox
{
    public class ReadDeviceIdentificationRequest : DeviceCommandRequest
    {
        static string[] requestCode { get; } = new string[] { "a" };
        public ReadDeviceIdentificationRequest() : base(requestCode)
        {
            
            
        }
    }
}
