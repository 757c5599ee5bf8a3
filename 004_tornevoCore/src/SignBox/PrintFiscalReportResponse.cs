/*
 * Reply to the fiscal report print, with no extra fields.
 */
namespace tornevo.Core.SignBox
{
    public class PrintFiscalReportResponse : DeviceCommandResponse
    {
        public PrintFiscalReportResponse()
        {
        }
    }
}
