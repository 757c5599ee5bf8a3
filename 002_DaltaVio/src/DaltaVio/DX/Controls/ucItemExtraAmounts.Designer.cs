using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;

namespace DaltaVio.DX.Controls
{
	public partial class ucItemExtraAmounts : DevExpress.XtraEditors.XtraUserControl
	{
		private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.tle_feesPercentCategory = new DevExpress.XtraEditors.TreeListLookUpEdit();
            this.treeList11 = new DevExpress.XtraTreeList.TreeList();
            this.tlc_fees_mydatacode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlc_fees_name = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemMemoEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.tlc_fees_value = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemHypertextLabel11 = new DevExpress.XtraEditors.Repository.RepositoryItemHypertextLabel();
            this.te_feesAmount = new DevExpress.XtraEditors.SpinEdit();
            this.tle_otherTaxesPercentCategory = new DevExpress.XtraEditors.TreeListLookUpEdit();
            this.treeList2 = new DevExpress.XtraTreeList.TreeList();
            this.tlc_othertaxes_mydatacode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlc_othertaxes_name = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemMemoEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.tlc_othertaxes_value = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.te_otherTaxesAmount = new DevExpress.XtraEditors.SpinEdit();
            this.tle_stampDutyPercentCategory = new DevExpress.XtraEditors.TreeListLookUpEdit();
            this.treeList3 = new DevExpress.XtraTreeList.TreeList();
            this.tlc_stumpduty_mydatacode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlc_stumpduty_name = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlc_stumpduty_value = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tle_withheldPercentCategory1 = new DevExpress.XtraEditors.TreeListLookUpEdit();
            this.treeListLookUpEdit1TreeList1 = new DevExpress.XtraTreeList.TreeList();
            this.tlc_withheld_mydatacode1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlc_withheld_name1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemMemoEdit21 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.tlc_withheld_value1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemMemoEdit12 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.te_withheldAmount1 = new DevExpress.XtraEditors.SpinEdit();
            this.te_stampDutyAmount = new DevExpress.XtraEditors.SpinEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcg_group_extraamounts = new DevExpress.XtraLayout.LayoutControlGroup();
            this.li_feescateg = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_feescategamount = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_othertaxescateg = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_othertaxescategamount = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_stampdutycateg = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lcg_group_withheldcategory = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_stampdutycategamount = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControl11 = new DevExpress.XtraLayout.LayoutControl();
            this.se_invt_extraamounttotalvat = new DevExpress.XtraEditors.SpinEdit();
            this.tle_vatexemptioncategory = new DevExpress.XtraEditors.TreeListLookUpEdit();
            this.treeList4 = new DevExpress.XtraTreeList.TreeList();
            this.tlc_vatexemptioncategory_mydatacode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlc_vatexemptioncategory_name = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemMemoEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.se_net = new DevExpress.XtraEditors.SpinEdit();
            this.te_deductionsAmount = new DevExpress.XtraEditors.SpinEdit();
            this.repositoryItemMemoEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.repositoryItemMemoEdit11 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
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
            this.svgImageCollection11 = new DevExpress.Utils.SvgImageCollection(this.components);
            this.Root1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcg_feespercentcategory = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroup21 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.li_invt_quantity_dec = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_invt_uvalue = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_invt_total = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_invt_discount = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_vat_amount = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_invt_net = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup11 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.li_icat_path = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_invt_desc = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_item_code = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.li_extraamountsfinal = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_withheldamountfinal = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_deductionsamount = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_extraamounttotalvat = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcg_vatcategory = new DevExpress.XtraLayout.LayoutControlGroup();
            this.li_invt_tax = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_vatExemptionCategory = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleSeparator11 = new DevExpress.XtraLayout.SimpleSeparator();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem11 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControl12 = new DevExpress.XtraLayout.LayoutControl();
            this.se_invt_extraamounttotalvat1 = new DevExpress.XtraEditors.SpinEdit();
            this.tle_vatexemptioncategory1 = new DevExpress.XtraEditors.TreeListLookUpEdit();
            this.treeList41 = new DevExpress.XtraTreeList.TreeList();
            this.tlc_vatexemptioncategory_mydatacode1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlc_vatexemptioncategory_name1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemMemoEdit51 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.se_net1 = new DevExpress.XtraEditors.SpinEdit();
            this.te_deductionsAmount1 = new DevExpress.XtraEditors.SpinEdit();
            this.te_feesAmount1 = new DevExpress.XtraEditors.SpinEdit();
            this.te_otherTaxesAmount1 = new DevExpress.XtraEditors.SpinEdit();
            this.tle_feesPercentCategory1 = new DevExpress.XtraEditors.TreeListLookUpEdit();
            this.treeList12 = new DevExpress.XtraTreeList.TreeList();
            this.tlc_fees_mydatacode1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlc_fees_name1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemMemoEdit31 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.tlc_fees_value1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemHypertextLabel12 = new DevExpress.XtraEditors.Repository.RepositoryItemHypertextLabel();
            this.tle_otherTaxesPercentCategory1 = new DevExpress.XtraEditors.TreeListLookUpEdit();
            this.treeList21 = new DevExpress.XtraTreeList.TreeList();
            this.tlc_othertaxes_mydatacode1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlc_othertaxes_name1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemMemoEdit41 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.tlc_othertaxes_value1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tle_stampDutyPercentCategory1 = new DevExpress.XtraEditors.TreeListLookUpEdit();
            this.treeList31 = new DevExpress.XtraTreeList.TreeList();
            this.tlc_stumpduty_mydatacode1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlc_stumpduty_name1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlc_stumpduty_value1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.me_invt_desc1 = new DevExpress.XtraEditors.MemoEdit();
            this.se_quantity_dec1 = new DevExpress.XtraEditors.SpinEdit();
            this.se_invt_uvalue1 = new DevExpress.XtraEditors.SpinEdit();
            this.se_invt_discount1 = new DevExpress.XtraEditors.SpinEdit();
            this.te_invt_tax1 = new DevExpress.XtraEditors.TextEdit();
            this.se_invt_total1 = new DevExpress.XtraEditors.SpinEdit();
            this.se_invt_withheldamountfinal1 = new DevExpress.XtraEditors.SpinEdit();
            this.te_item_codename1 = new DevExpress.XtraEditors.TextEdit();
            this.se_vat_amount1 = new DevExpress.XtraEditors.SpinEdit();
            this.se_invt_extraamountfinal1 = new DevExpress.XtraEditors.SpinEdit();
            this.te_icat_path1 = new DevExpress.XtraEditors.ButtonEdit();
            this.svgImageCollection12 = new DevExpress.Utils.SvgImageCollection(this.components);
            this.Root2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcg_feespercentcategory1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.li_feesPercentCategory = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_feesAmount = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_otherTaxesPercentCategory = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_otherTaxesAmount = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_stampDutyPercentCategory = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem41 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lcg_withheldcategory1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup22 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.li_invt_quantity_dec1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_invt_uvalue1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_invt_total1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_invt_discount1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_vat_amount1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_invt_net1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup12 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.li_icat_path1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_invt_desc1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_item_code1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup31 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.li_extraamountsfinal1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_withheldamountfinal1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_deductionsamount1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_extraamounttotalvat1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcg_vatcategory1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.li_invt_tax1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_vatExemptionCategory1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleSeparator12 = new DevExpress.XtraLayout.SimpleSeparator();
            this.emptySpaceItem31 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem21 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem12 = new DevExpress.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tle_feesPercentCategory.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemHypertextLabel11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.te_feesAmount.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tle_otherTaxesPercentCategory.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.te_otherTaxesAmount.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tle_stampDutyPercentCategory.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tle_withheldPercentCategory1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeListLookUpEdit1TreeList1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.te_withheldAmount1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.te_stampDutyAmount.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcg_group_extraamounts)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_feescateg)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_feescategamount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_othertaxescateg)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_othertaxescategamount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_stampdutycateg)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcg_group_withheldcategory)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_stampdutycategamount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl11)).BeginInit();
			this.layoutControl11.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.se_invt_extraamounttotalvat.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tle_vatexemptioncategory.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.se_net.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.te_deductionsAmount.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit11)).BeginInit();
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
			((System.ComponentModel.ISupportInitialize)(this.svgImageCollection11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcg_feespercentcategory)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_quantity_dec)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_uvalue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_total)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_discount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_vat_amount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_net)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_icat_path)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_desc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_item_code)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_extraamountsfinal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_withheldamountfinal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lci_deductionsamount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_extraamounttotalvat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcg_vatcategory)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_tax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lci_vatExemptionCategory)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl12)).BeginInit();
			this.layoutControl12.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.se_invt_extraamounttotalvat1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tle_vatexemptioncategory1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList41)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit51)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.se_net1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.te_deductionsAmount1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.te_feesAmount1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.te_otherTaxesAmount1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tle_feesPercentCategory1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit31)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemHypertextLabel12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tle_otherTaxesPercentCategory1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit41)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tle_stampDutyPercentCategory1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList31)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.me_invt_desc1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.se_quantity_dec1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.se_invt_uvalue1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.se_invt_discount1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.te_invt_tax1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.se_invt_total1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.se_invt_withheldamountfinal1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.te_item_codename1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.se_vat_amount1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.se_invt_extraamountfinal1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.te_icat_path1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.svgImageCollection12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcg_feespercentcategory1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_feesPercentCategory)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_feesAmount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_otherTaxesPercentCategory)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_otherTaxesAmount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_stampDutyPercentCategory)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem41)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcg_withheldcategory1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup22)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_quantity_dec1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_uvalue1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_total1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_discount1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_vat_amount1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_net1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_icat_path1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_desc1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_item_code1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup31)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_extraamountsfinal1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_withheldamountfinal1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lci_deductionsamount1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_extraamounttotalvat1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcg_vatcategory1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_tax1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lci_vatExemptionCategory1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem31)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.Controls.Add(this.tle_feesPercentCategory);
			this.layoutControl1.Controls.Add(this.te_feesAmount);
			this.layoutControl1.Controls.Add(this.tle_otherTaxesPercentCategory);
			this.layoutControl1.Controls.Add(this.te_otherTaxesAmount);
			this.layoutControl1.Controls.Add(this.tle_stampDutyPercentCategory);
			this.layoutControl1.Controls.Add(this.tle_withheldPercentCategory1);
			this.layoutControl1.Controls.Add(this.te_withheldAmount1);
			this.layoutControl1.Controls.Add(this.te_stampDutyAmount);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(407, 0, 650, 400);
			this.layoutControl1.Root = this.Root;
			this.layoutControl1.Size = new System.Drawing.Size(355, 250);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// tle_feesPercentCategory
			// 
			this.tle_feesPercentCategory.EditValue = "";
			this.tle_feesPercentCategory.Location = new System.Drawing.Point(7, 44);
			this.tle_feesPercentCategory.Name = "tle_feesPercentCategory";
			this.tle_feesPercentCategory.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
			this.tle_feesPercentCategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.tle_feesPercentCategory.Properties.NullText = "";
			this.tle_feesPercentCategory.Properties.TreeList = this.treeList11;
			this.tle_feesPercentCategory.Size = new System.Drawing.Size(241, 20);
			this.tle_feesPercentCategory.StyleController = this.layoutControl1;
			this.tle_feesPercentCategory.TabIndex = 5;
			this.tle_feesPercentCategory.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.lu_PercentCategory_CustomDisplayText);
			// 
			// treeList11
			// 
			this.treeList11.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlc_fees_mydatacode,
            this.tlc_fees_name,
            this.tlc_fees_value});
			this.treeList11.Location = new System.Drawing.Point(0, 0);
			this.treeList11.Name = "treeList11";
			this.treeList11.OptionsView.AutoWidth = false;
			this.treeList11.OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.True;
			this.treeList11.OptionsView.ShowButtons = false;
			this.treeList11.OptionsView.ShowIndentAsRowStyle = true;
			this.treeList11.OptionsView.ShowIndicator = false;
			this.treeList11.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit3,
            this.repositoryItemHypertextLabel11});
			this.treeList11.Size = new System.Drawing.Size(400, 200);
			this.treeList11.TabIndex = 0;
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
			// repositoryItemHypertextLabel11
			// 
			this.repositoryItemHypertextLabel11.Name = "repositoryItemHypertextLabel11";
			// 
			// te_feesAmount
			// 
			this.te_feesAmount.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.te_feesAmount.Location = new System.Drawing.Point(252, 44);
			this.te_feesAmount.Name = "te_feesAmount";
			this.te_feesAmount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.te_feesAmount.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.te_feesAmount.Properties.Mask.EditMask = "#########,##0.00### $";
			this.te_feesAmount.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.te_feesAmount.Size = new System.Drawing.Size(96, 20);
			this.te_feesAmount.StyleController = this.layoutControl1;
			this.te_feesAmount.TabIndex = 5;
			// 
			// tle_otherTaxesPercentCategory
			// 
			this.tle_otherTaxesPercentCategory.Location = new System.Drawing.Point(7, 85);
			this.tle_otherTaxesPercentCategory.Name = "tle_otherTaxesPercentCategory";
			this.tle_otherTaxesPercentCategory.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
			this.tle_otherTaxesPercentCategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.tle_otherTaxesPercentCategory.Properties.NullText = "";
			this.tle_otherTaxesPercentCategory.Properties.TreeList = this.treeList2;
			this.tle_otherTaxesPercentCategory.Size = new System.Drawing.Size(241, 20);
			this.tle_otherTaxesPercentCategory.StyleController = this.layoutControl1;
			this.tle_otherTaxesPercentCategory.TabIndex = 6;
			this.tle_otherTaxesPercentCategory.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.lu_PercentCategory_CustomDisplayText);
			// 
			// treeList2
			// 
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
			// te_otherTaxesAmount
			// 
			this.te_otherTaxesAmount.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.te_otherTaxesAmount.Location = new System.Drawing.Point(252, 85);
			this.te_otherTaxesAmount.Name = "te_otherTaxesAmount";
			this.te_otherTaxesAmount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.te_otherTaxesAmount.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.te_otherTaxesAmount.Properties.Mask.EditMask = "#########,##0.00### $";
			this.te_otherTaxesAmount.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.te_otherTaxesAmount.Size = new System.Drawing.Size(96, 20);
			this.te_otherTaxesAmount.StyleController = this.layoutControl1;
			this.te_otherTaxesAmount.TabIndex = 6;
			// 
			// tle_stampDutyPercentCategory
			// 
			this.tle_stampDutyPercentCategory.Location = new System.Drawing.Point(7, 126);
			this.tle_stampDutyPercentCategory.Name = "tle_stampDutyPercentCategory";
			this.tle_stampDutyPercentCategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.tle_stampDutyPercentCategory.Properties.NullText = "";
			this.tle_stampDutyPercentCategory.Properties.TreeList = this.treeList3;
			this.tle_stampDutyPercentCategory.Size = new System.Drawing.Size(241, 20);
			this.tle_stampDutyPercentCategory.StyleController = this.layoutControl1;
			this.tle_stampDutyPercentCategory.TabIndex = 7;
			this.tle_stampDutyPercentCategory.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.lu_PercentCategory_CustomDisplayText);
			// 
			// treeList3
			// 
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
			// tle_withheldPercentCategory1
			// 
			this.tle_withheldPercentCategory1.Location = new System.Drawing.Point(12, 192);
			this.tle_withheldPercentCategory1.MinimumSize = new System.Drawing.Size(0, 20);
			this.tle_withheldPercentCategory1.Name = "tle_withheldPercentCategory1";
			this.tle_withheldPercentCategory1.Properties.AutoHeight = false;
			this.tle_withheldPercentCategory1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.tle_withheldPercentCategory1.Properties.NullText = "";
			this.tle_withheldPercentCategory1.Properties.TreeList = this.treeListLookUpEdit1TreeList1;
			this.tle_withheldPercentCategory1.Size = new System.Drawing.Size(231, 20);
			this.tle_withheldPercentCategory1.StyleController = this.layoutControl1;
			this.tle_withheldPercentCategory1.TabIndex = 4;
			this.tle_withheldPercentCategory1.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.lu_PercentCategory_CustomDisplayText);
			// 
			// treeListLookUpEdit1TreeList1
			// 
			this.treeListLookUpEdit1TreeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlc_withheld_mydatacode1,
            this.tlc_withheld_name1,
            this.tlc_withheld_value1});
			this.treeListLookUpEdit1TreeList1.Location = new System.Drawing.Point(0, 0);
			this.treeListLookUpEdit1TreeList1.Name = "treeListLookUpEdit1TreeList1";
			this.treeListLookUpEdit1TreeList1.OptionsView.ShowButtons = false;
			this.treeListLookUpEdit1TreeList1.OptionsView.ShowIndentAsRowStyle = true;
			this.treeListLookUpEdit1TreeList1.OptionsView.ShowIndicator = false;
			this.treeListLookUpEdit1TreeList1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit12});
			this.treeListLookUpEdit1TreeList1.Size = new System.Drawing.Size(400, 200);
			this.treeListLookUpEdit1TreeList1.TabIndex = 0;
			// 
			// tlc_withheld_mydatacode1
			// 
			this.tlc_withheld_mydatacode1.AppearanceHeader.Options.UseTextOptions = true;
			this.tlc_withheld_mydatacode1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.tlc_withheld_mydatacode1.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.tlc_withheld_mydatacode1.Caption = "#";
			this.tlc_withheld_mydatacode1.FieldName = "MyDataCode";
			this.tlc_withheld_mydatacode1.MaxWidth = 30;
			this.tlc_withheld_mydatacode1.MinWidth = 30;
			this.tlc_withheld_mydatacode1.Name = "tlc_withheld_mydatacode1";
			this.tlc_withheld_mydatacode1.OptionsColumn.FixedWidth = true;
			this.tlc_withheld_mydatacode1.Visible = true;
			this.tlc_withheld_mydatacode1.VisibleIndex = 0;
			this.tlc_withheld_mydatacode1.Width = 30;
			// 
			// tlc_withheld_name1
			// 
			this.tlc_withheld_name1.Caption = "Κατηγορία";
			this.tlc_withheld_name1.ColumnEdit = this.repositoryItemMemoEdit21;
			this.tlc_withheld_name1.FieldName = "Name";
			this.tlc_withheld_name1.MinWidth = 150;
			this.tlc_withheld_name1.Name = "tlc_withheld_name1";
			this.tlc_withheld_name1.Visible = true;
			this.tlc_withheld_name1.VisibleIndex = 1;
			this.tlc_withheld_name1.Width = 279;
			// 
			// repositoryItemMemoEdit21
			// 
			this.repositoryItemMemoEdit21.Name = "repositoryItemMemoEdit21";
			// 
			// tlc_withheld_value1
			// 
			this.tlc_withheld_value1.Caption = "%";
			this.tlc_withheld_value1.FieldName = "ValueDecimal";
			this.tlc_withheld_value1.Format.FormatString = "p";
			this.tlc_withheld_value1.Format.FormatType = DevExpress.Utils.FormatType.Custom;
			this.tlc_withheld_value1.MaxWidth = 80;
			this.tlc_withheld_value1.MinWidth = 50;
			this.tlc_withheld_value1.Name = "tlc_withheld_value1";
			this.tlc_withheld_value1.Visible = true;
			this.tlc_withheld_value1.VisibleIndex = 2;
			this.tlc_withheld_value1.Width = 61;
			// 
			// repositoryItemMemoEdit12
			// 
			this.repositoryItemMemoEdit12.Name = "repositoryItemMemoEdit12";
			// 
			// te_withheldAmount1
			// 
			this.te_withheldAmount1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.te_withheldAmount1.Location = new System.Drawing.Point(247, 192);
			this.te_withheldAmount1.Name = "te_withheldAmount1";
			this.te_withheldAmount1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.te_withheldAmount1.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.te_withheldAmount1.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.te_withheldAmount1.Properties.MaskSettings.Set("mask", "#########,##0.00### $");
			this.te_withheldAmount1.Size = new System.Drawing.Size(96, 20);
			this.te_withheldAmount1.StyleController = this.layoutControl1;
			this.te_withheldAmount1.TabIndex = 4;
			// 
			// te_stampDutyAmount
			// 
			this.te_stampDutyAmount.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.te_stampDutyAmount.Location = new System.Drawing.Point(252, 126);
			this.te_stampDutyAmount.Name = "te_stampDutyAmount";
			this.te_stampDutyAmount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.te_stampDutyAmount.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.te_stampDutyAmount.Properties.Mask.EditMask = "#########,##0.00### $";
			this.te_stampDutyAmount.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.te_stampDutyAmount.Size = new System.Drawing.Size(96, 20);
			this.te_stampDutyAmount.StyleController = this.layoutControl1;
			this.te_stampDutyAmount.TabIndex = 6;
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcg_group_extraamounts});
			this.Root.Name = "Root";
			this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.Root.Size = new System.Drawing.Size(355, 250);
			this.Root.TextVisible = false;
			// 
			// lcg_group_extraamounts
			// 
			this.lcg_group_extraamounts.CustomizationFormText = "Επιβαρύνσεις";
			this.lcg_group_extraamounts.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.li_feescateg,
            this.li_feescategamount,
            this.li_othertaxescateg,
            this.li_othertaxescategamount,
            this.li_stampdutycateg,
            this.emptySpaceItem1,
            this.lcg_group_withheldcategory,
            this.li_stampdutycategamount,
            this.emptySpaceItem5});
			this.lcg_group_extraamounts.Location = new System.Drawing.Point(0, 0);
			this.lcg_group_extraamounts.Name = "lcg_group_extraamounts";
			this.lcg_group_extraamounts.OptionsItemText.TextToControlDistance = 3;
			this.lcg_group_extraamounts.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcg_group_extraamounts.Size = new System.Drawing.Size(355, 250);
			this.lcg_group_extraamounts.Text = "Επιβαρύνσεις";
			// 
			// li_feescateg
			// 
			this.li_feescateg.Control = this.tle_feesPercentCategory;
			this.li_feescateg.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
			this.li_feescateg.CustomizationFormText = "Address line 2:";
			this.li_feescateg.Location = new System.Drawing.Point(0, 0);
			this.li_feescateg.MaxSize = new System.Drawing.Size(0, 40);
			this.li_feescateg.MinSize = new System.Drawing.Size(174, 40);
			this.li_feescateg.Name = "li_feescateg";
			this.li_feescateg.Size = new System.Drawing.Size(245, 40);
			this.li_feescateg.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_feescateg.Text = "Κατηγορία Τελών";
			this.li_feescateg.TextLocation = DevExpress.Utils.Locations.Top;
			this.li_feescateg.TextSize = new System.Drawing.Size(170, 13);
			// 
			// li_feescategamount
			// 
			this.li_feescategamount.Control = this.te_feesAmount;
			this.li_feescategamount.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
			this.li_feescategamount.CustomizationFormText = "Address line 2:";
			this.li_feescategamount.Location = new System.Drawing.Point(245, 0);
			this.li_feescategamount.MaxSize = new System.Drawing.Size(100, 40);
			this.li_feescategamount.MinSize = new System.Drawing.Size(100, 40);
			this.li_feescategamount.Name = "li_feescategamount";
			this.li_feescategamount.Size = new System.Drawing.Size(100, 40);
			this.li_feescategamount.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_feescategamount.Text = "Ποσό";
			this.li_feescategamount.TextLocation = DevExpress.Utils.Locations.Top;
			this.li_feescategamount.TextSize = new System.Drawing.Size(170, 13);
			// 
			// li_othertaxescateg
			// 
			this.li_othertaxescateg.Control = this.tle_otherTaxesPercentCategory;
			this.li_othertaxescateg.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
			this.li_othertaxescateg.CustomizationFormText = "City:";
			this.li_othertaxescateg.Location = new System.Drawing.Point(0, 41);
			this.li_othertaxescateg.MaxSize = new System.Drawing.Size(0, 40);
			this.li_othertaxescateg.MinSize = new System.Drawing.Size(174, 40);
			this.li_othertaxescateg.Name = "li_othertaxescateg";
			this.li_othertaxescateg.Size = new System.Drawing.Size(245, 40);
			this.li_othertaxescateg.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_othertaxescateg.Text = "Κατηγορία Λοιπών Φόρων";
			this.li_othertaxescateg.TextLocation = DevExpress.Utils.Locations.Top;
			this.li_othertaxescateg.TextSize = new System.Drawing.Size(170, 13);
			// 
			// li_othertaxescategamount
			// 
			this.li_othertaxescategamount.Control = this.te_otherTaxesAmount;
			this.li_othertaxescategamount.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
			this.li_othertaxescategamount.CustomizationFormText = "City:";
			this.li_othertaxescategamount.Location = new System.Drawing.Point(245, 41);
			this.li_othertaxescategamount.MaxSize = new System.Drawing.Size(100, 40);
			this.li_othertaxescategamount.MinSize = new System.Drawing.Size(100, 40);
			this.li_othertaxescategamount.Name = "li_othertaxescategamount";
			this.li_othertaxescategamount.Size = new System.Drawing.Size(100, 40);
			this.li_othertaxescategamount.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_othertaxescategamount.Text = "Ποσό";
			this.li_othertaxescategamount.TextLocation = DevExpress.Utils.Locations.Top;
			this.li_othertaxescategamount.TextSize = new System.Drawing.Size(170, 13);
			// 
			// li_stampdutycateg
			// 
			this.li_stampdutycateg.Control = this.tle_stampDutyPercentCategory;
			this.li_stampdutycateg.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
			this.li_stampdutycateg.CustomizationFormText = "State/Province/Region:";
			this.li_stampdutycateg.Location = new System.Drawing.Point(0, 82);
			this.li_stampdutycateg.MaxSize = new System.Drawing.Size(0, 40);
			this.li_stampdutycateg.MinSize = new System.Drawing.Size(174, 40);
			this.li_stampdutycateg.Name = "li_stampdutycateg";
			this.li_stampdutycateg.Size = new System.Drawing.Size(245, 40);
			this.li_stampdutycateg.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_stampdutycateg.Text = "Κατηγορία Συντελεστή Χαρτοσήμου";
			this.li_stampdutycateg.TextLocation = DevExpress.Utils.Locations.Top;
			this.li_stampdutycateg.TextSize = new System.Drawing.Size(170, 13);
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem4";
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 40);
			this.emptySpaceItem1.MaxSize = new System.Drawing.Size(0, 1);
			this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 1);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(345, 1);
			this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem1.Text = "emptySpaceItem4";
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lcg_group_withheldcategory
			// 
			this.lcg_group_withheldcategory.CustomizationFormText = "Παρακρατούμενος Φόρος";
			this.lcg_group_withheldcategory.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.layoutControlItem7});
			this.lcg_group_withheldcategory.Location = new System.Drawing.Point(0, 122);
			this.lcg_group_withheldcategory.Name = "lcg_group_withheldcategory";
			this.lcg_group_withheldcategory.OptionsItemText.TextToControlDistance = 3;
			this.lcg_group_withheldcategory.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcg_group_withheldcategory.Size = new System.Drawing.Size(345, 97);
			this.lcg_group_withheldcategory.Text = "Παρακρατούμενος Φόρος";
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.tle_withheldPercentCategory1;
			this.layoutControlItem6.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
			this.layoutControlItem6.CustomizationFormText = "Κατηγορία Παρ. Φόρου";
			this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem6.MaxSize = new System.Drawing.Size(0, 40);
			this.layoutControlItem6.MinSize = new System.Drawing.Size(174, 40);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Size = new System.Drawing.Size(235, 66);
			this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem6.Text = "Κατηγορία Παρ. Φόρου";
			this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Top;
			this.layoutControlItem6.TextSize = new System.Drawing.Size(170, 13);
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.te_withheldAmount1;
			this.layoutControlItem7.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
			this.layoutControlItem7.CustomizationFormText = "Address line 1:";
			this.layoutControlItem7.Location = new System.Drawing.Point(235, 0);
			this.layoutControlItem7.MaxSize = new System.Drawing.Size(100, 40);
			this.layoutControlItem7.MinSize = new System.Drawing.Size(100, 40);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.Size = new System.Drawing.Size(100, 66);
			this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem7.Text = "Ποσό";
			this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Top;
			this.layoutControlItem7.TextSize = new System.Drawing.Size(170, 13);
			// 
			// li_stampdutycategamount
			// 
			this.li_stampdutycategamount.Control = this.te_stampDutyAmount;
			this.li_stampdutycategamount.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
			this.li_stampdutycategamount.CustomizationFormText = "City:";
			this.li_stampdutycategamount.Location = new System.Drawing.Point(245, 82);
			this.li_stampdutycategamount.MaxSize = new System.Drawing.Size(100, 40);
			this.li_stampdutycategamount.MinSize = new System.Drawing.Size(100, 40);
			this.li_stampdutycategamount.Name = "li_stampdutycategamount";
			this.li_stampdutycategamount.Size = new System.Drawing.Size(100, 40);
			this.li_stampdutycategamount.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_stampdutycategamount.Text = "Ποσό";
			this.li_stampdutycategamount.TextLocation = DevExpress.Utils.Locations.Top;
			this.li_stampdutycategamount.TextSize = new System.Drawing.Size(170, 13);
			// 
			// emptySpaceItem5
			// 
			this.emptySpaceItem5.AllowHotTrack = false;
			this.emptySpaceItem5.Location = new System.Drawing.Point(0, 81);
			this.emptySpaceItem5.MaxSize = new System.Drawing.Size(0, 1);
			this.emptySpaceItem5.MinSize = new System.Drawing.Size(104, 1);
			this.emptySpaceItem5.Name = "emptySpaceItem5";
			this.emptySpaceItem5.Size = new System.Drawing.Size(345, 1);
			this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControl11
			// 
			this.layoutControl11.Controls.Add(this.se_invt_extraamounttotalvat);
			this.layoutControl11.Controls.Add(this.tle_vatexemptioncategory);
			this.layoutControl11.Controls.Add(this.se_net);
			this.layoutControl11.Controls.Add(this.te_deductionsAmount);
			this.layoutControl11.Controls.Add(this.me_invt_desc);
			this.layoutControl11.Controls.Add(this.se_quantity_dec);
			this.layoutControl11.Controls.Add(this.se_invt_uvalue);
			this.layoutControl11.Controls.Add(this.se_invt_discount);
			this.layoutControl11.Controls.Add(this.te_invt_tax);
			this.layoutControl11.Controls.Add(this.se_invt_total);
			this.layoutControl11.Controls.Add(this.se_invt_withheldamountfinal);
			this.layoutControl11.Controls.Add(this.te_item_codename);
			this.layoutControl11.Controls.Add(this.se_vat_amount);
			this.layoutControl11.Controls.Add(this.se_invt_extraamountfinal);
			this.layoutControl11.Controls.Add(this.te_icat_path);
			this.layoutControl11.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl11.Location = new System.Drawing.Point(0, 0);
			this.layoutControl11.Name = "layoutControl11";
			this.layoutControl11.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(948, 298, 650, 400);
			this.layoutControl11.Root = this.Root1;
			this.layoutControl11.Size = new System.Drawing.Size(800, 383);
			this.layoutControl11.TabIndex = 0;
			this.layoutControl11.Text = "layoutControl1";
			// 
			// se_invt_extraamounttotalvat
			// 
			this.se_invt_extraamounttotalvat.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_invt_extraamounttotalvat.Location = new System.Drawing.Point(488, 288);
			this.se_invt_extraamounttotalvat.Name = "se_invt_extraamounttotalvat";
			this.se_invt_extraamounttotalvat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_invt_extraamounttotalvat.Size = new System.Drawing.Size(303, 20);
			this.se_invt_extraamounttotalvat.StyleController = this.layoutControl11;
			this.se_invt_extraamounttotalvat.TabIndex = 23;
			// 
			// tle_vatexemptioncategory
			// 
			this.tle_vatexemptioncategory.EditValue = "";
			this.tle_vatexemptioncategory.Location = new System.Drawing.Point(78, 198);
			this.tle_vatexemptioncategory.Name = "tle_vatexemptioncategory";
			this.tle_vatexemptioncategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.tle_vatexemptioncategory.Properties.TreeList = this.treeList4;
			this.tle_vatexemptioncategory.Size = new System.Drawing.Size(301, 20);
			this.tle_vatexemptioncategory.StyleController = this.layoutControl11;
			this.tle_vatexemptioncategory.TabIndex = 22;
			// 
			// treeList4
			// 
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
			this.se_net.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_net.Location = new System.Drawing.Point(268, 288);
			this.se_net.Name = "se_net";
			this.se_net.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_net.Size = new System.Drawing.Size(111, 20);
			this.se_net.StyleController = this.layoutControl11;
			this.se_net.TabIndex = 9;
			// 
			// te_deductionsAmount
			// 
			this.te_deductionsAmount.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.te_deductionsAmount.Location = new System.Drawing.Point(488, 336);
			this.te_deductionsAmount.Name = "te_deductionsAmount";
			this.te_deductionsAmount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.te_deductionsAmount.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.te_deductionsAmount.Properties.Mask.EditMask = "#########,##0.00### $";
			this.te_deductionsAmount.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.te_deductionsAmount.Size = new System.Drawing.Size(303, 20);
			this.te_deductionsAmount.StyleController = this.layoutControl11;
			this.te_deductionsAmount.TabIndex = 8;
			// 
			// repositoryItemMemoEdit2
			// 
			this.repositoryItemMemoEdit2.Name = "repositoryItemMemoEdit2";
			// 
			// repositoryItemMemoEdit11
			// 
			this.repositoryItemMemoEdit11.Name = "repositoryItemMemoEdit11";
			// 
			// me_invt_desc
			// 
			this.me_invt_desc.Location = new System.Drawing.Point(9, 89);
			this.me_invt_desc.Name = "me_invt_desc";
			this.me_invt_desc.Size = new System.Drawing.Size(370, 58);
			this.me_invt_desc.StyleController = this.layoutControl11;
			this.me_invt_desc.TabIndex = 10;
			// 
			// se_quantity_dec
			// 
			this.se_quantity_dec.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_quantity_dec.Location = new System.Drawing.Point(94, 264);
			this.se_quantity_dec.Name = "se_quantity_dec";
			this.se_quantity_dec.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_quantity_dec.Size = new System.Drawing.Size(85, 20);
			this.se_quantity_dec.StyleController = this.layoutControl11;
			this.se_quantity_dec.TabIndex = 11;
			// 
			// se_invt_uvalue
			// 
			this.se_invt_uvalue.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_invt_uvalue.Location = new System.Drawing.Point(268, 264);
			this.se_invt_uvalue.Name = "se_invt_uvalue";
			this.se_invt_uvalue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_invt_uvalue.Size = new System.Drawing.Size(111, 20);
			this.se_invt_uvalue.StyleController = this.layoutControl11;
			this.se_invt_uvalue.TabIndex = 12;
			// 
			// se_invt_discount
			// 
			this.se_invt_discount.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_invt_discount.Location = new System.Drawing.Point(94, 288);
			this.se_invt_discount.Name = "se_invt_discount";
			this.se_invt_discount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_invt_discount.Size = new System.Drawing.Size(85, 20);
			this.se_invt_discount.StyleController = this.layoutControl11;
			this.se_invt_discount.TabIndex = 14;
			// 
			// te_invt_tax
			// 
			this.te_invt_tax.Location = new System.Drawing.Point(9, 198);
			this.te_invt_tax.MinimumSize = new System.Drawing.Size(0, 20);
			this.te_invt_tax.Name = "te_invt_tax";
			this.te_invt_tax.Size = new System.Drawing.Size(65, 20);
			this.te_invt_tax.StyleController = this.layoutControl11;
			this.te_invt_tax.TabIndex = 15;
			// 
			// se_invt_total
			// 
			this.se_invt_total.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_invt_total.Location = new System.Drawing.Point(94, 336);
			this.se_invt_total.Name = "se_invt_total";
			this.se_invt_total.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_invt_total.Size = new System.Drawing.Size(285, 20);
			this.se_invt_total.StyleController = this.layoutControl11;
			this.se_invt_total.TabIndex = 16;
			// 
			// se_invt_withheldamountfinal
			// 
			this.se_invt_withheldamountfinal.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_invt_withheldamountfinal.Location = new System.Drawing.Point(488, 312);
			this.se_invt_withheldamountfinal.Name = "se_invt_withheldamountfinal";
			this.se_invt_withheldamountfinal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_invt_withheldamountfinal.Size = new System.Drawing.Size(303, 20);
			this.se_invt_withheldamountfinal.StyleController = this.layoutControl11;
			this.se_invt_withheldamountfinal.TabIndex = 17;
			// 
			// te_item_codename
			// 
			this.te_item_codename.Location = new System.Drawing.Point(9, 46);
			this.te_item_codename.Name = "te_item_codename";
			this.te_item_codename.Size = new System.Drawing.Size(83, 20);
			this.te_item_codename.StyleController = this.layoutControl11;
			this.te_item_codename.TabIndex = 18;
			// 
			// se_vat_amount
			// 
			this.se_vat_amount.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_vat_amount.Location = new System.Drawing.Point(94, 312);
			this.se_vat_amount.Name = "se_vat_amount";
			this.se_vat_amount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_vat_amount.Size = new System.Drawing.Size(285, 20);
			this.se_vat_amount.StyleController = this.layoutControl11;
			this.se_vat_amount.TabIndex = 19;
			// 
			// se_invt_extraamountfinal
			// 
			this.se_invt_extraamountfinal.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_invt_extraamountfinal.Location = new System.Drawing.Point(488, 264);
			this.se_invt_extraamountfinal.Name = "se_invt_extraamountfinal";
			this.se_invt_extraamountfinal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_invt_extraamountfinal.Size = new System.Drawing.Size(303, 20);
			this.se_invt_extraamountfinal.StyleController = this.layoutControl11;
			this.se_invt_extraamountfinal.TabIndex = 21;
			// 
			// te_icat_path
			// 
			this.te_icat_path.EditValue = "";
			this.te_icat_path.Location = new System.Drawing.Point(96, 46);
			this.te_icat_path.Name = "te_icat_path";
			this.te_icat_path.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
			this.te_icat_path.Properties.HtmlImages = this.svgImageCollection11;
			this.te_icat_path.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.te_icat_path.Size = new System.Drawing.Size(283, 20);
			this.te_icat_path.StyleController = this.layoutControl11;
			this.te_icat_path.TabIndex = 20;
			// 
			// Root1
			// 
			this.Root1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.Root1.GroupBordersVisible = false;
			this.Root1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcg_feespercentcategory,
            this.layoutControlGroup21,
            this.layoutControlGroup11,
            this.layoutControlGroup3,
            this.lcg_vatcategory,
            this.simpleSeparator11,
            this.emptySpaceItem3,
            this.emptySpaceItem2,
            this.emptySpaceItem11});
			this.Root1.Name = "Root1";
			this.Root1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.Root1.Size = new System.Drawing.Size(800, 383);
			this.Root1.TextVisible = false;
			// 
			// lcg_feespercentcategory
			// 
			this.lcg_feespercentcategory.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem4});
			this.lcg_feespercentcategory.Location = new System.Drawing.Point(394, 0);
			this.lcg_feespercentcategory.Name = "lcg_feespercentcategory";
			this.lcg_feespercentcategory.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcg_feespercentcategory.Size = new System.Drawing.Size(402, 32);
			this.lcg_feespercentcategory.Text = "Επιβαρύνσεις";
			// 
			// emptySpaceItem4
			// 
			this.emptySpaceItem4.AllowHotTrack = false;
			this.emptySpaceItem4.Location = new System.Drawing.Point(0, 0);
			this.emptySpaceItem4.MaxSize = new System.Drawing.Size(0, 1);
			this.emptySpaceItem4.MinSize = new System.Drawing.Size(104, 1);
			this.emptySpaceItem4.Name = "emptySpaceItem4";
			this.emptySpaceItem4.Size = new System.Drawing.Size(392, 1);
			this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroup21
			// 
			this.layoutControlGroup21.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.li_invt_quantity_dec,
            this.li_invt_uvalue,
            this.li_invt_total,
            this.li_invt_discount,
            this.li_vat_amount,
            this.li_invt_net});
			this.layoutControlGroup21.Location = new System.Drawing.Point(0, 234);
			this.layoutControlGroup21.Name = "layoutControlGroup21";
			this.layoutControlGroup21.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.layoutControlGroup21.Size = new System.Drawing.Size(384, 127);
			this.layoutControlGroup21.Text = "Ποσά Καθαρής αξίας";
			// 
			// li_invt_quantity_dec
			// 
			this.li_invt_quantity_dec.Control = this.se_quantity_dec;
			this.li_invt_quantity_dec.Location = new System.Drawing.Point(0, 0);
			this.li_invt_quantity_dec.MaxSize = new System.Drawing.Size(0, 24);
			this.li_invt_quantity_dec.MinSize = new System.Drawing.Size(165, 24);
			this.li_invt_quantity_dec.Name = "li_invt_quantity_dec";
			this.li_invt_quantity_dec.Size = new System.Drawing.Size(174, 24);
			this.li_invt_quantity_dec.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_invt_quantity_dec.Text = "Ποσότητα";
			this.li_invt_quantity_dec.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_invt_quantity_dec.TextLocation = DevExpress.Utils.Locations.Left;
			this.li_invt_quantity_dec.TextSize = new System.Drawing.Size(80, 20);
			this.li_invt_quantity_dec.TextToControlDistance = 5;
			// 
			// li_invt_uvalue
			// 
			this.li_invt_uvalue.Control = this.se_invt_uvalue;
			this.li_invt_uvalue.Location = new System.Drawing.Point(174, 0);
			this.li_invt_uvalue.MaxSize = new System.Drawing.Size(0, 24);
			this.li_invt_uvalue.MinSize = new System.Drawing.Size(165, 24);
			this.li_invt_uvalue.Name = "li_invt_uvalue";
			this.li_invt_uvalue.Size = new System.Drawing.Size(200, 24);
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
			this.li_invt_total.Size = new System.Drawing.Size(374, 24);
			this.li_invt_total.Text = "Σύνολο";
			this.li_invt_total.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_invt_total.TextLocation = DevExpress.Utils.Locations.Left;
			this.li_invt_total.TextSize = new System.Drawing.Size(85, 0);
			this.li_invt_total.TextToControlDistance = 0;
			// 
			// li_invt_discount
			// 
			this.li_invt_discount.Control = this.se_invt_discount;
			this.li_invt_discount.Location = new System.Drawing.Point(0, 24);
			this.li_invt_discount.MinSize = new System.Drawing.Size(165, 24);
			this.li_invt_discount.Name = "li_invt_discount";
			this.li_invt_discount.Size = new System.Drawing.Size(174, 24);
			this.li_invt_discount.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_invt_discount.Text = "Έκπτωση";
			this.li_invt_discount.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_invt_discount.TextLocation = DevExpress.Utils.Locations.Left;
			this.li_invt_discount.TextSize = new System.Drawing.Size(80, 0);
			this.li_invt_discount.TextToControlDistance = 5;
			// 
			// li_vat_amount
			// 
			this.li_vat_amount.Control = this.se_vat_amount;
			this.li_vat_amount.Location = new System.Drawing.Point(0, 48);
			this.li_vat_amount.Name = "li_vat_amount";
			this.li_vat_amount.Size = new System.Drawing.Size(374, 24);
			this.li_vat_amount.Text = "ΦΠΑ Καθ. αξίας";
			this.li_vat_amount.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_vat_amount.TextSize = new System.Drawing.Size(80, 0);
			this.li_vat_amount.TextToControlDistance = 5;
			// 
			// li_invt_net
			// 
			this.li_invt_net.Control = this.se_net;
			this.li_invt_net.Location = new System.Drawing.Point(174, 24);
			this.li_invt_net.MaxSize = new System.Drawing.Size(0, 24);
			this.li_invt_net.MinSize = new System.Drawing.Size(165, 24);
			this.li_invt_net.Name = "li_invt_net";
			this.li_invt_net.Size = new System.Drawing.Size(200, 24);
			this.li_invt_net.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_invt_net.Text = "Καθαρή Αξία";
			this.li_invt_net.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_invt_net.TextLocation = DevExpress.Utils.Locations.Left;
			this.li_invt_net.TextSize = new System.Drawing.Size(80, 20);
			this.li_invt_net.TextToControlDistance = 5;
			// 
			// layoutControlGroup11
			// 
			this.layoutControlGroup11.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.li_icat_path,
            this.li_invt_desc,
            this.li_item_code});
			this.layoutControlGroup11.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup11.Name = "layoutControlGroup11";
			this.layoutControlGroup11.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.layoutControlGroup11.Size = new System.Drawing.Size(384, 152);
			this.layoutControlGroup11.Text = "Στοιχεία είδους/υπηρεσίας";
			// 
			// li_icat_path
			// 
			this.li_icat_path.Control = this.te_icat_path;
			this.li_icat_path.Location = new System.Drawing.Point(87, 0);
			this.li_icat_path.MinSize = new System.Drawing.Size(84, 40);
			this.li_icat_path.Name = "li_icat_path";
			this.li_icat_path.Size = new System.Drawing.Size(287, 40);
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
			this.li_invt_desc.Size = new System.Drawing.Size(374, 81);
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
			this.li_item_code.Size = new System.Drawing.Size(87, 40);
			this.li_item_code.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_item_code.Text = "Κωδικός";
			this.li_item_code.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_item_code.TextLocation = DevExpress.Utils.Locations.Top;
			this.li_item_code.TextSize = new System.Drawing.Size(80, 13);
			this.li_item_code.TextToControlDistance = 3;
			// 
			// layoutControlGroup3
			// 
			this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.li_extraamountsfinal,
            this.li_withheldamountfinal,
            this.lci_deductionsamount,
            this.li_extraamounttotalvat});
			this.layoutControlGroup3.Location = new System.Drawing.Point(394, 234);
			this.layoutControlGroup3.Name = "layoutControlGroup3";
			this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.layoutControlGroup3.Size = new System.Drawing.Size(402, 127);
			this.layoutControlGroup3.Text = "Ποσά Επιβαρύνσεων/Κρατήσεων";
			// 
			// li_extraamountsfinal
			// 
			this.li_extraamountsfinal.Control = this.se_invt_extraamountfinal;
			this.li_extraamountsfinal.Location = new System.Drawing.Point(0, 0);
			this.li_extraamountsfinal.Name = "li_extraamountsfinal";
			this.li_extraamountsfinal.Size = new System.Drawing.Size(392, 24);
			this.li_extraamountsfinal.Text = "Επιβαρύνσεις";
			this.li_extraamountsfinal.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_extraamountsfinal.TextLocation = DevExpress.Utils.Locations.Left;
			this.li_extraamountsfinal.TextSize = new System.Drawing.Size(85, 0);
			this.li_extraamountsfinal.TextToControlDistance = 0;
			// 
			// li_withheldamountfinal
			// 
			this.li_withheldamountfinal.Control = this.se_invt_withheldamountfinal;
			this.li_withheldamountfinal.Location = new System.Drawing.Point(0, 48);
			this.li_withheldamountfinal.Name = "li_withheldamountfinal";
			this.li_withheldamountfinal.Size = new System.Drawing.Size(392, 24);
			this.li_withheldamountfinal.Text = "Παρ. Φόρος";
			this.li_withheldamountfinal.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_withheldamountfinal.TextLocation = DevExpress.Utils.Locations.Left;
			this.li_withheldamountfinal.TextSize = new System.Drawing.Size(85, 0);
			this.li_withheldamountfinal.TextToControlDistance = 0;
			// 
			// lci_deductionsamount
			// 
			this.lci_deductionsamount.Control = this.te_deductionsAmount;
			this.lci_deductionsamount.Location = new System.Drawing.Point(0, 72);
			this.lci_deductionsamount.Name = "lci_deductionsamount";
			this.lci_deductionsamount.Size = new System.Drawing.Size(392, 24);
			this.lci_deductionsamount.Text = "Κρατήσεις";
			this.lci_deductionsamount.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.lci_deductionsamount.TextLocation = DevExpress.Utils.Locations.Left;
			this.lci_deductionsamount.TextSize = new System.Drawing.Size(85, 0);
			this.lci_deductionsamount.TextToControlDistance = 0;
			// 
			// li_extraamounttotalvat
			// 
			this.li_extraamounttotalvat.Control = this.se_invt_extraamounttotalvat;
			this.li_extraamounttotalvat.Location = new System.Drawing.Point(0, 24);
			this.li_extraamounttotalvat.Name = "li_extraamounttotalvat";
			this.li_extraamounttotalvat.Size = new System.Drawing.Size(392, 24);
			this.li_extraamounttotalvat.Text = "ΦΠΑ Επιβαρ.";
			this.li_extraamounttotalvat.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_extraamounttotalvat.TextLocation = DevExpress.Utils.Locations.Left;
			this.li_extraamounttotalvat.TextSize = new System.Drawing.Size(85, 0);
			this.li_extraamounttotalvat.TextToControlDistance = 0;
			// 
			// lcg_vatcategory
			// 
			this.lcg_vatcategory.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.li_invt_tax,
            this.lci_vatExemptionCategory});
			this.lcg_vatcategory.Location = new System.Drawing.Point(0, 152);
			this.lcg_vatcategory.Name = "lcg_vatcategory";
			this.lcg_vatcategory.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcg_vatcategory.Size = new System.Drawing.Size(384, 71);
			this.lcg_vatcategory.Text = "ΦΠΑ";
			// 
			// li_invt_tax
			// 
			this.li_invt_tax.Control = this.te_invt_tax;
			this.li_invt_tax.Location = new System.Drawing.Point(0, 0);
			this.li_invt_tax.MaxSize = new System.Drawing.Size(0, 40);
			this.li_invt_tax.MinSize = new System.Drawing.Size(65, 40);
			this.li_invt_tax.Name = "li_invt_tax";
			this.li_invt_tax.Size = new System.Drawing.Size(69, 40);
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
			this.lci_vatExemptionCategory.Size = new System.Drawing.Size(305, 40);
			this.lci_vatExemptionCategory.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lci_vatExemptionCategory.Text = "Αιτία Εξαίρεσης ΦΠΑ";
			this.lci_vatExemptionCategory.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.lci_vatExemptionCategory.TextLocation = DevExpress.Utils.Locations.Top;
			this.lci_vatExemptionCategory.TextSize = new System.Drawing.Size(75, 13);
			this.lci_vatExemptionCategory.TextToControlDistance = 3;
			// 
			// simpleSeparator11
			// 
			this.simpleSeparator11.AllowHotTrack = false;
			this.simpleSeparator11.Location = new System.Drawing.Point(0, 223);
			this.simpleSeparator11.Name = "simpleSeparator11";
			this.simpleSeparator11.Size = new System.Drawing.Size(796, 11);
			this.simpleSeparator11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.simpleSeparator11.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 5, 5);
			// 
			// emptySpaceItem3
			// 
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new System.Drawing.Point(384, 0);
			this.emptySpaceItem3.MaxSize = new System.Drawing.Size(10, 222);
			this.emptySpaceItem3.MinSize = new System.Drawing.Size(10, 222);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(10, 223);
			this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(384, 234);
			this.emptySpaceItem2.MaxSize = new System.Drawing.Size(10, 127);
			this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 127);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(10, 127);
			this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem11
			// 
			this.emptySpaceItem11.AllowHotTrack = false;
			this.emptySpaceItem11.Location = new System.Drawing.Point(0, 361);
			this.emptySpaceItem11.MinSize = new System.Drawing.Size(104, 5);
			this.emptySpaceItem11.Name = "emptySpaceItem11";
			this.emptySpaceItem11.Size = new System.Drawing.Size(796, 18);
			this.emptySpaceItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControl12
			// 
			this.layoutControl12.Controls.Add(this.se_invt_extraamounttotalvat1);
			this.layoutControl12.Controls.Add(this.tle_vatexemptioncategory1);
			this.layoutControl12.Controls.Add(this.se_net1);
			this.layoutControl12.Controls.Add(this.te_deductionsAmount1);
			this.layoutControl12.Controls.Add(this.te_feesAmount1);
			this.layoutControl12.Controls.Add(this.te_otherTaxesAmount1);
			this.layoutControl12.Controls.Add(this.tle_feesPercentCategory1);
			this.layoutControl12.Controls.Add(this.tle_otherTaxesPercentCategory1);
			this.layoutControl12.Controls.Add(this.tle_stampDutyPercentCategory1);
			this.layoutControl12.Controls.Add(this.me_invt_desc1);
			this.layoutControl12.Controls.Add(this.se_quantity_dec1);
			this.layoutControl12.Controls.Add(this.se_invt_uvalue1);
			this.layoutControl12.Controls.Add(this.se_invt_discount1);
			this.layoutControl12.Controls.Add(this.te_invt_tax1);
			this.layoutControl12.Controls.Add(this.se_invt_total1);
			this.layoutControl12.Controls.Add(this.se_invt_withheldamountfinal1);
			this.layoutControl12.Controls.Add(this.te_item_codename1);
			this.layoutControl12.Controls.Add(this.se_vat_amount1);
			this.layoutControl12.Controls.Add(this.se_invt_extraamountfinal1);
			this.layoutControl12.Controls.Add(this.te_icat_path1);
			this.layoutControl12.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl12.Location = new System.Drawing.Point(0, 0);
			this.layoutControl12.Name = "layoutControl12";
			this.layoutControl12.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(948, 298, 650, 400);
			this.layoutControl12.Root = this.Root2;
			this.layoutControl12.Size = new System.Drawing.Size(800, 383);
			this.layoutControl12.TabIndex = 0;
			this.layoutControl12.Text = "layoutControl1";
			// 
			// se_invt_extraamounttotalvat1
			// 
			this.se_invt_extraamounttotalvat1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_invt_extraamounttotalvat1.Location = new System.Drawing.Point(488, 288);
			this.se_invt_extraamounttotalvat1.Name = "se_invt_extraamounttotalvat1";
			this.se_invt_extraamounttotalvat1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_invt_extraamounttotalvat1.Size = new System.Drawing.Size(303, 20);
			this.se_invt_extraamounttotalvat1.StyleController = this.layoutControl12;
			this.se_invt_extraamounttotalvat1.TabIndex = 23;
			// 
			// tle_vatexemptioncategory1
			// 
			this.tle_vatexemptioncategory1.EditValue = "";
			this.tle_vatexemptioncategory1.Location = new System.Drawing.Point(78, 198);
			this.tle_vatexemptioncategory1.Name = "tle_vatexemptioncategory1";
			this.tle_vatexemptioncategory1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.tle_vatexemptioncategory1.Properties.TreeList = this.treeList41;
			this.tle_vatexemptioncategory1.Size = new System.Drawing.Size(301, 20);
			this.tle_vatexemptioncategory1.StyleController = this.layoutControl12;
			this.tle_vatexemptioncategory1.TabIndex = 22;
			// 
			// treeList41
			// 
			this.treeList41.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlc_vatexemptioncategory_mydatacode1,
            this.tlc_vatexemptioncategory_name1});
			this.treeList41.Location = new System.Drawing.Point(0, 0);
			this.treeList41.Name = "treeList41";
			this.treeList41.OptionsView.ShowIndentAsRowStyle = true;
			this.treeList41.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit51});
			this.treeList41.Size = new System.Drawing.Size(400, 200);
			this.treeList41.TabIndex = 0;
			// 
			// tlc_vatexemptioncategory_mydatacode1
			// 
			this.tlc_vatexemptioncategory_mydatacode1.AppearanceHeader.Options.UseTextOptions = true;
			this.tlc_vatexemptioncategory_mydatacode1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.tlc_vatexemptioncategory_mydatacode1.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.tlc_vatexemptioncategory_mydatacode1.Caption = "#";
			this.tlc_vatexemptioncategory_mydatacode1.FieldName = "MyDataCode";
			this.tlc_vatexemptioncategory_mydatacode1.MaxWidth = 30;
			this.tlc_vatexemptioncategory_mydatacode1.MinWidth = 30;
			this.tlc_vatexemptioncategory_mydatacode1.Name = "tlc_vatexemptioncategory_mydatacode1";
			this.tlc_vatexemptioncategory_mydatacode1.OptionsColumn.FixedWidth = true;
			this.tlc_vatexemptioncategory_mydatacode1.Visible = true;
			this.tlc_vatexemptioncategory_mydatacode1.VisibleIndex = 0;
			this.tlc_vatexemptioncategory_mydatacode1.Width = 30;
			// 
			// tlc_vatexemptioncategory_name1
			// 
			this.tlc_vatexemptioncategory_name1.Caption = "Κατηγορία";
			this.tlc_vatexemptioncategory_name1.ColumnEdit = this.repositoryItemMemoEdit51;
			this.tlc_vatexemptioncategory_name1.FieldName = "Name";
			this.tlc_vatexemptioncategory_name1.Name = "tlc_vatexemptioncategory_name1";
			this.tlc_vatexemptioncategory_name1.Visible = true;
			this.tlc_vatexemptioncategory_name1.VisibleIndex = 1;
			this.tlc_vatexemptioncategory_name1.Width = 241;
			// 
			// repositoryItemMemoEdit51
			// 
			this.repositoryItemMemoEdit51.Name = "repositoryItemMemoEdit51";
			// 
			// se_net1
			// 
			this.se_net1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_net1.Location = new System.Drawing.Point(268, 288);
			this.se_net1.Name = "se_net1";
			this.se_net1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_net1.Size = new System.Drawing.Size(111, 20);
			this.se_net1.StyleController = this.layoutControl12;
			this.se_net1.TabIndex = 9;
			// 
			// te_deductionsAmount1
			// 
			this.te_deductionsAmount1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.te_deductionsAmount1.Location = new System.Drawing.Point(488, 336);
			this.te_deductionsAmount1.Name = "te_deductionsAmount1";
			this.te_deductionsAmount1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.te_deductionsAmount1.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.te_deductionsAmount1.Properties.Mask.EditMask = "#########,##0.00### $";
			this.te_deductionsAmount1.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.te_deductionsAmount1.Size = new System.Drawing.Size(303, 20);
			this.te_deductionsAmount1.StyleController = this.layoutControl12;
			this.te_deductionsAmount1.TabIndex = 8;
			// 
			// te_feesAmount1
			// 
			this.te_feesAmount1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.te_feesAmount1.Location = new System.Drawing.Point(695, 46);
			this.te_feesAmount1.Name = "te_feesAmount1";
			this.te_feesAmount1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.te_feesAmount1.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.te_feesAmount1.Properties.Mask.EditMask = "#########,##0.00### $";
			this.te_feesAmount1.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.te_feesAmount1.Size = new System.Drawing.Size(96, 20);
			this.te_feesAmount1.StyleController = this.layoutControl12;
			this.te_feesAmount1.TabIndex = 5;
			// 
			// te_otherTaxesAmount1
			// 
			this.te_otherTaxesAmount1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.te_otherTaxesAmount1.Location = new System.Drawing.Point(695, 87);
			this.te_otherTaxesAmount1.Name = "te_otherTaxesAmount1";
			this.te_otherTaxesAmount1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.te_otherTaxesAmount1.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.te_otherTaxesAmount1.Properties.Mask.EditMask = "#########,##0.00### $";
			this.te_otherTaxesAmount1.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.te_otherTaxesAmount1.Size = new System.Drawing.Size(96, 20);
			this.te_otherTaxesAmount1.StyleController = this.layoutControl12;
			this.te_otherTaxesAmount1.TabIndex = 6;
			// 
			// tle_feesPercentCategory1
			// 
			this.tle_feesPercentCategory1.EditValue = "";
			this.tle_feesPercentCategory1.Location = new System.Drawing.Point(403, 46);
			this.tle_feesPercentCategory1.Name = "tle_feesPercentCategory1";
			this.tle_feesPercentCategory1.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
			this.tle_feesPercentCategory1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.tle_feesPercentCategory1.Properties.NullText = "";
			this.tle_feesPercentCategory1.Properties.TreeList = this.treeList12;
			this.tle_feesPercentCategory1.Size = new System.Drawing.Size(288, 20);
			this.tle_feesPercentCategory1.StyleController = this.layoutControl12;
			this.tle_feesPercentCategory1.TabIndex = 5;
			// 
			// treeList12
			// 
			this.treeList12.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlc_fees_mydatacode1,
            this.tlc_fees_name1,
            this.tlc_fees_value1});
			this.treeList12.Location = new System.Drawing.Point(0, 0);
			this.treeList12.Name = "treeList12";
			this.treeList12.OptionsView.AutoWidth = false;
			this.treeList12.OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.True;
			this.treeList12.OptionsView.ShowButtons = false;
			this.treeList12.OptionsView.ShowIndentAsRowStyle = true;
			this.treeList12.OptionsView.ShowIndicator = false;
			this.treeList12.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit31,
            this.repositoryItemHypertextLabel12});
			this.treeList12.Size = new System.Drawing.Size(400, 200);
			this.treeList12.TabIndex = 0;
			// 
			// tlc_fees_mydatacode1
			// 
			this.tlc_fees_mydatacode1.AppearanceHeader.Options.UseTextOptions = true;
			this.tlc_fees_mydatacode1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.tlc_fees_mydatacode1.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.tlc_fees_mydatacode1.Caption = "#";
			this.tlc_fees_mydatacode1.FieldName = "MyDataCode";
			this.tlc_fees_mydatacode1.MaxWidth = 30;
			this.tlc_fees_mydatacode1.MinWidth = 30;
			this.tlc_fees_mydatacode1.Name = "tlc_fees_mydatacode1";
			this.tlc_fees_mydatacode1.OptionsColumn.FixedWidth = true;
			this.tlc_fees_mydatacode1.Visible = true;
			this.tlc_fees_mydatacode1.VisibleIndex = 0;
			this.tlc_fees_mydatacode1.Width = 30;
			// 
			// tlc_fees_name1
			// 
			this.tlc_fees_name1.AppearanceHeader.Options.UseTextOptions = true;
			this.tlc_fees_name1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.tlc_fees_name1.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.tlc_fees_name1.Caption = "Κατηγορία";
			this.tlc_fees_name1.ColumnEdit = this.repositoryItemMemoEdit31;
			this.tlc_fees_name1.FieldName = "Caption";
			this.tlc_fees_name1.MinWidth = 150;
			this.tlc_fees_name1.Name = "tlc_fees_name1";
			this.tlc_fees_name1.Visible = true;
			this.tlc_fees_name1.VisibleIndex = 1;
			this.tlc_fees_name1.Width = 279;
			// 
			// repositoryItemMemoEdit31
			// 
			this.repositoryItemMemoEdit31.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
			this.repositoryItemMemoEdit31.Name = "repositoryItemMemoEdit31";
			// 
			// tlc_fees_value1
			// 
			this.tlc_fees_value1.AppearanceHeader.Options.UseTextOptions = true;
			this.tlc_fees_value1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.tlc_fees_value1.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.tlc_fees_value1.Caption = "%";
			this.tlc_fees_value1.FieldName = "ValueDecimal";
			this.tlc_fees_value1.Format.FormatString = "p";
			this.tlc_fees_value1.Format.FormatType = DevExpress.Utils.FormatType.Custom;
			this.tlc_fees_value1.MaxWidth = 80;
			this.tlc_fees_value1.MinWidth = 80;
			this.tlc_fees_value1.Name = "tlc_fees_value1";
			this.tlc_fees_value1.Visible = true;
			this.tlc_fees_value1.VisibleIndex = 2;
			this.tlc_fees_value1.Width = 80;
			// 
			// repositoryItemHypertextLabel12
			// 
			this.repositoryItemHypertextLabel12.Name = "repositoryItemHypertextLabel12";
			// 
			// tle_otherTaxesPercentCategory1
			// 
			this.tle_otherTaxesPercentCategory1.Location = new System.Drawing.Point(403, 87);
			this.tle_otherTaxesPercentCategory1.Name = "tle_otherTaxesPercentCategory1";
			this.tle_otherTaxesPercentCategory1.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
			this.tle_otherTaxesPercentCategory1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.tle_otherTaxesPercentCategory1.Properties.NullText = "";
			this.tle_otherTaxesPercentCategory1.Properties.TreeList = this.treeList21;
			this.tle_otherTaxesPercentCategory1.Size = new System.Drawing.Size(288, 20);
			this.tle_otherTaxesPercentCategory1.StyleController = this.layoutControl12;
			this.tle_otherTaxesPercentCategory1.TabIndex = 6;
			// 
			// treeList21
			// 
			this.treeList21.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlc_othertaxes_mydatacode1,
            this.tlc_othertaxes_name1,
            this.tlc_othertaxes_value1});
			this.treeList21.Location = new System.Drawing.Point(0, 0);
			this.treeList21.Name = "treeList21";
			this.treeList21.OptionsView.ShowButtons = false;
			this.treeList21.OptionsView.ShowIndentAsRowStyle = true;
			this.treeList21.OptionsView.ShowIndicator = false;
			this.treeList21.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit41});
			this.treeList21.Size = new System.Drawing.Size(400, 200);
			this.treeList21.TabIndex = 0;
			// 
			// tlc_othertaxes_mydatacode1
			// 
			this.tlc_othertaxes_mydatacode1.AppearanceHeader.Options.UseTextOptions = true;
			this.tlc_othertaxes_mydatacode1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.tlc_othertaxes_mydatacode1.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.tlc_othertaxes_mydatacode1.Caption = "#";
			this.tlc_othertaxes_mydatacode1.FieldName = "MyDataCode";
			this.tlc_othertaxes_mydatacode1.MaxWidth = 30;
			this.tlc_othertaxes_mydatacode1.MinWidth = 30;
			this.tlc_othertaxes_mydatacode1.Name = "tlc_othertaxes_mydatacode1";
			this.tlc_othertaxes_mydatacode1.OptionsColumn.FixedWidth = true;
			this.tlc_othertaxes_mydatacode1.Visible = true;
			this.tlc_othertaxes_mydatacode1.VisibleIndex = 0;
			this.tlc_othertaxes_mydatacode1.Width = 30;
			// 
			// tlc_othertaxes_name1
			// 
			this.tlc_othertaxes_name1.Caption = "Κατηγορία";
			this.tlc_othertaxes_name1.ColumnEdit = this.repositoryItemMemoEdit41;
			this.tlc_othertaxes_name1.FieldName = "Name";
			this.tlc_othertaxes_name1.MinWidth = 150;
			this.tlc_othertaxes_name1.Name = "tlc_othertaxes_name1";
			this.tlc_othertaxes_name1.Visible = true;
			this.tlc_othertaxes_name1.VisibleIndex = 1;
			this.tlc_othertaxes_name1.Width = 279;
			// 
			// repositoryItemMemoEdit41
			// 
			this.repositoryItemMemoEdit41.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
			this.repositoryItemMemoEdit41.Name = "repositoryItemMemoEdit41";
			// 
			// tlc_othertaxes_value1
			// 
			this.tlc_othertaxes_value1.Caption = "%";
			this.tlc_othertaxes_value1.FieldName = "ValueDecimal";
			this.tlc_othertaxes_value1.Format.FormatString = "p";
			this.tlc_othertaxes_value1.Format.FormatType = DevExpress.Utils.FormatType.Custom;
			this.tlc_othertaxes_value1.MaxWidth = 80;
			this.tlc_othertaxes_value1.MinWidth = 50;
			this.tlc_othertaxes_value1.Name = "tlc_othertaxes_value1";
			this.tlc_othertaxes_value1.Visible = true;
			this.tlc_othertaxes_value1.VisibleIndex = 2;
			this.tlc_othertaxes_value1.Width = 61;
			// 
			// tle_stampDutyPercentCategory1
			// 
			this.tle_stampDutyPercentCategory1.Location = new System.Drawing.Point(403, 127);
			this.tle_stampDutyPercentCategory1.Name = "tle_stampDutyPercentCategory1";
			this.tle_stampDutyPercentCategory1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.tle_stampDutyPercentCategory1.Properties.NullText = "";
			this.tle_stampDutyPercentCategory1.Properties.TreeList = this.treeList31;
			this.tle_stampDutyPercentCategory1.Size = new System.Drawing.Size(388, 20);
			this.tle_stampDutyPercentCategory1.StyleController = this.layoutControl12;
			this.tle_stampDutyPercentCategory1.TabIndex = 7;
			// 
			// treeList31
			// 
			this.treeList31.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlc_stumpduty_mydatacode1,
            this.tlc_stumpduty_name1,
            this.tlc_stumpduty_value1});
			this.treeList31.Location = new System.Drawing.Point(0, 0);
			this.treeList31.Name = "treeList31";
			this.treeList31.OptionsView.ShowButtons = false;
			this.treeList31.OptionsView.ShowIndentAsRowStyle = true;
			this.treeList31.OptionsView.ShowIndicator = false;
			this.treeList31.Size = new System.Drawing.Size(400, 200);
			this.treeList31.TabIndex = 0;
			// 
			// tlc_stumpduty_mydatacode1
			// 
			this.tlc_stumpduty_mydatacode1.AppearanceHeader.Options.UseTextOptions = true;
			this.tlc_stumpduty_mydatacode1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.tlc_stumpduty_mydatacode1.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.tlc_stumpduty_mydatacode1.Caption = "#";
			this.tlc_stumpduty_mydatacode1.FieldName = "MyDataCode";
			this.tlc_stumpduty_mydatacode1.MaxWidth = 30;
			this.tlc_stumpduty_mydatacode1.MinWidth = 30;
			this.tlc_stumpduty_mydatacode1.Name = "tlc_stumpduty_mydatacode1";
			this.tlc_stumpduty_mydatacode1.OptionsColumn.FixedWidth = true;
			this.tlc_stumpduty_mydatacode1.Visible = true;
			this.tlc_stumpduty_mydatacode1.VisibleIndex = 0;
			this.tlc_stumpduty_mydatacode1.Width = 30;
			// 
			// tlc_stumpduty_name1
			// 
			this.tlc_stumpduty_name1.Caption = "Κατηγορία";
			this.tlc_stumpduty_name1.FieldName = "Name";
			this.tlc_stumpduty_name1.MinWidth = 150;
			this.tlc_stumpduty_name1.Name = "tlc_stumpduty_name1";
			this.tlc_stumpduty_name1.Visible = true;
			this.tlc_stumpduty_name1.VisibleIndex = 1;
			this.tlc_stumpduty_name1.Width = 279;
			// 
			// tlc_stumpduty_value1
			// 
			this.tlc_stumpduty_value1.Caption = "%";
			this.tlc_stumpduty_value1.FieldName = "ValueDecimal";
			this.tlc_stumpduty_value1.Format.FormatString = "p";
			this.tlc_stumpduty_value1.Format.FormatType = DevExpress.Utils.FormatType.Custom;
			this.tlc_stumpduty_value1.MaxWidth = 80;
			this.tlc_stumpduty_value1.MinWidth = 50;
			this.tlc_stumpduty_value1.Name = "tlc_stumpduty_value1";
			this.tlc_stumpduty_value1.Visible = true;
			this.tlc_stumpduty_value1.VisibleIndex = 2;
			this.tlc_stumpduty_value1.Width = 61;
			// 
			// me_invt_desc1
			// 
			this.me_invt_desc1.Location = new System.Drawing.Point(9, 89);
			this.me_invt_desc1.Name = "me_invt_desc1";
			this.me_invt_desc1.Size = new System.Drawing.Size(370, 58);
			this.me_invt_desc1.StyleController = this.layoutControl12;
			this.me_invt_desc1.TabIndex = 10;
			// 
			// se_quantity_dec1
			// 
			this.se_quantity_dec1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_quantity_dec1.Location = new System.Drawing.Point(94, 264);
			this.se_quantity_dec1.Name = "se_quantity_dec1";
			this.se_quantity_dec1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_quantity_dec1.Size = new System.Drawing.Size(85, 20);
			this.se_quantity_dec1.StyleController = this.layoutControl12;
			this.se_quantity_dec1.TabIndex = 11;
			// 
			// se_invt_uvalue1
			// 
			this.se_invt_uvalue1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_invt_uvalue1.Location = new System.Drawing.Point(268, 264);
			this.se_invt_uvalue1.Name = "se_invt_uvalue1";
			this.se_invt_uvalue1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_invt_uvalue1.Size = new System.Drawing.Size(111, 20);
			this.se_invt_uvalue1.StyleController = this.layoutControl12;
			this.se_invt_uvalue1.TabIndex = 12;
			// 
			// se_invt_discount1
			// 
			this.se_invt_discount1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_invt_discount1.Location = new System.Drawing.Point(94, 288);
			this.se_invt_discount1.Name = "se_invt_discount1";
			this.se_invt_discount1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_invt_discount1.Size = new System.Drawing.Size(85, 20);
			this.se_invt_discount1.StyleController = this.layoutControl12;
			this.se_invt_discount1.TabIndex = 14;
			// 
			// te_invt_tax1
			// 
			this.te_invt_tax1.Location = new System.Drawing.Point(9, 198);
			this.te_invt_tax1.MinimumSize = new System.Drawing.Size(0, 20);
			this.te_invt_tax1.Name = "te_invt_tax1";
			this.te_invt_tax1.Size = new System.Drawing.Size(65, 20);
			this.te_invt_tax1.StyleController = this.layoutControl12;
			this.te_invt_tax1.TabIndex = 15;
			// 
			// se_invt_total1
			// 
			this.se_invt_total1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_invt_total1.Location = new System.Drawing.Point(94, 336);
			this.se_invt_total1.Name = "se_invt_total1";
			this.se_invt_total1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_invt_total1.Size = new System.Drawing.Size(285, 20);
			this.se_invt_total1.StyleController = this.layoutControl12;
			this.se_invt_total1.TabIndex = 16;
			// 
			// se_invt_withheldamountfinal1
			// 
			this.se_invt_withheldamountfinal1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_invt_withheldamountfinal1.Location = new System.Drawing.Point(488, 312);
			this.se_invt_withheldamountfinal1.Name = "se_invt_withheldamountfinal1";
			this.se_invt_withheldamountfinal1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_invt_withheldamountfinal1.Size = new System.Drawing.Size(303, 20);
			this.se_invt_withheldamountfinal1.StyleController = this.layoutControl12;
			this.se_invt_withheldamountfinal1.TabIndex = 17;
			// 
			// te_item_codename1
			// 
			this.te_item_codename1.Location = new System.Drawing.Point(9, 46);
			this.te_item_codename1.Name = "te_item_codename1";
			this.te_item_codename1.Size = new System.Drawing.Size(83, 20);
			this.te_item_codename1.StyleController = this.layoutControl12;
			this.te_item_codename1.TabIndex = 18;
			// 
			// se_vat_amount1
			// 
			this.se_vat_amount1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_vat_amount1.Location = new System.Drawing.Point(94, 312);
			this.se_vat_amount1.Name = "se_vat_amount1";
			this.se_vat_amount1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_vat_amount1.Size = new System.Drawing.Size(285, 20);
			this.se_vat_amount1.StyleController = this.layoutControl12;
			this.se_vat_amount1.TabIndex = 19;
			// 
			// se_invt_extraamountfinal1
			// 
			this.se_invt_extraamountfinal1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.se_invt_extraamountfinal1.Location = new System.Drawing.Point(488, 264);
			this.se_invt_extraamountfinal1.Name = "se_invt_extraamountfinal1";
			this.se_invt_extraamountfinal1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.se_invt_extraamountfinal1.Size = new System.Drawing.Size(303, 20);
			this.se_invt_extraamountfinal1.StyleController = this.layoutControl12;
			this.se_invt_extraamountfinal1.TabIndex = 21;
			// 
			// te_icat_path1
			// 
			this.te_icat_path1.EditValue = "";
			this.te_icat_path1.Location = new System.Drawing.Point(96, 46);
			this.te_icat_path1.Name = "te_icat_path1";
			this.te_icat_path1.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
			this.te_icat_path1.Properties.HtmlImages = this.svgImageCollection12;
			this.te_icat_path1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.te_icat_path1.Size = new System.Drawing.Size(283, 20);
			this.te_icat_path1.StyleController = this.layoutControl12;
			this.te_icat_path1.TabIndex = 20;
			// 
			// Root2
			// 
			this.Root2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.Root2.GroupBordersVisible = false;
			this.Root2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcg_feespercentcategory1,
            this.lcg_withheldcategory1,
            this.layoutControlGroup22,
            this.layoutControlGroup12,
            this.layoutControlGroup31,
            this.lcg_vatcategory1,
            this.simpleSeparator12,
            this.emptySpaceItem31,
            this.emptySpaceItem21,
            this.emptySpaceItem12});
			this.Root2.Name = "Root2";
			this.Root2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.Root2.Size = new System.Drawing.Size(800, 383);
			this.Root2.TextVisible = false;
			// 
			// lcg_feespercentcategory1
			// 
			this.lcg_feespercentcategory1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.li_feesPercentCategory,
            this.li_feesAmount,
            this.li_otherTaxesPercentCategory,
            this.li_otherTaxesAmount,
            this.li_stampDutyPercentCategory,
            this.emptySpaceItem41});
			this.lcg_feespercentcategory1.Location = new System.Drawing.Point(394, 0);
			this.lcg_feespercentcategory1.Name = "lcg_feespercentcategory1";
			this.lcg_feespercentcategory1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcg_feespercentcategory1.Size = new System.Drawing.Size(402, 152);
			this.lcg_feespercentcategory1.Text = "Επιβαρύνσεις";
			// 
			// li_feesPercentCategory
			// 
			this.li_feesPercentCategory.Control = this.tle_feesPercentCategory1;
			this.li_feesPercentCategory.CustomizationFormText = "Address line 2:";
			this.li_feesPercentCategory.Location = new System.Drawing.Point(0, 0);
			this.li_feesPercentCategory.MaxSize = new System.Drawing.Size(0, 40);
			this.li_feesPercentCategory.MinSize = new System.Drawing.Size(174, 40);
			this.li_feesPercentCategory.Name = "li_feesPercentCategory";
			this.li_feesPercentCategory.Size = new System.Drawing.Size(292, 40);
			this.li_feesPercentCategory.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_feesPercentCategory.Text = "Κατηγορία Τελών";
			this.li_feesPercentCategory.TextLocation = DevExpress.Utils.Locations.Top;
			this.li_feesPercentCategory.TextSize = new System.Drawing.Size(170, 13);
			// 
			// li_feesAmount
			// 
			this.li_feesAmount.Control = this.te_feesAmount1;
			this.li_feesAmount.CustomizationFormText = "Address line 2:";
			this.li_feesAmount.Location = new System.Drawing.Point(292, 0);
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
			this.li_otherTaxesPercentCategory.Control = this.tle_otherTaxesPercentCategory1;
			this.li_otherTaxesPercentCategory.CustomizationFormText = "City:";
			this.li_otherTaxesPercentCategory.Location = new System.Drawing.Point(0, 41);
			this.li_otherTaxesPercentCategory.MaxSize = new System.Drawing.Size(0, 40);
			this.li_otherTaxesPercentCategory.MinSize = new System.Drawing.Size(174, 40);
			this.li_otherTaxesPercentCategory.Name = "li_otherTaxesPercentCategory";
			this.li_otherTaxesPercentCategory.Size = new System.Drawing.Size(292, 40);
			this.li_otherTaxesPercentCategory.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_otherTaxesPercentCategory.Text = "Κατηγορία Λοιπών Φόρων";
			this.li_otherTaxesPercentCategory.TextLocation = DevExpress.Utils.Locations.Top;
			this.li_otherTaxesPercentCategory.TextSize = new System.Drawing.Size(170, 13);
			// 
			// li_otherTaxesAmount
			// 
			this.li_otherTaxesAmount.Control = this.te_otherTaxesAmount1;
			this.li_otherTaxesAmount.CustomizationFormText = "City:";
			this.li_otherTaxesAmount.Location = new System.Drawing.Point(292, 41);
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
			this.li_stampDutyPercentCategory.Control = this.tle_stampDutyPercentCategory1;
			this.li_stampDutyPercentCategory.CustomizationFormText = "State/Province/Region:";
			this.li_stampDutyPercentCategory.Location = new System.Drawing.Point(0, 81);
			this.li_stampDutyPercentCategory.Name = "li_stampDutyPercentCategory";
			this.li_stampDutyPercentCategory.Size = new System.Drawing.Size(392, 40);
			this.li_stampDutyPercentCategory.Text = "Κατηγορία Συντελεστή Χαρτοσήμου";
			this.li_stampDutyPercentCategory.TextLocation = DevExpress.Utils.Locations.Top;
			this.li_stampDutyPercentCategory.TextSize = new System.Drawing.Size(170, 13);
			// 
			// emptySpaceItem41
			// 
			this.emptySpaceItem41.AllowHotTrack = false;
			this.emptySpaceItem41.Location = new System.Drawing.Point(0, 40);
			this.emptySpaceItem41.MaxSize = new System.Drawing.Size(0, 1);
			this.emptySpaceItem41.MinSize = new System.Drawing.Size(104, 1);
			this.emptySpaceItem41.Name = "emptySpaceItem41";
			this.emptySpaceItem41.Size = new System.Drawing.Size(392, 1);
			this.emptySpaceItem41.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem41.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lcg_withheldcategory1
			// 
			this.lcg_withheldcategory1.Location = new System.Drawing.Point(394, 152);
			this.lcg_withheldcategory1.Name = "lcg_withheldcategory1";
			this.lcg_withheldcategory1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcg_withheldcategory1.Size = new System.Drawing.Size(402, 71);
			this.lcg_withheldcategory1.Text = "Παρακρατούμενος Φόρος";
			// 
			// layoutControlGroup22
			// 
			this.layoutControlGroup22.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.li_invt_quantity_dec1,
            this.li_invt_uvalue1,
            this.li_invt_total1,
            this.li_invt_discount1,
            this.li_vat_amount1,
            this.li_invt_net1});
			this.layoutControlGroup22.Location = new System.Drawing.Point(0, 234);
			this.layoutControlGroup22.Name = "layoutControlGroup22";
			this.layoutControlGroup22.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.layoutControlGroup22.Size = new System.Drawing.Size(384, 127);
			this.layoutControlGroup22.Text = "Ποσά Καθαρής αξίας";
			// 
			// li_invt_quantity_dec1
			// 
			this.li_invt_quantity_dec1.Control = this.se_quantity_dec1;
			this.li_invt_quantity_dec1.Location = new System.Drawing.Point(0, 0);
			this.li_invt_quantity_dec1.MaxSize = new System.Drawing.Size(0, 24);
			this.li_invt_quantity_dec1.MinSize = new System.Drawing.Size(165, 24);
			this.li_invt_quantity_dec1.Name = "li_invt_quantity_dec1";
			this.li_invt_quantity_dec1.Size = new System.Drawing.Size(174, 24);
			this.li_invt_quantity_dec1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_invt_quantity_dec1.Text = "Ποσότητα";
			this.li_invt_quantity_dec1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_invt_quantity_dec1.TextLocation = DevExpress.Utils.Locations.Left;
			this.li_invt_quantity_dec1.TextSize = new System.Drawing.Size(80, 20);
			this.li_invt_quantity_dec1.TextToControlDistance = 5;
			// 
			// li_invt_uvalue1
			// 
			this.li_invt_uvalue1.Control = this.se_invt_uvalue1;
			this.li_invt_uvalue1.Location = new System.Drawing.Point(174, 0);
			this.li_invt_uvalue1.MaxSize = new System.Drawing.Size(0, 24);
			this.li_invt_uvalue1.MinSize = new System.Drawing.Size(165, 24);
			this.li_invt_uvalue1.Name = "li_invt_uvalue1";
			this.li_invt_uvalue1.Size = new System.Drawing.Size(200, 24);
			this.li_invt_uvalue1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_invt_uvalue1.Text = "Τιμή Μονάδας";
			this.li_invt_uvalue1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_invt_uvalue1.TextLocation = DevExpress.Utils.Locations.Left;
			this.li_invt_uvalue1.TextSize = new System.Drawing.Size(80, 13);
			this.li_invt_uvalue1.TextToControlDistance = 5;
			// 
			// li_invt_total1
			// 
			this.li_invt_total1.Control = this.se_invt_total1;
			this.li_invt_total1.Location = new System.Drawing.Point(0, 72);
			this.li_invt_total1.Name = "li_invt_total1";
			this.li_invt_total1.Size = new System.Drawing.Size(374, 24);
			this.li_invt_total1.Text = "Σύνολο";
			this.li_invt_total1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_invt_total1.TextLocation = DevExpress.Utils.Locations.Left;
			this.li_invt_total1.TextSize = new System.Drawing.Size(85, 0);
			this.li_invt_total1.TextToControlDistance = 0;
			// 
			// li_invt_discount1
			// 
			this.li_invt_discount1.Control = this.se_invt_discount1;
			this.li_invt_discount1.Location = new System.Drawing.Point(0, 24);
			this.li_invt_discount1.MinSize = new System.Drawing.Size(165, 24);
			this.li_invt_discount1.Name = "li_invt_discount1";
			this.li_invt_discount1.Size = new System.Drawing.Size(174, 24);
			this.li_invt_discount1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_invt_discount1.Text = "Έκπτωση";
			this.li_invt_discount1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_invt_discount1.TextLocation = DevExpress.Utils.Locations.Left;
			this.li_invt_discount1.TextSize = new System.Drawing.Size(80, 0);
			this.li_invt_discount1.TextToControlDistance = 5;
			// 
			// li_vat_amount1
			// 
			this.li_vat_amount1.Control = this.se_vat_amount1;
			this.li_vat_amount1.Location = new System.Drawing.Point(0, 48);
			this.li_vat_amount1.Name = "li_vat_amount1";
			this.li_vat_amount1.Size = new System.Drawing.Size(374, 24);
			this.li_vat_amount1.Text = "ΦΠΑ Καθ. αξίας";
			this.li_vat_amount1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_vat_amount1.TextSize = new System.Drawing.Size(80, 0);
			this.li_vat_amount1.TextToControlDistance = 5;
			// 
			// li_invt_net1
			// 
			this.li_invt_net1.Control = this.se_net1;
			this.li_invt_net1.Location = new System.Drawing.Point(174, 24);
			this.li_invt_net1.MaxSize = new System.Drawing.Size(0, 24);
			this.li_invt_net1.MinSize = new System.Drawing.Size(165, 24);
			this.li_invt_net1.Name = "li_invt_net1";
			this.li_invt_net1.Size = new System.Drawing.Size(200, 24);
			this.li_invt_net1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_invt_net1.Text = "Καθαρή Αξία";
			this.li_invt_net1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_invt_net1.TextLocation = DevExpress.Utils.Locations.Left;
			this.li_invt_net1.TextSize = new System.Drawing.Size(80, 20);
			this.li_invt_net1.TextToControlDistance = 5;
			// 
			// layoutControlGroup12
			// 
			this.layoutControlGroup12.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.li_icat_path1,
            this.li_invt_desc1,
            this.li_item_code1});
			this.layoutControlGroup12.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup12.Name = "layoutControlGroup12";
			this.layoutControlGroup12.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.layoutControlGroup12.Size = new System.Drawing.Size(384, 152);
			this.layoutControlGroup12.Text = "Στοιχεία είδους/υπηρεσίας";
			// 
			// li_icat_path1
			// 
			this.li_icat_path1.Control = this.te_icat_path1;
			this.li_icat_path1.Location = new System.Drawing.Point(87, 0);
			this.li_icat_path1.MinSize = new System.Drawing.Size(84, 40);
			this.li_icat_path1.Name = "li_icat_path1";
			this.li_icat_path1.Size = new System.Drawing.Size(287, 40);
			this.li_icat_path1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_icat_path1.Text = "Κατηγορία";
			this.li_icat_path1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_icat_path1.TextLocation = DevExpress.Utils.Locations.Top;
			this.li_icat_path1.TextSize = new System.Drawing.Size(80, 13);
			this.li_icat_path1.TextToControlDistance = 3;
			// 
			// li_invt_desc1
			// 
			this.li_invt_desc1.Control = this.me_invt_desc1;
			this.li_invt_desc1.Location = new System.Drawing.Point(0, 40);
			this.li_invt_desc1.MaxSize = new System.Drawing.Size(0, 81);
			this.li_invt_desc1.MinSize = new System.Drawing.Size(65, 81);
			this.li_invt_desc1.Name = "li_invt_desc1";
			this.li_invt_desc1.Size = new System.Drawing.Size(374, 81);
			this.li_invt_desc1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_invt_desc1.Text = "Περιγραφή";
			this.li_invt_desc1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_invt_desc1.TextLocation = DevExpress.Utils.Locations.Top;
			this.li_invt_desc1.TextSize = new System.Drawing.Size(80, 14);
			this.li_invt_desc1.TextToControlDistance = 5;
			// 
			// li_item_code1
			// 
			this.li_item_code1.Control = this.te_item_codename1;
			this.li_item_code1.Location = new System.Drawing.Point(0, 0);
			this.li_item_code1.MaxSize = new System.Drawing.Size(0, 40);
			this.li_item_code1.MinSize = new System.Drawing.Size(85, 40);
			this.li_item_code1.Name = "li_item_code1";
			this.li_item_code1.Size = new System.Drawing.Size(87, 40);
			this.li_item_code1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_item_code1.Text = "Κωδικός";
			this.li_item_code1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_item_code1.TextLocation = DevExpress.Utils.Locations.Top;
			this.li_item_code1.TextSize = new System.Drawing.Size(80, 13);
			this.li_item_code1.TextToControlDistance = 3;
			// 
			// layoutControlGroup31
			// 
			this.layoutControlGroup31.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.li_extraamountsfinal1,
            this.li_withheldamountfinal1,
            this.lci_deductionsamount1,
            this.li_extraamounttotalvat1});
			this.layoutControlGroup31.Location = new System.Drawing.Point(394, 234);
			this.layoutControlGroup31.Name = "layoutControlGroup31";
			this.layoutControlGroup31.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.layoutControlGroup31.Size = new System.Drawing.Size(402, 127);
			this.layoutControlGroup31.Text = "Ποσά Επιβαρύνσεων/Κρατήσεων";
			// 
			// li_extraamountsfinal1
			// 
			this.li_extraamountsfinal1.Control = this.se_invt_extraamountfinal1;
			this.li_extraamountsfinal1.Location = new System.Drawing.Point(0, 0);
			this.li_extraamountsfinal1.Name = "li_extraamountsfinal1";
			this.li_extraamountsfinal1.Size = new System.Drawing.Size(392, 24);
			this.li_extraamountsfinal1.Text = "Επιβαρύνσεις";
			this.li_extraamountsfinal1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_extraamountsfinal1.TextLocation = DevExpress.Utils.Locations.Left;
			this.li_extraamountsfinal1.TextSize = new System.Drawing.Size(85, 0);
			this.li_extraamountsfinal1.TextToControlDistance = 0;
			// 
			// li_withheldamountfinal1
			// 
			this.li_withheldamountfinal1.Control = this.se_invt_withheldamountfinal1;
			this.li_withheldamountfinal1.Location = new System.Drawing.Point(0, 48);
			this.li_withheldamountfinal1.Name = "li_withheldamountfinal1";
			this.li_withheldamountfinal1.Size = new System.Drawing.Size(392, 24);
			this.li_withheldamountfinal1.Text = "Παρ. Φόρος";
			this.li_withheldamountfinal1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_withheldamountfinal1.TextLocation = DevExpress.Utils.Locations.Left;
			this.li_withheldamountfinal1.TextSize = new System.Drawing.Size(85, 0);
			this.li_withheldamountfinal1.TextToControlDistance = 0;
			// 
			// lci_deductionsamount1
			// 
			this.lci_deductionsamount1.Control = this.te_deductionsAmount1;
			this.lci_deductionsamount1.Location = new System.Drawing.Point(0, 72);
			this.lci_deductionsamount1.Name = "lci_deductionsamount1";
			this.lci_deductionsamount1.Size = new System.Drawing.Size(392, 24);
			this.lci_deductionsamount1.Text = "Κρατήσεις";
			this.lci_deductionsamount1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.lci_deductionsamount1.TextLocation = DevExpress.Utils.Locations.Left;
			this.lci_deductionsamount1.TextSize = new System.Drawing.Size(85, 0);
			this.lci_deductionsamount1.TextToControlDistance = 0;
			// 
			// li_extraamounttotalvat1
			// 
			this.li_extraamounttotalvat1.Control = this.se_invt_extraamounttotalvat1;
			this.li_extraamounttotalvat1.Location = new System.Drawing.Point(0, 24);
			this.li_extraamounttotalvat1.Name = "li_extraamounttotalvat1";
			this.li_extraamounttotalvat1.Size = new System.Drawing.Size(392, 24);
			this.li_extraamounttotalvat1.Text = "ΦΠΑ Επιβαρ.";
			this.li_extraamounttotalvat1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_extraamounttotalvat1.TextLocation = DevExpress.Utils.Locations.Left;
			this.li_extraamounttotalvat1.TextSize = new System.Drawing.Size(85, 0);
			this.li_extraamounttotalvat1.TextToControlDistance = 0;
			// 
			// lcg_vatcategory1
			// 
			this.lcg_vatcategory1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.li_invt_tax1,
            this.lci_vatExemptionCategory1});
			this.lcg_vatcategory1.Location = new System.Drawing.Point(0, 152);
			this.lcg_vatcategory1.Name = "lcg_vatcategory1";
			this.lcg_vatcategory1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.lcg_vatcategory1.Size = new System.Drawing.Size(384, 71);
			this.lcg_vatcategory1.Text = "ΦΠΑ";
			// 
			// li_invt_tax1
			// 
			this.li_invt_tax1.Control = this.te_invt_tax1;
			this.li_invt_tax1.Location = new System.Drawing.Point(0, 0);
			this.li_invt_tax1.MaxSize = new System.Drawing.Size(0, 40);
			this.li_invt_tax1.MinSize = new System.Drawing.Size(65, 40);
			this.li_invt_tax1.Name = "li_invt_tax1";
			this.li_invt_tax1.Size = new System.Drawing.Size(69, 40);
			this.li_invt_tax1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.li_invt_tax1.Text = "Συντελεστής";
			this.li_invt_tax1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.li_invt_tax1.TextLocation = DevExpress.Utils.Locations.Top;
			this.li_invt_tax1.TextSize = new System.Drawing.Size(70, 13);
			this.li_invt_tax1.TextToControlDistance = 3;
			// 
			// lci_vatExemptionCategory1
			// 
			this.lci_vatExemptionCategory1.Control = this.tle_vatexemptioncategory1;
			this.lci_vatExemptionCategory1.Location = new System.Drawing.Point(69, 0);
			this.lci_vatExemptionCategory1.MaxSize = new System.Drawing.Size(0, 40);
			this.lci_vatExemptionCategory1.MinSize = new System.Drawing.Size(80, 40);
			this.lci_vatExemptionCategory1.Name = "lci_vatExemptionCategory1";
			this.lci_vatExemptionCategory1.Size = new System.Drawing.Size(305, 40);
			this.lci_vatExemptionCategory1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lci_vatExemptionCategory1.Text = "Αιτία Εξαίρεσης ΦΠΑ";
			this.lci_vatExemptionCategory1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.lci_vatExemptionCategory1.TextLocation = DevExpress.Utils.Locations.Top;
			this.lci_vatExemptionCategory1.TextSize = new System.Drawing.Size(75, 13);
			this.lci_vatExemptionCategory1.TextToControlDistance = 3;
			// 
			// simpleSeparator12
			// 
			this.simpleSeparator12.AllowHotTrack = false;
			this.simpleSeparator12.Location = new System.Drawing.Point(0, 223);
			this.simpleSeparator12.Name = "simpleSeparator12";
			this.simpleSeparator12.Size = new System.Drawing.Size(796, 11);
			this.simpleSeparator12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.simpleSeparator12.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 5, 5);
			// 
			// emptySpaceItem31
			// 
			this.emptySpaceItem31.AllowHotTrack = false;
			this.emptySpaceItem31.Location = new System.Drawing.Point(384, 0);
			this.emptySpaceItem31.MaxSize = new System.Drawing.Size(10, 222);
			this.emptySpaceItem31.MinSize = new System.Drawing.Size(10, 222);
			this.emptySpaceItem31.Name = "emptySpaceItem31";
			this.emptySpaceItem31.Size = new System.Drawing.Size(10, 223);
			this.emptySpaceItem31.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem31.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem21
			// 
			this.emptySpaceItem21.AllowHotTrack = false;
			this.emptySpaceItem21.Location = new System.Drawing.Point(384, 234);
			this.emptySpaceItem21.MaxSize = new System.Drawing.Size(10, 127);
			this.emptySpaceItem21.MinSize = new System.Drawing.Size(10, 127);
			this.emptySpaceItem21.Name = "emptySpaceItem21";
			this.emptySpaceItem21.Size = new System.Drawing.Size(10, 127);
			this.emptySpaceItem21.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem21.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem12
			// 
			this.emptySpaceItem12.AllowHotTrack = false;
			this.emptySpaceItem12.Location = new System.Drawing.Point(0, 361);
			this.emptySpaceItem12.MinSize = new System.Drawing.Size(104, 5);
			this.emptySpaceItem12.Name = "emptySpaceItem12";
			this.emptySpaceItem12.Size = new System.Drawing.Size(796, 18);
			this.emptySpaceItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem12.TextSize = new System.Drawing.Size(0, 0);
			// 
			// ucItemExtraAmounts
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layoutControl1);
			this.Name = "ucItemExtraAmounts";
			this.Size = new System.Drawing.Size(355, 250);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tle_feesPercentCategory.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemHypertextLabel11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.te_feesAmount.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tle_otherTaxesPercentCategory.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.te_otherTaxesAmount.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tle_stampDutyPercentCategory.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tle_withheldPercentCategory1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeListLookUpEdit1TreeList1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.te_withheldAmount1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.te_stampDutyAmount.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcg_group_extraamounts)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_feescateg)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_feescategamount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_othertaxescateg)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_othertaxescategamount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_stampdutycateg)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcg_group_withheldcategory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_stampdutycategamount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl11)).EndInit();
			this.layoutControl11.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.se_invt_extraamounttotalvat.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tle_vatexemptioncategory.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.se_net.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.te_deductionsAmount.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit11)).EndInit();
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
			((System.ComponentModel.ISupportInitialize)(this.svgImageCollection11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcg_feespercentcategory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_quantity_dec)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_uvalue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_total)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_discount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_vat_amount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_net)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_icat_path)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_desc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_item_code)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_extraamountsfinal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_withheldamountfinal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lci_deductionsamount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_extraamounttotalvat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcg_vatcategory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_tax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lci_vatExemptionCategory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl12)).EndInit();
			this.layoutControl12.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.se_invt_extraamounttotalvat1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tle_vatexemptioncategory1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList41)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit51)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.se_net1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.te_deductionsAmount1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.te_feesAmount1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.te_otherTaxesAmount1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tle_feesPercentCategory1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit31)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemHypertextLabel12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tle_otherTaxesPercentCategory1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit41)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tle_stampDutyPercentCategory1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList31)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.me_invt_desc1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.se_quantity_dec1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.se_invt_uvalue1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.se_invt_discount1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.te_invt_tax1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.se_invt_total1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.se_invt_withheldamountfinal1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.te_item_codename1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.se_vat_amount1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.se_invt_extraamountfinal1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.te_icat_path1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.svgImageCollection12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcg_feespercentcategory1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_feesPercentCategory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_feesAmount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_otherTaxesPercentCategory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_otherTaxesAmount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_stampDutyPercentCategory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem41)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcg_withheldcategory1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup22)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_quantity_dec1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_uvalue1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_total1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_discount1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_vat_amount1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_net1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_icat_path1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_desc1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_item_code1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup31)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_extraamountsfinal1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_withheldamountfinal1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lci_deductionsamount1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_extraamounttotalvat1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcg_vatcategory1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.li_invt_tax1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lci_vatExemptionCategory1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem31)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).EndInit();
			this.ResumeLayout(false);

        }
	}
}
