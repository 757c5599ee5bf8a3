/*
 * Works a line item backwards from its gross amount, VAT rate and discount percent to its net
 * amount, VAT amount and undiscounted unit price. Calculate validates the input and fills a
 * CalculationResult with exact figures. It then builds a provisional final line item with zero
 * unit value and net, and hands the result to the base class's FinalCommon. ValidateConsistency
 * rebuilds the net from quantity, unit value and discount on that final line, and marks the result
 * inconsistent when net or gross drift by more than 0.001.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.InvoiceCalculations
{
    public class DecompositionCalculationStrategy : CalculationStrategy
    {
        public DecompositionCalculationStrategy(Dictionary<InvoicingValuesEnum, IInvoicingValue>? valueConfigurations = null)
            : base(valueConfigurations)
        {
        }

        public override Result<CalculationResult<InvoiceLineItem>> Calculate(InvoiceLineItem input)
        {
            Result<CalculationResult<InvoiceLineItem>> result = new();

            // If the base validation fails, the result is returned with its errors before any
            // figure is computed.
            if (!result.Check(ValidateInput(input)))
                return result;

            // Quantity and GrossAmount must be set and non-default, since quantity is a divisor
            // below.
            if (input.Quantity.ValueIsNullOrDefault() ||
                input.GrossAmount.ValueIsNullOrDefault() ||
                input.DiscountPercent?.ValueIsNull() is true)
            {
                result.AddError("Required: Quantity, GrossAmount, DiscountPercent");
                return result;
            }

            CalculationResult<InvoiceLineItem> calcResult = new();

            // VATRate is a fraction added to one, so gross 119 at rate 0.19 gives an exact net of
            // 100; an unset rate counts as its default.
            calcResult.ExactNetAmount = input.GrossAmount.Value / (1 + input.VATRate.ValueOrDefault);

            // This undoes the percentage discount: net 100 at 10 percent gives 111.11..., and with
            // quantity 2 the exact unit price is 55.555....
            decimal netAmountBeforeDiscount = calcResult.ExactNetAmount / (1 - input.DiscountPercent.Value / 100);
            calcResult.ExactUnitPrice = netAmountBeforeDiscount / input.Quantity.Value;

            // Round NetAmount to configured decimals and derive VAT from that rounded net
            decimal roundedNet = RoundValue(calcResult.ExactNetAmount, InvoicingValuesEnum.NetAmount);
            // VAT is the remainder of gross over the rounded net, so net plus VAT equals gross
            // exactly; with the net rounded to 100, the VAT is 19.
            calcResult.ExactVATAmount = input.GrossAmount.Value - roundedNet;
            calcResult.ExactGrossAmount = input.GrossAmount.Value;

            // Unit price and net are set from the exact figures by the final rounding.
            calcResult.FinalLineItem = new InvoiceLineItem(
                input.Description,
                input.Quantity.Value,
                input.VATRate,
                0m,
                0m,
                input.GrossAmount.Value,
                input.DiscountPercent.Value,
                true);

            result.Object = calcResult;
            FinalCommon(result);
            return result;
        }

        protected override ResultItem? ValidateConsistency(CalculationResult<InvoiceLineItem> r)
        {
            InvoiceLineItem final = r.FinalLineItem;

            // This is the gross check: the final line's net plus VAT must match its gross.
            decimal calculatedGross = final.NetAmount.Value + final.VATAmount.Value;
            decimal grossDiff = Math.Abs(calculatedGross - final.GrossAmount.Value);
            decimal qty = final.Quantity.Value;
            decimal unitValue = final.UnitValue.Value;

            // The discounted net is recomputed from quantity times unit value less the discount,
            // then rounded to the NetAmount decimals before it is compared with the final net.
            decimal grossBeforeDiscount = qty * unitValue;
            decimal discountAmount = grossBeforeDiscount * (final.DiscountPercent.Value / 100);
            decimal netAmountBeforeDiscount = grossBeforeDiscount - discountAmount;

            int netDecimals = GetDecimalPlaces(InvoicingValuesEnum.NetAmount);
            decimal expectedRoundedNet = MathUtils.RoundAmount(netAmountBeforeDiscount, netDecimals);
            decimal netDiff = Math.Abs(expectedRoundedNet - final.NetAmount.Value);

            // Differences up to 0.001 are tolerated. The method returns null in both cases and
            // reports problems only through ValidationMessages and IsConsistent.
            if (grossDiff > 0.001m || netDiff > 0.001m)
            {
                ResultItem r2 = new(
                    $"Calculated values are inconsistent with input: NetDiff={netDiff}, GrossDiff={grossDiff}");
                r.ValidationMessages.Add(r2);
                r.IsConsistent = false;
            }
            return null;
        }
    }
}
