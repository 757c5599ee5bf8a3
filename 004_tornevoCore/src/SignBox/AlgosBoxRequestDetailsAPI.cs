/*
 * Builds request details for device calls: POST by default, password authorization, no query
 * parameters or header object, and the given or default JSON settings.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.WebRequests;
using Newtonsoft.Json;

namespace tornevo.Core.SignBox
{
    public class AlgosBoxRequestDetailsAPI<T> : tornevo.Core.WebRequests.RequestDetails<T>
    {
        public AlgosBoxRequestDetailsAPI(string url, HttpMethods? method, RequestAuthorizationPassword cred, T dataobj, JsonSettings jsonSetttings = null, Dict<string> headerkvp = null) 
            : base(url, method ?? HttpMethods.POST, (Dict)null,
                  (RequestAuthorization)cred, (RequestHeader)null, dataobj)
        {
            Jsonsettings = jsonSetttings ?? JsonUtils.GetSettings(false);
            // Every request built here carries X-Version 3.0.
            base.AddHeaderKeyValue("X-Version", "3.0");
        }
    }
}
