/*
 * Computes and fills the money totals of an invoice, copies customer details onto it, and deletes
 * the ledger rows an invoice has posted. FillCustomerDetails fills each customer field from a
 * value already set for the API, or else from the linked customer record. UpdateTotalAmount first
 * recalculates each visible line, then groups lines by tax rate to build the VAT analysis lists
 * and sum net, VAT and extra charges. It then applies payment-method and manual overrides and
 * finishes the document totals. ResetTransactions removes the customer, tax, net and inventory
 * rows keyed by the invoice code, according to the voucher type's settings.
 */
using tornevo.Core;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
namespace tornevo.Core.API
{
    public partial class Invoices : APIClass
    {
        /// <summary>
        /// Does nothing when CustomerFK is null. Otherwise each field keeps a non-null value
        /// returned by GetAPIReadyValue and falls back to the matching customer field only when
        /// that value is null.
        /// </summary>
        public static void FillCustomerDetails(Invoice obj)
        {
            if (obj.CustomerFK != null)
            {
                obj.CustomerBranchId = obj.GetAPIReadyValue<Invoice, int?>(x => x.CustomerBranchId).Object ?? obj.CustomerFK.BranchId;
                obj.customername = obj.GetAPIReadyValue<Invoice, string>(x => x.customername).Object ?? obj.CustomerFK.Name;
                obj.CustomerAddress = obj.GetAPIReadyValue<Invoice, string>(x => x.CustomerAddress).Object ?? obj.CustomerFK.Address;
                obj.CustomerArea = obj.GetAPIReadyValue<Invoice, string>(x => x.CustomerArea).Object ?? obj.CustomerFK.Area;
                obj.CustomerPostalCode = obj.GetAPIReadyValue<Invoice, string>(x => x.CustomerPostalCode).Object ?? obj.CustomerFK.PostalCode;
                obj.CustomerPhone1 = obj.GetAPIReadyValue<Invoice, string>(x => x.CustomerPhone1).Object ?? obj.CustomerFK.Phone1;
                obj.CustomerPhone2 = obj.GetAPIReadyValue<Invoice, string>(x => x.CustomerPhone2).Object ?? obj.CustomerFK.Phone2;
                obj.CustomerPhone3 = obj.GetAPIReadyValue<Invoice, string>(x => x.CustomerPhone3).Object ?? obj.CustomerFK.Phone3;
                obj.CustomerEmail = obj.GetAPIReadyValue<Invoice, string>(x => x.CustomerEmail).Object ?? obj.CustomerFK.Email;
                obj.CustomerAFM = obj.GetAPIReadyValue<Invoice, string>(x => x.CustomerAFM).Object ?? obj.CustomerFK.AFM;
                obj.CountryName = obj.GetAPIReadyValue<Invoice, string>(x => x.CountryName).Object ?? obj.CustomerFK.Country;
                obj.customerlastname = obj.GetAPIReadyValue<Invoice, string>(x => x.customerlastname).Object ?? obj.CustomerFK.LastName;
                obj.customerfirstname = obj.GetAPIReadyValue<Invoice, string>(x => x.customerfirstname).Object ?? obj.CustomerFK.FirstName;
                obj.CustomerIntCode = obj.GetAPIReadyValue<Invoice, string>(x => x.CustomerIntCode).Object ?? obj.CustomerFK.IntCode;
                obj.CustomerOccupation = obj.GetAPIReadyValue<Invoice, string>(x => x.CustomerOccupation).Object ?? obj.CustomerFK.Occupation;
                obj.CustomerTaxaName = obj.GetAPIReadyValue<Invoice, string>(x => x.CustomerTaxaName).Object ?? obj.CustomerFK.TaxAuthorityCode;
                obj.CustomerFax = obj.GetAPIReadyValue<Invoice, string>(x => x.CustomerFax).Object ?? obj.CustomerFK.Fax;
                // When both the API value and the customer's type are null, the field ends up as
                // CustomerTypeEnum.None rather than null.
                obj.CustomerIsIndividual = obj.GetAPIReadyValue<Invoice, CustomerTypeEnum?>(x => x.CustomerIsIndividual).Object ?? obj.CustomerFK.CustomerType ?? CustomerTypeEnum.None;
                obj.CountryISO3166_2 = obj.GetAPIReadyValue<Invoice, string>(x => x.CountryISO3166_2).Object ?? obj.CustomerFK.GetCountryISO3166_2?.ToString();
                // Unlike the fields above, the previous balance has no API override and is always
                // recomputed from the customer's debit for this invoice code.
                obj.CustomerPreviousBalance = obj.CustomerFK.GetCustomerDebit(obj.Code);
            }
        }

