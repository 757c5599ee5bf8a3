/*
 * Base class for provider HTTP clients. Subclasses implement sale, void, session, token and
 * device-search calls and route them through CommonRequest. CommonRequest resolves the endpoint
 * URL, which can be redirected to a provider-specific host. It builds a JSON request with the
 * context's credentials for the endpoint's service kind and runs the inherited Common hook before
 * and after sending. Sending goes through Execute inside a loop driven by a RetryPolicy. Execute
 * sends once, lets PostCommonRequest inspect the raw response and deserializes a non-empty body
 * into the response type. Status and result maps default to each enum's own integer values and can
 * be overridden per provider.
 */
using System.Net;
using System.Net.Http;
using System.Threading;
using tornevo.Core.External.POS;
using Alneria.WebRequests;
using Tlk.API.Licensing;
using tornevo.Core.API.External.POS.WebECR;
using tornevo.Core.API.POS;
using tornevo.Core.Model.Executor;
using Task = System.Threading.Tasks.Task;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.WebRequests;
using tornevo.Core.WebRequests.Provider;
using tornevo.Core.API.Utils.URI;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM.Model.Logging;

namespace tornevo.Core.API.External.POS.Services;

/// <summary>
/// Each provider supplies the abstract transport operations; the virtual members that return null,
/// such as GetSessions2, RedeemAuthCode and the ECR binding calls, are defaults for operations a
/// provider need not implement.
/// </summary>
public  abstract  class 
    PaymentAPIClient : ProviderAPIClientBase, IPaymentsAPIClient
{
    public abstract Task<PosResult<IECRPOSCommand>> ExecuteCommand(IECRPOSCommand request);

    public abstract Task<PosResultBase> GetTokenAsync(PaymentsNSPsEnum? paymentsNSPsEnum = null);

    public abstract Task<PosResult<IPosTransactionResponse>> SaleRequest(PosTransactionRequestBase saleRequest);

    public abstract Task<PosResult<IPosTransactionResponse>> VoidRequest(POSVoidRequestBase voidRequest);

    public abstract Task<PosResult<ISessionResponse>> GetSessionById(string sessionId, RetryPolicy retryPolicy, bool expectToExist);

    public abstract Task<PosResult<IEnumerable<ISessionResponse>>> GetSessions(DateTime? dateTime);

    public abstract Task<PosResult<AbortSessionResponse>> AbortSessionId(string sessionId, string cashRegisterId);

    public abstract Task<PosResult<PosDeviceListResponse<T>>> SearchPosDevices<T>(PaymentsNSPsEnum paymentsNSPs, PosDeviceRequestBase posDeviceRequest = null)
        where T : class, IPOSTerminal;

    /// <summary>
    /// By default a provider code maps to the TransactionStatus member with the same integer value;
    /// providers with other codes override it. The dictionary is rebuilt on every access.
    /// </summary>
    public virtual Dictionary<int, TransactionStatus> MapTransactionStatus => 
        EnumUtils.GetAllValues<TransactionStatus>().ToDictionary(x => (int)x, x => x);

    public virtual Task<PosResult<PaginatedListSessionsResponse>> GetSessions2(DateTime? dateTime) => null;

    public virtual Task<PosResult<RedeemAuthCodeResponse>> RedeemAuthCode(RedeemAuthCodeRequest req) => null;

    /// <summary>
    /// Same identity mapping for TransactionResult, also rebuilt on every access.
    /// </summary>
    public virtual Dictionary<int, TransactionResult> MapTransactionResult => 
        EnumUtils.GetAllValues<TransactionResult>().ToDictionary(x => (int)x, x => x);

    public IPosContext Context { get; }

    public EndpointInfo EndpointAPI { get; set; }
    public EndpointInfo EndpointAccountAPI { get; set; }

    public StageEnum Stage => Context.APIStage;

    public IPaymentsProvider Manager { get; }
    HttpClientWrapper httpClientWrapper { get; }

    protected PosProviderDeploymentInfo endpoints;
    /// <summary>
    /// Resolves the API and authentication endpoints for this stage and name; if either is missing,
    /// the failure shows up later as CommonRequest's missing-endpoint error rather than here.
    /// </summary>
    public PaymentAPIClient(IPosContext context, PosProviderDeploymentInfo endpoints, StageEnum stage, string name) : base(name) 
    {
        ConsoleOut.Set(OutWriterEnum.DefaultConsole);
        httpClientWrapper = HttpClientWrapperFactory.Get();
        Context = context;

        EndpointAPI = endpoints.GetEndpoint(ServiceKindEnum.API, stage, name);
        EndpointAccountAPI = endpoints.GetEndpoint(ServiceKindEnum.APIAuthentication, stage, name);
        this.endpoints = endpoints;
    }
    /// <summary>
    /// Read on every access, so a change to the debug areas takes effect on the next request.
    /// </summary>
    public bool LogRequests => Configuration.CustomDebugLogging.Contains(DebugAreas.LOG_WEBREQUESTS);

    private readonly RetryPolicy ImmediateRetry_Oncee = RetryPolicy.ImmediateRetry;
    private readonly RetryPolicy ImmediateRetry_Three = new RetryPolicy(RetryPolicy.ImmediateRetry, 3);

    // Designed to be overridden or extended
    public virtual void EnsureEndPoints(PaymentsNSPsEnum paymentsNSP)
    {

    }

    /// <summary>
    /// Resolves url against endpoint with Uri rules: with a base ending in /api/, 'sessions' gives
    /// /api/sessions, but with a base ending in /api (no slash) it gives /sessions. A leading slash
    /// or an absolute url replaces the base path or the whole base.
    /// </summary>
    protected string CreateUrl(string endpoint, string url) 
    {
        var baseUri = new Uri(endpoint);
        var apiUri = new Uri(baseUri, url);
        string absoluteUrl = apiUri.ToString().NormalizeURL().Object;

        return absoluteUrl;
    }

    // Override to have access to every possible reponse
    protected virtual async Task<PosResult<IPosResponse>> PostCommonRequest
        <TRequest, IPosResponse>(HttpResponseResult resp_execute, PosResult<IPosResponse> r) 
            where IPosResponse : class, new() where TRequest : class =>
                            await Task.FromResult(r);

    public virtual Task<PosResult<IPOSECRExchangeKeys>> BindPOSEcrExhchangeKeys(IPOSECRExchangeKeys bindrequest, IPOSTerminal posterminal) => null;
    public virtual Task<PosResult<IPOSECRInit>> BindPOSEcr(IPOSECRInit bindrequest, IPOSTerminal IPOSTerminal) => null; 

    public async Task<PosResult<IPosResponse>> CommonRequest<TRequest, IPosResponse>
        (EndpointInfo endPoint, string url, HttpMethods? method,
                TRequest requestBody = null,
                MediaTypes requestMediaType = MediaTypes.None,
                Dict queryParameters = null, RetryPolicy retryPolicy = null)
        where TRequest : class
        where IPosResponse : class, new()
    {
        // Sets the process-wide ServicePointManager protocol on every call, which affects all
        // connections using that setting, not only this client's.
        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
        PosResult<IPosResponse> res = new PosResult<IPosResponse>();

        // A null policy falls back to NeverRetry, whose MaxRetries bounds the send loop below.
        retryPolicy ??= RetryPolicy.NeverRetry;

        if (endPoint == null)
        {
            res.AddError("The endpoint (url) is missing.");
            return res;
        }

        // Credentials are chosen by the endpoint's ServiceKind, so API and authentication
        // endpoints each use their own credentials.
        RequestAuthorization credentials = RequestAuthorization.Create(Context.GetCredentials(endPoint.ServiceKind));

        url = CreateUrl(endPoint.Url, url);
        // A provider whose address setting is set is called there instead of its endpoint's host
        // (the path stays the endpoint's).
        if ((Context.CredentialsAuth as PaymentsProviderCredentials)?.Provider is PaymentsNSPsEnum nsp &&
            PaymentsProviderCredentials.GetPaymentProviderAPIUrl(nsp) is string apiurl && !string.IsNullOrWhiteSpace(apiurl))
            url = CreateUrl(apiurl, new Uri(url).PathAndQuery);

        // The method defaults to POST; the body is serialized with the same provider JSON settings
        // that Execute uses to read the response.
        var req = new RequestDetailsAPI<TRequest>(url, method ?? HttpMethods.POST, credentials,
                            requestBody, POSPaymentsWebRequest.GetJsonSettings(),
                requestHeader: new RequestHeader(requestMediaType),
                parameters: queryParameters);

        // The inherited Common hook runs first with no result; any error it reports ends the call
        // before anything is sent.
        if (res.Check(await this.Common(req, null)).HasErrors) return res;

        try
        {
            // Builds the content and message so the request can be logged; an exception here is
            // recorded, but the send loop below still runs.
            res.TimeStamp = Configuration.Now;

            var content = req.GetPostContent();

            var httpreqmsg = req.CreateRequestMessage();
            httpreqmsg.Content = content;

            if (LogRequests || Configuration.LogQueries)
                req.LogHttpRequest(httpreqmsg);
        }
        catch (Exception e)
        {
            res.AddException(e);
        }

        // When the policy still has retries, a finished result whose status is Failed waits and is
        // sent again, while any other result breaks out. The loop never sends more than MaxRetries
        // + 1 times.
        for (var retries = 0; retries <= retryPolicy.MaxRetries; retries++)
        {
            if (LogRequests || Configuration.LogQueries)
            {
                Log.LogWebRequest(LogRequests, req);
            }
            try
            {
                PosResult<IPosResponse> res_execute = await Execute<TRequest, IPosResponse>(req, LogRequests);
                // Errors from a send return at once, with no retry and without the closing Common
                // hook.
                if (res.Check(res_execute).HasErrors) return res;
                res.Object = res_execute.Object;
            }
            catch (Exception e)
            {
                res.AddException("Error in PaymentAPIClient.Execute()", e);
            }
            
            // Should retry ? 
            if (retryPolicy.HasMoreRetries())
            {
                retryPolicy.Retry();
                // Retrying needs IResponseStatus to read the outcome; other response types get an
                // error added, and the loop then breaks because the status check below cannot
                // match.
                var typeRes = typeof(IPosResponse);
                if (!typeRes.ImplementsInterface<IResponseStatus>())
                    res.AddError($"Retrying is not supported for response type {typeRes.Name}.");

                if (res.Finished && 
                    res.Object is IPosResponse posresp &&
                    res.Object is IResponseStatus posstatus &&
                        posstatus.GetStatus() == RequestStatusEnum.Failed)
                {
                    if (Configuration.DebugLevel.IsLevel())
                        ConsoleOut.LogInfo(retryPolicy.GetDescription());

                    // The wait is the policy's delay until the next retry, truncated to whole
                    // milliseconds; zero or less skips the sleep.
                    double waitMilliseconds =  retryPolicy.GetDurationUntilNextRetry().TotalMilliseconds;
                    
                    if (waitMilliseconds > 0) Thread.Sleep((int)waitMilliseconds);
                }
                else
                {
                    break;
                }
            }
        }
        // The Common hook runs again with the filled result, so subclasses can act on the outcome
        // of the request.
        if (res.Check(await Common(req, res)).HasErrors)
            return res;

        return res;

    }

    /// <summary>
    /// Runs a new M's header processor on the thread pool and returns the response headers parsed
    /// into HttpHeaders keyed by the enum T.
    /// </summary>
    protected async Task<Result<HttpHeaders<T>>> ProcessResponse<T, M>(HttpResponseResult response) where T : struct, System.Enum 
            where M : HttpResponseProcessor, new() => await Task.Run(() => new M { }.ProcessHeaders<HttpHeaders<T>, T>(response));

    /// <summary>
    /// Returns early on transport errors or when PostCommonRequest yields an unfinished result. An
    /// empty or whitespace body leaves Object unset without an error. Deserialization messages are
    /// merged even on failure, but Object is set only when deserialization finished.
    /// </summary>
    public async Task<PosResult<IPosResponse>> Execute<TRequest, IPosResponse>(RequestDetails<TRequest> request, bool logrequests = false) 
            where TRequest : class where IPosResponse : class, new()
    {

        PosResult<IPosResponse> result = new();

        var resp_execute = await GenericWebRequest.Execute(request, true);
        Result<string> res_execute = result.Check(resp_execute);
        if (res_execute.HasErrors)
            return result;


        var res_postcommon = await this.PostCommonRequest<TRequest, IPosResponse>(resp_execute, result);
        if (!result.Check(res_postcommon).Finished)
            return result;
        if (resp_execute.Object is string s && !string.IsNullOrWhiteSpace(s))
        {
            var settings = POSPaymentsWebRequest.GetJsonSettings();
            var res_des = JsonUtils.Deserialize<IPosResponse>(s, settings);

            result.Merge(res_des);

            if (res_des.Finished)
                result.Object = res_des.Object;
        }

        return result;

    }

    /// <summary>
    /// Sealed, so payment clients cannot offer invoice sending; this member always yields null.
    /// </summary>
    public override sealed Task<TResult> SendInvoice<TResult, TRes, TRequest>(TRequest request) => null;

    /// <summary>
    /// Checks only the first non-whitespace character: a string of spaces followed by [1,2] is
    /// true, while {} or null is false. The rest is not validated as JSON.
    /// </summary>
    public static bool IsJsonArray(string json)
    {
        if (string.IsNullOrWhiteSpace(json))
            return false;
        json = json.Trim();

        return json.StartsWith("[");
    }
}
