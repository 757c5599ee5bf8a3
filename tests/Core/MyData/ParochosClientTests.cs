/*
 * Tests the invoicing provider client against LocalHttp servers on 127.0.0.1. Each test points the
 * client, or the deployment info's authentication endpoint, at a local server, makes the call, and
 * checks both the result and what the server recorded: path, Authorization header and JSON body.
 * Client builds a client that counts as logged in by giving it an unexpired JWT and installing it
 * as Configuration.APIClient, so cancel calls go straight out. The other tests start with no token
 * and read the user id and API key from the options, so the login reply decides which token and
 * base URL the next call uses. The tests share Configuration.APIClient and the options store, and
 * the last one puts the previous client back in a finally block.
 */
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
using System.Collections.Generic;
using Core.Tests.Record;
using tornevo.Core.ORM.Model.myDATA;
using static Core.Tests.Invoicing.InvoiceTotalsTests;

namespace Core.Tests.MyData;

[Collection("AnsiConsole")]
public class ParochosClientTests
{
    /// <summary>
    /// Trims the trailing slash from the server URL before handing it to the client. The token
    /// expires one hour after now, so the client still holds it as valid when the test's call goes
    /// out.
    /// </summary>
    static ParochosInvoicingClient Client(LocalHttp parochos)
    {
        // Sets the start folder and output only where they are still null, so calling it at the
        // start of every test changes nothing after the first call.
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
        // The server gives this same reply to every request. Mark is 400000000000044, far above
        // the int maximum of 2147483647, so the test reads it back as a long.
        using var parochos = new LocalHttp((_, _) => (200, "application/json", "{\"ExternalSystemId\":\"INV-7\",\"Mark\":400000000000044,\"Status\":\"Completed\"}"));
        var client = Client(parochos);

        var r = client.CancelInvoice(new InvoiceCancellationRequest { externalSystemId = "INV-7", Mark = 400000000000044, Reason = "Λάθος ποσό" }).GetAwaiter().GetResult();

        Assert.True(r.Finished, r.GetFirstError?.Message);
        // Assert.Single also shows that no login request went out before the cancel, because the
        // token set in Client is still valid.
        var request = Assert.Single(parochos.Requests);
        Assert.Equal(("POST", "/api/CancelInvoice"), (request.method, request.path));
        Assert.Equal("Bearer jwt-1", request.headers["Authorization"]);
        Assert.Equal("3.0", request.headers["X-Version"]);
        Assert.Equal(400000000000044, (long)JObject.Parse(request.body)["Mark"]);
        // The reply's Status string "Completed" has to map onto RequestStatusEnum.Completed of the
        // core.
        Assert.Equal(("INV-7", 400000000000044, tornevo.Core.API.RequestStatusEnum.Completed), (r.Object.ExternalSystemId, r.Object.Mark, r.Object.Status));
    }

    [Fact] // C16: the provider login with the options' credentials keeps the token and endpoint of its reply, and the next call carries the token
    public void Login_KeepsTheTokenAndEndpointOfTheReply_ForTheNextCall()
    {
        TestDb.Start();
        using var api = new LocalHttp((_, _) => (200, "application/json", "{\"ExternalSystemId\":\"INV-9\",\"Mark\":9,\"Status\":\"Completed\"}"));
        // The login reply's Url1 is the api server's URL. A client that follows it sends the later
        // cancel to the second server rather than to the account server.
        using var account = new LocalHttp((_, _) => (200, "application/json", "{\"Jwt\":\"jwt-2\",\"JwtExpiration\":\"2030-01-01T00:00:00\",\"Url1\":\"" + api.Url.TrimEnd('/') + "\"}"));
        Configuration.options.GetItem(OptItems.MyDataProvider_Parochos_Creds_UserId).SetValue("user@example.gr");    // the options screen's credentials
        // The API key option holds two space-separated parts; only the first, key-1, is expected
        // as subscriptionKey in the login body below.
        Configuration.options.GetItem(OptItems.MyDataProvider_Parochos_Creds_ApiKey).SetValue("key-1 secret-1");
        // The client is created with no base URL, so its login address can come only from this
        // deployment endpoint.
        ParochosDeploymentInfo.SetEndpoint(account.Url.TrimEnd('/'), ServiceKindEnum.APIAuthentication);
        var client = new ParochosInvoicingClient(null, null);
        Configuration.APIClient = client;

        // Login is called directly here, and the CancelInvoice right after relies on the token and
        // endpoint that it stored.
        var login = client.Login<ParochosResult<LoginResponse>, LoginResponse>().GetAwaiter().GetResult();
        var r = client.CancelInvoice(new InvoiceCancellationRequest { externalSystemId = "INV-9", Mark = 9 }).GetAwaiter().GetResult();

        Assert.True(login.Finished, login.GetFirstError?.Message);
        Assert.Equal(("/api/account/loginToSubscription", "user@example.gr", "key-1"), (account.Requests[0].path, (string)JObject.Parse(account.Requests[0].body)["Email"], (string)JObject.Parse(account.Requests[0].body)["subscriptionKey"]));
        Assert.True(r.Finished, r.GetFirstError?.Message);
        // Single on api.Requests shows that the cancel reached the URL from the login reply and
        // carried jwt-2.
        Assert.Equal(("/api/CancelInvoice", "Bearer jwt-2"), (api.Requests.Single().path, api.Requests.Single().headers["Authorization"]));
    }

