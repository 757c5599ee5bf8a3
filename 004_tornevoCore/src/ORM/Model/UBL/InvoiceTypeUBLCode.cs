/*
 * Names invoice type codes; each member's value is the numeric code itself, which its Common
 * attribute repeats as text beside a readable name.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.UBL
{
	public enum InvoiceTypeUBLCode
	{
		[Common("Commercial invoice", "380")]
		CommercialInvoice = 380,

		[Common("Credit note", "381")]
		CreditNote = 381,

		[Common("Self-billed invoice", "389")]
		SelfBilledInvoice = 389,

		[Common("Lease invoice", "394")]
		LeaseInvoice = 394
	}
}
