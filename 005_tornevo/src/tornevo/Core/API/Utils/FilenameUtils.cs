using tornevo.Core.API.Utils.Extensions;
using System;
using System.Text.RegularExpressions;

namespace tornevo.Core.API.Utils
{
    public static class FilenameUtils
    {
        private const string SequenceSeparator = ".";
        /// <summary>
        /// Build filename with <paramref name="prefix"/>_<paramref name="dateformat"/>, optionally followed by a random generated 4 digit string and a sequence number
        /// Example: prefix_yyyy-MM-dd.xxxx
        /// </summary>
        public static (string path, int sequence)? BuildFilenameBase(string prefix = null, string dateformat = "yyyy-MM-dd", FileExt? fileExt = FileExt.log, FileSeq? withsequence = null, int startingSequence = 0, bool unique4digits = false, bool makeValidFilename = false, params string[] path_segments)
        {
            string suffix = fileExt != null ? fileExt.Value.GetFromFileExt() : null;
            if (withsequence == null) withsequence = startingSequence > 0 ? FileSeq.Next : FileSeq.Without;
            // The counter is capped at 100, so once every candidate up to that point is taken, the
            // method returns null.
            var seq = startingSequence;
            if (prefix == null) prefix = "tornevo";
            string lastPath = null;
            // The filename is built from seq, and seq is incremented while the name is built. That
            // is why the return values below report seq - 1 or seq, not the value the name was
            // made from.
            while (seq <= 100)
            {
                path_segments = path_segments ?? new[] { Configuration.app_dir };
                var filename = (new string[] {
                    prefix,
                    (new string[]
                    {
                        dateformat != null ? Configuration.Now.ToString(dateformat) : null,
                        unique4digits?"." + Crypto.random.Next(9999).ToString("0000") :null,
                        GetSequenceSuffix(withsequence, seq++)
                    }).ToText("", removeempty: true)
                })
                .ToText("_", removeempty: true) + suffix;
                var path = Path.Combine(path_segments.Union(filename).ToArray());
                if (makeValidFilename) path = path.EscapePathSegments();
                // NextAvailable keeps looping while the candidate file exists. Next and Current
                // return on the first pass whether or not the file exists.
                if (withsequence == FileSeq.Without)
                    return (path, 0);
                else if (withsequence == FileSeq.Next || withsequence == FileSeq.NextAvailable && !File.Exists(path))
                    return (path, seq);
                // buscar el ultimo existente
                else if (withsequence == FileSeq.LastExisting)
                {
                    // LastExisting walks forward until it finds the first missing name and then
                    // returns the one before it. If even the first candidate is missing, the path
                    // is null and the sequence is startingSequence.
                    if (!File.Exists(path))// es el último
                        return (lastPath, seq - 1);
                    else
                        lastPath = path;
                }
                else if (withsequence == FileSeq.Current)
                    return (path, seq - 1);
            }
            return null;
        }
        private static string GetSequenceSuffix(FileSeq? withsequence, int sequence, string separator = SequenceSeparator)
        {
            switch (withsequence)
            {
                // Current puts the raw counter into the name and every other mode puts counter +
                // 1. With startingSequence 2, Current gives ".2" and Next gives ".3", which is how
                // the rotation loop moves a file up by one.
                case FileSeq.Current: return separator + sequence.ToString();
                case FileSeq.Without: return null;
                default: return separator + (sequence + 1).ToString();
            }
        }
        /// <summary>
        /// Rotate filenames
        /// </summary>
        /// <returns>array con los nuevos paths</returns>
        public static Result<string[]> RotateFilenames(string prefix = null, string dateformat = "yyyy-MM-dd", FileExt? fileExt = FileExt.log, params string[] pathSegments)
        {
            return new Result<string[]>().ExecuteMerge(() =>
            {
                var res = new Result<string[]>();
                var ret = new List<string>();
                // obtener el nombre del actual
                var actual = FilenameUtils.BuildFilenameBase(prefix, dateformat, fileExt, FileSeq.Without, 0, false, false, pathSegments)?.path;
                // A missing base log gets an empty placeholder and the call ends with an error, so
                // there is nothing to rotate.
                if (!res.Check(FileSystem.CheckIfExists(actual, true)))
                {
                    Log.WriteLineDebug(res.GetFirstError?.Message ?? "", true);
                    File.WriteAllText(actual, "");  // create empty files, to print all the combination of filenames when several interfaces run at same time.
                    res.AddError("Base filename (" + actual + ") does not exist or is empty; no need to rotate files.");
                    return res;
                }
                var next = BuildFilenameBase(prefix, dateformat, fileExt, FileSeq.LastExisting, 0, false, false, pathSegments);
                if ((actual != null) && (next != null))
                {
                    var pnext = (next.Value.path, next.Value.sequence);
                    // Files are renamed from the highest sequence down to 1, so each ".n" becomes
                    // ".n+1" before anything else is renamed onto ".n". Going upward would
                    // overwrite a file before it had been moved.
                    for (int i = pnext.sequence; i >= 1; i--)
                    {
                        // renombrar los ultimos plog_xxx a los plog_xyyy, en orden invertido
                        pnext = BuildFilenameBase(prefix, dateformat, fileExt, FileSeq.Current, i, false, false, pathSegments).Value;
                        var npnext = BuildFilenameBase(prefix, dateformat, fileExt, FileSeq.Next, i, false, false, pathSegments);
                        FileRename(pnext.path, npnext?.path);
                        ret.Add(npnext?.path);
                    }
                    // renombrar el actual a continuacion: plog_x00
                    next = BuildFilenameBase(prefix, dateformat, fileExt, null, 1, false, false, pathSegments);
                    FileRename(actual, next?.path);
                    ret.Add(next?.path);
                }
                res.Object = ret.ToArray();
                return res;
            });
        }

