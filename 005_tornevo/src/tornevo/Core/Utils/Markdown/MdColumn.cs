using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.Utils.Markdown;

/// <summary>
/// Represents a column of content within a structured data set.
/// </summary>
/// <remarks>The <see cref="MdColumn"/> class encapsulates a collection of values that can be added or retrieved.</remarks>

public class MdColumn : List<TContent>, TColContent
{
    public string Header { get; private set; }
    /// <summary>
    /// The caption is the translated header, while Header stays the raw dictionary key used by
    /// MdTable.
    /// </summary>
    public string HeaderCaption => Translations.S(this.Header);

    public MdColumn(TColContent values)
    {
        // This constructor leaves Header null; use the overload with a header when the column is
        // keyed in a table.
        AddValues(values);
    }
    
    public MdColumn(string header) { this.Header = header; }
    public MdColumn(TColContent values, string header) : this(values) { this.Header = header; }
    public MdColumn(ContentText header) : this(header.Value) { }
    
    public void AddValues(TColContent values)
    {
        foreach (var value in values)
        {
            Add(value);
        }
    }

    public void AddValue(TContent value) => Add(value);

    public List<TContent> ToList() => new List<TContent>(this);

    /// <summary>
    /// Selects the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    IEnumerable<string> TColContent.SelectA(Func<TContent, string> value) => this.Select(value);

    public int Length => this.Count;

    /// <summary>
    /// A new ContentText is built on every access, so hash-based placeholders from it differ
    /// between calls.
    /// </summary>
    TContent TColContent.Header => new ContentText(this.Header);

    List<TContent>.Enumerator TColContent.GetEnumerator() => this.GetEnumerator();
}
/// <summary>
/// Represents a piece of textual content with a name and value.
/// </summary>
/// <remarks>The <see cref="ContentText"/> class is used to encapsulate a name-value pair where the name serves
/// as an identifier and the value holds the textual content. This class can be utilized in various scenarios such as
/// logging, configuration settings, or data storage.</remarks>
public class ContentText : LoggableBase, TContent<string>
{
    public string Value { get; set; }

    public string PropertyName { get; set; }

    public ContentText(string x) => this.Value = x;

    public ModelAttributes FieldAttributes { get; set; }
    
    string TContent<string>.Value { get; set; }

    Object TContent.GetValue() => Value;
    
    public string S(string lang = null)
    {
        return Translations.S(Value, lang, null, false, false);
    }

    public string Describe(LangEnum lang = LangEnum.el, DataTypes.DescriptionStyles style = DataTypes.DescriptionStyles.Default,
        bool onlyWithValue = false) => this.S(lang.ToString());
}
/// <summary>
/// Represents a markdown table, which is a specialized dictionary mapping column names to column configurations.
/// </summary>
/// <remarks>
/// The <see cref="MdTable"/> class provides functionality to customize the visibility and behavior of individual columns 
/// in a markdown table. It allows you to control whether specific columns are displayed or hidden, and it supports
/// initialization from an existing dictionary or as an empty table.
/// </remarks>
public class MdTable : Dict<TColContent>
{
    public string[] HeaderRow { get; set; }
    public bool IsVertical { get; set; } = false;
    public Dict<MdTable> TablesRef { get; set; }
    public MdOptions Options { get; set; }

    public MdTable(bool isvertical = false)
    {
        // Nested tables found while rendering are collected here under their placeholder text.
        this.TablesRef = new Dict<MdTable>();
        this.IsVertical = isvertical;
    }

    public MdTable(TColContent header, bool isvertical = false) : this(isvertical)
    {
        this.TablesRef = new Dict<MdTable>();
        if (header != null) SetHeader(header);
    }
    
    /// <summary>
    /// rows[0] is read before the null check below, so a null or empty list throws here.
    /// </summary>
    public MdTable(List<TColContent> rows, bool isvertical = false) : this(rows[0], isvertical)
    {
        if (rows != null)
        {
            // The header is already set by the chained constructor, so this only runs if that row
            // produced no header.
            if (HeaderRow == null) SetHeader(rows[0]);
            // The first row is added as data too, so the header values also appear as the first
            // data row.
            AddRows(rows);    
        }   
    }

