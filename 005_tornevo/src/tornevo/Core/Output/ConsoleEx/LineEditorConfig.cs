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

    /// <summary>
    /// A config whose editor leaves out the given history (UseHistory false) and starts with
    /// defaultPrompt; the line mode is left unset.
    /// </summary>
    public LineEditorConfig(bool UseHistory, ILineEditorPrompt defaultPrompt) : this(null, defaultPrompt)
    {
        this.UseHistory = UseHistory;
    }

    public bool? MultiLine { get; set; }

    /// <summary>
    /// Whether the editor is filled with the history it is given.
    /// </summary>
    public bool UseHistory { get; set; } = true;

    public string Text { get; set; }

    public ILineEditorPrompt Prompt { get; set; }

    public ITextCompletion Completion { get; set; }

    public IHighlighter Highlighter { get; set; }

    public ILineEditorHistory History { get; set; }

    public bool EnableFileBrowser { get; set; }
}
