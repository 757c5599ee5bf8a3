/*
 * Holds the POS connection context: authentication credentials fixed at construction, API
 * credentials supplied later through SetCredentials, and the API stage; GetCredentials picks
 * between them by service kind.
 */
using tornevo.Core.API.External.POS;
using Tlk.API.Licensing;
using tornevo.Core.API;

namespace tornevo.Core.Model.External.POS {
    public class PosContext : IPosContext {
        public AppCredentials CredentialsAuth { get; }
        public AppCredentials Credentials { get; private set; }
        
        public StageEnum APIStage { get; private set; }

        public PosContext(StageEnum apiStage, string userId, string userSecret) {
            CredentialsAuth = new AppCredentials(userId, userSecret);
            APIStage = apiStage;
        }

        public PosContext(AppCredentials credsAuth) {
            CredentialsAuth = credsAuth;
            // The stage is taken only when the credentials carry one; otherwise APIStage keeps its
            // default value.
            if (credsAuth.Stage is StageEnum credStage) APIStage = credStage;
        }

        public void SetCredentials(AppCredentials credentials, StageEnum? apiStage = null) {
            this.Credentials = credentials;
            // An explicit stage wins over the credentials' own stage; if both are null, APIStage
            // keeps its previous value.
            if ((apiStage ?? credentials.Stage) is StageEnum stg) APIStage = stg;
        }

        public AppCredentials GetCredentials(ServiceKindEnum serviceKind) => serviceKind switch {
            ServiceKindEnum.API => Credentials,
            ServiceKindEnum.APIAuthentication => CredentialsAuth,
            _ => null
        };
    }
}
