/*
 * Tests card payments made while sending an invoice through the Parochos invoicing provider.
 * LocalHttp listeners serve canned JSON for the provider's login and API endpoints and for Viva's
 * cloud terminals, and each listener records the requests it gets so the test can check their
 * paths, headers and bodies. Each test sets the static Configuration.APIClient,
 * APIClientTestingEndpoint and PaymentsContext managers, then resets them in a finally block. The
 * tests therefore rely on that shared global state being put back before the next test runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Tlk.API.Licensing;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.External.POS.Demo;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.WebRequests;
using tornevo.Core.WebRequests.Provider;
using tornevo.External.API.Parochos;
using Xunit;
using tornevo.Core.API.External.POS.Viva;
using tornevo.Core.API.External.POS.Viva.Models;
using tornevo.Core.Model.External.POS;
using tornevo.Core.Model.External.POS.Viva;
using EndpointInfo = Tlk.API.Licensing.EndpointInfo;
using static Core.Tests.Invoicing.InvoiceTotalsTests;

namespace Core.Tests.Record;

/// <summary>
/// Sharing the "AnsiConsole" xUnit collection keeps these tests from running in parallel with the
/// other classes in it, which matters because they all change static configuration.
/// </summary>
[Collection("AnsiConsole")]
public class PosPaymentTests
{
    /// <summary>
    /// The demo provider's manager kept as UpdatePaymentManagers keeps it (testing endpoint: it lists terminals only
    /// there) and the invoicing provider's client logged in as its Login leaves it; runs the body, then puts both back.
    /// </summary>
    static void WithDemoManager(string providerUrl, Action<DemoTransactionManager, ParochosInvoicingClient> body)
    {
        // The current client is saved and restored in the finally block. The testing-endpoint flag
        // is not saved; it is simply set back to false.
        var client = Configuration.APIClient;
        Configuration.APIClientTestingEndpoint = true;
        try
        {
            var creds = new PaymentsProviderCredentials(PaymentsNSPsEnum.DemoBase64, "DemoBase64-u1", "u1", "key-1", StageEnum.Testing, ServiceKindEnum.API);
            // Creating the manager is asynchronous and is blocked on here because the test body is
            // synchronous. The cast relies on the DemoBase64 credentials producing a
            // DemoTransactionManager.
            var manager = (DemoTransactionManager)DemoTransactionManager.CreateTransactionManager(creds).GetAwaiter().GetResult().Object;
            // This becomes the only registered manager, so a terminal this manager does not list
            // is refused by step 0.
            Configuration.PaymentsContext.SetManagers(new[] { manager });
            // The trailing slash is trimmed for the client's base URL, while AppCredentials keeps
            // the URL as given.
            var provider = new ParochosInvoicingClient(providerUrl.TrimEnd('/'), null);
            var login = new AppCredentials("user@example.gr", "secret", providerUrl);
            // A token valid for one hour leaves the client already logged in. The card test
            // therefore expects only the payment and send requests, with no login request.
            login.SetToken("jwt-1", DateTime.UtcNow.AddHours(1), AuthorizationTypes.JWT);
            provider.SetCredentials(login);
            Configuration.APIClient = provider;
            body(manager, provider);
        }
        finally
        {
            (Configuration.APIClient, Configuration.APIClientTestingEndpoint) = (client, false);
            // An empty manager list keeps this demo manager from leaking into later tests.
            Configuration.PaymentsContext.SetManagers(new IPosTransactionManager[0]);
        }
    }

    [Fact] // C19: a recorded invoice paid by card, sent through the provider: the provider signs the payment, the (demo) terminal takes it, the invoice goes out with the signed card payment and the provider's answer is read
    public void CardPayment_IsSignedPaidAndSentThroughTheProvider()
    {
        TestDb.Start();
        // Worked total: 3 × 10 less 20% is 24 plus 5.76 VAT, and 50 plus 6.50 VAT, giving 86.26. A
        // single card payment covers all of it.
        var inv = RecordTests.Draft("200000080", Line(3, 10, 0.24m, discount: 20), Line(1, 50, 0.13m));
        inv.Payments = new List<InvoicePayment> { new InvoicePayment { Visible = true, PaymentMethod = PaymentTypesEnum.PAYMENT_TYPE_CREDITCARD, Amount = 86.26m } };
        Assert.True(RecordTests.Record(inv).result.Finished);
        var back = RecordTests.Reloaded(inv);
        var doc = Invoices.CreateInvoiceDocObject(back, true, MyDATAProviders.Provider_ParochosGR, null);
        const string signed = "{\"ExternalSystemId\":\"X\",\"Uid\":\"U1\",\"PaymentToken\":{\"Signature\":\"c2lnbmF0dXJl\",\"SignatureClearText\":\"a;b;c\",\"Timestamp\":\"2026-12-14T10:00:00+02:00\",\"Amount\":86.26}}";
        const string issued = "{\"ExternalSystemId\":\"X\",\"Uid\":\"U1\",\"Mark\":400000000000055,\"Status\":\"Completed\"}";
        // The listener answers any path ending in requestPayment with the signed token and every
        // other path with the issued response that carries the mark.
        using var parochos = new LocalHttp((request, _) => (200, "application/json", request.Url.AbsolutePath.EndsWith("requestPayment") ? signed : issued));

        WithDemoManager(parochos.Url, (demo, _) =>
        {
            var terminal = (POSTerminal)demo.PosTerminal;

            var r = (ParochosResultResponse)Invoices.DecideSendInvoices(new List<Invoice> { back }, new List<InvoicesDocDataObject> { doc.Object },
                TransmissionTypes.SubmitPayments, MyDATAProviders.Provider_ParochosGR, false, terminal).GetAwaiter().GetResult();

            Assert.True(r.Finished, r.ErrorsToString);
            // Exactly two requests arrive, in this order. The payment is signed first so that its
            // signature can go out in the send that follows.
            Assert.Equal(new[] { "/api/requestPayment", "/api/send" }, parochos.Requests.Select(q => q.path));
            var asked = JObject.Parse(parochos.Requests[0].body);
            Assert.Equal(("99", terminal.TerminalId, 86.26m), ((string)asked["NspCode"], (string)asked["TerminalId"], (decimal)asked["paymentAmount"]));
            // The send body holds the myDATA invoice as a JSON string in Source, so it is parsed a
            // second time. Single requires exactly one payment method.
            var card = JObject.Parse((string)JObject.Parse(parochos.Requests[1].body)["Source"])["invoice"]["paymentMethods"].Single();
            Assert.Equal((7, "c2lnbmF0dXJl", terminal.TerminalId), ((int)card["type"], (string)card["signature"], (string)card["terminalId"]));
            Assert.Equal(400000000000055, Assert.IsType<InvoiceTransmissionResponse>(r.Object.Response).Mark);
            // The signature and terminal id are also written back onto the in-memory invoice's
            // payment.
            Assert.Equal(("c2lnbmF0dXJl", terminal.TerminalId), (back.Payments[0].ProviderSignature, back.Payments[0].TerminalId));
        });
    }

    [Fact] // step 0 refuses without the provider's client, without a chosen terminal, and for a terminal no manager lists
    public void Step0_Refuses_WithoutClientTerminalOrManager()
    {
        TestDb.Start();
        WithDemoManager("http://127.0.0.1:9/", (demo, _) =>
        {
            var terminal = (POSTerminal)demo.PosTerminal;
            // A null terminal is refused with errors.
            Assert.True(Invoices.step0_ValidatePOSManager(null).GetAwaiter().GetResult().HasErrors);
            // This terminal id is listed by no registered manager, and the error message names it.
            var other = new POSTerminal(PaymentsNSPsEnum.DemoBase64) { TerminalId = "OTHER-1" };
            Assert.Contains("OTHER-1", Invoices.step0_ValidatePOSManager(other).GetAwaiter().GetResult().GetFirstError.Message);
            // The client is cleared inside the body; WithDemoManager's finally block restores it.
            Configuration.APIClient = null;
            Assert.Equal("Missing API client.", Invoices.step0_ValidatePOSManager(terminal).GetAwaiter().GetResult().GetFirstError.Message);
        });
    }

    /// <summary>Viva's cloud terminals at a local listener (the provider's own endpoints name its hosts).</summary>
    sealed class LocalViva : VivaPaymentsProvider
    {
        /// <summary>
        /// Both endpoints share the one listener URL, "accounts/" for authentication and "api/" for
        /// calls. The token and sale requests therefore reach the same listener and are told apart
        /// by path.
        /// </summary>
        public LocalViva(PosContext context, string url) => ApiService = new VivaApiService(context, new PosProviderDeploymentInfo(
            new EndpointInfo(url + "accounts/", ServiceKindEnum.APIAuthentication, StageEnum.Testing, "VivaPaymentServices"),
            new EndpointInfo(url + "api/", ServiceKindEnum.API, StageEnum.Testing, "VivaPaymentServices")), StageEnum.Testing, "VivaPaymentServices");
    }

    [Fact] // C19, C21: with Parochos chosen in the options and no client yet, a card payment of 12.40 during invoicing logs in to the provider, goes through the orchestrator's steps with its signature from the provider, and the Viva sale carries the session id, the terminal id and 1240
    public void CardPayment_ThroughViva_LogsIntoTheProvider_AndTheSaleCarriesSessionTerminalAndAmount()
    {
        TestDb.Start();
        // One line of 10 at 24% gives 12.40 gross, and the card payment matches it.
        var inv = RecordTests.Draft("200000079", Line(1, 10, 0.24m));
        inv.Payments = new List<InvoicePayment> { new InvoicePayment { Visible = true, PaymentMethod = PaymentTypesEnum.PAYMENT_TYPE_CREDITCARD, Amount = 12.40m } };
        Assert.True(RecordTests.Record(inv).result.Finished);
        var back = RecordTests.Reloaded(inv);
        var doc = Invoices.CreateInvoiceDocObject(back, true, MyDATAProviders.Provider_ParochosGR, null);
        const string signed = "{\"ExternalSystemId\":\"X\",\"Uid\":\"U1\",\"PaymentToken\":{\"Signature\":\"c2lnbmF0dXJl\",\"SignatureClearText\":\"a;b;c\",\"Timestamp\":\"2026-12-14T10:00:00+02:00\",\"Amount\":12.40}}";
        const string issued = "{\"ExternalSystemId\":\"X\",\"Uid\":\"U1\",\"Mark\":400000000000066,\"Status\":\"Completed\"}";
        using var api = new LocalHttp((request, _) => (200, "application/json", request.Url.AbsolutePath.EndsWith("requestPayment") ? signed : issued));
        // Every login request gets a JWT and a Url1 that points at the api listener. That is how
        // the client finds the API after logging in, and why the API requests carry "Bearer
        // jwt-4".
        using var account = new LocalHttp((_, _) => (200, "application/json", "{\"Jwt\":\"jwt-4\",\"JwtExpiration\":\"2030-01-01T00:00:00\",\"Url1\":\"" + api.Url.TrimEnd('/') + "\"}"));
        // Set when the sale request arrives. Until then, session lookups get 404.
        var sold = false;
        // Requests are routed by path. The token path returns a bearer token; the sale returns {}
        // and sets sold, since the assignment inside the condition yields true. Session lookups
        // before the sale get 404, and after it they get a completed result that echoes the last
        // path segment as sessionId, with amount 1240 in cents.
        using var viva = new LocalHttp((request, _) =>
            request.Url.AbsolutePath.EndsWith("/connect/token") ? (200, "application/json", "{\"access_token\":\"tok-v\",\"expires_in\":3600,\"token_type\":\"Bearer\"}")
            : request.Url.AbsolutePath.EndsWith("transactions:sale") && (sold = true) ? (200, "application/json", "{}")
            : !sold ? (404, "application/json", "{}")                      // no session yet under the new request id
            : (200, "application/json", "{\"sessionId\":\"" + request.Url.AbsolutePath.Split('/').Last() + "\",\"terminalId\":\"16000001\",\"amount\":1240,\"success\":true,\"eventId\":0,\"transactionId\":\"T-1\",\"aadeTransactionId\":\"A-1\",\"transactionDateTime\":\"2026-12-14T10:00:05\"}"));
        // The current client is kept for the finally block. The client is then cleared, so
        // invoicing must log in with the option credentials set below.
        var client = Configuration.APIClient;
        (Configuration.APIClient, Configuration.APIClientTestingEndpoint) = (null, true);                       // the testing endpoint: the demo stage's endpoints, set here
        try
        {
            Invoices.GetProviderOptionItem().SetValue((int)MyDATAProviders.Provider_ParochosGR);                   // the options screen's provider and credentials
            Configuration.options.GetItem(OptItems.MyDataProvider_Parochos_Creds_UserId).SetValue("user@example.gr");
            Configuration.options.GetItem(OptItems.MyDataProvider_Parochos_Creds_ApiKey).SetValue("key-1 secret-1");
            // Points the provider's authentication endpoint at the account listener, which records
            // the login request.
            ParochosDeploymentInfo.SetEndpoint(account.Url.TrimEnd('/'), ServiceKindEnum.APIAuthentication);
            var creds = new PaymentsProviderCredentials(PaymentsNSPsEnum.VivaPaymentServices, "Viva-u1", "client-1", "secret-1", StageEnum.Testing, ServiceKindEnum.APIAuthentication);
            var context = new PosContext(creds);
            var manager = new VivaTransactionManager(new VivaSignatureConfig(), new LocalViva(context, viva.Url), context);
            // A Viva token is fetched from the listener's /connect/token first and then stored on
            // the context as API credentials, so the sale goes out authorized.
            var token = ((VivaApiService)manager.ApiService).GetTokenAsync().GetAwaiter().GetResult().GetObject<VivaTokenResponse>();
            context.SetCredentials(new ProviderCredentials(creds.Name, creds.UserId, token.As().ToCredentialsToken(), StageEnum.Testing, ServiceKindEnum.API));
            // This id matches the terminalId the listener returns for the session.
            var terminal = new POSTerminal(PaymentsNSPsEnum.VivaPaymentServices) { TerminalId = "16000001" };
            manager.PosTerminals = new[] { terminal };
            Configuration.PaymentsContext.SetManagers(new IPosTransactionManager[] { manager });
            var r = (ParochosResultResponse)Invoices.DecideSendInvoices(new List<Invoice> { back }, new List<InvoicesDocDataObject> { doc.Object },
                TransmissionTypes.SubmitPayments, MyDATAProviders.Provider_ParochosGR, false, terminal).GetAwaiter().GetResult();

            Assert.True(r.Finished, r.ErrorsToString);
            // Exactly one login is made while sending.
            Assert.Equal("/api/account/loginToSubscription", Assert.Single(account.Requests).path);
            Assert.Equal(new[] { "/api/requestPayment", "/api/send" }, api.Requests.Select(q => q.path));
            Assert.Equal("Bearer jwt-4", api.Requests[0].headers["Authorization"]);
            var sale = JObject.Parse(viva.Requests.Single(q => q.path.EndsWith("transactions:sale")).body);
            // The last session path that was polled gives the session id the sale must carry.
            var session = viva.Requests.Last(q => q.path.Contains("/sessions/")).path.Split('/').Last();
            // 12.40 is sent as the integer 1240, that is, × 100.
            Assert.Equal((session, "16000001", JTokenType.Integer, 1240), ((string)sale["sessionId"], (string)sale["terminalId"], sale["amount"].Type, (int)sale["amount"]));
        }
        finally
        {
            (Configuration.APIClient, Configuration.APIClientTestingEndpoint) = (client, false);
            // Clears the Viva manager so later tests do not see it.
            Configuration.PaymentsContext.SetManagers(new IPosTransactionManager[0]);
        }
    }
}
