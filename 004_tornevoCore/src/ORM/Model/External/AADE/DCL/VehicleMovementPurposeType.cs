/*
 * Lists three purposes of a vehicle movement, numbered 1 to 3. The English labels equal the member
 * names, and Greek labels sit beside them.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.External.AADE.DCL
{
    public enum VehicleMovementPurposeType : int
    {
        [CommonAttribute("Rental", "Ενοικίαση")]
        Rental = 1,
        [CommonAttribute("OwnUse", "Ιδιόχρηση")]
        OwnUse = 2,
        [CommonAttribute("FreeService", "Δωρεάν Υπηρεσία")]
        FreeService = 3,
    }
}
