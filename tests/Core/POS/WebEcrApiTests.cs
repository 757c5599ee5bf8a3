/*
 * Drives WebECRApiService through getting a token and listing terminals against one LocalHttp
 * server. Paths ending in /token/ get the access and refresh tokens, and all others get a one-item
 * terminal list. After the token call, the test puts the token into the context's credentials,
 * because the next request is expected to send it as a Bearer header next to the account key in
 * X-Api-Key. It then checks the login body, both requests' paths and headers, and how the list
 * item's fields map onto the device response.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using tornevo.Core.API;
using tornevo.Core.API.External.POS.WebECR.Model;
using tornevo.Core.API.External.POS.WebECR.API;
using tornevo.Core.Model.External.POS;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.WebRequests;
using tornevo.Core.WebRequests.Provider;
using Xunit;
using EndpointInfo = Tlk.API.Licensing.EndpointInfo;

namespace Core.Tests.POS;

[Collection("AnsiConsole")]
public class WebEcrApiTests
{
    [Fact] // C20: the WebECR client gets its token with the account's credentials and lists the terminals with the API key
    public void Token_ThenTerminals()
    {
        ProgramSetup.Console();
        using var webecr = new LocalHttp((req, _) => req.Url.AbsolutePath.EndsWith("/token/")
            ? (200, "application/json", "{\"access\":\"tok-1\",\"refresh\":\"ref-1\",\"expires_in\":600}")
            : (200, "application/json", "{\"results\":[{\"Id\":\"SRC7\",\"TerminalID\":\"TID0007\",\"FriendlyName\":\"Ταμείο 1\",\"Merchant\":11,\"Acquirer\":2}]}"));
        var creds = new PaymentsProviderCredentials(PaymentsNSPsEnum.Cardlink, "Cardlink-u1", "u1", "key-1", StageEnum.Testing, ServiceKindEnum.APIAuthentication);
        // Authentication calls go under api/ and API calls under api/v2.1/, which is why the
        // recorded paths are /api/token/ and /api/v2.1/terminal/.
        var api = new WebECRApiService(new PosContext(creds), new PosProviderDeploymentInfo(
            new EndpointInfo(webecr.Url + "api/", ServiceKindEnum.APIAuthentication, StageEnum.Testing, "t"),
            new EndpointInfo(webecr.Url + "api/v2.1/", ServiceKindEnum.API, StageEnum.Testing, "t")), StageEnum.Testing, "t");

        var token = api.GetTokenAsync().GetAwaiter().GetResult();
        var tokenResponse = token.GetObject<WebECRTokenResponse>();
        // as WebECRPaymentsProvider.Login does with the token: the API credentials of the context
        ((PosContext)api.Context).SetCredentials(new ProviderCredentials(creds.Name, creds.UserId, tokenResponse.As().ToCredentialsToken(), StageEnum.Testing, ServiceKindEnum.API));
        var terminals = api.SearchPosDevices<WebECRPosDeviceResponse>(PaymentsNSPsEnum.Cardlink).GetAwaiter().GetResult();

        Assert.True(token.Finished, token.ErrorsToString);
        Assert.Equal("tok-1", tokenResponse.Token);
        var login = webecr.Requests[0];
        Assert.Equal(("POST", "/api/token/"), (login.method, login.path));
        // The login body carries the credentials' user id and key as username and password.
        Assert.Equal(("u1", "key-1"), ((string)JObject.Parse(login.body)["username"], (string)JObject.Parse(login.body)["password"]));
        Assert.True(terminals.Finished, terminals.ErrorsToString);
        Assert.Equal(("GET", "/api/v2.1/terminal/"), (webecr.Requests[1].method, webecr.Requests[1].path));
        // The terminal request sends the same key-1 as X-Api-Key in addition to the Bearer token.
        Assert.Equal("key-1", webecr.Requests[1].headers["X-Api-Key"]);
        Assert.Equal("Bearer tok-1", webecr.Requests[1].headers["Authorization"]);
        var terminal = terminals.GetObject<PosDeviceListResponse<WebECRPosDeviceResponse>>().Single();
        // The item's Id, TerminalID and FriendlyName have to come back as SourceCode, TerminalId
        // and CashRegisterId.
        Assert.Equal(("SRC7", "TID0007", "Ταμείο 1"), (terminal.SourceCode, terminal.TerminalId, terminal.CashRegisterId));
    }
}
