/*
 * Checks that Invoices.LoginProvider posts the user name and password to the provider's /login
 * path. It also checks that the token is read from a gateway-style answer, where the payload is a
 * JSON string held in the body field of an outer object with a statusCode.
 */
using Newtonsoft.Json.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.WebRequests;
using Xunit;

namespace Core.Tests.MyData;

[Collection("AnsiConsole")]
public class ProviderLoginTests
{
    [Fact] // C15: the welneVex provider login posts the user's credentials and reads the token from its API Gateway answer
    public void LoginProvider_ReadsTheTokenOfTheGatewayAnswer()
    {
        TestDb.Start();
        // The inner payload is a string placed as the value of body, so reaching TokenId takes a
        // second parse of that string.
        var body = "{\"Content\":{\"UserName\":\"user1\",\"TokenId\":\"tok-123\",\"ExpiresAt\":\"2030-01-01T10:00:00Z\"}}";
        using var provider = new LocalHttp((_, _) => (200, "application/json", new JObject { ["statusCode"] = 200, ["body"] = body }.ToString()));
        var creds = new ProviderCredentials("user1", "secret-1", provider.Url);

        var r = Invoices.LoginProvider(creds, JsonUtils.GetSettings()).GetAwaiter().GetResult();

        Assert.True(r.Finished, r.GetFirstError?.Message);
        var request = Assert.Single(provider.Requests);
        Assert.Equal(("POST", "/login"), (request.method, request.path));
        var sent = JObject.Parse(request.body);
        Assert.Equal(("user1", "secret-1"), ((string)sent["UserName"], (string)sent["Password"]));
        Assert.Equal("tok-123", r.Object.TokenId);
    }
}
