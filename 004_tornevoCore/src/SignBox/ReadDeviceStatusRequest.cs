/*
 * Device status request, sent with code "?" and null as the base's second argument.
 */
namespace tornevo.Core.SignBox
{
    public class ReadDeviceStatusRequest : DeviceCommandRequest
    {
        private static string[] requestCode { get; } = new string[] { "?" };

        public ReadDeviceStatusRequest() : base(requestCode, null)
        {
        }
    }
}
