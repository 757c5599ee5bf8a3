/*
 * Produces a simplified tag markup in which a value is written as tag=value, for example
 * <color=@Warning>, by passing tag/value pairs through one format-driven wrapper. Most helpers are
 * one-line extensions that call BaseWrap, which hands a single pair to BaseWrapCore; Div, Link and
 * Paragraph supply several pairs or their own format. Calls nest, so the output of one helper can
 * be wrapped again by another.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.API.Utils.SimplifiedHTML
{
    public static  class SimplifiedHTML
    {
        public static string Div((string, string) attr, string content) { return Div(new(string, string)[] { attr }, content); }
        /// <summary>
        /// The Div format has no {2} slot, so the closing tag is fixed: ("class", "a") on "x" gives
        /// &lt;div class=a&gt;x&lt;/div&gt;.
        /// </summary>
        public static string Div((string, string)[] attrs, string content)
        {
            string format = "<div {0}>{1}</div>";
            return BaseWrapCore(content, format, attrs);
        }
        /// <summary>
        /// Passes a single (tagname, value) pair, so tagname also becomes the closing tag. A null
        /// value writes the bare tag name.
        /// </summary>
        public static string BaseWrap(this string content, string tagname, string value, string format = null) => BaseWrapCore(content, format, (tagname, value));//DEPR: use first BaseWrapCore
        public static string Link(this string content, string href = "#")
        {
            string format = "<a {0}>{1}</a>";
            var hrefvalue = href;
            // With the default href, "x" gives <a href=#>x</a>.
            return BaseWrapCore(content, format, ("href", hrefvalue));
        }
        /// <summary>
        /// The pairs become name or name=value pieces joined by spaces in {0}, content goes to {1},
        /// and the first pair's name goes to {2} as the closing tag. An empty args array makes
        /// endtag null, which leaves {2} empty.
        /// </summary>
        static string BaseWrapCore(this string content, string format = null, params (string, string)[] args)
        {
            List<string> pieces = new List<string>();
            format = format ?? "<{0}>{1}</{2}>";
            var endtag = args.FirstOrDefault().Item1;
            foreach (var a in args)
            {
                if (a.Item2 == null)
                    pieces.Add(a.Item1);
                else
                    pieces.Add(a.Item1+"="+ a.Item2);
            }
            return string.Format(format, string.Join(" ", pieces), content, content != null ? endtag : "");
        }
        /// <summary>
        /// The custom format puts the tag after the content with no closing tag, so "x" becomes
        /// x&lt;br&gt;.
        /// </summary>
        public static string Break(this string content) => content.BaseWrap("br", null, "{1}<{0}>");
        public static string Color(this string content, string color) => content.BaseWrap("color", color);
        public static string Warning(this string content) => content.Color("@Warning");
        public static string Question(this string content) => content.Color("@Question");
        public static string Critical(this string content) => content.Color("@Critical");
        public static string Information(this string content) => content.Color("@Information");
        public static string BackColor(this string content, string color) => content.BaseWrap("backcolor", color);
        public static string Sup(this string content)=>content.BaseWrap("sup", null);
        public static string Bold(this string content) => content.BaseWrap("b", null);//DEPR:prefer the direct api calls
        public static string Italics(this string content) => content.BaseWrap("i", null);//DEPR:prefer the direct api calls
        /// <summary>
        /// In delta mode the sign is always written: 2 gives size=+2, -3 gives size=-3 and 0 gives
        /// size=+0. With isdelta false, 5 gives size=5.
        /// </summary>
        public static string Size(this string content, int value, bool isdelta = true) => content.BaseWrap("size", (isdelta ? (value < 0 ? "-" : "+") : "") + Math.Abs(value));
        /// <summary>
        /// The p pair comes first, so it supplies the closing tag. An alignment adds align= with
        /// the lowercased enum name, giving &lt;p align=...&gt;x&lt;/p&gt;.
        /// </summary>
        public static string Paragraph(this string content, HAlign? align = null)
        {
            var ar=new List<(string Item1, string Item2)>();
            ar.Add(("p", null));
            if (align.HasValue)
                ar.Add(("align", align.ToString().ToLower()));
            return BaseWrapCore(content, args: ar.ToArray());
        }
    }
}
