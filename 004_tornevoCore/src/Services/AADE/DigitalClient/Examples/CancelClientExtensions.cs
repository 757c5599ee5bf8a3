/*
 * Answers whether a digital client record may be cancelled, either as a yes/no or as a readable
 * reason. Both methods accept exactly the same records: visible, in Phase3, not cancelled, and
 * holding a positive IdDcl.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using tornevo.Core.Services.AADE.DigitalClient.Validation;

namespace tornevo.Core.Services.AADE.DigitalClient.Examples
{
    public static class CancelClientExtensions
    {
        /// <summary>
        /// Check if a digital client can be cancelled
        /// </summary>
        public static bool CanBeCancelled(this DigitalClientCreate record)
        {
            if (record == null || !record.Visible) return false;
            if (record.CurrentPhase == WorkflowPhase.Cancelled) return false;
            if (record.CurrentPhase != WorkflowPhase.Phase3) return false;
            if (!record.IdDcl.HasValue || record.IdDcl.Value <= 0) return false;
            
            return true;
        }
        
        /// <summary>
        /// Get cancellation eligibility details
        /// </summary>
        public static string GetCancellationEligibility(this DigitalClientCreate record)
        {
            // The checks run in a fixed order and the first failing one is reported. For example,
            // a visible Phase1 record without an IdDcl gets "No DCL ID from AADE", not the phase
            // message.
            if (record == null) return "Invalid record";
            if (!record.Visible) return "Record not visible";
            if (record.CurrentPhase == WorkflowPhase.Cancelled) return "Already cancelled";
            if (!record.IdDcl.HasValue || record.IdDcl.Value <= 0) return "No DCL ID from AADE";
            if (record.CurrentPhase != WorkflowPhase.Phase3) return $"Not completed (Phase: {record.CurrentPhase})";
            
            return "Eligible for cancellation";
        }
    }
}
