/*
 * Lists delivery event kinds from 0 to 2. [Common] resolves to CommonAttribute, so labels work as
 * in the other enums. A default-initialized value is RegisterTransfer.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.External.AADE.DDN
{
    public enum DeliveryEventKind
    {
        [Common("Register Transfer", "Έναρξη/Μεταφόρτωση Διακίνησης")]
        RegisterTransfer = 0,

        [Common("Confirm Outcome", "Αποτέλεσμα Παράδοσης")]
        ConfirmOutcome = 1,

        [Common("Rejection", "Απόρριψη από Λήπτη")]
        Rejection = 2
    }
}
