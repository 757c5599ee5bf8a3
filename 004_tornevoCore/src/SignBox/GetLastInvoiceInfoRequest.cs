/*
 * Builds the last-invoice query, which passes null as the base's second argument. The packet
 * carries only the static code, so it always serializes to "9/".
 */
using System.Collections.Generic;
using tornevo.Core.API.Utils;

namespace tornevo.Core.SignBox
{
    public class GetLastInvoiceInfoRequest : DeviceCommandRequest
    {
        private static string[] requestCode { get; } = new string[] { "9" };
        public GetLastInvoiceInfoRequest() : base(requestCode, null)
        {
        }
        public override string SerializeRequestPacket()
        {
            List<string> list0 = new List<string>();
            list0.AddRange(requestCode);
            return TextUtils.ToText(list0, "/") + "/";
        }
    }
}
