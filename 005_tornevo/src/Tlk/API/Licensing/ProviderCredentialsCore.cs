/*
 * Passes credentials straight to AppCredentials; the second constructor also sets BaseUrl.
 */
using tornevo.Core.API;

namespace Tlk.API.Licensing
{
    public class ProviderCredentialsCore : AppCredentials
    {
        public ProviderCredentialsCore(string friendlyname, string userid, string secretKey, StageEnum? stage, ServiceKindEnum? serviceKind)
            : base(friendlyname, userid, secretKey, stage, serviceKind)
        {
        }

        /// <summary>
        /// Chains to the first constructor, so BaseUrl is assigned only after the base constructor
        /// has finished.
        /// </summary>
        public ProviderCredentialsCore(string friendlyname, string userid, string secretKey, StageEnum? stage, ServiceKindEnum? serviceKind, string url)
            :this(friendlyname, userid, secretKey, stage, serviceKind)
        {
            BaseUrl = url;
        }
    }
}
