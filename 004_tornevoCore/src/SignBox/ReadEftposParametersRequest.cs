/*
 * Request for EFTPOS parameters; passes code "," and null to the base.
 */
namespace tornevo.Core.SignBox
{
    public class ReadEftposParametersRequest : DeviceCommandRequest
    {
        private static string[] requestCode { get; } = new string[] { "," };

        public ReadEftposParametersRequest() : base(requestCode, null)
        {
        }
    }
}
