/*
 * Returns a credentials token for the app's stored credentials, reusing an active token from the
 * configured credentials store when there is one and otherwise logging in for a fresh token and
 * saving it. The virtual hooks supply the stored credentials and the fresh login token.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

using Tlk.API.Licensing;

using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests;
using tornevo.Core.WebRequests.Provider;

namespace tornevo.Core.API.Authentication;
public class AuthenticationManager
{
    public async Task<Result<CredentialsToken>> GetUserTokenId(StageEnum stage, string name)
    {
        var credstore = Configuration.AppCredentialsStore;

        var r = new ProviderResult<CredentialsToken>();

        var res_cred = GetStoredCredentials();
        // An unfinished credentials lookup ends the call early, with its items copied into the
        // returned result.
        if (!res_cred.Finished)
        {
            r.MergeItems(res_cred);
            return r;
        }

        var provcred = res_cred.Object;

        var token = credstore.GetOneActiveToken(provcred);
        if (token?.Token is { } tokenid)
            r.Object = token;
        else
        {
            var res_login = await GetFreshToken(provcred);
            if (!r.CheckAndMerge(res_login).Finished)
                return r;

            var logincred = res_login.Object;

            // The new token and its expiry are attached to the credentials and stored, so a later
            // call finds it through GetOneActiveToken.
            provcred.SetToken(logincred.Token, logincred.ExpiredAt, AuthorizationTypes.AmxCredentialsToken);

            credstore.Set(provcred, true, true);
            r.Object = provcred.Token;
        }

        return r;
    }

    public virtual async Task<Result<CredentialsToken>> GetFreshToken(AppCredentials credsAuth)
    {
        return null;
    }

    public virtual Result<AppCredentials> GetStoredCredentials()
    {
        return null;
    }

    public virtual Task<Result> GetToken(AppCredentials credsAuth)
    {
        return null;
    }
}
