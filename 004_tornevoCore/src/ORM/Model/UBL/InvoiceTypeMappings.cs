/*
 * Maps myDATA invoice types to UBL invoice type codes through one shared static dictionary.
 * GetUBLCode is the lookup, and it falls back to CommercialInvoice for any type absent from the
 * table.
 */
using tornevo.Core.ORM.Model.myDATA;
using System.Collections.Generic;

namespace tornevo.Core.ORM.Model.UBL
{
    public static class InvoiceTypeMappings
    {
        /// <summary>
        /// Twenty-four entries: Item51, Item52 and Item114 are credit notes, Item61 and Item62 are
        /// self-billed, Item81 is a lease invoice, and the other eighteen are commercial invoices.
        /// </summary>
        public static readonly Dictionary<InvoiceType, InvoiceTypeUBLCode> InvoiceTypeUBLMapping = new Dictionary<InvoiceType, InvoiceTypeUBLCode>
        {
            { InvoiceType.Item11, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item12, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item13, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item14, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item15, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item16, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item21, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item22, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item23, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item24, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item31, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item32, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item51, InvoiceTypeUBLCode.CreditNote },
            { InvoiceType.Item52, InvoiceTypeUBLCode.CreditNote },
            { InvoiceType.Item61, InvoiceTypeUBLCode.SelfBilledInvoice },
            { InvoiceType.Item62, InvoiceTypeUBLCode.SelfBilledInvoice },
            { InvoiceType.Item71, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item81, InvoiceTypeUBLCode.LeaseInvoice },
            { InvoiceType.Item82, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item111, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item112, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item113, InvoiceTypeUBLCode.CommercialInvoice },
            { InvoiceType.Item114, InvoiceTypeUBLCode.CreditNote },
            { InvoiceType.Item115, InvoiceTypeUBLCode.CommercialInvoice },
        };
        
        // Helper method to retrieve the UBL code for a given invoice type
        public static InvoiceTypeUBLCode GetUBLCode(InvoiceType invoiceType)
        {
            // Unmapped types also yield CommercialInvoice, so only the six non-commercial entries
            // change this result. For example, Item14 and an unlisted type both return
            // CommercialInvoice, while Item52 returns CreditNote. Callers who must tell an
            // unmapped type from a mapped commercial one have to check InvoiceTypeUBLMapping
            // directly.
            return InvoiceTypeUBLMapping.TryGetValue(invoiceType, out InvoiceTypeUBLCode ublCode) 
                ? ublCode 
                : InvoiceTypeUBLCode.CommercialInvoice;
        }
    }
}
