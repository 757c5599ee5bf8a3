/*
 * Exposes the totals of an InvoiceSummaryType as read-only decimal properties that each read one
 * field of the wrapped summary. The summary is taken at construction and never replaced.
 */
using tornevo.Core.WebRequests.MyData;

namespace tornevo.Core.ORM.Model.myDATA
{
    public class InvoiceSummaryTypeObject
    {
        InvoiceSummaryType invoicesummary { get; set; }

        public InvoiceSummaryTypeObject(InvoiceSummaryType summary)
        {
            invoicesummary = summary;
        }



        /// <summary>
        /// Each getter reads the wrapped summary live, so any later change to the summary shows up
        /// here.
        /// </summary>
        public decimal invoicesummary_totalNetValue => invoicesummary.totalNetValue;
        public decimal invoicesummary_totalVatAmount => invoicesummary.totalVatAmount;
        public decimal invoicesummary_totalWithheldAmount => invoicesummary.totalWithheldAmount;
        public decimal invoicesummary_totalFeesAmount => invoicesummary.totalFeesAmount;
        public decimal invoicesummary_totalStampDutyAmount => invoicesummary.totalStampDutyAmount;
        public decimal invoicesummary_totalOtherTaxesAmount => invoicesummary.totalOtherTaxesAmount;
        public decimal invoicesummary_totalDeductionsAmount => invoicesummary.totalDeductionsAmount;
        public decimal invoicesummary_totalGrossValue => invoicesummary.totalGrossValue;
    }
}
