using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DaltaVio.DX.Modules.Reports;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraNavBar;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using tornevo.Core.WebRequests.MyData;

namespace DaltaVio
{
    /// <summary>
    /// The invoice form's constructors and the handlers the designer and the other parts name.
    /// </summary>
    public partial class InvoiceForm
    {
        /// <summary>Internal (retail) customer or an ordinary one (edit button, customer debt).</summary>
        SpecialCustomers SpecialCustomer { get; set; }

        public InvoiceForm(int code) : this(ActivityEnum.Normal, code, null) { }

        public InvoiceForm(ActivityEnum activity, int code) : this(activity, code, null) { }

        /// <summary>An invoice by code (-1 or 0: a new one) in a tab or dialog.</summary>
        public InvoiceForm(ActivityEnum activity, int code, Form parentform)
            : this(code > 0 ? Configuration.conn.ORMObject<Invoice>("invi_code = " + code) : new Invoice(), parentform, activity)
        {
        }

        /// <summary>The invoice (new, with its voucher type chosen, or stored) in the invoice editor.</summary>
        public InvoiceForm(Invoice invoice, Form parentform) : this(invoice, parentform, invoice?.IsSales == false ? ActivityEnum.Purchases : ActivityEnum.Sales) { }

        InvoiceForm(Invoice invoice, Form parentform, ActivityEnum activity) : this()
        {
            Activity = activity;
            Current_ORMObject = invoice ?? new Invoice();
            invoice_type = Current_ORMObject.VoucherType;
            Activity_CounterPart = Current_ORMObject.IsSales ? ActivityEnum.SellOnly : ActivityEnum.Purchases;

            BindFormControls(ref invoicesBindingSource);

            Metadata = new MetaData(this, parentform);
            Metadata.isdisabledevent += isdisabledevent;
            Metadata.SelectedCode = Current_ORMObject.Code > 0 ? Current_ORMObject.Code : -1;
            Metadata.RowDelete += Metadata_RowDelete;
            Metadata.OnDataChanged += Metadata_OnDataChanged;
            Metadata.ApplyDefaultFormButtons("save");
            Metadata.FormButtons.Add(new FormButton("Record", "record", true, true, RecordInvoice, o => !CheckForRecordedInvoice(), null));
            Metadata.FormButtons.Add(new FormButton("Preview", "preview", true, true, (s, e) => PrintPreviewInvoices(new[] { Current_ORMObject }, false), o => SelectedCode > 0, null));
            // The invoice dialog's (frmEditInvoice) "send to myDATA" and "B2G status" items.
            Metadata.FormButtons.Add(new FormButton("sendmydata", "sendmydata", true, true, async (s, e) => await SendInvoiceMydata(), Metadata.KeepEnabled, null));
            Metadata.FormButtons.Add(new FormButton("b2gstatus", "b2gstatus", true, true, async (s, e) => await EditB2GDetails(true), o => IsValidForB2G(), null));

            if (parentform != null)
                SetEndInitOnFormShown(parentform);
            Load += (s, e) => BindLookupLists();
            Load += _InvoiceForm_Load;
        }

        /// <summary>The lists the customer and line editors offer: the contacts, the associates (sales persons), the items the
        /// voucher type takes and the units of measurement; the shipping purposes of a delivery note and the voucher type's series.</summary>
        void BindLookupLists()
        {
            customersBindingSource.DataSource = ObjectLists.Customers.ToList();
            salesPersonsBindingSource.DataMember = null;
            salesPersonsBindingSource.DataSource = ObjectLists.Associates.ToList();
            SetItemsBindDataSource();
            UnitMeasurementsUI.SetupLookupEdit(rlue_unitmeasurement, false, null);
            ShippingPurposeUI.SetupLookupEdit(lue_shippingpurpose.Properties, true, null);
            lue_series.Properties.DataSource = VoucherType.Series;
            lue_series.Properties.DisplayMember = nameof(VoucherTypeSeries.Name);
            lue_series.Properties.ValueMember = nameof(VoucherTypeSeries.Code);
        }

        #region Payments and totals

        /// <summary>
        /// The payments by method and their total, from the payment lines; the payments field
        /// shows them.
        /// </summary>
        void updatePayments()
        {
            payments = new Dictionary<int, decimal>();
            total_payments_amount = 0;
            foreach (var o in invoicePaymentsBindingSource.List)
            {
                if (!(o is DataRowView rv) || rv.Row.RowState == DataRowState.Deleted || !(rv["ipay_amount"] is decimal amount))
                    continue;
                int type = rv["ipay_type"] is int t ? t : 0;
                payments[type] = (payments.TryGetValue(type, out var sum) ? sum : 0) + amount;
                total_payments_amount += amount;
            }
            pmethodsanalysisTextEdit.EditValue = string.Join(", ",
                payments.Select(p => $"{ipay_typeLookUpEdit.GetDisplayText(p.Key)}: {p.Value:n2}"));
        }

