using System.ComponentModel;
using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler;
using System.Windows.Forms;

namespace DaltaVio
{
    public partial class OptionsForm : MyUserControlOwner, IUCExtension
    {
        private void InitializeComponentPart3()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionsForm));
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions1 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.lue_prov_credentials);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.lue_prov_sendmethod);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.lue_invperiodresolution);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.ts_record_otheramountvat);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.tle_vatexemption);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.lue_mydata_credentials);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.sb_mydata_credentials);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.lue_mydata_graceperiod);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.tle_withheldcategory);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.tlResources);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.te_boxggpskey);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.BoxDetailsMemoEdit);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.tsBox);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.applyboxenable);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.reducedtax_areaLookUpEdit);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.cust_amkaTextEdit);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.cust_taxtypeSpinEdit);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.opt_dtaxSpinEdit);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.opt_fpalookUpEdit);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.BoxDetailsButton);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.te_invitem_salesprefix);
            this.tableLayoutPanel2ConvertedLayout.Controls.Add(this.te_invitem_purchprefix);
            resources.ApplyResources(this.tableLayoutPanel2ConvertedLayout, "tableLayoutPanel2ConvertedLayout");
            this.tableLayoutPanel2ConvertedLayout.Name = "tableLayoutPanel2ConvertedLayout";
            this.tableLayoutPanel2ConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1124, 312, 658, 500);
            this.tableLayoutPanel2ConvertedLayout.Root = this.layoutControlGroup2;
            resources.ApplyResources(this.gc_posmanagers, "gc_posmanagers");
            this.gc_posmanagers.MainView = this.tileView1;
            this.gc_posmanagers.Name = "gc_posmanagers";
            this.gc_posmanagers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.tileView1});
            this.tileView1.GridControl = this.gc_posmanagers;
            this.tileView1.Name = "tileView1";
            resources.ApplyResources(this.lu_providers, "lu_ecos");
            this.lu_providers.Name = "lu_ecos";
            this.lu_providers.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton((ButtonPredefines)resources.GetObject("lu_ecos.Properties.Buttons"))});
            this.lu_providers.StyleController = this.tableLayoutPanel2ConvertedLayout;
            this.sb_prov_credentials.ImageOptions.ImageUri.Uri = "properties;size16x16;office2013";
            resources.ApplyResources(this.sb_prov_credentials, "sb_prov_credentials");
            this.sb_prov_credentials.Name = "sb_prov_credentials";
            this.sb_prov_credentials.StyleController = this.tableLayoutPanel2ConvertedLayout;
            resources.ApplyResources(this.lue_prov_credentials, "lue_prov_credentials");
            this.lue_prov_credentials.Name = "lue_prov_credentials";
            this.lue_prov_credentials.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton((ButtonPredefines)resources.GetObject("lue_prov_credentials.Properties.Buttons"))});
            this.lue_prov_credentials.StyleController = this.tableLayoutPanel2ConvertedLayout;
            resources.ApplyResources(this.lue_prov_sendmethod, "lue_prov_sendmethod");
            this.lue_prov_sendmethod.Name = "lue_prov_sendmethod";
            this.lue_prov_sendmethod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton((ButtonPredefines)resources.GetObject("lue_prov_sendmethod.Properties.Buttons"))});
            this.lue_prov_sendmethod.StyleController = this.tableLayoutPanel2ConvertedLayout;
            resources.ApplyResources(this.lue_invperiodresolution, "lue_invperiodresolution");
            this.lue_invperiodresolution.Name = "lue_invperiodresolution";
            this.lue_invperiodresolution.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton((ButtonPredefines)resources.GetObject("lue_invperiodresolution.Properties.Buttons"))});
            this.lue_invperiodresolution.StyleController = this.tableLayoutPanel2ConvertedLayout;
            resources.ApplyResources(this.ts_record_otheramountvat, "ts_record_otheramountvat");
            this.ts_record_otheramountvat.Name = "ts_record_otheramountvat";
            this.ts_record_otheramountvat.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ts_record_otheramountvat.Properties.Appearance.Options.UseBackColor = true;
            this.ts_record_otheramountvat.Properties.AutoWidth = true;
            this.ts_record_otheramountvat.Properties.GlyphAlignment = (DevExpress.Utils.HorzAlignment)resources.GetObject("ts_record_otheramountvat.Properties.GlyphAlignment");
            this.ts_record_otheramountvat.Properties.OffText = resources.GetString("ts_record_otheramountvat.Properties.OffText");
            this.ts_record_otheramountvat.Properties.OnText = resources.GetString("ts_record_otheramountvat.Properties.OnText");
            this.ts_record_otheramountvat.StyleController = this.tableLayoutPanel2ConvertedLayout;
            resources.ApplyResources(this.tle_vatexemption, "tle_vatexemption");
            this.tle_vatexemption.Name = "tle_vatexemption";
            this.tle_vatexemption.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton((ButtonPredefines)resources.GetObject("tle_vatexemption.Properties.Buttons"))});
            this.tle_vatexemption.Properties.TreeList = this.treeList2;
            this.tle_vatexemption.StyleController = this.tableLayoutPanel2ConvertedLayout;
            resources.ApplyResources(this.treeList2, "treeList2");
            this.treeList2.Name = "treeList2";
            this.treeList2.OptionsView.ShowIndentAsRowStyle = true;
            resources.ApplyResources(this.lue_mydata_credentials, "lue_mydata_credentials");
            this.lue_mydata_credentials.Name = "lue_mydata_credentials";
            this.lue_mydata_credentials.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton((ButtonPredefines)resources.GetObject("lue_mydata_credentials.Properties.Buttons"))});
            this.lue_mydata_credentials.StyleController = this.tableLayoutPanel2ConvertedLayout;
            this.sb_mydata_credentials.ImageOptions.ImageUri.Uri = "properties;size16x16;office2013";
            resources.ApplyResources(this.sb_mydata_credentials, "sb_mydata_credentials");
            this.sb_mydata_credentials.Name = "sb_mydata_credentials";
            this.sb_mydata_credentials.StyleController = this.tableLayoutPanel2ConvertedLayout;
            resources.ApplyResources(this.lue_mydata_graceperiod, "lue_mydata_graceperiod");
            this.lue_mydata_graceperiod.Name = "lue_mydata_graceperiod";
            this.lue_mydata_graceperiod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton((ButtonPredefines)resources.GetObject("lue_mydata_graceperiod.Properties.Buttons"))});
            this.lue_mydata_graceperiod.StyleController = this.tableLayoutPanel2ConvertedLayout;
            resources.ApplyResources(this.tle_withheldcategory, "tle_withheldcategory");
            this.tle_withheldcategory.Name = "tle_withheldcategory";
            this.tle_withheldcategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton((ButtonPredefines)resources.GetObject("tle_withheldcategory.Properties.Buttons"))});
            this.tle_withheldcategory.Properties.TreeList = this.treeListLookUpEdit1TreeList;
            this.tle_withheldcategory.StyleController = this.tableLayoutPanel2ConvertedLayout;
            this.treeListLookUpEdit1TreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlc_withheld_name,
            this.tlc_withheld_value});
            resources.ApplyResources(this.treeListLookUpEdit1TreeList, "treeListLookUpEdit1TreeList");
            this.treeListLookUpEdit1TreeList.Name = "treeListLookUpEdit1TreeList";
            this.treeListLookUpEdit1TreeList.OptionsView.ShowIndentAsRowStyle = true;
            resources.ApplyResources(this.tlc_withheld_name, "tlc_withheld_name");
            this.tlc_withheld_name.FieldName = "Name";
            this.tlc_withheld_name.Name = "tlc_withheld_name";
            resources.ApplyResources(this.tlc_withheld_value, "tlc_withheld_value");
            this.tlc_withheld_value.FieldName = "ValueDecimal";
            this.tlc_withheld_value.Format.FormatString = "p";
            this.tlc_withheld_value.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.tlc_withheld_value.Name = "tlc_withheld_value";
            this.tlResources.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2,
            this.treeListColumn3,
            this.Shmei});
            resources.ApplyResources(this.tlResources, "tlResources");
            this.tlResources.Name = "tlResources";
            this.tlResources.OptionsBehavior.AllowExpandOnDblClick = false;
            this.tlResources.OptionsCustomization.AllowFilter = false;
            this.tlResources.OptionsCustomization.AllowSort = false;
            this.tlResources.OptionsView.ShowButtons = false;
            this.tlResources.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSearchLookUpEdit1});
            this.tlResources.ValidateNode += new DevExpress.XtraTreeList.ValidateNodeEventHandler(this.tlResources_ValidateNode);
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "Name";
            this.treeListColumn1.Name = "treeListColumn1";
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.FieldName = "Phone";
            this.treeListColumn2.Name = "treeListColumn2";
            resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
            this.treeListColumn3.FieldName = "Email";
            this.treeListColumn3.Name = "treeListColumn3";
            resources.ApplyResources(this.Shmei, "Shmei");
            this.Shmei.FieldName = "Notes";
            this.Shmei.Name = "Shmei";
            resources.ApplyResources(this.repositoryItemSearchLookUpEdit1, "repositoryItemSearchLookUpEdit1");
            this.repositoryItemSearchLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton((ButtonPredefines)resources.GetObject("repositoryItemSearchLookUpEdit1.Buttons"))});
            this.repositoryItemSearchLookUpEdit1.DisplayMember = "ResourceType";
            this.repositoryItemSearchLookUpEdit1.Name = "repositoryItemSearchLookUpEdit1";
            this.repositoryItemSearchLookUpEdit1.PopupView = this.repositoryItemSearchLookUpEdit1View;
            this.repositoryItemSearchLookUpEdit1.ValueMember = "ResourceType";
            this.repositoryItemSearchLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.repositoryItemSearchLookUpEdit1View.Name = "repositoryItemSearchLookUpEdit1View";
            this.repositoryItemSearchLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.repositoryItemSearchLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            resources.ApplyResources(this.te_boxggpskey, "te_boxggpskey");
            this.te_boxggpskey.Name = "te_boxggpskey";
            this.te_boxggpskey.StyleController = this.tableLayoutPanel2ConvertedLayout;
            resources.ApplyResources(this.BoxDetailsMemoEdit, "BoxDetailsMemoEdit");
            this.BoxDetailsMemoEdit.Name = "BoxDetailsMemoEdit";
            this.BoxDetailsMemoEdit.Properties.LinesCount = 6;
            this.BoxDetailsMemoEdit.Properties.ReadOnly = true;
            this.BoxDetailsMemoEdit.Properties.WordWrap = false;
            this.BoxDetailsMemoEdit.StyleController = this.tableLayoutPanel2ConvertedLayout;
            this.BoxDetailsMemoEdit.Tag = "readonly";
            resources.ApplyResources(this.tsBox, "tsBox");
            this.tsBox.Name = "tsBox";
            this.tsBox.Properties.OffText = resources.GetString("tsBox.Properties.OffText");
            this.tsBox.Properties.OnText = resources.GetString("tsBox.Properties.OnText");
            this.tsBox.StyleController = this.tableLayoutPanel2ConvertedLayout;
            resources.ApplyResources(this.applyboxenable, "applyboxenable");
            this.applyboxenable.Name = "applyboxenable";
            this.applyboxenable.StyleController = this.tableLayoutPanel2ConvertedLayout;
            this.applyboxenable.Click += new System.EventHandler(this.applyboxenable_Click);
            resources.ApplyResources(this.reducedtax_areaLookUpEdit, "reducedtax_areaLookUpEdit");
            this.reducedtax_areaLookUpEdit.Name = "reducedtax_areaLookUpEdit";
            this.reducedtax_areaLookUpEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.reducedtax_areaLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton((ButtonPredefines)resources.GetObject("reducedtax_areaLookUpEdit.Properties.Buttons"))});
            this.reducedtax_areaLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("reducedtax_areaLookUpEdit.Properties.Columns"), resources.GetString("reducedtax_areaLookUpEdit.Properties.Columns1"), (int)resources.GetObject("reducedtax_areaLookUpEdit.Properties.Columns2"), (DevExpress.Utils.FormatType)resources.GetObject("reducedtax_areaLookUpEdit.Properties.Columns3"), resources.GetString("reducedtax_areaLookUpEdit.Properties.Columns4"), (bool)resources.GetObject("reducedtax_areaLookUpEdit.Properties.Columns5"), (DevExpress.Utils.HorzAlignment)resources.GetObject("reducedtax_areaLookUpEdit.Properties.Columns6"), (DevExpress.Data.ColumnSortOrder)resources.GetObject("reducedtax_areaLookUpEdit.Properties.Columns7"), (DevExpress.Utils.DefaultBoolean)resources.GetObject("reducedtax_areaLookUpEdit.Properties.Columns8"))});
            this.reducedtax_areaLookUpEdit.Properties.DisplayMember = "lval_name";
            this.reducedtax_areaLookUpEdit.Properties.ValueMember = "lval_code";
            this.reducedtax_areaLookUpEdit.StyleController = this.tableLayoutPanel2ConvertedLayout;
            resources.ApplyResources(this.cust_amkaTextEdit, "cust_amkaTextEdit");
            this.cust_amkaTextEdit.Name = "cust_amkaTextEdit";
            this.cust_amkaTextEdit.Properties.Appearance.Options.UseFont = true;
            this.cust_amkaTextEdit.StyleController = this.tableLayoutPanel2ConvertedLayout;
            resources.ApplyResources(this.cust_taxtypeSpinEdit, "cust_taxtypeSpinEdit");
            this.cust_taxtypeSpinEdit.Name = "cust_taxtypeSpinEdit";
            this.cust_taxtypeSpinEdit.Properties.Appearance.Options.UseFont = true;
            this.cust_taxtypeSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton((ButtonPredefines)resources.GetObject("cust_taxtypeSpinEdit.Properties.Buttons"))});
            this.cust_taxtypeSpinEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("cust_taxtypeSpinEdit.Properties.Columns"), resources.GetString("cust_taxtypeSpinEdit.Properties.Columns1"), (int)resources.GetObject("cust_taxtypeSpinEdit.Properties.Columns2"), (DevExpress.Utils.FormatType)resources.GetObject("cust_taxtypeSpinEdit.Properties.Columns3"), resources.GetString("cust_taxtypeSpinEdit.Properties.Columns4"), (bool)resources.GetObject("cust_taxtypeSpinEdit.Properties.Columns5"), (DevExpress.Utils.HorzAlignment)resources.GetObject("cust_taxtypeSpinEdit.Properties.Columns6"), (DevExpress.Data.ColumnSortOrder)resources.GetObject("cust_taxtypeSpinEdit.Properties.Columns7"), (DevExpress.Utils.DefaultBoolean)resources.GetObject("cust_taxtypeSpinEdit.Properties.Columns8"))});
            this.cust_taxtypeSpinEdit.Properties.HeaderClickMode = DevExpress.XtraEditors.Controls.HeaderClickMode.AutoSearch;
            this.cust_taxtypeSpinEdit.StyleController = this.tableLayoutPanel2ConvertedLayout;
            resources.ApplyResources(this.opt_dtaxSpinEdit, "opt_dtaxSpinEdit");
            this.opt_dtaxSpinEdit.Name = "opt_dtaxSpinEdit";
            this.opt_dtaxSpinEdit.Properties.Appearance.Options.UseFont = true;
            this.opt_dtaxSpinEdit.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.Red;
            this.opt_dtaxSpinEdit.Properties.AppearanceDisabled.BackColor2 = (System.Drawing.Color)resources.GetObject("opt_dtaxSpinEdit.Properties.AppearanceDisabled.BackColor2");
            this.opt_dtaxSpinEdit.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.opt_dtaxSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton()});
            this.opt_dtaxSpinEdit.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.opt_dtaxSpinEdit.Properties.Mask.EditMask = resources.GetString("opt_dtaxSpinEdit.Properties.Mask.EditMask");
            this.opt_dtaxSpinEdit.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("opt_dtaxSpinEdit.Properties.Mask.UseMaskAsDisplayFormat");
            this.opt_dtaxSpinEdit.StyleController = this.tableLayoutPanel2ConvertedLayout;
            resources.ApplyResources(this.opt_fpalookUpEdit, "opt_fpalookUpEdit");
            this.opt_fpalookUpEdit.Name = "opt_fpalookUpEdit";
            this.opt_fpalookUpEdit.Properties.Appearance.Options.UseFont = true;
            this.opt_fpalookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton((ButtonPredefines)resources.GetObject("opt_fpalookUpEdit.Properties.Buttons"))});
            this.opt_fpalookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("opt_fpalookUpEdit.Properties.Columns"), resources.GetString("opt_fpalookUpEdit.Properties.Columns1"), (int)resources.GetObject("opt_fpalookUpEdit.Properties.Columns2"), (DevExpress.Utils.FormatType)resources.GetObject("opt_fpalookUpEdit.Properties.Columns3"), resources.GetString("opt_fpalookUpEdit.Properties.Columns4"), (bool)resources.GetObject("opt_fpalookUpEdit.Properties.Columns5"), (DevExpress.Utils.HorzAlignment)resources.GetObject("opt_fpalookUpEdit.Properties.Columns6"), (DevExpress.Data.ColumnSortOrder)resources.GetObject("opt_fpalookUpEdit.Properties.Columns7"), (DevExpress.Utils.DefaultBoolean)resources.GetObject("opt_fpalookUpEdit.Properties.Columns8"))});
            this.opt_fpalookUpEdit.Properties.DisplayFormat.FormatString = "0.##%";
            this.opt_fpalookUpEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.opt_fpalookUpEdit.Properties.DisplayMember = "fpa_value";
            this.opt_fpalookUpEdit.Properties.EditFormat.FormatString = "0%";
            this.opt_fpalookUpEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.opt_fpalookUpEdit.Properties.ValueMember = "fpa_code";
            this.opt_fpalookUpEdit.StyleController = this.tableLayoutPanel2ConvertedLayout;
            this.opt_fpalookUpEdit.EditValueChanged += new System.EventHandler(this.opt_fpalookUpEdit_EditValueChanged);
            resources.ApplyResources(this.BoxDetailsButton, "BoxDetailsButton");
            this.BoxDetailsButton.Name = "BoxDetailsButton";
            this.BoxDetailsButton.StyleController = this.tableLayoutPanel2ConvertedLayout;
            this.BoxDetailsButton.Click += new System.EventHandler(this.simpleButton1_Click);
            resources.ApplyResources(this.te_invitem_salesprefix, "te_invitem_salesprefix");
            this.te_invitem_salesprefix.Name = "te_invitem_salesprefix";
            this.te_invitem_salesprefix.StyleController = this.tableLayoutPanel2ConvertedLayout;
            resources.ApplyResources(this.te_invitem_purchprefix, "te_invitem_purchprefix");
            this.te_invitem_purchprefix.Name = "te_invitem_purchprefix";
            this.te_invitem_purchprefix.StyleController = this.tableLayoutPanel2ConvertedLayout;
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcgBoxSign,
            this.layoutControlGroup4,
            this.lcg_resources,
            this.layoutControlGroup5,
            this.lcg_inventory,
            this.lcg_mydataprovider,
            this.lcg_posmanagers,
            this.simpleSeparator2,
            lcg_inv_comments});
            this.layoutControlGroup2.Name = "Root";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutControlGroup2.Size = new System.Drawing.Size(963, 696);
            resources.ApplyResources(this.lcgBoxSign, "lcgBoxSign");
            this.lcgBoxSign.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem1,
            this.layoutControlItem4,
            this.BoxDetailsButtonitem,
            this.layoutControlItem8});
            this.lcgBoxSign.Location = new System.Drawing.Point(0, 610);
            this.lcgBoxSign.Name = "lcgBoxSign";
            this.lcgBoxSign.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lcgBoxSign.Size = new System.Drawing.Size(957, 80);
            this.lcgBoxSign.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.layoutControlItem2.BestFitWeight = 50;
            this.layoutControlItem2.Control = this.tsBox;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(0, 44);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(153, 44);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(343, 44);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(202, 13);
            this.layoutControlItem1.Control = this.BoxDetailsMemoEdit;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 44);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(153, 5);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(343, 5);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(202, 13);
            this.layoutControlItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.layoutControlItem4.Control = this.applyboxenable;
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.ImageOptions.Alignment = System.Drawing.ContentAlignment.BottomLeft;
            this.layoutControlItem4.Location = new System.Drawing.Point(343, 44);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(109, 5);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(244, 5);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            this.layoutControlItem4.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.BoxDetailsButtonitem.Control = this.BoxDetailsButton;
            resources.ApplyResources(this.BoxDetailsButtonitem, "BoxDetailsButtonitem");
            this.BoxDetailsButtonitem.Location = new System.Drawing.Point(587, 44);
            this.BoxDetailsButtonitem.MinSize = new System.Drawing.Size(161, 5);
            this.BoxDetailsButtonitem.Name = "BoxDetailsButtonitem";
            this.BoxDetailsButtonitem.Size = new System.Drawing.Size(360, 5);
            this.BoxDetailsButtonitem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.BoxDetailsButtonitem.TextSize = new System.Drawing.Size(0, 0);
            this.BoxDetailsButtonitem.TextVisible = false;
            this.BoxDetailsButtonitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.layoutControlItem8.Control = this.te_boxggpskey;
            this.layoutControlItem8.Location = new System.Drawing.Point(343, 0);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(604, 44);
            resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
            this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(202, 13);
            this.layoutControlItem8.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.cust_taxtype,
            this.opt_fpa,
            this.cust_reducedtax_area,
            this.opt_dtax,
            this.li_withheldcategory,
            this.cust_amka,
            this.li_vatexemption});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 327);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Size = new System.Drawing.Size(444, 215);
            resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
            this.cust_taxtype.Control = this.cust_taxtypeSpinEdit;
            resources.ApplyResources(this.cust_taxtype, "cust_taxtype");
            this.cust_taxtype.Location = new System.Drawing.Point(0, 0);
            this.cust_taxtype.MaxSize = new System.Drawing.Size(0, 24);
            this.cust_taxtype.MinSize = new System.Drawing.Size(259, 24);
            this.cust_taxtype.Name = "cust_taxtype";
            this.cust_taxtype.Size = new System.Drawing.Size(420, 24);
            this.cust_taxtype.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.cust_taxtype.TextSize = new System.Drawing.Size(202, 13);
            this.opt_fpa.Control = this.opt_fpalookUpEdit;
            resources.ApplyResources(this.opt_fpa, "opt_fpa");
            this.opt_fpa.Location = new System.Drawing.Point(0, 24);
            this.opt_fpa.MaxSize = new System.Drawing.Size(0, 24);
            this.opt_fpa.MinSize = new System.Drawing.Size(259, 24);
            this.opt_fpa.Name = "opt_fpa";
            this.opt_fpa.Size = new System.Drawing.Size(420, 24);
            this.opt_fpa.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.opt_fpa.TextSize = new System.Drawing.Size(202, 13);
            this.cust_reducedtax_area.Control = this.reducedtax_areaLookUpEdit;
            resources.ApplyResources(this.cust_reducedtax_area, "cust_reducedtax_area");
            this.cust_reducedtax_area.Location = new System.Drawing.Point(0, 145);
            this.cust_reducedtax_area.MaxSize = new System.Drawing.Size(0, 25);
            this.cust_reducedtax_area.MinSize = new System.Drawing.Size(259, 25);
            this.cust_reducedtax_area.Name = "cust_reducedtax_area";
            this.cust_reducedtax_area.Size = new System.Drawing.Size(420, 25);
            this.cust_reducedtax_area.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.cust_reducedtax_area.TextSize = new System.Drawing.Size(202, 13);
            this.opt_dtax.Control = this.opt_dtaxSpinEdit;
            resources.ApplyResources(this.opt_dtax, "opt_dtax");
            this.opt_dtax.Location = new System.Drawing.Point(0, 121);
            this.opt_dtax.MaxSize = new System.Drawing.Size(0, 24);
            this.opt_dtax.MinSize = new System.Drawing.Size(259, 24);
            this.opt_dtax.Name = "opt_dtax";
            this.opt_dtax.Size = new System.Drawing.Size(420, 24);
            this.opt_dtax.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.opt_dtax.TextSize = new System.Drawing.Size(202, 13);
            this.li_withheldcategory.Control = this.tle_withheldcategory;
            this.li_withheldcategory.Location = new System.Drawing.Point(0, 72);
            this.li_withheldcategory.MaxSize = new System.Drawing.Size(0, 24);
            this.li_withheldcategory.MinSize = new System.Drawing.Size(259, 24);
            this.li_withheldcategory.Name = "li_withheldcategory";
            this.li_withheldcategory.Size = new System.Drawing.Size(420, 24);
            this.li_withheldcategory.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.li_withheldcategory, "li_withheldcategory");
            this.li_withheldcategory.TextSize = new System.Drawing.Size(202, 13);
            this.cust_amka.Control = this.cust_amkaTextEdit;
            resources.ApplyResources(this.cust_amka, "cust_amka");
            this.cust_amka.Location = new System.Drawing.Point(0, 96);
            this.cust_amka.MaxSize = new System.Drawing.Size(0, 25);
            this.cust_amka.MinSize = new System.Drawing.Size(259, 25);
            this.cust_amka.Name = "cust_amka";
            this.cust_amka.Size = new System.Drawing.Size(420, 25);
            this.cust_amka.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.cust_amka.TextSize = new System.Drawing.Size(202, 13);
            this.li_vatexemption.Control = this.tle_vatexemption;
            this.li_vatexemption.Location = new System.Drawing.Point(0, 48);
            this.li_vatexemption.Name = "li_vatexemption";
            this.li_vatexemption.Size = new System.Drawing.Size(420, 24);
            resources.ApplyResources(this.li_vatexemption, "li_vatexemption");
            this.li_vatexemption.TextSize = new System.Drawing.Size(202, 13);
            resources.ApplyResources(this.lcg_resources, "lcg_resources");
            this.lcg_resources.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem18});
            this.lcg_resources.Location = new System.Drawing.Point(0, 555);
            this.lcg_resources.Name = "lcg_resources";
            this.lcg_resources.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lcg_resources.Size = new System.Drawing.Size(444, 55);
            this.layoutControlItem18.Control = this.tlResources;
            this.layoutControlItem18.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem18.MinSize = new System.Drawing.Size(104, 24);
            this.layoutControlItem18.Name = "layoutControlItem18";
            this.layoutControlItem18.Size = new System.Drawing.Size(434, 24);
            this.layoutControlItem18.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem18.TextVisible = false;
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lci_mydata_graceperiod,
            this.li_mydata_credentials_button,
            this.li_mydata_credentials,
            this.layoutControlItem3});
            this.layoutControlGroup5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup5.Name = "layoutControlGroup5";
            this.layoutControlGroup5.Size = new System.Drawing.Size(444, 117);
            resources.ApplyResources(this.layoutControlGroup5, "layoutControlGroup5");
            this.lci_mydata_graceperiod.Control = this.lue_mydata_graceperiod;
            this.lci_mydata_graceperiod.Location = new System.Drawing.Point(0, 24);
            this.lci_mydata_graceperiod.MaxSize = new System.Drawing.Size(0, 24);
            this.lci_mydata_graceperiod.MinSize = new System.Drawing.Size(259, 24);
            this.lci_mydata_graceperiod.Name = "lci_mydata_graceperiod";
            this.lci_mydata_graceperiod.Size = new System.Drawing.Size(420, 24);
            this.lci_mydata_graceperiod.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.lci_mydata_graceperiod, "lci_mydata_graceperiod");
            this.lci_mydata_graceperiod.TextSize = new System.Drawing.Size(202, 13);
            this.li_mydata_credentials_button.Control = this.sb_mydata_credentials;
            this.li_mydata_credentials_button.Location = new System.Drawing.Point(337, 0);
            this.li_mydata_credentials_button.MaxSize = new System.Drawing.Size(83, 24);
            this.li_mydata_credentials_button.MinSize = new System.Drawing.Size(83, 24);
            this.li_mydata_credentials_button.Name = "li_mydata_credentials_button";
            this.li_mydata_credentials_button.Size = new System.Drawing.Size(83, 24);
            this.li_mydata_credentials_button.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.li_mydata_credentials_button.TextSize = new System.Drawing.Size(0, 0);
            this.li_mydata_credentials_button.TextVisible = false;
            this.li_mydata_credentials.Control = this.lue_mydata_credentials;
            this.li_mydata_credentials.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.li_mydata_credentials.Location = new System.Drawing.Point(0, 0);
            this.li_mydata_credentials.MaxSize = new System.Drawing.Size(0, 24);
            this.li_mydata_credentials.MinSize = new System.Drawing.Size(259, 24);
            this.li_mydata_credentials.Name = "li_mydata_credentials";
            this.li_mydata_credentials.Size = new System.Drawing.Size(337, 24);
            this.li_mydata_credentials.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.li_mydata_credentials, "li_mydata_credentials");
            this.li_mydata_credentials.TextSize = new System.Drawing.Size(202, 13);
            this.layoutControlItem3.Control = this.ts_record_otheramountvat;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(0, 24);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(288, 24);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(420, 24);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.TextSize = new System.Drawing.Size(202, 13);
            this.lcg_inventory.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lci_invperiodresolution,
            this.lci_invitem_salesprefix,
            this.lci_invitem_purchprefix,
            this.sli_invitem_codename_prefix});
            this.lcg_inventory.Location = new System.Drawing.Point(0, 234);
            this.lcg_inventory.Name = "lcg_inventory";
            this.lcg_inventory.Size = new System.Drawing.Size(444, 93);
            resources.ApplyResources(this.lcg_inventory, "lcg_inventory");
            this.lci_invperiodresolution.Control = this.lue_invperiodresolution;
            this.lci_invperiodresolution.Location = new System.Drawing.Point(0, 0);
            this.lci_invperiodresolution.Name = "lci_invperiodresolution";
            this.lci_invperiodresolution.Size = new System.Drawing.Size(420, 24);
            resources.ApplyResources(this.lci_invperiodresolution, "lci_invperiodresolution");
            this.lci_invperiodresolution.TextSize = new System.Drawing.Size(202, 13);
            this.lci_invitem_salesprefix.Control = this.te_invitem_salesprefix;
            this.lci_invitem_salesprefix.Location = new System.Drawing.Point(217, 24);
            this.lci_invitem_salesprefix.Name = "lci_invitem_salesprefix";
            this.lci_invitem_salesprefix.Size = new System.Drawing.Size(108, 24);
            resources.ApplyResources(this.lci_invitem_salesprefix, "lci_invitem_salesprefix");
            this.lci_invitem_salesprefix.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lci_invitem_salesprefix.TextSize = new System.Drawing.Size(52, 13);
            this.lci_invitem_salesprefix.TextToControlDistance = 2;
            this.lci_invitem_purchprefix.Control = this.te_invitem_purchprefix;
            this.lci_invitem_purchprefix.Location = new System.Drawing.Point(325, 24);
            this.lci_invitem_purchprefix.Name = "lci_invitem_purchprefix";
            this.lci_invitem_purchprefix.Size = new System.Drawing.Size(95, 24);
            resources.ApplyResources(this.lci_invitem_purchprefix, "lci_invitem_purchprefix");
            this.lci_invitem_purchprefix.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lci_invitem_purchprefix.TextSize = new System.Drawing.Size(39, 13);
            this.lci_invitem_purchprefix.TextToControlDistance = 2;
            this.sli_invitem_codename_prefix.AllowHotTrack = false;
            this.sli_invitem_codename_prefix.Location = new System.Drawing.Point(0, 24);
            this.sli_invitem_codename_prefix.MaxSize = new System.Drawing.Size(217, 17);
            this.sli_invitem_codename_prefix.MinSize = new System.Drawing.Size(217, 17);
            this.sli_invitem_codename_prefix.Name = "sli_invitem_codename_prefix";
            this.sli_invitem_codename_prefix.Size = new System.Drawing.Size(217, 24);
            this.sli_invitem_codename_prefix.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.sli_invitem_codename_prefix, "sli_invitem_codename_prefix");
            this.sli_invitem_codename_prefix.TextSize = new System.Drawing.Size(202, 13);
            resources.ApplyResources(this.lcg_mydataprovider, "lcg_mydataprovider");
            this.lcg_mydataprovider.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lci_prov_sendmethod,
            this.lci_prov_credentials,
            this.li_prov_credentials_button,
            this.lci_providers});
            this.lcg_mydataprovider.Location = new System.Drawing.Point(0, 117);
            this.lcg_mydataprovider.Name = "lcg_mydataprovider";
            this.lcg_mydataprovider.Size = new System.Drawing.Size(444, 117);
            this.lci_prov_sendmethod.Control = this.lue_prov_sendmethod;
            this.lci_prov_sendmethod.Location = new System.Drawing.Point(0, 48);
            this.lci_prov_sendmethod.Name = "lci_prov_sendmethod";
            this.lci_prov_sendmethod.Size = new System.Drawing.Size(420, 24);
            resources.ApplyResources(this.lci_prov_sendmethod, "lci_prov_sendmethod");
            this.lci_prov_sendmethod.TextSize = new System.Drawing.Size(202, 13);
            this.lci_prov_credentials.Control = this.lue_prov_credentials;
            this.lci_prov_credentials.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.lci_prov_credentials.Location = new System.Drawing.Point(0, 24);
            this.lci_prov_credentials.Name = "lci_prov_credentials";
            this.lci_prov_credentials.Size = new System.Drawing.Size(337, 24);
            resources.ApplyResources(this.lci_prov_credentials, "lci_prov_credentials");
            this.lci_prov_credentials.TextSize = new System.Drawing.Size(202, 13);
            this.li_prov_credentials_button.Control = this.sb_prov_credentials;
            this.li_prov_credentials_button.Location = new System.Drawing.Point(337, 24);
            this.li_prov_credentials_button.MaxSize = new System.Drawing.Size(83, 24);
            this.li_prov_credentials_button.MinSize = new System.Drawing.Size(83, 24);
            this.li_prov_credentials_button.Name = "li_prov_credentials_button";
            this.li_prov_credentials_button.Size = new System.Drawing.Size(83, 24);
            this.li_prov_credentials_button.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.li_prov_credentials_button.TextSize = new System.Drawing.Size(0, 0);
            this.li_prov_credentials_button.TextVisible = false;
            this.lci_providers.Control = this.lu_providers;
            this.lci_providers.Location = new System.Drawing.Point(0, 0);
            this.lci_providers.Name = "lci_ecos";
            this.lci_providers.Size = new System.Drawing.Size(420, 24);
            resources.ApplyResources(this.lci_providers, "lci_ecos");
            this.lci_providers.TextSize = new System.Drawing.Size(202, 13);
            resources.ApplyResources(buttonImageOptions1, "buttonImageOptions1");
            buttonImageOptions1.SvgImageSize = new System.Drawing.Size(16, 16);
            this.lcg_posmanagers.CustomHeaderButtons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
            new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton(resources.GetString("lcg_posmanagers.CustomHeaderButtons"), (bool)resources.GetObject("lcg_posmanagers.CustomHeaderButtons1"), buttonImageOptions1, (DevExpress.XtraBars.Docking2010.ButtonStyle)resources.GetObject("lcg_posmanagers.CustomHeaderButtons2"), resources.GetString("lcg_posmanagers.CustomHeaderButtons3"), (int)resources.GetObject("lcg_posmanagers.CustomHeaderButtons4"), (bool)resources.GetObject("lcg_posmanagers.CustomHeaderButtons5"), (DevExpress.Utils.SuperToolTip)resources.GetObject("lcg_posmanagers.CustomHeaderButtons6"), (bool)resources.GetObject("lcg_posmanagers.CustomHeaderButtons7"), (bool)resources.GetObject("lcg_posmanagers.CustomHeaderButtons8"), (bool)resources.GetObject("lcg_posmanagers.CustomHeaderButtons9"), resources.GetString("lcg_posmanagers.CustomHeaderButtons10"), (int)resources.GetObject("lcg_posmanagers.CustomHeaderButtons11"))});
            this.lcg_posmanagers.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.AfterText;
            this.lcg_posmanagers.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem22});
            this.lcg_posmanagers.Location = new System.Drawing.Point(444, 0);
            this.lcg_posmanagers.Name = "lcg_posmanagers";
            this.lcg_posmanagers.Size = new System.Drawing.Size(513, 542);
            resources.ApplyResources(this.lcg_posmanagers, "lcg_posmanagers");
            this.layoutControlItem22.Control = this.gc_posmanagers;
            this.layoutControlItem22.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem22.Name = "layoutControlItem22";
            this.layoutControlItem22.Size = new System.Drawing.Size(489, 497);
            this.layoutControlItem22.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem22.TextVisible = false;
            this.simpleSeparator2.AllowHotTrack = false;
            resources.ApplyResources(this.simpleSeparator2, "simpleSeparator2");
            this.simpleSeparator2.Location = new System.Drawing.Point(0, 542);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new System.Drawing.Size(957, 13);
            this.simpleSeparator2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.simpleSeparator2.Spacing = new DevExpress.XtraLayout.Utils.Padding(6, 6, 6, 6);
        }
    }
}
