/*
 * Builds and rewrites HTML strings. Rewriting parses the HTML with HtmlAgilityPack, runs a
 * callback on each node an XPath selects and serializes the changed document, recording each old
 * and new attribute value. ReplaceWithEmbeddedImages uses this to inline every img source as a
 * base64 data URI downloaded over HTTP, and to point every link at "#". Building is plain string
 * assembly: WrapInTag produces one element with optional id, attributes and classes, and the head,
 * body, script, stylesheet and document helpers are layered on it. StripTags removes tags with a
 * regular expression.
 */
using AngleSharp.Text;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// Result of Replace: Object receives the serialized HTML after the callback ran, and Object2
    /// receives one (old, new) attribute pair for each node processed, in document order.
    /// </summary>
    public class ResultHtmlAction : ResultPair<string, (string, string)[]>
    {
        public ResultHtmlAction() : base()
        {
        }
    }

    public static class HTMLUtils
    {
        /// <summary>
        /// The lazy pattern matches each tag from its "&lt;" to the nearest "&gt;". Each match is
        /// lowercased and kept only if excludetags holds that exact full text, including brackets,
        /// so entries must look like "&lt;br&gt;". A kept tag is returned in its original case.
        /// Example: "&lt;B&gt;hi&lt;/B&gt;" with excludetags {"&lt;b&gt;"} gives "&lt;B&gt;hi".
        /// </summary>
        public static string StripTags(this string input, string[] excludetags = null)
        {
            // declaring variable replacement as String.Empty.  
            string replacement = string.Empty;
            // Regular Expression to remove HTML tags.  
            return Regex.Replace(input, "<.*?>", m =>
            {
                // Converting matched value to lower case  
                string matchValue = m.Value.ToLower();
                // Checking whether the matched value exist in the string array.  
                if (excludetags != null && excludetags.Contains(matchValue, StringComparison.Ordinal)) return m.Value;
                return replacement;
            });
        }

        public static Result<string> ReplaceWithEmbeddedImages(string html)
        {
            Result<string> result = new();

            // Images are handled first, then links. Each step feeds its output to the next only
            // when it reports Finished; otherwise its items are merged into result and the
            // unchanged html carries on.
            ResultHtmlAction res_src = html.Replace("//img[@src]", ConvertToEmbeddedImage);
            if (res_src.Finished) html = res_src.Object; else result.MergeItems(res_src);

            ResultHtmlAction res_href = html.Replace("//a[@href]", DisableLinks);
            if (res_href.Finished) html = res_href.Object; else result.MergeItems(res_href);

            result.Object = html;

            return result;
        }

        /// <summary>
        /// Mutates the node in place. The new src comes from a blocking download, so a failed
        /// request throws out of Replace rather than being recorded in a result.
        /// </summary>
        public static (string, string) ConvertToEmbeddedImage(HtmlNode anchor)
        {
            string href = anchor.GetAttributeValue("src", "");
            string href_new = ConvertToEmbeddedImage(href);

            anchor.SetAttributeValue("src", href_new);

            return (href, href_new);
        }

        /// <summary>
        /// Every link is pointed at "#" whatever it held before; the returned pair keeps the old
        /// href, which is empty when the attribute was missing.
        /// </summary>
        public static (string, string) DisableLinks(HtmlNode element)
        {
            string href_attr = element.GetAttributeValue("href", "");
            string href = "#";

            element.SetAttributeValue("href", href);

            return (href_attr, href);
        }

        public static ResultHtmlAction Replace(this string html, string selectnodes, Func<HtmlNode, (string, string)> action)
        {
            ResultHtmlAction resultAction = new ResultHtmlAction();
            List<(string, string)> hrefs = new List<(string, string)>();

            // The callbacks change nodes of this parsed document, and the output below is its
            // re-serialized InnerHtml, so formatting may differ from the input even when nothing
            // matched.
            var encoder = new HtmlDocument();
            encoder.LoadHtml(html);

            // Select all elements matching the given XPath
            var elements = encoder.DocumentNode.SelectNodes(selectnodes);

            // SelectNodes returns null when nothing matches, which leaves Object2 empty and Object
            // as the re-serialized input.
            if (elements != null)
            {
                // Loop through each selected element
                foreach (HtmlNode element in elements)
                {
                    hrefs.Add(action.Invoke(element));
                }
            }

            resultAction.Object2 = hrefs.ToArray();
            resultAction.Object = encoder.DocumentNode.InnerHtml;

            return resultAction;
        }

        public static string ConvertToEmbeddedImage(string href_url)
        {
            var bytesImage = DownloadImage(href_url);
            return ConvertToEmbeddedImage(bytesImage);
        }

        public static string ConvertToEmbeddedImage(byte[] bytesImage)
        {
            string base64 = Convert.ToBase64String(bytesImage);

            // The MIME type is fixed at image/jpeg; the bytes are not inspected.
            string imageType = "image/jpeg";
            return "data:" + imageType + ";base64," + base64;
        }

        public static byte[] DownloadImage(string imageUrl)
        {
            HttpClient client = Configuration.HttpClient;
            var downloadImageTask = client.GetByteArrayAsync(imageUrl);
            // This blocks on the async download using the shared Configuration.HttpClient.
            // GetAwaiter().GetResult() rethrows the original exception instead of wrapping it in
            // an AggregateException.
            var downloadImageResult = downloadImageTask.GetAwaiter().GetResult();
            return downloadImageResult;
        }

        static string doctype = "<!DOCTYPE html>";
        public static string ToHtml(string html, string[] classes)
        {
            // When no classes are given, the html is returned unchanged; the doctype is not added
            // here.
            if (classes != null && classes.Any()) html = html.WrapInDiv(null, classes);
            return html;
        }

        public static string WrapInHTML(string head, params string[] parts)
        {
            // The head and the parts are placed directly inside the html element. To get a body
            // element, pass the output of WrapInBody as a part.
            string body = TextUtils.ToTextLines(new string[] { head + TextUtils.ToTextLines(parts) });
            string doc = TextUtils.ToTextLines(new string[]
            {
                doctype
                ,WrapInTag(body, "html")
            });

            return doc;
        }

        public static string HTMLHead(string[] href, string[] scriptfiles, string title, bool wrapInHead = true)
        {
            List<string> headContents = new();

            if (title != null) headContents.Add("<title>" + title + "</title>");
            if (href != null && href.Any()) headContents.Add(HtmlHeadCss(href));
            // The head helpers are called with wrapInHead false, because the combined contents are
            // wrapped only once below. Each section is omitted when its input is null or empty.
            if (scriptfiles != null && scriptfiles.Any()) headContents.Add(HTMLHeadScript(scriptfiles, false));

            string res = TextUtils.ToTextLines(headContents);
            if (wrapInHead) res = WrapInHead(res);

            return res;
        }

        public static string WrapInBody(string bodyContents, string id = null, params string[] classes)
        {
            return WrapInTag(bodyContents, "body", id: id, classes: classes);
        }

        public static string WrapInHead(string headContents, bool viewport = true)
        {
            return WrapInTag(TextUtils.ToTextLines(new string[] { "<meta charset='UTF-8'>", viewport ? "<meta name='viewport' content='width=device-width, initial-scale=1.0'>" : "", headContents }, true), "head");
        }

        public static string HTMLScript(params (string type, string src, string contents)[] scriptfiles)
        {
            // A null src yields no src attribute, because WrapInTag drops attributes whose value
            // is null; a null type falls back to text/javascript.
            string scripts = scriptfiles.Select(x => WrapInTag(x.contents, "script", null, new (string, string)[] { ("type", x.type ?? "text/javascript"), ("src", x.src) })).ToTextLines();
            return scripts;
        }

        public static string HTMLHeadScript(string[] scriptfiles, bool wrapInHead = true)
        {
            string scripts = HTMLScript(scriptfiles.SelectToArray(x => new ValueTuple<string, string, string>(null, x, null)));
            if (wrapInHead) scripts = WrapInHead(scripts);

            return scripts;
        }

        public static string HtmlHeadCss(string[] href, bool wrapInHead = false)
        {
            var linkElements = href.Select(x => "<link rel='stylesheet' type='text/css' href='" + x + "'>");
            string result = TextUtils.ToTextLines(linkElements);
            if (wrapInHead) result = WrapInHead(result);
            return result;
        }

        public static string Wrap(string format, string content)
        {
            return string.Format(format, content);
        }

        public static string WrapInTag(string innerContents, string tag, string id = null, (string, string)[] attr = null, params string[] classes)
        {
            string sclasses = "";
            if (classes != null && classes.Any())
            {
                var join = string.Join(" ", classes);
                sclasses += " class='" + join + "' ";
            }

            string sid = id != null ? "id='" + id + "'" : "";
            tag = tag.Trim();

            // Each attribute becomes name='value' with single quotes. Pairs with a null value
            // contribute an empty string.
            var attrString = attr?.Select(x => x.Item2 != null ? $"{x.Item1}='{x.Item2}' " : "").ToTextLines();

            // The tag name, id, attributes and classes become part of the format string passed to
            // string.Format below, so they must not contain braces. Example: tag "div", id "main"
            // and classes "a", "b" give an opening tag holding div, id='main' and class='a b'.
            string tagProps = new[] { tag, sid?.Trim(), attrString?.Trim(), sclasses?.Trim() }.ToText(" ", true);

            string endTag = tag;
            var appendWithNewLine = !string.IsNullOrEmpty(innerContents);
            // With non-empty contents, the opening tag, the contents and the closing tag are
            // joined with CommonAPI.NEWLINE. Otherwise they are joined with nothing, giving for
            // example "<div></div>".
            var res = Wrap(new string[] { "<" + tagProps + ">", "{0}", "</" + endTag + ">" }.ToText(appendWithNewLine ? CommonAPI.NEWLINE : "", false), innerContents.BreakLineAtEnd().BreakLineAtBegin());
            return res;
        }

        public static string WrapInDiv(this string text, string id, params string[] classes) => WrapInTag(text, "div", id: id, classes: classes);

        public static string HTMLBody(string bodyText)
        {
            var body = WrapInTag(bodyText, tag: "body");
            return body;
        }
    }
}