        public static void UpdateTotalAmount(Invoice obj, InvoiceCalculations.InvoiceCalculationsUse useCalculations = InvoiceCalculations.InvoiceCalculationsUse.None)
        {
            // The calculator is taken before any totals are reset, and its own totals are applied
            // to the invoice only at the very end.
            InvoiceCalculations.InvoiceCalculator calculator = obj.GetCalculatorService(useCalculations);
            // Every accumulated total and both VAT analysis lists are cleared so that calling this
            // again, including the recursive call below, starts from zero instead of adding onto
            // old sums.
            obj.TotalDiscount = 0;
            obj.TotalNet = 0;
            obj.TotalTax = 0;
            obj.TotalExtraTax = 0;
            obj.TotalBeforeDtax = 0;
            obj.TotalAfterDTax = 0;
            obj.FPAAnalysis = new List<T_TaxCredit>();
            obj.FPAAnalysisExtra = new List<T_TaxCredit>();
            var invoiceVersionManager = new InvoiceEditVersion(obj);
            // These local sums collect unrounded per-line amounts and are rounded once each in the
            // myDATA branch, not line by line.
            decimal obj_TotalExtra = 0;
            decimal obj_TotalExtraForCustomer = 0;
            decimal obj_TotalWithheld = 0;
            decimal obj_TotalWithheldForCustomer = 0;
            decimal obj_TotalFees = 0;
            decimal obj_TotalOtherTaxes = 0;
            decimal obj_TotalStampDuty = 0;
            decimal obj_TotalStampDutyForCustomer = 0;
            decimal obj_TotalDeductions = 0;
            decimal obj_TotalDeductionsForCustomer = 0;
            // When the voucher allows empty values except tax values, the VAT rows carry only the
            // VAT amount rather than the net amount.
            var atKind = obj.VDetail.AllowEmptyValues == AllowEmptyValuesEnum.NotAvailableExceptTaxValues
                ? VatAmountKind.ItemOnlyVatAmount
                : VatAmountKind.ItemNetAmount;

            // Hidden lines are skipped everywhere below, and a null Items list is treated as an
            // empty one.
            var items = obj.Items?.Where(p => p.Visible) ?? Enumerable.Empty<InvoiceItem>();
            // Every visible line is recalculated by the calculator first, so that grouping and
            // summing read current per-line amounts.
            foreach (var item in items)
                calculator.CalculateLineItem(item, true);
            // Lines are grouped by tax rate; each group adds to one VAT analysis entry, which is
            // keyed by VAT code and reduced-rate flag.
            if (obj.Items != null)
                foreach (var grp in
                    from p in items
                    group p by p.Tax
                    into g
                    select g)
                {
                    foreach (var item in grp)
                    {
                        // The line's own totals are refreshed for the invoice's AppVersion before
                        // its amounts are read below.
                        InvoiceItems.CalculateTotalAmount(item, obj.AppVersion);
                        {
                            // For example, UnitValue 12.50, Quantity 4 and Discount 10 add a
                            // rounded 5.00 to TotalDiscount.
                            obj.TotalDiscount += obj.AmountRounding((item.UnitValue * item.Quantity * item.Discount) / 100);
                            obj_TotalExtra += (item.OtherTaxesAmountFinal ?? 0) + (item.FeesAmountFinal ?? 0) + (item.StampDutyAmountFinal ?? 0);
                            // The customer variant differs from the one above only in using the
                            // stamp duty amount for the customer.
                            obj_TotalExtraForCustomer += (item.OtherTaxesAmountFinal ?? 0) + (item.FeesAmountFinal ?? 0) + (item.StampDutyAmountFinalForCustomer ?? 0);
                            obj_TotalWithheld += item.WithheldAmountFinal ?? 0;
                            obj_TotalWithheldForCustomer += item.WithheldAmountFinalForCustomer??0;
                            obj_TotalFees += item.FeesAmountFinal ?? 0;
                            obj_TotalOtherTaxes += item.OtherTaxesAmountFinal ?? 0;
                            obj_TotalStampDuty += item.StampDutyAmountFinal ?? 0;
                            obj_TotalStampDutyForCustomer += item.StampDutyAmountFinalForCustomer ?? 0;
                            obj_TotalDeductions += item.DeductionsAmountFinal ?? 0;
                            obj_TotalDeductionsForCustomer += item.DeductionsAmountForCustomer ?? 0;
                        }
                    }
                    // The reduced-rate flag and the VAT code both depend on the invoice's VAT
                    // country and the group's rate.
                    bool isReduced = Configuration2.data.IsFpaReduced(obj.VATCountryCode, grp.Key).Object;
                    int? fpa_code = Configuration2.data.GetFpaCode(obj.VATCountryCode, grp.Key, isReduced);
                    var Taxcredit = (from p in obj.FPAAnalysis
                                     where p.IsReduced == isReduced && p.FPACode == fpa_code
                                     select p).FirstOrDefault();
                    if (Taxcredit == null)
                    {
                        // GetFpaCode must return a code here, because reading Value on a null code
                        // throws.
                        Taxcredit = new T_TaxCredit(atKind, fpa_code.Value, isReduced, grp.Key);
                        obj.FPAAnalysis.Add(Taxcredit);
                    }
                    Taxcredit.NetAmount = grp.Sum(p => p.Net);
                    decimal netTotal = grp.Sum(p => p.Net);
                    obj.TotalNet += netTotal;
                    decimal vatAmount = grp.Sum(p => p.VatAmount);
                    // When enabled, VAT is recalculated on the group's net total and compared with
                    // the sum of line VATs. For example, net 100.00 at FPAValue 0.24 gives
                    // vatWillBe 24.00; lines summing 23.99 give dif 0.01, so vatAmount becomes
                    // 24.01, the last line gets NetCorrection 0.01, and the whole calculation runs
                    // again.
                    if( AdjustVatTotalAmount)
                    {
                        decimal vatWillBe = obj.AmountRounding(netTotal * Taxcredit.FPAValue, obj.AppVersion);
                        decimal dif = Math.Abs(vatWillBe) - Math.Abs(vatAmount);
                        if(dif != 0)
                        {
                            vatAmount = vatWillBe + dif;
                            InvoiceItem last = grp.LastOrDefault();
                            last.NetCorrection = dif;
                            // Re-enters with the default calculator use, which resets the invoice
                            // totals and analysis lists before summing again.
                            UpdateTotalAmount(obj);
                        }
                    }
                    Taxcredit.FPAAmount += vatAmount;
                    obj.TotalTax += vatAmount;
                    decimal totalBeforeDTax = netTotal + vatAmount;
                    obj.TotalBeforeDtax += totalBeforeDTax;
                    //_______________________________________________________________________________ EXTRA CATEGORY VAT
                    var TaxcreditEx = (from p in obj.FPAAnalysisExtra
                                       where p.IsReduced == isReduced && p.FPACode == fpa_code
                                       select p).FirstOrDefault();
                    // An extra-category entry is created only for a group where at least one
                    // line's fees or other taxes carry VAT. When an entry for the same code
                    // already exists, this group's extra amounts are not added.
                    if (TaxcreditEx == null)
                    {
                        if (grp.Any(p => p.FeesAmountHasVat || p.OtherTaxesAmountHasVat))
                        {
                            TaxcreditEx = new T_TaxCredit(VatAmountKind.ExtraAmountCategory, fpa_code.Value, isReduced, grp.Key);
                            obj.FPAAnalysisExtra.Add(TaxcreditEx);
                            // Only fees and other taxes flagged as carrying VAT count toward the
                            // extra-category net amount.
                            decimal nettotalFees = grp.Sum(p => p.FeesAmountHasVat ? p.FeesAmountFinal ?? 0 : 0);
                            decimal nettotalOther = grp.Sum(p => p.OtherTaxesAmountHasVat ? p.OtherTaxesAmountFinal ?? 0 : 0);
                            decimal extraAmountTotalVat = nettotalFees + nettotalOther;
                            TaxcreditEx.NetAmount = extraAmountTotalVat;
                            obj.TotalNetExtraAmountWithVAT += extraAmountTotalVat;
                            obj.TotalNetFeesWithVAT += nettotalFees;
                            obj.TotalNetOtherTaxesWithVAT += nettotalOther;
                            decimal vatAmountsEx = grp.Sum(p => p.ExtraAmountTotalVat);
                            TaxcreditEx.FPAAmount += vatAmountsEx;
                            obj.TotalExtraTax += vatAmountsEx;
                        }
                    }
                }
            // For vouchers whose main grid is payment methods, the net comes from the payments
            // total and no VAT is charged.
            if (obj.VDetail.MainGrid == VoucherGrids.PaymentMethods)
            {
                obj.TotalNet = obj.TotalPaymentsAmount;
                obj.TotalBeforeDtax = obj.TotalNet;
                obj.TotalTax = 0;
            }
            // A manual tax or net total replaces the computed one only when it is above zero; a
            // null value compares as false and is ignored.
            if (obj.TotalTaxManual > 0m)
                obj.TotalTax = obj.TotalTaxManual.Value;
            if (obj.TotalNetManual is decimal k && k > 0m)
                obj.TotalNet = obj.TotalNetManual.Value;
            // The amount before deductions is rebuilt from the final net and tax, replacing the
            // per-group sum built in the loop.
            obj.TotalBeforeDtax = obj.TotalNet + obj.TotalTax;
            if (!obj.SupportsmyDATA_1) // Invoice has no myDATA support in Greece, we keep the old logic
            {
                // A negative DtaxPerc counts as zero. For example, TotalNet 200 at DtaxPerc 5
                // removes 10.00 from the total before deductions.
                decimal totalDiscountAmountDiscount =
                    invoiceVersionManager.AmountRounding(obj.TotalNet *
                                                        (obj.DtaxPerc > 0 ? obj.DtaxPerc : 0) / 100);
                obj.TotalAfterDTax = obj.TotalBeforeDtax - totalDiscountAmountDiscount;
            }
            else
            {
                // Each accumulated sum is rounded once through the version manager before it is
                // stored on the invoice.
                obj.TotalWithheldAmount = invoiceVersionManager.AmountRounding(obj_TotalWithheld);
                obj.TotalWithheldAmountForCustomer = invoiceVersionManager.AmountRounding(obj_TotalWithheldForCustomer);
                obj.TotalExtraAmount = invoiceVersionManager.AmountRounding(obj_TotalExtra);
                obj.TotalExtraAmountForCustomer = invoiceVersionManager.AmountRounding(obj_TotalExtraForCustomer);
                obj.TotalFeesAmount = invoiceVersionManager.AmountRounding(obj_TotalFees);
                obj.TotalOtherTaxesAmount = invoiceVersionManager.AmountRounding(obj_TotalOtherTaxes);
                obj.TotalStampDutyAmount = invoiceVersionManager.AmountRounding(obj_TotalStampDuty);
                obj.TotalStampDutyAmountForCustomer = invoiceVersionManager.AmountRounding(obj_TotalStampDutyForCustomer);
                obj.TotalDeductionsAmount = invoiceVersionManager.AmountRounding(obj_TotalDeductions);
                obj.TotalDeductionsAmountForCustomer = invoiceVersionManager.AmountRounding(obj_TotalDeductionsForCustomer);
                obj.TotalAfterDTax = obj.TotalBeforeDtax - obj.TotalAllowanceAmount + obj.TotalExtraAmount + obj.TotalExtraTax;
                // For the customer, extra charges count as the customer part minus the difference
                // between the two parts. For example, TotalExtraAmount 10 and a customer part of 8
                // add 8 and then subtract 2, a net 6.
                obj.TotalAfterDTaxForCustomer =
                    obj.TotalBeforeDtax - obj.TotalAllowanceAmountForCustomer + obj.TotalExtraAmountForCustomer - (obj.TotalExtraAmount - obj.TotalExtraAmountForCustomer) + obj.TotalExtraTax;
            }
            // The calculator's values are written onto the invoice only when its totals
            // calculation reports that it finished.
            if (calculator.CalculateInvoiceTotals(default).Finished)
                calculator.ApplyValues(obj);
        }

