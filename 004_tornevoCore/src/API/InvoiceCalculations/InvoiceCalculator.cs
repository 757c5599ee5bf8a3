#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.InvoiceCalculations
{
    public class InvoiceCalculator : BaseCalculationStrategy<InvoicingTotals>
    {
        private readonly Dictionary<InputCase, CalculationStrategy> _strategies;

        public InvoiceCalculator(InvoiceCalculationsUse usage, Dictionary<InvoicingValuesEnum, IInvoicingValue>? valueConfigurations = null) : base(valueConfigurations)
        {
            Usage = usage;
            LineItems = new List<CalculationResult<InvoiceLineItem>>();
            Totals = new InvoicingTotals();
            InconsistentLines = new List<CalculationResult<InvoiceLineItem>>();
            InconsistencyInTotals = new CalculationResult<InvoicingTotals>();
            Result = new Result();

            _strategies = new Dictionary<InputCase, CalculationStrategy>
            {
                [InputCase.QuantityUnitPriceDiscountVAT] = new StandardCalculationStrategy(ValueConfigurations),
                [InputCase.QuantityVATDiscountGross] = new DecompositionCalculationStrategy(ValueConfigurations),
                [InputCase.QuantityUnitPriceVATGross] = new DiscountCalculationStrategy(ValueConfigurations)
            };
        }

        protected Result<CalculationResult<InvoiceLineItem>> CalculateLineItem(InvoiceLineItem input, InputCase? inputCase = null)
        {
            var result = new Result<CalculationResult<InvoiceLineItem>>();
            if (input == null) { result.AddException(new ArgumentNullException(nameof(input)), $"Error when method {nameof(CalculateLineItem)} was called: Input cannot be null"); return result; }
            var inputCaseCheck = input.GetInputCase(inputCase);
            result.Check(inputCaseCheck);
            if (result.HasErrors) return result;
            // GetInputCase must return one of the three keys registered in the constructor. Any
            // other case would throw KeyNotFoundException here.
            var strategyUsed = _strategies[inputCaseCheck.Object];
            var calculationResult = strategyUsed.Calculate(input);
            result.Check(calculationResult);
            if (result.HasErrors) return result;
            var calculationResultObject = calculationResult.Object;
            if (calculationResultObject != null)
            {
                result.Object = calculationResult.Object;
                var finalLineItem = calculationResultObject.FinalLineItem;
                if (finalLineItem != null)
                {
                    // Only lines with a final item are added to LineItems. ApplyValues later pairs
                    // LineItems with invoice items by index, so a skipped line produces a count
                    // mismatch error.
                    LineItems.Add(calculationResultObject);
                }
                else result.AddError("Calculation result is not valid or missing final item.");
                // The line is still recorded as inconsistent even when it has no final item, so
                // its messages appear in GetValidationResults.
                if (!calculationResultObject.IsConsistent) InconsistentLines.Add(calculationResultObject);
            }
            return result;
        }

        public List<CalculationResult<InvoiceLineItem>> LineItems { get; private set; }
        public InvoicingTotals Totals { get; private set; }
        public List<CalculationResult<InvoiceLineItem>> InconsistentLines { get; private set; }
        public CalculationResult<InvoicingTotals> InconsistencyInTotals { get; private set; }
        public InvoiceCalculationsUse Usage { get; }

        public Result Result { get; private set; }




        /// <summary>
        /// Calculates the total invoice amounts based on the provided line items and applies final rounding and consistency checks.
        /// </summary>
        /// <remarks>This method aggregates line item values, applies final rounding, and validates
        /// consistency. If <paramref name="lineItems"/> is not provided, the method uses the default line items. Any
        /// errors during calculation or validation are included in the returned <see cref="Result"/> object.</remarks>
        /// <param name="lineItems">A list of <see cref="CalculationResult{InvoiceLineItem}"/> representing the line items to calculate totals
        /// from. If null, the method uses the default line items.</param>
        /// <returns> A <see cref="Result{CalculationResult{InvoicingTotals}}"/> object containing the calculated totals and
        /// any associated validation or consistency information.</returns>
        public Result<CalculationResult<InvoicingTotals>> CalculateInvoiceTotals(List<CalculationResult<InvoiceLineItem>>? lineItems = null)
        {
            var result = new Result<CalculationResult<InvoicingTotals>>();
            if (Usage == InvoiceCalculationsUse.None) return result; // No calculations to be done
            // Errors gathered from earlier per-line calls block the totals. A failed line would
            // otherwise be missing from the sums.
            if (Result.HasErrors)
            {
                // If there are errors in the initial result, we cannot proceed with calculations
                result.Check(Result);
                return result;
            }
            if (lineItems == null)
            {
                lineItems = LineItems;
            }
            if (lineItems == null) throw new ArgumentNullException(nameof(lineItems));

            var inputCalculationResult = new CalculationResult<InvoicingTotals>();
            var inputInvoicingTotals = new InvoicingTotals();
            inputCalculationResult.FinalLineItem = inputInvoicingTotals;
            inputInvoicingTotals.VATSummary = new Dictionary<string, CalculationResult<InvoicingVATSummary>>();
            var inputVATSummary = inputInvoicingTotals.VATSummary;

            foreach (var inputCalcItem in lineItems)
            {
                // add item amounts to local invoicing totals object
                inputCalculationResult.ExactNetAmount += inputCalcItem.ExactNetAmount;
                inputCalculationResult.ExactVATAmount += inputCalcItem.ExactVATAmount;
                inputCalculationResult.ExactGrossAmount += inputCalcItem.ExactGrossAmount;
                var invoicingItemResult = inputCalcItem.FinalLineItem;
                inputInvoicingTotals.TotalNet.Value = inputInvoicingTotals.TotalNet.Value + invoicingItemResult.NetAmount.Value;
                inputInvoicingTotals.TotalVAT.Value = inputInvoicingTotals.TotalVAT.Value + invoicingItemResult.VATAmount.Value;
                inputInvoicingTotals.TotalGross.Value = inputInvoicingTotals.TotalGross.Value + invoicingItemResult.GrossAmount.Value;
                inputInvoicingTotals.LineCount++; // increment line count

                // The rate value and its description together form the key, so two entries with
                // the same percentage but different descriptions get separate summaries.
                var vatKey = $"{invoicingItemResult.VATRate.Value}_{invoicingItemResult.VATRate.Description}";
                // LineCount is incremented only when the summary entry is created, so it stays at
                // 1 however many lines share the key.
                if (!inputVATSummary.ContainsKey(vatKey)) { inputVATSummary[vatKey] = new CalculationResult<InvoicingVATSummary>(); inputVATSummary[vatKey].FinalLineItem = new InvoicingVATSummary(invoicingItemResult.VATRate); inputVATSummary[vatKey].FinalLineItem.LineCount++; }
                var vatItem = inputVATSummary[vatKey];
                vatItem.ExactNetAmount += inputCalcItem.ExactNetAmount;
                vatItem.ExactVATAmount += inputCalcItem.ExactVATAmount;
                vatItem.ExactGrossAmount += inputCalcItem.ExactGrossAmount;
                var invoicingVATsummaryItem = vatItem.FinalLineItem;
                invoicingVATsummaryItem.NetAmount += invoicingItemResult.NetAmount.Value;
                invoicingVATsummaryItem.VATAmount += invoicingItemResult.VATAmount.Value;
                invoicingVATsummaryItem.GrossAmount += invoicingItemResult.GrossAmount.Value;
            }

            result.Object = inputCalculationResult;
            Totals = inputInvoicingTotals;
            // This must run after Totals is assigned, because final rounding writes into Totals.
            FinalCommon(result);

            // Generation of final validation messages
            GetValidationResults();
            return result;
        }

        protected override void FinalCommon(Result<CalculationResult<InvoicingTotals>> r)
        {
            var object1 = r.Object;
            ApplyFinalRounding(Totals, object1);
            r.Check(ValidateConsistency(object1));
            // InconsistencyInTotals is replaced only when an inconsistency is found. Its messages
            // feed GetValidationResults.
            if (!object1.IsConsistent) InconsistencyInTotals = object1;
        }

        protected override void ApplyFinalRounding(InvoicingTotals item, CalculationResult<InvoicingTotals> result)
        {
            if (item != null)
            {
                // Finally round the final line item values
                item.TotalNet.SetRoundValue(result.ExactNetAmount);
                item.TotalVAT.SetRoundValue(result.ExactVATAmount);
                item.TotalGross.SetRoundValue(result.ExactGrossAmount);

                // Recalculate amounts from calculation result
                foreach (var intermediateBreakdown in item.VATSummary.Values)
                {
                    var invoicingBreakdown = intermediateBreakdown.FinalLineItem;
                    // VAT summaries are always rounded to 2 decimals here, while the totals use
                    // the precision set by SetRoundValue. Summary rows can therefore differ from
                    // the totals by rounding.
                    invoicingBreakdown.GrossAmount = intermediateBreakdown.ExactGrossAmount.RoundAmount(2);
                    invoicingBreakdown.VATAmount = intermediateBreakdown.ExactVATAmount.RoundAmount(2);
                    invoicingBreakdown.NetAmount = intermediateBreakdown.ExactNetAmount.RoundAmount(2);
                }
            }
            else throw new InvalidOperationException("Final rounding can only be applied to InvoicingTotals.");
        }

        protected override ResultItem? ValidateConsistency(CalculationResult<InvoicingTotals> result)
        {
            var totals = result.FinalLineItem;
            if (totals == null)
            {
                return new ResultItem("Totals cannot be null for consistency validation.")
                {
                    Visibility = MessageVisibility.User
                };
            }
            var lineItemCount = totals.LineCount;
            // With zero lines, for example when an empty list is passed, totals are not checked
            // and a message is returned instead.
            if (lineItemCount <= 0)
            {
                return new ResultItem("No line items found for totals calculation.")
                {
                    Visibility = MessageVisibility.User
                };
            }

            // A difference of up to one cent between gross and net plus VAT is tolerated. Example:
            // net 10.00 and VAT 2.41 against gross 12.40 gives a difference of 0.01, which passes.
            var roundingDiff = 0.01m; // Allowable difference for rounding errors
            var totalDecimalPlaces = GetDecimalPlaces(InvoicingValuesEnum.TotalAmount);
            // The net plus VAT sum is rounded to the TotalAmount precision before being compared
            // with the rounded gross.
            var totalNetCalcValue = ((totals.TotalNet.ValueRounded ?? 0m) + (totals.TotalVAT.ValueRounded ?? 0m)).RoundAmount(totalDecimalPlaces);
            var totalGrossValue = totals.TotalGross.ValueRounded ?? 0;
            var totalsDiff = Math.Abs(totalGrossValue - totalNetCalcValue);
            if (totalsDiff > roundingDiff)
            {
                var message = $"Calculated total values are inconsistent: " +
                              $"totalGrossValue={totalGrossValue}, totalGrossCalcValue=" +
                              $"{totalNetCalcValue}";
                var resItem = new ResultItem(message)
                {
                    Visibility = MessageVisibility.User,
                };
                // A mismatch is reported through result.IsConsistent and its messages rather than
                // the returned item. Only the null totals and zero line cases return an item.
                result.IsConsistent = false;
                result.ValidationMessages.Add(resItem);
            }
            return null;
        }

        /// <summary>
        /// Calculates the line item totals for a given invoice item based on the specified usage type.
        /// </summary>
        /// <remarks>The behavior of the method depends on the <see cref="Usage"/> property: 
        /// <list type="bullet">
        /// <item><description>If <c>Usage</c> is <see cref="InvoiceCalculationsUse.None"/>, no calculations are performed,
        /// and the method returns immediately.</description></item>
        /// </list>
        /// </remarks>
        public Result<CalculationResult<InvoiceLineItem>> CalculateLineItem(InvoiceItem i, bool origIsFinal)
        {
            var result = new Result<CalculationResult<InvoiceLineItem>>();
            if (Usage == InvoiceCalculationsUse.None) return result; // No calculations to be done
            var calculationResult = CalculateLineItemInner(i, origIsFinal);
            result.Check(calculationResult);
            // The object is passed on even when there are errors, so callers can still inspect a
            // partial calculation.
            result.Object = calculationResult.Object; // Set the object from the calculation result for further use elsewhere
            if (result.HasErrors)
            {
                // Line errors are collected in Result, which then blocks CalculateInvoiceTotals
                // until GetValidationResults replaces it.
                Result.Check(result); // If there were errors, add to overall result.
            }
            return result;
        }

        private Result<CalculationResult<InvoiceLineItem>> CalculateLineItemInner(InvoiceItem i, bool origIsFinal)
        {
            var result = new Result<CalculationResult<InvoiceLineItem>>();
            // Create new initial line item because the original one may have been changed before calling calculation
            var invoiceLineItemRes = GetInvoiceLineItem(i);
            result.Check(invoiceLineItemRes);
            if (result.HasErrors) return result;
            var invoiceLineItem = invoiceLineItemRes.Object;

            // If the original calculations are correct, we pass them to force final demanded calculations
            // as input as the orig values otherwise also can be combinations of
            // QUANTITY, UNIT PRICE, DISCOUNT %, NET, VAT, GROSS
            InputCase? inputCase = origIsFinal ? InputCase.QuantityUnitPriceDiscountVAT : null; // define input case as QuantityUnitPriceDiscountVAT because origLine has final values (values not to be changed later)
            // Forcing QuantityUnitPriceDiscountVAT means the standard forward calculation runs
            // from the original quantity, price and discount. Otherwise the input case is detected
            // from whichever values are present.
            var calcResult = CalculateLineItem(invoiceLineItem, inputCase);
            result.CheckValue(calcResult);
            if (result.HasErrors) return result;
            return result;
        }

        private Result<InvoiceLineItem> GetInvoiceLineItem(InvoiceItem i)
        {
            var result = new Result<InvoiceLineItem>();
            // A line with no FPA set on its item cannot give a VAT rate, so it is rejected before
            // validation.
            if (i.ItemFK?.FPA == null)
            {
                result.AddError("Item's FPA is not set. Cannot perform calculation.");
                return result;
            }
            var validationResult = i.ValidForCalculationService();
            if (validationResult != null)
            {
                result.AddError("Line can not support Invoice Calculation: " + validationResult.Message);
                return result;
            }
            var vatRate = i.GetVatRate();
            // A zero unit value is passed as null so it is treated as not entered. This lets the
            // input case be derived from the other values, for example working out the unit price
            // from the gross.
            var inputItem = new InvoiceLineItem(i.Description, i.Quantity, vatRate, i.UnitValue == 0 ? null : i.UnitValue, i.Net, i.Total, i.Discount, true);
            // The VAT amount is set after construction because the constructor does not take it.
            // Without this line CompareLineItems would compare the calculated VAT against an unset
            // value.
            inputItem.VATAmount.Value = i.VatAmount;
            result.Object = inputItem;
            return result;
        }

        /// <summary>
        /// Collects and aggregates validation results from the calculation.
        /// </summary>
        /// <remarks>This method combines validation results from both the overall calculation and each
        /// line item, returning a unified result. It is intended for post-calculation validation and may be used to
        /// determine if any business rules or constraints were violated during the calculation process.</remarks>
        /// <returns>A <see cref="Result"/> containing all validation messages from the calculation object and its line items. If
        /// no validation messages are found, the result will be empty.</returns>
        internal Result GetValidationResults()
        {
            // get all validation messages from the calculation object
            var r = new Result();
            if (InconsistencyInTotals != null)
            {
                foreach (var item in InconsistencyInTotals.ValidationMessages)
                {
                    r.AddItem(item);
                }
            }
            // get all validation messages from the line items
            foreach (var item in InconsistentLines.SelectMany(x => x.ValidationMessages))
            {
                r.AddItem(item);
            }
            this.Result = r;
            return r;
        }

        /// <summary>
        /// Applies the calculated values to the specified collection of invoice line items and returns the resulting
        /// messages.
        /// </summary>
        /// <remarks>This method compares the provided line items with those in the calculated invoice
        /// and applies the calculated values according to the configured usage mode. If the number of line items does
        /// not match, or if an error occurs during calculation, the result will indicate failure and include relevant
        /// error messages. This method is typically used to synchronize calculated values with the original invoice
        /// data.</remarks>
        /// <param name="inv">The invoice whose line items will be updated with the calculated values. Cannot be null.</param>
        /// <returns>A result object containing a list of messages generated during the value application process. The list will
        /// be empty if no changes were made or if errors occurred.</returns>
        internal Result<List<string>> ApplyValues(Invoice inv)
        {
            var result = new Result<List<string>>();
            if (Usage == InvoiceCalculationsUse.None) return result; // No calculations to be done
            // Values are applied only when the overall result is marked finished. Otherwise the
            // call returns with no messages and no changes.
            if (!Result.Finished) return result;
            // Pairing is purely positional. This means lines must have been calculated in the same
            // order as inv.Items, one call each.
            if (LineItems.Count != inv.Items.Count)
            {
                result.AddError($"Line items count mismatch: {LineItems.Count} vs {inv.Items.Count}");
                return result;
            }
            result.Object = new List<string>();
            for (int i = 0; i < LineItems.Count; i++)
            {
                var origLine = inv.Items[i];
                var calcLineItem = LineItems[i].FinalLineItem;
                var calcResult = ApplyValues(calcLineItem, origLine);
                result.Check(calcResult);
                // Processing stops at the first failing line, so earlier lines may already have
                // been changed in place.
                if (result.HasErrors) return result;
                if (calcResult.Object != null) result.Object.AddRange(calcResult.Object);
            }
            return result;
        }

        internal Result<List<string>> ApplyValues(InvoiceLineItem calcLineItem, InvoiceItem origLine)
        {
            var result = new Result<List<string>>();
            var origItem = GetInvoiceLineItem(origLine);
            result.Check(origItem);
            if (result.HasErrors) return result;
            var origLineItem = origItem.Object;
            // compare original and calculated values
            var compareResult = CompareLineItems(origLineItem, calcLineItem);
            result.Check(compareResult);
            if (result.HasErrors) return result;
            var changedItem = compareResult.Object;
            if (changedItem != null)
            {
                origLine.ChangedLineCalculations = changedItem;
                var messages = HandleChangedItem(origLine, changedItem, Usage); // will apply changes to original invoice line if needed
                result.Object ??= new List<string>();
                result.Object.AddRange(messages);
            }
            return result;
        }

        /// <summary>
        /// Applies changes to the specified invoice line item based on the provided changed item and usage context, and
        /// returns a list of messages describing any modifications made.
        /// </summary>
        /// <remarks>Changes are only applied to properties whose corresponding values on the changed item
        /// are nonzero. The method updates the original invoice item in place and generates a message for each property
        /// that is modified. Supported usage contexts are <see
        /// cref="InvoiceCalculationsUse.ApplyAndUseError"/> and <see cref="InvoiceCalculationsUse.ApplyIfNoError"/>;
        /// other usage values may not be handled as expected.</remarks>
        /// <param name="origLine">The original invoice line item to be updated. Must not be null.</param>
        /// <param name="changedItem">The invoice line item containing the changes to apply. Must not be null.</param>
        /// <param name="usage">An enumeration value indicating how the changes should be applied and how errors should be handled.</param>
        /// <returns>A list of strings describing each change that was applied to the invoice line item.</returns>
        private List<string> HandleChangedItem(InvoiceItem origLine, InvoiceLineItem changedItem, InvoiceCalculationsUse usage)
        {
            // Each field is handled on its own, and only when its stored difference is nonzero, so
            // fields that matched keep their original values. In the apply modes the original is
            // moved by minus the difference, which brings it to the calculated value. Example:
            // original Net 100.00 and calculated Net 99.99 give a difference of 0.01, so Net
            // becomes 99.99.
            var messages = new List<string>();
            if (changedItem.Quantity.Value != 0) origLine.Quantity += ChangeValue(messages, changedItem.Quantity);
            if (changedItem.UnitValue.Value != 0) origLine.UnitValue += ChangeValue(messages, changedItem.UnitValue);
            if (changedItem.DiscountPercent.Value != 0) origLine.Discount += ChangeValue(messages, changedItem.DiscountPercent);
            if (changedItem.NetAmount.Value != 0) origLine.Net += ChangeValue(messages, changedItem.NetAmount);
            if (changedItem.VATAmount.Value != 0) origLine.VatAmount += ChangeValue(messages, changedItem.VATAmount);
            if (changedItem.GrossAmount.Value != 0) origLine.Total += ChangeValue(messages, changedItem.GrossAmount);
            return messages; // Return messages for use in user interface or logs
        }

        private decimal ChangeValue(List<string> messages, IInvoicingValue value)
        {
            var message = "";
            // The mismatch text is prefixed only in ApplyAndUseError and TestOnly. ApplyIfNoError
            // gets just the "changed by" part.
            if (Usage == InvoiceCalculationsUse.ApplyAndUseError || Usage == InvoiceCalculationsUse.TestOnly) message += value.Message;
            if (Usage == InvoiceCalculationsUse.ApplyIfNoError || Usage == InvoiceCalculationsUse.ApplyAndUseError)
            {
                message += " Value changed by " + value.Value.ToString() + ".";
                messages.Add(message);
                // The difference was stored as orig minus calc, so returning its negation makes
                // the caller's += land exactly on the calculated value.
                return -value.Value;
            }
            else
            {
                // Every other usage, TestOnly included, reports the calculated difference but
                // returns 0, so the invoice line stays as it was.
                message += " Value not changed, but calculated as " + value.Value.ToString() + ".";
                messages.Add(message); // Inform user that value was not changed, invoice remains unchanged 
                return 0m;
            }
        }

        private Result<InvoiceLineItem> CompareLineItems(InvoiceLineItem origItem, InvoiceLineItem calcItem)
        {
            var result = new Result<InvoiceLineItem>();
            // This stays null when every field matches exactly, and a null result means "nothing
            // changed" to the caller. Comparison is exact with no tolerance, so a one-cent
            // rounding difference still counts as a change.
            InvoiceLineItem? changedItem = null;
            if (origItem == null || calcItem == null)
            {
                result.AddError("Original or calculated line item cannot be null.");
                return result;
            }
            if (origItem.Quantity.Value != calcItem.Quantity.Value)
            {
                changedItem ??= new InvoiceLineItem();
                // The sign convention is orig minus calc. HandleChangedItem relies on it when it
                // subtracts the difference to reach the calculated value.
                changedItem.Quantity.Value = origItem.Quantity.Value - calcItem.Quantity.Value; // Store difference
                changedItem.Quantity.Message = $"Quantity mismatch, orig:{origItem.Quantity} vs calc:{calcItem.Quantity}";
            }
            if (origItem.UnitValue.Value != calcItem.UnitValue.Value)
            {
                changedItem ??= new InvoiceLineItem();
                changedItem.UnitValue.Value = origItem.UnitValue.Value - calcItem.UnitValue.Value; // Store difference
                changedItem.UnitValue.Message = $"Unit value mismatch, orig:{origItem.UnitValue} vs calc:{calcItem.UnitValue}";
            }
            if (origItem.DiscountPercent.Value != calcItem.DiscountPercent.Value)
            {
                changedItem ??= new InvoiceLineItem();
                changedItem.DiscountPercent.Value = origItem.DiscountPercent.Value - calcItem.DiscountPercent.Value; // Store difference
                changedItem.DiscountPercent.Message = $"DiscountPercent mismatch, orig:{origItem.DiscountPercent} vs calc:{calcItem.DiscountPercent}";
            }
            if (origItem.NetAmount.Value != calcItem.NetAmount.Value)
            {
                changedItem ??= new InvoiceLineItem();
                changedItem.NetAmount.Value = origItem.NetAmount.Value - calcItem.NetAmount.Value; // Store difference
                changedItem.NetAmount.Message = $"Net amount mismatch, orig:{origItem.NetAmount} vs calc:{calcItem.NetAmount}";
            }
            if (origItem.VATAmount.Value != calcItem.VATAmount.Value)
            {
                changedItem ??= new InvoiceLineItem();
                changedItem.VATAmount.Value = origItem.VATAmount.Value - calcItem.VATAmount.Value; // Store difference
                changedItem.VATAmount.Message = $"VAT amount mismatch, orig:{origItem.VATAmount} vs calc:{calcItem.VATAmount}";
            }
            if (origItem.GrossAmount.Value != calcItem.GrossAmount.Value)
            {
                changedItem ??= new InvoiceLineItem();
                changedItem.GrossAmount.Value = origItem.GrossAmount.Value - calcItem.GrossAmount.Value; // Store difference
                changedItem.GrossAmount.Message = $"Gross amount mismatch, orig:{origItem.GrossAmount} vs calc:{calcItem.GrossAmount}";
            }
            result.Object = changedItem; // Set the changed item for further use elsewhere
            return result;
        }

    }
}
