/*
 * Simulates a payment provider without network traffic: each override of PaymentAPIClient builds a
 * canned response in memory, wraps it in a PosResult and returns an already completed task. Sales
 * and voids echo identifiers from the incoming request and add fresh GUID-based ids, so repeated
 * calls do not return the same new transaction id. Session lookups are the one part that reads
 * shared state: they use the Sessions store of the first IPosTransactionManager in
 * PaymentsContext, and only when that manager is a DemoTransactionManager. Device search is
 * switched by the APIClientTestingEndpoint configuration flag.
 */
using tornevo.Core.API.External.POS.Demo.Models;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.Storage;
using static tornevo.Core.Configuration;
using tornevo.Core.External.POS;
using IECRPOSCommand = tornevo.Core.API.POS.IECRPOSCommand;
using tornevo.Core.Model.Executor;
using Task = System.Threading.Tasks.Task;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.WebRequests;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace tornevo.Core.API.External.POS.Demo.API
{
    public class DemoApiService : PaymentAPIClient
    {
        /// <summary>
        /// Fixed to the testing stage under the name "DemoApi", whatever the endpoints say.
        /// </summary>
        public DemoApiService(IPosContext context, PosProviderDeploymentInfo endpoints) 
            : base(context, endpoints, StageEnum.Testing, "DemoApi")
        {
        }

        /// <summary>
        /// The token is "demo_token_" followed by the 32 hex digits of a new GUID in "N" format,
        /// declared valid for 3600 seconds (one hour); this class does not keep it anywhere.
        /// </summary>
        public override async Task<PosResultBase> GetTokenAsync(PaymentsNSPsEnum? paymentsNSPsEnum = null)
        {
            // Return a mock token
            var tokenResponse = new DemoTokenResponse
            {
                Token = "demo_token_" + Guid.NewGuid().ToString("N"),
                ExpiresInSeconds = 3600,
                AuthType = AuthorizationTypes.Bearer,
                Scope = "payment"
            };

            var result = new PosResult<DemoTokenResponse>
            {
                Object = tokenResponse
            };

            // Awaiting Task.FromResult completes synchronously; the async override only keeps the
            // base signature.
            return await Task.FromResult(result);
        }

        /// <summary>
        /// Every sale is reported as Completed whatever the input. RequestId and Amount are copied
        /// from the request, which lets a caller match the response to its request, while the
        /// transaction and AADE ids are new GUID-based strings. The authorization code is "AUTH"
        /// plus Random.Next(100000, 999999), whose upper bound is exclusive, so it is always six
        /// digits from 100000 to 999998.
        /// </summary>
        public override async Task<PosResult<IPosTransactionResponse>> SaleRequest(
            PosTransactionRequestBase saleRequest)
        {
            // Create a successful demo transaction response
            var saleResponse = new DemoPosTransactionResponse
            {
                Status = RequestStatusEnum.Completed,
                RequestId = saleRequest.RequestId,
                TransactionId = "DEMO_" + Guid.NewGuid().ToString("N"),
                Amount = saleRequest.Amount,
                AuthorizationCode = "AUTH" + new Random().Next(100000, 999999).ToString(),
                MaskedPan = "411111******1111",
                TransactionDateTime = DateTime.UtcNow,
                Message = "Transaction successful",
                AadeProviderTransactionId = "AADE_" + Guid.NewGuid().ToString("N")
            };

            var result = new PosResult<IPosTransactionResponse>
            {
                Object = saleResponse
            };

            return await Task.FromResult(result);
        }

        /// <summary>
        /// Voids are always Completed. A non-null OriginalTransactionId is reused as the response
        /// TransactionId, so voiding "DEMO_ab12" reports "DEMO_ab12"; only a null id falls back to
        /// a new DEMO_ id. No amount is set on this response.
        /// </summary>
        public override async Task<PosResult<IPosTransactionResponse>> VoidRequest(POSVoidRequestBase voidRequest)
        {
            // Simulated void of the original transaction: always accepted
            var voidResponse = new DemoPosTransactionResponse
            {
                Status = RequestStatusEnum.Completed,
                RequestId = voidRequest.RequestId,
                TransactionId = voidRequest.OriginalTransactionId ?? "DEMO_" + Guid.NewGuid().ToString("N"),
                TransactionDateTime = DateTime.UtcNow,
                Message = "Transaction voided"
            };

            var result = new PosResult<IPosTransactionResponse>
            {
                Object = voidResponse
            };

            return await Task.FromResult(result);
        }

        /// <summary>
        /// The simulated terminal accepts every command and answers with the command itself.
        /// </summary>
        public override Task<PosResult<IECRPOSCommand>> ExecuteCommand(IECRPOSCommand request)
        {
            // The same command instance is returned, not a copy.
            return Task.FromResult(new PosResult<IECRPOSCommand> { Object = request });
        }

        public override async Task<PosResult<ISessionResponse>> GetSessionById(
            string sessionId, RetryPolicy retryPolicy = null, bool expectToExist = true)
        {
            // Starts empty; retryPolicy and expectToExist are not used by this override.
            var result = new PosResult<ISessionResponse>();

            // Get the demo transaction manager
            var manager = PaymentsContext.GetManagersOfNsp<IPosTransactionManager>().FirstOrDefault();
            // FirstOrDefault yields null when no manager is registered, and the pattern match then
            // fails just as it does for a manager of another type, leading to the Session not
            // found error.
            if (manager is DemoTransactionManager demoManager)
            {
                // The sessionId argument is compared with each stored item's RequestId, not with a
                // separate session key.
                var res_sessionId = demoManager.Sessions.GetOne<ISessionResponse>(x => x.RequestId == sessionId);
                // The object is copied over only when result.CheckValue(res_sessionId) reports
                // Finished.
                if (result.CheckValue(res_sessionId).Finished)
                    result.Object = res_sessionId.Object;
            }
            else
            {
                result.AddError("Session not found");
            }

            return await Task.FromResult(result);
        }

        public override async Task<PosResult<IEnumerable<ISessionResponse>>> GetSessions(DateTime? dateTime)
        {
            // With no DemoTransactionManager the result comes back with a null Object and no
            // error, unlike GetSessionById.
            var result = new PosResult<IEnumerable<ISessionResponse>>();
            
            // Get the demo transaction manager
            var manager = PaymentsContext.GetManagersOfNsp<IPosTransactionManager>().FirstOrDefault();
            if (manager is DemoTransactionManager demoManager)
            {
                // "PaymentsSessions" is the store's name, not the sessions': no name filter.
                var sessions = demoManager.Sessions.GetAll(null);
                // The dateTime argument is not applied, so every stored session is returned.
                result.Object = sessions;
            }

            return await Task.FromResult(result);
        }

        /// <summary>
        /// Nothing is looked up or changed; the message only embeds both arguments, e.g. "S1" and
        /// "C2" give "Session S1 aborted successfully for cash register C2".
        /// </summary>
        public override async Task<PosResult<AbortSessionResponse>> AbortSessionId(
            string sessionId, string cashRegisterId)
        {
            // Simulate successful abort
            var abortResponse = new AbortSessionResponse
            {
                Message = $"Session {sessionId} aborted successfully for cash register {cashRegisterId}"
            };

            var result = new PosResult<AbortSessionResponse>
            {
                Object = abortResponse
            };

            return await Task.FromResult(result);
        }

        /// <summary>
        /// Evaluated on every access, so the current APIClientTestingEndpoint value decides between
        /// four demo devices and an empty list.
        /// </summary>
        public static bool ReturnDevices => APIClientTestingEndpoint;
        
        /// <summary>
        /// Each DemoPosDevice is cast to T through object, so T must be DemoPosDevice or a base
        /// type or interface of it; any other T throws InvalidCastException, but only when
        /// ReturnDevices is true. paymentsNSPs and posDeviceRequest are ignored.
        /// </summary>
        public override async Task<PosResult<PosDeviceListResponse<T>>> SearchPosDevices<T>(
            PaymentsNSPsEnum paymentsNSPs, PosDeviceRequestBase posDeviceRequest = null)
            where T : class
        {
            // Return demo devices for testing
            var devices = ReturnDevices ? new List<T>
            {
                (T)(object)new DemoPosDevice
                {
                    // Random upper bounds are exclusive: terminal ids run from DEMO_TERM_1000 to
                    // DEMO_TERM_9998 and source codes from SC100 to SC998, while virtual ids take
                    // the first 8 hex digits of a GUID. Nothing checks that the four devices
                    // differ.
                    TerminalId = "DEMO_TERM_" + new Random().Next(1000, 9999),
                    SourceCode = "SC" + new Random().Next(100, 999),
                    VirtualTerminalId = "VTERM_" + Guid.NewGuid().ToString("N").Substring(0, 8)
                },
                (T)(object)new DemoPosDevice
                {
                    TerminalId = "DEMO_TERM_" + new Random().Next(1000, 9999),
                    SourceCode = "SC" + new Random().Next(100, 999),
                    VirtualTerminalId = "VTERM_" + Guid.NewGuid().ToString("N").Substring(0, 8)
                },
                  (T)(object)new DemoPosDevice
                {
                    TerminalId = "DEMO_TERM_" + new Random().Next(1000, 9999),
                    SourceCode = "SC" + new Random().Next(100, 999),
                    VirtualTerminalId = "VTERM_" + Guid.NewGuid().ToString("N").Substring(0, 8)
                },
                    (T)(object)new DemoPosDevice
                {
                    TerminalId = "DEMO_TERM_" + new Random().Next(1000, 9999),
                    SourceCode = "SC" + new Random().Next(100, 999),
                    VirtualTerminalId = "VTERM_" + Guid.NewGuid().ToString("N").Substring(0, 8)
                }
            } : new List<T>();

            var response = new PosDeviceListResponse<T>
            {
                Message = "Devices retrieved successfully"
            };
            // An empty device list still gives a response with the same success message.
            response.AddRange(devices);

            var result = new PosResult<PosDeviceListResponse<T>>
            {
                Object = response
            };

            return await Task.FromResult(result);
        }

        /// <summary>
        /// The incoming result is ignored and a new empty Result is returned, so anything already
        /// added to it does not reach the caller.
        /// </summary>
        public override Task<Result> Common<Treq>(RequestDetailsAPI<Treq> request, Result result)
        {
            // Demo implementation - just return success
            return Task.FromResult(new Result());
        }

        public override async Task<TResult> Login<TResult, TRes>()
        {
            // Demo login - always succeed
            var response = new PosResult<TRes>();
            // An empty PosResult<TRes> is cast to TResult through object, which throws
            // InvalidCastException unless TResult is PosResult<TRes> or a base type or interface
            // of it.
            return await Task.FromResult((TResult)(object)response);
        }
    }
}
