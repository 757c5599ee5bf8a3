/*
 * Collects the invoice-wide results: a VAT breakdown keyed by string, the line count, and net, VAT
 * and gross totals. All three totals start at zero with 2 decimal places. IsConsistent checks that
 * net plus VAT matches gross within a tolerance.
 */
using tornevo.Core.API.InvoiceCalculations;
using tornevo.Core.API.Utils;
using Spectre.Console;

using System;
using System.Collections.Generic;

using static tornevo.Core.API.InvoiceCalculations.InvoicingValuesCreator;

namespace tornevo.Core.API.InvoiceCalculations
{
    public class InvoicingTotals
    {
        /// <summary>
        /// The printer sorts these entries by VAT rate value, so the key string does not affect
        /// display order.
        /// </summary>
        public Dictionary<string, CalculationResult<InvoicingVATSummary>> VATSummary { get; set; } = [];

        public int LineCount { get; set; } = 0;

        public InvoicingTotals()
        {
            TotalNet = InvoicingTotalAmount.GetNew(0, null, InvoicingValuesEnum.TotalAmount);
            TotalVAT = InvoicingTotalAmount.GetNew(0, null, InvoicingValuesEnum.TotalAmount);
            TotalGross = InvoicingTotalAmount.GetNew(0, null, InvoicingValuesEnum.TotalAmount);
        }
        public InvoicingTotalAmount TotalNet { get; set; }
        public InvoicingTotalAmount TotalVAT { get; set; }
        public InvoicingTotalAmount TotalGross { get; set; }

        public bool IsConsistent(decimal tolerance = 0.01m)
        {
            // Example: net 100.00 and VAT 24.00 give 124.00. A gross of 124.01 passes with the
            // default 0.01 tolerance, but 124.02 fails. All three totals must be non-null.
            var calculatedGross = TotalNet.Value + TotalVAT.Value;
            return Math.Abs(calculatedGross - TotalGross.Value) <= tolerance;
        }
    }

}
