/*
 * Static helpers for file and folder work: version info, recursive searches, copying and deleting,
 * text search inside files, a folder tree model, path joining, JSON settings access, size
 * formatting and text concatenation. Most methods report problems by filling a Result or returning
 * a ResultItem rather than throwing, though some log through Log and a few let exceptions escape.
 * FileExtNames is built once by the static constructor and read by GetFileExt. Settings calls run
 * through GetSettingsFile, then CommonAPI, then the nested dictionary helpers. Concatenation runs
 * validation, then writing, then an optional post action on the inputs.
 */
using DevExpress.Utils;
using Spectre.Console;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.Logging;

namespace tornevo.Core.API.Utils {
	public static class FileSystem {
		/// <summary>
		/// Both slash kinds are split on, so GetPathSegments handles Windows and Unix style paths
		/// alike on any platform.
		/// </summary>
		static char[]    AnyPathSeparator = ['/', '\\'];

		private static AnsiConsoleOut Out => Configuration.ConsoleOut;

		/// <summary>
		/// Empty paths and missing files become errors on the result instead of exceptions.
		/// Anything FileVersionInfo throws is caught and stored as an exception item.
		/// </summary>
		public static Result<FileVersionInfo> GetFileVersionInfo(string filePath) {
			Result<FileVersionInfo> result = new Result<FileVersionInfo>();
			try
			{
				if (string.IsNullOrEmpty(filePath))
				{
					result.AddError($"File path cannot be null or emptyfilePath"  );
					return result;
				}

				if (!File.Exists(filePath))
				{
					result.AddError($"File not found: {filePath}");
					return result;
				}

				FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(filePath);
				result.Object = fileVersionInfo;
			}
			catch (Exception ex) {
				result.AddException($"Error getting file version info: ", ex);
			}
			return result;
		}

		/// <summary>
		/// Passes 0 as the fixed extra argument to FilenameUtils.BuildFilenameBase and keeps only
		/// the first tuple item, so a null tuple gives null.
		/// </summary>
		public static string? BuildFilename(string? prefix = null, string? dateformat = "yyyy-MM-dd", FileExt? fileExt = null, FileSeq? withsequence = FileSeq.Without, bool unique4digits = false, bool makeValidFilename = false, params string[] path_segments) {
			return FilenameUtils.BuildFilenameBase(prefix, dateformat, fileExt, withsequence, 0, unique4digits, makeValidFilename, path_segments)?.Item1;
		}

        public static Dictionary<FileExt, string> FileExtNames { get; private set; }
        static FileSystem() {
            // Maps each FileExt value to the ShortDescription of its CommonAttribute. GetFileExt
            // does the reverse lookup against this table.
            FileExtNames = EnumUtils.GetAllEnumAttrs<FileExt, CommonAttribute>(false).ToDictionary(x => x.Item1, x => x.Item2.ShortDescription);
        }

		/// <summary>
		/// Every start directory is searched, and messages from all of them are merged. A hit from
		/// a later start directory overwrites an earlier one, so the last directory with a match
		/// wins.
		/// </summary>
		public static Result<string> FindFileDirectory(string fileName, params string[] startDirectories) {
			var result = new Result<string>();
			foreach (var startDir in startDirectories) {
				Result<string> r = FindFileDirectoryRecursively(startDir, fileName);
				result.MergeItems(r);
				if (r.Object != null) { result.Object = r.Object; }
			}
			return result;
		}

		private static Result<string> FindFileDirectoryRecursively(string startDirectory, string fileName) {
			var result = new Result<string>();
			try {
				// The search is depth first, and each child folder is tested for the file before
				// its own subfolders. The start directory itself is never tested, only folders
				// below it.
				foreach (var directory in Directory.EnumerateDirectories(startDirectory)) {
					var examplePath = Path.Combine(directory, fileName);
					if (File.Exists(examplePath)) {
						result.Object = directory;
						return result;
					}

					// The first match anywhere in the subtree ends the search, and the deeper
					// result's messages are carried up.
					Result<string> r = FindFileDirectoryRecursively(directory, fileName);
					result.MergeItems(r);
					if (r.Object != null) {
						result.Object = r.Object;
						return result;
					}
				}
			}
			catch (UnauthorizedAccessException ex) {
				result.AddException(ex);
			}
			catch (DirectoryNotFoundException ex) {
				result.AddException(ex);
			}
			return result;
		}

		public static ResultItem? CheckIfDirExists(string filepath) {
			if (!Directory.Exists(filepath))
				return new ResultItem($"Path `{filepath}` does not exist");

			return null;
		}

