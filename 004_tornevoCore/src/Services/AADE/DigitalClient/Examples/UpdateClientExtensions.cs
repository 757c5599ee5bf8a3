using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient.Integration;

namespace tornevo.Core.Services.AADE.DigitalClient.Examples
{
    /// <summary>
    /// Extension methods για εύκολο έλεγχο και formatting
    /// </summary>
    public static class UpdateClientExtensions
    {
        /// <summary>
        /// Ελέγχει αν το DCL μπορεί να τροποποιηθεί
        /// </summary>
        public static bool CanBeUpdated(this DigitalClientCreate record)
        {
            // Null and hidden records are rejected before any phase check.
            if (record == null || !record.Visible)
                return false;

            // Δεν μπορεί να τροποποιηθεί αν είναι ακυρωμένο
            if (record.CurrentPhase == WorkflowPhase.Cancelled)
                return false;

            // Δεν μπορεί να τροποποιηθεί αν έχει ολοκληρωθεί στη φάση 3 και είναι synced
            if (record.CurrentPhase == WorkflowPhase.Phase3 && record.IsSyncedWithAADE)
                return false;

            // Phase 3 records that are not yet synced remain updatable, as do Phase 4 records.
            return true;
        }

        /// <summary>
        /// Επιστρέφει σύντομο περιγραφικό string για το αποτέλεσμα
        /// </summary>
        public static string ToDisplayString(this DigitalClientUpdateResult result)
        {
            if (result == null)
                return "No result";

            // Based only on the sync flag; validation errors are not reflected here.
            var status = result.IsSyncedWithAADE ? "✓ Synced" : "⚠ Local Only";
            // The arrow part appears only when the phase changed, e.g. " (Phase1 → Phase2)".
            var phaseChange = result.PreviousPhase != result.CurrentPhase
                ? $" ({result.PreviousPhase} → {result.CurrentPhase})"
                : "";

            // Example: "DCL 42 - ✓ Synced (Phase1 → Phase2) - 120ms".
            return $"DCL {result.DclId} - {status}{phaseChange} - {result.ProcessingDurationMs}ms";
        }
    }

}
