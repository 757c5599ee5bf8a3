using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient.Integration;

namespace tornevo.Core.Services.AADE.DigitalClient.Examples
{
    /// <summary>
    /// Extension methods για τα DigitalClient entities
    /// </summary>
    public static class DigitalClientExtensions
    {
        /// <summary>
        /// Επιστρέφει την τρέχουσα κατάσταση ως human-readable string
        /// </summary>
        public static string GetStatusDescription(this DigitalClientCreate record)
        {
            // A null record yields "Unknown", which differs from "Unknown Status" for a phase with
            // no mapped text.
            if (record == null)
                return "Unknown";

            // Order matters: an unsynced record reads "Pending Sync" even if it also carries
            // validation errors.
            if (!record.IsSyncedWithAADE)
                return "Pending Sync";

            // Only checked once synced, so errors on a synced record hide its phase.
            if (!string.IsNullOrEmpty(record.ValidationErrors))
                return "Sync Failed";

            // Phases not listed here, such as Cancelled, fall to "Unknown Status".
            return record.CurrentPhase switch
            {
                WorkflowPhase.Phase1 => "Created",
                WorkflowPhase.Phase2 => "In Service",
                WorkflowPhase.Phase3 => "Completed",
                WorkflowPhase.Phase4 => "Invoice Correlated",
                _ => "Unknown Status"
            };
        }

        /// <summary>
        /// Ελέγχει αν το record μπορεί να τροποποιηθεί
        /// </summary>
        public static bool CanEdit(this DigitalClientCreate record)
        {
            // Hidden records are never editable, whatever their phase or sync state.
            if (record == null || !record.Visible)
                return false;

            // Δεν μπορεί να τροποποιηθεί αν είναι ολοκληρωμένο και synced
            if (record.CurrentPhase == WorkflowPhase.Phase3 && record.IsSyncedWithAADE)
                return false;

            // Unlike CanBeUpdated, a Cancelled record still passes here, so the two checks can
            // disagree.
            return true;
        }

        /// <summary>
        /// Επιστρέφει το human-readable display name για το ClientServiceType
        /// </summary>
        public static string GetDisplayName(this ClientServiceType serviceType)
        {
            // Values without a Greek name fall back to "Άγνωστο" rather than throwing.
            return serviceType switch
            {
                ClientServiceType.Garage => "Συνεργεία",
                ClientServiceType.ParkingCarWash => "Πλυντήρια/Χώροι Στάθμευσης",
                ClientServiceType.Rental => "Ενοικιάσεις Οχημάτων",
                _ => "Άγνωστο"
            };
        }
    }

}
