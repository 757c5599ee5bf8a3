/*
 * Builds several parts of the invoice editing screen: the template-note menu, the myDATA status
 * panel and its double-click drill-down, the final-sign label, and the customer and item lookups.
 * Editing a customer or item through its dialog adds the new version to fk_versions, refreshes the
 * cached lists and binding sources, and pushes the code back into the invoice row and editor.
 * Picking an item in the items grid copies its fields into the focused invoice line, selects its
 * VAT through SelectFPAForItem and recalculates totals. UpdateMyDATAInfo sets invdocdataobj, which
 * Mydata_status_DoubleClick reads, so the status must be refreshed before the drill-down can open
 * request data.
 */
using DaltaVio.DX.Helpers;
using DaltaVio.DX.Modules.Reports;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Menu;
using DevExpress.Utils.SvgImages;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraReports.Design;
using Helpers;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using tornevo.Core.API.Utils.SimplifiedHTML;
using System.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DaltaVio.DX.Controls.DXLayout;
using Config = tornevo.Core.Configuration;

namespace DaltaVio
{
    public partial class InvoiceForm : MyUserControlInvoice, IUCExtension
    {
        private void PopulateTemplateNotes()
        {
            // Links are cleared first so that repeated calls rebuild the menu instead of appending
            // a second copy of every note.
            menu_templatenotes.ClearLinks();
            // Null when the voucher type has no default note, in which case no menu item is marked
            // as default.
            int? defaultTemplateNoteCode = VoucherType.GetDefaultTemplateNote(invoice_type)?.Code;
            foreach (Note tn in ObjectLists.TemplateNotes)
            {
                bool isDefault = defaultTemplateNoteCode.HasValue && defaultTemplateNoteCode.Value == tn.Code;
                BarButtonItem tn_item = new BarButtonItem(barManager1, tn.TemplateName);
                if (isDefault)
                {
                    // HTML text must be enabled, or the color tag appended below would show as
                    // literal text.
                    tn_item.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
                    Color color = DaltaVio.DX.Helpers.ColorHelper.DisabledTextColor;
                    // The R, G and B components of the disabled text color are written into a
                    // color tag, so the default-for-voucher-type suffix appears greyed after the
                    // note name.
                    tn_item.Caption += $"     <color={color.R},{color.G},{color.B}>" + string.Format(Resource1.TemplateNotes_DefaultForVoucherType, VoucherDetail.GetInvoiceShortName(invoice_type)) + "</color>";
                }
                // The Note is kept in Tag so that the single shared click handler can tell which
                // note was chosen.
                tn_item.Tag = tn;
                tn_item.ItemClick += Tn_item_ItemClick;
                menu_templatenotes.AddItem(tn_item);
            }
        }

