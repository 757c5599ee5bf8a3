/*
 * A WinForms user control for choosing an invoice line's extra-amount categories (withheld, fees,
 * other taxes and stamp duty) from lookup lists, with an amount editor for categories that carry
 * no percentage. The constructor sets up each category that is not hidden: it attaches the shared
 * edit-value handler, styles the lookup columns, binds the list for that list type and calls
 * UpdateEditor so the amount editor starts in the right state. When a lookup value changes, the
 * handler runs UpdateEditor again and then validates the lookup. UpdateEditor shows and enables an
 * amount editor only while its lookup holds a category without a decimal value. The static
 * formatters build lookup display text from the ORM list entry, and SetupPercentageCalculator adds
 * a percentage flyout button to any amount editor.
 */
using DaltaVio.Mod;
using DaltaVio.Mod.Invoices;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraVerticalGrid;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Resource1 = tornevo.Core.API.Resource1;

namespace DaltaVio.DX.Controls
{
    public partial class ucItemExtraAmounts : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Of these controls, the methods below use the four category lookups and their lookup
        /// columns, the amount editors next to them, and the layout items and groups that show or
        /// hide each category.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraTreeList.TreeList treeList11;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_fees_mydatacode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_fees_name;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_fees_value;
        private DevExpress.XtraEditors.Repository.RepositoryItemHypertextLabel repositoryItemHypertextLabel11;
        private DevExpress.XtraTreeList.TreeList treeList2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_othertaxes_mydatacode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_othertaxes_name;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_othertaxes_value;
        private DevExpress.XtraTreeList.TreeList treeList3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_stumpduty_mydatacode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_stumpduty_name;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_stumpduty_value;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_group_extraamounts;
        private DevExpress.XtraLayout.LayoutControlItem li_feescateg;
        private DevExpress.XtraLayout.LayoutControlItem li_feescategamount;
        private DevExpress.XtraLayout.LayoutControlItem li_othertaxescateg;
        private DevExpress.XtraLayout.LayoutControlItem li_othertaxescategamount;
        private DevExpress.XtraLayout.LayoutControlItem li_stampdutycateg;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControl layoutControl11;
        private DevExpress.XtraEditors.SpinEdit se_invt_extraamounttotalvat;
        private DevExpress.XtraEditors.TreeListLookUpEdit tle_vatexemptioncategory;
        private DevExpress.XtraTreeList.TreeList treeList4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_vatexemptioncategory_mydatacode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_vatexemptioncategory_name;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit5;
        private DevExpress.XtraEditors.SpinEdit se_net;
        private DevExpress.XtraEditors.SpinEdit te_deductionsAmount;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit11;
        private DevExpress.XtraEditors.MemoEdit me_invt_desc;
        private DevExpress.XtraEditors.SpinEdit se_quantity_dec;
        private DevExpress.XtraEditors.SpinEdit se_invt_uvalue;
        private DevExpress.XtraEditors.SpinEdit se_invt_discount;
        private DevExpress.XtraEditors.TextEdit te_invt_tax;
        private DevExpress.XtraEditors.SpinEdit se_invt_total;
        private DevExpress.XtraEditors.SpinEdit se_invt_withheldamountfinal;
        private DevExpress.XtraEditors.TextEdit te_item_codename;
        private DevExpress.XtraEditors.SpinEdit se_vat_amount;
        private DevExpress.XtraEditors.SpinEdit se_invt_extraamountfinal;
        private DevExpress.XtraEditors.ButtonEdit te_icat_path;
        private DevExpress.Utils.SvgImageCollection svgImageCollection11;
        private DevExpress.XtraLayout.LayoutControlGroup Root1;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_feespercentcategory;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup21;
        private DevExpress.XtraLayout.LayoutControlItem li_invt_quantity_dec;
        private DevExpress.XtraLayout.LayoutControlItem li_invt_uvalue;
        private DevExpress.XtraLayout.LayoutControlItem li_invt_total;
        private DevExpress.XtraLayout.LayoutControlItem li_invt_discount;
        private DevExpress.XtraLayout.LayoutControlItem li_vat_amount;
        private DevExpress.XtraLayout.LayoutControlItem li_invt_net;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup11;
        private DevExpress.XtraLayout.LayoutControlItem li_icat_path;
        private DevExpress.XtraLayout.LayoutControlItem li_invt_desc;
        private DevExpress.XtraLayout.LayoutControlItem li_item_code;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem li_extraamountsfinal;
        private DevExpress.XtraLayout.LayoutControlItem li_withheldamountfinal;
        private DevExpress.XtraLayout.LayoutControlItem lci_deductionsamount;
        private DevExpress.XtraLayout.LayoutControlItem li_extraamounttotalvat;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_vatcategory;
        private DevExpress.XtraLayout.LayoutControlItem li_invt_tax;
        private DevExpress.XtraLayout.LayoutControlItem lci_vatExemptionCategory;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;
        private DevExpress.XtraTreeList.TreeList treeListLookUpEdit1TreeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_withheld_mydatacode1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_withheld_name1;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit21;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_withheld_value1;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit12;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_group_withheldcategory;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControl layoutControl12;
        private DevExpress.XtraEditors.SpinEdit se_invt_extraamounttotalvat1;
        private DevExpress.XtraEditors.TreeListLookUpEdit tle_vatexemptioncategory1;
        private DevExpress.XtraTreeList.TreeList treeList41;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_vatexemptioncategory_mydatacode1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_vatexemptioncategory_name1;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit51;
        private DevExpress.XtraEditors.SpinEdit se_net1;
        private DevExpress.XtraEditors.SpinEdit te_deductionsAmount1;
        private DevExpress.XtraEditors.SpinEdit te_feesAmount1;
        private DevExpress.XtraEditors.SpinEdit te_otherTaxesAmount1;
        private DevExpress.XtraEditors.TreeListLookUpEdit tle_feesPercentCategory1;
        private DevExpress.XtraTreeList.TreeList treeList12;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_fees_mydatacode1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_fees_name1;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit31;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_fees_value1;
        private DevExpress.XtraEditors.Repository.RepositoryItemHypertextLabel repositoryItemHypertextLabel12;
        private DevExpress.XtraEditors.TreeListLookUpEdit tle_otherTaxesPercentCategory1;
        private DevExpress.XtraTreeList.TreeList treeList21;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_othertaxes_mydatacode1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_othertaxes_name1;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit41;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_othertaxes_value1;
        private DevExpress.XtraEditors.TreeListLookUpEdit tle_stampDutyPercentCategory1;
        private DevExpress.XtraTreeList.TreeList treeList31;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_stumpduty_mydatacode1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_stumpduty_name1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_stumpduty_value1;
        private DevExpress.XtraEditors.MemoEdit me_invt_desc1;
        private DevExpress.XtraEditors.SpinEdit se_quantity_dec1;
        private DevExpress.XtraEditors.SpinEdit se_invt_uvalue1;
        private DevExpress.XtraEditors.SpinEdit se_invt_discount1;
        private DevExpress.XtraEditors.TextEdit te_invt_tax1;
        private DevExpress.XtraEditors.SpinEdit se_invt_total1;
        private DevExpress.XtraEditors.SpinEdit se_invt_withheldamountfinal1;
        private DevExpress.XtraEditors.TextEdit te_item_codename1;
        private DevExpress.XtraEditors.SpinEdit se_vat_amount1;
        private DevExpress.XtraEditors.SpinEdit se_invt_extraamountfinal1;
        private DevExpress.XtraEditors.ButtonEdit te_icat_path1;
        private DevExpress.Utils.SvgImageCollection svgImageCollection12;
        private DevExpress.XtraLayout.LayoutControlGroup Root2;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_feespercentcategory1;
        private DevExpress.XtraLayout.LayoutControlItem li_feesPercentCategory;
        private DevExpress.XtraLayout.LayoutControlItem li_feesAmount;
        private DevExpress.XtraLayout.LayoutControlItem li_otherTaxesPercentCategory;
        private DevExpress.XtraLayout.LayoutControlItem li_otherTaxesAmount;
        private DevExpress.XtraLayout.LayoutControlItem li_stampDutyPercentCategory;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem41;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_withheldcategory1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup22;
        private DevExpress.XtraLayout.LayoutControlItem li_invt_quantity_dec1;
        private DevExpress.XtraLayout.LayoutControlItem li_invt_uvalue1;
        private DevExpress.XtraLayout.LayoutControlItem li_invt_total1;
        private DevExpress.XtraLayout.LayoutControlItem li_invt_discount1;
        private DevExpress.XtraLayout.LayoutControlItem li_vat_amount1;
        private DevExpress.XtraLayout.LayoutControlItem li_invt_net1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup12;
        private DevExpress.XtraLayout.LayoutControlItem li_icat_path1;
        private DevExpress.XtraLayout.LayoutControlItem li_invt_desc1;
        private DevExpress.XtraLayout.LayoutControlItem li_item_code1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup31;
        private DevExpress.XtraLayout.LayoutControlItem li_extraamountsfinal1;
        private DevExpress.XtraLayout.LayoutControlItem li_withheldamountfinal1;
        private DevExpress.XtraLayout.LayoutControlItem lci_deductionsamount1;
        private DevExpress.XtraLayout.LayoutControlItem li_extraamounttotalvat1;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_vatcategory1;
        private DevExpress.XtraLayout.LayoutControlItem li_invt_tax1;
        private DevExpress.XtraLayout.LayoutControlItem lci_vatExemptionCategory1;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator12;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem31;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem21;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem12;
        /// <summary>
        /// Internal rather than private, so other code in the same assembly can reach these lookups
        /// and the amount editors below.
        /// </summary>
        internal DevExpress.XtraEditors.TreeListLookUpEdit tle_feesPercentCategory;
        internal DevExpress.XtraEditors.TreeListLookUpEdit tle_stampDutyPercentCategory;
        internal DevExpress.XtraEditors.TreeListLookUpEdit tle_otherTaxesPercentCategory;
        private DevExpress.XtraLayout.LayoutControlItem li_stampdutycategamount;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        internal DevExpress.XtraEditors.SpinEdit te_feesAmount;
        internal DevExpress.XtraEditors.SpinEdit te_otherTaxesAmount;
        internal DevExpress.XtraEditors.SpinEdit te_stampDutyAmount;
        /// <summary>
        /// Withheld editors carry the "1" suffix and sit in lcg_group_withheldcategory, which is
        /// shown or hidden as a whole.
        /// </summary>
        internal DevExpress.XtraEditors.SpinEdit te_withheldAmount1;
        internal DevExpress.XtraEditors.TreeListLookUpEdit tle_withheldPercentCategory1;

