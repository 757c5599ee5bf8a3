/*
 * Request to program device parameters. It has no serialization override, so packet building is
 * left to DeviceCommandRequest.
 */
namespace tornevo.Core.SignBox
{
    public class ProgramDeviceParametersRequest : DeviceCommandRequest
    {
        public string Parameters { get; set; }
        private static string[] requestCode { get; } = new string[] { "S" };

        public ProgramDeviceParametersRequest() : base(requestCode, null)
        {
        }
    }
}
