/*
 * A named lock that is taken and released through bool results. The local file path for
 * TryAcquireLock is optional and defaults to null.
 */
namespace tornevo.Core.FileLock;

public interface IFileLock
{
    string LockName { get; }

    bool TryAcquireLock(string localfilepath = null);

    bool ReleaseLock();
}
