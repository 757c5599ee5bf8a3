/*
 * Provides the custom edit form that a GridView shows for one invoice item. It holds editors for
 * the description, quantity, unit value, discount, tax, net and total, plus the withheld, fees,
 * other-taxes, stamp-duty and deduction amounts, each with a category lookup or an entity
 * selector. The constructor first stores the grid view, because BindEditor copies each column's
 * repository item from it and then links the editor to that row field through the edit-form
 * binding. Category lookups are filled from the MyData lists and given display suffixes by
 * PrepareCategorySuffix. SetupExtraAmountForEntity fills each entity selector with three entries,
 * and closing the edit form resets the grid appearance.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DaltaVio.DX.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DaltaVio.DX.Helpers;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.myDATA;
using DevExpress.XtraGrid.Columns;
using System.Linq;
using tornevo.Core.ORM.Model;

namespace DaltaVio.Mod.Invoices {
    public partial class InvoiceItemExtra : DevExpress.XtraGrid.Views.Grid.EditFormUserControl {
        /// <summary>
        /// Grid view that hosts this edit form. It must be set before any BindEditor call with
        /// copyrepitem true, because that call reads gridview.Columns[fieldname].ColumnEdit.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridview = null;
        public Invoice invoice = null;
        public int? RowHandle = null;

        /// <summary>
        /// Item read by the deduction base calculation to check StampDutyEntity.
        /// </summary>
        InvoiceItem invoiceitem = null;
        private DXErrorProvider errorProvider = new DXErrorProvider();

        MetaData metadata = null;

        bool? enableappearancedocusedrow = null;
        bool? showindicator = null;
        private SimpleButton NewUpdateButton = null;

        internal Result<bool> ExtraAmountsEditable;
        internal Result<bool> WithheldAmountEditable;
        internal Result<bool> StampDutyEditable;

        private IContainer components = null;

        private LayoutControl layoutControl1;
        private LayoutControlGroup Root;
        private LayoutControlItem li_withheldAmount;
        private LayoutControlItem li_feesAmount;
        private LayoutControlItem li_otherTaxesAmount;
        private LayoutControlItem li_withheldPercentCategory;
        private LayoutControlItem li_feesPercentCategory;
        private LayoutControlItem li_otherTaxesPercentCategory;
        private LayoutControlItem li_stampDutyPercentCategory;
        private SpinEdit te_withheldAmount;
        private SpinEdit te_feesAmount;
        private SpinEdit te_otherTaxesAmount;
        private LayoutControlGroup lcg_withheldcategory;
        private LayoutControlGroup lcg_feespercentcategory;
        private TreeListLookUpEdit tle_withheldPercentCategory;
        private TreeList treeListLookUpEdit1TreeList;
        private TreeListColumn tlc_withheld_name;
        private TreeListColumn tlc_withheld_value;
        private TreeListLookUpEdit tle_feesPercentCategory;
        private TreeList treeList1;
        private TreeListLookUpEdit tle_otherTaxesPercentCategory;
        private TreeList treeList2;
        private TreeListLookUpEdit tle_stampDutyPercentCategory;
        private TreeList treeList3;
        private TreeListColumn tlc_fees_name;
        private TreeListColumn tlc_fees_value;
        private TreeListColumn tlc_othertaxes_name;
        private TreeListColumn tlc_othertaxes_value;
        private TreeListColumn tlc_stumpduty_name;
        private TreeListColumn tlc_stumpduty_value;
        private SpinEdit te_deductionsAmount;
        private RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private TreeListColumn tlc_withheld_mydatacode;
        private SpinEdit se_net;
        private MemoEdit me_invt_desc;
        private SpinEdit se_quantity_dec;
        private SpinEdit se_invt_uvalue;
        private SpinEdit se_invt_discount;
        private TextEdit te_invt_tax;
        private LayoutControlItem li_invt_tax;
        private SpinEdit se_invt_total;
        private SpinEdit se_invt_withheldamountfinal;
        private TextEdit te_item_codename;
        private SpinEdit se_vat_amount;
        private RepositoryItemMemoEdit repositoryItemMemoEdit2;
        private TreeListColumn tlc_fees_mydatacode;
        private TreeListColumn tlc_othertaxes_mydatacode;
        private TreeListColumn tlc_stumpduty_mydatacode;
        private SpinEdit se_invt_extraamountfinal;
        private TreeListLookUpEdit tle_vatexemptioncategory;
        private TreeList treeList4;
        private LayoutControlGroup lcg_vatcategory;
        private LayoutControlItem lci_vatExemptionCategory;
        private TreeListColumn tlc_vatexemptioncategory_mydatacode;
        private TreeListColumn tlc_vatexemptioncategory_name;
        private RepositoryItemMemoEdit repositoryItemMemoEdit5;
        private RepositoryItemMemoEdit repositoryItemMemoEdit3;
        private RepositoryItemMemoEdit repositoryItemMemoEdit4;
        private TreeListColumn tlc_fees_inclvat;
        private RepositoryItemHypertextLabel repositoryItemHypertextLabel1;
        private SpinEdit se_invt_extraamounttotalvat;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem li_icat_path;
        private LayoutControlItem li_item_code;
        private LayoutControlItem li_invt_desc;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem li_invt_quantity_dec;
        private LayoutControlItem li_invt_uvalue;
        private LayoutControlItem li_invt_total;
        private LayoutControlItem li_invt_discount;
        private LayoutControlItem li_vat_amount;
        private LayoutControlItem li_invt_net;
        private LayoutControlGroup lcg_totalextraamounts;
        private LayoutControlItem li_extraamountsfinal;
        private LayoutControlItem li_withheldamountfinal;
        private LayoutControlItem lci_deductionsamount;
        private LayoutControlItem li_extraamounttotalvat;
        private ButtonEdit te_icat_path;
        private SvgImageCollection svgImageCollection1;
        private SimpleSeparator simpleSeparator1;
        private EmptySpaceItem emptySpaceItem3;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem4;
        private LayoutControlItem li_deductions_entity;
        private ImageComboBoxEdit icb_deductions_entity;
        private SimpleLabelItem li_deductionsamount_label;
        private ImageComboBoxEdit icb_withheld_entity;
        private LayoutControlItem li_withheldamount_entity;
        private SimpleLabelItem li_withheldamountfinal_label;
        private ImageComboBoxEdit icb_extraamountfinal_entity;
        private ImageComboBoxEdit icb_extraamounttotalvat_entity;
        private LayoutControlItem layoutControlItem1;
        private SimpleLabelItem li_extraamountsfinal_label;
        private LayoutControlItem layoutControlItem2;
        private SimpleLabelItem li_extraamounttotalvat_label;
        private SpinEdit te_stampDutyAmount;
        private LayoutControlItem li_stampDutyAmount;
        private EmptySpaceItem emptySpaceItem5;
        private ToggleSwitch toggle_novat;
        private LayoutControlItem layoutControlItem3;

        public InvoiceItemExtra(DevExpress.XtraGrid.Views.Grid.GridView gridview) {
            InitializeComponent();
            // Each category lookup gets its MyData code, name and value columns set up the same
            // way, with true passed as the last argument to every one of these calls.
            DXLookup.SetupAppearanceMyDataRepositoryItem(tle_feesPercentCategory.Properties, tlc_fees_mydatacode, tlc_fees_name, tlc_fees_value, true);
            PrepareCategorySuffix(tle_feesPercentCategory);
            DXLookup.SetupAppearanceMyDataRepositoryItem(tle_otherTaxesPercentCategory.Properties, tlc_othertaxes_mydatacode, tlc_othertaxes_name, tlc_othertaxes_value, true);
            PrepareCategorySuffix(tle_otherTaxesPercentCategory);
            DXLookup.SetupAppearanceMyDataRepositoryItem(tle_stampDutyPercentCategory.Properties, tlc_stumpduty_mydatacode, tlc_stumpduty_name, tlc_stumpduty_value, true);

            // Gives the withheld lookup an HTML image collection at size 14, so the
            // <image=warning/> tag that PrepareCategorySuffix adds to withheld-entity rows can be
            // drawn.
            tle_withheldPercentCategory.Properties.HtmlImages = DX.Controls.DXImage.GetVariousSvgImageCollection(14);
            DXLookup.SetupAppearanceMyDataRepositoryItem(tle_withheldPercentCategory.Properties, tlc_withheld_mydatacode, tlc_withheld_name, tlc_withheld_value, true);

            // Stored here, before the BindEditor calls below, which read column editors from this
            // view.
            this.gridview = gridview;

            // These editors copy the grid column's repository item, so their masks, formats and
            // ranges match the in-grid cells for the same fields.
            BindEditor(me_invt_desc, "invt_desc", copyrepitem: true);
            BindEditor(se_invt_uvalue, "invt_uvalue", copyrepitem: true);
            BindEditor(se_net, "invt_net", copyrepitem: true);
            BindEditor(se_quantity_dec, "invt_quantity_dec", copyrepitem: true);
            BindEditor(se_invt_discount, "invt_discount", copyrepitem: true);
            BindEditor(te_invt_tax, "invt_tax", copyrepitem: true);
            // Tax text is aligned to the near side. UseTextOptions must be true on the next line,
            // or DevExpress ignores this alignment setting.
            te_invt_tax.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            te_invt_tax.Properties.Appearance.Options.UseTextOptions = true;
            BindEditor(toggle_novat, "invt_novat195", copyrepitem: true);
            BindEditor(se_invt_total, "invt_total", copyrepitem: true);

            // The VAT amount editor only takes the formatting of the net column here. It is not
            // bound to a row field in this constructor.
            se_vat_amount.Properties.Assign(gridview.Columns["invt_net"].ColumnEdit);


            // Bound without copying the column editor, because its data source comes from BindLOV
            // below. That call loads the VAT-exemption list values, uses "Code" as the value
            // member and shows the shared null text when nothing is chosen.
            BindEditor(tle_vatexemptioncategory, "invt_vatexemptioncategory", copyrepitem: false);
            DaltaVio.ORM.LOVValue_UI<LOVValue>.BindLOV(
                tle_vatexemptioncategory.Properties,
                tornevo.Core.PersistentData.ObjectLists_MyData.GetLOValues(MyDataListTypesEnum.VatExemption),
                null, "Code", true, Resource1.CategoryExtraAmounts_NullText);

            // Withheld amount and category are bound as plain editors. The category lookup then
            // gets the Withheld LOVs, with "ORMCode" as the stored value and "Caption" as the
            // display text.
            BindEditor(te_withheldAmount, "invt_withheldamount", copyrepitem: false);
            BindEditor(tle_withheldPercentCategory, "invt_withheldpercentcategory", copyrepitem: false);
            PrepareCategorySuffix(tle_withheldPercentCategory);
            DXLookup.BindLOV(tle_withheldPercentCategory.Properties, tornevo.Core.PersistentData.ObjectLists_MyData.GetLOVs(MyDataListTypesEnum.Withheld).ToList(), null, "ORMCode", "Caption", true, Resource1.CategoryExtraAmounts_NullText);
            // The computed withheld final amount copies the grid column's editor so it is shown
            // the same way as in the grid.
            BindEditor(se_invt_withheldamountfinal, "WithheldAmountFinal", copyrepitem: true);

            // Fees
            BindEditor(te_feesAmount, "invt_feesamount", copyrepitem: false);
            // Fees, other taxes and stamp duty follow the same pattern: an amount editor plus a
            // category lookup bound to its own MyData list type, each with "ORMCode" as value and
            // "Caption" as text.
            BindEditor(tle_feesPercentCategory, "invt_feespercentcategory", copyrepitem: false);
            DXLookup.BindLOV(tle_feesPercentCategory.Properties, tornevo.Core.PersistentData.ObjectLists_MyData.GetLOVs(MyDataListTypesEnum.Fees).ToList(), null, "ORMCode", "Caption", true, Resource1.CategoryExtraAmounts_NullText);

            // OtherTaxes
            BindEditor(te_otherTaxesAmount, "invt_othertaxesamount", copyrepitem: false);
            BindEditor(tle_otherTaxesPercentCategory, "invt_othertaxespercentcategory", copyrepitem: false);
            DXLookup.BindLOV(tle_otherTaxesPercentCategory.Properties, tornevo.Core.PersistentData.ObjectLists_MyData.GetLOVs(MyDataListTypesEnum.OtherTaxes).ToList(), null, "ORMCode", "Caption", true, Resource1.CategoryExtraAmounts_NullText);

            // StampDuty
            BindEditor(te_stampDutyAmount, "invt_stampdutyamount", copyrepitem: false);
            BindEditor(tle_stampDutyPercentCategory, "invt_stampdutypercentcategory", copyrepitem: false);
            DXLookup.BindLOV(tle_stampDutyPercentCategory.Properties, tornevo.Core.PersistentData.ObjectLists_MyData.GetLOVs(MyDataListTypesEnum.StampDuty).ToList(), null, "ORMCode", "Caption", true, Resource1.CategoryExtraAmounts_NullText);

            // Extra Amount
            BindEditor(se_invt_extraamountfinal, "ExtraAmountFinal", copyrepitem: true);
            BindEditor(se_invt_extraamounttotalvat, "ExtraAmountTotalVat", copyrepitem: true);

            se_invt_extraamountfinal.EditValueChanged += (object o, EventArgs e) => {
            };
            // Both extra-amount selectors are built with deduction false, so their for-customer
            // entry shows the "add" image.
            SetupExtraAmountForEntity(icb_extraamountfinal_entity, deduction: false);
            SetupExtraAmountForEntity(icb_extraamounttotalvat_entity, deduction: false);

            // Withheld Amount
            BindEditor(icb_withheld_entity, "WithheldAmount_Entity", copyrepitem: false);
            SetupExtraAmountForEntity(icb_withheld_entity, deduction: true);
            BindEditor(icb_deductions_entity, "invt_deductionsamount_entity", copyrepitem: false);
            SetupExtraAmountForEntity(icb_deductions_entity, deduction: true);

            // Deduction Amount
            BindEditor(te_deductionsAmount, "invt_deductionsamount", copyrepitem: false);

            // The no-VAT toggle is bound again, this time with the property name passed explicitly
            // as "EditValue".
            BindEditor(toggle_novat, "invt_novat195", "EditValue", copyrepitem: true);

            // Adds a percentage calculator to the deductions amount. The base is the net value,
            // and when the item's stamp-duty entity is WithheldAmount the final extra amount and
            // final withheld amount are subtracted. Example: net 100, extra 5 and withheld 20 give
            // 100 - 5 - 20 = 75. Empty editors count as 0 through GetValueOrDefault.
            ucItemExtraAmounts.SetupPercentageCalculator(te_deductionsAmount, () => {
                decimal deductionbaseamount = ((decimal?)se_net.EditValue).GetValueOrDefault();
                if (invoiceitem.StampDutyEntity == ExtraAmountEntity.WithheldAmount) deductionbaseamount += -((decimal?)se_invt_extraamountfinal.EditValue).GetValueOrDefault() - ((decimal?)se_invt_withheldamountfinal.EditValue).GetValueOrDefault();
                return deductionbaseamount;
            });

            // Each handler is removed before it is added, so building the form more than once for
            // the same view never attaches the same handler twice.
            gridview.EditFormPrepared -= Gridview_EditFormPrepared;
            gridview.EditFormPrepared += Gridview_EditFormPrepared;
            gridview.EditFormHidden -= Gridview_EditFormHidden;
            gridview.EditFormHidden += Gridview_EditFormHidden;
            this.Load -= InvoiceItemExtra_Load;
            this.Load += InvoiceItemExtra_Load;
            te_withheldAmount.EditValueChanging -= Te_withheldAmount_EditValueChanging;
            te_withheldAmount.EditValueChanging += Te_withheldAmount_EditValueChanging;
        }


        /// <summary>
        /// Fills an entity selector with three items: ForCustomer with a green color and the add or
        /// remove image, BusinessAmount with blue, and WithheldAmount with orange. Business and
        /// withheld entries both use the warning image. Each item's description is its HTML image
        /// tag, and its value is the enum cast to int.
        /// </summary>
        void SetupExtraAmountForEntity(ImageComboBoxEdit icb, bool deduction) {
            string htmltemplate = "<image={0}/>";
            string remove = string.Format(htmltemplate, "remove");
            string add = string.Format(htmltemplate, "add");
            string htmlimage_none = string.Format(htmltemplate, "warning");
            string htmlimage_forbusiness = string.Format(htmltemplate, "warning");
            // A deduction shows "remove" for the customer entry, and any other amount shows "add".
            string htmlimage_forcustomer = deduction ? remove : add;

            var imagevalues = new (string htmlimage, object value, EditorHelper.ColorEnum color)[] {
                (htmlimage_forcustomer, (int)ExtraAmountEntity.ForCustomer, EditorHelper.ColorEnum.Green) ,
                (htmlimage_forbusiness, (int)ExtraAmountEntity.BusinessAmount, EditorHelper.ColorEnum.Blue) ,
                (htmlimage_none, (int)ExtraAmountEntity.WithheldAmount, EditorHelper.ColorEnum.Orange)  };

            icb.Properties.HtmlImages = DX.Controls.DXImage.GetVariousSvgImageCollection(14);
            icb.Properties.PopupFormMinSize = new System.Drawing.Size(400, 0);
            icb.Properties.EditValueChanged += (object o, EventArgs e) => {
            };
            // The closed editor shows the value as text with a leading minus, so the value 2 is
            // shown as "-2".
            icb.Properties.CustomDisplayText += (object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e) => {
                e.DisplayText = "-" + e.Value.ToString();
            };
            // Popup rows show an image and two non-breaking spaces, then the translation looked up
            // under "ExtraAmountEntity" plus the enum name of the value read as DeductionEntity.
            // Value 0 gets the customer image, and every other value gets the warning image.
            icb.Properties.CustomItemDisplayText += (object sender, CustomItemDisplayTextEventArgs e) => {
                if (e.Value is ImageComboBoxItem item) {
                    if (item.Value is int valueint) {
                        string htmlimage = valueint == 0 ? htmlimage_forcustomer : htmlimage_none;
                        e.DisplayText = htmlimage + "<nbsp><nbsp>" + tornevo.Core.Translations.S("ExtraAmountEntity" + ((DeductionEntity)item.Value).ToString());
                    }
                }
            };

            // Expects the editor's direct parent to be a LayoutControl, because its layout item is
            // found through that parent. The item's caption is hidden since the images carry the
            // meaning.
            LayoutControlItem li = (icb.Parent as LayoutControl).GetItemByControl(icb);
            li.TextVisible = false;
            // HTML drawing must be on, or the <image=...> and <nbsp> tags would show as literal
            // text.
            icb.Properties.AllowHtmlDraw = DefaultBoolean.True;

            for (int i = 0; i < imagevalues.Length; i++) {
                // ImageIndex -1 means no image-list picture is used. The picture comes only from
                // the HTML description.
                icb.Properties.Items.Add(new ImageComboBoxItem(imagevalues[i].htmlimage, imagevalues[i].value, -1));
            }

        }

        /// <summary>
        /// Adds display suffixes to the "Name" column of a category lookup's tree, based on the
        /// LOVValue_MyData behind each node. Percentage categories get two spaces and
        /// categ_behaviourtext. Withheld-entity categories get a warning image and categ_entitytext
        /// instead. When both apply, the second assignment replaces the first, so only the entity
        /// suffix shows.
        /// </summary>
        internal static void PrepareCategorySuffix(TreeListLookUpEdit tle) {
            tle.Properties.TreeList.CustomColumnDisplayText += (object o, CustomColumnDisplayTextEventArgs e) => {
                if (e.Column.FieldName == "Name") {
                    if (e.Node != null) {
                        // Rows that are not LOVValue_MyData, and calls without a node, keep their
                        // default text.
                        if (e.Node.TreeList.GetRow(e.Node.Id) is LOVValue_MyData lov_mydata) {
                            if (lov_mydata.CategoryKind == ExtraAmountBehaviour.Percentage) {
                                e.DisplayText = e.Value?.ToString() + "  " + categ_behaviourtext;
                            }
                            if (lov_mydata.CategoryForEntity == ExtraAmountEntity.WithheldAmount) {
                                string htmltemplate = "<image={0}/>";
                                string htmlimage = string.Format(htmltemplate, "warning");
                                e.DisplayText = e.Value?.ToString() + "<nbsp>" + htmlimage + "<nbsp><nbsp>" + categ_entitytext;
                            }

                        }
                    }
                }
            };
        }

        /// <summary>
        /// Adds a glyph button tagged "calcpercentage" to the amount editor. The button opens a
        /// beak flyout that holds a ucPercentage control. OK writes base times percentage into the
        /// editor, for example base 200 and percentage 0.1 give 20. It skips null or negative
        /// percentages, and it always closes the flyout.
        /// </summary>
        void SetupPercentageCalculator(SpinEdit amounteditor, Func<decimal?> calc_baseamount) {
            FlyoutPanel fp = new DevExpress.Utils.FlyoutPanel();
            ucPercentage usercontrol = new ucPercentage();
            usercontrol.OK_sb.Click += (object o, EventArgs e) => {
                // A null PercentageValue makes this lifted comparison false, so the amount is left
                // unchanged.
                if (usercontrol.PercentageValue >= 0) {
                    // The base delegate is called only at OK time, so it uses the editor values
                    // current at that moment.
                    amounteditor.EditValue = calc_baseamount().GetValueOrDefault() * usercontrol.PercentageValue.GetValueOrDefault();
                }
                fp.HideBeakForm();
            };
            usercontrol.Cancel_sb.Click += (object o, EventArgs e) => {
                fp.HideBeakForm();
            };

            fp.OptionsBeakPanel.BeakLocation = BeakPanelBeakLocation.Right;
            fp.OwnerControl = amounteditor;
            usercontrol.Dock = DockStyle.Fill;
            fp.Controls.Add(usercontrol);
            fp.Options.CloseOnOuterClick = true;
            fp.Options.AnimationType = DevExpress.Utils.Win.PopupToolWindowAnimation.Fade;
            // On each opening, the flyout is resized to 280x80 and the percentage control is
            // reinitialised through Init.
            fp.Showing += (object o, FlyoutPanelEventArgs e) => {
                ucPercentage uc = fp.Controls[0] as ucPercentage;
                fp.Size = new System.Drawing.Size(280, 80);
                uc.Init();
            };

            EditorButton eb = new EditorButton();
            eb.ImageOptions.ImageUri.Uri = "percentage;Size16x16;Colored";
            eb.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
            eb.Tag = "calcpercentage";
            eb.Click += (object c, EventArgs r) => {
                fp.ShowBeakForm();
            };
            amounteditor.Properties.Buttons.Add(eb);
        }


        /// <summary>
        /// When the edit form closes, SetupGridViewAppearance is called with false.
        /// </summary>
        private void Gridview_EditFormHidden(object sender, DevExpress.XtraGrid.Views.Grid.EditFormHiddenEventArgs e) {
            SetupGridViewAppearance(false);
        }

        #region Bind Editors
        /// <summary>
        /// Optionally copies the column's repository item into the editor so its formatting matches
        /// the grid column. It then records the field name and the editor property, "EditValue" by
        /// default, through the EditFormUserControl bindings. The edit form uses these to move
        /// values between the row and the editor.
        /// </summary>
        private void BindEditor(DevExpress.XtraEditors.BaseEdit editor, string fieldname, string propname = "EditValue", bool copyrepitem = false) {
            if (copyrepitem) editor.Properties.Assign(gridview.Columns[fieldname].ColumnEdit);
            this.SetBoundFieldName(editor, fieldname);
            this.SetBoundPropertyName(editor, propname);
        }

        #endregion
    }



}
