/*
 * Extension methods render a FileInfo as text at three levels of detail: a short name-and-size
 * form, a one-line pipe-separated form and a multi-line block. Each level checks for a null
 * FileInfo and for a missing file before it reads size or timestamps. All three share
 * FormatFileSize to turn a byte count into a scaled unit.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace tornevo.Core.ORM.Model
{
    public static class FileInfoToStringExtensions
    {
        public static string ToStringShort(this FileInfo fileInfo)
        {
            if (fileInfo == null) return "null";
            // A missing file has no Length to read, so only the name is shown.
            if (!fileInfo.Exists) return $"{fileInfo.Name} (not found)";

            return $"{fileInfo.Name} ({FormatFileSize(fileInfo.Length)})";
        }

        public static string ToStringMedium(this FileInfo fileInfo)
        {
            if (fileInfo == null) return "FileInfo: null";
            if (!fileInfo.Exists) return $"{fileInfo.Name} | not found | {fileInfo.DirectoryName}";

            string modified = fileInfo.LastWriteTime.ToString("yyyy-MM-dd HH:mm");
            string directory = fileInfo.DirectoryName ?? "Unknown";


            // Shorten directory path if too long
            if (directory.Length > 40)
            {
                // Keeps only the last two path segments, so a 45-character
                // /home/user/projects/app/data/files becomes .../data/files. The parts check
                // leaves a path with no separator unchanged.
                var dirParts = directory.Split(Path.DirectorySeparatorChar);
                if (dirParts.Length > 1)
                {
                    directory = "..." + Path.DirectorySeparatorChar + string.Join(Path.DirectorySeparatorChar.ToString(), dirParts.Skip(Math.Max(0, dirParts.Length - 2)));
                }
            }

            return $"{fileInfo.Name} | {FormatFileSize(fileInfo.Length)} | {modified} | {directory}";
        }

        public static string ToStringLong(this FileInfo fileInfo)
        {
            if (fileInfo == null) return "FileInfo: null";

            var sb = new StringBuilder();
            sb.AppendLine($"File: {fileInfo.Name}");

            if (!fileInfo.Exists)
            {
                sb.AppendLine($"Status: File not found");
                sb.AppendLine($"Expected Path: {fileInfo.FullName}");
                return sb.ToString();
            }

            sb.AppendLine($"Full Path: {fileInfo.FullName}");
            sb.AppendLine($"Directory: {fileInfo.DirectoryName}");
            sb.AppendLine($"Size: {FormatFileSize(fileInfo.Length)} ({fileInfo.Length:N0} bytes)");
            sb.AppendLine($"Extension: {(string.IsNullOrEmpty(fileInfo.Extension) ? "None" : fileInfo.Extension)}");
            sb.AppendLine($"Created: {fileInfo.CreationTime:yyyy-MM-dd HH:mm:ss}");
            sb.AppendLine($"Modified: {fileInfo.LastWriteTime:yyyy-MM-dd HH:mm:ss}");
            sb.AppendLine($"Accessed: {fileInfo.LastAccessTime:yyyy-MM-dd HH:mm:ss}");
            sb.AppendLine($"Attributes: {fileInfo.Attributes}");
            sb.AppendLine($"Read-Only: {fileInfo.IsReadOnly}");

            // TrimEnd drops the newline that AppendLine leaves after the last line.
            return sb.ToString().TrimEnd();
        }

        private static string FormatFileSize(long bytes)
        {
            if (bytes == 0) return "0 B";

            string[] suffix = { "B", "KB", "MB", "GB", "TB" };
            int i = 0;
            double dblBytes = bytes;

            // Divides by 1024 until the value is below 1024 or the TB unit is reached. So 1536
            // gives 1.5 KB, and sizes past TB stay in TB with a larger number. The 0.## format
            // prints at most two decimals.
            while (dblBytes >= 1024 && i < suffix.Length - 1)
            {
                dblBytes /= 1024;
                i++;
            }

            return $"{dblBytes:0.##} {suffix[i]}";
        }
    }
}
