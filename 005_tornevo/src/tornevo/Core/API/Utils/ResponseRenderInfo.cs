/*
 * Holds a piece of text to render together with its format, optional timestamp, file name, root
 * folder, content type and label. ResponseRenderInfo is the variant fixed to ContentType.Response.
 * For log content, HighlightWords stores a markup copy in which the word "Error" is wrapped in red
 * console markup.
 */
using System.Text.RegularExpressions;
using tornevo.Core.API.Utils.AnsiConsoleExt;

namespace tornevo.Core.API.Utils;

public class ResponseRenderInfo : RenderInfo
{
    public ResponseRenderInfo(string content, TextFormatEnum format, DateTime? timestamp = null, string? filename = null, string? rootFolder = null, string? label = null)
        : base(content, format, timestamp, filename, rootFolder, ContentType.Response, label)
    {

    }
    
}
public class RenderInfo 
{
    public RenderInfo(string content, TextFormatEnum format, DateTime? timestamp = null, string? filename = null, string? rootFolder = null, ContentType contenttype = ContentType.Response, string ?label = null)
    {
        TimeStamp = timestamp;
        Content = content;
        Format = format;
        Filename = filename;
        RootFolder = rootFolder;
        Contenttype = contenttype;
        Label = label;
    }

    public DateTime? TimeStamp { get; }
    public string Content { get; set; }
    public string? Filename { get; set; }
    public TextFormatEnum Format { get; set; }
    public string? RootFolder { get; set; }

    public ContentType Contenttype { get; }
    public string? Label
    {
        get; private set;
    }
    /// <summary>
    /// Falls back to the content type's name when no label was given.
    /// </summary>
    public string GetKeyLabel => Label ?? Contenttype.ToString();
    public string? Highlighted { get; private set; }
    /// <summary>
    /// Only Logs content is highlighted. For other types, Highlighted stays null.
    /// </summary>
    public void HighlightWords()
    {
        if( Contenttype == ContentType.Logs)
        {
            string? c = ((String?)Content)?.EnsureMarkup();
            Highlighted = HighlightWords(c, new string[] { "Error" }, "[red]", "[/]");
        }
    }
    public static string HighlightWords(string input, string[] wordsToFind, string wrapStart, string wrapEnd)
    {
        // The words are escaped and matched whole-word and case-insensitively, and the original
        // casing is kept. For example, "an error here" becomes "an [red]error[/] here".
        string pattern = $@"\b({string.Join("|", wordsToFind.Select(Regex.Escape))})\b";
        return Regex.Replace(input, pattern, match => wrapStart + match.Value + wrapEnd, RegexOptions.IgnoreCase);
    }
    public string ToTextLine() => new string[] { Content }.ToText('\t');
    /// <summary>
    /// For Markdown, EnsureMarkup is applied to Content itself and stored back, so every call
    /// reapplies it to the already converted text.
    /// </summary>
    public string GetContent()
    {
        if (Format == TextFormatEnum.Markdown)
            this.Content = Content?.EnsureMarkup();
        return Content;
    }
    
}
