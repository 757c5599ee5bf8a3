using tornevo.Core.API;
using tornevo.Core.API.POS;
using tornevo.Core.API.Storage;
using tornevo.Core.API.Utils;
using tornevo.Core.External.POS;
using tornevo.Core.Model;
using tornevo.Core.Model.Executor;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.ORM.Model.POS;
using tornevo.Core.ProviderService.NSPs;
using Newtonsoft.Json;
using Tlk.API.Licensing;
using System;

namespace tornevo.Core.API.External.POS.Services
{

    /// <summary>
    /// PosTransactionManagerBase class
    /// This class is used to manage POS payments and transactions with the customer's terminals (payments specialized devices)
    /// Is used in POS applications to manage payments and transactions with the POS devices (payment tools / terminals)
    /// Responsibilities:
    /// 
    /// - Manages the communication with the POS devices (payment tools / terminals)
    /// - Handles the authentication process with the payment provider
    /// - Handles the session management with the payment provider
    /// - Handles the connection with the POS devices (payment tools / terminals)
    /// - Handles the communication with the POS devices (payment tools / terminals)
    /// - Handles the payment process with the POS devices (payment tools / terminals)
    /// - Handles the void process with the POS devices (payment tools / terminals)
    /// - Handles the error handling and validation for the POS operations and contextual configuration/options
    /// </summary>
    /// <typeparam name="TPayProv">The type of payment provider interface to be implemented</typeparam>   

    public class PosTransactionManagerBase<TPayProv> : IPosTransactionManager<TPayProv> where TPayProv : IPaymentsProvider
    {

        static AnsiConsoleOut Out => Configuration.ConsoleOut;

        #region <PROPS>

        public IInvoicingProvider InvoicingProvider { get; }

        public int PaymentsNSPsInt => (int)PaymentProviderNSP;

        /// <summary>
        /// Provider interface for payment transactions within this POS context
        /// </summary>
        public TPayProv PaymentsProvider { get; }

        /// <summary>
        /// All sessions cached during POS context
        /// </summary>
        public StoreSessions Sessions { get; set; }

        /// <summary>
        /// Associated POS terminal for the POS context
        /// </summary>
        public IPOSTerminalBase? PosTerminal { get; set; }

        /// <summary>
        /// List of all POS terminals available for the POS context
        /// </summary>
        public IEnumerable<IPOSTerminalBase>? PosTerminals { get; set; }

        // special error for POS transactions
        public ResultItem Error { get; private set; }
        public void SetError(ResultItem ResultItem) => Error = ResultItem;

        public PaymentsNSPsEnum PaymentProviderNSP { get; }

        public PaymentsNSPsAttribute PaymentProviderInfo => PaymentProviderNSP.GetEnumAttr<PaymentsNSPsAttribute, PaymentsNSPsEnum>(false);

        public T GetPaymentsProvider<T>() where T : class => PaymentsProvider as T;

        #endregion

        #region <CTOR>

        public PosTransactionManagerBase(PaymentsNSPsEnum nsp, TPayProv paymentsProvider,IProviderSignatureConfig providerSignatureConfig)
        {
            PaymentsProvider = paymentsProvider;
            PaymentProviderNSP = nsp;
            InvoicingProvider = new InvoicingProvider(providerSignatureConfig);
            Sessions = new StoreSessions();
        }

        #endregion

        #region <METHODS>


        /// <summary>
        /// Generic request manager for payment and billing processing
        /// </summary>
        public IPaymentsAPIClient ApiService => PaymentsProvider.ApiService;

        /// <summary>
        /// Pos provider context containing payment and billing processing APIs providers global configurations
        /// </summary>
        public IPosContext PosContext => ApiService.Context;

        /// <summary>
        /// App credentials for accessing payment and billing APIs
        /// </summary>
        public AppCredentials Credentials => PaymentsProvider.ApiService.Context.Credentials;

        public bool HasActiveCredentials => Credentials?.Token?.IsActive ?? false;

        // hide ApiService from IPosTransactionManager
        ProviderAPIClientBase IPosTransactionManager.ApiService => throw new NotImplementedException();

        /// <summary>
        /// Return the POS Comm API protocol (how we communicate with the server and client in POS domain)
        /// </summary>
        /// <returns></returns>
        public POSProtocolType GetEFTPOSAPIProtocol()
        {
            return PosTerminal is POSTerminal t ? PosTransactionManagers.GetEFTPOSAPIProtocol(t) : POSProtocolType.Unknown;
        }

