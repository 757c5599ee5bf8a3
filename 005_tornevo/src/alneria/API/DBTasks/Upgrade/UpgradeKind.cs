using System;

namespace alneria.API.DBTasks.Upgrade
{
    /// <summary>
    /// Which databases an upgrade step runs on. Steps are picked with HasFlag, so AllDbs matches
    /// every user database, single file or server.
    /// </summary>
    [Flags]
    public enum UpgradeKind
    {
        None = 0,
        SingleFile_UserDb = 1 << 0,
        SingleFile_SourceDb = 1 << 1,
        Server_UserData = 1 << 2,
        Server_Schema = 1 << 3,
        GlobalData = 1 << 4,
        OncePerDb = 1 << 5,
        AfterUpgrade = 1 << 6,
        AllDbs = SingleFile_UserDb | Server_UserData,
    }
}
