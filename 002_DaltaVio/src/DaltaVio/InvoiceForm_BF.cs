/*
 * Fills in tax data for invoice item rows and recalculates the invoice's totals whenever lines or
 * payments change, as part of an invoice editing form. When an item is chosen, SelectFPAForItem
 * picks a VAT rate for the invoice's tax type, flags a missing rate on the row, and copies
 * exemption and extra-tax categories from the item into cells that are still empty. Grid events
 * seed new item and payment rows with defaults and negative temporary keys, and cell edits call
 * updateTotalAmount or updatePayments. updateTotalAmount prices every item row, groups net and VAT
 * by rate code, and writes the totals into the form's editors and, on request, into the invoice
 * row. The payment amount default reads those editors, so it depends on totals already being
 * current.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection.Emit;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;

namespace DaltaVio
{
    public partial class InvoiceForm : MyUserControlInvoice
    {
        /// <summary>
        /// Sets the line's rate in invt_tax from the invoice tax type and the rate object found for
        /// the item (rate is passed through to the lookup). It then sets or clears exemption data
        /// and copies the item's extra-tax categories into cells that do not already hold an int.
        /// </summary>
        private void SelectFPAForItem(GridView view, DataRow row, int item_code, decimal? rate = null)
        {
            decimal fpavalue = 0;
            // try default values
            var item = GetORMItem(item_code);
            // find fpa by rate
            // check if this invoice is sell or purchase to find correct taxtype
            TaxTypeEnum taxtype = invoice_taxtype > 0 ? (TaxTypeEnum)invoice_taxtype : TaxTypeEnum.Basic;
            // The result carries both the rate object and whether the lookup finished, and the row
            // error is set from it before the zero-rate fallback replaces a null object.
            var r_fpa = CheckFpaForCountry(item_code, taxtype, rate);
            SetMisssingVATRateError(r_fpa, row);
            var fpa = r_fpa.Object ?? PersistentData.ObjectLists.GetZeroVATRate();      // an item without a VAT rate: 0%
            // check if normal or reduced
            if (taxtype == TaxTypeEnum.Basic)
            {
                // normal
                fpavalue = fpa.RateValue;
            }
            else if (taxtype == TaxTypeEnum.VatExemptionCat4 || taxtype == TaxTypeEnum.VatExemption10v2)
            {
                // Both exemption tax types force a zero rate, whatever the rate object holds.
                fpavalue = 0;
            }
            else
            {
                // Every tax type other than Basic and the two exemptions uses the reduced rate.
                fpavalue = fpa.ReducedRateValue;
            }
            // The rate is written before the country test, so it is set even when the line is then
            // marked exempt.
            row["invt_tax"] = fpavalue;
            // A rate tied to a country other than the owner's marks the line exempt, and
            // invt_novat195 is set to 1 even when no configured category is found. A null
            // CountryCode counts as domestic.
            if (fpa.CountryCode != null && fpa.CountryCode != OwnerCountry)
            {
                // vat exempt
                var vatexemptcat = ((alneria.ORM.Model.OptionsBase)_Configuration.options).GetItemValue(OptItems.InvoiceItemsVATCountry_VatExemption_default);
                // If the configured value is not in the exemption list, the row's existing
                // category is left unchanged.
                LOVValue_MyData vatExemptCat195 = PersistentData.ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.VatExemption, vatexemptcat);
                if (vatExemptCat195 != null)
                    row["invt_vatexemptioncategory"] = vatExemptCat195?.ORMCode;
                row["invt_novat195"] = 1;

            }
            else if (fpavalue != 0 || taxtype == TaxTypeEnum.VatExemption10v2)
            {
                // A line with a nonzero rate, or any VatExemption10v2 line, keeps no exemption
                // category, so one already held as int is cleared.
                if (row["invt_vatexemptioncategory"] is int)
                    row["invt_vatexemptioncategory"] = DBNull.Value;
            }
            else if (taxtype != TaxTypeEnum.VatExemption10v2 && fpavalue == 0 && !(row["invt_vatexemptioncategory"] is int))
            {
                // default vat exemption when fpavalue = 0
                int? defvatexemptcat = item.VatExemptionCode;
                // The item's own exemption code wins. The configured default is used only when the
                // item has none, and if neither exists the cell stays empty. The branch runs only
                // while the cell holds no int, so a category chosen by hand is kept.
                if (!defvatexemptcat.HasValue)
                    defvatexemptcat = Configuration.options.GetItemValueInt(OptItems.InvoiceItemsVatExemptionCategory);
                if (defvatexemptcat.HasValue)
                    row["invt_vatexemptioncategory"] = defvatexemptcat.Value;
            }

            // check additional taxes
            // stamp duty
            if (item.StampDutyPercentCategoryCode != null && !(row["invt_stampdutypercentcategory"] is int))
            {
                // Each of the four extra-tax blocks follows the same rule. The category is copied
                // only when the item has one and the row cell holds no int. The amount is copied
                // only when it is positive, so an item amount of 0 leaves the row's amount
                // untouched.
                row["invt_stampdutypercentcategory"] = item.StampDutyPercentCategoryCode.Value;
                if (item.StampDutyAmount.HasValue && item.StampDutyAmount.Value > 0)
                    row["invt_stampdutyamount"] = item.StampDutyAmount.Value;
            }
            // other taxes
            if (item.OtherTaxesPercentCategoryCode != null && !(row["invt_othertaxespercentcategory"] is int))
            {
                row["invt_othertaxespercentcategory"] = item.OtherTaxesPercentCategoryCode.Value;
                if (item.OtherTaxesAmount.HasValue && item.OtherTaxesAmount.Value > 0)
                    row["invt_othertaxesamount"] = item.OtherTaxesAmount.Value;
            }
            // withheld
            if (item.WithheldPercentCategoryCode != null && !(row["invt_withheldpercentcategory"] is int))
            {
                row["invt_withheldpercentcategory"] = item.WithheldPercentCategoryCode.Value;
                if (item.WithheldAmount.HasValue && item.WithheldAmount.Value > 0)
                    row["invt_withheldamount"] = item.WithheldAmount.Value;
            }
            // fees
            if (item.FeesPercentCategoryCode != null && !(row["invt_feespercentcategory"] is int))
            {
                row["invt_feespercentcategory"] = item.FeesPercentCategoryCode.Value;
                if (item.FeesAmount.HasValue && item.FeesAmount.Value > 0)
                    row["invt_feesamount"] = item.FeesAmount.Value;
            }
        }

        /// <summary>
        /// Shows the lookup's first error on invt_tax when a rate object came back but the lookup
        /// is not finished, and clears the error when it finished. With a null object or null row
        /// nothing changes, so an earlier error stays on the row.
        /// </summary>
        void SetMisssingVATRateError(Result<FPA> r_fpa, DataRow row)
        {
            if (r_fpa.Object != null && row != null)
            {
                if (!r_fpa.Finished)
                {               
                    row.SetColumnError("invt_tax", r_fpa.GetFirstError.Message);
                }
                else
                    row.SetColumnError("invt_tax", null); //reset error
            }
        }

        /// <summary>
        /// Seeds a row the user is adding to the item grid, links it to the current invoice, and
        /// refreshes the totals.
        /// </summary>
        private void invoiceItems_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
            DataRow newrow = invoiceItemsGridView.GetDataRow(e.RowHandle);

            // New rows get a negative temporary key, so they cannot clash with stored positive
            // codes (a hash code may itself be negative: its sign bit is dropped first).
            if (newrow["invt_code"] is int code && code > 0)
                newrow["invt_code"] = -(newrow.GetHashCode() & int.MaxValue);

            // invt_quantity starts at 0 while invt_quantity_dec defaults to 1 unless it already
            // holds a nonzero decimal. The decimal column is the one updateTotalAmount prices and
            // sums.
            newrow["invt_quantity"] = 0;
            if (!(newrow["invt_quantity_dec"] is decimal dec) || dec == 0)
                newrow["invt_quantity_dec"] = 1;

            // Links the new line to the invoice currently bound in invbs.
            newrow["invi_code"] = invbs.GetDataRowValue<int>("invi_code");
            newrowhandle = e.RowHandle;
            newrow["invt_visible"] = 1;

            // SetWithheldCategoryItems runs only when the invoice-level withheld category editor
            // holds an int. Null or any other value skips it.
            int? withheldcategory = tle_withheldcategory.EditValue is int i ? i : default(int?);
            if (withheldcategory.HasValue)
                SetWithheldCategoryItems();

            // Recomputes totals so the new line's defaults are reflected at once.
            updateTotalAmount();
        }

        /// <summary>
        /// Seeds a new payment row with a temporary key, empty number, default type and, for
        /// item-based vouchers, the amount still unpaid.
        /// </summary>
        private void invoicePayments_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
            // A null VoucherType makes this false, so the type then defaults to cash.
            bool isENDO = VoucherType?.VTCommon == VoucherTypeCommon.EntolaDapanis;
            DataRow newrow = pmethods_gridView.GetDataRow(e.RowHandle);

            // Uses the same negative temporary key scheme as item rows.
            if (newrow["ipay_code"] is int code && code > 0)
                newrow["ipay_code"] = -(newrow.GetHashCode() & int.MaxValue);

            // Any non-string number, such as DBNull, becomes an empty string.
            if (!(newrow["ipay_number"] is string))
                newrow["ipay_number"] = string.Empty;

            // The type is set only when the cell is DBNull, so a type already present is kept.
            if (newrow["ipay_type"] is DBNull)
                if (isENDO)
                    newrow["ipay_type"] = (int)PaymentMethodTypesEnum.PAYMENT_TYPE_ONCREDIT;
                else
                    newrow["ipay_type"] = (int)PaymentMethodTypesEnum.PAYMENT_TYPE_CASH;

            newrow["ipay_visible"] = 1;
            newrow["ipay_card_notranche"] = 0;
            newrow["invi_code"] = invbs.GetDataRowValue<int>("invi_code");
            newrowhandle_payments = e.RowHandle;

            updatePayments();
            // set focus to real value - percent o default value

            if (PersistentData.ObjectLists.GetVoucherDetail(invoice_type).MainGrid == VoucherGrids.Items)
            {
                // The amount offered is what remains unpaid and is never negative. With 100 to pay
                // and 30 in total_payments_amount it is 70, and with 120 already paid it is 0.
                decimal totalToPayFromForm = GetTotalAmountToPayFromForm();
                (sender as GridView).SetFocusedRowCellValue("ipay_amount", Math.Max(0, totalToPayFromForm - total_payments_amount));
            }
            updatePayments();
        }

        /// <summary>
        /// Returns the customer total when both editors hold decimals that differ, and otherwise
        /// the invoice total. For example, a customer total of 95 against 100 returns 95. In the
        /// fallback, the invoice total editor must hold a decimal, or the unboxing throws.
        /// </summary>
        decimal GetTotalAmountToPayFromForm()
        {
            if (te_totalafterdtax_customer.EditValue is decimal &&
                invi_totalafterdtaxTextEdit.EditValue is decimal &&
                (decimal)te_totalafterdtax_customer.EditValue != (decimal)invi_totalafterdtaxTextEdit.EditValue)
            {
                //consider withheld for customer
                return (decimal)te_totalafterdtax_customer.EditValue;

            }
            else
            {
                return (decimal)invi_totalafterdtaxTextEdit.EditValue;
            }
        }

        private void gridView1_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Only these item columns trigger a recalculation. Edits to any other column leave the
            // totals as they are.
            if ((e.Column.FieldName == "invt_quantity_dec" || e.Column.FieldName == "invt_uvalue" || e.Column.FieldName == "invt_tax" || e.Column.FieldName == "invt_discount" || e.Column.FieldName == "invt_total") || e.Column.FieldName == "invt_recordtype")
            {
                // A new quantity, price, rate or discount prices the line again; a total typed in is kept.
                if (e.Column.FieldName != "invt_total" && e.Column.FieldName != "invt_recordtype" && invoiceItemsGridView.GetDataRow(e.RowHandle) is DataRow line)
                    line["invt_total"] = 0;
                updateTotalAmount();
            }
        }

        /// <summary>
        /// Recomputes payments when an amount changes, and removes a new row whose amount was
        /// cleared.
        /// </summary>
        private void pmethods_gridView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (e.Column.FieldName == "ipay_amount")
            {
                // A cleared amount on a row with a negative handle deletes that row before
                // payments are recomputed.
                if (e.Value == DBNull.Value && e.RowHandle < 0)
                {
                    ((DataRowView)pmethods_gridView.GetRow(e.RowHandle)).Delete();
                }

                updatePayments();
            }
        }

        /// <summary>
        /// Absorbs any exception from the full calculation, including the one raised when
        /// Current_ORMObject is null, so event handlers can call it before an invoice is loaded.
        /// </summary>
        void updateTotalAmount()
        {
            try
            {
                updateTotalAmount(false);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Recomputes every total and writes it to the editors. With changeinvoicedatarow it also
        /// writes total, discount, net, tax and after-deduction amounts into the invoice data row.
        /// </summary>
        void updateTotalAmount(bool changeinvoicedatarow)
        {
            // The exception is raised before any field or editor is touched.
            if (Current_ORMObject == null) throw new Exception();

            // These shared sums are reset on each run so values never accumulate across calls.
            total = 0;
            decimal total_afterdtax = 0;
            decimal total_discount = 0;
            decimal total_tax = 0;
            sum_lines_withheldamount = 0;
            sum_lines_withheldamountforcustomer = 0;
            sum_lines_feesamount = 0;
            sum_lines_othertaxesamount = 0;
            sum_lines_stampdutyamount = 0;
            sum_lines_stampdutyamountforcustomer = 0;
            sum_lines_deductionsamount = 0;
            sum_lines_deductionsamountforcustomer = 0;
            // The invoice's VAT country, falling back to the owner country, selects the rate codes
            // that lines are grouped under.
            int countryCode = Current_ORMObject?.VATCountryCode ?? OwnerCountry;

            var invoiceEdit = new InvoiceEditVersion(Current_ORMObject);

            // Stored totals are used only for a final invoice that is either not manual or is
            // final-manual. Every other invoice, including a final manual one that is not
            // final-manual, is recalculated from its lines.
            if (!(Current_ORMObject != null && (!Current_ORMObject.Manual || Current_ORMObject.IsFinalManual) && Current_ORMObject.IsFinal))
            {
                // update totals I imposes only, no aade as it depends on supplier/customer fpa
                rfpa_credit = new Dictionary<bool, Dictionary<int, T_TaxCredit>>(); // invoice & credit
                rfpa_credit[true] = new Dictionary<int, T_TaxCredit>();
                rfpa_credit[false] = new Dictionary<int, T_TaxCredit>();

                rfpa_credit_extra = new Dictionary<bool, Dictionary<int, T_TaxCredit>>();
                rfpa_credit_extra[true] = new Dictionary<int, T_TaxCredit>();
                rfpa_credit_extra[false] = new Dictionary<int, T_TaxCredit>();

                totalquantity = 0;

                for (int ri = 0; ri < invoiceItemsBindingSource.List.Count; ri++)
                {
                    // The tax type is refreshed from the editor. If the editor holds no int, the
                    // previous value is kept.
                    if (invi_taxtypeLookUpEdit.EditValue is int)
                    {
                        invoice_taxtype = (int)invi_taxtypeLookUpEdit.EditValue;
                    }

                    // Entries that are not DataRowView are skipped.
                    if (!(invoiceItemsBindingSource.List[ri] is DataRowView dv))
                        continue;

                    // DBNull values are replaced with zero in the row itself, so the casts below
                    // and InvoiceItem always read numbers.
                    if (dv["invt_discount"] == DBNull.Value)
                        dv["invt_discount"] = 0.0m;
                    if (dv["invt_quantity_dec"] == DBNull.Value)
                        dv["invt_quantity_dec"] = (decimal)0;
                    if (dv["invt_uvalue"] == DBNull.Value)
                        dv["invt_uvalue"] = (decimal)0;
                    if (dv["invt_tax"] == DBNull.Value)
                        dv["invt_tax"] = (decimal)0;

                    InvoiceItem item = new InvoiceItem(dv.Row);

                    // Calculates in place on the item, and the results are read back from its
                    // properties below.
                    InvoiceItems.CalculateTotalAmount(item);

                    // For lines using a tax category, the computed other-tax amount and category
                    // are copied back into the row.
                    if (item.UseTaxCategory)
                    {
                        dv["invt_othertaxesamount"] = item.OtherTaxesAmount;
                        dv["invt_othertaxespercentcategory"] = item.OtherTaxesPercentCategoryCode;
                    }
                    // A null final amount counts as zero in every sum.
                    sum_lines_withheldamount += item.WithheldAmountFinal ?? 0;
                    sum_lines_withheldamountforcustomer += item.WithheldAmountFinalForCustomer ?? 0;

                    sum_lines_feesamount += item.FeesAmountFinal ?? 0;
                    sum_lines_othertaxesamount += item.OtherTaxesAmountFinal ?? 0;

                    sum_lines_stampdutyamount += item.StampDutyAmountFinal ?? 0;
                    sum_lines_stampdutyamountforcustomer += item.StampDutyAmountFinalForCustomer ?? 0;
                    sum_lines_deductionsamount += item.DeductionsAmountFinal ?? 0;
                    sum_lines_deductionsamountforcustomer += item.DeductionsAmountForCustomer ?? 0;

                    totalquantity += (decimal)dv["invt_quantity_dec"];

                    decimal net = item.Net;
                    dv["invt_net"] = net;
                    // The discount is rebuilt from row values and rounded per line. For example,
                    // unit value 10, quantity 3 and discount 5 give 1.50.
                    total_discount += invoiceEdit.AmountRounding((decimal)dv["invt_uvalue"] * (decimal)dv["invt_quantity_dec"] * (decimal)dv["invt_discount"] / 100M);
                    total_afterdtax += net;
                    decimal tax = item.VatAmount;
                    decimal t = item.Total; // could be different for client pays or not
                    decimal fpavalue = (decimal)dv["invt_tax"];
                    // A line with a negative rate still adds to net and to its row total but joins
                    // no bucket, so its VAT is left out of total_tax.
                    if (fpavalue >= 0)
                    {
                        // 19/13 only for prepayments
                        bool prepayment = invoice_taxtype == (int)TaxTypeEnum.Prepayment;
                        // Lines that map to the same code share one bucket.
                        int fcode = Configuration2.data.GetFpaCode(countryCode, fpavalue, prepayment);
                        if (!rfpa_credit[prepayment].ContainsKey(fcode))
                            rfpa_credit[prepayment].Add(fcode, new T_TaxCredit(VatAmountKind.VAT, fcode, prepayment, fpavalue));
                        rfpa_credit[prepayment][fcode].NetAmount += net;
                        rfpa_credit[prepayment][fcode].FPAAmount += tax;

                        // Extra amounts and their VAT go into parallel buckets under the same
                        // code.
                        if (!rfpa_credit_extra[prepayment].ContainsKey(fcode))
                            rfpa_credit_extra[prepayment].Add(fcode, new T_TaxCredit(VatAmountKind.ExtraAmountVAT, fcode, prepayment, fpavalue));
                        rfpa_credit_extra[prepayment][fcode].NetAmount += item.ExtraAmountTotalWithTax;
                        rfpa_credit_extra[prepayment][fcode].FPAAmount += item.ExtraAmountTotalVat;
                    }
                    dv["invt_total"] = t;
                }

                //Gets the adjusted value
                if (Invoices.AdjustVatTotalAmount)
                    foreach (bool prepayment in new[] { true, false })
                        foreach (var dr in rfpa_credit[prepayment])
                        {
                            // When this setting is on, each rate bucket's VAT becomes the rounded
                            // rate times its summed net whenever that differs from the rounded sum
                            // of per-line VAT, so line rounding cannot drift. Extra-amount buckets
                            // are not adjusted.
                            if ((invoiceEdit.AmountRounding(dr.Value.FPAValue * dr.Value.NetAmount) != invoiceEdit.AmountRounding(dr.Value.FPAAmount)))
                            {
                                dr.Value.FPAAmount = invoiceEdit.AmountRounding(dr.Value.FPAValue * dr.Value.NetAmount);
                            }
                        }
                
                // Total VAT comes only from the buckets, after any adjustment.
                total_tax =
                    rfpa_credit[true].Sum(x => x.Value.FPAAmount) +
                    rfpa_credit[false].Sum(x => x.Value.FPAAmount);
                total_tax_extra = rfpa_credit_extra[true].Sum(x => x.Value.FPAAmount)
                    + rfpa_credit_extra[false].Sum(x => x.Value.FPAAmount);

                total = total_tax + total_afterdtax;
            }
            else
            {
                // Stored totals replace the line calculation, and line rows are not rewritten.
                total = Current_ORMObject.TotalBeforeDtax;
                total_afterdtax = Current_ORMObject.TotalNet;
                total_discount = Current_ORMObject.TotalDiscount;
                total_tax = Current_ORMObject.TotalTax;
                total_tax_extra = Current_ORMObject.TotalExtraTax;

                sum_lines_withheldamount = Current_ORMObject.TotalWithheldAmount;
                sum_lines_withheldamountforcustomer = Current_ORMObject.TotalWithheldAmountForCustomer;
                sum_lines_feesamount = Current_ORMObject.TotalFeesAmount;
                sum_lines_othertaxesamount = Current_ORMObject.TotalOtherTaxesAmount;
                sum_lines_stampdutyamount = Current_ORMObject.TotalStampDutyAmount;
                sum_lines_stampdutyamountforcustomer = Current_ORMObject.TotalStampDutyAmountForCustomer;
                sum_lines_deductionsamount = Current_ORMObject.TotalDeductionsAmount;
                sum_lines_deductionsamountforcustomer = Current_ORMObject.TotalDeductionsAmountForCustomer;
            }

            total_before_discountTextEdit.EditValue = total_discount + total_afterdtax;
            total_discountTextEdit.EditValue = total_discount;
            // With manual tax checked, the typed tax replaces the computed one. The manual net
            // check works the same way, and in both cases total is rebuilt as net plus tax,
            // replacing the value set above.
            if (!totaltax_manualCheckEdit.Checked)
            {
                total_taxTextEdit.EditValue = total_tax;
            }
            else
            {
                total_tax = (decimal)total_taxTextEdit.EditValue;
            }
            if (!net_manualCheckEdit.Checked)
            {
                net_totalTextEdit.EditValue = total_afterdtax;
                total = total_afterdtax + total_tax;
            }
            else
            {
                total = (decimal)net_totalTextEdit.EditValue + total_tax;
            }

            // Only vouchers whose main grid is Items show the computed total. Otherwise, including
            // when no voucher detail exists, the typed invoice total wins.
            if (PersistentData.ObjectLists.GetVoucherDetail(invoice_type) != null && PersistentData.ObjectLists.GetVoucherDetail(invoice_type).MainGrid == VoucherGrids.Items)
                invi_totalTextEdit.EditValue = total;
            else
                total = (decimal)invi_totalTextEdit.EditValue;

            // Net and tax are read from the editors, so manual values are what gets stored.
            if (changeinvoicedatarow)
            {
                invbs.GetDataRow()["invi_total"] = total;
                invbs.GetDataRow()["invi_totaldiscount"] = total_discount;
                invbs.GetDataRow()["invi_net"] = (decimal)net_totalTextEdit.EditValue;
                invbs.GetDataRow()["invi_totaltax"] = (decimal)total_taxTextEdit.EditValue;
            }

            // Without SupportsmyDATA_1, only a percentage deduction applies. For example, net
            // 1000, tax 240 and a 20 percent rate give a deduction of 200 and 1040 payable. An
            // unchecked apply_dtax makes the deduction 0.
            if (!Current_ORMObject.SupportsmyDATA_1)
            {
                // 1st version
                decimal amount_deduct = invoiceEdit.AmountRounding(total_afterdtax * (apply_dtax.Checked ? (decimal)invi_dtaxSpinEdit.EditValue : 0m) / 100m);
                invi_dtax_amountTextEdit.EditValue = amount_deduct;
                te_totalextraamounts.EditValue = (decimal)0;
                te_totalextraamounts_vat.EditValue = (decimal)0;
                te_totaldeductionsamount.EditValue = (decimal)0;
                invi_totalafterdtaxTextEdit.EditValue = total - amount_deduct;
                te_totalafterdtax_customer.EditValue = total - amount_deduct;

                if (changeinvoicedatarow)
                {
                    invoicesBindingSource.GetDataRow()["invi_totalafterdtax"] = total - amount_deduct;
                }
            }
            else
            {
                // 2nd version
                decimal totalextraamounts = sum_lines_othertaxesamount + sum_lines_feesamount + sum_lines_stampdutyamount;
                // Payable equals total minus withheld and deductions, plus extras and extra VAT.
                // For example, total 1240, withheld 200 and stamp duty 10 give 1050.
                te_totalextraamounts.EditValue = totalextraamounts;
                te_totalextraamounts_vat.EditValue = total_tax_extra;
                invi_dtax_amountTextEdit.EditValue = sum_lines_withheldamount;

                te_totaldeductionsamount.EditValue = sum_lines_deductionsamount;
                invi_totalafterdtaxTextEdit.EditValue = total - sum_lines_withheldamount - sum_lines_deductionsamount + totalextraamounts + total_tax_extra;
                decimal totalextraamounts_forcustomer = sum_lines_othertaxesamount + sum_lines_feesamount + sum_lines_stampdutyamountforcustomer;
                // The customer figure uses the customer amounts and subtracts the stamp-duty gap
                // again. With the same values, customer withheld 200 and customer stamp duty 0, it
                // is 1240 − 200 + 0 − 10 = 1030.
                te_totalafterdtax_customer.EditValue = total - sum_lines_withheldamountforcustomer - sum_lines_deductionsamountforcustomer + totalextraamounts_forcustomer - (totalextraamounts - totalextraamounts_forcustomer) + total_tax_extra;

                if (changeinvoicedatarow)
                {
                    invoicesBindingSource.GetDataRow()["invi_totalafterdtax"] = total - sum_lines_withheldamount - sum_lines_deductionsamount + totalextraamounts + total_tax_extra;
                }
            }
            // Runs last, once every total editor holds its new value.
            HideEmptyEditors();
        }
    }

}
