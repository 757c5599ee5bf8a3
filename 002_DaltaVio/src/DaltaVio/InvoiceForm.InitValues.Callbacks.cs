/*
 * Loads an invoice into the editor and sets up its controls. _InvoiceForm_Load binds the master
 * row, the visible items, the payments and the tax-type list with SQL keyed on SelectedCode. It
 * then either pre-fills a new invoice (SelectedCode <= 0) or reads a stored one back into the
 * controls, and decides which controls are visible, enabled or mandatory. It shares state with the
 * rest of the class: Current_ORMObject, invoice_type, invoice_taxtype, flst_code and next_intcode.
 * The dispatch-date helpers and SetMyDataListTypeValue move values between Current_ORMObject and
 * lookups. Any exception while loading is logged and the form is closed.
 */
using DaltaVio.DX.Controls;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraNavBar;
using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using static DaltaVio.DX.Controls.DXLayout.DXLayoutExt;
using DevExpress.XtraGrid.Columns;
using static tornevo.Core.API.Invoices;
using DevExpress.Utils.Svg;
using tornevo.Core.ORM.Model.myDATA;
using DaltaVio.ORM;

namespace DaltaVio
{
    public partial class InvoiceForm : MyUserControlInvoice, IUCExtension
    {
        /// <summary>
        /// Order matters: the bindings must exist before any row value is read. For a stored
        /// invoice, the earlier checks on Current_ORMObject see the object held before it is
        /// reloaded from the database further down.
        /// </summary>
        public void _InvoiceForm_Load(object sender, EventArgs e)
        {
            var suspend = false;
            if (suspend)
                SuspendLayout();
            try
            {
                CurrentVersion = Configuration.conn.AskForCurrentVersion();

                // Each load starts with a new, empty list.
                fk_versions = new List<KeyValuePair<string, long>>();
                // A new invoice leaves the master source unfiltered; a stored one is narrowed to
                // its own code.
                if (SelectedCode > 0)
                {
                    invbs.Filter = "invi_code = "
                                   + SelectedCode;
                }
                //this code setting data into relavant data sources
                Metadata.FullBindQuery(ref invoiceItemsBindingSource, "invt_code", 0, @"
SELECT    *
FROM      [InvoiceItems]
WHERE     invt_visible = 1
AND       invi_code = " + SelectedCode, null, MetaData.T_DETAILS, false);
                // The query already selects visible items only. The same condition as a
                // binding-source filter also hides rows whose invt_visible changes after loading.
                invoiceItemsBindingSource.Filter = "invt_visible = 1";
                // The extra column is set up for new invoices, and for stored ones whose object
                // supports myDATA_1.
                if (SelectedCode <= 0 || (Current_ORMObject is not null && Current_ORMObject.SupportsmyDATA_1)) SetupExtraCollumn();

                Metadata.FullBindQuery(ref invoicesBindingSource, "invi_code", SelectedCode, @"
SELECT    *
FROM      [Invoices]
WHERE     invi_code = " + SelectedCode, null, MetaData.T_MASTER, false);

                Metadata.FullBindQuery(ref invoicePaymentsBindingSource, "ipay_code", 0,
                    "SELECT * FROM [InvoicePayments] where ipay_visible = 1 and invi_code = " + SelectedCode, null, MetaData.T_LIST, false);
                invoicePaymentsBindingSource.Filter = "ipay_visible = 1";

                // maxIndex starts as the number of entry modes in the selector. Each mode the
                // voucher type lacks forces the other mode and lowers the count, and the selector
                // stays editable only while at least two remain. Example: two items and no machine
                // mode give index 1, maxIndex 1, read-only. If both modes are lacking, this second
                // block runs last and leaves index 0.
                var maxIndex = invi_manualTextEdit.Properties.Items.Count;
                if (!VoucherType.HasMachine)
                {
                    EnableManualEditOnTotals(true);

                    invi_manualTextEdit.SelectedIndex = 1;
                    maxIndex--;
                }

                if (!VoucherType.HasManual)
                {
                    EnableManualEditOnTotals(false);
                    invi_manualTextEdit.SelectedIndex = 0;
                    maxIndex--;
                }

                invi_manualTextEdit.ReadOnly = maxIndex < 2;
                if (maxIndex > 1) Metadata.EnableControl(invi_manualTextEdit); else Metadata.DisableControl(invi_manualTextEdit);

                // {0} takes the list type name. lval_name is also returned as lval_name_orig,
                // beside the column passed to TranslateSource below.
                string taxTypesListOfValuesBindingSourceQuery = @"
SELECT    *, lval_name as lval_name_orig
FROM      [ListOfValues]
WHERE     lval_visible = 1
AND       lval_typename = '{0}'";

                var query = string.Format(taxTypesListOfValuesBindingSourceQuery, "taxtype");
                TaxTypeEnum[] allowedVatTypes = GetAllowedVatCategories(true);
                // When TNV_T33 is not allowed, it is kept out at the SQL level for every invoice.
                if (!allowedVatTypes.Contains(TaxTypeEnum.TNV_T33))
                {
                    query += $" AND   lval_code <> {(int)TaxTypeEnum.TNV_T33}";
                }

                // Clears any filter left from an earlier load, so it cannot hide rows of the new
                // result.
                taxTypesListOfValuesBindingSource3.Filter = null;
                Metadata.FullBindQuery(ref taxTypesListOfValuesBindingSource3, "lval_code", 0, query, null, MetaData.T_LIST, false);
                Metadata.TranslateSource(taxTypesListOfValuesBindingSource3, "lval_name");

                // A stored invoice keeps its own tax type selectable even if it is no longer
                // allowed, by adding it to the allowed set. Example: allowed {A, B}, stored C
                // gives "lval_code in (A, B, C)". If exactly one row remains there is no choice,
                // so the lookup is disabled.
                if (SelectedCode > 0 && Current_ORMObject is not null)
                {
                    var existingTaxType = Current_ORMObject.GetTaxType();
                    if (!allowedVatTypes.Contains(existingTaxType)) allowedVatTypes = allowedVatTypes.Union(new[] { existingTaxType }).ToArray();
                    if (allowedVatTypes.Any())
                    {
                        var filter = " lval_code in (" + string.Join(", ", allowedVatTypes.Select(x => (int)x)) + ") ";
                        taxTypesListOfValuesBindingSource3.Filter = filter;
                    }

                    if (taxTypesListOfValuesBindingSource3.Count == 1)
                    {
                        if (invi_taxtypeLookUpEdit.Enabled) Metadata.DisableControl(invi_taxtypeLookUpEdit);
                    }
                    else if (!invi_taxtypeLookUpEdit.Enabled) Metadata.EnableControl(invi_taxtypeLookUpEdit);
                }

                ORMObject_UI<LOVValue_MyData>.BindPaymentMethdodsLOVCaption(ipay_typeLookUpEdit, CultureNamesEnum.GreekUILanguage, false);
                PrepareDeviationTypesControl();

                
                // New invoice: defaults are written straight into the master row.
                if (SelectedCode <= 0)
                {
                    Metadata.PreFillValues(this);

                    invbs.GetDataRow()["invi_date"] = Configuration.Now;     // (the date of issue: the list shows it in its period)
                    // 0 means machine numbering, used whenever the voucher type offers it;
                    // otherwise 1 (manual).
                    invbs.GetDataRow()["invi_manual"] = (VoucherType.HasMachine ? 0 : 1);
                    // The variation type comes from the radio group when it holds an int;
                    // otherwise it is 0.
                    invbs.GetDataRow()["invi_variationtype"] = rg_transbyrecipient.EditValue is int outValue ? outValue : 0;
                    // Machine-numbered invoices get their internal code from next_intcode, and the
                    // field is locked.
                    if (!invbs.GetDataRowValue<bool>("invi_manual"))
                    {
                        invbs.GetDataRow()["invi_intcode"] = next_intcode;
                        invi_intcodeTextEdit.EditValue = next_intcode;
                        Metadata.DisableControl(invi_intcodeTextEdit);
                    }

                    // An invoice_type supplied to the form overrides the row. Otherwise the
                    // pre-filled row value, if any, is copied back into invoice_type.
                    if (invoice_type != 0)
                    {
                        invbs.GetDataRow()["invi_type"] = invoice_type;
                    }
                    else if (invbs.GetDataRow()["invi_type"] != DBNull.Value) invoice_type = (int)invbs.GetDataRow()["invi_type"];

                    // For company and customer grids, a required VAT category overrides
                    // invoice_taxtype. The lookup is locked unless the voucher type uses the same
                    // invoice type for all regions.
                    if (VoucherType.MainGrid == VoucherGrids.MyCompanyGrid || VoucherType.MainGrid == VoucherGrids.CustomerGrid)
                    {
                        var vatcategory = GetRequiredVATCategory();
                        if (vatcategory.HasValue)
                        {
                            invoice_taxtype = (int)vatcategory.Value;
                            if (!VoucherType.SameInvoiceTypeForAllRegions()) Metadata.DisableControl(invi_taxtypeLookUpEdit);
                        }
                    }

                    // Zero means no tax type was chosen, so the pre-filled value stays.
                    if (invoice_taxtype != 0) invbs.GetDataRow()["invi_taxtype"] = invoice_taxtype; 
                    invi_taxtypeLookUpEdit.EditValue = invbs.GetDataRowValue<int>("invi_taxtype");
                    
                    invbs.GetDataRow()["invi_visible"] = 1;

                    // && binds tighter than ||. So the default note is applied whenever the notes
                    // value is not a string, but for a blank string only in Normal activity.
                    if (!(invi_notesTextEdit.EditValue is string nv) || string.IsNullOrWhiteSpace(nv.Trim()) && Activity == ActivityEnum.Normal)
                    {
                        var defaultNote = VoucherType.GetDefaultTemplateNote();
                        if (defaultNote is not null)
                            invi_notesTextEdit.EditValue = defaultNote.Text;
                    }
                }
                else
                {
                    // Stored invoice: type and flst_code come from the row. A final invoice keeps
                    // its stored internal code as next_intcode.
                    invoice_type = invbs.GetDataRowValue<int>("invi_type");
                    flst_code = invbs.GetDataRowValue<int>("flst_code");
                    if (flst_code == STEP_INVOICES_FINAL)
                        next_intcode = invbs.GetDataRowValue<string>("invi_intcode");

                    try
                    {
                        // SpecialCustomer follows the selected customer's Internal flag. Any
                        // exception here is logged with the lookup's source count and value, then
                        // rethrown to the outer handler, which closes the form.
                        if (cust_codeGridLookup.EditValue is int)
                        {
                            var cl = customersBindingSource.DataSource as List<Individual>;
                            var c = cl.FirstOrDefault(x => x.Code == (int)cust_codeGridLookup.EditValue);
                            if (c is not null)
                                SpecialCustomer = c.Internal ? SpecialCustomers.RetailCustomer : SpecialCustomers.None;
                        }
                    }
                    catch (Exception)
                    {
                        Log.WriteLine("cust_codeGridLookup.Properties.DataSource.Count(): " + (cust_codeGridLookup.Properties.DataSource as BindingSource)?.Count);
                        Log.WriteLine("cust_codeGridLookup.EditValue: " + cust_codeGridLookup.EditValue);
                        throw;
                    }
                    // The debt field is shown only for voucher types that show a customer, and
                    // never for the retail customer.
                    MetaData.Visible(layoutControl1, customerDebtTextEdit, VoucherType.ShowCustomer && SpecialCustomer != SpecialCustomers.RetailCustomer);
                }

                if (SelectedCode > 0)
                {
                    CommonLists.ResetCustomFieldValues("invoices", new[] { SelectedCode }); //invoices code and id are same
                    // Replaces Current_ORMObject with the stored invoice; everything below works
                    // on this object.
                    Current_ORMObject = Configuration.conn.ORMObject<Invoice>("invi_code = " + SelectedCode);

                    // The compatibility check covers only pre-myDATA invoices that are manual, or
                    // not final in either form. An incompatible invoice shows the message and
                    // disables the form, and Disabled_VersionIncompatible keeps it disabled below.
                    if (!Current_ORMObject.SupportsmyDATA_1 && 
                        (Current_ORMObject.Manual || (!Current_ORMObject.IsFinal && ! Current_ORMObject.IsFinalManual)))
                    {
                        var vr = CheckDtaxVersionCompatibility(Current_ORMObject, null);
                        if (vr is not null)
                        {
                            Configuration.Out.ShowDialog(vr);
                            Metadata.IsDisabled = true;
                            Disabled_VersionIncompatible = true;
                        }
                    }
                }

                if (SelectedCode > 0)
                {
                    if (!Current_ORMObject.SupportsmyDATA_1)// Pre mydata invoice
                    {
                        MetaData.Hide(layoutControl1, tle_withheldcategory);
                        // A pre-myDATA invoice records withholding as the invi_dtax amount, so the
                        // category field is hidden; ignoredtaxchecks is raised only while the box
                        // is ticked from code.
                        if ((decimal)((DataRowView)invoicesBindingSource.Current).Row["invi_dtax"] > 0)
                        {
                            ignoredtaxchecks = true;
                            apply_dtax.Checked = true;
                            ignoredtaxchecks = false;
                        }
                        else
                        {
                            apply_dtax.Checked = false;
                            MetaData.Hide(layoutControl1, invi_dtaxSpinEdit);
                        }
                    }
                    else
                    {
                        // myDATA invoices record withholding as a category, so the amount field is
                        // hidden and the box follows whether a category is set.
                        MetaData.Hide(layoutControl1, invi_dtaxSpinEdit);
                        if (Current_ORMObject.WithheldCategory != null)
                        {
                            ignoredtaxchecks = true;
                            apply_dtax.Checked = true;
                            ignoredtaxchecks = false;
                        }
                        else
                        {
                            apply_dtax.Checked = false;
                            MetaData.Hide(layoutControl1, tle_withheldcategory);
                        }
                    }
                }
                else if(!apply_dtax.Checked)
                {
                    // New invoice with the box unchecked: both withholding fields are hidden.
                    apply_dtax.Checked=false;
                    MetaData.Hide(layoutControl1, invi_dtaxSpinEdit); 
                    MetaData.Hide(layoutControl1, tle_withheldcategory); 
                }

                // Detaching before attaching keeps each handler attached once, even if the form
                // loads again. For a new invoice, Current_ORMObject must already be set here,
                // because it is used without a null check.
                if (Current_ORMObject.SupportsmyDATA_1)
                {
                    tle_withheldcategory.EditValueChanging -= Tle_withheldcategory_EditValueChanging;
                    tle_withheldcategory.EditValueChanged -= Tle_withheldcategory_EditValueChanged;
                    tle_withheldcategory.EditValueChanging += Tle_withheldcategory_EditValueChanging;
                    tle_withheldcategory.EditValueChanged += Tle_withheldcategory_EditValueChanged;
                }


                // Relatives are reloaded before the myDATA info and the relative-voucher text are
                // built from them.
                Current_ORMObject.ResetRelatives();
                Current_ORMObject.GetRelatives(true, true, true);

                // The image collection is assigned only when none is set, so an existing one is
                // kept.
                if (me_mydata_status.Properties.HtmlImages == null)
                    me_mydata_status.Properties.HtmlImages = DX.Controls.DXImage.Status_ImageCollection;
                me_mydata_status.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;

                UpdateMyDATAInfo();
                invi_relativePopupContainerEdit.Text = Current_ORMObject.RelativeVoucherTypeNameAndIntCode();

                Metadata.DisableControl(invi_relativePopupContainerEdit);
                

                // The display text follows the stored invi_manual flag, not the selector index set
                // above.
                if (invbs.GetDataRowValue<bool>("invi_manual")) invi_manualTextEdit.EditValue = Resource1.Manual_Invoice; else invi_manualTextEdit.EditValue = Resource1.Machinable_Invoice;

                Metadata.ApplyEnabledMethodOnItem("Record", true);
                                     
                // A non-zero flst_code from the caller is written into the row; otherwise it is
                // read from the row.
                if (flst_code != 0)
                {
                    invbs.GetDataRow()["flst_code"] = flst_code;
                }
                else
                    flst_code = invbs.GetDataRowValue<int>("flst_code");


                // The form is read-only for incompatible versions, final invoices, and voucher
                // types that cancel another type; the grid's row indicator is hidden then.
                if (Disabled_VersionIncompatible || IsFinalStatus || PersistentData.ObjectLists.GetVoucherDetail(invoice_type).IsCancelVoucherOf != null)
                {
                    Metadata.IsDisabled = true;
                    invoiceItemsGridView.OptionsView.ShowIndicator = false;
                }
                else
                {
                    invoiceItemsGridView.OptionsView.ShowIndicator = true;
                }

                // Resets the modified flag after the fills done in code. It is reset again after
                // the custom fields are set up.
                Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_NO);
                Metadata.PostDo(this);
                Metadata.PostDo(pmethodsGridControl);
                // A read-only company-grid invoice still answers item button clicks through
                // OnClickMoreButton.
                if (VoucherType.MainGrid == VoucherGrids.MyCompanyGrid && Metadata.IsDisabled)
                {
                    invoiceItemsGridView.EnableButtonEditClickEvents(OnClickMoreButton);
                }

                // A non-final cancel voucher gets an editable date. A new one starts on the date
                // part of its initial voucher's date.
                if (!IsFinalStatus && VoucherType.IsCancelVoucherOf != null)
                {
                    Current_ORMObject.ResetRelatives();
                    Current_ORMObject.GetRelatives(true, true, true);
                    if (Current_ORMObject.InitialOfThis != null)
                    {
                        Metadata.EnableControl(invi_dateDateEdit);
                        if (SelectedCode <= 0) invbs.GetDataRow()["invi_date"] = Current_ORMObject.InitialOfThis.Date.Date;
                    }
                }

                // A positive manual net amount ticks its override box and shows the stored value;
                // a total tax override is handled the same way below.
                if (SelectedCode > 0 && invbs.GetDataRowValue<decimal>("invi_net_manual") > 0)
                {
                    net_manualCheckEdit.Checked = true;
                    net_totalTextEdit.EditValue = invbs.GetDataRowValue<decimal>("invi_net_manual");
                }

                if (SelectedCode > 0 && invbs.GetDataRowValue<decimal>("invi_totaltax_manual") > 0)
                {
                    totaltax_manualCheckEdit.Checked = true;
                    total_taxTextEdit.EditValue = invbs.GetDataRowValue<decimal>("invi_totaltax_manual");
                }

                // invoice_taxtype follows the lookup, which may have changed above.
                if (invi_taxtypeLookUpEdit.EditValue is int)
                    invoice_taxtype = (int)invi_taxtypeLookUpEdit.EditValue;

                // Totals and extra column visibility are recomputed only for company-grid voucher
                // types.
                if (PersistentData.ObjectLists.GetVoucherDetail(invoice_type).MainGrid == VoucherGrids.MyCompanyGrid)
                {
                    updateTotalAmount();
                    UpdateExtraColumnsVisibility();
                }

                updatePayments();

                // In any read-only registration mode, the manual/machine selector is disabled even
                // if it was enabled above.
                if (invi_manualTextEdit.Visible && invi_manualTextEdit.Enabled && tornevo.Core.Registration.UserRegInfo.IsReadOnlyMode != tornevo.Core.Registration.ReadOnlyModeEnum.NO)
                    invi_manualTextEdit.Enabled = false;

                if (SelectedCode > 0)
                {

                    Current_ORMObject.GetRelatives(true, true, true);
                    if (Current_ORMObject != null && Current_ORMObject.NotesCode > 0)
                    {
                        // A linked note supplies the notes text, and the object's invi_notes is
                        // set to the same text.
                        Note note = Configuration.conn.ORMObject<Note>("invn_code = " + Current_ORMObject.NotesCode);
                        if (note != null)
                        {
                            invi_notesTextEdit.EditValue = Current_ORMObject.invi_notes = note.Text;
                        }
                    }

                    // Midnight counts as no time. A 00:00 sign date leaves the editor empty, while
                    // 14:30 shows 14:30; the delivery time works the same way and is also empty
                    // when null.
                    if (Current_ORMObject.SignDate.TimeOfDay == TimeSpan.Zero)
                        timeEdit1.EditValue = null;
                    else
                        timeEdit1.EditValue = Current_ORMObject.SignDate.TimeOfDay;
                    if (!Current_ORMObject.DeliveryTime.HasValue || Current_ORMObject.DeliveryTime.Value.TimeOfDay == TimeSpan.Zero)
                        timeEdit2.EditValue = null;
                    else
                        timeEdit2.EditValue = Current_ORMObject.DeliveryTime.Value.TimeOfDay;

                    // The date is shown as day/month/year, or left empty when no email date is
                    // set.
                    lc_emailsent.Text = Current_ORMObject.invi_email_date.HasValue ? Current_ORMObject.invi_email_date.Value.ToString("dd/MM/yyyy") : "";


                    Load_DispatchDate();
                }
                // New invoices take the voucher type's default series (null if none); stored ones
                // take their saved series.
                if (!(SelectedCode > 0))
                    lue_series.EditValue = VoucherType.DefaultSeries?.Code;
                else
                {
                    lue_series.EditValue = Current_ORMObject.VoucherTypeSeriesCode;
                }

                UpdateDispatchCountriesList();
                // New invoices of customer-showing types start with no dispatch country; every
                // other case takes the object's value.
                if (VoucherType.ShowCustomer && !(SelectedCode>0))
                {
                    lue_cntr_code_dispatch.EditValue = null;
                }
                else
                {
                    lue_cntr_code_dispatch.EditValue = Current_ORMObject.DispatchCountryCode;
                }



                string shippingPurposeDefaultName = PersistentData.ObjectLists.GetVoucherDetail(invoice_type).DefaultShippingPurpose;
                var vouchertype = VoucherType.GetFirstInitialOrThis() ?? VoucherType;
                // Exportation types, checked against the first initial voucher when there is one,
                // never show a shipping purpose. Without a default the purpose is disabled (unless
                // the voucher type can be a delivery note, which needs one), otherwise it is mandatory.
                if (vouchertype.IsCommon(VoucherTypeCommon.ExportationWithBreakDown) || vouchertype.IsCommon(VoucherTypeCommon.ExportationWithoutBreakDown)) 
                    lue_shippingpurpose.HideAndForget();
                else if (shippingPurposeDefaultName is null)
                {
                    if (Current_ORMObject.IsDeliveryNoteFromInvoiceType(true) is not null) lue_shippingpurpose.Enabled = false;
                }
                else Metadata.SetMandatory(lue_shippingpurpose);
                // (a stored invoice shows its purpose also when its voucher type has no default)
                if (shippingPurposeDefaultName is not null || SelectedCode > 0)
                {
                    // A new invoice gets the list value named by the default; a stored one gets
                    // its saved ShippingPurpose code.
                    SetMyDataListTypeValue(lue_shippingpurpose, myDATA.MyDataListTypesEnum.ShippingPurpose, shippingPurposeDefaultName, Current_ORMObject.ShippingPurpose);
                }

                var isDeliveryNote = Current_ORMObject.IsCommon(VoucherTypeCommon.DeliveryNote);
                // True when the call returns null, the reverse of the test used for the shipping
                // purpose above.
                var isDeliveryNoteFromInvoiceType = Current_ORMObject.IsDeliveryNoteFromInvoiceType(true) is null;
                if (isDeliveryNote)
                {
                    // A new delivery note starts with no reverse purpose. A stored one shows the
                    // control only when a reverse purpose is set.
                    if (!(SelectedCode > 0))
                    {
                        Current_ORMObject.ReverseDeliveryNotePurpose = null;
                        od_reverseDeliveryNote.EditValue = null;
                    }
                    else
                    {
                        SetMyDataListTypeValue(od_reverseDeliveryNote.LookupEditControl, myDATA.MyDataListTypesEnum.ReverseDeliveryNotePurpose, null, Current_ORMObject.ReverseDeliveryNotePurpose);

                        od_reverseDeliveryNote.ShowControl = Current_ORMObject.ReverseDeliveryNotePurpose != null;
                    }
                    od_reverseDeliveryNote.UpdateControlVisibility();
                }
                else if(isDeliveryNoteFromInvoiceType)
                {
                    // A new invoice defaults to also being a delivery note, and the check box
                    // mirrors the object's flag.
                    if (!(SelectedCode > 0)) Current_ORMObject.IsNotDeliveryNote = false;
                    ce_isDeliveryNote.Checked = !Current_ORMObject.IsNotDeliveryNote;
                }

                if (Current_ORMObject is not null) te_vouchertype_name.Text = Current_ORMObject.VoucherTypeName;
                PopulateTemplateNotes();
                this.customFields_UI_Invoice1.Init("invoices", Metadata, Current_ORMObject, 3);
                this.customFields_UI_Invoice1.BindCustomFieldViews();
                // Custom fields may be added or edited only while the invoice is not recorded and
                // is not a cancel or credit voucher. The predicate is evaluated on each call, so
                // it follows later state changes.
                Func<object, bool> canRecordOnlyIf = (o) => { return !CheckForRecordedInvoice() && !this.Current_ORMObject.IsCancelOrCredit; };
                this.customFields_UI_Invoice1.SetEnableNewAction(canRecordOnlyIf);
                this.customFields_UI_Invoice1.SetEnableEditAction(canRecordOnlyIf);

                customFields_UI_Invoice1.SetButtonActions(lcg_customfieldspanel);
                Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_NO);
                // The Delete button and the quick link are each checked against the invoice
                // status, when they exist.
                var deleteFormbtn = Metadata.GetFormButton("Delete");
                if (deleteFormbtn != null)
                    CheckInvoiceStatusForDelete(deleteFormbtn);
                var deleteQuickLink = Metadata.GetQuickLink("Delete");
                if (deleteQuickLink != null)
                    CheckInvoiceStatusForDelete(deleteQuickLink);
                Metadata.CheckAllToolStripIfEnabled();
                // Voucher types that require signing relabel the Record button.
                if (PersistentData.ObjectLists.GetVoucherType(invoice_type).VoucherRequiresSigning())
                    Metadata.FormButtons.Find(p => p.name == "Record").control.Caption = Resource1.Record_with_signing;
                SetFinalSignLabels();

                Configuration.Out.RestoreCursor();

                TitleChanged(null, null);

                // Clears the grid's focused column.
                if(invoiceItemsGridView != null && invoiceItemsGridView.FocusedColumn != null)
                invoiceItemsGridView.FocusedColumn = null;
                
                if (suspend)
                {
                    ResumeLayout(false);
                    PerformLayout();
                }
            }
            catch (Exception ex)
            {
                // Any failure during loading is logged, passed to Metadata's loading handler, and
                // then closes the form.
                if (suspend)
                    ResumeLayout();
                Log.Exc(ex);
                Metadata.HandleExceptionOnLoading();
                Metadata.Close();
            }
        }
        /// <summary>
        /// Does nothing while the date editor is hidden. The date is editable when the object is
        /// flagged as a delivery note or its voucher type is one; otherwise the date is cleared and
        /// locked.
        /// </summary>
        void SetState_DispatchDate()
        {
            if (!dt_dispatch_date.Visible) return;
            if ((!(Current_ORMObject == null) && Current_ORMObject.IsNotDeliveryNote == false) || Current_ORMObject.IsCommon(VoucherTypeCommon.DeliveryNote))
            {
                Metadata.EnableControl(dt_dispatch_date);
            }
            else
            {
                dt_dispatch_date.EditValue = null;
                Metadata.DisableControl(dt_dispatch_date);
            }
        }

