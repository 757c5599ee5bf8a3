/*
 * Handles the invoice form's editor events. When the customer editor validates, it syncs the tax
 * type, the retail-customer state, the debt field's visibility and the bound ORM object, then
 * recomputes item taxes. Tax type changes pass a changing handler, which can veto them through
 * CheckInvoiceTaxType, and then a changed handler, which stores invoice_taxtype and refreshes the
 * items. Other handlers copy bill-to and ship-to text into both editors and the invbs data row,
 * limit which grid cells can be edited, switch between manual and machine numbering, and show or
 * hide withholding editors depending on SupportsmyDATA_1.
 */
using DaltaVio.DX;
using DaltaVio.DX.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.Customization;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using tornevo.Core;
using tornevo.Core.API;
using static tornevo.Core.Configuration;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType;

namespace DaltaVio {
  public partial class InvoiceForm : MyUserControlInvoice, IUCExtension, System.ComponentModel.ISupportInitializeNotification, System.ComponentModel.ISupportInitialize {
    /// <summary>
    /// Runs only when the form is already marked modified and the editor holds an int key. A
    /// customer not found among the lookup's rows ends the method with nothing changed.
    /// </summary>
    void CustomerEditorValidating() {
      if (Metadata.IsModified == ModifiedEnum.MODIFIED_YES) {
        if (this.cust_codeGridLookup.EditValue != System.DBNull.Value && this.cust_codeGridLookup.EditValue != null && this.cust_codeGridLookup.EditValue is int) {
          tornevo.Core.ORM.Model.Customer customersFK = this.cust_codeGridLookup.Properties.GetRowByKeyValue(this.cust_codeGridLookup.EditValue) as tornevo.Core.ORM.Model.Customer;
          if (customersFK == null) return;
          // The customer's TaxType is cast to int so it can be compared with the tax lookup's int
          // key.
          int tax_customer = (int)customersFK.TaxType;
          if (VoucherType != null && VoucherType.MainGrid == tornevo.Core.ORM.Model.VoucherGrids.BasicFormMainGrid) {
            if ((VoucherType.MakeShowFPAAnalysis || VoucherType.UseFPAButDontMakeFPAAnalysis)) {
              if (invi_taxtypeLookUpEdit.EditValue != System.DBNull.Value) {
                if (tax_customer != ((int)invi_taxtypeLookUpEdit.EditValue)) {
                  // Only a real customer change overwrites the tax type, so a tax type the user
                  // picked survives re-validation of the same customer. It is still revalidated
                  // below.
                  if (cust_codeGridLookup.OldEditValue != cust_codeGridLookup.EditValue) {
                    // TaxTypeExists keeps the editor from being given a key that has no row in the
                    // tax lookup.
                    if (TaxTypeExists(tax_customer)) invi_taxtypeLookUpEdit.EditValue = tax_customer;
                  }
                  // Setting IsModified makes DoValidate run the tax editor's validation even when
                  // its value stayed the same. For example, a customer with tax 1 and an editor
                  // holding 2 are still checked when the customer did not change.
                  invi_taxtypeLookUpEdit.IsModified = true;
                  invi_taxtypeLookUpEdit.DoValidate();
                }
              }
            }
          }
          if (cust_codeGridLookup.EditValue is int) {
            if (customersFK != null) {
              // Internal customers are treated as the retail customer; every other customer sets
              // None.
              SpecialCustomer = customersFK.Internal ? SpecialCustomers.RetailCustomer : SpecialCustomers.None;
            }
          }
          foreach (DevExpress.XtraEditors.Controls.EditorButton btn in cust_codeGridLookup.Properties.Buttons) {
            // Only buttons tagged "editbutton" are touched, which leaves the retail customer's
            // record closed to editing from here.
            if (btn.Tag != null && btn.Tag.ToString() == "editbutton") btn.Enabled = SpecialCustomer != SpecialCustomers.RetailCustomer;
          }
          // Retail customers hide the debt field. Otherwise its visibility follows the voucher
          // type's ShowCustomer flag.
          if (SpecialCustomer == SpecialCustomers.RetailCustomer) {
            MetaData.Visible(layoutControl1, customerDebtTextEdit, false);
          } else if (SpecialCustomer == SpecialCustomers.None) {
            var vt = ObjectLists.GetVoucherType(invoice_type);
            MetaData.Visible(layoutControl1, customerDebtTextEdit, vt.ShowCustomer);
          }
          // The customer code is set and the customer reloaded on the ORM object before
          // UpdateTaxForItems and the grid refresh run, so those run with the new customer in
          // place.
          Current_ORMObject.CustomerCode = customersFK.Code;
          Current_ORMObject.LoadCustomer(false);
          UpdateTaxForItems();
          invoiceItemsGridControl.Refresh();
        }
      }
    }

