/*
 * Reply to the Z-range report print; it passes the base tokens through unchanged.
 */
namespace tornevo.Core.SignBox
{
    public class PrintFiscalReportZToZResponse: DeviceCommandResponse
    {
        public PrintFiscalReportZToZResponse() : base()
        {

        }
        public override string[] ExtractValues()
        {
            var tokens = base.ExtractValues();
            return tokens;
        }
    }
}
