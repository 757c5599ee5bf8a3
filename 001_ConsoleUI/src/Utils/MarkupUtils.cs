/*
 * Escapes plain text for Spectre.Console markup and wraps it in style tags. EnsureMarkupBase
 * escapes square brackets and doubles curly braces unless the text already looks escaped.
 * BaseWrapCore runs it on the content before formatting the tag around it, so callers may pass raw
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spectre.Console;

#pragma warning disable S1133

namespace ConsoleUI.Utils
{
    public static class MarkupUtils
    {
        private static readonly string NEWLINE = Environment.NewLine;
        private static char[] curlybrackets = { '{', '}' };
        public static bool IsAlreadyEscaped_Double(
            string text
            , char[] chars
            )
        {
            chars ??= curlybrackets;
            // True only if every listed char appears doubled somewhere: "{{x}}" passes, while
            // "{{x}" fails.
            return chars.All(c => text.Contains(new string(c, 2)));
        }
        public static string EscBracketsToDouble(
            string text
            , char[] chars = null
            )
        {
            chars ??= curlybrackets;
            // Each listed char is replaced by two copies, so "{a}" becomes "{{a}}".
            return chars.Aggregate(text, (current, c) => current.Replace(c + "", new string(c, 2)));
        }

        internal static string EnsureMarkup(this string text, bool escapeCurlyBrackets = true) => text.EnsureMarkupBase(escapeCurlyBrackets);
        public static string EnsureMarkupBase(this string text, bool escapeCurlyBrackets = true)
        {
            // Text containing "[[", "]]" or "[/]" is treated as already escaped and is not escaped
            // again.
            if (!IsAlreadyEscaped_Markup(text))
                text = text.EscapeMarkup();
            if (escapeCurlyBrackets && !IsAlreadyEscaped_Double(text, curlybrackets))
                text = EscBracketsToDouble(text, curlybrackets);
            return text;
        }

        private static bool IsAlreadyEscaped_Markup(string text) 
            => text.Contains("[[") || text.Contains("]]") || text.Contains("[/]");



        internal static string[] EnsureMarkup(this string[] text) => text.EnsureMarkupBase();
        public static string[] EnsureMarkupBase(this string[] text) 
            => text.Select(x => x.EnsureMarkupBase()).ToArray();

        public static string BaseWrapCore(this string content,
                                           string format = null,
                                           params (string key, string value)[] args)
        {
            List<string> pairs = new List<string>();
            format ??= "[{0}]{1}[/]";
            // The first key is passed to the format as argument {2}. The default format ignores
            // it, and with no args the key is null.
            var member = args.FirstOrDefault().key;
            foreach (var arg in args)
            {
                // A null value yields a bare key such as "bold"; any other value yields
                // "key=value".
                if (arg.value is null)
                    pairs.Add(arg.key);
                else
                    pairs.Add(arg.key + "=" + arg.value);
            }
            content = content.EnsureMarkup();
            return string.Format(format, string.Join(" ", pairs),
                content,
                content is { } ? member : "");
        }


        /// <summary>
        /// Underlines the text using selected char
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string WithUnderLine(this string text, char usechar = '-')
        {
            // The underline row is as long as the whole text, and null text returns null.
            return (text is {} t ? string.Join(NEWLINE, t, new string(usechar, t.Length)) : null);
        }
    }
}
