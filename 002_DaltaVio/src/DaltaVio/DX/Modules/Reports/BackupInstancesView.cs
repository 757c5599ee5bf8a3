/*
 * Lists database backups, local and cloud, in a read-only grid with the newest first. The
 * constructor fixes the columns and field formats, and switches off sorting, filtering and
 * editing. Init runs the base setup, then stores the metadata and prepares its bar items. GetData
 * collects backup files from the given folders plus the owner's default backup path and merges
 * them with the cloud list. It keeps only entries for this installation or with no owner, ordered
 * by backup time descending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraPivotGrid;
using tornevo.Core;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Modules.Reports
{
    class BackupInstancesView : ListView_UI<BackupInstance>
    {
        internal BackupInstancesView() : base()
        {
            Name = nameof(BackupInstance);
            UseFullNameForColumnCaptions = true;
            DefaultGridType = GridTypeEnum.Grid;//grid
            DataEntity = DataEntityEnum.BackupInstance;
            GridEnabled = true;
            PivotEnabled = false;
            IsGlobal = true;
            // DBFilename and IsCloud are listed so their values are bound, but their Fields
            // entries below hide both columns.
            Columns = new string[] {
                nameof(BackupInstance.BackupTime),

                nameof(BackupInstance.IsCloud),
                nameof(BackupInstance.Reason_Translated),
                nameof(BackupInstance.DBFilename),

                nameof(BackupInstance.PathOrCloud),
            };

            DisableGridFiltering = DisableGridSorting = true;
            Fields = new Dictionary<string, FieldView>
            {
                { nameof(BackupInstance.BackupTime),new FieldView {Sort = false, Editable = false, HAligh=HAlign.Right, FormatInfo = Field.datetime} },

                { nameof(BackupInstance.DBFilename),new FieldView {Sort = false, Editable = false, HAligh=HAlign.Right, HideColumn = true } },
                { nameof(BackupInstance.PathOrCloud),new FieldView {Sort = false, Editable = false} },
                { nameof(BackupInstance.Reason_Translated),new FieldView {Sort = false, Editable = false} },
                { nameof(BackupInstance.IsCloud),new FieldView {Sort = false, Editable = false,HideColumn=true} },
            };
            DefaultProperties = new Tuple<string, bool>[0];
            HideTotalsRibbonGroups = true;

            UserConfirm = UserConfirmEnum.UserConfirmDataBeforeSave;
            ShowGroupedColumns = false;
            HideGroupPanel = true;
            HideColumnHeaders = false;

            DisableCellHightlight = true;

            EditabilityState = EditabilityState.Immutable;
        }
        MetaData metadata {get;set;}
        public override void Init(MetaData metadata, GridControl gc, PivotGridControl pc)
        {
            base.Init(metadata, gc, pc);
            this.metadata = metadata;
            metadata.PrepareBarItems();
        }

        internal async Task<IEnumerable<ITimeValue>> GetData(string[] otherbackupfolders = null)
        {
            string owner = tornevo.Core.Registration.UserRegInfo.InstallationName;

            // The cloud result's Object is taken as a list of backups; if it is any other type the
            // cast gives null, and only local files are returned.
            var all_cloud = (await tornevo.Core.API.DBTasks.Backup.GetDBBackupFilesOnCloud()).Object as List<BackupInstance>;

            var all_local = new List<BackupInstance>();
            var allpaths = new List<string>();
            var defaultpath = tornevo.Core.API.DBTasks.Backup.GetOwnerBackupPath();
            // Caller folders are searched first. The default path is appended only when it is set
            // and not already present, by exact case-sensitive string match. For example, {"D:\a"}
            // with default "C:\b" searches D:\a then C:\b, while a default of "D:\a" is searched
            // once.
            if (otherbackupfolders != null && otherbackupfolders.Length>0)
                allpaths.AddRange(otherbackupfolders);
            if (!string.IsNullOrEmpty(defaultpath) && !allpaths.Contains(defaultpath))
                allpaths.Add(defaultpath);

            foreach (var path in allpaths)
            {
                // A folder that does not exist is skipped rather than making GetFiles throw.
                if (!System.IO.Directory.Exists(path))
                    continue;
                // Only files whose names start with DB and end in the single-file database
                // extension are considered.
                var files = System.IO.Directory.GetFiles(path, $"DB*{tornevo.Core.Configuration.conn_singlefile.DBFile_Extension}");
                foreach(var fullfilename in files)
                {
                    var filename = System.IO.Path.GetFileName(fullfilename);
                    var attributes = alneria.API.DBTasks.Common.GetBackupInstanceAtrributes(filename);
                    // Because && binds tighter than ||, a file is skipped when its name gives no
                    // attributes or names a different owner. A file whose name has no owner is
                    // kept.
                    if (attributes == null || attributes.owner != null && attributes.owner != owner)
                        continue;

                    var fileinfo = new System.IO.FileInfo(fullfilename);
                    // When the filename carries no time, the file's last write time is used as the
                    // backup time.
                    var backuptime = !attributes.HasTime ? fileinfo.LastWriteTime : attributes.datetime;
                    all_local.Add(new BackupInstance { IsCloud = false, BackupTime = backuptime, ModifiedTime = fileinfo.LastWriteTime, DBFilename = filename, Path = path, Visible = true });
                }
            }
            var allfromnowner = new List<BackupInstance>();
            allfromnowner.AddRange(all_local);
            if (all_cloud != null)
                allfromnowner.AddRange(all_cloud);
            // Applies the owner check across both sources, so cloud entries are filtered too, then
            // sorts newest first. The result is a lazy query that runs when it is enumerated.
            return allfromnowner.Where(x => ((x as BackupInstance).Owner == null || (x as BackupInstance).Owner == owner)).OrderByDescending(x => (x as BackupInstance).BackupTime);
        }


        protected virtual bool CreateReport()
        {

            return true;
        }
    }
}
