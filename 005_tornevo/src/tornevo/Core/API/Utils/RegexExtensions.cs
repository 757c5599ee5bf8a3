using System.Text.RegularExpressions;
using tornevo.Core.API.Utils.Reflection;
using Spectre.Console.Rendering;
using static System.Net.Mime.MediaTypeNames;

namespace tornevo.Core.API.Utils
{
    public static class RegexExtensions
    {
        /// <summary>
        /// Replaces all matches in the source with the replacement, starting from the end of the string.
        /// </summary>
        /// <param name="matches"></param>
        /// <param name="source"></param>
        /// <param name="replacement"></param>
        /// <returns></returns>
        public static string Replace(this IEnumerable<Match> matches, string source, string replacement )
        {
            // Replacing from the last match backwards keeps the indexes of earlier matches valid
            // as the lengths change.
            foreach (var match in matches.Reverse())
                source = Replace(match, source, replacement);
            return source;
        }

        /// <summary>
        /// Replaces the match in the source with the replacement.
        /// </summary>
        /// <param name="match"></param>
        /// <param name="source"></param>
        /// <param name="replacement"></param>
        /// <returns></returns>
        public static string Replace(this Match match, string source, string replacement)
        {
            return source.Substring(0, match.Index) + replacement + source.Substring(match.Index + match.Length);
        }

        static (char, char) defaultchars = ('{', '}');
        /// <summary>
        /// Replaces every "{Name}" placeholder whose name is a property of values, using the
        /// property's text value; a null value becomes an empty text.
        /// </summary>
        public static string ReplaceValues<T>(string text, T values, (char, char)? chars = null)
        {
            var cs = (chars ?? defaultchars);
            var dict = ReflectionUtils.GetAllPropertiesInfo<string>(values);
            string result = text;
            foreach (var p in dict)
            {
                var matches = result.MatchesInBrackets(cs, p.Key);
                if (matches is not null)
                {
                    var wordinbrackets = matches.First().Value.Trim(cs.Item1, cs.Item2);
                    var value = (p.Value ?? "").ToDefaultString();
                    result = matches.Replace(result, value);
                }
            }
            return result;
        }

    }
}
