/*
 * Holds the state of a line editor session: the current mode, recent keys read from the input
 * buffer's queue, and the history as text. ChangeMode stores the new mode and raises OnModeChanged
 * with the new mode and the previous one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API.Utils;
using RadLine;

namespace tornevo.Core.Output.ConsoleEx;

public class LineEditorContextAdv
{
    public LineEditorModeEnum Mode { get; private set; } = LineEditorModeEnum.Default;

    /// <summary>
    /// Builds a new list from the queue on each access.
    /// </summary>
    public List<ConsoleKeyInfo> LastInputKeys => [.. InputAdv.QueueAdv];

    public ConsoleKeyInfo LastKey => LastInputKeys.LastOrDefault();

    /// <summary>
    /// Each key is reduced to its key, character and modifiers before the counts are taken.
    /// </summary>
    public (int current, int previous) ConsecutiveKeyCount => MathUtils.GetConsecutiveCounts(LastInputKeys.Select(k => (k.Key, k.KeyChar, k.Modifiers)).ToList());

    public InputBuffer InputAdv { get; internal set; }

    public LineEditorHistory History { get; internal set; }
    /// <summary>
    /// Each history entry's lines are joined into text and trimmed, and entries left empty are
    /// dropped.
    /// </summary>
    public IEnumerable<string> HistoryText => History.History.Select(x => x.Select(i => i.Content).ToTextLines().Trim()).Where(x => x.Length > 0);


    public void ChangeMode(LineEditorModeEnum mode)
    {
        // Store the previous mode
        LineEditorModeEnum previousMode = Mode;

        // Update the current mode
        Mode = mode;

        // Trigger the OnModeChanged event
        OnModeChanged?.Invoke(mode, previousMode);
    }

    public delegate EventModesHandler<LineEditorModeEnum> OnModeChangedHandler(LineEditorModeEnum mode, LineEditorModeEnum? previous);

    public event OnModeChangedHandler OnModeChanged;
}
