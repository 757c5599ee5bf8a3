/*
 * Builds Markdown fragments: links followed by attribute blocks in braces, headings, quotes,
 * tables, collapsible details, and a nested navigation menu taken from a MenuNode tree. MdLink
 * places the caption before, inside or after the link brackets according to LinkToValuePosition.
 * BuildMdLink assembles the class, icon and data attributes that MdLink wraps. The menu builder
 * walks the tree and emits one indented list item for each non-root node.
 */
using System.Runtime.CompilerServices;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using Spectre.Console;
using Table = Spectre.Console.Table;

namespace tornevo.Core.Utils.Markdown
{
    public static class MdFormat
    {
        public static string MdLink(this (string caption, string url) info, LinkToValuePosition position = LinkToValuePosition.Same)
            => MdLink(info.caption, info.url, position);

        /// <summary>
        /// A null attr array is replaced by an empty one. With After, the caption comes before an
        /// empty link, e.g. Home[](/h){.x}; with Before it comes after it. Any other position gives
        /// an empty string.
        /// </summary>
        public static string MdLink(this string caption, string url, LinkToValuePosition position = LinkToValuePosition.Same, params string?[] attr)
        {
            attr = attr ?? new string?[0];
            var attributes = WrapAttributes(attr);

            if (position == LinkToValuePosition.After)
                return $"{caption}[]({url}){attributes}";
            else if (position == LinkToValuePosition.Same)
                return $"[{caption}]({url}){attributes}";
            else if (position == LinkToValuePosition.Before)
                return $"[]({url}){attributes}{caption}";
            else
                return "";
        }

        public static string BuildMdLink(this string caption, string? url = "#", string? classname = null,
            string? data_name = null, 
            string? iconname = null, LinkToValuePosition position = LinkToValuePosition.Same, bool setDataAttributes = true)
        {
            // An icon is added only when the caption sits outside the link, that is with Before or
            // After. The data-id is the caption itself, and data-name is omitted when it is null.
            var use_icons = position != LinkToValuePosition.Same;
           string? link = MdLink(caption, url ?? "#", position, 
                classname != null ? MdClass(classname):null,
                use_icons ? iconname != null? MdIcon(iconname): null : null,
                setDataAttributes? MdDataId(caption):null,
                MdDataName(data_name)
                );


            return link;
        }

        public static string? BuildMdLink(this string value, WidgetAttr linkattr, LinkDetailsAttribute? linkwidgetdetails,
            TContent ormfield)
        {
            // The widget attribute name, lower-cased, becomes the CSS class and the ORM field's
            // property name becomes the data-name. Without link details, the caption stays inside
            // the link.
            return BuildMdLink(value, "#", 
                classname: linkattr.ToString().ToLower(), 
                data_name: ormfield.PropertyName, 
                iconname: linkwidgetdetails?.IconName, 
                position: linkwidgetdetails?.Position ?? LinkToValuePosition.Same, 
                setDataAttributes: true);
        }

        public static string? MdAttributes(params (string attr, string value)[] attr)
        {
            // Each pair becomes attr="value", and the pairs are joined by spaces; e.g. (data-id,
            // Home) gives data-id="Home".
            if (!attr.Any()) return "";
            return attr.Select(x => x.attr + "=\"" + x.value + "\"").ToText(" ");
        }


        public static string MdClass(params string[] class_name) => class_name.Select(c=> MdClass(c)).ToText(" ");
        public static string MdClass(this string class_name) => "." + class_name;
        public static string MdAttrId(string id) => "#" + id;


        public static string? WrapAttributes(params string?[] attr)
        {
            // Empty entries are removed; if nothing remains, the result is an empty string rather
            // than {}.
            string? temp = attr?.ToText(" ", removeempty: true);
            if (string.IsNullOrEmpty(temp)) return "";
            return "{" + temp + "}";
        }

        public static string? MdDataId(this string value) => MdAttributes(("data-id", value));

        public static string? MdDataId(this TContent ormfield)
        {
            // Only string values produce a data-id; values of other types and null give null.
            var value = ormfield.GetValue() as string;
            if (value == null) return null;
            return value.MdDataId();
        }

        public static string? MdDataName(this string? value) => value == null? null : MdAttributes(("data-name", value));
        public static string? MdDataName(this ORMField ormfield) => MdDataName(ormfield.PropertyName);

        public static string MdClass(this Enum _enum) => MdClass(_enum.ToString().ToLower());
        /// <summary>
        /// For example, gear with the default prefix gives .bi-gear.
        /// </summary>
        public static string MdIcon(this string name, string prefix = "bi") => MdClass(prefix + "-" + name);

        /// <summary>
        /// For example, ("Intro", 2) gives "## Intro".
        /// </summary>
        public static string MdHeading(this string text, int size) => new[] { TextUtils.RepeatString("#", size), text }.ToText(" ");

        public static string MdQuote(this string text) => MdQuote([text]);
        public static string MdQuote(this string[] text) => text.ToTextLines(false, 1, null, false, null, false, "> ").BreakLineAtEnd(null);


        public static string MdBreakLine = "<br>";
        public static string MdMergeParts(this IEnumerable<string> lines, int numberOfBreakLines = 2, bool convertInternalLines = false)  =>
            lines.Select(x => convertInternalLines? x.AppendAfterInternalLineEndings(MdBreakLine): x).ToTextLines(numberOfBreakLines);

        public static string HorizontalLine() => TextUtils.RepeatString("_", 3);

        public static string CreateMenuItem(string caption, bool isleaf, int level)
        {
            // The html file name derived from the caption is URL-escaped, so spaces become %20.
            var filename = Uri.EscapeDataString(caption.WithFileExt(FileExt.html));
            var anchor_url = "#" + caption.Replace(" ", "-").ToLower();

            // Leaf nodes get the class content and other nodes get collapsible; the escaped file
            // name is stored in data-name.
            var link = caption.BuildMdLink("#", isleaf? "content": "collapsible", data_name: filename);

            // Two spaces per level produce a nested Markdown list, e.g. level 2 gives four spaces
            // followed by "- ".
            return TextUtils.RepeatString("  ", level) + "- " + link;

        }

        public static async Task<Result<string>> CreateMenu(MenuNode menutree)
        {
            var r = new Result<string>();



            List<string>? md_lines = new List<string>();

            await menutree.TraverseTree(menutree, md_lines, async (o, x) =>
            {
                // The root is skipped; every other node adds one item, with markup removed from
                // its caption.
                if (!o.IsRoot) x.Add(CreateMenuItem(o.Caption.RemoveMarkup(), o.IsLeaf, o.Level));
                return x;
            });
            r.Object = md_lines.ToTextLines();

            return r;



        }


        public static string Table(Table table)
        {
            // Switches the Spectre table to a Markdown border before exporting it as text.
            table.MarkdownBorder();
            var text = table.ExportTextWithAlterConsole();
            return text;
        }

        internal static string Details(string summary, string contents)
        {
            // The HTML details and summary tags render as a collapsible block; each tag and each
            // part goes on its own line.
            return (new string[] { "<details>", "<summary>", summary, "</summary>", contents, "</details>" }).ToTextLines();   
         }
    }
}
