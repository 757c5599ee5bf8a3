/*
 * Maps each invoice value kind to a factory that sets its type and decimal places. Quantity, unit
 * price and discount use 5 places, the VAT rate uses 4, and amounts and totals use 2. GetNew<T>
 * looks up the kind in AllValueList, casts the result and can override the decimal places.
 * AllDefaultValuesList holds a zero instance for each kind, built from the same table.
 */
using tornevo.Core.ORM.Model;
using static tornevo.Core.API.InvoiceCalculations.InvoicingValuesCreator;

namespace tornevo.Core.API.InvoiceCalculations
{
    public static class InvoicingValuesCreator
    {
        #region Static Factory Methods

        public static InvoicingQuantity ItemQuantity(decimal value)
            => new InvoicingQuantity(value, InvoicingValuesEnum.ItemQuantity, 5);
        public static InvoicingAmount UnitValue(decimal value)
            => new InvoicingAmount(value, InvoicingValuesEnum.UnitPrice, 5);
        public static InvoicingPercent DiscountPercent(decimal value)
            => new InvoicingPercent(value, InvoicingValuesEnum.DiscountPercent, 5);
        public static InvoicingVATRate VATRate(decimal value)
            => new InvoicingVATRate(value, 4);
        public static InvoicingAmount NetAmount(decimal value)
            => new InvoicingAmount(value, InvoicingValuesEnum.NetAmount, 2);
        public static InvoicingAmount VATAmount(decimal value)
            => new InvoicingAmount(value, InvoicingValuesEnum.VATAmount, 2);
        public static InvoicingAmount GrossAmount(decimal value)
            => new InvoicingAmount(value, InvoicingValuesEnum.GrossAmount, 2);

        public static InvoicingTotalAmount TotalAmount(decimal value)
            => new InvoicingTotalAmount(value, 2);

        /// <summary>
        /// A kind missing from the table makes the dictionary indexer throw. If the factory's
        /// object is not a T, the cast gives null; that null is returned unless decimalPlaces is
        /// given, and then the assignment dereferences it. Each call returns a new instance.
        /// </summary>
        public static T? GetNew<T>(InvoicingValuesEnum valueKind, decimal value, int? decimalPlaces = null) where T : class, IInvoicingValue, new()
        {
            var newValue = AllValueList[valueKind].Invoke(value) as T;
            if (decimalPlaces.HasValue) newValue.DecimalPlaces = decimalPlaces.Value;
            return newValue;
        }

        public static Dictionary<InvoicingValuesEnum, Func<decimal, IInvoicingValue>> AllValueList = new()
        {
            { InvoicingValuesEnum.ItemQuantity , v => ItemQuantity(v)},
            { InvoicingValuesEnum.UnitPrice , v => UnitValue(v)},
            { InvoicingValuesEnum.DiscountPercent , v => DiscountPercent(v)},
            { InvoicingValuesEnum.VATRate , v => VATRate(v)},
            { InvoicingValuesEnum.NetAmount , v => NetAmount(v)},
            { InvoicingValuesEnum.VATAmount , v => VATAmount(v)},
            { InvoicingValuesEnum.GrossAmount , v => GrossAmount(v)},
            { InvoicingValuesEnum.TotalAmount , v => TotalAmount(v)},

        };

        /// <summary>
        /// Static field initializers run in source order, so this line must stay below
        /// AllValueList. If it were moved above, it would read a null dictionary during type
        /// initialization.
        /// </summary>
        public static Dictionary<InvoicingValuesEnum, IInvoicingValue> AllDefaultValuesList = AllValueList.ToDictionary(kvp => kvp.Key, kvp => kvp.Value(0));


        #endregion
    }

}
