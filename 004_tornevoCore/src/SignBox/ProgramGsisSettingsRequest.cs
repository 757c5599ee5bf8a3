/*
 * Request to program GSIS settings. It has no serialization override, so the base builds the
 * packet.
 */
namespace tornevo.Core.SignBox
{
    public class ProgramGsisSettingsRequest : DeviceCommandRequest
    {
        public string GsisSettings { get; set; }
        private static string[] requestCode { get; } = new string[] { "]" };

        public ProgramGsisSettingsRequest() : base(requestCode, null)
        {
        }
    }
}
