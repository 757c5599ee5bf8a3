/*
 * Fixes FlowStepProcess to BackupInstance. The constructor passes the step enum and an action
 * typed as Function2, over a result, a step and the instance, straight to the base.
 */
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using tornevo.Core.ORM;

namespace tornevo.Core.ORM.Model
{
    public class FlowDBStep : FlowStepProcess<BackupInstance>
    {
        public FlowDBStep(FlowStepsEnum flowstepenum, Function2<FlowResult<BackupInstance>, FlowStepProcess<BackupInstance>, BackupInstance> action) : base(flowstepenum, action)
        {
        }
    }
}
