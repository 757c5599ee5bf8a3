using System;
using System.Collections.Generic;
using System.IO;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.ORM.Model.Logging;

namespace tornevo.Core.Utils.Markdown;

/// <summary>
/// Provides functionality to convert Markdown text into various formats.
/// </summary>
/// <remarks>The <see cref="MdConvert"/> class supports converting Markdown text to HTML and other rendered
/// formats using customizable options such as CSS styles and metadata. It is designed to handle complex Markdown
/// structures, including front matter and tables, and allows for additional styling and formatting through optional
/// parameters.  This class is suitable for applications that need to process Markdown content for display or
/// storage.</remarks>
public static class MdConvert
{
    /// <summary>
    /// Converts a Markdown file to HTML format.
    /// </summary>
    /// <remarks>
    /// The method reads the Markdown file, extracts any metadata, and converts the Markdown content to HTML.
    /// Optional CSS files and wrapper div elements can be specified to customize the HTML output.
    /// This method handles exceptions and returns a failed result if the conversion process encounters any errors.
    /// </remarks>
    /// <param name="md_file">The path of the Markdown file to be converted.</param>
    /// <param name="css_files">An array of paths to CSS files to be included in the HTML output. Can be null if no CSS files are needed.</param>
    /// <param name="wrap_divs">An array of strings representing the div elements to wrap around the HTML content. Can be null if no wrapper divs are needed.</param>
    /// <returns>
    /// A <see cref="Result{T}"/> containing the HTML representation of the Markdown file.
    /// The result includes success or failure information and the converted HTML content.
    /// </returns>
    public static Result<string> ConvertMdFileToHtml(string md_file, string[]? css_files = null, string[]? wrap_divs = null)
    {
        var result = new Result<string>();

        // Parse the Markdown file into content and frontmatter
        var markdownFile = MarkdownFileUtils.ParseMarkdownFile(md_file);
        // The content excludes the front matter block, so front matter never reaches the HTML
        // body.
        string md = markdownFile.Content;
        Dictionary<string, object> frontmatter = markdownFile.FrontMatter;

        Result<string> r = MdConvert.ConvertToHtml(md, frontmatter, css_files, wrap_divs);
        // The parse step is outside the try in ConvertToHtml, so a missing or unreadable file
        // surfaces as an exception here rather than as a failed result.
        if (result.Check(r).Finished)
            result.Object = r.Object;

        return result;
    }
    /// <summary>
    /// Converts markdown text to HTML, applying optional CSS styling and div wrapping.
    /// </summary>
    /// <param name="markdown_text">The markdown text to convert.</param>
    /// <param name="frontmatter">Front matter metadata (currently unused but kept for API compatibility).</param>
    /// <param name="css_files">Array of CSS file paths to include in the header. Can be null.</param>
    /// <param name="wrap_divs">Array of CSS classes to wrap the content in div tags. Can be null.</param>
    /// <returns>A Result containing the converted HTML string.</returns>
    public static Result<string> ConvertToHtml(
        string markdown_text,
        Dictionary<string, object> frontmatter,
        string[]? css_files,
        string[]? wrap_divs = null)
    {
        var result = new Result<string>();

        try
        {
            // Build HTML content with CSS header if needed
            var helper = new System.Text.StringBuilder();

            // A null or empty array writes no head block at all, so the default stylesheet in
            // HtmlHeaderCss is not applied on this path.
            if (css_files?.Length > 0)
            {
                helper.AppendLine(Markdown.HtmlHeaderCss(css_files));
            }

            // The head block and body are concatenated, not nested in an html element.
            helper.AppendLine(Markdown.ToHtml(markdown_text));
            string render_html = helper.ToString();

            // Apply div wrapping if specified
            result.Object = HTMLUtils.WrapInDiv(render_html, null, wrap_divs);
        }
        catch (Exception exception)
        {
            result.AddException("ConvertToHtml error", exception, MessageVisibility.Internal);
        }

        return result;
    }