    /// <summary>
    /// Looks the type up by key in the tax lookup's data source and reports whether a row exists.
    /// </summary>
    bool TaxTypeExists(int taxtype) {
      return invi_taxtypeLookUpEdit.Properties.GetDataSourceRowByKeyValue(taxtype) != null;
    }

    /// <summary>
    /// Builds the dispatch countries to suggest: the owner's country, then the customer's dispatch
    /// and main countries when set. Repeats do no harm because the list only feeds a Contains test.
    /// Nothing is done while the dispatch country item is hidden with Never.
    /// </summary>
    void UpdateDispatchCountriesList() {
      if (layoutControl1.GetItemByControl(lue_cntr_code_dispatch).Visibility == LayoutVisibility.Never) return;
      List<int> countries = new List<int>();
      countries.Add(OwnerCountry);
      // The customer record is read only when the ORM object has a CustomerCountry.
      if (Current_ORMObject != null && Current_ORMObject.CustomerCountry != null) {
        var customer = (tornevo.Core.ORM.Model.Customer)Current_ORMObject?.CustomerFK;
        if (customer != null) {
          if (customer.DispatchCountryCode.HasValue) countries.Add(customer.DispatchCountryCode.Value);
          if (customer.CountryCode.HasValue) countries.Add(customer.CountryCode.Value);
        }
      }
      int[] suggested_countries = countries.ToArray();
      // Passes a predicate that matches the codes gathered above.
      DX.Controls.CountryEditor.UpdateData(lue_cntr_code_dispatch, x => suggested_countries.Contains(x.Code));
    }

    /// <summary>
    /// Writes the customer's trimmed FullAddress both to the bill-to editor and to the invi_billto
    /// column of the invbs row. If no customer matches, both get an empty string.
    /// </summary>
    void FillBillTo() {
      var l = cust_codeGridLookup.Properties.GetRowByKeyValue(cust_codeGridLookup.EditValue) as tornevo.Core.ORM.Model.Customer;

      var billto = l?.FullAddress ?? "";
      invi_billtoTextEdit.EditValue = billto.Trim();
      invbs.GetDataRow()["invi_billto"] = billto.Trim();
    }
    /// <summary>
    /// Finds the customer by code in customersBindingSource's list, so the customer editor must
    /// hold an int. The dispatch country becomes the customer's DispatchCountryCode, or null, on
    /// both the editor and the ORM object, and any error on that editor is cleared. Ship-to text
    /// comes from FullShippingAddress, as in FillBillTo.
    /// </summary>
    void ShipTo() {
      var row = (customersBindingSource.DataSource as List<tornevo.Core.ORM.Model.Individual>).FirstOrDefault(x => x.Code == ((int)cust_codeGridLookup.EditValue));

      int? countryCode = ((tornevo.Core.ORM.Model.Customer)row)?.DispatchCountryCode ?? default(int?);
      // The suggestion list is rebuilt before the value is assigned, so it already includes the
      // customer's countries when the editor receives one.
      UpdateDispatchCountriesList();
      lue_cntr_code_dispatch.EditValue = countryCode;
      if (Current_ORMObject != null) Current_ORMObject.DispatchCountryCode = countryCode;

      Metadata.SetError(lue_cntr_code_dispatch, null, ErrorType.None);

      var l = cust_codeGridLookup.Properties.GetRowByKeyValue(cust_codeGridLookup.EditValue) as tornevo.Core.ORM.Model.Customer;

      var shipto = l?.FullShippingAddress ?? "";
      invi_shiptoTextEdit.EditValue = shipto.Trim();
      invbs.GetDataRow()["invi_shipto"] = shipto.Trim();
    }