		public static bool IsStringMatch(string inputString, string pattern) {
			// Only '*' becomes a wildcard here, and every other character is matched literally and
			// case-insensitively. For example "*.txt" becomes ^.*\.txt$, which matches "A.TXT" but
			// not "a.txt.bak".
			string regexPattern = "^" + Regex.Escape(pattern).Replace("\\*", ".*") + "$";
			Regex regex = new Regex(regexPattern, RegexOptions.IgnoreCase);
			return regex.IsMatch(inputString);
		}

		public static ResultItem? CheckIfExists(string filename, bool checkIfEmpty = false) {
			var fi = new FileInfo(filename);
			return fi.CheckIfExists(checkIfEmpty);
		}

		public static Result<string[]> CheckIfExists(string[] filenames, bool checkIfEmpty = false) {
			var result = new Result<string[]>();
			var missing_filenames = filenames.Where(x => {
				var fi = new FileInfo(x);
				// A file counts as missing when it does not exist, or when checkIfEmpty is set and
				// its length is zero.
				return fi != null && (!fi.Exists || (checkIfEmpty && fi.Length == 0));
			}).Select(x => x).ToList();
			if (missing_filenames.Any()) {
				int filecount = missing_filenames.Count;
				// The message names only the first missing file plus a count, e.g. three misses
				// give "File `x` and other 2 missing". Object holds the full list. When nothing is
				// missing the result has no errors and Object stays unset.
				result.AddError($"File `{missing_filenames.FirstOrDefault()}`" + (filecount > 1 ? $" and other {filecount - 1} missing" : ""));
				result.Object = missing_filenames.ToArray();
			}
			return result;
		}

		public static void DeleteAllWithExtension(string path, string ext) {
			DirectoryInfo di       = new DirectoryInfo(path);
			// The exact Extension comparison keeps only true matches, since a three-letter pattern
			// given to GetFiles can also match longer extensions. The comparison is
			// case-sensitive.
			FileInfo[]    allfiles = di.GetFiles("*." + ext).Where(p => p.Extension == "." + ext).ToArray();
			foreach (FileInfo file in allfiles) {
				// Resetting the attributes to Normal clears a read-only flag so the delete can
				// succeed. Per-file failures are swallowed and the loop continues.
				try                        { file.Attributes = FileAttributes.Normal; File.Delete(file.FullName); }
				catch                      {}
			}
		}

		/// <summary>
		/// Returns true only when the file existed and was deleted. A missing file or a failed
		/// delete, which is logged, gives false.
		/// </summary>
		public static bool DeleteFileAfterFailure(string filename) {
			try {
				if (!string.IsNullOrWhiteSpace(filename) && File.Exists(filename)) {
					Log.WriteLine($"Attempt to use file {filename} failed, will be deleted.", true);
					File.Delete(filename);
					return true;
				} else Log.WriteLine($"Attempt to use file {filename} failed, file doesn't exist.", true);
			}
			catch (Exception e) {
				Log.Exc(e);
			}
			return false;
		}

		public static Result<FilesInfo[]> DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs, bool keepifexists) {
			Result<FilesInfo[]> result = new Result<FilesInfo[]>();
			var filesmoved = new List<FilesInfo>();
			var sourceDir = new DirectoryInfo(sourceDirName);
			// Unlike most methods here, a missing source throws instead of being reported in the
			// result.
			if (!sourceDir.Exists) {
				throw new DirectoryNotFoundException(
					"Source directory does not exist or could not be found: "
					+ sourceDirName);
			}

			DirectoryInfo[] dirs = sourceDir.GetDirectories();

			EnsureCreateDirPath(destDirName);

			FileInfo[] files = sourceDir.GetFiles();
			foreach (FileInfo file in files) {
				var fileCopy = new FilesInfo(Path.Combine(destDirName, file.Name));
				var deleted = false;
				// A file is copied when overwriting is allowed or the target is absent. CopyTo
				// runs with overwrite false, so an existing target with keepifexists false raises
				// IOException out of this method.
				if (keepifexists == false || File.Exists(Path.Combine(destDirName, file.Name)) == false) {
					file.CopyTo(fileCopy.FullFilename, false);
					deleted = true;
				}
				// The flag marks whether this file was copied. Skipped files are still listed so
				// the caller sees every source file.
				fileCopy.MoveResult = deleted ? FileMoveResult.Copied : FileMoveResult.Skipped;
				filesmoved.Add(fileCopy);
			}

			if (copySubDirs) {
				foreach (DirectoryInfo subdir in dirs) {
					string temppath = Path.Combine(destDirName, subdir.Name);
					var r = DirectoryCopy(subdir.FullName, temppath,
						copySubDirs, keepifexists);
					// Recursion stops at the first subfolder result that does not finish, and
					// returns what has been merged so far without setting Object.
					if (!result.CheckAndMerge(r).Finished) return result;
					filesmoved.AddRange(r.Object);
				}
			}
			result.Object = filesmoved.ToArray();
			return result;
		}