    /// <summary>
    /// Converts Markdown files to HTML and returns the rendered information.
    /// </summary>
    /// <remarks>
    /// This method processes a collection of Markdown file paths, optionally merging them into a single file.
    /// Generates HTML for each file and produces related metadata for rendering. This method supports
    /// additional CSS stylesheets for customizing the HTML output. Errors during processing are captured in
    /// the result object.
    /// </remarks>
    /// <param name="mdfiles">The collection of Markdown file paths to be converted to HTML.</param>
    /// <param name="cssfiles">An optional array of CSS file paths to be included in the HTML output. Defaults to null.</param>
    /// <param name="merge">A boolean value indicating whether to merge all Markdown files into a single output. Defaults to false.</param>
    /// <param name="convert">An optional function to process file paths during conversion. Defaults to null.</param>
    /// <returns>A result object containing the list of rendered HTML information or error details if the operation fails.</returns>
    public static Result<List<RenderInfo>> ToHtml(
        IEnumerable<string> mdfiles,
        string[]? cssfiles = null,
        bool merge = false,
        Func<string, string>? convert = null,
        MarkdownConverterType converterType = MarkdownConverterType.Markdig)
    {
        if (merge)
        {
            // Merging replaces the input list with the single merged file, so only one RenderInfo
            // is produced in that mode.
            MarkdownFileUtils.MarkdownFile merged = MarkdownFileUtils.MergeMarkdownFiles(mdfiles, true);
            mdfiles = new[] { merged.FileInfo.FullName };
        }

        var result = new Result<List<RenderInfo>>();
        result.Object = new List<RenderInfo>();

        foreach (var file in mdfiles)
        {
            // Log
            Configuration.ConsoleOut.LogInfo($"Converting {file} to HTML");

            var mfiles = new List<string>();
            
            // Expand to control dir inc htmlfiles...
            var fi = new FileInfo(file);
            // Each entry is expanded to the files it covers, so a directory yields all of its
            // files.
            var fileresults = FileSystem.GetAllFiles(fi, false);
            if (fileresults.Finished)
            {
                mfiles.AddRange(fileresults.Object!);
            }
            else
            {
                // A failed expansion stops the whole loop, leaving later entries unconverted while
                // the result still holds those already done.
                break;
            }

            // Iterate over given paths 
            foreach (var mfile in mfiles)
            {
                Result<RenderInfo> r;
                    
                // Call right converter
                switch (converterType)
                {
                    case MarkdownConverterType.Markdig:
                        r = ConvertToHtml_MarkDig(mfile, cssfiles, convert);
                        break;
                    
                    case MarkdownConverterType.Pandoc:
                        r = MarkdownConverter.ConvertToHtml_Pandoc(mfile, cssfiles);
                        break;
                    default:
                        // An unknown converter type aborts immediately and discards nothing
                        // already collected in the result.
                        result.AddError("Invalid converter type");
                        return result;

                }
                    
                // Successful renders are collected; failures add their messages but do not stop
                // the remaining files.
                if (r.Finished)
                    result.Object!.Add(r.Object!);
                else
                    result.MergeItems(r);
            }

        }
        return result;
    }

    /// <summary>
    /// Converts a Markdown file to HTML format and returns the render information.
    /// </summary>
    /// <remarks>
    /// This method utilizes a specified Markdown converter to process the input file. It retrieves
    /// the file's name and attempts to convert the content into HTML format. The method allows for
    /// optional CSS files to style the output and further modification via a custom conversion function.
    /// </remarks>
    /// <param name="file">The path to the Markdown file to be converted.</param>
    /// <param name="cssfiles">An optional array of CSS file paths to be included in the HTML output. Can be null if no CSS files are needed.</param>
    /// <param name="convert">An optional function that can be applied to modify the output file name. Can be null if no file name modification is required.</param>
    /// <returns>A Result object containing the render information for the converted HTML content or error information if the conversion fails.</returns>
    private static Result<RenderInfo> ConvertToHtml_MarkDig(string file, string[]? cssfiles, Func<string, string>? convert)
    {
        var result = new Result<RenderInfo>();

        var r = ConvertMdFileToHtml(file, cssfiles);
        // Whitespace-only HTML yields a result with no Object and no error, which ToHtml then
        // treats as not finished.
        if (r.Finished && !String.IsNullOrWhiteSpace(r.Object))
        {
            var fi = new FileInfo(file);
            var fileName = fi.Name;
            var fileNameWithoutExt = fi.GetNameWithoutExtension();
            var fileNameWithExt = fileNameWithoutExt.WithFileExt(FileExt.html);
            
            if (convert != null)
                fileNameWithExt = convert(fileNameWithExt);
            
            result.Object = new RenderInfo(content: r.Object,
                                                format: TextFormatEnum.HTML,
                                                filename: fileNameWithExt);

        }

        return result;
    }

    public enum MarkdownConverterType
    {
        Markdig,
        Pandoc
    }
}
