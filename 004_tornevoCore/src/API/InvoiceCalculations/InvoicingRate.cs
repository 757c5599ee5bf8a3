/*
 * Defines a rate value type: an InvoicingValue marked with the Rate usage, which defaults to zero,
 * the VATRate kind and 2 decimal places.
 */
using tornevo.Core.Model;

namespace tornevo.Core.API.InvoiceCalculations
{
    public class InvoicingRate : InvoicingValue
    {
        #region Constructors

        public InvoicingRate() : this(0, InvoicingValuesEnum.VATRate, 2)
        {
        }

        public InvoicingRate(decimal value, InvoicingValuesEnum valueKind, int decimalPlaces, int? MinimumDecimalPlaces = null, string description = "")
            : base(value, valueKind, decimalPlaces, MinimumDecimalPlaces, description)
        {
            Usage = CommonNumericUsage.Rate;
            Value = value;
        }

        #endregion
    }

}
