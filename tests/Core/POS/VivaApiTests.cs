/*
 * Drives VivaApiService through the token, sale and session calls against one LocalHttp server
 * that answers by path. The token path gets an access token, the sale path an empty object, and
 * any other path a session. The deployment info splits the server into an accounts/ base for
 * authentication and an api/ base for the API, which shows in the recorded paths. The token from
 * the first call is put into the context's credentials before the sale, whose Authorization header
 * is expected to carry it. The calls therefore run in order: token, credentials, prepare, sale,
 * session.
 */
using Newtonsoft.Json.Linq;
using tornevo.Core.API;
using tornevo.Core.API.External.POS.Viva;
using tornevo.Core.API.External.POS.Viva.Models;
using tornevo.Core.Model.External.POS;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.WebRequests;
using tornevo.Core.WebRequests.Provider;
using Xunit;
using EndpointInfo = Tlk.API.Licensing.EndpointInfo;

namespace Core.Tests.POS;

[Collection("AnsiConsole")]
public class VivaApiTests
{
    [Fact] // C21: the Viva cloud terminal client gets its token (client credentials), starts a sale (Viva's own request) and reads its session
    public void Token_Sale_Session()
    {
        ProgramSetup.Console();
        using var viva = new LocalHttp((req, _) =>
            req.Url.AbsolutePath.EndsWith("/connect/token") ? (200, "application/json", "{\"access_token\":\"tok-v\",\"expires_in\":3600,\"token_type\":\"Bearer\"}")
            : req.Url.AbsolutePath.EndsWith("transactions:sale") ? (200, "application/json", "{}")
            : (200, "application/json", "{\"sessionId\":\"S-1\",\"terminalId\":\"16000001\",\"amount\":1240,\"currencyCode\":\"978\",\"merchantReference\":\"INV7\"}"));
        var creds = new PaymentsProviderCredentials(PaymentsNSPsEnum.VivaPaymentServices, "Viva-u1", "client-1", "secret-1", StageEnum.Testing, ServiceKindEnum.APIAuthentication);
        var context = new PosContext(creds);
        var api = new VivaApiService(context, new PosProviderDeploymentInfo(
            new EndpointInfo(viva.Url + "accounts/", ServiceKindEnum.APIAuthentication, StageEnum.Testing, "v"),
            new EndpointInfo(viva.Url + "api/", ServiceKindEnum.API, StageEnum.Testing, "v")), StageEnum.Testing, "v");

        var token = api.GetTokenAsync().GetAwaiter().GetResult();
        Assert.True(token.Finished, token.ErrorsToString);
        var tokenResponse = token.GetObject<VivaTokenResponse>();
        // Replaces the context's credentials with API credentials built from the token reply, so
        // the sale below is expected to send "Bearer tok-v".
        context.SetCredentials(new ProviderCredentials(creds.Name, creds.UserId, tokenResponse.As().ToCredentialsToken(), StageEnum.Testing, ServiceKindEnum.API));
        var request = new PosTransactionRequestBase("S-1", "ΤΑΜΕΙΟ1", PaymentTransactionTypeEnum.Sale, tornevo.Core.ORM.Model.POSPaymentType.Card) { Amount = 12.40m, TerminalId = "16000001" };
        request.PrepareRequest(new VivaSignatureConfig());     // as the transaction manager prepares it: the amount in Viva's signature encoding
        var sale = api.SaleRequest(request).GetAwaiter().GetResult();
        var session = api.GetSessionById("S-1").GetAwaiter().GetResult();

        Assert.Equal(("POST", "/accounts/connect/token"), (viva.Requests[0].method, viva.Requests[0].path));
        // The client-credentials grant is checked as text in the body rather than parsed as JSON.
        Assert.Contains("grant_type=client_credentials", viva.Requests[0].body);
        Assert.True(sale.Finished, sale.ErrorsToString);
        Assert.Equal(("POST", "/api/ecr/v1/transactions:sale", "Bearer tok-v"), (viva.Requests[1].method, viva.Requests[1].path, viva.Requests[1].headers["Authorization"]));
        var body = JObject.Parse(viva.Requests[1].body);                // Viva's sale: the session and terminal ids, the amount in cents
        // 12.40 must go out as the integer 1240, the amount in cents. Checking the JSON type as
        // well means a value such as 1240.0 or "1240" would fail.
        Assert.Equal(("S-1", "16000001", JTokenType.Integer, 1240), ((string)body["sessionId"], (string)body["terminalId"], body["amount"].Type, (int)body["amount"]));
        Assert.True(session.Finished, session.ErrorsToString);
        Assert.Equal("/api/ecr/v1/sessions/S-1", viva.Requests[2].path);
        // The session reply's terminalId has to come back as TerminalId.
        Assert.Equal("16000001", session.GetObject<SessionResponse>().TerminalId);
    }
}
