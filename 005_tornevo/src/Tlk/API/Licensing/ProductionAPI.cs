/*
 * Describes a service endpoint by URL, service kind, stage and optional flavour. The two
 * subclasses only fix the kind, API or APIAuthentication, and set the stage to Production.
 */
using tornevo.Core.API;

namespace Tlk.API.Licensing
{
    public class ProductionAPI : EndpointInfo
    {
        public ProductionAPI(string url, string flavour = null)
            : base(url, ServiceKindEnum.API, StageEnum.Production, flavour)
        {
        }
    }

    public class ProductionAPIAuth : EndpointInfo
    {
        public ProductionAPIAuth(string url, string flavour = null)
            : base(url, ServiceKindEnum.APIAuthentication, StageEnum.Production, flavour)
        {
        }
    }

    public class EndpointInfo
    {
        /// <summary>
        /// Stores the four values exactly as given; flavour stays null unless supplied.
        /// </summary>
        public EndpointInfo(string url, ServiceKindEnum serviceKind, StageEnum stage, string flavour = null)
        {
            Url = url;
            ServiceKind = serviceKind;
            Stage = stage;
            Flavour = flavour;
        }

        private EndpointInfo[] endpoints;
        public StageEnum Stage { get; set; }
        public ServiceKindEnum ServiceKind { get; set; }
        public string Url { get; set; }
        public string Flavour { get; set; }
    }
}
