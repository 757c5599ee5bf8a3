/*
 * Wraps an inner prompt of type T and shows a mode banner while a search runs. On each GetPrompt
 * call it reads the shared LineEditorContextAdv for the mode, last key and history. It then picks
 * the CommandsAttribute for the current mode, may switch the context's mode, and drives the
 * SearchHandler. The handler is started on entering a mode, fed keys while searching, and stopped
 * on the return to Default. ContextAdv must be assigned before GetPrompt runs, because Mode,
 * LastKey and HistoryText all read it.
 */
using tornevo.Core.API.Utils;
using RadLine;
using Spectre.Console;
using Spectre.Console.Rendering;

namespace tornevo.Core.Output.ConsoleEx;

public class FunctionalPrompt<T> : ILineEditorPrompt, ISupportContext
    where T : ILineEditorPrompt, new()
{
    private readonly Style _style;
    private readonly ILineEditorPrompt InnerEditor;

    private LineEditorModeEnum Mode => this.ContextAdv.Mode;

    public LineEditorContextAdv ContextAdv { get; set; }
    private ConsoleKeyInfo? LastKey => this.ContextAdv.LastKey;
    private List<string> HistoryText => this.ContextAdv.HistoryText.ToList();

    private LineEditorConfig LineEditorConfig { get; set; }


    private SearchHandler State { get; set; } = new SearchHandler();

    /// <summary>
    /// Enum values paired with their CommandsAttribute, computed once per instance and scanned by
    /// GetPrompt and IsLastKeyForMode.
    /// </summary>
    private (LineEditorModeEnum, CommandsAttribute)[] modeDetails = EnumUtils.GetAllEnumAttrs<LineEditorModeEnum, CommandsAttribute>();

    public FunctionalPrompt(Style? style = null)
    {
        this._style = style ?? new Style(Color.Black, Color.Blue, Decoration.Bold);
        this.InnerEditor = new T(); // Enter the factory for the prompt
    }

    public (Markup, int) GetPrompt(ILineEditorState state, int line)
    {
        var resultTextMarkup = "";   // default value prompt
        var resultHeight = 1;
        var defaultModeState = true;
        CommandsAttribute cm = null;
        LineEditorState innerState = state as LineEditorState;

        if (innerState != null) // check for `innerState` type
        {
            foreach (var (state2, cm2) in modeDetails)
            {
                // A mode is chosen when the buffer text equals its key prefix, or when the context
                // is already in Search mode with no search running; the first match in array order
                // wins and is applied to the shared context.
                if (innerState.Text == cm2.Keyprefix
                    ||
                    (Mode == state2 && Mode == LineEditorModeEnum.Search && !State.IsSearching)
                    )
                {
                    cm = cm2;
                    defaultModeState = false;

                    ContextAdv.ChangeMode(state2);
                    break;
                }
            }

            if (cm == null)
                cm = modeDetails.FirstOrDefault(x => x.Item1 == Mode).Item2;
            #region State handler

            // Entering a mode whose attribute has a key prefix restarts the search from the
            // current buffer; otherwise a search already in Search mode consumes the last key.
            if (defaultModeState == false &&
                cm.Keyprefix != null)
            {
                this.State.Start(innerState.Buffer);
                this.State.IsSearching = true;
            }
            else if (this.State.IsSearching && Mode == LineEditorModeEnum.Search)
            {
                if (LastKey is ConsoleKeyInfo key)
                {
                    this.State.ApplyKey(key);

                    // Pressing the mode's own key combination again moves the match index down by
                    // one; any other key resets it to -1.
                    if (this.IsLastKeyForMode() == Mode)
                    {
                        this.State.CurrentMatchIndex--;
                    }
                    else
                        this.State.CurrentMatchIndex = -1;
                }
            }


            #endregion

            // In Default mode any running search is ended, and the inner prompt renders the line
            // instead of the banner.
            if (Mode == LineEditorModeEnum.Default)
            {
                if (this.State.IsSearching)
                    this.State.Stop();

                return InnerEditor.GetPrompt(state, line);
            }

            if (Mode != LineEditorModeEnum.Default && this.State.IsSearching)
            {
                if (cm == null)
                    cm = modeDetails.FirstOrDefault(x => x.Item1 == Mode).Item2;
            }

            if (this.State.IsSearching)
            {
                // Example: description Search and term git give "(Search) `git' ". The text is
                // escaped so its brackets are not read as markup, and matches are recomputed
                // against a fresh history snapshot.
                resultTextMarkup = Markup.Escape($"({cm.Description}) `{this.State.SearchTerm}' ");
                this.State.GetMatches(this.HistoryText);
            }
        }

        return (new Markup(resultTextMarkup, this._style), resultHeight);
    }

    /// <summary>
    /// Returns the first mode whose attribute key and modifiers equal the last key, optionally
    /// limited to one mode, or default(LineEditorModeEnum) when none match; LastKey must have a
    /// value or .Value throws.
    /// </summary>
    private LineEditorModeEnum IsLastKeyForMode(LineEditorModeEnum? mode = null) => this.modeDetails.FirstOrDefault(x =>
       ((mode == null || x.Item1 == mode)) &&
       x.Item2.ConsoleModifier == LastKey.Value.Modifiers &&
       x.Item2.ConsoleKey == LastKey.Value.Key)
        .Item1;
}