		public static bool EnsureCreateDirPath(string filepath) { return new FileInfo(filepath).EnsureCreateDirPath(); }

		public static string EnsureFilenameExtension(string filename, string extension) {
			// The Extension comparison is case-sensitive and expects the leading dot, e.g. "a.TXT"
			// with ".txt" is changed to "a.txt".
			if (new FileInfo(filename).Extension != extension) {
				filename = Path.ChangeExtension(filename, extension);
			}

			return filename;
		}

		public static Result<bool> EnsureFilenameExists(this string filename) {
			var result = new Result<bool>();
			if (string.IsNullOrWhiteSpace(filename)) { result.AddError("Filename cannot be null or empty."); return result; }
			try {
				FileInfo fi = new FileInfo(filename);
				if (!fi.Exists) {
					// The parent folders are created first so that FileInfo.Create does not fail
					// on a missing directory. The stream is disposed straight away, leaving an
					// empty file.
					EnsureCreateDirPath(fi.DirectoryName);
					using (FileStream fs = fi.Create()) {
						fs.Close();
					}
					// Object is true only when a file was created; an existing file leaves it
					// unset.
					result.Object = true;
				}
			} catch (Exception ex) {
				result.AddException($"Error ensuring file exists: {filename}" , ex);
			}
			return result;
		}

		public static Dictionary<FileInfo, LocInFile[]>? FindAllTextInFiles(string sDir, string text, bool recursive, string? extension = ".txt", StringComparison options = StringComparison.OrdinalIgnoreCase) {
			// An extension given with a leading dot gets a '*' in front before it is passed on as
			// the file filter.
			if(extension.StartsWith(".")) extension = "*" + extension;
			try {
				var files = GetAllFiles(sDir, extension, recursive);
				if (files.Finished && files.Object != null) {
					return FindAllTextInFiles(files.Object, text, options);
				}
			}
			catch (Exception ex) { Log.Exc(ex); }
			// Errors are logged, and failure returns an empty dictionary, so callers cannot tell a
			// failure from finding no matches.
			return new Dictionary<FileInfo, LocInFile[]>();
		}

		/// <summary>
		/// Files with no occurrences are left out of the dictionary. The same path listed twice
		/// gets its matches appended under one key.
		/// </summary>
		public static Dictionary<FileInfo, LocInFile[]> FindAllTextInFiles(List<string> files, string text, StringComparison options = StringComparison.OrdinalIgnoreCase) {
			var fileLines = new Dictionary<FileInfo, List<LocInFile>>();
			foreach (string sfile in files) {
				LocInFile[]? result = FindAllTextInFile(sfile, text, false, options);
				if (result != null && result.Any()) {
					FileInfo key = new FileInfo(sfile);
					if (!fileLines.ContainsKey(key)) {
						fileLines[key] = new List<LocInFile>();
					}
					fileLines[key].AddRange(result);
				}
			}
			var r = fileLines.ToDictionary(x => x.Key, x => x.Value.ToArray());
			return r;
		}

		public static LocInFile[] FindAllTextInFile(this string sfile, string text, bool onlyfirst = false, StringComparison option = StringComparison.OrdinalIgnoreCase) {
			string line;
			var lines = new List<LocInFile>();
			var file = new StreamReader(sfile);
			try {
				int linenumber = 0;
				while ((line = file.ReadLine()) != null) {
					linenumber++;
					// Line numbers are 1-based. Every occurrence on a line becomes its own
					// LocInFile, using the second tuple item returned by FindOccurrences.
					var pos = TextUtils.FindOccurrences(line, text, option);
					if (pos != null && pos.Any()) {
						lines.AddRange(pos.Select(x => new LocInFile(linenumber, x.Item2)));
						// With onlyfirst, reading stops after the first line that contains a
						// match, but all matches on that line are kept.
						if (onlyfirst) break;
					}
				}
			}finally { file.Close(); }
			var r = lines.ToArray();
			return r;
		}

		public static Result<List<string>> GetAllFiles(string dir, string? extension = null, bool recursive = false, string? searchpattern = null) {
			var result = new Result<List<string>>();
			// Errors from the FileInfo search are merged into this result, and Object is set only
			// when that search finished.
			var fileinfos = result.Check(GetAllFilesInfo(dir, extension, recursive, searchpattern));
			if (!fileinfos.Finished) return result;
			result.Object = fileinfos.Object.Project(x => x.FullName);
			return result;
		}

