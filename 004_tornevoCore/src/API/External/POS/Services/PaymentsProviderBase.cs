/*
 * Sends sale and void requests to a payment provider through ApiService and turns each provider
 * reply into one result for the caller. ProcessTransaction and ProcessVoidTransaction follow the
 * same path: call the client, stop early if that call reports errors, then let GetRequestStatus
 * log the outcome and decide between an error and a warning, and finally attach the provider's
 * response object. Subclasses supply the endpoints, the provider code and the login, and must set
 * ApiService before SetCredentials or any request is used.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Tlk.API.Licensing;
using static System.Net.WebRequestMethods;
using tornevo.Core.ORM.Enums;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model;
using tornevo.Core.API.Utils;
using System.Security.Cryptography.X509Certificates;
using System.Linq.Expressions;

namespace tornevo.Core.API.External.POS.Services {
    public abstract class PaymentsProviderBase: IPaymentsProvider
    {
        public const string ISVPartnerValue = "ISV Partner";

        public IPosMapping Mapping { get; protected set; }
        public IPaymentsAPIClient ApiService { get; protected set; }

        public abstract PosProviderDeploymentInfo Endpoints { get; }
        public IPosContext Context { get; } 

        /// <summary>
        /// The credentials go to the API client's context, so they apply to the requests that
        /// client sends afterwards; ApiService must already be set.
        /// </summary>
        public void SetCredentials(AppCredentials cred, StageEnum? apiStage = null)
        {
            ApiService.Context.SetCredentials(cred, apiStage);
        }

        public abstract PaymentsNSPsEnum ProviderNSP { get; }
        public abstract Task<PosResult<T>> Login<T>(T credsAuth) where T : AppCredentials;
        private tornevo.Core.AnsiConsoleOut Out => tornevo.Core.Configuration.ConsoleOut;

        public async Task<PosResult<PosTransactionResponseBase>> ProcessTransaction(PosTransactionRequestBase request)
        {
            PosResult<PosTransactionResponseBase> r = new();

            // When the client call reports errors, r is returned at once and its Object stays
            // unset.
            var res_saleResponse = await ApiService.SaleRequest(request);
            if (r.Check(res_saleResponse).HasErrors)
                return r;              

            PosResult<PosTransactionResponseBase> r_status = GetRequestStatus(request, res_saleResponse);
            // Merging copies TransactionResult and TransactionStatus from r_status (see
            // PosResult.MergeItems), and r_status carries the response's values only when an error
            // was found.
            r.MergeItems(r_status);
            r.Object = res_saleResponse.Object; // transaction response надо возвращать всегда

            return r;
        }

        private bool IsFinalStatus(TransactionStatus status) => status == TransactionStatus.Completed;
        private PosResult<PosTransactionResponseBase> GetRequestStatus(IPosRequest request, PosResult<IPosTransactionResponse> response)
        {
            PosResult<PosTransactionResponseBase> r_status = new();

            // текстовое сообщение о результате ВСЕЙ операции - см. обращение выше
            var requestCaption = request is IPosTransactionRequest;
            var resultstatus = response?.TransactionResult ?? TransactionResult.Unknown; 
            var resultstatusstr = resultstatus.GetEnumAttrCommon().Description + " (" + resultstatus.ToString() + ")";

            // Only a result other than Approved or Unknown counts as a failure; Unknown is also
            // what a missing result is treated as.
            bool isError = response.TransactionResult != TransactionResult.Approved && resultstatus != (TransactionResult.Unknown);

            isError &= !(requestCaption && ((IPosTransactionRequest)request!).IsPreloaded && response.TransactionResult == TransactionResult.Unknown && response.TransactionStatus == TransactionStatus.Sent);
            Out.LogInfo(
                resultstatusstr,
                requestCaption ? nameof(IPaymentsAPIClient.SaleRequest) : nameof(IPaymentsAPIClient.VoidRequest),
                dialogtype: isError ? DialogType.Error : DialogType.Success);

            if (isError)
            {
                // A failure whose status is Completed is final and becomes an error; with Sent or
                // a null status it is only a warning.
                if(response.TransactionStatus is not null && IsFinalStatus(response.TransactionStatus.Value))
                    r_status.AddError(resultstatusstr);
                else
                    r_status.AddWarning(resultstatusstr);

                // Merging the response also brings over its transaction result and status.
                r_status.MergeItems(response);
            }

            return r_status;
        }

        // отмена транзакции
        public async Task<PosResult<PosTransactionResponseBase>> ProcessVoidTransaction(POSVoidRequestBase request)
        {
            PosResult<PosTransactionResponseBase> r = new();

            var res_voidResponse = await ApiService.VoidRequest(request);
            if (r.Check(res_voidResponse).HasErrors)
                return r;

            PosResult<PosTransactionResponseBase> r_status = GetRequestStatus(request, res_voidResponse);
            r.MergeItems(r_status);
            r.Object = res_voidResponse.Object; // void transaction response надо возвращать всегда

            return r;
        }

    }        
}
