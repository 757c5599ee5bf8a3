/*
 * Abstract base for provider API clients that holds per-client settings and declares async login,
 * invoice-sending and common request operations for subclasses. Credentials set through
 * SetCredentials raise OnCredentialsChanged, but assigning the property directly does not.
 * SetEndPointInfo keeps ApiEndpoint equal to the endpoint's Url.
 */
using System;
using System.Threading.Tasks;
using Tlk.API.Licensing;
using tornevo.Core.API.Utils.Serialization;

namespace tornevo.Core.API
{
    public abstract class ProviderAPIClientBase : APIClass
    {
        public ProviderAPIClientBase(string apiName)
        {
            // ApiName has only a getter, so this constructor is the only place it is set.
            ApiName = apiName;
        }
        public event EventHandler<AppCredentials> OnCredentialsChanged;
        public AppCredentials Credentials { get; set; }
        public string ApiEndpoint { get; set; }
        public EndpointInfo EndpointInfo { get; set; }
        public string ApiName { get; }
        public JsonSettings JsonSettings { get; set; }
        public bool Logrequests { get; set; }

        public void SetEndPointInfo(EndpointInfo endpointInfo)
        {
            EndpointInfo = endpointInfo;
            ApiEndpoint = endpointInfo.Url;
        }
        public void SetCredentials(AppCredentials cred)
        {
            Credentials = cred;
            // Handlers run after the assignment, so they already see the new Credentials.
            OnCredentialsChanged?.Invoke(this, cred);
        }
        public abstract Task<TResult> Login<TResult, TRes>() where TResult : APIResultCommon<TRes> where TRes : class;
        public abstract Task<TResult> SendInvoice<TResult, TRes, TRequest>(TRequest request) where TResult : APIResultCommon<TRes> where TRes : class;
        public abstract Task<Result> Common<TRequest>(tornevo.Core.WebRequests.RequestDetailsAPI<TRequest> req, Result result);
    }
}