		public static Result<List<string>> GetAllFiles(FileInfo fi, bool recursive = false) {
			Result<List<string>> result = new Result<List<string>>();
			result.Object = new List<string>();
			Result<List<string>>? r = default;
			// When the name passes the search-pattern check and the search in its folder finishes,
			// the matches are added. Otherwise the path itself is added if it exists, so a plain
			// file name yields a one-item list.
			if (result.Check(FileSystem.IsSearchPattern(fi.Name)) && (r = result.Check(FileSystem.GetAllFiles(fi.DirectoryName, null, recursive, fi.Name))).Finished) {
				result.Object.AddRange(r.Object);
			} else if (result.Check(fi.CheckIfExists())) result.Object.Add(fi.FullName);
			return result;
		}

		public static Result<List<FileInfo>> GetAllFilesInfo(string dir, string? extension = null, bool recursive = false, string? searchpattern = null) {
			Result<List<FileInfo>> result = new Result<List<FileInfo>>();
			try {
				var allfiles  = new List<FileInfo>();
				var searchopt = recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
				// An explicit searchpattern wins over the extension. For example extension ".cs"
				// gives "*.cs", and no extension gives "*".
				var pattern   = searchpattern ?? ("*" + (extension ?? ""));
				// The root folder is added to its subfolders with Union. When recursive is false,
				// GetDirectories still returns the immediate subfolders, so files one level down
				// are included too.
				var dirs      = Directory.GetDirectories(dir, "*", searchopt).Union(new[] { dir });
				foreach (string d in dirs) allfiles.AddRange(Directory.GetFiles(d, pattern).Select(x => new FileInfo(x)));
				result.Object = allfiles;
			} catch (Exception ex) {
				result.AddError(ex.Message);
			}
			return result;
		}

		/// <summary>
		/// Reverse lookup in FileExtNames by short description, ignoring case.
		/// </summary>
		public static FileExt? GetFileExt(string fileExt){ return FileExtNames.FirstOrDefault(x=> x.Value.EqNoCase(fileExt)).Key;}
		
		private static string TreeNodeDefaultCaptions(FileSystemInfo finfo) {
			return finfo.Name;
		}

		/// <param name="predicate">Example excluding some files and folders : if predicate is null use the default implementation (all files with no filter)
		///		file => (file is DirectoryInfo && !path.ToLower().Contains("plugins")) || (file is FileInfo && Path.GetExtension(file.FullName).ToLower().Contains("zip"))
		///		If predicate is not null, the caller should consider returning true for DirectoryInfo instances
		/// </param>
		public static Result<FileSystemNode>? FileHierTree(string path, Func<System.IO.FileSystemInfo, bool>? predicate, Func<System.IO.FileSystemInfo, string>? keySelector, Func<System.IO.FileSystemInfo, string>? captions) {
			Result<FileSystemNode> result = new Result<FileSystemNode>();
			try {
				result.Object        = BuildFileTree(path, predicate, keySelector, captions);
				result.Object.IsRoot = true;
			} catch (Exception e) { result.AddException(e); }
			return result;
		}

		/// <summary>
		/// A directory's node is built from a FileInfo of its full path. Its children are filtered
		/// by the predicate and ordered by keySelector, and each child's own subtree supplies the
		/// Children list. The predicate is never applied to the folder passed in here.
		/// </summary>
		private static FileSystemNode? BuildFileTree(string path, Func<FileSystemInfo, bool>? predicate, Func<FileSystemInfo, string>? keySelector, Func<FileSystemInfo, string>? captions) {
			DirectoryInfo rt = new DirectoryInfo(path);
			captions = captions ?? TreeNodeDefaultCaptions;
			if ((rt.Attributes & FileAttributes.Directory) == FileAttributes.Directory) {
				var      root = new FileInfo(rt.FullName);
				var      item = new FileSystemNode(root, captions!(root));
				var      list = new List<FileSystemInfo>(rt.EnumerateFileSystemInfos().ApplyIf(predicate != null, q => q.Where(predicate!)).ApplyIf(keySelector != null, q => q.OrderBy(keySelector!)));
				foreach (var it in list) {
					var node = new FileSystemNode(it, captions(it));
					// Only the Children of the recursive result are kept, since this loop has
					// already created the node for the child. A rejected file returns null, which
					// leaves Children null.
					node.Children = BuildFileTree(it.FullName, predicate, keySelector, captions)?.Children;
					item.Children.Add(node);
				}

				return item;
			}

			// A plain file becomes a leaf when there is no predicate or the predicate accepts it;
			// otherwise the result is null.
			if (predicate == null || predicate(rt)) {
				var root = new FileInfo(path);
				return new FileSystemNode(root, captions(root));
			}

			return null;
		}