        #region Public Properties

        /// <summary>
        /// Hides the withheld group. Like the other Hide flags, it is read only in the constructor,
        /// so setting it later has no effect on the layout.
        /// </summary>
        public bool HideWithheldCategory { get; set; }

        /// <summary>
        /// Hides the fees lookup and its amount item, and skips binding the fees list.
        /// </summary>
        public bool HideFeesCategory { get; set; }

        /// <summary>
        /// Hides the other-taxes lookup and its amount item, and skips binding that list.
        /// </summary>
        public bool HideOtherTaxesCategory { get; set; }

        /// <summary>
        /// Hides the stamp duty item and skips binding the stamp duty list.
        /// </summary>
        public bool HideStampdutyCategory { get; set; }
        #endregion

        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;




        /// <summary>
        /// Sets up the lookups after the designer layout exists. Each category block follows the
        /// same order: handler, appearance, suffix, list binding, then UpdateEditor, because
        /// UpdateEditor reads the selected row of a lookup that must already be bound.
        /// </summary>
        public ucItemExtraAmounts() : base()
        {
            // All four flags are false here and are checked right after InitializeComponent, so
            // every category is set up at construction; a caller changing a flag afterwards does
            // not rerun this code.
            HideWithheldCategory = false;
            HideFeesCategory = false;
            HideOtherTaxesCategory = false;
            HideStampdutyCategory = false;


            InitializeComponent();
            // In the designer the lookups are left unbound, so list loading does not run at design
            // time.
            if (DesignTimeTools.IsDesignMode) return;


            // When stamp duty is the only visible entry in the extra-amounts group, the group
            // header takes the stamp duty item's caption and the item's own caption is turned off,
            // so the same text is not shown twice.
            if (HideFeesCategory && HideOtherTaxesCategory && !HideStampdutyCategory)
            {
                lcg_group_extraamounts.Text = li_stampdutycateg.Text;
                li_stampdutycateg.TextVisible = false;
            }

            // A chained assignment sets the lookup item and its amount item to the same
            // visibility.
            li_othertaxescateg.Visibility = li_othertaxescategamount.Visibility = !HideOtherTaxesCategory ? LayoutVisibility.Always : LayoutVisibility.Never;
            if (!HideOtherTaxesCategory)
            {
                // Removing the handler before adding it keeps it attached only once if this code
                // runs again on the same editor.
                tle_otherTaxesPercentCategory.EditValueChanged -= te_PercentCategory_EditValueChanged;
                tle_otherTaxesPercentCategory.EditValueChanged += te_PercentCategory_EditValueChanged;

                DXLookup.SetupAppearanceMyDataRepositoryItem(tle_otherTaxesPercentCategory.Properties, tlc_othertaxes_mydatacode, tlc_othertaxes_name, tlc_othertaxes_value, true);
                InvoiceItemExtra.PrepareCategorySuffix(tle_otherTaxesPercentCategory);
                // Binds the other-taxes list, passing ORMCode and Caption as field names and the
                // shared null text shown when nothing is selected.
                DXLookup.BindLOV(tle_otherTaxesPercentCategory.Properties, ObjectLists_MyData.GetLOVs(MyDataListTypesEnum.OtherTaxes).ToList(), null, "ORMCode", "Caption", true, Resource1.CategoryExtraAmounts_NullText);
                // With nothing selected yet, UpdateEditor hides and disables the other-taxes
                // amount editor.
                UpdateEditor(tle_otherTaxesPercentCategory);
            }

            // Only the category item is toggled here; li_stampdutycategamount keeps the visibility
            // set in the layout.
            li_stampdutycateg.Visibility = !HideStampdutyCategory ? LayoutVisibility.Always : LayoutVisibility.Never;
            if (!HideStampdutyCategory)
            {
                tle_stampDutyPercentCategory.EditValueChanged -= te_PercentCategory_EditValueChanged;
                tle_stampDutyPercentCategory.EditValueChanged += te_PercentCategory_EditValueChanged;

                InvoiceItemExtra.PrepareCategorySuffix(tle_stampDutyPercentCategory);
                DXLookup.SetupAppearanceMyDataRepositoryItem(tle_stampDutyPercentCategory.Properties, tlc_stumpduty_mydatacode, tlc_stumpduty_name, tlc_stumpduty_value, true);
                DXLookup.BindLOV(tle_stampDutyPercentCategory.Properties, ObjectLists_MyData.GetLOVs(MyDataListTypesEnum.StampDuty).ToList(), null, "ORMCode", "Caption", true, Resource1.CategoryExtraAmounts_NullText);
                UpdateEditor(tle_stampDutyPercentCategory);
            }

            // For withheld, the whole layout group is toggled rather than single items.
            lcg_group_withheldcategory.Visibility = !HideWithheldCategory ? LayoutVisibility.Always : LayoutVisibility.Never;
            if (!HideWithheldCategory)
            {

                tle_withheldPercentCategory1.EditValueChanged -= te_PercentCategory_EditValueChanged;
                tle_withheldPercentCategory1.EditValueChanged += te_PercentCategory_EditValueChanged;

                InvoiceItemExtra.PrepareCategorySuffix(tle_withheldPercentCategory1);
                DXLookup.SetupAppearanceMyDataRepositoryItem(tle_withheldPercentCategory1.Properties, tlc_withheld_mydatacode1, tlc_withheld_name1, tlc_withheld_value1, true);

                // Same binding pattern as the other categories, using the Withheld list.
                DXLookup.BindLOV(tle_withheldPercentCategory1.Properties, ObjectLists_MyData.GetLOVs(MyDataListTypesEnum.Withheld).ToList(), null, "ORMCode", "Caption", true, Resource1.CategoryExtraAmounts_NullText);
                UpdateEditor(tle_withheldPercentCategory1);


            }

            // Fees follow the same pattern as other taxes: both layout items share one visibility
            // value.
            li_feescateg.Visibility = li_feescategamount.Visibility = !HideFeesCategory ? LayoutVisibility.Always : LayoutVisibility.Never;
            if (!HideFeesCategory)
            {
                tle_feesPercentCategory.EditValueChanged -= te_PercentCategory_EditValueChanged;
                tle_feesPercentCategory.EditValueChanged += te_PercentCategory_EditValueChanged;

                InvoiceItemExtra.PrepareCategorySuffix(tle_feesPercentCategory);
                DXLookup.SetupAppearanceMyDataRepositoryItem(tle_feesPercentCategory.Properties, tlc_fees_mydatacode, tlc_fees_name, tlc_fees_value, true);
                DXLookup.BindLOV(tle_feesPercentCategory.Properties, ObjectLists_MyData.GetLOVs(MyDataListTypesEnum.Fees).ToList(), null, "ORMCode", "Caption", true, Resource1.CategoryExtraAmounts_NullText);
                UpdateEditor(tle_feesPercentCategory);

            }
        }

