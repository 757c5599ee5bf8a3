using System.Linq;
using System.Windows.Forms;
using DaltaVio.Mod.Registration;
using DevExpress.XtraEditors;
using tornevo.Core;
using Xunit;

namespace DaltaVio.Tests.Screens;

/// <summary>
/// The dialogs the program opens through MetaData.OpenUserControlInModal and its message boxes (XtraOut), as a user meets
/// them under Mono: they take input, offer their commands, close, and show their texts readably.
/// </summary>
[Collection("AnsiConsole")]
public class DialogsTests
{
    static void Click(object target, string handler) => target.GetType().GetMethod(handler, System.Reflection.BindingFlags.Instance
        | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).Invoke(target, new object[] { null, null });

    static Control Named(Control form, string name) => ScreenUi.All(form).First(c => c.Name == name);

    static void Type(Control form, string name, string text) { ScreenUi.All(Named(form, name)).OfType<TextBox>().First().Text = text; ScreenUi.Pump(50); }

    /// <summary>Every form the dialog holds (its UserContainer) takes input: Mono's modal loop left none of them disabled.</summary>
    static bool TakesInput(Form dialog) => ScreenUi.All(dialog).OfType<Form>().All(c => c.Enabled);

    /// <summary>Runs a handler of the main window (made, not shown: its Load is the start-up sequence).</summary>
    static void FromMain(string handler)
    {
        var main = _Program.mainForm = new Main();
        _ = main.Handle;
        Click(main, handler);
        main.Dispose();
        _Program.mainForm = null;
    }

    [Fact] // Options from the main window take typed values in two tabs; the dialog's own Save keeps them (reopened, they are there); closing with changes asks
    public void OptionsFromTheMainWindowSaveWithTheirOwnCommand() => ScreenUi.Run(ui =>
    {
        bool takesInput = false, asked = false, keptOpen = false;
        string shownName = null, shownPrefix = null;
        ui.OnModal = f =>
        {
            var form = ScreenUi.All(f).OfType<OptionsForm>().FirstOrDefault();
            if (form == null) { asked = true; return false; }   // the question on closing: answered Cancel
            // (what may open another dialog runs once this one's loop goes on: the watch of the test does not run nested)
            f.BeginInvoke((System.Action)(() =>
            {
                ScreenUi.Pump(1000);
                if (!takesInput)
                {
                    takesInput = TakesInput(f);
                    foreach (var (name, text) in new[] { ("cust_nameTextEdit", "Καφεκοπτείο Β.Ε."), ("cust_afmTextEdit", "135792468"), ("cust_occupationEdit", "Εμπόριο"),
                        ("cust_addressEdit", "Ερμού 5"), ("cust_areaTextEdit", "Αθήνα"), ("cust_zipTextEdit", "10563") })
                        Type(form, name, text);          // the company's page
                    Type(form, "te_invitem_salesprefix", "995-");   // the finance page: an option item (saved by its own SaveChanges)
                    var taxOffice = (LookUpEditBase)Named(form, "taxa_codeLookUpEdit");
                    taxOffice.RefreshEditValue3();
                    ScreenUi.All(taxOffice).OfType<ComboBox>().First().SelectedIndex = 0;
                    ((SimpleButton)Named(f, "TopBar_Save")).PerformClick();
                    ScreenUi.Pump();
                }
                else
                {
                    shownName = ScreenUi.All(Named(form, "cust_nameTextEdit")).OfType<TextBox>().First().Text;
                    shownPrefix = ScreenUi.All(Named(form, "te_invitem_salesprefix")).OfType<TextBox>().First().Text;
                    Type(form, "cust_nameTextEdit", "Άλλο όνομα");
                    f.Close();
                    ScreenUi.Pump();
                    keptOpen = f.Visible;
                    form.Metadata.ByPassRequestClosing = true;
                }
                f.Close();
            }));
            return true;
        };
        FromMain("options_Click");
        FromMain("options_Click");

        Assert.True(takesInput);
        Assert.Equal("Καφεκοπτείο Β.Ε.", shownName);
        Assert.Equal("995-", shownPrefix);
        Assert.True(asked && keptOpen);
    });

