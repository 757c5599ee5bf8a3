using System.Net.Http;
using System.Text;
using tornevo.Core.API;

namespace tornevo.Core.WebRequests
{
    /// <summary>
    /// A web request ready to send: address, method, headers, authorization and body, whatever the
    /// type of its data object.
    /// </summary>
    public interface IRequestDetails
    {
        string Url { get; }
        HttpMethods Method { get; }
        Dict Parameters { get; }
        RequestAuthorization Cred { get; }
        RequestHeader Header { get; }
        string PostContentText { get; }
        HttpContent GetPostContent(Encoding enc = null, MediaTypes? contenttype = null);
        HttpRequestMessage CreateRequestMessage();
        string GetHttpRequestDetails(HttpRequestMessage reqmsg);
        string LogRequest();
    }
}
