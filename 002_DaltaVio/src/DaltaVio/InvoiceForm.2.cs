/*
 * Binds the invoice header editors to an Invoices-shaped binding source and manages the item and
 * payment grids. For the grids it adds editor buttons, picks a per-row editor for the extra column
 * and opens a custom item edit form. The editable sections of that form depend on the voucher
 * type, myDATA rules and the current line totals. Item rows are read as DataRowView from
 * invoiceItemsBindingSource, often wrapped in InvoiceItem for VAT, withheld and exemption logic.
 * SetupExtraCollumn creates the extra-column editors and hooks CustomRowCellEdit and
 * EditFormPrepared. Closing the edit form recomputes totals and then column visibility from the
 * sum_lines_* fields.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Extensions;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;

namespace DaltaVio
{
    public partial class InvoiceForm : MyUserControlInvoice, IUCExtension, ISupportInitializeNotification, ISupportInitialize
    {
        /// <summary>
        /// Builds a fresh BindingSource owned by components and binds each header editor's
        /// EditValue to one Invoices column, with formatting enabled by the true argument.
        /// </summary>
        public override void BindFormControls(ref BindingSource source)
        {
            InitInProgress();

            // The ref parameter is overwritten, so whatever source the caller passed is replaced
            // by this new one.
            source = new BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)source).BeginInit();
            // The query filters on invi_code 0 and sets the source up before any binding is added,
            // so every column name bound below must exist in Invoices.
            MetaData.SchemaFromQuery(ref source, false, @"
SELECT    * 
FROM      [Invoices]
WHERE     [invi_code] = " + 0);

            invi_totalafterdtaxTextEdit.DataBindings.Add(new Binding("EditValue", source, "invi_totalafterdtax", true));
            invi_taxtypeLookUpEdit.DataBindings.Add(new Binding("EditValue", source, "invi_taxtype", true));
            invi_totalTextEdit.DataBindings.Add(new Binding("EditValue", source, "invi_total", true));
            invi_intcodeTextEdit.DataBindings.Add(new Binding("EditValue", source, "invi_intcode", true));
            invi_dtaxSpinEdit.DataBindings.Add(new Binding("EditValue", source, "invi_dtax", true));
            invi_billtoTextEdit.DataBindings.Add(new Binding("EditValue", source, "invi_billto", true));
            invi_dateDateEdit.DataBindings.Add(new Binding("EditValue", source, "invi_date", true));
            // Some editors bind to columns not named after them: the salesperson box to sale_code
            // and the recipient radio group to invi_variationtype.
            invi_salespersonTextEdit.DataBindings.Add(new Binding("EditValue", source, "sale_code", true));
            invi_shiptoTextEdit.DataBindings.Add(new Binding("EditValue", source, "invi_shipto", true));
            cust_codeGridLookup.DataBindings.Add(new Binding("EditValue", source, "cust_code", true));
            rg_transbyrecipient.DataBindings.Add(new Binding("EditValue", source, "invi_variationtype", true));
            lue_cust_branch_id.DataBindings.Add(new Binding("EditValue", source, "invi_cust_branch_id", true));
            ((System.ComponentModel.ISupportInitialize)source).EndInit();
        }

        /// <summary>
        /// Adds a combo-style button to the item lookup. The button is enabled while
        /// CheckForRecordedInvoice returns false, and pushing it opens the item editor for the
        /// selected item code.
        /// </summary>
        void SetupItemEditor()
        {
            var o = new ButtonOptions()
            {
                ButtonPredefines = DevExpress.XtraEditors.Controls.ButtonPredefines.Combo,
                Enabled = (o) => { return !CheckForRecordedInvoice(); },
                PushAction = (o) =>
                {
                    // A lookup with no int value yields null here, so the push does nothing.
                    int? itemCode = GetSelectedValueOnEditor(o);
                    if (itemCode.HasValue)
                        EditItemsButton_Click(itemCode);
                }
            };
            DX.Controls.DXEditorButton.AddEditorButtons(itemsGridLookUpEdit, [o]);
        }

        /// <summary>
        /// Returns the EditValue only when the sender is a GridLookUpEdit holding a boxed int;
        /// null, DBNull or any other type gives null.
        /// </summary>
        int? GetSelectedValueOnEditor(object o)
        {
            if (o is DevExpress.XtraEditors.GridLookUpEdit g
            && g.EditValue is int id)
                return id;
            return null;
        }

        /// <summary>
        /// Counts item rows whose VAT check for the header tax type reports Finished false, and
        /// merges those results' messages into the returned Result. When checkonly is false, every
        /// row with a non-null check result also gets its error set, even if the check finished.
        /// Entries that are not DataRowView, or whose item_code is not an int, are skipped.
        /// Example: three rows, two unfinished, give Object 2.
        /// </summary>
        tornevo.Core.API.Result<int> ValidateMissingVATRates(bool checkonly = false)
        {

            tornevo.Core.API.Result<int> result = new tornevo.Core.API.Result<int>();
            for (var i = 0; i < invoiceItemsBindingSource.List.Count; i++)
            {
                var item = invoiceItemsBindingSource.List[i];
                if (!(item is System.Data.DataRowView rv))
                    continue;

                System.Data.DataRow row = rv.Row;
                // The tax type falls back to Local when the lookup holds no int; it is the same
                // for every row.
                TaxTypeEnum taxType = invi_taxtypeLookUpEdit.EditValue is int id ? (TaxTypeEnum)id : TaxTypeEnum.Local;
                if (row["item_code"] is int itemCode)
                {
                    var fpa_res = CheckFpaForCountry(itemCode, taxType);
                    if (fpa_res.Object is not null)
                    {
                        if (!checkonly)
                            SetMisssingVATRateError(fpa_res, row);
                        if (fpa_res.Finished == false)
                        {
                            result.MergeItems(fpa_res);
                            result.Object++;
                        }
                    }

                }
            }
            return result;
        }
        /// <summary>
        /// Finds item rows in the 0% myDATA category (computed from the invoice's VAT country, tax
        /// type and voucher type) that have no exemption category, meaning null or 0. With
        /// checkonly, the default, it only counts them. Otherwise it writes the looked-up exemption
        /// code into each such row and counts each write.
        /// </summary>
        tornevo.Core.API.Result<int> SetMissingVatExemptionItems(int ormcode = 0, bool checkonly = true)
        {
            // A missing list entry or a missing ORMCode leaves checkedCode null.
            var lov = ObjectLists_MyData.GetFromORM(MyDataListTypesEnum.VatExemption, ormcode);
            var checkedCode = lov?.ORMCode;
            var result = new tornevo.Core.API.Result<int>();

            // With no code to write, an error is added and the loop still runs, but it changes no
            // rows and counts nothing.
            if (!checkonly && checkedCode is null)
                result.AddError("VAT Exemption value not supported");

            for (int i = 0; i < invoiceItemsBindingSource.List.Count; i++)
            {
                var item = invoiceItemsBindingSource.List[i];
                if (!(item is System.Data.DataRowView rv))
                    continue;

                // The InvoiceItem wrapper computes the category from the row's values, while the
                // write below goes back through rv.
                var itemInv = new InvoiceItem(rv.Row);
                if (itemInv.VatCategoryMyData(base.Current_ORMObject.VATCountryCode, (TaxTypeEnum)this.invoice_taxtype, VoucherType).Object == 7 /* the myDATA VAT category 0% */ && (itemInv.VatExemptionCategoryCode is null || itemInv.VatExemptionCategoryCode == 0))
                {
                    if (checkonly)
                        result.Object++;
                    else
                    if (checkedCode is not null)
                    {
                        rv["invt_vatexemptioncategory"] = checkedCode;
                        result.Object++;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Any change to the withheld-category editor is reapplied at once to all item lines.
        /// </summary>
        void Tle_withheldcategory_EditValueChanged(object sender, EventArgs e)
        {
            SetWithheldCategoryItems();
        }

        /// <summary>
        /// Pushes the header withheld category onto every item row. Each row's withheld amount is
        /// cleared to DBNull and its percent category set to the looked-up ORM code. The grid
        /// layout is then refreshed and totals recomputed with false.
        /// </summary>
        void SetWithheldCategoryItems()
        {
            var ormValue = tle_withheldcategory.EditValue is int id ? (int?)id : null;
            // A non-int editor value is passed on as null to the lookup.
            var orm = ObjectLists_MyData.GetFromORM(MyDataListTypesEnum.Withheld, ormValue);
            for (int i = 0; i < invoiceItemsBindingSource.List.Count; i++)
            {
                var item = invoiceItemsBindingSource.List[i];
                if (!(item is System.Data.DataRowView rv))
                    continue;
                rv["invt_withheldamount"] = System.DBNull.Value;
                // The (object) cast lets ?? fall back to DBNull.Value, since int? and DBNull share
                // no common type; a missing lookup result or code writes DBNull.
                rv["invt_withheldpercentcategory"] = (object)orm?.ORMCode ?? System.DBNull.Value;
            }
            invoiceItemsGridView.LayoutChanged();
            updateTotalAmount(false);
        }

        void Tle_withheldcategory_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {

        }



        /// <summary>
        /// Creates the two extra-column button editors once; a non-null re_withextra makes later
        /// calls return early. Both editors get the same options object, with Image switched to a
        /// disabled version between the two CreateButtonEdit calls.
        /// </summary>
        void SetupExtraCollumn()
        {
            if (this.re_withextra is not null)
                return;
            var BtnOptions = new ButtonOptions()
            {
                Caption = "More",
                Enabled = (o) => { return true; },
                PushAction = (o) =>
                {
                    // The InvoiceItemExtra layout is created on the first push and reused on later
                    // pushes for this grid.
                    if (invoiceItemsGridView.OptionsEditForm.CustomEditFormLayout is null)
                    {
                        DaltaVio.Mod.Invoices.InvoiceItemExtra frm = new Mod.Invoices.InvoiceItemExtra(invoiceItemsGridView);
                        invoiceItemsGridView.OptionsEditForm.CustomEditFormLayout = frm;
                    }
                    // EditForm mode is switched on only around ShowEditForm and then set back to
                    // Default, so normal cells keep in-place editing.
                    invoiceItemsGridView.OptionsBehavior.EditingMode = DevExpress.XtraGrid.Views.Grid.GridEditingMode.EditForm;
                    invoiceItemsGridView.CloseEditor(); // SHOW Edit Form DOESN'T WORK without this statement
                    invoiceItemsGridView.ShowEditForm();
                    invoiceItemsGridView.OptionsBehavior.EditingMode = DevExpress.XtraGrid.Views.Grid.GridEditingMode.Default;
                }
            };
            var img = DX.Helpers.ImageHelper.GetImageById("listbullets", DevExpress.Utils.Design.ImageSize.Size16x16, DevExpress.Utils.Design.ImageType.Colored);
            BtnOptions.Image = img;
            re_withextra = DX.Modules.CollectionView_UI<Invoice>.CreateButtonEdit(invoiceItemsGridView, new ButtonOptions[] { BtnOptions });
            BtnOptions.Image = DX.Helpers.ImageHelper.GetDisabledImage(img);
            re_withoutextra = DX.Modules.CollectionView_UI<Invoice>.CreateButtonEdit(invoiceItemsGridView, new ButtonOptions[] { BtnOptions });
            // Removing each handler before adding it keeps a single subscription.
            invoiceItemsGridView.CustomRowCellEdit -= InvoiceItemsGridView_CustomRowCellEdit;
            invoiceItemsGridView.CustomRowCellEdit += InvoiceItemsGridView_CustomRowCellEdit;
            invoiceItemsGridView.EditFormPrepared -= InvoiceItemsGridView_EditFormPrepared;
            invoiceItemsGridView.EditFormPrepared += InvoiceItemsGridView_EditFormPrepared;

        }

        /// <summary>
        /// Decides which sections of the item extra form are editable and hands those results, the
        /// row handle and the invoice to the form. Disabled metadata locks all three sections.
        /// Otherwise withheld is locked while apply_dtax is checked. Extra and stamp duty are both
        /// locked, with an error, when the voucher type lacks DTax or a myDATA invoice type. If
        /// neither applies, each is locked when a myDATA rule hides it.
        /// </summary>
        private void InvoiceItemsGridView_EditFormPrepared(object sender, DevExpress.XtraGrid.Views.Grid.EditFormPreparedEventArgs e)
        {
            var frm = invoiceItemsGridView.OptionsEditForm.CustomEditFormLayout as DaltaVio.Mod.Invoices.InvoiceItemExtra;
            frm.ParentForm.StartPosition = _Program.Global_StartPosition;
            if (frm is null)
                return;

            // The panel's parent XtraForm is the edit form; its FormClosed event is hooked at the
            // end.
            var ef = e.Panel.Parent as DevExpress.XtraEditors.XtraForm;
            var extraEditable = new tornevo.Core.API.Result<bool>();
            var stampDutyEditable = new tornevo.Core.API.Result<bool>();
            var withHeldEditable = new tornevo.Core.API.Result<bool>();
            if (Metadata.IsDisabled)
            {
                extraEditable.Object = false;
                withHeldEditable.Object = false;
                stampDutyEditable.Object = false;

            }
            else
            {
                extraEditable.Object = true;
                withHeldEditable.Object = true;
                stampDutyEditable.Object = true;
                if (apply_dtax.Checked)
                {
                    string msg = Resource1.ExtraAmountsForm_DisableWithheldCategoryFirst;
                    withHeldEditable.AddError(msg);
                    withHeldEditable.Object = false;

                }
                if (!ObjectLists.GetVoucherDetail(invoice_type).IncludesDTax || ObjectLists.GetVoucherDetail(invoice_type).MyDataInvoiceType is null)
                {
                    extraEditable.AddError(string.Format(tornevo.Core.API.Resource1.Common_FieldMustBeEmptyForThisInvoiceType, EntityRule.GetEntityCaption(true, EntityEnum.InvoiceItemWithheldAmount)));
                    extraEditable.Object = false;
                    stampDutyEditable.AddError(string.Format(tornevo.Core.API.Resource1.Common_FieldMustBeEmptyForThisInvoiceType, EntityRule.GetEntityCaption(true, EntityEnum.InvoiceItemStampDutyAmount)));
                    stampDutyEditable.Object = false;

                }
                else
                {
                    var noAllowedstampduty = AllowExtraAmountOnItem(Current_ORMObject, EntityEnum.InvoiceItemStampDutyAmount);
                    if (noAllowedstampduty is not null)
                    {
                        stampDutyEditable.Items.Add(noAllowedstampduty);
                        stampDutyEditable.Object = false;
                    }
                    var noAllowedExtraEditable = AllowExtraAmountOnItem(Current_ORMObject, EntityEnum.InvoiceItemWithheldAmount);
                    if (noAllowedExtraEditable is not null)
                    {
                        extraEditable.Items.Add(noAllowedExtraEditable);
                        extraEditable.Object = false;
                        // Extra amounts are reopened despite a hiding rule when lines already
                        // carry withheld or deductions above zero, stamp duty above zero while
                        // stamp duty is locked, or fees plus other taxes above zero. Example:
                        // withheld 0, deductions 0, stamp duty 5 with stamp duty locked makes the
                        // inner test false, so Object becomes true.
                        if (!((sum_lines_withheldamount <= decimal.Zero) && (sum_lines_deductionsamount <= decimal.Zero) && (sum_lines_stampdutyamount <= decimal.Zero || stampDutyEditable.Object))
                            || sum_lines_feesamount + sum_lines_othertaxesamount > decimal.Zero)
                        {
                            extraEditable.Object = true;
                        }
                    }
                }
            }
            if (frm is not null)
            {
                frm.RowHandle = e.RowHandle;
                frm.invoice = this.Current_ORMObject;
                // Sets TaxType on the object just taken from Current_ORMObject, using the form's
                // current invoice_taxtype.
                frm.invoice.TaxType = this.invoice_taxtype;
                frm.ExtraAmountsEditable = extraEditable;
                frm.WithheldAmountEditable = withHeldEditable;
                frm.StampDutyEditable = stampDutyEditable;
            }
            // Remove-then-add keeps one FormClosed handler, so each close recomputes once.
            ef.FormClosed -= EditForm_FormClosed;
            ef.FormClosed += EditForm_FormClosed;

        }

        /// <summary>
        /// Returns the rule's result item when the invoice is myDATA and its myDATA rule for the
        /// entity is RuleHidden. A null invoice, a non-myDATA invoice, no rule or any other
        /// condition gives null, which callers treat as allowed.
        /// </summary>
        private static tornevo.Core.API.ResultItem AllowExtraAmountOnItem(Invoice orminv, EntityEnum entity)
        {
            if (orminv is not null)
            {
                if (orminv.IsmyDATA())
                {
                    var rule = ObjectLists_MyData.GetEntityRule(orminv.InvoiceTypeMyData.Value, entity);
                    if (rule is not null)
                    {
                        if (rule.Condition == RuleEnum.RuleHidden)
                        {
                            return rule.GetResultItem();
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Totals are refreshed first, then column visibility is recalculated from the sum_lines_*
        /// and total_tax_extra fields.
        /// </summary>
        void EditForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            updateTotalAmount();
            UpdateExtraColumnsVisibility();
        }

        /// <summary>
        /// Shows the value-sign column when the voucher type allows negative lines; a missing
        /// invoice or voucher type counts as false. The CPV column is shown for B2G-valid invoices.
        /// For myDATA-1 invoices each extra-amount column appears only when its total is non-zero,
        /// and the extra and delete columns are then moved to the right of those columns.
        /// </summary>
        void UpdateExtraColumnsVisibility()
        {
            VoucherType vt = this.Current_ORMObject?.GetVoucherType();
            if (vt?.AllowsNegativeValuesInLines ?? false)
            {
                colinvt_valuesign.Visible = true;
            }
            else
            {
                colinvt_valuesign.Visible = false;
            }

            bool B2GValidVat = IsValidForB2G();
            colinvt_cpvcode.Visible = B2GValidVat;

            if (Current_ORMObject.SupportsmyDATA_1)
            {
                colinvt_withheldamount_final.Visible = sum_lines_withheldamount != decimal.Zero;
                colinvt_deductionsAmount.Visible = sum_lines_deductionsamount != decimal.Zero;
                colinvt_extraamount_final.Visible = sum_lines_othertaxesamount + sum_lines_feesamount + sum_lines_stampdutyamount != decimal.Zero;
                colinvt_extraamounttotalvat.Visible = total_tax_extra != decimal.Zero;
                // Hidden DevExpress columns have VisibleIndex -1. Example: indexes 4, 5, 6 and -1
                // give 6, so a visible extra column at index 3 moves to 7.
                var vidx = new int[] { colinvt_deductionsAmount.VisibleIndex, colinvt_withheldamount_final.VisibleIndex, colinvt_extraamount_final.VisibleIndex, colinvt_extraamounttotalvat.VisibleIndex }.Max();
                if (col_extra.Visible && (col_extra.VisibleIndex < vidx))
                    col_extra.VisibleIndex = vidx + 1;
                // The delete icon column is found by name and moved only when it is visible and
                // left of the extra column.
                var delete_icon = invoiceItemsGridView.Columns.FirstOrDefault(x => x.Name == "deleteicon");
                if (delete_icon is not null && delete_icon.Visible)
                    if (delete_icon.VisibleIndex < col_extra.VisibleIndex)
                    {
                        delete_icon.VisibleIndex = col_extra.VisibleIndex + 1;
                    }
            }


        }


        /// <summary>
        /// Picks the extra column's editor per row: the normal image when the row carries extra,
        /// deduction or withheld amounts, and the disabled-image editor otherwise. The new-item row
        /// keeps the column's default editor.
        /// </summary>
        void InvoiceItemsGridView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            if (e.Column == col_extra)
            {
                if (!invoiceItemsGridView.IsNewItemRow(e.RowHandle))
                {
                    DataRow r = invoiceItemsGridView.GetDataRow(e.RowHandle);
                    var hasExtrs = InvoiceItemHasExtra(r);
                    if (hasExtrs)
                    {
                        e.RepositoryItem = re_withextra;
                    }
                    else
                    {
                        e.RepositoryItem = re_withoutextra;
                    }
                }
            }
        }

        /// <summary>
        /// True when the row has an extra amount, a non-zero deductions amount or a withheld
        /// amount; a null row gives false. &amp;&amp; binds tighter than ||, so the deductions test
        /// forms one term.
        /// </summary>
        private bool InvoiceItemHasExtra(DataRow invt_dict)
        {
            if (invt_dict is not null)
            {
                var invoiceItem = new InvoiceItem(invt_dict);
                return invoiceItem.HasExtraAmount() || invoiceItem.DeductionsAmount.HasValue && invoiceItem.DeductionsAmount.Value != 0 || invoiceItem.HasWithheldAmount();
            }
            else
                return false;
        }



        /// <summary>
        /// Runs the More button's push action on a read-only grid by setting Editable to true
        /// around the call and back to false afterwards. Buttons whose Tag is not ButtonOptions, or
        /// whose caption differs, are ignored.
        /// </summary>
        private void OnClickMoreButton(DevExpress.XtraEditors.Controls.EditorButton button)
        {
            if (button is not null)
            {
                if (button.Tag is ButtonOptions btn)
                {
                    if (btn.Caption == "More")
                    {
                        bool editable = invoiceItemsGridView.OptionsBehavior.Editable;
                        if (!editable)
                            invoiceItemsGridView.OptionsBehavior.Editable = true;
                        btn.PushAction?.Invoke(btn);
                        if (!editable)
                            invoiceItemsGridView.OptionsBehavior.Editable = false;
                    }
                }
            }
        }



        /// <summary>
        /// Draws a green mark on the left of the POS status cell when it holds non-blank text;
        /// invalid and new-item rows are skipped.
        /// </summary>
        void pmethods_gridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (e.RowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle || e.RowHandle == DevExpress.XtraGrid.GridControl.NewItemRowHandle)
                return;
            if (e.Column == this.PaymentPosStatus)
            {
                if (e.CellValue is string status && !String.IsNullOrWhiteSpace(status))
                    DX.Helpers.CellDrawHelper.DoMarkOnLeft(e, pmethods_gridView, DX.Helpers.EditorHelper.ColorEnum.Green, true);
            }
        }


        /// <summary>
        /// Rejects the current payment row when its amount is missing or zero and the voucher type
        /// forbids empty items. It also rejects a row that has an int cash/bank value while its
        /// type is cash. Values are read from invoicePaymentsBindingSource.Current, not from e.Row.
        /// </summary>
        void pmethods_gridView_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {

            System.Data.DataRowView rv = invoicePaymentsBindingSource.Current as System.Data.DataRowView;
            if ((!(rv["ipay_amount"] is decimal) || (decimal)rv["ipay_amount"] == decimal.Zero) && VoucherType.AllowEmptyItems == AllowEmptyValuesEnum.NotPermitted)
            {
                e.Valid = false;
            }
            if (rv["ipay_cache_bank"] is int && rv["ipay_type"] is int && (int)rv["ipay_type"] == (int)PaymentMethodTypesEnum.PAYMENT_TYPE_CASH)
            {
                e.Valid = false;
            }
        }

        /// <summary>
        /// Suppresses the grid's default error handling and deletes the rejected row when its
        /// amount is missing or zero. A row rejected only by the cash/bank rule stays in the grid.
        /// </summary>
        void pmethods_gridView_InvalidRowException(object sender, DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventArgs e)
        {
            e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.Ignore;
            System.Data.DataRowView rv = invoicePaymentsBindingSource.Current as System.Data.DataRowView;
            if (rv is not null && ((!(rv["ipay_amount"] is decimal) || (decimal)rv["ipay_amount"] == decimal.Zero)))
            {
                var gv = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                gv.DeleteRow(e.RowHandle);
            }
        }



        /// <summary>
        /// Opens the lookup popup when the new value is null, DBNull or renders as empty text.
        /// </summary>
        void InvoiceForm_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            if (!(e.NewValue != DBNull.Value && e.NewValue != null) || e.NewValue.ToString() == "")
            {
                (sender as DevExpress.XtraEditors.GridLookUpEdit).ShowPopup();
            }
        }

        /// <summary>
        /// Clears earlier column errors, then requires item_code: without it the code column is
        /// focused, opened, marked mandatory and the row rejected. With an int code, VAT errors for
        /// the header tax type are set on the row without rejecting it. A missing or zero unit
        /// value rejects the row when the voucher type forbids empty items.
        /// </summary>
        void invoiceItemsGridView_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            var gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (gridView.HasColumnErrors)
                gridView.ClearColumnErrors();

            System.Data.DataRowView rv = invoiceItemsBindingSource.Current as System.Data.DataRowView;
            if (rv["item_code"] == null || rv["item_code"] == DBNull.Value)
            {
                gridView.FocusedColumn = colitem_code;
                gridView.ShowEditor();
                gridView.SetColumnError(colitem_code, Resource1.mandatory_field_is_empty);
                e.Valid = false;
            }
            else
            {
                if (rv["item_code"] is int itemCode)
                {
                    TaxTypeEnum taxType = invi_taxtypeLookUpEdit.EditValue is int id ? (TaxTypeEnum)id : TaxTypeEnum.Local;
                    var fpa_res = CheckFpaForCountry(itemCode, taxType);
                    if (fpa_res.Object is not null)
                    {
                        SetMisssingVATRateError(fpa_res, e.Row as DataRow);
                    }
                }
                if ((!(rv["invt_uvalue"] is decimal) || (decimal)rv["invt_uvalue"] == decimal.Zero) && VoucherType.AllowEmptyItems == AllowEmptyValuesEnum.NotPermitted)
                {
                    e.Valid = false;
                    gridView.SetColumnError(gridView.Columns["invt_uvalue"], Resource1.EMPTY_PRICES_NOT_ALLOWD_ITEMS);
                }
            }
            rv["invt_quantity"] = 0;
        }

        /// <summary>
        /// Ignore mode drops the grid's default error prompt, leaving the column errors set in
        /// ValidateRow as the feedback.
        /// </summary>
        void invoiceItemsGridView_InvalidRowException(object sender, DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventArgs e)
        {
            e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.Ignore;
        }

        void InvoiceForm_Validating(object sender, CancelEventArgs e)
        {
            SendKeys.Send("{DOWN}"); // To prevent bug of not registering the last changes
        }
        /// <summary>
        /// Returns the item_code of itemsBindingSource's current row, or -1 when no current
        /// DataRowView exists; the cast requires item_code to hold an int.
        /// </summary>
        int GetDefaultItemCode()
        {
            if (!(itemsBindingSource.Current is System.Data.DataRowView))
                return -1;
            int code = (int)(itemsBindingSource.Current as System.Data.DataRowView)["item_code"];
            return code;
        }

        /// <summary>
        /// Closing the lookup with no value accepts the default item code instead, which is -1 when
        /// no item row is current.
        /// </summary>
        void InvoiceForm_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
        {

            if (e.Value == null || e.Value == DBNull.Value)
            {
                e.Value = GetDefaultItemCode();
                e.AcceptValue = true;
            }
        }

        /// <summary>
        /// Enter, Tab, Right or Left on a closed lookup with no value or empty text opens its popup
        /// and swallows the key. Escape on the new-item row cancels that row's pending edit. Other
        /// keys pass through unchanged.
        /// </summary>
        void ColumnEdit_KeyDown(object sender, KeyEventArgs e)
        {

            if ((e.KeyCode == Keys.Enter
                || e.KeyCode == Keys.Tab
                || e.KeyCode == Keys.Right
                || e.KeyCode == Keys.Left)
                &&
                sender is DevExpress.XtraEditors.GridLookUpEdit l
                &&
                (l.EditValue == null || l.EditValue == DBNull.Value || l.Text == "")
                && !l.IsPopupOpen
                )
            {
                (sender as DevExpress.XtraEditors.GridLookUpEdit).ShowPopup();
                e.Handled = true;
            }
            else
                if (e.KeyCode == Keys.Escape && invoiceItemsGridView?.FocusedRowHandle == DevExpress.XtraGrid.GridControl.NewItemRowHandle)
            {
                invoiceItemsGridView.CancelUpdateCurrentRow();
                e.Handled = true;
            }
        }
    }
}
