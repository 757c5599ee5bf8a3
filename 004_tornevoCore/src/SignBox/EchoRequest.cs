/*
 * Two request bodies with one preset field each, echo "0" and result "?"; DeviceApiClient posts
 * GetResultRequest to api/GetResult.
 */
using tornevo.Core.API;
using tornevo.Core.WebRequests;

namespace tornevo.Core.SignBox
{
    public class EchoRequest : DeviceCommonRequest
    {
        public string echo { get; set; } = "0";
        public EchoRequest()
        {

        }
    }

    public class GetResultRequest : DeviceCommonRequest
    {
        public string result { get; set; } = "?";
        public GetResultRequest()
        {

        }
    }
}
