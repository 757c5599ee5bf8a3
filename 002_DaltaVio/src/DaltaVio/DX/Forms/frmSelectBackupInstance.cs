/*
 * Lists the database backups the view finds and restores the one the user picks, either from the
 * grid or from a file chosen on disk. Passing a single instance to the constructor locks the form
 * to that one backup and hides the filter labels and the add-folder button. A restore first asks
 * for confirmation. On first-time use a local backup is copied straight over the application's
 * database file. Any other case runs a restore flow inside the embedded task form. Both paths
 * close the form with DialogResult.Cancel once they succeed.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.DBTasks;
using static tornevo.Core.Configuration;
using tornevo.Core.Connectivity;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using DaltaVio.DX.Modules;
using System;
using System.IO;
using System.Windows.Forms;
using DaltaVio.Helpers2;
using FlowDBResult = tornevo.Core.API.DBTasks.FlowDBResult;

namespace DaltaVio.DX.Forms
{
    public partial class frmSelectBackupInstance : MySimpleForm
    {        
        /// <summary>
        /// Picks which flow steps PrepareFlow uses and whether Restore may use the direct file
        /// copy.
        /// </summary>
        bool isFirstTimeUse = false;
        /// <summary>
        /// Starting row limit for the view, and the value the "most recent" label restores.
        /// </summary>
        int initial_max_records = 1;
        BackupInstance UseOnlyThis = null;
        public FlowProcess<BackupInstance> Flow = null;        
        /// <summary>
        /// InitializeComponent must run first, because the visibility changes and the view's Init
        /// touch designer-created controls.
        /// </summary>
        public frmSelectBackupInstance(BackupInstance useonlythis, bool firsttimeuse)
        {
            InitializeComponent();

            isFirstTimeUse = firsttimeuse;    
            UseOnlyThis = useonlythis;
            if (UseOnlyOne)
            {
                lb_showmore.Visible = lb_showone.Visible = labelControl3.Visible = sb_addfolder.Visible = false;
            }
             
            backupInstancesView_UI1.Init(useonlythis, initial_max_records);

            Reload();
        }
        /// <summary>
        /// Brackets the view reload with the application's loading indicator and highlights the
        /// label that matches the current limit. Any limit other than 1 counts as "more".
        /// </summary>
        void Reload()
        {
            Out.LoadingApp();
            if (backupInstancesView_UI1.MaxRecords == 1)
                SelectFilter(lb_showone);
            else
                SelectFilter(lb_showmore);

            backupInstancesView_UI1.Reload(false);
            Out.RestoreApp();
        }
        /// <summary>
        /// With a single locked instance, the first branch always runs and no label gets the
        /// warning colour, since both labels are hidden.
        /// </summary>
        void SelectFilter(LabelControl lc)
        {
            if (lc == lb_showone || UseOnlyOne)
                lb_showmore.ResetForeColor();
            else if (lc == lb_showmore || UseOnlyOne)
                lb_showone.ResetForeColor();

            if (!UseOnlyOne)
                lc.ForeColor = tornevo.Core.AppAppearance.GetColor("Warning");

        }
        /// <summary>
        /// "More" grows the limit by 10 on each click (1, then 11, then 21). "Most recent" drops it
        /// back to 1.
        /// </summary>
        private void labelControl_Click(object sender, EventArgs e)
        {
            if (sender == lb_showmore)
            {
                backupInstancesView_UI1.MaxRecords = backupInstancesView_UI1.MaxRecords + 10;
            }
            else if (sender == lb_showone)
            {
                backupInstancesView_UI1.MaxRecords = initial_max_records;
            }
            Reload();
        }
        /// <summary>
        /// Returns true only for the direct copy, so the caller closes the form at once. The flow
        /// path returns false, and RestoreFlow_FlowFinish closes the form later.
        /// </summary>
        bool Restore(bool firsttimeuse, BackupInstance bi)
        {
            if (Out.ShowWarning(Resource1.Confirm_DB_Restore, OutChoices.OKCancel) == OutResult.OK)
            {
                if (firsttimeuse && !bi.IsCloud)
                {
                    // A rooted DBFilename is used as-is; otherwise it is joined to the instance's
                    // folder.
                    string source_file = Path.IsPathRooted(bi.DBFilename) ? bi.DBFilename : Path.Combine(bi.Path, bi.DBFilename);
                    // Overwrites any existing database file in the app data folder.
                    File.Copy(source_file, Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename), true);
                    return true;
                }
                else
                {
                    Result awaiter = PrepareFlow(bi);
                }
            }
            return false;
        }
        /// <summary>
        /// Replaces the view's folder list with the chosen folder instead of appending to it. A
        /// blank or missing folder leaves the list unchanged.
        /// </summary>
        private void sb_addfolder_Click(object sender, EventArgs e)
        {
            string PopulatePath = Backup.GetOwnerBackupPath();
            
            OpenFolderDialog fd = new OpenFolderDialog();
            fd.DefaultFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
            if (!string.IsNullOrEmpty(PopulatePath) && Directory.Exists(PopulatePath))
            {
                fd.InitialFolder = PopulatePath;
            }

            if (fd.ShowDialog(this) == DialogResult.OK)
            {
                if (!String.IsNullOrWhiteSpace(fd.Folder) && Directory.Exists(fd.Folder))
                {
                    backupInstancesView_UI1.Folders = new string[] { fd.Folder };
                    Reload();
                }
            }
        }
        public bool UseOnlyOne
        {
            get
            {
                return UseOnlyThis != null;
            }
        }

        /// <summary>
        /// Builds a new FlowProcess on each call. The handlers are attached before Start so the
        /// FlowBegin event is caught, and the button is disabled while the restore runs. The method
        /// always returns null.
        /// </summary>
        public Result PrepareFlow(BackupInstance bi)
        {
            Flow = new FlowProcess<BackupInstance>();
            if (isFirstTimeUse)
                Flow.FlowSteps = RestoreFlow.FlowStepsFirstTime;
            else
                Flow.FlowSteps = RestoreFlow.FlowSteps;

            // Cloud backups are read from the app temp folder; local ones from their own folder.
            string folder = bi.IsCloud ? Configuration.app_temp_dir : bi.Path;
            // This is a static setting, so it has to be assigned before the flow starts.
            RestoreFlow.SourcePath = folder;
            taskForm1.OpenFlow(Flow, bi);
            Flow.FlowBegin += RestoreFlow_FlowBegin;
            Flow.FlowFinish += RestoreFlow_FlowFinish;
            FlowDBResult awaiter = new FlowDBResult() { Object = bi };
            Flow.Start(awaiter, true);
            return null;
        }
        /// <summary>
        /// The UI changes are marshalled to the form's thread. The button is re-enabled whether or
        /// not the flow finished, but the form closes only when it did.
        /// </summary>
        void RestoreFlow_FlowFinish(object sender, FlowArgs<BackupInstance> args)
        {
            MetaData.SafeControlInvoke(this, () =>
            {
                sb_restore.Enabled = true;
                if (args.Result.Finished)
                {
                    Out.ShowInfo(tornevo.Core.API.Resource1.Support_Flow_FLOW_SELF_DEACTIVATEMOVE_Completed);
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
            });
        }
        void RestoreFlow_FlowBegin(object sender, FlowArgs<BackupInstance> args)
        {
            sb_restore.Enabled = false;
        }

        /// <summary>
        /// Does nothing when the grid has no current record.
        /// </summary>
        private void sb_restore_Click(object sender, EventArgs e)
        {
            var current = backupInstancesView_UI1.GetCurrentRecord();
            if (current != null)
            {
                var result = Restore(isFirstTimeUse, current);
                if (result)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
            }
        }

        private void sb_restore_otherfile_Click(object sender, EventArgs e)
        {
            {
                OpenFileDialog fd = new OpenFileDialog();                
                // Only files with the single-file database extension are listed.
                fd.Filter = "Backup Files|*" + Configuration.conn_singlefile.DBFile_Extension;

                string PopulatePath = Backup.GetOwnerBackupPath();
                if (!string.IsNullOrEmpty(PopulatePath) && Directory.Exists(PopulatePath))
                {
                    fd.InitialDirectory = PopulatePath;
                }
                else
                    fd.InitialDirectory = "C:\\";

                fd.FilterIndex = 1;
                fd.Title = Resource1.Select_Previous_Backup_File;
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    // Builds the instance from the chosen file path and restores it through the
                    // same confirmation logic as the grid selection.
                    BackupInstance bi = new BackupInstance(fd.FileName);
                    var result = Restore(isFirstTimeUse, bi);
                    if (result)
                    {
                        DialogResult = DialogResult.Cancel;
                        Close();
                    }
                }
            }
        }
    }
}
