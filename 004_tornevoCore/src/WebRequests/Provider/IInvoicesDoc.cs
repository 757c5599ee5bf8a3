/*
 * Read-only sequence of AADE book invoice entries held by a document.
 */
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.WebRequests.Provider
{
    public interface IInvoicesDoc
    {
        IEnumerable<AadeBookInvoiceType> AAdeBookInvoiceList { get; }

    }
}
