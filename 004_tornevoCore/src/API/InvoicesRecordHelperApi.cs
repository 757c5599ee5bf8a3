/*
 * Builds the myDATA line rows for payment documents and the document summary. Payment rows come
 * from the invoice's payments of one method type, numbered as they are appended. The summary is
 * taken from the invoice's stored totals, or re-added from the built detail rows for invoices
 * whose AppVersion compares below the shown version string. Only Invoices documents then get
 * summary classifications. A failed sub-step is merged into the returned Result and ends the
 * method early without setting its Object.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using tornevo.Core.API;

namespace tornevo.Core.API {
    
    public partial class Invoices {
        /// <summary>
        /// Each payment of the requested type, POS by default, becomes one or more rows through
        /// CreateInvoiceRow.
        /// </summary>
        private static Result<InvoiceRowType[]> CreateInvoiceDetailsForPayments(AadeBookInvoiceType inv, Invoice orminv, MyDATAProviders useMydataProvider, PaymentMethodTypesEnum paymentType = PaymentMethodTypesEnum.PAYMENT_TYPE_POS) {
            
            var result = new Result<InvoiceRowType[]>();

            List<InvoiceRowType> invDetails = new List<InvoiceRowType>();

            int lineNumber = 1; //ritl
            int seriesNumber = 1; //risn

            // The true argument and the row config values are passed through as given.
            InvoicePayment[] payments = GetPaymentsByType(orminv.Payments, paymentType, true);

            var ric = new InvoiceRowConfig(false, 300);

            foreach (var payment in payments) {
            
                var invRowResult = CreateInvoiceRow(RecordTypeEnum.Normal, null, payment, orminv, ric, useMydataProvider);
                // A null result skips the payment without using up a series number.
                if (invRowResult == null) { //The item doesn't have a value but continue...
                    continue;
                }
                // The first unfinished row result aborts the whole build, and rows made for
                // earlier payments are dropped.
                if (!invRowResult.Finished) {
                    result.MergeItems(invRowResult);
                    return result;
                }
                // lineNumber runs across all rows of all payments, while
                // Internal_InvoiceLineNumber is shared by the rows of one payment. Example:
                // payments giving 2 and 1 rows get line numbers 1, 2, 3 and series 1, 1, 2.
                foreach(InvoiceRowType invRow in invRowResult.Object) {

                    invRow.lineNumber = lineNumber; //***IMS-ID:13986/8221
                    invDetails.Add(invRow);
                    lineNumber++; //***IMS-ID:13986/8221

                    invRow.Internal_InvoiceLineNumber = seriesNumber;
                }
                seriesNumber++;

            }

            result.Object = invDetails.ToArray();
            return result;

        }

        public static Result<InvoiceSummaryType> CreateInvoiceSummary(AadeBookInvoiceType invdoc, Invoice orminv) {
            
            InvoiceSummaryType invsum = new InvoiceSummaryType();
            Result<InvoiceSummaryType> result = new Result<InvoiceSummaryType>();
            
            bool oldmantics = false;
            #pragma warning disable CS0162 // Unreachable code detected
            // Invoices whose AppVersion string compares below this value are summed the old way
            // from the built detail rows.
            if (orminv.AppVersion.CompareTo("1.09.23") < 0)
                oldmantics = true;
           #pragma warning restore CS0162 // Unreachable code detected

            var rule = ObjectLists_MyData.GetRule(orminv.InvoiceTypeMyData.Value, EntityEnum.TotalGrossValue);
            bool isempty = rule == RuleEnum.Empty;
            
            // When the gross-total rule is Empty on the newer path, neither branch runs, so the
            // summary totals are never assigned here.
            if (!isempty && !oldmantics) {

                // Called before any of the orminv totals below are read.
                UpdateTotalAmount(orminv, tornevo.Core.API.InvoiceCalculations.InvoiceCalculationsUse.None);

                decimal totalNetValue                                = isempty ? 0m : orminv.TotalNet;
                decimal totalVatAmount                               = isempty ? 0m : orminv.TotalTax;
                decimal totalFeesAmount                              = isempty ? 0m : orminv.TotalFeesAmount;
                decimal totalOtherTaxesAmount                        = isempty ? 0m : orminv.TotalOtherTaxesAmount;
                // For a VAT country other than the owner's, VAT is folded into net. For example,
                // net 100 and VAT 24 become net 124 and VAT 0, before the extra tax is added back
                // below.
                if (orminv.VATCountry_OtherThanOwners) {
                    totalNetValue += totalVatAmount;
                    totalVatAmount = 0m;
                }else if (orminv.VDetail.AllowEmptyValues == AllowEmptyValuesEnum.NotAvailableExceptTaxValues) {
                    totalNetValue = 0m;
                }


                /**

                    Για παρακράτηση (withheldAmount) δεν υπολογίζονται στο βασικό ΦΠΑ τα ποσά της παρακράτησης και εξακολουθεί να υπολογίζεται το ΦΠΑ στην πρώτη γραμμή και στο τελικό ποσό σαν να εναπομένει στον πωλητή

                    Για Τέλη (feesAmount)  θα θεωρούνται στο βασικό ΦΠΑ και υπολογίζονται στο συγκεντρωτικό ΦΠΑ.

                    Για Φόρους  (otherTaxesAmount)  θα θεωρούνται στο βασικό ΦΠΑ και υπολογίζονται στο συγκεντρωτικό ΦΠΑ.

                    Για Κρατήσεις (deductions) δεν χρειάζεται να αντιμετωπιστεί κάτι ιδιαίτερο στο ΦΠΑ.
                **/

                if (UseRecordForOtherAmountVat) {
                    // Amounts carrying VAT are counted in net and taken out of the fees and
                    // other-tax totals, so they are not counted twice.
                    totalNetValue       += orminv.TotalNetExtraAmountWithVAT;
                    totalFeesAmount     -= orminv.TotalNetFeesWithVAT;
                    totalOtherTaxesAmount -= orminv.TotalNetOtherTaxesWithVAT;
                }

                // Extra tax is added even after VAT was zeroed for a foreign VAT country.
                totalVatAmount          +=orminv.TotalExtraTax;        


                invsum.totalNetValue        = InvDocRounding(totalNetValue);
                invsum.totalVatAmount       = InvDocRounding(totalVatAmount);
                
                decimal totalWithheldAmount = InvDocRounding(orminv.TotalWithheldAmount);
                // Withheld, fees and other-tax totals are written only when their rounded value is
                // positive, so zero or negative values leave the field unset.
                if (totalWithheldAmount > 0.0m)
                                          invsum.totalWithheldAmount     = totalWithheldAmount;

                decimal totalFeesAmount1 = InvDocRounding(totalFeesAmount);
                if (totalFeesAmount1 > 0.0m)
                                          invsum.totalFeesAmount        = totalFeesAmount1;

                decimal totalOtherTaxesAmount1 = InvDocRounding(totalOtherTaxesAmount);
                if (totalOtherTaxesAmount1 > 0.0m)
                                          invsum.totalOtherTaxesAmount = totalOtherTaxesAmount1;

                invsum.totalStampDutyAmount = InvDocRounding(orminv.TotalStampDutyAmount);
                invsum.totalDeductionsAmount = InvDocRounding(orminv.TotalDeductionsAmount);
                // Gross comes straight from the invoice's after-tax total rather than from the
                // parts set above.
                invsum.totalGrossValue  = InvDocRounding(orminv.TotalAfterDTax);
                
            }else if (oldmantics) {

                // The old path rebuilds totals from the detail rows already on invdoc, so those
                // rows must be built before this call.
                var ir      = invdoc.invoiceDetails;
                invsum.totalNetValue = ir.Sum(x => x.netValue);

                for (int i = 0; i < ir.Length; i++) {
                    // Rows with vatCategory 8 are left out of the VAT total.
                    if (!(ir[i].vatCategory == 8)) //**! Check for 8: it is not a vat.
                        invsum.totalVatAmount += ir[i].vatAmount;
                }

                for (int i = 0; i < ir.Length; i++) {
                    if (ir[i].withheldAmount != 0)
                        invsum.totalWithheldAmount += ir[i].withheldAmount;
                }

                // Each item's deduction is rounded before summing, so the total can differ from
                // rounding the unrounded sum.
                invsum.totalDeductionsAmount = orminv.Items.Sum(x => InvDocRounding(x.DeductionsAmountFinal.GetValueOrDefault()));

                // Fees, other taxes and stamp duty are never assigned on this path, so they
                // contribute whatever the new summary already holds.
                invsum.totalGrossValue = invsum.totalNetValue +
                                         invsum.totalVatAmount +
                                         invsum.totalOtherTaxesAmount +
                                         invsum.totalFeesAmount -
                                         invsum.totalWithheldAmount +
                                         invsum.totalStampDutyAmount -
                                         invsum.totalDeductionsAmount;

            }

            if (orminv.DocumentType == DocumentTypeEnum.Invoices) { //for payments document, there is no incomeclassification

                // Classification sums are worked out from the document rows and the totals just
                // set. A failure returns the merged messages with no summary object.
                var classification_Inv_Result           = mydata.Invoices.CalculateInvSumClassification(invdoc, invsum);
                if (!classification_Inv_Result.Finished) {
                    result.MergeItems(classification_Inv_Result);
                    return result;
                }

            }

            result.Object       = invsum;
            return result;

        }
        
    }

}