    private void SetHeader(TColContent header)
    {
        if (header != null) HeaderRow = header.SelectA(x => x.S()).ToArray();
    }

    public void AddRows(List<TColContent> rows)
    {
        foreach (var row in rows) AddRow(row.ToList().ToArray());
    }

    public void AddRow(string[] row)
    {
        var values = row.Select(x => new ContentText(x)).ToArray();
        AddRow(values);
    }

    public void AddRow(TContent[] row)
    {
        for (int i = 0; i < row.Length; i++)
        {
            TContent value = row.ToList()[i];
            // Cells beyond the header width get a generated key, e.g. the fourth cell with three
            // headers goes under header_3.
            string header = HeaderRow.Length > i ? HeaderRow[i] : $"header_{i}";

            // Columns are created lazily per key, so the first row that reaches an index defines
            // that column.
            if (!ContainsKey(header)) { Add(header, new MdColumn(header)); }
            this[header].AddValue(value);
        }
    }


    private string[][] CreateHorizontalTable()
    {
        // The horizontal form is the vertical form with rows and columns swapped, so both share
        // the same filtering and padding.
        string[][] vtable = this.CreateVertivalTable();
        
        string[][] hTable = System.ArrayExtensions.ArrayExtensions.TransposeRowsAndColumns(vtable);

        return hTable;
    }
    
    private string[][] CreateVertivalTable()
    {
        var rows = new List<List<string>>();
        
        IEnumerable<TColContent> columns = this.ToList().Select(x => x.Value);
        
        List<List<string>> cols = columns.Select(x => GetTextValue(x)).ToList();
        
        // Every column must map to exactly one header; extra columns created under generated keys
        // make this throw.
        if (cols.Count != HeaderRow.Length) throw new Exception("column number mismatch");
        
        // Headers are filtered before columns are removed, because the index i must still line up
        // with the unfiltered columns.
        string[] headers = HeaderRow.Where((header, i) => !cols[i].All(string.IsNullOrWhiteSpace)).ToArray();
        cols.RemoveAll(x => x.All(string.IsNullOrWhiteSpace));
        
        // Max throws when every column was blank and removed.
        int rowlength = cols.Max(x => x.Count);
        
        // Short columns are padded with empty cells so the transpose produces equal-length rows.
        foreach (var col in cols) while (col.Count < rowlength) col.Add("");
        
        // The header becomes the first cell of each column, which becomes the header row after
        // transposing.
        for (int ci = 0; ci<cols.Count; ci++) cols[ci].Insert(0, headers[ci]);
        
        string[][] output = cols.Select(a => a.ToArray ()).ToArray();
        
        return output;
    }
    
    /// <summary>
    /// Compiles the markdown data to text.
    /// </summary>
    /// <param name="options">The options.</param>
    /// <returns></returns>
    public string[][] CompileToText(MdOptions options = null)
    {
        // Options is stored on the instance because GetTextValue reads it during compilation.
        this.Options = options ?? MdOptions.Default;
        return IsVertical ? CreateVertivalTable() : CreateHorizontalTable();
    }

    /// <summary>
    /// Gets the text value.
    /// </summary>
    /// <param name="column">The column.</param>
    /// <returns></returns>
    public List<string> GetTextValue(TColContent column)
    {
        return column.SelectA(value =>
        {
            string text = ValueToString(value, column.Header);
            return Options.GetValueWithAttributes(text, column.Header, true);
        }).ToList();
    }

