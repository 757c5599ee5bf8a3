using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Json;

namespace tornevo.Core.FileLock;

/// <summary>
/// Single-instance lock held through a lock file that names the owning process (FileLockContent).
/// The lock counts as held while that process still runs; a file left by an ended process is
/// taken over.
/// </summary>
public class SimpleFileLock : IFileLock
{
    private readonly string lockfilepath;
    private FileStream stream = null;

    public SimpleFileLock(string lockname, string folder)
    {
        LockName = lockname;
        lockfilepath = Path.Combine(folder, lockname + ".lock");
    }

    public string LockName { get; }

    /// <summary>
    /// Takes the lock for the application (Global: all owners; Owner: the data folder in use) and
    /// keeps it in Configuration; false when another running process holds it. The lock is kept
    /// in Configuration also then, so that Program.ReleaseAppLock(locktype, true) (the user's
    /// Ignore) can delete the other instance's lock file before the next try.
    /// </summary>
    public static bool SetAppLockOrReturnFalse(FileLockTypeEnum locktype)
    {
        var filelock = locktype == FileLockTypeEnum.Global
            ? new SimpleFileLock(Configuration.app_name + "_global", Configuration.app_dir)
            : new SimpleFileLock(Configuration.app_name, Configuration.app_data_dir);
        if (locktype == FileLockTypeEnum.Global)
            Configuration.ApplockGlobal = filelock;
        else
            Configuration.Applock = filelock;
        return filelock.TryAcquireLock();
    }

    /// <summary>
    /// Reads the owner recorded in the lock file: MissingFileLockContent when there is none,
    /// OtherProcessOwnsFileLockContent when another running process holds it.
    /// </summary>
    public FileLockContent ReadLockContent(string path = null)
    {
        path ??= lockfilepath;
        if (!File.Exists(path))
            return new MissingFileLockContent();
        try
        {
            using var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            var content = new DataContractJsonSerializer(typeof(FileLockContent)).ReadObject(fs) as FileLockContent;
            if (content == null)
                return new MissingFileLockContent();
            if (content.PID != Process.GetCurrentProcess().Id && IsRunning(content.PID))
                return new OtherProcessOwnsFileLockContent { PID = content.PID, Timestamp = content.Timestamp, ProcessName = content.ProcessName };
            return content;
        }
        catch (Exception)
        {
            // An unreadable file (empty or half written) holds no owner.
            return new MissingFileLockContent();
        }
    }

    private static bool IsRunning(long pid)
    {
        try
        {
            return !Process.GetProcessById((int)pid).HasExited;
        }
        catch (ArgumentException)
        {
            return false;
        }
    }

    public bool TryAcquireLock(string localfilepath = null)
    {
        var path = localfilepath ?? lockfilepath;
        if (stream != null)
            return true;
        if (ReadLockContent(path) is OtherProcessOwnsFileLockContent)
            return false;
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read | FileShare.Delete);
            var process = Process.GetCurrentProcess();
            var content = new FileLockContent { PID = process.Id, Timestamp = DateTime.UtcNow.Ticks, ProcessName = process.ProcessName };
            new DataContractJsonSerializer(typeof(FileLockContent)).WriteObject(stream, content);
            stream.Flush();
            return true;
        }
        catch (IOException)
        {
            stream = null;
            return false;
        }
    }

    public bool ReleaseLock()
    {
        if (stream == null)
            return false;
        stream.Dispose();
        stream = null;
        DeleteLockFile();
        return true;
    }

    /// <summary>
    /// Removes the lock file, whoever holds it (used when the user chooses to ignore another
    /// instance).
    /// </summary>
    public void DeleteLockFile()
    {
        stream?.Dispose();
        stream = null;
        if (File.Exists(lockfilepath))
            File.Delete(lockfilepath);
    }
}