    [Fact] // the provider's own error in the answer becomes an error of the result
    public void ProviderError_IsAnError()
    {
        // The HTTP status is 200 and the failure is only in the JSON Status, so the error has to
        // come from reading the body.
        using var parochos = new LocalHttp((_, _) => (200, "application/json", "{\"Status\":\"Failed\",\"ErrorCode\":\"E102\",\"ErrorMessage\":\"Invoice not found\"}"));

        var r = Client(parochos).CancelInvoice(new InvoiceCancellationRequest { externalSystemId = "INV-8", Mark = 1 }).GetAwaiter().GetResult();

        Assert.True(r.HasErrors);
        Assert.Contains("Invoice not found", r.GetFirstError.Message);
    }

    [Fact] // C16: with Parochos chosen in the options and no client yet, sending a recorded invoice (SendInvoices' send, behind its trial check) logs in with the options' credentials, sends it with the token and reads back its mark; a failed login is the answer and nothing is sent
    public void Send_WithParochosChosen_LogsIn_SendsWithTheToken_AndReadsTheMark()
    {
        TestDb.Start();
        // The one-line invoice is drafted, recorded (which must succeed) and reloaded before its
        // document object is built from the reloaded copy.
        var inv = RecordTests.Draft("200000092", Line(1, 10, 0.24m));
        Assert.True(RecordTests.Record(inv).result.Finished);
        var back = RecordTests.Reloaded(inv);
        var doc = Invoices.CreateInvoiceDocObject(back, true, MyDATAProviders.Provider_ParochosGR, null);
        using var api = new LocalHttp((_, _) => (200, "application/json", "{\"ExternalSystemId\":\"X\",\"Uid\":\"U1\",\"Mark\":400000000000077,\"Status\":\"Completed\"}"));
        var loggedIn = "{\"Jwt\":\"jwt-3\",\"JwtExpiration\":\"2030-01-01T00:00:00\",\"Url1\":\"" + api.Url.TrimEnd('/') + "\"}";
        // The account server's lambda captures loginAnswer, so reassigning the tuple later changes
        // what the next login gets without restarting the server.
        var loginAnswer = (status: 401, body: "{\"Status\":\"Failed\",\"ErrorCode\":\"E401\",\"ErrorMessage\":\"Invalid credentials\"}");
        using var account = new LocalHttp((_, _) => (loginAnswer.status, "application/json", loginAnswer.body));
        Invoices.GetProviderOptionItem().SetValue((int)MyDATAProviders.Provider_ParochosGR);                   // the options screen's provider and credentials
        Configuration.options.GetItem(OptItems.MyDataProvider_Parochos_Creds_UserId).SetValue("user@example.gr");
        Configuration.options.GetItem(OptItems.MyDataProvider_Parochos_Creds_ApiKey).SetValue("key-1 secret-1");
        ParochosDeploymentInfo.SetEndpoint(account.Url.TrimEnd('/'), ServiceKindEnum.APIAuthentication);
        // Wrapping DecideSendInvoices in a delegate lets the same send be repeated after the login
        // answer is switched; the result is cast to ParochosResultResponse.
        Func<ParochosResultResponse> send = () => (ParochosResultResponse)Invoices.DecideSendInvoices(new List<Invoice> { back }, new List<InvoicesDocDataObject> { doc.Object },
            TransmissionTypes.IssueInvoice, MyDATAProviders.Provider_ParochosGR, false).GetAwaiter().GetResult();
        // Saves the current client so the finally block can restore it for other tests in the
        // collection.
        var client = Configuration.APIClient;
        try
        {
            // With no client set, the send has to log in first. The 401 answer makes it fail
            // before anything reaches the api server.
            Configuration.APIClient = null;
            var refused = send();
            Assert.True(refused.HasErrors);
            Assert.Equal("/api/account/loginToSubscription", Assert.Single(account.Requests).path);
            Assert.Empty(api.Requests);

            (Configuration.APIClient, loginAnswer) = (null, (200, loggedIn));
            // The tuple assignment above cleared APIClient again and switched the account reply to
            // a 200 with jwt-3 and the api server's URL, so this send logs in afresh and succeeds.
            var r = send();

            Assert.True(r.Finished, r.ErrorsToString);
            // There are two account requests, the refused login and the accepted one, while the
            // api server still sees only one send.
            Assert.Equal(2, account.Requests.Count);
            Assert.Equal(("/api/send", "Bearer jwt-3"), (Assert.Single(api.Requests).path, api.Requests[0].headers["Authorization"]));
            // The response must be an InvoiceTransmissionResponse before its mark is compared with
            // the 400000000000077 of the reply.
            Assert.Equal(400000000000077, Assert.IsType<InvoiceTransmissionResponse>(r.Object.Response).Mark);
        }
        finally { Configuration.APIClient = client; }
    }
}
