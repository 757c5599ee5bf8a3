/*
 * Adds an extra-amounts editor for one invoice item, shown inside a grid's edit form. When the
 * grid prepares that form, the control does several things: it swaps the standard update button
 * for one that runs invoice-item validation first, builds its metadata helper and error provider,
 * wires the category handlers, and fills display-only editors from the focused row. The withheld,
 * fees, other-taxes and stamp-duty category lookups decide whether each matching amount editor is
 * shown and required, and every change is posted back to the grid row. Enabled state and warning
 * icons come from the Result<bool> values given to SetExtraAmountsEditable. RowHandle, gridview
 * and invoice must be set before the form is prepared.
 */
using tornevo.Core.API;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.DataTypes;
using tornevo.Core;
using static tornevo.Core.Configuration;
using Tlk.API.Utils;
using DevExpress.XtraLayout;
using DevExpress.Images;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.EditForm.Helpers.Controls;
using System.ComponentModel;
using DaltaVio.DX.Controls;
using DevExpress.Utils.Design;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using System.Collections.Concurrent;
using DevExpress.XtraGrid.Views.Base;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Printing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.EditForm;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Printing;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.EditForm.Helpers;
using DevExpress.XtraNavBar;

namespace DaltaVio.Mod.Invoices
{
        public partial class InvoiceItemExtra : EditFormUserControl
        {
            #region Constructor
            /// <summary>
            /// Runs each time the grid opens its edit form. The order of steps matters. The button
            /// swap needs the hosting XtraForm. metadata must exist before the editable-state
            /// setters call SetMandatory on it. NewUpdateButton can only take focus after
            /// ReplaceUpdateButton has created it. Out.LoadingApp here is paired with
            /// Out.RestoreApp at the end.
            /// </summary>
            private void Gridview_EditFormPrepared(object sender, EditFormPreparedEventArgs e)
            {
                Out.LoadingApp();

                // The panel's parent is cast with as, so a parent that is not an XtraForm yields
                // null here.
                XtraForm form = (e.Panel.Parent as XtraForm);

                ReplaceUpdateButton(form);

                // on purpose, in order to restore the original grid appearance when showinh the edit form (ex. focused row not bold color...)
                StyleController sc = new StyleController();                
                MyRibbonForm.UpdateAppearance(sc);

                metadata = new MetaData(ParentForm, ParentForm, false, true, sc); // Must be set like this for loading and saving

                errorProvider = new DXErrorProvider();

                // Each handler is removed before it is added, so rerunning this method on every
                // opening leaves one subscription per event.
                tle_feesPercentCategory.EditValueChanged -= te_PercentCategory_EditValueChanged;
                tle_feesPercentCategory.EditValueChanged += te_PercentCategory_EditValueChanged;

                tle_stampDutyPercentCategory.EditValueChanged -= te_PercentCategory_EditValueChanged;
                tle_stampDutyPercentCategory.EditValueChanged += te_PercentCategory_EditValueChanged;

                tle_withheldPercentCategory.EditValueChanged -= te_PercentCategory_EditValueChanged;
                tle_withheldPercentCategory.EditValueChanged += te_PercentCategory_EditValueChanged;

                tle_otherTaxesPercentCategory.EditValueChanged -= te_PercentCategory_EditValueChanged;
                tle_otherTaxesPercentCategory.EditValueChanged += te_PercentCategory_EditValueChanged;

                tle_withheldPercentCategory.Validated -= Tle_withheldPercentCategory_Validated;
                tle_withheldPercentCategory.Validated += Tle_withheldPercentCategory_Validated;


                tle_withheldPercentCategory.Validating -= Tle_withheldPercentCategory_Validating;

                tle_withheldPercentCategory.Validating += Tle_withheldPercentCategory_Validating;

                // Lets the Enter key trigger validation of the withheld category editor.
                tle_withheldPercentCategory.Properties.ValidateOnEnterKey = true;


                // The deductions amount shares the category handler; UpdateEditor has a separate
                // branch for it that drives the deductions entity combo.
                te_deductionsAmount.EditValueChanged += te_PercentCategory_EditValueChanged;

                // Loads invoiceitem from the focused row. SetVatExemptionCategoryEditable below
                // reads that invoiceitem, so this call must come first.
                SetValuesForUnboundEditors();

                // Reapplies the flags already held in the properties, so the state from an earlier
                // SetExtraAmountsEditable call is applied to the freshly prepared form and its
                // warnings are redrawn.
                SetExtraAmountsEditable(ExtraAmountsEditable, WithheldAmountEditable, StampDutyEditable);

                SetVatExemptionCategoryEditable();

                SetupGridViewAppearance(true);

                // The host form is sized from this control with fixed margins of 50 in width and
                // 100 in height, and is made non-resizable and non-maximizable so the layout keeps
                // that size.
                ParentForm.Width = this.Width + 50;
                ParentForm.Height = this.Height + 100;
                ParentForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                ParentForm.MaximizeBox = false;

                NewUpdateButton.Focus();

                Out.RestoreApp();
            }

