/*
 * Lists delivery outcomes from 0 to 2 with uppercase member names. A default-initialized value is
 * FULL, because FULL is 0.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.External.AADE.DDN
{
    public enum DeliveryOutcomeType
    {
        [Common("Full Delivery", "Πλήρης Παράδοση")]
        FULL = 0,

        [Common("Partial Delivery", "Μερική Παράδοση")]
        PARTIAL = 1,

        [Common("No Delivery / Failed", "Αποτυχία Παράδοσης")]
        NONE = 2
    }
}