    void invi_taxtypeLookUpEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) {
      // While modification tracking is disabled, every change is accepted without checks and
      // nothing is marked modified.
      if (Metadata.IsModified == ModifiedEnum.MODIFIED_DISABLED) {
        e.Cancel = false;
        return;
      }
      // Setting a tax type for the first time from DBNull (or the still empty editor, as a saved
      // invoice's row binds) is always accepted. Later changes need CheckInvoiceTaxType to agree
      // and then mark the form modified.
      if (e.OldValue == null || e.OldValue == ((object)System.DBNull.Value)) {
        e.Cancel = false;
      } else {
        // When CheckInvoiceTaxType returns false, the change is cancelled and the editor keeps the
        // old tax type.
        if (e.NewValue != e.OldValue) if (CheckInvoiceTaxType(e.NewValue, e.OldValue)) {
            e.Cancel = false;
            Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
          } else {
            e.Cancel = true;
          }
      }
    }
    /// <summary>
    /// Runs after a change has been accepted. The second test also catches an editor whose value
    /// equals its old one while invoice_taxtype still holds something else. invoice_taxtype is
    /// updated only for an int value; item taxes are recomputed and the grid repainted either way.
    /// </summary>
    void invi_taxtypeLookUpEdit_EditValueChanged(object sender, EventArgs e) {
      var trans = sender as LookUpEdit;
      int? newvalue = trans.EditValue as int?;
      int? oldvalue = trans.OldEditValue as int?;

      if (newvalue != oldvalue || newvalue != invoice_taxtype) {
        if (invi_taxtypeLookUpEdit.EditValue is int) invoice_taxtype = ((int)invi_taxtypeLookUpEdit.EditValue);
        UpdateTaxForItems();
        invoiceItemsGridControl.Refresh();
      }

    }

    /// <summary>
    /// True when the item exists in ObjectLists.Items and has a TaxCategoryCode. An unknown code
    /// gives false.
    /// </summary>
    bool ItemIsTaxCategory(int item_code) {
      var itemTaxCategory = ObjectLists.Items.FirstOrDefault(x => x.Code == item_code)?.TaxCategoryCode;
      return itemTaxCategory.HasValue;
    }

    /// <summary>
    /// Blocks editing of unit value, total and discount on rows whose item has a tax category.
    /// Other columns, and rows without an int item_code, stay editable.
    /// </summary>
    void invoiceitems_gridView_ShowningEditor(object sender, CancelEventArgs e) {
      var grid = sender as DevExpress.XtraGrid.Views.Grid.GridView;

      if (grid.FocusedColumn.FieldName == "invt_uvalue" ||
          grid.FocusedColumn.FieldName == "invt_total" ||
          grid.FocusedColumn.FieldName == "invt_discount") {
        object itemValue = grid.GetFocusedRowCellValue("item_code");
        if (itemValue is int && ItemIsTaxCategory((int)itemValue)) {
          e.Cancel = true;
        }
      }
    }

