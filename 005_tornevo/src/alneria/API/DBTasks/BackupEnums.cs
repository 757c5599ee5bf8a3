namespace alneria.API.DBTasks
{
    /// <summary>
    /// Why a backup was made. The integer value is written into the backup's file name
    /// (…_reason.ext) and read back by Common.GetBackupInstanceAtrributes, so the values stay those of
    /// the earlier files; the later names are the same reasons under the names the callers use.
    /// </summary>
    public enum BackupReason
    {
        None = 0,
        UserBackup = 1,
        TempBackupRestorePoint = 2,
        TempBackupForUpdate = 3,
        UserBackupAuto = 4,
        ImportExport = 5,
        ChangesAlllfilesImported = 6,
        ImportScript = 7,
        Encrypt = 8,

        // a backup the user asks for, or the default one (box files are zipped beside it)
        Scheduled = UserBackup,
        UserRequested = UserBackup,
        // restore point before a restore
        Manual = TempBackupRestorePoint,
        // the file to restore, backed up before its upgrade
        Reinstall = TempBackupForUpdate,
        DBUpdate = TempBackupForUpdate,
        DBUpdateScript = TempBackupForUpdate,
        // the one automatic backup of the day (date-only name, overwritten)
        XMLAfterChange = UserBackupAuto,
        AutomaticAppExit = UserBackupAuto,
    }

    /// <summary>
    /// What the backup task is doing now (Common.BackupInProgress).
    /// </summary>
    public enum BackupProgressEnum
    {
        None = 0,
        InProgress = 1,
        Uploading = 2,

        DoNothing = None,
        DBBackup = InProgress,
        DBUpload = Uploading,
    }
}