    [Fact] // the e-invoicing provider picked in the options is stored: the send path uses it, and the options show it again
    public void TheProviderPickedInTheOptionsIsStored() => ScreenUi.Run(ui =>
    {
        object shown = null;
        ui.OnModal = f =>
        {
            var form = ScreenUi.All(f).OfType<OptionsForm>().FirstOrDefault();
            if (form == null) return false;
            f.BeginInvoke((System.Action)(() =>
            {
                ScreenUi.Pump(1000);
                var providers = (LookUpEdit)Named(form, "lu_ecos");
                if (shown == null) providers.EditValue = tornevo.Core.ORM.Model.MyDATAProviders.Provider_Welnevex;
                shown = providers.EditValue;
                form.Metadata.ByPassRequestClosing = true;
                f.Close();
            }));
            return true;
        };
        try
        {
            FromMain("options_Click");
            Assert.Equal(tornevo.Core.ORM.Model.MyDATAProviders.Provider_Welnevex, tornevo.Core.API.Invoices._UseMyDATAProvider);
            shown = "reopened";
            FromMain("options_Click");
            Assert.Equal(tornevo.Core.ORM.Model.MyDATAProviders.Provider_Welnevex, shown);
        }
        finally
        {
            tornevo.Core.API.Invoices.GetProviderOptionItem().SetValue(0);     // the other tests send as the program's default (ΑΑΔΕ)
            tornevo.Core.API.Invoices.GetProviderOptionItem().SaveChanges();
        }
    });

    [Fact] // the options' error list names each empty field once, in Greek, and on the next attempt only the fields still empty
    public void TheOptionsErrorListNamesTheFieldsStillEmptyOnce() => ScreenUi.Run(ui =>
    {
        ui.OnModal = f =>
        {
            var form = ScreenUi.All(f).OfType<OptionsForm>().FirstOrDefault();
            if (form == null) return false;     // the error list: recorded, closed
            f.BeginInvoke((System.Action)(() =>
            {
                ScreenUi.Pump(1000);
                Type(form, "cust_afmTextEdit", "094014201");     // (a change, whatever the company holds)
                Type(form, "cust_nameTextEdit", "");
                Type(form, "cust_areaTextEdit", "");
                ((SimpleButton)Named(f, "TopBar_Save")).PerformClick();
                ScreenUi.Pump();
                Type(form, "cust_nameTextEdit", "Καφεκοπτείο Β.Ε.");
                ((SimpleButton)Named(f, "TopBar_Save")).PerformClick();
                ScreenUi.Pump();
                form.Metadata.ByPassRequestClosing = true;
                f.Close();
            }));
            return true;
        };
        FromMain("options_Click");

        static int Count(string text, string name) => System.Text.RegularExpressions.Regex.Matches(text, name + "\\b").Count;
        var lists = ui.Dialogs.Where(d => d.Contains(Resource1.Cannot_Save_Please_Check_Errors)).ToArray();
        Assert.Equal(2, lists.Length);
        Assert.All(lists, l => Assert.DoesNotContain("mandatory_field_is_empty", l));
        Assert.Equal((1, 1), (Count(lists[0], "Επωνυμία"), Count(lists[0], "Πόλη")));
        Assert.Equal((0, 1), (Count(lists[1], "Επωνυμία"), Count(lists[1], "Πόλη")));
        Assert.Equal(0, Count(lists[0], "Όνομα"));     // (the associates' list, of the finance page, shares the company's property names)
    });

