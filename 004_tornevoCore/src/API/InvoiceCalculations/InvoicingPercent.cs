/*
 * Defines a percentage value type that takes its value, kind and decimal places from
 * InvoicingValue and marks its usage as Percent. GetNew builds instances through the central
 * factory table. The explicit IInvoicingValue members pass Value and DecimalPlaces through to the
 * base members.
 */
using tornevo.Core.Model;

namespace tornevo.Core.API.InvoiceCalculations
{
    // Concreto classes for discount percentage
    public class InvoicingPercent : InvoicingValue, IInvoicingValue
    {
        #region Constructors

        /// <summary>
        /// The parameterless constructor uses the VATRate kind with 2 decimal places.
        /// </summary>
        public InvoicingPercent() : this(0, InvoicingValuesEnum.VATRate, 2)
        {
        }

        public InvoicingPercent(decimal value, InvoicingValuesEnum valueKind, int decimalPlaces, int? MinimumDecimalPlaces = null, string description = "")
            : base(value, valueKind, decimalPlaces, MinimumDecimalPlaces, description)
        {
            Usage = CommonNumericUsage.Percent;
            // Value is assigned a second time after Usage is set to Percent, so this assignment
            // runs with the usage already in place.
            Value = value;
        }

        #endregion
        /// <summary>
        /// A null value becomes 0. The kind picks the factory, which defaults to the 5-decimal
        /// discount one.
        /// </summary>
        internal static InvoicingPercent? GetNew(decimal? value, InvoicingValuesEnum valueKind = InvoicingValuesEnum.DiscountPercent)
        {
            var newValue = InvoicingValuesCreator.GetNew<InvoicingPercent>(valueKind, value ?? 0);
            if (newValue != null) return newValue;
            return null;
        }


        decimal IInvoicingValue.Value
        {
            get => base.Value;
            set => base.Value = value;
        }
        int IInvoicingValue.DecimalPlaces
        {
            get => base.DecimalPlaces;
            set => base.DecimalPlaces = value;
        }

    }

}
