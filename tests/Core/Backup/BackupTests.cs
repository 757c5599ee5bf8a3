using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.DBTasks;
using tornevo.Core.ORM.Model;
using alneria.API.DBTasks;
using Xunit;
using DbBackup = tornevo.Core.API.DBTasks.Backup;

namespace Core.Tests.Backup;

[Collection("AnsiConsole")]
public class BackupTests
{
    // The program's database as an activated owner has it: a copy of the fresh-start database re-keyed with the owner's
    // password (trial files have no backups: GetOwnerBackupPath is empty and the copy is opened with the backup password).
    internal static void WithOwnerDatabase(Action<string> test)
    {
        TestDb.Start();
        var conn = Configuration.conn;
        var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "owner_" + Guid.NewGuid().ToString("N"))).FullName;
        var savedData = Configuration.app_data_dir;
        File.Copy(Path.Combine(savedData, Configuration.conn_singlefile.DBFilename), Path.Combine(dir, Configuration.conn_singlefile.DBFilename));
        try
        {
            (Configuration.app_data_dir, conn.OtherDatasource) = (dir, Path.Combine(dir, Configuration.conn_singlefile.DBFilename));
            (conn.Password, conn.NewPassword) = ("", "owner-key"); // the fresh file has the trial password
            ((ConnSqlCe)conn).CompactDB(conn.GetCS(), throwexception: true);
            test(dir);
        }
        finally
        {
            (Configuration.app_data_dir, conn.OtherDatasource, conn.Password) = (savedData, null, "");
            Directory.Delete(dir, true);
        }
    }

    [Fact] // C51: a backup the user asks for: the database copied into the folder, recorded in both files, and the copy validates
    public void CreateUserBackup_CopiesRecordsAndValidates()
    {
        WithOwnerDatabase(dir =>
        {
            var folder = Directory.CreateDirectory(Path.Combine(dir, "backups")).FullName;

            var res = DbBackup.CreateUserBackup(folder + Path.DirectorySeparatorChar, BackupReason.UserRequested).Result;

            Assert.False(res.HasErrors, res.ToString());
            var file = Assert.Single(Directory.GetFiles(folder, "DB#*"));
            Assert.Equal(file, res.Filename);
            Assert.EndsWith("_1" + Configuration.conn_singlefile.DBFile_Extension, file);
            var conn = Configuration.conn;
            Assert.Contains(conn.QueryScriptList("SELECT back_filename FROM Backups", null, conn.GetCS(false, file), nocache: true), r => r["back_filename"] as string == file);
            Assert.Contains(conn.QueryScriptList("SELECT back_filename FROM Backups", null, conn.GetCS(false), nocache: true), r => r["back_filename"] as string == file);
            Assert.Equal(file, DbBackup.ValidateBackup(file, false).Result.Object.DBFilename);
        });
    }

    [Fact] // C51: a backup folder that can't be written (a removed drive): refused, nothing recorded
    public void CreateUserBackup_ToAMissingFolder_IsRefused()
    {
        WithOwnerDatabase(dir =>
        {
            var conn = Configuration.conn;
            var before = conn.QueryScriptList("SELECT back_filename FROM Backups", null, conn.GetCS(false), nocache: true).Count();

            var res = DbBackup.CreateUserBackup(Path.Combine(dir, "gone") + Path.DirectorySeparatorChar, BackupReason.UserRequested).Result;

            Assert.Equal("Cannot_Save_Backup_File", res.GetFirstError?.Message);
            Assert.Equal(before, conn.QueryScriptList("SELECT back_filename FROM Backups", null, conn.GetCS(false), nocache: true).Count());
        });
    }

    [Fact] // C52: a restore as the backup-selection form runs it: without a valid key the backup is not opened and the live file stays
    public void RestoreFlow_StopsAtValidationWithoutAValidKey()
    {
        WithOwnerDatabase(dir =>
        {
            var folder = Directory.CreateDirectory(Path.Combine(dir, "backups")).FullName;
            var file = DbBackup.CreateUserBackup(folder + Path.DirectorySeparatorChar, BackupReason.UserRequested).Result.Filename;
            var live = Path.Combine(dir, Configuration.conn_singlefile.DBFilename);
            var before = File.ReadAllBytes(live);
            var savedOut = Configuration.Out;
            Configuration.Out = new ScriptedOut(); // no password typed
            var flow = new FlowProcess<BackupInstance> { FlowSteps = RestoreFlow.FlowSteps };
            var (steps, done) = (new List<(FlowStepsEnum, bool)>(), new ManualResetEventSlim());
            Result result = null;
            flow.StepFinish += (o, a) => steps.Add((a.Step.FlowStepEnum, a.Result.Finished));
            flow.FlowFinish += (o, a) => { result = a.Result; done.Set(); };
            try
            {
                RestoreFlow.SourcePath = folder;
                flow.Start(new FlowDBResult { Object = new BackupInstance { Path = folder, DBFilename = file } });
                Assert.True(done.Wait(TimeSpan.FromSeconds(20)));
            }
            finally { Configuration.Out = savedOut; }

            Assert.Equal(new[] { (FlowStepsEnum.STEP_FLOWMICRO_RESTORE_DownloadRemote, true), (FlowStepsEnum.STEP_FLOWMICRO_RESTORE_ValidateBackup, false) }, steps);
            Assert.True(result.HasErrors);
            Assert.Equal(before, File.ReadAllBytes(live));
            Assert.Single(Directory.GetFiles(folder, "DB#*"));
        });
    }
}