            /// <summary>
            /// Enables the VAT exemption category and makes it mandatory only when InvoiceItems
            /// reports that the current item on this invoice needs an exemption; otherwise it is
            /// disabled and optional.
            /// </summary>
            private void SetVatExemptionCategoryEditable()
            {
                bool enabled = InvoiceItems.CheckIfVatExemptionIsRequired(invoiceitem, invoice);

                MetaData.SetEnabledState(tle_vatexemptioncategory, enabled);

                metadata.SetMandatory(tle_vatexemptioncategory, enabled, false);
            }

            private void Tle_withheldPercentCategory_Validating(object sender, CancelEventArgs e)
            {
            }

            private void Tle_withheldPercentCategory_Validated(object sender, EventArgs e)
            {
            }
            #endregion

            /// <summary>
            /// The controls listed here show computed or fixed data, so they are disabled through
            /// metadata before metadata.PostDo is run on the whole control.
            /// </summary>
            private void InvoiceItemExtra_Load(object sender, EventArgs e)
            {

                // the others are already disabled via the udt_
                metadata.DisableControl(te_item_codename);
                metadata.DisableControl(te_icat_path);
                metadata.DisableControl(me_invt_desc);
                metadata.DisableControl(se_invt_uvalue);
                metadata.DisableControl(se_net);
                metadata.DisableControl(se_quantity_dec);
                metadata.DisableControl(se_invt_discount);
                metadata.DisableControl(te_invt_tax);
                metadata.DisableControl(se_vat_amount);
                metadata.DisableControl(se_invt_total);
                metadata.DisableControl(se_invt_withheldamountfinal);
                metadata.DisableControl(se_invt_extraamountfinal);
                metadata.DisableControl(se_invt_extraamounttotalvat);

                metadata.PostDo(this);
              
            }

            #region show editform events
            /// <summary>
            /// With true, the grid's focused-row appearance and indicator settings are saved and
            /// both are forced on; with false, the saved values are written back. The ??
            /// assignments keep only the first saved values, so a second call with true does not
            /// overwrite the originals with the forced values. Example: a grid starting with
            /// ShowIndicator false stores false and shows the indicator, and the later false call
            /// restores false.
            /// </summary>
            private void SetupGridViewAppearance(bool showingeditform)
            {
                if (showingeditform)
                {
                    enableappearancedocusedrow = enableappearancedocusedrow ?? gridview.OptionsSelection.EnableAppearanceFocusedRow;
                    showindicator = showindicator ?? gridview.OptionsView.ShowIndicator;

                    gridview.OptionsSelection.EnableAppearanceFocusedRow = true;
                    gridview.OptionsView.ShowIndicator = true;
                }
                else
                {
                    if (enableappearancedocusedrow != null)
                        gridview.OptionsSelection.EnableAppearanceFocusedRow = enableappearancedocusedrow.Value;

                    if (showindicator != null)
                        gridview.OptionsView.ShowIndicator = showindicator.Value;
                }
            }

