/*
 * Offers tab completions drawn from the shared context's history. It keeps the history lines that
 * start with the text before the cursor and offers the next word of each line when that word
 * starts with the typed word. On repeated Tab presses it reuses the word from the first press and
 * sorts words it has already offered to the end, so successive presses cycle through the
 * candidates.
 */
using RadLine;

namespace tornevo.Core.Output.ConsoleEx;

public class HistoryCompletion : ITextCompletion, ISupportContext
{
    public HistoryCompletion(LineEditorContextAdv? context = null)
    {
        this.ContextAdv = context;
    }

    public LineEditorContextAdv ContextAdv { get; set; }

    /// <summary>
    /// Last typed word
    /// </summary>
    public (string, List<string>) LastWord { get; set; }

    public IEnumerable<string> GetCompletions(string context, string word, string suffix)
    {
        // Retrieve history from ContextAdv
        var historyLines = ContextAdv.HistoryText;

        if (historyLines == null || !historyLines.Any())
        {
            // No history available
            return Enumerable.Empty<string>();
        }

        var includedWords = historyLines
            .Where(line => line.StartsWith(context, StringComparison.OrdinalIgnoreCase))
            .Distinct();
        // A second or later consecutive Tab reuses the word saved on the first press; otherwise
        // the word is saved again and its offered list starts empty.
        if (ContextAdv.LastKey.Key == ConsoleKey.Tab && ContextAdv.ConsecutiveKeyCount.Item2 > 1)
        {
            word = LastWord.Item1;
        }
        else
        {
            this.LastWord = (word, new List<string>());
        }

        bool matchWordOnly = true;

        var historyResult = includedWords
            .Select(line =>
            {
                // Example: context "git " and line "git commit -m x" give "commit", which is kept
                // only if it starts with the word.
                var x = line[context.Length..];
                var index = matchWordOnly ? x.IndexOf(' ') : -1;
                var lastword = (index == -1 ? x : x.Substring(0, index));

                return lastword.StartsWith(word, StringComparison.OrdinalIgnoreCase) ? lastword : null;
            })
            .Where(x => x != null)
            .Distinct()
            .OrderBy(x => this.LastWord.Item2.Contains(x))
            .ToList();

        // OrderBy on a bool puts not-yet-offered words first, since false sorts before true, and
        // the head item is then recorded as offered.
        var lastItem = historyResult.FirstOrDefault();
        if (lastItem != null)
        {
            this.LastWord.Item2.Add(lastItem);
        }

        return historyResult;
    }
}
