/*
 * Carries what ValidateBackup reads from a backup database: its file path, connection string,
 * folder, installed version and latest recorded backup time.
 */
namespace DaltaVio.DBMaintenance
{
    using System;

    public class BackupInstance
    {
        public string SDF { get; set; }

        public string DBFilename { get; set; }

        public string Path { get; set; }

        public string Version { get; set; }

        public DateTime BackupTime { get; set; }

        public BackupInstance()
        {
        }
    }
}
