/*
 * Writes a small markdown file with front matter, a heading and a table into a fresh temp folder.
 * It checks the parser's front matter and then the HTML conversion with one stylesheet and one
 * wrapper class. The folder is removed in finally.
 */
using System;
using System.IO;
using tornevo.Core.Utils.Markdown;
using Xunit;

namespace Core.Tests.Docs;

public class MarkdownTests
{
    [Fact] // C74 + C75: a markdown file with front matter becomes HTML with its stylesheet, table and wrapper; the front matter stays out
    public void ConvertMdFileToHtml_FrontMatterTableCssAndWrapper()
    {
        var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "md_" + Guid.NewGuid().ToString("N"))).FullName;
        try
        {
            var file = Path.Combine(dir, "guide.md");
            // The block between the two --- lines is front matter: it must be parsed as keys and
            // kept out of the HTML.
            File.WriteAllText(file, "---\ntitle: Οδηγός\n---\n# Τιμές\n\n| Είδος | Τιμή |\n|--|--|\n| Καφές | 2,50 |\n");

            var parsed = MarkdownFileUtils.ParseMarkdownFile(file);
            Assert.Equal("Οδηγός", parsed.FrontMatter["title"]);

            var res = MdConvert.ConvertMdFileToHtml(file, new[] { "style.css" }, new[] { "markdown-body" });
            Assert.False(res.HasErrors);
            var html = res.Object;
            Assert.Contains("style.css", html);
            Assert.Contains("<td>Καφές</td>", html);
            Assert.Contains("markdown-body", html);
            Assert.DoesNotContain("title:", html);
            // The wrapper's class has to appear before the first heading, so the content sits
            // inside the wrapper. If either string were missing, IndexOf would return -1 and the
            // order check would be meaningless.
            Assert.True(html.IndexOf("markdown-body", StringComparison.Ordinal) < html.IndexOf("<h1", StringComparison.Ordinal));
        }
        finally { Directory.Delete(dir, true); }
    }
}
