using System.Text.RegularExpressions;

namespace tornevo.Core.API.Utils.Extensions;

/// <summary>
/// Extension helpers for file locking, file name cleanup and extension mapping, built on FileInfo
/// and plain path strings.
/// </summary>
public static class FileSystemExtensions
{
    /// <summary>
    /// Passes int.MaxValue as the timeout in seconds, so only cancellation or the file being
    /// released ends the wait.
    /// </summary>
    public static async Task<Result<bool>> WaitUntilFileIsNotLocked(this FileInfo fileInfo, int pollingIntervalMs = 250, CancellationToken? cancellationToken = null)
    {
        return await fileInfo.WaitIfFileIsLocked(int.MaxValue, pollingIntervalMs, cancellationToken ?? CancellationToken.None);
    }

    /// <summary>
    /// This will keep waiting until one of the case happened:
    ///   - either the file is not locked
    ///   - or the time elapled exceeds the timeout (in seconds)
    /// </summary>
    /// <returns>true if the file is now locked and the timeout had been reached, false otherwise</returns>
    public static async Task<Result<bool>> WaitIfFileIsLocked(this FileInfo fileInfo, int timeoutSeconds = 5, int pollingIntervalMs = 250, CancellationToken cancellationToken = default)
    {
        // Always uses the waiting strategy, so the returned Object is true only when the file was
        // still locked when the timeout ran out.
        return await fileInfo.IsFileLockedAdvAsync(FileAccessStrategy.WaitForAccess, timeoutSeconds, pollingIntervalMs, cancellationToken);
    }

    // advanced check on file access
    public static async Task<Result<bool>> IsFileLockedAdvAsync(this FileInfo fileInfo, FileAccessStrategy strategy = FileAccessStrategy.CheckOnce,
        int timeoutSeconds = 10, int pollingIntervalMs = 250, CancellationToken cancellationToken = default)
    {
        // Null and missing files are recorded as errors on the result and returned before any lock
        // check is done.
        var result = new Result<bool>();
        if (fileInfo == null)
            result.AddError("FileInfo cannot be null");
        else if (fileInfo.Exists == false)
            result.AddError(string.Format(Resource1.Common_File_DoesNotExist, fileInfo.FullName));
        
        // Finished is taken as false once an error has been added, so the method stops here on
        // invalid input.
        if (!result.Finished)
            return result;
        
        // first the easy case: just check the locking state of the file once
        if (strategy == FileAccessStrategy.CheckOnce)
        {
            // A single probe that does not wait, so the result reflects the lock state only at
            // this moment.
            result.Object = IsFileCurrentlyLocked(fileInfo);
            return result;
        }

        // the second case: checking for access and waiting until a timeout
        if (strategy == FileAccessStrategy.WaitForAccess)
        {
            // we don't want to wait longer than this
            var startTime = DateTime.Now;
            // A timeout of zero or less skips the loop, so a locked file reports true straight
            // after the first probe.
            var timeout = TimeSpan.FromSeconds(timeoutSeconds);

            // The first probe happens before any delay, so a file that is free returns at once
            // with Number left unset.
            bool isLocked = IsFileCurrentlyLocked(fileInfo);
            if (!isLocked)
            {
                result.Object = false;
                return result;
            }

            // keep waiting while the file is locked
            var elapled = DateTime.Now - startTime;
            // The elapsed time is measured with DateTime.Now, so a change of the system clock can
            // lengthen or shorten the wait.
            while (elapled < timeout)
            {
                // if the cancellation token was activated, we return the result immediately, signing it as a user cancelation, reporting the elapsed time found
                if (cancellationToken.IsCancellationRequested)
                {
                    // Cancellation is only seen at the top of each pass; the cancelled result
                    // keeps Object at its default value.
                    result.UserCancelled = true;
                    // Number holds whole seconds, rounded by Convert.ToInt32; for example, 2.6
                    // seconds is stored as 3.
                    result.Number = Convert.ToInt32(elapled.TotalSeconds);
                    return result;
                }
                // wait until the next polling or if the operation has been cancelledd
                await Task.Delay(pollingIntervalMs, cancellationToken);

                // Task.Delay is given the token, so a cancel during the delay throws
                // OperationCanceledException instead of reaching the UserCancelled branch.
                isLocked = IsFileCurrentlyLocked(fileInfo);
                if (!isLocked)
                {
                    result.Object = false;
                    // The elapsed time is the value from before the last delay, so it can fall
                    // short by up to one polling interval.
                    result.Number = Convert.ToInt32(elapled.TotalSeconds);
                    return result; // file has been unlocked
                }
                // keep waiting
                elapled = DateTime.Now - startTime;
            }
            // Reached only after the timeout ran out with every probe finding the file locked.
            result.Object = true;
            return result; // file has not been unlocked within the timeout period
        }

        // default, add an error
        result.AddError($"Invalid strategy specified");
        // Reached only for strategy values other than CheckOnce and WaitForAccess.
        return result;
    }

