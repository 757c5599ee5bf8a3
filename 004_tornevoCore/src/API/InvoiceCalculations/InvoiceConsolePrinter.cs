/*
 * Renders invoice calculation results as Spectre.Console tables and panels and sends each one to
 * the console, the log, or both. Public Print methods build an IRenderable through a private Get
 * method and pass it to PrintContent, which uses the two flags independently. PrintInvoiceTables
 * draws the full report from per-line calculation results and the invoice totals: a header rule,
 * then the line items, the VAT breakdown and the totals, with blank lines between them. Validation
 * results, a one-line summary and a per-line detail table can be printed separately. Consistency
 * cells come from IsConsistent on each result or on the totals.
 */
using tornevo.Core.API.Utils;
using Spectre.Console;
using Spectre.Console.Rendering;
using Table = Spectre.Console.Table;
using Rule = Spectre.Console.Rule;

namespace tornevo.Core.API.InvoiceCalculations
{
    public static class InvoiceConsolePrinter
    {
        /// <summary>
        /// A null value yields an empty string, so a missing amount leaves a blank cell instead of
        /// throwing.
        /// </summary>
        public static string FormatValue(InvoicingValue? invoicingValue)
        {
            return invoicingValue?.ToString() ?? "";
        }

        /// <summary>
        /// The order is fixed: header, line items, VAT summary, totals, with a blank line after
        /// each block except the last. When both flags are false, nothing is written anywhere.
        /// </summary>
        public static void PrintInvoiceTables(List<CalculationResult<InvoiceLineItem>> itemResults, InvoicingTotals totals, bool printToConsole, bool exportToLog)
        {
            PrintContent(GetHeader(), printToConsole, exportToLog);
            PrintEmptyLine(printToConsole, exportToLog);

            PrintContent(GetLineItemsTable(itemResults), printToConsole, exportToLog);
            PrintEmptyLine(printToConsole, exportToLog);

            PrintContent(GetVATSummaryTable(totals.VATSummary), printToConsole, exportToLog);
            PrintEmptyLine(printToConsole, exportToLog);

            PrintContent(GetTotalsTable(totals), printToConsole, exportToLog);

        }

        static IRenderable GetHeader()
        {
            var rule = new Rule("[blue]INVOICE CALCULATION RESULTS[/]").Centered();
            return rule;
        }

        /// <summary>
        /// A null renderable is how PrintContent is told to write a bare newline on each enabled
        /// target.
        /// </summary>
        static void PrintEmptyLine(bool printToConsole, bool exportToLog)
        {
            PrintContent(null, printToConsole, exportToLog);
        }

        /// <summary>
        /// The console and the log are checked separately, so with both flags set the same
        /// renderable is written twice, once to each. A null renderable becomes an empty line on
        /// both targets.
        /// </summary>
        static void PrintContent(IRenderable? renderable, bool printToConsole, bool exportToLog)
        {
            if (printToConsole)
            {
                if (renderable == null) AnsiConsole.WriteLine();
                else AnsiConsole.Write(renderable);
            }
            if (exportToLog)
            {
                if (renderable == null) tornevo.Core.Log.WriteLine("", false, null);
                else tornevo.Core.Log.WriteRenderable(renderable, false, null);
            }
        }

