/*
 * Orders workflow phases as int values: 1 to 4, Finished at 5 and Cancelled at 99. These members
 * use the three-string form of CommonAttribute.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.External.AADE.DCL
{
    public enum WorkflowPhase : int
    {
        [CommonAttribute("Είσοδος/Αναχώρηση", "1η φάση", "Δημιουργία εγγραφής")]
        Phase1 = 1,
        [CommonAttribute("Στοιχεία Υπηρεσίας", "2η φάση", "Ενημέρωση")]
        Phase2 = 2,
        [CommonAttribute("Ολοκλήρωση", "3η φάση", "Ολοκλήρωση υπηρεσίας")]
        Phase3 = 3,
        [CommonAttribute("Συσχέτιση Παραστατικού", "4η φάση", "Συσχέτιση")]
        Phase4 = 4,
        [CommonAttribute("Τελική", "Τελική", "Τελική")]
        Finished = 5,
        [CommonAttribute("Ακυρωμένη", "Ακυρωμένη", "Ακυρωμένη")]
        Cancelled = 99,
        /// <summary>
        /// The unlabelled members count on from Cancelled = 99, so Associated is 100 and WithHuman
        /// is 105.
        /// </summary>
        Associated,
        Created,
        InProgress,
        PreparationOfProcessing,
        Registration,
        WithHuman,
    }
}
