/*
 * Invoice states Draft (0) and Final (1); each Common attribute carries a sentence and a short
 * name.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API.Utils;

public enum InvoiceStatus
{   
    [Common("The invoice is in draft state, not yet finalized.", "Draft")]
    Draft = 0,
    [Common("The invoice is finalized and ready for processing.", "Final")]
    Final,
}
