/*
 * Formats and logs HTTP traffic, serialized payloads and object trees for the console through
 * Spectre.Console. Output goes through the shared Configuration.ConsoleOut, and the request and
 * response loggers send output to the terminal only when it is one; otherwise they write plain
 * text to Log. SerializeContent reads an HTTP body, maps its media type to JSON or XML and hands
 * the text to SerializeContentText. Theme colors are cached in a static field on first use, and
 * JSON settings ignore missing members and null values.
 */
using System;
using System.Threading.Tasks;
using Spectre.Console;
using Spectre.Console.Rendering;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.Output.Components;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests;
using tornevo.Core.ORM.Model.Logging;
using Color = Spectre.Console.Color;
using Style = Spectre.Console.Style;
using MissingMemberHandling = Newtonsoft.Json.MissingMemberHandling;
using NullValueHandling = Newtonsoft.Json.NullValueHandling;
using JsonSerializerSettings = Newtonsoft.Json.JsonSerializerSettings;
using Tlk.API.Console;
using tornevo.Core.Output;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using tornevo.Core.API.Utils.Serialization;
using XML = tornevo.Core.API.Utils.XML;

namespace tornevo.Core.API.Utils;

public static class AnsiConsoleFormat
{
    #region Static Initialization

    private static AnsiConsoleOut Out => Configuration.ConsoleOut;

    private static ThemeColors? _themecolors = null;

    /// <summary>
    /// Built from ThemeColors.Default on first read and cached, so later reads return the same
    /// instance.
    /// </summary>
    public static ThemeColors ThemeColors => _themecolors ??= ThemeColors.Default;

    private static JsonSettings JsonSettings = new JsonSettings(new JsonSerializerSettings
    {
        MissingMemberHandling = MissingMemberHandling.Ignore,
        NullValueHandling = NullValueHandling.Ignore
    });

    #endregion

    internal static string GetHeaderName(string text, int? maxlength = null)
    {
        // Splitting happens only when a limit is given and the text reaches it; a 10-character
        // name with maxlength 10 is split at '.' and '_' into lines, while a limit of null returns
        // the text unchanged.
        if( maxlength is not null && text.Length >= maxlength)
        {
            var splits = text.SplitWithSeparators('.', '_');
            // Every line after the first is indented by one space.
            return splits.Select((x, i) => i == 0 ? x : " " + x).ToTextLines();
        }
        else { return text; }
    }

    public static async Task<Tree> Tree(string? label = null, StyleTheme? theme = null, ITreeNode nodes = null, object? context = null, bool showRoot=false)
    {
        // A theme passed in produces new colors for this call only and leaves the cached
        // ThemeColors untouched.
        var colors = theme != null ? new ThemeColors(theme.Value) : ThemeColors;

        // Without a label, the caption of the root node is used, so nodes must be non-null in that
        // case.
        label = label??nodes.GetCaption(nodes);

        var tree = new Tree(label);
        tree.Style(new Style(colors.Guides));

      
        // The callback returns either a newly added child or the unchanged parent o, so nodes with
        // a null caption add nothing.
        await nodes.TraverseTree<ITreeNode, IHasTreeNodes>(nodes, tree, async (x, o) => 
        {
            await Task.FromResult(0);

            // With showRoot set, the root adds no child node of its own, since the tree label
            // already stands for it.
            if (showRoot && x.IsRoot) return o;

            var caption = x.GetCaption(context);

            if(caption is not null)  return o.AddNode(caption);
            return o;

 
        });


        return tree;
    }


    public static void ConfigureOutWriter(IRenderable renderable)
    {
        if(Out.PlainText)
        {
        }
    }


    #region xRequest


    public static RenderInfo[] LogXMLRequest<T>(RequestDetails<T> req)
    {
        var xml = XML.SerializeObject(req.DataObject)
            .CanonicalizeXMLText().Object;

        var time = DateUtils.ToString(null);

        var head = $"timestamp: {time} {req.Url} ({req.Method.ToString()})"
            .AnsiColor(DialogType.Warning);

        // The first entry is the colored header, tagged as Info; the second is the canonicalized
        // XML body, tagged as Request.
        return new RenderInfo[] { new(head, TextFormatEnum.XML, contenttype: ContentType.Info), new (xml, TextFormatEnum.XML, contenttype: ContentType.Request) };
    }

    public static void AnsiJSON(this string text, string? header = null, bool wrapinpanel = false) => AnsiConsoleExt.AnsiConsoleExt.AnsiJSON(text, header, wrapinpanel);


    public static void LogHttpRequest(this IRequestDetails req)
    {
        Out.SetOutToConsole();

        // DebugLevel is raised to Debug only while LogRequest builds its text, then set back to
        // the saved value.
        var save = Configuration.DebugLevel;
        Configuration.DebugLevel = DebugLevel.Debug;
        var text = req.LogRequest();

        Out.ConsoleOut_WriteLine(text!);
        Configuration.DebugLevel = save;

    }
    public static void LogHttpRequest(this IRequestDetails req, HttpRequestMessage reqmsg, bool usepanel = false)
    {

        var text = req.GetHttpRequestDetails(reqmsg);

        // In a terminal the request gets a blank line, a title unless a panel is used, and a JSON
        // block; elsewhere the text goes to Log.
        if (Configuration.ConsoleOut.IsTerminal)
        {
            Out.ConsoleOut_WriteLine("");
            if(!usepanel) AnsiConsoleExt.AnsiConsoleExt.Write(AnsiConsoleExt.AnsiConsoleExt.Title("Request", null, ConsoleColor.Yellow, ConsoleColor.Gray));
            Out.LogJson(CommonAPI.NEWLINE + text, "Request", wrapinpanel: usepanel);

        }
        else Log.WriteLine(text);
    }


