/*
 * Reads, merges and writes Markdown files that begin with a YAML front matter block between ---
 * lines. Parsing splits the text into front matter, deserialized with YamlDotNet into a
 * dictionary, and body content; saving writes the same layout back. Merging combines front matter,
 * with later files overriding earlier keys, joins contents line by line, and can save the result
 * as merged.md in the shallowest source folder.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using tornevo.Core.API.Utils.Extensions;
using YamlDotNet.Serialization;

namespace tornevo.Core.Utils.Markdown
{



    public static class MarkdownFileUtils
    {



        public class MarkdownFile
        {
            public Dictionary<string, object> FrontMatter { get; set; }
            public string Content { get; set; }

            public FileInfo FileInfo { get; set; }

            public void SaveToFile(FileInfo file = null)
            {
                // If no file is given, the object's own FileInfo is used; ParseMarkdownFile sets
                // it, and so does merging when saving is requested.
                if (file == null)
                {
                    file = this.FileInfo;

                }
                    

                var serializer = new SerializerBuilder().Build();
                string yamlString = serializer.Serialize(FrontMatter);

                // The layout matches what ParseMarkdownText reads back: ---, the YAML, ---, a
                // blank line, then the content.
                string contents = "---\n" + yamlString + "---\n\n" + Content;

                File.WriteAllText(file.FullName, contents);
            }
        }


        public static MarkdownFileUtils.MarkdownFile ParseMarkdownFile(string filePath)
        {

            string markdownText = File.ReadAllText(filePath);
            var markdown = ParseMarkdownText(markdownText);
            markdown.FileInfo = filePath.ToFileInfo();
            return markdown;



        }

        public static MarkdownFileUtils.MarkdownFile ParseMarkdownText(string? markdownText)
        {

            // Singleline lets the dot cross lines, and ^ anchors at the start of the text. Group 1
            // is the text lazily matched up to the next --- marker, and group 2 is everything
            // after it. Text that does not begin with --- gives empty groups, so the content is
            // empty.
            var frontMatchRegex = new Regex(@"^---\s*(.*?)\s*---\s*(.*)", RegexOptions.Singleline);
            var frontMatchResults = frontMatchRegex.Match(markdownText);

            var frontMatterYaml = frontMatchResults.Groups[1].Value;
            var contentMd = frontMatchResults.Groups[2].Value;

            var deserializer = new DeserializerBuilder().Build();
            var frontMatter = deserializer.Deserialize<Dictionary<string, object>>(frontMatterYaml);

            return new MarkdownFileUtils.MarkdownFile
            {
                FrontMatter = frontMatter,
                Content = contentMd
            };

        }


        public static string GetPathClosestToRoot(string path1, string path2)
        {
            string fullPath1 = Path.GetFullPath(path1);
            string fullPath2 = Path.GetFullPath(path2);

            // Depth is the number of directory separators in the full path. On a tie the first
            // path wins, e.g. /a/b (2) is chosen over /a/b/c (3).
            int depth1 = fullPath1.Count(c => c == Path.DirectorySeparatorChar);
            int depth2 = fullPath2.Count(c => c == Path.DirectorySeparatorChar);

            return depth1 <= depth2 ? path1 : path2;
        }


        


            public static MarkdownFileUtils.MarkdownFile MergeMarkdownFiles(IEnumerable<MarkdownFile> markdownFiles, bool saveFile)
        {
            var mergedFrontMatter = new Dictionary<string, object>();
            var mergedContent = new StringBuilder();

            foreach (var file in markdownFiles)
            {
                // Keys from later files overwrite earlier ones; files without front matter only
                // contribute content.
                if (file.FrontMatter != null && file.FrontMatter.Any())
                    foreach (var entry in file.FrontMatter)
                    {
                        mergedFrontMatter[entry.Key] = entry.Value;
                    }

                // AppendLine adds a line ending after each file's content, so consecutive files
                // are separated by a newline.
                mergedContent.AppendLine(file.Content);
            }

            var mergedFile = new MarkdownFileUtils.MarkdownFile
            {
                FrontMatter = mergedFrontMatter,
                Content = mergedContent.ToString()
            };

            if (saveFile)
            {

                // The output folder is the source directory with the fewest separators, found by
                // comparing the directories in pairs.
                var path = markdownFiles.Select(x => x.FileInfo.DirectoryName).Aggregate(GetPathClosestToRoot);
                var path_name = System.IO.Path.Combine(path, "merged.md");
                mergedFile.FileInfo = new FileInfo(path_name);
                mergedFile.SaveToFile();


            }

            return mergedFile;
        }


        internal static MarkdownFileUtils.MarkdownFile MergeMarkdownFiles(IEnumerable<string> mdfiles, bool safeFile)
        {
            // Each path is parsed with ParseMarkdownFile, so every merged file carries the
            // FileInfo needed to choose the save folder.
            return MergeMarkdownFiles(mdfiles.Select(x => ParseMarkdownFile(x)),safeFile);
        }


        public static List<string> ExtractImageUrls(string markdownFilePath)
        {

            string markdownFileContent = File.ReadAllText(markdownFilePath);
            // Regular expression pattern to match image URLs in markdown
            string pattern = @"!\[.*?\]\((.*?)\)";

            // Retrieve all matches of image URLs from the markdown file
            MatchCollection matches = Regex.Matches(markdownFileContent, pattern);

            var urls = new List<string>();
            // Process each match and collect the image URL
            foreach (Match match in matches)
            {
                // Group 1 is the target inside ![alt](...), matched lazily up to the first closing
                // parenthesis. Any title after the path stays in it, e.g. ![x](a.png "t") yields
                // a.png "t".
                string imageUrl = match.Groups[1].Value;
                urls.Add(imageUrl);
        }
            return urls;
        }
    }


}