    /// <summary>
    /// The hash code is part of the key, so identical headers from distinct objects yield different
    /// placeholders.
    /// </summary>
    private static string PlaceholderName(string prefix, TContent value) => $"[{prefix}_{value.PropertyName}_{value.GetHashCode().ToString() ?? ""}]";
    private string ValueToString(TContent value, TContent header)
    {
        // The nested table is replaced by a placeholder in the text and rendered separately by
        // Markdown.ToHtml after the outer table.
        if (value is MdTable reftable && PlaceholderName("tableref", header) is string placeholder)
        {
            // add its copy
            this.TablesRef.Add(placeholder, value.Copy(true) as MdTable);
            return placeholder;
        } 
        else if (value is ContentText text)
        {
            string tvalue = text.Value;
            // Pipes and newlines would break a Markdown table row, so they are escaped or turned
            // into line breaks; a null return means nothing changed.
            if (Markdown.HasSpecialCharacters(tvalue) is string replaced_value) tvalue = replaced_value;

            return tvalue;
        }
        else
        {
            if (value is TContent ormvalue)
            {
                string ov = ormvalue.GetValue()?.ToDefaultString();
                if (Markdown.HasSpecialCharacters(ov) is string ovr) ov = ovr;
                
                return ov;
            }
        }
        
        return null;
    }
}
/// <summary>
/// Provides utility methods for converting text into Markdown and HTML formats.
/// </summary>
/// <remarks>
/// This static class includes methods for handling Markdown pipeline setup, converting Markdown to HTML, 
/// handling table conversions, and embedding CSS styles in HTML output. It relies on the Markdig library for 
/// Markdown processing and offers functionality for rendering Markdown content to display on HTML pages.
/// </remarks>
public static class Markdown
{
    /// <summary>
    /// Built once on first use and reused for every conversion.
    /// </summary>
    private static Markdig.MarkdownPipeline pipeline = null;

    /// <summary>
    /// Sets up the markdown pipeline for processing.
    /// </summary>
    /// <returns>
    /// Configured <see cref="Markdig.MarkdownPipeline"/> with advanced extensions and softline breaks enabled.
    /// </returns>
    public static Markdig.MarkdownPipeline SetupPipeline()
    {
        if (pipeline == null)
        {
            Markdig.MarkdownPipelineBuilder markdownPipelineBuilder = new Markdig.MarkdownPipelineBuilder();

            // Single newlines in the source become line breaks in HTML instead of being joined
            // into one paragraph.
            Markdig.MarkdownExtensions.UseSoftlineBreakAsHardlineBreak(markdownPipelineBuilder);
            Markdig.MarkdownExtensions.UseAdvancedExtensions(markdownPipelineBuilder);
            
            pipeline = markdownPipelineBuilder.Build();
        }

        return pipeline;
    }

    /// <summary>
    /// Pipe is escaped so it is not read as a cell separator; newline becomes a break tag because a
    /// table row must stay on one line.
    /// </summary>
    private static readonly (string, string)[] specialchars = new (string, string)[] { ("|", @"\|"), (CommonAPI.NEWLINE, "</br>") };

    public static string ToHtml(string text, MdOptions options)
    {
        string[] defclass = options.DefaultClass;
        string result = ToHtml(text);
        
        // Add default classes to main div
        if (defclass != null && defclass.Any()) result = result.WrapInDiv(defclass);

        return result;
    }

    public static string ToHtml(string text)
    {
        SetupPipeline();
        string md1 = Markdig.Markdown.ToHtml(text, pipeline);
        return md1;
    }

    public static string ToHtml(MdTable mdtable, MdOptions options)
    {
        // From MdTable ot Text
        string text = Markdown.ToMarkdownTable(mdtable, options);

        // To html and cleanup
        string html = ToHtml(text, options);

        if (mdtable.TablesRef != null)
        {
            foreach (var kv in mdtable.TablesRef)
            {
                var key = kv.Key;
                // Each placeholder is replaced with the nested table's HTML, rendered with the
                // nestedtable class and recursing into its own nested tables.
                if (html.Contains(key))
                    html = html.Replace(key, ToHtml(kv.Value, MdOptions.NestedTable));
            }
        }

        return html;
    }