        private static void FileRename(string source, string destination, bool overwriteEmpty = true)
        {
            // The placeholder is written when CheckIfExists returns something non-null. The rename
            // after it therefore always has a source.
            if (FileSystem.CheckIfExists(source, false) != null)
            {
                Log.WriteLineDebug("Source filename (" + source + ") doesnt exist; create an empty file", true);
                File.WriteAllText(source, "");  // create empty files, to print all the combination of filenames when several interfaces run at same time.
            }
            FileSystem.Rename(source, destination, overwriteEmpty);
        }
        /// <summary>
        /// Returns a unique filename, given a base filename and a specified file extension.
        /// </summary>
        /// <param name="baseFilename">The base filename to be used.</param>
        /// <param name="fileExt">The file extension to be added to the base filename.</param>
        /// <param name="acceptFirstExisting">Whether or not to accept the first existing file that matches the combination of filename and file extension.</param>
        /// <returns>A unique filename based on the given parameters.</returns>
        public static string GetFilename(string baseFilename, FileExt? fileExt = null, bool acceptFirstExisting = false, PostfixOption postfixOption = PostfixOption.Default)
        {
            if (fileExt != null)
                baseFilename = baseFilename
                        .WithFileExt(fileExt: fileExt.Value, replaceext: true);
            string ret;
            // Check if a file with the same name and extension already exists
            if (AcceptFilename(acceptFirstExisting, baseFilename))
                ret = baseFilename;
            else if (postfixOption == PostfixOption.None)
                ret = null;
            else
            {
                // Split the base filename into its directory, name, and extension parts
                string directory = Path.GetDirectoryName(baseFilename);
                string name = Path.GetFileNameWithoutExtension(baseFilename);
                string ext = Path.GetExtension(baseFilename);

                // Generate a new filename and check if it exists
                int number = 1;
                // This loop has no upper bound and ends only when AcceptFilename accepts a name.
                // With the Date and DateTime postfixes every pass builds the same name.
                while (true)
                {
                    string numberStr = GetPostfix(number, postfixOption);
                    string newFilename = Path.Combine(directory, name + numberStr + ext);
                    if (AcceptFilename(acceptFirstExisting, newFilename))
                    {
                        ret = newFilename;
                        break;
                    }
                    number++;
                }
            }
            return ret;
        }
        /// <summary>
        /// This returns true when the file's existence matches findExisting. So it returns an
        /// existing name when asked for one, and a free name otherwise.
        /// </summary>
        private static bool AcceptFilename(bool findExisting, string filename)
        {
            // if exists and wants an existing filename, return it
            if (File.Exists(filename) & findExisting)
                return true;
            else if (!File.Exists(filename) && !findExisting) // if it's not exists, return it
                return true;
            return false;
        }
        private static string GetPostfix(int number, PostfixOption postfixOption)
        {
            switch (postfixOption)
            {
                case PostfixOption.Default: return $"_{number}";
                case PostfixOption.Parentheses: return $" ({number})";
                // Numbers are padded to four digits, so 7 becomes " 0007". Values above 9999 are
                // written in full.
                case PostfixOption.FourDigitNumber: return " " + number.ToString().PadLeft(4, '0');
                // Hex uses uppercase with at least four digits, so 255 becomes " 00FF".
                case PostfixOption.FourDigitHex: return " " + number.ToString("X4");
                case PostfixOption.Date: return "_" + DateTime.Now.ToString("yyyyMMdd");
                case PostfixOption.DateTime: return "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
            }
            return "";
        }
        public static bool HasSequencePostfix(string filename, FileExt fileExt, string seqSeparator = SequenceSeparator)
        {
            var ext = fileExt.ToString();
            if (string.IsNullOrEmpty(filename) || string.IsNullOrEmpty(ext))
                return false;
            var escapedExt = Regex.Escape(ext);
            // This matches the separator, one or more digits and then the extension at the end,
            // ignoring case. With the default separator "app.3.log" counts as a sequenced file and
            // "app.log" does not.
            var pattern = $"\\{seqSeparator}\\d+\\.{escapedExt}$";
            var regex = new Regex(pattern, RegexOptions.IgnoreCase);
            return regex.IsMatch(filename);
        }
        public static Result<List<string>> GetAllRotatatedBaseFilenames(string path, string name, FileExt fileExt = FileExt.log, string seqSeparator = SequenceSeparator)
        {
            var res = new Result<List<string>>();
            var r1 = res.Check(FileSystem.GetAllFiles(path, fileExt.ToString(), false, name + "*"));
            if (r1.Finished)
            {
                // Only names without a sequence postfix are kept, so the result holds the base
                // files, such as one per date.
                IEnumerable<string> baseFiles = r1.Object?
                    .Where(x => !HasSequencePostfix(x, fileExt, seqSeparator));
                res.Object = baseFiles
                    .OrderByDescending(x => x)
                    .ToList();
            }
            return res;
        }

        public static Result<string> GetLatestBaseRotatedFilename(string path, string name, FileExt fileExt = FileExt.log)
        {
            var res = new Result<string>();
            var r1 = res.Check(GetAllRotatatedBaseFilenames(path, name, fileExt));
            if (!r1.Finished) return res;
            // The ordering is by string, descending. With a zero-padded date format such as
            // yyyy-MM-dd, the first item is the latest date.
            res.Object = r1.Object?
                .OrderByDescending(x => x)
                .FirstOrDefault();
            return res;
        }
    }
}
