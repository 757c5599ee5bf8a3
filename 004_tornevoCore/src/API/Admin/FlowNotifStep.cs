/*
 * Builds a flow step over IFilesToUpload by storing the given step value and Function2 action in
 * the FlowStepEnum and Action members inherited from FlowStepProcess.
 */
using DevExpress.Utils;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Admin
{
    public class FlowNotifStep : FlowStepProcess<IFilesToUpload>
    {
        public FlowNotifStep(FlowStepsEnum step, 
            Function2<FlowResult<IFilesToUpload>,
            FlowStepProcess<IFilesToUpload>,
            IFilesToUpload> action) : base() { 
            this.FlowStepEnum = step;
            this.Action = action;
        }
    }
}
