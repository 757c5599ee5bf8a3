using System.IO;
using System.Linq;
using DaltaVio.DX.Modules;
using DaltaVio.DX.Modules.Office;
using DevExpress.MailClient.Win;
using DevExpress.Spreadsheet;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using Xunit;

namespace DaltaVio.Tests.Screens;

/// <summary>The modules of the main window's navigator: the lists of invoices, contacts and voucher types, the office documents.</summary>
[Collection("AnsiConsole")]
public class ModulesTests
{
    [Fact] // B10: the invoices of the period, with the voucher-type commands of the ribbon
    public void TheInvoicesModuleOpens() => ScreenUi.Run(ui =>
    {
        var main = ScreenUi.MainWindow();
        var module = ScreenUi.Show(main, main.nbgInvoices);

        Assert.IsType<Invoices>(module);
        Assert.True(module.Visible);
        Assert.Empty(ui.Dialogs);
    });

    [Fact] // B10: the invoices' New asks the voucher type, then opens the invoice form with it
    public void TheInvoicesNewAsksTheVoucherTypeThenOpensTheInvoice() => ScreenUi.Run(ui =>
    {
        var item = new Item { Visible = true, IsSales = true, CodeName = "ΤΙΜ-1", Description = "Είδος ΤΙΜ-1", CategoryBooks = 224,
            IncludeinInvoices = tornevo.Core.PersistentData.ObjectLists.VoucherTypes.First(v => v.Code == 505).lval_code.ToString() };
        Assert.True(tornevo.Core.API.Items.Edit(new tornevo.Core.API.Provider<Item>(item, 0), false).Finished);     // the invoice has an item to sell
        frmEditInvoice invoice = null;
        ui.OnModal = f =>
        {
            invoice = f as frmEditInvoice;
            if (invoice != null) return false;      // seen, then closed
            var list = ScreenUi.All(f).OfType<System.Windows.Forms.ListBox>().First();
            list.SelectedItem = list.Items.Cast<VoucherType>().First(v => v.Code == 505);
            ScreenUi.All(f).OfType<DevExpress.XtraEditors.SimpleButton>().First(b => b.DialogResult == System.Windows.Forms.DialogResult.OK).PerformClick();
            return true;
        };
        var main = ScreenUi.MainWindow();
        ScreenUi.Show(main, main.nbgInvoices);

        main.Getbbi("NewMail").PerformClick();

        Assert.Equal(2, ui.Dialogs.Count);      // the voucher types, then the invoice form
        Assert.NotNull(invoice);
    });

    [Fact] // B10, B12, C40: an issued invoice is listed under its voucher type (the navigator's tree), in the list's columns and period; the preview shows it with its line on the default (A4) layout, and its printed copy is a PDF holding the line
    public void AnIssuedInvoice_IsListedPreviewedAndPrinted()
    {
        var inv = DaltaVio.Tests.Screens.ReportsTests.Issued("300000300", "INV-LIST");
        ScreenUi.Run(ui =>
        {
            var main = ScreenUi.MainWindow();
            var module = ScreenUi.Show(main, main.nbgInvoices);
            ScreenUi.Pump(500);
            module.ReloadViewAndRefocus(new[] { ActivityEnum.Sales, ActivityEnum.Purchases });     // (its Refresh, with no date filter set)

            Assert.True(main.ucInvoicesTree.Visible);
            Assert.Contains(ScreenUi.Rows(module).Cast<Invoice>(), i => i.Code == inv.Code);
            Assert.True(ScreenUi.All(module).OfType<DevExpress.XtraGrid.GridControl>().First().MainView is DevExpress.XtraGrid.Views.Grid.GridView view && view.VisibleColumns.Count > 10);
            Assert.NotNull(((DevExpress.XtraBars.BarEditItem)main.Getbbi("datefrom")).EditValue);
            var preview = ScreenUi.All(module).OfType<DevExpress.XtraPrinting.Preview.DocumentViewer>().Single();
            Assert.Contains("INV-LIST", preview.PrintingSystem.GetText());
            Assert.Empty(ui.Dialogs);
            // the ribbon's Edit (Επεξεργασία) on the invoice's row opens it with its line and asks nothing
            var rows = ScreenUi.All(module).OfType<DevExpress.XtraGrid.GridControl>().First().MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            rows.FocusedRowHandle = rows.GetRowHandle(ScreenUi.Rows(module).Cast<Invoice>().ToList().FindIndex(i => i.Code == inv.Code));
            int lines = -1, formHeight = 0;
            ui.OnModal = f => { if (f is frmEditInvoice e) { formHeight = ScreenUi.All(e).OfType<InvoiceForm>().Single().Height; lines = ScreenUi.All(e).OfType<DevExpress.XtraGrid.GridControl>().Single(g => g.Name == "invoiceItemsGridControl").MainView is DevExpress.XtraGrid.Views.Base.ColumnView v ? v.DataRowCount : -2; } return false; };
            main.Getbbi("EditMail").PerformClick();     // returns once the edit window is closed
            Assert.Equal(1, lines);
            Assert.True(formHeight > 400);     // the invoice form fills the edit window's placeholder
            Assert.Single(ui.Dialogs);      // the edit window only (closed again), no question on the tax type
        });
        // the list's "print copy" (PrintCopy): one PDF of the selected invoices (awaited off the screen's thread)
        var pdf = InvoiceForm.ExportAllInvoices(new[] { inv }, tornevo.Core.API.CombinationMethod.MergeContents).GetAwaiter().GetResult().Object.Single().Item1;
        Assert.Contains("INV-LIST", File.ReadAllText(pdf));
    }

