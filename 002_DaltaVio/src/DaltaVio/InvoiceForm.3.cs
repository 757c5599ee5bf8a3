/*
 * Manages an invoice editing control: manual overrides of the net and tax totals, display text for
 * the customer lookup and grid, reactions to row deletes and outside data changes, and the save
 * path. SaveAll validates the form, copies editor values into the bound header row and then into
 * Current_ORMObject, recomputes payments and totals, and sends the invoice to Invoices.Edit before
 * reloading. The manual-total handlers call updateTotalAmount, and they are attached only while
 * EnableManualEditOnTotals(true) is in effect. Helper methods prompt for missing VAT exemption
 * categories, create third-party series and fill the deviation radio group.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using DaltaVio.DX.Controls;
using DaltaVio.DX.Controls.DXLayout;
using DaltaVio.DX.Helpers;
using DaltaVio.Mod.Invoices;
using DevExpress.MailClient.Win;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Utils;
using DevExpress.XtraPdfViewer;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.SimplifiedHTML;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using static tornevo.Core.Configuration;

namespace DaltaVio
{
    public partial class InvoiceForm : MyUserControlInvoice, IUCExtension
    {
        private void EnableManualEditOnTotals(bool enable)
        {
            // True when the voucher type's main grid is the items grid. It is passed to
            // MetaData.Visible for the tax checkbox and for both checkboxes when hiding.
            bool LowerHasSeries = ObjectLists.GetVoucherDetail(invoice_type).MainGrid == VoucherGrids.Items;

            // Do not allow MANUAL total edit if this is a myDATA invoice 
            if (Current_ORMObject?.IsmyDATA() == true) enable = false;

            if (enable)
            {
                MetaData.Visible(layoutControl1, totaltax_manualCheckEdit, true, LowerHasSeries);
                MetaData.Visible(layoutControl1, net_manualCheckEdit, true, true);

                net_manualCheckEdit.CheckedChanged += net_manualCheckEdit_CheckedChanged;
                totaltax_manualCheckEdit.CheckedChanged += totaltax_manualCheckEdit_CheckedChanged;

                net_totalTextEdit.Validated += net_totalTextEdit_Validated;
                total_taxTextEdit.Validated += total_taxTextEdit_Validated;

                // The handlers ignore sender and args, so calling them with nulls applies the
                // current checked state: an unchecked box recomputes the totals and disables its
                // editor, and a checked box enables it.
                net_manualCheckEdit_CheckedChanged(null, null);
                totaltax_manualCheckEdit_CheckedChanged(null, null);
            }
            else
            {
                // Unchecking happens while the handlers are still attached, so a box that was
                // checked fires CheckedChanged once more, recomputes the totals and disables its
                // editor before the handlers are removed.
                net_manualCheckEdit.Checked = false;
                totaltax_manualCheckEdit.Checked = false;

                net_manualCheckEdit.CheckedChanged -= net_manualCheckEdit_CheckedChanged;
                totaltax_manualCheckEdit.CheckedChanged -= totaltax_manualCheckEdit_CheckedChanged;

                net_totalTextEdit.Validated -= net_totalTextEdit_Validated;
                total_taxTextEdit.Validated -= total_taxTextEdit_Validated;

                MetaData.Visible(layoutControl1, totaltax_manualCheckEdit, false, LowerHasSeries);
                MetaData.Visible(layoutControl1, net_manualCheckEdit, false, LowerHasSeries);
            }
        }
        
        /// <summary>
        /// Builds the lookup's text from the selected Individual as parts joined by " | ": the full
        /// name, then the VAT number, then a status tag, then a B2G tag. A customer with a number
        /// and B2G validity shows as "name | number | B2G". The text stays empty when the value is
        /// not an int or no row is selected.
        /// </summary>
        private void Properties_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            string displayText = "";

            if (e.Value is int && cust_codeGridLookup.GetSelectedDataRow() is Individual row)
            {
                var list = new List<string>() { row.FullName };
                // The VAT number is left out when it is blank, when the customer is a private
                // individual, or when it equals the nine-zero literal.
                if (!string.IsNullOrWhiteSpace(row.GreekAFMOrVatin) && !row.IsPrivateIndividual && row.GreekAFMOrVatin != "000000000")
                    list.Add(row.GreekAFMOrVatin);

                // The deactivated or former status tag is added only while the invoice is not at
                // the final step.
                if (flst_code != STEP_INVOICES_FINAL)
                {
                    var gsis = row.StatusByGsis;
                    if (gsis == CustomerStatusEnum.Deactivated || gsis == CustomerStatusEnum.Former)
                        list.Add($" [{Translations.S(nameof(CustomerStatusEnum) + gsis)}]");
                }

                var isb2g = row.IsValidForB2G();
                if (isb2g) list.Add("B2G".EmphasizeText("@Warning") ?? "");
                displayText = list.ToText(" | ");
            }
            e.DisplayText = displayText;
        }

        /// <summary>
        /// The row is resolved through the view's row handle for the list source index. Rows that
        /// are not Individual keep their default text.
        /// </summary>
        private void View_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            var row = view.GetRow(view.GetRowHandle(e.ListSourceRowIndex)) as Individual;
            if (row == null) return;

            // For the internal customer, every column except FullName is blanked.
            if (row.Code == Data.InternalCustomer.Code && e.Column.FieldName != nameof(Individual.FullName))
            {
                // akyro to ID
                e.DisplayText = "";
            }
            else if (e.Column.FieldName == nameof(Individual.AFM))
            {
                // The display text is HTML markup, with the prefix in bold before the number.
                e.DisplayText = $"<b>{row.VatinPrefix}</b> - {row.AFM}";
            }
            else if (e.Column.FieldName == nameof(Individual.CustomerType))
            {
                // Only these three customer types are mapped to resource strings. Any other value
                // keeps the grid's default text.
                switch (row.CustomerType)
                {
                    case CustomerTypeEnum.Corporate:
                        e.DisplayText = tornevo.Core.API.Resource1.Customer_iscompany;
                        break;
                    case CustomerTypeEnum.Individual_Corporate:
                        e.DisplayText = tornevo.Core.API.Resource1.Customer_isindividual_corporate;
                        break;
                    case CustomerTypeEnum.Individual_Private:
                        e.DisplayText = tornevo.Core.API.Resource1.Customer_isindividual_private;
                        break;
                }
            }
        }

        /// <summary>
        /// Attached only while manual editing is enabled, so leaving the tax field recomputes the
        /// totals from the typed value.
        /// </summary>
        private void total_taxTextEdit_Validated(object sender, EventArgs e)
        {
            updateTotalAmount(false);
        }

        private void net_totalTextEdit_Validated(object sender, EventArgs e)
        {
            updateTotalAmount(false);
        }

        /// <summary>
        /// Unchecking recomputes the totals before the editor is disabled. Checking only enables
        /// the editor, so the shown value stays as the starting point for the manual entry.
        /// </summary>
        private void totaltax_manualCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (!totaltax_manualCheckEdit.Checked)
                updateTotalAmount(false);

            if (totaltax_manualCheckEdit.Checked)
                Metadata.EnableControl(total_taxTextEdit);
            else
                Metadata.DisableControl(total_taxTextEdit);
        }

        private void net_manualCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (!net_manualCheckEdit.Checked)
                updateTotalAmount(false);

            if (net_manualCheckEdit.Checked)
                Metadata.EnableControl(net_totalTextEdit);
            else
                Metadata.DisableControl(net_totalTextEdit);
        }

        private void OpenNewCustomer_Ribbon(object sender, EventArgs args)
        {
            // Puts the application into its loading state around the dialog and restores the
            // application and cursor afterwards.
            Out.LoadingApp();
            OpenNewCustomer(null);
            Out.RestoreApp();
            Out.RestoreCursor();
        }

        private void OpenNewItem_Ribbon(object sender, EventArgs args)
        {
            Out.LoadingApp();
            // The sender is passed only when it is a GridLookUpEdit, and null otherwise.
            OpenNewItem(sender as GridLookUpEdit);
            Out.RestoreApp();
            Out.RestoreCursor();
        }

        /// <summary>
        /// Any delete marks the form modified. Then the sender is matched to a grid, either as a
        /// child control or as a view: the payment grid is checked first and recalculates payments,
        /// and the items grid recalculates totals. Deletes from other senders only set the modified
        /// flag.
        /// </summary>
        private void Metadata_RowDelete(object sender, Result result)
        {
            if (Metadata.IsModified != ModifiedEnum.MODIFIED_YES)
                Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);

            // recalculate the payments when deleting a row in the payment methods grid
            if (sender is Control c && c.Parent == pmethodsGridControl
                || sender is DevExpress.XtraGrid.Views.Grid.GridView v && v.GridControl == pmethodsGridControl)
            {
                updatePayments();
            }
            // recalculate the total amount
            else if (sender is Control c1 && c1.Parent == invoiceItemsGridControl
                || sender is DevExpress.XtraGrid.Views.Grid.GridView v1 && v1.GridControl == invoiceItemsGridControl)
            {
                updateTotalAmount();
            }
        }

        private void Metadata_OnDataChanged(object sender, DataChangedArgs dc)
        {
            // Only changes raised by other sources count. A changed customer, or an added or
            // changed item, flags the module's data sources for refresh. Customer additions and
            // deletions are ignored.
            if (!Metadata.Equals(sender) && dc.TableName == "Customers" && dc.Action == DataRowAction.Change)
            {
                BaseModule.UpdateDatasources = true;
            }
            else if (!Metadata.Equals(sender) && dc.TableName == "Items" && (dc.Action == DataRowAction.Add || dc.Action == DataRowAction.Change))
            {
                BaseModule.UpdateDatasources = true;
            }
        }

        private void TitleChanged(object sender, EventArgs e)
        {
            // The title is rebuilt from the voucher type, series and internal code. It stays
            // unchanged when there is no row or invi_type is not an int.
            var dr = invbs.GetDataRow();
            if (dr != null && dr["invi_type"] is int type)
            {
                var seriesName = Current_ORMObject != null ? Current_ORMObject.Series : default;
                Title = ObjectLists.GetVoucherType(type).GetInvoiceShortPreview(null, seriesName, dr["invi_intcode"].ToString());
            }
        }

        public override bool SaveAll()
        {
            // A final-status invoice is never saved here, and the call reports success.
            if (IsFinalStatus)
                return true;

            Out.WaitCursor();
            pmethodsanalysisTextEdit.ClosePopup();

            // Forces validation of the focused editor so its Validated handlers, such as the
            // manual total recompute, run before the values are read.
            Validate();

            // Payment-method vouchers only check the payment grid for column errors. Every other
            // type first checks VAT rates and stops the save with a column error on invt_tax if
            // any are missing.
            var voucherType = VoucherType.MainGrid;
            if (voucherType == VoucherGrids.PaymentMethods)
            {
                Metadata.SetError(pmethodsGridControl, pmethods_gridView.HasColumnErrors ? "Error" : null);
            }
            else
            {
                var completevatloadresult = ValidateMissingVATRates(false);
                if (!completevatloadresult.Finished)
                {
                    // emfanizo xeiristiko minima laathos
                    invoiceItemsGridView.SetColumnError(invoiceItemsGridView.Columns["invt_tax"], completevatloadresult.GetFirstError.Message);

                    return false;
                }

                Metadata.SetError(pmethodsanalysisTextEdit, pmethods_gridView.HasColumnErrors ? "Error" : null);
                Metadata.SetError(invoiceItemsGridControl, invoiceItemsGridView.HasColumnErrors ? "Error" : null);
            }

            // Emfanisi error kapou simvainei kapoio lathos kai den mporei na ginei to validation
            Metadata.Validate();
            // Reset here so the flag becomes true only when this save's Edit call fails.
            ErrorDialogOpened = false;

            var dr = invbs.GetDataRow();

            dr["invi_issales"] = (Activity == ActivityEnum.Sales) ? 1 : 0;

            // default myfcategory
            if (dr["invi_myfcategory"] is DBNull)
                dr["invi_myfcategory"] = 0;

            // A manual value is stored only while its checkbox is checked. Otherwise DBNull is
            // written, so the column is null whenever no override is active.
            if (net_manualCheckEdit.Checked)
            {
                dr["invi_net_manual"] = net_totalTextEdit.EditValue;
            }
            else
            {
                dr["invi_net_manual"] = DBNull.Value;
            }

            if (totaltax_manualCheckEdit.Checked)
            {
                dr["invi_totaltax_manual"] = total_taxTextEdit.EditValue;
            }
            else
            {
                dr["invi_totaltax_manual"] = DBNull.Value;
            }

            // Commits pending item edits, applies the special table fields for the selected code,
            // zeroes invi_opt_cust_version_id and ends the header edit before anything is built
            // from the row.
            if (Metadata.IsReadyToSave)
            {
                invoiceItemsBindingSource.EndEdit();
                Conn_UI.UseSpecialTableFields(invbs, SelectedCode);
                invbs.GetDataRow()["invi_opt_cust_version_id"] = 0;
                invbs.EndEdit();
            }

            // The ORM object is rebuilt and sent only when the form is both ready and modified.
            // Otherwise the method just restores the cursor.
            if (Metadata.IsReadyToSave && Metadata.IsModified == ModifiedEnum.MODIFIED_YES)
            {
                // Its result is not checked, so the save continues whatever the user answered.
                HandleMissingVATExemptionInItems();

                // get new invoice object
                Current_ORMObject.Assign(GetORMInvoiceFromCurrentForm(shouldLoadRelationships: true, shouldLoadAutogeneratedRelationships: true, recalculateItems: true), overwriteWithDefaultTypeValue: false, shouldEvaluateReferences: true);
                Current_ORMObject.AppVersion = Configuration.PublishVersion;

                // The lookups below store null whenever their EditValue is not an int, for example
                // null or DBNull when nothing is chosen.
                if (lue_shippingpurpose.EditValue is int shippingpurpose)
                    Current_ORMObject.ShippingPurpose = shippingpurpose;
                else
                    Current_ORMObject.ShippingPurpose = null;

                if (od_reverseDeliveryNote.EditValue is int revDelNotePurpose)
                    Current_ORMObject.ReverseDeliveryNotePurpose = revDelNotePurpose;
                else
                    Current_ORMObject.ReverseDeliveryNotePurpose = null;

                // null ofcourse because of hidden
                if (!ce_isDeliveryNote.IsHidden())
                    Current_ORMObject.IsNotDeliveryNote = !ce_isDeliveryNote.Checked;

                if (lue_series.EditValue is int seriesCode)
                    Current_ORMObject.VoucherTypeSeriesCode = seriesCode;
                else
                    Current_ORMObject.VoucherTypeSeriesCode = null;

                if (lue_cntr_code_dispatch.EditValue is int dispatchCountry)
                    Current_ORMObject.DispatchCountryCode = dispatchCountry;
                else
                    Current_ORMObject.DispatchCountryCode = null;

                // The VAT country lookup is used only for eligible invoices. An ineligible invoice
                // or an empty lookup falls back to OwnerCountry.
                if (Current_ORMObject.OtherCountryVAT_IsEligible)
                {
                    if (lue_countryvat.EditValue is int countryvat)
                        Current_ORMObject.VATCountryCode = countryvat;
                    else
                        Current_ORMObject.VATCountryCode = OwnerCountry;
                }
                else
                    Current_ORMObject.VATCountryCode = OwnerCountry;

                // The withheld category is written only when the invoice supports it. Otherwise
                // the value from Assign is kept.
                if (Current_ORMObject.SupportsmyDATA_1)
                {
                    Current_ORMObject.WithheldCategory = tle_withheldcategory.EditValue is int tcat ? (int?)tcat : null;
                }

                var time1 = TimeSpan.Zero;

                // The time editor can yield a DateTime or a TimeSpan. Only the time of day is
                // used, added to the date part of the invoice date, so 14:30 gives the invoice's
                // day at 14:30. An empty editor gives midnight.
                if (timeEdit1.EditValue is DateTime dt1)
                {
                    time1 = dt1.TimeOfDay;
                }
                else if (timeEdit1.EditValue is TimeSpan ts1)
                {
                    time1 = ts1;
                }
                else
                {
                    time1 = TimeSpan.Zero;
                }
                
                Current_ORMObject.SignDate = Current_ORMObject.Date.Date.Add(time1);

                // Unlike SignDate, an empty delivery time editor clears DeliveryTime to null.
                if (timeEdit2.EditValue is DateTime dt)
                {
                    TimeSpan time = dt.TimeOfDay;
                    Current_ORMObject.DeliveryTime = Current_ORMObject.Date.Date.Add(time);
                }
                else if (timeEdit2.EditValue is TimeSpan ts)
                {
                    Current_ORMObject.DeliveryTime = Current_ORMObject.Date.Date.Add(ts);
                }
                else
                {
                    Current_ORMObject.DeliveryTime = null;
                }

                // Null or DBNull notes become an empty string, and trailing whitespace is trimmed.
                Current_ORMObject.invi_notes = ((invi_notesTextEdit.EditValue != null && !(invi_notesTextEdit.EditValue is DBNull)) ? $"{invi_notesTextEdit.EditValue}" : "").TrimEnd();

                // Payments and totals are recomputed after the form values are copied, so the
                // object sent to Edit carries current amounts.
                updatePayments();

                updateTotalAmount(true); // force
                

                Save_DispatchDate();

                bool changed = false;
                Result result = null;

                // The provider carries CurrentVersion along with the invoice. A result that is
                // unfinished but Handled does not stop the save, and the form still reloads.
                result = tornevo.Core.API.Invoices.Edit(new Provider<Invoice>(Current_ORMObject, CurrentVersion), false);
                if (!result.Finished && !result.Handled)
                {
                    ErrorDialogOpened = true;
                    Metadata.Validate(result);

                    return false;
                }

                // The modified state is read before ReloadData so the reload cannot change what is
                // recorded.
                if (Metadata.IsModified == ModifiedEnum.MODIFIED_YES)
                    changed = true;

                // Setting SelectedCode to the saved invoice's code makes ReloadData load that
                // record.
                Metadata.SelectedCode = Current_ORMObject.Code;
                ReloadData();

                // βάλε αυτό έπειτα από το refresh που κάνει η reloaddata
                if (changed)
                {
                    Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_SAVED);
                }

                if (Metadata.ReturnType == MetaData.CLOSEONOK)
                {
                    // it will exit
                    return false;
                }

                return true;
            }

            Out.RestoreCursor();

            if (Metadata.ReturnType == MetaData.CLOSEONOK)
            {
                // it will exit
                return false;
            }

            return true;
        }

        ///Checks for wrong vat and vat exemption and asks the user if he wants to re-set them for the whole document if so
        private Result<int> HandleMissingVATExemptionInItems()
        {
            Result<int> r = new();
            if (Current_ORMObject != null && Current_ORMObject.IsmyDATA())
            {
                r = SetMissingVatExemptionItems();
                if (r.Finished && r.Object > 0)
                {
                    var myfcat = PromptUserForVatExemptionValue();
                    if (myfcat is int i)
                    {
                        r = SetMissingVatExemptionItems(i, false);
                        if (!r.Finished)
                        {
                            Out.ShowDialog(r.GetFirstError);
                            return r;
                        }
                        // The success message is shown only when at least one item was changed,
                        // with the count inserted into the message.
                        if (r.Object > 0)
                            Out.ShowSuccess(string.Format(Resource1.InvoiceForm_VATExemption_MissingChanged, r.Object));
                        return r;
                    }
                }
                return r;
            }
            return r;
        }

        /// Asks the user for the VAT exemption category to set on the items that miss one.
        private int? PromptUserForVatExemptionValue()
        {
            // The editor's width is capped at 350, and a height of 0 leaves the height unlimited.
            // A category is returned only when the user answers Yes with an int selected. No,
            // Cancel or an empty editor give null.
            var control = DXLookup.CreateMyDataListEditor(MyDataListTypesEnum.VatExemption);
            control.MaximumSize = new System.Drawing.Size(350, 0);
            var result = Out.ShowDialog(Resource1.InvoiceForm_VATExemption_Missing + CommonAPI.NEWLINE + CommonAPI.NEWLINE + Resource1.InvoiceForm_VATExemption_ConfirmSetMissing + CommonAPI.NEWLINE, null, OutChoices.YesNoCancel, DialogType.Question, true, uccontrol: new object[] { control }); ;
            if (result == OutResult.Yes)
            {
                if (control.EditValue is int i)
                    return i;
            }
            return null;
        }

        public void InvoiceForm_Load(object sender, EventArgs e)
        {

        }

        private Result<VoucherTypeSeries?> ProcessNewSeriesThirdParty(string text)
        {
            // If the voucher type does not support third-party series, the result carries the
            // failed check and Object stays unset.
            var result = new Result<VoucherTypeSeries?>();

            // τσεκάρουμε αν υποστηρίζεται η σειρά για αυτόν τον τύπο παραστατικο
            if (!result.Check(VoucherTypeSeriesAPI.VoucherTypeSupportsSeries(SeriesSourceTypeEnum.ThirdParty, VoucherType)))
                return result;

            var vts = new VoucherTypeSeries();
            vts.Name = text;
            vts.VoucherTypeCode = invoice_type;
            vts.SourceType = SeriesSourceTypeEnum.ThirdParty;
            vts.Visible = true;
            // On a failed save the error is shown and Object stays unset. On success it holds the
            // new series.
            var r2 = VoucherTypeSeriesAPI.Edit(new[] { vts });
            if (!r2.Finished)
            {
                Out.ShowError(r2.GetFirstError.Message);
            }
            else
            {
                result.Object = vts;
            }

            // reset gia na exoun diathesimi thn nea series
            ObjectLists.ResetVoucherTypes();

            return result;
        }

        private void PrepareDeviationTypesControl()
        {
            // The handler is attached before the early return, so it stays subscribed even when
            // the control is hidden.
            rg_transbyrecipient.EditValueChanged += Rg_transbyrecipient_EditValueChanged;

            var deviations = VoucherType.AllowedToBeTransmittedOnBehalfOfTheOtherPart();
            // When the list is empty but the control is already hidden, setup continues with an
            // empty data source.
            if (!deviations.Any() && !rg_transbyrecipient.IsHidden())
            {
                rg_transbyrecipient.HideAndForget();
                return;
            }

            // Each distinct deviation from Item1 becomes an int key paired with its translated
            // enum text. The query is deferred, so it is evaluated again by FirstOrDefault.
            var values = deviations.Select(x => x.Item1).Distinct().Select(x => new KeyValuePair<int, string>((int)x, TranslateUtils.TranslateEnum(MyDataListTypesEnum.transmittedByAlt.ToString(), x)));


            rg_transbyrecipient.Properties.DataSource = values;

            if (SelectedCode < 0)
            {
                // an einai neo, na mpei to prwto
                var fi = values.FirstOrDefault();
                // With an empty list, FirstOrDefault returns a default pair whose Key is 0.
                var defaultOption = fi.Key;
                rg_transbyrecipient.EditValue = defaultOption;
            }
        }

        private void Rg_transbyrecipient_EditValueChanged(object? sender, EventArgs e)
        {
            var size = rg_transbyrecipient.Properties.ContextImageOptions.GetImageSize();

            // Every value change sets the context image to the colored warning icon, whatever the
            // new value.
            rg_transbyrecipient.Properties.ContextImageOptions.ImageUri.Uri = $"warning;Colored";
        }
    }
}
