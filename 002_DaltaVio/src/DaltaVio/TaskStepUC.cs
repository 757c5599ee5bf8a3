/*
 * Shows one step of a task as a status icon next to a text label. Text reads and writes the label,
 * and ChangeStatus swaps the icon from a static table that all instances share. The generic
 * subclass also holds the flow step it displays.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using tornevo.Core.API.Utils;

namespace DaltaVio
{
    public partial class TaskStepUC : DevExpress.XtraEditors.XtraUserControl
    {

        public override string Text { get => TaskLabelControl.Text; set => TaskLabelControl.Text = value; }

        public TaskStepUC()
        {
            InitializeComponent();
            TaskPictureEdit.Image = Images[tornevo.Core.API.Utils.TaskStatusEnum.NotStarted];

        }

        /// <summary>
        /// Built once per type and shared by every instance. NotStarted shows an empty 16×16
        /// bitmap.
        /// </summary>
        private static Dictionary<tornevo.Core.API.Utils.TaskStatusEnum, Image> Images { get; set; } = new Dictionary<TaskStatusEnum, Image>()
        {
            { TaskStatusEnum.NotStarted, new Bitmap(16, 16) },
            { TaskStatusEnum.Running, MetaData.GetStaticImage("loading", "loading", ImageSizeEnum.SMALL, null, "gif") }, 
            { TaskStatusEnum.FinishedOK, MetaData.CreateStaticIcon("active", ImageSizeEnum.SMALL) }, 
            { TaskStatusEnum.Stopped, MetaData.CreateStaticIcon("delete", ImageSizeEnum.SMALL) }, 
        };

        public void ChangeStatus(TaskStatusEnum status)
        {
            // A status that has no entry in Images throws KeyNotFoundException from the dictionary
            // indexer.
            TaskPictureEdit.Image = Images[status];
        }
    }


    public class TaskStepUC<T> : TaskStepUC
    {
        public TaskStepUC() : base(){ }
        
        public tornevo.Core.ORM.Model.FlowStepProcess<T> FlowStep { get; set; }
    }
}
