using RadLine;

namespace tornevo.Core.Output.ConsoleEx;

public class LineEditorConfig
{
    /// <summary>
    /// MultiLine is nullable so callers can leave the mode unset instead of forcing single or multi
    /// line.
    /// </summary>
    public LineEditorConfig(bool? multiline = false, ILineEditorPrompt prompt = null)
    {
        MultiLine = multiline;
        Prompt = prompt;
    }

    public bool? MultiLine { get; set; }

    public string Text { get; set; }

    public ILineEditorPrompt Prompt { get; set; }

    public ITextCompletion Completion { get; set; }

    public IHighlighter Highlighter { get; set; }

    public ILineEditorHistory History { get; set; }

    public bool EnableFileBrowser { get; set; }
}
