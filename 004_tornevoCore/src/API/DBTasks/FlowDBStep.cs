/*
 * Flow step bound to a BackupInstance that passes its step id and delegate unchanged to
 * FlowStepProcess.
 */
using DevExpress.Utils;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.DBTasks;

public class FlowDBStep : FlowStepProcess<BackupInstance>
{
    public FlowDBStep(FlowStepsEnum flowstepenum, Function2<FlowResult<BackupInstance>, FlowStepProcess<BackupInstance>, BackupInstance> action) : base(flowstepenum, action)
    {
    }
}
