/*
 * Flattens a myDATA invoice summary into eight decimal totals: net, VAT, withheld, fees, stamp
 * duty, other taxes, deductions and gross. The constructor copies each total once and keeps the
 * source summary in a private property.
 */
using System.ComponentModel.DataAnnotations;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.ORM.Model.Parochos;
using tornevo.Core.Model.POS;
namespace tornevo.Core.ORM.Model
{
    public class InvoiceSummary
    {
        InvoiceSummaryType invoicesummary { get; set; }
        /// <summary>
        /// A null summary gives zero for every total, so all eight totals always hold a value. The
        /// totals are decimal copies, so later changes to the source summary do not reach them.
        /// </summary>
        public InvoiceSummary(InvoiceSummaryType summary)
        {
            this.invoicesummary = summary;
            this.totalNetValue = summary?.totalNetValue ?? decimal.Zero;
            this.totalVatAmount = summary?.totalVatAmount ?? decimal.Zero;
            this.totalWithheldAmount = summary?.totalWithheldAmount ?? decimal.Zero;
            this.totalFeesAmount = summary?.totalFeesAmount ?? decimal.Zero;
            this.totalStampDutyAmount = summary?.totalStampDutyAmount ?? decimal.Zero;
            this.totalOtherTaxesAmount = summary?.totalOtherTaxesAmount ?? decimal.Zero;
            this.totalDeductionsAmount = summary?.totalDeductionsAmount ?? decimal.Zero;
            this.totalGrossValue = summary?.totalGrossValue ?? decimal.Zero;
        }
        [ModelImmutable]
        public decimal totalNetValue { get; set; }
        [ModelImmutable]
        public decimal totalVatAmount { get; set; }
        [ModelImmutable]
        public decimal totalWithheldAmount { get; set; }
        [ModelImmutable]
        public decimal totalFeesAmount { get; set; }
        [ModelImmutable]
        public decimal totalStampDutyAmount { get; set; }
        [ModelImmutable]
        public decimal totalOtherTaxesAmount { get; set; }
        [ModelImmutable]
        public decimal totalDeductionsAmount { get; set; }
        [ModelImmutable]
        public decimal totalGrossValue { get; set; }
    }
}
