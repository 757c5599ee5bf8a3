using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using tornevo.Core;
using Xunit;

namespace DaltaVio.Tests.Screens;

/// <summary>The forms as Main opens them show a caption (their resources' texts) on every field and column a user fills.</summary>
[Collection("AnsiConsole")]
public class CaptionsTests
{
    /// <summary>Shown fields whose caption is blank (the mandatory mark aside) or their code name, and shown columns with no caption.</summary>
    static List<string> Uncaptioned(Control form) =>
        ScreenUi.All(form).OfType<LayoutControl>().SelectMany(lc => lc.Items).OfType<LayoutControlItem>()
            .Where(i => i.Visible && i.TextVisible && i.Control is DevExpress.XtraEditors.BaseEdit
                && (string.IsNullOrWhiteSpace(i.Text.Replace("<b>*</b>", "")) || i.Text == i.Name && i.Name.All(c => c < 128)))   // blank, or its code name
            .Select(i => i.Name)
        .Concat(ScreenUi.All(form).OfType<DevExpress.XtraGrid.GridControl>().SelectMany(g => g.ViewCollection.OfType<DevExpress.XtraGrid.Views.Base.ColumnView>())
            .SelectMany(v => v.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>()).Where(c => c.Visible && c.FieldName != "" && string.IsNullOrEmpty(c.Caption)).Select(c => c.Name))
        .Concat(ScreenUi.All(form).OfType<DevExpress.XtraTreeList.TreeList>().SelectMany(t => t.Columns.Cast<DevExpress.XtraTreeList.Columns.TreeListColumn>())
            .Where(c => c.Visible && c.FieldName != "" && string.IsNullOrEmpty(c.Caption)).Select(c => c.Name))
        .ToList();

    [Theory] // New customer, New item, New invoice and Options (the first-run wizard's pages) from Main
    [InlineData("newCostumer_Click")]
    [InlineData("newItem_Click")]
    [InlineData("newInvoice_Click")]
    [InlineData("options_Click")]
    public void TheFormsCaptionTheirFields(string handler) => ScreenUi.Run(ui =>
    {
        List<string> missing = null;
        ui.OnModal = f =>
        {
            if (ScreenUi.All(f).OfType<OptionsForm>().FirstOrDefault() is OptionsForm options)
            {
                ScreenUi.Pump(1000);
                missing = Uncaptioned(options);
                f.Close();
                return true;
            }
            var list = ScreenUi.All(f).OfType<ListBox>().FirstOrDefault();     // New invoice's voucher type
            if (list == null) return false;
            list.SelectedItem = list.Items.Cast<tornevo.Core.ORM.Model.VoucherType>().First(v => v.Code == 505);
            ScreenUi.All(f).OfType<DevExpress.XtraEditors.SimpleButton>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
            return true;
        };
        if (handler == "options_Click")
        {
            NewFromMainTests.AwaitsResumeHere();
            var main = _Program.mainForm = new Main();
            _ = main.Handle;
            typeof(Main).GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(main, new object[] { null, null });
            main.Dispose();
            _Program.mainForm = null;
        }
        else missing = Uncaptioned(handler == "newCostumer_Click" ? NewFromMainTests.Open<CustomerForm>(handler)
            : handler == "newItem_Click" ? NewFromMainTests.Open<ItemForm>(handler) : NewFromMainTests.Open<InvoiceForm>(handler));

        Assert.NotNull(missing);
        Assert.Empty(missing);
    });

    [Fact] // the Items list shows a few captioned columns, not the record's properties under their code names
    public void TheItemsListCaptionsItsColumns() => ScreenUi.Run(ui =>
    {
        var main = ScreenUi.MainWindow();
        var module = ScreenUi.Show(main, main.nbgItems);
        var view = (DevExpress.XtraGrid.Views.Grid.GridView)ScreenUi.All(module).OfType<DevExpress.XtraGrid.GridControl>().First().MainView;

        Assert.InRange(view.VisibleColumns.Count, 1, 8);
        Assert.Empty(Uncaptioned(module));
        Assert.DoesNotContain(view.VisibleColumns.Cast<DevExpress.XtraGrid.Columns.GridColumn>(), c => c.Caption == c.FieldName);
    });
}
