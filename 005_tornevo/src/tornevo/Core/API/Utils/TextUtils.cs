/*
 * Gathers stateless string helpers for joining sequences into display text, rendering durations,
 * wrapping and splitting lines, case-insensitive searching, escaping, Greek-to-Latin
 * transcription, hex conversion and JSON/XML canonicalization. Most joining helpers funnel into
 * the string-separator ToText overload. That overload builds a lazy LINQ pipeline (filter,
 * deduplicate, align, prefix, number, capitalize) that only runs when string.Join enumerates it.
 * Canonicalization flows from CanonicalizeText through GetFormatType, which tries JSON before XML,
 * to CanonicalizeJsonText or CanonicalizeXMLText; both put failures inside a Result instead of
 * throwing, and with a diff flag on they sort the lines of both versions and pass differing ones
 * to CompareWithWinMerge, which writes temp files and starts an external program. The only shared
 * state is static regexes and Greek mapping dictionaries built at type initialization, where field
 * order matters because later maps are derived from earlier ones.
 */
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using Newtonsoft.Json;
using Spectre.Console;
using Spectre.Console.Rendering;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using ConsoleUI;
using System.Linq.Expressions;
using tornevo.Core.API.Utils.Serialization;

namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// Every member is static, and most are extension methods on string or IEnumerable, so calls
    /// chain as text.Method(...); no instance state is kept between calls.
    /// </summary>
    public static class TextUtils
    {
        #region ToText related

        /// <summary>
        /// Converts an IEnumerable to a text using the configured separator symbol
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="array">the array/list to be converted to text</param>
        /// <param name="separator">a separator char</param>
        /// <param name="removeempty">remove empty values?</param>
        /// <returns>the concatanted text</returns>
        /// <summary>
        /// The items joined with no separator.
        /// </summary>
        public static string? ToText<T>(this IEnumerable<T>? array) => array.ToText("");

        /// <summary>
        /// Converts the char to a one-character string and forwards to the full overload;
        /// alignment, width, prefix and numbering keep their defaults because this overload does
        /// not expose them.
        /// </summary>
        public static string? ToText<T>(this IEnumerable<T>? array, char separator, bool removeempty = false, bool uniqueOnly = false,
            bool forceCapitalization = false)
            => array.ToText(separator.ToString(), removeempty, uniqueOnly: uniqueOnly, forceCapitalization: forceCapitalization);


        /// <summary>
        /// Converts an IEnumerable to a text using a custom, multi-character separator
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="array">the array/list to be converted to text</param>
        /// <param name="separator">null if no separator</param>
        /// <param name="removeempty">remove empty values?</param>
        /// <returns>the concatanted text</returns>
        public static string? ToText<T>(this IEnumerable<T>? array, string separator, bool removeempty = false,
            bool alignRight = false, int? maxWidth = null, bool uniqueOnly = false, string insertPrefix = null, bool forceCapitalization = false,
            bool insertNumCounter = false)
        {
            // A null sequence yields null, not an empty string, so callers of every ToText and
            // ToTextLines overload must be ready for a null result; an empty sequence yields "".
            if (array == null)
                return null;

            // Null items become "" here, so they still occupy a slot (producing adjacent
            // separators) unless removeempty is set; IsEmpty also treats whitespace-only strings
            // as empty, so "  " is dropped too.
            var result = array.Select(x => x?.ToString() ?? "");
            if (removeempty)
                result = result.Where(x => !x.IsEmpty());
            // Distinct runs after the emptiness filter and before alignment, so duplicates are
            // compared on their raw text and the first occurrence keeps its position.
            if (uniqueOnly)
                result = result.Distinct();
            if (alignRight)
            {
                // Without an explicit width, the longest item sets the column width; on an empty
                // sequence Max has no element and throws InvalidOperationException, so right
                // alignment needs at least one item or a given maxWidth.
                if (maxWidth == null)
                    maxWidth = result.Max(x => x.Length);
                // TakeMaxWidth both truncates and pads on the left here; for ["a", "bcd"] the
                // width is 3 and the items become "  a" and "bcd".
                result = result.Select(x => x.TakeMaxWidth(maxWidth.Value, alignRight));
            }
            // The prefix is applied before numbering, so with insertPrefix "- " and
            // insertNumCounter the first item reads "1. - apple".
            if (insertPrefix != null)
            {
                result = result.Select(x => $"{insertPrefix}{x}");
            }
            if (insertNumCounter)
            {
                // The counter is captured by the lambda and incremented as string.Join enumerates
                // the pipeline once, so numbers follow output order starting at 1; enumerating the
                // same pipeline twice would continue counting.
                int counter = 1;
                result = result.Select(x => $"{counter++}. {x}");
            }
            if (forceCapitalization)
            {
                // The index is the position after filtering: the first item gets an uppercase
                // initial and every later item a lowercase one, so ["hello", "World"] joined by ",
                // " gives "Hello, world". When numbering is on, each item starts with a digit,
                // which ToUpper and ToLower leave unchanged.
                result = result.Select((x, index) =>
                {
                    if (string.IsNullOrEmpty(x))
                        return x;
                    if (index == 0)
                        return EnsureStartsWithUpper(x);
                    return EnsureStartsWithLower(x);
                });
            }

            // Nothing above has run yet; the whole Select/Where chain is evaluated here in a
            // single pass.
            return string.Join(separator, result);
        }


        /// <summary>
        /// Convenience overload that only sets the number of line breaks between items, keeping
        /// empty items.
        /// </summary>
        public static string? ToTextLines<T>(this IEnumerable<T>? array, int num_of_lines_between, bool uniqueOnly = false)
            => array.ToTextLines(removempty: false, num_of_lines_between: num_of_lines_between, uniqueOnly: uniqueOnly);


        public static string? ToTextLines<T>(this IEnumerable<T>? array,
            bool removempty = false,
            int? num_of_lines_between = 1,
            string? inc_sep = null,
            bool alignRight = false,
            int? maxWidth = null,
            bool uniqueOnly = false,
            string insertPrefix = null,
            bool insertNumCounter = false)
        {
            if (array == null)
                return null;
            // The separator is inc_sep followed by CommonAPI.NEWLINE repeated num_of_lines_between
            // times (null counts as 1, and a null inc_sep concatenates as nothing); with inc_sep
            // "," and 2 each item is followed by a comma and two newlines except the last.
            // forceCapitalization is not passed on, so it stays off.
            var text = array.ToText(inc_sep + RepeatString(CommonAPI.NEWLINE, num_of_lines_between ?? 1),
                removempty,
                alignRight: alignRight,
                maxWidth: maxWidth,
                uniqueOnly: uniqueOnly,
                insertPrefix: insertPrefix,
                insertNumCounter: insertNumCounter);

            return text;
        }


        /// <summary>
        /// Generates tab separated text with properties value per line, in same order 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="array">the array/list to be converted to text</param>
        /// <param name="removeempty">remove empty values?</param>
        /// <returns>the TSV extract</returns>
        public static string? ToTSV<T>(this IEnumerable<T>? array, bool removeempty = false)
            => array.ToText("\t");


        /// <summary>
        /// Get a range of characters from an IEnumerable (IEnumerable&lt;char&gt; support it)
        /// </summary>
        /// <typeparam name="T">type that support IEnumerable and .Substring(), in general string</typeparam>
        /// <param name="items">the collection object that contain the character range</param>
        /// <param name="startpos">start position</param>
        /// <param name="count">end position</param>
        /// <returns>an IEnumerable, filtered to the specified char range</returns>
        public static IEnumerable<T> Range<T>(this IEnumerable<T> items, int startpos, int count)
            => items.Skip(startpos).Take(count);

        /// <summary>
        /// The column count is the number of '|' characters in the last row plus one, so a last row
        /// "a | b" gives 2 columns. Without firstheader a placeholder header row of " . " cells is
        /// generated. The second row is a row of "--" cells. An empty input has no last element and
        /// throws.
        /// </summary>
        public static string ToMDTable(this IEnumerable<string> array, bool firstheader)
        {
            var columns = array.Last().Count(x => x == '|') + 1;

            var header = firstheader ? array.First() : Enumerable.Repeat(" . ", columns).ToMDTableRow();
            var header2 = Enumerable.Repeat("--", columns).ToMDTableRow();
            // Union has set semantics, so a data row identical to the header or to another row
            // appears only once in the output; rows are then joined one per line.
            return new[] { header, header2 }.Union(array.Skip(firstheader ? 1 : 0)).ToTextLines();

        }

        /// <summary>
        /// Each cell has leading '&gt;', tab and '*' characters stripped and is passed to
        /// BreakLongLines with a limit of 30, then cells are joined with " | "; null cells become
        /// "".
        /// </summary>
        public static string ToMDTableRow(this IEnumerable<string> array)
            => array.Select(x => x?.TrimStart('>', '\t', '*')
                .BreakLongLines(30) ?? "").ToText(" | ");

        #endregion

        #region DurationText

        public static string DurationText(this TimeSpan? duration,
            TimeSpan? minimum = null,
            TimeSpan? warning = null,
            TimeSpan? error = null,
            bool alignRight = false,
            int? maxWidth = null,
            bool disabled = false, DisabledAppearance disabledAppearance = DisabledAppearance.Hide,
            bool translated = false)
        {
            // A missing duration renders as an empty string before any width or color handling, so
            // a null column stays blank even when alignment is requested.
            if (duration == null)
                return "";

            // Defaults: durations under 1 ms produce no text, and the warning threshold is 2
            // seconds unless the caller passes one.
            var t1 = duration.Value;

            // default values
            minimum = minimum ?? TimeSpan.FromMilliseconds(1);
            warning = warning ?? TimeSpan.FromSeconds(2);
            // The description is computed before padding so the width budget applies to the
            // visible text, not to ANSI color codes added later.
            string t2 = GetDurationDescription(t1, minimum, translated);

            // Right alignment without an explicit width uses a 10-column field, enough for outputs
            // like "59 m 59 s" with short labels.
            if (alignRight && maxWidth == null)
                maxWidth = 10;
            // A zero or negative width skips TakeMaxWidth, leaving the text unpadded and uncut.
            if (maxWidth != null && maxWidth > 0)
            {
                t2 = t2.TakeMaxWidth(maxWidth.Value, alignRight);
            }

            // Disabled entries are never colored by threshold: Hide blanks the text, Parenthesis
            // wraps it, Gray colors it; any other appearance value leaves it unchanged.
            if (disabled)
            {
                if (disabledAppearance == DisabledAppearance.Hide)
                    t2 = "";
                else if (disabledAppearance == DisabledAppearance.Parenthesis)
                    t2 = t2.Enclose(In.Parenthesis);
                else if (disabledAppearance == DisabledAppearance.Gray)
                    t2 = t2.AnsiColor(ConsoleColor.Gray);
            }
            else
            {
                // warning is always non-null at this point because of the default above, so any
                // duration longer than it turns yellow; the red branch is only considered when
                // that first test fails.
                if (warning != null && t1 > warning)
                    t2 = t2.AnsiColor(ConsoleColor.Yellow);
                else if (error != null && t1 > error)
                    t2 = t2.AnsiColor(ConsoleColor.Red);
            }

            return t2;
        }


        static string Get(TimeUnitEnum t, bool translated) => t.ToShortLabel(translated);

        /// <summary>
        /// Keeps hour, minute and second on the date 0001-01-01; milliseconds and the DateTimeKind
        /// are not carried over.
        /// </summary>
        public static DateTime KeepTimeOfDayOnly(this DateTime date)
        {
            return new DateTime(1, 1, 1, date.Hour, date.Minute, date.Second);
        }

        /// <summary>
        /// Returns "" when the duration is below minimum. The unit labels come from
        /// TimeUnitEnum.ToShortLabel and depend on the translated flag.
        /// </summary>
        public static string? GetDurationDescription(this TimeSpan _duration, TimeSpan? minimum = null, bool translated = false)
        {
            string payload = "";

            // The right side is a double?; when minimum is null it is null and the lifted >=
            // yields false, so a null minimum always produces "". DurationText always supplies a
            // minimum.
            if (_duration.TotalMilliseconds >= (minimum?.TotalMilliseconds ?? (double?)null))
            {
                string tms = TimeUnitEnum.MilliSeconds.ToShortLabel(translated);
                string ts = TimeUnitEnum.Seconds.ToShortLabel(translated);
                string tm = TimeUnitEnum.Minutes.ToShortLabel(translated);
                string th = TimeUnitEnum.Hours.ToShortLabel(translated);

                // Units are chosen by magnitude and values are truncated, not rounded: 1500 ms
                // gives "1" seconds, 90.7 s gives TotalMinutes 1.51 and so "1 m 30 s" (labels
                // shown as placeholders), and 3725 s gives "1 h 2 m".
                if (_duration.TotalMilliseconds < 1000)
                {
                    payload = $"{(int)_duration.TotalMilliseconds} {tms}";
                }
                else
                    if (_duration.TotalSeconds < 60)
                {
                    payload = $"{(int)_duration.TotalSeconds} {ts}";
                }
                else
                        if (_duration.TotalMinutes < 60)
                {
                    var m = (int)_duration.TotalMinutes;
                    var s = _duration.Seconds;
                    payload = $"{m} {tm} {s} {ts}";
                }
                else
                {
                    // TotalHours is used whole, so 26 hours stays "26 h" rather than rolling into
                    // days, while only the minute component is shown after it.
                    var h = (int)_duration.TotalHours;
                    var m = _duration.Minutes;
                    payload = $"{h} {th} {m} {tm}";
                }
            }

            return payload;
        }
        #endregion


        /// <summary>
        /// Get  total days from date until current date/time
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static int TotalDaysUntilNow(this DateTime date) => Convert.ToInt32((DateTime.Now - date).TotalDays);


        #region Formatting & Strings

        /// <summary>
        /// Formats only when there are arguments and the format string parses with them; otherwise
        /// fmt is returned untouched, so "{0}" without args stays literal. A valid format is
        /// formatted twice, once inside IsValidFormatString and once here.
        /// </summary>
        public static string F(this string fmt, params string[] args)
        {
            if (args != null && args.Any() && fmt != null)
            {
                if (IsValidFormatString(fmt, args))
                    return string.Format(fmt, args);
            }

            return fmt;
        }

        /// <summary>
        /// Object starts as the raw format so every early return and every failure path still
        /// carries usable text back to the caller.
        /// </summary>
        public static Result<string> SafeFormat(this string format, object[] args, string? valueForMissingArguments = null)
        {
            int num_extra_vars = 50;
            var res = new Result<string>() { Object = format };
            if (string.IsNullOrEmpty(format))
                return res;
            // With no arguments and no fill value, the format is returned as-is, so escaped braces
            // like "{{" are not collapsed.
            if ((args == null || args.Length == 0) && valueForMissingArguments == null)
                return res;

            try
            {
                // Invariant culture keeps numbers and dates stable regardless of the machine's
                // regional settings.
                res.Object = string.Format(CultureInfo.InvariantCulture, format, args);
            }
            catch (Exception e) when ((e is FormatException || e is ArgumentException) && !(e is ArgumentNullException))
            {
                // The exception filter catches format and argument errors but lets
                // ArgumentNullException reach its own handler; a null args array surfaces there
                // and is recorded as an internal exception.
                if (valueForMissingArguments != null)
                {
                    // Retry with the original arguments followed by 50 copies of the fill value,
                    // so placeholders up to index args.Length + 49 resolve; args ["a"], format
                    // "{0}-{3}" and fill "?" give "a-?". This second Format is not guarded, so
                    // malformed braces still throw from here.
                    var newArgs = new object[args.Length + num_extra_vars];
                    Array.Copy(args, newArgs, args.Length);
                    for (int i = args.Length; i < newArgs.Length; i++)
                    {
                        newArgs[i] = valueForMissingArguments;
                    }
                    res.Object = string.Format(CultureInfo.InvariantCulture, format, newArgs);
                }
            }
            catch (ArgumentNullException e)
            {
                res.AddException("SafeFormat error", e, MessageVisibility.Internal);
            }
            return res;
        }


        /// <summary>
        /// Replaces the literal tokens {prefix}, {Name}, {suffix} and {typename} (case-sensitive)
        /// in format; missing parts become "". With T = string, format "{Name} ({typename})" and
        /// name "Item" gives "Item (String)"; generic types yield names such as "List`1".
        /// </summary>
        public static string GenerateCaption<T>(string? format = null, string? prefix = null, string? name = null, string? suffix = null) where T : class
        {
            string typename = typeof(T).Name;

            Dictionary<string, string> parts = new Dictionary<string, string>()
            {
                { "prefix", prefix ?? string.Empty },
                { "Name", name ?? string.Empty },
                { "suffix", suffix ?? string.Empty },
                { "typename", typename ?? string.Empty },
            };

            var caption = format;
            foreach (var kvp in parts)
            {
                caption = caption.Replace("{" + kvp.Key + "}", kvp.Value);
            }
            return caption;
        }


        /// <summary>
        /// Builds and returns a ruler string sized to the console window; nothing is written to the
        /// console here.
        /// </summary>
        public static string WriteHorizontalRule()
        {
            StringBuilder ruleBuilder = new StringBuilder();
            int consoleWidth = Console.WindowWidth;
            ruleBuilder.AppendLine($"Total console width: {consoleWidth} characters");

            // Create a horizontal rule with step increments marked, scaled for console width
            for (int i = 0; i < consoleWidth; i++)
            {
                // Column marks: '|' at every multiple of 10, '+' at the remaining multiples of 5,
                // '-' elsewhere, so a 12-column console gives "|----+----|-".
                if (i % 10 == 0)
                {
                    ruleBuilder.Append('|');
                }
                else if (i % 5 == 0)
                {
                    ruleBuilder.Append('+');
                }
                else
                {
                    ruleBuilder.Append('-');
                }
            }

            // Add numbers below to mark every tenth column
            ruleBuilder.AppendLine();
            for (int i = 0; i < consoleWidth; i++)
            {
                // The second row prints i / 10 at each tenth column, so column 30 shows "3",
                // lining the labels up under the '|' marks.
                if (i % 10 == 0)
                {
                    // append the number divide approprietly by 10
                    ruleBuilder.Append(i / 10);
                }
                else
                {
                    ruleBuilder.Append(' ');
                }
            }
            ruleBuilder.AppendLine();

            // Return the constructed rule as a string
            return ruleBuilder.ToString();
        }


        #endregion

        #region FileSystem
        public static string GetTempFile(string? filename = null, string? folder = null, FileExt? ext = null, bool appendRandomChars = false)
        {
            // Folder falls back first to the configured app temp dir and then, if that is null
            // too, to the system temp path.
            folder = folder ?? Configuration.app_temp_dir;
            // A random 4-character suffix is added only to caller-supplied names; for "report" the
            // name becomes "report-" plus four random characters. The non-short-circuit &
            // evaluates both operands, which has no side effects here.
            if (filename != null & appendRandomChars)
            {
                filename = filename + "-" + Crypto.RandomString(4);
            }
            // Without a name, Path.GetRandomFileName supplies one; ext is appended after either
            // form. Only the path is built; no file is created.
            filename = filename ?? Path.GetRandomFileName();
            if (ext != null)
            {
                filename += FileSystem.GetFromFileExt(ext.Value);
            }
            var file = Path.Combine(folder ?? Path.GetTempPath(), filename);
            return file;
        }
        /// <summary>
        /// The folder is resolved to the system temp path before calling GetTempFile, so the
        /// configured app temp dir is not used here unless passed explicitly; an existing file at
        /// the path is overwritten.
        /// </summary>
        public static string CreateTempFile(string text, string? filename = null, string? folder = null, FileExt? ext = null)
        {
            var file = GetTempFile(filename, folder: folder ?? Path.GetTempPath(), ext: ext);
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// Combine path segements or filename with separators. Detects the separator by default, or selects the separator provided.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="separator"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static string Combine(this string left, char separator, params string[] right)
        {
            // The separator actually used is detected from left first, then from the first right
            // segment containing one; only if none contains '\\' or '/' is the separator argument
            // used. Each segment is trimmed of that separator at both ends and rejoined, so
            // "a/".Combine("/b") gives "a/b".
            char detectedSeparator = DetectPathSeparator(left);

            // If left does not contain a separator, try detecting in right
            if (detectedSeparator == '\0' && right != null && right.Length > 0)
            {
                foreach (var segment in right)
                {
                    detectedSeparator = DetectPathSeparator(segment);
                    if (detectedSeparator != '\0') break;
                }
            }
            if (detectedSeparator == '\0')
                detectedSeparator = separator;

            // Combine and trim segments
            return new[] { left }.Concat(right).Select(x => x.Trim(detectedSeparator)).ToText(detectedSeparator.ToString());
        }

        // Overload for default directory separator
        public static string Combine(this string left, params string[] right)
        {
            // Supplies the platform separator only as a fallback; a separator found inside the
            // segments still takes precedence.
            return left.Combine(Path.DirectorySeparatorChar, right);
        }

        // Helper function to detect the path separator in a string
        private static char DetectPathSeparator(string path)
        {
            // '\0' serves as the "not found" sentinel; a backslash wins over a slash when a string
            // contains both.
            if (string.IsNullOrEmpty(path)) return '\0'; // Default to '\0' if no separator is found

            if (path.Contains('\\')) return '\\'; // Windows-style separator
            if (path.Contains('/')) return '/';  // Unix-style separator

            return '\0'; // No separator found
        }


        #endregion

        #region Files


        /// <summary>
        /// Overwrites the file and returns its path so the call can be chained.
        /// </summary>
        public static string WriteToFile(this string text, string filename)
        {
            System.IO.File.WriteAllText(filename, text);
            return filename;
        }

        /// <summary>
        /// Rewinds to position 0 so the whole stream is read regardless of where the writer left
        /// it. Disposing the StreamReader also disposes the MemoryStream, so ms cannot be used
        /// after this call; lines are read synchronously by blocking on ReadLineAsync.
        /// </summary>
        public static List<string> GetText(this MemoryStream ms)
        {
            List<string> result = new List<string>();
            ms.Position = 0;
            using (var sr = new StreamReader(ms))
            {
                for (; ; )
                {
                    var line = sr.ReadLineAsync().GetAwaiter().GetResult();
                    if (line == null)
                    {
                        break;
                    }
                    result.Add(line);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false only when skipIfIdentical is set and the texts match; otherwise it writes
        /// both texts to temp files and returns true without checking whether the external program
        /// started.
        /// </summary>
        public static bool CompareWithWinMerge(this string one, string two, bool skipIfIdentical = false)
        {
            if (skipIfIdentical && one == two)
                return false;
            if (Configuration.LogQueries)
            {
                Log.WriteToLines("Text A:", one);
                Log.WriteToLines("Text B:", two);
            }
            // File names use an "A_"/"B_" prefix plus a random integer with the log extension, so
            // repeated comparisons do not overwrite each other; the files are left in the temp
            // folder.
            var afile = FileSystem.CombineAndNormalize(
                Configuration.app_temp_dir,
                "A_" + ((Crypto.random.Next() + "").WithFileExt(FileExt.log))
            );
            File.WriteAllText(afile, one);

            var bfile = FileSystem.CombineAndNormalize(
                Configuration.app_temp_dir,
                "B_" + ((Crypto.random.Next() + "").WithFileExt(FileExt.log))
            );
            File.WriteAllText(bfile, two);

            // The diff program is expected under the 32-bit Program Files folder; the two temp
            // files are passed as its arguments in A, B order.
            var programs = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
            string winmergePath = Path.Combine(programs, "WinMerge", "WinMergeU.exe");

            ProcessUtils.StartProcess(winmergePath, new[] { afile, bfile });

            return true;
        }
        #endregion



        #region Line Operations
        /// <summary>
        /// Add new line at the end of the given string
        /// </summary>
        /// <param name="sep">Custom newline replacement, e.g. for typing in a textbox the ENTER key</param>
        /// <returns></returns>
        public static string BreakLineAtEnd(this string text, string sep = null)
        {
            // A null separator means CommonAPI.NEWLINE; passing "" appends nothing.
            // BreakLineAtBegin below mirrors this at the start.
            if (sep == null)
                sep = CommonAPI.NEWLINE;
            return text + sep;
        }

        /// <summary>
        /// Add new line at the beginning of the given string
        /// </summary>
        /// <param name="sep">Custom newline replacement, e.g. for typing in a textbox the ENTER key</param>
        ///
        /// <returns></returns>
        public static string BreakLineAtBegin(this string text, string sep = null)
        {
            if (sep == null)
                sep = CommonAPI.NEWLINE;
            return sep + text;
        }

        /// <summary>
        /// Lines are split on Environment.NewLine and AppendLine re-terminates every line,
        /// including the last, so the result always ends with a newline; "a", "b" with prefix "&gt;
        /// " become "&gt; a" and "&gt; b" on separate lines.
        /// </summary>
        public static string InsertPrefixToLines(this string text, string prefix)
        {
            string[] lines = text.SplitLines();
            StringBuilder result = new StringBuilder();
            foreach (var line in lines)
            {
                result.AppendLine(prefix + line);
            }
            return result.ToString();
        }

        /// <summary>
        /// With no separators, comma and period are used. Each occurrence gets a NEWLINE after it;
        /// then the text is split, trimmed, emptied lines removed and rejoined, so "a, b. c"
        /// becomes "a,", "b." and "c" on three lines, and "1.5" is broken after the point as well.
        /// </summary>
        public static string AddNewLines(this string text, params string[] sep)
        {
            if (sep == null || !sep.Any())
            {
                sep = new[] { ",", "." };
            }
            foreach (var s in sep)
            {
                text = text.Replace(s, s + CommonAPI.NEWLINE);
            }

            return text.Split(CommonAPI.NEWLINE, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToTextLines();
        }
        /// <summary>
        /// Turn a long single-line text into multiple lines, each lessk than maxcharacters
        /// </summary>
        /// <param name="maxcharacters"></param>
        /// <returns>a multiline string</returns>
        public static string BreakLongLines(this string text,
            int maxcharacters,
            string? breakcharacter = " ",
            int? maxBreaks = null,
            bool treatAsOne = false)
        {
            // treatAsOne counts characters across the whole text, ignoring word boundaries.
            // "abcdefg" with limit 3 and "|" gives "abc|def|g"; with maxBreaks 1 the loop inserts
            // one break before 'd', then copies the rest verbatim, giving "abc|defg".
            if (treatAsOne)
            {
                StringBuilder result = new StringBuilder();
                int currentLength = 0;
                int breaksInserted = 0;
                int processed = 0;

                foreach (char c in text)
                {
                    if ((currentLength >= maxcharacters) && (maxBreaks == null || breaksInserted < maxBreaks.Value))
                    {
                        result.Append(breakcharacter);
                        currentLength = 0;
                        breaksInserted++;
                    }

                    result.Append(c);
                    currentLength++;
                    processed++;

                    // Once the break budget is used up, the unprocessed tail is appended in one
                    // step and the loop exits, so no further characters are counted.
                    if ((maxBreaks != null) && (breaksInserted >= maxBreaks.Value))
                    {
                        result.Append(text.Substring(processed));
                        break;
                    }
                }
                return result.ToString();
            }
            else
            {
                // split the string using spaces as delimiter
                string[] splitted = Regex.Split(text, @"(\s+)");

                // Regex.Split with a capturing group keeps each whitespace run as its own element.
                // Only elements longer than maxcharacters are changed, via InsertCharacter:
                // "abcdefgh" with limit 3 and " " becomes "abc def gh". breaksInserted counts
                // changed words, not inserted characters, and is captured by the lambda.
                int breaksInserted = 0;
                return string.Join(" ", splitted.Select(x =>
                {
                    if (x.Length > maxcharacters && (maxBreaks == null || breaksInserted < maxBreaks.Value))
                    {
                        breaksInserted++;
                        return InsertCharacter(x, breakcharacter, maxcharacters);
                    }
                    else
                    {
                        return x; // return unchanged if it's short enough or we've reached the limit
                    }
                }));
            }
        }

        /// <summary>
        /// Helper method to wrap text into multiple lines with a maximum length for each line.
        /// </summary>
        /// <param name="text">The text to wrap.</param>
        /// <param name="lineLength">The maximum length for each line.</param>
        /// <returns>The wrapped text.</returns>
        public static string WrapText(this string text, int lineLength)
        {
            // Splits only on single spaces. A word starts a new line when the current length plus
            // the word and its trailing space exceed lineLength; words longer than lineLength stay
            // whole. "aa bb cc" with 6 gives "aa bb " then "cc": Trim only cleans the ends, so
            // inner lines keep their trailing space.
            StringBuilder wrappedText = new StringBuilder();
            string[] words = text.Split(' ');
            int lineIndex = 0;

            foreach (var word in words)
            {
                if (lineIndex + word.Length + 1 > lineLength)
                {
                    wrappedText.AppendLine();
                    wrappedText.Append(word);
                    wrappedText.Append(' ');
                    lineIndex = word.Length + 1;
                }
                else
                {
                    wrappedText.Append(word);
                    wrappedText.Append(' ');
                    lineIndex += word.Length + 1;
                }
            }
            return wrappedText.ToString().Trim();
        }

        /// <summary>
        /// Splits on Environment.NewLine and inserts a line break before every word whose index is
        /// a non-zero multiple of numberofwords; every word is followed by a space and every line,
        /// including the last, ends with a newline. numberofwords must be positive, since zero
        /// makes i % 0 throw DivideByZeroException.
        /// </summary>
        public static string SanitizeDialogMessage(string mess, int numberofwords = 15)
        {
            StringBuilder result = new StringBuilder();
            foreach (var line in mess.Split(new[] { Environment.NewLine }, StringSplitOptions.None))
            {
                var words = line.Split(' ');
                for (int i = 0; i < words.Length; i++)
                {
                    if (i != 0 && i % numberofwords == 0)
                    {
                        result.Append(Environment.NewLine);
                    }
                    result.Append(words[i] + " ");
                }
                result.Append(Environment.NewLine); // Preserve newlines
            }

            return result.ToString();
        }

        #endregion

        #region Extraction and Splitting
        public static string[] SplitByText(this string text, string separator, bool keep_sep_with_preceding = false, int? maxNumOfSplits = null)
        {
            string escapedSeparator = Regex.Escape(separator);
            // The capturing group makes Regex.Split keep each separator as its own element:
            // "a,b,c" with "," becomes ["a", ",", "b", ",", "c"]. The separator is escaped so it
            // is matched literally, and a one-second timeout bounds the split.
            List<string> words = Regex.Split(text, $"({escapedSeparator})", RegexOptions.None, TimeSpan.FromSeconds(1)).ToList();

            string? overflow = null;

            // Handle maxNumOfSplits by finding the start index of the nth match and splitting there
            if (maxNumOfSplits.HasValue && maxNumOfSplits.Value > 0)
            {
                // Create list of indexes where separator matches
                List<int> matchIndexes = words.Select((segment, index) => new { segment, index })
                                              .Where(x => x.segment == separator)
                                              .Select(x => x.index)
                                              .ToList();

                // Only when there are more separators than the limit: for "a,b,c" with limit 1 the
                // separator positions are [1, 3], the split point is element 1, overflow is "b,c"
                // and words keeps ["a"] (or ["a", ","] when keeping separators with the preceding
                // part).
                if (matchIndexes.Count > maxNumOfSplits.Value)
                {
                    // Get the index of the maxNumOfSplits-th match
                    int splitIndex = matchIndexes[maxNumOfSplits.Value - 1];

                    // Split into two parts: before the maxNumOfSplits-th match and the remainder
                    overflow = string.Join("", words.Skip(splitIndex + 1));
                    if (keep_sep_with_preceding)
                    {
                        words = words.Take(splitIndex + 1).ToList();
                    }
                    else
                    {
                        words = words.Take(splitIndex).ToList();
                    }
                }
            }

            // Handle keep_sep_with_preceding = false scenario
            List<string> beforeFirstSeparator = new List<string>();
            // Without keep mode, the text before the first separator is set aside as its own piece
            // and words restarts at the first separator element.
            if (!keep_sep_with_preceding)
            {
                // Split at the first separator
                beforeFirstSeparator = words.TakeWhile(x => x != separator).ToList();
                words = words.SkipWhile(x => x != separator).ToList();
            }

            // Zip the words with separator inclusion
            var zippedList = words.Zip(words.Skip(1), (current, next) => new { Current = current, Next = next });

            // Aggregate: pair subsequent values
            IEnumerable<string> result = zippedList.Select(x => x.Current + x.Next);

            // Combine the first part before the separator (if keep_sep_with_preceding = false) and the rest
            result = beforeFirstSeparator.Union(result);

            // Add the overflow to the result if needed
            if (overflow != null)
            {
                result = result.Concat(new[] { overflow });
            }

            return result.ToArray();
        }

        /// <summary>
        /// Splits only on the exact Environment.NewLine sequence, so on a platform whose newline is
        /// "\r\n" a bare "\n" does not start a new line; trimend removes trailing whitespace,
        /// including a leftover '\r', from each line.
        /// </summary>
        public static string[] SplitLines(this string text, StringSplitOptions opt = StringSplitOptions.None, bool trimend = false)
        {
            string[] lines = text.Split(new[] { Environment.NewLine }, opt);
            if (trimend)
            {
                lines = lines.Select(x => x.TrimEnd()).ToArray();
            }
            return lines;
        }

        /// <summary>
        /// Unlike string split, SplitWithSeparators keeps the split characters with the string that preceded the split characters. 
        /// </summary>
        /// <param name="input"></param>
        /// <param name="separators"></param>
        /// <returns></returns>
        public static string[] SplitWithSeparators(this string input, params char[] separators)
        {
            // A zero-width lookbehind splits at each position right after a separator, so the
            // separator stays on the preceding piece: "a,b;c" with ',' and ';' gives ["a,", "b;",
            // "c"], and a trailing separator yields a final "". At least one separator is needed,
            // since an empty character class is not a valid pattern.
            string pattern = "(?<=[" + string.Join("", Array.ConvertAll(separators, s => Regex.Escape(s.ToString()))) + "])";
            return Regex.Split(input, pattern);
        }


        // Splits the string into tokens at whitespace
        internal static string[] SplitTokens(string text)
        {
            // Split() with no arguments breaks on every whitespace character, so consecutive
            // spaces produce empty tokens.
            return text.Split();
        }


        public static (int, string, string) GetWordPartBeforePosition(string sentence, int position)
        {
            // Returns default, (0, null, null), when position is at the start, beyond the end, or
            // directly after whitespace, so callers must check for null strings.
            if (position <= 0 || position > sentence.Length || Char.IsWhiteSpace(sentence[position - 1]))
            {
                return default;
            }

            // Find the end boundary of the word
            int endBoundary = position;
            while (endBoundary < sentence.Length && !Char.IsWhiteSpace(sentence[endBoundary]))
            {
                endBoundary++;
            }

            // Find the start boundary of the word
            int startBoundary = position;
            while (startBoundary > 0 && !Char.IsWhiteSpace(sentence[startBoundary - 1]))
            {
                startBoundary--;
            }

            // Extract the word part before the input position
            string wordPartBefore = sentence.Substring(startBoundary, position - startBoundary);
            string wordPart = sentence.Substring(startBoundary, endBoundary - startBoundary);

            // For "hello world" at position 8 the end boundary runs to 11 and the start back to 6,
            // returning (6, "wo", "world"): the part typed so far and the whole word.
            return (startBoundary, wordPartBefore, wordPart);
        }
        /// finds word boundary when (isMovingForward)=true, else back in time
        /// <returns> startboundary index, word part before input, rest of word</returns>
        public static (int, string, string) GetWordPartBeforePosition2(string sentence, int position, bool isMovingForward)
        {
            int boundaryIndex = 0;
            // Forward mode scans from position over a run of whitespace, or else over a run of
            // non-whitespace; "ab cd" at 0 gives (2, "ab", "cd") and at 2 gives (3, " ", "cd").
            // The remainder is TrimStart-ed and becomes "" when the scan reaches the end.
            if (isMovingForward)
            {
                boundaryIndex = position;
                if (position < sentence.Length)
                {
                    if (Char.IsWhiteSpace(sentence[boundaryIndex]))
                    {
                        while (boundaryIndex < sentence.Length && char.IsWhiteSpace(sentence[boundaryIndex]))
                        {
                            boundaryIndex++;
                        }
                    }
                    else
                    {
                        for (; boundaryIndex < sentence.Length; boundaryIndex++)
                        {
                            if (Char.IsWhiteSpace(sentence[boundaryIndex]))
                            {
                                break;
                            }
                        }
                    }
                }
                if (boundaryIndex == sentence.Length)
                {
                    return (boundaryIndex, sentence.Substring(position), string.Empty);
                }
                else
                {
                    return (boundaryIndex, sentence.Substring(position, boundaryIndex - position), sentence.Substring(boundaryIndex).TrimStart());
                }
            }
            else if (position > 0 && Char.IsWhiteSpace(sentence[position - 1]))
            {
                // Backward mode after whitespace skips that whitespace to the previous word's end:
                // "ab  cd" at 4 gives (2, "ab", "  "); if only whitespace precedes position, the
                // result is (0, "", text up to position).
                for (int i = position - 2; i >= 0; i--)
                {
                    if (!Char.IsWhiteSpace(sentence[i]))
                    {
                        return (i + 1, sentence.Substring(0, i + 1), sentence.Substring(i + 1, position - i - 1));
                    }
                }
                return (0, string.Empty, sentence.Substring(0, position));
            }
            else
            {
                // Backward mode inside a word finds the word start: "ab cd" at 5 gives (3, "ab ",
                // "cd"); position 0 returns (0, "", "").
                for (int i = position - 1; i >= 0; i--)
                {
                    if (Char.IsWhiteSpace(sentence[i]))
                    {
                        return (i + 1, sentence.Substring(0, i + 1), sentence.Substring(i + 1, position - i - 1));
                    }
                }
                return (0, string.Empty, sentence.Substring(0, position));
            }
        }


        /// <summary>
        /// Keeps the trailing run of non-letter characters, not just digits: "Item-42" gives "-42"
        /// and "ab" gives "".
        /// </summary>
        public static string KeepOnlyEndingNumbers(string s)
        {
            string v = new string(s.Reverse().TakeWhile(c => !Char.IsLetter(c)).Reverse().ToArray());
            return v;
        }
        #endregion


        #region Shift operator
        /// <summary>
        /// Splits at num into head and tail; "abcdef" with 2 gives ("ab", "cdef"). num must be
        /// between 0 and the length, otherwise Substring throws ArgumentOutOfRangeException.
        /// </summary>
        public static (string, string) Shift(this string text, int num)
        {
            var head = text.Substring(0, num);
            var tail = text.Substring(num);
            return (head, tail);
        }
        #endregion

        #region FromatString

        /// <summary>
        /// Complement of string.Format()
        /// 
        /// Extracts the values from a message generated with format
        /// 
        /// var format_extractvalues_example = ExtractValues("Message format {0} and {1} and {2} and {3} ??". "extracted_value_1", "extracted_value_2", "extracted_value_3", "extracted_value_4");
        /// 
        /// The result will be format_extractvalues_example = {"extracted_value_1","extracted_value_2","extracted_value_3","extracted_value_4"}%
        /// 
        /// </summary>
        /// <param name="format">the message text with a provided format</param>
        /// <param name="input">the message text generated with such format</param>
        /// <returns></returns>
        public static string[] ExtractValues(string format, string input)
        {
            // The format is escaped so literal text matches exactly, the escaped '{' is restored,
            // and each {n} becomes a lazy (.*?) group anchored with ^ and $. Values come back in
            // the order the placeholders appear, not by their index: "x={0}, y={1}" against "x=3,
            // y=4" gives ["3", "4"].
            string pattern = Regex.Escape(format)
                .Replace("\\{", "{").Replace("\\}", "}");

            // This regex handles integers as placeholders {0}, {1}, etc.
            pattern = Regex.Replace(pattern, @"\{(\d+)\}", "(.*?)");

            var match = Regex.Match(input, "^" + pattern + "$");
            if (match.Success)
            {
                // Read out the grouped values and return them
                List<string> values = new List<string>();
                for (int i = 1; i < match.Groups.Count; i++)
                {
                    values.Add(match.Groups[i].Value);
                }
                return values.ToArray();
            }
            else
            {
                throw new ArgumentException("Input string does not match the format.");
            }
        }


        public static string ExtractSubStringAfterText(string initialtext, string searchText)
        {
            // Uses the first occurrence with the culture-sensitive string IndexOf; an empty
            // searchText is found at 0 and returns the whole text, and a missing one returns "".
            int index = initialtext.IndexOf(searchText);

            if (index != -1)
            {
                int charsSearched = index + searchText.Length;
                return initialtext.Substring(charsSearched);
            }
            return string.Empty; // searchText not found
        }

        /// <summary>
        /// Either '\r' or '\n' ends the first line, so both "\r\n" and bare "\n" endings are
        /// handled by GetFirstLine.
        /// </summary>
        private static char[] newlineChars = new char[] { '\r', '\n' };
        public static string GetFirstLine(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            int newlineIndex = text.IndexOfAny(newlineChars);
            if (newlineIndex == -1)
            {
                // No newline found
                return text;
            }

            return text.Substring(0, newlineIndex); // Length of text up to the break
        }
        #endregion

        #region decimal

        /// <summary>
        /// Every occurrence of ignore is removed before splitting, which also strips minus signs,
        /// so "-3" parses as 3. Unparsable pieces are skipped, so positions can shift, and zero
        /// becomes null: "1.5/0/-/x/2" gives [1.5, null, 2]. NumberStyles.Any with the English
        /// culture accepts "1,000" as 1000.
        /// </summary>
        public static decimal?[] ParseDecimalValues(string text, string ignore = "-", char separator = '/')
        {
            List<decimal?> result = new List<decimal?>();
            text = text.Replace(ignore, "");
            string[] numberStrings = text.Split(separator);

            foreach (var numberString in numberStrings)
            {
                if (decimal.TryParse(numberString, NumberStyles.Any, Configuration.english_culture, out decimal parsedNumber))
                {
                    result.Add(parsedNumber != 0 ? parsedNumber : (decimal?)null);
                }
            }
            return result.ToArray();
        }
        #endregion

        #region newline

        /// <summary>
        /// Matches both "\r\n" and "\n" as one line ending each; the five-second timeout bounds
        /// each match operation.
        /// </summary>
        private static readonly Regex LineEndingRegex = new Regex(@"\r?\n", RegexOptions.Compiled | RegexOptions.Multiline, TimeSpan.FromSeconds(5));
        /// <summary>
        /// Any word, letter or number character counts; IsInternalLineEnding requires one on each
        /// side of a line ending.
        /// </summary>
        private static readonly Regex AlphanumericRegex = new Regex(@"[\w\p{L}\p{N}]", RegexOptions.Compiled, TimeSpan.FromSeconds(5));


        /// <summary>
        /// Only line endings that are internal get replaced, so leading and trailing ones survive:
        /// "\na\r\nb\n" with " " becomes "\na b\n".
        /// </summary>
        public static string ReplaceInternalLineEndings(this string source, string replaceWithText)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (replaceWithText == null) throw new ArgumentNullException("replaceWithText");
            return LineEndingRegex.Replace(source, match =>
            {
                return IsInternalLineEnding(source, match) ? replaceWithText : match.Value;
            });
        }

        /// <summary>
        /// The text is placed after each internal line ending, which indents continuation lines:
        /// "a\nb" with "  " gives "a\n  b".
        /// </summary>
        public static string AppendAfterInternalLineEndings(this string source, string appendText)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (appendText == null) throw new ArgumentNullException("appendText");
            return LineEndingRegex.Replace(source, match =>
            {
                return IsInternalLineEnding(source, match) ? match.Value + appendText : match.Value;
            });
        }

        /// <summary>
        /// Counts matches of LineEndingRegex that pass IsInternalLineEnding; "a\nb\nc" gives 2 and
        /// "a\n" gives 0. HasInternalLineEndings below stops at the first one.
        /// </summary>
        public static int CountInternalLineEndings(this string source)
        {
            if (source == null) throw new ArgumentNullException("source");
            MatchCollection matches = LineEndingRegex.Matches(source);
            int count = 0;
            foreach (Match match in matches)
            {
                if (IsInternalLineEnding(source, match)) count++;
            }
            return count;
        }

        public static bool HasInternalLineEndings(this string source)
        {
            if (source == null) throw new ArgumentNullException("source");
            MatchCollection matches = LineEndingRegex.Matches(source);
            foreach (Match match in matches)
            {
                if (IsInternalLineEnding(source, match)) return true;
            }
            return false;
        }



        /// <summary>
        /// A line ending is internal when it is neither at the start nor at the end and there is a
        /// word character anywhere before it and anywhere after it, not necessarily adjacent: in
        /// "a\n\nb" both endings are internal.
        /// </summary>
        private static bool IsInternalLineEnding(string source, Match match)
        {
            int start = match.Index;
            int end = start + match.Length;

            // If it's the first line ending, it's not internal
            if (start == 0) return false;

            // If it's the last line ending, it's not internal
            if (end >= source.Length) return false;

            // Check for alphanumeric characters around the line ending
            string before = source.Substring(0, start);
            if (!AlphanumericRegex.IsMatch(before)) return false;

            string after = source.Substring(end);
            if (!AlphanumericRegex.IsMatch(after)) return false;

            // If none of the conditions for being on the outer border are met, it's an internal line ending
            return true;
        }
        #endregion





        #region Regex
        /// <summary>
        /// Returns the number of placeholders, not a flag; "{0} {0}" counts 2.
        /// </summary>
        public static int HasPlaceholders(this string input)
        {
            return GetPlaceholders(input).Count;
        }

        /// <summary>
        /// Counts {n} and {n:format} placeholders but not escaped "{{0}}"; alignment forms like
        /// "{0,5}" do not match because only digits and an optional ':' part are allowed after the
        /// brace. The pattern is compiled per call.
        /// </summary>
        private static MatchCollection GetPlaceholders(this string input)
        {
            // The first part ensures we're not dealing with escaped braces.
            // The placeholder matching part doesn't include additional braces because those
            // are either escaped or not part of standard placeholders we're looking to count.
            string pattern = @"(?<!\{)\{(?:\{\{)*((?<index>\d+)(?::.*?)?)\}(?:\}\})*(?!\})";
            return Regex.Matches(input, pattern);
        }

        #endregion

        #region IndexOf family
        public static int IndexOfNoCase(this string source, string value, bool casesensitive = false)
        {
            // A null source or value yields -1 instead of throwing; matching is ordinal, ignoring
            // case unless casesensitive.
            if (source == null) return -1;
            if (value == null) return -1;
            return source.IndexOf(value, casesensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The position of the first item equal to value (ignoring case unless casesensitive), or -1.
        /// </summary>
        public static int IndexOfNoCase(this IEnumerable<string> source, string value, bool casesensitive = false)
        {
            // string.Equals handles nulls, so a null value matches the first null item; a null
            // sequence returns -1.
            if (source == null) return -1;
            int i = 0;
            foreach (var item in source)
            {
                if (string.Equals(item, value, casesensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase)) return i;
                i++;
            }
            return -1;
        }

        public static bool ContainsNoCase(this string one, string two, bool casesensible = false)
        {
            // Both strings must be non-null: a null one throws NullReferenceException and a null
            // two makes string.Contains throw ArgumentNullException, which also applies to
            // TagContains.
            return one.Contains(two, casesensible ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }

        public static bool EqNoCase(this string one, string two, bool casesensible = false)
        {
            // Handle the case where both are null
            if (ReferenceEquals(one, two))
                return true;

            // Handle the case where either is null
            if (one == null || two == null)
                return false;

            return casesensible
                ? one.Equals(two, StringComparison.Ordinal)
                : one.Equals(two, StringComparison.OrdinalIgnoreCase);
        }



        /// <summary>
        /// These return false when either string is null rather than throwing; the ordinal
        /// comparison ignores case unless casesensible is set.
        /// </summary>
        public static bool EndsWithNoCase(this string one, string two, bool casesensible = false) =>
            one != null && two != null && one.EndsWith(two, casesensible ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);

        public static bool StartsWithNoCase(this string one, string two, bool casesensible = false) =>
            one != null && two != null && one.StartsWith(two, casesensible ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);



        /// <summary>
        /// Matches the end of the text against the given string -- current version does not check whether it is a whole word.
        /// </summary>
        /// <param name="text">text to check</param>
        /// <param name="searchTrailing">text to check against</param>
        /// <param name="considerWhitespace">if string contains trailing whitespace, consider it valid</param>
        /// <param name="considerMarkup">if string contains spectre markup [bold], etc, consider it valid</param>
        /// <returns></returns>
        public static bool EndsWithText(this string text, string searchTrailing, bool considerWhitespace = true, bool considerMarkup = true)
        {
            // Markup is stripped before trailing whitespace is trimmed, and the final check
            // ignores case; "Done.  " ends with "." because the spaces are trimmed first. A null
            // searchTrailing gives false.
            if (text == null)
                return false;
            if (considerMarkup)
                text = text.RemoveMarkup();
            if (considerWhitespace)
                text = text.TrimEnd();
            return text.EndsWithNoCase(searchTrailing);
        }

        /// <summary>
        /// Count occurances of a substring in a string
        /// </summary>
        /// <param name="input"></param>
        /// <param name="searchText"></param>
        /// <returns></returns>
        public static int CountOccurrences(this string input, string searchText) => input.FindOccurrences(searchText).Length;

        /// <summary>
        /// Count occurances of a substring in a string
        /// </summary>
        /// <param name="input"></param>
        /// <param name="searchText"></param>
        /// <returns></returns>
        public static (int num, int index)[] FindOccurrences(this string input, string searchText, StringComparison option= StringComparison.OrdinalIgnoreCase)
        {
            // Matches do not overlap because each search resumes after the previous match: "aaaa"
            // with "aa" gives (1, 0) and (2, 2). The default comparison ignores case, so
            // CountOccurrences also does. Each tuple holds the 1-based occurrence number and its
            // index.
            List<(int,int)> matches = new List<(int, int)>();
            int count = 0, index = input.IndexOf(searchText, option);
            while (index != -1)
            {
                count++;
                matches.Add((count,index));
                index = input.IndexOf(searchText, index + searchText.Length, option); // Look for next occurrence
            }
            return matches.ToArray(); // Return all occurrences
        }

        /// <summary>
        /// Count words in a string
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static int CountWords(this string input) => input.CountOccurrences(" ") + 1;


        public static string LineContains(string text, string s)
        {
            // s is inserted into the pattern unescaped, so it is treated as a regex. Since '.'
            // does not match '\n', the group is the whole line around the first match, including
            // any '\r' before the line break; "a\nfoo bar\nb" with "bar" gives "foo bar". No match
            // returns null.
            Match m = Regex.Match(text, @"(.*" + s + ".*)");
            if (m.Success)
                return m.Groups[1].Value;
            return null;
        }


        /// <summary>
        /// get the index of the string that contains that character
        /// </summary>
        /// <param name="text"></param>
        /// <param name="character"></param>
        /// <returns></returns>
        public static int IndexOfStringContaining(this IEnumerable<string> stringArray, string targetCharacter)
        {
            // Returns the index of the first element containing the text (ordinal comparison) or
            // -1 if none does; a null element reached before a match throws.
            return stringArray
                .Select((str, index) => new { String = str, Index = index })
                .FirstOrDefault(item => item.String.Contains(targetCharacter))?.Index ?? -1;
        }



        /// <summary>
        /// The two bracket characters are each preceded by a backslash in the pattern, so
        /// punctuation brackets match literally; between is raw regex. The default lazy group stops
        /// at the first closing bracket: "(a(b)c)" yields one match "(a(b)" with group "a(b". No
        /// match returns null, not an empty array.
        /// </summary>
        public static Match[] MatchesInBrackets(this string text, (char, char)? bracketchar = null, string between = null)
        {
            char opening_key;
            char closing_key;
            var bchar = bracketchar ?? ('(', ')');
            opening_key = bchar.Item1;
            closing_key = bchar.Item2;

            between = between ?? @"(.*?)";
            string pattern = $@"\{opening_key}{between}\{closing_key}";
            var matches = Regex.Matches(text, pattern).Cast<Match>();
            if (matches.Any())
                return matches.ToArray();
            return null;
        }

        public static Match[] MatchesInCurlyBrackets(string text) => MatchesInBrackets(text, ('{', '}'));

        #endregion

        #region Tag
        internal static string? TextBetween(string? text, char c)
        {
            // The match always starts at a single quote; the group captures characters up to the
            // next quote or the c character. "say 'hi' now" with '\'' gives "hi", and "'abcxd'"
            // with 'x' gives "abc"; no quote returns null.
            Match m = Regex.Match(text, @"'([^" + c + @"']*)");
            if (m.Success)
                return m.Groups[1].Value;
            return null;
        }

        public static bool TagContains(object? tag, string? textToFind)
        {
            // Only string tags are searched; any other tag type, including null, returns false.
            if (tag is string s)
                return s.ContainsNoCase(textToFind);
            return false;
        }
        public static bool TagStartsWith(object? tag, string? textToFind)
        {
            if (tag is string s)
                return s.StartsWithNoCase(textToFind);
            return false;
        }


        #endregion

        #region IsXXXX
        /// <summary>
        /// Checks if a string is empty (including whitespace or newlines), null or DBNull
        /// </summary>
        /// <param name="value"></param>
        /// <returns>true or false</returns>
        public static bool IsEmpty([NotNullWhen(returnValue: false)] this string? value) => value == null || string.IsNullOrWhiteSpace(value);

        /// <summary>
        /// Checks if a string is NOT empty (including whitespace or newlines), null or DBNull
        /// </summary>
        /// <param name="value"></param>
        /// <returns>true or false</returns>
        public static bool IsNotEmpty([NotNullWhen(returnValue: false)] this string? value) => !value.IsEmpty();

        /// <summary>
        /// Returns null if a string is empty, otherwise the string itself
        /// </summary>
        /// <param name="value">the string to check</param>
        /// <param name="nullifempty">if true return null, otherwise</param>
        /// <returns>string or null</returns>
        public static string? IfNotEmpty([NotNullWhen(returnValue: false)] this string? value, bool nullifempty = true) => value.IsNotEmpty() ? value : nullifempty ? null : string.Empty;

        /// <summary>
        /// Whitespace-only strings count as empty, so "  " returns defaultValue.
        /// </summary>
        public static string? IfNullOrEmpty(this string? value, string? defaultValue) => value.IsEmpty() ? defaultValue : value;


        /// <summary>
        /// DBNull.Value is a singleton, so the reference comparison is enough to detect it.
        /// </summary>
        public static bool IsNullOrDBNull(this object? obj) => obj == null || obj == DBNull.Value;



        public static bool IsUnsignedInteger(string text)
        {
            // True when the text contains no character outside 0 to 9, so "" returns true and "-1"
            // or "1.0" return false; no range check is done.
            Regex regex = new Regex("[^0-9]");
            return !regex.IsMatch(text);
        }

        /// <summary>
        /// message must be non-null, since Contains is called on it directly.
        /// </summary>
        internal static bool IsMultiLine(this string? message) => message.Contains(CommonAPI.NEWLINE);


        /// <summary>
        ///     Check if the text is exception stack trace using a rule
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool IsExceptionStackTrace(string text)
        {
            // Any occurrence of " at " counts, so ordinary prose such as "look at this" also
            // returns true.
            return text.Contains(" at ");
        }
        #endregion
        #region validate FormatString
        public static bool IsValidFormatString(string? formatString, string[]? formatArgs)
        {
            // Only FormatException is caught; a null formatString makes string.Format throw
            // ArgumentNullException, which propagates. F guards against that by checking fmt for
            // null first.
            try
            {
                string yourString = string.Format(formatString, formatArgs);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }
        #endregion

        public static int CalculateLevenshteinDistance(string s1, string s2)
        {
            // Standard edit-distance table of size (len1 + 1) x (len2 + 1); row and column 0 hold
            // the cost of deleting or inserting every character so far.
            var distanceMatrix = new int[s1.Length + 1, s2.Length + 1];

            for (var i = 0; i <= s1.Length; distanceMatrix[i, 0] = i++) ;
            for (var j = 0; j <= s2.Length; distanceMatrix[0, j] = j++) ;

            for (var i = 1; i <= s1.Length; i++)
            {
                for (var j = 1; j <= s2.Length; j++)
                {
                    // Each cell takes the cheapest of deletion, insertion or substitution (free
                    // when the characters match); "kitten" versus "sitting" ends at 3 in the
                    // bottom-right cell.
                    var cost = (s2[j - 1] == s1[i - 1]) ? 0 : 1;
                    distanceMatrix[i, j] = Math.Min(
                        Math.Min(distanceMatrix[i - 1, j] + 1, distanceMatrix[i, j - 1] + 1),
                        distanceMatrix[i - 1, j - 1] + cost);
                }
            }

            return distanceMatrix[s1.Length, s2.Length];
        }

        public static List<(string, double)> FindSimilarCommands(string input, IEnumerable<string> list, double threshold = 0.3, int takeBest = 3)
        {
            var similarCommands = new List<(string, double)>();

            foreach (var cmd in list)
            {
                int dist1 = CalculateLevenshteinDistance(input.ToLower(), cmd.ToLower()); // Levenshtein distance
                int dist2 = CalculateLevenshteinDistance(input.ToLower(), cmd.ToLower());

                var distance = Math.Min(dist1, dist2);

                // Similarity is 1 minus distance over the longer length: "stat" against "start"
                // has distance 1 and length 5, giving 0.8. Two empty strings give 0/0 = NaN, which
                // never passes the threshold.
                int maxLen = Math.Max(input.Length, cmd.Length);
                var similarity = 1.0 - ((double)distance / maxLen);  // Computing percentage of similarity

                // Only candidates strictly above threshold are kept; they are then ordered best
                // first and cut to takeBest entries.
                if (similarity > threshold)
                    similarCommands.Add((cmd, similarity));
            }
            var sorted = similarCommands.OrderByDescending(x => x.Item2).Take(takeBest).ToList();

            return sorted;
        }



        #region CanonicalizationJSon




        /// <summary>
        /// Canonicalization with named argument to indicate indentation
        /// </summary>
        /// <param name="jsontext"></param>
        /// <param name="apply_indentation"></param>
        /// <param name="testdiff"></param>
        /// <returns></returns>
        public static Result<string> CanonicalizeJsonText(this string jsontext, bool apply_indentation = true, bool testdiff = false)
        {
            // Any exception, from parsing, indentation or the diff step, ends up as an error
            // message in res rather than propagating; if it happens in the diff step, Object is
            // already set.
            var res = new Result<string>();
            try
            {
                // This work without newtonsoft
                var co = new JsonCanonicalizer(jsontext);
                var cr = co.GetEncodedString();

                // Indentation re-parses the canonical text with Newtonsoft and re-serializes it
                // indented, so it runs only after canonicalization has succeeded.
                if (apply_indentation)
                {
                    cr = JsonIndentationFormatting(cr);
                }

                res.Object = cr;

                // Both sides are indented alike, then split into lines, trimmed, stripped of
                // trailing commas, short lines (5 characters or fewer) dropped and sorted, so
                // member order and bracket lines do not matter; the external diff opens only when
                // these line sets differ.
                if (testdiff || Configuration.LogDiffWinmerge)
                {
                    string indentedOriginal = apply_indentation ? JsonIndentationFormatting(jsontext) : jsontext;
                    // This will be useful for a bit to see if we can consistently reproduce the same output
                    string originalsorted = SortLinesForCompare(indentedOriginal, new char[] { ',' }, 5);
                    string cosorted = SortLinesForCompare(cr, new char[] { ',' }, 5);
                    if (originalsorted != cosorted)
                    {
                        TextUtils.CompareWithWinMerge(originalsorted, cosorted);
                    }
                }
            }
            catch (Exception e)
            {
                res.AddError(e.Message);
            }
            return res;
        }

        public static string CanonicalizeObjectOrDefault(object obj, bool apply_identation, bool isTest)
        {
            var res = CanonicalizeObjectToJson(obj, apply_identation, isTest);
            // Falls back to plain Newtonsoft serialization whenever the result does not report
            // Finished or carries no text, so this method always returns some JSON.
            if (!res.Finished || res.Object == null)
                return JsonConvert.SerializeObject(obj);
            return res.Object;
        }


        /// <summary>
        /// Serialize and canonicalize object, compare with original (trimmed by null and default values), indent it
        /// Convenience method to join SerializeObject with CanonicalizeJsonText
        /// </summary>
        /// <param name="obj">the object to be serialized, null and default properties</param>
        /// <param name="apply_indentation">apply identation</param>
        /// <param name="testdiff">if diferrent showoriginal and identedjsontext in WinMerge</param>
        /// <returns></returns>
        public static Result<string> CanonicalizeObjectToJson(object obj, bool apply_indentation = true, bool testdiff = false)
        {
            // Serializes with Newtonsoft's default settings before canonicalizing, so nulls and
            // defaults are included unless attributes on the type say otherwise.
            var jsontext = JsonConvert.SerializeObject(obj);
            return jsontext.CanonicalizeJsonText(apply_indentation, testdiff);
        }


        public static Result<MessageTransformation?> CanonicalizeText(string text, bool apply_indentation, TextFormatEnum? f)
        {
            var res = new Result<MessageTransformation?>();
            MessageTransformation? mt = null;
            // When no format is given it is detected; GetFormatType never returns null, but its
            // Format stays null when neither JSON nor XML parses, which lands in the "Unknown
            // format" branch.
            f = f ?? GetFormatType(text)?.Format;
            if (f == TextFormatEnum.JSON)
            {
                var cjres = text.CanonicalizeJsonText(apply_indentation);
                // The inner result is merged into res, and a transformation is built only when the
                // merged result reports Finished; Reason is set only when the canonical text
                // differs from the input.
                if (res.CheckAndMerge(cjres).Finished)
                {
                    mt = new MessageTransformation() { Message = cjres.Object };
                    if (text != mt.Message)
                        mt.Reason = TransformationReason.CanonicalizationJSon;
                    mt.Format = f.Value;
                }
            }
            else if (f == TextFormatEnum.XML)
            {
                var cxmlres = CanonicalizeXMLText(text, apply_indentation);
                if (res.CheckAndMerge(cxmlres).Finished)
                {
                    mt = new MessageTransformation() { Message = cxmlres.Object };
                    if (text != mt.Message)
                        mt.Reason = TransformationReason.CanonicalizationXML;
                    mt.Format = f.Value;
                }
            }
            else
            {
                res.AddError("Unknown format");
            }
            res.Object = mt;
            return res;
        }




        public static SerializationInfo GetFormatType(this string text, TextFormatEnum? format = null)
        {
            // The assignments inside the conditions record each attempt's Result; XML is only
            // tried when JSON is not accepted.
            Result<object?> r1 = null;
            Result<XmlDocument?> d = null;

            var res = new SerializationInfo(text);
            // JSON is tried first, so text like "42" or "true" counts as JSON because Newtonsoft
            // parses bare values; logging of the failed attempt is suppressed.
            if ((format == null || format == TextFormatEnum.JSON) &&
                    (r1 = TextUtils.TryJsonDeserializeObject(text, logStrategy: LogStrategies.Ignore)) != null &&
                    r1.Finished)
            {
                res.Format = TextFormatEnum.JSON;
                res.DeserializedObject = r1.Object;
            }
            else if ((format == null || format == TextFormatEnum.XML) &&
                (d = XML.TryLoadXML(text, LogStrategies.Ignore)) != null &&
                d.Finished)
            {
                res.Format = TextFormatEnum.XML;
                res.DeserializedObject = d.Object;
            }
            return res;
        }
        #endregion

        #region Canonicalization

        /// <summary>
        /// Applies Canonicalization to XML text
        /// </summary>
        /// <param name="xmltext"></param>
        /// <param name="testdiff"></param>
        /// <returns></returns>
        public static Result<string> CanonicalizeXMLText(this string xmltext, bool apply_indentation = true, bool testdiff = false)
        {
            var res = new Result<string>();
            try
            {
                string? canonicalized = null;

                XmlDocument xmlDoc = new XmlDocument();
                // Malformed XML throws from LoadXml and is turned into an error message by the
                // catch below.
                xmlDoc.LoadXml(xmltext);

                var outres = CanonicalizeXMLDocument(xmlDoc, apply_indentation);
                res.Merge(outres);
                res.Object = outres.Object;
                canonicalized = outres.Object;

                // In diff mode the raw input and canonical output are first compared directly,
                // then their sorted line sets are compared, which can open the external diff
                // twice.
                if (testdiff || Configuration.LogDiffWinmerge)
                {
                    string indentedOriginal = xmltext;
                    xmltext.CompareWithWinMerge(canonicalized);
                    string originalsorted = SortLinesForCompare(indentedOriginal, new char[] { ',' }, 5);
                    string cosorted = SortLinesForCompare(canonicalized, new char[] { ',' }, 5);
                    if (originalsorted != cosorted)
                    {
                        TextUtils.CompareWithWinMerge(originalsorted, cosorted);
                    }
                }
            }
            catch (Exception e)
            {
                res.AddError(e.Message);
            }
            return res;
        }


        public static Result<string> CanonicalizeXMLDocument(XmlDocument xmlDoc, bool apply_indentation)
        {
            var result = new Result<string>();
            // XmlDsigC14NTransform created with its default constructor produces Canonical XML 1.0
            // without comments, so comments are dropped and attributes and namespaces are put in
            // canonical order.
            System.Security.Cryptography.Xml.XmlDsigC14NTransform xmlDsigC14NTransform = new System.Security.Cryptography.Xml.XmlDsigC14NTransform();

            xmlDsigC14NTransform.LoadInput(xmlDoc);

            using (Stream s1 = (Stream)xmlDsigC14NTransform.GetOutput(typeof(Stream)))
            {
                // The transform emits UTF-8, which StreamReader reads by default; the stream is
                // disposed by the using block after reading.
                var sr = new StreamReader(s1);
                var canonicalized = sr.ReadToEnd();

                if (apply_indentation)
                {
                    canonicalized = XML.FormatXml(canonicalized);
                }
                result.Object = canonicalized;
            }

            return result;
        }
        public static string JsonIndentationFormatting(string jsontext)
        {
            // Round-trips through Newtonsoft's object model to re-indent; invalid JSON throws,
            // which callers catch.
            var o = JsonConvert.DeserializeObject(jsontext);
            var indentedjson = JsonConvert.SerializeObject(o, Newtonsoft.Json.Formatting.Indented);
            return indentedjson;
        }
        #endregion

        #region Newtonsoft json helpers




        /// <summary>
        /// Serializes the object with quote char and indentation if wanted
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="indent"></param>
        /// <param name="quotechar"></param>
        /// <returns></returns>
        public static string SerializeObjectToJson(object obj, bool indented = false, char quotechar = '"')
        {
            // Uses a new JsonSerializer configured only by the writer, so QuoteChar can switch
            // output to single quotes, e.g. {'a':1}, and indentation is optional.
            StringBuilder sb = new StringBuilder();
            using (StringWriter sw = new StringWriter(sb))
            using (JsonTextWriter jw = new JsonTextWriter(sw))
            {
                jw.QuoteChar = quotechar;
                jw.Formatting = indented ? Newtonsoft.Json.Formatting.Indented : Newtonsoft.Json.Formatting.None;
                JsonSerializer ser = new JsonSerializer();
                ser.Serialize(jw, obj);
            }
            return sb.ToString();
        }

        public static Result<object?> TryJsonDeserializeObject(string text, JsonSettings? settings = null, LogStrategies logStrategy = LogStrategies.Ignore)
        {
            // The log strategy is handed to the Result; any deserialization exception is stored in
            // it and Object stays null.
            var res = new Result<object?>(logStrategy);
            try
            {
                // A null settings argument passes null, so Newtonsoft's default settings apply.
                res.Object = JsonConvert.DeserializeObject(text, settings?.Get());
            }
            catch (Exception ex)
            {
                res.AddException(ex);
            }
            return res;
        }

        /// <summary>
        /// Newtonsoft json TryParse pattern
        /// Accepts full [] array
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="text"></param>
        /// <param name="result"></param>
        /// <param name="logexc"></param>
        /// <returns></returns>
        public static bool TryParseJson<T>(this string? text, out T? result, bool logexc = true)
        {

            // The Error callback marks each error as handled so deserialization keeps going, and
            // clears the captured success flag. MissingMemberHandling.Error makes any JSON
            // property without a matching member count as a failure, so result may be partly
            // filled even when false is returned.
            bool success = true;
            var settings = new JsonSettings(new JsonSerializerSettings()
            {
                Error = (sender, args) =>
                {
                    success = false;
                    args.ErrorContext.Handled = true;
                    if (logexc)
                        Log.Exc(args.ErrorContext.Error);
                },
                MissingMemberHandling = MissingMemberHandling.Error

            });
            result = JsonConvert.DeserializeObject<T>(text, settings?.Get());
            return success;
        }

        public static string ToSimpleString(object x)
        {
            // x must serialize to a JSON object; each entry becomes "Key:Value" and entries are
            // joined with ", ".
            var jo = Newtonsoft.Json.Linq.JObject.FromObject(x);
            Dict? values = jo.ToObject<Dict>();

            return values.Select(c => $"{(c.Key != null ? $"{c.Key}:{c.Value}" : "")}").ToText(", ");
        }


        public static Result<string> EnsureValidJson(this string input, bool bypass = false)
        {
            Result<string> res = new Result<string>();
            // With bypass the input is returned unchecked; otherwise the whole input must already
            // parse as JSON.
            if (bypass)
            {
                res.Object = input;
                return res;
            }

            try
            {
                var token = Newtonsoft.Json.Linq.JToken.Parse(input);
                // Arrays are returned as given. For an object, the span from the first '{' to the
                // last '}' is re-parsed and returned, which drops surrounding whitespace: "
                // {\"a\":1}  " becomes "{\"a\":1}". Bare values are rejected.
                if (token.Type == Newtonsoft.Json.Linq.JTokenType.Array)
                {
                    res.Object = input;
                }
                else if (token.Type == Newtonsoft.Json.Linq.JTokenType.Object)
                {
                    // If the token is an object, try to find the start and end of the JSON content.
                    int startIndex = input.IndexOf('{');
                    int endIndex = input.LastIndexOf('}');
                    if (startIndex >= 0 && endIndex > startIndex)
                    {
                        string jsonContent = input.Substring(startIndex, endIndex - startIndex + 1);
                        var valid_token = Newtonsoft.Json.Linq.JToken.Parse(jsonContent);
                        res.Object = jsonContent;
                    }
                    else
                    {
                        res.AddError("Valid JSON object not found in input.");
                    }
                }
                else
                {
                    res.AddError("JSON is neither an array nor an object.");
                }
            }
            catch (Newtonsoft.Json.JsonReaderException jex)
            {
                res.AddError("Invalid JSON: " + jex.Message);
            }
            catch (Exception ex)
            {
                res.AddError("Unexpected error: " + ex.Message);
            }
            return res;
        }
        public static string TrimBeforeFirstCurlyBrace(string input)
        {
            // Drops everything before the first '{', so "log: {...}" becomes "{...}"; text with no
            // brace or one starting at index 0 is returned unchanged.
            int index = input.IndexOf('{');
            if (index > 0)
            {
                return input.Substring(index);
            }
            return input;
        }
        private static string EscapeProblematicCharacters(string json)
        {
            // Each pair of adjacent double quotes becomes a backslash followed by one quote, so
            // a""b becomes a\"b.
            return json.Replace(@"""""", "\\\"");
        }

        #endregion

        #region Canonicalize Test
        private static string SortLinesForCompare(string text, char[] trimend = null, int minlength = 0)
        {
            // Lines are trimmed, stripped of the trailing characters given, kept only if longer
            // than minlength and sorted with the default string comparer, so the result is
            // order-independent for comparisons.
            trimend = trimend ?? new char[] { };
            return SplitLines(text)
                .Select(x => x.Trim().TrimEnd(trimend))
                .Where(x => x.Length > minlength)
                .OrderBy(x => x)
                .ToTextLines();
        }
        #endregion



        /// <summary>
        /// \D is Unicode-aware in .NET, so digits from other scripts survive along with 0 to 9;
        /// "a1-b2" gives "12".
        /// </summary>
        public static string RemoveNonNumericCharacters(string input)
        {
            // This regex match all characters that are not digits (\D)
            // The empty string causes the function to remove those non-digit characters 
            return System.Text.RegularExpressions.Regex.Replace(input, @"\D", string.Empty);
        }

        /// <summary>
        /// \s already covers newlines, so every whitespace run, line breaks included, collapses
        /// into one replacewith; with the default it normalizes spacing rather than removing it.
        /// </summary>
        public static string RemoveWhiteSpace(this string text, string replacewith = " ") => Regex.Replace(text, @"\s+", replacewith).Replace(Environment.NewLine, replacewith);

        public static string ClearWhitespace(this string text)
        {
            // After collapsing and trimming, whitespace before . , : ; ! ? is removed: "a , b ."
            // becomes "a, b.".
            text = RemoveWhiteSpace(text);
            text = text.Trim();
            // You can also make sure to put exactly one space between words (ensure there's no space before punctuation marks)
            text = Regex.Replace(text, @"\s+([.,:;!?])", "$1", RegexOptions.Multiline);
            return text;
        }

        public static string ReplaceUnicodeCharacters(this string text)
        {
            var replacements = new (string, string)[]
            {
                ("–", "-"),  // en dash
                ("—", "--"), // em dash
                ("‘", "'"),   // left single quotation mark
                ("’", "'")    // right single quotation mark
            };

            string result = text;
            // Each pair is escaped, so the dash and quote characters are replaced literally, one
            // pair after another.
            foreach (var (oldValue, newValue) in replacements)
            {
                result = Regex.Replace(result, Regex.Escape(oldValue), newValue);
            }
            return result;
        }


        /// <summary>
        /// Only ASCII letters and digits are kept, so accented or Greek letters are replaced as
        /// well; null or empty input is returned as is.
        /// </summary>
        public static string ReplaceNonAlphanumeric(this string input, string replacement = "")
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            // Define the regex pattern to match any character that is not a letter or digit
            string pattern = "[^a-zA-Z0-9]";

            // Use Regex.Replace to substitute those characters with the specified replacement string
            return Regex.Replace(input, pattern, replacement);
        }


        public static string RemoveTextInBrackets(string origtext)
        {
            // The lazy match stops at the first ')' and '.' does not cross line breaks, so
            // "(a(b)c)" leaves "c)".
            return Regex.Replace(origtext, @"\(.*?\)", "");
        }

        public static string SeperateWords(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            StringBuilder result = new StringBuilder();

            // Add the first character without checking for uppercase
            result.Append(input[0]);

            for (int i = 1; i < input.Length; i++)
            {
                // A space goes before every uppercase letter not already after a space, so
                // "helloWorld" gives "hello World" and "HTTPServer" gives "H T T P Server".
                if (Char.IsUpper(input[i]) && !(input[i - 1] == ' '))
                {
                    result.Append(' ');
                }
                result.Append(input[i]);
            }

            return result.ToString();
        }

        public static List<string>? RemoveConsecutiveDuplicates(this List<string>? input)
        {
            // Lists of zero or one item are returned as the same instance; otherwise a new list is
            // built.
            if (input == null || input.Count() <= 1)
            {
                return input;
            }

            List<string> output = new List<string>();
            output.Add(input[0]); // Always add the first element

            for (int i = 1; i < input.Count; i++)
            {
                // Only add the current element if it's different from the previous one
                if (input[i] != input[i - 1])
                {
                    output.Add(input[i]);
                }
            }

            return output;
        }

        public static string? StartsWithComments(this string? text)
        {
            var trimmedText = text?.TrimStart();
            if (trimmedText == null || string.IsNullOrWhiteSpace(trimmedText) || trimmedText.StartsWith("//") || trimmedText.StartsWith("/*")
                || trimmedText.StartsWith("<!--") || trimmedText.StartsWith("#") || trimmedText.StartsWith("--"))
                return null;
            return text;
        }
        /// <summary>
        /// Only single quotes gain a backslash; existing backslashes are left alone.
        /// </summary>
        public static string EscQuotes(this string value) => value.Replace("'", @"\'");


        public static string UnescapeQuotes(string input)
        {
            // Collapses CSV-style doubled double quotes into one.
            return input.Replace("\"\"", "\"");
        }

        public static string Unescape(string input, bool newline, bool quotes)
        {
            if (newline)
            {
                // The two-character "\\r\\n" pair is replaced before "\\n" so it becomes one CRLF
                // instead of CR plus a separate LF.
                input = input.Replace("\\r\\n", "\r\n").Replace("\\n", "\n").Replace("\\", "\"");
            }
            if (quotes)
            {
                input = TextUtils.UnescapeQuotes(input);
            }
            return input;
        }

        public static string UnescapeString(this string input, bool newLine = true, bool all = false)
        {
            string escapeSequencePattern = @"\\(\\\\|'|r|n|t|u[a-fA-F0-9]{4})";

            string unescapedString = Regex.Replace(input, escapeSequencePattern, match =>
            {
                switch (match.Groups[1].Value)
                {
                    case "\\":
                        return all ? "\\" : @"\\";
                    case "'":
                        return "'";
                    case "r":
                        return newLine || all ? "\r" : "r";
                    case "n":
                        return newLine || all ? "\n" : "n";
                    case "t":
                        return all ? "\t" : "t";
                    default:
                        return match.Value;
                }
            });

            return unescapedString;
        }



        public static string Enclose(this string? text, (string, string) chars, int? padding_whitespace = null)
        {
            // Padding spaces go inside both delimiters; a null text leaves the delimiters with
            // only the padding between them. ("[", "]") with padding 1 around "x" gives "[ x ]".
            var pad = " ".RepeatString(padding_whitespace ?? 0);
            return chars.Item1 + pad + text + pad + chars.Item2;
        }

        public static string? Enclose(this string text, int? padding_whitespace = null) => text.Enclose(In.SingleQ, padding_whitespace);

        /// <summary>
        /// Append text where other-text is enclosed in chars (defaults to parentheses)
        /// </summary>
        /// <param name="text">base text to append to</param>
        /// <param name="other">other text (the part that will be enclised in chars if specified)</param>
        /// <param name="enclose_in">the parentheses</param>
        /// <param name="separator">the separator to use between text and other</param>
        /// <returns></returns>
        public static string? AppendText(this string? text, string other = "", (string, string)? enclose_in = null, string separator = " ")
        {
            // Null text counts as "", and an empty other returns text untouched. The separator is
            // used only when text is non-empty: "Total" with "3" and ("(", ")") gives "Total (3)",
            // while "" gives just "(3)".
            if (text == null)
                text = "";
            if (string.IsNullOrEmpty(other))
            {
                return text;
            }
            enclose_in = enclose_in ?? In.Parenthesis;
            other = enclose_in.Value.Item1 + other + enclose_in.Value.Item2;
            return string.IsNullOrEmpty(text) ? other : text + separator + other;
        }
        public static void AppendText(ref string? text, string other = "", (string, string)? enclose_in = null, string separator = " ")
        {
            // The ref overload replaces the caller's variable with the result of the extension
            // overload.
            if (text == null)
                text = "";
            text = text.AppendText(other, enclose_in, separator);
        }
        public static object? AppendTag(object? tag, string text, bool onlyIfText = true)
        {
            // Null tags, string tags, or any tag when onlyIfText is false become the tag's text
            // plus text, so a non-string tag is replaced by a string in that last case; otherwise
            // the tag is returned unchanged.
            if (tag == null || !onlyIfText || tag is string)
                return (tag ?? "") + "" + text;
            return tag;
        }

        /// <summary>
        /// Returns a new string as the original with the provided text appended if it was missing in the end
        /// </summary>
        /// <param name="this"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string? AppendIfMissing(this string text, string appendText, bool considerMarkup = true, bool considerWhitespace = true)
        {
            // A null text returns appendText alone. The check ignores case, trailing whitespace
            // and markup, but the append keeps the original text: "Done " with "." gives "Done .".
            if (text == null)
            {
                return appendText;
            }

            if (!text.EndsWithText(appendText, considerWhitespace: considerWhitespace, considerMarkup: considerMarkup))
            {
                return text + appendText;
            }
            return text;
        }

        /// <summary>
        /// A count of 0 gives ""; a negative count makes Enumerable.Repeat throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string RepeatString(this string text, int count) => string
            .Join("", Enumerable.Repeat(text, count));

        /// <summary>
        /// Replace characters like **** in 1234****
        /// </summary>
        /// <param name="text"></param>
        /// <param name="num_trailing_chars"></param>
        /// <returns></returns>
        public static string ReplaceLastChars(this string text, char replace_with = '*', int num_trailing_chars = 1)
            => text.Substring(0, text.Length - num_trailing_chars) + RepeatString(replace_with.ToString(), num_trailing_chars);

        public static string ReplaceAnyFromStart(this string text, string newValue, params string[] oldValues)
        {
            // Only the first matching oldValue in argument order is replaced, and only once: "abc"
            // with "X" and ("ab", "a") gives "Xc", while ("a", "ab") gives "Xbc".
            foreach (var oldValue in oldValues)
            {
                // check if the string starts with oldValue
                if (text.StartsWith(oldValue))
                    return newValue + text.Substring(oldValue.Length);
            }
            return text;
        }

        public static string ReplaceAnyFromEnd(this string text, string newValue, params string[] oldValues)
        {
            // Mirrors ReplaceAnyFromStart at the end of the text; the first suffix found in
            // argument order wins.
            foreach (var oldValue in oldValues)
            {
                // check if the string ends with oldValue
                if (text.EndsWith(oldValue))
                    return text.Substring(0, text.Length - oldValue.Length) + newValue;
            }
            return text; // return the original string if none of the old values were found
        }




        public static string InsertCharacter(this string haystack, string inserttext, int interval)
        {
            StringBuilder newString = new StringBuilder(haystack);
            // The step of interval + 1 skips over the one-character insert just made, so breaks
            // land every interval original characters; nothing is added at the very end: "abcdef"
            // with 3 and "-" gives "abc-def".
            for (int i = interval; i < newString.Length; i += (interval + 1))
            {
                newString.Insert(i, inserttext);
            }
            return newString.ToString();
        }



        public static string TakeMaxWidth(this string text, int maxwidth, bool alignright = false)
        {
            // Text is cut to maxwidth and then padded to exactly that width, so the result always
            // has maxwidth characters: "abc" in 5 right-aligned is "  abc", and "abcdef" in 4 is
            // "abcd". Null text becomes spaces.
            var t = string.Join("", (text ?? "").Take(maxwidth));

            if (alignright)
            {
                t = t.PadLeft(maxwidth);
            }
            else
            {
                t = t.PadRight(maxwidth);
            }
            return t;
        }

        public static string EllipsisTrim(this string input,
            int leftChars = 10, int rightChars = 10)
        {
            // Check if the text needs trimming
            if (input.Length <= leftChars + rightChars) return input;

            // Extract the left and right portion
            string leftPart = input.Substring(0, leftChars);
            string rightPart = input.Substring(input.Length - rightChars);

            // Return the result with the ellipsis in the middle
            return leftPart + " ... " + rightPart;
        }

        /// <summary>
        /// Truncates a given string to the specified maximum length.
        /// </summary>
        /// <param name="value">The input string to truncate.</param>
        /// <param name="maxLength">The maximum length of the string.</param>
        /// <returns>
        /// The truncated string if its length exceeds <paramref name="maxLength"/>;
        /// otherwise, the original string.
        /// </returns>
        public static string Truncate(this string value, int maxLength)
        {
            // Handle null or empty string cases by returning the original value.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Return the original string if it is shorter than or equals maxLength.
            // Otherwise, return a substring from the start to the maxLength.
            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }


        public static string GetOrdinalSuffix(int count)
        {
            string ordinalSuffix;
            // Endings 11, 12 and 13 always take "th" (111 gives "111th"); otherwise the last digit
            // decides, so 21 is "21st". Negative numbers have a negative remainder and fall to
            // "th".
            if (count % 100 >= 11 && count % 100 <= 13)
            {
                ordinalSuffix = "th";
            }
            else
            {
                switch (count % 10)
                {
                    case 1:
                        ordinalSuffix = "st";
                        break;
                    case 2:
                        ordinalSuffix = "nd";
                        break;
                    case 3:
                        ordinalSuffix = "rd";
                        break;
                    default:
                        ordinalSuffix = "th";
                        break;
                }
            }
            return $"{count}{ordinalSuffix}";
        }


        public static string FormatTextWithSuffix(string baseText, int suffixNumber, string fallbackText, string delimiter = "#")
        {
            // Positive numbers are appended after the delimiter ("Item", 2 gives "Item#2"); zero
            // or negative returns fallbackText instead.
            return suffixNumber > 0 ? $"{baseText}{delimiter}{suffixNumber}" : fallbackText;
        }

        /// <summary>
        /// Lowercasing first matters because TextInfo.ToTitleCase leaves all-uppercase words as
        /// they are; this way "HELLO WORLD" becomes "Hello World".
        /// </summary>
        public static string ToTitleCase(this string text) => Configuration.culture.TextInfo.ToTitleCase(text.ToLower());

        /// <summary>
        /// Both helpers index x[0] and so need a non-empty string; ToText checks for empty items
        /// before calling them.
        /// </summary>
        private static string EnsureStartsWithLower(this string x) => char.ToLower(x[0]) + x.Substring(1);
        private static string EnsureStartsWithUpper(this string x) => char.ToUpper(x[0]) + x.Substring(1);


        public static string EnsureLeadingChar(this string source, char leadingChar)
        {
            // Text that already starts with the character is returned untouched; otherwise it is
            // trimmed and stripped of that character at the start before one copy is added: "  /a"
            // with '/' gives "/a".
            if (!source.StartsWith(leadingChar))
                source = leadingChar + source.Trim().TrimStart(leadingChar);
            return source;
        }

        public static string EnsureTrailingChar(this string source, char trailingChar)
        {
            // Same pattern at the end: "a/ " with '/' is trimmed to "a/", stripped and
            // re-terminated, giving "a/".
            if (!source.EndsWith(trailingChar))
                source = source.Trim().TrimEnd(trailingChar) + trailingChar;
            return source;
        }

        public enum GreekTranscriptionStrategy
        {
            /// <summary>
            /// Selects the mapping table ConvertGreekToLatin uses: lookalike letters only, all
            /// capitals, or all capitals with the override table applied.
            /// </summary>
            OnlyIfIdentical,
            All,
            AllELOT743,
        }


        /// <summary>
        /// Greek capitals whose glyphs look the same as a Latin capital, each mapped to that
        /// one-letter lookalike; lowercase Greek is not covered by this or any table below.
        /// </summary>
        static Dictionary<char, string> GreekToIdenticalLatinMapping = new Dictionary<char, string>
{
    { 'Α', "A" },
    { 'Β', "B" },
    { 'Ε', "E" },
    { 'Ζ', "Z" },
    { 'Η', "H" },
    { 'Ι', "I" },
    { 'Κ', "K" },
    { 'Μ', "M" },
    { 'Ν', "N" },
    { 'Ο', "O" },
    { 'Ρ', "P" },
    { 'Τ', "T" },
    { 'Υ', "Y" },
    { 'Χ', "X" }
};

        /// <summary>
        /// Holds the Greek keys plus the first character of each Latin value; the Greek and Latin
        /// code points differ, so the array has 28 characters. It reads
        /// GreekToIdenticalLatinMapping, which must be declared above because static fields
        /// initialize in textual order.
        /// </summary>
        public static char[] IncludedBothInGreekAndLatin = GreekToIdenticalLatinMapping.Keys.Union(GreekToIdenticalLatinMapping.Values.Select(x => x.First())).ToArray();

        // The remaining Greek capitals, merged with the identical ones
        private static Dictionary<char, string> AnyGreekToLatinMapping = new Dictionary<char, string>
        {
            { 'Γ', "G" },
            { 'Δ', "D" },
            { 'Θ', "Th" },
            { 'Λ', "L" },
            { 'Ξ', "X" },
            { 'Π', "P" },
            { 'Σ', "S" },
            { 'Φ', "F" },
            { 'Ψ', "Ps" },
            { 'Ω', "O" },
        }.Union(GreekToIdenticalLatinMapping).ToDictionary(x => x.Key, x => x.Value);

        /// <summary>
        /// Override values for the ELOT743 strategy; the derived table below swaps them in by key,
        /// and must be declared after this table for the same initialization-order reason.
        /// </summary>
        private static readonly Dictionary<char, string> GreekToLatinMappingELOT743 = new Dictionary<char, string>
    {
        { 'Β', "V" }, // vita
        { 'Η', "I" }, // eta
        { 'X', "CH" } // chi
    };

        /// <summary>
        /// Walks the full mapping and, where the override table has the same key, takes the
        /// override value; override keys missing from the full mapping have no effect.
        /// </summary>
        private static readonly Dictionary<char, string> AnyGreekToLatinMappingELOT743 = AnyGreekToLatinMapping
            .Select(x => GreekToLatinMappingELOT743.ContainsKey(x.Key) ? new KeyValuePair<char, string>(x.Key, GreekToLatinMappingELOT743[x.Key]) : x)
            .ToDictionary(entry => entry.Key, entry => entry.Value);

        public static string ConvertGreekToLatin(this string greekText, GreekTranscriptionStrategy strategy = GreekTranscriptionStrategy.AllELOT743, Dictionary<char, string> mapping = null)
        {
            // An explicit mapping bypasses the strategy entirely; with no mapping, each strategy
            // value picks one of the three tables.
            if (mapping == null)
            {
                if (strategy == GreekTranscriptionStrategy.OnlyIfIdentical)
                {
                    mapping = GreekToIdenticalLatinMapping;
                }
                else if (strategy == GreekTranscriptionStrategy.AllELOT743)
                {
                    mapping = AnyGreekToLatinMappingELOT743;
                }
                else if (strategy == GreekTranscriptionStrategy.All)
                {
                    mapping = AnyGreekToLatinMapping;
                }
            }
            
            string[] latinCharacters = new string[greekText.Length];

            for (int i = 0; i < greekText.Length; i++)
            {
                char greekChar = greekText[i];

                // Characters are translated one at a time and unmapped ones are kept, so
                // multi-letter values lengthen the text: "ΘΕΑ" with All becomes "ThEA".
                if (mapping.TryGetValue(greekChar, out string latin))
                {
                    latinCharacters[i] = latin;
                }
                else
                {
                    // If character not in mapping, keep it as it is (fallback)
                    latinCharacters[i] = greekChar.ToString();
                }
            }

            return latinCharacters.ToText("");  // Joining the array elements with empty delimiter
        }
        #region Hex


        public static (string, byte[]) ToHexString(this Encoding enc, string str)
        {
            // Returns both the hex text and the bytes encoded with enc; "A" in UTF-8 gives ("41",
            // [0x41]).
            byte[] bytes = enc.GetBytes(str);
            var hexstring = enc.ToHexString(bytes);
            return (hexstring, bytes);
        }
        public static string ToHexString(this Encoding enc, byte[] bytes)
        {
            var hexString = new StringBuilder();
            foreach (byte b in bytes)
            {
                // X2 writes two uppercase hex digits per byte, so {0x0A, 0xFF} gives "0AFF".
                hexString.Append(b.ToString("X2"));
            }
            return hexString.ToString();
        }

        public static string FromHexString(this Encoding enc, string hexString)
        {
            // Length / 2 drops a trailing odd digit, and a non-hex pair makes Convert.ToByte throw
            // FormatException; "4869" decoded as ASCII gives "Hi".
            byte[] bytes = new byte[hexString.Length / 2];

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }
            return enc.GetString(bytes);
        }
        #endregion

        public static string MaskEmailAddress(string unmaskedAddress)
        {
            if (string.IsNullOrWhiteSpace(unmaskedAddress))
            {
                return unmaskedAddress;
            }
            // Find the index of the '@' character
            int atIndex = unmaskedAddress.IndexOf('@');
            // Text with no '@', one at the start or one as the last character is returned
            // unchanged; only the first '@' is considered.
            if (atIndex <= 0 || atIndex == unmaskedAddress.Length - 1)
            {
                // The string does not appear to be a valid email address
                return unmaskedAddress;
            }

            string mainName = unmaskedAddress.Substring(0, atIndex);
            string domain = unmaskedAddress.Substring(atIndex);

            // Local parts of one or two characters are fully starred; longer ones keep their first
            // and last characters, so "abcd@domain" becomes "a**d@domain".
            if (mainName.Length <= 2)
            {
                // If the main name is too short, replace the entire main name
                return new string('*', mainName.Length) + domain;
            }

            // Create the masked main name using the first and last characters
            char lastChar = mainName[mainName.Length - 1];
            char firstChar = mainName[0];
            int numAsterisks = mainName.Length - 2;

            return firstChar + new string('*', numAsterisks) + lastChar + domain;
        }


        /// <summary>
        /// Parses with the current culture; null, non-numeric and out-of-range text all give null.
        /// </summary>
        public static int? ToIntOrNull(this string text) => text != null && int.TryParse(text, out int result) ? result : null;
    }
}
