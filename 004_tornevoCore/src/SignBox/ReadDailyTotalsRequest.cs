/*
 * Request for daily totals; it passes code "0" and null to the base.
 */
namespace tornevo.Core.SignBox
{
    public class ReadDailyTotalsRequest : DeviceCommandRequest
    {
        private static string[] requestCode { get; } = new string[] { "0" };

        public ReadDailyTotalsRequest()
        : base(requestCode, null)
        {
        }
    }
}
