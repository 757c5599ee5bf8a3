/*
 * Holds one invoice line: a description plus typed quantity, unit price, discount, VAT rate and
 * net, VAT and gross amounts. Constructors build these through InitializeFields, which can skip
 * null inputs so that those fields stay unset. GetInputCase then looks at which fields carry
 * values and chooses the calculation scenario, or returns an error that lists every flag it
 * checked.
 */
using tornevo.Core.Model;
using tornevo.Core.API.Utils;

namespace tornevo.Core.API.InvoiceCalculations
{
    public class InvoiceLineItem
    {
        public string Description { get; set; } = string.Empty;

        public InvoicingQuantity Quantity { get; set; }
        public InvoicingAmount UnitValue { get; set; }
        public InvoicingPercent DiscountPercent { get; set; }
        public InvoicingVATRate VATRate { get; set; }
        public InvoicingAmount NetAmount { get; set; }
        public InvoicingAmount VATAmount { get; set; }
        public InvoicingAmount GrossAmount { get; set; }

        /// <summary>
        /// When ignoreIfNullValue is true, a null argument leaves its field null, and GetInputCase
        /// uses that to tell which inputs were given. A null description is stored as an empty
        /// string.
        /// </summary>
        public InvoiceLineItem(string description, decimal? quantity, InvoicingVATRate vatRate, decimal? unitValue, decimal? netAmount, decimal? grossAmount, decimal? discountPercent = 0, bool ignoreIfNullValue = true)
        {
            Description = description ?? string.Empty;
            var result = InitializeFields(quantity, vatRate, unitValue, netAmount, grossAmount, discountPercent, ignoreIfNullValue);
        }
        /// <summary>
        /// Every field is set, even to zero, because ignoreIfNullValue is false. The VAT rate is
        /// therefore never null.
        /// </summary>
        public InvoiceLineItem()
        {
            InitializeFields(0, new InvoicingVATRate(0, 0), 0, 0, 0, 0, false);
        }
        /// <summary>
        /// Each field is written when skipping is off or its argument is present. A null argument
        /// then becomes 0, so with skipping off a missing gross gives a zero amount rather than
        /// null.
        /// </summary>
        Result InitializeFields(decimal? quantity, InvoicingVATRate vatRate, decimal? unitValue, decimal? netAmount, decimal? grossAmount, decimal? discountPercent = 0, bool ignoreIfNullValue = true)
        {
            // The VAT amount is not a parameter. It starts at zero on every construction.
            decimal? vatAmount = 0;
            var result = new Result();

            if (!ignoreIfNullValue || quantity.HasValue) Quantity = InvoicingAmount.GetNew_Quantity(quantity ?? default);
            if (!ignoreIfNullValue || vatRate != null) VATRate = vatRate;
            if (!ignoreIfNullValue || unitValue.HasValue) UnitValue = InvoicingAmount.GetNew_UnitValue(unitValue ?? default);
            if (!ignoreIfNullValue || grossAmount.HasValue) GrossAmount = InvoicingAmount.GetNew_GrossAmount(grossAmount ?? default);
            // The discount defaults to 0 rather than null, so it stays unset only when null is
            // passed explicitly and skipping is on.
            if (!ignoreIfNullValue || discountPercent.HasValue) DiscountPercent = InvoicingAmount.GetNew_DiscountPercent(discountPercent ?? 0);
            if (!ignoreIfNullValue || netAmount.HasValue) NetAmount = InvoicingAmount.GetNew_NetAmount(netAmount ?? default);
            if (!ignoreIfNullValue || vatAmount.HasValue) VATAmount = InvoicingAmount.GetNew_VATAmount(vatAmount ?? default);

            return result;
        }

        /// <summary>
        /// Quantity, unit price and gross count as present only when their value is not null or
        /// default (zero), and the VAT rate only when it is not null. A null field makes a "?. ==
        /// false" test false.
        /// </summary>
        public Result<InputCase> GetInputCase(InputCase? inputCase = null)
        {
            var result = new Result<InputCase>();
            var hasQuantity = Quantity?.ValueIsNullOrDefault() == false;
            var hasUnitPrice = UnitValue?.ValueIsNullOrDefault() == false;
            // The discount uses a null-only test, so a zero discount still counts as given.
            // Scenario three therefore needs the discount left null.
            var hasDiscount = DiscountPercent?.ValueIsNull() == false;
            var hasFPA = VATRate != null;
            var hasGross = GrossAmount?.ValueIsNullOrDefault() == false;

            // Check for complete scenario: Q + P + S + I
            if (hasQuantity && hasUnitPrice && hasDiscount && hasFPA &&
                (inputCase == InputCase.QuantityUnitPriceDiscountVAT || !hasGross))
            {
                // Quantity, price, discount and rate are all present, and either gross is absent
                // or the caller forced this scenario.
                result.Object = InputCase.QuantityUnitPriceDiscountVAT;
            }
            // Check for scenario: Q + S + I + G  
            else if (hasQuantity && !hasUnitPrice && hasDiscount && hasFPA && hasGross)
            {
                result.Object = InputCase.QuantityVATDiscountGross;
            }
            // Check for scenario: Q + P + I + G (no discount)
            else if (hasQuantity && hasUnitPrice && !hasDiscount && hasFPA && hasGross)
            {
                result.Object = InputCase.QuantityUnitPriceVATGross;
            }
            else 
            {
                // Example: quantity 2, price 10, discount 0, a VAT rate and gross 24.8, with no
                // forced case. Scenario one fails because gross is present, scenario two fails
                // because a price is given, and scenario three fails because a discount is
                // present, so the call ends here.
                result.AddError(new string[] {
                    "Input fields don't match any supported scenario:",
                    $"hasDiscount: {hasDiscount}, hasFPA:{hasFPA}, hasGross:{hasGross}, ",
                    $"hasQuantity:{hasQuantity}, hasUnitPrice:{hasUnitPrice}"
                }.ToTextLines());
            }

            return result;
        }
    }
}