        /// <summary>
        /// Copies the stored date into the editor before applying the state rule, so a loaded date
        /// is cleared at once if the invoice is not a delivery note.
        /// </summary>
        void Load_DispatchDate()
        {
            if (Current_ORMObject.DispatchDate.HasValue)
                dt_dispatch_date.EditValue = Current_ORMObject.DispatchDate.Value;
            else
                dt_dispatch_date.EditValue = null;
            SetState_DispatchDate();
        }

        void Save_DispatchDate()
        {
            // Any edit value that is not a DateTime, including null, is saved as no dispatch date.
            Current_ORMObject.DispatchDate = (DateTime?)(dt_dispatch_date.EditValue is DateTime dt ? dt : null);
        }

        /// <summary>
        /// For a new invoice, the value is looked up by name: the given default first, then the
        /// list type's own default. If neither exists it throws, and the load handler closes the
        /// form. Single quotes are doubled for the SQL literal, so A'B becomes 'A''B'. If no
        /// matching row is found, the lookup keeps its current value. A stored invoice gets
        /// currentValueCode, or null when that is empty.
        /// </summary>
        void SetMyDataListTypeValue(LookUpEdit lookupEdit, myDATA.MyDataListTypesEnum listtype, string defaultname, int? currentValueCode)
        {
            if (!(SelectedCode > 0))
            {
                var ltype = myDATA.MyDataListTypeAttribute.GetInfoAttribute(listtype);
                if (defaultname is null) 
                    defaultname = ltype.DefaultTypeName;
                if(defaultname is null)
                    throw new Exception("No default name specified for MyData list type " + listtype);
                var lov = conn.ORMObject<LOVValue>(($"lval_typename = '{ltype.ListTypeName?.Replace("'", "''")}' and lval_name = '{defaultname.Replace("'", "''")}'"));
                if (lov is not null)
                lookupEdit.EditValue = lov.Code;
            }
            else
                if(currentValueCode.HasValue)
                lookupEdit.EditValue = currentValueCode.Value;
                else
                lookupEdit.EditValue = null;
        }

    }
}
