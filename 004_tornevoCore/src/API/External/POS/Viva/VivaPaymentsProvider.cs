using tornevo.Core.API.External.POS.Common;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.External.POS.Viva.Models;
using tornevo.Core.Model.External.POS;
using tornevo.Core.Model.External.POS.Viva;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.WebRequests;
using System.Threading.Tasks;
using Tlk.API.Licensing;

namespace tornevo.Core.API.External.POS.Viva
{
    /// <summary>
    /// Signature settings of Viva: the default ECDSA ones, with the given key pair.
    /// </summary>
    public class VivaSignatureConfig : DefaultProviderSignatureConfig
    {
        public VivaSignatureConfig() : this((string.Empty, string.Empty)) { }

        public VivaSignatureConfig((string publicKey, string privateKey) keys) : base(keys) { }
    }

    /// <summary>
    /// Viva cloud terminals: the accounts service gives the token, the API service runs the
    /// sessions, for the demo (testing) and the live (production) stage.
    /// </summary>
    public class VivaPaymentsProvider : PaymentsProviderBase
    {
        public override PaymentsNSPsEnum ProviderNSP => PaymentsNSPsEnum.VivaPaymentServices;

        static readonly string Flavour = PaymentsNSPsEnum.VivaPaymentServices.ToString();

        public override PosProviderDeploymentInfo Endpoints { get; } = new PosProviderDeploymentInfo(
            new EndpointInfo("https://demo-accounts.vivapayments.com/", ServiceKindEnum.APIAuthentication, StageEnum.Testing, Flavour),
            new EndpointInfo("https://demo-api.vivapayments.com/", ServiceKindEnum.API, StageEnum.Testing, Flavour),
            new EndpointInfo("https://accounts.vivapayments.com/", ServiceKindEnum.APIAuthentication, StageEnum.Production, Flavour),
            new EndpointInfo("https://api.vivapayments.com/", ServiceKindEnum.API, StageEnum.Production, Flavour));

        /// <summary>
        /// The name is the endpoints' flavour (the provider's name); credentials without a stage
        /// use the deployment stage (testing or production endpoint setting).
        /// </summary>
        public VivaPaymentsProvider(IPosContext posContext, string name)
        {
            var stage = posContext.APIStage == default ? Endpoints.DeploymentStage : posContext.APIStage;
            ApiService = new VivaApiService(posContext, Endpoints, stage, name);
        }

        public VivaPaymentsProvider() { }

        /// <summary>
        /// Gets a token with the client credentials, then keeps it as this provider's API
        /// credentials; a failed token call returns its errors.
        /// </summary>
        public override async Task<PosResult<T>> Login<T>(T credsAuth)
        {
            PosResult<T> r = new();

            PosContext context = new(credsAuth);
            VivaTransactionManager manager = new(context);
            manager.SetCredentials(credsAuth);
            var res_token = await manager.PaymentsProvider.ApiService.GetTokenAsync(ProviderNSP);
            if (r.Check(res_token).HasErrors)
                return r;
            if (res_token.Object is VivaTokenResponse tokenResponse)
            {
                ProviderCredentials cred = new(credsAuth.Name, credsAuth.UserId,
                    tokenResponse.As().ToCredentialsToken(), credsAuth.Stage, ServiceKindEnum.API);
                SetCredentials(cred);
                r.Object = cred as T;
            }
            return r;
        }
    }
}
