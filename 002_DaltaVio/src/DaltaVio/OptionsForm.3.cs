/*
 * Sets up the options form's editors and layout items, applying localized resources, lookup
 * bindings and tags, and placing fields in two language tab groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Policy;
using DaltaVio.Properties;
using DevExpress.LookAndFeel;
using DevExpress.Utils.DragDrop;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraVerticalGrid.Rows;
using global::DaltaVio.Properties;
using Octokit;


namespace DaltaVio;

public partial class OptionsForm : MyUserControlOwner, IUCExtension
{
    /// <summary>
    /// Lookup editors keep the ValueMember column (Code or fpa_code) as their value while showing
    /// the DisplayMember column.
    /// </summary>
    private void InitializeComponentPart2()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionsForm));
        this.colspec_name.Name = "colspec_name";
        resources.ApplyResources(this.colspec_fpa, "colspec_fpa");
        this.colspec_fpa.ColumnEdit = this.repositoryItemLookUpEdit2;
        this.colspec_fpa.FieldName = "spec_fpa";
        this.colspec_fpa.Name = "colspec_fpa";
        resources.ApplyResources(this.repositoryItemLookUpEdit2, "repositoryItemLookUpEdit2");
        this.repositoryItemLookUpEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemLookUpEdit2.Buttons"))))});
        this.repositoryItemLookUpEdit2.DisplayFormat.FormatString = "0.##%";
        this.repositoryItemLookUpEdit2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        this.repositoryItemLookUpEdit2.DisplayMember = "fpa_value";
        this.repositoryItemLookUpEdit2.Name = "repositoryItemLookUpEdit2";
        this.repositoryItemLookUpEdit2.ValueMember = "fpa_code";
        resources.ApplyResources(this.cntr_codeSpinEdit, "cntr_codeSpinEdit");
        this.cntr_codeSpinEdit.Name = "cntr_codeSpinEdit";
        this.cntr_codeSpinEdit.Properties.Appearance.Options.UseFont = true;
        this.cntr_codeSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cntr_codeSpinEdit.Properties.Buttons"))))});
        this.cntr_codeSpinEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("cntr_codeSpinEdit.Properties.Columns"), resources.GetString("cntr_codeSpinEdit.Properties.Columns1"), ((int)(resources.GetObject("cntr_codeSpinEdit.Properties.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("cntr_codeSpinEdit.Properties.Columns3"))), resources.GetString("cntr_codeSpinEdit.Properties.Columns4"), ((bool)(resources.GetObject("cntr_codeSpinEdit.Properties.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("cntr_codeSpinEdit.Properties.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("cntr_codeSpinEdit.Properties.Columns7"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("cntr_codeSpinEdit.Properties.Columns8"))))});
        this.cntr_codeSpinEdit.Properties.DisplayMember = "DefaultTranslatedText";
        this.cntr_codeSpinEdit.Properties.ValueMember = "Code";
        this.cntr_codeSpinEdit.StyleController = this.tableLayoutPanel1ConvertedLayout;
        this.cntr_codeSpinEdit.EditValueChanged += new System.EventHandler(this.cntr_codeSpinEdit_EditValueChanged);
        resources.ApplyResources(this.cust_addressEdit, "cust_addressEdit");
        this.cust_addressEdit.Name = "cust_addressEdit";
        this.cust_addressEdit.Properties.Appearance.Options.UseFont = true;
        this.cust_addressEdit.StyleController = this.tableLayoutPanel1ConvertedLayout;
        resources.ApplyResources(this.taxa_codeLookUpEdit, "taxa_codeLookUpEdit");
        this.taxa_codeLookUpEdit.Name = "taxa_codeLookUpEdit";
        this.taxa_codeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("taxa_codeLookUpEdit.Properties.Buttons"))))});
        this.taxa_codeLookUpEdit.Properties.DisplayMember = "Name";
        this.taxa_codeLookUpEdit.Properties.PopupView = this.customGridLookUpEdit1View;
        this.taxa_codeLookUpEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
        this.taxa_codeLookUpEdit.Properties.ValueMember = "Code";
        this.taxa_codeLookUpEdit.StyleController = this.tableLayoutPanel1ConvertedLayout;
        this.customGridLookUpEdit1View.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.taxa_intcode,
            this.taxa_name,
            this.taxa_area,
            this.taxa_enabled});
        this.customGridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
        this.customGridLookUpEdit1View.Name = "customGridLookUpEdit1View";
        this.customGridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
        this.customGridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
        resources.ApplyResources(this.taxa_intcode, "taxa_intcode");
        this.taxa_intcode.FieldName = "IntCode";
        this.taxa_intcode.Name = "taxa_intcode";
        resources.ApplyResources(this.taxa_name, "taxa_name");
        this.taxa_name.FieldName = "Name";
        this.taxa_name.Name = "taxa_name";
        resources.ApplyResources(this.taxa_area, "taxa_area");
        this.taxa_area.FieldName = "Area";
        this.taxa_area.Name = "taxa_area";
        resources.ApplyResources(this.taxa_enabled, "taxa_enabled");
        this.taxa_enabled.FieldName = "Enabled";
        this.taxa_enabled.Name = "taxa_enabled";
        resources.ApplyResources(this.textEdit2, "textEdit2");
        this.textEdit2.Name = "textEdit2";
        this.textEdit2.Properties.Appearance.Options.UseFont = true;
        this.textEdit2.StyleController = this.tableLayoutPanel1ConvertedLayout;
        this.textEdit2.Tag = "[cust_name] mandatory";
        resources.ApplyResources(this.textEdit4, "textEdit4");
        this.textEdit4.Name = "textEdit4";
        this.textEdit4.StyleController = this.tableLayoutPanel1ConvertedLayout;
        this.textEdit4.Tag = "[cust_commercialTitle]";
        resources.ApplyResources(this.textEdit6, "textEdit6");
        this.textEdit6.Name = "textEdit6";
        this.textEdit6.Properties.Appearance.Options.UseFont = true;
        this.textEdit6.StyleController = this.tableLayoutPanel1ConvertedLayout;
        this.textEdit6.Tag = "[cust_occupation] mandatory";
        resources.ApplyResources(this.textEdit11, "textEdit11");
        this.textEdit11.Name = "textEdit11";
        this.textEdit11.StyleController = this.tableLayoutPanel1ConvertedLayout;
        this.textEdit11.Tag = "[cust_activitycode]";
        resources.ApplyResources(this.textEdit5, "textEdit5");
        this.textEdit5.Name = "textEdit5";
        this.textEdit5.Properties.Appearance.Options.UseFont = true;
        this.textEdit5.StyleController = this.tableLayoutPanel1ConvertedLayout;
        this.textEdit5.Tag = "[cust_phone1]";
        resources.ApplyResources(this.textEdit7, "textEdit7");
        this.textEdit7.Name = "textEdit7";
        this.textEdit7.Properties.Appearance.Options.UseFont = true;
        this.textEdit7.StyleController = this.tableLayoutPanel1ConvertedLayout;
        this.textEdit7.Tag = "[cust_fax]";
        resources.ApplyResources(this.textEdit10, "textEdit10");
        this.textEdit10.Name = "textEdit10";
        this.textEdit10.Properties.Appearance.Options.UseFont = true;
        this.textEdit10.StyleController = this.tableLayoutPanel1ConvertedLayout;
        this.textEdit10.Tag = "[cust_area] mandatory";
        resources.ApplyResources(this.textEdit8, "textEdit8");
        this.textEdit8.Name = "textEdit8";
        this.textEdit8.Properties.Appearance.Options.UseFont = true;
        this.textEdit8.StyleController = this.tableLayoutPanel1ConvertedLayout;
        this.textEdit8.Tag = "[cust_zip] mandatory";
        resources.ApplyResources(this.cb_cust_branch_id, "cb_cust_branch_id");
        this.cb_cust_branch_id.Name = "cb_cust_branch_id";
        this.cb_cust_branch_id.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cb_cust_branch_id.Properties.Buttons"))))});
        this.cb_cust_branch_id.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
        this.cb_cust_branch_id.Properties.NullText = resources.GetString("cb_cust_branch_id.Properties.NullText");
        this.cb_cust_branch_id.Properties.PopupSizeable = true;
        this.cb_cust_branch_id.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        this.cb_cust_branch_id.StyleController = this.tableLayoutPanel1ConvertedLayout;
        resources.ApplyResources(this.te_gencommreg, "te_gencommreg");
        this.te_gencommreg.Name = "te_gencommreg";
        this.te_gencommreg.StyleController = this.tableLayoutPanel1ConvertedLayout;
        resources.ApplyResources(this.textEdit3, "textEdit3");
        this.textEdit3.Name = "textEdit3";
        this.textEdit3.StyleController = this.tableLayoutPanel1ConvertedLayout;
        this.textEdit3.Tag = "[cust_gencommregistry]";
        resources.ApplyResources(this.te_cust_english_doy, "te_cust_english_doy");
        this.te_cust_english_doy.Name = "te_cust_english_doy";
        this.te_cust_english_doy.Properties.NullText = resources.GetString("te_cust_english_doy.Properties.NullText");
        this.te_cust_english_doy.StyleController = this.tableLayoutPanel1ConvertedLayout;
        this.te_cust_english_doy.Tag = "[cust_taxa_text] mandatory";
        this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem28,
            this.splitterItem1,
            this.layoutControlItem13,
            this.layoutControlItem5,
            this.emptySpaceItem2});
        this.layoutControlGroup6.Location = new System.Drawing.Point(0, 0);
        this.layoutControlGroup6.Name = "layoutControlGroup6";
        this.layoutControlGroup6.Size = new System.Drawing.Size(988, 331);
        resources.ApplyResources(this.layoutControlGroup6, "layoutControlGroup6");
        this.layoutControlItem28.Control = this.pictureEdit1;
        this.layoutControlItem28.Location = new System.Drawing.Point(0, 0);
        this.layoutControlItem28.MinSize = new System.Drawing.Size(32, 102);
        this.layoutControlItem28.Name = "layoutControlItem28";
        this.layoutControlItem28.Size = new System.Drawing.Size(668, 102);
        this.layoutControlItem28.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        resources.ApplyResources(this.layoutControlItem28, "layoutControlItem28");
        this.layoutControlItem28.TextLocation = DevExpress.Utils.Locations.Top;
        this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
        this.layoutControlItem28.TextVisible = false;
        this.splitterItem1.AllowHotTrack = true;
        resources.ApplyResources(this.splitterItem1, "splitterItem1");
        this.splitterItem1.Location = new System.Drawing.Point(668, 0);
        this.splitterItem1.Name = "splitterItem1";
        this.splitterItem1.Size = new System.Drawing.Size(296, 128);
        this.layoutControlItem13.Control = this.testheader;
        resources.ApplyResources(this.layoutControlItem13, "layoutControlItem13");
        this.layoutControlItem13.Location = new System.Drawing.Point(0, 102);
        this.layoutControlItem13.MinSize = new System.Drawing.Size(132, 26);
        this.layoutControlItem13.Name = "layoutControlItem13";
        this.layoutControlItem13.Size = new System.Drawing.Size(331, 26);
        this.layoutControlItem13.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
        this.layoutControlItem13.TextVisible = false;
        this.layoutControlItem5.Control = this.helpheader;
        resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
        this.layoutControlItem5.Location = new System.Drawing.Point(331, 102);
        this.layoutControlItem5.Name = "layoutControlItem5";
        this.layoutControlItem5.Size = new System.Drawing.Size(337, 26);
        this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
        this.layoutControlItem5.TextVisible = false;
        this.emptySpaceItem2.AllowHotTrack = false;
        this.emptySpaceItem2.Location = new System.Drawing.Point(0, 128);
        this.emptySpaceItem2.MinSize = new System.Drawing.Size(104, 24);
        this.emptySpaceItem2.Name = "emptySpaceItem2";
        this.emptySpaceItem2.Size = new System.Drawing.Size(964, 158);
        this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
        resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
        this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
        this.layoutControlGroup1.GroupBordersVisible = false;
        this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabbedControlGroup2,
            this.layoutControlGroup8,
            this.lciRestoreCheck,
            this.lciRestoreData,
            this.esRestore,
            this.simpleSeparator1,
            this.lciFirstTime,
            this.lci_dboncloud});
        this.layoutControlGroup1.Name = "Root";
        this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
        this.layoutControlGroup1.Size = new System.Drawing.Size(1016, 533);
        this.layoutControlGroup1.TextVisible = false;
        this.tabbedControlGroup2.Location = new System.Drawing.Point(0, 87);
        this.tabbedControlGroup2.Name = "tabbedControlGroup2";
        this.tabbedControlGroup2.SelectedTabPage = this.lcg_greekLang;
        this.tabbedControlGroup2.Size = new System.Drawing.Size(1010, 298);
        this.tabbedControlGroup2.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcg_greekLang,
            this.lcgSecondLang});
        this.tabbedControlGroup2.SelectedPageChanged += new DevExpress.XtraLayout.LayoutTabPageChangedEventHandler(this.tabbedControlGroup2_SelectedPageChanged);
        this.lcg_greekLang.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.cust_firstname,
            this.cust_lastname,
            this.cust_afm,
            this.layoutControlItem26,
            this.cust_name,
            this.commonname,
            this.cust_occupation,
            this.cust_doy,
            this.cust_phone1,
            this.cust_fax,
            this.cust_address,
            this.cust_area,
            this.cust_zip,
            this.cntr_code,
            this.logoimage,
            this.cust_activitycode,
            this.emptySpaceItem7,
            this.logosignature,
            this.layoutControlItem19,
            this.lci_gencommreg,
            this.spec_code,
            this.layoutControlItem16,
            this.cust_email_verify});
        this.lcg_greekLang.Location = new System.Drawing.Point(0, 0);
        this.lcg_greekLang.Name = "lcg_greekLang";
        this.lcg_greekLang.Size = new System.Drawing.Size(986, 251);
        resources.ApplyResources(this.lcg_greekLang, "lcg_greekLang");
        this.cust_firstname.Control = this.cust_firstnameTextEdit;
        resources.ApplyResources(this.cust_firstname, "cust_firstname");
        this.cust_firstname.Location = new System.Drawing.Point(0, 0);
        this.cust_firstname.Name = "cust_firstname";
        this.cust_firstname.Size = new System.Drawing.Size(200, 40);
        this.cust_firstname.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_firstname.TextSize = new System.Drawing.Size(115, 13);
        this.cust_lastname.Control = this.cust_lastnameTextEdit;
        resources.ApplyResources(this.cust_lastname, "cust_lastname");
        this.cust_lastname.Location = new System.Drawing.Point(200, 0);
        this.cust_lastname.Name = "cust_lastname";
        this.cust_lastname.Size = new System.Drawing.Size(252, 40);
        this.cust_lastname.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_lastname.TextSize = new System.Drawing.Size(115, 13);
        this.cust_afm.Control = this.cust_afmTextEdit;
        resources.ApplyResources(this.cust_afm, "cust_afm");
        this.cust_afm.Location = new System.Drawing.Point(452, 0);
        this.cust_afm.Name = "cust_afm";
        this.cust_afm.Size = new System.Drawing.Size(124, 40);
        this.cust_afm.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_afm.TextSize = new System.Drawing.Size(115, 13);
        this.layoutControlItem26.Control = this.downloadgsis;
        resources.ApplyResources(this.layoutControlItem26, "layoutControlItem26");
        this.layoutControlItem26.Location = new System.Drawing.Point(730, 0);
        this.layoutControlItem26.MinSize = new System.Drawing.Size(110, 37);
        this.layoutControlItem26.Name = "layoutControlItem26";
        this.layoutControlItem26.Size = new System.Drawing.Size(256, 40);
        this.layoutControlItem26.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.layoutControlItem26.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
        this.layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
        this.layoutControlItem26.TextToControlDistance = 0;
        this.layoutControlItem26.TextVisible = false;
        this.cust_name.Control = this.cust_nameTextEdit;
        resources.ApplyResources(this.cust_name, "cust_name");
        this.cust_name.Location = new System.Drawing.Point(0, 40);
        this.cust_name.Name = "cust_name";
        this.cust_name.Size = new System.Drawing.Size(452, 40);
        this.cust_name.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_name.TextSize = new System.Drawing.Size(115, 13);
        this.commonname.Control = this.cust_commercialTitleTextEdit;
        resources.ApplyResources(this.commonname, "commonname");
        this.commonname.Location = new System.Drawing.Point(452, 40);
        this.commonname.Name = "commonname";
        this.commonname.Size = new System.Drawing.Size(278, 40);
        this.commonname.TextLocation = DevExpress.Utils.Locations.Top;
        this.commonname.TextSize = new System.Drawing.Size(115, 13);
        this.cust_occupation.Control = this.cust_occupationEdit;
        resources.ApplyResources(this.cust_occupation, "cust_occupation");
        this.cust_occupation.Location = new System.Drawing.Point(0, 80);
        this.cust_occupation.Name = "cust_occupation";
        this.cust_occupation.Size = new System.Drawing.Size(452, 40);
        this.cust_occupation.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
        this.cust_occupation.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_occupation.TextSize = new System.Drawing.Size(115, 13);
        this.cust_doy.Control = this.taxa_codeLookUpEdit;
        resources.ApplyResources(this.cust_doy, "cust_doy");
        this.cust_doy.Location = new System.Drawing.Point(0, 120);
        this.cust_doy.MinSize = new System.Drawing.Size(110, 40);
        this.cust_doy.Name = "cust_doy";
        this.cust_doy.Size = new System.Drawing.Size(200, 40);
        this.cust_doy.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.cust_doy.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_doy.TextSize = new System.Drawing.Size(115, 13);
        this.cust_phone1.Control = this.cust_phone1TextEdit;
        resources.ApplyResources(this.cust_phone1, "cust_phone1");
        this.cust_phone1.Location = new System.Drawing.Point(452, 120);
        this.cust_phone1.Name = "cust_phone1";
        this.cust_phone1.Size = new System.Drawing.Size(278, 40);
        this.cust_phone1.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_phone1.TextSize = new System.Drawing.Size(115, 13);
        this.cust_fax.Control = this.cust_faxTextEdit;
        resources.ApplyResources(this.cust_fax, "cust_fax");
        this.cust_fax.Location = new System.Drawing.Point(730, 120);
        this.cust_fax.Name = "cust_fax";
        this.cust_fax.Size = new System.Drawing.Size(133, 40);
        this.cust_fax.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_fax.TextSize = new System.Drawing.Size(115, 13);
        this.cust_address.Control = this.cust_addressEdit;
        resources.ApplyResources(this.cust_address, "cust_address");
        this.cust_address.Location = new System.Drawing.Point(0, 160);
        this.cust_address.MaxSize = new System.Drawing.Size(0, 91);
        this.cust_address.MinSize = new System.Drawing.Size(110, 91);
        this.cust_address.Name = "cust_address";
        this.cust_address.Size = new System.Drawing.Size(200, 91);
        this.cust_address.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.cust_address.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_address.TextSize = new System.Drawing.Size(115, 13);
        this.cust_area.Control = this.cust_areaTextEdit;
        resources.ApplyResources(this.cust_area, "cust_area");
        this.cust_area.Location = new System.Drawing.Point(200, 160);
        this.cust_area.MinSize = new System.Drawing.Size(154, 40);
        this.cust_area.Name = "cust_area";
        this.cust_area.Size = new System.Drawing.Size(252, 40);
        this.cust_area.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.cust_area.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_area.TextSize = new System.Drawing.Size(115, 13);
        this.cust_zip.Control = this.cust_zipTextEdit;
        resources.ApplyResources(this.cust_zip, "cust_zip");
        this.cust_zip.Location = new System.Drawing.Point(452, 160);
        this.cust_zip.MinSize = new System.Drawing.Size(154, 40);
        this.cust_zip.Name = "cust_zip";
        this.cust_zip.Size = new System.Drawing.Size(278, 40);
        this.cust_zip.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.cust_zip.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_zip.TextSize = new System.Drawing.Size(115, 13);
        this.cntr_code.Control = this.cntr_codeSpinEdit;
        resources.ApplyResources(this.cntr_code, "cntr_code");
        this.cntr_code.Location = new System.Drawing.Point(730, 160);
        this.cntr_code.MaxSize = new System.Drawing.Size(0, 40);
        this.cntr_code.MinSize = new System.Drawing.Size(154, 40);
        this.cntr_code.Name = "cntr_code";
        this.cntr_code.Size = new System.Drawing.Size(256, 40);
        this.cntr_code.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.cntr_code.TextLocation = DevExpress.Utils.Locations.Top;
        this.cntr_code.TextSize = new System.Drawing.Size(115, 13);
        this.logoimage.Control = this.logo_pictureEdit;
        resources.ApplyResources(this.logoimage, "logoimage");
        this.logoimage.Location = new System.Drawing.Point(200, 200);
        this.logoimage.MinSize = new System.Drawing.Size(134, 51);
        this.logoimage.Name = "logoimage";
        this.logoimage.Size = new System.Drawing.Size(252, 51);
        this.logoimage.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.logoimage.TextLocation = DevExpress.Utils.Locations.Top;
        this.logoimage.TextSize = new System.Drawing.Size(115, 13);
        this.cust_activitycode.Control = this.cust_activitycodeTextEdit;
        resources.ApplyResources(this.cust_activitycode, "cust_activitycode");
        this.cust_activitycode.Location = new System.Drawing.Point(452, 80);
        this.cust_activitycode.Name = "cust_activitycode";
        this.cust_activitycode.Size = new System.Drawing.Size(278, 40);
        this.cust_activitycode.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_activitycode.TextSize = new System.Drawing.Size(115, 13);
        this.emptySpaceItem7.AllowHotTrack = false;
        this.emptySpaceItem7.Location = new System.Drawing.Point(730, 200);
        this.emptySpaceItem7.MinSize = new System.Drawing.Size(104, 24);
        this.emptySpaceItem7.Name = "emptySpaceItem7";
        this.emptySpaceItem7.Size = new System.Drawing.Size(256, 51);
        this.emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
        this.logosignature.Control = this.signature_pictureEdit;
        this.logosignature.Location = new System.Drawing.Point(452, 200);
        this.logosignature.MinSize = new System.Drawing.Size(134, 51);
        this.logosignature.Name = "logosignature";
        this.logosignature.Size = new System.Drawing.Size(278, 51);
        this.logosignature.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        resources.ApplyResources(this.logosignature, "logosignature");
        this.logosignature.TextLocation = DevExpress.Utils.Locations.Top;
        this.logosignature.TextSize = new System.Drawing.Size(115, 13);
        this.layoutControlItem19.Control = this.cb_cust_branch_id;
        this.layoutControlItem19.Location = new System.Drawing.Point(576, 0);
        this.layoutControlItem19.Name = "layoutControlItem19";
        this.layoutControlItem19.Size = new System.Drawing.Size(154, 40);
        resources.ApplyResources(this.layoutControlItem19, "layoutControlItem19");
        this.layoutControlItem19.TextLocation = DevExpress.Utils.Locations.Top;
        this.layoutControlItem19.TextSize = new System.Drawing.Size(115, 13);
        this.lci_gencommreg.Control = this.te_gencommreg;
        this.lci_gencommreg.Location = new System.Drawing.Point(730, 40);
        this.lci_gencommreg.Name = "lci_gencommreg";
        this.lci_gencommreg.Size = new System.Drawing.Size(256, 40);
        resources.ApplyResources(this.lci_gencommreg, "lci_gencommreg");
        this.lci_gencommreg.TextLocation = DevExpress.Utils.Locations.Top;
        this.lci_gencommreg.TextSize = new System.Drawing.Size(115, 13);
        this.spec_code.Control = this.specialitiesLookUpEdit;
        resources.ApplyResources(this.spec_code, "spec_code");
        this.spec_code.Location = new System.Drawing.Point(730, 80);
        this.spec_code.Name = "spec_code";
        this.spec_code.Size = new System.Drawing.Size(256, 40);
        this.spec_code.TextLocation = DevExpress.Utils.Locations.Top;
        this.spec_code.TextSize = new System.Drawing.Size(115, 13);
        this.layoutControlItem16.Control = this.cust_websiteTextEdit;
        this.layoutControlItem16.Location = new System.Drawing.Point(863, 120);
        this.layoutControlItem16.Name = "layoutControlItem16";
        this.layoutControlItem16.Size = new System.Drawing.Size(123, 40);
        resources.ApplyResources(this.layoutControlItem16, "layoutControlItem16");
        this.layoutControlItem16.TextLocation = DevExpress.Utils.Locations.Top;
        this.layoutControlItem16.TextSize = new System.Drawing.Size(115, 13);
        this.cust_email_verify.Location = new System.Drawing.Point(200, 120);
        this.cust_email_verify.Name = "cust_email_verify";
        this.cust_email_verify.Size = new System.Drawing.Size(252, 40);
        this.cust_email_verify.Tag = "lefttooltip_verifyemail";
        resources.ApplyResources(this.cust_email_verify, "cust_email_verify");
        this.cust_email_verify.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_email_verify.TextSize = new System.Drawing.Size(115, 13);
        this.lcgSecondLang.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.cust_name1,
            this.commonname1,
            this.cust_doy1,
            this.cust_email1,
            this.cust_phone2,
            this.cust_fax1,
            this.cust_area1,
            this.cust_zip1,
            this.emptySpaceItem4,
            this.layoutControlItem12,
            this.cust_occupation1,
            this.cust_activitycode1,
            this.layoutControlItem15,
            this.emptySpaceItem5,
            this.layoutControlItem17,
            this.layoutControlItem20});
        this.lcgSecondLang.Location = new System.Drawing.Point(0, 0);
        this.lcgSecondLang.Name = "lcgSecondLang";
        this.lcgSecondLang.Size = new System.Drawing.Size(986, 251);
        resources.ApplyResources(this.lcgSecondLang, "lcgSecondLang");
        this.cust_name1.Control = this.textEdit2;
        resources.ApplyResources(this.cust_name1, "cust_name1");
        this.cust_name1.Location = new System.Drawing.Point(0, 0);
        this.cust_name1.Name = "cust_name1";
        this.cust_name1.Size = new System.Drawing.Size(449, 40);
        this.cust_name1.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_name1.TextSize = new System.Drawing.Size(115, 13);
        this.commonname1.Control = this.textEdit4;
        resources.ApplyResources(this.commonname1, "commonname1");
        this.commonname1.Location = new System.Drawing.Point(449, 0);
        this.commonname1.Name = "commonname1";
        this.commonname1.Size = new System.Drawing.Size(242, 40);
        this.commonname1.TextLocation = DevExpress.Utils.Locations.Top;
        this.commonname1.TextSize = new System.Drawing.Size(115, 13);
        this.cust_doy1.Control = this.te_cust_english_doy;
        resources.ApplyResources(this.cust_doy1, "cust_doy1");
        this.cust_doy1.Location = new System.Drawing.Point(0, 80);
        this.cust_doy1.Name = "cust_doy1";
        this.cust_doy1.Size = new System.Drawing.Size(236, 40);
        this.cust_doy1.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_doy1.TextSize = new System.Drawing.Size(115, 13);
        this.cust_email1.AllowHtmlStringInCaption = true;
        resources.ApplyResources(this.cust_email1, "cust_email1");
        this.cust_email1.Location = new System.Drawing.Point(236, 80);
        this.cust_email1.Name = "cust_email1";
        this.cust_email1.Size = new System.Drawing.Size(213, 40);
        this.cust_email1.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_email1.TextSize = new System.Drawing.Size(115, 13);
        this.cust_phone2.Control = this.textEdit5;
        resources.ApplyResources(this.cust_phone2, "cust_phone2");
        this.cust_phone2.Location = new System.Drawing.Point(449, 80);
        this.cust_phone2.Name = "cust_phone2";
        this.cust_phone2.Size = new System.Drawing.Size(242, 40);
        this.cust_phone2.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_phone2.TextSize = new System.Drawing.Size(115, 13);
        this.cust_fax1.Control = this.textEdit7;
        resources.ApplyResources(this.cust_fax1, "cust_fax1");
        this.cust_fax1.Location = new System.Drawing.Point(691, 80);
        this.cust_fax1.Name = "cust_fax1";
        this.cust_fax1.Size = new System.Drawing.Size(295, 40);
        this.cust_fax1.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_fax1.TextSize = new System.Drawing.Size(115, 13);
        this.cust_area1.Control = this.textEdit10;
        resources.ApplyResources(this.cust_area1, "cust_area1");
        this.cust_area1.Location = new System.Drawing.Point(236, 120);
        this.cust_area1.MinSize = new System.Drawing.Size(110, 40);
        this.cust_area1.Name = "cust_area1";
        this.cust_area1.Size = new System.Drawing.Size(213, 71);
        this.cust_area1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.cust_area1.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_area1.TextSize = new System.Drawing.Size(115, 13);
        this.cust_zip1.Control = this.textEdit8;
        resources.ApplyResources(this.cust_zip1, "cust_zip1");
        this.cust_zip1.Location = new System.Drawing.Point(449, 120);
        this.cust_zip1.MinSize = new System.Drawing.Size(110, 40);
        this.cust_zip1.Name = "cust_zip1";
        this.cust_zip1.Size = new System.Drawing.Size(537, 71);
        this.cust_zip1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.cust_zip1.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_zip1.TextSize = new System.Drawing.Size(115, 13);
        this.emptySpaceItem4.AllowHotTrack = false;
        this.emptySpaceItem4.Location = new System.Drawing.Point(190, 191);
        this.emptySpaceItem4.Name = "emptySpaceItem4";
        this.emptySpaceItem4.Size = new System.Drawing.Size(796, 26);
        this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
        this.layoutControlItem12.Control = this.memoEdit1;
        this.layoutControlItem12.Location = new System.Drawing.Point(0, 120);
        this.layoutControlItem12.MaxSize = new System.Drawing.Size(236, 71);
        this.layoutControlItem12.MinSize = new System.Drawing.Size(236, 71);
        this.layoutControlItem12.Name = "layoutControlItem12";
        this.layoutControlItem12.Size = new System.Drawing.Size(236, 71);
        this.layoutControlItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
        this.layoutControlItem12.TextLocation = DevExpress.Utils.Locations.Top;
        this.layoutControlItem12.TextSize = new System.Drawing.Size(115, 13);
        this.cust_occupation1.Control = this.textEdit6;
        resources.ApplyResources(this.cust_occupation1, "cust_occupation1");
        this.cust_occupation1.Location = new System.Drawing.Point(0, 40);
        this.cust_occupation1.MaxSize = new System.Drawing.Size(0, 40);
        this.cust_occupation1.MinSize = new System.Drawing.Size(110, 40);
        this.cust_occupation1.Name = "cust_occupation1";
        this.cust_occupation1.Size = new System.Drawing.Size(449, 40);
        this.cust_occupation1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.cust_occupation1.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_occupation1.TextSize = new System.Drawing.Size(115, 13);
        this.cust_activitycode1.Control = this.textEdit11;
        resources.ApplyResources(this.cust_activitycode1, "cust_activitycode1");
        this.cust_activitycode1.Location = new System.Drawing.Point(449, 40);
        this.cust_activitycode1.MaxSize = new System.Drawing.Size(0, 40);
        this.cust_activitycode1.MinSize = new System.Drawing.Size(110, 40);
        this.cust_activitycode1.Name = "cust_activitycode1";
        this.cust_activitycode1.Size = new System.Drawing.Size(242, 40);
        this.cust_activitycode1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.cust_activitycode1.TextLocation = DevExpress.Utils.Locations.Top;
        this.cust_activitycode1.TextSize = new System.Drawing.Size(115, 13);
        this.layoutControlItem15.Control = this.sb_resetEnglish;
        this.layoutControlItem15.Location = new System.Drawing.Point(0, 191);
        this.layoutControlItem15.Name = "layoutControlItem15";
        this.layoutControlItem15.Size = new System.Drawing.Size(190, 26);
        this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
        this.layoutControlItem15.TextVisible = false;
        this.emptySpaceItem5.AllowHotTrack = false;
        this.emptySpaceItem5.Location = new System.Drawing.Point(0, 217);
        this.emptySpaceItem5.MinSize = new System.Drawing.Size(104, 24);
        this.emptySpaceItem5.Name = "emptySpaceItem5";
        this.emptySpaceItem5.Size = new System.Drawing.Size(986, 34);
        this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
        this.layoutControlItem17.Control = this.textEdit1;
        this.layoutControlItem17.Location = new System.Drawing.Point(691, 0);
        this.layoutControlItem17.Name = "layoutControlItem17";
        this.layoutControlItem17.Size = new System.Drawing.Size(295, 40);
        resources.ApplyResources(this.layoutControlItem17, "layoutControlItem17");
        this.layoutControlItem17.TextLocation = DevExpress.Utils.Locations.Top;
        this.layoutControlItem17.TextSize = new System.Drawing.Size(115, 13);
        this.layoutControlItem20.Control = this.textEdit3;
        this.layoutControlItem20.Location = new System.Drawing.Point(691, 40);
        this.layoutControlItem20.MaxSize = new System.Drawing.Size(0, 40);
        this.layoutControlItem20.MinSize = new System.Drawing.Size(119, 40);
        this.layoutControlItem20.Name = "layoutControlItem20";
        this.layoutControlItem20.Size = new System.Drawing.Size(295, 40);
        this.layoutControlItem20.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        resources.ApplyResources(this.layoutControlItem20, "layoutControlItem20");
        this.layoutControlItem20.TextLocation = DevExpress.Utils.Locations.Top;
        this.layoutControlItem20.TextSize = new System.Drawing.Size(115, 13);
        this.layoutControlGroup8.GroupBordersVisible = false;
        this.layoutControlGroup8.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcg_refreshviewer,
            this.lci_ucReportViewer});
        this.layoutControlGroup8.Location = new System.Drawing.Point(0, 385);
        this.layoutControlGroup8.Name = "layoutControlGroup8";
        this.layoutControlGroup8.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
        this.layoutControlGroup8.Size = new System.Drawing.Size(1010, 142);
        resources.ApplyResources(this.layoutControlGroup8, "layoutControlGroup8");
        this.layoutControlGroup8.TextVisible = false;
        this.lcg_refreshviewer.Control = this.sb_refreshviewer;
        resources.ApplyResources(this.lcg_refreshviewer, "lcg_refreshviewer");
        this.lcg_refreshviewer.FillControlToClientArea = false;
        this.lcg_refreshviewer.Location = new System.Drawing.Point(0, 0);
        this.lcg_refreshviewer.MaxSize = new System.Drawing.Size(0, 26);
        this.lcg_refreshviewer.MinSize = new System.Drawing.Size(150, 26);
        this.lcg_refreshviewer.Name = "lcg_refreshviewer";
        this.lcg_refreshviewer.Size = new System.Drawing.Size(1010, 26);
        this.lcg_refreshviewer.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.lcg_refreshviewer.TextSize = new System.Drawing.Size(0, 0);
        this.lcg_refreshviewer.TextVisible = false;
        this.lci_ucReportViewer.Location = new System.Drawing.Point(0, 26);
        this.lci_ucReportViewer.Name = "lci_ucReportViewer";
        this.lci_ucReportViewer.Size = new System.Drawing.Size(1010, 116);
        this.lci_ucReportViewer.TextSize = new System.Drawing.Size(0, 0);
        this.lci_ucReportViewer.TextVisible = false;
        this.lciRestoreCheck.Control = this.cbRestoreDB;
        resources.ApplyResources(this.lciRestoreCheck, "lciRestoreCheck");
        this.lciRestoreCheck.Location = new System.Drawing.Point(0, 0);
        this.lciRestoreCheck.Name = "lciRestoreCheck";
        this.lciRestoreCheck.Size = new System.Drawing.Size(1010, 24);
        this.lciRestoreCheck.TextSize = new System.Drawing.Size(0, 0);
        this.lciRestoreCheck.TextVisible = false;
        this.lciRestoreData.Control = this.bRestoreDB;
        resources.ApplyResources(this.lciRestoreData, "lciRestoreData");
        this.lciRestoreData.Location = new System.Drawing.Point(0, 24);
        this.lciRestoreData.MaxSize = new System.Drawing.Size(229, 26);
        this.lciRestoreData.MinSize = new System.Drawing.Size(229, 26);
        this.lciRestoreData.Name = "lciRestoreData";
        this.lciRestoreData.Size = new System.Drawing.Size(229, 26);
        this.lciRestoreData.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.lciRestoreData.TextSize = new System.Drawing.Size(0, 0);
        this.lciRestoreData.TextVisible = false;
        this.esRestore.AllowHotTrack = false;
        resources.ApplyResources(this.esRestore, "esRestore");
        this.esRestore.Location = new System.Drawing.Point(444, 24);
        this.esRestore.MinSize = new System.Drawing.Size(104, 24);
        this.esRestore.Name = "esRestore";
        this.esRestore.Size = new System.Drawing.Size(566, 26);
        this.esRestore.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.esRestore.TextSize = new System.Drawing.Size(0, 0);
        this.simpleSeparator1.AllowHotTrack = false;
        resources.ApplyResources(this.simpleSeparator1, "simpleSeparator1");
        this.simpleSeparator1.Location = new System.Drawing.Point(0, 50);
        this.simpleSeparator1.Name = "simpleSeparator1";
        this.simpleSeparator1.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
        this.simpleSeparator1.Size = new System.Drawing.Size(1010, 13);
        this.simpleSeparator1.Spacing = new DevExpress.XtraLayout.Utils.Padding(6, 6, 6, 6);
        this.lciFirstTime.Control = this.ceFirstTime;
        resources.ApplyResources(this.lciFirstTime, "lciFirstTime");
        this.lciFirstTime.Location = new System.Drawing.Point(0, 63);
        this.lciFirstTime.Name = "lciFirstTime";
        this.lciFirstTime.Size = new System.Drawing.Size(1010, 24);
        this.lciFirstTime.TextSize = new System.Drawing.Size(0, 0);
        this.lciFirstTime.TextVisible = false;
        this.lci_dboncloud.Control = this.label_dboncloud;
        this.lci_dboncloud.Location = new System.Drawing.Point(229, 24);
        this.lci_dboncloud.MinSize = new System.Drawing.Size(67, 17);
        this.lci_dboncloud.Name = "lci_dboncloud";
        this.lci_dboncloud.Size = new System.Drawing.Size(215, 26);
        this.lci_dboncloud.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.lci_dboncloud.TextSize = new System.Drawing.Size(0, 0);
        this.lci_dboncloud.TextVisible = false;
        this.FinanceTabPage.Controls.Add(this.tableLayoutPanel2ConvertedLayout);
        this.FinanceTabPage.Name = "FinanceTabPage";
        resources.ApplyResources(this.FinanceTabPage, "FinanceTabPage");
        this.FinanceTabPage.Tag = "optionstabpage2";
        this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.gc_posmanagers);
        this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.lu_providers);
        this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.sb_prov_credentials);
    }
}