    /// <summary>
    /// Opens the file with FileShare.None, so a file is counted as locked if any other handle
    /// exists, even a read-only one.
    /// </summary>
    static bool IsFileCurrentlyLocked(FileInfo fileInfo)
    {
        try
        {
            // A file deleted since the caller checked counts as not locked rather than raising an
            // error.
            if (!fileInfo.Exists)
                return false;
            var fullPath = fileInfo.FullName;
    
            // The stream is opened and disposed at once; the open is only a probe and keeps no
            // handle.
            using(File.Open(fullPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            { }
            return false;
        }
        catch (IOException ex) when (ex.Message.Contains("being used by another process") || ex.HResult == unchecked((int)0x80070020))
        {
            // Only a sharing violation, found by message text or HResult, counts as locked; other
            // IOExceptions are rethrown.
            return true; // File is locked
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Throws NullReferenceException on a null FileInfo, because FullName is read before the string
    /// overload can check for null.
    /// </summary>
    public static bool IsFileLocked(this FileInfo fileInfo)
    {
        return IsFileLocked(fileInfo.FullName);
    }
    
    /// <summary>
    /// A blank path or a missing file returns false, not locked.
    /// </summary>
    public static bool IsFileLocked(this string filename)
    {
        if (string.IsNullOrWhiteSpace(filename))
            return false;

        else if (!File.Exists(filename))
            return false;

        // FileShare.ReadWrite here means open readers or writers do not block the probe, unlike
        // IsFileCurrentlyLocked.
        FileStream fs = null;
        try
        {
            // we don't disallow read, so that checks are still possible
            fs = File.Open(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
        }
        catch (FileNotFoundException)
        {
            // we don't count this as a locked file
            return false;
        }
        catch (IOException)
        {
            // Any IOException counts as locked, including ones that have nothing to do with
            // sharing.
            return true; // The file is locked
        }
        catch (Exception)
        {
            // Handle other exceptions as needed
            return true; // Assume the file is locked
        }
        finally
        {
            // Close runs only when the open succeeded; the finally block also runs on the early
            // returns.
            if (fs != null)
            {
                fs.Close();
            }
        }
        // Reached only when the open succeeded and the stream has been closed.
        return false; // The file is not locked
    }
    
    
    /// <summary>
    /// Replaces each run of invalid characters with one underscore, along with a trailing run of
    /// dots and any invalid characters just before it; for example, "a&lt;&gt;b..." becomes "a_b_".
    /// </summary>
    public static string ForFileName(this string name)
    {
        // https://stackoverflow.com/questions/1976007/what-characters-are-forbidden-in-windows-and-linux-directory-names
        // single illegal characters exist probably in this Regex set: [\x00-\x1f<>:"/\\|?*]
        // Get the string of invalid characters for file names.
        string invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));

        // Create a regex to replace invalid characters - and any trailing .s at the end of the string since that's invalid in Explorer
        string invalidRegStr = string.Format(@"([{0}]*\.+$)|([{0}]+)", invalidChars);

        // The set of invalid characters comes from Path.GetInvalidFileNameChars, so the result
        // depends on the platform the code runs on.
        string validName = Regex.Replace(name, invalidRegStr, "_");

        return validName;
    }
    
    /// <summary>
    /// Keeps the root as it is and cleans every segment after it; empty segments from doubled or
    /// trailing separators are passed through unchanged.
    /// </summary>
    public static string EscapePathSegments(this string path)
    {
        // Get the root part of the path
        string root = Path.GetPathRoot(path);

        // Remove the root from the path to get the remaining part
        string pathWithoutRoot = path.Substring(root.Length);

        // Split the path into segments, preserving only directory separators
        string[] segments = pathWithoutRoot.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });

        // Escape each segment
        var escapedSegments = segments.Select(segment => segment.ForFileName());

        // Reassemble the path
        string escapedPath = Path.Combine(root, Path.Combine(escapedSegments.ToArray()));

        return escapedPath;
    }
    
    /// <summary>
    /// Case-insensitive match against the dotted extension text mapped for fileExt.
    /// </summary>
    public static bool EndsWith(this string filename, FileExt fileExt)
    {
        return filename.EndsWith(fileExt.GetFromFileExt(), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Ensure the file has the given file ext (xyz vs .xyz  both supported)
    /// </summary>
    /// <param name="filename"></param>
    /// <param name="fileExt"></param>
    /// <param name="ignoreifexist"></param>
    /// <param name="replaceext"></param>
    /// <returns></returns>
    public static string WithFileExt(this string filename, FileExt fileExt, bool ignoreifexist = true, bool replaceext = false)
    {
        // Without replaceext the extension is appended, so "a.txt" can become "a.txt.pdf".
        var ext = fileExt.GetFromFileExt();
        // The existing extension is compared without regard to case.
        if (ignoreifexist && filename.EndsWith(fileExt))
            return filename;
        if (replaceext)
            return Path.ChangeExtension(filename, ext);
        else
            return filename + ext;
    }

    
    /// <summary>
    /// Reads Attributes, which can throw for a path that does not exist instead of returning false.
    /// </summary>
    public static bool IsDirectory(this FileSystemInfo fileinfo)
    {
        return  fileinfo.Attributes.HasFlag(FileAttributes.Directory);
    }
    
    public static FileInfo ToFileInfo(this string filepath)
    {
        return new FileInfo(filepath);
    }
    
    /// <summary>
    /// Check if a file exists or is empty, return an error if anything went wrong
    /// </summary>
    /// <param name="fileInfo"></param>
    /// <param name="checkIfEmpty"></param>
    /// <returns></returns>
    public static ResultItem? CheckIfExists(this FileInfo fileInfo, bool checkIfEmpty = false)
    {
        // Returns null on success, and an error item when the file is missing or, if asked for,
        // empty.
        if(!fileInfo.Exists)
            return new ResultItem(string.Format(Resource1.Common_File_DoesNotExist, fileInfo.FullName), MessageVisibility.User, null, fileInfo.FullName, null, ResultItemKindEnum.Error);
        else if (checkIfEmpty)
            return CheckIfEmpty(fileInfo);
        return null;
    }

    public static ResultItem? CheckIfEmpty(this string filename)
    {
        // The constructor either returns an object or throws, so the null check after it never
        // fails.
        var fileInfo = new FileInfo(filename);
        if(fileInfo != null)
            return CheckIfEmpty(fileInfo);
        return null;
    }
    
    public static ResultItem? CheckIfEmpty(this FileInfo fileInfo )
    {
        // A file that does not exist is not reported as empty here.
        if(fileInfo.Exists && fileInfo.Length == 0)
            return new ResultItem(string.Format(Resource1.Common_File_IsEmpty, fileInfo.FullName), MessageVisibility.User, null, fileInfo.FullName, null, ResultItemKindEnum.Error);
        return null;
    }

    /// <summary>
    /// Make sure there exists a directory path (existing directory as a minimum)  which includes the file
    /// </summary>
    /// <param name="fi"></param>
    /// <returns></returns>
    public static bool EnsureCreateDirPath(this FileInfo fi)
    {
        // A null Directory, as for a root path, gives false.
        var fileInfo = fi.Directory;
        if (fileInfo != null)
        {
            if (!fileInfo.Exists)
                fileInfo = Directory.CreateDirectory(fileInfo.FullName);
            // The returned DirectoryInfo comes from CreateDirectory, so Exists is read after the
            // directory has been created.
            return fileInfo.Exists;
        }
        return false;
    }
    
    
    /// <summary>
    /// Get the letter form of a file extension     xyz -> .xyz
    /// </summary>
    /// <param name="fileExt"></param>
    /// <returns></returns>
    public static string GetFromFileExt(this FileExt fileExt)
    {
        // A FileExt value with no mapping throws KeyNotFoundException.
        return FileSystem.FileExtNames[fileExt];
    }
    
    /// <summary>
    /// Get the Enum form of the file extension     .xyz -> xyz
    /// </summary>
    /// <param name="extension"></param>
    /// <returns></returns>
    public static FileExt GetFromFileExtension(this string extension)
    {
        // ensure it has the leading '.'
        extension = extension.EnsureLeadingChar('.');
        
        // Use LINQ to find the first key whose value matches the provided extension
        return FileSystem.FileExtNames.FirstOrDefault(kv => kv.Value.EqNoCase(extension, false)).Key;
    }
    
    /// <summary>
    /// A name without an extension gives an empty string, which is then given a leading "." and
    /// looked up.
    /// </summary>
    public static FileExt GetFromFilename(this string filename)
    {
        string extension = Path.GetExtension(filename);
        return extension.GetFromFileExtension();
    }
    
    public static FileExt GetFromFileInfo(this FileInfo fi)
    {
        // Uses only the name, so dots in directory names do not count as an extension.
        return fi.Name.GetFromFilename();
    }
    
    /// <summary>
    /// Removes only the primary separator before appending it, so a trailing alternative separator
    /// stays in place.
    /// </summary>
    public static string EnsureTrailingDirChar(this string folderpath)
    {
        // Ensure the folder path ends with the directory separator character
        return folderpath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
    }
    
    /// <summary>
    /// Get Name, but without path or extension
    /// </summary>
    /// <param name="fi"></param>
    /// <returns></returns>
    public static string GetNameWithoutExtension(this FileInfo fi)
    {
        return Path.GetFileNameWithoutExtension(fi.Name);
    }

    /// <summary>
    /// Return the path/name but without extension
    /// </summary>
    /// <param name="fullfilename"></param>
    /// <returns></returns>
    public static string GetFullPathWithoutExtension(this string fullfilename)
    {
        return FileSystem.CombineAndNormalize(Path.GetDirectoryName(fullfilename), Path.GetFileNameWithoutExtension(fullfilename));
    }
    
    /// <summary>
    /// Get the file or dir path segments 
    /// </summary>
    /// <param name="fileInfo"></param>
    /// <returns></returns>
    public static string[] GetPathSegments(this FileSystemInfo fileInfo )
    {
        return FileSystem.GetPathSegments(fileInfo.FullName);
    }
    
    public static string GetRelativeFromPath(this FileSystemInfo fi, string relativefrom)
    {
        return FileSystem.GetRelativeFromPath(fi.FullName, relativefrom);
    }

}
