/*
 * Reply to the date-range report print; ExtractValues returns the base tokens and sets no fields.
 */
namespace tornevo.Core.SignBox
{
    public class PrintFiscalReportDateToDateResponse : DeviceCommandResponse
    {
        public PrintFiscalReportDateToDateResponse() : base()
        {

        }
        public override string[] ExtractValues()
        {
            var tokens = base.ExtractValues();
            return tokens;
        }
    }
}
