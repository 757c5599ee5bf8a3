/*
 * Defines an amount type for invoice totals, whose constructors default to the TotalAmount kind
 * and 2 decimal places. Its GetNew hides the base version and goes through the central factory.
 */
namespace tornevo.Core.API.InvoiceCalculations
{
    public class InvoicingTotalAmount : InvoicingAmount
    {
        public InvoicingTotalAmount(decimal value, InvoicingValuesEnum valueKind, int decimalPlaces, int? MinimumDecimalPlaces = null, string description = "")
           : base(value, valueKind, decimalPlaces, MinimumDecimalPlaces, description)
        {
        }
        public InvoicingTotalAmount() : this(0, InvoicingValuesEnum.TotalAmount, 2)
        {
        }

        /// <summary>
        /// This passes a literal 0 as the value, so the call resolves to the decimal value
        /// constructor with the given number of places.
        /// </summary>
        public InvoicingTotalAmount(int decimalPlaces = 2) : this(0, decimalPlaces)
        {
        }

        public InvoicingTotalAmount(decimal value, int decimalPlaces = 2) : this(value, InvoicingValuesEnum.TotalAmount, decimalPlaces)
        {
        }
        /// <summary>
        /// A null value returns null without calling the factory. A decimalPlaces argument replaces
        /// the factory's 2 places.
        /// </summary>
        public new static InvoicingTotalAmount? GetNew(decimal? value = null, int? decimalPlaces = null, InvoicingValuesEnum valueKind = InvoicingValuesEnum.TotalAmount)
        {
            return value == null ? default : InvoicingValuesCreator.GetNew<InvoicingTotalAmount>(valueKind, value.Value, decimalPlaces);
        }
    }
}
