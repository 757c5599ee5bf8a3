/*
 * Shows and drives database backups in one panel. It has a label for the age or state of the last
 * local backup, a label comparing the newest cloud backup with the local one, toggles for
 * automatic backup and for the cloud target, a backup-folder link and a Backup Now button. Once
 * the main form reports all widgets shown, the auto-backup toggle is set, the cloud is queried and
 * a UI timer starts redrawing the labels, with its interval set by the backup's age. BackupNow
 * runs every backup, whether from the button, the database-touched timer or form closing. Cloud
 * backups report back through progress and result events, and shared state lives in
 * latestdboncloud, lastbackup, ResponseFromBackupAttempt and UserRegInfo.ThereIsNewerCloudDB.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DaltaVio;
using DevExpress.XtraEditors;
using System.IO;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using tornevo.Core.Registration;
using DevExpress.XtraEditors.Repository;
using System.Threading;
using DevExpress.Utils;
using DevExpress.Utils.Taskbar.Core;
using DevExpress.XtraRichEdit;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Timers;
using alneria.Connectivity;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.ApplicationUI.Demos
{
    public class BackupInfo : MyUserControl
    {
        /// <summary>
        /// Backing field for Metadata, created in the constructor; its ModalForm is the owner
        /// passed to the cloud query in GetAvailableBackupsOnCloud.
        /// </summary>
        private MetaData metadata;
        public MetaData Metadata
        {
            get { return metadata; }
            set { metadata = value; }
        }

        #region autobackup

        /// <summary>
        /// The integer values are what is stored in the AUTOBACKUP_FREQ option: 0 means back up
        /// automatically and 1 means never, as written by SetAutoBackupControl and tested by
        /// CheckForAutoBackup.
        /// </summary>
        public enum AutoBackupFreqEnum : int
        {
            AutoBackup = 0,
            Never = 1,
        }

        /// <summary>
        /// Interval value passed to TimersController for the named "dbtouched_autobackup" timer
        /// that Common_DbTouchedChanged arms.
        /// </summary>
        static int dbtouched_autobackup = 600;
        #endregion

        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Result of the last cloud query, or null until GetAvailableBackupsOnCloud has run;
        /// UpdateInfo and UpdateVisualInfo read it to decide which cloud message to show.
        /// </summary>
        private InternetActionResult<BackupInstance> latestdboncloud = null;
        /// <summary>
        /// Label refresh timer, null until ReadyForAction creates it; UpdateVisualInfo and
        /// CalcTimeDiff keep changing its Interval, so every null check on it guards the window
        /// before the main form is ready.
        /// </summary>
        private System.Windows.Forms.Timer updatetimer = null;
        /// <summary>
        /// Last local backup record, refreshed by UpdateInfo only while no backup is running; its
        /// Parent links it to the matching cloud backup, if there is one.
        /// </summary>
        private BackupInstance lastbackup = null;

        /// <summary>
        /// Wires the editors and sets the initial layout, but leaves the auto-backup toggle and the
        /// cloud query until the main form raises AllWidgetsShown.
        /// </summary>
        public BackupInfo()
        {
            InitializeComponent();

            var manager = _Program.mainFormNew.Ribbon.Manager;
            UpdateInfo();
            Metadata = new MetaData(this, _Program.mainFormNew, true);


            // hleDB and hleSignBox share the same open-link and button handlers, which act on
            // whichever HyperLinkEdit is the sender.
            hleDB.OpenLink += buttonEdit1_OpenLink;
            hleDB.ButtonClick += buttonEdit1_ButtonClick;
            hleDB.EditValueChanged += hleDB_EditValueChanged;

            ((RepositoryItemButtonEdit)hleSignBox.Properties).Buttons[0].Enabled = false;

            hleSignBox.OpenLink += buttonEdit1_OpenLink;
            hleSignBox.ButtonClick += buttonEdit1_ButtonClick;
            // CalcTimeDiff builds texts such as "... 2 hours & 5 min.", so mnemonic processing is
            // turned off to keep the ampersand visible.
            labelControl1.UseMnemonic = false;

            // These images are registered on labelControl1 under these names so that HTML markup
            // in its text can refer to them.
            DevExpress.Utils.ImageCollection images = new DevExpress.Utils.ImageCollection();
            images.AddImage(DaltaVio.Properties.Resources.Important_16x16, "Important_16x16");
            images.AddImage(DaltaVio.Properties.Resources.Completed_16x16, "Completed_16x16");
            labelControl1.HtmlImages = images;


            // OnlyInCustomization hides the cloud-target row at run time; it is shown only when
            // the saved BACKUP_CLOUD option is already true.
            var targetoncloud = GetTargetOnCloud();
            if (!targetoncloud)
                lci_tsBackupTarget.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
            else
                lci_tsBackupTarget.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

            lci_tsBackupTarget.Visibility = targetoncloud ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
            // The handler is attached before IsOn is assigned, so when the saved target is the
            // cloud, the assignment fires tsBackupTarget_EditValueChanged and disables and clears
            // the local folder editor at startup.
            tsBackupTarget.EditValueChanged += tsBackupTarget_EditValueChanged;
            tsBackupTarget.IsOn = targetoncloud;
            tsAutoBackup.EditValueChanged += tsAutoBackup_EditValueChanged;


            // Toggle initialisation and the cloud query wait for this event, and ReadyForAction
            // also starts the refresh timer there.
            _Program.mainFormNew.AllWidgetsShown += ReadyForAction;


            Metadata.SetModifyDisabled();
        }
      
        /// <summary>
        /// Runs the toggle setup and the blocking cloud query, then starts the refresh timer at one
        /// minute; later calls to UpdateVisualInfo retune that interval.
        /// </summary>
        void ReadyForAction(object sender, EventArgs e)
        {
            ReadyForActionInner();

            Action func = () => UpdateVisualInfo();

            updatetimer = new System.Windows.Forms.Timer();
            updatetimer.Interval = 60000;
            updatetimer.Enabled = true;
            updatetimer.Tick += (o, a) => func();
            updatetimer.Start();
        }

        /// <summary>
        /// Assigning IsOn raises tsAutoBackup_EditValueChanged when the value changes, which in
        /// turn arms or disarms automatic backup and persists the frequency option. The toggle
        /// stays disabled for trial, unregistered or read-only installations.
        /// </summary>
        private void ReadyForActionInner()
        {
            tsAutoBackup.IsOn = CheckForAutoBackup();
            tsAutoBackup.Enabled = AllowAutoBackupByStatus();

            if (!Configuration.InSafeMode)
                tornevo.Core.API.Utils.AsyncHelper.BlockUntilCompletion(() => this.GetAvailableBackupsOnCloud());
        }

        /// <summary>
        /// True only when the database is local, the licence allows it, the saved frequency is
        /// AutoBackup (0) and there is a destination: either the cloud target, or a non-blank hleDB
        /// folder that exists on disk.
        /// </summary>
        private bool CheckForAutoBackup()
        {
            //αν είμαστε σε remote mode τότε δεν μας απασχολεί καθόλου το autobackup. δεν κάνουμε τίποτα.
            if (ConnBase.RemoteDB) return false;

            return
                        this.AllowAutoBackupByStatus() &&
                        (Configuration.options.GetItem(OptItems.AUTOBACKUP_FREQ).ValueInt == 0) &&
                        (GetTargetOnCloud() ||
                        (!string.IsNullOrWhiteSpace(hleDB.Text) && Directory.Exists(hleDB.Text)));

        }
        /// <summary>
        /// Shared gate for both the toggle's Enabled state and CheckForAutoBackup: it needs a
        /// status other than Unregistered or Trial, and no read-only mode.
        /// </summary>
        private bool AllowAutoBackupByStatus()
        {
            return UserRegInfo.Status != StatusEnum.Unregistered &&
                                UserRegInfo.Status != StatusEnum.Trial &&
                                UserRegInfo.IsReadOnlyMode == ReadOnlyModeEnum.NO;
        }



        /// <summary>
        /// Returns null in remote mode instead of a Result, so callers awaiting it must allow for
        /// that. The query runs on a pool thread and stores its outcome in latestdboncloud, and r
        /// receives the backup object only when that result checks as finished. UpdateInfo then
        /// redraws with the new data.
        /// </summary>
        internal async Task<tornevo.Core.API.Result<BackupInstance>> GetAvailableBackupsOnCloud()
        {
            if (ConnBase.RemoteDB) return null;

            var r = new tornevo.Core.API.Result<BackupInstance>();
            string owner = UserRegInfo.InstallationName;

            var internet_task = await Task.Factory.StartNew(() =>
            {
                latestdboncloud = MetaData.InternetActionGen(this.Metadata.ModalForm, a => { var x = tornevo.Core.API.Utils.AsyncHelper.RunAsync(() => tornevo.Core.API.DBTasks.Backup.GetLastDBBackupOnCloud()); return x; }, requiresinternet: false);

                return latestdboncloud;
            });

            var res_backup = latestdboncloud?.Result;
            if (res_backup is not null && r.Check(res_backup).Finished)
                r.Object = res_backup.Object;

            UpdateInfo();

            return r;
        }
        /// <summary>
        /// Re-queries the cloud through RunWithUIUpdate and calls UpdateInfo once the query
        /// completes.
        /// </summary>
        public async Task ReloadCloudDb()
        {
            await this.RunWithUIUpdate<tornevo.Core.API.Result>(async () =>
            {
                return await GetAvailableBackupsOnCloud();
            }, (res) => UpdateInfo());
        }
        private void hleDB_EditValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Always unsubscribing first keeps repeated calls from adding the handler twice. The
        /// handler is then called directly so the timer matches the current DBTouched flag at once.
        /// </summary>
        private void SetAutoBackup(bool enable)
        {
            alneria.API.DBTasks.Common.DBTouchedAtChanged -= Common_DbTouchedChanged;

            if (enable)
            {
                alneria.API.DBTasks.Common.DBTouchedAtChanged += Common_DbTouchedChanged;
            }

            Common_DbTouchedChanged(null, null);
        }

        /// <summary>
        /// While the database is marked touched, the named timer is set to run BackupIfDBTouched;
        /// once the flag is clear, the timer is removed.
        /// </summary>
        private void Common_DbTouchedChanged(object sender, EventArgs e)
        {
            if (alneria.API.DBTasks.Common.DBTouched)
            {
                Tlk.API.TimersController.SetTimer("dbtouched_autobackup", dbtouched_autobackup, false,
                    async (o, a) => await this.BackupIfDBTouched());
            }
            else
                Tlk.API.TimersController.RemoveTimer("dbtouched_autobackup");
        }

        /// <summary>
        /// The flag is read again when the timer fires, because a backup in between may already
        /// have cleared it. The backup runs only if a destination exists, using the same test as
        /// CheckForAutoBackup.
        /// </summary>
        private async Task BackupIfDBTouched()
        {
            if (alneria.API.DBTasks.Common.DBTouched)
            {
                tornevo.Core.Log.WriteLineDebug($"dbtouched_autobackup: {dbtouched_autobackup}");
                if ( GetTargetOnCloud() ||
                    (!string.IsNullOrWhiteSpace(hleDB.Text) && Directory.Exists(hleDB.Text)) )
                {
                    tornevo.Core.Log.WriteLineDebug($"dbtouched_autobackup - path exists: {hleDB.Text}");
                    tornevo.Core.Log.WriteLineDebug($"dbtouched_autobackup: BackupNow");
                    await this.BackupNow(true);
                }
            }
        }

        /// <summary>
        /// A missing (null) BACKUP_CLOUD value counts as a local target.
        /// </summary>
        public bool GetTargetOnCloud() => Configuration.options.GetItem(OptItems.BACKUP_CLOUD).ValueBoolean ?? false;

        private void tsAutoBackup_EditValueChanged(object sender, EventArgs e)
        {
            var ts = sender as ToggleSwitch;

            this.SetAutoBackupControl(ts);
        }

        /// <summary>
        /// With initValue set, the toggle is first loaded from the saved option. FormClosing is
        /// removed before it is added, so the closing backup handler is attached at most once. The
        /// option is saved only when it disagrees with the toggle: for example, switching on while
        /// the option holds 1 writes "0" and saves.
        /// </summary>
        private void SetAutoBackupControl(ToggleSwitch ts, bool initValue = false)
        {
            var autobackup = Configuration.options.GetItem(OptItems.AUTOBACKUP_FREQ);
            if (initValue) ts.IsOn = autobackup.ValueInt == (int)AutoBackupFreqEnum.AutoBackup;

            if (ts.IsOn)
            {
                _Program.mainFormNew.FormClosing -= mainFormNew_FormClosing;
                _Program.mainFormNew.FormClosing += mainFormNew_FormClosing;
                SetAutoBackup(true);
            }
            else
            {
                _Program.mainFormNew.FormClosing -= mainFormNew_FormClosing;
                SetAutoBackup(false);
            }

            if (ts.IsOn && autobackup.ValueInt != 0)
            {
                autobackup.SetValue("" + (int)AutoBackupFreqEnum.AutoBackup);
                autobackup.SaveChanges();
            }
            else if (!ts.IsOn && autobackup.ValueInt != 1)
            {
                autobackup.SetValue("" + (int)AutoBackupFreqEnum.Never);
                autobackup.SaveChanges();
            }
        }
        /// <summary>
        /// The cloud target and the local folder exclude each other: switching on disables and
        /// clears hleDB, and switching off re-enables it. UpdateVisualInfo then refills hleDB from
        /// the owner backup path. The option is written only when its stored value differs.
        /// </summary>
        private void tsBackupTarget_EditValueChanged(object sender, EventArgs e)
        {
            var ts = sender as ToggleSwitch;

            var target = Configuration.options.GetItem(OptItems.BACKUP_CLOUD);
            if (ts.IsOn)
            {
                hleDB.Enabled = false;
                hleDB.Text = "";
                if (!GetTargetOnCloud())
                {
                    target.SetValue(true);
                    target.SaveChanges();
                }
            }
            else
            {
                hleDB.Enabled = true;
                if (GetTargetOnCloud())
                {
                    target.SetValue(false);
                    target.SaveChanges();
                }
                this.UpdateVisualInfo();
            }
        }

        /// <summary>
        /// Opens the folder shown in the sender editor, but only when it is non-empty and exists on
        /// disk; trial installations are ignored.
        /// </summary>
        void buttonEdit1_OpenLink(object sender, OpenLinkEventArgs e)
        {

            if (UserRegInfo.IsTrial())
            {
                return;
            }
            if (!string.IsNullOrEmpty((sender as HyperLinkEdit).Text) && Directory.Exists((sender as HyperLinkEdit).Text))
            {
                tornevo.Core.API.Utils.ProcessUtils.StartProcess((sender as HyperLinkEdit).Text);
            }
        }

        /// <summary>
        /// The folder picker is seeded with the current owner backup path. Its result goes straight
        /// to SetOwnerBackupPath, and that result is null when the dialog is cancelled.
        /// </summary>
        private void buttonEdit1_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            if (UserRegInfo.IsTrial())
            {
                return;
            }
            tornevo.Core.API.DBTasks.Backup.SetOwnerBackupPath(UpdateBackupPath(sender as HyperLinkEdit, tornevo.Core.API.DBTasks.Backup.GetOwnerBackupPath()));
        }

        /// <summary>
        /// The dialog starts at pathname only if that folder exists, and otherwise starts at the My
        /// Computer default. On OK the chosen folder is also written into hle.
        /// </summary>
        private string UpdateBackupPath(HyperLinkEdit hle, string pathname)
        {
            #region autoselect folder
            var dlg = new DaltaVio.Helpers2.OpenFolderDialog();
            dlg.DefaultFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
            if (!string.IsNullOrEmpty(pathname) && Directory.Exists(pathname))
            {
                dlg.InitialFolder = pathname;
            }
            #endregion

            if (dlg.ShowDialog(_Program.mainFormNew) == DialogResult.OK)
            {
                hle.Text = dlg.Folder;
                return dlg.Folder;
            }
            else
                return null;
        }
        /// <summary>
        /// lastbackup is reloaded only when no backup or upload is in progress, so a running backup
        /// keeps the previous record on screen. When the cloud result carries a HashId, Parent is
        /// set from CheckIfHashIdExists. UpdateVisualInfo then treats a null Parent as a sign that
        /// the cloud holds a backup not matched locally.
        /// </summary>
        public void UpdateInfo()
        {
            if (ConnBase.RemoteDB) return;

            if (alneria.API.DBTasks.Common.BackupInProgress == alneria.API.DBTasks.BackupProgressEnum.None)
            {
                lastbackup = alneria.API.DBTasks.Common.GetLastBackup();
                if (lastbackup != null && latestdboncloud != null && latestdboncloud.Result != null && latestdboncloud.Result.Object != null && !string.IsNullOrWhiteSpace(latestdboncloud.Result.Object.HashId))
                {
                    lastbackup.Parent = alneria.API.DBTasks.Common.CheckIfHashIdExists(latestdboncloud.Result.Object);
                }
            }


            this.UpdateVisualInfo();
        }

        /// <summary>
        /// Reposts itself through BeginInvoke when called from a background thread, such as a timer
        /// or the cloud task, because it writes to controls.
        /// </summary>
        private void UpdateVisualInfo()
        {

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => UpdateVisualInfo()));
                return;
            }
            int size = 8;

            // Cloud label states: a failed connection only records the result for the block
            // further down; OK with no object shows "-"; an object with a HashId and no matching
            // local Parent marks a newer cloud database; anything else stores a placeholder with a
            // null Result.
            if (latestdboncloud != null)
            {
                if (latestdboncloud.InternetResult != InternetResultEnum.OK)
                {
                    if (UserRegInfo.ThereIsNewerCloudDB == null)
                        UserRegInfo.ThereIsNewerCloudDB = latestdboncloud;
                }
                else if (latestdboncloud.Result != null && latestdboncloud.Result.Object == null)
                {
                    if (UserRegInfo.ThereIsNewerCloudDB == null)
                        UserRegInfo.ThereIsNewerCloudDB = latestdboncloud;

                    labelControl2.Text = $"{Resource1.BackupInfo_LastBackupOnCloud}:  -";
                    layoutControlItem5.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
                }
                else
                {
                    if (latestdboncloud.Result != null && latestdboncloud.Result.Object != null)
                    {
                        var x = latestdboncloud.Result.Object;

                        // ThereIsNewerCloudDB is replaced only when it holds no object or an
                        // object with a different HashId, so the same cloud backup is not recorded
                        // twice.
                        if (x.HashId is not null && (lastbackup is null || lastbackup.Parent is null))
                        {
                            if (UserRegInfo.ThereIsNewerCloudDB == null || UserRegInfo.ThereIsNewerCloudDB.Result == null || UserRegInfo.ThereIsNewerCloudDB.Result.Object == null || UserRegInfo.ThereIsNewerCloudDB.Result.Object.HashId != x.HashId)
                            {
                                UserRegInfo.ThereIsNewerCloudDB = latestdboncloud;
                            }
                        }
                        else
                        {
                            if (UserRegInfo.ThereIsNewerCloudDB == null)
                            {
                                UserRegInfo.ThereIsNewerCloudDB = new InternetActionResult<BackupInstance>() { InternetResult = latestdboncloud.InternetResult, Result = null };
                            }
                        }
                        if (UserRegInfo.ThereIsNewerCloudDB != null)
                        {
                            // The cloud backup time is drawn in Warning colour when
                            // ThereIsNewerCloudDB holds an object (a newer cloud copy), and in
                            // Blue otherwise.
                            labelControl2.Text = $"{Resource1.BackupInfo_LastBackupOnCloud}: {this.HTMLText(x.BackupTime.ToString("yyyy-MM-dd HH:mm"), UserRegInfo.ThereIsNewerCloudDB.Result != null && UserRegInfo.ThereIsNewerCloudDB.Result.Object != null ? DaltaVio.DX.Helpers.EditorHelper.ColorEnum.Warning : DaltaVio.DX.Helpers.EditorHelper.ColorEnum.Blue, size)}";
                            layoutControlItem5.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                        }
                    }
                }

            }
            // Covers both "no query yet" and "query failed". With ThereIsNewerCloudDB still null
            // it shows the connecting text; if that stored result's InternetResult is OK it shows
            // the resource's no-backup text; otherwise it reports the connection as unavailable.
            if (latestdboncloud is null || latestdboncloud.InternetResult != InternetResultEnum.OK)
            {
                labelControl2.Text = $"{Resource1.BackupInfo_LastBackupOnCloud}: {this.HTMLText(UserRegInfo.ThereIsNewerCloudDB is null ? "Trying to connect...." : (UserRegInfo.ThereIsNewerCloudDB.InternetResult == InternetResultEnum.OK ? Resource1.BackupInfo_LastBackupOnCloudNone : "Connection unavailable"), DaltaVio.DX.Helpers.EditorHelper.ColorEnum.Neutral, size)}";
                layoutControlItem5.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
            }


            if (lastbackup == null)
            {
                labelControl1.Text = this.HTMLText(Resource1.No_backup_taken_yet, DaltaVio.DX.Helpers.EditorHelper.ColorEnum.Warning, size);
                hleDB.Text = tornevo.Core.API.DBTasks.Backup.GetOwnerBackupPath();

                if (updatetimer != null)
                    updatetimer.Interval = 60 * 60 * 1000;    //1 ωρα
            }
            else
            {
                string msg;
                var text = Resource1.Last_Backup + ": ";
                // An unfinished attempt is checked before the in-progress states. During an
                // upload, the "Last Backup:" prefix is dropped and the percentage is appended.
                if (ResponseFromBackupAttempt != null && !(ResponseFromBackupAttempt.Finished))
                {
                    msg = this.HTMLText(tornevo.Core.Misc.ToUpper2(tornevo.Core.API.Resource1.Common_Error), DaltaVio.DX.Helpers.EditorHelper.ColorEnum.Red, size);
                    labelControl1.ToolTip = ResponseFromBackupAttempt.TimeStamp.ToString() + ":\n" + ResponseFromBackupAttempt.GetFirstError.Message;
                }
                else if (alneria.API.DBTasks.Common.BackupInProgress == alneria.API.DBTasks.BackupProgressEnum.DBBackup)
                    msg = this.HTMLText(tornevo.Core.Misc.ToUpper2(Resource1.BackupInProgress), DaltaVio.DX.Helpers.EditorHelper.ColorEnum.Neutral, size);
                else if (alneria.API.DBTasks.Common.BackupInProgress == alneria.API.DBTasks.BackupProgressEnum.DBUpload)
                {
                    msg = this.HTMLText($"{tornevo.Core.Misc.ToUpper2(Resource1.UploadInProgress)} {ResponseFromBackupAttempt.ProgressPerc}%", DaltaVio.DX.Helpers.EditorHelper.ColorEnum.Neutral, size);
                    text = "";
                }
                else
                {
                    msg = this.HTMLText(tornevo.Core.Misc.ToUpper2(CalcTimeDiff(lastbackup.BackupTime)), DaltaVio.DX.Helpers.EditorHelper.ColorEnum.Green, size);
                    labelControl1.ToolTip = $"{lastbackup.BackupTime}";
                }


                labelControl1.Text = text + msg;

                var targetoncloud = GetTargetOnCloud();
                // When no owner path is saved, it is taken from the directory of the last backup
                // file and persisted, but only if that directory exists. Otherwise hleDB is kept
                // in step with the saved path, except when the target is the cloud.
                if (string.IsNullOrWhiteSpace(tornevo.Core.API.DBTasks.Backup.GetOwnerBackupPath()))
                {
                    if (targetoncloud)
                        hleDB.Text = "";

                    string p = Path.GetDirectoryName(lastbackup.DBFilename);
                    if (Directory.Exists(p))
                    {
                        tornevo.Core.API.DBTasks.Backup.SetOwnerBackupPath(p);
                        hleDB.Text = tornevo.Core.API.DBTasks.Backup.GetOwnerBackupPath();
                    }
                    else
                    {
                        hleDB.Text = "";
                    }
                }
                else if (hleDB.Text != tornevo.Core.API.DBTasks.Backup.GetOwnerBackupPath() && !targetoncloud)
                {
                    hleDB.Text = tornevo.Core.API.DBTasks.Backup.GetOwnerBackupPath();
                }
            }

        }
        /// <summary>
        /// Wraps EditorHelper.HTMLText with its other flags fixed to false; callers in this class
        /// pass size 8.
        /// </summary>
        private string HTMLText(string text, DaltaVio.DX.Helpers.EditorHelper.ColorEnum color, int size = 9)
        {
            
            return DaltaVio.DX.Helpers.EditorHelper.HTMLText(false, text, color, false, false, size);
        }

        /// <summary>
        /// Reads the TimeSpan components and also sets how often the label refreshes: hourly once a
        /// day has passed, every 10 minutes once an hour has passed, every minute from one minute
        /// on, and every 5 seconds below that. For example, 1 day 3 h 20 min gives the texts for
        /// "ago", "1", "days", "&amp; 3", "hours" and "."; 2 h 0 min omits the minutes part; 7 s
        /// gives "nowdiff". A backup time later than Now gives all-negative parts and also ends at
        /// "nowdiff".
        /// </summary>
        private string CalcTimeDiff(DateTime dateTime)
        {
            var ts = Configuration.Now.Subtract(dateTime);
            int hours = ts.Hours;
            int days = ts.Days;
            int minutes = ts.Minutes, seconds = ts.Seconds;

            if (days > 0)
            {
                if (updatetimer != null)
                    updatetimer.Interval = 60 * 60 * 1000;    //1 ωρα

                return $"{Translations.S("ago")} {days} {Translations.S("days")}" + (hours > 0 ? $" & {hours} {Translations.S("hours")}" : "") + ".";
            }
            else if (hours > 0)
            {
                if (updatetimer != null)
                    updatetimer.Interval = 10 * 60 * 1000;    //10 λεπτα

                return $"{Translations.S("ago")} {hours} {Translations.S("hours")}" + (minutes > 0 ? $" & {minutes} {Translations.S("min.")}" : "") + ".";
            }
            else if (minutes == 1)
            {
                if (updatetimer != null)
                    updatetimer.Interval = 60 * 1000;    //1 λεπτα

                return $"{Translations.S("ago")} {minutes} {Translations.S("onemin")}";
            }
            else if (minutes > 1)
            {
                if (updatetimer != null)
                    updatetimer.Interval = 60 * 1000;    //1 λεπτα

                return $"{Translations.S("ago")} {minutes} {Translations.S("min")}";
            }
            else
            {
                if (updatetimer != null)
                    updatetimer.Interval = 5 * 1000;    //5 δευτερα
                return seconds < 10 ? Translations.S("nowdiff") : $"{Translations.S("ago")} {seconds} {Translations.S("sec")}";
            }
        }

        /// <summary>
        /// Holds the latest backup outcome: BackupNow sets it, and r_AsyncResult replaces it when a
        /// cloud upload reports back. UpdateVisualInfo reads it for the error and upload-percentage
        /// texts.
        /// </summary>
        private tornevo.Core.API.DBTasks.FlowDBResult ResponseFromBackupAttempt { get; set; }

        /// <summary>
        /// Remote, trial, unregistered and read-only installations are refused with a message. A
        /// result that is not finished with Number -10 means a backup is already running, and the
        /// request is dropped without touching ResponseFromBackupAttempt. For the cloud target, the
        /// upload continues after this returns and reports through r_Progress and r_AsyncResult. A
        /// finished local backup clears DBTouched straight away.
        /// </summary>
        private async Task BackupNow(bool isautobackup)
        {
            if (ConnBase.RemoteDB) return;

            #region Messages for trial, readonly

            if (UserRegInfo.Status == StatusEnum.Trial || UserRegInfo.Status == StatusEnum.Unregistered)
            {
                Configuration.Out.ShowError(Resource1.BackupRestoreInTrialMode);
                return;
            }
            else if (UserRegInfo.IsReadOnlyMode != ReadOnlyModeEnum.NO)
            {
                Configuration.Out.ShowError(Resource1.BackupInReadOnlyMode);
                return;
            }
            #endregion

            var oncloud = GetTargetOnCloud();

            tornevo.Core.API.DBTasks.FlowDBResult r;
            Log.WriteLine($"\nBackup: Request for {(oncloud == true ? "cloud" : "local")} backup ({(isautobackup ? "AUTOBACKUP" : "USERBACKUP")})");
            r = await DaltaVio.DBTasks.Backup_UI.DoBackup(hleDB.Text, true, oncloud, isautobackup: isautobackup);

            if (!r.Finished && r.Number == -10)
            {
                Log.WriteLine($"\nBackup: Already in progress. Ignore Request.");
            }
            else
            {
                if (GetTargetOnCloud())
                {
                    r.AsyncResult += r_AsyncResult;
                    r.Progress += r_Progress;
                }
                else if (r.Finished)
                    alneria.API.DBTasks.Common.DBTouched = false;

                this.ResponseFromBackupAttempt = r;
            }

            Configuration.Out.RestoreApp();
            MetaData.SafeControlBeginInvoke(this, new MethodInvoker(() =>
            {
                this.UpdateInfo();
            }));
        }

        /// <summary>
        /// Runs on the status bar's UI thread, redrawing the labels and mirroring PercentDone on
        /// the taskbar button.
        /// </summary>
        private void r_Progress(object sender, FlowProgressData e)
        {

            MetaData.SafeControlBeginInvoke(_Program.mainFormNew.StatusBar, new MethodInvoker(() =>
            {
                UpdateInfo();
                _Program.mainFormNew.TaskbarAssistant.ProgressMode = TaskbarButtonProgressMode.Normal;
                _Program.mainFormNew.TaskbarAssistant.ProgressCurrentValue = Convert.ToInt32(e.PercentDone);
            }));

        }

        /// <summary>
        /// Ignores senders that are not a FlowDBResult. A finished result clears DBTouched so the
        /// touched timer stops, then the cloud is re-queried so the cloud label compares against
        /// the new upload, and taskbar progress is cleared.
        /// </summary>
        private void r_AsyncResult(object sender, EventArgs e)
        {

            if (sender is tornevo.Core.API.DBTasks.FlowDBResult)
            {
                this.ResponseFromBackupAttempt = sender as tornevo.Core.API.DBTasks.FlowDBResult;

                if (ResponseFromBackupAttempt.Finished)
                    alneria.API.DBTasks.Common.DBTouched = false;

                MetaData.SafeControlBeginInvoke(this, new MethodInvoker(async () =>
                {
                    await this.GetAvailableBackupsOnCloud();
                    UpdateInfo();
                }));

                MetaData.SafeControlBeginInvoke(_Program.mainFormNew.StatusBar, new MethodInvoker(() =>
                {
                    UpdateInfo();
                    _Program.mainFormNew.TaskbarAssistant.ProgressMode = TaskbarButtonProgressMode.NoProgress;
                }));
            }
        }

        /// <summary>
        /// ExitImmediately skips the closing backup entirely. Otherwise an automatic backup is
        /// started, and the loop polls every 500 ms, pumping messages with DoEvents so the UI stays
        /// responsive, until BackupInProgress returns to None.
        /// </summary>
        private async void mainFormNew_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Configuration.ExitImmediately())
            {
                Log.WriteLine("mainFormNew_FormClosing: ExitImmediately");
                Application.Exit();
                return;
            }

            Log.WriteLineDebug($"mainFormNew_FormClosing: BackupNow");
            Configuration.SetLogQueries(true);
            await this.BackupNow(true);
            Configuration.Out.LoadingApp();
            while (alneria.API.DBTasks.Common.BackupInProgress != alneria.API.DBTasks.BackupProgressEnum.None)
            {
                Thread.Sleep(500);
                Application.DoEvents();
            }
            Configuration.Out.RestoreApp();

        }

        /// <summary>
        /// Manual backup; passing false makes BackupNow log it as a user backup rather than an
        /// automatic one.
        /// </summary>
        private async void btnBackupNow_Click(object sender, EventArgs e)
        {
            Log.WriteLineDebug($"btnBackupNow_Click: BackupNow");
            await BackupNow(false);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btnBackupNow;
        private DevExpress.XtraEditors.HyperLinkEdit hleDB;
        private DevExpress.XtraEditors.HyperLinkEdit hleSignBox;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.ToggleSwitch tsAutoBackup;
        private DevExpress.XtraEditors.ToggleSwitch tsBackupTarget;
        private DevExpress.XtraLayout.LayoutControlItem lci_tsBackupTarget;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the panel. labelControl1 and labelControl2 allow HTML strings so the markup
        /// from HTMLText renders, and the item hosting hleSignBox starts as OnlyInCustomization, so
        /// it is hidden at run time.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.tsAutoBackup = new DevExpress.XtraEditors.ToggleSwitch();
            this.tsBackupTarget = new DevExpress.XtraEditors.ToggleSwitch();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.btnBackupNow = new DevExpress.XtraEditors.SimpleButton();
            this.hleDB = new DevExpress.XtraEditors.HyperLinkEdit();
            this.hleSignBox = new DevExpress.XtraEditors.HyperLinkEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_tsBackupTarget = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleSeparator2 = new DevExpress.XtraLayout.SimpleSeparator();
            this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tsAutoBackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsBackupTarget.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hleDB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hleSignBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_tsBackupTarget)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.AllowHtmlString = true;
            this.labelControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl1.Appearance.Options.UseBackColor = true;
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl1.Location = new System.Drawing.Point(4, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(528, 22);
            this.labelControl1.StyleController = this.layoutControl1;
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "labelControl1";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.tsAutoBackup);
            this.layoutControl1.Controls.Add(this.tsBackupTarget);
            this.layoutControl1.Controls.Add(this.labelControl2);
            this.layoutControl1.Controls.Add(this.labelControl1);
            this.layoutControl1.Controls.Add(this.btnBackupNow);
            this.layoutControl1.Controls.Add(this.hleDB);
            this.layoutControl1.Controls.Add(this.hleSignBox);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(731, 83, 485, 618);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(536, 220);
            this.layoutControl1.TabIndex = 4;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // tsAutoBackup
            // 
            this.tsAutoBackup.AutoSizeInLayoutControl = true;
            this.tsAutoBackup.Location = new System.Drawing.Point(461, 110);
            this.tsAutoBackup.Name = "tsAutoBackup";
            this.tsAutoBackup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.tsAutoBackup.Properties.Appearance.Options.UseBackColor = true;
            this.tsAutoBackup.Properties.OffText = "ΟΧΙ";
            this.tsAutoBackup.Properties.OnText = "ΝΑΙ";
            this.tsAutoBackup.Size = new System.Drawing.Size(71, 18);
            this.tsAutoBackup.StyleController = this.layoutControl1;
            this.tsAutoBackup.TabIndex = 15;
            // 
            // tsBackupTarget
            // 
            this.tsBackupTarget.AutoSizeInLayoutControl = true;
            this.tsBackupTarget.Location = new System.Drawing.Point(461, 31);
            this.tsBackupTarget.Name = "tsBackupTarget";
            this.tsBackupTarget.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.tsBackupTarget.Properties.Appearance.Options.UseBackColor = true;
            this.tsBackupTarget.Properties.OffText = "ΟΧΙ";
            this.tsBackupTarget.Properties.OnText = "ΝΑΙ";
            this.tsBackupTarget.Size = new System.Drawing.Size(71, 18);
            this.tsBackupTarget.StyleController = this.layoutControl1;
            this.tsBackupTarget.TabIndex = 14;
            // 
            // labelControl2
            // 
            this.labelControl2.AllowHtmlString = true;
            this.labelControl2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl2.Appearance.Options.UseBackColor = true;
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelControl2.Location = new System.Drawing.Point(4, 53);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(528, 22);
            this.labelControl2.StyleController = this.layoutControl1;
            this.labelControl2.TabIndex = 13;
            this.labelControl2.Text = "label";
            // 
            // btnBackupNow
            // 
            this.btnBackupNow.Location = new System.Drawing.Point(4, 185);
            this.btnBackupNow.Name = "btnBackupNow";
            this.btnBackupNow.Size = new System.Drawing.Size(528, 31);
            this.btnBackupNow.StyleController = this.layoutControl1;
            this.btnBackupNow.TabIndex = 1;
            this.btnBackupNow.Text = "Δημιουργία Αντιγράφου";
            this.btnBackupNow.Click += new System.EventHandler(this.btnBackupNow_Click);
            // 
            // hleDB
            // 
            this.hleDB.Location = new System.Drawing.Point(32, 82);
            this.hleDB.Name = "hleDB";
            this.hleDB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.hleDB.Size = new System.Drawing.Size(231, 20);
            this.hleDB.StyleController = this.layoutControl1;
            this.hleDB.TabIndex = 2;
            // 
            // hleSignBox
            // 
            this.hleSignBox.Location = new System.Drawing.Point(270, 95);
            this.hleSignBox.Name = "hleSignBox";
            this.hleSignBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.hleSignBox.Size = new System.Drawing.Size(262, 20);
            this.hleSignBox.StyleController = this.layoutControl1;
            this.hleSignBox.TabIndex = 3;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "Root";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem3,
            this.lci_tsBackupTarget,
            this.layoutControlItem7,
            this.layoutControlItem2,
            this.simpleSeparator2,
            this.simpleSeparator1,
            this.emptySpaceItem2,
            this.layoutControlItem1,
            this.layoutControlItem5});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroup1.Size = new System.Drawing.Size(536, 220);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.labelControl1;
            this.layoutControlItem4.CustomizationFormText = "layoutControlItem4";
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(67, 26);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(532, 26);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.btnBackupNow;
            this.layoutControlItem3.CustomizationFormText = "layoutControlItem3";
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 181);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(0, 35);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(127, 35);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(532, 35);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // lci_tsBackupTarget
            // 
            this.lci_tsBackupTarget.Control = this.tsBackupTarget;
            this.lci_tsBackupTarget.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.lci_tsBackupTarget.Location = new System.Drawing.Point(0, 27);
            this.lci_tsBackupTarget.Name = "lci_tsBackupTarget";
            this.lci_tsBackupTarget.Size = new System.Drawing.Size(532, 22);
            this.lci_tsBackupTarget.Tag = "lefttooltip_backuptarget";
            this.lci_tsBackupTarget.Text = "Αποστολή αντιγράφων στο cloud";
            this.lci_tsBackupTarget.TextSize = new System.Drawing.Size(222, 13);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.tsAutoBackup;
            this.layoutControlItem7.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 106);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(532, 22);
            this.layoutControlItem7.Tag = "lefttooltip_autobackup";
            this.layoutControlItem7.Text = "Αυτόματη δημιουργία αντιγράφων";
            this.layoutControlItem7.TextSize = new System.Drawing.Size(222, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.hleDB;
            this.layoutControlItem2.CustomizationFormText = "Αντίγραφα Τοπικά";
            this.layoutControlItem2.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem2.ImageOptions.ImageToTextDistance = 1;
            this.layoutControlItem2.ImageOptions.ImageUri.Uri = "Open;Size16x16;Office2013";
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 75);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(0, 30);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(105, 30);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.layoutControlItem2.Size = new System.Drawing.Size(266, 30);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.Tag = "";
            this.layoutControlItem2.Text = " ";
            this.layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(20, 16);
            this.layoutControlItem2.TextToControlDistance = 5;
            // 
            // simpleSeparator2
            // 
            this.simpleSeparator2.AllowHotTrack = false;
            this.simpleSeparator2.Location = new System.Drawing.Point(0, 105);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new System.Drawing.Size(532, 1);
            this.simpleSeparator2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(0, 26);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(532, 1);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 128);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(104, 2);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(532, 53);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.hleSignBox;
            this.layoutControlItem1.CustomizationFormText = "Αντίγραφα αρχείων Φορολογικού Μηχανισμού";
            this.layoutControlItem1.Location = new System.Drawing.Point(266, 75);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 35);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(226, 5);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(266, 30);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.Text = "Αντίγραφα αρχείων Φορολογικού Μηχανισμού";
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(222, 13);
            this.layoutControlItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.labelControl2;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 49);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(7, 26);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(532, 26);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // BackupInfo
            // 
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "BackupInfo";
            this.Size = new System.Drawing.Size(536, 220);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tsAutoBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsBackupTarget.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hleDB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hleSignBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_tsBackupTarget)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
