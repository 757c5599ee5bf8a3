/*
 * Runs WebECR payment and void transactions on top of the shared POS transaction manager base. The
 * constructors build the signature config and a WebECRPaymentsProvider whose endpoint key comes
 * from GetFromNSP. Payment and void requests are converted to WebECR request types and handed to
 * the base implementation. Each intent response is then recorded as a session tagged with the
 * merchant reference, which GetSessionId later uses to translate a merchant reference back into
 * the WebECR request id.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.POS;
using tornevo.Core.API.Utils;
using tornevo.Core.Model;
using tornevo.Core.Model.External.POS;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.WebRequests.Provider;


using System.Threading;
using tornevo.Core.API.External.POS.Common;
using tornevo.Core.API.External.POS;
using tornevo.Core.API.External.POS.WebECR.API;
using Amazon.S3.Model;
using tornevo.Core.WebRequests;
using tornevo.Core.API.External.POS.WebECR.Models;
using Tlk.API.Licensing;

namespace tornevo.Core.API.External.POS.WebECR
{

    using tornevo.Core;
    using tornevo.Core.API.External.POS.WebECR.Model;
    using tornevo.Core.API.POS;
    using Newtonsoft.Json;
    using tornevo.Core.External.POS;
    using tornevo.Core.Model.Executor;

    public partial class WebECRTransactionManager : PosTransactionManagerBase<WebECRPaymentsProvider>
    {
        /// <summary>
        /// The NSP given to the base comes from the provider, which the chaining constructor builds
        /// from nsp or from DefaultPaymentNSP.
        /// </summary>
        public WebECRTransactionManager(WebECRSignatureConfig sign, WebECRPaymentsProvider paymentProvider, PosContext context) : base(paymentProvider.ProviderNSP, paymentProvider, sign)
        {
        }

        /// <summary>
        /// A null provider falls back to WebECRPaymentsProvider.DefaultPaymentNSP; the provider's
        /// endpoint key is the flavour of the API client.
        /// </summary>
        public WebECRTransactionManager(PosContext posContext, (string publicKey, string privateKey)? pairKeys, PaymentsNSPsEnum? nsp)
            : this(new WebECRSignatureConfig(pairKeys.GetValueOrDefault()),
                  new WebECRPaymentsProvider(posContext, WebECRPaymentsProvider.GetFromNSP(nsp ?? WebECRPaymentsProvider.DefaultPaymentNSP), nsp),
                  posContext)
        {
        }


        /// <summary>
        /// Builds a manager with default keys, then probes the connected terminals using the
        /// provider enum value cast to int. The probe result is checked into r. Both paths return
        /// r, so the manager object is returned even when the probe reports problems, with those
        /// messages carried in r.
        /// </summary>
        public static async Task<Result<IPosTransactionManager>> CreateTransactionManager(AppCredentials credsAuth)
        {
            Result<IPosTransactionManager> r = new Result<IPosTransactionManager>();

            PosContext posContext = new(credsAuth);
            PaymentsProviderCredentials paycred = credsAuth as PaymentsProviderCredentials;


            r.Object = new WebECRTransactionManager(posContext, default((string, string)), paycred.Provider);


            var test = await r.Object.GetMyConnectedPOSTerminals((int)paycred.Provider);
            if (r.Check(test).Handled)
                return r;

            return r;
        }

        /// <summary>
        /// sessionId here is a merchant reference. It is resolved through the stored sessions to
        /// that session's RequestId; if no session matches, null is passed to the base.
        /// </summary>
        public override async Task<Result<ISessionResponse>> GetSessionId(string sessionId, RetryPolicy retryPolicy, bool expectToExist)
        {
            var intentId  = Sessions.GetOne<WebECRSessionResponse>(x => x.MerchantReference == sessionId)?.Object?.RequestId;

            return await base.GetSessionId(intentId, retryPolicy, expectToExist);
        }



        /// <summary>
        /// Voids a transaction, identified by its original intent id or else by its original transaction id.
        /// </summary>
        /// <param name="request"></param>
        public override async Task<PosResult<PosTransactionResponseBase>> InitiatePOSVoidTransaction(POSVoidRequestBase request)
        {
            PosResult<PosTransactionResponseBase> r = new();



            WebECRVoidRequest webecr_request = new WebECRVoidRequest()
            {
                RequestId = request.RequestId,
                SourceCode = request.SourceCode,
                MerchantReference = request.MerchantReference,
            };
            

            // The original intent id wins when present. Otherwise the void targets the original
            // transaction id, whatever its value.
            if (request.OriginalIntentId != null)
            {
                webecr_request.IdentifierType = IdentifierTypeEnum.IntentId;
                webecr_request.OriginalIdentifier = request.OriginalIntentId;
            }
            else 
            {
                webecr_request.IdentifierType = IdentifierTypeEnum.TransactionId;
                webecr_request.OriginalIdentifier = request.OriginalTransactionId;
            }


            var res = await base.InitiatePOSVoidTransaction(webecr_request);

            // The response object is copied only when the result is Finished. The session below is
            // recorded whenever the response is an intent response, finished or not.
            if (r.Check(res).Finished)
                r.Object = res.Object;
            
            if(res.Object is WebECRTransactionIntentResponse transres)
            {
                
                // The merchant reference is stamped on the session so that GetSessionId can find
                // it later.
                WebECRSessionResponse session = transres.MapFromTransactionResponse();
                session.MerchantReference = webecr_request.MerchantReference;

                this.Sessions.Add(session, true, true);


            }


            return r;
        }

        /// <summary>
        /// Produces a new WebECRTransactionIntentRequest from the shared request's properties;
        /// ExecuteMerge brings the outcome of the copy into the result.
        /// </summary>
        public Result<WebECRTransactionIntentRequest> CopyRequestProperties(PosTransactionRequestBase request)
        {
            var r = new Result<WebECRTransactionIntentRequest>()
                   .ExecuteMerge(() =>
                       PosRequest.CopyProperties<PosTransactionRequestBase, WebECRTransactionIntentRequest>(request));


            return r;


            

            
        }


        /// <summary>
        /// Serializing is just the property copy; the copied WebECR request becomes the result
        /// object.
        /// </summary>
        public override Result<PosTransactionRequestBase> SerializeRequestProperties(PosTransactionRequestBase request)
        {
            Result<PosTransactionRequestBase> r = new Result<PosTransactionRequestBase>();
            var res_copy = CopyRequestProperties(request);

            if (r.Check(res_copy).HasErrors)
                return r;
            else
                r.Object = res_copy.Object;







            return r;
        }


        public override Result PrepareTransactionRequestForURICall(PosTransactionRequestBase request)
        {

            Result r = new Result();

            var res = base.PrepareTransactionRequestForURICall(request);

            if (r.Check(res).HasErrors)
                return r;


            // These changes are made to the request object itself, so after preparation its
            // MerchantReference and Timeout read as null. Provider data, when present, receives
            // the NSP description and the terminal id.
            if (request is WebECRTransactionIntentRequest webecr)
            {
                webecr.MerchantReference = null;
                webecr.Timeout = null;



                if (webecr.WebECRProviderData is WebECRProviderData data)
                {
                    data.PaymentProviderName = PaymentProviderNSP.Description();
                    data.TerminalId = request.TerminalId;
                }

            }
            return r;
        }


        /// <returns>POSTransactionResponse</returns>
        public override async Task<PosResult<PosTransactionResponseBase>> InitiatePOSPayment(PosTransactionRequestBase request)
        {
            PosResult<PosTransactionResponseBase> r = new();

            
            var res_copy = CopyRequestProperties(request);

            if (r.Check(res_copy).HasErrors)
                return r;



            // The base receives the WebECR copy, not the caller's request.
            var res = await base.InitiatePOSPayment(res_copy.Object);


            if (r.Check(res).Finished)
                r.Object = res.Object;
            
            if(res.Object is WebECRTransactionIntentResponse transres)
            {
                
                WebECRSessionResponse session = transres.MapFromTransactionResponse();
                // The merchant reference is taken from the caller's original request, after
                // validation, and stored on the session used by GetSessionId.
                session.MerchantReference = PosTransactionRequestBase.ValidateMerchantReference(request.MerchantReference);

                this.Sessions.Add(session, true, true);


            }


            return r;
        }



    
    
    }
}
