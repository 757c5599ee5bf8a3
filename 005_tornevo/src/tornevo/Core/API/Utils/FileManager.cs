/*
 * FileManager keeps one archive folder, created on construction from the given path parts, and
 * resolves relative names against it. Files are copied, moved, renamed and restored into or out of
 * that folder by bare file name. Other methods search folder trees recursively, compare files byte
 * for byte, and zip or unzip sets of files. DownloadFile picks a target path inside the archive
 * folder from the URL when no filename is given, and by default skips the download if that file
 * already exists.
 */
using tornevo.Core.API.Utils.Extensions;
using System.Collections.Generic;
using System.IO.Compression;

namespace tornevo.Core.API.Utils
{
    public class FileManager
    {
        /// <summary>
        /// Set once in the constructor; every archive-relative method combines its argument with
        /// this path.
        /// </summary>
        private string archiveDirectory;

        public FileManager(params string[] dir_parts)
        {
            archiveDirectory = Path.Combine(dir_parts);
            // CreateDirectory does nothing when the folder already exists, so reusing an existing
            // archive folder is fine.
            Directory.CreateDirectory(archiveDirectory);
        }

        public string GetAbsolutePaths(string relativePath)
        {
            // If relativePath is rooted, Path.Combine returns it unchanged and the archive folder
            // is ignored.
            string combinedPath = Path.Combine(archiveDirectory, relativePath);
            return Path.GetFullPath(combinedPath);
        }
        public void ArchiveFile(string filePath)
        {
            // Only the file name is kept, so same-named files from different folders replace each
            // other in the archive.
            string fileName = Path.GetFileName(filePath);
            string archivedFilePath = Path.Combine(archiveDirectory, fileName);
            File.Copy(filePath, archivedFilePath, true);
        }

        public List<string> SearchFilesByName(string directoryPath, string searchPattern)
        {
            // AllDirectories includes every subfolder, and GetFiles builds the whole array before
            // returning.
            List<string> files = Directory.GetFiles(directoryPath, searchPattern, SearchOption.AllDirectories).ToList();
            return files;
        }

        public void DeleteFile(string filePath)
        {
            File.Delete(filePath);
        }

        public void MoveFileToArchive(string filePath)
        {
            string fileName = Path.GetFileName(filePath);
            string archivedFilePath = Path.Combine(archiveDirectory, fileName);
            // With overwrite true, an archived file of the same name is replaced.
            File.Move(filePath, archivedFilePath, true);
        }

        public List<string> ListFilesInDirectory(string directoryPath, string searchPattern = "*.*")
        {
            var files = Directory.EnumerateFiles(directoryPath, searchPattern, SearchOption.AllDirectories);
            List<string> fileList = files.ToList();
            return fileList;
        }

        public long GetFileSize(string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            return fileInfo.Length;
        }

        public bool CompareFiles(string filePath1, string filePath2)
        {
            // Both files are read fully into memory; SequenceEqual also returns false when the
            // lengths differ.
            byte[] file1Bytes = File.ReadAllBytes(filePath1);
            byte[] file2Bytes = File.ReadAllBytes(filePath2);
            return file1Bytes.SequenceEqual(file2Bytes);
        }

        public void CreateSubdirectory(string subdirectoryName)
        {
            string subdirectoryPath = Path.Combine(archiveDirectory, subdirectoryName);
            Directory.CreateDirectory(subdirectoryPath);
        }

        public void ExtractArchiveContents(string archiveFilePath, string extractPath)
        {
            // Existing files at the destination are overwritten (entry by entry: .NET Framework's
            // ExtractToDirectory cannot overwrite).
            using (var archive = ZipFile.OpenRead(archiveFilePath))
                foreach (var entry in archive.Entries)
                {
                    // FullName keeps the entry's folder path, so the archive's tree is rebuilt
                    // under extractPath.
                    var destination = Path.Combine(extractPath, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(destination));
                    // Directory entries have an empty Name; for them only the folder is created
                    // above.
                    if (!string.IsNullOrEmpty(entry.Name))
                        entry.ExtractToFile(destination, true);
                }
        }

        public void CompressFiles(IEnumerable<string> filePaths, string archiveFilePath)
        {
            using (var archive = ZipFile.Open(archiveFilePath, ZipArchiveMode.Create))
            {
                foreach (var filePath in filePaths)
                {
                    // Each entry is named by the bare file name, so two inputs with the same name
                    // give two entries with the same name.
                    archive.CreateEntryFromFile(filePath, Path.GetFileName(filePath));
                }
            }
        }

        public FileInfo GetFileInformation(string filePath)
        {
            return new FileInfo(filePath);
        }

        public void RenameFileInArchive(string oldFileName, string newFileName)
        {
            string oldFilePath = Path.Combine(archiveDirectory, oldFileName);
            string newFilePath = Path.Combine(archiveDirectory, newFileName);
            // With overwrite true, an existing file named newFileName is replaced.
            File.Move(oldFilePath, newFilePath, true);
        }

        public void RestoreFileFromArchive(string fileName, string restorePath)
        {
            string archivedFilePath = Path.Combine(archiveDirectory, fileName);
            string restoredFilePath = Path.Combine(restorePath, fileName);
            File.Copy(archivedFilePath, restoredFilePath, true);
        }

        public List<string> SearchFilesByDate(string directoryPath, DateTime startDate, DateTime endDate)
        {
            List<string> files = Directory.EnumerateFiles(directoryPath, "*.*", SearchOption.AllDirectories)
                .Where(file =>
                {
                    FileInfo fileInfo = new FileInfo(file);
                    // Both bounds are inclusive, and LastWriteTime is local time compared with the
                    // dates as given.
                    return fileInfo.LastWriteTime >= startDate && fileInfo.LastWriteTime <= endDate;
                }).ToList();
            return files;
        }

        public async Task<Result<string>> DownloadFile(string url, string filename = null, bool onlyifmissing = true, string md5check = null, int maxtimeout_sec = 120)
        {
            Result<string> r = new Result<string>();

            // An explicit filename is used as given; only a name derived from the URL is placed in
            // the archive folder.
            filename = filename ?? GetAbsoluteFileNameFromUrl(url);
            if (filename != null)
            {
                // Example: with onlyifmissing true and the file present, nothing is downloaded,
                // yet r.Object is still set to the path.
                if (!onlyifmissing || !Exists(filename))
                {
                    // Merge folds the download's result, including any errors, into r.
                    r.Merge(await WebUtils.DownloadFile(url, filename, md5check, maxtimeout_sec));
                }
                r.Object = filename;
            }
            else
                r.AddError("url " + url + " cannot get filename to download");
            return r;
        }

        private string GetAbsoluteFileNameFromUrl(string url)
        {
            var filename = FileSystem.GetFileNameFromUrl(url);
            if (filename != null) return GetAbsolutePaths(filename);
            else return null;
        }

        /// <summary>
        /// Takes a full path directly, unlike ExistsFromRelative, which resolves against the
        /// archive folder.
        /// </summary>
        public static bool Exists(string filename) => File.Exists(filename);
        public bool ExistsFromRelative(string filename)
        {
            var filepath = GetAbsolutePaths(filename);
            return filepath != null ? File.Exists(filepath) : false;
        }

        public bool ExistsFromUrl(string url)
        {
            var filename = FileSystem.GetFileNameFromUrl(url);
            if (filename != null) return ExistsFromRelative(filename);
            else return false;
        }

        public string ToFileUri(string filePath)
        {
            var uri = new Uri(filePath);
            return uri.AbsoluteUri;
        }

    }
}
