/*
 * Runs the demo payments provider end to end. CreateTransactionManager logs in with
 * PaymentsProviderCredentials and loads the terminals. The manager is then registered in
 * Configuration.PaymentsContext, a card sale is taken, and the sale is looked up among the
 * manager's sessions. The test sets the global testing-endpoint flag and the context's managers,
 * and the finally block resets both, so later tests start with the flag off and no managers.
 */
using System.Linq;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.External.POS.Demo;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.WebRequests.Provider;
using Xunit;

namespace Core.Tests.POS;

[Collection("AnsiConsole")]
public class DemoPaymentsTests
{
    [Fact] // C22: the simulated provider logs in, lists its terminals and takes a card payment, keeping the session
    public void DemoManager_FindsTerminals_AndTakesAPayment()
    {
        TestDb.Start();
        Configuration.APIClientTestingEndpoint = true;  // the demo provider lists terminals only on the testing endpoint
        try
        {
            var creds = new PaymentsProviderCredentials(PaymentsNSPsEnum.DemoBase64, "DemoBase64-u1", "u1", "key-1", StageEnum.Testing, ServiceKindEnum.API);

            var created = DemoTransactionManager.CreateTransactionManager(creds).GetAwaiter().GetResult();

            Assert.True(created.Finished, created.ErrorsToString);
            var manager = (DemoTransactionManager)created.Object;
            // The demo provider reports four terminals, and after creation the manager's current
            // terminal is marked selected.
            Assert.Equal(4, manager.PosTerminals.Count());
            Assert.True(manager.PosTerminal.Selected);

            Configuration.PaymentsContext.SetManagers(new[] { manager });     // as UpdatePaymentManagers keeps it
            var request = new PosTransactionRequestBase("REQ-1", "ΤΑΜΕΙΟ1", PaymentTransactionTypeEnum.Sale, tornevo.Core.ORM.Model.POSPaymentType.Card) { Amount = 12.40m };
            // The sale amount of 12.40 is a decimal and is expected back unchanged in the
            // response.
            var paid = manager.InitiatePOSPayment(request).GetAwaiter().GetResult();

            Assert.True(paid.Finished, paid.ErrorsToString);
            Assert.Equal(12.40m, ((PosTransactionResponseBase)paid.Object).Amount);
            // The result of GetSessions(null) must include the sale under its request id REQ-1.
            var sessions = manager.GetSessions(null).GetAwaiter().GetResult();
            Assert.Contains(sessions.Object, s => s.RequestId == "REQ-1");
        }
        finally
        {
            Configuration.APIClientTestingEndpoint = false;
            // An empty array clears the managers registered above.
            Configuration.PaymentsContext.SetManagers(new tornevo.Core.API.External.POS.Services.IPosTransactionManager[0]);
        }
    }
}
