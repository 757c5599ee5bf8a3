using System;
using System.Linq;
using System.Windows.Forms;
using Core.Tests.MasterData;
using DaltaVio.Tests.Screens;
using DevExpress.XtraGrid.Columns;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using Xunit;

namespace DaltaVio.Tests;

/// <summary>The invoice form as a user fills it: its lines grid, totals, a line's extra amounts, Save and Record.</summary>
[Collection("AnsiConsole")]
public class InvoiceFormTests
{
    static Item SalesItem(string code, decimal rate, decimal price, int voucherType)
    {
        var item = new Item { Visible = true, IsSales = true, CodeName = code, Description = "Είδος " + code, CategoryBooks = 224, IncludeinInvoices = voucherType.ToString(),
            Unitvalue = price, FPA = Configuration2.data._FpaAll.First(f => f.Rate == rate && f.CountryCode == 1 && f.Enabled).Code };
        Assert.True(Items.Edit(new Provider<Item>(item, 0), false).Finished);
        return item;
    }

    static string Total(Control form, string editor) => Convert.ToDecimal(((DevExpress.XtraEditors.BaseEdit)ScreenUi.All(form).Single(c => c.Name == editor)).EditValue).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);

    [Fact] // B5, B8: two lines typed into the grid's new-item row take their items' prices and VAT rates; the totals follow; a
           // withholding opened from a line's button lowers what is payable; Save without lines is refused, with them it stores
           // the invoice, and Record numbers it
    public void LinesTypedIntoTheGrid_AreTotalled_Saved_AndRecorded() => ScreenUi.Run(ui =>
    {
        Core.Tests.Record.RecordTests.Owner();
        var vt = ObjectLists.VoucherTypes.First(v => v.MyDataInvoiceType == tornevo.Core.ORM.Model.myDATA.InvoiceType.Item11);
        var customer = CustomerEditTests.Saved(CustomerEditTests.Company("234567897"));
        SalesItem("Α1", 0.24m, 10, vt.lval_code);
        SalesItem("Β2", 0.13m, 50, vt.lval_code);
        ObjectLists.ResetItems();
        ui.OnModal = f =>
        {
            if (ScreenUi.All(f).OfType<ListBox>().FirstOrDefault() is ListBox types)     // the voucher type
                types.SelectedItem = types.Items.Cast<VoucherType>().First(v => v.Code == vt.Code);
            else if (ScreenUi.All(f).OfType<Mod.Invoices.InvoiceItemExtra>().FirstOrDefault() is Mod.Invoices.InvoiceItemExtra extra)   // the line's extra amounts
                ((DevExpress.XtraEditors.BaseEdit)ScreenUi.All(extra).Single(c => c.Name == "te_withheldAmount")).EditValue = 5m;
            var ok = ScreenUi.All(f).OfType<DevExpress.XtraEditors.SimpleButton>().LastOrDefault(b => b.Visible && (b.DialogResult == DialogResult.OK || b.Text == "Update"));
            if (ok == null) return false;
            f.BeginInvoke((Action)ok.PerformClick);      // (the voucher type, the line's extra amounts, the record's confirmations)
            return true;
        };
        var form = NewFromMainTests.Open<InvoiceForm>("newInvoice_Click");
        ((DevExpress.XtraEditors.BaseEdit)ScreenUi.All(form).Single(c => c.Name == "cust_codeGridLookup")).EditValue = customer.Code;
        Assert.True(ScreenUi.All(ScreenUi.All(form).Single(c => c.Name == "lue_shippingpurpose")).OfType<ComboBox>().Single().Items.Count > 1);   // (the shipping purposes listed)
        ((DevExpress.XtraEditors.CheckEdit)ScreenUi.All(form).Single(c => c.Name == "ce_isDeliveryNote")).Checked = false;
        form.Metadata.toolsave_Click(null, null);
        ScreenUi.Pump();
        Assert.Contains(ui.Dialogs, d => d.Contains(tornevo.Core.API.Resource1.InvoiceEdit_EMPTY_GRID_NOT_ALLOWED_ITEMS));

        var grid = form.invoiceItemsGridControl.InnerGrid;
        void Type(int row, string field, string text)
        {
            grid.CurrentCell = grid.Rows[row].Cells[grid.Columns.Cast<DataGridViewColumn>().Single(c => ((GridColumn)c.Tag).FieldName == field).Index];
            grid.BeginEdit(false);
            grid.EditingControl.Text = text;
            grid.EndEdit();
            ScreenUi.Pump(50);
        }
        Type(0, "item_code", "Α1");
        Type(0, "invt_quantity_dec", "3");
        Type(1, "item_code", "Β2");
        Type(1, "invt_quantity_dec", "2");
        Type(1, "invt_uvalue", "40");
        Assert.Equal(("110.00", "17.60", "127.60"), (Total(form, "net_totalTextEdit"), Total(form, "total_taxTextEdit"), Total(form, "invi_totalTextEdit")));

        var more = grid.Columns.Cast<DataGridViewColumn>().Single(c => ((GridColumn)c.Tag).FieldName == "extra");
        typeof(DataGridView).GetMethod("OnCellClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(grid, new object[] { new DataGridViewCellEventArgs(more.Index, 0) });
        ScreenUi.Pump(1500);
        Assert.Equal(("5.00", "122.60"), (Total(form, "invi_dtax_amountTextEdit"), Total(form, "invi_totalafterdtaxTextEdit")));

        form.Metadata.toolsave_Click(null, null);
        ScreenUi.Pump();
        var inv = Configuration.conn.ORMObject<Invoice>("invi_code = " + form.Metadata.SelectedCode);
        Assert.Equal((127.60m, 122.60m, Configuration.Now.Date), (inv.TotalBeforeDtax, inv.TotalAfterDTax, inv.Date.Date));     // (dated today: the list shows it in its period)
        var lines = Configuration.conn.QueryScriptList("SELECT invt_quantity_dec, invt_uvalue, invt_tax FROM InvoiceItems WHERE invt_visible = 1 AND invi_code = " + inv.Code, null, nocache: true);
        Assert.Equal(new[] { (3m, 10m, 0.24m), (2m, 40m, 0.13m) }, lines.Select(l => (Convert.ToDecimal(l["invt_quantity_dec"]), Convert.ToDecimal(l["invt_uvalue"]), Convert.ToDecimal(l["invt_tax"]))).OrderByDescending(l => l.Item3));

        form.Metadata.GetButtonByName("Record").postevent(null, null);
        ScreenUi.Pump(2000);
        var recorded = Configuration.conn.ORMObject<Invoice>("invi_code = " + inv.Code);
        Assert.True(recorded.IsFinal);
        Assert.False(string.IsNullOrEmpty(recorded.InternalCode));
        Assert.Equal(recorded.InternalCode, ((DevExpress.XtraEditors.BaseEdit)ScreenUi.All(form).Single(c => c.Name == "invi_intcodeTextEdit")).EditValue);   // (the form shows it)
        // (hidden again: the options screen previews the latest invoice, and a fresh database has no print layout for it)
        Configuration.conn.ExecuteScript("UPDATE [Invoices] SET [invi_visible] = 0 WHERE [invi_code] = @c", Configuration.conn.GetCS(), dbparameters: new[] { Configuration.conn.Db.DbParameter("@c", inv.Code) });
    });

    [Fact] // B5: after an invoice's tab is closed, the ribbon's Καταχώρηση records the invoice in front (the closed tab's
           // screen no longer answers it: before, the click recorded the closed, already recorded invoice first)
    public void AClosedInvoiceTab_NoLongerAnswersTheRibbon() => ScreenUi.Run(ui =>
    {
        ui.OnModal = f => NewFromMainTests.PickVoucherType(f, 505);
        NewFromMainTests.AwaitsResumeHere();
        var main = _Program.mainForm = new Main();
        _ = main.Handle;
        Configuration.Out.RestoreApp();
        ModulesAccess.Init(null, isdemo: true);
        var before = Application.OpenForms.OfType<UserContainer>().ToList();
        var first = NewFromMainTests.NewInvoiceTab(main, before);
        var second = NewFromMainTests.NewInvoiceTab(main, before);
        var recorded = new System.Collections.Generic.List<InvoiceForm>();
        foreach (var form in new[] { first, second })
            form.Metadata.GetButtonByName("Record").postevent = (s, e) => recorded.Add(form);     // (whose Record the click reaches)

        first.Metadata.PrepareBarItems();       // the first invoice in front
        var record = Assert.IsAssignableFrom<DevExpress.XtraBars.BarItem>(first.Metadata.GetButtonByName("Record").control);   // (the ribbon's Καταχώρηση)
        typeof(Main).GetMethod("View_DocumentClosed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(main, new object[] { main.DocManager.View, new DevExpress.XtraBars.Docking2010.Views.DocumentEventArgs(main.DocManager.View.Documents.First(d => (d.Control as UserContainer)?.GetMyUserControl == first)) });
        second.Metadata.PrepareBarItems();      // its tab closed, the second comes to the front
        record.PerformClick();
        main.Dispose();
        _Program.mainForm = null;

        Assert.Equal(new[] { second }, recorded);
    });
}