        private void UpdateMyDATAInfo()
        {
            if (Current_ORMObject == null)
                return; // nothing we can do here

            // Set when a mark, a cancellation mark or a uid is shown, and used at the end to widen
            // the layout item by 150.
            bool an_issued_or_cancelled = false;

            LayoutControlItem layout = DXLayoutExt.GetLayoutItem(me_mydata_status);

            List<string> messages = new List<string>();

            // Only the third branch loads signing data and builds invdocdataobj; the first two
            // clear it, which also leaves the default cursor and makes the double-click do
            // nothing.
            if (Current_ORMObject.MyDataInvoiceStatus() == MyDataSupported.NotSupportedVoucherType)
            {
                // message
                messages.Add(tornevo.Core.API.Resource1.myDATA_InvoiceMyDataStatus_NotSupportedVoucherType);
                me_mydata_status.Properties.Appearance.ForeColor = DevExpress.LookAndFeel.DXSkinColors.ForeColors.DisabledText;
                invdocdataobj = null;
            }
            else if (Current_ORMObject.MyDataInvoiceStatus() == MyDataSupported.Supported)
            {
                var merged = InvoicesDocDataObject.MyDataStatus(MyDataActionRequired.None, false);
                messages.Add("  " + merged.Item1 + "   " + merged.Item2);
                me_mydata_status.Properties.Appearance.ForeColor = DevExpress.LookAndFeel.DXSkinColors.ForeColors.DisabledText;
                invdocdataobj = null;
            }
            else
            {
                Current_ORMObject.LoadAllInvoiceSigningMyData();
                invdocdataobj = Current_ORMObject.CreateInvoiceDocObject();
                string message1 = "  " + invdocdataobj.master_statusicon + "   " + invdocdataobj.master_status;
                // The list is still empty here, so this has the same effect as Add; it keeps the
                // status as the first entry of the bold header.
                messages.Insert(0, message1);
                // The transmission-failure line is only added later, inside the uid branch, where
                // it goes just before the uid.
                string message2 = invdocdataobj.master_transmissionfailure ?
                                  SimplifiedHTML.Color(tornevo.Core.API.Resource1.MyData_TransmissionFailure, "@warning>") : null;

                me_mydata_status.Properties.Appearance.ForeColor = DevExpress.LookAndFeel.DXSkinColors.ForeColors.ControlText;

                if (invdocdataobj.master_mark != null)
                {
                    // The mark is shown as a link followed by its date in day/month/year form;
                    // with no date, nothing follows the dash.
                    messages.Add($"{tornevo.Core.API.Resource1.myDATA_Common_InvoiceMark}: <a href=#>{invdocdataobj.master_mark}</a>  -  {invdocdataobj.master_markdate?.ToString("dd/MM/yyyy")}");
                    an_issued_or_cancelled = true;
                }
                if (invdocdataobj.master_cancelmark != null)
                {
                    messages.Add($"{tornevo.Core.API.Resource1.myDATA_Common_CancellationMark}: <a href=#>{invdocdataobj.master_cancelmark}</a>  -  {invdocdataobj.master_cancelmarkdate?.ToString("dd/MM/yyyy")}");
                    an_issued_or_cancelled = true;
                }
                if (!string.IsNullOrWhiteSpace(invdocdataobj.master_uid))
                {
                    // The stored uid is trimmed and compared with a freshly calculated one; a
                    // mismatch is logged and a small warning marker is appended to the displayed
                    // uid.
                    var calcUid = Current_ORMObject.CalculateUid(true);
                    var actualUid = invdocdataobj.master_uid.Trim();
                    var uid = actualUid;
                    if (calcUid != actualUid)
                    {
                        // LogOther is forced on only for this write and then restored, so the
                        // mismatch is logged without changing the global setting.
                        var logOther = Config.LogOther;
                        Config.LogOther = true;
                        Log.WriteLine("Calculated uid " + calcUid + " is different than mydata's " + actualUid, true);
                        Config.LogOther = logOther;
                        uid += "   <size=-1><color=@warning>(!)</color></size>";
                    }
                    if (message2 != null)
                        messages.Add(message2);

                    messages.Add(uid);
                    an_issued_or_cancelled = true;
                }
            }

            // provider
            if (Current_ORMObject.SignatureProvider != null)
            {
                // The provider line is added only when a caption comes back; a null caption adds
                // nothing.
                var (Caption, Name) = Current_ORMObject.GetProviderSignatureCaption();
                if (Caption != null)
                    messages.Add(SimplifiedHTML.Bold(Caption) + " : " + Name);
            }


            // show people
            var text = "<p align=center><b>" + string.Join(" | ", messages.Take(2)) + "</b></p>";
            var peopleTally = messages.Skip(2);
            if (peopleTally.Any())
                text += "<p align=center><size=-1>" + string.Join(" | ", peopleTally) + "</size></p>";

            me_mydata_status.Text = text;
            // The hand cursor appears only when a mark exists, because the double-click looks up
            // the request by that mark.
            me_mydata_status.Cursor = invdocdataobj?.master_mark != null ? Cursors.Hand : Cursors.Default;

            // The width is the minimum plus 150 when identifiers are shown, otherwise the minimum;
            // the height always uses the maximum.
            layout.Size = new Size(
                an_issued_or_cancelled ?
                    layout.MinSize.Width + 150 : layout.MinSize.Width,
                layout.MaxSize.Height
            );
        }

