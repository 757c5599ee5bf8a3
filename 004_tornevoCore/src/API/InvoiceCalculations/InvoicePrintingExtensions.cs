/*
 * Adds output helpers to the invoice calculator and to totals. ExportResults does nothing when the
 * calculator's usage is None. If the calculation has errors, it writes them to the console and
 * stops. Otherwise it writes the invoice tables and the validation panel to the log only.
 * Exceptions are caught, added to the returned result and written to the console.
 */
using tornevo.Core.API.Utils;
using Spectre.Console;

namespace tornevo.Core.API.InvoiceCalculations
{
    public static class InvoicePrintingExtensions
    {

        public static Result ExportResults(this InvoiceCalculator calculator, bool printToConsole, bool exportToLog)
        {
            var result = new Result();

            try
            {
                if (calculator.Usage == InvoiceCalculationsUse.None) return result;

                // Validate inputs first
                if (calculator.Result.HasErrors)
                {
                    // The calculator's errors are shown here but are not copied into the returned
                    // result, which stays error-free.
                    AnsiConsoleFormat.WriteResult(calculator.Result, "Invoice Calculation Error");
                    return result;
                }

                // Print the beautiful tables
                var itemResults = calculator.LineItems;
                var totals = calculator.Totals;
                // The flags passed here are fixed at false and true, so this output goes to the
                // log and not to the console.
                InvoiceConsolePrinter.PrintInvoiceTables(itemResults, totals, false, true);

                // Print validation results
                InvoiceConsolePrinter.PrintValidationResults(calculator.Result, false, true);
            }
            catch (Exception ex)
            {
                result.AddError(ex.Message, "Exception during invoice preparation");
                AnsiConsoleFormat.WriteResult(result, "Error Exporting Invoice Results");
            }

            return result;
        }
        /// <summary>
        /// Lets a caller write totals.PrintCompactSummary(...), which behaves the same as the
        /// printer method.
        /// </summary>
        public static void PrintCompactSummary(this InvoicingTotals totals, bool printToConsole, bool exportToLog)
        {
            InvoiceConsolePrinter.PrintCompactSummary(totals, printToConsole, exportToLog);
        }
    }
}
