/*
 * Presents a VAT-grouped slice of invoice items as a report data object whose derived amounts
 * combine item fees, taxes and deductions.
 */
using tornevo.Core.ORM.Interfaces;
using System.Data;
using System.Linq;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// Helper class to filter out invoice items 
    /// grouped by VATRate, IsVatIncl...Not SAVED from ClientUI at the moment
    /// </summary>
    public class InvoiceVATObject : ReportDataObject, ITimeValue, ISupportCustomFields
    {
        public InvoiceVATObject() : base()
        {

        }

        public InvoiceVATObject(DataRow row) : base(row)
        {
        }

        public InvoiceVATObject(Dict row) : base(row)
        {
        }

        /// <summary>
        /// Fees, other taxes and stamp duty are added with no VAT.
        /// </summary>
        public decimal ItemTotalExtraAmount
        {
            get
            {
                return this.ItemFeesAmount +
                    this.ItemOtherTaxesAmount +
                    this.ItemStampDutyAmount;
            }
        }

        public decimal ItemTotalDeductionsAmount
        {
            get
            {
                return this.ItemWithheldAmount +
                    this.ItemDeductionsAmount;
            }
        }

        public decimal ItemTotalExtraVatAmount
        {
            get
            {
                return this.ItemFeesVatAmount +
                    this.ItemOtherTaxesVatAmount;
            }
        }

        /// <summary>
        /// Adds the extras and their VAT to the after-VAT value, then subtracts deductions. For
        /// example, a value of 100, extras of 5, extra VAT of 1.2 and deductions of 3 give 103.2.
        /// </summary>
        public decimal InvoiceVATTotalAmount
        {
            get
            {
                return this.ItemValueAfterFPA +
                    this.ItemTotalExtraAmount +
                    this.ItemTotalExtraVatAmount -
                    this.ItemTotalDeductionsAmount;
            }
        }
    }
}