        /// <summary>
        /// Builds one row per calculation result from its FinalLineItem. An empty list gives a
        /// table that has headers and no rows.
        /// </summary>
        static IRenderable GetLineItemsTable(List<CalculationResult<InvoiceLineItem>> itemResults)
        {
            var table = new Table()
                .Title("[yellow]INVOICE LINE ITEMS[/]")
                .Border(TableBorder.Rounded)
                .BorderColor(Color.Grey);

            table.AddColumn(new TableColumn("[bold]CODE[/]").Centered());
            table.AddColumn(new TableColumn("[bold]DESCRIPTION[/]").LeftAligned());
            table.AddColumn(new TableColumn("[bold]QTY[/]").RightAligned());
            table.AddColumn(new TableColumn("[bold]UNIT PRICE[/]").RightAligned());
            table.AddColumn(new TableColumn("[bold]DISCOUNT %[/]").RightAligned());
            table.AddColumn(new TableColumn("[bold]NET AMOUNT[/]").RightAligned());
            table.AddColumn(new TableColumn("[bold]VAT %[/]").RightAligned());
            table.AddColumn(new TableColumn("[bold]VAT AMOUNT[/]").RightAligned());
            table.AddColumn(new TableColumn("[bold]GROSS AMOUNT[/]").RightAligned());
            table.AddColumn(new TableColumn("[bold]DETAILS[/]").LeftAligned());


            // The CODE column shows this running 1-based position, not a code taken from the item.
            int lineNumber = 1;

            foreach (var item in itemResults)
            {
                var lineItem = item.FinalLineItem;

                // The description has its square brackets doubled so Spectre does not read them as
                // markup: "Box [L]" becomes "Box [[L]]" and displays as "Box [L]". The other cells
                // are the values' ToString output placed inside colour tags.
                table.AddRow(
                    lineNumber.ToString(),
                    lineItem.Description.Replace("[", "[[").Replace("]", "]]") ?? "[dim]N/A[/]",
                    $"{lineItem.Quantity}",
                    $"{lineItem.UnitValue}",
                    $"{lineItem.DiscountPercent}",
                    $"[green]{lineItem.NetAmount}[/]",
                    $"{lineItem.VATRate}",
                    $"[yellow]{lineItem.VATAmount}[/]",
                    $"[bold blue]{lineItem.GrossAmount}[/]",
                    item.IsConsistent ? "[green] OK[/]" : "[red] NOT OK[/]"
                );

                lineNumber++;
            }


            return table;
        }
        /// <summary>
        /// Rows follow ascending VAT rate value rather than dictionary key order, so 6, 13 and 24
        /// always appear in that order. The rate cell gets a percent sign appended, so 24 displays
        /// as "24%".
        /// </summary>
        static IRenderable GetVATSummaryTable(Dictionary<string, CalculationResult<InvoicingVATSummary>> resultVatSummary)
        {
            var table = new Table()
                .Title("[cyan]VAT ANALYSIS BY RATE[/]")
                .Border(TableBorder.Rounded)
                .BorderColor(Color.Grey);

            table.AddColumn(new TableColumn("[bold]VAT RATE[/]").Centered());
            table.AddColumn(new TableColumn("[bold]NET AMOUNT[/]").RightAligned());
            table.AddColumn(new TableColumn("[bold]VAT AMOUNT[/]").RightAligned());
            table.AddColumn(new TableColumn("[bold]GROSS AMOUNT[/]").RightAligned());
            table.AddColumn(new TableColumn("[bold]LINE COUNT[/]").Centered());
            table.AddColumn(new TableColumn("[bold]CONSISTENCY[/]").Centered());


            foreach (var set in resultVatSummary.Values.OrderBy(s => s.FinalLineItem.VATRate.Value))
            {
                var vatSummary = set.FinalLineItem;
                var vatRate = vatSummary.VATRate.Value;
                // Each amount is wrapped again as a total amount, which goes through the
                // TotalAmount factory with 2 decimal places. A null amount makes GetNew return
                // null, and the cell is then empty.
                var netAmount = InvoicingTotalAmount.GetNew(vatSummary.NetAmount);
                var vatAmount = InvoicingTotalAmount.GetNew(vatSummary.VATAmount);
                var grossAmount = InvoicingTotalAmount.GetNew(vatSummary.GrossAmount);

                table.AddRow(
                      $"[bold]{vatRate.ToString() + "%"}[/]",
                      $"{netAmount}",
                      $"{vatAmount}",
                      $"{grossAmount}",
                      $"{vatSummary.LineCount}",
                      set.IsConsistent ? "[green] OK[/]" : "[red] NOT OK[/]"

                  );
            }


            return table;
        }


