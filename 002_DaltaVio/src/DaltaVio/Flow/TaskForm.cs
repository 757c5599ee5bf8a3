/*
 * Lists a flow's steps as rows in a scrolling top-down panel and updates each row's status as the
 * flow raises step events. OpenFlow replaces the rows with one TaskStepUC per step, then
 * subscribes to StepBegin and StepFinish, which both pass through ChangeStatus to find the row
 * holding that step.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;

namespace DaltaVio.Flow
{
    /// <summary>
    /// Shows the steps of a flow (for example a restore), one row per step with its state, and
    /// follows the flow's step events.
    /// </summary>
    public class TaskForm<T> : XtraUserControl
    {
        private readonly FlowLayoutPanel steps = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };

        public TaskForm()
        {
            Controls.Add(steps);
        }

        public bool AllowStopButton { get; set; }
        public bool RequiresStartButton { get; set; }
        public FlowProcess<T> Flow { get; set; }

        public void OpenFlow(FlowProcess<T> flow, T obj)
        {
            Flow = flow;
            steps.Controls.Clear();
            foreach (var fs in flow.FlowSteps)
                AddTask(new TaskStepUC<T> { FlowStep = fs, Text = fs.Name, Width = steps.ClientSize.Width - 8 });
            flow.StepBegin += (o, a) => ChangeStatus(a.Step, TaskStatusEnum.Running);
            // A null result counts as finished OK; otherwise Result.Finished picks FinishedOK or
            // Stopped.
            flow.StepFinish += (o, a) => ChangeStatus(a.Step, a.Result == null || a.Result.Finished ? TaskStatusEnum.FinishedOK : TaskStatusEnum.Stopped);
        }

        public void AddTask(TaskStepUC<T> step)
        {
            steps.Controls.Add(step);
        }

        public void ChangeStatus(FlowStepProcess<T> step, TaskStatusEnum status)
        {
            MetaData.SafeControlInvoke(this, () =>
            {
                // Rows match by step reference; an unknown step changes nothing.
                steps.Controls.OfType<TaskStepUC<T>>().FirstOrDefault(x => x.FlowStep == step)?.ChangeStatus(status);
            });
        }
    }

    public class TaskFormBackupInstance : TaskForm<BackupInstance>
    {
    }
}
