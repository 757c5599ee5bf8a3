/*
 * Requests one Z report record by number. The packet is the first code, "R", and ZNumber, each
 * followed by "/". For example, ZNumber 42 gives "R/42/".
 */
using System.Linq;
using tornevo.Core.API.Utils;

namespace tornevo.Core.SignBox
{
    public class ReadZReportRecordRequest : DeviceCommandRequest
    {
        private static string[] requestCode { get; } = new string[] { "R" };
        public int ZNumber { get; set; }
        public ReadZReportRecordRequest() : base(requestCode, null)
        {
        }

        public override string SerializeRequestPacket()
        {
            return TextUtils.ToText(new[] { requestCode.FirstOrDefault(), this.ZNumber.ToString() }, "/") + "/";
        }
    }
}
