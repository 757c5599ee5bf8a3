/*
 * Provides string extensions that build simple tag markup. BaseWrapCore turns (name, value) pairs
 * into "name" or "name=value" and joins them with spaces. It then fills a format in which {0} is
 * that text, {1} is the content and {2} is the first pair's name, or an empty string when content
 * is null. With the default format, "hi".Color("red") gives "<color=red>hi</color>".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static tornevo.Core.API.Utils.SimplifiedHTML;

namespace tornevo.Core.API.Utils
{
    public static class SimplifiedHTML
    {
        public static string BaseWrap(this string content, string tagname, string value, string format = null)
        {
            return BaseWrapCore(content, format, (tagname, value));
        }

        private static string BaseWrapCore(this string content, string format = null, params (string, string)[] args)
        {

            List<string> str = new List<string>();
            format = format ?? "<{0}>{1}</{2}>";
            // With no pairs, FirstOrDefault returns a default tuple, so the closing name is null.
            var tagname = args.FirstOrDefault().Item1;

            foreach (var pair in args)
            {
                if (pair.Item2 == null)
                    str.Add(pair.Item1);
                else
                    str.Add($"{pair.Item1}={pair.Item2}");
            }

            return string.Format(format, string.Join(" ", str), content, content != null ? tagname : "");
        }


        public static string Break(this string content)
        {
            // The "{1}<{0}>" format appends the tag after the content, giving "text<br>" with no
            // closing tag.
            return content.BaseWrap("br", null, "{1}<{0}>");
        }

        public static string Image(this string content, string imagename)
        {
            // The "<{0}>" format omits the content, so only "<image=name>" is returned.
            return content.BaseWrapCore("<{0}>", ("image", imagename));
        }

        public static string Color(this string content, string color)
        {
            return content.BaseWrap("color", color);
        }

        public static string BackColor(this string content, string color)
        {
            return content.BaseWrap("backcolor", color);
        }


        public static string Bold(this string content)
        {
            return content.BaseWrap("b", null);
        }

        public static string Italics(this string content)
        {
            return content.BaseWrap("i", null);
        }

        public static string Size(this string content, int value, bool isdelta = true)
        {
            // As a delta, -2 becomes "-2" and 3 becomes "+3"; with isdelta false, only the
            // absolute value is kept.
            return content.BaseWrap("size", (isdelta ? (value < 0 ? "-" : "+") : "") + Math.Abs(value));
        }

        /// <summary>
        /// The optional alignment is added as align=&lt;lower-case enum name&gt;, so the result
        /// reads "&lt;p align=…&gt;text&lt;/p&gt;".
        /// </summary>
        public static string Paragraph(this string content, HAlign? align = null)
        {
            List<(string, string)> paras = new List<(string, string)>();
            paras.Add(("p", null));
            if (align != null)
                paras.Add(("align", align.ToString().ToLower()));

            return content.BaseWrapCore(null, paras.ToArray());
        }

    }
}
