/*
 * Exposes one TaxTotalsType entry as read-only display values, with the numeric tax type shown by
 * its enum name.
 */
using tornevo.Core.PersistentData;
using tornevo.Core.WebRequests.MyData;

namespace tornevo.Core.ORM.Model.myDATA
{
    public class TaxTotalsTypeObject
    {
        TaxTotalsType taxtotals { get; set; }

        public TaxTotalsTypeObject(TaxTotalsType taxtotals)
        {
            this.taxtotals = taxtotals;
        }

        public string taxtotals_taxType
        {
            get
            {
                // The integer is cast to TotalsTaxType. A number with no matching member prints as
                // digits.
                return ((TotalsTaxType)taxtotals.taxType).ToString();
            }
        }
        public int taxtotals_taxCategory => taxtotals.taxCategory;

        public decimal taxtotals_underlyingValue => taxtotals.underlyingValue;

        public decimal taxtotals_taxAmount => taxtotals.taxAmount;
    }
}