    [Fact] // B12: the list's Προεπισκόπηση shows the focused invoice on its layout in the print preview, whose PDF holds the invoice
    public void TheInvoicesPreviewShowsTheInvoiceOnItsLayout()
    {
        var inv = DaltaVio.Tests.Screens.ReportsTests.Issued("300000415", "INV-PRV");
        AppAppearance.InitFonts();                             // the program's fonts, as its start sets them (the preview's report helper reads them)
        var pdf = Path.Combine(Configuration.app_temp_dir, "preview-" + inv.Code + ".pdf");
        string text = null;
        ScreenUi.Run(ui =>
        {
            ui.OnModal = f =>
            {
                if (!(f is DevExpress.XtraPrinting.Preview.PrintPreviewFormEx preview)) return false;
                text = preview.PrintingSystem.GetText();
                preview.PrintingSystem.ExportToPdf(pdf);      // its Export to PDF, past the file dialog
                return false;
            };
            var main = ScreenUi.MainWindow();
            var module = ScreenUi.Show(main, main.nbgInvoices);
            var rows = (DevExpress.XtraGrid.Views.Grid.GridView)ScreenUi.All(module).OfType<DevExpress.XtraGrid.GridControl>().First().MainView;
            rows.FocusedRowHandle = rows.GetRowHandle(ScreenUi.Rows(module).Cast<Invoice>().ToList().FindIndex(i => i.Code == inv.Code));

            main.Getbbi("preview").PerformClick();
        });
        var number = Core.Tests.Record.RecordTests.Reloaded(inv).InternalCode;
        Assert.Contains("INV-PRV", text);                  // the line
        Assert.Contains("300000415", text);                // the customer's VAT number
        Assert.Contains(number, text);
        Assert.Contains("INV-PRV", File.ReadAllText(pdf));
        Assert.Contains(number, File.ReadAllText(pdf));
    }

