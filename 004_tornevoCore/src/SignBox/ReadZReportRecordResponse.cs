/*
 * Reads token 0 of the Z record reply into ReportData; any further tokens are only in the returned
 * array.
 */
namespace tornevo.Core.SignBox
{
    public class ReadZReportRecordResponse : DeviceCommandResponse
    {
        public string ReportData { get; private set; }


        public ReadZReportRecordResponse() : base()
        {
        }

        public override string[] ExtractValues()
        {
            var tokens = base.ExtractValues();
            this.ReportData = this.GetValueAt(tokens, 0);
            return tokens;
        }
    }
}
