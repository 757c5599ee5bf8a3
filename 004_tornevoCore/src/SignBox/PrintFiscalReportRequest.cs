/*
 * Builds a fiscal report print request over a range of Z numbers. Neither constructor names a base
 * constructor, so DeviceCommandRequest's parameterless one runs. For example, start 1, end 5 and a
 * report type whose value is 2 serialize to "z/1/5/2/".
 */
using tornevo.Core.API.Utils;

namespace tornevo.Core.SignBox
{
    public class PrintFiscalReportRequest : DeviceCommandRequest
    {
        private static string[] requestCode { get; } = new string[] { "z" };
        public int StartZNumber { get; set; }
        public int EndZNumber { get; set; }
        public PrintingReportTypeEnum PrintingReportType { get; set; }
        /// <summary>
        /// Leaves both Z numbers at 0 and the report type at the enum's zero value until the
        /// properties are set.
        /// </summary>
        public PrintFiscalReportRequest()
        {
        }
        public PrintFiscalReportRequest(int startZNumber, int endZNumber, PrintingReportTypeEnum reportType)
        {
            this.StartZNumber = startZNumber;
            this.EndZNumber = endZNumber;
            this.PrintingReportType = reportType;
        }
        public override string SerializeRequestPacket()
        {
            return TextUtils.ToText(new[] {
                "z",
                this.StartZNumber.ToString(),
                this.EndZNumber.ToString(),
                ((int)this.PrintingReportType).ToString()
            }, "/") + "/";
        }
    }
}
