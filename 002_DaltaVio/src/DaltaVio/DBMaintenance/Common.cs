/*
 * Shared static helpers for database maintenance: building SQL Server Compact connection strings,
 * reading the newest backup record, validating backup files and tracking when the open database
 * was last changed. DBTouched raises change events and keeps DBTouchedAt in step with it.
 * ValidateBackup opens a backup through CreateConnectionString and returns the BackupInstance that
 * Backup and Restore depend on.
 */
namespace DaltaVio.DBMaintenance
{
    using DaltaVio;
    using DaltaVio.Sql;
    using DevExpress.XtraEditors;
    using System;
    using System.Data.Common;
    using System.Data.SqlServerCe;
    using System.IO;
    using System.Windows.Forms;

    public class Common
    {
        private static bool dbtouched = false;
        private static DateTime dbtouchedat = DateTime.Now;

        public static event EventHandler DBTouchedChanged;

        public static event EventHandler DBTouchedAtChanged;

        /// <summary>
        /// Returns true for any path, so the folder check in BackupTo always passes.
        /// </summary>
        public static bool HasWriteAccessToFolder(string folderPath)
        {
            return true;
        }

        public static bool DBTouched
        {
            get => 
                dbtouched;
            set
            {
                if (dbtouched != value)
                {
                    dbtouched = value;
                    if (DBTouchedChanged != null)
                    {
                        // Handlers receive a new object as sender, not the class or the flag
                        // value, so they must read DBTouched themselves.
                        DBTouchedChanged(new object(), EventArgs.Empty);
                    }
                }
                // Setting true refreshes the timestamp every time, even if the flag was already
                // true. Clearing resets a non-MinValue stamp to MinValue. Setting false when the
                // stamp is already MinValue changes nothing and raises nothing.
                if ((DBTouchedAt != DateTime.MinValue) || value)
                {
                    DBTouchedAt = value ? MetaData.Now : DateTime.MinValue;
                    if (DBTouchedAtChanged != null)
                    {
                        DBTouchedAtChanged(new object(), EventArgs.Empty);
                    }
                }
            }
        }

        public static DateTime DBTouchedAt
        {
            get => 
                dbtouchedat;
            set => 
                dbtouchedat = value;
        }

        public static string CreateConnectionString(string dbfilename, bool usetrialpass = false)
        {
            string str = string.Format("Data Source={0};Password=", dbfilename);
            // The password is Conn.Password unless it is empty or usetrialpass is set; in either
            // of those cases Conn.trialpassword is used.
            str = str.Substring(0, str.IndexOf(";Password=")) + ";Password=" + (!(string.IsNullOrEmpty(Conn.Password) || usetrialpass) ? Conn.Password : Conn.trialpassword) + (!Conn.Encrypt || string.IsNullOrEmpty(Conn.Password) || usetrialpass ? ";Persist Security Info=True" : ";Persist Security Info=True");
            return str;
        }

        public static Dict GetLastBackup()
        {
            // Newest visible row of the local Backups table, ordered by back_date descending.
            return Program.conn.SelectLocalRecord("Backups", "back_visible = 1 order by back_date desc", null, null, false, -1, null);
        }

        public static BackupProgressEnum BackupInProgress { get; set; }

        /// <summary>
        /// Returns null when the file is missing, when CheckIfSQLDB rejects it (after a message
        /// box), or when anything throws (logged only). BackupTime is MinValue when the backup has
        /// no visible Backups rows.
        /// </summary>
        public static BackupInstance ValidateBackup(string backupfile)
        {
            if (File.Exists(backupfile))
            {
                try
                {
                    string str = CreateConnectionString(backupfile, false);
                    if (Conn.CheckIfSQLDB(str, false))
                    {
                        // Version comes from the backup's visible Installation row; if no row is
                        // found, reading inst_version throws and the method returns null through
                        // the catch.
                        DaltaVio.Model.Installation installation = Program.conn.ORMObject<DaltaVio.Model.Installation>("inst_visible = 1", null, str, false, false);
                        Dict dict = Conn.SelectRecord(str, "Backups", "back_visible = 1 order by back_date desc", null, false, -1, null);
                        return new BackupInstance
                        {
                            BackupTime = (dict.Count > 0) ? ((DateTime)dict["back_date"]) : DateTime.MinValue,
                            DBFilename = backupfile,
                            SDF = str,
                            Version = installation.inst_version
                        };
                    }
                    XtraMessageBox.Show(Resource1.BACKUP_FILE_NOT_IN_CORRECT_FORMAT, Resource1.Error, MessageBoxButtons.OK);
                }
                catch (Exception exception)
                {
                    Utils.Exc(exception);
                }
            }
            return null;
        }

        internal static bool UpgradeToCurrentVersion(string version, string SDF, string fulldbname)
        {
            // Returns true once Deployment.IsFirstRun has run on the given database; the version
            // argument is not read.
            Deployment.IsFirstRun(SDF, fulldbname);
            return true;
        }
    }
}
