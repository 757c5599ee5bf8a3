/*
 * Turns Markdown text into HTML through one shared Markdig pipeline, built on the first ToHtml
 * call, that treats soft line breaks as hard breaks and adds the advanced extensions. An MdTable
 * is first written as pipe-table Markdown by ToMarkdownTable and then rendered. Nested tables,
 * stored under placeholder keys, are rendered separately and spliced into the result by string
 * replacement. The remaining helpers build links, attribute blocks, lists, emphasis and wrapper
 * divs through string.Format.
 */
using tornevo.Core.API.Utils;
using Markdig;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data.SqlTypes;
using System.Linq;



namespace tornevo.Core.API
{
    /// <summary>
    /// Markdown class that manage all asp medium stuff
    /// </summary>
    public class Markdown
    {

        /// <summary>
        /// Stays null until SetupPipeline builds it; after that every ToHtml call reuses the same
        /// instance.
        /// </summary>
        private static MarkdownPipeline pipeline = null;
        public static string[] DefaultClass = { "markdown-body" };

        private static void SetupPipeline()
        {
            if (pipeline == null)
            {
                var pipelinebuilder = new MarkdownPipelineBuilder();
                pipelinebuilder.UseSoftlineBreakAsHardlineBreak(); // this is used to support line break as in github
                pipeline = pipelinebuilder.UseAdvancedExtensions().Build();
            }
        }

        public static string ToHtml(string text, string[] classes)
        {
            var result = ToHtml(text);

            // The div is added only for a non-empty class list. For example, {"markdown-body"}
            // yields "<div  class='markdown-body' >…</div>".
            if (classes != null && classes.Any())
                result = WrapInDiv(result, classes);

            return result;
        }

        public static string ToHtml(string text)
        {
            SetupPipeline();
            var result = Markdig.Markdown.ToHtml(text, pipeline);
            return result;
        }

        public static string Link(string text, string url, params (string, string)[] attr)
        {
            // Link("home", "/x", ("target", "_blank")) gives "[home](/x){target=_blank}". The
            // braces form a generic attribute block, which the advanced-extensions pipeline reads.
            return $"[{text}]({url}){Attributes(attr)}";
        }

        public static string Attributes(params (string, string)[] attr)
        {
            // With no pairs, an empty string comes back, so a link gets no trailing braces.
            // Otherwise the pairs are joined with spaces as name=value inside one pair of braces.
            if (!attr.Any()) return "";
            else return $"{{{ string.Join(" ", attr.Select(x => $"{x.Item1}={x.Item2}")) }}}";
        }


        /// <summary>
        /// Tries to convert an object table to a markdown table which will be converted in html
        /// 
        /// Format: Array of arrays
        /// 
        /// If first item is null an default from item will be created
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static string ToHtml(MdTable mdtable, string[] classes = null)
        {
            var md_md = ToMarkdownTable(mdtable);
            var md_html = ToHtml(md_md, classes);

            // A placeholder such as "[tableref_Col]" has no link definition, so it survives
            // rendering as plain text. Each nested table is rendered recursively with the
            // "nestedtable" class, and Replace swaps every occurrence of its key.
            if (mdtable.TablesRef != null && mdtable.TablesRef.Any())
            {
                foreach (var item in mdtable.TablesRef)
                {
                    var placeholdername = item.Key;
                    if (md_html.Contains(placeholdername))
                    {
                        md_html = md_html.Replace(placeholdername, ToHtml(item.Value, new[] { "nestedtable" }));
                    }
                }
            }

            return md_html;
        }

        public static string ToMarkdownTable(MdTable mdtable)
        {
            var array = mdtable.GetArray();

            List<string[]> lines = new List<string[]>();
            // Each cell of GetArray's jagged array is turned into text by ToDefaultString. The
            // first row holds the headers, and a "--" delimiter row is inserted right after it.
            lines.AddRange(array.Select(row => row.Select(x => x.ToDefaultString()).ToArray()).ToList());

            // add header/line delimeter
            lines.Insert(1, lines.First().Select(x => "--").ToArray());

            // A vertical table keeps its headers in the first cell of each line, so that cell is
            // bolded on every line.
            if (mdtable.IsVertical)
            {
                foreach (var line in lines)
                {
                    var header = line[0];
                    line[0] = Wrap("**{0}**", header);
                }
            }

            // Cells are joined with " | " and rows with "\n", without outer pipes. Columns A and B
            // with one row 1, 2 give "A | B\n-- | --\n1 | 2".
            string markdown = string.Join("\n", lines.Select(line => string.Join(" | ", line)));


            return markdown;
        }

        public static string ArrayToList(string[] array)
        {
            return string.Join("\n", array.Select(x => $"* {x}"));
        }

        /// <summary>
        /// A pipe is escaped so that it does not split a table cell. CommonAPI.NEWLINE becomes
        /// "&lt;/br&gt;" so that a multi-line value stays in one table row.
        /// </summary>
        private static readonly (string, string)[] specialchars =
        {
            ("|","\\|"),
            (CommonAPI.NEWLINE,"</br>")
        };

        /// <summary>
        /// Returns the rewritten text only if at least one replacement happened, and otherwise
        /// null, which tells the caller to keep the original. "a|b" gives "a\|b", while "ab" and
        /// null both give null.
        /// </summary>
        public static string HasSpecialCharacters(string text)
        {
            var hasspecialchars = false;
            if (text != null)
            {
                foreach (var item in specialchars)
                {
                    if (text.Contains(item.Item1))
                    {
                        text = text.Replace(item.Item1, item.Item2);
                        hasspecialchars = true;
                    }
                }
            }
            return hasspecialchars ? text : null;
        }



        /// <summary>
        /// Returns a fixed HTML head that declares UTF-8 and links an external stylesheet.
        /// </summary>
        public static string HtmlHeaderCss()
        {
            return @"<head>
            <meta charset='UTF-8'>
            <link rel='stylesheet' type='text/css' href='https://files.example/release-notes/github-markdown.css'>
            </head>";
        }



        /// <summary>
        /// The format must contain {0}, and any other literal braces in it must be doubled. The
        /// content is passed as an argument, so braces inside it are not parsed.
        /// </summary>
        public static string Wrap(string format, string content) => string.Format(format, content);
        public static string WrapInDiv(string text, params string[] classes)
        {


            string div_classes = "";

            if (classes.Any())
            {
                var cs = string.Join(" ", classes);
                div_classes += $" class='{cs}' ";
            }
            // The doubled braces leave a literal "{0}" in the format for Wrap to fill, so text
            // containing braces is inserted unchanged.
            return Wrap($"<div {div_classes}>{{0}}</div>", text);
        }

        /// <summary>
        /// The interpolated string leaves "`{0}`", so the content is set inside backticks.
        /// </summary>
        internal static string InlineCode(string content) => Wrap($"`{{0}}`", content);
        /// <summary>A fenced code block (the Utils.Markdown form).</summary>
        public static string Code(string content, string lang = null) => global::tornevo.Core.Utils.Markdown.Markdown.Code(content, lang);

        /// <summary>
        /// The bold and italic helpers wrap the content in ** and * respectively.
        /// </summary>
        internal static string EmphasisBold(string content) => Wrap("**{0}**", content);
        internal static string EmphasisItalic(string content) => Wrap($"*{{0}}*", content);
    }
}