        /// <summary>
        /// Set the credentials and optional stage for the pos context
        /// </summary>
        /// <param name="creds"></param>
        /// <param name="apiStage"></param>
        public void SetCredentials(AppCredentials creds, StageEnum? apiStage = default)
        {
            PosContext.SetCredentials(creds, apiStage);
        }

        /// <summary>
        /// Get all connected POS terminals
        /// </summary>
        /// <param name="PaymentsNSPs"></param>
        /// <returns></returns>
        protected virtual async Task<PosResult<IEnumerable<IPOSTerminal>>> GetConnectedPOSTerminals<TPosDeviceResponse>(int PaymentsNSPs, PosDeviceRequestBase? request = null) where TPosDeviceResponse : class, IPOSTerminal
        {
            IEnumerable<POSTerminal>? devices = default;
            var res = new PosResult<IEnumerable<IPOSTerminal>>();
            PaymentsNSPsEnum? nsp = null;
            // filter data
            if (PaymentsNSPs > 0)
            {
#pragma warning disable CA1369
                // The int is cast straight to the enum with no range check, so any positive value
                // reaches the provider search.
                nsp = (PaymentsNSPsEnum)PaymentsNSPs;
#pragma warning restore CA1369
            }
            // A zero or negative PaymentsNSPs leaves nsp null, so nsp!.Value throws here; callers
            // must pass a positive provider code.
            var res_searchDevices = await ApiService.SearchPosDevices<TPosDeviceResponse>(nsp!.Value, null);
            // Terminals are taken only when the search finished and its object is a sequence of
            // POSTerminal; otherwise res carries the search errors and PosTerminals keeps its old
            // value.
            if (res.Check(res_searchDevices) is PosResult<PosDeviceListResponse<TPosDeviceResponse>> res_search && res_search.Finished && res_search.Object is IEnumerable<POSTerminal> devices_t)
            {
                PosTerminals = devices = devices_t;
                IEnumerable<POSTerminal>? posTerms = PosTerminals.OfType<POSTerminal>();
                PaymentsNSPsEnum paymentNsp = this.PaymentProviderNSP;
                string? userSettings = Configuration2.options.GetItemValue(paymentNsp, OptCommonItems.POSTerminal_UserSettings, false);
                foreach (POSTerminal posTerminal in posTerms)
                {
                    posTerminal.ProviderNSP = paymentNsp;
                    // The saved user settings are parsed again for every terminal found; the
                    // result is the same each time because userSettings is read once above.
                    POSTerminalBase[]? userPOSTerminals = PosTransactionManagers.GetPOSTerminalsForUser(userSettings);
                    // Saved user settings are applied only when they parse to a non-empty array;
                    // with null or empty settings each terminal keeps the values the provider
                    // sent.
                    if (((userPOSTerminals != null) ? (userPOSTerminals.Any<POSTerminalBase>() ? 1 : 0) : 0) != 0)
                    {
                        foreach (POSTerminalBase userPosTerminal in userPOSTerminals!)
                        {
                            // A saved cash register id overrides the provider value only when it
                            // is not null, so a saved entry without one leaves the terminal's own
                            // id in place.
                            if (posTerminal.TerminalId == userPosTerminal.TerminalId && userPosTerminal.CashRegisterId != null) posTerminal.CashRegisterId = userPosTerminal.CashRegisterId;
                            // When several saved entries mark different terminals as selected,
                            // PosTerminal ends up as the last match in the order the provider
                            // returned them.
                            if (posTerminal.TerminalId == userPosTerminal.TerminalId && userPosTerminal.Selected)
                            {
                                posTerminal.Selected = userPosTerminal.Selected;
                                PosTerminal = posTerminal;
                            }
                        }
                    }
                }
                // When no terminal was marked selected by the user settings or the provider, the
                // first terminal found becomes the active one, so a non-empty list always has
                // exactly one chosen default.
                if (PosTerminals != null && PosTerminals.Any<IPOSTerminalBase>() && !PosTerminals.Any(x => x.Selected))
                {
                    PosTerminal = PosTerminals.FirstOrDefault();
                    PosTerminal!.Selected = true;
                }
                res.Object = PosTerminals;
                // Logs selected terminals first, then by terminal id, each line prefixed with its
                // index.
                Out.LogInfo(devices.OrderByDescending(x => x.Selected).ThenBy(x => x.TerminalId).SelectWithIndex().Select(x => $"{x.index}: {x.item.Describe()}").ToTextLines());
            }
            return res;
        }

