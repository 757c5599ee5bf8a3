/*
 * Builds a new, unsaved invoice derived from an existing one (cancel, credit, plain copy, or copy
 * into another voucher type) and checks whether a cancel or credit may be made. TransformInner
 * loads the source's children and foreign keys and starts from either a blank invoice or a deep
 * copy. It then applies branch-specific voucher type, series, relation codes, items and payments,
 * sets the date, and resets item and payment codes so they save as new records.
 * CheckForRelativeVoucherType tests what the voucher detail permits, and
 * CheckForAnyRelativeInvoices tests the invoice's existing relatives; both return null when
 * nothing blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.ORM.Model;
using tornevo.Core.API.Utils;
using tornevo.Core.PersistentData;
using tornevo.Core.ORM;
using System.Web;
using Amazon.Lambda.Core;
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.API
{
    public partial class Invoices : APIClass
    {
        /// <summary>
        /// Returns a Result whose Object is the new invoice; the only early return is the error
        /// path when no usable item is found for the 583/658 conversion. The source is
        /// provider.Object itself, and it is mutated by the loads below.
        /// </summary>
        private static Result<Invoice> TransformInner(Provider<Invoice> provider, TransformInvoiceEnum relativekind, int? invi_type = null, int? new_cust_code = null, DateTime? new_invi_date = null)
        {
            Result<Invoice> result = new Result<Invoice>();

            Invoice invoice_source = provider.Object;
            // Loading children and foreign keys first lets Copy(true) and later reads of Items,
            // Payments and Shipto see populated data.
            invoice_source.LoadChildren(true);
            invoice_source.LoadForeignKeyObjects(true);

            Invoice newinvoice = null;
            // CopyChangeType starts from a blank invoice carrying only a few header fields, and
            // its branch below fills items and payments; every other kind deep-copies the source.
            if (relativekind == TransformInvoiceEnum.CopyChangeType)
            {

                newinvoice = new Invoice();
                newinvoice.Visible = true;
                newinvoice.Manual = invoice_source.Manual;
                newinvoice.IsSales = invoice_source.IsSales;
                newinvoice.CustomerCode = invoice_source.CustomerCode;
                // A source TaxType of 0 falls back to the owner's configured tax type, so source 0
                // gives the owner's value while source 2 stays 2.
                newinvoice.TaxType = invoice_source.TaxType == 0 ? (int?)Configuration2.options.Owner.TaxType : invoice_source.TaxType;
                newinvoice.Billto = invoice_source.Billto;

                newinvoice.HasMultipleRelation = true;
            }
            else
            {
                newinvoice = invoice_source.Copy(true);
                newinvoice.HasMultipleRelation = false;
            }

            // InitValues runs after the header fields are set but before the branch overrides
            // below, so those overrides win over anything it sets.
            newinvoice.InitValues();

            if (relativekind == TransformInvoiceEnum.Cancel || relativekind == TransformInvoiceEnum.Credit)
            {
                // A missing relative voucher type becomes 0 through GetValueOrDefault; the series
                // is the new type's series whose RelativeSeriesCode matches the source series, or
                // null if none matches.
                newinvoice.VoucherType = GetRelativeVoucherType(invoice_source, relativekind).GetValueOrDefault();
                if (invoice_source.VoucherTypeSeriesCode != null)
                    newinvoice.VoucherTypeSeriesCode = newinvoice.GetVoucherType().Series.FirstOrDefault(x => x.RelativeSeriesCode == invoice_source.VoucherTypeSeriesCode)?.Code;
                else
                    newinvoice.VoucherTypeSeriesCode = null;

                // Cancel and credit link back through rel_inv_init, while the change-type branches
                // link through rel_inv_init_2 instead.
                newinvoice.rel_inv_init = invoice_source.Code;
                newinvoice.ReverseDeliveryNotePurpose = invoice_source.ReverseDeliveryNotePurpose;
            }
            else if (relativekind == TransformInvoiceEnum.CopyChangeType && invi_type != null && (invi_type == 501 || invi_type == 522 || invi_type == 581))
            {
                // For target types 501, 522 and 581 the default series of the new type is used and
                // one money-order payment is built for the source's TotalAmountForPayment.
                newinvoice.VoucherType = invi_type.Value;
                newinvoice.VoucherTypeSeriesCode = newinvoice.GetVoucherType().DefaultSeriesCode;
                newinvoice.rel_inv_init_2 = invoice_source.Code;

                // When there is no myDATA type value or no required VAT category, the tax type set
                // above is kept.
                var vt = newinvoice.GetInvoiceTypeMyDataValue();
                if (vt != null)
                {
                    var vatcategory = GetRequiredVatCategory(vt.Value);
                    if (vatcategory != null)
                    {
                        newinvoice.TaxType = (int)vatcategory;
                    }
                }

                newinvoice.Payments = new List<InvoicePayment>();
                var payment = new InvoicePayment()
                {
                    Visible = true,
                    PaymentMethod = PaymentTypesEnum.PAYMENT_TYPE_MONEYORDER,
                    Amount = invoice_source.TotalAmountForPayment
                };
                newinvoice.Payments.Add(payment);

                newinvoice.DtaxPerc = 0;

                newinvoice.NotesFK = null;
                // NotesFK is cleared and the note text comes from the new voucher type's default
                // template note, or the empty note text when it has none.
                newinvoice.invi_notes = tornevo.Core.ORM.Model.VoucherType.GetDefaultTemplateNote(newinvoice.VoucherType)?.Text ?? ObjectLists.EmptyNote.Text;
            }
            else if ((relativekind == TransformInvoiceEnum.CopyChangeType && invi_type != null && invoice_source.VoucherType == 506 && invi_type == 505) || invi_type == 508)
            {
                // The blank invoice has no lines, so payments and items are deep-copied from the
                // source here, and each item is allowed an empty unit value.
                newinvoice.VoucherType = invi_type.Value;
                newinvoice.VoucherTypeSeriesCode = newinvoice.GetVoucherType().DefaultSeriesCode;
                newinvoice.rel_inv_init_2 = invoice_source.Code;
                // The invoice of a delivery note moves no goods (the note did), so it is no delivery note itself.
                newinvoice.IsNotDeliveryNote = true;
                if (invoice_source.Payments != null)
                    newinvoice.Payments = invoice_source.Payments.Select(x => x.Copy(true)).ToList();
                if (invoice_source.Items != null)
                {
                    newinvoice.Items = invoice_source.Items.Select(x => x.Copy(true)).ToList();
                    newinvoice.Items.ForEach(x => x.AllowEmptyUnitValue = true);
                }

                newinvoice.DtaxPerc = 0;

                newinvoice.NotesFK = null;
                newinvoice.invi_notes = tornevo.Core.ORM.Model.VoucherType.GetDefaultTemplateNote(newinvoice.VoucherType)?.Text ?? ObjectLists.EmptyNote.Text;
            }
            else if (relativekind == TransformInvoiceEnum.CopyChangeType && (invi_type != null && invoice_source.VoucherType == 586 || invoice_source.VoucherType == 589) && (invi_type == 583 || invi_type == 658))
            {
                // Targets 583 and 658 replace all lines with a single quantity-1 line, tax type
                // Without and no discount percentage.
                newinvoice.VoucherType = invi_type.Value;
                newinvoice.VoucherTypeSeriesCode = newinvoice.GetVoucherType().DefaultSeriesCode;
                newinvoice.rel_inv_init_2 = invoice_source.Code;
                newinvoice.TaxType = (int)TaxTypeEnum.Without;
                newinvoice.DtaxPerc = 0;
                newinvoice.DispatchCountryCode = invoice_source.DispatchCountryCode;
                var vvt = newinvoice.GetVoucherType();
                var viiitems = tornevo.Core.API.Items.GetAllAllowedInvoiceTypeItems(vvt.IsSales, vvt.Code, true);
                // Only items with a positive unit value qualify; ordering descending by the
                // boolean puts internal records whose code name starts with "1000-02-" first, with
                // any other qualifying item as the fallback.
                var item = viiitems.Where(x => x.Unitvalue > 0).OrderByDescending(x => x.IsInternalRecord && x.CodeName.StartsWithNoCase("1000-02-")).FirstOrDefault();

                
                // With no qualifying item the result carries only the error and no Object, so the
                // new invoice is dropped.
                if(item?.Code == null)
                {
                    result.AddError("Δεν βρέθηκαν έγκυρα είδη για την μετατροπή του τιμολογίου ");
                    return result;
                }
                int itemcode = item.Code;
                // The item is re-read from ObjectLists.Items by code, so the line's fields come
                // from the cached list rather than the allowed-items query.
                Item item2use = ObjectLists.Items?.FirstOrDefault(x => x.Code == itemcode);
                var invoiceitem = new InvoiceItem
                {
                    Visible = true,
                    ItemCode = item2use.Code,
                    Description = item2use.Description,
                    Quantity = 1m,
                    UnitValue = item2use.Unitvalue,
                    B2G_CpvCode = item2use.B2G_CpvCode,
                };
                // Extra amounts are computed only after quantity and unit value are set, since
                // they depend on them.
                invoiceitem.CalculateExtraAmounts(invoiceitem.InvoiceAppVersion);
                newinvoice.Items = new List<InvoiceItem> { invoiceitem };

                newinvoice.NotesFK = null;
                newinvoice.invi_notes = tornevo.Core.ORM.Model.VoucherType.GetDefaultTemplateNote(newinvoice.VoucherType)?.Text ?? ObjectLists.EmptyNote.Text;
            }
            else if (relativekind == TransformInvoiceEnum.CopyChangeType && (invi_type != null && invoice_source.VoucherType == 505 || invoice_source.VoucherType == 508) && invi_type == 656)
            {
                // Target 656 builds two lines: "1000-09-01" valued at the source's TotalAfterDTax
                // with zero tax and the item's exemption code, and "1000-09-02" at zero value with
                // the item's VAT rate. For example, a source with TotalAfterDTax 124.00 gives line
                // one a unit value of 124.00 and tax 0, and line two a unit value of 0.
                newinvoice.VoucherType = invi_type.Value;
                newinvoice.VoucherTypeSeriesCode = newinvoice.GetVoucherType().DefaultSeriesCode;
                newinvoice.rel_inv_init_2 = invoice_source.Code;
                newinvoice.TaxType = (int)TaxTypeEnum.None;
                newinvoice.DtaxPerc = 0;
                newinvoice.DispatchCountryCode = invoice_source.DispatchCountryCode;
                var vvt = newinvoice.GetVoucherType();
                var viiitems = tornevo.Core.API.Items.GetAllAllowedInvoiceTypeItems(vvt.IsSales, vvt.Code, true);
                var item = viiitems.FirstOrDefault(x => x.CodeName == "1000-09-01");
                int itemcode = item.Code;
                Item item2use = ObjectLists.Items?.FirstOrDefault(x => x.Code == itemcode);
                var invoiceitem = new InvoiceItem
                {
                    Visible = true,
                    ItemCode = item2use.Code,
                    Description = item2use.Description,
                    Quantity = 1m,
                    VatExemptionCategoryCode = item2use.VatExemptionCode,
                    UnitValue = invoice_source.TotalAfterDTax,
                    Tax = 0
                };
                // Line totals are computed from UnitValue, Quantity and Tax, so this call must
                // follow their assignment.
                InvoiceItems.CalculateTotalAmount(invoiceitem, invoiceitem.InvoiceAppVersion);

                var item2 = viiitems.FirstOrDefault(x => x.CodeName == "1000-09-02");
                int itemcode2 = item2.Code;
                Item item2use2 = ObjectLists.Items?.FirstOrDefault(x => x.Code == itemcode2);
                var invoiceitem2 = new InvoiceItem();
                invoiceitem2.Visible = true;
                invoiceitem2.ItemCode = item2use2.Code;
                invoiceitem2.Description = item2use2.Description;
                invoiceitem2.Quantity = 1m;
                invoiceitem2.UnitValue = 0;
                var fpa_2 = item2use2.GetFPAFk();
                invoiceitem2.Tax = fpa_2.RateValue;

                
                InvoiceItems.CalculateTotalAmount(invoiceitem2, invoiceitem2.InvoiceAppVersion);
                newinvoice.Items = new List<InvoiceItem> { invoiceitem, invoiceitem2 };
                newinvoice.NotesFK = null;
                newinvoice.invi_notes = tornevo.Core.ORM.Model.VoucherType.GetDefaultTemplateNote(newinvoice.VoucherType)?.Text ?? ObjectLists.EmptyNote.Text;
            }
            else if (relativekind == TransformInvoiceEnum.Copy)
            {
                // A plain copy keeps the copied notes; a new customer code reloads the customer
                // and rebuilds Billto from its full address.
                newinvoice.invi_notes = newinvoice.Notes;

                if (new_cust_code != null)
                {
                    newinvoice.CustomerCode = new_cust_code;
                    newinvoice.LoadCustomer();
                    newinvoice.Billto = newinvoice.CustomerFK.FullAddress;
                }
                newinvoice.ReverseDeliveryNotePurpose = invoice_source.ReverseDeliveryNotePurpose;
                newinvoice.IsNotDeliveryNote = invoice_source.IsNotDeliveryNote;
                // A dispatch date before today is cleared while today or later is kept: copied on
                // the 10th, a dispatch date of the 8th becomes null and one of the 12th stays.
                if (newinvoice.DispatchDate != null && newinvoice.DispatchDate.Value.Date < tornevo.Core.Configuration.Now.Date)
                    newinvoice.DispatchDate = null;
            }

            if (relativekind == TransformInvoiceEnum.Cancel)
            {
                // A cancel made the same day as the source gets the current time; otherwise it
                // keeps the source's day at midnight, so a source dated two days ago at 15:30
                // gives that day at 00:00.
                newinvoice.Date = invoice_source.Date.Date == tornevo.Core.Configuration.Now.Date ? tornevo.Core.Configuration.Now : invoice_source.Date.Date;
                newinvoice.invi_notes = newinvoice.Notes;
                newinvoice.ShippingPurpose = null;
            }
            else if (relativekind == TransformInvoiceEnum.Credit)
            {
                // A credit is always dated now with no dispatch date, and its copied payments
                // survive only for a retail customer.
                newinvoice.invi_notes = tornevo.Core.ORM.Model.VoucherType.GetDefaultTemplateNote(newinvoice.VoucherType)?.Text ?? ObjectLists.EmptyNote.Text;
                newinvoice.ShippingPurpose = null;
                newinvoice.Date = tornevo.Core.Configuration.Now;
                newinvoice.DispatchDate = null;
                if (!newinvoice.IsRetailCustomer)
                    newinvoice.Payments.Clear();
            }
            else if (relativekind == TransformInvoiceEnum.CopyChangeType && (invi_type != null && invoice_source.VoucherType == 505 || invoice_source.VoucherType == 508) && invi_type == 656)
            {
                // The 656 conversion uses the same date rule as a cancel and drops any payments,
                // since its lines replace the source amounts.
                newinvoice.Date = invoice_source.Date.Date == tornevo.Core.Configuration.Now.Date ? tornevo.Core.Configuration.Now : invoice_source.Date.Date;
                newinvoice.invi_notes = newinvoice.Notes;
                if (newinvoice.Payments != null)
                    newinvoice.Payments.Clear();
            }
            else
            {
                // A plain copy uses new_invi_date only when it is not later than now; a future or
                // missing date, and every other kind, falls back to now.
                if (relativekind == TransformInvoiceEnum.Copy && new_invi_date != null && new_invi_date <= tornevo.Core.Configuration.Now)
                {
                    newinvoice.Date = new_invi_date.Value;
                }
                else
                {
                    newinvoice.Date = tornevo.Core.Configuration.Now;
                }
            }
            // Reset the codes to make sure all objects are new
            if (newinvoice.Items != null)
                newinvoice.Items.ForEach(x => { x.Code = -1; x.VersionId = 0; });
            // Payments get the same new-record reset as items, plus cleared tip, installments,
            // POS, transaction and signature data, so no processing details of the source payment
            // carry over.
            if (newinvoice.Payments != null)
            {
                newinvoice.Payments.ForEach(x =>
                {
                    x.Code = -1; x.VersionId = 0;
                    x.TipAmount = x.PaymentPOSNumInstallments = 0;
                    x.ProviderSignature =
                    x.PaymentPOSBatchNum =
                    x.PaymentPOSCardType =
                    x.PaymentPOSNumBankId =
                    x.TransactionId =
                    x.Notes =
                    x.TerminalId = null;
                    x.UTCPaymentPOSDateTime = null;
                    x.PaymentPOSStatus = 0;
                    x.SignatureInfo = null;
                }
                );

            }

            newinvoice.DeliveryTime = null;
            // The sign date is today's date without a time part, and the per-document data below
            // is cleared so the new invoice starts without the source's attachments, VAT analyses,
            // email date or salesperson.
            newinvoice.SignDate = tornevo.Core.Configuration.Now.Date;


            newinvoice.Attachments = null;
            newinvoice.FPAAnalysis = null;
            newinvoice.FPAAnalysisExtra = null;

            newinvoice.invi_email_date = null;
            newinvoice.SalesPersonIternalCode = null;
            newinvoice.SalesPersonName = null;

            //  Set the shipping purpose.
            if (!string.IsNullOrWhiteSpace(newinvoice.VDetail.DefaultShippingPurpose) && newinvoice.ShippingPurpose == null)
            {
                // The default shipping purpose applies only when the voucher detail defines one
                // and none is set; cancel and credit nulled theirs above, so they pick up the
                // default.
                newinvoice.ShippingPurpose = GetDefaultShippingPurpose(newinvoice.VDetail);
            }
            
            // Ship-to is copied only when the new voucher type shows it, and a null source value
            // becomes an empty string.
            if (newinvoice.GetVoucherType().ShowShipTo)
                newinvoice.Shipto = invoice_source.Shipto ?? "";

            // This runs last, after the voucher type is final.
            newinvoice.SetupAllowedCustomFieldsIfEmpty();

            result.Object = newinvoice;
            return result;
        }

        /// <summary>
        /// Only Cancel and Credit are checked; any other kind returns null, and relatives are reset
        /// and reloaded so the test reads current state.
        /// </summary>
        public static ResultItem CheckForAnyRelativeInvoices(Invoice invoice, TransformInvoiceEnum relativetype)
        {
            if (relativetype == TransformInvoiceEnum.Cancel || relativetype == TransformInvoiceEnum.Credit)
            {
                invoice.ResetRelatives();
                invoice.GetRelatives(true, true, true);
                if (invoice.CreditRelative != null)
                {
                    // this is relevant when we want to call TransformInvoice with relative type Credit
                    // we also check if the invoice we want to credit has a cancel relative
                    // because on TransformInner we always make a copy of the source invoice
                    invoice.CreditRelative.ResetRelatives();
                    invoice.CreditRelative.GetRelatives(true, true, true);
                    // With an existing credit, a cancel is always refused, and a further credit is
                    // refused unless all relatives are final and that credit has itself been
                    // cancelled by a final cancel.
                    if (relativetype == TransformInvoiceEnum.Cancel || invoice.AllRelatives.Any(x => !x.IsFinal) || !(invoice.CreditRelative.CancelRelative != null && invoice.CreditRelative.CancelRelative.IsFinal == true))
                        return new ResultItem { Message = Resource1.InvoiceEdit_InitialHasCredit };
                }
                else if (invoice.CancelRelative != null)
                    return new ResultItem { Message = Resource1.InvoiceEdit_InitialHasCancel };
            }
            return null;
        }

        /// <summary>
        /// Returns null only when the source voucher type is not itself a cancel voucher (for
        /// Cancel) or a credit voucher (for Credit) and it permits that kind. Manual invoices are
        /// tested through ManualHasCancel or ManualHasCredit, and others through an enabled
        /// HasCancelVoucher or HasCreditVoucher. Copy and CopyChangeType always get the error item.
        /// </summary>
        public static ResultItem CheckForRelativeVoucherType(Invoice invoice, TransformInvoiceEnum relativetype)
        {
            var voucher = ObjectLists.GetVoucherDetail(invoice.VoucherType);

            if ((voucher.IsCancelVoucherOf == null && ((relativetype == TransformInvoiceEnum.Cancel)
                    && ((invoice.Manual && voucher.ManualHasCancel) || (!invoice.Manual && voucher.HasCancelVoucher != null && voucher.HasCancelVoucher.Enabled))))
                    ||
                    ((voucher.IsCreditVoucherOf == null && relativetype == TransformInvoiceEnum.Credit
                     && ((invoice.Manual && voucher.ManualHasCredit) || (!invoice.Manual && (voucher.HasCreditVoucher != null && voucher.HasCreditVoucher.Enabled))))))
            {
                return null;
            }
            else
            {
                return new ResultItem { Message = Resource1.InvoiceEdit_NoCancelCreditForInvoice, Kind = ResultItemKindEnum.Error };
            }
        }
    }
}
