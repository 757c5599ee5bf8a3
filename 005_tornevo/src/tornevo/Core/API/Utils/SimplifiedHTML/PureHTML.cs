/*
 * Builds markup strings by wrapping content in tags, using the same format-driven wrapper as
 * SimplifiedHTML but writing a plain HTML font tag for color. Image packs size and alignment into
 * the tag value, and EmphasizeText chains the bold, size and color helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace tornevo.Core.API.Utils.SimplifiedHTML
{
    public static class PureHTML
    {
        /// <summary>
        /// Fills {0} with the args joined by spaces (the name, or name=value when a value is given,
        /// with values left unquoted), {1} with content and {2} with the first arg's name. So ("b",
        /// null) on "x" gives &lt;b&gt;x&lt;/b&gt;; with null content, {2} is empty.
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
        /// Height is written before width, so a Size with width 20 and height 10 on "logo" adds
        /// ;size=10,20. A non-Top align appends ;align= with the lowercased enum name. The
        /// "&lt;{0}&gt;" format has no content slot, so the result is the tag alone.
        /// </summary>
        public static string Image(this string content, string imagename, string src, Size? size=null, VAlign? align=null)
        {
            string vimagename = imagename;
            if (size.HasValue)
                vimagename += $";size={size.Value.Height},{size.Value.Width}";
            if (align.HasValue && align.Value!=VAlign.Top)
                vimagename += ";align="+ align.ToString().ToLower();
            return content.BaseWrapCore("<{0}>", ("image", vimagename));
        }
        /// <summary>
        /// Not an extension method; for color "red" it gives &lt;font color=red&gt;x&lt;/font&gt;.
        /// </summary>
        public static string Color(string content, string color) {
            var format = "<font {0}>{1}</font>";
            return BaseWrapCore(content, format, ("color", color));
        }
        public static string BackColor(this string content, string color) => content.BaseWrap("backcolor", color);
        public static string Italics(this string content) => content.BaseWrap("i", null);//DEPR:prefer the direct api calls
        public static string EmphasizeText(this string title, string color = "@Warning", int sizedelta = 2) => title.Bold().Size(sizedelta).Color(color);
    }
}