    public static SerializationInfo SerializeContent(HttpContent? content)
    {
        // A null body yields null; a missing or non-JSON, non-XML content type yields an empty
        // SerializationInfo.
        if (content == null)
        {
            return null;
        }

        // Blocks on the asynchronous read until the whole body is available as a string.
        var contentString = content.ReadAsStringAsync().Result;

        MediaTypes? mediaType = default;

        var text = content.Headers?.ContentType?.MediaType;
        if (text != null)
        {
            mediaType = RequestDetails<dynamic>.GetMediaType(text);
        }

        TextFormatEnum? textformat = default;

        if (mediaType == MediaTypes.ApplicationJson) textformat = TextFormatEnum.JSON;
        else if (mediaType == MediaTypes.ApplicationXml) textformat = TextFormatEnum.XML;

        SerializationInfo? ret = null;

        if (textformat != null)
        {
            ret = SerializeContentText(contentString, textformat);
            return ret;
        }

        return new SerializationInfo("");
    }
    public static SerializationInfo SerializeContentText(string? contentString, TextFormatEnum? textFormat = null)
    {
        var serializationInfo = contentString.GetFormatType(textFormat);

        // When format detection produced no object, the raw string is stored instead, so
        // DeserializedObject is never left null after this step.
        if (serializationInfo.DeserializedObject == null)
        {
            serializationInfo.DeserializedObject = contentString;
        }
        else if (serializationInfo.Format == TextFormatEnum.JSON)
        {
            var r = JsonConvert.DeserializeObject<JToken>(contentString);
        }
        else if (serializationInfo.Format == TextFormatEnum.XML)
        {
            // XML results are canonicalized in place before being returned.
            serializationInfo.Canonicalize();
        }

        return serializationInfo;
    }
    #endregion

    public static String RenderObject0(object obj, string rootName = "/")
    {
     

        return obj.ToString();


    }
    public static String RenderObject1(object obj, string rootName = "/")
    {
        // The object is first converted to a Newtonsoft token, so only its JSON-visible shape
        // appears in the tree.
        var tree = new Tree(rootName);
        TreeTextVisualizer.BuildTree(tree, JValue.FromObject (obj));

        return tree.ExportText();


    }

    public static String RenderObject2(object obj, string rootName = "/")
    {

        var tree = new Tree(rootName);
        // Same as RenderObject1, but uses the visualizer's table-based layout on the object
        // directly.
        TreeTextVisualizer.PopulateTreeWithTables(tree, obj);

        return tree.ExportText();
    }
    public static String RenderObject3(object obj, string rootName = "/")
    {

        var tree = new Tree(rootName);
        TreeTextVisualizer.PopulateTree(tree, obj, 0);


        return tree.ExportText();
    }


    #region logging

    public static Result LogHttpResponse(HttpResponseResult res)
    {
        // A new, empty Result is returned whatever the outcome of the response.
        Result result = new Result();

        var text = res.GetResponseInfo();

        if (Configuration.ConsoleOut.IsTerminal)
        {
            Out.ConsoleOut_WriteLine("");
            AnsiConsoleExt.AnsiConsoleExt.Write(AnsiConsoleExt.AnsiConsoleExt.Title("Response:", null, ConsoleColor.Yellow, ConsoleColor.Gray));
            string title = "Response";


            var json = res.Content;

            

            // Finished responses are printed as JSON; unfinished ones open a dialog with a single
            // OK choice.
            if (res.Finished)
            {
                Out.LogJson(text, title);
                title = title.AnsiColor(DialogType.Success);
            }
            else
            {
                title = title.AnsiColor(DialogType.Error);
                Out.ShowDialog(res, "", OutChoices.OK);
            }


        }
        else
        {
            Log.WriteLine(text);
        }

        return result;
    }
    #endregion

    internal static string Link(string url, string? label = null)
    {
        string ret = "";

        // With a label the markup becomes, for example, "[link=x]y[/]" for url "x" and label "y".
        if (label == null) ret = "[link]" + url + "[/]";
        else ret = $"[link={url}]{label}[/]";
            
        return ret;
    }
    public static void WriteResult(Result result, string title)
    {

        ResultItem? res;
        // Only the first error is shown; a result without errors shows nothing.
        if ((res = result.GetFirstError) != null) Out.ShowDialog(res, title, OutChoices.OK);
    }
}

public class AnsiConsoleTextDecoration  : TextDecorationBase
{
    /// <summary>
    /// The color argument is ignored; every call colors the content blue.
    /// </summary>
    public override string Color(string content, System.Drawing.Color color) => content.AnsiColor("blue");
}