        private string CalculateUid(string afm = null)
        {
            var values = Current_ORMObject.CollectUidValues(null, actualMydataProvider.Provider);
            // An afm passed in replaces the first collected value; the other five collected values
            // are passed unchanged.
            return InvoicesDocDataObject.CalculateUid(afm ?? values.Value.Item1, values.Value.Item2, values.Value.Item3,
                values.Value.Item4, values.Value.Item5, values.Value.Item6, true);
        }

        private void Mydata_status_DoubleClick(object sender, EventArgs e)
        {
            if (invdocdataobj != null)
            {
                try
                {
                    invdocdataobj.LoadMyDataRequestList(false);
                    // Takes the first loaded request whose mark equals either the issue mark or
                    // the cancellation mark of the invoice.
                    var mrd = invdocdataobj.MyDataRequestList
                        .FirstOrDefault(x => x.mydatarequest_mark == invdocdataobj.master_mark || x.mydatarequest_mark == invdocdataobj.master_cancelmark);
                    InvoiceDocReport.OpenRequestData(mrd);
                } catch (Exception ex)
                {
                    // Any exception while loading or opening the request is logged and swallowed,
                    // so the double-click does not propagate an error to the UI.
                    Log.Exc(ex);
                }
            }
            
        }

        private TaxTypeEnum? GetRequiredVATCategory()
        {
            // A category is returned only for myDATA invoices whose first initial voucher has a
            // myDATA type; every other case gives null.
            if (Current_ORMObject.IsmyDATA())
            {
                var invtypeMydata = Current_ORMObject.GetInvTypeMyDataOfFirstInitial();
                if (invtypeMydata.HasValue)
                    return Invoices.GetRequiredVatCategory(invtypeMydata.Value);
            }
            return null;
        }

        private void SetFinalSignLabels()
        {
            if (flst_code == STEP_INVOICES_FINAL)
            {
                // In the final step, an already loaded signature is kept as is; otherwise the
                // visible InvoiceSigning record of kind 0 for the selected invoice is queried.
                if (invoicesign != null)
                    return; // keep on printing it if it was signed; else re-examine

                if (invoicesign == null)
                {
                    Dict dict;
                    dict = Config.conn.SelectLocalRecord("InvoiceSigning", "insi_visible = 1 and insi_kind = " + 0.ToString()
                        + " and invi_code = " + SelectedCode.ToString(), null, null, null, false, -1, null);
                    if (dict != null && dict.Count > 0 && (dict["insi_sign"] is string val) && !String.IsNullOrEmpty(val))
                    {
                        invoicesign = val;
                        // The label is filled only when empty, so existing label text is not
                        // overwritten.
                        if (String.IsNullOrEmpty(lcSign.Text))
                        {
                            lciSign.Visibility = LayoutVisibility.Always;
                            lcSign.Text = Misc.ToUpper2(Resource1.BoxSigning) + ": " + DX.Helpers.EditorHelper.HTMLText(false, invoicesign, DX.Helpers.EditorHelper.ColorEnum.Neutral, false, false, -1);
                        }
                        return;
                    }
                }
            }
            else
            {
                // Outside the final step the final status is hidden as well as the signature.
                lciFinalStatus.Visibility = LayoutVisibility.Never;
                lcFinalStatus.Text = "";
            }

            // Reached when the invoice is not final or no signature was found; clearing the cached
            // value makes the next call query again.
            invoicesign = "";
            lcSign.Text = "";
            lciSign.Visibility = LayoutVisibility.Never;
        }

        private void invi_salespersonTextEdit_Popup(object sender, EventArgs e)
        {
            ((sender as DevExpress.Utils.Win.IPopupControl).PopupWindow).Size = new Size(500, 200);
        }

        private void invoiceOKButton_Click(object sender, EventArgs e)
        {
            SaveAll();
        }

