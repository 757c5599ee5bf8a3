/*
 * Checks that the expiry read back from a bearer JWT matches the one it was written with, to the
 * second. It then checks that an in-memory credentials store holding an expired token and a live
 * one returns the live token for a lookup credential. It also checks that a non-JWT string is an
 * error and that a credential with no secret is refused.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using Tlk.API.Licensing;
using Tlk.API.Licensing.Utils;
using tornevo.Core.API;
using tornevo.Core.API.Storage;
using tornevo.Core.Model;
using tornevo.Core.WebRequests;
using Xunit;

namespace Core.Tests.Licensing;

public class CredentialsStoreTests
{
    /// <summary>
    /// Credentials built here differ only by name, and the lookup below uses a name no stored one
    /// has, so the store has to find them through the fields they share.
    /// </summary>
    static AppCredentials Cred(string name) => new(name, "user1", null, StageEnum.Testing, ServiceKindEnum.API, "https://erp.test");

    [Fact] // C58: a login's JWT gives the token's expiry; the store hands out the live token of a user and skips an expired one
    public void Store_GivesTheActiveTokenWithTheJwtsExpiry()
    {
        var expires = DateTime.UtcNow.AddHours(1);
        var jwt = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(issuer: "erp", expires: expires));
        var exp = JwtExpirationHelper.GetTokenExpiration("Bearer " + jwt);
        // The "s" format stops at whole seconds, because a JWT exp claim holds seconds and the
        // sub-second part of expires is lost in the token.
        Assert.Equal(expires.ToString("s"), exp.Object.Value.ToString("s"));

        var store = new AppCredentialsStore(StoreDatasource.InMemory);
        var old = Cred("old"); old.SetToken("expired-token", DateTime.UtcNow.AddMinutes(-5), AuthorizationTypes.JWT);
        var current = Cred("current"); current.SetToken(jwt, exp.Object, AuthorizationTypes.JWT);
        Assert.False(store.Set(old, save: false).HasErrors);
        Assert.False(store.Set(current, save: false).HasErrors);

        var token = store.GetOneActiveToken(Cred("lookup"));
        Assert.Equal(jwt, token.Token);
        // An hour ahead, less the moments the test takes, is about 3600 seconds; above 3500 leaves
        // slack and still shows the token expired 300 seconds ago was not chosen.
        Assert.True(token.ExpiresInSeconds > 3500);

        Assert.True(JwtExpirationHelper.GetTokenExpiration("not-a-jwt").HasErrors);
        Assert.True(store.Set(Cred("no-secret"), save: false).HasErrors); // no key, token or variable
    }
}
