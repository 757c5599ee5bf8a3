/*
 * Selects among four invoice or token completion modes, numbered explicitly from 0 to 3.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.myDATA
{
	public enum CompleteInvoiceOrToken
	{
		IssueInvoice = 0,
		CompleteInvoiceFromToken = 1,
		CompleteTokenWithReceiptAndCancellation = 2,
		CompleteInvoiceForAsynchronousPayment = 3
	}
}