    /// <summary>
    /// Marking the event handled skips the editor's own parsing of the typed value.
    /// </summary>
    void repositoryItem_invt_desc_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e) {
      e.Handled = true;
    }

    /// <summary>
    /// Commits the edited payment row before updatePayments reads the payments.
    /// </summary>
    void popupContainerEdit1_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e) {
      var finished_update = pmethods_gridView.UpdateCurrentRow();
      updatePayments();
    }

    /// <summary>
    /// Posts the active cell editor's value to the grid before the popup closes, so the Closed
    /// handler commits it.
    /// </summary>
    void pmethodsanalysisTextEdit_QueryCloseUp(object sender, System.ComponentModel.CancelEventArgs e) {
      pmethods_gridView.PostEditor();
    }

    /// <summary>
    /// Depending on ipay_type, cancels editing of fields that do not apply and resets them. Type 1
    /// blocks tranches, number, bank and date; types 2 and 16 block only tranches; type 4 blocks
    /// tranches, date and number; type 3 blocks date and number. The type column itself is always
    /// editable, and other types change nothing.
    /// </summary>
    void pmethods_gridView_ShowningEditor(object sender, CancelEventArgs e) {
      var grid = sender as DevExpress.XtraGrid.Views.Grid.GridView;
      var data_row = grid.GetFocusedDataRow();

      if (grid.FocusedColumn.FieldName == "ipay_type") return;

      if (data_row != null) {
        if ((int)grid.GetFocusedRowCellValue("ipay_type") == 1) {
          if (grid.FocusedColumn.FieldName == "ipay_card_notranche" ||
              grid.FocusedColumn.FieldName == "ipay_number" ||
              grid.FocusedColumn.FieldName == "ipay_cache_bank" ||
              grid.FocusedColumn.FieldName == "ipay_cache_date") {
            e.Cancel = true;
          }
          // These resets run whenever an editor opens on the row, not only for blocked columns. On
          // a type 1 row, opening any other cell clears bank, tranches, date and number.
          if (grid.GetFocusedRowCellValue("ipay_cache_bank") != null) grid.SetFocusedRowCellValue("ipay_cache_bank", null);
          if ((int)grid.GetFocusedRowCellValue("ipay_card_notranche") != 0) grid.SetFocusedRowCellValue("ipay_card_notranche", 0);
          if (grid.GetFocusedRowCellValue("ipay_cache_date") != null) grid.SetFocusedRowCellValue("ipay_cache_date", null);
          if (grid.GetFocusedRowCellValue("ipay_number").ToString() != "") grid.SetFocusedRowCellValue("ipay_number", "");

        } else if ((int)grid.GetFocusedRowCellValue("ipay_type") == 2 || (int)grid.GetFocusedRowCellValue("ipay_type") == 16) {
          if (grid.FocusedColumn.FieldName == "ipay_card_notranche") {
            e.Cancel = true;
          }
          if ((int)grid.GetFocusedRowCellValue("ipay_card_notranche") != 0) grid.SetFocusedRowCellValue("ipay_card_notranche", 0);

        } else if ((int)grid.GetFocusedRowCellValue("ipay_type") == 4) {
          if (grid.FocusedColumn.FieldName == "ipay_card_notranche" ||
            grid.FocusedColumn.FieldName == "ipay_cache_date" ||
            grid.FocusedColumn.FieldName == "ipay_number") {
            e.Cancel = true;
          }
          if ((int)grid.GetFocusedRowCellValue("ipay_card_notranche") != 0) grid.SetFocusedRowCellValue("ipay_card_notranche", 0);
          if (grid.GetFocusedRowCellValue("ipay_cache_date") != null) grid.SetFocusedRowCellValue("ipay_cache_date", null);
          if (grid.GetFocusedRowCellValue("ipay_number").ToString() != "") grid.SetFocusedRowCellValue("ipay_number", "");

        } else if ((int)grid.GetFocusedRowCellValue("ipay_type") == 3) {
          if (grid.FocusedColumn.FieldName == "ipay_cache_date" ||
            grid.FocusedColumn.FieldName == "ipay_number") {
            e.Cancel = true;
          }
          if (grid.GetFocusedRowCellValue("ipay_cache_date") != null) grid.SetFocusedRowCellValue("ipay_cache_date", null);
          if (grid.GetFocusedRowCellValue("ipay_number").ToString() != "") grid.SetFocusedRowCellValue("ipay_number", "");
        }
      }
    }

    /// <summary>
    /// For the machinable choice, sets invi_manual to 0, writes next_intcode to the row and editor,
    /// disables the editor and locks the totals. Otherwise it sets invi_manual to 1 and allows
    /// manual totals only on BasicFormMainGrid vouchers. Toolbar state is rechecked in every case,
    /// even while tracking is disabled.
    /// </summary>
    void invi_manualTextEdit_SelectedIndexChanged(object sender, EventArgs e) {
      if (Metadata.IsModified != ModifiedEnum.MODIFIED_DISABLED) {
        if (invi_manualTextEdit.EditValue.ToString() == Resource1.Machinable_Invoice) {
          invbs.GetDataRow()["invi_manual"] = 0;
          invbs.GetDataRow()["invi_intcode"] = next_intcode;
          invi_intcodeTextEdit.EditValue = next_intcode;
          Metadata.DisableControl(invi_intcodeTextEdit);
          EnableManualEditOnTotals(false);
        } else {
          invbs.GetDataRow()["invi_manual"] = 1;

          var curr_intcode = invbs.GetDataRowValue<string>("invi_intcode");
          // An existing manual code other than "*" is kept as is. Null or "*" is cleared and the
          // editor enabled so a code can be typed.
          if (curr_intcode == null || curr_intcode == "*") {
            invi_intcodeTextEdit.Text = "";
            invi_intcodeTextEdit.EditValue = "";
            Metadata.EnableControl(invi_intcodeTextEdit);
            invbs.GetDataRow()["invi_intcode"] = "";
          }
          if (ObjectLists.GetVoucherDetail(invoice_type).MainGrid == tornevo.Core.ORM.Model.VoucherGrids.BasicFormMainGrid) EnableManualEditOnTotals(true);
          else EnableManualEditOnTotals(false);
        }
      }
      Metadata.CheckAllToolStripIfEnabled();
    }

    /// <summary>
    /// Trims the entered code. On machine-numbered invoices (invi_manual false) the code must end
    /// with "*". "A12" fails validation, gets the error text and is replaced with next_intcode,
    /// while "A*" passes and its error is cleared. Manual invoices skip the check.
    /// </summary>
    void invi_intcodeTextEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
      (sender as TextEdit).EditValue = (sender as TextEdit).EditValue.ToString().Trim();

      if (invbs.GetDataRowValue<bool>("invi_manual") == false) {
        if (invi_intcodeTextEdit.EditValue.ToString().EndsWith("*") == false) {
          e.Cancel = true;
          invi_intcodeTextEdit.ErrorText = tornevo.Core.API.Resource1.Item_INTCODE_MUST_END_WITH_ASTERISK;
          invi_intcodeTextEdit.EditValue = next_intcode;
        } else {
          Metadata.SetError(invi_intcodeTextEdit, null, ErrorType.None);
        }
      }
    }

    /// <summary>
    /// Only switching the option on is checked, and not at all while ignoredtaxchecks is set. An
    /// error from AllowExtraAmountOnItem is shown and cancels the change; otherwise the user must
    /// confirm the warning, and answering No cancels.
    /// </summary>
    void apply_dtax_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) {
      if (ignoredtaxchecks) return;

      if ((e.NewValue is bool) && (bool)e.NewValue) {
        var err = AllowExtraAmountOnItem(Current_ORMObject, tornevo.Core.ORM.Model.myDATA.EntityEnum.Invoice);
        if (err != null) {
          tornevo.Core.Configuration.Out.ShowError(err.Message);
          e.Cancel = true;
        } else {
          if (tornevo.Core.Configuration.Out.ShowWarning(Resource1.InvoiceForm_ConfirmGlobalWithheldCategory) == tornevo.Core.OutResult.No) {
            e.Cancel = true;
          }
        }
      }
    }

    /// <summary>
    /// Turning the option off hides the rate and category editors, zeros invi_dtax in both editor
    /// and row, and clears WithheldCategory. Turning it on shows the amount and total-after
    /// editors, then the rate editor or the category editor depending on SupportsmyDATA_1.
    /// </summary>
    void apply_dtax_CheckedChanged(object sender, EventArgs e) {
      if (apply_dtax.Checked == false) {
        MetaData.Hide(layoutControl1, invi_dtaxSpinEdit);
        MetaData.Hide(layoutControl1, tle_withheldcategory);
        invi_dtaxSpinEdit.EditValue = 0;
        tle_withheldcategory.EditValue = null;
        invbs.GetDataRow()["invi_dtax"] = 0;

        Current_ORMObject.WithheldCategory = null;
      } else {
        MetaData.Visible(layoutControl1, invi_dtax_amountTextEdit);
        MetaData.Visible(layoutControl1, invi_totalafterdtaxTextEdit);

        if (Current_ORMObject.SupportsmyDATA_1 == false) {
          MetaData.Visible(layoutControl1, invi_dtaxSpinEdit);
          MetaData.Visible(layoutControl1, tle_withheldcategory, false, false);

          // A positive rate already on the row is kept. Otherwise opt_dtax fills both the editor
          // and the row.
          if (invbs.GetDataRowValue<decimal>("invi_dtax") > 0) {
            invi_dtaxSpinEdit.EditValue = invbs.GetDataRowValue<decimal>("invi_dtax");
          } else {
            invi_dtaxSpinEdit.EditValue = opt_dtax;
            invbs.GetDataRow()["invi_dtax"] = opt_dtax;
          }
        } else {
          MetaData.Visible(layoutControl1, invi_dtaxSpinEdit, false, false);
          MetaData.Visible(layoutControl1, tle_withheldcategory);

          // A positive category already on the ORM object is kept. Otherwise opt_withheldcategory
          // is written to both the editor and the object.
          if (Current_ORMObject != null && Current_ORMObject.WithheldCategory.HasValue && Current_ORMObject.WithheldCategory.Value > 0) {
            tle_withheldcategory.EditValue = Current_ORMObject.WithheldCategory.Value;
          } else {
            tle_withheldcategory.EditValue = opt_withheldcategory;
            Current_ORMObject.WithheldCategory = opt_withheldcategory;
          }
        }
      }

      // Because && binds tighter than ||, totals are recalculated only when the default for the
      // mode in use is nonzero: opt_dtax without SupportsmyDATA_1, opt_withheldcategory with it.
      // Only then are the extra columns updated and the form marked modified.
      if (Current_ORMObject.SupportsmyDATA_1 == false && opt_dtax != 0 || Current_ORMObject.SupportsmyDATA_1 && opt_withheldcategory != 0) {
        updateTotalAmount();
        this.UpdateExtraColumnsVisibility();
        Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
      }
    }

    /// <summary>
    /// At the STEP_INVOICES_FINAL flow step, the Record button and quick link are disabled.
    /// Afterwards the button stays enabled only if it was already enabled and its methodenabled
    /// check also allows it.
    /// </summary>
    public void isdisabledevent(object sender, EventArgs e) {
      var RecordButton = Metadata.GetFormButton("Record");

      if (flst_code == tornevo.Core.Configuration2.data.FlowSteps.GetKeyFromValue(nameof(STEP_INVOICES_FINAL))) {
        if (RecordButton != null) RecordButton.Enabled = false;

        DevExpress.XtraNavBar.NavBarItem RecordQuickLink = Metadata.GetQuickLink("Record");
        if (RecordQuickLink != null) RecordQuickLink.Enabled = false;
      }

      if (RecordButton != null) RecordButton.Enabled = RecordButton.Enabled && Metadata.GetButtonByBarItem(RecordButton).methodenabled(RecordButton);
    }

    string Language { get; set; }
  }
}
