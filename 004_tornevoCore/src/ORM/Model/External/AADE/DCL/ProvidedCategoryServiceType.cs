/*
 * Lists the categories of a provided service as int values 1 to 9. Each value has an English and a
 * Greek label through CommonAttribute. Because the numbers are explicit, members can be reordered
 * without changing their values.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.External.AADE.DCL
{
    public enum ProvidedCategoryServiceType : int
    {
        [CommonAttribute("Work with parts usage", "Εργασία με χρήση ανταλλακτικών")]
        WorkWithParts = 1,
        [CommonAttribute("Work with customer's parts", "Εργασία με χρήση ανταλλακτικών πελάτη")]
        WorkWithCustomerParts = 2,
        [CommonAttribute("Work without parts usage", "Εργασία χωρίς χρήση ανταλλακτικών")]
        WorkWithoutParts = 3,
        /// <summary>
        /// FreeService is 4 here, but 1 in ReasonNonIssueType and 3 in VehicleMovementPurposeType.
        /// Because the same names have different numbers, converting between these enums needs a
        /// name match, not a cast.
        /// </summary>
        [CommonAttribute("Free service", "Δωρεάν υπηρεσία")]
        FreeService = 4,
        [CommonAttribute("Other", "Λοιπά")]
        Other = 5,
        [CommonAttribute("Warranty compensation service", "Αποζημίωση παροχής εγγύησης")]
        WarrantyCompensation = 6,
        [CommonAttribute("Service based on price list", "Υπηρεσία βάσει τιμοκαταλόγου")]
        ServiceBasedOnPriceList = 7,
        [CommonAttribute("Service by agreement", "Υπηρεσία κατόπιν συμφωνίας")]
        ServiceByAgreement = 8,
        [CommonAttribute("Own use", "Ιδιόχρηση")]
        OwnUse = 9,
    }
}
