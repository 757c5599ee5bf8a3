/*
 * RequestDetailsAPI<T> extends RequestDetails with constructor arguments for JSON settings and a
 * plain header dictionary. The non-generic form fixes the body type to object.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.API.Utils.Serialization;

namespace tornevo.Core.WebRequests
{
    public class RequestDetailsAPI : RequestDetailsAPI<object>
    {
        public RequestDetailsAPI(string url, HttpMethods method, RequestAuthorization cred, object dataobj
            , JsonSettings jsonsettings = null, Dict<string> headerkvp = null) : base(url, method, cred, dataobj, jsonsettings, headerkvp)
        {
        }
    }

    public class RequestDetailsAPI<T> : RequestDetails<T>
    {
        public RequestDetailsAPI(string url, HttpMethods method, RequestAuthorization cred, T dataobj, JsonSettings jsonsettings = null, Dict<string> headerkvp = null,
            RequestHeader requestHeader = null, Dict parameters = null) : base(url, method, parameters, cred, requestHeader, dataobj) 
        {
            // Set after the base constructor, so that constructor runs with no JSON settings.
            Jsonsettings = jsonsettings;
            if (headerkvp != null)
            {
                foreach (var kvp in headerkvp)
                    if (!ReflectionUtils.IsNullOrDefault(kvp.Key) || !ReflectionUtils.IsNullOrDefault(kvp.Value))
                        AddHeaderKeyValue(kvp.Key, kvp.Value?.ToString());
            }
        }

        protected override (string content, string contentMasked) SerializePostContentToJson(bool replaceSensitive, JsonSettings settings = null)
        {
            // Delegates unchanged; overriding leaves room for subclasses without altering
            // behaviour.
            return base.SerializePostContentToJson(replaceSensitive, settings);
        }
    }
}