            void Form_FormClosing(object sender, FormClosingEventArgs e)
            {

            }

            #endregion

            #region WithheldValue
            private void Te_withheldAmount_EditValueChanging(object sender, ChangingEventArgs e)
            {

            }
            #endregion

            #region Update events
            /// <summary>
            /// Hides the grid's own update button and places a look-alike in the same spot, with
            /// the same text, size, anchor and tab order, colored with the skin's primary fill. The
            /// copy forwards to the original only when ValidateForm reports Finished: it makes the
            /// original visible and clicks it. A save through this button therefore happens only
            /// after the validation passes.
            /// </summary>
            private void ReplaceUpdateButton(XtraForm form)
            {
                var buttonsform = FindButtonsEditForm(form);

                // First() needs at least one SimpleButton, which FindButtonsEditForm guarantees
                // for any panel it returns.
                var updatebutton = buttonsform.Controls.OfType<SimpleButton>().First();
                updatebutton.Visible = false;

                NewUpdateButton = new SimpleButton()
                {
                    Text = updatebutton.Text, 
                    Width = updatebutton.Width,
                    Height = updatebutton.Height,
                    Location = updatebutton.Location,
                    Anchor = updatebutton.Anchor,
                    TabIndex = updatebutton.TabIndex
                    
                };

                NewUpdateButton.Appearance.Options.UseBackColor = true;
                NewUpdateButton.Appearance.BackColor = DXSkinColors.FillColors.Primary; 

                NewUpdateButton.Click += (obj, ev) =>
                {
                    var result = ValidateForm();
                    if (result.Finished)
                    {
                        updatebutton.Visible = true;
                        updatebutton.PerformClick();
                    }
                };

                buttonsform.Controls.Add(NewUpdateButton);
            }

