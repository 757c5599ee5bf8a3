using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Tlk.API.Licensing;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests;
using tornevo.Core.WebRequests.Parochos;
using tornevo.External.API.Parochos;
using Xunit;

namespace Core.Tests.MyData;

[Collection("AnsiConsole")]
public class ParochosClientTests
{
    static ParochosInvoicingClient Client(LocalHttp parochos)
    {
        ProgramSetup.Console();
        var client = new ParochosInvoicingClient(parochos.Url.TrimEnd('/'), null);
        Configuration.APIClient = client;                       // as its Login does: the requests read its JSON settings
        var cred = new AppCredentials("user@example.gr", "secret", parochos.Url);
        cred.SetToken("jwt-1", DateTime.UtcNow.AddHours(1), AuthorizationTypes.JWT);
        client.SetCredentials(cred);                            // logged in: the token is still valid
        return client;
    }

    [Fact] // C16: an invoice is cancelled at the Parochos provider with the login token, and its answer read
    public void CancelInvoice_PostsWithTheToken_AndReadsTheAnswer()
    {
        using var parochos = new LocalHttp((_, _) => (200, "application/json", "{\"ExternalSystemId\":\"INV-7\",\"Mark\":400000000000044,\"Status\":\"Completed\"}"));
        var client = Client(parochos);

        var r = client.CancelInvoice(new InvoiceCancellationRequest { externalSystemId = "INV-7", Mark = 400000000000044, Reason = "Λάθος ποσό" }).GetAwaiter().GetResult();

        Assert.True(r.Finished, r.GetFirstError?.Message);
        var request = Assert.Single(parochos.Requests);
        Assert.Equal(("POST", "/api/CancelInvoice"), (request.method, request.path));
        Assert.Equal("Bearer jwt-1", request.headers["Authorization"]);
        Assert.Equal("3.0", request.headers["X-Version"]);
        Assert.Equal(400000000000044, (long)JObject.Parse(request.body)["Mark"]);
        Assert.Equal(("INV-7", 400000000000044, tornevo.Core.API.RequestStatusEnum.Completed), (r.Object.ExternalSystemId, r.Object.Mark, r.Object.Status));
    }

    [Fact] // C16: the provider login with the options' credentials keeps the token and endpoint of its reply, and the next call carries the token
    public void Login_KeepsTheTokenAndEndpointOfTheReply_ForTheNextCall()
    {
        TestDb.Start();
        using var api = new LocalHttp((_, _) => (200, "application/json", "{\"ExternalSystemId\":\"INV-9\",\"Mark\":9,\"Status\":\"Completed\"}"));
        using var account = new LocalHttp((_, _) => (200, "application/json", "{\"Jwt\":\"jwt-2\",\"JwtExpiration\":\"2030-01-01T00:00:00\",\"Url1\":\"" + api.Url.TrimEnd('/') + "\"}"));
        Configuration.options.GetItem(OptItems.MyDataProvider_Parochos_Creds_UserId).SetValue("user@example.gr");    // the options screen's credentials
        Configuration.options.GetItem(OptItems.MyDataProvider_Parochos_Creds_ApiKey).SetValue("key-1 secret-1");
        ParochosDeploymentInfo.SetEndpoint(account.Url.TrimEnd('/'), ServiceKindEnum.APIAuthentication);
        var client = new ParochosInvoicingClient(null, null);
        Configuration.APIClient = client;

        var login = client.Login<ParochosResult<LoginResponse>, LoginResponse>().GetAwaiter().GetResult();
        var r = client.CancelInvoice(new InvoiceCancellationRequest { externalSystemId = "INV-9", Mark = 9 }).GetAwaiter().GetResult();

        Assert.True(login.Finished, login.GetFirstError?.Message);
        Assert.Equal(("/api/account/loginToSubscription", "user@example.gr", "key-1"), (account.Requests[0].path, (string)JObject.Parse(account.Requests[0].body)["Email"], (string)JObject.Parse(account.Requests[0].body)["subscriptionKey"]));
        Assert.True(r.Finished, r.GetFirstError?.Message);
        Assert.Equal(("/api/CancelInvoice", "Bearer jwt-2"), (api.Requests.Single().path, api.Requests.Single().headers["Authorization"]));
    }

    [Fact] // the provider's own error in the answer becomes an error of the result
    public void ProviderError_IsAnError()
    {
        using var parochos = new LocalHttp((_, _) => (200, "application/json", "{\"Status\":\"Failed\",\"ErrorCode\":\"E102\",\"ErrorMessage\":\"Invoice not found\"}"));

        var r = Client(parochos).CancelInvoice(new InvoiceCancellationRequest { externalSystemId = "INV-8", Mark = 1 }).GetAwaiter().GetResult();

        Assert.True(r.HasErrors);
        Assert.Contains("Invoice not found", r.GetFirstError.Message);
    }
}
