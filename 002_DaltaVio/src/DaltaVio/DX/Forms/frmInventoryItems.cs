/*
 * Shows a modal grid of inventory items for an InventoryPair's sales item code, with header
 * buttons to add and delete rows and a save button. The MetaData created in the InventoryPair
 * constructor drives the save button through its IsModifiedCalled event. Saving writes the grid
 * data and then reloads it, which puts the form back in the unmodified state.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DaltaVio.DX.Controls;
using DaltaVio.DX.Modules;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraLayout;
using tornevo.Core;
using tornevo.Core.DataTypes.Utilities;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Forms
{
    public class frmInventoryItems : MySimpleForm
    {
        private InventoryItemsColView_UI inventoryItems_UI;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private LayoutControlGroup lcg_seriesgrid;
        private LayoutControlItem layoutControlItem1;
        private SimpleButton sb_save;
        private LayoutControlItem layoutControlItem2;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private IContainer components = null;

        public frmInventoryItems()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reloads the grid between the LoadingApp and RestoreApp calls, then marks the form as not
        /// modified so the reloaded rows do not count as a pending change.
        /// </summary>
        private void Reload()
        {
            Configuration.Out.LoadingApp();

            this.inventoryItems_UI.Reload();

            Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_NO);
            Configuration.Out.RestoreApp();
        }

        private void sb_save_Click(object sender, EventArgs e)
        {

            this.inventoryItems_UI.SaveData();
            Reload();
        }

        public InventoryPair invitem { get; set; }

        public MetaData Metadata { get; set; }

        /// <summary>
        /// Unlike the parameterless constructor, this one sets invitem and Metadata. The grid is
        /// set up for vt.ItemSales.Code before Metadata exists, and the dialog result starts as
        /// Cancel.
        /// </summary>
        public frmInventoryItems(InventoryPair vt) : this()

        {
            invitem = vt;
            InventoryItemsUC.SetupView(this.inventoryItems_UI, vt.ItemSales.Code);
            this.Metadata = new MetaData(this, this.ParentForm, false, false);
            Metadata.SetAsModal = true;
            SetButtonActions(lcg_seriesgrid);
            Metadata.IsModifiedCalled += Metadata_IsModifiedCalled;
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The save button is enabled only while the new status is MODIFIED_YES.
        /// </summary>
        private void Metadata_IsModifiedCalled(ModifiedEnum new_status, ModifiedEnum previous_status)
        {
            sb_save.Enabled = new_status == ModifiedEnum.MODIFIED_YES;
        }

        /// <summary>
        /// Adds Add and Delete buttons to the given group's header. Add is always enabled, while
        /// Delete is enabled only while the grid reports a focused row. Each focused-row change
        /// re-runs these Enabled checks, so Delete follows the selection.
        /// </summary>
        internal void SetButtonActions(LayoutControlGroup lcgheader)
        {
            var uc = this.inventoryItems_UI;

            var deleteButtonOptions = new ButtonOptions(IconType.Remove_32x32, ImageType.GrayScaled, null)
            {
                Caption = Resource1.VoucherTypeSeries_Delete,
                Enabled = (o) => uc.IsAnyFocused(),
                PushAction = (o) =>
                    {
                        Delete_UI();
                    }
            };

            DXEditorButton.SetupCustomHeaderOptions(
                lcgheader,
                new ButtonOptions(IconType.Add_32x32,
                    ImageType.Colored, null)
                {
                    Caption = Resource1.VoucherTypeSeries_AddNew,
                    Enabled = (o) => true,
                    PushAction = (o) => uc.AddNewRecord()
                },
                deleteButtonOptions
            );
            uc.GridView.FocusedRowChanged += (sender, e) =>
            {
                DXEditorButton.InvokeEnabledCustomHeaderButtons(lcgheader);
            };
        }

        /// <summary>
        /// The record is deleted only after the user answers OK; Cancel leaves the grid unchanged.
        /// </summary>
        private void Delete_UI()
        {
            if (Configuration.Out.ShowWarning(
                Resource1.CONFIRM_DELETE, OutChoices.OKCancel) == OutResult.OK)
            {
                this.inventoryItems_UI.DeleteRecord();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVoucherTypeSeries));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.sb_save = new DevExpress.XtraEditors.SimpleButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcg_seriesgrid = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.inventoryItems_UI = new DaltaVio.DX.Modules.InventoryItemsColView_UI();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_seriesgrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.inventoryItems_UI);
            this.layoutControl1.Controls.Add(this.sb_save);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(800, 450);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // sb_save
            // 
            this.sb_save.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
            this.sb_save.Appearance.Options.UseBackColor = true;
            this.sb_save.Location = new System.Drawing.Point(517, 416);
            this.sb_save.Name = "sb_save";
            this.sb_save.Size = new System.Drawing.Size(171, 22);
            this.sb_save.StyleController = this.layoutControl1;
            this.sb_save.TabIndex = 4;
            this.sb_save.Text = "Αποθήκευση";
            this.sb_save.Click += new System.EventHandler(this.sb_save_Click);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcg_seriesgrid,
            this.layoutControlItem2,
            this.emptySpaceItem1,
            this.emptySpaceItem2});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(800, 450);
            this.Root.TextVisible = false;
            // 
            // lcg_seriesgrid
            // 
            this.lcg_seriesgrid.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.lcg_seriesgrid.Location = new System.Drawing.Point(0, 0);
            this.lcg_seriesgrid.Name = "lcg_seriesgrid";
            this.lcg_seriesgrid.Size = new System.Drawing.Size(780, 404);
            this.lcg_seriesgrid.Text = "Εναλλακτικές σειρές και αρχή αρίθμησης";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.sb_save;
            this.layoutControlItem2.Location = new System.Drawing.Point(505, 404);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(175, 26);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(175, 26);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(175, 26);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 404);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(505, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(680, 404);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(100, 26);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(100, 26);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(100, 26);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // inventoryItems_UI
            // 
            this.inventoryItems_UI.Activity = tornevo.Core.ActivityEnum.None;
            this.inventoryItems_UI.AllowDropFiles = false;
            this.inventoryItems_UI.Appearance.Options.UseBackColor = true;
            this.inventoryItems_UI.Args = null;
            this.inventoryItems_UI.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.inventoryItems_UI.Cancelled = false;
            this.inventoryItems_UI.Changed = null;
            this.inventoryItems_UI.CurrentVersion = ((long)(0));
            this.inventoryItems_UI.DateFrom = null;
            this.inventoryItems_UI.DateTo = null;
            this.inventoryItems_UI.EmptyTile = null;
            this.inventoryItems_UI.ErrorDialogOpened = false;
            this.inventoryItems_UI.FilterCriteriaManager = null;
            this.inventoryItems_UI.HasFixedSize = false;
            this.inventoryItems_UI.ListPresenter = null;
            this.inventoryItems_UI.Location = new System.Drawing.Point(24, 45);
            this.inventoryItems_UI.MaxRecords = 0;
            this.inventoryItems_UI.Metadata = null;
            this.inventoryItems_UI.Name = "voucherTypeSeriesView_UI1";
            this.inventoryItems_UI.OrigSize = new System.Drawing.Size(0, 0);
            this.inventoryItems_UI.Size = new System.Drawing.Size(752, 355);
            this.inventoryItems_UI.TabIndex = 0;
            this.inventoryItems_UI.Title = "";
            this.inventoryItems_UI.TitlePrefix = null;
            this.inventoryItems_UI.ToolTip = null;
            this.inventoryItems_UI.WithoutAnimation = true;
            this.inventoryItems_UI.ZoomFactor = 1F;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.inventoryItems_UI;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(756, 359);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // frmInventoryItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("frmVoucherTypeSeries.IconOptions.Icon")));
            this.Name = "frmVoucherTypeSeries";
            this.Text = "Ρυθμίσεις :: Διαχείριση Σειρών ";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_seriesgrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
