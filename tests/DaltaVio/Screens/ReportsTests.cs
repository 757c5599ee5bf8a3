using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Core.Tests;
using Core.Tests.Record;
using DaltaVio.DX.Modules.Reports;
using DevExpress.MailClient.Win;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;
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

    /// <summary>A sales invoice of one line of a new item (its code in Latin letters, which the PDF keeps), issued as RecordTests issues one.</summary>
    internal static Invoice Issued(string afm, string code)
    {
        TestDb.Start();
        var item = new Item { Visible = true, IsSales = true, CodeName = code, Description = "Είδος " + code, CategoryBooks = 224,
            IncludeinInvoices = tornevo.Core.PersistentData.ObjectLists.VoucherTypes.First(v => v.MyDataInvoiceType == tornevo.Core.ORM.Model.myDATA.InvoiceType.Item11).lval_code.ToString() };
        var saved = tornevo.Core.API.Items.Edit(new Provider<Item>(item, 0), false);
        Assert.True(saved.Finished, saved.ErrorsToString);
        var line = Core.Tests.Invoicing.InvoiceTotalsTests.Line(2, 25, 0.24m);
        line.ItemCode = item.Code;
        var inv = RecordTests.Draft(afm, line);
        var recorded = RecordTests.Record(inv).result;
        Assert.True(recorded.Finished, recorded.ErrorsToString);
        return inv;
    }

    [Fact] // B24, B25: the Sales report lists the invoices of the period chosen in the ribbon, in a grid that fills the hub; the ribbon's export writes them to a file
    public void SalesReport_ListsThePeriodsInvoices_AndExportsThem()
    {
        var (a, b) = (Issued("300000102", "RPT-A"), Issued("300000206", "RPT-B"));
        var file = Path.Combine(Configuration.app_temp_dir, "sales-report.xlsx");
        ScreenUi.Run(ui =>
        {
            var hub = Report(ui, "SalesReport");
            var main = _Program.mainFormNew;
            ((DevExpress.XtraBars.BarEditItem)main.Getbbi("datefrom")).EditValue = DateTime.Today.AddDays(-1);
            ((DevExpress.XtraBars.BarEditItem)main.Getbbi("dateto")).EditValue = DateTime.Today;
            ScreenUi.Pump();

            var codes = ScreenUi.Rows(hub).Cast<ReportDataObject>().Select(r => r.InvoiceORMCode).ToList();
            Assert.Contains(a.Code, codes);
            Assert.Contains(b.Code, codes);
            var grid = ScreenUi.All(hub).OfType<DevExpress.XtraGrid.GridControl>().First();
            Assert.True(grid.Width > hub.Width * 0.9 && grid.Height > hub.Height * 0.8, $"{grid.Size} in {hub.Size}");
            ui.OnModal = f => { SaveAs(f, file); return true; };
            main.Getbbi("exportedcolumns").PerformClick();
            ScreenUi.Pump();
        });
        using var saved = new DevExpress.Spreadsheet.Workbook();
        saved.LoadDocument(file);
        var cells = Enumerable.Range(0, 10).SelectMany(r => Enumerable.Range(0, 40).Select(c => saved.Worksheets[0][r, c].Value.ToString())).ToList();
        Assert.Contains(cells, c => c.Contains("300000102"));     // the customers' tax numbers
        Assert.Contains(cells, c => c.Contains("300000206"));
    }

    [Fact] // B29: the sales book lists the recorded invoices of the period (its rows are a union's, whose first part gives its columns no type: the flags and dates take the model's)
    public void SalesBookListsTheRecordedInvoices()
    {
        var code = RecordTests.Reloaded(Issued("300000403", "RPT-BOOK")).InternalCode.Trim();
        ScreenUi.Run(ui =>
        {
            tornevo.Core.ModulesAccess.Init(null, isdemo: true);     // the unregistered start's modules

            var hub = Report(ui, "SalesBookReport");

            var pivot = ScreenUi.All(hub).OfType<DevExpress.XtraPivotGrid.PivotGridControl>().First();
            Assert.Contains(((System.Collections.IEnumerable)pivot.DataSource).Cast<ReportDataObject>(), r => r.InvoiceCode?.Trim() == code);
        });
    }

    /// <summary>Answers a save dialog with the file, as a user typing its name and pressing Save.</summary>
    static void SaveAs(Form dialog, string file)
    {
        ScreenUi.All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
        ScreenUi.All(dialog).OfType<Button>().First(x => x == dialog.AcceptButton).PerformClick();
    }

    [Fact] // B30: with the unregistered start's modules the general accounts open (their list is a dynamic grid) on the shipped accounting plan
    public void GeneralAccountsOpen() => ScreenUi.Run(ui =>
    {
        tornevo.Core.ModulesAccess.Init(null, isdemo: true);

        var hub = Report(ui, "SalesGeneralAccountsReport");

        Assert.IsType<GeneralAccountsReport01>(hub.Listview);
        Assert.Empty(ui.Dialogs);
    });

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

            Assert.Contains(ui.Dialogs, d => d.Contains(ModulesAccess.CommonMissingModule_Message));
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
        Assert.Contains(ui.Dialogs, d => d.Contains(tornevo.Core.API.Resource1.MyData_CredentialsNotAvailable));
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