		public static string[] GetPathSegments(string filepath) {
			var split = filepath.Trim().Split(AnyPathSeparator).ToList();
			// Empty first or last segments come from a leading or trailing slash. They are
			// replaced by the platform separator, e.g. "/usr/bin/" on Unix gives ["/", "usr",
			// "bin", "/"].
			if (split.First() == String.Empty) split[0] = Path.DirectorySeparatorChar.ToString();
			if (split.Last() == String.Empty) split[^1] = Path.DirectorySeparatorChar.ToString();
			return split.ToArray();
		}

		public static string GetRelativeFromPath(string fullpath, string relativefrom) {
			return Path.GetRelativePath(relativefrom, fullpath);
		}

		public static ResultItem? IsSearchPattern(string searchPattern) {
			try {
				var regexPattern = Regex.Escape(searchPattern);
				regexPattern = regexPattern.Replace("\\*", ".*");
				regexPattern = regexPattern.Replace("\\?", ".");
				// The built regex is run once against an empty string only to see whether Regex
				// throws ArgumentException. A null return means the pattern is accepted.
				Regex.IsMatch("", regexPattern);
			} catch (ArgumentException) {
				return new ResultItem($"`{searchPattern}` is not a valid file search pattern.");
			}

			return null;
		}

		/// <summary>
		/// Only files inside subfolders of sDir are collected, never files directly in sDir. Errors
		/// are logged, and the partial list is returned.
		/// </summary>
		public static FileInfo[] ListFiles(string sDir, bool recursive) {
			List<FileInfo> files = new List<FileInfo>();
			try {
				foreach (string d in Directory.GetDirectories(sDir)) {
					foreach (string f in Directory.GetFiles(d)) {
						files.Add(new FileInfo(f));
					}
					if (recursive) files.AddRange(ListFiles(d, recursive));
				}
			}
			catch (Exception ex) { Log.Exc(ex); }
			return files.ToArray();
		}

		public static Result DeleteFilesFolders(string baseDir, string[] filesToDelete, string[] directoriesToDelete, bool confirmFirst = false, bool dryRun = false) {
			Result result = new Result();
			try {
				// Make sure the base directory exists
				if (!Directory.Exists(baseDir)) {
					result.AddError($"Base directory does not exist: {baseDir}");
					return result;
				}

				// Collect files to delete from the patterns
				List<string> filesToDeleteList = new List<string>();
				List<string> directoriesToDeleteList = new List<string>();
				
				foreach (var pattern in filesToDelete) {
					// File patterns are matched only in the top level of baseDir, not in its
					// subfolders.
					filesToDeleteList.AddRange(Directory.GetFiles(baseDir, pattern));
				}

				// If confirmFirst, ask for confirmation before deleting
				if (confirmFirst && filesToDeleteList.Any()) {
					bool confirm = AnsiConsole.Confirm($"Are you sure you want to delete the following files?\n{string.Join("\n", filesToDeleteList)}");
					// Declining the file prompt returns at once, so no directory is considered
					// either.
					if (!confirm)
						return result;
				}

				// Delete the files
				foreach (var file in filesToDeleteList) {
					if (dryRun) {
						Configuration.ConsoleOut.LogInfo(file ?? "", $"Dry run - would delete file: ", DialogType.Information);
					} else {
						Configuration.ConsoleOut.LogInfo(file ?? "", $"Deleting file: ", DialogType.Information);
						File.Delete(file);
					}
				}

				// Delete the directories
				foreach (var directory in directoriesToDelete) {
					// Directory names are relative to baseDir, and names that do not exist are
					// dropped silently.
					var dirPath = Path.Combine(baseDir, directory);
					if (Directory.Exists(dirPath)) {
						directoriesToDeleteList.Add(dirPath);
					}
				}

				// If confirmFirst, ask for confirmation before deleting
				if (confirmFirst && directoriesToDeleteList.Any()) {
					bool confirm = AnsiConsole.Confirm($"Are you sure you want to delete the following directories?\n{string.Join("\n", directoriesToDeleteList)}");
					if (!confirm)
						return result;
				}

				// Delete the directories
				foreach (var dir in directoriesToDeleteList) {
					if (dryRun) {
						Configuration.ConsoleOut.LogInfo(dir ?? "", $"Dry run - would delete folder: ", DialogType.Information);
					} else {
						Configuration.ConsoleOut.LogInfo(dir ?? "", $"Deleting folder: ", DialogType.Information);
						// The recursive delete removes the whole folder with its contents. An
						// exception stops the loop, and everything deleted before it stays
						// deleted.
						Directory.Delete(dir, true);
					}
				}
			}
			catch (Exception ex) {
				// Only the message is kept, so the stack trace is lost.
				result.AddError(ex.Message);
			}

			return result;
		}