        /// <summary>The VAT rate of every line follows the invoice's tax type (and country).</summary>
        void UpdateTaxForItems()
        {
            foreach (var o in invoiceItemsBindingSource.List)
                if (o is DataRowView rv && rv["item_code"] is int item_code)
                    SelectFPAForItem(invoiceItemsGridView, rv.Row, item_code, null);
            updateTotalAmount();
        }

        /// <summary>
        /// A new tax type is accepted unless lines already exist whose items carry a tax category
        /// (their rate cannot follow it); the user confirms the change when lines exist.
        /// </summary>
        bool CheckInvoiceTaxType(object newvalue, object oldvalue)
        {
            if (!(newvalue is int) || invoiceItemsBindingSource.Count == 0)
                return true;
            if (invoiceItemsBindingSource.List.OfType<DataRowView>().Any(r => r["item_code"] is int c && ItemIsTaxCategory(c)))
                return false;
            return Out.ShowQuestion(Resource1.InvoiceForm_UpdateTaxForItems) == OutResult.Yes;
        }

        /// <summary>
        /// The tax types the invoice may take: with onlymydata, those myDATA allows for the invoice
        /// type of a myDATA voucher; otherwise (or without an invoice type) all of them.
        /// </summary>
        TaxTypeEnum[] GetAllowedVatCategories(bool onlymydata)
        {
            var invtype = onlymydata && Current_ORMObject.IsmyDATA() ? Current_ORMObject.GetInvTypeMyDataOfFirstInitial() : null;
            return invtype.HasValue
                ? tornevo.Core.API.Invoices.GetAllowedVatCategories(invtype.Value)
                : (TaxTypeEnum[])Enum.GetValues(typeof(TaxTypeEnum));
        }

        /// <summary>The read-only totals with nothing to show are hidden.</summary>
        void HideEmptyEditors()
        {
            foreach (var te in new[] { te_totalextraamounts, te_totalextraamounts_vat, te_totaldeductionsamount })
                MetaData.Visible(layoutControl1, te, te.EditValue is decimal d && d != 0);
        }

        #endregion

        #region Customer

        /// <summary>The invoice's customer is read again (after it was edited).</summary>
        void ResetInvoiceCustomer(int custcode)
        {
            Current_ORMObject.CustomerCode = custcode;
            Current_ORMObject.LoadCustomer(true);
            FillBillTo();
            ShipTo();
        }

        /// <summary>After a customer is chosen: addresses, dispatch countries and totals follow it.</summary>
        void CustomerEditorValidated()
        {
            if (Equals(lastcust, cust_codeGridLookup.EditValue)) return;
            lastcust = cust_codeGridLookup.EditValue;
            FillBillTo();
            if (cust_codeGridLookup.EditValue is int) ShipTo();
            UpdateDispatchCountriesList();
            updateTotalAmount();
        }

        private void cust_codeSpinEdit_EditValueChanged(object sender, EventArgs e)
        {
            CustomerEditorValidating();
            CustomerEditorValidated();
        }

        private void cust_codeSpinEdit_Validating(object sender, CancelEventArgs e)
        {
            if (VoucherType?.ShowCustomer == true && !(cust_codeGridLookup.EditValue is int))
                Metadata.SetError(cust_codeGridLookup, Resource1.mandatory_field_is_empty);
        }

        /// <summary>A new customer from the invoice: its editor opens and the new customer is chosen.</summary>
        void OpenNewCustomer(object code)
        {
            if (Metadata.IsDisabled) return;
            var ind = new Individual() { Code = -1, IsSales = Activity_CounterPart == ActivityEnum.SellOnly };
            ind.SetCustomerTypes(VoucherType);
            var result = DevExpress.MailClient.Win.Contacts.EditContact(ind, this.ParentForm as MyRibbonForm);
            if (result == DialogResult.OK && ind.Code > 0)
                HandleUpdateCustomerData(ind, ind.Code, true);
        }

