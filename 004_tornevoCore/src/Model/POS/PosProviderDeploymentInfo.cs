/*
 * Holds a provider's endpoint list and picks the endpoint for a service kind and deployment stage,
 * passing the lookup on to DeploymentInfo.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.WebRequests.Provider;
using Tlk.API.Licensing;

namespace tornevo.Core.Model.POS
{
    public class PosProviderDeploymentInfo
    {
        public EndpointInfo[] Endpoints { get; set; }
        /// <summary>
        /// Set once per instance from the testing-endpoint setting when the object is built, so
        /// later changes to that setting do not move it.
        /// </summary>
        public StageEnum DeploymentStage = Configuration.APIClientTestingEndpoint ? StageEnum.Testing : StageEnum.Production;

        public PosProviderDeploymentInfo(params EndpointInfo[] endpoints)
        {
            Endpoints = endpoints;
        }

        public EndpointInfo GetEndpoint(ServiceKindEnum service, StageEnum? stage = null, string flavour = null)
        {
            // An explicit stage wins, and null falls back to this instance's DeploymentStage.
            return DeploymentInfo.GetEndpoint(Endpoints, service, stage ?? DeploymentStage, flavour);
        }
        /// <summary>
        /// Recomputed on every read from the current Endpoints and DeploymentStage.
        /// </summary>
        public EndpointInfo Default_API_Endpoint => DeploymentInfo.GetServiceByStageOrDefault(Endpoints, ServiceKindEnum.API, DeploymentStage);
        public EndpointInfo Default_UserPortal_Endpoint =>   DeploymentInfo.GetServiceByStageOrDefault(Endpoints, ServiceKindEnum.UserPortal, DeploymentStage);
        public EndpointInfo Default_Website_Endpoint => DeploymentInfo.GetServiceByStageOrDefault(Endpoints, ServiceKindEnum.Website, DeploymentStage);
    }
}