            /// <summary>
            /// Walks three levels: the form's EditFormContainer, then its PanelControl children,
            /// and returns the first panel that holds a SimpleButton, which is taken as the button
            /// bar. Returns null when no such panel exists.
            /// </summary>
            private Control FindButtonsEditForm(Control form)
            {
                foreach (Control item in form.Controls)
                {
                    if (item is global::DevExpress.XtraGrid.EditForm.Helpers.Controls.EditFormContainer)
                    {
                        foreach (Control subitem in item.Controls)
                        {
                            if (subitem is PanelControl)
                            {
                                foreach (var subsubitem in subitem.Controls)
                                    if (subsubitem is SimpleButton)
                                    {
                                        return subitem;
                                    }
                            }
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Builds an InvoiceItem from the edited grid row, loads its foreign-key objects and
            /// runs InvoiceItems.ValidateEdit against invoice. Old error marks are cleared before
            /// new ones are set. When there is no RowHandle or no row, a fresh Result is returned
            /// as is, so whether the save proceeds depends on that Result's default Finished value.
            /// </summary>
            private tornevo.Core.API.Result ValidateForm()
            {
                tornevo.Core.API.Result result = new tornevo.Core.API.Result();

                if (!RowHandle.HasValue)
                    return result;

                DataRow row = gridview.GetDataRow(RowHandle.Value);

                if (row != null)
                {
                    InvoiceItem ii = new InvoiceItem(row);

                    ii.LoadForeignKeyObjects(true);

                    result = InvoiceItems.ValidateEdit(new Provider<InvoiceItem>(ii), invoice);
                    errorProvider.ClearErrors();

                    if (!result.Finished)
                    {
                        foreach (var item in result.Items)
                        {
                            Control casNew = null;

                            // An item without a Tag belongs to no editor, so it is shown as a
                            // dialog and the loop stops; items after it are not marked.
                            if (item.Tag is null)
                            {
                                Out.ShowDialog(item);
                                break;
                            }

                            // Each known Tag maps to one editor; items with any other tag get no
                            // mark.
                            if (item.Tag == "WithheldCategory") casNew = tle_withheldPercentCategory;
                            else if (item.Tag == "WithheldAmount") casNew = te_withheldAmount;
                            else if (item.Tag == "OtherTaxesAmount") casNew = te_otherTaxesAmount;
                            else if (item.Tag == "FeesAmount") casNew = te_feesAmount;
                            else if (item.Tag == "StampDuty") casNew = te_stampDutyAmount;
                            else if (item.Tag == "DeductionsAmount") casNew = te_deductionsAmount;
                            else if (item.Tag == "VatExemptionCategory") casNew = tle_vatexemptioncategory;

                            if (casNew != null)
                                errorProvider.SetError(casNew, item.Message);
                        }

                        return result;
                    }
                }

                // everythings ok
                return result;
            }
            #endregion

            #region EditorByCategory

            /// <summary>
            /// Shared by the four category lookups and the deductions amount. After UpdateEditor
            /// adjusts the dependent editor, the sender is validated. PostEditor and
            /// UpdateCurrentRow then push the values into the grid row, so ValidateForm, which
            /// reads the DataRow, sees the change.
            /// </summary>
            private void te_PercentCategory_EditValueChanged(object sender, EventArgs e)
            {
                if (sender is PopupBaseEdit)
                {
                    (sender as PopupBaseEdit).Properties.ValidateOnEnterKey = true;
                }

                UpdateEditor(sender as Control);

                if (sender is BaseEdit)
                    (sender as BaseEdit).DoValidate();

                gridview.PostEditor();

                gridview.UpdateCurrentRow();
            }

            /// <summary>
            /// Sets the editor only when the new value differs. It also writes the value directly
            /// into the DataRow column named by the editor's first binding. Requires RowHandle to
            /// have a value when the editor is bound.
            /// </summary>
            private void SetEditorValue(BaseEdit editor, object value)
            {
                if (editor.EditValue != value)
                {
                    editor.EditValue = value;

                    if (editor.DataBindings.Count > 0)
                        if (gridview.GetDataRow(RowHandle.Value) != null)
                            gridview.GetDataRow(RowHandle.Value)[editor.DataBindings[0].BindingMemberInfo.BindingField] = value;
                }
            }

            /// <summary>
            /// For each category lookup, state becomes true only when a category row is selected
            /// and its ValueDecimal is null; the amount must then be typed, so its editor is shown,
            /// enabled and mandatory. Otherwise the amount is cleared to DBNull, hidden, disabled
            /// and made optional. Example: picking a withheld category whose ValueDecimal is 20
            /// gives state false, so te_withheldAmount is emptied and hidden.
            /// </summary>
            private void UpdateEditor(Control control)
            {
                bool state = false;

                if (control == tle_withheldPercentCategory)
                {
                    state = false;

                    myDATA.LOVValue_MyData myd = tle_withheldPercentCategory.GetSelectedDataRow() as myDATA.LOVValue_MyData;
                    if (myd != null)
                        state = myd.ValueDecimal == null ? true : false;

                    if (!state)
                        SetEditorValue(te_withheldAmount, DBNull.Value);


                    MetaData.Visible(layoutControl1, te_withheldAmount, state, false);

                    te_withheldAmount.Enabled = state;
                    metadata.SetMandatory(te_withheldAmount, state, false);
                }

                if (control == tle_otherTaxesPercentCategory)
                {
                    state = false;

                    myDATA.LOVValue_MyData myd = tle_otherTaxesPercentCategory.GetSelectedDataRow() as myDATA.LOVValue_MyData;
                    if (myd != null)
                        state = myd.ValueDecimal == null ? true : false;

                    if (!state)
                        SetEditorValue(te_otherTaxesAmount, DBNull.Value);

                    MetaData.Visible(layoutControl1, te_otherTaxesAmount, state, false);

                    te_otherTaxesAmount.Enabled = state;
                    metadata.SetMandatory(te_otherTaxesAmount, state, false);
                }

               if (control == tle_feesPercentCategory)
                {
                    state = false;

                    myDATA.LOVValue_MyData myd = tle_feesPercentCategory.GetSelectedDataRow() as myDATA.LOVValue_MyData;
                    if (myd != null)
                        state = myd.ValueDecimal == null ? true : false;

                    if (!state)
                        SetEditorValue(te_feesAmount, DBNull.Value);

                    MetaData.Visible(layoutControl1, te_feesAmount, state, false);
                    
                    te_feesAmount.Enabled = state;
                    metadata.SetMandatory(te_feesAmount, state, false);
                }

                if (control == tle_stampDutyPercentCategory)
                {
                    state = false;

                    myDATA.LOVValue_MyData myd = tle_stampDutyPercentCategory.GetSelectedDataRow() as myDATA.LOVValue_MyData;
                    if (myd != null)
                        state = myd.ValueDecimal == null ? true : false;

                    if (!state)
                        SetEditorValue(te_stampDutyAmount, DBNull.Value);

                    MetaData.Visible(layoutControl1, te_stampDutyAmount, state, false);
                    
                    te_stampDutyAmount.Enabled = state;
                    metadata.SetMandatory(te_stampDutyAmount, state, false);
                }

                // Sets up the deductions entity combo and sizes its layout item. Its MinSize is
                // taken from the extra-amount entity item, plus 15 in width when the combo is
                // enabled. MinSize and MaxSize are set equal, so the item keeps exactly that size.
                // The combo's buttons are shown only while it is enabled. Example: a deductions
                // amount of 50 in an enabled editor enables the combo and widens its item by 15
                // beyond the other item's minimum.
                if (control == te_deductionsAmount)
                {

                    var lc = icb_deductions_entity.Parent as LayoutControl;
                    var lci = lc.GetItemByControl(icb_deductions_entity);
                    var lci3 = lc.GetItemByControl(icb_extraamountfinal_entity);
                    Size minsize;

                    // An EditValue that is null, DBNull, zero or not a decimal counts as no
                    // deduction, as does a disabled editor.
                    if (te_deductionsAmount.EditValue is decimal && (decimal)te_deductionsAmount.EditValue != 0
                        && te_deductionsAmount.Enabled)
                    {
                        icb_deductions_entity.Enabled = true;
                        minsize = lci3.MinSize.Adjust(lci3.MinSize.Width + 15, null);
                    }
                    else
                    {
                        icb_deductions_entity.Enabled = false;
                        minsize = lci3.MinSize;
                    }

                    if (lci.MinSize != minsize)
                    {
                        lci.MinSize = minsize;
                        lci.MaxSize = minsize;
                    }

                    icb_deductions_entity.Properties.Buttons.ToList().ForEach(x=>x.Visible = icb_deductions_entity.Enabled);
                }
            }
            #endregion

            /// <summary>
            /// Looks up the list value of the given type and number and formats it as code, a dash
            /// and caption, using an empty code when MyDataCode is null. An unknown value gives an
            /// empty string. Example: code "A1" with caption "Rent" gives "A1 - Rent".
            /// </summary>
            public static string MyDataListTypesEnum_CustomDisplayText(myDATA.MyDataListTypesEnum mydatalisttype, int value)
            {
                tornevo.Core.ORM.Model.myDATA.LOVValue_MyData remark = tornevo.Core.PersistentData.ObjectLists_MyData.GetFromORM(mydatalisttype, value);

                if (remark != null)
                {
                    return $"{remark.MyDataCode ?? ""} - {remark.Caption}";
                }
                else return "";
            }

           

            /// <summary>
            /// Only integer values are reformatted; other values keep the editor's own text. VAT
            /// exemption text comes from ucItemExtraAmounts.MyDataListTypesEnum_CustomDisplayText,
            /// and the other lookups use GetExtraAmoutDisplayText with a list type picked by
            /// sender. Any other sender leaves the type null, and .Value then throws
            /// InvalidOperationException.
            /// </summary>
            private void lu_PercentCategory_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
            {

                if (e.Value is Int32)
                {
                    if (sender == tle_vatexemptioncategory)
                    {
                        e.DisplayText = ucItemExtraAmounts.MyDataListTypesEnum_CustomDisplayText(tornevo.Core.ORM.Model.myDATA.MyDataListTypesEnum.VatExemption, (int)e.Value);
                    }
                    else
                    {
                        myDATA.MyDataListTypesEnum? mydatalisttype = null;

                        if (sender == tle_withheldPercentCategory)                          mydatalisttype = myDATA.MyDataListTypesEnum.Withheld;
                        else if (sender == tle_feesPercentCategory)                         mydatalisttype = myDATA.MyDataListTypesEnum.Fees;
                        else if (sender == tle_otherTaxesPercentCategory)                   mydatalisttype = myDATA.MyDataListTypesEnum.OtherTaxes;
                        else if (sender == tle_stampDutyPercentCategory)                    mydatalisttype = myDATA.MyDataListTypesEnum.StampDuty;
                        e.DisplayText = ucItemExtraAmounts.GetExtraAmoutDisplayText(mydatalisttype.Value, (int)e.Value);
                    }
                }
            }

            /// <summary>
            /// Requires RowHandle to have a value. Rebuilds invoiceitem from the focused row and
            /// runs CalculateTotalAmount with the invoice's AppVersion before showing its
            /// VatAmount. The item code text comes from the grid column's editor, so it matches
            /// what the grid displays. Both entity combos are reset to 0.
            /// </summary>
            internal void SetValuesForUnboundEditors()
            {
                DataRow row = gridview.GetDataRow(RowHandle.Value);

                invoiceitem = new InvoiceItem(row);

                tornevo.Core.API.InvoiceItems.CalculateTotalAmount(invoiceitem, invoice.AppVersion);

                se_vat_amount.EditValue = invoiceitem.VatAmount;

                invoiceitem.LoadForeignKeyObjects(true);

                // The arrow SVG is registered under the key cat_icon, and the separator passed to
                // GetCategoryFullPath refers to that same key. The collection is cleared first, so
                // opening the form again does not add the key twice.
                SvgImage cat_Icon = ImageResourceCache.Default.GetSvgImageById("SvgImages/Icon Builder/Actions_Arrow3Right");
                svgImageCollection1.Clear();
                svgImageCollection1.Add("cat_icon", cat_Icon);
                string html = invoiceitem.ItemFK.GetCategoryFullPath(invoiceitem.ItemFK.CategoryBooksFK, " <image=cat_icon> ", false);

                te_icat_path.EditValue = html;

                string item_codename = gridview.Columns["item_code"].ColumnEdit.GetDisplayText((row["item_code"]));

                te_item_codename.EditValue = item_codename;

                icb_extraamountfinal_entity.EditValue = 0;
                icb_extraamounttotalvat_entity.EditValue = 0;
            }

            /// <summary>
            /// Stores the three flags so Gridview_EditFormPrepared can reapply them, then sets
            /// enabled and mandatory state. Withheld editors are enabled only when both editable
            /// and withheldeditable are true; their warning shows editable's first error, or
            /// withheldeditable's when editable has none. Stamp-duty editors take their enabled
            /// state from stampdutyeditable but their mandatory flag from editable. Deductions,
            /// other taxes and fees follow editable alone.
            /// </summary>
            internal void SetExtraAmountsEditable(Result<bool> editable, Result<bool> withheldeditable, Result<bool> stampdutyeditable)
            {
                ExtraAmountsEditable = editable;
                WithheldAmountEditable = withheldeditable;
                StampDutyEditable = stampdutyeditable;

                bool enabled = withheldeditable.Object && editable.Object;
 
                MetaData.SetEnabledState(tle_withheldPercentCategory, enabled);
                metadata.SetMandatory(tle_withheldPercentCategory, enabled, false);

                MetaData.SetEnabledState(te_withheldAmount, enabled);
                metadata.SetMandatory(te_withheldAmount, enabled, false);

                SetupLayoutItemWarning(li_withheldPercentCategory, editable.GetFirstError ?? withheldeditable.GetFirstError);

                MetaData.SetEnabledState(tle_stampDutyPercentCategory, stampdutyeditable.Object);
                metadata.SetMandatory(tle_stampDutyPercentCategory, editable.Object, false);

                MetaData.SetEnabledState(te_stampDutyAmount, stampdutyeditable.Object);
                metadata.SetMandatory(te_stampDutyAmount, editable.Object, false);

                SetupLayoutItemWarning(li_stampDutyPercentCategory, stampdutyeditable.GetFirstError);

                enabled = editable.Object;

                MetaData.SetEnabledState(te_deductionsAmount, enabled);
                metadata.SetMandatory(te_deductionsAmount, enabled, false);

                MetaData.SetEnabledState(icb_deductions_entity, enabled);

                MetaData.SetEnabledState(tle_otherTaxesPercentCategory, enabled);
                metadata.SetMandatory(tle_otherTaxesPercentCategory, enabled, false);

                MetaData.SetEnabledState(te_otherTaxesAmount, enabled);
                metadata.SetMandatory(te_otherTaxesAmount, enabled, false);

                MetaData.SetEnabledState(tle_feesPercentCategory, enabled);
                metadata.SetMandatory(tle_feesPercentCategory, enabled, false);

                MetaData.SetEnabledState(te_feesAmount, enabled);
                metadata.SetMandatory(te_feesAmount, enabled, false);

                SetupLayoutItemWarning(lci_deductionsamount, editable.GetFirstError);
                SetupLayoutItemWarning(li_otherTaxesPercentCategory, editable.GetFirstError);
                SetupLayoutItemWarning(li_feesPercentCategory, editable.GetFirstError);


                UpdateCountryForVAT();
            }

            /// <summary>
            /// Acts only when there is an invoice that is eligible for other-country VAT or whose
            /// VAT country differs from the owner's. The VAT group caption then gets the country's
            /// translated name, and the VAT amount caption gets its ISO3166_2 value, each in
            /// parentheses. Otherwise the captions are left as they are, not reset.
            /// </summary>
            private void UpdateCountryForVAT()
            {
                bool b = invoice != null && (invoice.OtherCountryVAT_IsEligible || invoice.VATCountry_OtherThanOwners);

                if (b)
                {
                    lcg_vatcategory.Text = string.Format(tornevo.Core.API.Resource1.InvoiceTaxWithCountry, "(" + invoice.VATCountry.DefaultTranslatedText + ")");

                    li_vat_amount.Text = string.Format(tornevo.Core.API.Resource1.InvoiceTotalNetTaxWithCountry, "(" + invoice.VATCountry.ISO3166_2 + ")");
                }
            }

            /// <summary>
            /// A null result item clears the layout item's button options; otherwise a warning icon
            /// is shown with the item's message as its tooltip.
            /// </summary>
            private void SetupLayoutItemWarning(LayoutControlItem lci, ResultItem ri)
            {
                if (ri is null)
                {
                    DXEditorButton.SetupLayoutItemOptions(lci, null);
                    return;
                }

                DXEditorButton.SetupLayoutItemOptions(lci, new ButtonOptions(tornevo.Core.DataTypes.Utilities.IconType.warning)
                {
                    Tooltip = ri.Message
                });
            }

            /// <summary>
            /// Does the same for a group header: null removes the custom header buttons, otherwise
            /// a caption-less warning button is added. That button is always enabled and its click
            /// does nothing, so it only carries the tooltip.
            /// </summary>
            private void SetGroupHeaderButtonWarning(LayoutControlGroup lcg, ResultItem ri)
            {
                if (ri is null)
                    DXEditorButton.ClearCustomHeaderButtons(lcg);
                else
                    DXEditorButton.SetupCustomHeaderOptions(lcg, new ButtonOptions(tornevo.Core.DataTypes.Utilities.IconType.warning)
                    {
                        Caption = null,
                        Enabled = o => true,
                        Tooltip = ri.Message,
                        PushAction = o => { }
                    });
            }

            /// <summary>
            /// The designer's components container is released only when disposing managed
            /// resources; the base class then finishes the cleanup.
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