        /// <summary>Only a voucher without a customer, or whose customer has a tax number, can be issued.</summary>
        public static bool CheckForCustomerAFM(Invoice invoice)
        {
            if (invoice == null) return false;
            var vt = ObjectLists.GetVoucherType(invoice.VoucherType);
            if (vt == null || !vt.ShowCustomer) return true;
            invoice.LoadCustomer(false);
            if (string.IsNullOrWhiteSpace(invoice.CustomerFK?.AFM))
            {
                Configuration.Out.ShowWarning(Resource1.AFM_is_not_valid);
                return false;
            }
            return true;
        }

        #endregion

        #region Items

        /// <summary>A new item from the invoice line: its editor opens and the new item goes on the line.</summary>
        void OpenNewItem(GridLookUpEdit editor)
        {
            if (Metadata.IsDisabled) return;
            var item = new Item() { Code = -1, IsSales = Activity_CounterPart == ActivityEnum.SellOnly };
            DevExpress.MailClient.Win.Items.EditItem(item, this.ParentForm as MyRibbonForm);
            if (item.Code > 0)
                NewItemPostHandle(item);
        }

        /// <summary>A created item: the items list is reloaded and the item goes on the focused line.</summary>
        void NewItemPostHandle(Item createdItem)
        {
            fk_versions = fk_versions.Union(new[] { new KeyValuePair<string, long>("Items", createdItem.CurrentVersion) }).ToList();
            ObjectLists.ResetItems();
            SetItemsBindDataSource();
            if (invoiceItemsGridView.ActiveEditor != null)
            {
                invoiceItemsGridView.ActiveEditor.EditValue = createdItem.Code;
                invoiceItemsGridView.SetRowCellValue(invoiceItemsGridView.FocusedRowHandle, invoiceItemsGridView.FocusedColumn, createdItem.Code);
                itemsGridLookUpEdit_Validating(invoiceItemsGridView.ActiveEditor, new CancelEventArgs());
            }
        }

        /// <summary>Amounts cannot be negative on a line (credit notes are vouchers of their own).</summary>
        private void repositoryItemTextEditCurrency_Validating(object sender, CancelEventArgs e)
        {
            if (sender is BaseEdit edit && edit.EditValue is decimal d && d < 0)
                e.Cancel = true;
        }

        /// <summary>Quantities cannot be negative.</summary>
        private void repositoryItemSpinEdit1_Validating(object sender, CancelEventArgs e)
        {
            if (sender is BaseEdit edit && edit.EditValue is decimal d && d < 0)
                e.Cancel = true;
        }

        /// <summary>
        /// The computed columns of a line (final withheld and extra amounts, their VAT): the line's
        /// value, as InvoiceItems.CalculateTotalAmount works it out from the row.
        /// </summary>
        private void invoiceItemsGridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (!e.IsGetData || !(e.Row is DataRowView rv)) return;
            if (rv.Row.Table.Columns.Contains(e.Column.FieldName))
            {
                e.Value = rv[e.Column.FieldName];
                return;
            }
            var item = new InvoiceItem(rv.Row);
            InvoiceItems.CalculateTotalAmount(item, Current_ORMObject?.AppVersion ?? Configuration.PublishVersion);
            e.Value = ValueByName(item, e.Column.FieldName);
        }

