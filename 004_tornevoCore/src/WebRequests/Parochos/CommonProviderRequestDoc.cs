/*
 * Produces the stage label for provider request captions: "Testing" when the API client points at
 * the testing stage or admin debugging is on, otherwise an empty string.
 */
using tornevo.Core.API;

namespace tornevo.Core.WebRequests.Parochos {
    public class CommonProviderRequestDoc {
        protected static string GetStageLabel() {
            string label = "Testing";
            bool isStagingLabel = Configuration.APIClient?.EndpointInfo?.Stage == StageEnum.Testing;
            if(isStagingLabel)
                return label;
            return Configuration.define_admin_debuging ? "Testing" : "";
        }
    }
}
