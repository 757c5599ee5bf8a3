/*
 * Calls the Viva cloud terminal service through the base CommonRequest, choosing the endpoint,
 * path, HTTP method, body and media type for each call. Each call wraps the base answer in a
 * PosResult through Check, so errors pass to the caller and Object is set only when the request
 * finished. The token comes from the account endpoint and the other calls go to the API endpoint.
 * Sale and refund answers carry no outcome, so their responses are built from the request's own
 * values, and the outcome is read afterwards with GetSessionById or GetSessions. Login is
 * GetTokenAsync recast to the caller's result type.
 */
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.External.POS.Viva.Models;
using tornevo.Core.API.POS;
using tornevo.Core.External.POS;
using tornevo.Core.Model;
using tornevo.Core.Model.Executor;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.WebRequests;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace tornevo.Core.API.External.POS.Viva
{
    /// <summary>
    /// Client of the Viva cloud terminal API: a client-credentials token from the accounts
    /// service, then sale, refund, session, device and ECR action calls on the API service. A
    /// sale only starts a session on the terminal; its outcome is read from the session.
    /// </summary>
    public class VivaApiService : PaymentAPIClient
    {
        /// <summary>
        /// The class keeps no fields of its own; all context and endpoint state lives in the base
        /// class.
        /// </summary>
        public VivaApiService(IPosContext context, PosProviderDeploymentInfo endpoints, StageEnum stage, string name)
            : base(context, endpoints, stage, name) { }

        public override async Task<PosResultBase> GetTokenAsync(PaymentsNSPsEnum? paymentsNSPsEnum = null)
        {
            // The token call posts an empty VivaTokenRequest as form-urlencoded data to
            // connect/token and returns the base result unchanged.
            return await CommonRequest<IGetTokenRequest, VivaTokenResponse>(
                EndpointAccountAPI,
                "connect/token",
                HttpMethods.POST,
                new VivaTokenRequest(),
                MediaTypes.ApplicationFormUrlEncoded);
        }

        public override async Task<PosResult<IPosTransactionResponse>> SaleRequest(PosTransactionRequestBase saleRequest)
        {
            var r = new PosResult<IPosTransactionResponse>();
            // The body is Viva's own sale request, as the transaction manager hands it on (a copy
            // of the generic request when another caller gives that).
            var request = saleRequest as VivaTransactionRequest
                ?? ORM.Model.myDATA.PosRequest.CopyProperties<PosTransactionRequestBase, VivaTransactionRequest>(saleRequest);
            // The answer is typed as VivaEmptyResponse because only success or failure of the call
            // is used.
            var res_sale = await CommonRequest<VivaTransactionRequest, VivaEmptyResponse>(
                EndpointAPI,
                "ecr/v1/transactions:sale",
                HttpMethods.POST,
                request,
                MediaTypes.ApplicationJson);
            // The terminal answers through the session: the response only says which session was
            // started; the result and status stay Unknown until the session is read.
            if (r.Check(res_sale).Finished)
                r.Object = new PosTransactionResponse
                {
                    RequestId = saleRequest.RequestId,
                    Amount = saleRequest.Amount,
                    AmountEncoded = saleRequest.AmountEncoded,
                    TipAmount = saleRequest.TipAmount,
                    TipAmountEncoded = saleRequest.TipAmountEncoded
                };
            // On failure r carries the errors from Check and a null Object.
            return r;
        }

        public override async Task<PosResult<IPosTransactionResponse>> VoidRequest(POSVoidRequestBase voidRequest)
        {
            var r = new PosResult<IPosTransactionResponse>();
            // The void's RequestId becomes the new session id, OriginalIntentId the parent session
            // and SourceCode the terminal id.
            var request = new VivaRefundRequest
            {
                SessionId = voidRequest.RequestId,
                ParentSessionId = voidRequest.OriginalIntentId,
                TransactionId = voidRequest.OriginalTransactionId,
                TerminalId = voidRequest.SourceCode,
                MerchantReference = voidRequest.MerchantReference
            };
            var res_void = await CommonRequest<VivaRefundRequest, VivaEmptyResponse>(
                EndpointAPI,
                "ecr/v1/transactions:refund",
                HttpMethods.POST,
                request,
                MediaTypes.ApplicationJson);
            // TransactionId here is the original transaction's id, copied from the request, not an
            // id returned by the service.
            if (r.Check(res_void).Finished)
                r.Object = new PosTransactionResponse { RequestId = voidRequest.RequestId, TransactionId = voidRequest.OriginalTransactionId };
            return r;
        }

        public override async Task<PosResult<ISessionResponse>> GetSessionById(string sessionId, RetryPolicy retryPolicy = null, bool expectToExist = true)
        {
            var r = new PosResult<ISessionResponse>();
            // With expectToExist false, a null id returns a result with neither error nor Object.
            if (sessionId is null)
            {
                if (expectToExist)
                    r.AddError("No session id provided");
                return r;
            }
            // retryPolicy is handed to CommonRequest unchanged.
            var res_session = await CommonRequest<object, SessionResponse>(
                EndpointAPI,
                $"ecr/v1/sessions/{sessionId}",
                HttpMethods.GET,
                null,
                MediaTypes.ApplicationJson,
                retryPolicy: retryPolicy);
            // A finished call whose body is not a SessionResponse still counts as success, with a
            // null Object.
            if (r.Check(res_session).Finished && res_session.Object is SessionResponse session)
                r.Object = session;
            return r;
        }

        /// <summary>
        /// The sessions of one day (today when no date is given).
        /// </summary>
        public override async Task<PosResult<IEnumerable<ISessionResponse>>> GetSessions(DateTime? dateTime)
        {
            var r = new PosResult<IEnumerable<ISessionResponse>>();
            // The date goes as a query parameter in yyyy-MM-dd form, so only the day of the given
            // DateTime counts.
            var res_sessions = await CommonRequest<object, List<SessionResponse>>(
                EndpointAPI,
                "ecr/v1/sessions",
                HttpMethods.GET,
                null,
                MediaTypes.ApplicationJson,
                new Dict { { "date", (dateTime ?? Configuration.Now).ToString("yyyy-MM-dd") } });
            // A missing list becomes an empty one, so a finished call never leaves Object null.
            if (r.Check(res_sessions).Finished)
                r.Object = (res_sessions.Object as List<SessionResponse>)?.Cast<ISessionResponse>().ToList() ?? new List<ISessionResponse>();
            return r;
        }

        public override async Task<PosResult<AbortSessionResponse>> AbortSessionId(string sessionId, string cashRegisterId)
        {
            var r = new PosResult<AbortSessionResponse>();
            // Aborting is a DELETE on the session path, with cashRegisterId sent as a query
            // parameter.
            var res_abort = await CommonRequest<object, AbortSessionResponse>(
                EndpointAPI,
                $"ecr/v1/sessions/{sessionId}",
                HttpMethods.DELETE,
                null,
                MediaTypes.ApplicationJson,
                new Dict { { "cashRegisterId", cashRegisterId } });
            // An empty answer body still yields a new AbortSessionResponse.
            if (r.Check(res_abort).Finished)
                r.Object = res_abort.Object ?? new AbortSessionResponse();
            return r;
        }

        public override async Task<PosResult<PosDeviceListResponse<T>>> SearchPosDevices<T>(PaymentsNSPsEnum paymentsNSPs, PosDeviceRequestBase posDeviceRequest = null)
        {
            var r = new PosResult<PosDeviceListResponse<T>>();
            // Only StatusId and SourceCode are copied; a null posDeviceRequest sends an all-null
            // filter, which lists terminals of every status.
            var request = new VivaPosDeviceRequest { StatusId = posDeviceRequest?.StatusId, SourceCode = posDeviceRequest?.SourceCode };
            var res_devices = await CommonRequest<VivaPosDeviceRequest, List<VivaPosDeviceResponse>>(
                EndpointAPI,
                "ecr/v1/devices:search",
                HttpMethods.POST,
                request,
                MediaTypes.ApplicationJson);
            if (r.Check(res_devices).Finished)
            {
                var list = new PosDeviceListResponse<T>();
                // OfType<T> silently drops devices that are not a T, so the list can only be
                // non-empty when T is VivaPosDeviceResponse or one of its base types.
                list.AddRange(((res_devices.Object as List<VivaPosDeviceResponse>) ?? new List<VivaPosDeviceResponse>()).OfType<T>());
                r.Object = list;
            }
            return r;
        }

        /// <summary>
        /// Sends an ECR control action (such as the AADE binding messages) to the terminal; the
        /// answer is the command itself once the service accepted it.
        /// </summary>
        public override async Task<PosResult<IECRPOSCommand>> ExecuteCommand(IECRPOSCommand request)
        {
            var r = new PosResult<IECRPOSCommand>();
            // The command object itself is the JSON body, so the service receives its
            // ModelProperty fields.
            var res_action = await CommonRequest<IECRPOSCommand, VivaEmptyResponse>(
                EndpointAPI,
                "ecr/v1/actions",
                HttpMethods.POST,
                request,
                MediaTypes.ApplicationJson);
            // On success the caller gets back the same command object it sent.
            if (r.Check(res_action).Finished)
                r.Object = request;
            return r;
        }

        public override async Task<TResult> Login<TResult, TRes>()
        {
            var r = new PosResult<VivaTokenResponse>();
            var res_token = await GetTokenAsync();
            // Check copies the token call's errors into r before Finished is read.
            r.Check(res_token);
            if (r.Finished)
                r.Object = res_token.Object as VivaTokenResponse;
            // The as cast gives null when TResult is not PosResult<VivaTokenResponse> or one of
            // its base types.
            return r as TResult;
        }

        /// <summary>
        /// Viva needs no headers beyond the bearer token.
        /// </summary>
        public override Task<Result> Common<TRequest>(RequestDetailsAPI<TRequest> req, Result result)
            => Task.FromResult(new Result());

        /// <summary>
        /// The body of the calls whose answer is only the HTTP status.
        /// </summary>
        public class VivaEmptyResponse : IPosResponse
        {
            /// <summary>
            /// Filled only if the service's answer has a matching field; the calls above never read
            /// it.
            /// </summary>
            public string Message { get; set; }
        }

        /// <summary>
        /// Refund (void) of a transaction made through a session.
        /// </summary>
        public class VivaRefundRequest
        {
            /// <summary>
            /// The ModelProperty names are the field names of the JSON refund body.
            /// </summary>
            [ORM.Model.ModelProperty("sessionId")]
            public string SessionId { get; set; }

            [ORM.Model.ModelProperty("parentSessionId")]
            public string ParentSessionId { get; set; }

            [ORM.Model.ModelProperty("transactionId")]
            public string TransactionId { get; set; }

            [ORM.Model.ModelProperty("terminalId")]
            public string TerminalId { get; set; }

            [ORM.Model.ModelProperty("merchantReference")]
            public string MerchantReference { get; set; }
        }
    }
}
