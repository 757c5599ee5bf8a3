using System.Linq;
using System.Windows.Forms;
using DaltaVio.Tests.Screens;
using tornevo.Core;
using Xunit;

namespace DaltaVio.Tests;

/// <summary>The customer form as the main window's "New customer" opens it (no record: code -1).</summary>
[Collection("AnsiConsole")]
public class CustomerFormTests
{
    [Theory] // B13: the user picks the customer type, types the details and saves: the new row holds them, a customer (sales side)
    [InlineData("Φυσικό πρόσωπο - Ιδιώτης", 2, "")]    // a private individual may have no AFM
    [InlineData("Νομικό πρόσωπο", 0, "094014201")]
    public void NewCustomerIsSavedAsTyped(string type, int stored, string afm) => ScreenUi.Run(ui =>
    {
        var container = new UserContainer();
        var form = (CustomerForm)MetaData.CreateNewUserControl(typeof(CustomerForm), container, false, null, ActivityEnum.Activity_Empty, -1);
        // as Main's tabbed view shows its documents: the window, as a plain child of the main window's tab
        var main = new Form { Size = new System.Drawing.Size(1200, 900) };
        container.TopLevel = false;
        container.Dock = DockStyle.Fill;
        main.Controls.Add(container);
        main.Show();
        ScreenUi.Pump(1000);
        Control Editor(string name) => ScreenUi.All(form).Single(c => c.Name == name);
        void Type(string name, string text) { ScreenUi.All(Editor(name)).OfType<TextBox>().First().Text = text; ScreenUi.Pump(50); }

        ScreenUi.All(Editor("cust_isindividualRadioGroup")).OfType<RadioButton>().Single(r => r.Text == type).PerformClick();
        ScreenUi.Pump();
        string last = "Παπαδόπουλος" + stored;
        Type("cust_lastnameTextEdit", last);
        Type("cust_firstnameTextEdit", "Γιώργος");
        Type("cust_nameTextEdit", last);
        Type("cust_afmTextEdit", afm);
        Type("cust_occupationTextEdit", "Έμπορος");
        Type("cust_addressTextEdit", "Οδός 1");
        Type("cust_areaTextEdit", "Αθήνα");
        Type("cust_zipTextEdit", "10431");
        var doy = Data.TaxAuthorities.First(t => t.Visible).Code;
        ((DevExpress.XtraEditors.BaseEdit)Editor("taxa_codeLookUpEdit")).EditValue = doy;   // the tax office (ΔΟΥ) picked
        form.SaveAll();
        ScreenUi.Pump();
        Assert.Empty(ui.Dialogs);

        var rows = Configuration.conn.QueryScriptList("SELECT cust_isindividual, cust_issales, taxa_code FROM Customers WHERE cust_lastname = @last OR cust_name = @last",
            new[] { Configuration.conn.Db.DbParameter("@last", last) }, nocache: true);
        var row = Assert.Single(rows);
        Assert.Equal(stored, System.Convert.ToInt32(row["cust_isindividual"]));
        Assert.Equal(1, System.Convert.ToInt32(row["cust_issales"]));
        Assert.Equal(doy, System.Convert.ToInt32(row["taxa_code"]));
        Assert.Equal(ActivityEnum.Sales, form.Activity);    // a customer's form (its title), not a supplier's
    });
}
