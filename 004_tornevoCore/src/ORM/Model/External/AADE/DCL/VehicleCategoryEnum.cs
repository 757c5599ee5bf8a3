/*
 * Lists vehicle categories numbered 1 to 7 with English and Greek labels. No member is 0, so a
 * default-initialized VehicleCategoryEnum holds 0, which matches no member.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.External.AADE.DCL
{
    public enum VehicleCategoryEnum : int
    {
        [CommonAttribute("Car", "Αυτοκίνητο")]
        Car = 1,
        [CommonAttribute("Motorcycle/Moped", "Μοτοσικλέτα/Μοτοποδήλατο")]
        MotorcycleMoped = 2,
        [CommonAttribute("Passenger - Taxi", "Επιβατικό - Ταξί")]
        PassengerTaxi = 3,
        [CommonAttribute("Bus", "Λεωφορείο")]
        Bus = 4,
        [CommonAttribute("Truck", "Φορτηγό")]
        Truck = 5,
        [CommonAttribute("Machine/Equipment", "Μηχάνημα")]
        Machine = 6,
        [CommonAttribute("Other", "Άλλο")]
        Other = 7,
    }
}
