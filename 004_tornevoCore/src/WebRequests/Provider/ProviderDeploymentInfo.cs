/*
 * Holds the built-in endpoint table and resolves endpoints for the current DeploymentStage through
 * DeploymentInfo. GetEndpoint falls back to DeploymentStage when no stage is given. The Default_
 * properties recompute on every read, while DefaultEndpoints is captured once when the class
 * initializes.
 */
using tornevo.Core.API;
using Tlk.API.Licensing;

namespace tornevo.Core.WebRequests.Provider
{
    public static class ProviderDeploymentInfo
    {
        /// <summary>
        /// Public and mutable; changing it affects later GetEndpoint calls and Default_ reads but
        /// not DefaultEndpoints.
        /// </summary>
        public static StageEnum DeploymentStage = StageEnum.Testing;

        /// <summary>
        /// Seven entries under one flavour: API, Lambda and UserPortal for both Production and
        /// Testing, plus a Testing-only Website.
        /// </summary>
        static EndpointInfo[] all = new EndpointInfo[]
        {
            new EndpointInfo("https://api.billing-portal.example/", ServiceKindEnum.API, StageEnum.Production, "welneVex"),
            new EndpointInfo("https://api.billing-portal.example/", ServiceKindEnum.Lambda, StageEnum.Production, "welneVex"),
            new EndpointInfo("https://users.billing-portal.example/", ServiceKindEnum.UserPortal, StageEnum.Production, "welneVex"),

            new EndpointInfo("https://devel-api.billing-portal.example/devel/", ServiceKindEnum.API, StageEnum.Testing, "welneVex"),
            new EndpointInfo("https://devel-api.billing-portal.example/devel/", ServiceKindEnum.Lambda, StageEnum.Testing, "welneVex"),
            new EndpointInfo("https://develop.portal-app.example/", ServiceKindEnum.UserPortal, StageEnum.Testing, "welneVex"),

            new EndpointInfo("https://www.billing-portal.example/", ServiceKindEnum.Website, StageEnum.Testing, "welneVex"),
        };

        /// <summary>
        /// Replaceable at runtime; lookups read whatever array is assigned here.
        /// </summary>
        public static EndpointInfo[] All { get; set; } = all;

        public static EndpointInfo GetEndpoint(ServiceKindEnum service, string flavour = null, StageEnum? stage = null)
        {
            // E.g. GetEndpoint(ServiceKindEnum.API) with the default stage searches for a Testing
            // API entry and returns the single one in the table.
            return DeploymentInfo.GetEndpoint(All, service, stage ?? DeploymentStage, flavour);
        }

        public static EndpointInfo Default_API_Endpoint => DeploymentInfo.GetServiceByStageOrDefault(All, ServiceKindEnum.API, DeploymentStage);

        public static EndpointInfo Default_UserPortal_Endpoint => DeploymentInfo.GetServiceByStageOrDefault(All, ServiceKindEnum.UserPortal, DeploymentStage);

        public static EndpointInfo Default_Website_Endpoint => DeploymentInfo.GetServiceByStageOrDefault(All, ServiceKindEnum.Website, DeploymentStage);

        /// <summary>
        /// Static initializers run in textual order, so this array is built from the initial
        /// DeploymentStage and All, and later changes to either do not refresh it.
        /// </summary>
        public static EndpointInfo[] DefaultEndpoints { get; set; } = new EndpointInfo[]
            {
                Default_API_Endpoint,
                Default_UserPortal_Endpoint,
                Default_Website_Endpoint
            };
    }
}
