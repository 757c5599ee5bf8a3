using System;
using DevExpress.XtraTreeList.Columns;

namespace DaltaVio.Mod.Invoices
{
  public partial class InvoiceItemExtra : DevExpress.XtraGrid.Views.Grid.EditFormUserControl
  {
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
      this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
      this.toggle_novat = new DevExpress.XtraEditors.ToggleSwitch();
      this.se_invt_extraamounttotalvat = new DevExpress.XtraEditors.SpinEdit();
      this.tle_vatexemptioncategory = new DevExpress.XtraEditors.TreeListLookUpEdit();
      this.treeList4 = new DevExpress.XtraTreeList.TreeList();
      this.tlc_vatexemptioncategory_mydatacode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.tlc_vatexemptioncategory_name = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.repositoryItemMemoEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
      this.se_net = new DevExpress.XtraEditors.SpinEdit();
      this.te_deductionsAmount = new DevExpress.XtraEditors.SpinEdit();
      this.te_withheldAmount = new DevExpress.XtraEditors.SpinEdit();
      this.te_feesAmount = new DevExpress.XtraEditors.SpinEdit();
      this.te_otherTaxesAmount = new DevExpress.XtraEditors.SpinEdit();
      this.tle_withheldPercentCategory = new DevExpress.XtraEditors.TreeListLookUpEdit();
      this.treeListLookUpEdit1TreeList = new DevExpress.XtraTreeList.TreeList();
      this.tlc_withheld_mydatacode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.tlc_withheld_name = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.repositoryItemMemoEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
      this.tlc_withheld_value = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
      this.tle_feesPercentCategory = new DevExpress.XtraEditors.TreeListLookUpEdit();
      this.treeList1 = new DevExpress.XtraTreeList.TreeList();
      this.tlc_fees_mydatacode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.tlc_fees_name = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.repositoryItemMemoEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
      this.tlc_fees_value = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.repositoryItemHypertextLabel1 = new DevExpress.XtraEditors.Repository.RepositoryItemHypertextLabel();
      this.tle_otherTaxesPercentCategory = new DevExpress.XtraEditors.TreeListLookUpEdit();
      this.treeList2 = new DevExpress.XtraTreeList.TreeList();
      this.tlc_othertaxes_mydatacode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.tlc_othertaxes_name = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.repositoryItemMemoEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
      this.tlc_othertaxes_value = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.tle_stampDutyPercentCategory = new DevExpress.XtraEditors.TreeListLookUpEdit();
      this.treeList3 = new DevExpress.XtraTreeList.TreeList();
      this.tlc_stumpduty_mydatacode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.tlc_stumpduty_name = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.tlc_stumpduty_value = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.me_invt_desc = new DevExpress.XtraEditors.MemoEdit();
      this.se_quantity_dec = new DevExpress.XtraEditors.SpinEdit();
      this.se_invt_uvalue = new DevExpress.XtraEditors.SpinEdit();
      this.se_invt_discount = new DevExpress.XtraEditors.SpinEdit();
      this.te_invt_tax = new DevExpress.XtraEditors.TextEdit();
      this.se_invt_total = new DevExpress.XtraEditors.SpinEdit();
      this.se_invt_withheldamountfinal = new DevExpress.XtraEditors.SpinEdit();
      this.te_item_codename = new DevExpress.XtraEditors.TextEdit();
      this.se_vat_amount = new DevExpress.XtraEditors.SpinEdit();
      this.se_invt_extraamountfinal = new DevExpress.XtraEditors.SpinEdit();
      this.te_icat_path = new DevExpress.XtraEditors.ButtonEdit();
      this.svgImageCollection1 = new DevExpress.Utils.SvgImageCollection(this.components);
      this.icb_deductions_entity = new DevExpress.XtraEditors.ImageComboBoxEdit();
      this.icb_withheld_entity = new DevExpress.XtraEditors.ImageComboBoxEdit();
      this.icb_extraamountfinal_entity = new DevExpress.XtraEditors.ImageComboBoxEdit();
      this.icb_extraamounttotalvat_entity = new DevExpress.XtraEditors.ImageComboBoxEdit();
      this.te_stampDutyAmount = new DevExpress.XtraEditors.SpinEdit();
      this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
      this.lcg_feespercentcategory = new DevExpress.XtraLayout.LayoutControlGroup();
      this.li_feesPercentCategory = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_feesAmount = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_otherTaxesPercentCategory = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_otherTaxesAmount = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_stampDutyPercentCategory = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.li_stampDutyAmount = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.lcg_withheldcategory = new DevExpress.XtraLayout.LayoutControlGroup();
      this.li_withheldPercentCategory = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_withheldAmount = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.li_invt_quantity_dec = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_invt_uvalue = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_invt_total = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_invt_discount = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_vat_amount = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_invt_net = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.li_icat_path = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_invt_desc = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_item_code = new DevExpress.XtraLayout.LayoutControlItem();
      this.lcg_totalextraamounts = new DevExpress.XtraLayout.LayoutControlGroup();
      this.li_extraamountsfinal = new DevExpress.XtraLayout.LayoutControlItem();
      this.lci_deductionsamount = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_extraamounttotalvat = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_deductions_entity = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_withheldamountfinal = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_deductionsamount_label = new DevExpress.XtraLayout.SimpleLabelItem();
      this.li_withheldamount_entity = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_withheldamountfinal_label = new DevExpress.XtraLayout.SimpleLabelItem();
      this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_extraamountsfinal_label = new DevExpress.XtraLayout.SimpleLabelItem();
      this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
      this.li_extraamounttotalvat_label = new DevExpress.XtraLayout.SimpleLabelItem();
      this.lcg_vatcategory = new DevExpress.XtraLayout.LayoutControlGroup();
      this.li_invt_tax = new DevExpress.XtraLayout.LayoutControlItem();
      this.lci_vatExemptionCategory = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
      this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
      this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.tlc_fees_inclvat = new TreeListColumn();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
      this.layoutControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.toggle_novat.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_invt_extraamounttotalvat.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tle_vatexemptioncategory.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.treeList4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_net.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.te_deductionsAmount.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.te_withheldAmount.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.te_feesAmount.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.te_otherTaxesAmount.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tle_withheldPercentCategory.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.treeListLookUpEdit1TreeList)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tle_feesPercentCategory.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHypertextLabel1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tle_otherTaxesPercentCategory.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.treeList2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tle_stampDutyPercentCategory.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.treeList3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.me_invt_desc.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_quantity_dec.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_invt_uvalue.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_invt_discount.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.te_invt_tax.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_invt_total.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_invt_withheldamountfinal.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.te_item_codename.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_vat_amount.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_invt_extraamountfinal.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.te_icat_path.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.icb_deductions_entity.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.icb_withheld_entity.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.icb_extraamountfinal_entity.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.icb_extraamounttotalvat_entity.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.te_stampDutyAmount.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcg_feespercentcategory)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_feesPercentCategory)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_feesAmount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_otherTaxesPercentCategory)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_otherTaxesAmount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_stampDutyPercentCategory)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_stampDutyAmount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcg_withheldcategory)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_withheldPercentCategory)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_withheldAmount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_invt_quantity_dec)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_invt_uvalue)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_invt_total)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_invt_discount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_vat_amount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_invt_net)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_icat_path)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_invt_desc)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_item_code)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcg_totalextraamounts)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_extraamountsfinal)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lci_deductionsamount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_extraamounttotalvat)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_deductions_entity)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_withheldamountfinal)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_deductionsamount_label)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_withheldamount_entity)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_withheldamountfinal_label)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_extraamountsfinal_label)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_extraamounttotalvat_label)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcg_vatcategory)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_invt_tax)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lci_vatExemptionCategory)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
      this.SuspendLayout();
      // 
      // layoutControl1
      // 
      this.SetBoundPropertyName(this.layoutControl1, "");
      this.layoutControl1.Controls.Add(this.toggle_novat);
      this.layoutControl1.Controls.Add(this.se_invt_extraamounttotalvat);
      this.layoutControl1.Controls.Add(this.tle_vatexemptioncategory);
      this.layoutControl1.Controls.Add(this.se_net);
      this.layoutControl1.Controls.Add(this.te_deductionsAmount);
      this.layoutControl1.Controls.Add(this.te_withheldAmount);
      this.layoutControl1.Controls.Add(this.te_feesAmount);
      this.layoutControl1.Controls.Add(this.te_otherTaxesAmount);
      this.layoutControl1.Controls.Add(this.tle_withheldPercentCategory);
      this.layoutControl1.Controls.Add(this.tle_feesPercentCategory);
      this.layoutControl1.Controls.Add(this.tle_otherTaxesPercentCategory);
      this.layoutControl1.Controls.Add(this.tle_stampDutyPercentCategory);
      this.layoutControl1.Controls.Add(this.me_invt_desc);
      this.layoutControl1.Controls.Add(this.se_quantity_dec);
      this.layoutControl1.Controls.Add(this.se_invt_uvalue);
      this.layoutControl1.Controls.Add(this.se_invt_discount);
      this.layoutControl1.Controls.Add(this.te_invt_tax);
      this.layoutControl1.Controls.Add(this.se_invt_total);
      this.layoutControl1.Controls.Add(this.se_invt_withheldamountfinal);
      this.layoutControl1.Controls.Add(this.te_item_codename);
      this.layoutControl1.Controls.Add(this.se_vat_amount);
      this.layoutControl1.Controls.Add(this.se_invt_extraamountfinal);
      this.layoutControl1.Controls.Add(this.te_icat_path);
      this.layoutControl1.Controls.Add(this.icb_deductions_entity);
      this.layoutControl1.Controls.Add(this.icb_withheld_entity);
      this.layoutControl1.Controls.Add(this.icb_extraamountfinal_entity);
      this.layoutControl1.Controls.Add(this.icb_extraamounttotalvat_entity);
      this.layoutControl1.Controls.Add(this.te_stampDutyAmount);
      this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.layoutControl1.Location = new System.Drawing.Point(0, 0);
      this.layoutControl1.Name = "layoutControl1";
      this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1044, 336, 650, 400);
      this.layoutControl1.Root = this.Root;
      this.layoutControl1.Size = new System.Drawing.Size(800, 383);
      this.layoutControl1.TabIndex = 0;
      this.layoutControl1.Text = "layoutControl1";
      // 
      // toggle_novat
      // 
      this.SetBoundPropertyName(this.toggle_novat, "");
      this.toggle_novat.Location = new System.Drawing.Point(244, 198);
      this.toggle_novat.Name = "toggle_novat";
      this.toggle_novat.Properties.AutoWidth = true;
      this.toggle_novat.Properties.ContentAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.toggle_novat.Properties.OffText = "";
      this.toggle_novat.Properties.OnText = "On";
      this.toggle_novat.Size = new System.Drawing.Size(67, 18);
      this.toggle_novat.StyleController = this.layoutControl1;
      this.toggle_novat.TabIndex = 25;
      // 
      // se_invt_extraamounttotalvat
      // 
      this.SetBoundPropertyName(this.se_invt_extraamounttotalvat, "");
      this.se_invt_extraamounttotalvat.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.se_invt_extraamounttotalvat.Location = new System.Drawing.Point(491, 289);
      this.se_invt_extraamounttotalvat.Name = "se_invt_extraamounttotalvat";
      this.se_invt_extraamounttotalvat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.se_invt_extraamounttotalvat.Size = new System.Drawing.Size(300, 20);
      this.se_invt_extraamounttotalvat.StyleController = this.layoutControl1;
      this.se_invt_extraamounttotalvat.TabIndex = 23;
      // 
      // tle_vatexemptioncategory
      // 
      this.SetBoundPropertyName(this.tle_vatexemptioncategory, "");
      this.tle_vatexemptioncategory.EditValue = "";
      this.tle_vatexemptioncategory.Location = new System.Drawing.Point(78, 198);
      this.tle_vatexemptioncategory.Name = "tle_vatexemptioncategory";
      this.tle_vatexemptioncategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.tle_vatexemptioncategory.Properties.TreeList = this.treeList4;
      this.tle_vatexemptioncategory.Size = new System.Drawing.Size(162, 20);
      this.tle_vatexemptioncategory.StyleController = this.layoutControl1;
      this.tle_vatexemptioncategory.TabIndex = 22;
      this.tle_vatexemptioncategory.CustomDisplayText += lu_PercentCategory_CustomDisplayText;
      // 
      // treeList4
      // 
      this.SetBoundPropertyName(this.treeList4, "");
      this.treeList4.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlc_vatexemptioncategory_mydatacode,
            this.tlc_vatexemptioncategory_name});
      this.treeList4.Location = new System.Drawing.Point(0, 0);
      this.treeList4.Name = "treeList4";
      this.treeList4.OptionsView.ShowIndentAsRowStyle = true;
      this.treeList4.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit5});
      this.treeList4.Size = new System.Drawing.Size(400, 200);
      this.treeList4.TabIndex = 0;
      // 
      // tlc_vatexemptioncategory_mydatacode
      // 
      this.tlc_vatexemptioncategory_mydatacode.AppearanceHeader.Options.UseTextOptions = true;
      this.tlc_vatexemptioncategory_mydatacode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.tlc_vatexemptioncategory_mydatacode.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.tlc_vatexemptioncategory_mydatacode.Caption = "#";
      this.tlc_vatexemptioncategory_mydatacode.FieldName = "MyDataCode";
      this.tlc_vatexemptioncategory_mydatacode.MaxWidth = 30;
      this.tlc_vatexemptioncategory_mydatacode.MinWidth = 30;
      this.tlc_vatexemptioncategory_mydatacode.Name = "tlc_vatexemptioncategory_mydatacode";
      this.tlc_vatexemptioncategory_mydatacode.OptionsColumn.FixedWidth = true;
      this.tlc_vatexemptioncategory_mydatacode.Visible = true;
      this.tlc_vatexemptioncategory_mydatacode.VisibleIndex = 0;
      this.tlc_vatexemptioncategory_mydatacode.Width = 30;
      // 
      // tlc_vatexemptioncategory_name
      // 
      this.tlc_vatexemptioncategory_name.Caption = "Κατηγορία";
      this.tlc_vatexemptioncategory_name.ColumnEdit = this.repositoryItemMemoEdit5;
      this.tlc_vatexemptioncategory_name.FieldName = "Name";
      this.tlc_vatexemptioncategory_name.Name = "tlc_vatexemptioncategory_name";
      this.tlc_vatexemptioncategory_name.Visible = true;
      this.tlc_vatexemptioncategory_name.VisibleIndex = 1;
      this.tlc_vatexemptioncategory_name.Width = 241;
      // 
      // repositoryItemMemoEdit5
      // 
      this.repositoryItemMemoEdit5.Name = "repositoryItemMemoEdit5";
      // 
      // se_net
      // 
      this.SetBoundPropertyName(this.se_net, "");
      this.se_net.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.se_net.Location = new System.Drawing.Point(259, 289);
      this.se_net.Name = "se_net";
      this.se_net.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.se_net.Size = new System.Drawing.Size(76, 20);
      this.se_net.StyleController = this.layoutControl1;
      this.se_net.TabIndex = 9;
      // 
      // te_deductionsAmount
      // 
      this.SetBoundPropertyName(this.te_deductionsAmount, "");
      this.te_deductionsAmount.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.te_deductionsAmount.Location = new System.Drawing.Point(491, 337);
      this.te_deductionsAmount.Name = "te_deductionsAmount";
      this.te_deductionsAmount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.te_deductionsAmount.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
      this.te_deductionsAmount.Properties.Mask.EditMask = "#########,##0.00### $";
      this.te_deductionsAmount.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.te_deductionsAmount.Size = new System.Drawing.Size(300, 20);
      this.te_deductionsAmount.StyleController = this.layoutControl1;
      this.te_deductionsAmount.TabIndex = 8;
      // 
      // te_withheldAmount
      // 
      this.SetBoundPropertyName(this.te_withheldAmount, "");
      this.te_withheldAmount.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.te_withheldAmount.Location = new System.Drawing.Point(695, 199);
      this.te_withheldAmount.Name = "te_withheldAmount";
      this.te_withheldAmount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.te_withheldAmount.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
      this.te_withheldAmount.Properties.Mask.EditMask = "#########,##0.00### $";
      this.te_withheldAmount.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.te_withheldAmount.Size = new System.Drawing.Size(96, 20);
      this.te_withheldAmount.StyleController = this.layoutControl1;
      this.te_withheldAmount.TabIndex = 4;
      // 
      // te_feesAmount
      // 
      this.SetBoundPropertyName(this.te_feesAmount, "");
      this.te_feesAmount.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.te_feesAmount.Location = new System.Drawing.Point(695, 46);
      this.te_feesAmount.Name = "te_feesAmount";
      this.te_feesAmount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.te_feesAmount.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
      this.te_feesAmount.Properties.Mask.EditMask = "#########,##0.00### $";
      this.te_feesAmount.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.te_feesAmount.Size = new System.Drawing.Size(96, 20);
      this.te_feesAmount.StyleController = this.layoutControl1;
      this.te_feesAmount.TabIndex = 5;
      // 
      // te_otherTaxesAmount
      // 
      this.SetBoundPropertyName(this.te_otherTaxesAmount, "");
      this.te_otherTaxesAmount.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.te_otherTaxesAmount.Location = new System.Drawing.Point(695, 87);
      this.te_otherTaxesAmount.Name = "te_otherTaxesAmount";
      this.te_otherTaxesAmount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.te_otherTaxesAmount.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
      this.te_otherTaxesAmount.Properties.Mask.EditMask = "#########,##0.00### $";
      this.te_otherTaxesAmount.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.te_otherTaxesAmount.Size = new System.Drawing.Size(96, 20);
      this.te_otherTaxesAmount.StyleController = this.layoutControl1;
      this.te_otherTaxesAmount.TabIndex = 6;
      // 
      // tle_withheldPercentCategory
      // 
      this.SetBoundPropertyName(this.tle_withheldPercentCategory, "");
      this.tle_withheldPercentCategory.Location = new System.Drawing.Point(359, 199);
      this.tle_withheldPercentCategory.MinimumSize = new System.Drawing.Size(0, 20);
      this.tle_withheldPercentCategory.Name = "tle_withheldPercentCategory";
      this.tle_withheldPercentCategory.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
      this.tle_withheldPercentCategory.Properties.AutoHeight = false;
      this.tle_withheldPercentCategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.tle_withheldPercentCategory.Properties.NullText = "";
      this.tle_withheldPercentCategory.Properties.TreeList = this.treeListLookUpEdit1TreeList;
      this.tle_withheldPercentCategory.Size = new System.Drawing.Size(332, 20);
      this.tle_withheldPercentCategory.StyleController = this.layoutControl1;
      this.tle_withheldPercentCategory.TabIndex = 4;
      this.tle_withheldPercentCategory.CustomDisplayText += lu_PercentCategory_CustomDisplayText;
      // 
      // treeListLookUpEdit1TreeList
      // 
      this.SetBoundPropertyName(this.treeListLookUpEdit1TreeList, "");
      this.treeListLookUpEdit1TreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlc_withheld_mydatacode,
            this.tlc_withheld_name,
            this.tlc_withheld_value});
      this.treeListLookUpEdit1TreeList.Location = new System.Drawing.Point(0, 0);
      this.treeListLookUpEdit1TreeList.Name = "treeListLookUpEdit1TreeList";
      this.treeListLookUpEdit1TreeList.OptionsView.ShowButtons = false;
      this.treeListLookUpEdit1TreeList.OptionsView.ShowIndentAsRowStyle = true;
      this.treeListLookUpEdit1TreeList.OptionsView.ShowIndicator = false;
      this.treeListLookUpEdit1TreeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit1});
      this.treeListLookUpEdit1TreeList.Size = new System.Drawing.Size(400, 200);
      this.treeListLookUpEdit1TreeList.TabIndex = 0;
      // 
      // tlc_withheld_mydatacode
      // 
      this.tlc_withheld_mydatacode.AppearanceHeader.Options.UseTextOptions = true;
      this.tlc_withheld_mydatacode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.tlc_withheld_mydatacode.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.tlc_withheld_mydatacode.Caption = "#";
      this.tlc_withheld_mydatacode.FieldName = "MyDataCode";
      this.tlc_withheld_mydatacode.MaxWidth = 30;
      this.tlc_withheld_mydatacode.MinWidth = 30;
      this.tlc_withheld_mydatacode.Name = "tlc_withheld_mydatacode";
      this.tlc_withheld_mydatacode.OptionsColumn.FixedWidth = true;
      this.tlc_withheld_mydatacode.Visible = true;
      this.tlc_withheld_mydatacode.VisibleIndex = 0;
      this.tlc_withheld_mydatacode.Width = 30;
      // 
      // tlc_withheld_name
      // 
      this.tlc_withheld_name.Caption = "Κατηγορία";
      this.tlc_withheld_name.ColumnEdit = this.repositoryItemMemoEdit2;
      this.tlc_withheld_name.FieldName = "Name";
      this.tlc_withheld_name.MinWidth = 50;
      this.tlc_withheld_name.Name = "tlc_withheld_name";
      this.tlc_withheld_name.Visible = true;
      this.tlc_withheld_name.VisibleIndex = 1;
      this.tlc_withheld_name.Width = 276;
      // 
      // repositoryItemMemoEdit2
      // 
      this.repositoryItemMemoEdit2.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
      this.repositoryItemMemoEdit2.Name = "repositoryItemMemoEdit2";
      // 
      // tlc_withheld_value
      // 
      this.tlc_withheld_value.Caption = "%";
      this.tlc_withheld_value.FieldName = "ValueDecimal";
      this.tlc_withheld_value.Format.FormatString = "p";
      this.tlc_withheld_value.Format.FormatType = DevExpress.Utils.FormatType.Custom;
      this.tlc_withheld_value.MaxWidth = 80;
      this.tlc_withheld_value.MinWidth = 50;
      this.tlc_withheld_value.Name = "tlc_withheld_value";
      this.tlc_withheld_value.Visible = true;
      this.tlc_withheld_value.VisibleIndex = 2;
      this.tlc_withheld_value.Width = 64;
      // 
      // repositoryItemMemoEdit1
      // 
      this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
      // 
      // tle_feesPercentCategory
      // 
      this.SetBoundPropertyName(this.tle_feesPercentCategory, "");
      this.tle_feesPercentCategory.EditValue = "";
      this.tle_feesPercentCategory.Location = new System.Drawing.Point(359, 46);
      this.tle_feesPercentCategory.Name = "tle_feesPercentCategory";
      this.tle_feesPercentCategory.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
      this.tle_feesPercentCategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.tle_feesPercentCategory.Properties.NullText = "";
      this.tle_feesPercentCategory.Properties.TreeList = this.treeList1;
      this.tle_feesPercentCategory.Size = new System.Drawing.Size(332, 20);
      this.tle_feesPercentCategory.StyleController = this.layoutControl1;
      this.tle_feesPercentCategory.TabIndex = 5;
      this.tle_feesPercentCategory.CustomDisplayText += lu_PercentCategory_CustomDisplayText;
      // 
      // treeList1
      // 
      this.SetBoundPropertyName(this.treeList1, "");
      this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlc_fees_mydatacode,
            this.tlc_fees_name,
            this.tlc_fees_value});
      this.treeList1.Location = new System.Drawing.Point(0, 0);
      this.treeList1.Name = "treeList1";
      this.treeList1.OptionsView.AutoWidth = false;
      this.treeList1.OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.True;
      this.treeList1.OptionsView.ShowButtons = false;
      this.treeList1.OptionsView.ShowIndentAsRowStyle = true;
      this.treeList1.OptionsView.ShowIndicator = false;
      this.treeList1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit3,
            this.repositoryItemHypertextLabel1});
      this.treeList1.Size = new System.Drawing.Size(400, 200);
      this.treeList1.TabIndex = 0;
      // 
      // tlc_fees_mydatacode
      // 
      this.tlc_fees_mydatacode.AppearanceHeader.Options.UseTextOptions = true;
      this.tlc_fees_mydatacode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.tlc_fees_mydatacode.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.tlc_fees_mydatacode.Caption = "#";
      this.tlc_fees_mydatacode.FieldName = "MyDataCode";
      this.tlc_fees_mydatacode.MaxWidth = 30;
      this.tlc_fees_mydatacode.MinWidth = 30;
      this.tlc_fees_mydatacode.Name = "tlc_fees_mydatacode";
      this.tlc_fees_mydatacode.OptionsColumn.FixedWidth = true;
      this.tlc_fees_mydatacode.Visible = true;
      this.tlc_fees_mydatacode.VisibleIndex = 0;
      this.tlc_fees_mydatacode.Width = 30;
      // 
      // tlc_fees_name
      // 
      this.tlc_fees_name.AppearanceHeader.Options.UseTextOptions = true;
      this.tlc_fees_name.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.tlc_fees_name.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.tlc_fees_name.Caption = "Κατηγορία";
      this.tlc_fees_name.ColumnEdit = this.repositoryItemMemoEdit3;
      this.tlc_fees_name.FieldName = "Caption";
      this.tlc_fees_name.MinWidth = 150;
      this.tlc_fees_name.Name = "tlc_fees_name";
      this.tlc_fees_name.Visible = true;
      this.tlc_fees_name.VisibleIndex = 1;
      this.tlc_fees_name.Width = 279;
      // 
      // repositoryItemMemoEdit3
      // 
      this.repositoryItemMemoEdit3.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
      this.repositoryItemMemoEdit3.Name = "repositoryItemMemoEdit3";
      // 
      // tlc_fees_value
      // 
      this.tlc_fees_value.AppearanceHeader.Options.UseTextOptions = true;
      this.tlc_fees_value.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.tlc_fees_value.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.tlc_fees_value.Caption = "%";
      this.tlc_fees_value.FieldName = "ValueDecimal";
      this.tlc_fees_value.Format.FormatString = "p";
      this.tlc_fees_value.Format.FormatType = DevExpress.Utils.FormatType.Custom;
      this.tlc_fees_value.MaxWidth = 80;
      this.tlc_fees_value.MinWidth = 80;
      this.tlc_fees_value.Name = "tlc_fees_value";
      this.tlc_fees_value.Visible = true;
      this.tlc_fees_value.VisibleIndex = 2;
      this.tlc_fees_value.Width = 80;
      // 
      // repositoryItemHypertextLabel1
      // 
      this.repositoryItemHypertextLabel1.Name = "repositoryItemHypertextLabel1";
      // 
      // tle_otherTaxesPercentCategory
      // 
      this.SetBoundPropertyName(this.tle_otherTaxesPercentCategory, "");
      this.tle_otherTaxesPercentCategory.Location = new System.Drawing.Point(359, 87);
      this.tle_otherTaxesPercentCategory.Name = "tle_otherTaxesPercentCategory";
      this.tle_otherTaxesPercentCategory.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
      this.tle_otherTaxesPercentCategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.tle_otherTaxesPercentCategory.Properties.NullText = "";
      this.tle_otherTaxesPercentCategory.Properties.TreeList = this.treeList2;
      this.tle_otherTaxesPercentCategory.Size = new System.Drawing.Size(332, 20);
      this.tle_otherTaxesPercentCategory.StyleController = this.layoutControl1;
      this.tle_otherTaxesPercentCategory.TabIndex = 6;
      this.tle_otherTaxesPercentCategory.CustomDisplayText += lu_PercentCategory_CustomDisplayText;
      // 
      // treeList2
      // 
      this.SetBoundPropertyName(this.treeList2, "");
      this.treeList2.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlc_othertaxes_mydatacode,
            this.tlc_othertaxes_name,
            this.tlc_othertaxes_value});
      this.treeList2.Location = new System.Drawing.Point(0, 0);
      this.treeList2.Name = "treeList2";
      this.treeList2.OptionsView.ShowButtons = false;
      this.treeList2.OptionsView.ShowIndentAsRowStyle = true;
      this.treeList2.OptionsView.ShowIndicator = false;
      this.treeList2.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit4});
      this.treeList2.Size = new System.Drawing.Size(400, 200);
      this.treeList2.TabIndex = 0;
      // 
      // tlc_othertaxes_mydatacode
      // 
      this.tlc_othertaxes_mydatacode.AppearanceHeader.Options.UseTextOptions = true;
      this.tlc_othertaxes_mydatacode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.tlc_othertaxes_mydatacode.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.tlc_othertaxes_mydatacode.Caption = "#";
      this.tlc_othertaxes_mydatacode.FieldName = "MyDataCode";
      this.tlc_othertaxes_mydatacode.MaxWidth = 30;
      this.tlc_othertaxes_mydatacode.MinWidth = 30;
      this.tlc_othertaxes_mydatacode.Name = "tlc_othertaxes_mydatacode";
      this.tlc_othertaxes_mydatacode.OptionsColumn.FixedWidth = true;
      this.tlc_othertaxes_mydatacode.Visible = true;
      this.tlc_othertaxes_mydatacode.VisibleIndex = 0;
      this.tlc_othertaxes_mydatacode.Width = 30;
      // 
      // tlc_othertaxes_name
      // 
      this.tlc_othertaxes_name.Caption = "Κατηγορία";
      this.tlc_othertaxes_name.ColumnEdit = this.repositoryItemMemoEdit4;
      this.tlc_othertaxes_name.FieldName = "Name";
      this.tlc_othertaxes_name.MinWidth = 150;
      this.tlc_othertaxes_name.Name = "tlc_othertaxes_name";
      this.tlc_othertaxes_name.Visible = true;
      this.tlc_othertaxes_name.VisibleIndex = 1;
      this.tlc_othertaxes_name.Width = 279;
      // 
      // repositoryItemMemoEdit4
      // 
      this.repositoryItemMemoEdit4.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
      this.repositoryItemMemoEdit4.Name = "repositoryItemMemoEdit4";
      // 
      // tlc_othertaxes_value
      // 
      this.tlc_othertaxes_value.Caption = "%";
      this.tlc_othertaxes_value.FieldName = "ValueDecimal";
      this.tlc_othertaxes_value.Format.FormatString = "p";
      this.tlc_othertaxes_value.Format.FormatType = DevExpress.Utils.FormatType.Custom;
      this.tlc_othertaxes_value.MaxWidth = 80;
      this.tlc_othertaxes_value.MinWidth = 50;
      this.tlc_othertaxes_value.Name = "tlc_othertaxes_value";
      this.tlc_othertaxes_value.Visible = true;
      this.tlc_othertaxes_value.VisibleIndex = 2;
      this.tlc_othertaxes_value.Width = 61;
      // 
      // tle_stampDutyPercentCategory
      // 
      this.SetBoundPropertyName(this.tle_stampDutyPercentCategory, "");
      this.tle_stampDutyPercentCategory.Location = new System.Drawing.Point(359, 128);
      this.tle_stampDutyPercentCategory.Name = "tle_stampDutyPercentCategory";
      this.tle_stampDutyPercentCategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.tle_stampDutyPercentCategory.Properties.NullText = "";
      this.tle_stampDutyPercentCategory.Properties.TreeList = this.treeList3;
      this.tle_stampDutyPercentCategory.Size = new System.Drawing.Size(332, 20);
      this.tle_stampDutyPercentCategory.StyleController = this.layoutControl1;
      this.tle_stampDutyPercentCategory.TabIndex = 7;
      this.tle_stampDutyPercentCategory.CustomDisplayText += lu_PercentCategory_CustomDisplayText;
      // 
      // treeList3
      // 
      this.SetBoundPropertyName(this.treeList3, "");
      this.treeList3.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlc_stumpduty_mydatacode,
            this.tlc_stumpduty_name,
            this.tlc_stumpduty_value});
      this.treeList3.Location = new System.Drawing.Point(0, 0);
      this.treeList3.Name = "treeList3";
      this.treeList3.OptionsView.ShowButtons = false;
      this.treeList3.OptionsView.ShowIndentAsRowStyle = true;
      this.treeList3.OptionsView.ShowIndicator = false;
      this.treeList3.Size = new System.Drawing.Size(400, 200);
      this.treeList3.TabIndex = 0;
      // 
      // tlc_stumpduty_mydatacode
      // 
      this.tlc_stumpduty_mydatacode.AppearanceHeader.Options.UseTextOptions = true;
      this.tlc_stumpduty_mydatacode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.tlc_stumpduty_mydatacode.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.tlc_stumpduty_mydatacode.Caption = "#";
      this.tlc_stumpduty_mydatacode.FieldName = "MyDataCode";
      this.tlc_stumpduty_mydatacode.MaxWidth = 30;
      this.tlc_stumpduty_mydatacode.MinWidth = 30;
      this.tlc_stumpduty_mydatacode.Name = "tlc_stumpduty_mydatacode";
      this.tlc_stumpduty_mydatacode.OptionsColumn.FixedWidth = true;
      this.tlc_stumpduty_mydatacode.Visible = true;
      this.tlc_stumpduty_mydatacode.VisibleIndex = 0;
      this.tlc_stumpduty_mydatacode.Width = 30;
      // 
      // tlc_stumpduty_name
      // 
      this.tlc_stumpduty_name.Caption = "Κατηγορία";
      this.tlc_stumpduty_name.FieldName = "Name";
      this.tlc_stumpduty_name.MinWidth = 150;
      this.tlc_stumpduty_name.Name = "tlc_stumpduty_name";
      this.tlc_stumpduty_name.Visible = true;
      this.tlc_stumpduty_name.VisibleIndex = 1;
      this.tlc_stumpduty_name.Width = 279;
      // 
      // tlc_stumpduty_value
      // 
      this.tlc_stumpduty_value.Caption = "%";
      this.tlc_stumpduty_value.FieldName = "ValueDecimal";
      this.tlc_stumpduty_value.Format.FormatString = "p";
      this.tlc_stumpduty_value.Format.FormatType = DevExpress.Utils.FormatType.Custom;
      this.tlc_stumpduty_value.MaxWidth = 80;
      this.tlc_stumpduty_value.MinWidth = 50;
      this.tlc_stumpduty_value.Name = "tlc_stumpduty_value";
      this.tlc_stumpduty_value.Visible = true;
      this.tlc_stumpduty_value.VisibleIndex = 2;
      this.tlc_stumpduty_value.Width = 61;
      // 
      // me_invt_desc
      // 
      this.SetBoundPropertyName(this.me_invt_desc, "");
      this.me_invt_desc.Location = new System.Drawing.Point(9, 89);
      this.me_invt_desc.Name = "me_invt_desc";
      this.me_invt_desc.Size = new System.Drawing.Size(326, 58);
      this.me_invt_desc.StyleController = this.layoutControl1;
      this.me_invt_desc.TabIndex = 10;
      // 
      // se_quantity_dec
      // 
      this.SetBoundPropertyName(this.se_quantity_dec, "");
      this.se_quantity_dec.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.se_quantity_dec.Location = new System.Drawing.Point(114, 265);
      this.se_quantity_dec.Name = "se_quantity_dec";
      this.se_quantity_dec.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.se_quantity_dec.Size = new System.Drawing.Size(56, 20);
      this.se_quantity_dec.StyleController = this.layoutControl1;
      this.se_quantity_dec.TabIndex = 11;
      // 
      // se_invt_uvalue
      // 
      this.SetBoundPropertyName(this.se_invt_uvalue, "");
      this.se_invt_uvalue.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.se_invt_uvalue.Location = new System.Drawing.Point(259, 265);
      this.se_invt_uvalue.Name = "se_invt_uvalue";
      this.se_invt_uvalue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.se_invt_uvalue.Size = new System.Drawing.Size(76, 20);
      this.se_invt_uvalue.StyleController = this.layoutControl1;
      this.se_invt_uvalue.TabIndex = 12;
      // 
      // se_invt_discount
      // 
      this.SetBoundPropertyName(this.se_invt_discount, "");
      this.se_invt_discount.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.se_invt_discount.Location = new System.Drawing.Point(114, 289);
      this.se_invt_discount.Name = "se_invt_discount";
      this.se_invt_discount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.se_invt_discount.Size = new System.Drawing.Size(56, 20);
      this.se_invt_discount.StyleController = this.layoutControl1;
      this.se_invt_discount.TabIndex = 14;
      // 
      // te_invt_tax
      // 
      this.SetBoundPropertyName(this.te_invt_tax, "");
      this.te_invt_tax.Location = new System.Drawing.Point(9, 198);
      this.te_invt_tax.MinimumSize = new System.Drawing.Size(0, 20);
      this.te_invt_tax.Name = "te_invt_tax";
      this.te_invt_tax.Size = new System.Drawing.Size(65, 20);
      this.te_invt_tax.StyleController = this.layoutControl1;
      this.te_invt_tax.TabIndex = 15;
      // 
      // se_invt_total
      // 
      this.SetBoundPropertyName(this.se_invt_total, "");
      this.se_invt_total.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.se_invt_total.Location = new System.Drawing.Point(114, 337);
      this.se_invt_total.Name = "se_invt_total";
      this.se_invt_total.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.se_invt_total.Size = new System.Drawing.Size(221, 20);
      this.se_invt_total.StyleController = this.layoutControl1;
      this.se_invt_total.TabIndex = 16;
      // 
      // se_invt_withheldamountfinal
      // 
      this.SetBoundPropertyName(this.se_invt_withheldamountfinal, "");
      this.se_invt_withheldamountfinal.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.se_invt_withheldamountfinal.Location = new System.Drawing.Point(491, 313);
      this.se_invt_withheldamountfinal.Name = "se_invt_withheldamountfinal";
      this.se_invt_withheldamountfinal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.se_invt_withheldamountfinal.Size = new System.Drawing.Size(300, 20);
      this.se_invt_withheldamountfinal.StyleController = this.layoutControl1;
      this.se_invt_withheldamountfinal.TabIndex = 17;
      // 
      // te_item_codename
      // 
      this.SetBoundPropertyName(this.te_item_codename, "");
      this.te_item_codename.Location = new System.Drawing.Point(9, 46);
      this.te_item_codename.Name = "te_item_codename";
      this.te_item_codename.Size = new System.Drawing.Size(190, 20);
      this.te_item_codename.StyleController = this.layoutControl1;
      this.te_item_codename.TabIndex = 18;
      // 
      // se_vat_amount
      // 
      this.SetBoundPropertyName(this.se_vat_amount, "");
      this.se_vat_amount.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.se_vat_amount.Location = new System.Drawing.Point(114, 313);
      this.se_vat_amount.Name = "se_vat_amount";
      this.se_vat_amount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.se_vat_amount.Size = new System.Drawing.Size(221, 20);
      this.se_vat_amount.StyleController = this.layoutControl1;
      this.se_vat_amount.TabIndex = 19;
      // 
      // se_invt_extraamountfinal
      // 
      this.SetBoundPropertyName(this.se_invt_extraamountfinal, "");
      this.se_invt_extraamountfinal.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.se_invt_extraamountfinal.Location = new System.Drawing.Point(491, 265);
      this.se_invt_extraamountfinal.Name = "se_invt_extraamountfinal";
      this.se_invt_extraamountfinal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.se_invt_extraamountfinal.Size = new System.Drawing.Size(300, 20);
      this.se_invt_extraamountfinal.StyleController = this.layoutControl1;
      this.se_invt_extraamountfinal.TabIndex = 21;
      // 
      // te_icat_path
      // 
      this.SetBoundPropertyName(this.te_icat_path, "");
      this.te_icat_path.EditValue = "";
      this.te_icat_path.Location = new System.Drawing.Point(203, 46);
      this.te_icat_path.Name = "te_icat_path";
      this.te_icat_path.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
      this.te_icat_path.Properties.HtmlImages = this.svgImageCollection1;
      this.te_icat_path.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      this.te_icat_path.Size = new System.Drawing.Size(132, 20);
      this.te_icat_path.StyleController = this.layoutControl1;
      this.te_icat_path.TabIndex = 20;
      // 
      // icb_deductions_entity
      // 
      this.SetBoundPropertyName(this.icb_deductions_entity, "");
      this.icb_deductions_entity.EditValue = "";
      this.icb_deductions_entity.Location = new System.Drawing.Point(446, 337);
      this.icb_deductions_entity.Name = "icb_deductions_entity";
      this.icb_deductions_entity.Properties.Appearance.Options.UseTextOptions = true;
      this.icb_deductions_entity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.icb_deductions_entity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.icb_deductions_entity.Size = new System.Drawing.Size(41, 20);
      this.icb_deductions_entity.StyleController = this.layoutControl1;
      this.icb_deductions_entity.TabIndex = 24;
      // 
      // icb_withheld_entity
      // 
      this.SetBoundPropertyName(this.icb_withheld_entity, "");
      this.icb_withheld_entity.EditValue = "";
      this.icb_withheld_entity.Enabled = false;
      this.icb_withheld_entity.Location = new System.Drawing.Point(461, 313);
      this.icb_withheld_entity.Name = "icb_withheld_entity";
      this.icb_withheld_entity.Properties.Appearance.Options.UseTextOptions = true;
      this.icb_withheld_entity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.icb_withheld_entity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, false, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
      this.icb_withheld_entity.Size = new System.Drawing.Size(26, 20);
      this.icb_withheld_entity.StyleController = this.layoutControl1;
      this.icb_withheld_entity.TabIndex = 24;
      // 
      // icb_extraamountfinal_entity
      // 
      this.SetBoundPropertyName(this.icb_extraamountfinal_entity, "");
      this.icb_extraamountfinal_entity.EditValue = "";
      this.icb_extraamountfinal_entity.Enabled = false;
      this.icb_extraamountfinal_entity.Location = new System.Drawing.Point(461, 265);
      this.icb_extraamountfinal_entity.Name = "icb_extraamountfinal_entity";
      this.icb_extraamountfinal_entity.Properties.Appearance.Options.UseTextOptions = true;
      this.icb_extraamountfinal_entity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.icb_extraamountfinal_entity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, false, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
      this.icb_extraamountfinal_entity.Size = new System.Drawing.Size(26, 20);
      this.icb_extraamountfinal_entity.StyleController = this.layoutControl1;
      this.icb_extraamountfinal_entity.TabIndex = 24;
      // 
      // icb_extraamounttotalvat_entity
      // 
      this.SetBoundPropertyName(this.icb_extraamounttotalvat_entity, "");
      this.icb_extraamounttotalvat_entity.EditValue = "";
      this.icb_extraamounttotalvat_entity.Enabled = false;
      this.icb_extraamounttotalvat_entity.Location = new System.Drawing.Point(461, 289);
      this.icb_extraamounttotalvat_entity.Name = "icb_extraamounttotalvat_entity";
      this.icb_extraamounttotalvat_entity.Properties.Appearance.Options.UseTextOptions = true;
      this.icb_extraamounttotalvat_entity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.icb_extraamounttotalvat_entity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, false, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
      this.icb_extraamounttotalvat_entity.Size = new System.Drawing.Size(26, 20);
      this.icb_extraamounttotalvat_entity.StyleController = this.layoutControl1;
      this.icb_extraamounttotalvat_entity.TabIndex = 24;
      // 
      // te_stampDutyAmount
      // 
      this.SetBoundPropertyName(this.te_stampDutyAmount, "");
      this.te_stampDutyAmount.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.te_stampDutyAmount.Location = new System.Drawing.Point(695, 128);
      this.te_stampDutyAmount.Name = "te_stampDutyAmount";
      this.te_stampDutyAmount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.te_stampDutyAmount.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
      this.te_stampDutyAmount.Properties.Mask.EditMask = "#########,##0.00### $";
      this.te_stampDutyAmount.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.te_stampDutyAmount.Size = new System.Drawing.Size(96, 20);
      this.te_stampDutyAmount.StyleController = this.layoutControl1;
      this.te_stampDutyAmount.TabIndex = 8;
      // 
      // Root
      // 
      this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.Root.GroupBordersVisible = false;
      this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcg_feespercentcategory,
            this.lcg_withheldcategory,
            this.layoutControlGroup2,
            this.layoutControlGroup1,
            this.lcg_totalextraamounts,
            this.lcg_vatcategory,
            this.simpleSeparator1,
            this.emptySpaceItem3,
            this.emptySpaceItem2,
            this.emptySpaceItem1});
      this.Root.Name = "Root";
      this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
      this.Root.Size = new System.Drawing.Size(800, 383);
      this.Root.TextVisible = false;
      // 
      // lcg_feespercentcategory
      // 
      this.lcg_feespercentcategory.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.li_feesPercentCategory,
            this.li_feesAmount,
            this.li_otherTaxesPercentCategory,
            this.li_otherTaxesAmount,
            this.li_stampDutyPercentCategory,
            this.emptySpaceItem4,
            this.li_stampDutyAmount,
            this.emptySpaceItem5});
      this.lcg_feespercentcategory.Location = new System.Drawing.Point(350, 0);
      this.lcg_feespercentcategory.Name = "lcg_feespercentcategory";
      this.lcg_feespercentcategory.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
      this.lcg_feespercentcategory.Size = new System.Drawing.Size(446, 153);
      this.lcg_feespercentcategory.Text = "Επιβαρύνσεις";
      // 
      // li_feesPercentCategory
      // 
      this.li_feesPercentCategory.Control = this.tle_feesPercentCategory;
      this.li_feesPercentCategory.CustomizationFormText = "Address line 2:";
      this.li_feesPercentCategory.Location = new System.Drawing.Point(0, 0);
      this.li_feesPercentCategory.MaxSize = new System.Drawing.Size(0, 40);
      this.li_feesPercentCategory.MinSize = new System.Drawing.Size(174, 40);
      this.li_feesPercentCategory.Name = "li_feesPercentCategory";
      this.li_feesPercentCategory.Size = new System.Drawing.Size(336, 40);
      this.li_feesPercentCategory.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_feesPercentCategory.Text = "Κατηγορία Τελών";
      this.li_feesPercentCategory.TextLocation = DevExpress.Utils.Locations.Top;
      this.li_feesPercentCategory.TextSize = new System.Drawing.Size(170, 13);
      // 
      // li_feesAmount
      // 
      this.li_feesAmount.Control = this.te_feesAmount;
      this.li_feesAmount.CustomizationFormText = "Address line 2:";
      this.li_feesAmount.Location = new System.Drawing.Point(336, 0);
      this.li_feesAmount.MaxSize = new System.Drawing.Size(100, 40);
      this.li_feesAmount.MinSize = new System.Drawing.Size(100, 40);
      this.li_feesAmount.Name = "li_feesAmount";
      this.li_feesAmount.Size = new System.Drawing.Size(100, 40);
      this.li_feesAmount.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_feesAmount.Text = "Ποσό";
      this.li_feesAmount.TextLocation = DevExpress.Utils.Locations.Top;
      this.li_feesAmount.TextSize = new System.Drawing.Size(170, 13);
      // 
      // li_otherTaxesPercentCategory
      // 
      this.li_otherTaxesPercentCategory.Control = this.tle_otherTaxesPercentCategory;
      this.li_otherTaxesPercentCategory.CustomizationFormText = "City:";
      this.li_otherTaxesPercentCategory.Location = new System.Drawing.Point(0, 41);
      this.li_otherTaxesPercentCategory.MaxSize = new System.Drawing.Size(0, 40);
      this.li_otherTaxesPercentCategory.MinSize = new System.Drawing.Size(174, 40);
      this.li_otherTaxesPercentCategory.Name = "li_otherTaxesPercentCategory";
      this.li_otherTaxesPercentCategory.Size = new System.Drawing.Size(336, 40);
      this.li_otherTaxesPercentCategory.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_otherTaxesPercentCategory.Text = "Κατηγορία Λοιπών Φόρων";
      this.li_otherTaxesPercentCategory.TextLocation = DevExpress.Utils.Locations.Top;
      this.li_otherTaxesPercentCategory.TextSize = new System.Drawing.Size(170, 13);
      // 
      // li_otherTaxesAmount
      // 
      this.li_otherTaxesAmount.Control = this.te_otherTaxesAmount;
      this.li_otherTaxesAmount.CustomizationFormText = "City:";
      this.li_otherTaxesAmount.Location = new System.Drawing.Point(336, 41);
      this.li_otherTaxesAmount.MaxSize = new System.Drawing.Size(100, 40);
      this.li_otherTaxesAmount.MinSize = new System.Drawing.Size(100, 40);
      this.li_otherTaxesAmount.Name = "li_otherTaxesAmount";
      this.li_otherTaxesAmount.Size = new System.Drawing.Size(100, 40);
      this.li_otherTaxesAmount.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_otherTaxesAmount.Text = "Ποσό";
      this.li_otherTaxesAmount.TextLocation = DevExpress.Utils.Locations.Top;
      this.li_otherTaxesAmount.TextSize = new System.Drawing.Size(170, 13);
      // 
      // li_stampDutyPercentCategory
      // 
      this.li_stampDutyPercentCategory.Control = this.tle_stampDutyPercentCategory;
      this.li_stampDutyPercentCategory.CustomizationFormText = "State/Province/Region:";
      this.li_stampDutyPercentCategory.Location = new System.Drawing.Point(0, 82);
      this.li_stampDutyPercentCategory.MaxSize = new System.Drawing.Size(0, 40);
      this.li_stampDutyPercentCategory.MinSize = new System.Drawing.Size(174, 40);
      this.li_stampDutyPercentCategory.Name = "li_stampDutyPercentCategory";
      this.li_stampDutyPercentCategory.Size = new System.Drawing.Size(336, 40);
      this.li_stampDutyPercentCategory.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_stampDutyPercentCategory.Text = "Κατηγορία Συντελεστή Χαρτοσήμου";
      this.li_stampDutyPercentCategory.TextLocation = DevExpress.Utils.Locations.Top;
      this.li_stampDutyPercentCategory.TextSize = new System.Drawing.Size(170, 13);
      // 
      // emptySpaceItem4
      // 
      this.emptySpaceItem4.AllowHotTrack = false;
      this.emptySpaceItem4.Location = new System.Drawing.Point(0, 40);
      this.emptySpaceItem4.MaxSize = new System.Drawing.Size(0, 1);
      this.emptySpaceItem4.MinSize = new System.Drawing.Size(104, 1);
      this.emptySpaceItem4.Name = "emptySpaceItem4";
      this.emptySpaceItem4.Size = new System.Drawing.Size(436, 1);
      this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
      // 
      // li_stampDutyAmount
      // 
      this.li_stampDutyAmount.Control = this.te_stampDutyAmount;
      this.li_stampDutyAmount.Location = new System.Drawing.Point(336, 82);
      this.li_stampDutyAmount.MaxSize = new System.Drawing.Size(100, 40);
      this.li_stampDutyAmount.MinSize = new System.Drawing.Size(100, 40);
      this.li_stampDutyAmount.Name = "li_stampDutyAmount";
      this.li_stampDutyAmount.Size = new System.Drawing.Size(100, 40);
      this.li_stampDutyAmount.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_stampDutyAmount.Text = "Ποσό";
      this.li_stampDutyAmount.TextLocation = DevExpress.Utils.Locations.Top;
      this.li_stampDutyAmount.TextSize = new System.Drawing.Size(170, 13);
      // 
      // emptySpaceItem5
      // 
      this.emptySpaceItem5.AllowHotTrack = false;
      this.emptySpaceItem5.Location = new System.Drawing.Point(0, 81);
      this.emptySpaceItem5.MaxSize = new System.Drawing.Size(0, 1);
      this.emptySpaceItem5.MinSize = new System.Drawing.Size(104, 1);
      this.emptySpaceItem5.Name = "emptySpaceItem5";
      this.emptySpaceItem5.Size = new System.Drawing.Size(436, 1);
      this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
      // 
      // lcg_withheldcategory
      // 
      this.lcg_withheldcategory.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.li_withheldPercentCategory,
            this.li_withheldAmount});
      this.lcg_withheldcategory.Location = new System.Drawing.Point(350, 153);
      this.lcg_withheldcategory.Name = "lcg_withheldcategory";
      this.lcg_withheldcategory.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
      this.lcg_withheldcategory.Size = new System.Drawing.Size(446, 71);
      this.lcg_withheldcategory.Text = "Παρακρατούμενος Φόρος";
      // 
      // li_withheldPercentCategory
      // 
      this.li_withheldPercentCategory.Control = this.tle_withheldPercentCategory;
      this.li_withheldPercentCategory.Location = new System.Drawing.Point(0, 0);
      this.li_withheldPercentCategory.MaxSize = new System.Drawing.Size(0, 40);
      this.li_withheldPercentCategory.MinSize = new System.Drawing.Size(174, 40);
      this.li_withheldPercentCategory.Name = "li_withheldPercentCategory";
      this.li_withheldPercentCategory.Size = new System.Drawing.Size(336, 40);
      this.li_withheldPercentCategory.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_withheldPercentCategory.Text = "Κατηγορία Παρ. Φόρου";
      this.li_withheldPercentCategory.TextLocation = DevExpress.Utils.Locations.Top;
      this.li_withheldPercentCategory.TextSize = new System.Drawing.Size(170, 13);
      // 
      // li_withheldAmount
      // 
      this.li_withheldAmount.Control = this.te_withheldAmount;
      this.li_withheldAmount.CustomizationFormText = "Address line 1:";
      this.li_withheldAmount.Location = new System.Drawing.Point(336, 0);
      this.li_withheldAmount.MaxSize = new System.Drawing.Size(100, 40);
      this.li_withheldAmount.MinSize = new System.Drawing.Size(100, 40);
      this.li_withheldAmount.Name = "li_withheldAmount";
      this.li_withheldAmount.Size = new System.Drawing.Size(100, 40);
      this.li_withheldAmount.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_withheldAmount.Text = "Ποσό";
      this.li_withheldAmount.TextLocation = DevExpress.Utils.Locations.Top;
      this.li_withheldAmount.TextSize = new System.Drawing.Size(170, 13);
      // 
      // layoutControlGroup2
      // 
      this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.li_invt_quantity_dec,
            this.li_invt_uvalue,
            this.li_invt_total,
            this.li_invt_discount,
            this.li_vat_amount,
            this.li_invt_net});
      this.layoutControlGroup2.Location = new System.Drawing.Point(0, 235);
      this.layoutControlGroup2.Name = "layoutControlGroup2";
      this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
      this.layoutControlGroup2.Size = new System.Drawing.Size(340, 127);
      this.layoutControlGroup2.Text = "Ποσά Καθαρής αξίας";
      // 
      // li_invt_quantity_dec
      // 
      this.li_invt_quantity_dec.Control = this.se_quantity_dec;
      this.li_invt_quantity_dec.Location = new System.Drawing.Point(0, 0);
      this.li_invt_quantity_dec.MaxSize = new System.Drawing.Size(0, 24);
      this.li_invt_quantity_dec.MinSize = new System.Drawing.Size(165, 24);
      this.li_invt_quantity_dec.Name = "li_invt_quantity_dec";
      this.li_invt_quantity_dec.Size = new System.Drawing.Size(165, 24);
      this.li_invt_quantity_dec.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_invt_quantity_dec.Text = "Ποσότητα";
      this.li_invt_quantity_dec.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_invt_quantity_dec.TextLocation = DevExpress.Utils.Locations.Left;
      this.li_invt_quantity_dec.TextSize = new System.Drawing.Size(100, 20);
      this.li_invt_quantity_dec.TextToControlDistance = 5;
      // 
      // li_invt_uvalue
      // 
      this.li_invt_uvalue.Control = this.se_invt_uvalue;
      this.li_invt_uvalue.Location = new System.Drawing.Point(165, 0);
      this.li_invt_uvalue.MaxSize = new System.Drawing.Size(0, 24);
      this.li_invt_uvalue.MinSize = new System.Drawing.Size(165, 24);
      this.li_invt_uvalue.Name = "li_invt_uvalue";
      this.li_invt_uvalue.Size = new System.Drawing.Size(165, 24);
      this.li_invt_uvalue.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_invt_uvalue.Text = "Τιμή Μονάδας";
      this.li_invt_uvalue.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_invt_uvalue.TextLocation = DevExpress.Utils.Locations.Left;
      this.li_invt_uvalue.TextSize = new System.Drawing.Size(80, 13);
      this.li_invt_uvalue.TextToControlDistance = 5;
      // 
      // li_invt_total
      // 
      this.li_invt_total.Control = this.se_invt_total;
      this.li_invt_total.Location = new System.Drawing.Point(0, 72);
      this.li_invt_total.Name = "li_invt_total";
      this.li_invt_total.Size = new System.Drawing.Size(330, 24);
      this.li_invt_total.Text = "Σύνολο";
      this.li_invt_total.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_invt_total.TextLocation = DevExpress.Utils.Locations.Left;
      this.li_invt_total.TextSize = new System.Drawing.Size(100, 0);
      this.li_invt_total.TextToControlDistance = 5;
      // 
      // li_invt_discount
      // 
      this.li_invt_discount.Control = this.se_invt_discount;
      this.li_invt_discount.Location = new System.Drawing.Point(0, 24);
      this.li_invt_discount.MinSize = new System.Drawing.Size(165, 24);
      this.li_invt_discount.Name = "li_invt_discount";
      this.li_invt_discount.Size = new System.Drawing.Size(165, 24);
      this.li_invt_discount.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_invt_discount.Text = "Έκπτωση";
      this.li_invt_discount.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_invt_discount.TextLocation = DevExpress.Utils.Locations.Left;
      this.li_invt_discount.TextSize = new System.Drawing.Size(100, 0);
      this.li_invt_discount.TextToControlDistance = 5;
      // 
      // li_vat_amount
      // 
      this.li_vat_amount.Control = this.se_vat_amount;
      this.li_vat_amount.Location = new System.Drawing.Point(0, 48);
      this.li_vat_amount.Name = "li_vat_amount";
      this.li_vat_amount.Size = new System.Drawing.Size(330, 24);
      this.li_vat_amount.Text = "ΦΠΑ Καθ. αξίας";
      this.li_vat_amount.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_vat_amount.TextLocation = DevExpress.Utils.Locations.Left;
      this.li_vat_amount.TextSize = new System.Drawing.Size(100, 0);
      this.li_vat_amount.TextToControlDistance = 5;
      // 
      // li_invt_net
      // 
      this.li_invt_net.Control = this.se_net;
      this.li_invt_net.Location = new System.Drawing.Point(165, 24);
      this.li_invt_net.MaxSize = new System.Drawing.Size(0, 24);
      this.li_invt_net.MinSize = new System.Drawing.Size(165, 24);
      this.li_invt_net.Name = "li_invt_net";
      this.li_invt_net.Size = new System.Drawing.Size(165, 24);
      this.li_invt_net.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_invt_net.Text = "Καθαρή Αξία";
      this.li_invt_net.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_invt_net.TextLocation = DevExpress.Utils.Locations.Left;
      this.li_invt_net.TextSize = new System.Drawing.Size(80, 20);
      this.li_invt_net.TextToControlDistance = 5;
      // 
      // layoutControlGroup1
      // 
      this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.li_icat_path,
            this.li_invt_desc,
            this.li_item_code});
      this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
      this.layoutControlGroup1.Name = "layoutControlGroup1";
      this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
      this.layoutControlGroup1.Size = new System.Drawing.Size(340, 152);
      this.layoutControlGroup1.Text = "Στοιχεία είδους/υπηρεσίας";
      // 
      // li_icat_path
      // 
      this.li_icat_path.Control = this.te_icat_path;
      this.li_icat_path.Location = new System.Drawing.Point(194, 0);
      this.li_icat_path.MinSize = new System.Drawing.Size(84, 40);
      this.li_icat_path.Name = "li_icat_path";
      this.li_icat_path.Size = new System.Drawing.Size(136, 40);
      this.li_icat_path.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_icat_path.Text = "Κατηγορία";
      this.li_icat_path.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_icat_path.TextLocation = DevExpress.Utils.Locations.Top;
      this.li_icat_path.TextSize = new System.Drawing.Size(80, 13);
      this.li_icat_path.TextToControlDistance = 3;
      // 
      // li_invt_desc
      // 
      this.li_invt_desc.Control = this.me_invt_desc;
      this.li_invt_desc.Location = new System.Drawing.Point(0, 40);
      this.li_invt_desc.MaxSize = new System.Drawing.Size(0, 81);
      this.li_invt_desc.MinSize = new System.Drawing.Size(65, 81);
      this.li_invt_desc.Name = "li_invt_desc";
      this.li_invt_desc.Size = new System.Drawing.Size(330, 81);
      this.li_invt_desc.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_invt_desc.Text = "Περιγραφή";
      this.li_invt_desc.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_invt_desc.TextLocation = DevExpress.Utils.Locations.Top;
      this.li_invt_desc.TextSize = new System.Drawing.Size(80, 14);
      this.li_invt_desc.TextToControlDistance = 5;
      // 
      // li_item_code
      // 
      this.li_item_code.Control = this.te_item_codename;
      this.li_item_code.Location = new System.Drawing.Point(0, 0);
      this.li_item_code.MaxSize = new System.Drawing.Size(0, 40);
      this.li_item_code.MinSize = new System.Drawing.Size(85, 40);
      this.li_item_code.Name = "li_item_code";
      this.li_item_code.Size = new System.Drawing.Size(194, 40);
      this.li_item_code.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_item_code.Text = "Κωδικός";
      this.li_item_code.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_item_code.TextLocation = DevExpress.Utils.Locations.Top;
      this.li_item_code.TextSize = new System.Drawing.Size(80, 13);
      this.li_item_code.TextToControlDistance = 3;
      // 
      // lcg_totalextraamounts
      // 
      this.lcg_totalextraamounts.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.li_extraamountsfinal,
            this.lci_deductionsamount,
            this.li_extraamounttotalvat,
            this.li_deductions_entity,
            this.li_withheldamountfinal,
            this.li_deductionsamount_label,
            this.li_withheldamount_entity,
            this.li_withheldamountfinal_label,
            this.layoutControlItem1,
            this.li_extraamountsfinal_label,
            this.layoutControlItem2,
            this.li_extraamounttotalvat_label});
      this.lcg_totalextraamounts.Location = new System.Drawing.Point(350, 235);
      this.lcg_totalextraamounts.Name = "lcg_totalextraamounts";
      this.lcg_totalextraamounts.OptionsToolTip.AllowHtmlString = DevExpress.Utils.DefaultBoolean.True;
      this.lcg_totalextraamounts.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
      this.lcg_totalextraamounts.Size = new System.Drawing.Size(446, 127);
      this.lcg_totalextraamounts.Text = "Ποσά Επιβαρύνσεων/Κρατήσεων";
      // 
      // li_extraamountsfinal
      // 
      this.li_extraamountsfinal.Control = this.se_invt_extraamountfinal;
      this.li_extraamountsfinal.Location = new System.Drawing.Point(132, 0);
      this.li_extraamountsfinal.MinSize = new System.Drawing.Size(54, 24);
      this.li_extraamountsfinal.Name = "li_extraamountsfinal";
      this.li_extraamountsfinal.Size = new System.Drawing.Size(304, 24);
      this.li_extraamountsfinal.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_extraamountsfinal.Text = "Επιβαρύνσεις";
      this.li_extraamountsfinal.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_extraamountsfinal.TextLocation = DevExpress.Utils.Locations.Left;
      this.li_extraamountsfinal.TextSize = new System.Drawing.Size(0, 0);
      this.li_extraamountsfinal.TextToControlDistance = 0;
      this.li_extraamountsfinal.TextVisible = false;
      // 
      // lci_deductionsamount
      // 
      this.lci_deductionsamount.Control = this.te_deductionsAmount;
      this.lci_deductionsamount.Location = new System.Drawing.Point(132, 72);
      this.lci_deductionsamount.MinSize = new System.Drawing.Size(54, 24);
      this.lci_deductionsamount.Name = "lci_deductionsamount";
      this.lci_deductionsamount.Size = new System.Drawing.Size(304, 24);
      this.lci_deductionsamount.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.lci_deductionsamount.Text = "Κρατήσεις";
      this.lci_deductionsamount.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.lci_deductionsamount.TextLocation = DevExpress.Utils.Locations.Left;
      this.lci_deductionsamount.TextSize = new System.Drawing.Size(0, 0);
      this.lci_deductionsamount.TextToControlDistance = 0;
      this.lci_deductionsamount.TextVisible = false;
      // 
      // li_extraamounttotalvat
      // 
      this.li_extraamounttotalvat.Control = this.se_invt_extraamounttotalvat;
      this.li_extraamounttotalvat.Location = new System.Drawing.Point(132, 24);
      this.li_extraamounttotalvat.MinSize = new System.Drawing.Size(54, 24);
      this.li_extraamounttotalvat.Name = "li_extraamounttotalvat";
      this.li_extraamounttotalvat.Size = new System.Drawing.Size(304, 24);
      this.li_extraamounttotalvat.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_extraamounttotalvat.Text = "ΦΠΑ Επιβαρ.";
      this.li_extraamounttotalvat.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_extraamounttotalvat.TextLocation = DevExpress.Utils.Locations.Left;
      this.li_extraamounttotalvat.TextSize = new System.Drawing.Size(0, 0);
      this.li_extraamounttotalvat.TextToControlDistance = 0;
      this.li_extraamounttotalvat.TextVisible = false;
      // 
      // li_deductions_entity
      // 
      this.li_deductions_entity.AllowHtmlStringInCaption = true;
      this.li_deductions_entity.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.li_deductions_entity.Control = this.icb_deductions_entity;
      this.li_deductions_entity.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
      this.li_deductions_entity.ImageOptions.ImageUri.Uri = "outlook%20inspired/support;Size12x12";
      this.li_deductions_entity.Location = new System.Drawing.Point(87, 72);
      this.li_deductions_entity.MaxSize = new System.Drawing.Size(45, 24);
      this.li_deductions_entity.MinSize = new System.Drawing.Size(45, 24);
      this.li_deductions_entity.Name = "li_deductions_entity";
      this.li_deductions_entity.Size = new System.Drawing.Size(45, 24);
      this.li_deductions_entity.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_deductions_entity.Text = " ";
      this.li_deductions_entity.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_deductions_entity.TextLocation = DevExpress.Utils.Locations.Right;
      this.li_deductions_entity.TextSize = new System.Drawing.Size(0, 0);
      this.li_deductions_entity.TextToControlDistance = 0;
      this.li_deductions_entity.TextVisible = false;
      // 
      // li_withheldamountfinal
      // 
      this.li_withheldamountfinal.Control = this.se_invt_withheldamountfinal;
      this.li_withheldamountfinal.Location = new System.Drawing.Point(132, 48);
      this.li_withheldamountfinal.MinSize = new System.Drawing.Size(54, 24);
      this.li_withheldamountfinal.Name = "li_withheldamountfinal";
      this.li_withheldamountfinal.Size = new System.Drawing.Size(304, 24);
      this.li_withheldamountfinal.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_withheldamountfinal.Text = "Παρ. Φόρος";
      this.li_withheldamountfinal.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_withheldamountfinal.TextLocation = DevExpress.Utils.Locations.Left;
      this.li_withheldamountfinal.TextSize = new System.Drawing.Size(0, 0);
      this.li_withheldamountfinal.TextToControlDistance = 0;
      this.li_withheldamountfinal.TextVisible = false;
      // 
      // li_deductionsamount_label
      // 
      this.li_deductionsamount_label.AllowHotTrack = false;
      this.li_deductionsamount_label.Location = new System.Drawing.Point(0, 72);
      this.li_deductionsamount_label.MaxSize = new System.Drawing.Size(87, 0);
      this.li_deductionsamount_label.MinSize = new System.Drawing.Size(87, 24);
      this.li_deductionsamount_label.Name = "li_deductionsamount_label";
      this.li_deductionsamount_label.Size = new System.Drawing.Size(87, 24);
      this.li_deductionsamount_label.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_deductionsamount_label.Text = "Κρατήσεις";
      this.li_deductionsamount_label.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_deductionsamount_label.TextSize = new System.Drawing.Size(85, 0);
      // 
      // li_withheldamount_entity
      // 
      this.li_withheldamount_entity.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.li_withheldamount_entity.Control = this.icb_withheld_entity;
      this.li_withheldamount_entity.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
      this.li_withheldamount_entity.CustomizationFormText = "li_deductionsentity";
      this.li_withheldamount_entity.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
      this.li_withheldamount_entity.ImageOptions.ImageToTextDistance = 0;
      this.li_withheldamount_entity.ImageOptions.ImageUri.Uri = "dashboards/tooltips;Size12x12";
      this.li_withheldamount_entity.Location = new System.Drawing.Point(87, 48);
      this.li_withheldamount_entity.MaxSize = new System.Drawing.Size(30, 24);
      this.li_withheldamount_entity.MinSize = new System.Drawing.Size(30, 24);
      this.li_withheldamount_entity.Name = "li_withheldamount_entity";
      this.li_withheldamount_entity.Size = new System.Drawing.Size(45, 24);
      this.li_withheldamount_entity.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_withheldamount_entity.Text = " ";
      this.li_withheldamount_entity.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_withheldamount_entity.TextLocation = DevExpress.Utils.Locations.Right;
      this.li_withheldamount_entity.TextSize = new System.Drawing.Size(0, 0);
      this.li_withheldamount_entity.TextToControlDistance = 0;
      this.li_withheldamount_entity.TextVisible = false;
      // 
      // li_withheldamountfinal_label
      // 
      this.li_withheldamountfinal_label.AllowHotTrack = false;
      this.li_withheldamountfinal_label.CustomizationFormText = "Κρατήσεις";
      this.li_withheldamountfinal_label.Location = new System.Drawing.Point(0, 48);
      this.li_withheldamountfinal_label.MaxSize = new System.Drawing.Size(87, 0);
      this.li_withheldamountfinal_label.MinSize = new System.Drawing.Size(87, 24);
      this.li_withheldamountfinal_label.Name = "li_withheldamountfinal_label";
      this.li_withheldamountfinal_label.Size = new System.Drawing.Size(87, 24);
      this.li_withheldamountfinal_label.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_withheldamountfinal_label.Text = "Παρ. Φόρος";
      this.li_withheldamountfinal_label.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_withheldamountfinal_label.TextSize = new System.Drawing.Size(85, 0);
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.AllowHtmlStringInCaption = true;
      this.layoutControlItem1.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.layoutControlItem1.Control = this.icb_extraamountfinal_entity;
      this.layoutControlItem1.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
      this.layoutControlItem1.CustomizationFormText = "li_deductionsentity";
      this.layoutControlItem1.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlItem1.ImageOptions.ImageToTextDistance = 0;
      this.layoutControlItem1.ImageOptions.ImageUri.Uri = "outlook%20inspired/support;Size14x14";
      this.layoutControlItem1.Location = new System.Drawing.Point(87, 0);
      this.layoutControlItem1.MaxSize = new System.Drawing.Size(30, 24);
      this.layoutControlItem1.MinSize = new System.Drawing.Size(30, 24);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Size = new System.Drawing.Size(45, 24);
      this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem1.Text = " ";
      this.layoutControlItem1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Right;
      this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem1.TextToControlDistance = 0;
      this.layoutControlItem1.TextVisible = false;
      // 
      // li_extraamountsfinal_label
      // 
      this.li_extraamountsfinal_label.AllowHotTrack = false;
      this.li_extraamountsfinal_label.CustomizationFormText = "Επιβαρύνσεις";
      this.li_extraamountsfinal_label.Location = new System.Drawing.Point(0, 0);
      this.li_extraamountsfinal_label.MaxSize = new System.Drawing.Size(87, 0);
      this.li_extraamountsfinal_label.MinSize = new System.Drawing.Size(87, 24);
      this.li_extraamountsfinal_label.Name = "li_extraamountsfinal_label";
      this.li_extraamountsfinal_label.Size = new System.Drawing.Size(87, 24);
      this.li_extraamountsfinal_label.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_extraamountsfinal_label.Text = "Επιβαρύνσεις";
      this.li_extraamountsfinal_label.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_extraamountsfinal_label.TextSize = new System.Drawing.Size(85, 0);
      // 
      // layoutControlItem2
      // 
      this.layoutControlItem2.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.layoutControlItem2.Control = this.icb_extraamounttotalvat_entity;
      this.layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
      this.layoutControlItem2.CustomizationFormText = "li_deductionsentity";
      this.layoutControlItem2.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
      this.layoutControlItem2.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlItem2.ImageOptions.ImageToTextDistance = 0;
      this.layoutControlItem2.ImageOptions.ImageUri.Uri = "outlook%20inspired/support;Size12x12";
      this.layoutControlItem2.Location = new System.Drawing.Point(87, 24);
      this.layoutControlItem2.MaxSize = new System.Drawing.Size(30, 24);
      this.layoutControlItem2.MinSize = new System.Drawing.Size(30, 24);
      this.layoutControlItem2.Name = "layoutControlItem2";
      this.layoutControlItem2.Size = new System.Drawing.Size(45, 24);
      this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem2.Text = " ";
      this.layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Right;
      this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem2.TextToControlDistance = 0;
      this.layoutControlItem2.TextVisible = false;
      // 
      // li_extraamounttotalvat_label
      // 
      this.li_extraamounttotalvat_label.AllowHotTrack = false;
      this.li_extraamounttotalvat_label.CustomizationFormText = "ΦΠΑ Επιβαρ.";
      this.li_extraamounttotalvat_label.Location = new System.Drawing.Point(0, 24);
      this.li_extraamounttotalvat_label.MaxSize = new System.Drawing.Size(87, 0);
      this.li_extraamounttotalvat_label.MinSize = new System.Drawing.Size(87, 24);
      this.li_extraamounttotalvat_label.Name = "li_extraamounttotalvat_label";
      this.li_extraamounttotalvat_label.Size = new System.Drawing.Size(87, 24);
      this.li_extraamounttotalvat_label.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_extraamounttotalvat_label.Text = "ΦΠΑ Επιβαρ.";
      this.li_extraamounttotalvat_label.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_extraamounttotalvat_label.TextSize = new System.Drawing.Size(85, 0);
      // 
      // lcg_vatcategory
      // 
      this.lcg_vatcategory.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.li_invt_tax,
            this.lci_vatExemptionCategory,
            this.layoutControlItem3});
      this.lcg_vatcategory.Location = new System.Drawing.Point(0, 152);
      this.lcg_vatcategory.Name = "lcg_vatcategory";
      this.lcg_vatcategory.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
      this.lcg_vatcategory.Size = new System.Drawing.Size(340, 72);
      this.lcg_vatcategory.Text = "ΦΠΑ";
      // 
      // li_invt_tax
      // 
      this.li_invt_tax.Control = this.te_invt_tax;
      this.li_invt_tax.Location = new System.Drawing.Point(0, 0);
      this.li_invt_tax.MaxSize = new System.Drawing.Size(0, 40);
      this.li_invt_tax.MinSize = new System.Drawing.Size(65, 40);
      this.li_invt_tax.Name = "li_invt_tax";
      this.li_invt_tax.Size = new System.Drawing.Size(69, 41);
      this.li_invt_tax.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.li_invt_tax.Text = "Συντελεστής";
      this.li_invt_tax.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.li_invt_tax.TextLocation = DevExpress.Utils.Locations.Top;
      this.li_invt_tax.TextSize = new System.Drawing.Size(70, 13);
      this.li_invt_tax.TextToControlDistance = 3;
      // 
      // lci_vatExemptionCategory
      // 
      this.lci_vatExemptionCategory.Control = this.tle_vatexemptioncategory;
      this.lci_vatExemptionCategory.Location = new System.Drawing.Point(69, 0);
      this.lci_vatExemptionCategory.MaxSize = new System.Drawing.Size(0, 40);
      this.lci_vatExemptionCategory.MinSize = new System.Drawing.Size(80, 40);
      this.lci_vatExemptionCategory.Name = "lci_vatExemptionCategory";
      this.lci_vatExemptionCategory.Size = new System.Drawing.Size(166, 41);
      this.lci_vatExemptionCategory.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.lci_vatExemptionCategory.Text = "Αιτία Εξαίρεσης ΦΠΑ";
      this.lci_vatExemptionCategory.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.lci_vatExemptionCategory.TextLocation = DevExpress.Utils.Locations.Top;
      this.lci_vatExemptionCategory.TextSize = new System.Drawing.Size(75, 13);
      this.lci_vatExemptionCategory.TextToControlDistance = 3;
      // 
      // layoutControlItem3
      // 
      this.layoutControlItem3.Control = this.toggle_novat;
      this.layoutControlItem3.Location = new System.Drawing.Point(235, 0);
      this.layoutControlItem3.MinSize = new System.Drawing.Size(95, 38);
      this.layoutControlItem3.Name = "layoutControlItem3";
      this.layoutControlItem3.Size = new System.Drawing.Size(95, 41);
      this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem3.Text = "Εξαίρεση ΦΠΑ 195";
      this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Top;
      this.layoutControlItem3.TextSize = new System.Drawing.Size(170, 13);
      // 
      // simpleSeparator1
      // 
      this.simpleSeparator1.AllowHotTrack = false;
      this.simpleSeparator1.Location = new System.Drawing.Point(0, 224);
      this.simpleSeparator1.Name = "simpleSeparator1";
      this.simpleSeparator1.Size = new System.Drawing.Size(796, 11);
      this.simpleSeparator1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.simpleSeparator1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 5, 5);
      // 
      // emptySpaceItem3
      // 
      this.emptySpaceItem3.AllowHotTrack = false;
      this.emptySpaceItem3.Location = new System.Drawing.Point(340, 0);
      this.emptySpaceItem3.MaxSize = new System.Drawing.Size(10, 222);
      this.emptySpaceItem3.MinSize = new System.Drawing.Size(10, 222);
      this.emptySpaceItem3.Name = "emptySpaceItem3";
      this.emptySpaceItem3.Size = new System.Drawing.Size(10, 224);
      this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
      // 
      // emptySpaceItem2
      // 
      this.emptySpaceItem2.AllowHotTrack = false;
      this.emptySpaceItem2.Location = new System.Drawing.Point(340, 235);
      this.emptySpaceItem2.MaxSize = new System.Drawing.Size(10, 127);
      this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 127);
      this.emptySpaceItem2.Name = "emptySpaceItem2";
      this.emptySpaceItem2.Size = new System.Drawing.Size(10, 127);
      this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
      // 
      // emptySpaceItem1
      // 
      this.emptySpaceItem1.AllowHotTrack = false;
      this.emptySpaceItem1.Location = new System.Drawing.Point(0, 362);
      this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 5);
      this.emptySpaceItem1.Name = "emptySpaceItem1";
      this.emptySpaceItem1.Size = new System.Drawing.Size(796, 17);
      this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
      // 
      // tlc_fees_inclvat
      // 
      this.tlc_fees_inclvat.Caption = "Με ΦΠΑ";
      this.tlc_fees_inclvat.ColumnEdit = this.repositoryItemHypertextLabel1;
      this.tlc_fees_inclvat.FieldName = "CategoryKind_IncludesVAT";
      this.tlc_fees_inclvat.Name = "tlc_fees_inclvat";
      // 
      // InvoiceItemExtra
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.layoutControl1);
      this.MaximumSize = new System.Drawing.Size(800, 440);
      this.MinimumSize = new System.Drawing.Size(800, 0);
      this.Name = "InvoiceItemExtra";
      this.Size = new System.Drawing.Size(800, 383);
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
      this.layoutControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.toggle_novat.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_invt_extraamounttotalvat.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tle_vatexemptioncategory.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.treeList4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_net.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.te_deductionsAmount.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.te_withheldAmount.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.te_feesAmount.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.te_otherTaxesAmount.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tle_withheldPercentCategory.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.treeListLookUpEdit1TreeList)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tle_feesPercentCategory.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHypertextLabel1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tle_otherTaxesPercentCategory.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.treeList2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tle_stampDutyPercentCategory.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.treeList3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.me_invt_desc.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_quantity_dec.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_invt_uvalue.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_invt_discount.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.te_invt_tax.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_invt_total.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_invt_withheldamountfinal.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.te_item_codename.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_vat_amount.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.se_invt_extraamountfinal.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.te_icat_path.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.icb_deductions_entity.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.icb_withheld_entity.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.icb_extraamountfinal_entity.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.icb_extraamounttotalvat_entity.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.te_stampDutyAmount.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcg_feespercentcategory)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_feesPercentCategory)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_feesAmount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_otherTaxesPercentCategory)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_otherTaxesAmount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_stampDutyPercentCategory)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_stampDutyAmount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcg_withheldcategory)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_withheldPercentCategory)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_withheldAmount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_invt_quantity_dec)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_invt_uvalue)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_invt_total)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_invt_discount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_vat_amount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_invt_net)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_icat_path)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_invt_desc)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_item_code)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcg_totalextraamounts)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_extraamountsfinal)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lci_deductionsamount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_extraamounttotalvat)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_deductions_entity)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_withheldamountfinal)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_deductionsamount_label)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_withheldamount_entity)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_withheldamountfinal_label)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_extraamountsfinal_label)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_extraamounttotalvat_label)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lcg_vatcategory)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.li_invt_tax)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lci_vatExemptionCategory)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