        public bool CheckForSelectedCustomer(object o)
        {
            // A non-int value or a code of 1 counts as no selected customer.
            if (cust_codeGridLookup.EditValue is int && (int)cust_codeGridLookup.EditValue != 1)
                return true;
            else
                return false;
        }

        public bool ShouldBeRecorded(object o)
        {
            if (Disabled_VersionIncompatible)
                return false;

            bool manual;
            DataRow row = invbs.GetDataRow();
            // With no data row, or a row that is in the final step or marked manual, the invoice
            // is not recorded.
            if (row != null ? (row["flst_code"] is int flst && flst == STEP_INVOICES_FINAL) ||
                ((row["invi_manual"] is bool val1) && (manual = val1) && manual) : true)
                return false;
            else
                return true;
        }

        private int GetInvoiceTypeForItems()
        {
            VoucherType vt = VoucherType.GetFirstInitialOrThis();
            return vt.Code;
        }

        private void EditCustomersRibbon_Click(object code, EventArgs args)
        {
            if (cust_codeGridLookup.EditValue is int && (int)cust_codeGridLookup.EditValue != 1)
            {
                EditCustomersButton_Click(cust_codeGridLookup.EditValue);
            }
        }

        private void EditItemsButton_Click(object code)
        {
            // The sales flag follows the counterpart activity, so the dialog opens the item from
            // the matching side.
            Item item = new Item() { Code = (int)code, IsSales = Activity_CounterPart == ActivityEnum.SellOnly };

            DevExpress.MailClient.Win.Items.EditItem(item, this.ParentForm as MyRibbonForm);

            // Union removes equal key/version pairs, so the same version is not added twice, while
            // a new version for Items adds another entry.
            fk_versions = fk_versions.Union(new List<KeyValuePair<string, long>>() { new KeyValuePair<string, long>("Items", item.CurrentVersion) }).ToList();

            // Only a positive code makes the item cache reset and the binding source reload.
            if (item.Code > 0)
            {
                ObjectLists.ResetItems();

                SetItemsBindDataSource();
            }

            // When an editor is open, the new code is written into both the editor and the focused
            // cell, and validation is run so the line fields are filled as if the user had picked
            // the item.
            if (invoiceItemsGridView.ActiveEditor != null)
            {
                invoiceItemsGridView.ActiveEditor.EditValue = item.Code;
                invoiceItemsGridView.SetRowCellValue(invoiceItemsGridView.FocusedRowHandle, invoiceItemsGridView.FocusedColumn, item.Code);
                invoiceItemsGridView.ShowEditor();
                itemsGridLookUpEdit_Validating(invoiceItemsGridView.ActiveEditor, new CancelEventArgs());
            }
        }

        private void SetItemsBindDataSource()
        {
            bool uww = ValidForUnpairedInventoryItems();
            // The item list depends on the activity, the first-initial voucher type and whether
            // unpaired inventory items are allowed; the filter hides items that are not visible.
            Metadata.FullBindQuery(ref itemsBindingSource, "item_code", 0, tornevo.Core.API.Items.InvoiceTypeItemsForSpec(Activity, GetInvoiceTypeForItems(), true, uww), null, MetaData.T_LIST);
            itemsBindingSource.Filter = "item_visible = 1";
        }

        private bool ValidForUnpairedInventoryItems()
        {
            // True only for purchases whose voucher type is in the default purchase list for
            // products and goods.
            return
                Activity == ActivityEnum.Purchases &&
                vouchertype != null &&
                tornevo.Core.API.Items.DefaultVoucherTypesForPurchases_ProductsGoods.Contains(vouchertype.Code);
        }

        private void EditCustomersButton_Click(object code)
        {
            Individual ind = new Individual() { Code = (int)code, IsSales = Activity_CounterPart == ActivityEnum.SellOnly };
            ind.SetCustomerTypes(VoucherType);

            var result = DevExpress.MailClient.Win.Contacts.EditContact(ind, this.ParentForm as MyRibbonForm);

            if (!Metadata.IsDisabled)
            {
                HandleUpdateCustomerData(ind, (int)code, result == DialogResult.OK);
            }
            else if (Metadata.IsDisabled)
            {
                if (Current_ORMObject != null)
                    ResetInvoiceCustomer(ind.Code);
            }
        }

