/*
 * Builds a request through GetNew that keeps the URL, method, parameters and header, and uses as
 * its credential an AWS IAM authorization built from the key pair and region.
 */
using tornevo.Core.API;
using tornevo.Core.WebRequests;
using Amazon.Runtime;

namespace tornevo.Core.WebRequests
{
    public static class RequestDetailsExtensions
    {
        public static RequestDetails<T> UseAwsIamAuth<T>(this RequestDetails<T> request, 
            string accessKey, string secretKey, string region)
        {
            var auth = new RequestAuthorizationAWS(accessKey, secretKey, region);
            return request.GetNew(
                url: request.Url, 
                method: request.Method,
                parameters: request.Parameters,
                cred: auth,
                header: request.Header
            );
        }
    }
}
