/*
 * Derives the discount percent of a line item from its quantity, unit value, gross amount and VAT
 * rate. Calculate validates the input, computes the exact net and VAT, and rounds the implied
 * discount to the DiscountPercent setting. It then builds a provisional final line with zero net
 * and passes the result to FinalCommon. ValidateConsistency checks only that the final net plus
 * VAT matches gross within 0.001.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.InvoiceCalculations
{
    public class DiscountCalculationStrategy : CalculationStrategy
    {
        public DiscountCalculationStrategy(Dictionary<InvoicingValuesEnum, IInvoicingValue>? valueConfigurations = null)
            : base(valueConfigurations)
        {
        }

        public override Result<CalculationResult<InvoiceLineItem>> Calculate(InvoiceLineItem input)
        {
            Result<CalculationResult<InvoiceLineItem>> result = new();

            // A failed base validation returns the result at once, with no figures computed.
            if (!result.Check(ValidateInput(input)))
                return result;

            // All three inputs must be set and non-default, because quantity times unit value is a
            // divisor below.
            if (input.Quantity.ValueIsNullOrDefault() ||
                input.UnitValue.ValueIsNullOrDefault() ||
                input.GrossAmount.ValueIsNullOrDefault())
            {
                result.AddError("Required: Quantity, UnitPrice, GrossAmount");
                return result;
            }

            CalculationResult<InvoiceLineItem> calcResult = new();

            // The rate is a fraction added to one, so gross 119 at VAT rate 0.19 gives an exact
            // net of 100.
            calcResult.ExactNetAmount = input.GrossAmount.Value / (1 + input.VATRate.Value);
            // The discount is the gap between the undiscounted net and the exact net: quantity 2
            // at unit 60 gives 120, a discount amount of 20, and 16.666... percent.
            decimal grossBeforeDiscountClose = input.Quantity.Value * input.UnitValue.Value;
            decimal discountAmountClose = grossBeforeDiscountClose - calcResult.ExactNetAmount;
            decimal discountPercentClose = (discountAmountClose / grossBeforeDiscountClose) * 100;

            calcResult.ExactUnitPrice = input.UnitValue.Value;
            calcResult.ExactGrossAmount = input.GrossAmount.Value;

            // The net is rounded by MathUtils.RoundAmount's default and VAT takes the remainder of
            // gross, so the two add up to gross exactly, here 100 and 19.
            decimal calculatedNetRounded = MathUtils.RoundAmount(calcResult.ExactNetAmount);
            calcResult.ExactVATAmount = input.GrossAmount.Value - calculatedNetRounded;
            // Only the discount percent goes through the configured DiscountPercent rounding, for
            // example 16.67 if two decimals are set.
            decimal roundedDiscountPercentClose = RoundValue(discountPercentClose, InvoicingValuesEnum.DiscountPercent);

            // Net is not an input of this case (it may be unset); the final rounding sets it from
            // the exact figure.
            calcResult.FinalLineItem = new InvoiceLineItem(
                input.Description,
                input.Quantity.Value,
                input.VATRate,
                input.UnitValue.Value,
                0m,
                input.GrossAmount.Value,
                roundedDiscountPercentClose,
                true);

            result.Object = calcResult;
            FinalCommon(result);
            return result;
        }

        protected override ResultItem? ValidateConsistency(CalculationResult<InvoiceLineItem> r)
        {
            InvoiceLineItem final = r.FinalLineItem;
            // Discount and unit value are not rechecked here. Only net plus VAT is compared with
            // gross, and null is returned either way, with problems recorded on the result.
            decimal calculatedGross = final.NetAmount.Value + final.VATAmount.Value;
            decimal grossDiff = Math.Abs(calculatedGross - final.GrossAmount.Value);
            if (grossDiff > 0.001m)
            {
                ResultItem r2 = new(
                    $"Calculated values are inconsistent with input: CalculatedGross={calculatedGross}, GrossDiff={grossDiff}");
                r.ValidationMessages.Add(r2);
                r.IsConsistent = false;
            }
            return null;
        }
    }
}