        private void HandleUpdateCustomerData(Individual cust, int custcode, bool forceUIRefresh)
        {
            fk_versions = fk_versions.Union(new List<KeyValuePair<string, long>>() { new KeyValuePair<string, long>("Customers", cust.CurrentVersion) }).ToList();

            var filter = cust_codeGridLookup.Text;

            var customers = customersBindingSource.DataSource as List<Individual>;
            // The old entry is removed before a fresh copy is loaded from the database; codes of
            // -2 or below are not re-added, and UpdateContact then receives null.
            customers.RemoveAll(x => x.Code == custcode);

            Individual createdCustomer = Config.conn.ORMObject<Individual>(cust.Code);
            if (cust.Code > -2)
                customers.Add(createdCustomer);

            ObjectLists.UpdateContact((cust.Code > -2) ? createdCustomer : null);

            // Clearing the data source first makes the binding source rebind even though the same
            // list instance is assigned back.
            customersBindingSource.DataSource = null;
            customersBindingSource.DataSource = customers;

            invbs.GetDataRow()["cust_code"] = cust.Code;
            // Setting null before the code makes the editor refresh even when the customer code
            // has not changed.
            cust_codeGridLookup.EditValue = null;
            cust_codeGridLookup.EditValue = cust.Code;

            ResetInvoiceCustomer(cust.Code);

            // Only when the dialog returned OK is the form marked modified and customer validation
            // run again, with lastcust cleared before CustomerEditorValidated.
            if (forceUIRefresh)
            {
                Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
                CustomerEditorValidating();
                lastcust = null;
                CustomerEditorValidated();
            }
        }

        tornevo.Core.API.Result<FPA> CheckFpaForCountry(int item_code, TaxTypeEnum inv_taxtype, decimal? rate = null)
        {
            Result<FPA> r = new Result<FPA>();

            // These two tax types always get the zero VAT rate, whatever the item.
            if (inv_taxtype == TaxTypeEnum.ValueAdded_Georgia_Partner ||
                inv_taxtype == TaxTypeEnum.ValueAdded_Monaco)
            {
                FPA after = ObjectLists.GetZeroVATRate();
                r.Object = after;
                return r;
            }


            Item item = ObjectLists.Items.FirstOrDefault(x => x.Code == item_code);
            // main fpa
            var cat = Configuration2.data._FpaAll.FirstOrDefault(p => p.Code == item?.FPA)?.RateCategory;
            if (cat.HasValue)
            {
                // A null VAT country falls back to the owner country, which leads to a lookup by
                // category only.
                var customercountry = Current_ORMObject.VATCountryCode ?? OwnerCountry;
                // For a foreign customer with a given rate, the FPA is matched by category and
                // rate; otherwise it is matched by category alone.
                if (customercountry != OwnerCountry && rate != null)
                {
                    r = InvoiceItems.GetFPAByCategoryAndRate(customercountry, cat.Value, rate.Value, inv_taxtype);
                }
                else
                {
                    r = InvoiceItems.GetFPAByCategory(customercountry, cat.Value);
                }
            }
            else
            {
                r.AddError("EMPTY FPA");
            }
            return r;
        }

        tornevo.Core.ORM.Model.Item GetORMItem(int item_code)
        {
            return ObjectLists.Items.FirstOrDefault(x => x.Code == item_code);
        }

