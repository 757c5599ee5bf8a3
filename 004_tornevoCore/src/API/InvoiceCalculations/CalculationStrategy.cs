/*
 * Computes an invoice line's net, VAT and gross amounts from quantity, unit price, discount
 * percent and VAT rate, then rounds them and checks them against each other. A concrete strategy's
 * Calculate validates the input and puts the exact, unrounded amounts into a CalculationResult. It
 * then builds a new line item and calls FinalCommon, which writes those exact figures into the
 * item's rounded values before running the strategy's consistency check. Decimal places for each
 * value kind come from a configuration dictionary.
 */
using System;
using System.Collections.Generic;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.InvoiceCalculations
{
    /// <summary>
    /// Carries the unrounded figures of one calculation together with the line item built from
    /// them. IsConsistent starts true and is cleared only by a failed consistency check.
    /// </summary>
    public class CalculationResult<T>
    {
        public decimal ExactNetAmount { get; set; }
        public decimal ExactVATAmount { get; set; }
        public decimal ExactGrossAmount { get; set; }
        public decimal ExactUnitPrice { get; set; }
        public T FinalLineItem { get; set; }

        public bool IsConsistent { get; set; } = true;
        public List<ResultItem> ValidationMessages { get; set; } = new List<ResultItem>();
    }

    public abstract class BaseCalculationStrategy<T>
    {
        protected readonly Dictionary<InvoicingValuesEnum, IInvoicingValue> ValueConfigurations;

        protected BaseCalculationStrategy(Dictionary<InvoicingValuesEnum, IInvoicingValue> valueConfigurations = null)
        {
            // A null argument selects InvoicingValuesCreator.AllDefaultValuesList, so every
            // strategy has a configuration to read decimal places from.
            ValueConfigurations = valueConfigurations ?? InvoicingValuesCreator.AllDefaultValuesList;
        }

        protected decimal RoundValue(decimal value, InvoicingValuesEnum valueType)
        {
            // The dictionary indexer throws KeyNotFoundException when the value kind has no entry
            // in the configuration.
            var config = ValueConfigurations[valueType];
            return MathUtils.RoundAmount(value, config.DecimalPlaces);
        }

        protected int GetDecimalPlaces(InvoicingValuesEnum valueType)
        {
            return ValueConfigurations[valueType].DecimalPlaces;
        }

        protected abstract ResultItem ValidateConsistency(CalculationResult<T> r);
        protected abstract void ApplyFinalRounding(T item, CalculationResult<T> result);
        protected abstract void FinalCommon(Result<CalculationResult<T>> r);
    }

    public abstract class CalculationStrategy : BaseCalculationStrategy<InvoiceLineItem>
    {
        protected CalculationStrategy(Dictionary<InvoicingValuesEnum, IInvoicingValue> valueConfigurations = null)
            : base(valueConfigurations) { }

        public abstract Result<CalculationResult<InvoiceLineItem>> Calculate(InvoiceLineItem input);

        protected virtual ResultItem ValidateInput(InvoiceLineItem input)
        {
            if (input.VATRate== null)
                return new ResultItem("VAT rate is required");

            return null;
        }

        protected override void FinalCommon(Result<CalculationResult<InvoiceLineItem>> r)
        {
            // Relies on r.Object already being set; Calculate assigns it just before calling this
            // method.
            var result = r.Object!;

            // 3. ΤΕΛΙΚΟ ROUNDING
            ApplyFinalRounding(result.FinalLineItem, result);

            // 4. ΕΛΕΓΧΟΣ ΣΥΝΕΠΕΙΑΣ
            r.Check(ValidateConsistency(result));
        }

        protected override void ApplyFinalRounding(InvoiceLineItem item, CalculationResult<InvoiceLineItem> result)
        {
            // Passes null for quantity, discount and VAT rate, and the exact computed figures for
            // unit price, net, VAT and gross.
            item.Quantity.SetRoundValue(null);
            item.UnitValue.SetRoundValue(result.ExactUnitPrice);
            item.DiscountPercent.SetRoundValue(null);
            item.NetAmount.SetRoundValue(result.ExactNetAmount);
            item.VATAmount.SetRoundValue(result.ExactVATAmount);
            item.GrossAmount.SetRoundValue(result.ExactGrossAmount);
            item.VATRate.SetRoundValue(null);
        }
    }

    


    #region Strategies

    // STANDARD Calculation Strategy
    public class StandardCalculationStrategy : CalculationStrategy
    {
        public StandardCalculationStrategy(Dictionary<InvoicingValuesEnum, IInvoicingValue> valueConfigurations = null)
            : base(valueConfigurations) { }

        public override Result<CalculationResult<InvoiceLineItem>> Calculate(InvoiceLineItem input)
        {
            Result<CalculationResult<InvoiceLineItem>> res = new Result<CalculationResult<InvoiceLineItem>>();

            if (!res.Check(ValidateInput(input)))
                return res;

            // The discount test fails both when DiscountPercent itself is null (null != false is
            // true) and when ValueIsNull returns true.
            if (input.Quantity.ValueIsNullOrDefault() ||
                input.UnitValue.ValueIsNullOrDefault() ||
                input.DiscountPercent?.ValueIsNull() != false)
            {
                res.AddError("Required: Quantity, UnitPrice, DiscountPercent");
                return res;
            }

            var result = new CalculationResult<InvoiceLineItem>();

            // Example: quantity 3, unit price 10 and discount 10 give grossUnits 30, discount 3
            // and net 27. The VAT rate is multiplied in as a fraction, so a rate of 0.24 gives VAT
            // 6.48 and gross 33.48.
            var grossUnits = input.Quantity.Value * input.UnitValue.Value;
            var discount = grossUnits * (input.DiscountPercent.Value / 100m);
            result.ExactNetAmount = grossUnits - discount;
            result.ExactVATAmount = result.ExactNetAmount * input.VATRate.Value;
            result.ExactGrossAmount = result.ExactNetAmount + result.ExactVATAmount;
            result.ExactUnitPrice = input.UnitValue.Value;

           

            // Net and gross are not inputs of this case (they may be unset); the final rounding sets
            // them from the exact figures just computed.
            result.FinalLineItem = new InvoiceLineItem(input.Description, input.Quantity.Value, input.VATRate,
                input.UnitValue.Value, 0m, 0m, input.DiscountPercent.Value,
                true);

            res.Object = result;
            FinalCommon(res);


            return res;
        }

        protected override ResultItem ValidateConsistency(CalculationResult<InvoiceLineItem> r)
        {
            var item = r.FinalLineItem;

            // Calculate expected amounts using unrounded inputs and discount
            var expectedNet = item.Quantity.Value * item.UnitValue.Value * (1 - item.DiscountPercent.Value / 100);
            // The expected net is rounded away from zero to the configured net decimal places,
            // then compared with the stored net. Example: an expected 26.995 rounds to 27.00, and
            // a stored 26.99 gives a difference of 0.01, which is still within the 0.010
            // tolerance.
            var netDiff = Math.Abs(Math.Round(expectedNet, GetDecimalPlaces(InvoicingValuesEnum.NetAmount), MidpointRounding.AwayFromZero) -
                                  item.NetAmount.Value);

            var expectedGross = item.NetAmount.Value + item.VATAmount.Value;
            var grossDiff = Math.Abs(expectedGross - item.GrossAmount.Value);

            if (netDiff > 0.010m || grossDiff > 0.010m)
            {
                string _message =
                    "Calculated values are inconsistent with input: " +
                    $"NetDiff={netDiff}, GrossDiff={grossDiff}";
                r.IsConsistent = false;
                ResultItem _ri = new ResultItem(_message);
                r.ValidationMessages.Add(_ri);
            }

            // Always returns null, so r.Check in FinalCommon records nothing; an inconsistency
            // shows only through IsConsistent and ValidationMessages.
            return null;
        }
    }
    #endregion
}
