using System.Security.Cryptography;
using System.Text;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.myDATA;
using Xunit;

namespace Core.Tests.Invoicing;

[Collection("AnsiConsole")]
public class ProviderSignatureTests
{
    [Fact] // C9: the providers' payment signature is the SHA-1 of the eight fields joined with '-', in ISO-8859-7, upper-case hex
    public void ProvidersSignature_IsTheSha1OfTheJoinedFields()
    {
        TestDb.Start();
        var fields = ("UID123", "20240305103000", "", "12.40", "10.00", "2.40", "12.40", "ΤΕΡΜ01");

        var signature = Invoices.CreateProvidersSignature(fields);

        var text = "UID123-20240305103000--12.40-10.00-2.40-12.40-ΤΕΡΜ01";
        var expected = System.BitConverter.ToString(SHA1.Create().ComputeHash(Encoding.GetEncoding("iso-8859-7").GetBytes(text))).Replace("-", "");
        Assert.Equal(expected, signature);
    }

    [Fact] // the simulated transaction id: 21 characters of the SHA-1 of the invoice type, the suffix at the end
    public void TransactionId_IsTwentyOneCharacters_WithTheSuffix()
    {
        TestDb.Start();
        var id = Invoices.CreateTransactionId(InvoiceType.Item11, isfake: true, suffix: "X1");

        Assert.Equal(21, id.Length);
        Assert.EndsWith("X1", id);
        Assert.Equal("", Invoices.CreateTransactionId(InvoiceType.Item11, isfake: false));
    }
}
