using System.Linq;
using DaltaVio.DX.Modules.Reports;
using DevExpress.MailClient.Win;
using tornevo.Core.ORM.ListViews;
using Xunit;

namespace DaltaVio.Tests.Screens;

/// <summary>The reports hub (ucPivotGrid): each report is a link of its navigator group and lists its rows in the grid.</summary>
[Collection("AnsiConsole")]
public class ReportsTests
{
    /// <summary>Opens the report of that navigator key; returns the hub.</summary>
    static ucPivotGrid Report(ScreenUi ui, string key)
    {
        var main = ScreenUi.MainWindow();
        var hub = (ucPivotGrid)ScreenUi.Show(main, main.nbgReports);
        ScreenUi.Click(main.nbgReports, key);
        return hub;
    }

    [Fact] // B24, B25: the hub opens on the sales invoices of the month
    public void TheHubOpensOnTheSalesInvoices() => ScreenUi.Run(ui =>
    {
        var main = ScreenUi.MainWindow();
        var hub = (ucPivotGrid)ScreenUi.Show(main, main.nbgReports);

        Assert.IsType<InvoicesReport_UI>(hub.Listview);
        Assert.NotNull(ScreenUi.Rows(hub));
        Assert.Empty(ui.Dialogs);
    });

    [Fact] // B26: the item lines of the sales
    public void SalesItemLinesList() => ScreenUi.Run(ui =>
    {
        var hub = Report(ui, "SalesItemsReport");

        Assert.Equal(DataEntityEnum.FlatReport, hub.Listview.DataEntity);
        Assert.NotNull(ScreenUi.Rows(hub));
        Assert.Empty(ui.Dialogs);
    });

    [Fact] // B27
    public void InvoiceVatReportLists() => ScreenUi.Run(ui =>
    {
        var hub = Report(ui, "SalesInvoiceVATReport");

        Assert.IsType<InvoiceVATReport_UI>(hub.Listview);
        Assert.NotNull(ScreenUi.Rows(hub));
        Assert.Empty(ui.Dialogs);
    });

    [Fact] // B28
    public void CustomerBalancesList() => ScreenUi.Run(ui =>
    {
        var hub = Report(ui, "SalesCustomerBalancesReport");

        Assert.IsType<CustomerBalancesReport>(hub.Listview);
        Assert.NotNull(ScreenUi.Rows(hub));
        Assert.Empty(ui.Dialogs);
    });

    [Fact] // B31
    public void CashierReportLists() => ScreenUi.Run(ui =>
    {
        var hub = Report(ui, "SalesCashierReport");

        Assert.IsType<CashierReport>(hub.Listview);
        Assert.NotNull(ScreenUi.Rows(hub));
        Assert.Empty(ui.Dialogs);
    });

    [Fact] // B33: the appointments report asks before it is made for the period, and lists them when the user agrees
    public void AppointmentsListAfterTheUserAgrees() => ScreenUi.Run(ui =>
    {
        ui.OnModal = f => { f.DialogResult = System.Windows.Forms.DialogResult.OK; f.Close(); return true; };

        var hub = Report(ui, "SalesAppointmentsReport");

        Assert.IsType<AppointmentsReport_UI>(hub.Listview);
        Assert.Contains(ui.Dialogs, d => d.Contains("Να δημιουργηθεί η αναφορά"));
        Assert.NotNull(ScreenUi.Rows(hub));
    });

    [Fact] // B29, B30 [LIC]: the books and the general accounts need their licensed module; unlicensed, the report is refused
    public void BooksAreRefusedWithoutTheirModule() => ScreenUi.Run(ui =>
    {
        tornevo.Core.ModulesAccess.Init("Commercial");     // an edition without the books' modules (FPAReports, Fees)
        try
        {
            var hub = Report(ui, "SalesBookReport");

            Assert.Contains(ui.Dialogs, d => d.Contains("Not Enabled In Product"));
            Assert.NotEqual(DataEntityEnum.Book, hub.Listview?.DataEntity);
        }
        finally { tornevo.Core.ModulesAccess.Init(null, isdemo: true); }      // the unregistered start's modules
    });

    [Fact] // B35: the myDATA documents list; without credentials the user is told first
    public void MyDataDocumentsListAfterTheCredentialsWarning() => ScreenUi.Run(ui =>
    {
        var main = ScreenUi.MainWindow();
        var hub = (ucPivotGrid)ScreenUi.Show(main, main.nbgReports);
        main.nbgReports.ItemLinks[0].PerformClick();    // "Παραστατικά myDATA", the first report of the group
        ScreenUi.Pump();

        Assert.IsType<InvoiceDocReport>(hub.Listview);
        Assert.Contains(ui.Dialogs, d => d.Contains("Credentials"));
        Assert.NotNull(ScreenUi.Rows(hub));
    });

    [Fact] // B36: the documents others issued to us, listed beside the myDATA documents (second report of the group)
    public void DocumentsFromOthersList() => ScreenUi.Run(ui =>
    {
        var main = ScreenUi.MainWindow();
        var hub = (ucPivotGrid)ScreenUi.Show(main, main.nbgReports);
        main.nbgReports.ItemLinks[1].PerformClick();
        ScreenUi.Pump();

        Assert.IsType<InvoiceDocFromOtherReport>(hub.Listview);
        Assert.NotNull(ScreenUi.Rows(hub));
    });
}