        /// <summary>
        /// Shared EditValueChanged handler for all four category lookups. It refreshes the matching
        /// amount editor first, so the editor's visibility already matches the new category when
        /// validation runs.
        /// </summary>
        private void te_PercentCategory_EditValueChanged(object sender, System.EventArgs e)
        {

            // The senders wired in the constructor are popup lookups, so the cast to PopupBaseEdit
            // succeeds for them. Setting ValidateOnEnterKey makes Enter validate the lookup.
            if (sender is BaseEdit)
            {
                ((sender as PopupBaseEdit).Properties as RepositoryItemTextEdit).ValidateOnEnterKey = true;
            }

            // A sender that is none of the four lookups makes UpdateEditor do nothing.
            UpdateEditor(sender as Control);
            // Validates the new value at once instead of waiting for the editor to lose focus.
            if (sender is BaseEdit) (sender as BaseEdit).DoValidate(PopupCloseMode.ButtonClick);
        }

        /// <summary>
        /// Builds lookup display text from the stored integer code. Values that are not Int32, such
        /// as null, keep the editor's default text.
        /// </summary>
        private void lu_PercentCategory_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            if (e.Value is Int32)
            {
                // VAT exemption shows only code and caption, with no percentage or amount marker,
                // so it uses the simpler formatter.
                if (sender == tle_vatexemptioncategory)
                {
                    string displaytext = MyDataListTypesEnum_CustomDisplayText(MyDataListTypesEnum.VatExemption, (Int32)e.Value);
                    e.DisplayText = displaytext;
                }
                else
                {
                    // listtype stays null unless the sender is one of the four category lookups.
                    MyDataListTypesEnum? listtype = null;
                    if (sender == tle_withheldPercentCategory1) listtype = MyDataListTypesEnum.Withheld;
                    else if (sender == tle_feesPercentCategory) listtype = MyDataListTypesEnum.Fees;
                    else if (sender == tle_otherTaxesPercentCategory) listtype = MyDataListTypesEnum.OtherTaxes;
                    else if (sender == tle_stampDutyPercentCategory) listtype = MyDataListTypesEnum.StampDuty;

                    e.DisplayText = GetExtraAmoutDisplayText(listtype.Value, (Int32)e.Value);
                }
            }
        }

        /// <summary>
        /// Formats one extra-amount category from its ORM list entry as "code - [rate or amount
        /// marker] - caption", with an optional behaviour suffix.
        /// </summary>
        internal static string GetExtraAmoutDisplayText(MyDataListTypesEnum listtype, int value)
        {
            LOVValue_MyData lov = ObjectLists_MyData.GetFromORM(listtype, value);
            // For categories whose CategoryKind is Increment, two spaces plus categ_behaviourtext
            // are appended; other kinds get no suffix.
            string category = lov.CategoryKind == ExtraAmountBehaviour.Increment ? "  " + categ_behaviourtext : "";
            // A category with a decimal value is a percentage category. Without one, it is an
            // amount category, and UpdateEditor shows its amount editor.
            if (lov.ValueDecimal.HasValue)
            {
                // The % format multiplies by 100. For example, ValueDecimal 0.24, code "3" and
                // caption "Fee" give "3 - [24%] - Fee". A null MyDataCode becomes an empty string.
                return string.Format("{1} - [{0:##.##%}] - {2}{3}", lov.ValueDecimal, lov.MyDataCode ?? "", lov.Caption, category);
            }
            else
            {
                // Amount categories show the shared resource text in the brackets instead of a
                // rate.
                return string.Format("{1} - [{0}] - {2}{3}", Resource1.Common_LOVCategory_AsAmount, lov.MyDataCode ?? "", lov.Caption, category);
            }
        }

        /// <summary>
        /// Formats a list entry as "code - caption". Public and static so other controls can format
        /// lookups the same way.
        /// </summary>
        public static string MyDataListTypesEnum_CustomDisplayText(MyDataListTypesEnum mydatalisttype, int value)
        {
            LOVValue_MyData mlov = ObjectLists_MyData.GetFromORM(mydatalisttype, value);
            // An unknown value gives an empty display text. A null code gives " - Caption",
            // because it is replaced by an empty string.
            if (mlov != null)
            {
                return string.Format("{0} - {1}", mlov.MyDataCode ?? "", mlov.Caption);

            }
            else return "";
        }
        /// <summary>
        /// Shows and enables the amount editor for the given lookup only when its selected row is a
        /// category with no decimal value. With no selection, or a row of another type, the amount
        /// editor is hidden and disabled. The control is matched by reference against each lookup
        /// in turn, so an unrelated control changes nothing.
        /// </summary>
        private void UpdateEditor(Control control)
        {

            // Each matched branch resets this to false before reading its row, so one branch's
            // result never carries into another.
            bool visibility = false;
            if (control == tle_withheldPercentCategory1)
            {
                visibility = false;
                // GetSelectedDataRow returns the bound list object behind the current value; the
                // as-cast gives null for no selection.
                LOVValue_MyData lov = tle_withheldPercentCategory1.GetSelectedDataRow() as LOVValue_MyData;
                if (lov != null) visibility = !lov.ValueDecimal.HasValue;
                // Visibility is changed through MetaData.Visible within layoutControl1, and the
                // editor is also disabled, so a hidden amount cannot be edited.
                MetaData.Visible(layoutControl1, te_withheldAmount1, visibility, false);
                te_withheldAmount1.Enabled = visibility;
            }

            if (control == tle_otherTaxesPercentCategory)
            {
                visibility = false;
                LOVValue_MyData lov = tle_otherTaxesPercentCategory.GetSelectedDataRow() as LOVValue_MyData;
                if (lov != null) visibility = !lov.ValueDecimal.HasValue;
                MetaData.Visible(layoutControl1, te_otherTaxesAmount, visibility, false);
                te_otherTaxesAmount.Enabled = visibility;
            }

            if (control == tle_feesPercentCategory)
            {
                visibility = false;
                LOVValue_MyData lov = tle_feesPercentCategory.GetSelectedDataRow() as LOVValue_MyData;
                if (lov != null) visibility = !lov.ValueDecimal.HasValue;
                MetaData.Visible(layoutControl1, te_feesAmount, visibility, false);
                te_feesAmount.Enabled = visibility;
            }

            if (control == tle_stampDutyPercentCategory)
            {
                visibility = false;
                // Stamp duty reads its row as tornevo.Core.ORM.Model.LOVValue rather than
                // LOVValue_MyData; any row that is not of that type leaves the amount editor
                // hidden.
                tornevo.Core.ORM.Model.LOVValue lov = tle_stampDutyPercentCategory.GetSelectedDataRow() as tornevo.Core.ORM.Model.LOVValue;
                if (lov != null) visibility = !lov.ValueDecimal.HasValue;
                MetaData.Visible(layoutControl1, te_stampDutyAmount, visibility, false);
                te_stampDutyAmount.Enabled = visibility;
            }
        }

        /// <summary>
        /// Adds a percentage button to any SpinEdit. The button opens a flyout where the user
        /// enters a percentage, and OK writes the base amount times that percentage into the
        /// editor. The base amount is a delegate called at OK time, so it reflects current values
        /// rather than those present when the button was added.
        /// </summary>
        public static void SetupPercentageCalculator(SpinEdit amounteditor, Func<decimal?> calc_baseamount)
        {

            // Each call creates its own flyout panel and ucPercentage, owned by the given editor.
            FlyoutPanel fp = new FlyoutPanel();

            ucPercentage usercontrol = new ucPercentage();
            usercontrol.OK_sb.Click += (object o, EventArgs e) =>
            {
                // PercentageValue is nullable; a null compares false with >= 0, so a null or
                // negative entry leaves the amount unchanged but still closes the panel.
                if (usercontrol.PercentageValue >= 0)
                {
                    // A null base counts as zero. For example, base 250 and PercentageValue 0.1
                    // set the editor to 25.
                    amounteditor.EditValue = calc_baseamount().GetValueOrDefault() * usercontrol.PercentageValue.GetValueOrDefault();
                }
                fp.HideBeakForm();

            };

            // Cancel only closes the panel and leaves the editor's value as it was.
            usercontrol.Cancel_sb.Click += (object o, EventArgs e) =>
            {
                fp.HideBeakForm();

            };

            fp.OptionsBeakPanel.BeakLocation = BeakPanelBeakLocation.Right;
            // Anchors the flyout to the amount editor, with its beak pointing from the right.
            fp.OwnerControl = amounteditor;
            usercontrol.Dock = DockStyle.Fill;
            fp.Controls.Add(usercontrol);
            // Clicking outside the panel also closes it, with the same result as Cancel.
            fp.Options.CloseOnOuterClick = true;
            fp.Options.AnimationType = PopupToolWindowAnimation.Slide;
            // Runs before every display: Controls[0] is the ucPercentage added above, so the panel
            // is resized to 280x80 and the percentage control reinitialised each time.
            fp.Showing += (object o, FlyoutPanelEventArgs e) =>
            {
                ucPercentage pe = (o as FlyoutPanel).Controls[0] as ucPercentage;
                if (pe != null)
                {
                    (o as FlyoutPanel).Size = new Size(280, 80);
                    pe.Init();
                }
            };
            EditorButton calcButton = new EditorButton();
            // Picks a built-in DevExpress image by its URI name for the glyph button.
            calcButton.ImageOptions.ImageUri.Uri = "percentage;Size16x16;Colored";

            calcButton.Kind = ButtonPredefines.Glyph;
            // Tag marks the button with a fixed string so it can be told apart from the editor's
            // other buttons.
            calcButton.Tag = "calcpercentage";
            calcButton.Click += (object o, EventArgs e) =>
            {
                fp.ShowBeakForm();
            };

            // The button is added after the editor's existing buttons; calling this again on the
            // same editor adds another button with its own flyout.
            amounteditor.Properties.Buttons.Add(calcButton);

        }

        /// <summary>
        /// Releases the components container when it exists, then always lets the base control
        /// dispose its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