    /// <summary>
    /// Converts an MdTable object to a string in Markdown table format.
    /// </summary>
    /// <param name="mdtable">The MdTable object to be converted to Markdown table format.</param>
    /// <returns></returns>
    public static string ToMarkdownTable(MdTable mdtable, MdOptions options)
    {
        var lines = mdtable.CompileToText(options).ToList();
        // Inserts the separator row Markdown requires after the header, with one cell per column,
        // e.g. three headers give -- | -- | --.
        lines.Insert(1, lines.First().Select(x => "--").ToArray());

        // Header
        if (mdtable.IsVertical)
        {
            foreach (var line in lines)
            {
                string field = line[0];
                // In vertical tables the first cell of every line, including the header and
                // separator, is bolded as a row label.
                line[0] = Markdown.Wrap("**{0}**", field); 
            }
        }
        
        // Rows carry no leading or trailing pipe, e.g. a | b on each line.
        var md = String.Join("\n", lines.Select(line => String.Join(" | ", line)));

        return md;
    }
    
    public static string ArrayToList(string[] array)
    {
        return String.Join("\n", array.Select(x => "* " + x));
    }

    /// <summary>
    /// Returns null when nothing was replaced, so callers keep the original text; the replaced text
    /// only when a change was made.
    /// </summary>
    public static string HasSpecialCharacters(string text)
    {
        bool changed =false;
        
        if (text != null)
        {
            foreach ((string, string) specialchar in specialchars)
            {
                if (text.Contains(specialchar.Item1))
                {
                    text = text.Replace(specialchar.Item1, specialchar.Item2);
                    changed = true;
                }
            }   
        }
        
        if (changed) return text;
        return null;
    }

    static string default_hrefcss = "https://files.example/release-notes/github-markdown.css";
    
    public static string HtmlHeaderCss(params string[] href)
    {
        // Only a null array falls back to the default stylesheet; an empty array produces a head
        // with no links.
        href = href ?? new[] { default_hrefcss };
        
        // header 
        var links = href.Select(x => $"<link rel='stylesheet' type='text/css' href='{x}'>");
        var meta = "<meta charset='UTF-8'>";
        string resp = WrapInTag(meta + links.ToTextLines(), "head");
        return resp;
    }

    /// <summary>
    /// Formats the content within a specified wrapping string using string.Format.
    /// The wrapping string contains a placeholder that will be replaced by the content.
    /// </summary>
    /// <param name="format">The format string containing '{0}' placeholder to be replaced with content.</param>
    /// <param name="content">The content to format and wrap.</param>
    /// <returns>A string with the content wrapped according to the format string.</returns>
    /// <example>
    /// <code>
    /// // Wrap content in HTML tags
    /// string result = Wrap("<p>{0}</p>", "Hello World");
    /// // Result: "<p>Hello World</p>"
    /// 
    /// // Create a CSS class wrapper
    /// string cssClass = Wrap("<span class=\"highlight\">{0}</span>", "Important Text");
    /// // Result: "<span class="highlight">Important Text</span>"
    /// </code>
    /// </example>
    public static string Wrap(string format, string content)
    {
        return String.Format(format, content);
    }

    /// <summary>
    /// Wraps the input string in an HTML tag with optional classes.
    /// </summary>
    /// <param name="contents">The input string to be wrapped in the HTML tag.</param>
    /// <param name="tag">The HTML tag to wrap the input string.</param>
    /// <param name="classes">Optional classes to apply to the HTML tag.</param>
    /// <returns>A string with the input string wrapped in the specified HTML tag.</returns>
    public static string WrapInTag(string contents, string tag, params string[] classes)
    {
        string classattr = "";
        if (classes != null && classes.Any())
        {
            string class_names = String.Join(" ", classes);
            classattr += $" class='{class_names}' ";
        }

        // The doubled braces keep a literal {0} for Wrap, so the contents are inserted as a format
        // argument.
        return Wrap($"<{tag}{classattr}>{{0}}</{tag}>", contents);
    }

