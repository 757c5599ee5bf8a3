/*
 * Copies the SQL Server Compact database file into a backup folder, stamps the copy's visible
 * Options rows with the backup date and reason, compacts the copy, and records the backup in the
 * Backups table of the database named by SDF. CreateUserBackup builds a Backup from the app
 * connection string and the DB.sdf under the app data directory. CreateBackup derives the file
 * name from the date and reason. BackupTo does the copy, validation and bookkeeping. The reason
 * decides whether the app shows its loading state or restores the cursor, and whether the main
 * form's backup info is refreshed.
 */
namespace DaltaVio.DBMaintenance
{
    using DaltaVio;
    using DaltaVio.Sql;
    using DevExpress.XtraEditors;
    using ICSharpCode.SharpZipLib.Zip;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlServerCe;
    using System.IO;

    public class Backup
    {
        /// <summary>
        /// When true, user backups also zip the sign box's file folder into a "_box.zip" next to
        /// the database copy; it starts false, so by default only the database file is copied.
        /// </summary>
        public static bool MakeZipForBoxFiles = false;
        public const string DateTimeFormat = "yyyyMMdd_HHmmss";
        public const string DateOnlyFormat = "yyyyMMdd";

        /// <summary>
        /// Connection string of the database that receives the new Backups row; CreateUserBackup
        /// passes the result of Conn.GetCS, which is the live database even when another file is
        /// being copied.
        /// </summary>
        public string SDF { get; set; }

        public string TargetPath { get; set; }

        /// <summary>
        /// Full path of the database file that is copied; CreateUserBackup may replace the live
        /// DB.sdf with another source file.
        /// </summary>
        public string DBFilename { get; set; }

        public Backup(string sdf, string dbfilename, string targetpath)
        {
            this.SDF = sdf;
            this.TargetPath = targetpath;
            this.DBFilename = dbfilename;
        }