    [Fact] // issue 31: the comment templates' Διαγραφή in the options goes on with the template picked in the look-up (its OK) and deletes it
    public void TheCommentTemplatePickedInTheLookupIsDeleted() => ScreenUi.Run(ui =>
    {
        var note = new tornevo.Core.ORM.Model.Note { Code = -1, Type = tornevo.Core.ORM.Model.NotesTypeEnum.Template, Visible = true, Text = "Εξόφληση σε 30 ημέρες", TemplateName = "Εξόφληση 30" };
        Assert.True(tornevo.Core.API.Notes.Edit(new tornevo.Core.API.Provider<tornevo.Core.ORM.Model.Note>(note)).Finished);
        tornevo.Core.PersistentData.ObjectLists.ResetTemplateNotes();
        ui.OnModal = f =>
        {
            var form = ScreenUi.All(f).OfType<OptionsForm>().FirstOrDefault();
            if (form == null)
            {
                // the look-up: the new template picked; the confirmation: OK
                if (ScreenUi.All(f).OfType<LookUpEdit>().FirstOrDefault() is LookUpEdit lookup)
                    lookup.EditValue = ((System.Collections.Generic.IEnumerable<tornevo.Core.ORM.Model.CodeCaptionPair>)lookup.Properties.DataSource).First(p => p.Code == note.Code);
                f.DialogResult = DialogResult.OK;
                return true;
            }
            f.BeginInvoke((System.Action)(() =>
            {
                ScreenUi.Pump(1000);
                var group = (DevExpress.XtraLayout.LayoutControlGroup)typeof(OptionsForm).GetField("lcg_inv_comments", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
                typeof(OptionsForm).GetMethod("lcg_inv_comments_CustomButtonClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(form, new object[] { group, new DevExpress.XtraBars.Docking2010.BaseButtonEventArgs(group.CustomHeaderButtons[1]) });   // Διαγραφή
                ScreenUi.Pump();
                form.Metadata.ByPassRequestClosing = true;
                f.Close();
            }));
            return true;
        };
        FromMain("options_Click");

        tornevo.Core.PersistentData.ObjectLists.ResetTemplateNotes();
        Assert.DoesNotContain(tornevo.Core.PersistentData.ObjectLists.TemplateNotes, n => n.Code == note.Code);
    });

    [Fact] // "Voucher series" opens the options on their vouchers page alone, which lists the voucher types by name
    public void VoucherSeriesOpenOnTheVouchersPageWithTheVoucherTypes() => ScreenUi.Run(ui =>
    {
        tornevo.Core.PersistentData.CommonLists.PopulateMessages(true);   // the names, as the program's start (splash) reads them, before the
        tornevo.Core.PersistentData.ObjectLists.ResetVoucherTypes();      // voucher types name themselves
        string[] pages = null, names = null;
        ui.OnModal = f =>
        {
            var form = ScreenUi.All(f).OfType<OptionsForm>().FirstOrDefault();
            if (form == null) return false;
            ScreenUi.Pump(1000);
            pages = form.Metadata.TabControl.TabPages.Where(p => p.PageVisible).Select(p => p.Name).Append(form.Metadata.TabControl.SelectedTabPage.Name).ToArray();
            var tree = (DevExpress.XtraTreeList.TreeList)Named(form, "treeListVoucherTypes");
            names = tree.GetNodeList().Select(n => n.GetDisplayText(tree.Columns["lval_code"])).ToArray();
            f.Close();
            return true;
        };
        FromMain("voucherStartRBItem_ItemClick");

        Assert.Equal(new[] { "VouchersTabPage", "VouchersTabPage" }, pages);
        Assert.Equal(tornevo.Core.PersistentData.ObjectLists.VoucherTypes.Where(v => v.vtyp_relative == null).Select(v => v.Name).OrderBy(n => n), names.OrderBy(n => n));   // (the tree lists each under its group; a cancel or credit voucher is its type's row's)
        Assert.Contains("Τιμολόγιο Πώλησης", names);
    });

    [Fact] // the registration key dialog of the start takes the typed key; the licence refuses it in a readable message
    public void TheRegistrationKeyDialogTakesAKeyAndShowsTheRefusal() => ScreenUi.Run(ui =>
    {
        bool takesInput = false;
        ui.OnModal = f =>
        {
            if (!ScreenUi.All(f).OfType<RegistrationKey>().Any()) return false;
            takesInput = TakesInput(f);
            f.BeginInvoke((System.Action)(() => { Type(f, "regkey_textedit", "ABCD-EFGH-IJKL-MNOP-QRST-UVWX-YZ12"); f.Close(); }));
            return true;
        };
        using var splash = new Form();
        var panel = new RegistrationPanel();
        splash.Controls.Add(panel);
        splash.Show();
        Click(panel, "enterkey_button_Click");

        Assert.True(takesInput);
        var refusal = Assert.Single(ui.Dialogs, d => d.Contains(Resource1.Not_a_valid_key));
        Assert.DoesNotContain("<", refusal);
    });

    [Fact] // the myDATA credentials dialog: OK saves them to the program's file and closes the dialog
    public void TheMyDataCredentialsDialogSavesAndCloses() => ScreenUi.Run(ui =>
    {
        string title = null;
        bool takesInput = false;
        ui.OnModal = f =>
        {
            if (!ScreenUi.All(f).OfType<AuthenticationDialog_myDATA>().Any()) return false;
            (title, takesInput) = (f.Text, TakesInput(f));
            Type(f, "teUsername", "mydata-user");
            Type(f, "tePassword", "mydata-key");
            ScreenUi.All(f).OfType<SimpleButton>().First(b => b.Text == "OK").PerformClick();
            return true;
        };
        using var parent = new Form();
        parent.Show();
        var credentials = DaltaVio.DX.Modules.Reports.InvoiceDocReport.GetCredentialsFromFile(parent);

        Assert.True(takesInput);
        Assert.Equal(Resource1.myDATA_CredentialsDescription, title);
        Assert.Equal(("mydata-user", "mydata-key"), (credentials.Item1, credentials.Item2));
        var saved = AuthenticationDialogToFile.ReadHeadlessFile("userid", "secretkey", "mydataurl");
        Assert.Equal(("mydata-user", "mydata-key"), (saved.Item1, saved.Item2));
    });

    [Fact] // a message box shows its header and its message as text, one under the other; Try again and Continue have captions
    public void MessageBoxesShowTheirTextsAndButtonCaptions() => ScreenUi.Run(ui =>
    {
        var boxes = new System.Collections.Generic.List<(string[] labels, bool overlap, string[] buttons, bool inside)>();
        ui.OnModal = f =>
        {
            ScreenUi.Pump();
            var labels = ScreenUi.All(f).OfType<LabelControl>().Where(l => l.Visible && l.Text.Trim() != "").ToList();
            var bounds = labels.Select(l => f.RectangleToClient(l.RectangleToScreen(l.ClientRectangle))).ToList();
            boxes.Add((labels.Select(l => l.Text.Trim()).ToArray(), bounds.Any(a => bounds.Any(b => a != b && a.IntersectsWith(b))),
                f.Controls.OfType<SimpleButton>().Select(b => b.Text).ToArray(), f.Controls.OfType<SimpleButton>().All(b => f.ClientRectangle.Contains(b.Bounds))));
            return false;
        };
        tornevo.Core.Registration.UserRegInfo.Status = tornevo.Core.Registration.StatusEnum.Invalid;   // the unlicensed program
        Main.Backup_ItemClick(null, null);
        FromMain("deactivateregkey_Click");

        Assert.Equal(2, boxes.Count);
        Assert.Equal(Resource1.Common_Warning, boxes[0].labels.First());
        Assert.Contains(Resource1.BackupRestoreInTrialMode, boxes[0].labels.Last());
        Assert.All(boxes, b => Assert.False(b.overlap));
        Assert.All(boxes, b => Assert.True(b.inside));
        Assert.Contains("Συνέχεια", boxes[1].buttons);
        Assert.Contains("Δοκίμασε ξανά", boxes[1].buttons);
    });

    [Fact] // nothing stands over the main window's ribbon: the commands tagged "debug" are not shown out of debug mode
    public void NothingCoversTheMainWindowsRibbon() => ScreenUi.Run(ui =>
    {
        using var main = new Main();
        main.Load -= main.Main_Load;                     // the window as laid out, without the start-up sequence
        main.Show();
        ScreenUi.Pump();

        var covering = main.Controls.Cast<Control>().Where(c => c != main.Ribbon && c.Visible && c.Bounds.IntersectsWith(main.Ribbon.Bounds));
        Assert.Empty(covering.Select(c => c.Name + c.Bounds));
    });
}
