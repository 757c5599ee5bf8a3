/*
 * Sets up a demo POS payments provider: a signature config fixing key format and encodings, a
 * provider with testing and production endpoints and a token login, and a transaction manager that
 * owns both. Login builds a throwaway manager, which has its own provider, only to reach an API
 * service and fetch a token. It then stores the resulting credentials on the provider it was
 * called on. A payment is copied into the demo request type, sent by the base manager, then
 * recorded in the manager's Sessions as in progress.
 */
using tornevo.Core.API.External.POS.Common;
using tornevo.Core.API.External.POS.Demo.Models;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Encoders;
using tornevo.Core.Model.External.POS;
using tornevo.Core.Model.POS;
using tornevo.Core.Model.POS.External;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Tlk.API.Licensing;
using ISession = tornevo.Core.External.POS.ISessionResponse;

namespace tornevo.Core.API.External.POS.Demo
{
    /// <summary>
    /// Signature configuration for the demo payments provider.
    /// </summary>
    public class DemoSignatureConfig : DefaultProviderSignatureConfig
    {
        public DemoSignatureConfig() : this((string.Empty, string.Empty)) { }

        /// <summary>
        /// The key pair, DER-sequence DSA signature format and hex text encoding go to the base;
        /// the body then replaces the data encoding and the signature encoding.
        /// </summary>
        public DemoSignatureConfig((string publicKey, string privateKey) keys)
            : base(keys,
                  DSASignatureFormat.Rfc3279DerSequence,
              TextEncoding.HEX
                    )
        {
            // Amounts use ScaleAndRemoveDecimal and timestamps the pattern yyyyMMddHHmmss, which
            // gives 14 digits from year to second.
            DataEncoding = new DataEncoding(CommonEncodings.ScaleAndRemoveDecimal, "yyyyMMddHHmmss",
                                            ";", false, "null", false, "[]");
            // Runs after the base constructor, so Base64 is the signature encoding this config
            // ends up with.
            DigitalSignatureConfig.SignatureEncoding = TextEncoding.Base64;
        }
    }

    public class DemoPaymentsProvider : PaymentsProviderBase
    {
        /// <summary>
        /// The manager below passes this same code to its base.
        /// </summary>
        public override PaymentsNSPsEnum ProviderNSP => PaymentsNSPsEnum.DemoBase64;

        /// <summary>
        /// Testing and production endpoints for the main API and the accounts service, chosen by
        /// stage and service kind.
        /// </summary>
        public override PosProviderDeploymentInfo Endpoints { get; } = new
            (
                    new Tlk.API.Licensing.EndpointInfo
                        (
                            "https://demo-api.demoprovider.com/",
                            ServiceKindEnum.API,
                            StageEnum.Testing
                        ),
                    new Tlk.API.Licensing.EndpointInfo
                        (
                            "https://demo-accounts.demoprovider.com/",
                            ServiceKindEnum.APIAuthentication,
                            StageEnum.Testing
                        ),
                    new Tlk.API.Licensing.EndpointInfo
                        (
                            "https://accounts.demoprovider.com/",
                            ServiceKindEnum.APIAuthentication,
                            StageEnum.Production
                        ),
                    new Tlk.API.Licensing.EndpointInfo
                        (
                            "https://api.demoprovider.com/",
                            ServiceKindEnum.API,
                            StageEnum.Production
                        )
            );

        /// <summary>
        /// Endpoints is filled by its property initializer before this body runs, so the API
        /// service receives the full endpoint set.
        /// </summary>
        public DemoPaymentsProvider(IPosContext posContext)
        {
            Mapping = new Models.DemoMapping();
            ApiService = new API.DemoApiService(posContext, Endpoints);
        }

        /// <summary>
        /// Leaves Mapping and ApiService unset; only the context-taking constructor builds them.
        /// </summary>
        public DemoPaymentsProvider() { }

