/*
 * Runs a backward incremental search over a list of history strings and shows the hit in a line
 * buffer. Start stores the buffer, empties it and resets all search state, and must come before
 * GetMatches, which writes to that buffer. ApplyKey edits the search term from key presses and
 * ends the search on Enter. GetMatches scans history from newest to oldest, starting just below
 * the previous hit, so repeated calls step to older matching entries.
 */
using RadLine;

namespace tornevo.Core.Output.ConsoleEx;
public class SearchHandler
{
    public string SearchTerm { get; set; } = "";
    /// <summary>
    /// -1 means no hit yet, so the next scan begins at the newest history entry.
    /// </summary>
    public int CurrentMatchIndex { get; set; } = -1;
    public string OriginalPrompt { get; set; } = "";
    public string CurrentPrompt { get; set; } = "";

    private LineBuffer Buffer;
    public SearchHandler() { }

    public bool IsSearching { get; set; }

    public void Start(LineBuffer buffer)
    {
        Buffer = buffer;
        ClearBuffer();
        IsSearching = true;
        SearchTerm = "";
        CurrentPrompt = "";
        CurrentMatchIndex = -1;
        OriginalPrompt = "";
    }

    private void ClearBuffer()
    {
        var deleteNum = Buffer.Length;
        Buffer.Clear(0, deleteNum);
        Buffer.MoveEnd();
    }

    internal void Stop()
    {
        IsSearching = false;
    }

    internal void ApplyKey(ConsoleKeyInfo key)
    {
        if (key.Key == ConsoleKey.Backspace)
        {
            // Backspace on an empty term leaves it unchanged.
            if (SearchTerm.Length > 0) SearchTerm = SearchTerm[..^1];
        }
        else if (key.Key == ConsoleKey.Enter)
        {
            Stop();
        }
        else if (IsRenderable(key))
            SearchTerm += key.KeyChar;
    }

    /// <summary>
    /// Alt and Control chords are rejected so shortcut keys never become part of the term.
    /// </summary>
    public static bool IsRenderable(ConsoleKeyInfo keyInfo)
    {
        var c = keyInfo.KeyChar;
        // 表示可能な文字であるかどうかを確認する

        return !char.IsControl(c) && !keyInfo.Modifiers.HasFlag(ConsoleModifiers.Alt) && !keyInfo.Modifiers.HasFlag(ConsoleModifiers.Control);
    }

    private string? FindMatch(List<string> history)
    {
        if (string.IsNullOrEmpty(SearchTerm)) return null;

        var startIndex = CurrentMatchIndex == -1 ? history.Count - 1 : CurrentMatchIndex - 1;
        for (var i = startIndex; i >= 0; i--)
        {
            if (history[i].Contains(SearchTerm, StringComparison.OrdinalIgnoreCase))
            {
                CurrentMatchIndex = i;
                CurrentPrompt = history[i];
                return CurrentPrompt;
            }
        }
        return null;
    }

    private string? FindPreviousMatch(List<string> history)
    {
        // With five entries and no prior hit the scan runs indices 4 down to 0; after a hit at 2
        // the next call checks only 1 and 0, and returns null without changing the index when
        // nothing older matches.
        var startIndex = history.Count;
        if (CurrentMatchIndex != -1)
            startIndex = CurrentMatchIndex;
        for (var i = startIndex - 1; i >= 0; i--)
        {
            if (history[i].Contains(SearchTerm, StringComparison.OrdinalIgnoreCase))
            {
                CurrentMatchIndex = i;
                CurrentPrompt = history[i];
                return CurrentPrompt;
            }
        }
        return null;
    }


    internal void GetMatches(List<string> history)
    {
        // An empty term skips the scan and clears the buffer.
        var revMatch = SearchTerm.Length > 0 ? FindPreviousMatch(history) : null;
        UpdateBuffer(revMatch);
    }

    private void UpdateBuffer(string? revMatch)
    {
        if (revMatch != null)
        {
            // The cursor is placed at the start of the last case-sensitive occurrence of the term
            // in the hit.
            int loc = revMatch.LastIndexOf(SearchTerm);
            revMatch = HighlightOccurrences(revMatch, SearchTerm);
            ClearBuffer();
            Buffer.Insert(revMatch);
            Buffer.Move(loc);
        }
        else
        {
            var length = Buffer.Length;
            Buffer.Clear(0, length);
            Buffer.MoveHome();
        }
    }

    private string? HighlightOccurrences(string text, string search)
    {
        return text.ToString();
    }
}