        /// <summary>
        /// Returns OK with the validated BackupInstance as ReturnData only when the copy validates.
        /// A missing source file gives DBFilename_not_found; an exception, or a null validation
        /// result, falls through to Cannot_Save_Backup_File; both failures use ErrorCode 2.
        /// </summary>
        public Result BackupTo(string filename, BackupReason reason, DateTime datetime)
        {
            if ((reason == BackupReason.UserBackup) || (reason == BackupReason.UserBackupAuto))
            {
                MetaData.LoadingApp(null);
            }
            else
            {
                MetaData.RestoreCursor();
            }
            if (File.Exists(this.DBFilename))
            {
                if (Common.HasWriteAccessToFolder(this.TargetPath))
                {
                    try
                    {
                        // The "$" in BoxFiles stands for the serial number: with BoxFiles
                        // "C:\Box\$" and SerialNo "42", the folder that is checked and zipped is
                        // "C:\Box\42", and only for user backup reasons.
                        if (MakeZipForBoxFiles && (((reason == BackupReason.UserBackup) || (reason == BackupReason.UserBackupAuto)) && (((MetaData.SignBox != null) && !string.IsNullOrEmpty(MetaData.SignBox.BoxFiles)) && Directory.Exists(MetaData.SignBox.BoxFiles.Replace("$", MetaData.SignBox.SerialNo)))))
                        {
                            string path = MetaData.SignBox.BoxFiles.Replace("$", MetaData.SignBox.SerialNo);
                            // TargetPath is joined to the file name with no separator, so it must
                            // already end in one; Restore passes SourcePath plus a backslash for
                            // this reason.
                            FileStream stream = new FileStream(this.TargetPath + filename + "_box.zip", FileMode.Create);
                            Utils.CompressDirectory(stream, path, null);
                        }
                        // Overwrite is allowed only for UserBackupAuto, whose date-only name
                        // repeats within a day, so a later auto backup that day replaces the
                        // earlier one; for other reasons an existing file makes File.Copy throw
                        // into the catch.
                        File.Copy(this.DBFilename, this.TargetPath + filename, reason == BackupReason.UserBackupAuto);
                        // Validation runs on the fresh copy before it is stamped, so the
                        // instance's Version and BackupTime come from the data as copied.
                        BackupInstance instance = Common.ValidateBackup(this.TargetPath + filename);
                        string str = Common.CreateConnectionString(this.TargetPath + filename, false);
                        string errordesc = "";
                        // Marks the copy's visible Options rows with when and why it was taken, so
                        // the backup file itself records its reason.
                        Conn.UpdateRecords(str, "Options", "opt_visible = 1", new List<DbParameter> { Db.DbParameter("@opt_backup_date", datetime, SqlDbType.DateTime), Db.DbParameter("@opt_backup_reason", (int)reason) }.ToArray(), out errordesc, false, true, true, null, null, true);
                        Conn.CompactDB(str, false);
                        // The Backups row goes into the database named by SDF, not into the copy,
                        // so the copy's own latest back_date reflects only earlier backups.
                        Conn.InsertRecord(this.SDF, "Backups", new List<DbParameter> { Db.DbParameter("@back_date", datetime, SqlDbType.DateTime), Db.DbParameter("@back_filename", this.TargetPath + filename) }.ToArray(), IdentityInsert.No, true, true, null);

                        if (instance != null)
                        {
                            if ((reason == BackupReason.UserBackup) || (reason == BackupReason.UserBackupAuto))
                            {
                                Program.mainForm.RefreshBackupInfo();
                            }
                            // Path holds the target folder, while DBFilename from validation
                            // already holds the full path of the copy.
                            instance.Path = this.TargetPath;
                            return new Result
                            {
                                OK = true,
                                ErrorDesc = "Backup_Success",
                                Filename = this.TargetPath + filename,
                                ReturnData = instance,
                                TimeStamp = datetime
                            };
                        }
                    }
                    catch (Exception exception)
                    {
                        Utils.Exc(exception);
                        XtraMessageBox.Show(exception.Message, Properties.Resources.Error);
                    }
                }
                // Reached when the folder check fails, when any step in the try throws, or when
                // validation returned null.
                MetaData.RestoreApp();
                return new Result
                {
                    OK = false,
                    ErrorCode = 2,
                    ErrorDesc = "Cannot_Save_Backup_File",
                    Filename = this.TargetPath + filename,
                    TimeStamp = datetime
                };
            }
            MetaData.RestoreApp();
            return new Result
            {
                OK = false,
                ErrorCode = 2,
                ErrorDesc = "DBFilename_not_found",
                Filename = this.TargetPath + filename,
                TimeStamp = datetime
            };
        }

        /// <summary>
        /// Sets the shared BackupInProgress flag; nothing here clears it, so callers such as
        /// Restore reset it to None afterwards.
        /// </summary>
        public Result CreateBackup(DateTime date, BackupReason reason)
        {
            Common.BackupInProgress = BackupProgressEnum.BackupInProgress;
            // UserBackupAuto (value 4) gives "DB_" plus a yyyyMMdd date plus "_4.sdf"; any other
            // reason adds the time as well, e.g. TempBackupRestorePoint gives "DB_" plus
            // yyyyMMdd_HHmmss plus "_2.sdf".
            string filename = "DB_" + ((reason == BackupReason.UserBackupAuto) ? date.ToString("yyyyMMdd") : date.ToString("yyyyMMdd_HHmmss")) + "_" + ((int)reason) + ".sdf";
            Result result = this.BackupTo(filename, reason, date);

            return result;
        }

        /// <summary>
        /// When sourcefilename is given, that file is copied instead of the live DB.sdf, yet the
        /// Backups row is still written to the live database; the timestamp is MetaData.Now.
        /// </summary>
        internal static Result CreateUserBackup(string path, BackupReason backupReason = BackupReason.UserBackup, string sourcefilename = null)
        {
            Backup backup = new Backup(Conn.GetCS(false, null), Program.app_data_dir + @"\DB.sdf", path);
            if (sourcefilename != null)
            {
                backup.DBFilename = sourcefilename;
            }
            return backup.CreateBackup(MetaData.Now, backupReason);
        }

        /// <summary>
        /// Stored as its integer value in opt_backup_reason and in backup file names, so the order
        /// of the members is persisted.
        /// </summary>
        public enum BackupReason
        {
            None,
            UserBackup,
            TempBackupRestorePoint,
            TempBackupForUpdate,
            UserBackupAuto
        }
    }
}
