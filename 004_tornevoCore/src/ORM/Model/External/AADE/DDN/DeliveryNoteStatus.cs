/*
 * Lists delivery note states as int values with English and Greek labels through CommonAttribute.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.External.AADE.DDN
{
    public enum DeliveryNoteStatus : int
    {
        [CommonAttribute("Registered", "Καταχωρημένο")]
        Registered = 1,

        [CommonAttribute("Cancelled", "Ακυρωμένο")]
        Cancelled = 2,

        [CommonAttribute("In Transit", "Σε Μεταφορά")]
        InTransit = 3,

        [CommonAttribute("Rejected", "Απορριφθέν")]
        Rejected = 4,

        [CommonAttribute("Delivered By Carrier", "Παραδόθηκε από Μεταφορέα")]
        DeliveredByCarrier = 5,

        /// <summary>
        /// No member has value 6, because FailedDelivery follows DeliveredByCarrier at 7. Casting 6
        /// to this enum gives an undefined value, and Enum.IsDefined returns false for it.
        /// </summary>
        [CommonAttribute("Failed Delivery", "Αποτυχία Παράδοσης")]
        FailedDelivery = 7,

        [CommonAttribute("Completed", "Ολοκληρώθηκε")]
        Completed = 8
    }
}
