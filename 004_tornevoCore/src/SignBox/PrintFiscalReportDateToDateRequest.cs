/*
 * Builds the print request for a fiscal report over a date range. The packet begins with the
 * literal "z", then the start and end dates as six-digit day-month-year strings, then the report
 * type's integer value, each followed by "/".
 */
using System;
using tornevo.Core.API.Utils;

namespace tornevo.Core.SignBox
{
    public class PrintFiscalReportDateToDateRequest : DeviceCommandRequest
    {
        private static string[] requestCode { get; } = new string[] { "f" };
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public PrintingReportTypeEnum ReportType { get; set; }

        public PrintFiscalReportDateToDateRequest() : base(requestCode, null)
        {
        }
        public override string SerializeRequestPacket()
        {
            // "ddMMyy" keeps only two year digits, so the device cannot tell years a century
            // apart.
            var startDate = this.StartDate.ToString("ddMMyy");
            var endDate = this.EndDate.ToString("ddMMyy");
            return TextUtils.ToText(new[] {
                "z",
                startDate,
                endDate,
                ((int)this.ReportType).ToString()
            }, "/") + "/";
        }
    }
}
