namespace tornevo.Core.ORM.Model.myDATA;

using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using System;
using System.Linq.Expressions;

/// <summary>
/// The footer of the document sent to the fiscal box: the notes of the invoice.
/// </summary>
public class InvoiceFooter : CommonAlgoDoc<InvoiceFooter>
{
    public InvoiceFooter()
    {
    }

    public InvoiceFooter(Invoice inv)
    {
        Notes = inv.Notes;
        PrintLine = GetListForPrintLines(this, lines: true, singleColumn: true, map: null,
            new Expression<Func<InvoiceFooter, object>>[] { x => x.Notes });
    }

    [Common(nameof(Notes), "Σημειώσεις")]
    public string Notes { get; set; }

    public string PrintLine { get; set; }
}