    /// <summary>
    /// Wraps the given text within a standard HTML div tag.
    /// </summary>
    /// <param name="text">The text to be wrapped within the HTML div tag.</param>
    /// <param name="classes">The classes to be applied to the div tag.</param>
    /// <returns>
    /// A string with the given text wrapped within a standard HTML div tag, including the specified classes.
    /// </returns>
    /// <example>
    /// <code>
    /// string input = "This is the text to be wrapped in a div tag.";
    /// string result = WrapInDiv(input, "class1 class2");
    /// console.WriteLine(result); // Output: <div class='class1 class2' >This is the text to be wrapped in a div tag.</div>
    /// </code>
    /// </example>
    public static string WrapInDiv(this string text, params string[] classes) => WrapInTag(text, "div", classes);

    /// <summary>
    /// Wrap the provided content in single backticks to format it as inline code.
    /// </summary>
    /// <param name="content">The content to be wrapped inline as code.</param>
    /// <returns>The content wrapped inline as code.</returns>
    /// <example>
    /// <code>
    /// string text = "console.WriteLine(\"Hello, World!\");";
    /// string inline_code = InlineCode(text);
    /// console.WriteLine(inline_code);
    /// // Output: `console.WriteLine("Hello, World!");`
    /// </code>
    /// </example>
    public static string InlineCode(string content)
    {
        return Wrap("`{0}`", content);
    }
    
    public static string Code(this string content, string lang = null)
    {
        string format = "```" + lang + "\n{0}\n```";
        return Wrap(format, content);
    }
    
    public static string EmphasisBold(this string content) => Wrap("**{0}**", content);
    public static string EmphasisItalic(this string content) => Wrap("*{0}*", content);
}
/// <summary>
/// Represents the configuration options for formatting and rendering Markdown tables.
/// </summary>
public class MdOptions
{
    public bool Include_DataId { get; private set; }

    public string[] DefaultClass { get; private set; }
    
    public MdOptions(bool include_dataid, string[] classes)
    {
        DefaultClass = classes;
        Include_DataId = include_dataid;
    }

    internal string GetValueWithAttributes(object value, TContent ormfield, bool intable)
    {
        bool include_dataid = Include_DataId;

        var widgetattr = ormfield?.FieldAttributes?.WidgetAttributes ?? 0;
        var attr_results = new List<string>();
        
        string avalue = value?.ToDefaultString() ?? "";
        bool valuenotnull = !String.IsNullOrWhiteSpace(avalue);
        
        // HideFull masks every character; HideHalf masks the last five, e.g. 12345678 becomes
        // 123*****.
        if (widgetattr.HasFlag(WidgetAttr.HideFull)) avalue = avalue.ReplaceLastChars('*', avalue.Length);
        else if (widgetattr.HasFlag(WidgetAttr.HideHalf)) avalue = avalue.ReplaceLastChars('*', 5);
        
        // is_link
        var isLinkAttr = widgetattr.GetFirstFlagEnumAttr<LinkDetailsAttribute, WidgetAttr>();
        if (isLinkAttr.HasValue && valuenotnull)
            avalue = avalue.BuildMdLink(isLinkAttr.Value.Item2, isLinkAttr.Value.Item1, ormfield);


        // ormfield is dereferenced here, so Include_DataId requires a non-null field.
        if (include_dataid) attr_results.Add(ormfield.MdDataId());


        if (attr_results.Any())
        {
            if (intable)
            {
                // Inside tables a value that carries attributes is also bolded before the
                // attributes are appended.
                avalue = avalue.EmphasisBold();
            }

            avalue += MdFormat.WrapAttributes(attr_results.ToArray());

        }
        
        return avalue;
    }

    /// <summary>
    /// Shared static instances; their class arrays are never reassigned because the setters are
    /// private.
    /// </summary>
    public static readonly MdOptions NestedTable = new MdOptions(false, new[] { "nestedtable" });
    public static readonly MdOptions Default = new MdOptions(false, new[] { "markdown-body" });
}
