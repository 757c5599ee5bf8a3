/*
 * Stage of a database backup: idle, backing up, or uploading.
 */
namespace DaltaVio.DBMaintenance
{
    public enum BackupProgressEnum
    {
        None, BackupInProgress, UploadInProgress
    }
}