        /// <summary>The items drop-down: the stock columns of each item.</summary>
        private void repositoryItemGridLookUpEdit1View_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (!e.IsGetData || !(e.Row is DataRowView rv) || !(rv["item_code"] is int code)) return;
            var item = ObjectLists.Items.FirstOrDefault(x => x.Code == code);
            if (item == null) return;
            e.Value = e.Column.FieldName == "inventory_status"
                ? tornevo.Core.API.Utils.TranslateUtils.TranslateEnum(item.InventoryItemActivity)
                : ValueByName(item, e.Column.FieldName);
        }

        /// <summary>A property of the object whose name matches the column's (case and underscores aside).</summary>
        static object ValueByName(object obj, string name)
        {
            string Plain(string n) => n.Replace("_", "").ToLowerInvariant();
            return obj.GetType().GetProperties().FirstOrDefault(p => Plain(p.Name) == Plain(name))?.GetValue(obj);
        }

        #endregion

        #region Header fields

        private void invi_dateDateEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (invi_dateDateEdit.EditValue is DateTime d)
                Current_ORMObject.Date = d;
            Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
        }

        private void invi_dtaxSpinEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (!ignoredtaxchecks)
                updateTotalAmount();
        }

        private void lue_cntr_code_dispatch_EditValueChanged(object sender, EventArgs e)
        {
            Current_ORMObject.DispatchCountryCode = lue_cntr_code_dispatch.EditValue as int?;
            Metadata.SetError(lue_cntr_code_dispatch, null);
        }

        private void invi_notesTextEdit_TextChanged_1(object sender, EventArgs e)
        {
            Current_ORMObject.invi_notes = invi_notesTextEdit.Text;
        }

        /// <summary>A template note picked from the notes menu becomes the invoice's notes.</summary>
        private void Tn_item_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Item.Tag is Note note && !Metadata.IsDisabled)
                invi_notesTextEdit.EditValue = note.Text;
        }

        #endregion

        #region Recording and deletion

        /// <summary>
        /// Record (the voucher's "record" button): the invoice is saved, then issued through the channel of its voucher type
        /// (Invoices.Record: numbered, final, sent); the form shows it as recorded.
        /// </summary>
        async void RecordInvoice(object sender, ItemClickEventArgs e)
        {
            if (!CheckForCustomerAFM(Current_ORMObject)) return;
            if ((SelectedCode < 0 || Metadata.IsModified == ModifiedEnum.MODIFIED_YES) && (!SaveAll() || SelectedCode < 0 || !Metadata.IsReadyToSave)) return;
            var channel = tornevo.Core.API.Invoices.ChooseMyDATAProvider(VoucherType, actualMydataProvider, true) ?? MyDATAProviders.Provider_IAPR;
            var r = await tornevo.Core.API.Invoices.Record(new Provider<Invoice>(Current_ORMObject, CurrentVersion), channel,
                after => { if (!after.Finished) Configuration.Out.ShowDialog(after.GetFirstError); }, forApi: false);
            if (!r.Finished) Configuration.Out.ShowDialog(r.GetFirstError);
            ReloadData();
        }

        /// <summary>The form is loaded again from the stored invoice (after a save, a record or a send): number, state, lines.</summary>
        public override void ReloadData()
        {
            base.ReloadData();
            Metadata.SetModifyDisabled();     // (a load: the editors take the stored values, no user change is checked)
            _InvoiceForm_Load(this, EventArgs.Empty);
            Metadata.SetModified(ModifiedEnum.MODIFIED_NO);
        }

        /// <summary>The invoice is recorded (final or manual), so it cannot change any more.</summary>
        bool CheckForRecordedInvoice() => IsFinal || (Current_ORMObject?.IsFinal ?? false);

        /// <summary>A recorded invoice cannot be deleted (its delete button and quick link are off).</summary>
        void CheckInvoiceStatusForDelete(object item)
        {
            var allowed = !CheckForRecordedInvoice();
            if (item is BarItem bar) bar.Enabled = allowed;
            else if (item is NavBarItem nav) nav.Enabled = allowed;
        }

        /// <summary>
        /// The invoice as the form holds it: the header row, the lines and payments (their rows)
        /// and, when asked, its customer and related vouchers.
        /// </summary>
        Invoice GetORMInvoiceFromCurrentForm(bool shouldLoadRelationships, bool shouldLoadAutogeneratedRelationships, bool recalculateItems)
        {
            var inv = new Invoice(invbs.GetDataRow(), null);
            inv.Items = invoiceItemsBindingSource.List.OfType<DataRowView>()
                .Where(r => r.Row.RowState != DataRowState.Deleted)
                .Select(r => new InvoiceItem(r.Row)).ToList();
            inv.Payments = invoicePaymentsBindingSource.List.OfType<DataRowView>()
                .Where(r => r.Row.RowState != DataRowState.Deleted)
                .Select(r => new InvoicePayment(r.Row)).ToList();
            inv.invi_notes = invi_notesTextEdit.Text;
            if (shouldLoadRelationships)
                inv.LoadCustomer(true);
            if (shouldLoadAutogeneratedRelationships)
                inv.GetRelatives(true, true, true);
            if (recalculateItems)
                foreach (var item in inv.Items)
                    InvoiceItems.CalculateTotalAmount(item, inv.AppVersion ?? Configuration.PublishVersion);
            return inv;
        }

        #endregion

        #region myDATA and B2G

        /// <summary>The invoice is sent as a public-sector (B2G) document.</summary>
        bool IsValidForB2G(MyDATAProviders? provider = null) => Current_ORMObject?.IsValidForB2G(provider).Finished ?? false;

        /// <summary>
        /// The public-sector details of the invoice in their dialog; Object is false when the
        /// user cancels.
        /// </summary>
        async Task<Result<bool>> EditB2GDetails(bool getlogs)
        {
            var r = new Result<bool>();
            using (var form = await Mod.Invoices.InvoiceB2GEditForm.CreateAsync(Current_ORMObject, getlogs))
                r.Object = form.ShowDialog(FindForm()) == DialogResult.OK;
            return r;
        }

        /// <summary>The answer of myDATA or the provider is shown and the invoice read again.</summary>
        void HandleMyDataResult(MyDataResult<InvoiceSigning[]> result)
        {
            InvoiceDocReport.ShowMyDataResults(result);
            ReloadData();
            UpdateMyDATAInfo();
            Configuration.Out.RestoreApp();
        }

        #endregion

        #region Export and preview

        /// <summary>
        /// The invoices as PDF files in the temporary folder: one file each (Pdf, ZipFiles) or one
        /// file with all of them (MergeContents); ZipFiles packs the files into one archive.
        /// </summary>
        public static async Task<Result<List<Tuple<string, Invoice>>>> ExportAllInvoices(IEnumerable<Invoice> invoices, CombinationMethod method)
        {
            var r = new Result<List<Tuple<string, Invoice>>> { Object = new List<Tuple<string, Invoice>>() };
            var list = invoices?.Where(i => i != null).ToArray() ?? new Invoice[0];
            if (list.Length == 0) return r;
            await Task.Run(() =>
            {
                string PdfName(string name) => Path.Combine(Configuration.app_temp_dir, string.Concat(name.Split(Path.GetInvalidFileNameChars())) + ".pdf");
                if (method == CombinationMethod.MergeContents)
                {
                    var file = PdfName("invoices_" + Configuration.Now.ToString("yyyyMMdd_HHmmss"));
                    var ex = InvoicesExport<Invoice>.Export(list.Select(i => new Provider<Invoice>(i)).ToArray(), false, filename: file);
                    r.MergeItems(ex);
                    if (ex.Finished) r.Object.Add(Tuple.Create(file, (Invoice)null));
                    return;
                }
                foreach (var inv in list)
                {
                    var file = PdfName(inv.ShortDescription);
                    var ex = InvoicesExport<Invoice>.Export(new Provider<Invoice>(inv), false, filename: file);
                    r.MergeItems(ex);
                    if (ex.Finished) r.Object.Add(Tuple.Create(file, inv));
                }
                if (method == CombinationMethod.ZipFiles && r.Object.Count > 0)
                {
                    var zip = Path.Combine(Configuration.app_temp_dir, "invoices_" + Configuration.Now.ToString("yyyyMMdd_HHmmss") + ".zip");
                    using (var archive = new ICSharpCode.SharpZipLib.Zip.ZipFile(File.Create(zip)))
                    {
                        archive.BeginUpdate();
                        foreach (var f in r.Object) archive.Add(f.Item1, Path.GetFileName(f.Item1));
                        archive.CommitUpdate();
                    }
                    r.Object = new List<Tuple<string, Invoice>> { Tuple.Create(zip, (Invoice)null) };
                }
            });
            return r;
        }

        /// <summary>The invoices in one print preview (print: straight to the printer).</summary>
        public static void PrintPreviewInvoices(Invoice[] invoices, bool print)
        {
            if (invoices == null || invoices.Length == 0) return;
            var report = InvoicesExport<Invoice>.Export(invoices.Select(i => new Provider<Invoice>(i)).ToArray(), false, exportpdf: false);
            if (!report.Finished)
            {
                Configuration.Out.ShowDialog(report.GetFirstError);
                return;
            }
            if (print)
                using (var tool = new DevExpress.XtraReports.UI.ReportPrintTool(report.Object)) tool.Print();
            else
                ReportFiles.ReportsHelper.ShowReportPreview(report.Object, "dialog-invoice");
        }

        #endregion
    }

    /// <summary>
    /// Stamps the created or updated time of the record a binding source edits (its
    /// "prefix_created" / "prefix_updated" column, the prefix of its key column).
    /// </summary>
    static class Conn_UI
    {
        public static bool UseSpecialTableFields(BindingSource bsource, int code)
        {
            var table = (bsource.DataSource as DataView)?.Table ?? bsource.DataSource as DataTable;
            if (table == null || !(bsource.Current is DataRowView row)) return false;
            var pk = table.PrimaryKey.Length > 0 ? table.PrimaryKey[0].ColumnName : table.Columns[0].ColumnName;
            if (pk.IndexOf("_") < 0) return false;
            var column = pk.Substring(0, pk.IndexOf("_")) + (code > 0 ? "_updated" : "_created");
            if (!table.Columns.Contains(column)) return false;
            row[column] = Configuration.Now;
            return true;
        }
    }
}
