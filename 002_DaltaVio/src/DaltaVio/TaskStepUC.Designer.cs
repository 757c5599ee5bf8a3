namespace DaltaVio
{
    partial class TaskStepUC
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.TaskPictureEdit = new DaltaVio.DX.Controls.ucPicture();
            this.TaskLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TaskPictureEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.TaskPictureEdit, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.TaskLabelControl, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(449, 40);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // TaskPictureEdit
            // 
            this.TaskPictureEdit.Location = new System.Drawing.Point(3, 3);
            this.TaskPictureEdit.Name = "TaskPictureEdit";
            this.TaskPictureEdit.Size = new System.Drawing.Size(34, 34);
            this.TaskPictureEdit.TabIndex = 0;
            // 
            // TaskLabelControl
            // 
            this.TaskLabelControl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.TaskLabelControl.Location = new System.Drawing.Point(43, 13);
            this.TaskLabelControl.Name = "TaskLabelControl";
            this.TaskLabelControl.Size = new System.Drawing.Size(63, 13);
            this.TaskLabelControl.TabIndex = 1;
            this.TaskLabelControl.Text = "labelControl1";
            // 
            // TaskStepUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "TaskStepUC";
            this.Size = new System.Drawing.Size(449, 40);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TaskPictureEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DaltaVio.DX.Controls.ucPicture TaskPictureEdit;
        private DevExpress.XtraEditors.LabelControl TaskLabelControl;
    }
}