        /// <summary>
        /// Gets a token through a temporary manager built from the credentials, then stores
        /// API-service credentials on this provider. A failed token call returns early with its
        /// errors. A token of another type leaves Object null.
        /// </summary>
        public async override Task<PosResult<T>> Login<T>(T credsAuth)
        {
            PosResult<T> r = new();

            // The manager constructs its own DemoPaymentsProvider from this context, so the token
            // request goes through that provider's API service, not this one's.
            PosContext context = new(credsAuth);
            DemoTransactionManager manager = new(context);
            manager.SetCredentials(credsAuth);
            IPaymentsAPIClient apiclient = manager.PaymentsProvider.ApiService;
            var res_token = await apiclient.GetTokenAsync();
            // Check merges the token call's outcome into r; on errors the caller gets them with
            // Object null.
            if (r.Check(res_token).HasErrors)
                return r;
            if (res_token.Object is DemoTokenResponse tokenResponse)
            {
                // Name, user id and stage come from the input credentials; the token is converted
                // from the response and the kind is fixed to API.
                ProviderCredentials cred = new(credsAuth.Name, credsAuth.UserId,
                    tokenResponse.As().ToCredentialsToken(), credsAuth.Stage, ServiceKindEnum.API);
                SetCredentials(cred);
                // as yields null when ProviderCredentials cannot be cast to T, though
                // SetCredentials has already run.
                r.Object = cred as T;
            }            
            return r;
        }
    }

    public class DemoTransactionManager : PosTransactionManagerBase<DemoPaymentsProvider>
    {
        /// <summary>
        /// A null key pair becomes a tuple of two null strings through GetValueOrDefault; a new
        /// provider is built from the same context.
        /// </summary>
        public DemoTransactionManager(PosContext posContext, (string publicKey, string privateKey)? pairKeys = null)
            : this(new DemoSignatureConfig(pairKeys.GetValueOrDefault()), new DemoPaymentsProvider(posContext), posContext)
        {

        }
        public DemoTransactionManager(DemoSignatureConfig sign, DemoPaymentsProvider paymentProvider,
            PosContext context) : base(PaymentsNSPsEnum.DemoBase64, paymentProvider, sign)
        {

        }

        #region [Factory methods]

        /// <summary>
        /// Builds a manager with the parameterless signature config and asks it for its connected
        /// terminals.
        /// </summary>
        public static async Task<Result<IPosTransactionManager>> CreateTransactionManager(AppCredentials credsAuth)
        {
            Result<IPosTransactionManager> r = new();
            PosContext posContext = new(credsAuth);
            r.Object = new DemoTransactionManager(new DemoSignatureConfig(), new DemoPaymentsProvider(posContext), posContext);
            // The provider's code, as the WebECR manager passes its own (0 finds no provider).
            var res_terms = await r.Object.GetMyConnectedPOSTerminals((int)r.Object.PaymentProviderNSP);
            // Both paths return r with the manager set; the terminal lookup's outcome is only
            // merged into it.
            if (r.Check(res_terms).Handled)
                return r;
            return r;
        }
        #endregion

        public override async Task<PosResult<PosTransactionResponseBase>> InitiatePOSPayment(PosTransactionRequestBase request)
        {
            PosResult<PosTransactionResponseBase> r = new();
            // CopyProperties turns the generic request into a DemoTransactionRequest inside
            // ExecuteMerge, so its outcome lands in res_copy and a failed copy returns before
            // anything is sent.
            var res_copy = new Result<DemoTransactionRequest>().ExecuteMerge(() =>
                  PosRequest.CopyProperties<PosTransactionRequestBase, DemoTransactionRequest>(request));
            Result __;
            if ((__ = r.Check(res_copy)).HasErrors)
                return r;

            var res = await base.InitiatePOSPayment(res_copy.Object);
            // The response object is taken only when the base call reports Finished; otherwise r
            // keeps the merged outcome with no object.
            if ((__ = r.Check(res)).Finished)
                r.Object = res.Object;

            // Added after the base call whatever its outcome, with an empty TransactionId and the
            // original request's id and amount.
            Sessions.Add(new DemoSessionResponse
            {
                RequestId = request.RequestId,
                TransactionId = "",
                AuthorizedAmount = request.Amount,
                Status =  RequestStatusEnum.InProgress
            }, true);

            return r;
        }
    }
}
