using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Formatting = System.Xml.Formatting;
using System.Diagnostics.CodeAnalysis;
using System.Configuration;

using System.Text;
using System.Xml;

using System.Runtime.InteropServices;

namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// UniqueValuesDictionary is a dictionary that does not allow the same value to be used for more than one key
    /// </summary>
    public class UniqueValuesDictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue>
    {
        /// <summary>
        /// Adds an element with the provided key and value to the UniqueValuesDictionary object.
        /// </summary>
        /// <param name="key">The key of the element to add.</param> 
        /// <param name="value">The value of the element to add.</param>
        public new void Add(TKey key, TValue value)
        {
            if (Values.Count > 0)
            {
                // The inverted map is checked before base.Add, so a duplicate value throws before
                // the key is stored and the two maps stay in step.
                var containsValue = inverted.ContainsKey(value);
                if (containsValue)
                {
                    throw new ArgumentException("An element with the same value already exists.");
                }
            }
            base.Add(key, value);
            // The reverse entry is added only after base.Add succeeds, so a duplicate key throws
            // without leaving a stray inverse entry.
            inverted.Add(value, key);
        }

        /// <summary>
        /// Gets the key corresponding to the value passed.
        /// </summary>
        /// <param name="value">The value of the element to get the key.</param>
        /// <returns>The key corresponding to the value passed as a parameter.</returns>
        public TKey GetKeyFromValue(TValue value)
        {
            // This throws KeyNotFoundException when the value was never added through Add.
            return inverted[value];
        }

        /// <summary>
        /// The dictionary containing the relation between values and keys.
        /// </summary>
        private Dictionary<TValue, TKey> inverted = new Dictionary<TValue, TKey>();
    }


    public static class ArrayExtensions
    {
        public static IEnumerable<T> RemoveItem<T>(IEnumerable<T> source, T item)
        {
            bool removed = false;
            foreach (T element in source)
            {
                // Only the first element equal to item is skipped; later equal elements are still
                // yielded. The sequence is lazy, so source is read only when the result is
                // enumerated.
                if (!removed && EqualityComparer<T>.Default.Equals(element, item))
                    removed = true;
                else
                    yield return element;
            }
        }

        /// <summary>
        /// Split a single list in a multidimensional list based
        /// <para>From: https://stackoverflow.com/questions/1349902/how-to-split-a-1d-array-into-multidimensional-array</para>
        /// </summary>
        public static List<IEnumerable<T>> PartitionsOf<T>(this IEnumerable<T> sourceList, int sublistSize)
        {
            List<IEnumerable<T>> resultsList = new List<IEnumerable<T>>();
            // Each chunk holds sublistSize items and the last holds the remainder. For example, 7
            // items with size 3 give chunks of 3, 3 and 1. An empty source gives an empty list.
            for (int i = 0; i < sourceList.Count(); i += sublistSize)
            {
                // ToList materialises each chunk so it doesn't re-enumerate the source later.
                var sublist = sourceList.Skip(i).Take(sublistSize).ToList();
                resultsList.Add(sublist);
            }
            return resultsList;
        }


        /// <summary>
        /// Get the element of an array in safe way
        /// <para>From: https://stackoverflow.com/questions/28993307/how-to-avoid-bounds-checking</para>
        /// </summary>
        public static T GetElementSafe<T>(this T[][] array, int row, int column)
        {
            // An index outside either dimension returns default(T) instead of throwing. The row
            // check must come first, because array[row] is read only after it succeeds.
            if (row >= 0 && row < array.Length && column >= 0 && column < array[row].Length)
                return array[row][column];
            return default(T);
        }




        internal class ArrayTraverse
        {
            public int[]? Position;
            private int[] maxLengths;

            public ArrayTraverse(Array array)
            {
                maxLengths = new int[array.Rank];
                for (int i = 0; i < array.Rank; ++i)
                {
                    // This stores the last valid index rather than the length, so Step compares
                    // with < and never passes the bound.
                    maxLengths[i] = array.GetLength(i) - 1;
                }
                Position = new int[array.Rank];
            }

            /// <summary>
            /// This advances like an odometer: index 0 changes fastest, and lower indices reset
            /// when a higher one carries. For a 2x3 array the order is
            /// (0,0),(1,0),(0,1),(1,1),(0,2),(1,2). It returns false once every index is at its
            /// maximum, and leaves Position unchanged then.
            /// </summary>
            public bool Step()
            {
                for (int i = 0; i < Position.Length; ++i)
                {
                    if (Position[i] < maxLengths[i])
                    {
                        Position[i]++;
                        for (int j = 0; j < i; j++)
                        {
                            Position[j] = 0;
                        }
                        return true;
                    }
                }
                return false;
            }
        }

    }



    public static class CommandLineUtils
    {

        /// <summary>
        /// Format each argument of a commandline to be shell compatible
        /// </summary> 
        /// <param name="arguments"> The list of arguments to be passed</param>
        /// <param name="platform">
				/// The platform for which to format the command line arguments.
				/// </param>
        public static IEnumerable<string> FormatCommandLineArguments(
            IEnumerable<string> arguments, System.Runtime.InteropServices.OSPlatform platform) =>
                arguments.Select(argument => FormatCommandLineArgument(argument, platform));


        /// <summary>
        /// A single string from an array of strings, each formatted to be shell compatible
        /// </summary>
        public static string FormatCommandLineArgumentsToString(
            System.Runtime.InteropServices.OSPlatform platform, params string[] arguments) =>
                FormatCommandLineArguments(arguments, platform).ToText(" ");


        /// <summary>
        /// Format a single argument to be shell compatible
        /// </summary>
        public static string FormatCommandLineArgument(
            string argument, System.Runtime.InteropServices.OSPlatform? _platform = null)
        {
            // An empty or null argument becomes a pair of double quotes, so it still takes up one
            // argument position instead of disappearing.
            if (String.IsNullOrEmpty(argument))
                return "\"\"";

            // If no platform is given, it falls back to the platform of the current process.
            System.Runtime.InteropServices.OSPlatform platform = _platform ?? ProcessUtils.OSPlatform;

            // Arguments that need quoting go through QuoteAndEscapeArgument. All others only get
            // their special characters escaped.
            var needsquote = RequiresQuoting(argument, platform);
            if (!needsquote)
            {
                return EscapeSpecialCharacters(argument, platform);
            }
            return QuoteAndEscapeArgument(argument, platform);
        }


        /// <summary>
        /// Check if the argument provided requires quoting on the given platform
        /// </summary> 
        /// <param name="argument"> provide the argument</param> 
        /// <param name="platform"> provide the osPlatform</param> 
        public static bool RequiresQuoting(string argument, System.Runtime.InteropServices.OSPlatform platform)
        {
            if (String.IsNullOrEmpty(argument))
                return false; // Empty argument doesn't require quotes  

            // Space, tab and double quote make the argument quoted on every platform, including
            // ones that are neither Windows, Linux nor OSX.
            if (argument.Contains(' ') || argument.Contains('\t') || argument.Contains('\"'))
                return true; // Whitespace and quotes always require quoting

            if (platform == System.Runtime.InteropServices.OSPlatform.Windows)
            {
                return argument.Contains('\n') || argument.Contains('\r') ||
                    argument.Contains('&') || argument.Contains('|') || argument.Contains('<') || argument.Contains('>') ||
                    argument.Contains('^') || argument.Contains('%') || argument.Contains('(') || argument.Contains(')') ||
                    argument.EndsWith("\\");
            }
            else if (platform == System.Runtime.InteropServices.OSPlatform.Linux || platform == System.Runtime.InteropServices.OSPlatform.OSX)
            {
                return argument.Contains('$') || argument.Contains('&') || argument.Contains('|') || argument.Contains(';') || argument.Contains('<') || argument.Contains('>') ||
                    argument.Contains('(') || argument.Contains(')') || argument.Contains('[') || argument.Contains(']') ||
                    argument.Contains('{') || argument.Contains('}') || argument.Contains('*') || argument.Contains('?') ||
                    argument.Contains('~') || argument.Contains('!') || argument.Contains('`') || argument.Contains('\\') ||
                    argument.Contains('\'') || argument.Contains('\n') || argument.Contains('\r');
            }

            // Platforms other than Windows, Linux and OSX only need quoting for whitespace or
            // double quotes.
            return false; // Doesn't require quotes
        }

        /// <summary>
        /// Format the Command Line Quoting & escaping the necessary components
        /// </summary> 
        /// <param name="argument"> provide the argument</param> 
        /// <param name="osplatform"> provide the osPlatform</param> 
        public static string QuoteAndEscapeArgument(string argument, System.Runtime.InteropServices.OSPlatform osplatform)
        {
            if (String.IsNullOrEmpty(argument))
                return "\"\""; // Return an empty quoted string 

            // Based on the detected platform, apply the appropriate quoting and escaping rules
            if (osplatform == System.Runtime.InteropServices.OSPlatform.Windows)
            {
                // Windows-specific rules
                StringBuilder builder = new StringBuilder(argument.Length + 2);

                // Always quote and escape Windows arguments for simplicity 
                builder.Append('\"');
                // This counts the pending backslashes. The count must be reset after each
                // non-backslash character, because only a run directly before a quote or the end
                // of the argument is doubled.
                int backslashes = 0;

                foreach (char c in argument)
                {
                    if (c == '\\')
                    {
                        backslashes++;
                    }
                    else if (c == '\"')
                    {
                        // Each backslash run before a quote is doubled and one more is added to
                        // escape the quote itself. For example, a\"b becomes "a\\\"b", so the
                        // receiving parser reads back a\"b.
                        builder.Append('\\', backslashes * 2 + 1); // Escape backslashes before the " 
                        builder.Append('\"');
                        backslashes = 0;
                    }
                    else
                    {
                        // Backslashes not followed by a quote are emitted as they are, because the
                        // Windows argument parser only treats them specially before a quote.
                        builder.Append('\\', backslashes); // Backslashes don't need escaping unless they precede a " 
                        builder.Append(c);
                        backslashes = 0;
                    }
                }

                // Trailing backslashes are doubled so they don't escape the closing quote. For
                // example, ab\ becomes "ab\\".
                builder.Append('\\', backslashes * 2); // Escape backslashes at the end of the argument
                builder.Append('\"');
                return builder.ToString();
            }
            else if (osplatform == System.Runtime.InteropServices.OSPlatform.Linux || osplatform == System.Runtime.InteropServices.OSPlatform.OSX)
            {
                // Bash-specific rules
                StringBuilder builder = new StringBuilder(argument.Length + 2);

                // Always quote and escape Bash arguments for simplicity 
                builder.Append('\'');

                foreach (char c in argument)
                {
                    if (c == '\'')
                    {
                        // A single quote can't appear inside a single-quoted bash string, so the
                        // string is closed, an escaped quote is added, and the string is reopened.
                        // For example, it's becomes 'it'\''s'.
                        builder.Append("'\\''"); // Single quotes are escaped with backslashes and closing and opening single quotes
                    }
                    else
                    {
                        builder.Append(c);
                    }
                }

                builder.Append('\'');
                return builder.ToString();
            }
            else
            {
                // Fallback for other platforms (simplified)
                return "\"" + argument.Replace("\"", "\\\"") + "\"";
            }
        }


        /// <summary>
        /// Format the Command Line by escaping the necessary components
        /// </summary> 
        /// <param name="argument"> provide the argument</param> 
        /// <param name="platform"> provide the osPlatform</param> 
        public static string EscapeSpecialCharacters(string argument, System.Runtime.InteropServices.OSPlatform platform)
        {
            // Null and empty input are returned unchanged.
            if (string.IsNullOrEmpty(argument))
                return argument;


            if (platform == System.Runtime.InteropServices.OSPlatform.Windows)
            {
                if (argument.Contains('&') || argument.Contains('|') || argument.Contains('<') || argument.Contains('>') ||
                argument.Contains('^') || argument.Contains('%') || argument.Contains('(') || argument.Contains(')'))
                {

                    // The caret is replaced first because it is the cmd escape character. Doing it
                    // later would double the carets just inserted before the other symbols.
                    return argument.Replace("^", "^^").Replace("&", "^&").Replace("|", "^|").Replace("(", "^(")
                                  .Replace(")", "^)").Replace("<", "^<").Replace(">", "^>").Replace("%", "^%");

                }
            }
            else if (platform == System.Runtime.InteropServices.OSPlatform.Linux || platform == System.Runtime.InteropServices.OSPlatform.OSX)
            {
                if (argument.Contains('$') || argument.Contains('&') || argument.Contains('|') || argument.Contains(';') || argument.Contains('<') || argument.Contains('>') ||
                   argument.Contains('(') || argument.Contains(')') || argument.Contains('[') || argument.Contains(']') ||
                   argument.Contains('{') || argument.Contains('}') || argument.Contains('*') || argument.Contains('?') ||
                   argument.Contains('~') || argument.Contains('!') || argument.Contains('`') || argument.Contains('\\') ||
                   argument.Contains('\''))
                {
                    // The backslash is replaced first so that the backslashes added by the later
                    // replacements are not doubled again.
                    return argument.Replace("\\", "\\\\").Replace("$", "\\$").Replace("&", "\\&").Replace("|", "\\|").
                                        Replace(";", "\\;").Replace("<", "\\<").Replace(">", "\\>").Replace("(", "\\(").
                                        Replace(")", "\\)").Replace("[", "\\[").Replace("]", "\\]").Replace("{", "\\{").
                                        Replace("}", "\\}").Replace("*", "\\*").Replace("?", "\\?").Replace("~", "\\~").
                                        Replace("!", "\\!").Replace("`", "\\`").Replace("'", "\\'");
                }
            }
            return argument;
        }

        /// <summary>
        /// Format the Command Line by escaping the necessary components
        /// </summary> 
        /// <param name="argList"> provide the list of argument</param>  
        /// <param name="platform"> provide the osPlatform</param> 
        public static List<string> EscapeSpecialCharacters(IEnumerable<string> argList, System.Runtime.InteropServices.OSPlatform platform) =>
            argList.Select(x => CommandLineUtils.EscapeSpecialCharacters(x, platform)).ToList();


        /// <summary>
        /// validation to run command line
        /// </summary>
        /// <param name="args"> the command line argument</param>
        /// <param name="name">Name of the First Command</param> 
        /// <param name="specs">Configuration to STDin and StdOut</param> 
        public static Result<bool> CheckArgs(this string[] args,
									 string name,
									 (string, string)[] specs,
									 int? count_expected = null)
		{
			Result<bool> result = new Result<bool>();
			bool? stop = null;

			// Only a call whose first argument equals name is checked. Any other call leaves stop
			// null, which gives a false result.
			if (args.Length > 0 && args[0] == name)
			{
				// When no count is passed, the expected count defaults to the number of specs.
				count_expected ??= specs.Length;
				var count_found = 1 + args.Length;

				if (count_expected > count_found)
				{
					result.AddError(message: $"Wrong number of arguments for `{name}` " +
									$"(expected {count_expected}, found {count_found} )");
					stop = false;
				}
				else
				{
					stop = true;
				}
			}

			// The result is true only when name matched and the count check passed. An error is
			// added only in the case where there are too few arguments.
			result.Object = stop.GetValueOrDefault();
			return result;
		}


        /// <summary>
        /// Handle respective actions based command line
        /// </summary> 
        public static alneria.Connectivity.DatabaseKindEnum? HandleCommandLineArguments_DatabaseKind(IEnumerable<string> clargs)
        {
            alneria.Connectivity.DatabaseKindEnum resultDbKind;

            string dbkindArg = null;
            if (clargs.Count() > 0)
            {
                // Only the first argument starting with "dbkind:" is used. The prefix match is
                // case-sensitive.
                dbkindArg = clargs.FirstOrDefault(x => x.StartsWith("dbkind:"));
            }

            if (dbkindArg != null)
            {
                var dbkindArgSplit = dbkindArg.Split(':');
                string dbkindEnumValue = null;

                // The argument must split into exactly two parts. For example, "dbkind:a:b" gives
                // three parts and returns null.
                if (dbkindArgSplit != null && dbkindArgSplit.Length == 2)
                {
                    dbkindEnumValue = dbkindArgSplit[1];
                }

                if (dbkindEnumValue != null)
                {
                    // The parse ignores case. Enum.TryParse also accepts numeric strings, so a
                    // value like "dbkind:1" parses too.
                    if (Enum.TryParse(dbkindEnumValue, true, out resultDbKind))
                    {
                        Log.WriteLine("DatabaseKind: " + resultDbKind.ToString());
                        return resultDbKind;
                    }
                }
            }

            // A missing, malformed or unknown kind returns null rather than a default kind.
            return null;
        }
    }
}
