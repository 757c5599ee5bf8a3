/*
 * A non-generic request description with an object payload, plus factories that derive new
 * requests carrying over this request's credentials.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils.Serialization;
using Newtonsoft.Json;

namespace tornevo.Core.WebRequests
{
    public class RequestDetails : RequestDetails<object>, IRequestDetails
    {
        public RequestDetails(string url, HttpMethods method, Dict parameters = null, RequestAuthorization cred = null, RequestHeader header = null) : base(url, method, parameters, cred, header, null)
        {
            // Settings assigned by the base constructor are kept; the shared defaults are used
            // only when none were set.
            Jsonsettings = Jsonsettings ?? JsonUtils.GetSettings();
        }

        

        public new RequestDetails GetNew(string url, HttpMethods? method = null, Dict parameters = null, RequestAuthorization cred = null, RequestHeader header = null)
        {
            // The cast throws InvalidCastException if the base factory returns something other
            // than a RequestDetails.
            return (RequestDetails)base.GetNew(url, method, parameters, cred, header);
        }

        public virtual RequestDetailsAPI<T> GetNewAPI<T>(string url, HttpMethods method, T obj = null, RequestAuthorization cred = null, JsonSettings jsonsettings = null) where T : class
        {
            jsonsettings = jsonsettings ?? JsonUtils.GetSettings();

            // Only the credentials carry over; this request's header is not passed on.
            var req = new RequestDetailsAPI<T>(url, method, cred ?? Cred, obj, jsonsettings);
           
            return req;
        }

        public virtual RequestDetails<T> GetNew<T>(string url, HttpMethods method, T obj = null, Dict parameters = null, RequestAuthorization cred = null, RequestHeader header = null) where T : class
        {
            // Credentials and header fall back to this request's own, so the new request shares
            // the same header object.
            var req = new RequestDetails<T>(url, method, parameters, cred ?? Cred, header ?? Header, obj);
            return req;
        }
    }
}
