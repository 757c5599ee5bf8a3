namespace DaltaVio.DX.Forms
{
    partial class frmSelectBackupInstance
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectBackupInstance));
            this.lb_showone = new DevExpress.XtraEditors.LabelControl();
            this.lb_showmore = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.separatorControl1 = new DevExpress.XtraEditors.SeparatorControl();
            this.separatorControl2 = new DevExpress.XtraEditors.SeparatorControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.sb_restore = new DevExpress.XtraEditors.SimpleButton();
            this.sb_addfolder = new DevExpress.XtraEditors.SimpleButton();
            this.backupInstancesView_UI1 = new DaltaVio.DX.Modules.BackupInstancesView_UI();
            this.taskForm1 = new DaltaVio.Flow.TaskFormBackupInstance();
            this.sb_restore_otherfile = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl2)).BeginInit();
            this.SuspendLayout();
            // 
            // lb_showone
            // 
            this.lb_showone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lb_showone.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lb_showone.Appearance.Options.UseFont = true;
            this.lb_showone.Location = new System.Drawing.Point(387, 65);
            this.lb_showone.Name = "lb_showone";
            this.lb_showone.Size = new System.Drawing.Size(80, 16);
            this.lb_showone.TabIndex = 3;
            this.lb_showone.Text = "Πιο πρόσφατο";
            this.lb_showone.Click += new System.EventHandler(this.labelControl_Click);
            // 
            // lb_showmore
            // 
            this.lb_showmore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lb_showmore.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.lb_showmore.Appearance.Options.UseFont = true;
            this.lb_showmore.Location = new System.Drawing.Point(504, 65);
            this.lb_showmore.Name = "lb_showmore";
            this.lb_showmore.Size = new System.Drawing.Size(73, 16);
            this.lb_showmore.TabIndex = 4;
            this.lb_showmore.Text = "Περισσότερα";
            this.lb_showmore.Click += new System.EventHandler(this.labelControl_Click);
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Location = new System.Drawing.Point(482, 65);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(6, 16);
            this.labelControl3.TabIndex = 5;
            this.labelControl3.Text = "|";
            // 
            // separatorControl1
            // 
            this.separatorControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.separatorControl1.Location = new System.Drawing.Point(18, 41);
            this.separatorControl1.Name = "separatorControl1";
            this.separatorControl1.Size = new System.Drawing.Size(561, 20);
            this.separatorControl1.TabIndex = 6;
            // 
            // separatorControl2
            // 
            this.separatorControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.separatorControl2.Location = new System.Drawing.Point(16, 279);
            this.separatorControl2.Name = "separatorControl2";
            this.separatorControl2.Size = new System.Drawing.Size(561, 18);
            this.separatorControl2.TabIndex = 7;
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new System.Drawing.Point(12, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(571, 33);
            this.labelControl1.TabIndex = 8;
            this.labelControl1.Text = "Έχουν εντοπιστεί τα παρακάτω αντίγραφα βάσης.\r\nΜπορείτε να επιλέξτε το αντίγραφο που επιθυμείτε να χρησιμοποιεί η εφαρμογή.\r\n";
            // 
            // sb_restore
            // 
            this.sb_restore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sb_restore.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
            this.sb_restore.Appearance.Options.UseBackColor = true;
            this.sb_restore.Location = new System.Drawing.Point(407, 303);
            this.sb_restore.Name = "sb_restore";
            this.sb_restore.Size = new System.Drawing.Size(176, 26);
            this.sb_restore.TabIndex = 10;
            this.sb_restore.Text = "Χρήση επιλεγμένου αντιγράφου";
            this.sb_restore.Click += new System.EventHandler(this.sb_restore_Click);
            // 
            // sb_addfolder
            // 
            this.sb_addfolder.ImageOptions.ImageUri.Uri = "loadfrom;Size16x16;Office2013";
            this.sb_addfolder.Location = new System.Drawing.Point(18, 62);
            this.sb_addfolder.Name = "sb_addfolder";
            this.sb_addfolder.Size = new System.Drawing.Size(136, 23);
            this.sb_addfolder.TabIndex = 11;
            this.sb_addfolder.Text = "Προσθήκη φακέλου";
            this.sb_addfolder.Click += new System.EventHandler(this.sb_addfolder_Click);
            // 
            // backupInstancesView_UI1
            // 
            this.backupInstancesView_UI1.Activity = default(tornevo.Core.ActivityEnum);
            this.backupInstancesView_UI1.AllowDropFiles = false;
            this.backupInstancesView_UI1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.backupInstancesView_UI1.Appearance.Options.UseBackColor = true;
            this.backupInstancesView_UI1.Args = null;
            this.backupInstancesView_UI1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.backupInstancesView_UI1.Cancelled = false;
            this.backupInstancesView_UI1.Changed = null;
            this.backupInstancesView_UI1.CurrentVersion = ((long)(0));
            this.backupInstancesView_UI1.DateFrom = null;
            this.backupInstancesView_UI1.DateTo = null;
            this.backupInstancesView_UI1.EmptyTile = null;
            this.backupInstancesView_UI1.ErrorDialogOpened = false;
            this.backupInstancesView_UI1.FilterCriteriaManager = null;
            this.backupInstancesView_UI1.HasFixedSize = false;
            this.backupInstancesView_UI1.ListPresenter = null;
            this.backupInstancesView_UI1.Location = new System.Drawing.Point(4, 96);
            this.backupInstancesView_UI1.MaxRecords = 0;
            this.backupInstancesView_UI1.Metadata = null;
            this.backupInstancesView_UI1.Name = "backupInstancesView_UI1";
            this.backupInstancesView_UI1.OrigSize = new System.Drawing.Size(0, 0);
            this.backupInstancesView_UI1.Size = new System.Drawing.Size(587, 139);
            this.backupInstancesView_UI1.TabIndex = 0;
            this.backupInstancesView_UI1.Title = "";
            this.backupInstancesView_UI1.TitlePrefix = null;
            this.backupInstancesView_UI1.ToolTip = null;
            this.backupInstancesView_UI1.WithoutAnimation = true;
            this.backupInstancesView_UI1.ZoomFactor = 1F;
            // 
            // taskForm1
            // 
            this.taskForm1.AllowStopButton = false;
            this.taskForm1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.taskForm1.Flow = null;
            this.taskForm1.Location = new System.Drawing.Point(12, 207);
            this.taskForm1.Name = "taskForm1";
            this.taskForm1.RequiresStartButton = true;
            this.taskForm1.Size = new System.Drawing.Size(565, 72);
            this.taskForm1.TabIndex = 12;
            // 
            // sb_restore_otherfile
            // 
            this.sb_restore_otherfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sb_restore_otherfile.Location = new System.Drawing.Point(16, 304);
            this.sb_restore_otherfile.Name = "sb_restore_otherfile";
            this.sb_restore_otherfile.Size = new System.Drawing.Size(126, 26);
            this.sb_restore_otherfile.TabIndex = 13;
            this.sb_restore_otherfile.Text = "Χρήση άλλου αρχείου";
            this.sb_restore_otherfile.Click += new System.EventHandler(this.sb_restore_otherfile_Click);
            // 
            // frmSelectBackupInstance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(595, 341);
            this.Controls.Add(this.sb_restore_otherfile);
            this.Controls.Add(this.backupInstancesView_UI1);
            this.Controls.Add(this.taskForm1);
            this.Controls.Add(this.sb_addfolder);
            this.Controls.Add(this.sb_restore);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.separatorControl2);
            this.Controls.Add(this.separatorControl1);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.lb_showmore);
            this.Controls.Add(this.lb_showone);
            this.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Glow;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("frmSelectBackupInstance.IconOptions.Icon")));
            this.Name = "frmSelectBackupInstance";
            this.Text = "Επιλογή αντιγράφου ασφαλείας";
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DaltaVio.DX.Modules.BackupInstancesView_UI backupInstancesView_UI1;
        private DevExpress.XtraEditors.LabelControl lb_showone;
        private DevExpress.XtraEditors.LabelControl lb_showmore;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.SeparatorControl separatorControl1;
        private DevExpress.XtraEditors.SeparatorControl separatorControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton sb_restore;
        private DevExpress.XtraEditors.SimpleButton sb_addfolder;
        private DaltaVio.Flow.TaskFormBackupInstance taskForm1;
        private DevExpress.XtraEditors.SimpleButton sb_restore_otherfile;
    }
}
