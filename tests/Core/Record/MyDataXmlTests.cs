/*
 * Records a two-line draft sales invoice, reloads it from the database, and builds its myDATA
 * document for the direct provider. It then serializes that document to XML and checks the header,
 * the counterpart, each line, the payment and the summary against totals worked out from the
 * lines. Draft, Record and Reloaded come from RecordTests, and Line comes from InvoiceTotalsTests.
 */
using System.Linq;
using System.Xml.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using Xunit;
using static Core.Tests.Invoicing.InvoiceTotalsTests;
using static Core.Tests.Record.RecordTests;

namespace Core.Tests.Record;

[Collection("AnsiConsole")]
public class MyDataXmlTests
{
    static readonly XNamespace Inv = "http://www.aade.gr/myDATA/invoice/v1.0", Icls = "https://www.aade.gr/myDATA/incomeClassificaton/v1.0";

    [Fact] // C11: the myDATA document of a recorded invoice, as the send builds it: header, counterpart, lines with VAT category and income classification, payment, summary
    public void RecordedInvoice_GivesItsMyDataDocument()
    {
        TestDb.Start();
        var inv = Draft("200000055", Line(3, 10, 0.24m, discount: 20), Line(1, 50, 0.13m));
        Assert.True(RecordTests.Record(inv).result.Finished);

        var back = Reloaded(inv);
        var doc = Invoices.CreateInvoiceDocObject(back, true, MyDATAProviders.Provider_IAPR, null);

        Assert.True(doc.Finished, doc.ErrorsToString);
        // The document's AadeBookInvoiceType is wrapped in an InvoicesDoc so the serializer emits
        // the full envelope, and only the first invoice element in the Inv namespace is read back.
        var x = XDocument.Parse(XML.SerializeObject(new InvoicesDoc { invoice = new[] { doc.Object.AadeBookInvoiceType } })).Root.Element(Inv + "invoice");
        // Returns null for a missing element, so an absent field fails the Equal instead of
        // throwing.
        string V(XElement e, string name) => e.Element(Inv + name)?.Value;
        var header = x.Element(Inv + "invoiceHeader");
        Assert.Equal(("1.1", long.Parse(back.InternalCode).ToString(), "EUR"), (V(header, "invoiceType"), V(header, "aa"), V(header, "currency")));
        Assert.Equal("200000055", V(x.Element(Inv + "counterpart"), "vatNumber"));
        // These values are worked from the lines: 3 × 10 less 20% gives 24 net and 5.76 VAT at
        // 24%, and 50 at 13% gives 6.50. That makes 74 net, 12.26 VAT and 86.26 gross.
        Assert.Equal(new[] { ("24", "1", "5.76", "category1_1"), ("50", "2", "6.50", "category1_1") },
            x.Elements(Inv + "invoiceDetails").Select(l => (V(l, "netValue"), V(l, "vatCategory"), V(l, "vatAmount"),
                l.Element(Inv + "incomeClassification").Element(Icls + "classificationCategory").Value)));
        Assert.Equal("86.26", V(x.Element(Inv + "paymentMethods").Element(Inv + "paymentMethodDetails"), "amount"));
        var summary = x.Element(Inv + "invoiceSummary");
        Assert.Equal(("74", "12.26", "86.26"), (V(summary, "totalNetValue"), V(summary, "totalVatAmount"), V(summary, "totalGrossValue")));
    }
}