        private void itemsGridLookUpEditView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName == "item_fpa")
            {
                // A non-int value matches nothing, so the display text is left unchanged.
                FPA fpa = Configuration2.data._FpaAll.FirstOrDefault(p => e.Value is int && p.Code == (int)e.Value);
                if (fpa != null)
                    e.DisplayText = fpa.Descr;
            }
        }

        private void itemsGridLookUpEdit_Validating(object sender, CancelEventArgs e)
        {
            GridLookUpEdit edit = (GridLookUpEdit)sender;
            GridView view = edit.Properties.View;
            int rowHandle = view.LocateByValue("item_code", edit.EditValue);

            // Int32.MinValue is the handle returned when the value is not found in the lookup
            // view, so nothing is copied.
            if (rowHandle == Int32.MinValue)
                return;

            DataRow row = view.GetDataRow(rowHandle);

            int item_code = 0;
            if (row["item_code"] is int val1) item_code = (int)val1;

            if (item_code > 0)
            {
                if (ValidForUnpairedInventoryItems())
                {
                    Item item = GetORMItem(item_code);
                    if (item?.InventoryItemActivity == ItemActivitiesEnum.Inventory)
                    {
                        // On these purchase vouchers an inventory item must be paired first; if
                        // pairing does not finish, validation is cancelled unless the user
                        // cancelled, and the editor and current row edit are cleared.
                        var r = tornevo.Core.API.Items.ProcessItemPairCreationForInventory(item, true);
                        if (!r.Finished)
                        {
                            if (!r.UserCancelled)
                                e.Cancel = true;

                            edit.EditValue = null;
                            invoiceItemsGridView?.CancelUpdateCurrentRow();
                            edit.Refresh(); // clears the focus rectangle
                            return;
                        }
                        else
                        {
                            Item createdItem = r.Object;
                            if (createdItem != null && createdItem.Code > 0)
                            {
                                // item code changed paired with inventory transaction item
                                Out.LoadingApp();
                                // Both the old and the new item are reset in the cache, and
                                // NewItemPostHandle handles the new item; returning here skips the
                                // field copy below.
                                ObjectLists.ResetItem(item_code);
                                ObjectLists.ResetItem(createdItem.Code);
                                NewItemPostHandle(createdItem);
                                Out.RestoreApp();
                                // cancel regular item changed event
                                return;
                            }
                            else
                            {
                                // A finished pairing without a positive item code keeps the editor
                                // open by cancelling validation.
                                e.Cancel = true;
                                return;
                            }
                        }
                    }
                }
            }

            string item_desc;
            if (row["item_desc"] != null)
                item_desc = row["item_desc"].ToString();
            else
                item_desc = "";

            var item_novat195 = row["item_novat195"];
            var item_cpvcode = row["item_cpvcode"];

            decimal item_unitvalue = 0;
            // A DBNull value is not null, but its text is empty, so TryParse fails and the value
            // stays 0; the same holds for item_fpa.
            if (row["item_unitvalue"] != null) decimal.TryParse((row["item_unitvalue"]).ToString(), out item_unitvalue);

            int item_fpa = 0;
            if (row["item_fpa"] != null) int.TryParse((row["item_fpa"]).ToString(), out item_fpa);

            var item_unitmeasurement = row["item_unitmeasurement"];

            if (invoiceItemsGridView.GetDataRow(invoiceItemsGridView.FocusedRowHandle) is DataRow invoiceitemrow)
            {
                invoiceitemrow["invt_desc"] = item_desc;
                invoiceitemrow["invt_uvalue"] = item_unitvalue;
                invoiceitemrow["invt_novat195"] = item_novat195;
                invoiceitemrow["invt_cpvcode"] = item_cpvcode;
                // A null measurement is stored as DBNull.
                invoiceitemrow["invt_unitmeasurement"] = item_unitmeasurement == null ? DBNull.Value : item_unitmeasurement;

                // The line total is reset to 0 before the VAT is selected and the totals are
                // recalculated.
                invoiceitemrow["invt_total"] = 0;

                if (row["item_code"] is int val)
                    SelectFPAForItem(invoiceItemsGridView, invoiceitemrow, (int)row["item_code"]);
            }

            // Totals are recalculated even when no invoice line is focused.
            updateTotalAmount();
        }


        // end – ItemS
    }
}
