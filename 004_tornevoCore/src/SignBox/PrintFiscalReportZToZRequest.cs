/*
 * Builds the Z-range report print, passing its "z" code and null to the base. Serialization writes
 * "z", the start and end Z numbers and the report type's integer value, each ending in "/". For
 * example, 10, 12 and value 1 give "z/10/12/1/".
 */
using tornevo.Core.API.Utils;

namespace tornevo.Core.SignBox
{
    public class PrintFiscalReportZToZRequest : DeviceCommandRequest
    {
        private static string[] requestCode { get; } = new string[] { "z" };
        public int StartZNumber { get; set; }
        public int EndZNumber { get; set; }
        public PrintingReportTypeEnum ReportType { get; set; }
        public PrintFiscalReportZToZRequest(int startZNumber, int endZNumber, PrintingReportTypeEnum reportType) : base(requestCode, null)
        {
            this.StartZNumber = startZNumber;
            this.EndZNumber = endZNumber;
            this.ReportType = reportType;
        }
        public override string SerializeRequestPacket()
        {
            return TextUtils.ToText(new[] { "z", this.StartZNumber.ToString(), this.EndZNumber.ToString(), ((int)this.ReportType).ToString() }, "/") + "/";
        }
    }
}
