using System.Linq;
using System.Windows.Forms;
using DaltaVio.Tests.Screens;
using tornevo.Core;
using Xunit;

namespace DaltaVio.Tests;

/// <summary>The main window's ribbon commands New item / New invoice / Options: each opens its form, which saves.</summary>
[Collection("AnsiConsole")]
public class NewFromMainTests
{
    /// <summary>
    /// Runs Main's click handler; the form it makes (type and arguments) is shown in a window as Main's tabbed view shows
    /// its documents (Main itself is not shown: its Load is the start-up sequence).
    /// </summary>
    internal static T Open<T>(string handler) where T : MyUserControl
    {
        AwaitsResumeHere();
        var main = _Program.mainForm = new Main();
        _ = main.Handle;
        Configuration.Out.RestoreApp();     // the program has finished loading: the commands open documents
        ModulesAccess.Init(null, isdemo: true);     // as the unregistered start (RegistrationPanel): every module to try
        typeof(Main).GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(main, new object[] { null, null });
        UserContainer made = null;
        for (int i = 0; i < 100 && made?.GetMyUserControl == null; i++)
        {
            ScreenUi.Pump(100);
            made = Application.OpenForms.OfType<UserContainer>().FirstOrDefault();
        }
        var args = Assert.IsType<T>(made?.GetMyUserControl).Args;
        made.Dispose();
        main.Dispose();
        _Program.mainForm = null;
        var container = new UserContainer();
        var form = (T)MetaData.CreateNewUserControl(typeof(T), container, false, null, args);
        var window = new Form { Size = new System.Drawing.Size(1200, 900) };
        container.TopLevel = false;
        container.Dock = DockStyle.Fill;
        window.Controls.Add(container);
        window.Show();
        ScreenUi.Pump(1500);
        return form;
    }

