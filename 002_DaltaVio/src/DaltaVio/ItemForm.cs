/*
 * Edits one row of the Items table, on its sales or purchases side, as a detail page. The
 * constructor binds editors to a BindingSource built from the Items schema and sets up the
 * lookups, ribbon buttons and events. ItemForm_Load, which ReloadData also runs, queries the row
 * and the category lists, loads or builds the ORM item, and fills the editors that are not bound
 * from it. SaveAll validates the form, turns a code name ending in an asterisk into the next one,
 * writes fixed columns into the row and checks that the code name is unique. It then merges
 * GetORMObjectFromCurrentForm into Current_ORMObject, calls Items.Edit and reloads. The checked
 * invoice types decide which classification pairs are offered, and FormLoaded keeps SaveAll inert
 * until a load has finished without an exception.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Text;
using System.Data;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Data.Common;

using DaltaVio;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
namespace DaltaVio
{
    /// <summary>
    /// Detail page for one item. ItemType fixes the side (sales or purchases) that the
    /// classification lists, the invoice-type query and the item_issales column follow.
    /// </summary>
    public class ItemForm : MyUserControlItem, IUCExtension, IAISupported
    {
        /// <summary>
        /// Created by BindFormControls and refilled by FullBindQuery in ItemForm_Load. Its Current
        /// DataRowView is the row the bound editors edit, SaveAll writes to and
        /// GetORMObjectFromCurrentForm reads.
        /// </summary>
        BindingSource itemsBindingSource = null;
        /// <summary>
        /// A code name made only of the asterisk. SaveAll replaces any code name ending in "*" with
        /// GetNextCodeName's result, TitleChanged shows an empty title for it, and
        /// EditValueChanging falls back to it on invalid input.
        /// </summary>
        string DefaultAuto = "*";
        /// <summary>
        /// Set only at the end of an ItemForm_Load run that throws nothing. While it is false,
        /// SaveAll returns true without touching the data.
        /// </summary>
        bool FormLoaded = false;
        /// <summary>
        /// Row filter for the category-books source, built in ItemForm_Load from the activity's
        /// root category codes.
        /// </summary>
        string filterall_itemcategorybooks = "";
        /// <summary>
        /// Created once, on the first SetInventoryDetails call for a saved item, then reused. Both
        /// availability labels take the "check" and "No" image names in their HTML from it.
        /// </summary>
        DevExpress.Utils.SvgImageCollection SvgImageCollection = null;

        /// <summary>
        /// Tells the hosting framework that this page shows a single record, not a list.
        /// </summary>
        public override PageType PageType
        {
            get { return PageType.DETAIL; }
        }

        /// <summary>
        /// Set from the constructor argument. Sales picks income classifications and item_issales =
        /// 1; any other value picks the purchases variants.
        /// </summary>
        public tornevo.Core.ActivityEnum ItemType { get; set; }

        /// <summary>
        /// Opens the form with no parent form.
        /// </summary>
        public ItemForm(tornevo.Core.ActivityEnum itemenum, int code)
            : this(itemenum, code, null)
        {
        }

        /// <summary>
        /// Builds the binding source from the Items column layout and binds the editors to it. The
        /// constructor calls it before Metadata exists, so it uses only the static
        /// MetaData.SchemaFromQuery. Later, ItemForm_Load refills the same source through
        /// FullBindQuery.
        /// </summary>
        public override void BindFormControls(ref BindingSource source)
        {
            InitInProgress();

            // Creating the source with components puts it in the container that Dispose releases.
            source = new BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)(source)).BeginInit();
            
            // The query is filtered on the fixed key 0 only to obtain the Items columns that the
            // bindings below need.
            MetaData.SchemaFromQuery(ref source, false,
                                            "\nSELECT    * " +
                                            "\nFROM      [Items]" +
                                            "\nWHERE     [item_code] = " + (0).ToString(), null, false);

            // Each binding ties an editor's EditValue to one Items column, with formatting on, so
            // edits reach the row that SaveAll commits with EndEdit.
            this.te_item_usercat.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "item_tags", true));
            this.item_categoryTreeListLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "item_category_books", true));

            this.item_codenameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "item_codename", true));
			this.item_unitvalueSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "item_unitvalue", true));
            this.item_fpaLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "item_fpa", true));
            this.compantydefaultCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "item_usedefaultfpa", true));
            this.item_descTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "item_desc", true)); 
            this.lue_cpvcode.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "item_cpvcode", true)); 

            ((System.ComponentModel.ISupportInitialize)(source)).EndInit();
        }

        /// <summary>
        /// These properties pass through to the editors inside ucItemExtraAmounts1, so Load and
        /// GetORMObjectFromCurrentForm can use short names. The withheld pair maps to the members
        /// ending in 1.
        /// </summary>
        public DevExpress.XtraEditors.TreeListLookUpEdit tle_stampDutyPercentCategory => this.ucItemExtraAmounts1.tle_stampDutyPercentCategory;
        public DevExpress.XtraEditors.TreeListLookUpEdit tle_feesPercentCategory => this.ucItemExtraAmounts1.tle_feesPercentCategory;
        public DevExpress.XtraEditors.TreeListLookUpEdit tle_otherTaxesPercentCategory => this.ucItemExtraAmounts1.tle_otherTaxesPercentCategory;
        public DevExpress.XtraEditors.TreeListLookUpEdit tle_withheldPercentCategory => this.ucItemExtraAmounts1.tle_withheldPercentCategory1;
        public DevExpress.XtraEditors.SpinEdit te_stampDutyAmount => this.ucItemExtraAmounts1.te_stampDutyAmount;
        public DevExpress.XtraEditors.SpinEdit te_feesAmount => this.ucItemExtraAmounts1.te_feesAmount;
        public DevExpress.XtraEditors.SpinEdit te_otherTaxesAmount => this.ucItemExtraAmounts1.te_otherTaxesAmount;
        public DevExpress.XtraEditors.SpinEdit te_withheldAmount => this.ucItemExtraAmounts1.te_withheldAmount1;
        /// <summary>
        /// True when the loaded item has a TaxCategoryCode, and false when no item is loaded.
        /// HandleInvoiceTypeList then leaves every voucher-type row enabled and the list editable.
        /// </summary>
        public bool UseTaxCategory => this.Current_ORMObject?.TaxCategoryCode != null;

        /// <summary>
        /// Order matters: InitializeComponent creates the controls, the bindings follow, and
        /// Metadata is created only after that. The Metadata.EditValueChanged handler is attached
        /// last, after all setup.
        /// </summary>
        public ItemForm(tornevo.Core.ActivityEnum itemenum, int code, Form parentform) : base()
        {
            {

                InitializeComponent();
                // Replaces the "c" mask given to this editor in InitializeComponent with "n5", so
                // unit values show up to five decimals.
                this.item_unitvalueSpinEdit.Properties.MaskSettings.Set("mask", "n5");
                
                BindFormControls(ref itemsBindingSource);
                ItemType = itemenum;
                Activity = itemenum;    // the title and the list refreshed after a save follow the item's side

                // Setup FPA's edit combobox
                this.item_fpaLookUpEdit.Properties.Columns.Clear();
                // The FPA lookup shows four translated columns. It offers only rates whose Visible
                // is true, shows Descr and stores Code into item_fpa.
                this.item_fpaLookUpEdit.Properties.Columns.Add(new LookUpColumnInfo("Name", tornevo.Core.Translations.S("FPAName", null, null, false, false, 0)));
                this.item_fpaLookUpEdit.Properties.Columns.Add(new LookUpColumnInfo("DescrUpper", tornevo.Core.Translations.S("NormalFPA", null, null, false, false, 0)));
                this.item_fpaLookUpEdit.Properties.Columns.Add(new LookUpColumnInfo("DescrLower", tornevo.Core.Translations.S("ReducedFPA", null, null, false, false, 0)));
                this.item_fpaLookUpEdit.Properties.Columns.Add(new LookUpColumnInfo("Obsolete", tornevo.Core.Translations.S("EnabledFPA", null, null, false, false, 0)));
                this.item_fpaLookUpEdit.Properties.ShowHeader = true;
                this.item_fpaLookUpEdit.Properties.DataSource = tornevo.Core.Configuration2.data.GetFPAForCountry(null).Where(p => p.Visible);
                this.item_fpaLookUpEdit.Properties.DisplayMember = "Descr";
                this.item_fpaLookUpEdit.Properties.ValueMember = "Code";

                // string.Concat treats a null Tag as empty, so the tag becomes "mandatory", or the
                // existing tag text with "mandatory" added.
                this.item_categoryTreeListLookUpEdit.Tag = string.Concat(this.item_categoryTreeListLookUpEdit.Tag?.ToString(), "mandatory");
                this.item_descTextEdit.Tag = string.Concat(this.item_descTextEdit.Tag?.ToString(), "mandatory");

                // SelectedCode is the item's key. ItemForm_Load treats -1 as a new item,
                // prefilling defaults and building the ORM object from the form.
                Metadata = new MetaData(this, parentform);
                Metadata.SelectedCode = code;
                HasFixedSize = false;
                Metadata.EditForm = typeof(ItemForm);

                // The activity goes with EditForm as the argument list for detail rows.
                Metadata.DetailRowArguments = new object[] { itemenum };

                // Only Sales takes the sales texts; every other activity gets the purchases texts.
                EmptyTile = (Activity == tornevo.Core.ActivityEnum.Sales ? Resource1.NewItem : Resource1.NewItem_Purchases);
                TitlePrefix = (Activity == tornevo.Core.ActivityEnum.Sales ? Resource1.Item : Resource1.Item_Purchases);

                Metadata.ApplyDefaultFormButtons("new", "delete", "line", "save", "export");

                // CheckItemInternalForDelete is both the enable test of the Delete button and one
                // of the conditions checked again when it is clicked.
                FormButton bi_delete = Metadata.GetButtonByName("Delete"); if (bi_delete != null) bi_delete.methodenabled = CheckItemInternalForDelete;
                // Deleting needs all of these: a selected code above -1, a row that is not
                // internal, and no inventory pair object. Then the user must confirm. If
                // Items.Delete does not finish, the first error is shown and the page stays open;
                // otherwise the page closes.
                bi_delete.postevent = (object o, DevExpress.XtraBars.ItemClickEventArgs e) =>
                    {
                        // Example: a new item (SelectedCode -1), or an item whose
                        // CheckInventoryPair returns a validated pair, makes the click do nothing
                        // and shows no message.
                        if (Metadata.SelectedCode > -1 && CheckItemInternalForDelete(bi_delete) && CheckInventoryPair(Metadata.SelectedCode).Object == null)
                        {
                            if (tornevo.Core.Configuration.Out.ShowWarning(Resource1.CONFIRM_DELETE, tornevo.Core.OutChoices.OKCancel) != tornevo.Core.OutResult.OK)
                                return;

                            var res = tornevo.Core.API.Items.Delete(Metadata.SelectedCode);
                            if (!res.Finished)
                            {
                                tornevo.Core.Configuration.Out.ShowDialog(res.GetFirstError);
                            }
                            else
                            {
                                Metadata.Close();
                            }
                        }
                    };

                // Clicks run SmartPasteClicked. SmartPasteEnabled enables the button only while
                // the form is not disabled.
                var ribbonSmartPasteBtn = Metadata.BindRibbonButton("smartpaste", async (item) => await SmartPasteClicked(item), (item) => SmartPasteEnabled(item), true, true);

                UnitMeasurementsUI.SetupLookupEdit(this.lue_unitmeas.Properties, false, this.lue_unitmeas.Text, true);

                DaltaVio.DX.Controls.DXLookup.CreateMyDataListEditor(tornevo.Core.ORM.Model.myDATA.MyDataListTypesEnum.VatExemption, this.tle_vatexemption, true);

                // Chosen once here for the editor setup. UpdateClassificationPairsForInvoices
                // works out the same value again each time it rebinds.
                var classPairListType = this.ItemType == tornevo.Core.ActivityEnum.Sales ? tornevo.Core.ORM.Model.myDATA.MyDataListTypesEnum.IncomeClassCategory : tornevo.Core.ORM.Model.myDATA.MyDataListTypesEnum.ExpensesClassCategory;
                // The classification list depends on activity: income classifications for sales,
                // expense classifications for purchases.
                // The pair's two columns (category, classification) are custom-field columns 01 and 02.
                RepositoryItemTreeListLookUpEdit repoClassPair = DaltaVio.DX.Controls.DXLookup.CreateMyDataRepositoryItem(false, false, 2);
                DaltaVio.DX.Modules.Reports.InvoiceDocReport.SetupEditorForClassificationPair(repoClassPair, classPairListType, true);

                // The editor takes over the TreeList of the repository item built above, replacing
                // treeList2 that InitializeComponent assigned. With AutoHeight off, MinimumSize
                // keeps it at least 24 px high.
                this.tlue_classification_pair.Properties.AutoHeight = false;
                this.tlue_classification_pair.MinimumSize = new System.Drawing.Size(0, 24);
                this.tlue_classification_pair.Properties.TreeList = repoClassPair.TreeList;
                // Draws explanatory text when the tree has no rows, for example when no checked
                // invoice type yields any classification.
                repoClassPair.TreeList.CustomDrawEmptyArea += (o, e) =>
                {
                    DaltaVio.DX.Modules.ListPresenter<tornevo.Core.ORM.Model.Item>.SetEmptyTreeListAreaText(e, Resource1.ItemForm_EmptyTreeListAreaText);
                };

                // Supplies the images that the HTML-drawn captions of the invoice-type items can
                // reference.
                this.invoicetypesItemsCheckedListBoxEdit.HtmlImages = DaltaVio.DX.Controls.DXImage.GetDialogSvgImageCollection(16);
                DaltaVio.DX.Controls.DXCheckedListBoxControl.SetupTooltipOnItems(this.invoicetypesItemsCheckedListBoxEdit);

                // Every check change rebuilds the classification-pair choices, so they follow the
                // checked invoice types.
                this.invoicetypesItemsCheckedListBoxEdit.ItemCheck += (o, e) =>
                {
                    UpdateClassificationPairsForInvoices();
                };
                // Keeps the page title in step with the code name as the user types.
                this.item_codenameTextEdit.EditValueChanged += new EventHandler(TitleChanged);

                // Offers the stored item tags as tokens. The tokens are bound to item_tags and
                // separated by commas.
                DaltaVio.DX.Controls.DXTokenEdit.Setup(te_item_usercat.Properties, tornevo.Core.PersistentData.ObjectLists.ItemTags, false);

                // The items' custom fields: their area shows them, with the new / edit field buttons on its group's header.
                layoutControlItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                layoutControlItem2.TextVisible = false;
                layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Default;   // (designed 25 px high at most: the fields take the group's height below the warehouse's)
                // The new-field and edit-field actions are always enabled. SetButtonActions puts
                // them on the header of the lcg_itemspair group.
                customFields_UI_Item1.SetEnableNewAction(o => true);
                customFields_UI_Item1.SetEnableEditAction(o => true);
                customFields_UI_Item1.SetButtonActions(lcg_itemspair);

                // The CPV lookup is filled in the background; the constructor does not wait for
                // it.
                tornevo.Core.API.Utils.AsyncHelperUI.RunAsync(async () => await InitCPVCodes());
            }
            // Metadata reports editor changes here; EditValueChanged reacts to the company-default
            // checkbox and to the FPA lookup.
            Metadata.EditValueChanged += new MetaData.BaseEditHandler(EditValueChanged);
        }

        /// <summary>
        /// Binds the CPV lookup with Code as its value and Caption as its display text, and adds
        /// Code and Description_EL columns. Any exception is swallowed, which leaves the lookup
        /// without a list.
        /// </summary>
        private async Task InitCPVCodes()
        {
            try
            {
                var cpvcodes = await tornevo.Core.PersistentData.ObjectLists.CPVCodes();
                DaltaVio.DX.Controls.DXLookup.BindLookupEdit(this.lue_cpvcode.Properties, cpvcodes, nameof(tornevo.Core.ORM.Model.External.CPVRecord.Code), nameof(tornevo.Core.ORM.Model.External.CPVRecord.Caption));
                this.lue_cpvcode.Properties.ShowHeader = true;
                this.lue_cpvcode.Properties.Columns.AddRange(new LookUpColumnInfo[] {
                new LookUpColumnInfo(nameof(tornevo.Core.ORM.Model.External.CPVRecord.Code), "CPV Code"),
                new LookUpColumnInfo(nameof(tornevo.Core.ORM.Model.External.CPVRecord.Description_EL), "Description")
            });
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Accepts every breadcrumb path as valid.
        /// </summary>
        private void Properties_ValidatePath(object sender, BreadCrumbValidatePathEventArgs e)
        {
            e.ValidationResult = BreadCrumbValidatePathResult.Valid;
        }

        /// <summary>
        /// Ticking the company-default checkbox reapplies SetDefaultFPA. A new FPA value marks that
        /// editor modified, validates it at once and refreshes the VAT-exemption editor.
        /// </summary>
        private void EditValueChanged(DevExpress.XtraEditors.BaseEdit sender)
        {
            if (sender == compantydefaultCheckEdit)
            {
                SetDefaultFPA();
            }
            if (sender == item_fpaLookUpEdit)
            {
                sender.IsModified = true;
                sender.DoValidate();
                SetVatExemptionEnabledStatus();
            }
        }

        /// <summary>
        /// When the checkbox is ticked, the FPA editor takes the company option from
        /// Configuration.options and is locked. When it is not, the current value stays and the
        /// editor is enabled.
        /// </summary>
        private void SetCompanyDefault()
        {
            if (this.compantydefaultCheckEdit.Checked)
                this.item_fpaLookUpEdit.EditValue = tornevo.Core.Configuration.options.opt_fpa;
            this.item_fpaLookUpEdit.Enabled = !this.compantydefaultCheckEdit.Checked;
        }

        /// <summary>
        /// Passes true every time, so the VAT-exemption editor stays enabled whatever FPA is
        /// chosen.
        /// </summary>
        private void SetVatExemptionEnabledStatus()
        {
            MetaData.SetEnabledState(this.tle_vatexemption, true);
        }

        /// <summary>
        /// Builds a new Item from the current row plus the custom-field values, then lays the
        /// editors that are not bound on top of it. Returns null if the current item is not a
        /// DataRowView with a row. SaveAll merges the result into Current_ORMObject with Assign,
        /// and ItemForm_Load uses it as Current_ORMObject for a new item.
        /// </summary>
        private tornevo.Core.ORM.Model.Item GetORMObjectFromCurrentForm()
        {
            tornevo.Core.ORM.Model.Item item = null;
            if (this.itemsBindingSource.Current is DataRowView && (this.itemsBindingSource.Current as DataRowView).Row != null)
                item = new tornevo.Core.ORM.Model.Item((this.itemsBindingSource.Current as DataRowView).Row, customFields_UI_Item1.GetCustomFieldValues("items", this.Metadata.SelectedCode));

            if (item != null)
            {
                // Each (int?) or (decimal?) cast accepts null or a boxed value of exactly that
                // type; any other type in EditValue throws InvalidCastException.
                item.GGPS_Id = (int?)this.te_ggpsid.EditValue;
                item.UnitMeasurementCode = (int?)this.lue_unitmeas.EditValue;
                item.VatExemptionCode = (int?)this.tle_vatexemption.EditValue;
                // Tax Categories
                item.StampDutyPercentCategoryCode = (int?)this.tle_stampDutyPercentCategory.EditValue;
                item.StampDutyAmount = (decimal?)this.te_stampDutyAmount.EditValue;
                // Clears a fees code that matches no row in the lookup. Example: EditValue 7 with
                // no lookup row keyed 7 is set to null, so FeesPercentCategoryCode is saved as
                // null.
                if (this.tle_feesPercentCategory.Properties.GetRowByKeyValue(this.tle_feesPercentCategory.EditValue) == null)
                    this.tle_feesPercentCategory.EditValue = null;
                item.FeesPercentCategoryCode = (int?)this.tle_feesPercentCategory.EditValue;
                item.FeesAmount = (decimal?)this.te_feesAmount.EditValue;
                // The other-taxes code and amount are copied only when the editor holds an int
                // different from the row's TaxCategoryCode. Example: TaxCategoryCode 12 and editor
                // value 12 leave both fields as the row-built item has them.
                if (this.tle_otherTaxesPercentCategory.EditValue is int d && d != item.TaxCategoryCode)
                {
                    item.OtherTaxesPercentCategoryCode = (int?)this.tle_otherTaxesPercentCategory.EditValue;
                    item.OtherTaxesAmount = (decimal?)this.te_otherTaxesAmount.EditValue;
                }
                item.WithheldPercentCategoryCode = (int?)this.tle_withheldPercentCategory.EditValue;
                item.WithheldAmount = (decimal?)this.te_withheldAmount.EditValue;

                // VATAmountOnly, IgnoreAutoCodeName and the sales and purchases pair codes have no
                // editors on this form, and the custom fields' editors are bound to the loaded object.
                // They are carried over from the loaded object so that Assign in SaveAll does not reset them.
                if (Current_ORMObject != null)
                {
                    item.CopyAllCustomFields(Current_ORMObject);
                    item.VATAmountOnly = Current_ORMObject.VATAmountOnly;
                    item.IgnoreAutoCodeName = Current_ORMObject.IgnoreAutoCodeName;
                    item.item_code_purchases = Current_ORMObject.item_code_purchases;
                    item.item_code_sales = Current_ORMObject.item_code_sales;
                }

                // The selected pair row is read as an LOVValue. When nothing is selected, null is
                // passed as the code. For an activity that is neither Sales nor Purchases, both
                // codes stay null.
                var classificationPair = (this.tlue_classification_pair.GetSelectedDataRow() as tornevo.Core.ORM.Model.LOVValue);
                int? catcode = null;
                int? typcode = null;
                if (this.ItemType == tornevo.Core.ActivityEnum.Sales)
                    (catcode, typcode) = tornevo.Core.PersistentData.ObjectLists_MyData.GetIncomeClassificationORMCodePairFromCode(classificationPair?.MyDataCode);
                else if (this.ItemType == tornevo.Core.ActivityEnum.Purchases)
                    (catcode, typcode) = tornevo.Core.PersistentData.ObjectLists_MyData.GetExpensesClassificationORMCodePairFromCode(classificationPair?.MyDataCode);

                item.ClassCategoryCode = catcode;
                item.ClassTypeCode = typcode;

                // A CPVRecord stores its Code, a string is stored as typed, and null or DBNull
                // clears the code. Any other value leaves the code the row gave the item.
                if (this.lue_cpvcode.EditValue is tornevo.Core.ORM.Model.External.CPVRecord record)
                    item.B2G_CpvCode = record.Code;
                else if (this.lue_cpvcode.EditValue is string text)
                    item.B2G_CpvCode = text;
                else if (tornevo.Core.API.Utils.TextUtils.IsNullOrDBNull(this.lue_cpvcode.EditValue))
                    item.B2G_CpvCode = null;

                item.NOT_VAT_195 = toggle_novat.IsOn;
            }
            return item;
        }

        /// <summary>
        /// Allows deletion unless the item is saved (SelectedCode &gt; 0) and its row has
        /// item_internal set, and returns false when there is no current row. The result also
        /// enables or disables the bar item. Example: a new item (SelectedCode -1) can always be
        /// deleted.
        /// </summary>
        private bool CheckItemInternalForDelete(object item)
        {
            bool del = false;
            if (this.itemsBindingSource.Current == null) del = false;
            else
            {
                DataRow item_row = (this.itemsBindingSource.Current as DataRowView).Row;
                if (Metadata.SelectedCode > 0 && (bool)item_row["item_internal"])
                {
                    del = false;
                }
                else
                {
                    del = true;
                }
            }
            Metadata.EnableBarItem(item, del);
            return del;
        }

        /// <summary>
        /// A code name of exactly "*" gives an empty title; anything else, "AB*" included, is shown
        /// as typed.
        /// </summary>
        private void TitleChanged(object sender, EventArgs e)
        {
            Title = (this.item_codenameTextEdit.Text != "*") ? this.item_codenameTextEdit.Text : "";
        }

        /// <summary>
        /// Looks for a visible item with the same code name but a different item_code, with both
        /// values sent as parameters. Any match makes the code name not unique. For a new item the
        /// excluded code is -1.
        /// </summary>
        private bool CheckForUniqueIntCode(string intcode, int exclude_code)
        {
            Dictionary<string, object> res =
                            tornevo.Core.Configuration.conn.SelectLocalRecord("Items",
                            "item_visible = 1 and item_codename = @item_codename and item_code <> @exclude_code",
                            new DbParameter[]{
                            tornevo.Core.Configuration.conn.Db.DbParameter("item_codename", intcode),
                            tornevo.Core.Configuration.conn.Db.DbParameter("exclude_code", exclude_code)
            });

            if (res.Count > 0)
                return false;

            return true;
        }


        /// <summary>
        /// Returns true when the form never loaded, and also when Items.Edit neither finished nor
        /// was handled (its errors are shown first). Every other path, including a rejected code
        /// name and a save that succeeds, returns false, so the result does not report success.
        /// </summary>
        public override bool SaveAll()
        {
            if (!FormLoaded) return true;
            this.Validate();

            //some small checks
            if (this.item_codenameTextEdit.EditValue is string intcode && intcode.Length > tornevo.Core.API.Items.CodeNameMaxLength)
            {
                Metadata.SetError(this.item_codenameTextEdit, string.Format(tornevo.Core.API.Resource1.ItemsEdit_IntCodeMaxLength, intcode, tornevo.Core.API.Items.CodeNameMaxLength), DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
            }

            Metadata.Validate();

            // Nothing is written unless Metadata reports the form ready to save and modified.
            if (Metadata.IsReadyToSave && Metadata.IsModified == ModifiedEnum.MODIFIED_YES)
            {
                // A code name ending in "*" is treated as a pattern. Example: "*" or "AB*" is
                // replaced by the name GetNextCodeName returns, and that name is what gets saved
                // and checked for uniqueness.
                string ds = this.item_codenameTextEdit.EditValue.ToString().Trim();
                if (ds != "" && ds.EndsWith("*"))
                {
                    ds = tornevo.Core.API.Items.GetNextCodeName(ds).Object;
                    this.item_codenameTextEdit.EditValue = ds;
                }

                (this.itemsBindingSource.Current as DataRowView)["item_issales"] = (ItemType == tornevo.Core.ActivityEnum.Sales) ? 1 : 0;
                if (Metadata.SelectedCode <= 0)
                {
                    (this.itemsBindingSource.Current as DataRowView)["item_internal"] = 0;
                    (this.itemsBindingSource.Current as DataRowView)["item_priority"] = 0;
                }
                //needed for business logic
                object cbooks_id = (this.itemsBindingSource.Current as DataRowView)["item_category_books"];
                (this.itemsBindingSource.Current as DataRowView)["item_category_0"] = (this.itemCategoriesBindingSource[this.itemCategoriesBindingSource.Find("icat_code", cbooks_id)] as DataRowView)["icat_code_parent"];
                // Commits the edited row so that GetORMObjectFromCurrentForm reads the final
                // values.
                this.itemsBindingSource.EndEdit();

                // An empty code name, or one already used by another visible item, sets the
                // editor's error text and stops the save.
                if (this.item_codenameTextEdit.EditValue.ToString().Trim() == "" || !CheckForUniqueIntCode(((object)this.item_codenameTextEdit.EditValue).ToString(), Metadata.SelectedCode))
                {
                    this.item_codenameTextEdit.ErrorText = Resource1.EMPTY_OR_EXISTED_MANUAL_INTCODE;
                    return false;
                }
                else
                {
                    bool modifiedFlag = false;

                    // res starts out empty. If the read-only mode check reports a problem,
                    // Items.Edit is never called and res carries that problem.
                    tornevo.Core.API.Result res = new tornevo.Core.API.Result();

                    // The form's values are merged into the loaded object, and its invoice types
                    // become the checked values, read as ints.
                    Current_ORMObject.Assign(GetORMObjectFromCurrentForm());
                    Current_ORMObject.SetIncludeinInvoices(this.invoicetypesItemsCheckedListBoxEdit.Items.GetCheckedValues()?.Cast<int>()?.ToArray());
                    if (res.Check(tornevo.Core.API.CommonAPI_core.CheckForReadonlyMode(Current_ORMObject)))
                    {
                        // Passes the version read at the start of ItemForm_Load together with the
                        // object.
                        res = tornevo.Core.API.Items.Edit(new tornevo.Core.API.Provider<tornevo.Core.ORM.Model.Item>(Current_ORMObject, CurrentVersion), false);
                    }

                    if (!res.Finished && !res.Handled)
                    {
                        Metadata.Validate(res);
                        return true;
                    }

                    // After a successful edit the code is copied back, so a new item now has its
                    // real key. The cached items list is reset, the form reloads and the title is
                    // refreshed.
                    if (Metadata.IsModified == ModifiedEnum.MODIFIED_YES) modifiedFlag = true;
                    Metadata.SelectedCode = Current_ORMObject.Code;
                    tornevo.Core.PersistentData.ObjectLists.ResetItems();
                    ReloadData();
                    TitleChanged(null, null);

                    if (modifiedFlag) Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_SAVED);
                    if (Metadata.ReturnType == MetaData.CLOSEONOK)
                    {
                        return false;
                    }
                }
                return false;
            }

            return false;
        }


        /// <summary>
        /// Asks InventoryItemPairs.Edit for the loaded item's pair: on failure the first error is
        /// shown, on success the form reloads. Both activate buttons call it through
        /// sb_forinventory_Click.
        /// </summary>
        private void EnableItemForIntentory()
        {
            if (Current_ORMObject != null && Current_ORMObject.Code > -1)
            {
                {
                    tornevo.Core.DataChanges<tornevo.Core.ORM.Model.Item> dbl = tornevo.Core.API.InventoryItemPairs.Edit(Current_ORMObject.Code);
                    if (!dbl.Finished)
                    {
                        tornevo.Core.Configuration.Out.ShowDialog(dbl.GetFirstError);
                    }
                    else
                    {
                        ReloadData();
                    }
                }
            }    
        }

        /// <summary>
        /// Runs on Load and on every ReloadData. The page stays hidden while loading. Steps: read
        /// the version, fill the category sources, query the row, apply new-item defaults, get the
        /// ORM object, build the invoice types and pairs, fill the other editors, lock internal
        /// items, then set the Delete state. An exception is logged, the page closes, and the page
        /// stays hidden with FormLoaded unchanged.
        /// </summary>
        private async void ItemForm_Load(object sender, EventArgs e)
        {

            try
            {
                // The version read here is what SaveAll passes to Items.Edit.
                CurrentVersion = tornevo.Core.Configuration.conn.AskForCurrentVersion();
                this.Visible = false;
                this.item_descTextEdit.Select();

                // Query only the CPV codes, since any particular ones can be required by the loaded Item. 
                await tornevo.Core.PersistentData.ObjectLists.CPVCodes();

                // Loads the visible categories with icat_category = 1 as a list source keyed by
                // icat_code.
                Metadata.FullBindQuery(ref itemCategoriesBindingSource, "icat_code", 0,
                    "\nSELECT    *" +
                    "\nFROM      [ItemCategories]" +
                    "\nWHERE     [icat_visible] = 1 " +
                    "\nAND       [icat_category] = 1", null, MetaData.T_LIST); ;

                {
                    // These two sources are filtered on icat_category values 3 and 4 with the same
                    // visibility rule.
                    this.itemCategoriesBindingSource_1.Filter = "icat_visible = 1 and icat_category = 3";
                    this.itemCategoriesBindingSource_2.Filter = "icat_visible = 1 and icat_category = 4";

                    List<string> itemcategoriesStr = new List<string>();
                    // Collects the activity's root category codes as text. Example: codes 10 and
                    // 20 give "icat_code_parent in (10,20) or icat_code in (10,20)", so the tree
                    // holds the roots and their direct children.
                    tornevo.Core.Configuration2.data.ItemCategories[ItemType].ForEach(i => itemcategoriesStr.Add(i.ToString()));

                    this.itemCategoriesBindingSource.Filter = "icat_visible = 1 and (icat_code_parent in (" + string.Join(",", itemcategoriesStr.ToArray()) +
                                                        ")  or icat_code in (" + string.Join(",", itemcategoriesStr.ToArray()) + ") )";
                    // The tree is ordered by icat_order and fully expanded, so every category
                    // shows when the popup opens.
                    this.itemCategoriesBindingSource.Sort = "icat_order ASC";
                    Metadata.PrepareTreeListLookUpEdit(this.treeListLookUpEdit1TreeList);
                    this.treeListLookUpEdit1TreeList.ExpandAll();

                    // Category books are only the direct children of the roots; the roots
                    // themselves are excluded here but kept in the _0 source.
                    this.filterall_itemcategorybooks = "icat_visible = 1 and icat_code_parent in (" + string.Join(",", itemcategoriesStr.ToArray()) + ")";
                    this.itemCategories_0BindingSource.Filter = "icat_visible = 1 and icat_code in (" + string.Join(",", itemcategoriesStr.ToArray()) + ")";
                    this.itemCategories_booksBindingSource.Filter = filterall_itemcategorybooks;
                }

                Metadata.TranslateSource(this.itemCategories_0BindingSource, "icat_desc");

                // Reloads the main row by SelectedCode. The key is an int, so putting it into the
                // query text adds only digits.
                Metadata.FullBindQuery(ref itemsBindingSource, "item_code", Metadata.SelectedCode,
                    "\nSELECT    *" +
                    "\nFROM      [Items]" +
                    "\nWHERE     [item_code] = " + Metadata.SelectedCode.ToString(), null, MetaData.T_MASTER);
                DataRow dr = this.itemsBindingSource.GetDataRow();

                // New item: apply the prefilled values, check the first prefilled invoice type if
                // the list has it, and start with the company FPA, deductible 0, visible 1, an
                // empty CPV code and code name "*".
                if (Metadata.SelectedCode == -1)
                {
                    Metadata.PreFillValues(this);

                    if (Metadata.FillFields != null && Metadata.FillFields.TryGetValue("invoicetypesItemsCheckedListBoxEdit", out var prefilledtypes) && prefilledtypes is List<int>)
                    {
                        var idx = invoicetypesItemsCheckedListBoxEdit.Items.IndexOf((Metadata.FillFields["invoicetypesItemsCheckedListBoxEdit"] as List<int>)[0]);
                        if (idx > -1) invoicetypesItemsCheckedListBoxEdit.SetItemChecked(idx, true);
                    }

                    dr["item_usedefaultfpa"] = 1;
                    this.compantydefaultCheckEdit.EditValue = 1;
                    dr["item_fpa"] = tornevo.Core.Configuration.options.opt_fpa;
                    this.item_fpaLookUpEdit.EditValue = dr["item_fpa"];
                    dr["item_deductible"] = 0;
                    dr["item_visible"] = 1;
                    dr["item_cpvcode"] = "";

                    this.item_codenameTextEdit.EditValue = this.DefaultAuto;
                    dr["item_codename"] = this.item_codenameTextEdit.EditValue;
                }
                // Reapplies the company default and copies the result into the row, so item_fpa
                // matches the editor for existing items as well.
                SetDefaultFPA();
                dr["item_fpa"] = this.item_fpaLookUpEdit.EditValue;
                // The GGPS id is only displayed here.
                this.te_ggpsid.Enabled = false;

                // A saved item is read from the database. A new one is built from the form, so it
                // carries the defaults set above.
                if (Metadata.SelectedCode > -1)
                {
                    Current_ORMObject = tornevo.Core.Configuration.conn.ORMObject<tornevo.Core.ORM.Model.Item>(Metadata.SelectedCode);
                }
                else
                {
                    Current_ORMObject = GetORMObjectFromCurrentForm();
                }
                customFields_UI_Item1.Init("items", Metadata, Current_ORMObject, 2);

                // Must run before UpdateClassificationPairsForInvoices, which reads the checked
                // invoice types from the list built here.
                HandleInvoiceTypeList();

                if (Current_ORMObject != null)
                {
                    this.te_ggpsid.EditValue = Current_ORMObject.GGPS_Id;
                    this.lue_unitmeas.EditValue = Current_ORMObject.UnitMeasurementCode;
                    this.tle_vatexemption.EditValue = Current_ORMObject.VatExemptionCode;
                    this.lue_cpvcode.EditValue = Current_ORMObject.B2G_CpvCode;
                    toggle_novat.IsOn = Current_ORMObject.NOT_VAT_195;
                }

                UpdateClassificationPairsForInvoices();

                this.tle_stampDutyPercentCategory.EditValue = Current_ORMObject.StampDutyPercentCategoryCode;
                this.tle_feesPercentCategory.EditValue = Current_ORMObject.FeesPercentCategoryCode;
                this.tle_otherTaxesPercentCategory.EditValue = Current_ORMObject.OtherTaxesPercentCategoryCode;
                this.tle_withheldPercentCategory.EditValue = Current_ORMObject.WithheldPercentCategoryCode;

                // When the item's tax category is a myDATA value of list type OtherTaxes, the
                // other-taxes editor shows that value's ORMCode, in place of the code set just
                // above.
                if (Current_ORMObject.TaxCategoryCode != null && this.Current_ORMObject.TaxCategory is tornevo.Core.ORM.Model.LOVValue taxcateg)
                {
                    var lovmydata = tornevo.Core.PersistentData.ObjectLists_MyData.LOVs_MyData.FirstOrDefault(x => x.LOVValue?.Code == taxcateg.Code);
                    if (lovmydata != null)
                    {
                        if (lovmydata.ListType == tornevo.Core.ORM.Model.myDATA.MyDataListTypesEnum.OtherTaxes) 
                            this.tle_otherTaxesPercentCategory.EditValue = lovmydata.ORMCode;
                    }
                }
                this.te_stampDutyAmount.EditValue = Current_ORMObject.StampDutyAmount;
                this.te_feesAmount.EditValue = Current_ORMObject.FeesAmount;
                this.te_otherTaxesAmount.EditValue = Current_ORMObject.OtherTaxesAmount;
                this.te_withheldAmount.EditValue = Current_ORMObject.WithheldAmount;
                this.lue_cpvcode.EditValue = Current_ORMObject.B2G_CpvCode;

                DaltaVio.DX.Controls.DXTokenEdit.PopulateTokens(te_item_usercat.Properties, DaltaVio.DX.Controls.DXTokenEdit.CreatePair(tornevo.Core.PersistentData.ObjectLists.ItemTags), false);

                // Applied again once all editors are filled, so the FPA editor's value and lock
                // follow the checkbox.
                SetDefaultFPA();

                this.Metadata.IsDisabled = false;
                SetVatExemptionEnabledStatus();

                SetInventoryDetails();

                // An internal item disables the whole form, then turns back on only unit value,
                // unit of measurement, VAT exemption, tags, classification pair and invoice types.
                if (dr["item_internal"] is bool && (bool)dr["item_internal"])
                {
                    this.Metadata.IsDisabled = true;
                    Metadata.PostDo(this);

                    item_unitvalueSpinEdit.Enabled = true;
                    lue_unitmeas.Enabled = true;
                    tle_vatexemption.Enabled = true;  
                    te_item_usercat.Enabled = true;
                    tlue_classification_pair.Enabled = true;
                    invoicetypesItemsCheckedListBoxEdit.Enabled = true;
                }
                // The button stays enabled only if CheckItemInternalForDelete allowed it and the
                // item is new or has no inventory pair.
                DevExpress.XtraBars.BarItem bi_delete = Metadata.GetFormButton("Delete");
                // As the customer form does: the bar item exists once a ribbon has bound it (a tab: when it is activated).
                if (bi_delete != null)
                {
                CheckItemInternalForDelete(bi_delete);
                Metadata.EnableBarItem(bi_delete, (bi_delete.Enabled && (this.Metadata.SelectedCode <= -1 || CheckInventoryPair(Metadata.SelectedCode).Object == null)));
                }

                // Values set during loading must not count as user edits, so the form starts out
                // unmodified.
                Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_NO);
            }
            catch (Exception exc)
            {
                tornevo.Core.Log.Exc(exc);
                this.Metadata.HandleExceptionOnLoading();
                this.Metadata.Close();
                return;
            }
            this.Visible = true;

            this.FormLoaded = true;
        }
        /// <summary>
        /// Rebuilds the invoice-type checklist from the invoicetypesitems query, filled with the
        /// selected code and "1" for sales or "0" otherwise. Each row becomes an item whose value
        /// is the voucher-type code, checked when "included" is "1". Voucher types with a negative
        /// CommonCategory show NameWithAttention and carry their parent hierarchy as tooltip text.
        /// </summary>
        private void HandleInvoiceTypeList()
        {
            // Items are removed one at a time until the list is empty, so each rebuild starts
            // clean.
            while (this.invoicetypesItemsCheckedListBoxEdit.Items.Count > 0)
                this.invoicetypesItemsCheckedListBoxEdit.Items.RemoveAt(0);


            var invoicetypesScript = tornevo.Core.ORM.Model.InvoiceTypeItem.Queries.invoicetypesitems;
            tornevo.Core.Dict[] res = tornevo.Core.Configuration.conn.QueryScriptList(string.Format(invoicetypesScript, Metadata.SelectedCode, this.ItemType == tornevo.Core.ActivityEnum.Sales ? "1" : "0", ""));

            var x = res.Select(x => new { vt = x["lval_code"] is int lval ? tornevo.Core.PersistentData.ObjectLists.GetVoucherType(lval) : null, dict = x });
            // True for new items (SelectedCode < 0) or items with a tax category. In those cases
            // no row is disabled and the list is never read-only.
            bool no_internal_itemvtype_exists = UseTaxCategory || Metadata.SelectedCode < 0;

            // Included rows come first, then voucher types with CommonCategory >= 0, then
            // ascending vtyp_order. Example: an included type with order 9 sorts above a type that
            // is not included with order 1.
            foreach (var a in x.OrderByDescending(x => x.dict["included"].ToString() == "1")
                            .ThenByDescending(x => x.vt.CommonCategory >= 0).ThenBy(x => x.vt.vtyp_order))
            {
                var vtype = a.vt;
                var item = a.dict;
                var fullname = vtype.Name;
                var tooltip_text = (object)null;
                if (vtype.CommonCategory < 0)
                {
                    fullname = vtype.NameWithAttention;
                    tooltip_text = vtype.ParentsHierarchyNamesExceptRoot;
                }
                var included = item["included"].ToString() == "1" ? CheckState.Checked : CheckState.Unchecked;

                // A row is disabled when its itit_code is an int below GetMaxInternalCode("Items")
                // and the exemption above does not apply.
                var disable = (item["itit_code"] is int intcode && intcode < alneria.Connectivity.ConnBase.GetMaxInternalCode("Items")) && !no_internal_itemvtype_exists;

                this.invoicetypesItemsCheckedListBoxEdit.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(vtype.Code, fullname, included, !disable, tooltip_text));
            }

            this.invoicetypesItemsCheckedListBoxEdit.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.invoicetypesItemsCheckedListBoxEdit.Appearance.FontStyleDelta = FontStyle.Bold;
            this.invoicetypesItemsCheckedListBoxEdit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined; //dummy, just to avoid checkmarks

            // The whole list becomes read-only for internal items under the same exemption.
            this.invoicetypesItemsCheckedListBoxEdit.ReadOnly = Current_ORMObject.IsInternalRecord && !no_internal_itemvtype_exists;
        }


        /// <summary>
        /// Works out the classification pairs valid for every checked invoice type. Checked int
        /// codes are mapped to voucher types that have a myDATA invoice type, and each distinct
        /// invoice type gets its LOV list. The non-empty lists are intersected by MyDataCode.
        /// Example: {x,y,z}, {y,z,w} and an empty list give {y,z}, and the caption shows [2].
        /// </summary>
        private void UpdateClassificationPairsForInvoices()
        {
            List<int> invoicecodes_ar = this.invoicetypesItemsCheckedListBoxEdit.Items.GetCheckedValues().Where(x => x is int).Select(x => (int)x).ToList();
            var vtypes_checked = tornevo.Core.PersistentData.ObjectLists.VoucherTypes.Where(x => x.MyDataInvoiceType != null && invoicecodes_ar.Contains(x.Code))
                                .Select(x => x.MyDataInvoiceType).Distinct();

            tornevo.Core.ORM.Model.myDATA.MyDataListTypesEnum classPairListType = this.ItemType == tornevo.Core.ActivityEnum.Sales ?
                tornevo.Core.ORM.Model.myDATA.MyDataListTypesEnum.IncomeClassCategory : tornevo.Core.ORM.Model.myDATA.MyDataListTypesEnum.ExpensesClassCategory;

            var lovs_InvoiceTypesGroup = new Dictionary<tornevo.Core.ORM.Model.myDATA.InvoiceType, List<tornevo.Core.ORM.Model.LOVValue>>();
            foreach (var vtypemydata in vtypes_checked)
            {
                // The invoice types were made distinct above, so each one is added to the
                // dictionary only once.
                lovs_InvoiceTypesGroup.Add((tornevo.Core.ORM.Model.myDATA.InvoiceType)vtypemydata, DaltaVio.DX.Modules.Reports.InvoiceDocReport.GetLOVsFromClassificationPair(classPairListType,
                                                                        (tornevo.Core.ORM.Model.myDATA.InvoiceType)vtypemydata));
            }

            //Apply the logic in case of multiple voucher groups having different 
            List<tornevo.Core.ORM.Model.LOVValue> lovs = new List<tornevo.Core.ORM.Model.LOVValue>();
            foreach (KeyValuePair<tornevo.Core.ORM.Model.myDATA.InvoiceType, List<tornevo.Core.ORM.Model.LOVValue>> kvp in lovs_InvoiceTypesGroup)
            {
                // An invoice type without classifications is skipped rather than emptying the
                // result.
                if (kvp.Value == null || kvp.Value.Count == 0) continue;

                // The first non-empty list seeds the result. Later lists only remove entries whose
                // MyDataCode they lack.
                if (lovs.Count == 0) lovs.AddRange(kvp.Value);
                else
                {
                    //remove those not existing in all collections
                    lovs.RemoveAll(x => !kvp.Value.Select(lx => lx.MyDataCode).Contains(x.MyDataCode));
                }
            }
            // The count is added to the caption as bold, coloured HTML text.
            string numcolor = DaltaVio.DX.Helpers.ColorHelper.GetHtmlTextColor(false);
            string group_caption = $"  <b><color={numcolor}>[{lovs.Count}]</color></b>";
            this.lci_classificationpair.Text = Resource1.ItemForm_ClassificationPairCaption + group_caption;

            var repositoryItem = tlue_classification_pair.Properties;
            // The editor's values are MyDataCode. Its Tag records which list type, income or
            // expenses, it holds.
            DaltaVio.ORM.LOVValue_UI<tornevo.Core.ORM.Model.LOVValue>.BindLOV(repositoryItem, lovs, null, nameof(tornevo.Core.ORM.Model.LOVValue.MyDataCode));
            repositoryItem.Tag = classPairListType;

            // Selects the loaded object's pair for the form's side, turned into its code. With no
            // loaded pair the selection is cleared, which happens on every rebuild.
            if (this.ItemType == tornevo.Core.ActivityEnum.Sales && Current_ORMObject != null && Current_ORMObject.IncomeClassPair != null)
            {
                this.tlue_classification_pair.EditValue = tornevo.Core.PersistentData.ObjectLists_MyData.IncomeClassificationPairToCode(Current_ORMObject.IncomeClassPair);
            }
            else if (this.ItemType == tornevo.Core.ActivityEnum.Purchases && Current_ORMObject != null && Current_ORMObject.ExpensesClassPair != null)
            {
                this.tlue_classification_pair.EditValue = tornevo.Core.PersistentData.ObjectLists_MyData.ExpensesClassificationPairToCode(Current_ORMObject.ExpensesClassPair);
            }
            else
            {
                this.tlue_classification_pair.EditValue = null;
            }
        }

        /// <summary>
        /// When the checkbox is ticked, the FPA editor takes the company option from
        /// _Configuration.options and is locked. When it is not, the editor keeps its value and is
        /// enabled.
        /// </summary>
        private void SetDefaultFPA() 
        {
            bool companyDefault = this.compantydefaultCheckEdit.Checked;
            if (companyDefault)
                item_fpaLookUpEdit.EditValue = tornevo.Core._Configuration.options.opt_fpa;
            item_fpaLookUpEdit.Enabled = !companyDefault;
        }

        /// <summary>
        /// For saved items (SelectedCode &gt; 0) it fills the inventory group: which sides of the
        /// pair exist, activation buttons for missing sides, and the current stock figures. The
        /// group is hidden for new items and when the pair check does not finish.
        /// </summary>
        private void SetInventoryDetails()
        {
            tornevo.Core.ORM.Model.InventoryPair inv = null; 

            if (Metadata.SelectedCode > 0)
            {
                var invpair_res = CheckInventoryPair(Metadata.SelectedCode);

                if (!invpair_res.Finished)
                {
                    lcg_itemspair.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    return;
                }
                else
                {
                    // With no validated pair, a pair is built from the item's code so the labels
                    // still show what exists.
                    inv = invpair_res.Object ?? new tornevo.Core.ORM.Model.InventoryPair(Metadata.SelectedCode);
                }

                lcg_itemspair.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

                string ITEMSALES_text = tornevo.Core.API.Resource1.InventoryItem_ItemActivitiesEnum_Sales;
                string ITEMPURCHASES_text = tornevo.Core.API.Resource1.InventoryItem_ItemActivitiesEnum_Purchases;

                if (SvgImageCollection == null)
                {
                    SvgImageCollection = DaltaVio.DX.Controls.DXImage.GetDialogSvgImageCollection(16);
                    SvgImageCollection.Merge(DaltaVio.DX.Controls.DXImage.GetVariousSvgImageCollection(16));

                    lb_availablesales.HtmlImages = SvgImageCollection;
                    lb_availablepurchases.HtmlImages = SvgImageCollection;
                }

                bool hasSales = inv.ItemSales is not null;
                bool hasPurchases = inv.ItemPurchases is not null;
                string invItemDescriptionForHtml_tooltip = null;
                // Example: a present sales side renders "<b>sales text</b>
                // <image=check><br>description", and a missing side uses the "No" image and no
                // description.
                string imageFormat = "<b>{0}</b>   <image={1}><br>{2}";

                // When only one side exists and has a code name, the button for the missing side
                // gets the code name the new pair item would receive as its tooltip.
                if (!hasSales && inv.ItemPurchases?.CodeName is string purchaseCodeName)
                {
                    invItemDescriptionForHtml_tooltip = tornevo.Core.API.InventoryItemPairs.GetNewPairItemCodeName(true, purchaseCodeName);
                    sb_activate_sales.ToolTip = invItemDescriptionForHtml_tooltip;
                }
                else if (!hasPurchases && inv.ItemSales?.CodeName is string salesCodeName)
                {
                    invItemDescriptionForHtml_tooltip = tornevo.Core.API.InventoryItemPairs.GetNewPairItemCodeName(false, salesCodeName);
                    sb_activate_purchases.ToolTip = invItemDescriptionForHtml_tooltip;
                }

                lb_availablesales.Text = string.Format(imageFormat, ITEMSALES_text, hasSales ? "check" : "No", hasSales ? inv.ItemSales?.CodeNameDescription ?? "" : "");
                lb_availablepurchases.Text = string.Format(imageFormat, ITEMPURCHASES_text, hasPurchases ? "check" : "No", hasPurchases ? inv.ItemPurchases?.CodeNameDescription ?? "" : "");

                // Each activate button is visible only for the side that is missing.
                MetaData.Visible(tableLayoutPanel1ConvertedLayout, sb_activate_sales, !hasSales);
                MetaData.Visible(tableLayoutPanel1ConvertedLayout, sb_activate_purchases, !hasPurchases);

                MetaData.DisableControl_Static(te_intenvory_quantity);
                MetaData.DisableControl_Static(te_unitvaluelast);
                MetaData.DisableControl_Static(te_unitcost_wa);
                MetaData.DisableControl_Static(te_inventory_amount);

                //get the current amounts
                Current_ORMObject.LoadCurrentInventory(force: true);
                te_intenvory_quantity.EditValue = Current_ORMObject.Inventory_Quantity;
                te_unitvaluelast.EditValue = Current_ORMObject.Inventory_UnitValueLatestPurchases;
                te_unitcost_wa.EditValue = Current_ORMObject.Inventory_UnitValueCost;
                te_inventory_amount.EditValue = Current_ORMObject.Inventory_Amount;
            }
            else
            {
                lcg_itemspair.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
        }
        /// <summary>
        /// Builds the pair from the item code and validates it when it has a sales item with Code
        /// &gt; 0. Validation errors return a result with errors and no object. A valid pair
        /// becomes the result's Object. Without a sales item the result carries neither errors nor
        /// an object.
        /// </summary>
        private static tornevo.Core.API.Result<tornevo.Core.ORM.Model.InventoryPair> CheckInventoryPair(int itemcode)
        {
            tornevo.Core.API.Result<tornevo.Core.ORM.Model.InventoryPair> res = new tornevo.Core.API.Result<tornevo.Core.ORM.Model.InventoryPair>();
            tornevo.Core.ORM.Model.InventoryPair inv = new tornevo.Core.ORM.Model.InventoryPair(itemcode);
            if (inv.ItemSales != null && inv.ItemSales.Code > 0) 
            {
                var check = tornevo.Core.API.InventoryItemPairs.Validate(inv.ItemSales.Code);
                if (res.Check(check).HasErrors)
                    return res;
                else
                    res.Object = check.Object; 
            }
            return res;
        }

        /// <summary>
        /// Runs SaveAll and ignores its result.
        /// </summary>
        private void itemOKButton_Click(object sender, EventArgs e)
        {
            SaveAll();
        }

        /// <summary>
        /// Any value containing "*" must end with "*" once trimmed. Example: "A*B" is rejected, the
        /// error text is set and the editor goes back to "*". "AB*" shows the next code name on the
        /// editor button. Values without "*" hide that button.
        /// </summary>
        private void item_codenameTextEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            if (sender is DevExpress.XtraEditors.TextEdit textEdit && e.NewValue is string newValue && newValue.Contains("*"))
            {
                newValue = newValue.Trim();
                if (!newValue.EndsWith("*"))
                {
                    e.Cancel = true;
                    textEdit.ErrorText = tornevo.Core.API.Resource1.Item_INTCODE_MUST_END_WITH_ASTERISK;
                    textEdit.EditValue = DefaultAuto;
                }
                else
                {                   
                    UpdateNextCodenameCaption(newValue);
                    return;
                }
            }
            UpdateNextCodenameCaption(null);
        }

        /// <summary>
        /// Passes a pattern to GetNextCodeName, or uses an empty caption when the pattern is null.
        /// The button is updated only when its caption changes, through BeginInvoke, so the change
        /// runs after the current edit event finishes. An empty caption hides it.
        /// </summary>
        private void UpdateNextCodenameCaption(string pattern)
        {
            string caption = "";

            if (pattern != null)
                caption = tornevo.Core.API.Items.GetNextCodeName(pattern)?.Object;

            var button = this.item_codenameTextEdit.Properties.Buttons[0];
            if (button.Caption != caption)
            {
                this.item_codenameTextEdit.BeginInvoke((System.Windows.Forms.MethodInvoker)delegate
                {
                    button.Visible = caption != "";
                    button.Caption = caption;
                });
            }
        }

        /// <summary>
        /// Shows the category path instead of its code. Example: a level-2 row "Pens" under
        /// "Office" on the sales side shows the upper-cased translation of "SalesItemsTree", then "
        /// &gt; Office &gt; Pens". Other levels show root and own description only. Unknown or
        /// empty values show nothing.
        /// </summary>
        private void item_categoryTreeListLookUpEdit_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            if (e.Value != null && !(e.Value is DBNull))
            {
                if (this.itemCategoriesBindingSource.Find("icat_code", e.Value) < 0)
                {
                    e.DisplayText = "";
                } else
                {
                    DataRowView row = this.itemCategoriesBindingSource[this.itemCategoriesBindingSource.Find("icat_code", e.Value)] as DataRowView;
                    DataRowView parent_cbooks = null;
                    
                    if(row["icat_level"] is int lvl && lvl == 2) parent_cbooks = this.itemCategoriesBindingSource[this.itemCategoriesBindingSource.Find("icat_code",
                                                                                                                                                row["icat_code_parent"])] as DataRowView;
                    e.DisplayText = tornevo.Core.Misc.ToUpper2(tornevo.Core.Translations.S(this.ItemType.ToString() + "ItemsTree")) +
                                    (parent_cbooks != null ? " > " + parent_cbooks["icat_desc"]?.ToString() : "") +
                                    (row != null ? " > " + row["icat_desc"]?.ToString() : "");
                }
            }
            else  e.DisplayText = ""; //no ID is selected, hide it!
        }

        /// <summary>
        /// ItemForm_Load is async void, so this returns at the first incomplete await, before
        /// loading has finished.
        /// </summary>
        public override void ReloadData()
        {
            ItemForm_Load(null, null);
        }

        private void sb_forinventory_Click(object sender, EventArgs e)
        {
            EnableItemForIntentory();
        }

        /// <summary>
        /// Opens the inventory view for this item's pair as a modal dialog, 900 by 405, centred on
        /// the main form. The using statement disposes it when it closes.
        /// </summary>
        private void sb_inventoryview_Click(object sender, EventArgs e)
        {
            using var iforms = new DaltaVio.DX.Forms.frmInventoryItems(new tornevo.Core.ORM.Model.InventoryPair(Metadata.SelectedCode));
            DaltaVio.DX.Forms.FormUtils.PlaceFormCenter(iforms, new System.Drawing.Size(900, 405), _Program.mainFormNew);
            iforms.Focus();

            var form = this.ParentForm;
            tornevo.Core.Configuration.Out.RestoreApp();
            iforms.ShowDialog(form);
        }

        /// <summary>
        /// Keeps the popup open while a node with children is focused, so only leaf categories can
        /// be picked. A leaf with an int icat_intcode offers its default invoice types when the
        /// editor is empty or holds a different category code.
        /// </summary>
        private void item_categoryTreeListLookUpEdit_QueryCloseUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (sender is DevExpress.XtraEditors.TreeListLookUpEdit td)
            {
                var fnode = td.Properties.TreeList.FocusedNode;
                if (fnode != null && fnode.HasChildren)
                    e.Cancel = true;
                else if (fnode?.GetValue("icat_intcode") is int catbook_code)
                {
                    var categorybook = tornevo.Core.PersistentData.ObjectLists.ItemCategories.FirstOrDefault(x=> x.IntCode == catbook_code);
                    bool updateInvoiceTypes;
                    if (!tornevo.Core.API.Utils.TextUtils.IsNullOrDBNull(td.EditValue))
                        updateInvoiceTypes = td.EditValue is int currentCode && categorybook.Code != currentCode;
                    else
                        updateInvoiceTypes = true;
                    if (updateInvoiceTypes)
                        SetDefaultInvoiceTypes(categorybook);
                }
            }
        }

        /// <summary>
        /// Applies the category's default voucher types only if there are any and the user answers
        /// Yes. Every item is then checked exactly when its int value is among the defaults, and
        /// all others are unchecked.
        /// </summary>
        private void SetDefaultInvoiceTypes(tornevo.Core.ORM.Model.ItemCategory categorybooks)
        {
            if (categorybooks != null)
            {
                var invoicetypes = categorybooks.GetDefaultVoucherTypes();
                if (invoicetypes.Any())
                {
                    var text = string.Format(Resource1.ItemForm_UpdateInvoiceTypesFromCategory, categorybooks.Description);
                    if (tornevo.Core.Configuration.Out.ShowQuestion(text) == tornevo.Core.OutResult.Yes)
                        this.invoicetypesItemsCheckedListBoxEdit.Items.ToList().ForEach(x => x.CheckState = x.Value is int a && invoicetypes.Contains(a) ? CheckState.Checked : CheckState.Unchecked);
                }
            }
        }

        /// <summary>
        /// Copies the excluded items into a new list, with null giving an empty one, and passes it
        /// on with the same flags.
        /// </summary>
        public void AttachToUserControl<TBehavior>(IEnumerable<System.ComponentModel.IComponent> excludedItems = null,
            bool includeLayoutControls = true, bool includeGridControls = false, bool forceDetach = false) where TBehavior : DevExpress.Utils.Behaviors.Behavior
        {
            var additionalExcludedItems = new List<System.ComponentModel.IComponent>();

            if (excludedItems != null) additionalExcludedItems.AddRange(excludedItems);
            this.AttachToUserControlInner<TBehavior>(additionalExcludedItems, includeLayoutControls, includeGridControls, forceDetach);
        }

        /// <summary>
        /// Stops with a dialog when ValidateSmartPaste returns an error or the form is disabled;
        /// otherwise it opens the smart paste input on the modal form.
        /// </summary>
        private async Task SmartPasteClicked(DevExpress.XtraBars.BarButtonItem item)
        {
            tornevo.Core.API.ResultItem error = null;

            var res_val = ValidateSmartPaste();
            if (res_val != null) error = res_val;
            else if (Metadata.IsDisabled) error = new tornevo.Core.API.ResultItem("Form is not editable");

            if (error != null)
            {
                tornevo.Core.Configuration.Out.ShowDialog(error);
                return;
            }

            await DaltaVio.DX.Controls.DXLayout.AILayoutControlIntegration.InputBoxForSmartPaste(Metadata.ModalForm);
        }
        private bool SmartPasteEnabled(DevExpress.XtraBars.BarButtonItem item)
        {
            if (!Metadata.IsDisabled)
                return true;
            return false;
        }

        /// <summary>
        /// Disposing components also disposes the binding sources created with that container,
        /// itemsBindingSource included.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        /// <summary>
        /// Despite its name this is a TextEdit with a numeric mask. The constructor changes that
        /// mask to "n5".
        /// </summary>
        private DevExpress.XtraEditors.TextEdit item_unitvalueSpinEdit;
        private System.Windows.Forms.BindingSource fPABindingSource;
        private System.Windows.Forms.BindingSource fPABindingSource1;
        private DevExpress.XtraEditors.LookUpEdit item_fpaLookUpEdit;
        private System.Windows.Forms.BindingSource itemCategories_booksBindingSource;
        private System.Windows.Forms.BindingSource itemCategoriesBindingSource_1;
        private System.Windows.Forms.BindingSource itemCategoriesBindingSource_2;
        private System.Windows.Forms.BindingSource itemCategories_0BindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colvtyp_code;
        private DevExpress.XtraEditors.CheckEdit compantydefaultCheckEdit;
        private DevExpress.XtraLayout.LayoutControl tableLayoutPanel1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;
        private DevExpress.XtraEditors.CheckedListBoxControl invoicetypesItemsCheckedListBoxEdit;
        private DevExpress.XtraEditors.TreeListLookUpEdit item_categoryTreeListLookUpEdit;
        private DevExpress.XtraTreeList.TreeList treeListLookUpEdit1TreeList;
        private System.Windows.Forms.BindingSource itemCategoriesBindingSource;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colicat_level;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colicat_desc;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colicat_category;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colicat_intcode;
        private DaltaVio.DX.Controls.CustomFields_UI_Item customFields_UI_Item1;
        private DevExpress.XtraLayout.LayoutControlItem item_desc;
        private DevExpress.XtraLayout.LayoutControlItem item_codename;
        private DevExpress.XtraLayout.LayoutControlItem item_category;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraEditors.TextEdit te_ggpsid;
        private DevExpress.XtraEditors.LookUpEdit lue_unitmeas;
        private DevExpress.XtraEditors.TreeListLookUpEdit tle_vatexemption;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraEditors.SimpleButton sb_activate_purchases;
        private DevExpress.XtraEditors.SimpleButton sb_activate_sales;
        private DevExpress.XtraEditors.LabelControl lb_availablesales;
        private DevExpress.XtraEditors.LabelControl lb_availablepurchases;
        private DaltaVio.DX.Controls.ucItemExtraAmounts ucItemExtraAmounts1;
        private DevExpress.XtraLayout.LayoutControlItem item_unitvalue;
        private DevExpress.XtraLayout.LayoutControlItem item_unitmeasurement;
        private DevExpress.XtraEditors.MemoEdit item_descTextEdit;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraEditors.TreeListLookUpEdit tlue_classification_pair;
        private DevExpress.XtraTreeList.TreeList treeList2;
        private DevExpress.XtraEditors.SimpleButton sb_inventoryview;
        private DevExpress.XtraEditors.TextEdit te_intenvory_quantity;
        private DevExpress.XtraEditors.TextEdit te_inventory_amount;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_itemspair;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem li_availablepurchases;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        private DevExpress.XtraLayout.LayoutControlItem li_availablesales;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem lci_inventory_quantity;
        private DevExpress.XtraLayout.LayoutControlItem lci_inventory_amount;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem invoicetypesItems;
        private DevExpress.XtraLayout.LayoutControlItem lci_classificationpair;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem compantydefault;
        private DevExpress.XtraLayout.LayoutControlItem item_fpa;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem li_vatexemption;
        private DevExpress.XtraEditors.SearchControl sc_invoicetypes;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.XtraLayout.LayoutControlItem lct_search_invoicetypes;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
        private DevExpress.XtraEditors.TextEdit te_unitvaluelast;
        private DevExpress.XtraLayout.LayoutControlItem lci_unitvaluelast;
        private DevExpress.XtraEditors.TextEdit te_unitcost_wa;
        private DevExpress.XtraLayout.LayoutControlItem lci_unitcost_wa;
        private DevExpress.XtraLayout.LayoutControlItem lci_item_usercat;
        private DevExpress.XtraEditors.TokenEdit te_item_usercat;
        /// <summary>
        /// Button 0 of this editor shows the next code name computed by UpdateNextCodenameCaption.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit item_codenameTextEdit;
        private DevExpress.XtraEditors.LookUpEdit lue_cpvcode;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraEditors.ToggleSwitch toggle_novat;
        private DevExpress.XtraLayout.LayoutControlItem lci_novat;

        /// <summary>
        /// Creates every control and lays them out in a root table of two columns and three rows.
        /// The item group, the FPA group and the inventory-pair group form the left column; the
        /// extra amounts, and the CPV, classification and invoice-type groups, form the right. It
        /// attaches the Load, category, code-name and button handlers, with both activate buttons
        /// sharing one handler. The custom-fields item starts hidden here and the constructor shows
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemForm));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition1 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition2 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition1 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition2 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition3 = new DevExpress.XtraLayout.RowDefinition();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.tableLayoutPanel1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.lue_cpvcode = new DevExpress.XtraEditors.LookUpEdit();
            this.te_unitcost_wa = new DevExpress.XtraEditors.TextEdit();
            this.te_unitvaluelast = new DevExpress.XtraEditors.TextEdit();
            this.sc_invoicetypes = new DevExpress.XtraEditors.SearchControl();
            this.invoicetypesItemsCheckedListBoxEdit = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.te_inventory_amount = new DevExpress.XtraEditors.TextEdit();
            this.te_intenvory_quantity = new DevExpress.XtraEditors.TextEdit();
            this.sb_inventoryview = new DevExpress.XtraEditors.SimpleButton();
            this.customFields_UI_Item1 = new DaltaVio.DX.Controls.CustomFields_UI_Item();
            this.tlue_classification_pair = new DevExpress.XtraEditors.TreeListLookUpEdit();
            this.treeList2 = new DevExpress.XtraTreeList.TreeList();
            this.ucItemExtraAmounts1 = new DaltaVio.DX.Controls.ucItemExtraAmounts();
            this.lb_availablesales = new DevExpress.XtraEditors.LabelControl();
            this.lb_availablepurchases = new DevExpress.XtraEditors.LabelControl();
            this.sb_activate_sales = new DevExpress.XtraEditors.SimpleButton();
            this.sb_activate_purchases = new DevExpress.XtraEditors.SimpleButton();
            this.tle_vatexemption = new DevExpress.XtraEditors.TreeListLookUpEdit();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.lue_unitmeas = new DevExpress.XtraEditors.LookUpEdit();
            this.te_ggpsid = new DevExpress.XtraEditors.TextEdit();
            this.item_categoryTreeListLookUpEdit = new DevExpress.XtraEditors.TreeListLookUpEdit();
            this.itemCategoriesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.treeListLookUpEdit1TreeList = new DevExpress.XtraTreeList.TreeList();
            this.colicat_level = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colicat_desc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colicat_category = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colicat_intcode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.item_unitvalueSpinEdit = new DevExpress.XtraEditors.TextEdit();
            this.item_fpaLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.compantydefaultCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.item_descTextEdit = new DevExpress.XtraEditors.MemoEdit();
            this.te_item_usercat = new DevExpress.XtraEditors.TokenEdit();
            this.item_codenameTextEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.toggle_novat = new DevExpress.XtraEditors.ToggleSwitch();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.item_codename = new DevExpress.XtraLayout.LayoutControlItem();
            this.item_desc = new DevExpress.XtraLayout.LayoutControlItem();
            this.item_category = new DevExpress.XtraLayout.LayoutControlItem();
            this.item_unitvalue = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.item_unitmeasurement = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_item_usercat = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcg_itemspair = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_availablepurchases = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
            this.li_availablesales = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_inventory_quantity = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_inventory_amount = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_unitcost_wa = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_unitvaluelast = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.invoicetypesItems = new DevExpress.XtraLayout.LayoutControlItem();
            this.lct_search_invoicetypes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup7 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lci_classificationpair = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup8 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.compantydefault = new DevExpress.XtraLayout.LayoutControlItem();
            this.item_fpa = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.li_vatexemption = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_novat = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemCategoriesBindingSource_2 = new System.Windows.Forms.BindingSource(this.components);
            this.itemCategoriesBindingSource_1 = new System.Windows.Forms.BindingSource(this.components);
            this.fPABindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.itemCategories_0BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.itemCategories_booksBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.fPABindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.colvtyp_code = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tableLayoutPanel1ConvertedLayout)).BeginInit();
            this.tableLayoutPanel1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lue_cpvcode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_unitcost_wa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_unitvaluelast.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sc_invoicetypes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoicetypesItemsCheckedListBoxEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_inventory_amount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_intenvory_quantity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlue_classification_pair.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tle_vatexemption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_unitmeas.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_ggpsid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_categoryTreeListLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemCategoriesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListLookUpEdit1TreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_unitvalueSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_fpaLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.compantydefaultCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_descTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_item_usercat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_codenameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggle_novat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_codename)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_desc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_category)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_unitvalue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_unitmeasurement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_item_usercat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_itemspair)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.li_availablepurchases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.li_availablesales)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_inventory_quantity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_inventory_amount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_unitcost_wa)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_unitvaluelast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoicetypesItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lct_search_invoicetypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_classificationpair)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.compantydefault)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_fpa)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.li_vatexemption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_novat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemCategoriesBindingSource_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemCategoriesBindingSource_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fPABindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemCategories_0BindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemCategories_booksBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fPABindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.tableLayoutPanel1ConvertedLayout);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // tableLayoutPanel1ConvertedLayout
            // 
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.lue_cpvcode);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.te_unitcost_wa);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.te_unitvaluelast);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.sc_invoicetypes);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.te_inventory_amount);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.te_intenvory_quantity);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.sb_inventoryview);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.customFields_UI_Item1);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.tlue_classification_pair);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.ucItemExtraAmounts1);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.lb_availablesales);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.lb_availablepurchases);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.sb_activate_sales);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.sb_activate_purchases);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.tle_vatexemption);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.lue_unitmeas);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.te_ggpsid);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.item_categoryTreeListLookUpEdit);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.invoicetypesItemsCheckedListBoxEdit);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.item_unitvalueSpinEdit);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.item_fpaLookUpEdit);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.compantydefaultCheckEdit);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.item_descTextEdit);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.te_item_usercat);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.item_codenameTextEdit);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.toggle_novat);
            resources.ApplyResources(this.tableLayoutPanel1ConvertedLayout, "tableLayoutPanel1ConvertedLayout");
            this.tableLayoutPanel1ConvertedLayout.Name = "tableLayoutPanel1ConvertedLayout";
            this.tableLayoutPanel1ConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(655, 322, 987, 669);
            this.tableLayoutPanel1ConvertedLayout.Root = this.layoutControlGroup1;
            // 
            // lue_cpvcode
            // 
            resources.ApplyResources(this.lue_cpvcode, "lue_cpvcode");
            this.lue_cpvcode.Name = "lue_cpvcode";
            this.lue_cpvcode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lue_cpvcode.Properties.Buttons"))))});
            this.lue_cpvcode.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // te_unitcost_wa
            // 
            resources.ApplyResources(this.te_unitcost_wa, "te_unitcost_wa");
            this.te_unitcost_wa.Name = "te_unitcost_wa";
            this.te_unitcost_wa.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.te_unitcost_wa.Properties.Appearance.Options.UseTextOptions = true;
            this.te_unitcost_wa.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.te_unitcost_wa.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.te_unitcost_wa.Properties.MaskSettings.Set("MaskManagerSignature", "allowNull=False");
            this.te_unitcost_wa.Properties.MaskSettings.Set("mask", "c");
            this.te_unitcost_wa.Properties.UseAdvancedMode = DevExpress.Utils.DefaultBoolean.False;
            this.te_unitcost_wa.Properties.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("te_unitcost_wa.Properties.UseMaskAsDisplayFormat")));
            this.te_unitcost_wa.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // te_unitvaluelast
            // 
            resources.ApplyResources(this.te_unitvaluelast, "te_unitvaluelast");
            this.te_unitvaluelast.Name = "te_unitvaluelast";
            this.te_unitvaluelast.Properties.Appearance.Options.UseTextOptions = true;
            this.te_unitvaluelast.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.te_unitvaluelast.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.te_unitvaluelast.Properties.MaskSettings.Set("MaskManagerSignature", "allowNull=False");
            this.te_unitvaluelast.Properties.MaskSettings.Set("mask", "c");
            this.te_unitvaluelast.Properties.MaskSettings.Set("autoHideDecimalSeparator", true);
            this.te_unitvaluelast.Properties.MaskSettings.Set("hideInsignificantZeros", true);
            this.te_unitvaluelast.Properties.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("te_unitvaluelast.Properties.UseMaskAsDisplayFormat")));
            this.te_unitvaluelast.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // sc_invoicetypes
            // 
            this.sc_invoicetypes.Client = this.invoicetypesItemsCheckedListBoxEdit;
            resources.ApplyResources(this.sc_invoicetypes, "sc_invoicetypes");
            this.sc_invoicetypes.Name = "sc_invoicetypes";
            this.sc_invoicetypes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Repository.ClearButton(),
            new DevExpress.XtraEditors.Repository.SearchButton()});
            this.sc_invoicetypes.Properties.Client = this.invoicetypesItemsCheckedListBoxEdit;
            this.sc_invoicetypes.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // invoicetypesItemsCheckedListBoxEdit
            // 
            this.invoicetypesItemsCheckedListBoxEdit.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.invoicetypesItemsCheckedListBoxEdit.Appearance.FontSizeDelta = ((int)(resources.GetObject("invoicetypesItemsCheckedListBoxEdit.Appearance.FontSizeDelta")));
            this.invoicetypesItemsCheckedListBoxEdit.Appearance.Options.UseFont = true;
            this.invoicetypesItemsCheckedListBoxEdit.ColumnWidth = 300;
            resources.ApplyResources(this.invoicetypesItemsCheckedListBoxEdit, "invoicetypesItemsCheckedListBoxEdit");
            this.invoicetypesItemsCheckedListBoxEdit.MultiColumn = true;
            this.invoicetypesItemsCheckedListBoxEdit.Name = "invoicetypesItemsCheckedListBoxEdit";
            this.invoicetypesItemsCheckedListBoxEdit.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // te_inventory_amount
            // 
            resources.ApplyResources(this.te_inventory_amount, "te_inventory_amount");
            this.te_inventory_amount.Name = "te_inventory_amount";
            this.te_inventory_amount.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.te_inventory_amount.Properties.Appearance.Options.UseTextOptions = true;
            this.te_inventory_amount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.te_inventory_amount.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.te_inventory_amount.Properties.MaskSettings.Set("MaskManagerSignature", "allowNull=False");
            this.te_inventory_amount.Properties.MaskSettings.Set("mask", "c");
            this.te_inventory_amount.Properties.MaskSettings.Set("valueType", typeof(decimal));
            this.te_inventory_amount.Properties.MaskSettings.Set("autoHideDecimalSeparator", true);
            this.te_inventory_amount.Properties.MaskSettings.Set("hideInsignificantZeros", false);
            this.te_inventory_amount.Properties.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("te_inventory_amount.Properties.UseMaskAsDisplayFormat")));
            this.te_inventory_amount.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // te_intenvory_quantity
            // 
            resources.ApplyResources(this.te_intenvory_quantity, "te_intenvory_quantity");
            this.te_intenvory_quantity.Name = "te_intenvory_quantity";
            this.te_intenvory_quantity.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.te_intenvory_quantity.Properties.Appearance.Options.UseTextOptions = true;
            this.te_intenvory_quantity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.te_intenvory_quantity.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.te_intenvory_quantity.Properties.MaskSettings.Set("MaskManagerSignature", "allowNull=False");
            this.te_intenvory_quantity.Properties.MaskSettings.Set("mask", "f");
            this.te_intenvory_quantity.Properties.MaskSettings.Set("autoHideDecimalSeparator", true);
            this.te_intenvory_quantity.Properties.MaskSettings.Set("hideInsignificantZeros", true);
            this.te_intenvory_quantity.Properties.NullText = resources.GetString("te_intenvory_quantity.Properties.NullText");
            this.te_intenvory_quantity.Properties.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("te_intenvory_quantity.Properties.UseMaskAsDisplayFormat")));
            this.te_intenvory_quantity.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // sb_inventoryview
            // 
            resources.ApplyResources(this.sb_inventoryview, "sb_inventoryview");
            this.sb_inventoryview.Name = "sb_inventoryview";
            this.sb_inventoryview.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.sb_inventoryview.Click += new System.EventHandler(this.sb_inventoryview_Click);
            // 
            // customFields_UI_Item1
            // 
            this.customFields_UI_Item1.Activity = default(tornevo.Core.ActivityEnum);
            this.customFields_UI_Item1.Appearance.Options.UseBackColor = true;
            this.customFields_UI_Item1.Args = null;
            resources.ApplyResources(this.customFields_UI_Item1, "customFields_UI_Item1");
            this.customFields_UI_Item1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.customFields_UI_Item1.Cancelled = false;
            this.customFields_UI_Item1.Changed = null;
            this.customFields_UI_Item1.CurrentVersion = ((long)(0));
            this.customFields_UI_Item1.EmptyTile = null;
            this.customFields_UI_Item1.ErrorDialogOpened = false;
            this.customFields_UI_Item1.HasFixedSize = false;
            this.customFields_UI_Item1.Metadata = null;
            this.customFields_UI_Item1.Name = "customFields_UI_Item1";
            this.customFields_UI_Item1.OrigSize = new System.Drawing.Size(0, 0);
            this.customFields_UI_Item1.Title = "";
            this.customFields_UI_Item1.TitlePrefix = null;
            this.customFields_UI_Item1.ToolTip = null;
            // 
            // tlue_classification_pair
            // 
            resources.ApplyResources(this.tlue_classification_pair, "tlue_classification_pair");
            this.tlue_classification_pair.Name = "tlue_classification_pair";
            this.tlue_classification_pair.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("tlue_classification_pair.Properties.Buttons"))))});
            this.tlue_classification_pair.Properties.TreeList = this.treeList2;
            this.tlue_classification_pair.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // treeList2
            // 
            resources.ApplyResources(this.treeList2, "treeList2");
            this.treeList2.Name = "treeList2";
            this.treeList2.OptionsView.ShowIndentAsRowStyle = true;
            // 
            // ucItemExtraAmounts1
            // 
            this.ucItemExtraAmounts1.HideFeesCategory = true;
            this.ucItemExtraAmounts1.HideOtherTaxesCategory = true;
            this.ucItemExtraAmounts1.HideStampdutyCategory = false;
            this.ucItemExtraAmounts1.HideWithheldCategory = false;
            resources.ApplyResources(this.ucItemExtraAmounts1, "ucItemExtraAmounts1");
            this.ucItemExtraAmounts1.Name = "ucItemExtraAmounts1";
            // 
            // lb_availablesales
            // 
            this.lb_availablesales.AllowHtmlString = true;
            this.lb_availablesales.Appearance.Options.UseTextOptions = true;
            this.lb_availablesales.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lb_availablesales.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lb_availablesales.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            resources.ApplyResources(this.lb_availablesales, "lb_availablesales");
            this.lb_availablesales.Name = "lb_availablesales";
            this.lb_availablesales.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // lb_availablepurchases
            // 
            this.lb_availablepurchases.AllowHtmlString = true;
            this.lb_availablepurchases.Appearance.Options.UseTextOptions = true;
            this.lb_availablepurchases.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lb_availablepurchases.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lb_availablepurchases.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            resources.ApplyResources(this.lb_availablepurchases, "lb_availablepurchases");
            this.lb_availablepurchases.Name = "lb_availablepurchases";
            this.lb_availablepurchases.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // sb_activate_sales
            // 
            this.sb_activate_sales.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.sb_activate_sales, "sb_activate_sales");
            this.sb_activate_sales.Name = "sb_activate_sales";
            this.sb_activate_sales.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.sb_activate_sales.Click += new System.EventHandler(this.sb_forinventory_Click);
            // 
            // sb_activate_purchases
            // 
            this.sb_activate_purchases.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.sb_activate_purchases, "sb_activate_purchases");
            this.sb_activate_purchases.Name = "sb_activate_purchases";
            this.sb_activate_purchases.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.sb_activate_purchases.Click += new System.EventHandler(this.sb_forinventory_Click);
            // 
            // tle_vatexemption
            // 
            resources.ApplyResources(this.tle_vatexemption, "tle_vatexemption");
            this.tle_vatexemption.Name = "tle_vatexemption";
            this.tle_vatexemption.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("tle_vatexemption.Properties.Buttons"))))});
            this.tle_vatexemption.Properties.TreeList = this.treeList1;
            this.tle_vatexemption.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // treeList1
            // 
            resources.ApplyResources(this.treeList1, "treeList1");
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsView.ShowIndentAsRowStyle = true;
            // 
            // lue_unitmeas
            // 
            resources.ApplyResources(this.lue_unitmeas, "lue_unitmeas");
            this.lue_unitmeas.Name = "lue_unitmeas";
            this.lue_unitmeas.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lue_unitmeas.Properties.Buttons"))))});
            this.lue_unitmeas.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lue_unitmeas.Properties.Columns"), resources.GetString("lue_unitmeas.Properties.Columns1"), ((int)(resources.GetObject("lue_unitmeas.Properties.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("lue_unitmeas.Properties.Columns3"))), resources.GetString("lue_unitmeas.Properties.Columns4"), ((bool)(resources.GetObject("lue_unitmeas.Properties.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("lue_unitmeas.Properties.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("lue_unitmeas.Properties.Columns7"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("lue_unitmeas.Properties.Columns8")))),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lue_unitmeas.Properties.Columns9"), resources.GetString("lue_unitmeas.Properties.Columns10"), ((int)(resources.GetObject("lue_unitmeas.Properties.Columns11"))), ((DevExpress.Utils.FormatType)(resources.GetObject("lue_unitmeas.Properties.Columns12"))), resources.GetString("lue_unitmeas.Properties.Columns13"), ((bool)(resources.GetObject("lue_unitmeas.Properties.Columns14"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("lue_unitmeas.Properties.Columns15"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("lue_unitmeas.Properties.Columns16"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("lue_unitmeas.Properties.Columns17")))),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lue_unitmeas.Properties.Columns18"), resources.GetString("lue_unitmeas.Properties.Columns19"), ((int)(resources.GetObject("lue_unitmeas.Properties.Columns20"))), ((DevExpress.Utils.FormatType)(resources.GetObject("lue_unitmeas.Properties.Columns21"))), resources.GetString("lue_unitmeas.Properties.Columns22"), ((bool)(resources.GetObject("lue_unitmeas.Properties.Columns23"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("lue_unitmeas.Properties.Columns24"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("lue_unitmeas.Properties.Columns25"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("lue_unitmeas.Properties.Columns26"))))});
            this.lue_unitmeas.Properties.PopupSizeable = false;
            this.lue_unitmeas.Properties.ShowHeader = false;
            this.lue_unitmeas.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.lue_unitmeas.Tag = "item_unitmeasurement";
            // 
            // te_ggpsid
            // 
            resources.ApplyResources(this.te_ggpsid, "te_ggpsid");
            this.te_ggpsid.Name = "te_ggpsid";
            this.te_ggpsid.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // item_categoryTreeListLookUpEdit
            // 
            resources.ApplyResources(this.item_categoryTreeListLookUpEdit, "item_categoryTreeListLookUpEdit");
            this.item_categoryTreeListLookUpEdit.Name = "item_categoryTreeListLookUpEdit";
            this.item_categoryTreeListLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("item_categoryTreeListLookUpEdit.Properties.Buttons"))))});
            this.item_categoryTreeListLookUpEdit.Properties.DataSource = this.itemCategoriesBindingSource;
            this.item_categoryTreeListLookUpEdit.Properties.TreeList = this.treeListLookUpEdit1TreeList;
            this.item_categoryTreeListLookUpEdit.Properties.ValueMember = "icat_code";
            this.item_categoryTreeListLookUpEdit.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.item_categoryTreeListLookUpEdit.QueryCloseUp += new System.ComponentModel.CancelEventHandler(this.item_categoryTreeListLookUpEdit_QueryCloseUp);
            this.item_categoryTreeListLookUpEdit.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.item_categoryTreeListLookUpEdit_CustomDisplayText);
            // 
            // treeListLookUpEdit1TreeList
            // 
            this.treeListLookUpEdit1TreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colicat_level,
            this.colicat_desc,
            this.colicat_category,
            this.colicat_intcode});
            this.treeListLookUpEdit1TreeList.KeyFieldName = "icat_code";
            resources.ApplyResources(this.treeListLookUpEdit1TreeList, "treeListLookUpEdit1TreeList");
            this.treeListLookUpEdit1TreeList.Name = "treeListLookUpEdit1TreeList";
            this.treeListLookUpEdit1TreeList.OptionsView.ShowIndentAsRowStyle = true;
            this.treeListLookUpEdit1TreeList.ParentFieldName = "icat_code_parent";
            // 
            // colicat_level
            // 
            this.colicat_level.FieldName = "icat_level";
            this.colicat_level.Name = "colicat_level";
            resources.ApplyResources(this.colicat_level, "colicat_level");
            // 
            // colicat_desc
            // 
            resources.ApplyResources(this.colicat_desc, "colicat_desc");
            this.colicat_desc.FieldName = "icat_desc";
            this.colicat_desc.Name = "colicat_desc";
            // 
            // colicat_category
            // 
            this.colicat_category.FieldName = "icat_category";
            this.colicat_category.Name = "colicat_category";
            resources.ApplyResources(this.colicat_category, "colicat_category");
            // 
            // colicat_intcode
            // 
            this.colicat_intcode.FieldName = "icat_intcode";
            this.colicat_intcode.Name = "colicat_intcode";
            resources.ApplyResources(this.colicat_intcode, "colicat_intcode");
            // 
            // item_unitvalueSpinEdit
            // 
            resources.ApplyResources(this.item_unitvalueSpinEdit, "item_unitvalueSpinEdit");
            this.item_unitvalueSpinEdit.Name = "item_unitvalueSpinEdit";
            this.item_unitvalueSpinEdit.Properties.Appearance.Options.UseFont = true;
            this.item_unitvalueSpinEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.item_unitvalueSpinEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.item_unitvalueSpinEdit.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.item_unitvalueSpinEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("item_unitvalueSpinEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            this.item_unitvalueSpinEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.item_unitvalueSpinEdit.Properties.MaskSettings.Set("MaskManagerSignature", "allowNull=False");
            this.item_unitvalueSpinEdit.Properties.MaskSettings.Set("mask", "c");
            this.item_unitvalueSpinEdit.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // item_fpaLookUpEdit
            // 
            resources.ApplyResources(this.item_fpaLookUpEdit, "item_fpaLookUpEdit");
            this.item_fpaLookUpEdit.Name = "item_fpaLookUpEdit";
            this.item_fpaLookUpEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.item_fpaLookUpEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.item_fpaLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("item_fpaLookUpEdit.Properties.Buttons"))))});
            this.item_fpaLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("item_fpaLookUpEdit.Properties.Columns"), resources.GetString("item_fpaLookUpEdit.Properties.Columns1"), ((int)(resources.GetObject("item_fpaLookUpEdit.Properties.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("item_fpaLookUpEdit.Properties.Columns3"))), resources.GetString("item_fpaLookUpEdit.Properties.Columns4"), ((bool)(resources.GetObject("item_fpaLookUpEdit.Properties.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("item_fpaLookUpEdit.Properties.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("item_fpaLookUpEdit.Properties.Columns7"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("item_fpaLookUpEdit.Properties.Columns8"))))});
            this.item_fpaLookUpEdit.Properties.DisplayMember = "Descr";
            this.item_fpaLookUpEdit.Properties.ValueMember = "Code";
            this.item_fpaLookUpEdit.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // compantydefaultCheckEdit
            // 
            resources.ApplyResources(this.compantydefaultCheckEdit, "compantydefaultCheckEdit");
            this.compantydefaultCheckEdit.Name = "compantydefaultCheckEdit";
            this.compantydefaultCheckEdit.Properties.Caption = resources.GetString("compantydefaultCheckEdit.Properties.Caption");
            this.compantydefaultCheckEdit.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("compantydefaultCheckEdit.Properties.GlyphAlignment")));
            this.compantydefaultCheckEdit.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // item_descTextEdit
            // 
            resources.ApplyResources(this.item_descTextEdit, "item_descTextEdit");
            this.item_descTextEdit.Name = "item_descTextEdit";
            this.item_descTextEdit.Properties.Appearance.Options.UseFont = true;
            this.item_descTextEdit.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // te_item_usercat
            // 
            resources.ApplyResources(this.te_item_usercat, "te_item_usercat");
            this.te_item_usercat.Name = "te_item_usercat";
            this.te_item_usercat.Properties.EditMode = DevExpress.XtraEditors.TokenEditMode.TokenList;
            this.te_item_usercat.Properties.Separators.AddRange(new string[] {
            ","});
            this.te_item_usercat.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // item_codenameTextEdit
            // 
            resources.ApplyResources(this.item_codenameTextEdit, "item_codenameTextEdit");
            this.item_codenameTextEdit.Name = "item_codenameTextEdit";
            editorButtonImageOptions1.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            editorButtonImageOptions1.ImageUri.Uri = "icon%20builder/security_warningcircled2;Size16x16";
            editorButtonImageOptions1.Location = DevExpress.XtraEditors.ImageLocation.Default;
            resources.ApplyResources(serializableAppearanceObject1, "serializableAppearanceObject1");
            serializableAppearanceObject1.Options.UseFont = true;
            this.item_codenameTextEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("item_codenameTextEdit.Properties.Buttons"))), resources.GetString("item_codenameTextEdit.Properties.Buttons1"), ((int)(resources.GetObject("item_codenameTextEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("item_codenameTextEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("item_codenameTextEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("item_codenameTextEdit.Properties.Buttons5"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("item_codenameTextEdit.Properties.Buttons6"), resources.GetObject("item_codenameTextEdit.Properties.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("item_codenameTextEdit.Properties.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("item_codenameTextEdit.Properties.Buttons9"))))});
            this.item_codenameTextEdit.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.item_codenameTextEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.item_codenameTextEdit_EditValueChanging);
            // 
            // toggle_novat
            // 
            resources.ApplyResources(this.toggle_novat, "toggle_novat");
            this.toggle_novat.Name = "toggle_novat";
            this.toggle_novat.Properties.ContentAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("toggle_novat.Properties.ContentAlignment")));
            this.toggle_novat.Properties.OffText = resources.GetString("toggle_novat.Properties.OffText");
            this.toggle_novat.Properties.OnText = resources.GetString("toggle_novat.Properties.OnText");
            this.toggle_novat.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup5,
            this.lcg_itemspair,
            this.layoutControlGroup4,
            this.layoutControlGroup3});
            this.layoutControlGroup1.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            this.layoutControlGroup1.Name = "Root";
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition1.Width = 529D;
            columnDefinition2.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition2.Width = 495D;
            this.layoutControlGroup1.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2});
            rowDefinition1.Height = 247D;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.AutoSize;
            rowDefinition2.Height = 117D;
            rowDefinition2.SizeType = System.Windows.Forms.SizeType.AutoSize;
            rowDefinition3.Height = 228D;
            rowDefinition3.SizeType = System.Windows.Forms.SizeType.AutoSize;
            this.layoutControlGroup1.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] {
            rowDefinition1,
            rowDefinition2,
            rowDefinition3});
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroup1.Size = new System.Drawing.Size(1028, 596);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.item_codename,
            this.item_desc,
            this.item_category,
            this.item_unitvalue,
            this.emptySpaceItem1,
            this.item_unitmeasurement,
            this.lci_item_usercat});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(529, 247);
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            // 
            // item_codename
            // 
            this.item_codename.Control = this.item_codenameTextEdit;
            resources.ApplyResources(this.item_codename, "item_codename");
            this.item_codename.Location = new System.Drawing.Point(0, 0);
            this.item_codename.MinSize = new System.Drawing.Size(50, 25);
            this.item_codename.Name = "item_codename";
            this.item_codename.OptionsTableLayoutItem.RowIndex = 1;
            this.item_codename.Size = new System.Drawing.Size(249, 44);
            this.item_codename.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.item_codename.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.item_codename.TextLocation = DevExpress.Utils.Locations.Top;
            this.item_codename.TextSize = new System.Drawing.Size(182, 13);
            // 
            // item_desc
            // 
            this.item_desc.Control = this.item_descTextEdit;
            resources.ApplyResources(this.item_desc, "item_desc");
            this.item_desc.Location = new System.Drawing.Point(0, 132);
            this.item_desc.MinSize = new System.Drawing.Size(165, 40);
            this.item_desc.Name = "item_desc";
            this.item_desc.Size = new System.Drawing.Size(328, 88);
            this.item_desc.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.item_desc.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.item_desc.TextLocation = DevExpress.Utils.Locations.Top;
            this.item_desc.TextSize = new System.Drawing.Size(182, 13);
            // 
            // item_category
            // 
            this.item_category.Control = this.item_categoryTreeListLookUpEdit;
            resources.ApplyResources(this.item_category, "item_category");
            this.item_category.Location = new System.Drawing.Point(0, 44);
            this.item_category.Name = "item_category";
            this.item_category.OptionsTableLayoutItem.RowIndex = 1;
            this.item_category.Size = new System.Drawing.Size(523, 44);
            this.item_category.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.item_category.TextLocation = DevExpress.Utils.Locations.Top;
            this.item_category.TextSize = new System.Drawing.Size(182, 13);
            // 
            // item_unitvalue
            // 
            this.item_unitvalue.Control = this.item_unitvalueSpinEdit;
            this.item_unitvalue.Location = new System.Drawing.Point(328, 132);
            this.item_unitvalue.MinSize = new System.Drawing.Size(135, 44);
            this.item_unitvalue.Name = "item_unitvalue";
            this.item_unitvalue.OptionsTableLayoutItem.ColumnIndex = 1;
            this.item_unitvalue.OptionsTableLayoutItem.RowIndex = 1;
            this.item_unitvalue.Size = new System.Drawing.Size(195, 44);
            this.item_unitvalue.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.item_unitvalue.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            resources.ApplyResources(this.item_unitvalue, "item_unitvalue");
            this.item_unitvalue.TextLocation = DevExpress.Utils.Locations.Top;
            this.item_unitvalue.TextSize = new System.Drawing.Size(182, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.Location = new System.Drawing.Point(249, 0);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 44);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(274, 44);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            // 
            // item_unitmeasurement
            // 
            this.item_unitmeasurement.Control = this.lue_unitmeas;
            this.item_unitmeasurement.Location = new System.Drawing.Point(328, 176);
            this.item_unitmeasurement.MinSize = new System.Drawing.Size(135, 44);
            this.item_unitmeasurement.Name = "item_unitmeasurement";
            this.item_unitmeasurement.Size = new System.Drawing.Size(195, 44);
            this.item_unitmeasurement.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.item_unitmeasurement.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            resources.ApplyResources(this.item_unitmeasurement, "item_unitmeasurement");
            this.item_unitmeasurement.TextLocation = DevExpress.Utils.Locations.Top;
            this.item_unitmeasurement.TextSize = new System.Drawing.Size(182, 13);
            // 
            // lci_item_usercat
            // 
            this.lci_item_usercat.Control = this.te_item_usercat;
            this.lci_item_usercat.Location = new System.Drawing.Point(0, 88);
            this.lci_item_usercat.Name = "lci_item_usercat";
            this.lci_item_usercat.Size = new System.Drawing.Size(523, 44);
            this.lci_item_usercat.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            resources.ApplyResources(this.lci_item_usercat, "lci_item_usercat");
            this.lci_item_usercat.TextLocation = DevExpress.Utils.Locations.Top;
            this.lci_item_usercat.TextSize = new System.Drawing.Size(182, 13);
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem5});
            this.layoutControlGroup5.Location = new System.Drawing.Point(529, 0);
            this.layoutControlGroup5.Name = "layoutControlGroup5";
            this.layoutControlGroup5.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutControlGroup5.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup5.Size = new System.Drawing.Size(495, 247);
            this.layoutControlGroup5.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup5.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.ucItemExtraAmounts1;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(294, 224);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutControlItem5.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem5.Size = new System.Drawing.Size(493, 245);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextVisible = false;
            // 
            // lcg_itemspair
            // 
            this.lcg_itemspair.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.li_availablepurchases,
            this.simpleSeparator1,
            this.li_availablesales,
            this.layoutControlItem4,
            this.lci_inventory_quantity,
            this.emptySpaceItem2,
            this.layoutControlItem2,
            this.layoutControlItem6,
            this.lci_inventory_amount,
            this.lci_unitcost_wa,
            this.lci_unitvaluelast});
            this.lcg_itemspair.Location = new System.Drawing.Point(0, 364);
            this.lcg_itemspair.Name = "lcg_itemspair";
            this.lcg_itemspair.OptionsTableLayoutItem.RowIndex = 2;
            this.lcg_itemspair.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcg_itemspair.Size = new System.Drawing.Size(529, 228);
            resources.ApplyResources(this.lcg_itemspair, "lcg_itemspair");
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.lb_availablepurchases;
            this.layoutControlItem3.Location = new System.Drawing.Point(172, 0);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(0, 100);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(14, 21);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(161, 63);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.TextVisible = false;
            // 
            // li_availablepurchases
            // 
            this.li_availablepurchases.AllowHtmlStringInCaption = true;
            this.li_availablepurchases.AppearanceItemCaption.Options.UseTextOptions = true;
            this.li_availablepurchases.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.li_availablepurchases.Control = this.sb_activate_purchases;
            this.li_availablepurchases.Location = new System.Drawing.Point(172, 63);
            this.li_availablepurchases.MaxSize = new System.Drawing.Size(0, 25);
            this.li_availablepurchases.MinSize = new System.Drawing.Size(161, 25);
            this.li_availablepurchases.Name = "li_availablepurchases";
            this.li_availablepurchases.OptionsTableLayoutItem.RowIndex = 2;
            this.li_availablepurchases.Size = new System.Drawing.Size(161, 25);
            this.li_availablepurchases.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.li_availablepurchases, "li_availablepurchases");
            this.li_availablepurchases.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.li_availablepurchases.TextLocation = DevExpress.Utils.Locations.Top;
            this.li_availablepurchases.TextToControlDistance = 0;
            this.li_availablepurchases.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.Location = new System.Drawing.Point(161, 0);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.OptionsTableLayoutItem.ColumnSpan = 2;
            this.simpleSeparator1.OptionsTableLayoutItem.RowIndex = 3;
            this.simpleSeparator1.Size = new System.Drawing.Size(11, 88);
            this.simpleSeparator1.Spacing = new DevExpress.XtraLayout.Utils.Padding(5, 5, 0, 0);
            // 
            // li_availablesales
            // 
            this.li_availablesales.AllowHtmlStringInCaption = true;
            this.li_availablesales.AppearanceItemCaption.Options.UseTextOptions = true;
            this.li_availablesales.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.li_availablesales.Control = this.sb_activate_sales;
            this.li_availablesales.Location = new System.Drawing.Point(0, 63);
            this.li_availablesales.MaxSize = new System.Drawing.Size(0, 25);
            this.li_availablesales.MinSize = new System.Drawing.Size(161, 25);
            this.li_availablesales.Name = "li_availablesales";
            this.li_availablesales.Size = new System.Drawing.Size(161, 25);
            this.li_availablesales.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.li_availablesales, "li_availablesales");
            this.li_availablesales.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.li_availablesales.TextLocation = DevExpress.Utils.Locations.Top;
            this.li_availablesales.TextToControlDistance = 0;
            this.li_availablesales.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.lb_availablesales;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(0, 100);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(14, 21);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(161, 63);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextVisible = false;
            // 
            // lci_inventory_quantity
            // 
            this.lci_inventory_quantity.Control = this.te_intenvory_quantity;
            resources.ApplyResources(this.lci_inventory_quantity, "lci_inventory_quantity");
            this.lci_inventory_quantity.Location = new System.Drawing.Point(333, 0);
            this.lci_inventory_quantity.Name = "lci_inventory_quantity";
            this.lci_inventory_quantity.Size = new System.Drawing.Size(190, 44);
            this.lci_inventory_quantity.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lci_inventory_quantity.TextLocation = DevExpress.Utils.Locations.Top;
            this.lci_inventory_quantity.TextSize = new System.Drawing.Size(182, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 132);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(333, 44);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.customFields_UI_Item1;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 176);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(0, 25);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(165, 25);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.OptionsTableLayoutItem.ColumnSpan = 2;
            this.layoutControlItem2.OptionsTableLayoutItem.RowIndex = 2;
            this.layoutControlItem2.Size = new System.Drawing.Size(523, 25);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(182, 13);
            this.layoutControlItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.sb_inventoryview;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 88);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(333, 44);
            this.layoutControlItem6.TextVisible = false;
            this.layoutControlItem6.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lci_inventory_amount
            // 
            this.lci_inventory_amount.Control = this.te_inventory_amount;
            this.lci_inventory_amount.Location = new System.Drawing.Point(333, 44);
            this.lci_inventory_amount.Name = "lci_inventory_amount";
            this.lci_inventory_amount.Size = new System.Drawing.Size(190, 44);
            this.lci_inventory_amount.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            resources.ApplyResources(this.lci_inventory_amount, "lci_inventory_amount");
            this.lci_inventory_amount.TextLocation = DevExpress.Utils.Locations.Top;
            this.lci_inventory_amount.TextSize = new System.Drawing.Size(182, 13);
            // 
            // lci_unitcost_wa
            // 
            this.lci_unitcost_wa.Control = this.te_unitcost_wa;
            this.lci_unitcost_wa.Location = new System.Drawing.Point(333, 88);
            this.lci_unitcost_wa.Name = "lci_unitcost_wa";
            this.lci_unitcost_wa.Size = new System.Drawing.Size(190, 44);
            this.lci_unitcost_wa.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            resources.ApplyResources(this.lci_unitcost_wa, "lci_unitcost_wa");
            this.lci_unitcost_wa.TextLocation = DevExpress.Utils.Locations.Top;
            this.lci_unitcost_wa.TextSize = new System.Drawing.Size(182, 13);
            // 
            // lci_unitvaluelast
            // 
            this.lci_unitvaluelast.Control = this.te_unitvaluelast;
            this.lci_unitvaluelast.Location = new System.Drawing.Point(333, 132);
            this.lci_unitvaluelast.Name = "lci_unitvaluelast";
            this.lci_unitvaluelast.Size = new System.Drawing.Size(190, 44);
            this.lci_unitvaluelast.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            resources.ApplyResources(this.lci_unitvaluelast, "lci_unitvaluelast");
            this.lci_unitvaluelast.TextLocation = DevExpress.Utils.Locations.Top;
            this.lci_unitvaluelast.TextSize = new System.Drawing.Size(182, 13);
            this.lci_unitvaluelast.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup6,
            this.layoutControlGroup7,
            this.layoutControlGroup8});
            this.layoutControlGroup4.Location = new System.Drawing.Point(529, 247);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutControlGroup4.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutControlGroup4.OptionsTableLayoutItem.RowSpan = 2;
            this.layoutControlGroup4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup4.Size = new System.Drawing.Size(495, 345);
            this.layoutControlGroup4.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
            this.layoutControlGroup4.TextVisible = false;
            // 
            // layoutControlGroup6
            // 
            this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.invoicetypesItems,
            this.lct_search_invoicetypes});
            this.layoutControlGroup6.Location = new System.Drawing.Point(0, 114);
            this.layoutControlGroup6.Name = "layoutControlGroup6";
            this.layoutControlGroup6.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup6.Size = new System.Drawing.Size(493, 229);
            resources.ApplyResources(this.layoutControlGroup6, "layoutControlGroup6");
            // 
            // invoicetypesItems
            // 
            this.invoicetypesItems.Control = this.invoicetypesItemsCheckedListBoxEdit;
            resources.ApplyResources(this.invoicetypesItems, "invoicetypesItems");
            this.invoicetypesItems.Location = new System.Drawing.Point(0, 28);
            this.invoicetypesItems.MinSize = new System.Drawing.Size(258, 8);
            this.invoicetypesItems.Name = "invoicetypesItems";
            this.invoicetypesItems.OptionsTableLayoutItem.ColumnIndex = 1;
            this.invoicetypesItems.Size = new System.Drawing.Size(487, 174);
            this.invoicetypesItems.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.invoicetypesItems.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.invoicetypesItems.TextLocation = DevExpress.Utils.Locations.Top;
            this.invoicetypesItems.TextVisible = false;
            // 
            // lct_search_invoicetypes
            // 
            this.lct_search_invoicetypes.Control = this.sc_invoicetypes;
            this.lct_search_invoicetypes.Location = new System.Drawing.Point(0, 0);
            this.lct_search_invoicetypes.Name = "lct_search_invoicetypes";
            this.lct_search_invoicetypes.Size = new System.Drawing.Size(487, 28);
            this.lct_search_invoicetypes.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lct_search_invoicetypes.TextVisible = false;
            // 
            // layoutControlGroup7
            // 
            this.layoutControlGroup7.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lci_classificationpair});
            this.layoutControlGroup7.Location = new System.Drawing.Point(0, 59);
            this.layoutControlGroup7.Name = "layoutControlGroup7";
            this.layoutControlGroup7.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup7.Size = new System.Drawing.Size(493, 55);
            resources.ApplyResources(this.layoutControlGroup7, "layoutControlGroup7");
            // 
            // lci_classificationpair
            // 
            this.lci_classificationpair.AllowHtmlStringInCaption = true;
            this.lci_classificationpair.Control = this.tlue_classification_pair;
            this.lci_classificationpair.Location = new System.Drawing.Point(0, 0);
            this.lci_classificationpair.Name = "lci_classificationpair";
            this.lci_classificationpair.Size = new System.Drawing.Size(487, 28);
            this.lci_classificationpair.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            resources.ApplyResources(this.lci_classificationpair, "lci_classificationpair");
            this.lci_classificationpair.TextLocation = DevExpress.Utils.Locations.Top;
            this.lci_classificationpair.TextVisible = false;
            // 
            // layoutControlGroup8
            // 
            this.layoutControlGroup8.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem7});
            this.layoutControlGroup8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup8.Name = "layoutControlGroup8";
            this.layoutControlGroup8.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroup8.Size = new System.Drawing.Size(493, 59);
            resources.ApplyResources(this.layoutControlGroup8, "layoutControlGroup8");
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.lue_cpvcode;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(483, 28);
            this.layoutControlItem7.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.compantydefault,
            this.item_fpa,
            this.layoutControlItem1,
            this.li_vatexemption,
            this.lci_novat});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 247);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup3.Size = new System.Drawing.Size(529, 117);
            resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
            // 
            // compantydefault
            // 
            this.compantydefault.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.compantydefault.Control = this.compantydefaultCheckEdit;
            resources.ApplyResources(this.compantydefault, "compantydefault");
            this.compantydefault.Location = new System.Drawing.Point(0, 0);
            this.compantydefault.Name = "compantydefault";
            this.compantydefault.OptionsTableLayoutItem.RowIndex = 3;
            this.compantydefault.Size = new System.Drawing.Size(156, 46);
            this.compantydefault.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.compantydefault.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.compantydefault.TextLocation = DevExpress.Utils.Locations.Top;
            this.compantydefault.TextSize = new System.Drawing.Size(97, 13);
            this.compantydefault.TextToControlDistance = 5;
            // 
            // item_fpa
            // 
            this.item_fpa.Control = this.item_fpaLookUpEdit;
            resources.ApplyResources(this.item_fpa, "item_fpa");
            this.item_fpa.Location = new System.Drawing.Point(156, 0);
            this.item_fpa.MinSize = new System.Drawing.Size(125, 44);
            this.item_fpa.Name = "item_fpa";
            this.item_fpa.OptionsTableLayoutItem.ColumnIndex = 1;
            this.item_fpa.OptionsTableLayoutItem.RowIndex = 1;
            this.item_fpa.Size = new System.Drawing.Size(179, 46);
            this.item_fpa.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.item_fpa.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.item_fpa.TextLocation = DevExpress.Utils.Locations.Top;
            this.item_fpa.TextSize = new System.Drawing.Size(182, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.te_ggpsid;
            this.layoutControlItem1.Location = new System.Drawing.Point(335, 0);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(120, 44);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(188, 46);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlItem1.Tag = "";
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(182, 13);
            // 
            // li_vatexemption
            // 
            this.li_vatexemption.Control = this.tle_vatexemption;
            resources.ApplyResources(this.li_vatexemption, "li_vatexemption");
            this.li_vatexemption.Location = new System.Drawing.Point(0, 46);
            this.li_vatexemption.Name = "li_vatexemption";
            this.li_vatexemption.Size = new System.Drawing.Size(335, 44);
            this.li_vatexemption.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.li_vatexemption.TextLocation = DevExpress.Utils.Locations.Top;
            this.li_vatexemption.TextSize = new System.Drawing.Size(182, 13);
            // 
            // lci_novat
            // 
            this.lci_novat.Control = this.toggle_novat;
            this.lci_novat.Location = new System.Drawing.Point(335, 46);
            this.lci_novat.Name = "lci_novat";
            this.lci_novat.Size = new System.Drawing.Size(188, 44);
            resources.ApplyResources(this.lci_novat, "lci_novat");
            this.lci_novat.TextLocation = DevExpress.Utils.Locations.Top;
            this.lci_novat.TextSize = new System.Drawing.Size(182, 13);
            // 
            // colvtyp_code
            // 
            this.colvtyp_code.FieldName = "vtyp_code";
            this.colvtyp_code.Name = "colvtyp_code";
            resources.ApplyResources(this.colvtyp_code, "colvtyp_code");
            // 
            // ItemForm
            // 
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.Name = "ItemForm";
            this.Load += new System.EventHandler(this.ItemForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tableLayoutPanel1ConvertedLayout)).EndInit();
            this.tableLayoutPanel1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lue_cpvcode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_unitcost_wa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_unitvaluelast.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sc_invoicetypes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoicetypesItemsCheckedListBoxEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_inventory_amount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_intenvory_quantity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlue_classification_pair.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tle_vatexemption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_unitmeas.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_ggpsid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_categoryTreeListLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemCategoriesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListLookUpEdit1TreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_unitvalueSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_fpaLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.compantydefaultCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_descTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_item_usercat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_codenameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggle_novat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_codename)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_desc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_category)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_unitvalue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_unitmeasurement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_item_usercat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_itemspair)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.li_availablepurchases)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.li_availablesales)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_inventory_quantity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_inventory_amount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_unitcost_wa)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_unitvaluelast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoicetypesItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lct_search_invoicetypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_classificationpair)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.compantydefault)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.item_fpa)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.li_vatexemption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_novat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemCategoriesBindingSource_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemCategoriesBindingSource_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fPABindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemCategories_0BindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemCategories_booksBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fPABindingSource1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
