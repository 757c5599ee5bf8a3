/*
 * Real-time clock request; passes code "t" and null to the base.
 */
namespace tornevo.Core.SignBox
{
    public class ReadRealTimeClockRequest : DeviceCommandRequest
    {
        private static string[] requestCode { get; } = new string[] { "t" };

        public ReadRealTimeClockRequest() : base(requestCode, null)
        {
        }
    }
}
