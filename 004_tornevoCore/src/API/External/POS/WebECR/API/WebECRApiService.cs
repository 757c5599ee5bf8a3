/*
 * Talks to a payment provider's web ECR HTTP API for a POS context. It obtains a token, then makes
 * session, sale, void, terminal-listing, auth-code redeem and ECR binding calls through the
 * inherited CommonRequest. EnsureEndPoints sets EndpointAccountAPI and EndpointAPI for an NSP, and
 * GetTokenAsync calls it when given one. The token call targets EndpointAccountAPI and the other
 * requests target EndpointAPI. Common adds provider-specific headers and the X-Api-Key to request
 * details. Most calls wrap the response in a PosResult whose Object is set only when the checked
 * result reports Finished.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.Utils;
using tornevo.Core.External.POS;
using tornevo.Core.Model.POS;
using tornevo.Core.Model.Executor;
using Task = System.Threading.Tasks.Task;
using tornevo.Core.ORM.Enums;
using tornevo.Core.WebRequests;
using Tlk.API.Licensing;
using Tlk.API.Licensing.Utils;
using tornevo.Core.API.External.POS.WebECR.Model;
using tornevo.Core.ORM.Model.Attributes;
using System.ComponentModel;
using tornevo.Core.ORM.Model;
using System.IO;
using tornevo.Core.API.POS;

namespace tornevo.Core.API.External.POS.WebECR.API
{
    public class WebECRApiService : PaymentAPIClient
    {
        // This is to be used ONLY DURING TESTING FOR MOCKING THE NSP API
        public static string webecr_hardcoded => null;

        /// <summary>
        /// Set by GetTokenAsync when it receives an NSP; AddCommonHeaderKeyValue reads it to decide
        /// whether the Epay headers are added.
        /// </summary>
        public PaymentsNSPsEnum PaymentsNSP { get; private set; }

        private static string tmpPath => Configuration.app_temp_dir;

        private string redeemcode_file => null;
        /// <summary>
        /// Path of a file that may hold an X-Api-Key; while it evaluates to null, GetXAPIKey
        /// returns null without touching the file system.
        /// </summary>
        private string xapikey_file => null;

        public WebECRApiService(IPosContext context, PosProviderDeploymentInfo endpoints, StageEnum stage, string name) : base(context, endpoints, stage, name) { }
        /// <summary>
        /// Requests a token using the context's user id as username and its secret key as password.
        /// When an NSP is given, it is stored on the instance and in the request, and the endpoints
        /// are resolved for it; with no NSP, the current EndpointAccountAPI is reused.
        /// </summary>
        public override async Task<PosResultBase> GetTokenAsync(PaymentsNSPsEnum? paymentProviderNSP = null)
        {
            string username = ((ORMObject)this.Context.CredentialsAuth).UserId;
            string password = this.Context.CredentialsAuth.GetSecretKey();

            var req = new WebECRTokenRequest(username, password);
            if (paymentProviderNSP != null)
            {
                this.PaymentsNSP = paymentProviderNSP.Value;
                req.PaymentsNSP = paymentProviderNSP.Value;
                // When a single testing NSP is fixed on the provider and the requested one
                // differs, an empty result is returned and no request is sent.
                if (WebECRPaymentsProvider.HARDCODED_TESTING_SINGLE_NSP is PaymentsNSPsEnum hardcoded_nsp &&
                    paymentProviderNSP != hardcoded_nsp)
                {
                    Log.WriteLine($"Hardcoded NSP is defined `{hardcoded_nsp}` but the " +
                        $"selected NSP `{paymentProviderNSP}` is different. GetToken Cancelled");
                    var resultEC = new PosResult<WebECRTokenResponse> { };
                    return resultEC;
                }
                // Runs after the NSP check, so a cancelled call leaves both endpoints unchanged.
                EnsureEndPoints(paymentProviderNSP.Value);
            }
            var result = await this.CommonRequest<IGetTokenRequest, WebECRTokenResponse>(
                EndpointAccountAPI,
                $"token/",
                HttpMethods.POST,
                req,
                MediaTypes.ApplicationJson
            );
            // When the server omits ExpiresInSeconds, the lifetime is derived from the JWT's
            // expiry; for example, an expiry 600 seconds after Configuration.UtcNow gives
            // ExpiresInSeconds = 600.
            if (result.Finished &&
                result.Object is WebECRTokenResponse tokenResponse &&
                tokenResponse.ExpiresInSeconds is null &&
                tokenResponse.Token is string token)
            {
                var res_jwtExpiration = JwtExpirationHelper.GetTokenExpiration(token);
                var duration_webecr = TimeSpan.FromSeconds(1800);
                // The expiry is used only if it was read and lies after a fixed cutoff; otherwise
                // ExpiresInSeconds stays null.
                if (res_jwtExpiration.Finished &&
                    res_jwtExpiration.Object is DateTime validTo &&
                    validTo > new DateTime(2025, 1, 1))
                {
                    duration_webecr = validTo.Subtract(Configuration.UtcNow);
                    tokenResponse.ExpiresInSeconds = Convert.ToInt32(duration_webecr.TotalSeconds);
                }
            }
            return result;
        }
        /// <summary>
        /// Maps the NSP to an endpoint flavour and looks up the authentication endpoint for the
        /// testing or production stage chosen by configuration. If one exists, its stage and
        /// flavour select the matching API endpoint. When no authentication endpoint is found, both
        /// endpoints keep their earlier values.
        /// </summary>
        public override void EnsureEndPoints(PaymentsNSPsEnum paymentsNSP)
        {
            string flavour = WebECRPaymentsProvider.GetFromNSP(paymentsNSP);
            var endpointAccount = endpoints.GetEndpoint(
                ServiceKindEnum.APIAuthentication,
                Configuration.APIClientTestingEndpoint ? StageEnum.Testing : StageEnum.Production,
                flavour
                );
            if (endpointAccount is EndpointInfo endpointAccountFound)
            {
                this.EndpointAccountAPI = endpointAccountFound;
                this.EndpointAPI = endpoints.GetEndpoint(
                    ServiceKindEnum.API,
                    endpointAccountFound.Stage,
                    endpointAccountFound.Flavour
                );
            }
        }
        /// <summary>
        /// A null intentId returns an empty result without a request, and it carries an error only
        /// when the caller expects the session to exist. Lookups of optional sessions therefore
        /// return neither an object nor an error.
        /// </summary>
        public override async Task<PosResult<ISessionResponse>> GetSessionById(string intentId, RetryPolicy retryPolicy = null, bool expectToExist = true)
        {
            var result = new PosResult<ISessionResponse> { };
            if (intentId is null)
            {
                if (expectToExist)
                    result.AddError("No intentId ID provided");
                return result;
            }
            var res_getintent = await CommonRequest<object, WebECRSessionResponse>(
                EndpointAPI,
                $"transactionintent/{intentId}/",
                HttpMethods.GET,
                null,
                MediaTypes.ApplicationJson,
                retryPolicy: retryPolicy
                );
            if (result.Check(res_getintent).Finished &&
                res_getintent.Object is WebECRSessionResponse transresponse)
            {
                result.Object = transresponse;
            }
            return result;
        }
        /// <summary>
        /// Posts the sale to the terminal named by SourceCode. On success, it translates the
        /// provider's intent result and status through the inherited MapTransactionResult and
        /// MapTransactionStatus tables.
        /// </summary>
        public override async Task<PosResult<global::IPosTransactionResponse>> SaleRequest(PosTransactionRequestBase saleRequest)
        {
            var r = new PosResult<global::IPosTransactionResponse> { };
            var result = await CommonRequest<PosTransactionRequestBase, WebECRTransactionIntentResponse>(
                EndpointAPI,
                $"terminal/{saleRequest.SourceCode}/txninit/",
                HttpMethods.POST,
                saleRequest,
                MediaTypes.ApplicationJson
            );
            if (r.Check(result).Finished &&
                result.Object is WebECRTransactionIntentResponse response)
            {
                r.Object = result.Object;
                // IntentResult is cast to int for its lookup, while Status is used as its own key.
                r.TransactionResult = MapTransactionResult[(int)response.IntentResult];
                r.TransactionStatus = MapTransactionStatus[response.Status];
            }
            return r;
        }
        /// <summary>
        /// Same flow as SaleRequest, sent to the terminal's txnvoid endpoint.
        /// </summary>
        public override async Task<PosResult<global::IPosTransactionResponse>> VoidRequest(POSVoidRequestBase voidRequest)
        {
            var r = new PosResult<global::IPosTransactionResponse> { };
            var result = await CommonRequest<POSVoidRequestBase, WebECRTransactionIntentResponse>(
                EndpointAPI,
                $"terminal/{voidRequest.SourceCode}/txnvoid/",
                HttpMethods.POST,
                voidRequest,
                MediaTypes.ApplicationJson
            );
            if (r.Check(result).Finished &&
                result.Object is WebECRTransactionIntentResponse response)
            {
                r.Object = result.Object;
                r.TransactionResult = MapTransactionResult[(int)response.IntentResult];
                r.TransactionStatus = MapTransactionStatus[response.Status];
            }
            return r;
        }
        /// <summary>
        /// Collects all transactions and then all transaction intents, each through its own paging
        /// loop, and returns them together in one PaginatedListSessionsResponse. An error on any
        /// page ends the call with no Object set.
        /// </summary>
        override public async Task<PosResult<PaginatedListSessionsResponse>> GetSessions2(DateTime? dateTime)
        {
            var result = new PosResult<PaginatedListSessionsResponse> { };
            var listTransactions = new List<WebECRTransactionForListResponse>();
            // Starting with an empty string instead of null makes the loop run at least once; it
            // stops when a page reports a null Next.
            string next = "";
            while (next != null)
            {
                var res_trans = await CommonRequest<object, PaginatedListSessionsResponse>(
                    EndpointAPI,
                    $"transaction/",
                    HttpMethods.GET
                );
                var res = result.Check(res_trans);
                if (res.HasErrors)
                    return result;
                if (res_trans.Object as PaginatedListSessionsResponse is PaginatedListSessionsResponse inteds)
                {
                    // Called before TransactionList is read from the page.
                    inteds.SetTransanctionList();
                    listTransactions.AddRange(inteds.TransactionList);
                    next = inteds.Next;
                }
            }

            var listIntents = new List<WebECRTransactionIntentForListResponse>();
            // Reset so the intent loop also runs at least once.
            next = "";
            while (next != null)
            {
                var res_intends = await CommonRequest<object, PaginatedListSessionsResponse>(
                    EndpointAPI,
                    $"transactionintent/",
                    HttpMethods.GET
                );
                var res = result.Check(res_intends);
                if (res.HasErrors)
                    return result;
                if (res_intends.Object as PaginatedListSessionsResponse is PaginatedListSessionsResponse inteds)
                {
                    inteds.SetIntentList();
                    listIntents.AddRange(inteds.IntentList);
                    next = inteds.Next;
                }
            }
            result.Object = new PaginatedListSessionsResponse { IntentList = listIntents, TransactionList = listTransactions };
            return result;
        }
        /// <summary>
        /// Sends no request and returns an empty result.
        /// </summary>
        override public async Task<PosResult<AbortSessionResponse>> AbortSessionId(string sessionId, string cashRegisterId)
        {
            var result = new PosResult<AbortSessionResponse> { };
            return await Task.FromResult(result);
        }
        /// <summary>
        /// Lists terminals with GET terminal/ and copies the page's Results into a
        /// PosDeviceListResponse.
        /// </summary>
        override public async Task<PosResult<PosDeviceListResponse<T>>> SearchPosDevices<T>(PaymentsNSPsEnum paymentsNSPs, PosDeviceRequestBase posDeviceRequest = null)
        {
            var r = new PosResult<PosDeviceListResponse<T>> { };
            var request = new WebECRPosDeviceRequest();
            var res_terminals = await CommonRequest<WebECRPosDeviceRequest, WebECRPosDeviceResponse<WebECRPosDeviceResponse>>(
                this.EndpointAPI,
                $"terminal/",
                HttpMethods.GET
                );
            if (r.Check(res_terminals).Finished &&
                res_terminals.Object as WebECRPosDeviceResponse<WebECRPosDeviceResponse> is WebECRPosDeviceResponse<WebECRPosDeviceResponse> res)
            {
                var listResponse = new PosDeviceListResponse<WebECRPosDeviceResponse> { };
                listResponse.AddRange(res.Results);
                r.Object = listResponse;
            }
            return r; 
        }
        /// <summary>
        /// Binds the response's "results" key to Results, so the base paginated type can be filled
        /// from this provider's payload.
        /// </summary>
        public class WebECRPosDeviceResponse<T> : PaginatedPosDeviceListResponse<T>
        {
            [ModelAttributesAPI("results")]
            public override List<T> Results { get; set; }
        }
        /// <summary>
        /// Posts the auth code to authorization/redeem/. Common skips the X-Api-Key for this URL
        /// because it contains "redeem".
        /// </summary>
        override public async Task<PosResult<RedeemAuthCodeResponse>> RedeemAuthCode(RedeemAuthCodeRequest req)
        {
            var r = new PosResult<RedeemAuthCodeResponse> { };
            var res_redeem = await CommonRequest<RedeemAuthCodeRequest, RedeemAuthCodeResponse>(
                this.EndpointAPI,
                $"authorization/redeem/",
                HttpMethods.POST,
                req
                );
            // On errors the result is returned with no Object; otherwise the response is copied
            // only if it has the expected type.
            if (r.Check(res_redeem).HasErrors)
                return r;
            if (res_redeem.Object as RedeemAuthCodeResponse is RedeemAuthCodeResponse res)
                r.Object = res;
            return r;
        }
        /// <summary>
        /// Starts ECR binding on the given terminal; only EcrId is copied from the caller's request
        /// into the provider's own request body.
        /// </summary>
        override public async Task<PosResult<IPOSECRInit>> BindPOSEcr(IPOSECRInit bindrequest, IPOSTerminal posterminal)
        {
            var r = new PosResult<IPOSECRInit> { };
            var request = new WebECRBindInitRequest();
            request.EcrId = bindrequest.EcrId;
            var res_bindecr = await CommonRequest<WebECRBindInitRequest, WebECRBindInitResponse>(
                this.EndpointAPI,
                $"terminal/{posterminal.SourceCode}/ecrbind/",
                HttpMethods.POST,
                request
                );
            if (r.Check(res_bindecr).HasErrors)
                return r;
            if (res_bindecr.Object as WebECRBindInitResponse is WebECRBindInitResponse res)
                r.Object = res;
            return r;
        }
        /// <summary>
        /// Second binding step: forwards EcrId, SessionKey and Checksum to the terminal's
        /// ecrkeyexchange endpoint.
        /// </summary>
        override public async Task<PosResult<IPOSECRExchangeKeys>> BindPOSEcrExhchangeKeys(IPOSECRExchangeKeys bindrequest, IPOSTerminal posterminal)
        {
            var r = new PosResult<IPOSECRExchangeKeys> { };
            var request = new WebECRBindExchangeKeysRequest();
            request.EcrId = bindrequest.EcrId;
            request.SessionKey = bindrequest.SessionKey;
            request.Checksum = bindrequest.Checksum;
            var res_bindecr = await CommonRequest<WebECRBindExchangeKeysRequest, WebECRBindExchangeKeysResponse>(
                this.EndpointAPI,
                $"terminal/{posterminal.SourceCode}/ecrkeyexchange/",
                HttpMethods.POST,
                request
                );
            if (r.Check(res_bindecr).HasErrors)
                return r;
            if (res_bindecr.Object as WebECRBindExchangeKeysResponse is WebECRBindExchangeKeysResponse res)
                r.Object = res;
            return r;
        }

        //LOGIN 
        public async override Task<TResult> Login<TResult, TRes>()
        {
            // Calls GetTokenAsync with no NSP, so the endpoints already set are used and
            // PaymentsNSP is left as is. The result is returned through an as cast, so a TResult
            // that is not compatible with PosResult<WebECRTokenResponse> yields null.
            var r = new PosResult<WebECRTokenResponse> { };
            var res_token = await GetTokenAsync();
            r.Check(res_token);
            if (r.Finished)
                r.Object = res_token.Object;
            return r as TResult;
        }

        /// <summary>
        /// Adds headers to an outgoing request when request details are given and no result exists
        /// yet; it returns a new Result in every case.
        /// </summary>
        public async override Task<Result> Common<TRequest>(RequestDetailsAPI<TRequest> req, Result result)
        {
            var newResult = new Result();
            if (req != null && result == null)
            {
                AddCommonHeaderKeyValue(req);

                // Token and redeem calls are sent without an X-Api-Key; any other URL containing
                // either word is excluded the same way.
                if (!req.Url.Contains("token") && !req.Url.Contains("redeem"))        
                {
                    // A key read from the file wins over the credentials' secret key. Blank or
                    // whitespace values from either source are ignored, and when both are blank no
                    // header is added.
                    string xapikey = null;
                    var xapikey_file = GetXAPIKey();
                    if (xapikey_file != null && !string.IsNullOrWhiteSpace(xapikey_file))
                    {
                        Log.WriteLine("X_Api_Key found in file and will be used in header request", true);
                        xapikey = xapikey_file;
                    }
                    else
                    {
                        var xapiley_user = Context?.CredentialsAuth?.GetSecretKey();
                        if (xapiley_user != null && !string.IsNullOrWhiteSpace(xapiley_user))
                        {
                            Log.WriteLine("X_Api_Key found in user setttings and will be used in header request", true);
                            xapikey = xapiley_user;
                        }
                    }
                    if (xapikey != null)
                        req.AddHeaderKeyValue(CommonHeaderKey.X_Api_Key, xapikey);
                }
            }
            await Task.FromResult(0);
            return newResult;
        }

        /// <summary>
        /// Adds the Accept and User-Agent headers, taking each header name from the enum
        /// attribute's Description and its value from ShortDescription. They are added only for
        /// Epay, recognised either by the NSP chosen in GetTokenAsync or by the endpoint flavour,
        /// with EndpointAPI's flavour preferred over EndpointAccountAPI's.
        /// </summary>
        private void AddCommonHeaderKeyValue(IRequestDetails req)
        {
            var flavour = this.EndpointAPI?.Flavour
                ?? this.EndpointAccountAPI?.Flavour;
            if (PaymentsNSP == PaymentsNSPsEnum.Epay || flavour == "epay")
            {
                CommonAttribute desc = EnumUtils.GetEnumAttrCommon(CommonHeaderKey.Accept);
                req.Header.Add(desc.Description, desc.ShortDescription);
                desc = EnumUtils.GetEnumAttrCommon(CommonHeaderKey.User_Agent);
                req.Header.Add(desc.Description, desc.ShortDescription);
            }
        }
        /// <summary>
        /// With a path set, a missing file is created empty and then read. The first call then
        /// returns an empty string, and Common falls back to the credentials' key.
        /// </summary>
        private string GetXAPIKey()
        {
            if (xapikey_file is null)
                return null;
            if (!File.Exists(xapikey_file))
                File.WriteAllText(xapikey_file, "");
            return File.ReadAllText(xapikey_file);
        }

        /// <summary>
        /// Sends nothing and returns an empty result.
        /// </summary>
        public override Task<PosResult<IECRPOSCommand>> ExecuteCommand(IECRPOSCommand request)
        {
            return Task.FromResult(new PosResult<IECRPOSCommand> { });
        }

        public override Task<PosResult<IEnumerable<ISessionResponse>>> GetSessions(DateTime? dateTime)
        {
            return null;
        }
    }
}
