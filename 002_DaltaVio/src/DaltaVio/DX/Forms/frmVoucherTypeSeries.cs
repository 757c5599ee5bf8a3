/*
 * Shows a modal dialog for listing, adding, deleting and saving the series of one voucher type.
 * The constructor places the series grid control in a captioned group with a fixed-size save
 * button under it, then loads the grid for the given type. It hooks the form's metadata so that
 * the save button is enabled only while changes are unsaved. Saving writes the grid's data,
 * reloads it and marks both the form and the grid as unmodified. The group's header buttons add a
 * record or, after confirmation, delete the focused one.
 */
using System;
using System.Windows.Forms;
using DaltaVio.DX.Controls;
using DaltaVio.DX.Modules;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using tornevo.Core;
using tornevo.Core.DataTypes.Utilities;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Forms
{
    /// <summary>
    /// Modal dialog for the alternative series of one voucher type and their start numbers (the
    /// options' voucher types list opens it).
    /// </summary>
    public class frmVoucherTypeSeries : MySimpleForm
    {
        private readonly VoucherTypeSeriesView_UI voucherTypeSeriesView_UI1 = new VoucherTypeSeriesView_UI { Name = "voucherTypeSeriesView_UI1", Dock = DockStyle.Fill };
        private readonly LayoutControl layoutControl1 = new LayoutControl { Name = "layoutControl1", Dock = DockStyle.Fill };
        private readonly LayoutControlGroup lcg_seriesgrid = new LayoutControlGroup { Name = "lcg_seriesgrid", Text = "Εναλλακτικές σειρές και αρχή αρίθμησης" };
        private readonly SimpleButton sb_save = new SimpleButton { Name = "sb_save", Text = "Αποθήκευση" };

        public MetaData Metadata { get; set; }

        public VoucherType VoucherType { get; }

        public frmVoucherTypeSeries(VoucherType vt)
        {
            VoucherType = vt;
            Name = "frmVoucherTypeSeries";
            Text = "Ρυθμίσεις :: Διαχείριση Σειρών " + vt.Name;
            ClientSize = new System.Drawing.Size(800, 450);
            StartPosition = FormStartPosition.CenterParent;

            sb_save.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
            sb_save.Appearance.Options.UseBackColor = true;
            sb_save.Click += sb_save_Click;
            layoutControl1.Controls.Add(voucherTypeSeriesView_UI1);
            layoutControl1.Controls.Add(sb_save);
            layoutControl1.Root.GroupBordersVisible = false;
            layoutControl1.Root.TextVisible = false;
            layoutControl1.Root.Items.Add(lcg_seriesgrid);
            // The group's caption is the header that SetButtonActions puts the add and delete
            // buttons on, so the grid item itself shows no text.
            lcg_seriesgrid.AddItem(string.Empty, voucherTypeSeriesView_UI1).TextVisible = false;
            var save = layoutControl1.Root.AddItem(string.Empty, sb_save);
            save.TextVisible = false;
            save.SizeConstraintsType = SizeConstraintsType.Custom;
            // Custom constraints with equal minimum and maximum sizes keep the save button at
            // 175×26 instead of stretching it across the layout root.
            save.MaxSize = save.MinSize = new System.Drawing.Size(175, 26);
            Controls.Add(layoutControl1);

            // Init has to receive the voucher type before ReloadView fills the grid with that
            // type's series.
            voucherTypeSeriesView_UI1.Init(vt);
            voucherTypeSeriesView_UI1.ReloadView();
            Metadata = new MetaData(this, this, false, false);
            Metadata.SetAsModal = true;
            SetButtonActions(lcg_seriesgrid);
            // Any state other than MODIFIED_YES disables the button, so a save is offered only
            // while changes are pending.
            Metadata.IsModifiedCalled += (n, p) => sb_save.Enabled = n == ModifiedEnum.MODIFIED_YES;
            // Nothing here sets OK, so closing returns Cancel.
            DialogResult = DialogResult.Cancel;
        }

        private void sb_save_Click(object sender, EventArgs e)
        {
            voucherTypeSeriesView_UI1.SaveData();
            // The grid is reloaded after SaveData so that it shows the stored rows, and LoadingApp
            // and RestoreApp bracket that reload.
            Configuration.Out.LoadingApp();
            voucherTypeSeriesView_UI1.ReloadView();
            // Both the form's metadata and the grid control's metadata are reset, so neither still
            // reports changes after the reload.
            Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_NO);
            voucherTypeSeriesView_UI1.Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_NO);
            Configuration.Out.RestoreApp();
        }

        private void SetButtonActions(LayoutControlGroup lcgheader)
        {
            var uc = voucherTypeSeriesView_UI1;
            DXEditorButton.SetupCustomHeaderOptions(
                lcgheader,
                new ButtonOptions(IconType.Add_32x32, ImageType.Colored, null)
                {
                    Caption = Resource1.VoucherTypeSeries_AddNew,
                    Enabled = (o) => true,
                    PushAction = (o) => uc.AddNewRecord()
                },
                new ButtonOptions(IconType.Remove_32x32, ImageType.GrayScaled, null)
                {
                    Caption = Resource1.VoucherTypeSeries_Delete,
                    Enabled = (o) => uc.IsAnyFocused(),
                    PushAction = (o) =>
                    {
                        // Only OK deletes the record, and Cancel leaves it in place.
                        if (Configuration.Out.ShowWarning(Resource1.CONFIRM_DELETE, OutChoices.OKCancel) == OutResult.OK)
                            uc.DeleteRecord();
                    }
                });
            // The header buttons' Enabled delegates run again on every focus change, so Delete
            // follows whether a row is focused.
            uc.GridView.FocusedRowChanged += (sender, e) => DXEditorButton.InvokeEnabledCustomHeaderButtons(lcgheader);
        }
    }
}
