using System.IO;
using Core.Tests.MasterData;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using Xunit;
using static Core.Tests.Invoicing.InvoiceTotalsTests;

namespace Core.Tests.Reports;

[Collection("AnsiConsole")]
public class InvoicePrintTests
{
    [Fact] // C40: a saved invoice on the 40mm receipt layout, exported to PDF and text as the provider's PDF step and the sign box export it
    public void Invoice_OnThe40mmReceipt_IsExportedToPdfAndText()
    {
        TestDb.Start();
        var customer = CustomerEditTests.Saved(CustomerEditTests.Company("700123453"));
        var inv = Sales(InvoiceType.Item11, Line(2, 25, 0.24m));
        (inv.CustomerCode, inv.Billto) = (customer.Code, customer.Address);
        var saved = Invoices.Edit(new Provider<Invoice>(inv, 0));
        Assert.True(saved.Finished, saved.ErrorsToString);
        var (report, header) = InvoicesExport<Invoice>.PrepareReportSettings(InvoiceFormEnum.Form40mm, null);
        var file = Path.Combine(Configuration.app_temp_dir, "receipt-" + inv.Code);

        var r = InvoicesExport<Invoice>.Export(new Provider<Invoice>(inv), false, report, header, null, CultureNamesEnum.el, true, true, false, file);

        Assert.True(r.Finished, r.ErrorsToString);
        Assert.StartsWith("%PDF", File.ReadAllText(file + ".pdf"));
        var text = File.ReadAllText(file + ".txt");
        Assert.Contains(customer.AFM, text);
        Assert.Contains("Είδος", text);                                 // the line
        Assert.Contains("Σύνολο ΦΠΑ\t" + 12m.ToString("c"), text);     // and the VAT of 2 x 25 at 24%
    }
}
