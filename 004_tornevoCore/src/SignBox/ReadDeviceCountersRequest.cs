/*
 * Request for device counters; the constructor runs the base's parameterless constructor.
 */
namespace tornevo.Core.SignBox
{
    public class ReadDeviceCountersRequest : DeviceCommandRequest
    {
        private static string[] requestCode { get; } = new string[] { "Z" };

        public ReadDeviceCountersRequest()
        {
        }
    }
}
