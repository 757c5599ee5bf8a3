/*
 * Lists kinds of service invoicing as int values. Only the first four members carry English and
 * Greek labels through CommonAttribute.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.External.AADE.DCL
{
    public enum ServiceInvoicingType : int
    {
        [CommonAttribute("One-time services", "Άπαξ")]
        OneTime = 1,
        [CommonAttribute("Recurring services", "Επαναλαμβανόμενες")]
        Recurring = 2,
        [CommonAttribute("Rights acquisition", "Λήψη δικαιώματος")]
        ContinuousRightsAcquisition = 3,
        [CommonAttribute("Continuous lease/service", "Διαρκής μίσθωση/υπηρεσία")]
        ContinuousLeaseService = 4,
        /// <summary>
        /// This member and the four after it have no number or label. They count on from
        /// ContinuousLeaseService = 4, so Common is 5 and ScheduleOfOccasionalServices is 9.
        /// </summary>
        Common,
        IndividualImmediateClientService,
        MandateOfOthers,
        OngoingProvisionOfContracts,
        ScheduleOfOccasionalServices,
    }
}
