using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using Xunit;

namespace Core.Tests.MyData;

[Collection("AnsiConsole")]
public class EcosValidationTests
{
    [Fact] // C17: an invoice that already has a myDATA mark is not sent to the Ecos provider again
    public void InvoiceWithAMark_IsNotSentAgain()
    {
        TestDb.Start();
        var r = Invoices.ValidateSendInvoiceEcosFinal(NotifySendMethod.Archive, new Invoice { MarkmyData = "400000000000061" }, null);

        Assert.True(r.HasErrors);
        Assert.Equal(Resource1.Provider_Ecos_MarkAlreadyExists, r.GetFirstError.Message);
    }
}
