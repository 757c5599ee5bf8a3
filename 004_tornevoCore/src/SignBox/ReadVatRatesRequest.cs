/*
 * VAT rates request; passes code "V" and null to the base.
 */
namespace tornevo.Core.SignBox
{
    public class ReadVatRatesRequest : DeviceCommandRequest
    {
        private static string[] requestCode { get; } = new string[] { "V" };
        public ReadVatRatesRequest() : base(requestCode, null)
        {
        }
    }
}
