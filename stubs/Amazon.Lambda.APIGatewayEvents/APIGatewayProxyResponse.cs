// Stand-in for Amazon.Lambda.APIGatewayEvents (the API Gateway proxy types; not served here):
// the response the program reads back from JSON.
using System.Collections.Generic;

namespace Amazon.Lambda.APIGatewayEvents
{
    public class APIGatewayProxyResponse
    {
        public int StatusCode { get; set; }
        public IDictionary<string, string> Headers { get; set; }
        public string Body { get; set; }
        public bool IsBase64Encoded { get; set; }
    }
}
