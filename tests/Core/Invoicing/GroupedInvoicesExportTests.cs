/*
 * Checks that GroupedInvoicesExporter turns grouped-invoice rows into one XML package for a month.
 * Row builds a row of a given kind, always with three invoices and a period end of 31 March 2024.
 * The test feeds four rows of kinds 1, 2, 6 and 4, then reads the package's attributes and the
 * first entry of each block.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using tornevo.Core.ORM.Model;
using Xunit;

namespace Core.Tests.Invoicing;

public class GroupedInvoicesExportTests
{
    static GroupedInvoices Row(int type, decimal amount, decimal tax, string afm = null, string machine = null, int invoicetype = 0) => new GroupedInvoices
    {
        ginv_type = type, ginv_customer = afm, ginv_amount = amount, ginv_tax = tax, ginv_invoices = 3,
        ginv_invoicetype = invoicetype, ginv_machine = machine, ginv_periodend = new DateTime(2024, 3, 31),
    };

    [Fact] // C8: the grouped invoices of a month become the MYF package XML, one block per kind
    public void CreateXML_WritesOnePackageWithABlockPerKind()
    {
        var rows = new[]
        {
            Row(1, 1234.5m, 296.28m, afm: "094014201", invoicetype: 1),
            Row(2, 100m, 24m, machine: "ABC12345678"),
            Row(6, 50m, 12m, afm: "999999999"),
            Row(4, 10m, 1m),   // a kind the file does not carry
        };

        ProgramSetup.Console();
        // Console setup comes first; validate is false, so no schema check is made.
        var result = new GroupedInvoicesExporter(rows, "123456789", 3, 2024).CreateXML(null, validate: false);

        var package = XDocument.Parse(result.xmlcontent).Root.Element("package");
        Assert.Equal(("123456789", "3", "2024"), ((string)package.Attribute("actor_afm"), (string)package.Attribute("month"), (string)package.Attribute("year")));
        var revenue = package.Element("groupedRevenues").Element("revenue");
        Assert.Equal("replace", (string)package.Element("groupedRevenues").Attribute("action"));
        Assert.Equal("094014201", (string)revenue.Element("afm"));
        // 1234.5 comes out as "1234,50": a comma separator and two decimals.
        Assert.Equal("1234,50", (string)revenue.Element("amount"));   // amounts in the Greek culture
        // This row was built with invoicetype 1, and its note reads "credit".
        Assert.Equal("credit", (string)revenue.Element("note"));
        Assert.Equal("2024-03-31", (string)revenue.Element("date"));
        Assert.Equal("ABC12345678", (string)package.Element("groupedCashRegisters").Element("cashregister").Element("cashreg_id"));
        Assert.Equal("0", (string)package.Element("groupedExpenses").Element("expense").Element("nonObl"));
        // Three blocks: revenues, cash registers and expenses; the kind-4 row adds none.
        Assert.Equal(3, package.Elements().Count());
    }
}
