/*
 * GSIS settings read request. Its code is three elements, ",", "3" and an empty string, passed
 * whole to the base.
 */
namespace tornevo.Core.SignBox
{
    public class ReadGsisSettingsRequest : DeviceCommandRequest
    {
        private static string[] requestCode { get; } = new string[] { ",", "3", "" };

        public ReadGsisSettingsRequest() : base(requestCode, null)
        {
        }
    }
}
