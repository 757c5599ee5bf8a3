/*
 * Groups the request and response for the query that returns the last Z report and the last GSIS
 * post. Request passes 15 and 16 to the base. It writes its code, ParameterType and the report
 * type as an integer, padding when Reserved is set. Response reads tokens 0 and 1 into the two
 * result strings.
 */
using tornevo.Core.API.Utils;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.SignBox
{
    public class GetLastZAndLastSendInGsis
    {
        public class Request : DeviceCommandRequest
        {
            public PrintingReportTypeEnum PrintingReportType { get; set; }
            /// <summary>
            /// This code is itself "/", so the joined packet opens with two slashes, for example
            /// "//" followed by ParameterType.
            /// </summary>
            private static string[] requestCode { get; } = new string[] { "/" };

            public Request() : base(requestCode, 15, 16)
            {
            }
            public override string SerializeRequestPacket()
            {
                List<string> list0 = new List<string>();
                list0.AddRange(
                    new[] {
                        requestCode.FirstOrDefault(),
                        this.ParameterType.ToString(),
                        ((int)this.PrintingReportType).ToString()
                    }
                );

                if (this.Reserved != null)
                {
                    // Padding takes 100, 11 and an empty filler, the same arguments
                    // GetGsisAesKeyRequest uses.
                    Utils.AddItemsUntilTotalNumberIsX(list0, 100, 11, "");
                }
                return TextUtils.ToText(list0, "/") + "/";
            }
        }
        public class Response : DeviceCommandResponse
        {
            public string LastZReport { get; private set; }
            public string LastGsisPost { get; private set; }
            public Response() : base()
            {
            }
            public override string[] ExtractValues()
            {
                var tokens = base.ExtractValues();

                // Fields are read by position: token 0 is the last Z report and token 1 the last
                // GSIS post. The token array is returned unchanged.
                this.LastZReport = this.GetValueAt(tokens, 0);
                this.LastGsisPost = this.GetValueAt(tokens, 1);
                return tokens;
            }
        }
    }
}