		/// <summary>
		/// Returns null when the action succeeds. After a failure it returns true if the file was
		/// deleted, or false when the file was missing or could not be deleted.
		/// </summary>
		public static bool? UseFileOrDelete(string filename, Action action) {
			try {
				action();
				return null;
			} catch (Exception e) {
				Log.Exc(e);
				return DeleteFileAfterFailure(filename);
			}
		}

		public static string CombineAndNormalize(params string[] paths) {
			return CombineAndNormalize((char?)null, paths);
		}

		public static string CombineAndNormalize(this string pathone, params string[] paths) {
			return CombineAndNormalize((char?)null, [pathone, ..paths]);
		}

		public static string CombineAndNormalize(char? separator = null, params string[] paths) {
			string combinedPath = Combine(separator, paths);
			return NormalizeFullPath(combinedPath);
		}

		public static string Combine(char? separator, string[] paths) {
			if (paths == null || paths.Length == 0) {
				throw new ArgumentException("Paths cannot be null or empty", nameof(paths));
			}

			for (int i = 0; i < paths.Length; i++) {
				// The array is trimmed in place, so the caller's array changes. Without a
				// separator, only '\0' characters are trimmed.
				paths[i] = paths[i].Trim(separator ?? default);
			}

			string combinedPath;
			if (separator.HasValue) {
				// With a separator, segments are joined literally, e.g. '/' with ["a/", "/b"]
				// gives "a/b". Without one, Path.Combine applies, and a rooted later segment
				// replaces everything before it.
				combinedPath = string.Join(separator.Value, paths);
			}
			else {
				combinedPath = Path.Combine(paths);
			}

			return combinedPath;
		}

		public static string NormalizeFullPath(string path) {
			// GetFullPath resolves relative paths against the current directory and collapses "."
			// and ".." segments.
			return Path.GetFullPath(path);
		}

		public static Result<bool> IsTextFile(string filePath) {
			var result = new Result<bool>();
			try {
				// Only the first 4096 bytes are inspected. Open failures, such as a missing file,
				// end up as exceptions on the result.
				using (FileStream fs = new FileStream(filePath, FileMode.Open)) {
					byte[] buffer = new byte[4096];
					int    bytesRead = fs.Read(buffer, 0, buffer.Length);
					if (bytesRead < 2) result.Object = true;
					// Check for a UTF-8 or UTF-16 BOM (LittleEndian or BigEndian)
					if (buffer[0] == 0xEF && buffer[1] == 0xBB && buffer[2] == 0xBF || //UTF-8
						 buffer[0] == 0xFE && buffer[1] == 0xFF || //UTF-16
						 buffer[0] == 0xFF && buffer[1] == 0xFE) {
						result.Object = true;
						return result;
					}

					// Once no BOM is found, any zero byte in the sample marks the file as binary;
					// otherwise it counts as text.
					for (int i = 0; i < bytesRead; i++) {
						if (buffer[i] == 0x00) {
							result.Object = false;
							return result;
						}
					}

				}
				result.Object = true;
				return result;
			} catch (Exception e ) { result.AddException(e); }
			return result;
		}

		public static string GetFileNameFromUrl(string url) {
			Uri    uri      = new Uri(url);
			string fileName = Path.GetFileName(uri.LocalPath);
			return WebUtility.UrlDecode(fileName); // Decode URL-encoded characters
		}

		public static (string file, string dir) GetSettingsFile(string? prefix = null) {
			// The prefix, or the application name, is joined with "settings" by an underscore and
			// given the json extension, e.g. "app" becomes app_settings plus the extension.
			var filename = new[] { prefix ?? Configuration.app_name, "settings" }.ToText("_").WithFileExt(FileExt.json);
			var dir      = Configuration.app_data_settings_dir;

			return (filename, dir);
		}

		public static Result<string?> GetSettingsValue(string[] grouppath, string key) {
			Result<string?> result = new Result<string?>();
			(string file, string dir) = GetSettingsFile();
			var readr = CommonAPI.ReadJsonSettings(file, dir);
			result.Merge(readr);
			if (!result.Finished) return result;
			Dict? settings = readr.Object;
			// The lookup path is the groups followed by the key. Union drops repeated names, so a
			// key equal to a group name does not appear twice.
			if (settings != null) result.Object = GetValueFromNestedDictionary(settings, grouppath.Union(new[] { key }).ToArray());
			return result;
		}

