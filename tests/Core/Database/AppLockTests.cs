/*
 * Checks how the program takes the global application lock and how it responds when another live
 * process holds it, answering the lock dialog with scripted replies. Each test points the
 * application folder at a fresh temp folder, and some write a lock file there naming a running
 * sleep process. The lock call runs on a worker task with a ten-second limit, so a dialog that
 * keeps coming back fails the test instead of hanging it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using tornevo.Core;
using tornevo.Core.FileLock;
using FileLockContent = tornevo.Core.FileLock.FileLockContent;
using Xunit;

namespace Core.Tests.Database;

[Collection("AnsiConsole")]
public class AppLockTests
{
    // The global lock file as another running instance leaves it: its PID is a live process.
    static Process HoldLockByAnotherProcess(string dir)
    {
        // A live process is started so that the PID written into the lock file belongs to a
        // running program; this needs a sleep command on the path.
        var other = Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false });
        Directory.CreateDirectory(dir);
        using var fs = File.Create(Path.Combine(dir, Configuration.app_name + "_global.lock"));
        new DataContractJsonSerializer(typeof(FileLockContent)).WriteObject(fs, new FileLockContent { PID = other.Id, ProcessName = "sleep" });
        return other;
    }

    static bool SetGlobalLock(ScriptedOut output)
    {
        Configuration.Out = output;
        var run = Task.Run(() => Program.SetAppLockOrNotifyUser(FileLockTypeEnum.Global));
        Assert.True(run.Wait(TimeSpan.FromSeconds(10)), "the lock dialog kept coming back");
        return run.Result;
    }

    static void WithAppDir(Action<string> test)
    {
        var (dir, saved, savedOut) = (Path.Combine(Path.GetTempPath(), "applock_" + Guid.NewGuid().ToString("N")), Configuration.app_dir, Configuration.Out);
        Configuration.app_dir = dir;
        // The finally releases every lock before the folder is deleted, then restores the
        // application folder and the output.
        try { test(dir); }
        finally { Program.ReleaseAppLockAll(); Configuration.app_dir = saved; Configuration.Out = savedOut; Directory.Delete(dir, true); }
    }

    [Fact] // C50: the first instance takes the global lock; a second one is told and gives up on Abort (or on closing the dialog)
    public void GlobalLock_TakenWhenFree_RefusedOnAbortOrClose()
    {
        WithAppDir(dir =>
        {
            Assert.True(SetGlobalLock(new ScriptedOut()));
            Assert.True(Configuration.ApplockGlobal.ReadLockContent().PID == Process.GetCurrentProcess().Id);
            Program.ReleaseAppLockAll();

            var other = HoldLockByAnotherProcess(dir);
            try
            {
                // Both Abort and closing the dialog (None) must give up after exactly one error
                // dialog.
                foreach (var answer in new[] { OutResult.Abort, OutResult.None })
                {
                    var output = new ScriptedOut(answer);
                    Assert.False(SetGlobalLock(output));
                    Assert.Equal(DialogType.Error, Assert.Single(output.Shown).type);
                }
            }
            finally { other.Kill(); }
        });
    }

    [Fact] // Retry asks again; Ignore confirmed with OK removes the other instance's lock file and takes the lock
    public void GlobalLock_IgnoreConfirmed_TakesOverTheLock()
    {
        WithAppDir(dir =>
        {
            var other = HoldLockByAnotherProcess(dir);
            try
            {
                // Retry shows the dialog again, Ignore asks for confirmation and OK gives it, so
                // three dialogs are shown in all.
                var output = new ScriptedOut(OutResult.Retry, OutResult.Ignore, OutResult.OK);
                Assert.True(SetGlobalLock(output));
                Assert.Equal(3, output.Shown.Count);
                Assert.Equal(Process.GetCurrentProcess().Id, Configuration.ApplockGlobal.ReadLockContent().PID);
            }
            finally { other.Kill(); }
        });
    }
}
