/*
 * Wraps one InvoiceSource as the invoice property of a document.
 */
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.ORM.Model.Parochos
{
    public class InvoiceDoc
    {
        public InvoiceSource invoice { get; set; }
    }
}