        /// <summary>
        /// Each DeleteAll removes the rows of one table whose invi_code equals the invoice code,
        /// and every result is merged into one DataChanges.
        /// </summary>
        internal static void ResetTransactions(Invoice obj)
        {
            var outt = new DataChanges();
            var vdetail = PersistentData.ObjectLists.GetVoucherDetail(obj.VoucherType);
            int invoice_code = obj.Code;
            string Condition = " invi_code = " + invoice_code.ToString();
            // Customer debit rows are removed only for vouchers that show a customer, and never
            // for a retail customer.
            if (vdetail.ShowCustomer && !obj.IsRetailCustomer)
                outt.Merge(Configuration.conn.DeleteAll("T_CustomersDebit", Condition, "@tcud_visible", true));
            if (vdetail.MakeShowFPAAnalysis)
                outt.Merge(Configuration.conn.DeleteAll("T_TaxCredit", Condition, "@ttac_visible", true));
            // Discount, inventory and customer net rows are removed only for vouchers whose main
            // grid is items.
            if (vdetail.MainGrid == VoucherGrids.Items)
            {
                outt.Merge(Configuration.conn.DeleteAll("T_CustomersDTax", Condition, "@tcdt_visible", true));
                outt.Merge(Configuration.conn.DeleteAll("T_ItemsInventory", Condition, "@itin_visible", true));
                outt.Merge(Configuration.conn.DeleteAll("T_CustomersNet", Condition, "@tcun_visible", true));
            }
        }
    }
}
