/*
 * Option lists for the DCL forms, where most members carry an English and a Greek label in a
 * Common attribute. PhaseStatus values step by ten from 10 to 40, leaving gaps between them.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.External.AADE.DCL
{
    public enum PhaseStatus
    {
        [Common("Pending", "Αναμονή")]
        Pending = 10,

        [Common("Completed", "Ολοκληρώθηκε")]
        Completed = 20,

        [Common("Next", "Επόμενη")]
        Next = 30,

        [Common("Cancelled", "Ακυρώθηκε")]
        Cancelled = 40,
    }

    public enum ClientServiceType
    {
        [Common("Rental servies", "Ενοικίαση οχημάτων")]
        Rental = 1,

        [Common("Parking/Car Wash services", "Χώροι στάθμευσης ή πλυντήρια οχημάτων")]
        ParkingCarWash = 2,
        [Common("Garage services", "Συνεργεία οχημάτων")]
        Garage = 3,
        /// <summary>
        /// IndividualCar and Other have no Common attribute and follow Garage = 3 as 4 and 5.
        /// </summary>
        IndividualCar,
        Other,
    }

    public enum DCLInvoiceType
    {
        [Common("Retail Receipt", "Παρ. λιανικής συναλλαγής (ΑΛΠ/ΑΠΥ)")]
        RetailReceipt = 1,

        [Common("Invoice", "Παρ. χονδρικής συναλλαγής (Τιμολόγιο)")]
        Invoice = 2,

        [Common("Receipt from Fiscal Device", "Παρ. λιανικής συναλλαγής (ΑΛΠ/ΑΠΥ) από ΦΗΜ")]
        ReceiptFromFiscalDevice = 3,
    }

    public enum OffSiteProvidedServiceType
    {
        [Common("MovementToCooperatingEntityFacility", "Μετακίνηση σε συνεργαζόμενη οντότητα")]
        MovementToCooperatingEntityFacility = 1, //Μετακίνηση σε συνεργαζόμενη οντότητα 
        [Common("MovementToSameEntityFacility", "Μετακίνηση σε εγκατάσταση εντός της ίδιας οντότητας")]
        MovementToSameEntityFacility = 2, //Μετακίνηση σε εγκατάσταση εντός της ίδιας οντότητας
    }
}
