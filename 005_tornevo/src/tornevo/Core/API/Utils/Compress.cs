/*
 * Builds zip archives from files or whole folders with SharpZipLib, extracts them, and packs text
 * or serialized objects as gzip in base64. CreateZipFile and ExtractZipFile catch errors into a
 * Result, CompressDirectory returns the error item or null, and the remaining methods let
 * exceptions out. CompressToBase64 and DecompressFromBase64 are each other's inverse only when
 * given the same SerializationType. Each method is static and keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// Zip files and folders (SharpZipLib), and texts or objects kept compressed as base64 (gzip).
    /// </summary>
    public static class Compress
    {
        /// <summary>
        /// Writes the files into a zip on the target stream, each under its file name.
        /// </summary>
        public static void CompressFile(Stream target, string filename) => CompressFile(target, new[] { filename });

        /// <summary>
        /// Only the file name goes into the entry, so folder structure is lost. Disposing the
        /// ZipOutputStream finishes the archive and, by SharpZipLib's default, also closes the
        /// target stream.
        /// </summary>
        public static void CompressFile(Stream target, string[] filenames)
        {
            using (var s = new ZipOutputStream(target))
            {
                foreach (string filename in filenames)
                {
                    var fi = new FileInfo(filename);
                    var entry = new ZipEntry(ZipEntry.CleanName(Path.GetFileName(filename)))
                    {
                        // Entry size and time come from the file on disk before its bytes are
                        // copied.
                        DateTime = fi.LastWriteTime,
                        Size = fi.Length
                    };
                    s.PutNextEntry(entry);
                    using (FileStream reader = File.OpenRead(filename))
                        StreamUtils.Copy(reader, s, new byte[4096]);
                    s.CloseEntry();
                }
            }
        }

        /// <summary>
        /// Writes the folder (with its subfolders, the folder itself as the top entry) into a zip on
        /// the target stream, leaving out the paths excludeFromCompression accepts. Returns null, or
        /// the error.
        /// </summary>
        public static ResultItem CompressDirectory(Stream target, string sourcePath, Func<string, bool> excludeFromCompression = null)
        {
            try
            {
                // The full path lets the base path length below cut a common prefix off every
                // listed entry.
                sourcePath = Path.GetFullPath(sourcePath);
                string basePath = Path.GetDirectoryName(sourcePath);
                // Entry names keep the source folder's own name: for C:\work\logs the base is
                // C:\work (7 characters), pos is 8, and a file becomes logs\a.txt. At a drive root
                // there is no parent, so only the root is cut.
                int pos = string.IsNullOrEmpty(basePath) ? Path.GetPathRoot(sourcePath).Length : basePath.Length + 1;

                var entries = new List<string>();
                // Folders get a trailing separator so the loop can tell them from files; they are
                // listed before the files.
                entries.AddRange(Directory.GetDirectories(sourcePath, "*", SearchOption.AllDirectories).Select(d => d + Path.DirectorySeparatorChar));
                entries.AddRange(Directory.GetFiles(sourcePath, "*", SearchOption.AllDirectories));
                using (var zip = new ZipOutputStream(target))
                {
                    // Level 9 is SharpZipLib's highest compression.
                    zip.SetLevel(9);
                    foreach (string f in entries)
                    {
                        // The filter sees full paths, folders with their trailing separator;
                        // skipping a folder does not skip its files, which are tested one by one.
                        if (excludeFromCompression != null && excludeFromCompression(f))
                            continue;
                        bool isdir = f.EndsWith(Path.DirectorySeparatorChar.ToString());
                        // CleanName turns backslashes into forward slashes, and the added "/"
                        // marks the entry as a folder.
                        zip.PutNextEntry(new ZipEntry(ZipEntry.CleanName(f.Substring(pos)) + (isdir ? "/" : "")));
                        if (isdir)
                            continue;
                        using (FileStream reader = File.OpenRead(f))
                            StreamUtils.Copy(reader, zip, new byte[4096]);
                    }
                    // Finish writes the zip's central directory; without it the archive cannot be
                    // read.
                    zip.Finish();
                }
                // Null means success; any failure above returns the error item instead.
                return null;
            }
            catch (Exception ex)
            {
                return new ResultRequestExceptionItem(ex, $"Cannot compress the folder {sourcePath}");
            }
        }

        /// <summary>
        /// Makes a new zip file holding the given files.
        /// </summary>
        public static Result CreateZipFile(string[] filenames, string zipfilename)
        {
            var result = new Result();
            try
            {
                // FileMode.Create replaces an existing file of that name.
                using (var fs = new FileStream(zipfilename, FileMode.Create))
                    CompressFile(fs, filenames);
            }
            catch (Exception ex)
            {
                result.AddException(ex, $"Cannot create the zip file {zipfilename}");
            }
            return result;
        }

        /// <summary>
        /// Extracts the zip into the folder (made if missing); the object is the extracted files.
        /// </summary>
        public static Result<string[]> ExtractZipFile(string zipfilename, string outputfolder)
        {
            var result = new Result<string[]>();
            try
            {
                Directory.CreateDirectory(outputfolder);
                var files = new List<string>();
                using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(zipfilename))
                {
                    foreach (ZipEntry entry in zip)
                    {
                        // The entry name is joined to the output folder and normalized into an
                        // absolute path.
                        string path = Path.GetFullPath(Path.Combine(outputfolder, entry.Name));
                        if (entry.IsDirectory)
                        {
                            Directory.CreateDirectory(path);
                            continue;
                        }
                        // Parent folders are made for each file, since an archive may hold file
                        // entries without folder entries.
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        using (var input = zip.GetInputStream(entry))
                        using (var output = File.Create(path))
                            StreamUtils.Copy(input, output, new byte[4096]);
                        files.Add(path);
                    }
                }
                // Set only when every entry was extracted; after an error the files written so far
                // stay on disk and Object is left unset.
                result.Object = files.ToArray();
            }
            catch (Exception ex)
            {
                result.AddException(ex, $"Cannot extract the zip file {zipfilename}");
            }
            return result;
        }

        /// <summary>
        /// Serializes the object (XML or JSON) and returns the text gzip-compressed in base64.
        /// </summary>
        public static string CompressToBase64<T>(T obj, SerializationType serialtype)
        {
            // Any type other than XML is written as JSON.
            string text = serialtype == SerializationType.XML ? XML.SerializeObject(obj) : JsonConvert.SerializeObject(obj);
            return ZipToBase64String(text);
        }

        public static K DecompressFromBase64<K>(string zippedtext, SerializationType stype) where K : class
        {
            string text = UnzipFromBase64String(zippedtext);
            // Null only comes back for null input; text that is not base64 throws from
            // UnzipFromBase64String.
            if (text == null)
                return null;
            return stype == SerializationType.XML ? XML.Deserialize<K>(text) : JsonConvert.DeserializeObject<K>(text);
        }

        public static string ZipToBase64String(string text)
        {
            if (text == null)
                return null;
            using (var ms = new MemoryStream())
            {
                // The GZipStream is closed before ToArray so its final block and footer are in the
                // memory stream; reading earlier gives a truncated archive.
                using (var gz = new GZipStream(ms, CompressionLevel.Optimal))
                {
                    var bytes = Encoding.UTF8.GetBytes(text);
                    gz.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string UnzipFromBase64String(string zippedtext)
        {
            if (zippedtext == null)
                return null;
            // FromBase64String throws FormatException for text that is not base64, and nothing
            // here catches it.
            using (var input = new MemoryStream(Convert.FromBase64String(zippedtext)))
            using (var gz = new GZipStream(input, CompressionMode.Decompress))
            using (var reader = new StreamReader(gz, Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