		internal static Result SaveSettingsValue(string[] groups, string key, string value) {
			Result result = new Result();
			(string file, string dir) = GetSettingsFile();
			var nestedValue = CreateNestedDictionary(groups.Union(new[] { key }).ToArray(), value);
			// The written dictionary holds only this one nested value. The returned result is
			// always empty, so write problems are not reported here.
			CommonAPI.WriteJsonSettings(new Dict(nestedValue), file, dir);
			return result;
		}

		/// <summary>
		/// For example keys ["a", "b", "c"] with value "v" produce {a: {b: {c: "v"}}}. Only the
		/// last key holds the value.
		/// </summary>
		private static Dictionary<string, object> CreateNestedDictionary(string[] keys, object value) {
			var result = new Dictionary<string, object>();
			var currentLevel = result;

			for (int i = 0; i < keys.Length; i++) {
				var key = keys[i];
				if (i == keys.Length - 1) {
					currentLevel[key] = value;
				} else {
					currentLevel[key] = new Dictionary<string, object>();
					currentLevel = (Dictionary<string, object>)currentLevel[key];
				}
			}

			return result;
		}

		private static string? GetValueFromNestedDictionary(Dict d, string[] groups) {
			var dict = d;
			foreach (var group in groups) {
				// Each nested Dict is descended into. At the first entry that is not a Dict, the
				// method returns it as a string, or null if it is another type.
				if (dict.ContainsKey(group) && dict[group] is Dict) {
					dict = dict[group] as Dict;
				}
				else {
					return dict[group] as string;
				}
			}
			return dict.ContainsKey(groups[groups.Length - 1])
				? dict[groups[groups.Length - 1]] as string
				: null;
		}


		internal static string GetFromFileExt(FileExt value) {
			return value.GetFromFileExt();
		}

		public static Result Rename(string source, string destination, bool overwriteIfEmpty) {
			Result result = new Result();
			FileInfo destInfo = new FileInfo(destination);
			bool overwrite = false;
			if (destInfo.Exists) {
				// Renaming is refused with an error when the destination exists, unless the
				// overwrite condition on this line is met.
				if (overwriteIfEmpty && destInfo.CheckIfEmpty()!=null) overwrite = true;
				else if (!overwriteIfEmpty) result.AddError($"Destination file ({destination}) exists .");
				else result.AddError($"Destination file ({destination}) exists and its not empty.");
			}
			if (result.HasErrors) return result;
			Log.WriteLineDebug($"Renaming {source} to {destination}."+ (overwrite? " (destination file exists but its empty)":""));
			// File.Move is not wrapped in a try, so a missing source or a locked file throws to
			// the caller.
			File.Move(source, destination, overwrite);
			return result;
		}



		public static string FormatSize(long bytes, int? decimalPoints = null) {
			string?[] sizes = { "B", "KB", "MB", "GB" };
			int i = 0;
			decimal dblSByte = bytes;
			// Each step divides by 1024 and stops at GB. For example 1536 gives 1.5 KB, and 5 TB
			// shows as 5120 GB.
			while (dblSByte >= 1024 && i < sizes.Length - 1) {
				i++;
				dblSByte /= 1024;
			}
			// With no decimal count the format is "0.##", so 1.5 KB prints as "1.5 KB". With
			// decimalPoints 2 it is "0.00" and prints "1.50 KB".
			string formatString = decimalPoints != null ? TextUtils.RepeatString("0", decimalPoints.Value) : "##"; 
			var strout = dblSByte.ToString("0." + formatString) + " " + sizes[i];
			return strout;
		}

		public static Result<FileInfo> ConcatenateFilesText(this string inputFilesWithPattern, string outputFile, bool appendToTarget, Encoding? encoding = null, string? separator = null, FileCommonActionEnum? postAction=null) {
			string[]  filenames = Directory.GetFiles(Path.GetDirectoryName(inputFilesWithPattern), Path.GetFileName(inputFilesWithPattern));
			return ConcatenateFilesText(filenames, outputFile, appendToTarget, encoding, separator, postAction);
		}