        /// <summary>
        /// Method to initiate a void transaction with the POS device
        /// </summary>
        public virtual async Task<PosResult<PosTransactionResponseBase>> InitiatePOSVoidTransaction(POSVoidRequestBase request)
        {
            PosTransactionResponseBase? response = default;
            var r = new PosResult<PosTransactionResponseBase>();
            try
            {
                // Signs in first; if no active token exists and no login credentials are
                // configured, the result carries an error and no void is sent.
                var creds = r.Check(await EnsureAuthentication());
                if (creds.Finished)
                {
                    // Holds the credentials until the provider response replaces them; on a failed
                    // void the caller still gets this object along with the errors.
                    r.Object = creds.Object;
                    // check session id validity
                    if (request?.RequestId != null)
                    {
                        string? sessionId = request?.RequestId;
                        // A request id that already matches a provider session with an error is
                        // refused, so the same id is not reused for a second void.
                        var val_requestId = await ValidateRequestId<string>(sessionId!);
                        // The request is refused only when the lookup finished and returned error
                        // details; a failed lookup lets the void go ahead.
                        if (val_requestId.Finished && val_requestId.Object != null) { r.AddError($"A session exists for the provided request id ({sessionId}). {(val_requestId.Object != null ? "Session details: " + val_requestId.Object?.ToString() : "")}"); return r; }
                        else Out.LogInfo("The session id is valid for new request.");
                    }
                    var res_process = await PaymentsProvider.ProcessVoidTransaction(request!);
                    // The request is logged after the provider call, so the log shows any fields
                    // the call filled in.
                    Out.LogInfo(JsonConvert.SerializeObject(request, POSPaymentsWebRequest.GetJsonSettings().Get()));
                    if (r.Check(res_process).Finished
                        && (response = res_process.GetObject()!) != null)
                    {
                        Out.LogInfo("",response.ToJsonString(), DialogType.Success);
                        r.Object = response;
                    }
                    else return r;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from an unauthenticated or null request, is turned
                // into an internal error on the result instead of being thrown.
                r.AddException("An error occurred while processing the void transaction.", ex, MessageVisibility.Internal);
            }
            return r;
        }

        /// <summary>
        /// DON'T CALL THIS BASE METHOD DIRECTLY. Use the PrepareRequest method instead. This method is used to serialize the request properties to the provider API.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public virtual Result<PosTransactionRequestBase> SerializeRequestProperties(PosTransactionRequestBase request)
        {
            return null!;
        }

        /// <summary>
        /// Method to initiate a payment transaction with the POS device
        /// </summary>
        public virtual async Task<PosResult<PosTransactionResponseBase>> InitiatePOSPayment(PosTransactionRequestBase request)
        {
            PosTransactionResponseBase? response = default;
            var r = new PosResult<PosTransactionResponseBase>();
            try
            {
                // Signs in first; without an active token or stored login credentials the payment
                // is not sent and the result carries the error.
                var creds = r.Check(await EnsureAuthentication());
                if (creds.Finished)
                {
                    r.Object = creds.Object;
                    // check session id validity
                    if (request?.RequestId != null)
                    {
                        string? sessionId = request?.RequestId;
                        // A request id whose existing session reports an error is refused before
                        // anything is signed or sent, so the id is not reused.
                        var val_requestId =  await ValidateRequestId<string>(sessionId!);
                        if (val_requestId.Finished && val_requestId.Object != null) { r.AddError($"A session exists for the provided request id ({sessionId}). {(val_requestId.Object != null ? "Session details: " + val_requestId.Object?.ToString() : "")}"); return r; }
                        else Out.LogInfo("The session id is valid for new payment request.");
                    }

                    // Signing has to happen before ProcessTransaction so the provider receives the
                    // signature fields. The returned Result is ignored, so a signing failure does
                    // not stop the payment being sent.
                    PrepareTransactionRequest(request!);

                    var res_process = await PaymentsProvider.ProcessTransaction(request!);
                    Out.LogInfo(JsonConvert.SerializeObject(request, POSPaymentsWebRequest.GetJsonSettings().Get()));
                    
                    
                    // A finished call with a null object returns r as it is, still holding the
                    // credentials instead of a response.
                    if (r.Check(res_process).Finished
                        && (response = res_process.GetObject()!) != null)
                    { 
                        Out.LogInfo("",response.ToJsonString(), DialogType.Success);
                        r.Object = response;
                    }
                    else return r;
                }
            }
            catch (Exception ex)
            {
                r.AddException("An error occurred while processing the transaction.", ex, MessageVisibility.Internal);
            }
            return r;
        }

        public virtual Result PrepareTransactionRequestForURICall(PosTransactionRequestBase request)
        {
            var r = PrepareTransactionRequest(request);
            return r;
        }
        /// <summary>
        /// Create the provider signature (from private key) for the payment request for API call arguments to the POS device
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public Result PrepareTransactionRequest(PosTransactionRequestBase request)
        {
            var result = new Result();
            try
            {
                // A request that needs no signature skips both branches but is still prepared with
                // the signature config below.
                if (request.SignatureRequired())
                {
                    // A caller-supplied signature token takes priority over generating a new
                    // signature from the private key.
                    if (request.PaymentSignatureToken == null)
                    {
                        // Create, sign and prepare the payment request
                        InvoicingProvider.GenerateSignature(request, request.InvoicingProvider);
                    }
                    else
                    {
                        // overriden by the caller (eg importer drafts from other providers)
                        InvoicingProvider.SetProviderSignatureData(request, request.InvoicingProvider, request.PaymentSignatureToken);
                    }
                }
                // Runs for every request, signed or not, after any signature data has been set on
                // it.
                request.PrepareRequest(InvoicingProvider.SignatureConfig);

            }
            catch (Exception e)
            {
                // Errors are only recorded on the result and never thrown, so callers must check
                // it.
                result.AddException($"An error occurred while preparing the transaction request.", e, MessageVisibility.Internal);
            }

            return result;
        }

        /// <summary>
        /// Validates that a session is not already active for the given SessionId in the POS Terminal 
        /// </summary>
        private async Task<Result<ResultItem>> ValidateRequestId<T>(string requestId) where T : class
        {
            (int Code, T Data, string Message)? error = default;
            var r = new Result<ResultItem>();
            // Uses NeverRetry and expectToExist false because a missing session is the normal case
            // for a new request id.
            var res_session = await GetSessionId(requestId, RetryPolicy.NeverRetry, false);
            // Only a session that reports an error yields an object; a missing session or one
            // without error details leaves Object null, which callers treat as the id being free.
            if (r.Check(res_session) is { } val_res_session && val_res_session.Finished && res_session.GetObject() is ISessionResponse session && (error = session.GetError<T>()) != null)
            {
                // The message takes the form "message (code)", and the code is repeated as the
                // item's code.
                r.Object = new ResultItem($"{error?.Message} ({error?.Code})", code: error?.Code.ToString());
            }
            return r;
        }

        /// <summary>
        /// Get all connected POS terminals bound to this company
        /// </summary>
        /// <param name="PaymentsNSPsInt"></param>
        /// <returns></returns>
        public virtual async Task<Result<IEnumerable<IPOSTerminalBase>>> GetMyConnectedPOSTerminals(int PaymentsNSPsInt)
        {
            var r = new Result<IEnumerable<IPOSTerminalBase>>();
            var res_creds = await EnsureAuthentication();
            // If sign-in fails, an empty result with no errors is returned, so callers cannot tell
            // a failure apart from no terminals.
            if (res_creds.HasValue().HasErrors) return r;
            var res_terminals = await GetConnectedPOSTerminals<POSTerminal>(PaymentsNSPsInt);
            // The cast to IEnumerable<IPOSTerminal> gives null if the stored list is not of that
            // type.
            if (r.Check(res_terminals).Finished) r.Object = res_terminals.Object as IEnumerable <IPOSTerminal>;
            return r;
        }



        /// <summary>
        /// Get sessions for a given date
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public async Task<Result<List<ISessionResponse>>> GetSessions(DateTime? date)
        {
            var r = new Result<List<ISessionResponse>>();
            var result = await ApiService.GetSessions(date);
            if (r.Check(result).Finished)
            {
                List<ISessionResponse> sessions = result.Object.ToTypedList<ISessionResponse>();
                foreach (ISessionResponse? s in sessions)
                {
                    // Each fetched session is added to the in-memory cache using the same flags as
                    // GetSessionId.
                    Sessions.Add(s, true, true);
                }
                r.Object = sessions;
            }
            return r;
        }

        /// <summary>
        /// Get session by id
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="retryPolicy"></param>
        /// <returns></returns>
        public virtual async Task<Result<ISessionResponse>> GetSessionId(string sessionId, RetryPolicy retryPolicy, bool expectToExist = true)
        {
            string descr;
            var r = new Result<ISessionResponse>();
            var res_session = await ApiService.GetSessionById(sessionId, retryPolicy, expectToExist);
            if (r.Check(res_session).Finished)
            {
                // A session that has an event description adds an error when its status is
                // Failed and a warning otherwise; the session is still returned in both
                // cases.
                if (res_session.Object is ISessionResponse __ && (descr = __.EventDescription!) != null)
                {
                    if (__.Status == RequestStatusEnum.Failed)
                        r.AddError(descr, __.EventId.ToString(), null, null, 2, __.EventId.ToString());
                    else
                        r.AddWarning(descr, __.EventId.ToString());
                }
                ISessionResponse? session = res_session.GetObject();
                // Every session fetched is cached in Sessions, whether or not it reported an
                // error.
                if (session != null) Sessions.Add(session, true, true);
                r.Object = session;
            }
            return r;
        }
        /// <summary>
        /// Create a new payment reference ID
        /// </summary>
        /// <returns></returns>
        public virtual string CreateUniqueId(string registerName)
        {
            // Local time is used at one-second resolution, so two ids made for the same register
            // within one second are identical. For example, register "R1" at 2:05:09 pm on the 3rd
            // of March of year 2000 gives "R1D20000303140509".
            string? now = DateTime.Now.ToString("yyyyMMddHHmmss");
            return registerName + "D" + now;
        }

        /// <summary>
        /// Converts a POSTerminal to a TransactionManager (NSP)
        /// </summary>
        /// <param name="pOSTerminal"></param>
        /// <returns></returns>
        public virtual IPosTransactionManager? GetPaymentManager(POSTerminal pOSTerminal)
        {
            return null;
        }


        /// <summary>
        /// BaseClass authentication, needs to be initialized if called again with fresh credentials
        /// </summary>
        /// <returns></returns>
        public async Task<Result<AppCredentials>> EnsureAuthentication()
        {
            var r = new Result<AppCredentials>(LogStrategies.LogDefault);
            // An active cached token is reused and no login is made.
            if (HasActiveCredentials)
            {
                r.Object = Credentials;
                return r;
            }
            // Login is attempted only with the context's stored auth credentials; fresh ones must
            // be set through SetCredentials before this method can recover from an expired token.
            AppCredentials? credsAuth = PosContext?.CredentialsAuth;
            PosResult<AppCredentials>? res_login = default;
            bool hasCredsAuth = credsAuth != null;
            if (hasCredsAuth)
                res_login = await PaymentsProvider.Login<AppCredentials>(credsAuth!);
            if (hasCredsAuth && r.Check(res_login!).Finished)
            {
                r.Object = res_login!.Object as AppCredentials;
            }
            else
            {
                // The same message appears whether credentials are missing or the login itself
                // failed.
                r.AddError("No authentication credentials found for (" + PaymentProviderNSP.ToString() + ").");
            }
            return r;
        }

        public virtual async Task<PosResult<IPOSECRInit>> BindPOSEcr(IPOSECRInit bindrequest, IPOSTerminal posterminal)
        {
            return await ApiService.BindPOSEcr(bindrequest, posterminal);
        }

        public virtual async Task<PosResult<IPOSECRExchangeKeys>> BindPOSEcrExhchangeKeys(IPOSECRExchangeKeys bindrequest, IPOSTerminal posterminal)
        {
            return await ApiService.BindPOSEcrExhchangeKeys(bindrequest, posterminal);
        }
        #endregion
    }

    #region <NESTED TYPES>

    public class StoreSessions: StoreBase<ISessionResponse>
    {
        /// <summary>
        /// Sessions live only in memory for the lifetime of this manager.
        /// </summary>
        public StoreSessions() : base(StoreDatasource.InMemory, "PaymentsSessions", false)
        {
        }
        public IEnumerable<ISessionResponse> GetAll(string? name, OrderExpression? sort = null, Func<ISessionResponse, bool>? value = null)
        {
            // Reorders the arguments to match the base store's GetAll signature.
            return base.GetAll(value, name, sort ?? OrderExpression.None);
        }
    }

    #endregion
}