    [Fact] // B11: the invoices' e-mail is sent, with the invoice's PDF attached, through the SMTP server that the settings name
    public void TheInvoiceEmailIsSentThroughTheSettingsSmtpServer()
    {
        var inv = DaltaVio.Tests.Screens.ReportsTests.Issued("300000427", "INV-MAIL");
        var pdf = InvoiceForm.ExportAllInvoices(new[] { inv }, tornevo.Core.API.CombinationMethod.Pdf).GetAwaiter().GetResult().Object.Single().Item1;
        var received = new System.Collections.Generic.List<string>();
        var server = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        server.Start();
        new System.Threading.Thread(() =>
        {
            using var client = server.AcceptTcpClient();
            using var stream = client.GetStream();
            var reader = new StreamReader(stream);
            var writer = new StreamWriter(stream) { NewLine = "\r\n", AutoFlush = true };
            writer.WriteLine("220 localhost");
            for (string line; (line = reader.ReadLine()) != null;)
            {
                if (line == "DATA") { writer.WriteLine("354 go on"); for (string l; (l = reader.ReadLine()) != "."; ) lock (received) received.Add(l); writer.WriteLine("250 queued"); }
                else if (line == "QUIT") { writer.WriteLine("221 bye"); break; }
                else writer.WriteLine("250 ok");
            }
        }) { IsBackground = true }.Start();
        var cs = Configuration.conn.GetCS();
        Configuration.conn.ExecuteScript("UPDATE [Options] SET [opt_mail_sendtype] = 2, [opt_mail_smtphost] = @host, [opt_mail_smtpport] = @port", cs,
            dbparameters: new[] { Configuration.conn.Db.DbParameter("@host", "127.0.0.1"), Configuration.conn.Db.DbParameter("@port", ((System.Net.IPEndPoint)server.LocalEndpoint).Port) });
        tornevo.Core.Program.Init();
        Configuration.options.UpdateOptionsObjects();
        var auto = ConsoleOut.AutoResult;
        ConsoleOut.AutoResult = OutResult.OK;                  // the user confirms the recipients
        try
        {
            var r = DaltaVio.API.EmailClient.Send("Εκδότης", null, "owner@example.com", "customer@example.com", "Αποστολή παραστατικού", "Κείμενο", "<p>Κείμενο</p>", null, new[] { pdf });

            Assert.True(r.Finished, r.ErrorsToString);
        }
        finally
        {
            ConsoleOut.AutoResult = auto;
            Configuration.conn.ExecuteScript("UPDATE [Options] SET [opt_mail_sendtype] = NULL", cs);
            tornevo.Core.Program.Init();
            Configuration.options.UpdateOptionsObjects();
            server.Stop();
        }
        var message = MimeKit.MimeMessage.Load(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(string.Join("\r\n", received) + "\r\n")));
        Assert.Equal("customer@example.com", message.To.Mailboxes.Single().Address);
        var attached = (MimeKit.MimePart)message.Attachments.Single();
        using var content = new MemoryStream();
        attached.Content.DecodeTo(content);
        Assert.Contains("INV-MAIL", System.Text.Encoding.ASCII.GetString(content.ToArray()));
    }

    [Fact] // B43: the digital client register opens from the invoices' ribbon on its dashboard of the stored records
    public void TheDigitalClientRegisterOpensFromTheInvoices() => ScreenUi.Run(ui =>
    {
        var main = ScreenUi.MainWindow();
        ScreenUi.Show(main, main.nbgInvoices);

        main.Getbbi("digitalclients").PerformClick();
        ScreenUi.Pump(1000);

        var register = System.Windows.Forms.Application.OpenForms.OfType<DaltaVio.Mod.DigitalClients.MainRibbonForm>().Single();
        Assert.True(register.Visible);
        Assert.Empty(ui.Dialogs);
    });

    [Fact] // a click on a group of the navigator opens that group's module alone
    public void ANavigatorClickOpensOnlyItsModule() => ScreenUi.Run(ui =>
    {
        var main = ScreenUi.MainWindow();
        var tree = ScreenUi.All(main.navBarControl).OfType<System.Windows.Forms.TreeView>().Single();
        tree.SelectedNode = tree.Nodes.Cast<System.Windows.Forms.TreeNode>().Single(n => n.Tag == main.nbgContacts);
        ScreenUi.Pump();

        Assert.Equal(new[] { typeof(DevExpress.ApplicationUI.Demos.DashboardWidgets), typeof(Contacts) }, main.modulesNavigator.OpenModules.Select(m => m.GetType()));
        Assert.IsType<Contacts>(main.modulesNavigator.CurrentModule);
        tree.SelectedNode = tree.Nodes.Cast<System.Windows.Forms.TreeNode>().Single(n => n.Tag == main.nbgDesktop);
        tree.SelectedNode = tree.Nodes.Cast<System.Windows.Forms.TreeNode>().Single(n => n.Tag == main.nbgContacts).Nodes[0];   // a link of another group: its module shows
        ScreenUi.Pump();
        Assert.IsType<Contacts>(main.modulesNavigator.CurrentModule);
    });

    [Fact] // B13: the customers list holds neither the program's owner nor the internal customer
    public void ContactsListTheCustomersButNotTheOwner() => ScreenUi.Run(ui =>
    {
        var main = ScreenUi.MainWindow();
        var rows = ScreenUi.Rows(ScreenUi.Show(main, main.nbgContacts)).Cast<Customer>().ToList();

        Assert.DoesNotContain(rows, c => c.Code == Configuration.opt_cust_code);
        Assert.DoesNotContain(rows, c => c.Code == Data.InternalCustomer.Code);
        Assert.Empty(ui.Dialogs);
    });

    [Fact] // B13: the contacts list shows a few readable columns, and the ribbon's Edit opens the focused contact
    public void ContactsShowReadableColumnsAndEditOpensTheContact() => ScreenUi.Run(ui =>
    {
        var saved = Core.Tests.MasterData.CustomerEditTests.Saved(Core.Tests.MasterData.CustomerEditTests.Company("876543210"));
        var main = ScreenUi.MainWindow();
        var module = ScreenUi.Show(main, main.nbgContacts);
        var view = (DevExpress.XtraGrid.Views.Grid.GridView)ScreenUi.All(module).OfType<DevExpress.XtraGrid.GridControl>().First().MainView;
        view.FocusedRowHandle = view.GetRowHandle(ScreenUi.Rows(module).Cast<Customer>().ToList().FindIndex(c => c.Code == saved.Code));

        main.Getbbi("EditMail").PerformClick();

        Assert.InRange(view.VisibleColumns.Count, 1, 8);
        Assert.Equal(saved.Name, view.GetRowCellValue(view.FocusedRowHandle, nameof(Customer.FullName)));
        Assert.Contains(saved.Name, Assert.Single(ui.Dialogs));     // the customer's dialog
        Assert.True(Configuration.Out.Loaded);      // closed, it leaves the program taking commands (New customer, New item)
    });

    [Fact] // B20: every enabled voucher type is listed
    public void VoucherTypesListTheEnabledTypes() => ScreenUi.Run(ui =>
    {
        var main = ScreenUi.MainWindow();
        var rows = ScreenUi.Rows(ScreenUi.Show(main, main.VoucherTypesGroup)).Cast<VoucherType>().ToList();

        var enabled = Configuration.conn.QueryScriptList("select vtyp_code from VoucherTypes where vtyp_isleaf = 1 and vtyp_enabled = 1 and vtyp_visible = 1 and vtyp_relative is null");
        Assert.NotEmpty(rows);
        Assert.Equal(enabled.Select(r => (int)r["vtyp_code"]).OrderBy(c => c), rows.Select(v => v.Code).OrderBy(c => c));
    });

    [Fact] // B45: the spreadsheet's default workbook is saved when the user leaves it, with what was typed
    public void TheSpreadsheetKeepsWhatWasTyped() => ScreenUi.Run(ui =>
    {
        var main = ScreenUi.MainWindow();
        var sheet = (OfficeSpreadsheet)ScreenUi.Show(main, main.SpreadsheetGroup);
        sheet.SpreadsheetControl.Document.Worksheets[0]["B2"].Value = "Τεμάχια 12";

        ScreenUi.Show(main, main.nbgDesktop);

        using var saved = new Workbook();
        saved.LoadDocument(Path.Combine(Configuration.app_data_dir, "Default.xlsx"));
        Assert.Equal("Τεμάχια 12", saved.Worksheets[0]["B2"].Value.TextValue);
    });

    [Fact] // B45: the word processor's default document is saved when the user leaves it, and opens again with its text
    public void TheWordProcessorKeepsItsDocument() => ScreenUi.Run(ui =>
    {
        var main = ScreenUi.MainWindow();
        var word = (OfficeWordProcessing)ScreenUi.Show(main, main.WordProcessingGroup);
        word.RichEditControl.Text = "Σημείωμα προς τον λογιστή";

        ScreenUi.Show(main, main.nbgDesktop);

        using var reopened = new OfficeWordProcessing();
        Assert.Contains("Σημείωμα προς τον λογιστή", reopened.RichEditControl.Text);
    });
}