		public static Result<FileInfo>? ConcatenateFilesText(this IEnumerable<string> inputFiles, string outputFile, bool appendToTarget = false, Encoding? encoding = null, string? separator = null, FileCommonActionEnum? postAction = null) {
			var result = new Result<FileInfo>();
			try {
				encoding ??= Encoding.UTF8;
				separator ??= Environment.NewLine;
				// Convert to a list if it's not already, for easier indexed access
				List<string> files = inputFiles.ToList();
				if(!result.Check(ValidateFileInputs(files, outputFile))) return result;
				
				using (StreamWriter writer = new StreamWriter(outputFile, appendToTarget, encoding)) {
					// When appending to a file that already has content, a separator line is
					// written first so the new text does not run into the old.
					if (appendToTarget && File.Exists(outputFile) && new FileInfo(outputFile).Length > 0 && separator!=null) {
						writer.WriteLine(separator);
					}

					for (int i = 0; i < files.Count; i++) {
						string inputFile = files[i];

						// A missing input stops the loop with an error, and the files already
						// written stay in the output.
						if (!File.Exists(inputFile)) {
							result.AddError($"Input file not found: {inputFile}");
							return result;
						}
						string content = File.ReadAllText(inputFile);
						writer.Write(content);
						// The separator goes between files only, e.g. three inputs give A, sep, B,
						// sep, C.
						if (separator != null && i < files.Count - 1) {
							writer.Write(separator);
						}
					}
					result.Object = new FileInfo(outputFile);
				}
				// The post action runs only after the writer is closed and every input was copied.
				// Its returned error item is not checked.
				if (postAction != null) FileCommonActions(inputFiles.ToArray(), postAction.Value);
			} catch (Exception ex) {
				result.AddException($"Error concatenating files (text mode)", ex);
			}
			return result;
		}


		public static ResultItem? FileCommonActions(this string[] filenames, FileCommonActionEnum action) {
			try {
				switch (action) {
				case FileCommonActionEnum.Delete:
					foreach (string f in filenames) File.Delete(f);
					break;
				case FileCommonActionEnum.RenameToBak:
					// Each file keeps its full name plus ".bak", e.g. "a.txt" becomes "a.txt.bak".
					foreach (string f in filenames) File.Move(f, f + ".bak");
					break;
				case FileCommonActionEnum.MoveToZip:
					// The zip is named after the first file without its extension, e.g. "x/a.txt"
					// gives "x/a" with the zip extension, and it sits in that file's folder.
					var zipfilepath = filenames[0].GetFullPathWithoutExtension().WithFileExt(FileExt.zip);
					Compress.CreateZipFile(filenames, zipfilepath);
					break;
				}
			} catch (Exception) {
				// One combined error is returned. Files handled before the failure stay deleted or
				// renamed.
				return new ResultItem($"Error processing files {filenames.ToText(", ")}");
			}
			return null;
		}

		/// <summary>
		/// Validates file inputs for concatenation operations.
		/// </summary>
		/// <param name="inputFiles">List of input file paths</param>
		/// <param name="outputFile">Output file path</param>
		/// <returns>Error item if validation fails; otherwise, null</returns>
		private static ResultItem? ValidateFileInputs(IList<string> inputFiles, string outputFile) {
			if (inputFiles == null || !inputFiles.Any())
				return new ResultItem("Input files list cannot be null or empty");

			if (string.IsNullOrWhiteSpace(outputFile))
				return new ResultItem("Output file path cannot be null or empty");

			// Check if output file is in the input files list
			string fullOutputPath = Path.GetFullPath(outputFile);
			// Only existing inputs are compared, by full path and ignoring case, so "Out.TXT" and
			// "out.txt" count as the same file.
			foreach (string inputFile in inputFiles) {
				if (File.Exists(inputFile)) {
					string fullInputPath = Path.GetFullPath(inputFile);
					if (string.Equals(fullInputPath, fullOutputPath, StringComparison.OrdinalIgnoreCase))
						return new ResultItem($"Output file cannot be one of the input files: {inputFile}");
				}
			}

			return null;
		}

		public static FilesInfo? CreateTempFile(string contents) {
			var filename = TextUtils.CreateTempFile(contents);
			// Null from TextUtils.CreateTempFile is passed through as null.
			if(filename!=null) return new FilesInfo(filename);
			return null;
		}

		public static string GetFileNameWithoutExtension(string path) {
			if (string.IsNullOrEmpty(path)) return path;

			// Both slash kinds count as separators, whatever the platform.
			int lastSlashIndex = Math.Max(path.LastIndexOf('/'), path.LastIndexOf('\\'));
			string fileName = lastSlashIndex >= 0 ? path.Substring(lastSlashIndex + 1) : path;

			int lastDotIndex = fileName.LastIndexOf('.');
			// Only the last dot is cut, e.g. "dir/archive.tar.gz" gives "archive.tar". A leading
			// dot is kept, so ".gitignore" stays ".gitignore".
			return lastDotIndex > 0 ? fileName.Substring(0, lastDotIndex) : fileName;
		}


	}
}