        static IRenderable GetTotalsTable(InvoicingTotals totals)
        {
            var table = new Table()
                .Title("[green]INVOICE TOTALS[/]")
                .Border(TableBorder.Heavy).BorderColor(Color.Green);

            table.AddColumn(new TableColumn("[bold]DESCRIPTION[/]").LeftAligned());
            table.AddColumn(new TableColumn("[bold]AMOUNT[/]").RightAligned());

            table.AddRow("Total Net Amount", $"[green]{totals.TotalNet}[/]");
            table.AddRow("Total VAT Amount", $"[yellow]{totals.TotalVAT}[/]");
            table.AddRow("[bold]TOTAL GROSS AMOUNT[/]", $"[bold blue]{totals.TotalGross}[/]");
            table.AddRow("Number of Lines", totals.LineCount.ToString());

            // This uses the default tolerance of 0.01, so gross may differ from net plus VAT by up
            // to one cent and still show OK.
            var isConsistent = totals.IsConsistent();
            var consistencyText = isConsistent ? "[green] OK[/]" : "[red] NOT OK[/]";
            table.AddRow("Consistency", consistencyText);

            return table;
        }

        /// <summary>
        /// Both targets are on by default, unlike the table printers, which require the flags.
        /// </summary>
        public static void PrintValidationResults(Result result, bool printToConsole=true, bool exportToLog=true)
        {
            PrintContent(GetValidationResults(result), printToConsole, exportToLog);
        }
        static IRenderable GetValidationResults(Result result)
        {
            // A null result counts as having no errors, so the green panel appears instead of an
            // exception.
            if (result == null || !result.HasErrors)
            {
                return new Panel("[green]No validation errors found.[/]").Border(BoxBorder.Rounded);
            }

            // Each error message goes on its own line under a red heading, inside a red-bordered
            // panel.
            var panel = new Panel(
                "[red]Validation Errors:[/]\n" +
                string.Join("\n", result.Errors.Select(e => $"{e.Message}"))
            )
            {
                Border = BoxBorder.Rounded,
                Header = new PanelHeader("[red]Validation Results[/]"),
                BorderStyle = new Style(Color.Red)
            };

            return panel;
        }

        public static void PrintCompactSummary(InvoicingTotals totals, bool printToConsole, bool exportToLog)
        {
            PrintContent(GetCompactSummary(totals), printToConsole, exportToLog);
        }
        /// <summary>
        /// Puts the line count, net, VAT and bold gross total in one pipe-separated line inside a
        /// blue panel.
        /// </summary>
        public static IRenderable GetCompactSummary(InvoicingTotals totals)
        {
            var panel = new Panel(
                $"Lines: {totals.LineCount} | " +
                $"Net: {totals.TotalNet} | " +
                $"VAT: {totals.TotalVAT} | " +
                $"[bold]Total: {totals.TotalGross}[/]"
            )
            {
                Header = new PanelHeader("[blue]Quick Summary[/]"),
                Border = BoxBorder.Rounded,
                BorderStyle = new Style(Color.Blue)
            };

            return panel;
        }

        public static void PrintCalculationDetails(CalculationResult<InvoiceLineItem> result, int lineNumber = 1, bool printToConsole = true, bool exportToLog = true)
        {
            PrintContent(GetCalculationDetails(result, lineNumber), printToConsole, exportToLog);
        }

        /// <summary>
        /// The line number only appears in the title, and the rows come from the result's
        /// FinalLineItem. The consistency row shows a check mark or a cross.
        /// </summary>
        public static IRenderable GetCalculationDetails(CalculationResult<InvoiceLineItem> result, int lineNumber = 1)
        {
            var table = new Table()
                .Title($"[magenta]CALCULATION DETAILS - LINE {lineNumber}[/]")
                .Border(TableBorder.Ascii)
                .BorderColor(Color.Grey);

            table.AddColumn(new TableColumn("[bold]FIELD[/]").LeftAligned());
            table.AddColumn(new TableColumn("[bold]VALUE[/]").RightAligned());


            var item = result.FinalLineItem;

            table.AddRow("Net Amount", $"{item.NetAmount}");
            table.AddRow("VAT Amount", $"{item.VATAmount}");
            table.AddRow("Gross Amount", $"{item.GrossAmount}");
            table.AddRow("Unit Price", $"{item.UnitValue}");
            table.AddRow("Mathematical Consistency", result.IsConsistent ? "[green]✓ PASSED[/]" : "[red]✗ FAILED[/]");

            return table;
        }
    }
}
