/*
 * Abstract contract for comparing a local file with a remote copy. Subclasses implement the simple
 * and full checks and the public entry point, whose strategy defaults to Simple.
 */
namespace tornevo.Core.API.Utils;

public abstract class FileComparer
{
    public abstract Task<Result<bool>> CompareWithRemoteAsync(
        string localFilePath,
        FileComparisonStrategy strategy = FileComparisonStrategy.Simple);
    protected abstract Task<Result<bool>> SimpleCompareAsync(string localFilePath);

    protected abstract Task<Result<bool>> FullCompareAsync(string localFilePath);
}