    /// <summary>
    /// Mono's WindowsFormsSynchronizationContext posts every continuation (an await in a form's Load) to one control made on
    /// the first UI thread of the process; each screen test has a thread of its own, so the control is made on this one.
    /// </summary>
    internal static void AwaitsResumeHere()
    {
        var control = new Control();
        control.CreateControl();
        typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)?.SetValue(null, control);
    }

    static Control Editor(Control form, string name) => ScreenUi.All(form).Single(c => c.Name == name);

    [Fact] // B15: New item opens a sales item; the user types its description, picks its category and a voucher type, Save stores it
    public void NewItemIsSaved() => ScreenUi.Run(ui =>
    {
        var form = Open<ItemForm>("newItem_Click");

        ScreenUi.All(Editor(form, "item_descTextEdit")).OfType<TextBox>().First().Text = "Καφές φίλτρου";
        var category = (DevExpress.XtraEditors.TreeListLookUpEdit)Editor(form, "item_categoryTreeListLookUpEdit");
        category.RefreshEditValue3();   // the list as the drop-down shows it
        var combo = ScreenUi.All(category).OfType<ComboBox>().First();
        combo.SelectedIndex = combo.Items.IndexOf("Πωλήσεις εμπορευμάτων");     // a group of categories (3): the list refuses it (only a category is an item's)
        Assert.IsNotType<int>(category.EditValue);
        combo.SelectedIndex = combo.Items.IndexOf("    Πωλήσεις εμπορευμάτων");     // the category of that name (224), shown under its group
        ((CheckedListBox)Editor(form, "invoicetypesItemsCheckedListBoxEdit")).SetItemChecked(0, true);
        ScreenUi.Pump();
        form.Metadata.toolsave_Click(null, null);
        ScreenUi.Pump();

        Assert.Empty(ui.Dialogs);
        var row = Assert.Single(Configuration.conn.QueryScriptList("SELECT item_issales, item_category_books FROM Items WHERE item_desc = @d",
            new[] { Configuration.conn.Db.DbParameter("@d", "Καφές φίλτρου") }, nocache: true));
        Assert.Equal(1, System.Convert.ToInt32(row["item_issales"]));
        Assert.Equal(224, System.Convert.ToInt32(row["item_category_books"]));
        Assert.StartsWith(Resource1.Item + ": ", form.Title);     // (its tab: the item, no longer a new one)
    });

    [Fact] // B15: after a save, New item opens a new form: the tab of the item saved holds that item now, not a blank form
    public void NewItemAfterASaveOpensANewForm() => ScreenUi.Run(ui =>
    {
        AwaitsResumeHere();
        var main = _Program.mainForm = new Main();
        _ = main.Handle;
        Configuration.Out.RestoreApp();
        ModulesAccess.Init(null, isdemo: true);
        var before = Application.OpenForms.OfType<UserContainer>().ToList();
        ItemForm NewItem() => NewTab<ItemForm>(main, before, "newItem_Click");
        var first = NewItem();
        first.Metadata.SelectedCode = 7;    // as its save leaves it: the code of the item saved

        var second = NewItem();
        main.Dispose();
        _Program.mainForm = null;

        Assert.NotNull(second);
        Assert.Equal(-1, second.Metadata.SelectedCode);
    });

    [Fact] // B5: New invoice asks the voucher type first, as the invoices list does; the invoice form opens with it and lists the customers
    public void NewInvoiceOpensWithTheChosenVoucherType() => ScreenUi.Run(ui =>
    {
        ui.OnModal = f => PickVoucherType(f, 505);
        var form = Open<InvoiceForm>("newInvoice_Click");

        Assert.Single(ui.Dialogs);      // the voucher type picker, no error
        Assert.Equal(505, form.Current_ORMObject.VoucherType);
        var customers = (BindingSource)((DevExpress.XtraEditors.SearchLookUpEdit)Editor(form, "cust_codeGridLookup")).Properties.DataSource;
        Assert.NotEqual(0, customers.Count);
    });

    /// <summary>As the user picks a voucher type in New invoice's first dialog (answering the picker only).</summary>
    internal static bool PickVoucherType(Form f, int code)
    {
        var list = ScreenUi.All(f).OfType<ListBox>().FirstOrDefault();
        if (list == null) return false;
        list.SelectedItem = list.Items.Cast<tornevo.Core.ORM.Model.VoucherType>().First(v => v.Code == code);
        ScreenUi.All(f).OfType<DevExpress.XtraEditors.SimpleButton>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
        return true;
    }

    /// <summary>The main window's New invoice: the invoice it opens, held in a tab of the main window (null when none opens).</summary>
    internal static InvoiceForm NewInvoiceTab(Main main, System.Collections.Generic.List<UserContainer> before) => NewTab<InvoiceForm>(main, before, "newInvoice_Click");

    /// <summary>A New command of the main window (its click handler's name): the form it opens, held in a tab of the main window (null when none opens).</summary>
    static T NewTab<T>(Main main, System.Collections.Generic.List<UserContainer> before, string click) where T : DaltaVio.MyUserControl
    {
        for (int i = 0; i < 50 && !Configuration.Out.Loaded; i++) ScreenUi.Pump(100);
        typeof(Main).GetMethod(click, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(main, new object[] { null, null });
        UserContainer made = null;
        for (int i = 0; i < 50 && made == null; i++)
        {
            ScreenUi.Pump(100);
            made = Application.OpenForms.OfType<UserContainer>().Except(before).FirstOrDefault(c => c.GetMyUserControl is T);
        }
        if (made == null) return null;
        before.Add(made);
        // the main window's tabs hold each form it opens (they take them when the main window is shown)
        main.DocManager.View.Documents.Add(new DevExpress.XtraBars.Docking2010.Views.BaseDocument { Control = made });
        return (T)made.GetMyUserControl;
    }

    [Fact] // B5: with an invoice open, New invoice opens the new invoice (the open one is another document, not the one asked for)
    public void NewInvoiceWhileAnInvoiceIsOpen_OpensANewOne() => ScreenUi.Run(ui =>
    {
        ui.OnModal = f => PickVoucherType(f, 505);
        AwaitsResumeHere();
        var main = _Program.mainForm = new Main();
        _ = main.Handle;
        Configuration.Out.RestoreApp();
        ModulesAccess.Init(null, isdemo: true);
        var before = Application.OpenForms.OfType<UserContainer>().ToList();
        var first = NewInvoiceTab(main, before);
        var second = NewInvoiceTab(main, before);
        main.Dispose();
        _Program.mainForm = null;

        Assert.NotNull(first);
        Assert.NotNull(second);
        Assert.NotSame(first.Current_ORMObject, second.Current_ORMObject);
    });

    [Fact] // B17: Options opens the company details in a dialog; the user fills them in and Save stores the owner
    public void OptionsSaveTheCompanyDetails() => ScreenUi.Run(ui =>
    {
        ui.OnModal = f =>
        {
            var form = ScreenUi.All(f).OfType<OptionsForm>().FirstOrDefault();
            if (form == null) return false;
            ScreenUi.Pump(1000);
            void Type(string name, string text) { ScreenUi.All(Editor(form, name)).OfType<TextBox>().First().Text = text; ScreenUi.Pump(50); }
            Type("cust_nameTextEdit", "Καφεκοπτείο Α.Ε.");
            Type("cust_afmTextEdit", "135792468");
            Type("cust_occupationEdit", "Εμπόριο καφέ");
            Type("cust_addressEdit", "Ερμού 5");
            Type("cust_areaTextEdit", "Αθήνα");
            Type("cust_zipTextEdit", "10563");
            var taxOffice = (DevExpress.XtraEditors.LookUpEditBase)Editor(form, "taxa_codeLookUpEdit");
            taxOffice.RefreshEditValue3();
            ScreenUi.All(taxOffice).OfType<ComboBox>().First().SelectedIndex = 0;
            ScreenUi.Pump();
            form.Metadata.toolsave_Click(null, null);
            ScreenUi.Pump();
            f.Close();
            return true;
        };
        AwaitsResumeHere();
        var main = _Program.mainForm = new Main();
        _ = main.Handle;
        typeof(Main).GetMethod("options_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(main, new object[] { null, null });
        main.Dispose();
        _Program.mainForm = null;

        Assert.Single(ui.Dialogs);      // the options dialog, no error
        var owner = Assert.Single(Configuration.conn.QueryScriptList("SELECT cust_name, cust_afm FROM Customers WHERE cust_code = @c",
            new[] { Configuration.conn.Db.DbParameter("@c", Configuration2.options.Owner.Code) }, nocache: true));
        Assert.Equal(("Καφεκοπτείο Α.Ε.", "135792468"), ((string)owner["cust_name"], (string)owner["cust_afm"]));
    });
}
